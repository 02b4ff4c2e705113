using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

// Prime Factorization Manager
public class PFPrimeFactorizationManager : SectionManager
{
    /// <summary>
    /// Grid cells of the rectangle currently offered, stored column by column, so Count equals
    /// columns × rows; BuildColorSquare compares the yellow square count against it.
    /// </summary>
    private List<GameObject> m_squareList = new List<GameObject>();
    /// <summary>
    /// One yellow square per unit of the number being split, filled by BuildColorSquare.
    /// </summary>
    private List<GameObject> m_yellowSquareList = new List<GameObject>();
    /// <summary>
    /// Number copies that ParentIsPrime or ShowExpression move into the final equation; in
    /// ShowExpression the starting number is added last.
    /// </summary>
    private List<GameObject> m_tempList = new List<GameObject>();
    /// <summary>
    /// Current row of factor nodes waiting for a Prime/Composite choice; the node at index
    /// m_primeIndex - 1 or m_index - 1 is the one revealed next.
    /// </summary>
    private List<GameObject> m_childList = new List<GameObject>();
    /// <summary>
    /// Children produced by splits in the current row; once the row is finished they are copied
    /// into m_childList and this list is emptied.
    /// </summary>
    private List<GameObject> m_childtempList = new List<GameObject>();
    private List<GameObject> m_lineList = new List<GameObject>();
    /// <summary>
    /// Nodes marked Prime, in the order they were marked; ShowExpression writes them from left to
    /// right.
    /// </summary>
    private List<GameObject> m_primeList = new List<GameObject>();
    private List<GameObject> m_childtempList1 = new List<GameObject>();
    /// <summary>
    /// Paired by index with m_lineEndPos: while m_isDrawLine is set, each yellow square here gets a
    /// blue line to the object at the same index there.
    /// </summary>
    private List<GameObject> m_lineStartPos = new List<GameObject>();
    private List<GameObject> m_lineEndPos = new List<GameObject>();
    private GameObject m_number;
    private GameObject m_choiceSquare;
    private GameObject m_parent;
    private GameObject m_yellowParent;
    private GameObject m_bottomNum;
    private GameObject m_rightNum;
    /// <summary>
    /// Collider switched on only while a grid is being sized; a desktop click on it confirms the
    /// grid.
    /// </summary>
    private GameObject m_bgCollider;
    private GameObject m_yellowSquare;
    private GameObject m_line;
    private GameObject m_lineParent;
    private GameObject m_equalSign;
    private GameObject m_multSign;
    /// <summary>
    /// Root of the final equation objects, destroyed by NewTest.
    /// </summary>
    private GameObject m_expression;
    /// <summary>
    /// Root of the whole factor tree: the starting number and, after the first split, its two child
    /// nodes and their branch lines.
    /// </summary>
    private GameObject m_parentNumber;
    /// <summary>
    /// Node currently being split; Update measures the grid from its position and BuildColorSquare
    /// reads its number.
    /// </summary>
    private GameObject m_tempNumber;
    private GameObject m_tempParent;
    /// <summary>
    /// On tablets, the Prime/Composite button pressed down and not yet left; a release commits only
    /// while this is still set.
    /// </summary>
    private GameObject m_iosObj;
    private Sprite m_BGPrefab;
    private GameObject m_numberPrefab;
    private GameObject m_choiceSquarePrefab;
    private GameObject m_bandrNumPrefab;
    private GameObject m_bgColliderPrefab;
    private GameObject m_yellowSquarePrefab;
    private GameObject m_linePrefab;
    private GameObject m_equalSignPrefab;
    private GameObject m_multSignPrefab;
    private GameObject m_smallBgPrefab;
    /// <summary>
    /// Tests per session; also the length of m_randomNum and the divisor of the progress fraction
    /// in Finish.
    /// </summary>
    private int m_maxTest = 7;
    private int m_currentTest;
    /// <summary>
    /// Set by the coroutine that ends a test and read by Finish to pick success or failure.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While set, MouseActions ignores all input.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Level index from GameController; values 0 to 4 select the number ranges in
    /// InitGameVariables.
    /// </summary>
    private int m_currentLevel;
    /// <summary>
    /// While set, Update rebuilds the grid to follow the pointer.
    /// </summary>
    private bool m_controlUpdate;
    /// <summary>
    /// Side length of one grid cell in world units, read after the prefab scale for the current
    /// number is chosen.
    /// </summary>
    private float m_squareWidth;
    /// <summary>
    /// Columns and rows of the chosen grid; m_squareY is also the column height used when squares
    /// that do not fit are stacked on the floor.
    /// </summary>
    private int m_squareX;
    private int m_squareY;
    /// <summary>
    /// While set, Update redraws the blue lines each frame; while clear, Update destroys the
    /// VectorCanvas object.
    /// </summary>
    private bool m_isDrawLine;
    /// <summary>
    /// Counts nodes handled in the current row, advanced on Composite and on a correct Prime; it
    /// equals 1 only after the starting number is split, which BuildColorSquare uses to recognise
    /// the first split.
    /// </summary>
    private int m_index;
    /// <summary>
    /// Advanced together with m_index; PrimeMoveBack compares m_primeIndex - 1 with
    /// m_childList.Count to detect the end of a row.
    /// </summary>
    private int m_primeIndex;
    /// <summary>
    /// Result of the trial division run when Prime is pressed; NewTest sets it back to true.
    /// </summary>
    private bool m_isPrime = true;
    /// <summary>
    /// Set in BuildColorSquare when a node split before the end of its row is composite; it decides
    /// whether a row is promoted in PrimeMoveBack and which branch animations play.
    /// </summary>
    private bool tempBool;
    private bool tempBool1;
    private bool m_bool;
    private bool m_bool1;
    private bool m_bool2;
    private bool m_bool3;
    private bool m_bool5;
    /// <summary>
    /// Number of committed Prime/Composite presses in this test; the value 1 marks a choice on the
    /// starting number.
    /// </summary>
    private int m_mouseIndex;
    /// <summary>
    /// Lines drawn in the previous frame, destroyed and rebuilt by drawBundleLines.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer overwritten with each line's endpoints before the line is built.
    /// </summary>
    private Vector2[] linePoints = new Vector2[]
    {
        Vector2.zero,
        Vector2.zero
    };
    /// <summary>
    /// One number per test, indexed by m_currentTest.
    /// </summary>
    private int[] m_randomNum;
    /// <summary>
    /// While set, the redo, return, info and gold buttons are ignored.
    /// </summary>
    private bool m_controlRodo;
    /// <summary>
    /// Counts rows finished by splitting their last node; it is zero during the first row.
    /// </summary>
    private int m_col;
    private bool m_bool4;
    VectorLine line;

    // Use this for initialization
    void Start()
    {
        // Shared section UI comes first; the asset bundle has to be loaded before LoadFont, which
        // edits the loaded prefabs.
        BuildCommonUI();

        LoadAssetBundle();
        LoadFont();
        // InitGameVariables fills m_randomNum, which BuildSectionUI reads for the first test.
        InitGameVariables();

        m_currentTest = 0;

        BuildSectionUI();
    }
	
	// Update is called once per frame
	void Update()
    {
        // Nothing below runs once the test is blocked.
        if (!p_blocked)
        {
            // Draw Line
            if (!m_isDrawLine)
            {
                // When no lines are wanted, removes the canvas that drawBundleLines leaves behind.
                if (GameObject.Find("VectorCanvas"))
                {
                    Destroy(GameObject.Find("VectorCanvas"));
                }
            }
            else
            {
                // Lines are rebuilt every frame so they follow the yellow squares and the number
                // copy while iTween moves them.
                drawBundleLines(m_lineStartPos, m_lineEndPos);
            }

            // Set by MouseActions when Composite is chosen and cleared when the grid is confirmed.
            if (m_controlUpdate)
            {
                // 当前鼠标的位置
                Vector3 currentMousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
                // 计算出Ｘ轴和Ｙ轴差值
                int x = (int)((currentMousePos.x - m_tempNumber.transform.position.x) / m_squareWidth) + 1;
                // Both counts are 1-based: the cast truncates toward zero and 1 is added, so a
                // pointer 2.7 cell widths right of the node gives x = 3 and one 0.4 widths left of
                // it gives 1. Rows are measured down from 0.5 below the node, where the grid's top
                // edge lies, and the mouse z of minus the camera z maps the pointer onto the z = 0
                // plane.
                int y = (int)((m_tempNumber.transform.position.y - 0.5f - currentMousePos.y) / m_squareWidth) + 1;
                // 判断条件是否符合生成条件
                if ((x > 2 && y > 1) ||
                    (y > 2 && x > 1))
                {
                    // Reached when the grid would be at least 3 × 2 or 2 × 3; the whole grid and
                    // both labels are destroyed and rebuilt on every frame the pointer stays in
                    // such a cell, not only when the size changes.
                    m_squareX = x;
                    m_squareY = y;
                    for (int i = 0; i < m_squareList.Count; i++)
                    {
                        Destroy(m_squareList[i]);
                    }
                    Destroy(m_bottomNum);
                    Destroy(m_rightNum);
                    m_squareList.Clear();
                    // Cells are placed column by column: cell i sits in column i / y and row i %
                    // y, so for x = 3 and y = 2, cell 4 is column 2, row 0.
                    for (int i = 0; i < x * y; i++)
                    {
                        m_choiceSquare = Instantiate(m_choiceSquarePrefab);
                        m_choiceSquare.name = i.ToString();

                        m_choiceSquare.transform.position = new Vector3(m_tempNumber.transform.position.x + (i / y) * m_squareWidth, m_tempNumber.transform.position.y - 0.5f - (i % y) * m_squareWidth, 0);
                        m_choiceSquare.transform.SetParent(m_parent.transform);
                        m_squareList.Add(m_choiceSquare);
                        // Only cells on the outer edge switch on a border child, so together the
                        // borders outline the rectangle.
                        if (i / y == 0)
                        {
                            m_choiceSquare.transform.Find("Left").gameObject.SetActive(true);
                        }
                        if (i % y == 0)
                        {
                            m_choiceSquare.transform.Find("Top").gameObject.SetActive(true);
                        }
                        if (i / y == x - 1)
                        {
                            m_choiceSquare.transform.Find("Right").gameObject.SetActive(true);
                        }
                        if (i % y == y - 1)
                        {
                            m_choiceSquare.transform.Find("Bottom").gameObject.SetActive(true);
                        }
                    }

                    // Bottom label centred under the grid and 0.3 below it, showing the column
                    // count.
                    m_bottomNum = Instantiate(m_bandrNumPrefab);
                    m_bottomNum.name = "BottomNum";
                    m_bottomNum.transform.SetParent(m_parent.transform);
                    m_bottomNum.transform.position = new Vector3(m_tempNumber.transform.position.x + x * m_squareWidth * 0.5f, m_tempNumber.transform.position.y - 0.5f - y * m_squareWidth - 0.3f, 0);
                    m_bottomNum.GetComponent<TextMesh>().text = x.ToString();
                    // Right label 0.3 to the right of the grid at half its height, showing the row
                    // count.
                    m_rightNum = Instantiate(m_bandrNumPrefab);
                    m_rightNum.name = "RightNum";
                    m_rightNum.transform.SetParent(m_parent.transform);
                    m_rightNum.transform.position = new Vector3(m_tempNumber.transform.position.x + x * m_squareWidth + 0.3f, m_tempNumber.transform.position.y - 0.5f - y * m_squareWidth * 0.5f, 0);
                    m_rightNum.GetComponent<TextMesh>().text = y.ToString();
                }
                else if (x < 2 || y < 2)
                {
                    // Pointer less than two cells out in either direction: the grid stays as
                    // drawn, and its size is read back from the two labels.
                    m_squareX = int.Parse(m_bottomNum.GetComponent<TextMesh>().text);
                    m_squareY = int.Parse(m_rightNum.GetComponent<TextMesh>().text);
                }
                else
                {
                    // Only x == 2 with y == 2 reaches here, and the grid falls back to 2 × 2, the
                    // layout MouseActions builds when Composite is pressed.
                    m_squareX = x;
                    m_squareY = y;
                    for (int i = 0; i < m_squareList.Count; i++)
                    {
                        Destroy(m_squareList[i]);
                    }
                    Destroy(m_bottomNum);
                    Destroy(m_rightNum);
                    m_squareList.Clear();
                    for (int i = 0; i < 4; i++)
                    {
                        m_choiceSquare = Instantiate(m_choiceSquarePrefab);
                        m_choiceSquare.name = i.ToString();
                        // The container sits at the grid's top-left corner, so the -45° turn in
                        // BuildColorSquare pivots there.
                        m_parent.transform.position = new Vector3(m_tempNumber.transform.position.x, m_tempNumber.transform.position.y - 0.5f, 0);
                        m_choiceSquare.transform.position = new Vector3(m_tempNumber.transform.position.x + (i / 2) * m_squareWidth, m_tempNumber.transform.position.y - 0.5f - (i % 2) * m_squareWidth, 0);
                        m_choiceSquare.transform.SetParent(m_parent.transform);
                        m_squareList.Add(m_choiceSquare);
                        if (i / 2 == 0)
                        {
                            m_choiceSquare.transform.Find("Left").gameObject.SetActive(true);
                        }
                        if (i % 2 == 0)
                        {
                            m_choiceSquare.transform.Find("Top").gameObject.SetActive(true);
                        }
                        if (i / 2 == 1)
                        {
                            m_choiceSquare.transform.Find("Right").gameObject.SetActive(true);
                        }
                        if (i % 2 == 1)
                        {
                            m_choiceSquare.transform.Find("Bottom").gameObject.SetActive(true);
                        }
                    }
                    m_bottomNum = Instantiate(m_bandrNumPrefab);
                    m_bottomNum.name = "BottomNum";
                    m_bottomNum.transform.SetParent(m_parent.transform);
                    m_bottomNum.transform.position = new Vector3(m_tempNumber.transform.position.x + 2 * m_squareWidth * 0.5f, m_tempNumber.transform.position.y - 0.5f - 2 * m_squareWidth - 0.3f, 0);
                    m_rightNum = Instantiate(m_bandrNumPrefab);
                    m_rightNum.name = "RightNum";
                    m_rightNum.transform.SetParent(m_parent.transform);
                    m_rightNum.transform.position = new Vector3(m_tempNumber.transform.position.x + 2 * m_squareWidth + 0.3f, m_tempNumber.transform.position.y - 0.5f - 2 * m_squareWidth * 0.5f, 0);
                }
            }
        }
    }

    /// <summary>
    /// Loads each sprite and prefab by name from p_assetBundle; later Instantiate calls in this
    /// class use these references.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section1_5");
        m_numberPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_Number");
        m_choiceSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_Square");
        m_bandrNumPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_BandRNum");
        m_bgColliderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_BGCollider");
        m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_YellowSquare");
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_Line");
        m_equalSignPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_1_Equal");
        m_multSignPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_1_MultSign");
        m_smallBgPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_5_SmallBg");
    }

    /// <summary>
    /// Edits the prefabs themselves, so number nodes and side labels instantiated from them
    /// afterwards carry the default Chinese font and its material.
    /// </summary>
    protected void LoadFont()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;
        m_numberPrefab.transform.Find("Num").GetComponent<TextMesh>().font = font;
        m_numberPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = font.material;
        m_bandrNumPrefab.GetComponent<TextMesh>().font = font;
        m_bandrNumPrefab.GetComponent<MeshRenderer>().material = font.material;
    }

    /// <summary>
    /// Fills m_randomNum with one number per test, in a range set by the current level.
    /// </summary>
    protected override void InitGameVariables()
    {
        // 得到当前关数
        m_currentLevel = GameController.Instance.currentLevel;
        // 随机生成一个数
        m_randomNum = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            // Random.Range with int arguments excludes the upper bound: level 0 gives 2–7, level 1
            // gives 8–15 and level 2 gives 16–29.
            if (m_currentLevel == 0)
            {
                m_randomNum[i] = Random.Range(2, 8);
            }
            else if (m_currentLevel == 1)
            {
                m_randomNum[i] = Random.Range(8, 16);
            }
            else if (m_currentLevel == 2)
            {
                m_randomNum[i] = Random.Range(16, 30);
            }
            else if (m_currentLevel == 3)
            {
                // Levels 3 and 4 use products of two digits from 1 to 9, redrawn until they fall
                // in 30–50 (level 3) or reach at least 50 (level 4, at most 81), so 36 = 4 × 9 can
                // appear but 37 cannot.
                m_randomNum[i] = Random.Range(1, 10) * Random.Range(1, 10);
                while (m_randomNum[i] < 30 || m_randomNum[i] > 50)
                {
                    m_randomNum[i] = Random.Range(1, 10) * Random.Range(1, 10);
                }
            }
            else if (m_currentLevel == 4)
            {
                m_randomNum[i] = Random.Range(1, 10) * Random.Range(1, 10);
                while (m_randomNum[i] < 50)
                {
                    m_randomNum[i] = Random.Range(1, 10) * Random.Range(1, 10);
                }
            }
            
            // Only neighbouring tests are compared; on a repeat, i-- plus the loop's i++ draws the
            // same slot again, so equal values can still appear further apart.
            if (i != 0)
            {
                if (m_randomNum[i] == m_randomNum[i - 1])
                {
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// Builds the view for the current test: background, player position, the starting number node
    /// and the hidden background collider.
    /// </summary>
    protected override void BuildSectionUI()
    {
        // The confirm button stays hidden until a grid is being sized on a tablet.
        ChangeiOSConfirmButton(false);
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
        // Puts the player's centre at -5.5 plus half its renderer width plus 0.3; -5.5 is also the
        // floor that squares which do not fit fall to.
        p_player.transform.position = new Vector3(p_player.transform.position.x, -5.5f + p_player.GetComponent<Renderer>().bounds.size.x * 0.5f + 0.3f, 0);

        // ParentNumber roots the factor tree; NewTest destroys it together with everything
        // parented to it.
        m_parentNumber = new GameObject("ParentNumber");
        m_number = Instantiate(m_numberPrefab);
        m_number.name = "NumberParent";
        m_number.transform.Find("Num").GetComponent<TextMesh>().text = m_randomNum[m_currentTest].ToString();
        // One-digit numbers get the smaller background sprite; child nodes follow the same rule.
        if (m_randomNum[m_currentTest] < 10)
        {
            m_number.GetComponent<SpriteRenderer>().sprite = m_smallBgPrefab.GetComponent<SpriteRenderer>().sprite;
        }
        m_number.transform.SetParent(m_parentNumber.transform);
        m_bgCollider = Instantiate(m_bgColliderPrefab);
        m_bgCollider.name = "BgCollider";
        // MouseActions activates it when Composite is chosen.
        m_bgCollider.SetActive(false);
        m_lineParent = new GameObject("Line");
    }

    /// <summary>
    /// Routes pointer events: status bar buttons, Prime/Composite choices on number nodes, and
    /// confirmation of the grid size.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Block mouse actions during animation
        if (m_duringAnimation)
        {
            return;
        }
        // While a choice or split is in progress, the return, info and gold buttons are dropped
        // before the base class sees the event.
        if (m_controlRodo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }
        }

        // Base handling runs before the p_blocked check, so only the section-specific handling
        // below stops once a test is finished.
        base.MouseActions(sender, eventString);

        // Block mouse actions after test is finished
        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo)
        {
            // Redo acts only on press and only when no choice or split is in progress.
            if (eventString == "down" && !m_controlRodo)
            {
                RedoCurrentTest();
            }
        }

        // Other status bar children were already handled by the base call.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        if (sender != m_bgCollider)
        {
            if (sender.name == "Prime" || sender.name == "Composite")
            {
                if (eventString == "enter")
                {
                    // Hover highlight is desktop only; tablets light the button on press instead.
                    if (!ResourceManager.Instance.isTablet)
                    {
                        sender.transform.Find("Bg").gameObject.SetActive(true);
                    }
                }
                if (eventString == "exit")
                {
                    sender.transform.Find("Bg").gameObject.SetActive(false);
                    if (ResourceManager.Instance.isTablet)
                    {
                        // Sliding off a pressed button on a tablet cancels it, because the release
                        // below needs m_iosObj.
                        if (m_iosObj == sender)
                        {
                            m_iosObj = null;
                        }
                    }
                }
                if (ResourceManager.Instance.isTablet)
                {
                    if (eventString == "down")
                    {
                        sender.transform.Find("Bg").gameObject.SetActive(true);
                        m_iosObj = sender;
                    }
                }
                // A choice commits on press with a mouse, or on a tablet on release while the
                // pressed button is still remembered; m_iosObj tests false once cleared.
                if (((!ResourceManager.Instance.isTablet) && eventString == "down") ||
                    (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj))
                {
                    // Counting commits lets the first choice, on the starting number, take its own
                    // path.
                    m_mouseIndex++;

                    if (sender.name == "Prime")
                    {
                        // Blocks redo and leaving while the result plays out.
                        m_controlRodo = true;
                        sender.SetActive(false);
                        sender.transform.parent.Find("Composite").gameObject.SetActive(false);
                        // Buttons and the normal background are hidden and PrimeBg is shown;
                        // PrimeMoveBack later counts the nodes whose PrimeBg is active.
                        sender.transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                        sender.transform.parent.Find("PrimeBg").gameObject.SetActive(true);
                        // Trial division by 2 to n - 1: 9 is found composite at i = 3, while 7,
                        // and 2 (the loop never runs), stay prime.
                        int tempNum = int.Parse(sender.transform.parent.Find("Num").GetComponent<TextMesh>().text);
                        for (int i = 2; i < tempNum; i++)
                        {
                            if (tempNum % i == 0 && tempNum != 2)
                            {
                                m_isPrime = false;
                            }
                        }
                        // Starting number: a correct Prime ends the test as N = N × 1, a wrong one
                        // fails it.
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
                            // Child node: recorded for the equation before the check; a correct
                            // answer advances both row counters and moves on through
                            // PrimeMoveBack.
                            m_primeList.Add(sender.transform.parent.gameObject);
                            if (m_isPrime)
                            {
                                m_primeIndex++;
                                m_index++;
                                StartCoroutine(PrimeMoveBack());
                            }
                            else
                            {
                                StartCoroutine(CompositeNotPrime(sender));
                            }
                        }
                    }
                    // Composite is not verified here; a prime still fails later, because every
                    // grid offered has at least 2 cells per side and its cell count x × y can
                    // never equal a prime.
                    if (sender.name == "Composite")
                    {
                        // Both counters advance now, so BuildColorSquare sees m_index == 1 for the
                        // starting number, and m_index - 1 is the index of the next node in the
                        // row.
                        m_index++;
                        m_primeIndex++;
                        sender.SetActive(false);
                        sender.transform.parent.Find("Prime").gameObject.SetActive(false);
                        // m_parent is a bare copy of the square prefab, with its sprite off and
                        // border children removed, used as the container that the grid, its labels
                        // and later the yellow squares turn with.
                        m_parent = Instantiate(m_choiceSquarePrefab);
                        m_parent.name = "Parent";
                        m_parent.GetComponent<SpriteRenderer>().enabled = false;
                        Destroy(m_parent.transform.Find("Top").gameObject);
                        Destroy(m_parent.transform.Find("Bottom").gameObject);
                        Destroy(m_parent.transform.Find("Left").gameObject);
                        Destroy(m_parent.transform.Find("Right").gameObject);
                        // Clear
                        for (int i = 0; i < m_squareList.Count; i++)
                        {
                            Destroy(m_squareList[i]);
                        }
                        Destroy(m_bottomNum);
                        Destroy(m_rightNum);
                        m_squareList.Clear();
                        // Create Square
                        if (int.Parse(sender.transform.parent.Find("Num").GetComponent<TextMesh>().text) >= 30 && int.Parse(sender.transform.parent.Find("Num").GetComponent<TextMesh>().text) < 50)
                        {
                            // The scale is set on the prefabs, so it carries into every cell and
                            // yellow square made until the next Composite: 30–49 uses 0.6, 50 and
                            // above 0.4, smaller numbers 1.
                            m_choiceSquarePrefab.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                            m_yellowSquarePrefab.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                        }
                        else if (int.Parse(sender.transform.parent.Find("Num").GetComponent<TextMesh>().text) >= 50)
                        {
                            m_choiceSquarePrefab.transform.localScale = new Vector3(0.4f, 0.4f, 1);
                            m_yellowSquarePrefab.transform.localScale = new Vector3(0.4f, 0.4f, 1);
                        }
                        else
                        {
                            m_choiceSquarePrefab.transform.localScale = new Vector3(1, 1, 1);
                            m_yellowSquarePrefab.transform.localScale = new Vector3(1, 1, 1);
                        }
                        // Cell width is read after the scale is set and drives all the layout
                        // maths in Update and BuildColorSquare.
                        m_squareWidth = m_choiceSquarePrefab.GetComponent<SpriteRenderer>().bounds.size.x;
                        // The starting grid is 2 × 2, built the same way as the fallback in
                        // Update.
                        for (int i = 0; i < 4; i++)
                        {
                            m_choiceSquare = Instantiate(m_choiceSquarePrefab);
                            m_choiceSquare.name = i.ToString();
                            m_parent.transform.position = new Vector3(sender.transform.parent.position.x, sender.transform.parent.position.y - 0.5f, 0);
                            m_choiceSquare.transform.position = new Vector3(sender.transform.parent.position.x + (i / 2) * m_squareWidth, sender.transform.parent.position.y - 0.5f - (i % 2) * m_squareWidth, 0);
                            m_choiceSquare.transform.SetParent(m_parent.transform);
                            m_squareList.Add(m_choiceSquare);
                            if (i / 2 == 0)
                            {
                                m_choiceSquare.transform.Find("Left").gameObject.SetActive(true);
                            }
                            if (i % 2 == 0)
                            {
                                m_choiceSquare.transform.Find("Top").gameObject.SetActive(true);
                            }
                            if (i / 2 == 1)
                            {
                                m_choiceSquare.transform.Find("Right").gameObject.SetActive(true);
                            }
                            if (i % 2 == 1)
                            {
                                m_choiceSquare.transform.Find("Bottom").gameObject.SetActive(true);
                            }
                        }
                        m_bottomNum = Instantiate(m_bandrNumPrefab);
                        m_bottomNum.name = "BottomNum";
                        m_bottomNum.transform.SetParent(m_parent.transform);
                        m_bottomNum.transform.position = new Vector3(sender.transform.parent.position.x + 2 * m_squareWidth * 0.5f, sender.transform.parent.position.y - 0.5f - 2 * m_squareWidth - 0.3f, 0);
                        m_rightNum = Instantiate(m_bandrNumPrefab);
                        m_rightNum.name = "RightNum";
                        m_rightNum.transform.SetParent(m_parent.transform);
                        m_rightNum.transform.position = new Vector3(sender.transform.parent.position.x + 2 * m_squareWidth + 0.3f, sender.transform.parent.position.y - 0.5f - 2 * m_squareWidth * 0.5f, 0);

                        // From here Update resizes the grid around m_tempNumber every frame until
                        // the player confirms.
                        m_controlUpdate = true;
                        m_bgCollider.SetActive(true);
                        m_tempNumber = sender.transform.parent.gameObject;
                        if (ResourceManager.Instance.isTablet)
                        {
                            ChangeiOSConfirmButton(true);
                        }
                    }
                }
            }
        }
        // Mouse actions on the bg collider
        if (sender == m_bgCollider)
        {
            // On desktop a click on the background confirms the grid; stopping Update first keeps
            // m_squareList and m_squareX/Y fixed for BuildColorSquare.
            if (!ResourceManager.Instance.isTablet)
            {
                if (eventString == "down")
                {
                    m_controlUpdate = false;
                    m_controlRodo = true;
                    m_duringAnimation = true;
                    StartCoroutine(BuildColorSquare());
                }
            }
        }
        // Tablets confirm with this button instead, which is hidden again as soon as it is
        // pressed.
        if (sender == p_iOSConfirmButton)
        {
            if (eventString == "down" && ResourceManager.Instance.isTablet)
            {
                ChangeiOSConfirmButton(false);
                m_controlRodo = true;
                m_controlUpdate = false;
                m_duringAnimation = true;
                StartCoroutine(BuildColorSquare());
            }
        }
    }

    /// <summary>
    /// Restarts the current test as failed.
    /// </summary>
    private void RedoCurrentTest()
    {
        // m_currentTest is not advanced, so the same number is shown again.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Tears down every object of the current test, rebuilds the view for m_currentTest and resets
    /// the shared counters and flags.
    /// </summary>
    protected override void NewTest()
    {
        // Destroying the roots removes their children as well, so the lists below only refer to
        // destroyed objects and are emptied.
        Destroy(m_parent);
        Destroy(m_expression);
        Destroy(m_yellowParent);
        Destroy(m_line);
        Destroy(m_number);
        Destroy(m_bgCollider);
        Destroy(m_lineParent);
        Destroy(m_parentNumber);

        m_squareList.Clear();
        m_tempList.Clear();
        m_yellowSquareList.Clear();
        m_childList.Clear();
        m_childtempList.Clear();
        m_childtempList1.Clear();
        m_primeList.Clear();
        m_lineList.Clear();
        m_controlRodo = false;

        // BuildSectionUI depends on none of the flags reset below, only on m_randomNum and
        // m_currentTest.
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
        m_bool2 = false;
        m_bool3 = false;
        m_bool5 = false;
        m_controlUpdate = false;
        m_col = 0;
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Reports the test result to the player and status bar.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            // Progress is the share of tests passed so far, for example 3 / 7 ≈ 0.43 after the
            // third success.
            m_currentTest++;
            float percent = (float)m_currentTest / m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percent);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second and then calls OnTestFinished.
    /// </summary>
    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1);
        OnTestFinished();
    }

    /// <summary>
    /// Success path for a starting number correctly marked Prime: builds and animates the equation
    /// N = N × 1.
    /// </summary>
    IEnumerator ParentIsPrime()
    {
        // 基本表达式的父类
        m_expression = new GameObject("Expression");
        // 生成表达式中的基本数
        GameObject m_tempObject;
        // Two black copies of the number start on the node and later slide into the first and
        // second number slots.
        for (int i = 0; i < 2; i++)
        {
            m_tempObject = Instantiate(m_number.transform.Find("Num").gameObject);
            m_tempObject.GetComponent<TextMesh>().color = Color.black;
            m_tempObject.transform.SetParent(m_number.transform);
            m_tempObject.transform.localPosition = Vector3.zero;
            m_tempObject.transform.localScale = new Vector3(1.25f, 1.25f, 1);
            m_tempObject.GetComponent<SetSortingOrder>().sortingOrder = 4;
            m_tempList.Add(m_tempObject);
        }
        // 表达式乘法符号
        m_multSign = Instantiate(m_multSignPrefab);
        m_multSign.name = "Mult";
        // Layout along x: copy at -2, '=' at -1, copy at 0, '×' at 1 and '1' at 2, so for 7 the
        // line reads 7 = 7 × 1, placed 2 below the node.
        m_multSign.transform.position = new Vector3(1, m_number.transform.position.y - 2, 0);
        m_multSign.transform.SetParent(m_expression.transform);
        // 表达式等于符号
        m_equalSign = Instantiate(m_equalSignPrefab);
        m_equalSign.name = "Equal";
        m_equalSign.transform.position = new Vector3(-1, m_number.transform.position.y - 2, 0);
        m_equalSign.transform.SetParent(m_expression.transform);
        // 表达式的数值
        m_tempObject = Instantiate(m_number.transform.Find("Num").gameObject);
        m_tempObject.name = (1).ToString();
        m_tempObject.GetComponent<TextMesh>().text = (1).ToString();
        m_tempObject.transform.position = new Vector3(2, m_number.transform.position.y - 2, 0);
        m_tempObject.transform.SetParent(m_expression.transform);
        m_tempObject.transform.localScale = new Vector3(1, 1, 1);
        for (int i = 0; i < 2; i++)
        {
            iTween.MoveTo(m_tempList[i], iTween.Hash("x", -2 + i * 2, "y", m_number.transform.position.y - 2, "time", 0.8f, "EaseType", "linear"));
        }
        // 等待时间
        yield return new WaitForSeconds(0.85f);
        // The 0.85 s wait outlasts the 0.8 s moves, so the equation is in place before Finish
        // reports success.
        m_currentTestIsCorrect = true;
        Finish();
    }

    /// <summary>
    /// Runs after a child node is correctly marked Prime. Mid-row it reveals the next node; at the
    /// end of a row it either promotes the queued children to a new row or, when the row holds no
    /// composite node, shows the equation. Trace for 12 split as 3 × 4: Prime on 3 reveals 4;
    /// splitting 4 into 2 × 2 queues 2 and 2 and starts that row; Prime on both 2s ends it, and
    /// ShowExpression writes 12 = 3 × 2 × 2.
    /// </summary>
    IEnumerator PrimeMoveBack()
    {
        // True once every node of the row is handled: for a row of two, m_primeIndex goes from 1
        // to 2 after the first Prime, so the second is revealed, and to 3 after the second, when 3
        // - 1 equals Count.
        if (m_primeIndex - 1 == m_childList.Count)
        {
            // tempBool set means a node in this row was split, so its children waiting in
            // m_childtempList become the next row.
            if (tempBool)
            {
                tempBool = false;
                print("m_bool" + m_bool);
                print("m_bool1" + m_bool1);
                print("m_bool3" + m_bool3);
                m_bool2 = false;
                // Checks only the inner entries, indices 1 to Count - 2; finding a composite one
                // clears m_bool5, which together with m_bool3 decides whether the spacing
                // animations below play.
                for (int i = 1; i < m_childList.Count - 1; i++)
                {
                    for (int j = 2; j < int.Parse(m_childList[i].transform.Find("Num").GetComponent<TextMesh>().text); j++)
                    {
                        if (int.Parse(m_childList[i].transform.Find("Num").GetComponent<TextMesh>().text) != 2 && int.Parse(m_childList[i].transform.Find("Num").GetComponent<TextMesh>().text) % j == 0)
                        {
                            m_bool5 = false;
                            break;
                        }
                    }
                }
                if (!m_bool3 && !m_bool5)
                {
                    if (!m_bool)
                    {
                        print(111111);
                        // Spreads the two children hanging from m_tempNumber's parent and
                        // lengthens and turns that pair's branch lines; in the m_bool1 case the
                        // same is then done at the top split under m_parentNumber.
                        iTween.MoveTo(m_tempNumber.transform.parent.Find("BottomNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("BottomNum").position.x + 1, "time", 0.5f, "EaseType", "linear"));
                        iTween.MoveTo(m_tempNumber.transform.parent.Find("RightNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("RightNum").position.x - 1, "time", 0.5f, "EaseType", "linear"));
                        iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("x", 2.0f, "time", 0.5f, "EaseType", "linear"));
                        iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("x", 2.0f, "time", 0.5f, "EaseType", "linear"));
                        iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("z", -45f, "time", 0.5f, "EaseType", "linear"));
                        iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("z", -135f, "time", 0.5f, "EaseType", "linear"));
                        if (m_bool1)
                        {
                            yield return new WaitForSeconds(0.5f);
                            m_bool1 = false;
                            iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x + 1, "time", 0.5f, "EaseType", "linear"));
                            iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x - 1, "time", 0.5f, "EaseType", "linear"));
                            iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 3.0f, "time", 0.5f, "EaseType", "linear"));
                            iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 3.0f, "time", 0.5f, "EaseType", "linear"));
                            iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
                            iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));
                        }
                    }
                    else
                    {
                        print(222222);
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

                // Starts the next row: both counters go back to 1, input is unlocked, and the
                // first node of the new row is shown with its buttons.
                m_primeIndex = 1;
                m_index = 1;
                m_duringAnimation = false;
                m_controlRodo = false;
                m_childList.Clear();
                for (int i = 0; i < m_childtempList.Count; i++)
                {
                    m_childList.Add(m_childtempList[i]);
                }
                m_childtempList.Clear();
                // With no children queued nothing is revealed, and the empty list leads to
                // ShowExpression below.
                if (m_childList.Count > 0)
                {
                    m_childList[m_primeIndex - 1].GetComponent<SpriteRenderer>().enabled = true;
                    m_childList[m_primeIndex - 1].transform.Find("Prime").gameObject.SetActive(true);
                    m_childList[m_primeIndex - 1].transform.Find("Composite").gameObject.SetActive(true);
                    m_childList[m_primeIndex - 1].GetComponent<SpriteRenderer>().enabled = true;
                }
            }

            // m_lastBool is set when some node of the row has a divisor between 2 and itself minus
            // one.
            bool m_lastBool = false;
            for (int i = 0; i < m_childList.Count; i++)
            {
                for (int j = 2; j < int.Parse(m_childList[i].transform.Find("Num").GetComponent<TextMesh>().text); j++)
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
            // m_lastBool1 becomes true once the running count of nodes showing PrimeBg reaches
            // Count - 1; with a single node it is true at once, since k = 0 already matches.
            bool m_lastBool1 = false;
            int k = 0;
            for (int i = 0; i < m_childList.Count; i++)
            {
                if (m_childList[i].transform.Find("PrimeBg").gameObject.activeSelf)
                {
                    k = k + 1;
                }
                if (k == m_childList.Count - 1)
                {
                    m_lastBool1 = true;
                }
            }
            // The equation is shown when the row holds no composite node and the PrimeBg count was
            // met, or when there is no row left.
            if (!m_lastBool && m_lastBool1)
            {
                StartCoroutine(ShowExpression());
            }
            else if (m_childList.Count == 0)
            {
                StartCoroutine(ShowExpression());
            }
        }
        else
        {
            print (m_bool2);
            print("333333");
            print(m_bool4);
            // Mid-row: m_bool4 and m_bool2 pick which spacing animation plays on the branches
            // above before the next node is revealed; if neither applies, m_bool5 is set instead.
            if (!m_bool4)
            {
                if (m_bool2 && m_col > 0)
                {
                    m_bool2 = false;
                    m_bool3 = true;
                    iTween.MoveTo(m_tempNumber.transform.parent.Find("BottomNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("BottomNum").position.x + 1, "time", 0.5f, "EaseType", "linear"));
                    iTween.MoveTo(m_tempNumber.transform.parent.Find("RightNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("RightNum").position.x - 1, "time", 0.5f, "EaseType", "linear"));
                    iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("x", 2.0f, "time", 0.5f, "EaseType", "linear"));
                    iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("x", 2.0f, "time", 0.5f, "EaseType", "linear"));
                    iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("z", -45f, "time", 0.5f, "EaseType", "linear"));
                    iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("z", -135f, "time", 0.5f, "EaseType", "linear"));
                    yield return new WaitForSeconds(0.5f);
                    iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x + 0.8f, "time", 0.5f, "EaseType", "linear"));
                    iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x - 0.8f, "time", 0.5f, "EaseType", "linear"));
                    iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 3.0f, "time", 0.5f, "EaseType", "linear"));
                    iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 3.0f, "time", 0.5f, "EaseType", "linear"));
                    iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
                    iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));
                    yield return new WaitForSeconds(0.55f);
                }
                else
                {
                    m_bool5 = true;
                }
            }
            else
            {
                m_bool4 = false;
                iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x + 0.55f, "time", 0.5f, "EaseType", "linear"));
                iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x - 0.55f, "time", 0.5f, "EaseType", "linear"));
                iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));
                iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));
                iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
                iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.55f);
            }
            // MouseActions already advanced m_primeIndex, so index m_primeIndex - 1 is the next
            // node of the row; its sprite and both buttons are switched on.
            m_childList[m_primeIndex - 1].GetComponent<SpriteRenderer>().enabled = true;
            m_childList[m_primeIndex - 1].transform.Find("Prime").gameObject.SetActive(true);
            m_childList[m_primeIndex - 1].transform.Find("Composite").gameObject.SetActive(true);
            m_childList[m_primeIndex - 1].GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    /// <summary>
    /// Builds the final equation from m_primeList and the starting number, then reports success.
    /// </summary>
    IEnumerator ShowExpression()
    {
        m_expression = new GameObject("Expression");
        GameObject m_tempObject;
        // One black copy per recorded prime, starting where that prime's node sits.
        for (int i = 0; i < m_primeList.Count; i++)
        {
            m_tempObject = Instantiate(m_number.transform.Find("Num").gameObject);
            m_tempObject.transform.localScale = new Vector3(1.25f, 1.25f, 1);
            m_tempObject.GetComponent<TextMesh>().color = Color.black;
            m_tempObject.transform.position = m_primeList[i].transform.position;
            m_tempObject.GetComponent<TextMesh>().text = m_primeList[i].transform.Find("Num").GetComponent<TextMesh>().text;
            m_tempObject.GetComponent<SetSortingOrder>().sortingOrder = 4;
            m_tempList.Add(m_tempObject);
        }
        // One × sign for each gap between primes.
        if (m_primeList.Count > 1)
        {
            for (int i = 0; i < m_primeList.Count - 1; i++)
            {
                m_multSign = Instantiate(m_multSignPrefab);
                m_multSign.name = "Mult";
                // Signs are placed before m_expression is shifted and move with it as its
                // children.
                m_multSign.transform.position = new Vector3(3 + 2 * i, m_tempNumber.transform.position.y - 3, 0);
                m_multSign.transform.SetParent(m_expression.transform);
            }
        }
        m_equalSign = Instantiate(m_equalSignPrefab);
        m_equalSign.name = "Equal";
        m_equalSign.transform.position = new Vector3(1, m_tempNumber.transform.position.y - 3, 0);
        m_equalSign.transform.SetParent(m_expression.transform);
        // 表达式的数值
        m_tempObject = Instantiate(m_number.transform.Find("Num").gameObject);
        // Copy of the starting number, added last to m_tempList, which puts it left of '='.
        m_tempObject.name = "Sum";
        m_tempObject.transform.localScale = new Vector3(1.25f, 1.25f, 1);
        m_tempObject.GetComponent<TextMesh>().text = m_parentNumber.transform.Find("NumberParent").Find("Num").GetComponent<TextMesh>().text;
        m_tempObject.transform.position = m_parentNumber.transform.Find("NumberParent").position;
        m_tempList.Add(m_tempObject);
        // Shifting the root left by the number of primes centres the equation. For primes 3, 2, 2
        // recorded in that order it moves by -3, putting '=' at x = -2, 12 at -3, the primes at
        // -1, 1 and 3 and the signs at 0 and 2.
        m_expression.transform.position = new Vector3(-(2 * m_primeList.Count) * 0.5f, m_expression.transform.position.y, 0);
        // Reparenting keeps world positions and iTween.MoveTo works in world coordinates, so the
        // moves below line up with the already shifted signs.
        for (int i = 0; i < m_tempList.Count; i++)
        {
            m_tempList[i].transform.SetParent(m_expression.transform);
        }
        iTween.MoveTo(m_tempList[m_tempList.Count - 1], iTween.Hash("x", m_equalSign.transform.position.x - 1, "y", m_equalSign.transform.position.y, "time", 0.8f, "EaseType", "linear"));
        for (int i = 0; i < m_tempList.Count - 1; i++)
        {
            iTween.MoveTo(m_tempList[i], iTween.Hash("x", m_equalSign.transform.position.x + 1 + 2 * i, "y", m_equalSign.transform.position.y, "time", 0.8f, "EaseType", "linear"));
        }
        yield return new WaitForSeconds(0.85f);
        m_currentTestIsCorrect = true;
        Finish();
    }

    /// <summary>
    /// Failure path for a wrong Prime: flashes the number, drops it and marks the test incorrect.
    /// </summary>
    IEnumerator CompositeNotPrime(GameObject m_sender)
    {
        // Five 0.3 s steps alternate red, black, red, black, red, so the number ends red after 1.5
        // s and then drops to y = -5.5.
        for (int i = 0; i < 5; i++)
        {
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
        iTween.MoveTo(m_sender.transform.parent.Find("Num").gameObject, iTween.Hash("y", -5.5f, "time", 0.8f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.8f);
        m_currentTestIsCorrect = false;
        // p_beaconMiddle is placed just right of the dropped number.
        p_beaconMiddle.transform.position = new Vector3(m_sender.transform.parent.Find("Num").position.x + 0.5f, 0, 0);
        Finish();
    }

    /// <summary>
    /// Checks the chosen grid against the number by laying out one yellow square per unit. Too few
    /// or too many squares fail the test; an exact fit turns the grid into a split with two child
    /// nodes and moves the row bookkeeping on.
    /// </summary>
    IEnumerator BuildColorSquare()
    {
        // A blue copy of the number is made on the node, whose own sprite is hidden, and slides to
        // x = 2.35 to act as the end point of the lines.
        GameObject m_tempObject = Instantiate(m_tempNumber.transform.Find("Num").gameObject);
        m_tempObject.GetComponent<TextMesh>().color = Color.blue;
        m_tempObject.transform.SetParent(m_tempNumber.transform);
        m_tempObject.transform.localScale = new Vector3(1.25f, 1.25f, 1);
        m_tempObject.transform.localPosition = Vector3.zero;
        m_tempObject.GetComponent<SetSortingOrder>().sortingOrder = 4;
        m_tempNumber.GetComponent<SpriteRenderer>().enabled = false;
        iTween.MoveTo(m_tempObject, iTween.Hash("x", 2.35f, "time", 0.8f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.85f);
        // 黄色的父类
        m_yellowParent = new GameObject("YellowParent");
        int temp = int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text);
        // One yellow square per unit of the number, all starting at x = 3.35 on the node's height.
        for (int i = 0; i < temp; i++)
        {
            m_yellowSquare = Instantiate(m_yellowSquarePrefab);
            m_yellowSquare.name = i.ToString();
            m_yellowSquare.transform.position = new Vector3(3.35f, m_tempNumber.transform.position.y, 0);
            m_yellowSquare.transform.SetParent(m_yellowParent.transform);
            m_yellowSquareList.Add(m_yellowSquare);
        }
        // Each square is paired with the blue copy, so drawBundleLines draws one line per square
        // while m_isDrawLine is set.
        for (int i = 0; i < m_yellowSquareList.Count; i++)
        {
            m_lineStartPos.Add(m_yellowSquareList[i]);
        }
        for (int i = 0; i < m_lineStartPos.Count; i++)
        {
            m_lineEndPos.Add(m_tempObject);
        }
        m_isDrawLine = true;
        // Squares fan out into columns of ten, spaced m_squareWidth + 0.2 apart: for 12, squares
        // 0–9 fill column 0 and squares 10–11 start column 1.
        for (int i = 0; i < m_yellowSquareList.Count; i++)
        {
            iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("x", 3.35f + (i / 10) * (m_squareWidth + 0.2f), "y", m_tempNumber.transform.position.y - (i % 10) * (m_squareWidth + 0.2f), "time", 0.5f, "EaseType", "linear"));
        }
        // The copy moves to the vertical middle of the first column: (Count - 1) half-steps down
        // below ten squares, nine half-steps at ten or more.
        if (m_yellowSquareList.Count < 10)
        {
            iTween.MoveTo(m_tempObject, iTween.Hash("y", m_tempNumber.transform.position.y - ((m_yellowSquareList.Count - 1) % 10) * (m_squareWidth + 0.2f) * 0.5f, "time", 0.5f, "EaseType", "linear"));
        }
        else
        {
            iTween.MoveTo(m_tempObject, iTween.Hash("y", m_tempNumber.transform.position.y - (9) * (m_squareWidth + 0.2f) * 0.5f, "time", 0.5f, "EaseType", "linear"));
        }
        // Once the moves finish, the lines stop, the pairing lists are emptied and the copy is
        // destroyed.
        yield return new WaitForSeconds(0.8f);
        m_isDrawLine = false;
        m_lineEndPos.Clear();
        m_lineStartPos.Clear();
        Destroy(m_tempObject);

        // After the first row, checks whether the BottomNum node hanging from m_tempNumber's
        // parent is composite, setting m_bool2 and m_bool3 for PrimeMoveBack.
        if (m_col > 0)
        {
            for (int i = 2; i < int.Parse(m_tempNumber.transform.parent.Find("BottomNum").Find("Num").GetComponent<TextMesh>().text); i++)
            {
                if (int.Parse(m_tempNumber.transform.parent.Find("BottomNum").Find("Num").GetComponent<TextMesh>().text) != 2 && int.Parse(m_tempNumber.transform.parent.Find("BottomNum").Find("Num").GetComponent<TextMesh>().text) % i == 0)
                {
                    m_bool2 = true;
                    m_bool3 = true;
                    break;
                }
            }
        }
        // Too few squares: each one moves to the cell with the same index, offset half a cell
        // right and down, then all fall to y = -5.5 and the test fails.
        if (m_yellowSquareList.Count < m_squareList.Count)
        {
            for (int i = 0; i < m_yellowSquareList.Count; i++)
            {
                iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("position", m_squareList[i].transform.position - new Vector3(-0.5f * m_squareWidth, 0.5f * m_squareWidth, 0), "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.7f);
            // Fewer squares than one column: they form a single stack, square i sitting Count - 1
            // - i cells above the floor, so the last lands on it.
            if (m_yellowSquareList.Count < m_squareY)
            {
                for (int i = 0; i < m_yellowSquareList.Count; i++)
                {
                    iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("y", -5.5f + (m_yellowSquareList.Count - 1 - i) * m_squareWidth, "time", 0.8f, "EaseType", "linear"));
                }
            }
            else
            {
                // Otherwise full columns of m_squareY squares stack up from the floor, and the
                // remainder column is lowered by its missing cells. For 7 squares with 3 rows,
                // square 6 goes to -5.5 + 2w - 2w = -5.5.
                for (int i = 0; i < m_yellowSquareList.Count - m_yellowSquareList.Count % m_squareY; i++)
                {
                    iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("y", -5.5f + (m_squareY - 1 - i % m_squareY) * m_squareWidth, "time", 0.8f, "EaseType", "linear"));
                }
                for (int i = m_yellowSquareList.Count - m_yellowSquareList.Count % m_squareY; i < m_yellowSquareList.Count; i++)
                {
                    iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("y", -5.5f + (m_squareY - 1 - i % m_squareY) * m_squareWidth - (m_squareY - m_yellowSquareList.Count % m_squareY) * m_squareWidth, "time", 0.8f, "EaseType", "linear"));
                }
            }
            yield return new WaitForSeconds(0.85f);
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(m_tempNumber.transform.position.x + 0.5f, 0, 0);
            Finish();
        }
        else if (m_yellowSquareList.Count > m_squareList.Count)
        {
            // Too many squares: every cell is filled first and the leftovers fall.
            for (int i = 0; i < m_squareList.Count; i++)
            {
                iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("position", m_squareList[i].transform.position - new Vector3(-0.5f * m_squareWidth, 0.5f * m_squareWidth, 0), "time", 0.5f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.55f);
            // Below ten squares the leftovers form one stack: for 9 squares on a 2 × 2 grid,
            // squares 4–8 land 4 down to 0 cells above the floor.
            if (m_yellowSquareList.Count < 10)
            {
                for (int i = m_squareList.Count; i < m_yellowSquareList.Count; i++)
                {
                    iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("y", -5.5f + (m_yellowSquareList.Count - 1 - i) * m_squareWidth, "time", 0.8f, "EaseType", "linear"));
                }
            }
            else
            {
                // Ten or more: leftovers keep the columns-of-ten layout, and the last partial
                // column is lowered by 10 - Count % 10 cells so it rests on the floor.
                for (int i = m_squareList.Count; i < m_yellowSquareList.Count - m_yellowSquareList.Count % 10; i++)
                {
                    iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("y", -5.5f + (9 - i % 10) * m_squareWidth, "time", 0.8f, "EaseType", "linear"));
                }
                // When every leftover fits in the last partial column, the loop below starts at
                // the first leftover instead. For 24 squares on a 4 × 5 grid the leftovers are
                // 20–23 and land 3, 2, 1 and 0 cells above the floor.
                if (m_yellowSquareList.Count - m_squareList.Count > m_yellowSquareList.Count % 10)
                {
                    for (int i = m_yellowSquareList.Count - m_yellowSquareList.Count % 10; i < m_yellowSquareList.Count; i++)
                    {
                        iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("y", -5.5f + (9 - i % 10) * m_squareWidth - (10 - m_yellowSquareList.Count % 10) * m_squareWidth, "time", 0.8f, "EaseType", "linear"));
                    }
                }
                else
                {
                    for (int i = m_squareList.Count; i < m_yellowSquareList.Count; i++)
                    {
                        iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("y", -5.5f + (9 - i % 10) * m_squareWidth - (10 - m_yellowSquareList.Count % 10) * m_squareWidth, "time", 0.8f, "EaseType", "linear"));
                    }
                }
            }
            yield return new WaitForSeconds(0.85f);
            m_currentTestIsCorrect = false;
            // The beacon marks the first square that found no cell.
            p_beaconMiddle.transform.position = new Vector3(m_yellowSquareList[m_squareList.Count].transform.position.x + 0.25f, 0, 0);
            Finish();
        }
        else
        {
            // Exact fit: the grid becomes a split of the number into its two side lengths.
            m_line = Instantiate(m_linePrefab);
            m_line.name = "Line";
            // line的宽度
            float m_tempWidth = m_line.transform.Find("0").GetComponent<Renderer>().bounds.size.x;
            // The two branch children are scaled to span the grid's width and height; for example
            // 3 columns of width 1 with a branch sprite 0.5 wide gives an x scale of 6.
            m_line.transform.Find("0").localScale = new Vector3(m_squareX * m_squareWidth / m_tempWidth, 2, 1);
            m_line.transform.Find("1").localScale = new Vector3(m_squareY * m_squareWidth / m_tempWidth, 2, 1);
            m_line.transform.position = new Vector3(m_tempNumber.transform.position.x, m_tempNumber.transform.position.y - 0.5f, 0);
            // Lines of the first split hang under m_parentNumber, later ones under the node being
            // split; the spacing animations look them up there by the name Line.
            if (m_index == 1)
            {
                m_line.transform.SetParent(m_parentNumber.transform);
            }
            else
            {
                m_line.transform.SetParent(m_tempNumber.transform);
            }
            for (int i = 0; i < m_yellowSquareList.Count; i++)
            {
                iTween.MoveTo(m_yellowSquareList[i], iTween.Hash("position", m_squareList[i].transform.position - new Vector3(-0.5f * m_squareWidth, 0.5f * m_squareWidth, 0), "time", 0.5f, "EaseType", "linear"));
                // Squares join m_parent so they turn together with the grid.
                m_yellowSquareList[i].transform.SetParent(m_parent.transform);
            }
            yield return new WaitForSeconds(0.6f);
            // Grid and lines turn by -45° together, while both labels are turned back to 0 so
            // their numbers stay upright.
            iTween.RotateTo(m_parent, iTween.Hash("z", -45, "time", 0.8f, "EaseType", "linear"));
            iTween.RotateTo(m_parent.transform.Find("BottomNum").gameObject, iTween.Hash("z", 0, "time", 0.8f, "EaseType", "linear"));
            iTween.RotateTo(m_parent.transform.Find("RightNum").gameObject, iTween.Hash("z", 0, "time", 0.8f, "EaseType", "linear"));
            iTween.RotateTo(m_line, iTween.Hash("z", -45, "time", 0.8f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.85f);
            // Counts match here, so each cell is destroyed and its yellow square fades out.
            for (int i = 0; i < m_yellowSquareList.Count; i++)
            {
                Destroy(m_squareList[i]);
                iTween.ColorTo(m_yellowSquareList[i], iTween.Hash("a", 0, "time", 0.8f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(0.85f);
            // Labels leave the rotated container for m_yellowParent, which is never rotated, so
            // zeroing their local angles makes them upright; they then slide to 0.45 left and
            // right of the node and 1.3 below it while the branches shrink to an x scale of 2.
            m_bottomNum.transform.SetParent(m_yellowParent.transform);
            m_rightNum.transform.SetParent(m_yellowParent.transform);
            m_bottomNum.transform.localEulerAngles = Vector3.zero;
            m_rightNum.transform.localEulerAngles = Vector3.zero;
            iTween.ScaleTo(m_line.transform.Find("0").gameObject, iTween.Hash("x", 2f, "time", 0.5f, "EaseType", "linear"));
            iTween.ScaleTo(m_line.transform.Find("1").gameObject, iTween.Hash("x", 2f, "time", 0.5f, "EaseType", "linear"));
            iTween.MoveTo(m_bottomNum, iTween.Hash("x", m_tempNumber.transform.position.x - 0.45f, "y", m_tempNumber.transform.position.y - 1.3f, "time", 0.5f, "EaseType", "linear"));
            iTween.MoveTo(m_rightNum, iTween.Hash("x", m_tempNumber.transform.position.x + 0.45f, "y", m_tempNumber.transform.position.y - 1.3f, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.55f);
            // First split of the starting number: the labels become the first row of child nodes.
            if (m_index == 1)
            {
                ChangeBottomAndRightToNumber();
            }
            else if (m_index - 1 == m_childList.Count)
            {
                m_col = m_col + 1;
                print(555555);
                // An exact grid has at least 2 cells per side, so the split number has a divisor
                // and tempBool1 is set.
                int tempNum = int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text);
                for (int i = 2; i < tempNum; i++)
                {
                    if (tempNum % i == 0)
                    {
                        tempBool1 = true;
                    }
                }
                if (tempBool1)
                {
                    Destroy(m_parent);
                    Destroy(m_yellowParent);
                    m_yellowSquareList.Clear();
                    m_squareList.Clear();
                    m_bgCollider.SetActive(false);
                    // Each label is turned into a hidden node under the split node, waiting in
                    // m_childtempList for the next row.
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
                }
                print(m_bool3);
                print("test :" + int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text));
                for (int i = 2; i < int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text); i++)
                {
                    if (int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text) != 2 && int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text) % 2 == 0)
                    {
                        m_bool3 = false;
                        m_bool2 = false;
                        break;
                    }
                }
                for (int i = 1; i < m_childtempList1.Count - 1; i++)
                {
                    for (int j = 2; j < int.Parse(m_childtempList1[i].transform.Find("Num").GetComponent<TextMesh>().text); j++)
                    {
                        if (int.Parse(m_childtempList1[i].transform.Find("Num").GetComponent<TextMesh>().text) != 2 && int.Parse(m_childtempList1[i].transform.Find("Num").GetComponent<TextMesh>().text) % j == 0)
                        {
                            m_bool5 = false;
                            break;
                        }
                    }
                }

                if (tempBool && !m_bool3 && !m_bool5)
                {
                    tempBool = false;
                    m_bool3 = false;
                    if (!m_bool)
                    {
                        print(666666);
                        iTween.MoveTo(m_tempNumber.transform.parent.Find("BottomNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("BottomNum").position.x + 0.55f, "time", 0.5f, "EaseType", "linear"));
                        iTween.MoveTo(m_tempNumber.transform.parent.Find("RightNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("RightNum").position.x - 0.55f, "time", 0.5f, "EaseType", "linear"));
                        iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("x", 2.80f, "time", 0.5f, "EaseType", "linear"));
                        iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("x", 2.80f, "time", 0.5f, "EaseType", "linear"));
                        iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("z", -25, "time", 0.5f, "EaseType", "linear"));
                        iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("z", -155, "time", 0.5f, "EaseType", "linear"));
                        if (m_bool1)
                        {
                            print(888888);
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
                        m_bool = false;
                        print("777777");
                        iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x + 0.55f, "time", 0.5f, "EaseType", "linear"));
                        iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x - 0.55f, "time", 0.5f, "EaseType", "linear"));
                        iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));
                        iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));
                        iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
                        iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));
                    }
                    yield return new WaitForSeconds(0.55f);
                }

                // Promotes the queued children to the new current row and reveals its first node;
                // at least the two children just queued are present.
                m_index = 1;
                m_primeIndex = 1;
                m_duringAnimation = false;
                m_controlRodo = false;
                m_childList.Clear();
                for (int i = 0; i < m_childtempList.Count; i++)
                {
                    m_childList.Add(m_childtempList[i]);
                }
                m_childtempList.Clear();
                m_childList[m_index - 1].GetComponent<SpriteRenderer>().enabled = true;
                m_childList[m_index - 1].transform.Find("Prime").gameObject.SetActive(true);
                m_childList[m_index - 1].transform.Find("Composite").gameObject.SetActive(true);
                m_childList[m_index - 1].GetComponent<SpriteRenderer>().enabled = true;
            }
            else
            {
                // Mid-row split: after the first row, m_bool4 records whether both nodes hanging
                // from m_tempNumber's parent are composite while tempBool is already set; it picks
                // the spacing animation below and in PrimeMoveBack.
                if (m_col > 0)
                {
                    int tempNum1 = int.Parse(m_tempNumber.transform.parent.Find("BottomNum").Find("Num").GetComponent<TextMesh>().text);
                    int tempNum2 = int.Parse(m_tempNumber.transform.parent.Find("RightNum").Find("Num").GetComponent<TextMesh>().text);
                    bool m_temp1 = false;
                    bool m_temp2 = false;
                    for (int i = 2; i < tempNum1; i++)
                    {
                        if (tempNum1 % i == 0 && tempNum1 != 2)
                        {
                            m_temp1 = true;
                            break;
                        }
                    }
                    for (int i = 2; i < tempNum2; i++)
                    {
                        if (tempNum2 % i == 0 && tempNum2 != 2)
                        {
                            m_temp2 = true;
                            break;
                        }
                    }
                    print("tempNum1:" + tempNum1);
                    print("tempNum2:" + tempNum2);
                    if (m_temp1 && m_temp2 && tempBool)
                    {
                        m_bool4 = true;
                    }
                    else
                    {
                        m_bool4 = false;
                    }
                    print(m_bool4 + "m_bool4");
                }
                // The split number's children are queued for the next row, spacing animations run,
                // and the next node of this row is revealed.
                int tempNum = int.Parse(m_tempNumber.transform.Find("Num").GetComponent<TextMesh>().text);
                for (int i = 2; i < tempNum; i++)
                {
                    if (tempNum % i == 0)
                    {
                        tempBool = true;
                    }
                }
                if (tempBool)
                {
                    m_duringAnimation = false;
                    m_controlRodo = false;
                    Destroy(m_parent);
                    Destroy(m_yellowParent);
                    m_yellowSquareList.Clear();
                    m_squareList.Clear();
                    m_bgCollider.SetActive(false);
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
                    if (!m_bool4)
                    {
                        if (m_bool)
                        {
                            m_bool = false;
                            iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x + 0.55f, "time", 0.5f, "EaseType", "linear"));
                            iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x - 0.55f, "time", 0.5f, "EaseType", "linear"));
                            iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));
                            iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));
                            iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
                            iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));
                            yield return new WaitForSeconds(0.55f);
                            for (int i = 2; i < int.Parse(m_childList[0].transform.parent.Find("Num").GetComponent<TextMesh>().text); i++)
                            {
                                if (int.Parse(m_childList[0].transform.parent.Find("Num").GetComponent<TextMesh>().text) % i == 0)
                                {
                                    m_bool1 = true;
                                }
                            }
                        }
                        // Tells whether the next node of the row hangs from the same parent as the
                        // node just split; if not, m_bool is set for the later animation branches.
                        if (m_tempNumber.transform.parent == m_childList[m_index - 1].transform.parent)
                        {
                            if (m_bool1 || (m_bool2 && m_col > 0))
                            {
                                if (m_bool1)
                                {
                                    m_bool2 = false;
                                    m_bool3 = false;
                                }
                                if (m_bool2 && m_col > 0)
                                {
                                    m_bool1 = true;
                                    m_bool3 = false;
                                }
                                iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x - 1, "time", 0.5f, "EaseType", "linear"));
                                iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x + 1, "time", 0.5f, "EaseType", "linear"));
                                iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 5.0f, "time", 0.5f, "EaseType", "linear"));
                                iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 5.0f, "time", 0.5f, "EaseType", "linear"));
                                iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -10, "time", 0.5f, "EaseType", "linear"));
                                iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -170, "time", 0.5f, "EaseType", "linear"));
                                yield return new WaitForSeconds(0.55f);
                            }
                            iTween.MoveTo(m_tempNumber.transform.parent.Find("BottomNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("BottomNum").position.x - 1, "time", 0.5f, "EaseType", "linear"));
                            iTween.MoveTo(m_tempNumber.transform.parent.Find("RightNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("RightNum").position.x + 1, "time", 0.5f, "EaseType", "linear"));
                            iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));
                            iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("x", 4.0f, "time", 0.5f, "EaseType", "linear"));
                            iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("z", -20, "time", 0.5f, "EaseType", "linear"));
                            iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("z", -160, "time", 0.5f, "EaseType", "linear"));
                        }
                        else
                        {
                            m_bool = true;
                            iTween.MoveTo(m_parentNumber.transform.Find("BottomNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("BottomNum").position.x - 1, "time", 0.5f, "EaseType", "linear"));
                            iTween.MoveTo(m_parentNumber.transform.Find("RightNum").gameObject, iTween.Hash("x", m_parentNumber.transform.Find("RightNum").position.x + 1, "time", 0.5f, "EaseType", "linear"));
                            iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("x", 5.0f, "time", 0.5f, "EaseType", "linear"));
                            iTween.ScaleTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("x", 5.0f, "time", 0.5f, "EaseType", "linear"));
                            iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("0").gameObject, iTween.Hash("z", -10, "time", 0.5f, "EaseType", "linear"));
                            iTween.RotateTo(m_parentNumber.transform.Find("Line").Find("1").gameObject, iTween.Hash("z", -170, "time", 0.5f, "EaseType", "linear"));
                        }
                        yield return new WaitForSeconds(0.55f);
                    }
                    else
                    {
                        m_bool4 = true;
                        iTween.MoveTo(m_tempNumber.transform.parent.Find("BottomNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("BottomNum").position.x + 0.55f, "time", 0.5f, "EaseType", "linear"));
                        iTween.MoveTo(m_tempNumber.transform.parent.Find("RightNum").gameObject, iTween.Hash("x", m_tempNumber.transform.parent.Find("RightNum").position.x - 0.55f, "time", 0.5f, "EaseType", "linear"));
                        iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("x", 3.0f, "time", 0.5f, "EaseType", "linear"));
                        iTween.ScaleTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("x", 3.0f, "time", 0.5f, "EaseType", "linear"));
                        iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("0").gameObject, iTween.Hash("z", -30, "time", 0.5f, "EaseType", "linear"));
                        iTween.RotateTo(m_tempNumber.transform.parent.Find("Line").Find("1").gameObject, iTween.Hash("z", -150, "time", 0.5f, "EaseType", "linear"));
                        yield return new WaitForSeconds(0.55f);
                    }
                    // m_index was advanced when Composite was pressed, so index m_index - 1 is the
                    // next node of the row.
                    m_childList[m_index - 1].GetComponent<SpriteRenderer>().enabled = true;
                    m_childList[m_index - 1].transform.Find("Prime").gameObject.SetActive(true);
                    m_childList[m_index - 1].transform.Find("Composite").gameObject.SetActive(true);
                    m_childList[m_index - 1].GetComponent<SpriteRenderer>().enabled = true;
                }
                else
                {
                    // A split number with no divisor is kept as a prime factor instead.
                    m_primeList.Add(m_tempNumber);
                }
            }
        }
    }

    /// <summary>
    /// Turns the two side labels of the first split into number nodes under m_parentNumber and
    /// makes them the first row in m_childList.
    /// </summary>
    private void ChangeBottomAndRightToNumber()
    {
        // Unlocks input and clears the grid: m_parent holds the cells and yellow squares,
        // m_yellowParent holds the labels.
        m_duringAnimation = false;
        m_controlRodo = false;
        m_tempNumber.GetComponent<SpriteRenderer>().enabled = false;
        Destroy(m_parent);
        Destroy(m_yellowParent);
        m_yellowSquareList.Clear();
        m_squareList.Clear();
        m_bgCollider.SetActive(false);
        // The left node keeps the prefab's visible sprite and buttons, so it is offered first; the
        // right node stays hidden until it is revealed as the next node of the row.
        m_number = Instantiate(m_numberPrefab);
        m_number.name = "BottomNum";
        m_number.transform.position = m_bottomNum.transform.position;
        m_number.transform.Find("Num").GetComponent<TextMesh>().text = m_bottomNum.GetComponent<TextMesh>().text;
        if (int.Parse(m_bottomNum.GetComponent<TextMesh>().text) < 10)
        {
            m_number.GetComponent<SpriteRenderer>().sprite = m_smallBgPrefab.GetComponent<SpriteRenderer>().sprite;
        }
        m_number.transform.SetParent(m_parentNumber.transform);
        m_childList.Add(m_number);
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
        m_number.transform.SetParent(m_parentNumber.transform);
        m_childList.Add(m_number);
    }

    // Draw Line
    void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
    {
        // Last frame's lines are destroyed first, so only one set exists at a time.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        for (int i = 0; i < tempStart.Count; i++)
        {
            // Each line runs from the left edge of start object i to 0.3 right of end object i;
            // both lists are indexed together.
            linePoints[0] = new Vector2(tempStart[i].transform.position.x - m_squareWidth * 0.5f, tempStart[i].transform.position.y);
            linePoints[1] = new Vector2(tempEnd[i].transform.position.x + 0.3f, tempEnd[i].transform.position.y);
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }

        // Sets the canvas to world space at sorting order 15 when its order is lower; Update
        // destroys this canvas whenever drawing stops, so the check runs again for each new
        // canvas.
        if (GameObject.Find("VectorCanvas"))
        {
            if (GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
            {
                Canvas m_tempTanCanvas = GameObject.Find("VectorCanvas").GetComponent<Canvas>();
                m_tempTanCanvas.renderMode = RenderMode.WorldSpace;
                m_tempTanCanvas.sortingOrder = 15;
            }
        }
    }
}
