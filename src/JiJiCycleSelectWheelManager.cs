/*
 * Runs a number-line exercise in which each of seven tests gets a random numerator and
 * denominator. The player picks how many pieces of size one-over-denominator to lay along a line
 * from its zero mark, and the count is checked against the numerator so the character can reach a
 * ladder. Start loads prefabs and fonts, rolls every test's numbers, then BuildSectionUI builds
 * the current test; NewTest tears that scene down and rebuilds it for the same m_currentTest.
 * MouseActions turns a hover, click or tablet confirm into a chosen border index, trims the extra
 * objects and starts MyAnimation (levels 0 and 1) or MoveNumCreateSquare (levels 2 and 3), which
 * end in Finish. While m_isDrawLine is set, Update redraws Vectrosity lines every frame between
 * the paired objects in m_lineStartPos and m_lineEndPos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class JiJiCycleSelectWheelManager : SectionManager {
	private GameObject m_line;
	private GameObject m_yellowSquare;
	private GameObject m_yellowSquare0;
	private GameObject m_choiceBorder;
	private GameObject m_parent;
	private GameObject m_squareParent;
	private GameObject m_ladder;
	private GameObject m_clickObj;
	private Sprite m_BGPrefab;
	private GameObject m_linePrefab;
	private GameObject m_yellowSquarePrefab;
	private GameObject m_choiceBorderPrefab;
	private GameObject m_ladderPrefab;
	/// <summary>
	/// Index into m_denoNum and m_numerNum for the test on screen; only Finish advances it, and
	/// only on success.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when a choice is committed; MouseActions drops all input until NewTest clears it, so a
	/// second click cannot start a second animation.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// Parallel arrays of length m_maxTest, filled once in InitGameVariables and reused unchanged
	/// by every rebuild.
	/// </summary>
	private int[]  m_denoNum;    
	private int[] m_numerNum;
    /// <summary>
    /// Choice borders in creation order, so a border's list index equals its name, which
    /// MouseActions parses back to an int.
    /// </summary>
    private List<GameObject> m_choiceborderList = new List<GameObject>();
    /// <summary>
    /// Levels 0 and 1 hold one square per border; levels 2 and 3 hold denominator squares per
    /// border, so square j of border b sits at index b * denominator + j.
    /// </summary>
    private List<GameObject> m_squareList = new List<GameObject>();
    private int m_maxTest = 7;
    //set lines
    private bool m_isDrawLine;
    /// <summary>
    /// Vertical offset added to every line end in drawBundleLines: 0 while lines run to the
    /// separators, 0.18 while they run to the numerators.
    /// </summary>
    private float m_yPos;
    private VectorLine line;
    /// <summary>
    /// Holds only the lines drawn in the latest frame; drawBundleLines destroys them before drawing
    /// the next set.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();
    private Vector2[] linePoints = new Vector2[]{ Vector2.zero, Vector2.zero };
    /// <summary>
    /// Start and end objects are paired by index; each pair becomes one drawn line.
    /// </summary>
    private List<GameObject> m_lineStartPos = new List<GameObject>();
    private List<GameObject> m_lineEndPos = new List<GameObject>();


	/// <summary>
	/// Order matters: LoadFont edits prefabs that LoadAssetBundle loads, and BuildSectionUI reads
	/// the arrays from InitGameVariables at index m_currentTest.
	/// </summary>
	new void Start () {
		BuildCommonUI();
		LoadAssetBundle();
        LoadFont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI ();
	}

    // Update is called once per frame
    void Update () {
        if (!p_blocked)
        {
            if (m_isDrawLine)
            {
                // Lines are rebuilt every frame so they follow start objects that iTween is still
                // moving.
                drawBundleLines(m_lineStartPos, m_lineEndPos);
            }
            else
            {
                // Once drawing stops, the object named VectorCanvas is destroyed whenever found,
                // which removes the last lines left on screen.
                if (GameObject.Find("VectorCanvas"))
                {
                    Destroy(GameObject.Find("VectorCanvas"));
                }
            }
        }
	}


	/// <summary>
	/// LoadFont and BuildSectionUI read these prefabs, so this must run before both.
	/// </summary>
	protected override void LoadAssetBundle () {
		m_BGPrefab =p_assetBundle.LoadAsset<Sprite>("BG_section1_1"); 
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Line");
		m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_YellowSquare");
        m_choiceBorderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_ChoiceBorder");
        m_ladderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Ladder");

	}

    /// <summary>
    /// Edits the prefab assets themselves, so every instance made later carries the font; each
    /// TextMesh renders with its MeshRenderer's material, so that is set to the font's material
    /// next to the font.
    /// </summary>
    protected void LoadFont()
    {
        Font tmpFont = ResourceManager.Instance.defaultChineseFont;
        for (int i = 0; i < 4; i++)
        {
            m_linePrefab.transform.Find("Point" + i).Find("Num").GetComponent<TextMesh>().font = tmpFont;
            m_linePrefab.transform.Find("Point" + i).Find("Num").GetComponent<MeshRenderer>().material = tmpFont.material;
        }

        m_choiceBorderPrefab.transform.Find("Fraction").Find("Numer").GetComponent<TextMesh>().font = tmpFont;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Numer").GetComponent<MeshRenderer>().material = tmpFont.material;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Sep").GetComponent<TextMesh>().font = tmpFont;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Sep").GetComponent<MeshRenderer>().material = tmpFont.material;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Deno").GetComponent<TextMesh>().font = tmpFont;
        m_choiceBorderPrefab.transform.Find("Fraction").Find("Deno").GetComponent<MeshRenderer>().material = tmpFont.material;

    }

	/// <summary>
	/// Random.Range with int bounds excludes the maximum, so each denominator is 2 to 6 and each
	/// level limits its numerators as below.
	/// </summary>
	protected override void InitGameVariables () {
		m_currentLevel = GameController.Instance.currentLevel;

        m_denoNum = new  int[m_maxTest];
        m_numerNum = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            m_denoNum[i] = Random.Range(2, 7);
            if (m_currentLevel == 0)
            {
                // Level 0: numerator 1 up to the denominator, so the value never exceeds 1.
                m_numerNum[i] = Random.Range(1, m_denoNum[i] + 1);
            }
            else if (m_currentLevel == 1)
            {
                // Level 1 rerolls 2 to 6 until the value lies between 1 and 2 inclusive; for a
                // denominator of 4 only 4, 5 and 6 pass.
                m_numerNum[i] = Random.Range(2, 7);
                while ((float)m_numerNum[i]/ (float)m_denoNum[i] > 2f || (float)m_numerNum[i] / (float)m_denoNum[i] <1f )
                {
                    m_numerNum[i] = Random.Range(2, 7);
                }
            }
            else if (m_currentLevel == 2)
            {
                // Level 2 rerolls 1 to 4 until the value is at most 1; a denominator of 2 leaves
                // only 1 or 2.
                m_numerNum[i] = Random.Range(1, 5);
                while ((float)m_numerNum[i]/ (float)m_denoNum[i] > 1f )
                {
                    m_numerNum[i] = Random.Range(1, 5);
                }
            }
            else if (m_currentLevel == 3)
            {
                // Level 3 rerolls 2 to 6 until the value is at most 2.
                m_numerNum[i] = Random.Range(2, 7);
                while ((float)m_numerNum[i] / (float)m_denoNum[i] > 2f)
                {
                    m_numerNum[i] = Random.Range(2, 7);
                }
            }
            // Decrementing i cancels the loop's increment, so the same slot is rolled again. A
            // test may not repeat the previous denominator, and on level 1 may not equal the
            // previous value either, so 3/2 after 6/4 is rejected.
            if(i!=0 && ( m_denoNum[i] == m_denoNum[i-1] || (m_currentLevel==1 && i!=0 && (float)m_numerNum[i]/(float)m_denoNum[i]==(float)m_numerNum[i-1]/(float)m_denoNum[i-1] )) )
            {
                i--;
            }
        }
	}

    protected override void BuildSectionUI() {
        // The confirm button stays hidden until a tablet selection calls
        // ChangeiOSConfirmButton(true).
        ChangeiOSConfirmButton(false);

        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
        m_line = Instantiate(m_linePrefab);
        m_line.name = "Line";
        m_line.transform.position = new Vector3(0, -1, 0);
        // Level 2 layout: Point1 moves to x = 0, Point2 takes Point3's place and Point3 is hidden,
        // so only three markers remain.
        if (m_currentLevel == 2)
        {
            m_line.transform.Find("Point1").position = new Vector3(0, m_line.transform.Find("Point1").position.y, 0);
            m_line.transform.Find("Point2").position = m_line.transform.Find("Point3").position;
            m_line.transform.Find("Point3").gameObject.SetActive(false);
        }

        m_yellowSquare0 = Instantiate(m_yellowSquarePrefab);
        m_yellowSquare0.name = "YellowSquare";
        // The starting block sits with its bottom on the line's y at x = -8, then is scaled by 3.2
        // over its current rendered width, the same whole length the choice borders use.
        m_yellowSquare0.transform.position = new Vector3(-8, m_line.transform.position.y + m_yellowSquare0.GetComponent<Renderer>().bounds.size.y * 0.5f, 0);
        m_yellowSquare0.transform.localScale = new Vector3(3.2f / m_yellowSquare0.GetComponent<Renderer>().bounds.size.x, 1, 1);

        //set player and player's position
        p_player.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        // Puts the player on top of the starting block, 0.5 in from its right edge and sunk 0.05
        // into it.
        p_player.transform.position = new Vector3(-8 + m_yellowSquare0.GetComponent<Renderer>().bounds.size.x-0.5f, m_yellowSquare0.transform.position.y + m_yellowSquare0.GetComponent<Renderer>().bounds.size.y * 0.5f + p_player.GetComponent<Renderer>().bounds.size.y * 0.5f - 0.05f, 0);

        // MouseActions recognises a choice border by this object being its parent.
        m_parent = new GameObject("Parent");

        if (m_currentLevel != 2)
        {
            // Six borders in two rows of three: column i % 3 follows that marker's x, shifted by
            // -0.5, 0 or +0.5, and row i / 3 gives y 4 or 3; i = 4 lands at Point1.x, y 3.
            for (int i = 0; i < 6; i++)
            {
                m_choiceBorder = Instantiate(m_choiceBorderPrefab);
                // The name is the index MouseActions parses into the chosen count minus one.
                m_choiceBorder.name = i.ToString();

                m_choiceBorder.transform.localScale = new Vector3(3.2f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1, 1);
                m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + (i % 3)).position.x - 0.5f + i % 3 * 0.5f, 4 - i / 3 * 1, 0);
                m_choiceBorder.AddComponent<BoxCollider2D>();
                m_choiceBorder.AddComponent<OnMouseAction>();
                m_choiceBorder.transform.SetParent(m_parent.transform);
                // Hand-sized colliders per border; top-row offsets shift down by 0.08 and
                // bottom-row offsets shift up by 0.08.
                if (i == 0)
                {
					m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(3.7f, 0.83f);
                    m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.86f, -0.08f);
                }
                else if (i == 1)
                {
					m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(4.06f, 0.83f);
                    m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.69f, -0.08f);
                }
                else if (i == 2)
                {
					m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(3.8f, 0.83f);
                    m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.58f, -0.08f);
                }
                else if (i == 3)
                {
					m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(3.7f, 0.83f);
                    m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.86f, 0.08f);
                }
                else if (i == 4)
                {
					m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(4.06f, 0.83f);
                    m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.69f, 0.08f);
                }
                else if (i == 5)
                {
					m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(3.8f, 0.83f);
                    m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.58f, 0.08f);
                }
                m_choiceborderList.Add(m_choiceBorder);

                // Level 3 shows the fraction label moved right by half the border width, with the
                // current denominator; the numerator text is not set here.
                if (m_currentLevel == 3)
                {
                    m_choiceBorder.transform.Find("Fraction").gameObject.SetActive(true);
                    m_choiceBorder.transform.Find("Fraction").position = new Vector3(m_choiceBorder.transform.Find("Fraction").position.x + m_choiceBorder.GetComponent<Renderer>().bounds.size.x * 0.5f, m_choiceBorder.transform.Find("Fraction").position.y, 0);
                    m_choiceBorder.transform.Find("Fraction").Find("Deno").GetComponent<TextMesh>().text = m_denoNum[m_currentTest].ToString();
                }
            }
        }
        else
        {
            // Level 2 uses four borders, two per row at y 4 and 3, each scaled to a 4.8 whole
            // instead of 3.2.
            for (int i = 0; i < 4; i++)
            {
                m_choiceBorder = Instantiate(m_choiceBorderPrefab);
                m_choiceBorder.name = i.ToString();

                m_choiceBorder.transform.localScale = new Vector3(4.8f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1, 1);
                m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + (i % 2)).position.x - 0.5f + i % 2 * 0.5f, 4 - i / 2 * 1, 0);
                m_choiceBorder.AddComponent<BoxCollider2D>();
                m_choiceBorder.AddComponent<OnMouseAction>();
                m_choiceBorder.transform.SetParent(m_parent.transform);
                if (i == 0)
                {
					m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(3.66f, 0.83f);
                    m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.83f, -0.085f);
                }
                else if (i == 1)
                {
					m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(3.72f, 0.83f);
                    m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.66f, -0.085f);
                }
                else if (i == 2)
                {
					m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(3.66f, 0.83f);
                    m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.83f, 0.085f);
                }
                else if (i == 3)
                {
					m_choiceBorder.GetComponent<BoxCollider2D>().size = new Vector2(3.72f, 0.83f);
                    m_choiceBorder.GetComponent<BoxCollider2D>().offset = new Vector2(1.66f, 0.085f);
                }
                m_choiceborderList.Add(m_choiceBorder);

                if (m_currentLevel == 2)
                {
                    m_choiceBorder.transform.Find("Fraction").gameObject.SetActive(true);
                    m_choiceBorder.transform.Find("Fraction").position = new Vector3(m_choiceBorder.transform.Find("Fraction").position.x + m_choiceBorder.GetComponent<Renderer>().bounds.size.x * 0.5f, m_choiceBorder.transform.Find("Fraction").position.y, 0);
                    m_choiceBorder.transform.Find("Fraction").Find("Deno").GetComponent<TextMesh>().text = m_denoNum[m_currentTest].ToString();
                }
            }
        }

        // Every square is parented here, so NewTest removes all of them by destroying one object.
        m_squareParent = new GameObject("SquareParent");
        for (int i = 0; i < m_choiceborderList.Count; i++)
        {
            if (m_currentLevel != 2)
            {
                // Levels 0 and 1 get a single unit square per border, placed on that border.
                if (m_currentLevel != 3)
                {
                    m_yellowSquare = Instantiate(m_yellowSquarePrefab);
                    m_yellowSquare.name = i.ToString();
                    m_yellowSquare.transform.position = m_choiceborderList[i].transform.position;
					// Scales the square to one denominator-th of 3.2; dividing by width minus 0.01
					// makes it slightly wider so neighbours overlap. With a denominator of 4 each
					// square is just over 0.8 wide.
					m_yellowSquare.transform.localScale = new Vector3(3.2f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x-0.01f) / m_denoNum[m_currentTest], 1, 1);
                    m_yellowSquare.transform.SetParent(m_squareParent.transform);
                    m_squareList.Add(m_yellowSquare);
                }
                else if (m_currentLevel == 3)
                {
                    // Level 3 fills each border with denominator squares laid edge to edge,
                    // stepping by rendered width minus 0.01, all hidden until MoveNumCreateSquare
                    // shows them.
                    for (int j = 0; j < m_denoNum[m_currentTest] ; j++)
                    {
                        m_yellowSquare = Instantiate(m_yellowSquarePrefab);
                        m_yellowSquare.name = i.ToString();
                        m_yellowSquare.transform.localScale = new Vector3(3.2f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x-0.01f) / m_denoNum[m_currentTest], 1, 1);
                        m_yellowSquare.transform.position = m_choiceborderList[i].transform.position + new Vector3(j * (m_yellowSquare.GetComponent<Renderer>().bounds.size.x-0.01f), 0, 0);
                        m_yellowSquare.transform.SetParent(m_squareParent.transform);
                        m_squareList.Add(m_yellowSquare);
                        m_yellowSquare.SetActive(false);
                        // Every square but the last in a border shows its divider at its right
                        // edge, marking the cuts between pieces.
                        if (j < m_denoNum[m_currentTest] - 1)
                        {
                            m_yellowSquare.transform.Find("Line").gameObject.SetActive(true);
                            m_yellowSquare.transform.Find("Line").position = new Vector3(m_yellowSquare.transform.position.x + m_yellowSquare.GetComponent<Renderer>().bounds.size.x, m_yellowSquare.transform.position.y, 0);
                        }
                    }
                }
            }
            else if (m_currentLevel == 2)
            {
                // Level 2 repeats the level 3 fill on a 4.8 whole.
                for (int j = 0; j < m_denoNum[m_currentTest] ; j++)
                {
                    m_yellowSquare = Instantiate(m_yellowSquarePrefab);
                    m_yellowSquare.name = i.ToString();
                    m_yellowSquare.transform.localScale = new Vector3(4.8f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x-0.01f) / m_denoNum[m_currentTest], 1, 1);
                    m_yellowSquare.transform.position = m_choiceborderList[i].transform.position + new Vector3(j * (m_yellowSquare.GetComponent<Renderer>().bounds.size.x-0.01f), 0, 0);
                    m_yellowSquare.transform.SetParent(m_squareParent.transform);
                    m_squareList.Add(m_yellowSquare);
                    m_yellowSquare.SetActive(false);
                    if (j < m_denoNum[m_currentTest] - 1)
                    {
                        m_yellowSquare.transform.Find("Line").gameObject.SetActive(true);
                        m_yellowSquare.transform.Find("Line").position = new Vector3(m_yellowSquare.transform.position.x + m_yellowSquare.GetComponent<Renderer>().bounds.size.x, m_yellowSquare.transform.position.y, 0);
                    }
                }
            }
        }

        m_ladder = Instantiate(m_ladderPrefab);
        m_ladder.name = "Ladder";
        // The ladder sits numerator square widths right of Point0, exactly where that many laid
        // pieces end; with denominator 4 and numerator 3 that is about 2.4 right of Point0.
        m_ladder.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_squareList[0].GetComponent<Renderer>().bounds.size.x * m_numerNum[m_currentTest], -0.35f, 0);
        // Half transparent until a correct answer makes it opaque.
        m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);

    }

    /// <summary>
    /// Hover and click handling for the choice borders plus the redo and tablet confirm buttons;
    /// mouse input commits on a click, while tablet input selects on a click and commits on
    /// confirm.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString) {

        if (m_duringAnimation) {
            return;
        } 
        // The base handler runs first and may leave p_blocked set, in which case nothing below
        // runs.
        base.MouseActions(sender, eventString);
        if (p_blocked) {
            return;
        }
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        if (sender != p_iOSConfirmButton && sender.transform.parent == m_parent.transform)
        {
            // l is the chosen border's index, so the chosen piece count is l + 1.
            int l = int.Parse(sender.name);
            if (eventString == "enter")
            {
                if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
                {
                    // Clears the earlier tablet selection's highlight before drawing the new one.
                    if (m_clickObj != null)
                    {
                        for (int i = 0; i < m_choiceborderList.Count; i++)
                        {
                            m_choiceborderList[i].transform.Find("Bg").gameObject.SetActive(false);
                        }
                    }

                    // Lights borders 0 through l, so choosing index 2 highlights three borders,
                    // showing the count being picked.
                    for (int i = 0; i <= l; i++)
                    {
                        m_choiceborderList[i].transform.Find("Bg").gameObject.SetActive(true);
                    }

					if (ResourceManager.Instance.isTablet) {
						m_clickObj = sender;
						ChangeiOSConfirmButton (true);
					}
                }
            }
            if (eventString == "exit")
            {
                if (!ResourceManager.Instance.isTablet)
                {
                    for (int i = 0; i < m_choiceborderList.Count; i++)
                    {
                        m_choiceborderList[i].transform.Find("Bg").gameObject.SetActive(false);
                    }
					if (ResourceManager.Instance.isTablet) {
						m_clickObj = sender;
						ChangeiOSConfirmButton (false);
					}
                }
            }
            // On a tablet, a click only selects and highlights; the commit waits for the confirm
            // button below.
            if (eventString == "down")
            {
                if (ResourceManager.Instance.isTablet)
                {
                    if (m_clickObj != null)
                    {
                        for (int i = 0; i < m_choiceborderList.Count; i++)
                        {
                            m_choiceborderList[i].transform.Find("Bg").gameObject.SetActive(false);
                        }
                    }

                    for (int i = 0; i <= l; i++)
                    {
                        m_choiceborderList[i].transform.Find("Bg").gameObject.SetActive(true);
                    }

                    if (ResourceManager.Instance.isTablet)
                    {
                        m_clickObj = sender;
                        ChangeiOSConfirmButton(true);
                    }
                }
                // With a mouse, the click commits the choice at once and locks input.
                if (!ResourceManager.Instance.isTablet)
                {
                    m_duringAnimation = true;
                    // Levels 0 and 1 keep the borders' squares, not the borders.
                    if (m_currentLevel < 2)
                    {
                        for (int i = 0; i < m_choiceborderList.Count; i++)
                        {
                            // Destroying the parent removes every border at once; the squares live
                            // under m_squareParent and survive.
                            Destroy(m_parent);
                        }
                        // Squares past l are destroyed; one square per border means l + 1 remain.
                        for (int i = l + 1; i < m_squareList.Count; i++)
                        {
                            Destroy(m_squareList[i]);
                        }
                        // Trims the same number of entries from the tail; with six borders and l =
                        // 2, three removals leave squares 0 to 2.
                        for (int i = l + 1; i < m_choiceborderList.Count; i++)
                        {
                            m_squareList.Remove(m_squareList[m_squareList.Count - 1]);
                        }
                        StartCoroutine(MyAnimation());
                    }
                    else
                    {
                        // Levels 2 and 3 keep borders 0 through l instead; their squares stay in
                        // the list and are shown later.
                        for (int i = l + 1; i < m_choiceborderList.Count; i++)
                        {
                            Destroy(m_choiceborderList[i]);
                        }
                        // j captures the starting count because each Remove shrinks the list; with
                        // four borders and l = 1 two entries are removed and two borders remain.
                        for (int i = l + 1, j = m_choiceborderList.Count; i < j; i++)
                        {
                            m_choiceborderList.Remove(m_choiceborderList[m_choiceborderList.Count - 1]);
                        }
                        StartCoroutine(MoveNumCreateSquare());
                    }
                }
            }           
        }
        else if(eventString == "down" && sender == p_iOSConfirmButton && ResourceManager.Instance.isTablet && m_clickObj)
        {
            m_duringAnimation = true;
            if(m_currentLevel < 2)
            {
                for (int i = 0; i < m_choiceborderList.Count; i++)
                {
                    Destroy(m_parent);
                }
                for (int i = int.Parse(m_clickObj.name) + 1; i < m_squareList.Count; i++)
                {
                    Destroy(m_squareList[i]);
                }
                for (int i = int.Parse(m_clickObj.name) + 1; i < m_choiceborderList.Count; i++)
                {
                    m_squareList.Remove(m_squareList[m_squareList.Count - 1]);
                }
                StartCoroutine(MyAnimation());
            }
            else
            {
                for (int i = int.Parse(m_clickObj.name) + 1; i < m_choiceborderList.Count; i++)
                {
                    Destroy(m_choiceborderList[i]);
                }
                for (int i = int.Parse(m_clickObj.name) + 1, j = m_choiceborderList.Count; i < j; i++)
                {
                    m_choiceborderList.Remove(m_choiceborderList[m_choiceborderList.Count - 1]);
                }
                StartCoroutine(MoveNumCreateSquare());

            }

            // Clears the pending selection and hides the confirm button so it cannot fire again.
            if (ResourceManager.Instance.isTablet) {
				sender = m_clickObj;
				m_clickObj = null;                
				ChangeiOSConfirmButton (false);
			}
        }

    }

    /// <summary>
    /// Rebuilds the same test without touching m_currentTest, so the same fraction comes back.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }
    /// <summary>
    /// Destroys every object BuildSectionUI made and empties both lists before rebuilding, since
    /// BuildSectionUI only appends to them.
    /// </summary>
    protected override void NewTest() {
        Destroy(m_squareParent);
        Destroy(m_ladder);
        Destroy(m_line);
        Destroy(m_parent);
        Destroy(m_yellowSquare0);
        m_squareList.Clear();
        m_choiceborderList.Clear();

        BuildSectionUI();
        // Reopens input only after the fresh scene exists.
        m_duringAnimation = false;

    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Progress is the count of solved tests over m_maxTest; after the third success the
            // bar value is 3 / 7, about 0.43.
            float fillVal = (float)m_currentTest / (float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(fillVal);
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// After one second, hands control to OnTestFinished.
    /// </summary>
    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1);        
        OnTestFinished();
    }

    /// <summary>
    /// Level 0 and 1 result: slides the kept squares onto the line one after another, then compares
    /// their count with the numerator.
    /// </summary>
    private IEnumerator MyAnimation()
    {
        for (int i = 0; i < m_squareList.Count; i++)
        {
            // Square i goes to Point0.x plus i widths minus (i + 1) times 0.01, overlapping
            // neighbours slightly, with its bottom on the line; each move takes 0.8 s and the next
            // starts after 0.85 s.
            iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_line.transform.Find("Point0").position.x + i * m_squareList[0].GetComponent<Renderer>().bounds.size.x - (i + 1) * 0.01f, "y", m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.85f);
        }
        // Correct when the kept count equals the numerator; picking index 2 for a numerator of 3
        // lays three squares and succeeds.
        if (m_squareList.Count == m_numerNum[m_currentTest])
        {
            m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
            p_playerAnimator.SetInteger("walkstatus", 1);
            // The wait is distance over the same 3.5 speed given to iTween, so the next animation
            // state starts when the walk ends.
            float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
            iTween.MoveBy(p_player, iTween.Hash("x", m_distance, "speed", 3.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(m_distance / 3.5f);
            p_playerAnimator.SetInteger("walkstatus", 3);
            // Descent runs from a point a quarter of the player's height above its centre down to
            // the ladder's bottom edge.
            m_distance = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y*0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
            iTween.MoveBy(p_player, iTween.Hash("y", -m_distance, "speed", 3.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(m_distance / 3.5f + 0.08f);
            p_playerAnimator.SetInteger("walkstatus", 4);
            yield return new WaitForSeconds(0.15f);
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            m_currentTestIsCorrect = false;
            // Marks the point 0.5 past where the laid squares end, then reports failure.
            p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
            Finish();
        }
    }

    /// <summary>
    /// Level 2 and 3 result in stages: drop the fraction labels, draw lines from each separator to
    /// its border's pieces and show them, draw lines from each numerator to one piece per border
    /// and keep only that piece, then slide those pieces onto the line and compare the border count
    /// with the numerator.
    /// </summary>
    private IEnumerator MoveNumCreateSquare()
    {
        for (int i = 0; i < m_choiceborderList.Count; i++)
        {
            // Every fraction label drops one unit over 0.8 s.
            iTween.MoveTo(m_choiceborderList[i].transform.Find("Fraction").gameObject, iTween.Hash("y", m_choiceborderList[i].transform.Find("Fraction").position.y - 1, "time", 0.8f, "EaseType", "linear"));
        }
        yield return new WaitForSeconds(0.85f);

        // Denominator start markers per kept border, all placed on its separator; the separator
        // itself is added the same number of times as end points so indices pair up.
        for (int i = 0; i < m_choiceborderList.Count; i++)
        {
            for (int j = 0; j < m_denoNum[m_currentTest]; j++)
            {
                GameObject temp = new GameObject(j.ToString());
                temp.transform.position = m_choiceborderList[i].transform.Find("Fraction").Find("Sep").position;
                m_lineStartPos.Add(temp);
            }
        }
        for (int i = 0; i < m_choiceborderList.Count; i++)
        {
            for (int j = 0; j < m_denoNum[m_currentTest]; j++)
            {
                m_lineEndPos.Add(m_choiceborderList[i].transform.Find("Fraction").Find("Sep").gameObject);
            }
        }

        // No end offset in this stage; setting the flag makes Update begin drawing.
        m_yPos = 0;
        m_isDrawLine = true;
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            // Marker k moves to the centre of square k; markers follow the same border-major order
            // as m_squareList, so each border's lines fan out to its own squares.
            iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_squareList[i].transform.position.x + m_squareList[i].GetComponent<Renderer>().bounds.size.x * 0.5f, "y", m_squareList[i].transform.position.y, "time", 0.8f, "EaseType", "linear"));

        }
        yield return new WaitForSeconds(0.8f);
       
        for (int i = 0; i < m_choiceborderList.Count; i++)
        {
            m_choiceborderList[i].transform.Find("Fraction").Find("Deno").GetComponent<TextMesh>().color = Color.grey;
        }
        // Shows exactly the squares of the kept borders; squares of trimmed borders stay hidden.
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            m_squareList[i].SetActive(true);
        }
        yield return new WaitForSeconds(0.3f);
        // Stopping the flag lets Update remove the canvas; the temporary markers are destroyed and
        // both lists emptied before reuse.
        m_isDrawLine = false;
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            Destroy(m_lineStartPos[i]);
        }
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();

        // One start marker per kept border, 0.18 above its numerator.
        for (int i = 0; i < m_choiceborderList.Count; i++)
        {
            GameObject temp = new GameObject(i.ToString());
            temp.transform.position = m_choiceborderList[i].transform.Find("Fraction").Find("Numer").position + new Vector3(0, 0.18f, 0);
            m_lineStartPos.Add(temp);
        }      
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            m_choiceborderList[i].transform.Find("Bg").gameObject.SetActive(false);
            m_lineEndPos.Add(m_choiceborderList[i].transform.Find("Fraction").Find("Numer").gameObject);
        }

        // The 0.18 end offset makes each line end at its marker's raised starting point.
        m_yPos = 0.18f;
        m_isDrawLine = true;
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            // Each marker moves to the first square of its border, index i times the denominator;
            // the half-width comes from square i, which has the same width.
            iTween.MoveTo(m_lineStartPos[i], iTween.Hash("x", m_squareList[i * m_denoNum[m_currentTest]].transform.position.x + m_squareList[i].GetComponent<Renderer>().bounds.size.x * 0.5f, "y", m_squareList[i * m_denoNum[m_currentTest]].transform.position.y, "time", 0.5f, "EaseType", "linear"));

        }
        yield return new WaitForSeconds(0.5f);
        // Keeps only the first square of each border, one piece per chosen border.
        for (int i = 0; i < m_squareList.Count; i++)
        {
            if (i % m_denoNum[m_currentTest] != 0)
            {
                m_squareList[i].SetActive(false);
            }
        }
        for (int i = 0; i < m_choiceborderList.Count; i++)
        {
            m_choiceborderList[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < m_squareList.Count; i++)
        {
            m_squareList[i].transform.Find("Line").gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(0.3f);
        m_isDrawLine = false;
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            Destroy(m_lineStartPos[i]);
        }
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();

        yield return new WaitForSeconds(0.5f);
        // j counts squares already moved; activeSelf skips the first squares of trimmed borders,
        // which were never shown. With denominator 5 and three kept borders, squares 0, 5 and 10
        // go to slots 0, 1 and 2.
        for (int i = 0, j = 0;i  < m_squareList.Count; i++)
        {
            if(i%m_denoNum[m_currentTest]==0 && m_squareList[i].activeSelf)
            {
                iTween.MoveTo(m_squareList[i], iTween.Hash( "x", m_line.transform.Find("Point0").position.x + j * m_squareList[0].GetComponent<Renderer>().bounds.size.x - (j + 1) * 0.01f, "y", m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.85f);
                j++;
            }      
        }
        // Correct when the number of kept borders equals the numerator.
        if (m_choiceborderList.Count == m_numerNum[m_currentTest])
        {
            m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
            p_playerAnimator.SetInteger("walkstatus", 1);
            float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
            iTween.MoveBy(p_player, iTween.Hash("x", m_distance, "speed", 3.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(m_distance / 3.5f);
            p_playerAnimator.SetInteger("walkstatus", 3);
            m_distance = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y*0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
            iTween.MoveBy(p_player, iTween.Hash("y", -m_distance, "speed", 3.5f, "EaseType", "linear"));
            // Same walk-then-descend sequence as MyAnimation, with slightly shorter waits at the
            // end.
            yield return new WaitForSeconds(m_distance / 3.5f);
            p_playerAnimator.SetInteger("walkstatus", 4);
            yield return new WaitForSeconds(0.1f);
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            m_currentTestIsCorrect = false;
            // The failure marker uses the kept border count, the number of squares just laid.
            p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_choiceborderList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
            Finish();
        }
    }

    #region Draw line
    /// <summary>
    /// Destroys last frame's lines and draws one blue line, 0.05 wide, per index from tempStart to
    /// tempEnd raised by m_yPos; tempEnd needs at least as many entries as tempStart.
    /// </summary>
    private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
    {
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        for (int i = 0; i < tempStart.Count; i++)
        {
            linePoints[0] = new Vector2(tempStart[i].transform.position.x, tempStart[i].transform.position.y);
            linePoints[1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y + m_yPos);
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }

        if (GameObject.Find("VectorCanvas"))
        {
            // Switches the canvas to world space and raises its sorting order to 15, only while it
            // is below 15.
            if (GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
            {
                GameObject vectorLineCanvas = GameObject.Find("VectorCanvas");
                vectorLineCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                vectorLineCanvas.GetComponent<Canvas>().sortingOrder = 15;
            }
        }
    }
    #endregion
}
