/*
 * Runs a place-value addition exercise in Unity. Each of seven generated problems is drawn as
 * petals, flowers and bound bundles in ones, tens and hundreds columns. The player answers one
 * column at a time by picking a numbered item or Zero, and may first press a compose button that
 * carries a bundle of ten into the next column. Start loads the asset bundle, generates every
 * problem and lets BuildSectionUI lay out the current one, while MouseActions turns pointer events
 * into selections. A confirmed answer raises m_clickNum and starts a chain of coroutines and
 * iTween oncomplete callbacks: MoveAddendNum, MoveAugendNum, then the column's judge. The judge
 * either hands over to ShowFlowerButton for the next column or drops the mismatched items in
 * MoveErrorObject before Finish records the result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Keeps all problem data, scene objects and per-stage state in instance fields shared by every
/// method. Any method may run from an iTween callback or a coroutine, so the m_duringAnimation and
/// m_controlRodo flags are what stop pointer input from interleaving with a running animation.
/// </summary>
public class AdditionRegroupingWithMultipliersManager : SectionManager
{

    //prefab
    private GameObject m_walkingPath;

    /// <summary>
    /// Scene objects rebuilt for every problem. The three columns, sum line, plus sign, tips box
    /// and compose buttons are children of m_fixedParent, and the counters and labels are children
    /// of m_removeParent, so NewTest can drop a whole problem by destroying just those two parents.
    /// </summary>
    private GameObject m_hundred, m_ten, m_one, m_line, m_addSign, m_tips, m_fixedParent, m_removeParent;
    /// <summary>
    /// Compose buttons for the ones, tens and hundreds columns. Only the ones button starts
    /// visible; ShowFlowerButton reveals the next one after each column is answered.
    /// </summary>
    private GameObject m_composeThousand, m_composeTen, m_composeHundred;

    //prefab
    private GameObject m_walkingPathPrefab;

    /// <summary>
    /// Prefabs taken from the asset bundle in LoadAssetBundle. BuildSectionUI and the compose
    /// handlers clone them, and the flower-bind prefab is also used as a sprite source when
    /// recoloring hundreds items.
    /// </summary>
    private GameObject m_hundredPrefab, m_tenPrefab, m_onePrefab, m_flowerBindPrefab, m_flowerPrefab, m_petalPrefab;
    private GameObject m_linePrefab, m_addPrefab;
    private GameObject m_composeThousandPrefab, m_composeTenPrefab, m_composeHundredPrefab, m_tipsPrefab;
    private GameObject m_textPrefab, m_bgForMenu;

    private GameObject m_bgForMenuPrefab;
    /// <summary>
    /// Background sprite that InitGameVariables puts on the scene object named Background.
    /// </summary>
    private Sprite m_bgPrefab;

    // use number
    private int m_currentTest;

    /// <summary>
    /// m_currentTestIsCorrect is set by the three judge methods and read by Finish.
    /// m_duringAnimation makes MouseActions ignore all input while an animation chain runs.
    /// </summary>
    private bool m_currentTestIsCorrect, m_duringAnimation;
    /// <summary>
    /// Number of problems per session. It sizes every per-problem array and is the denominator of
    /// the progress ratio in Finish.
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// Level read once from GameController. It selects the number ranges in InitGameVariables and
    /// some layout choices in ShowFlowerButton and MoveAugendNum.
    /// </summary>
    private int m_currentLevel;

    //flower
    private int[] m_randomPetal;

    /// <summary>
    /// Rendered width and height of each column's TransparentUp child, measured in BuildSectionUI.
    /// All item placement and grid spacing is derived from these six values.
    /// </summary>
    private float m_hY, m_hX, m_tY, m_tX, m_oY, m_oX;

    /// <summary>
    /// m_clickObj holds the item waiting for the tablet confirm button, and m_iosObj the compose
    /// button pressed on a tablet. The six text objects are the digit labels shown next to each row
    /// of counters, and m_endPos is the label that the guide lines point at.
    /// </summary>
    private GameObject m_OneFlowerToZero, m_clickObj, m_addendOneNum, m_augendOneNum, m_addendTenNum, m_augendTenNum, m_addendHundredNum, m_augendHundredNum, m_iosObj
        , m_endPos;

    private GameObject m_OneFlowerToZeroPrefab;

    //sum numbers
    private int[] m_addendOne, m_addendTen, m_addendHundred, m_augendOne, m_augendTen, m_augendHundred;

    /// <summary>
    /// Counters created for each row of the current problem, in creation order. The compose
    /// handlers append one extra item to the tens or hundreds addend list, and the judges count
    /// that extra item as a carry by comparing the list length with the generated digit.
    /// </summary>
    private List<GameObject> m_addendOneArray = new List<GameObject>(), m_augendOneArray = new List<GameObject>(), m_addendTenArray = new List<GameObject>(),
        m_augendTenArray = new List<GameObject>(), m_addendHundredArray = new List<GameObject>(), m_augendHundredArray = new List<GameObject>();
    /// <summary>
    /// m_clickFlowerArray holds the numbered items the player confirmed for the current column.
    /// m_moveFlowerArray holds the clones the judge flies onto them, and m_errorFlowerArray holds
    /// the surplus items that MoveErrorObject drops to the path.
    /// </summary>
    private List<GameObject> m_clickFlowerArray = new List<GameObject>(), m_moveFlowerArray = new List<GameObject>(), m_errorFlowerArray = new List<GameObject>();
    /// <summary>
    /// Objects the guide lines start from. Update redraws a line from each of them to m_endPos
    /// every frame while lines are on.
    /// </summary>
    private List<GameObject> m_startPos = new List<GameObject>();

    /// <summary>
    /// Color child name for each problem. Counters and numbered items show their color by
    /// activating the child with this name, so every prefab used here needs a child for each
    /// possible name.
    /// </summary>
    private string[] m_color;
    /// <summary>
    /// Number of columns already confirmed: 0 while answering ones, 1 for tens, 2 for hundreds, and
    /// 3 once hundreds are confirmed. Almost every branch in the selection, animation and judge
    /// code keys on it.
    /// </summary>
    private int m_clickNum;
    /// <summary>
    /// True after a compose button was pressed for the current column. Selection then starts at
    /// item 11 instead of 1, because items 1 to 10 stand for the carried ten.
    /// </summary>
    private bool m_clickComposeButton;

    /// <summary>
    /// Lines drawn in the current frame. drawBundleLines destroys and rebuilds them each time, and
    /// the judge methods and MoveAugendNum destroy them when line drawing stops.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();

    /// <summary>
    /// Reused endpoint buffer. Each VectorLine is built from it right after both points are
    /// written.
    /// </summary>
    private Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };

    /// <summary>
    /// Turns the per-frame line redraw in Update on and off. MoveAddendNum and MoveAugendNum set it
    /// after positioning counters, and each judge clears it.
    /// </summary>
    private bool m_isDrawLine;
    /// <summary>
    /// While set, MouseActions ignores redo and the return, info and gold buttons. It is raised
    /// when a selection or compose animation starts and cleared when that animation finishes or the
    /// next column is shown.
    /// </summary>
    private bool m_controlRodo;
    /// <summary>
    /// World positions of the ten column's first ten Flower children, saved when a tens selection
    /// above 10 pushes them behind the bundle background. The restore code reads only entries 0 to
    /// 9.
    /// </summary>
    private List<Vector3> m_saveTempPos = new List<Vector3>();
    private VectorLine line;

    /// <summary>
    /// Runs the setup in dependency order. Prefabs must be loaded before InitGameVariables reads
    /// the background sprite, and the problem arrays must exist before BuildSectionUI indexes them
    /// with m_currentTest.
    /// </summary>
    void Start()
    {
        BuildCommonUI();

        LoadAssetBundle();

        InitGameVariables();

        // The first problem is index 0. Finish advances this index after a correct answer, and
        // NewTest rebuilds the scene for whatever index is current.
        m_currentTest = 0;
        BuildSectionUI();

    }

    // Update is called once per frame
    void Update()
    {
        // Lines are rebuilt every frame, not once, so they keep following counters that iTween is
        // still moving and the label they point at.
        if (!p_blocked && m_isDrawLine)
        {
            drawBundleLines(m_startPos, m_endPos);
        }
    }

    /// <summary>
    /// Fetches every prefab and sprite by name from p_assetBundle. It also gives the tips text and
    /// the label prefab the default Chinese font and that font's material, so every clone made
    /// later renders with that font.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        Font mFont = ResourceManager.Instance.defaultChineseFont;

        m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");

        m_hundredPrefab = p_assetBundle.LoadAsset<GameObject>("Hundred");
        m_tenPrefab = p_assetBundle.LoadAsset<GameObject>("Ten");
        m_onePrefab = p_assetBundle.LoadAsset<GameObject>("One");
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Line");
        m_addPrefab = p_assetBundle.LoadAsset<GameObject>("Add");
        //flower
        m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerBind");
        m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Flower");
        m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("Petal");
        //button
        m_composeThousandPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeThousand");
        m_composeHundredPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeHundredAdd");
        m_composeTenPrefab = p_assetBundle.LoadAsset<GameObject>("ComposetenAdd");
        //tips
        m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Tips");
        // Setting both the TextMesh font and the MeshRenderer material matters: a TextMesh draws
        // with its renderer's material, so changing only the font would keep the old glyph
        // texture.
        m_tipsPrefab.transform.Find("Text").GetComponent<TextMesh>().font = mFont;
        m_tipsPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = mFont.material;
        //Text
        m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Text");
        m_textPrefab.GetComponent<TextMesh>().font = mFont;
        m_textPrefab.GetComponent<MeshRenderer>().material = mFont.material;
        // bgmenu
        m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
        m_bgPrefab = p_assetBundle.LoadAsset<Sprite>("BG");

        //onetoZeroFlower
        m_OneFlowerToZeroPrefab = p_assetBundle.LoadAsset<GameObject>("TenCircleAnimation");
    }

    /// <summary>
    /// Sets the scene background, creates the menu backdrop and generates all m_maxTest problems in
    /// advance. Each problem gets a digit for every row and column plus a color, and the columns
    /// are indexed by problem number.
    /// </summary>
    protected override void InitGameVariables()
    {

        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;

        m_bgForMenu = Instantiate(m_bgForMenuPrefab);

        // The level is read once here. Changing the current level afterwards does not regenerate
        // the problems.
        m_currentLevel = GameController.Instance.currentLevel;

        m_addendOne = new int[m_maxTest];
        m_addendTen = new int[m_maxTest];
        m_addendHundred = new int[m_maxTest];
        m_augendOne = new int[m_maxTest];
        m_augendTen = new int[m_maxTest];
        m_augendHundred = new int[m_maxTest];
        m_color = new string[m_maxTest];
        // Temporary holder for the hundreds draw, so the same random value can feed both the
        // level-0 bound and the level-1 digit.
        int mRdn = 0;
        //rand number
        for (int i = 0; i < m_maxTest; i++)
        {
            // Levels 1 and above use this branch; level 0 uses the else branch further down.
            if (m_currentLevel > 0)
            {
                if (m_currentLevel == 1)
                {
                    // Unity's integer Random.Range excludes its upper bound, so Range(1, 10)
                    // yields 1 to 9 and Range(0, 10) yields 0 to 9.
                    m_augendOne[i] = Random.Range(1, 10);
                    m_addendOne[i] = Random.Range(0, 10);
                    m_addendTen[i] = Random.Range(0, 10);
                    // At level 1 the ones and tens addends may each be 0 but never both, so the
                    // problem always has something to add in the two lower columns.
                    while (m_addendOne[i] == 0 && m_addendTen[i] == 0)
                    {
                        m_addendOne[i] = Random.Range(0, 10);
                        m_addendTen[i] = Random.Range(0, 10);
                    }
                    m_augendTen[i] = Random.Range(1, 10);
                    // Range(1, 9) yields 1 to 8 for the hundreds addend. The hundreds augend is
                    // always 0 at every level, so the hundreds row only ever holds addend bundles
                    // plus any carry.
                    mRdn = Random.Range(1, 9);
                    m_addendHundred[i] = mRdn;
                    m_augendHundred[i] = 0;
                }
                else
                {
                    // Levels above 1 alternate the empty column. Even problem indexes have no ones
                    // addend and odd indexes have no tens addend; for example, index 2 gets addend
                    // ones 0 and tens 1 to 9.
                    m_augendOne[i] = Random.Range(1, 10);
                    if (i % 2 == 0)
                    {
                        m_addendOne[i] = 0;
                        m_addendTen[i] = Random.Range(1, 10);
                    }
                    else
                    {
                        m_addendOne[i] = Random.Range(1, 10);
                        m_addendTen[i] = 0;
                    }

                    m_augendTen[i] = Random.Range(1, 10);
                    mRdn = Random.Range(1, 9);
                    m_addendHundred[i] = mRdn;
                    m_augendHundred[i] = 0;
                }


                // A problem identical in all six digits to the one before is rejected. The switch
                // below then gives the previous problem a fresh color, and the loop's increment
                // brings i back to the rejected slot so it is generated again.
                if (i > 0 && m_augendOne[i] == m_augendOne[i - 1] && m_addendOne[i] == m_addendOne[i - 1] && m_augendTen[i] == m_augendTen[i - 1] && m_addendTen[i] == m_addendTen[i - 1] && m_augendHundred[i] == m_augendHundred[i - 1] && m_addendHundred[i] == m_addendHundred[i - 1])
                {
                    i--;
                }
            }
            else
            {
                // Level 0 has no empty digits: every ones and tens value is 1 to 9.
                m_augendOne[i] = Random.Range(1, 10);
                m_addendOne[i] = Random.Range(1, 10);
                m_addendTen[i] = Random.Range(1, 10);
                m_augendTen[i] = Random.Range(1, 10);
                mRdn = Random.Range(1, 9);
                // The hundreds digit is drawn below the random bound mRdn, which itself is 1 to 8,
                // so this digit is at most 7.
                m_addendHundred[i] = Random.Range(1, mRdn);
                m_augendHundred[i] = 0;
                // At level 0 only the ones and tens digits count when rejecting a repeat of the
                // previous problem.
                if (i > 0 && m_augendOne[i] == m_augendOne[i - 1] && m_addendOne[i] == m_addendOne[i - 1] && m_augendTen[i] == m_augendTen[i - 1] && m_addendTen[i] == m_addendTen[i - 1])
                {
                    i--;
                }
            }
            //random color
            switch (Random.Range(0, 5))
            {
                // Random.Range(0, 5) returns 0 to 4, so each problem gets one of the five named
                // colors. The string must match a child object name on every counter and numbered
                // item prefab.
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
    /// Builds the whole scene for problem m_currentTest. It creates the three columns and measures
    /// them, places the plus sign, sum line, tips and compose buttons, then spawns one counter per
    /// digit unit in each row with a digit label. It assumes m_fixedParent and m_removeParent from
    /// a previous problem were already destroyed by NewTest.
    /// </summary>
    protected override void BuildSectionUI()
    {

        ChangeiOSConfirmButton(false);

        // The walking path survives between problems. It is created only on the first build and
        // later reset to y -7.5, because MoveErrorObject and ShowFlowerButton slide it up to -5.6
        // at the end of a problem.
        if (!m_walkingPath)
        {
            m_walkingPath = Instantiate(m_walkingPathPrefab);
        }
        else
        {
            m_walkingPath.transform.position = new Vector3(0f, -7.5f, 0f);
        }

        // Created at the origin, so children attached below keep their world positions until the
        // whole group is shifted later in this method.
        m_fixedParent = new GameObject("Parent");

        m_hundred = Instantiate(m_hundredPrefab);
        m_ten = Instantiate(m_tenPrefab);

        m_one = Instantiate(m_onePrefab);
        // Only the ones column starts with its Up, Down, Zero and Flower children on, because
        // answering begins with ones; ShowFlowerButton switches on the tens and hundreds parts
        // later.
        m_one.transform.Find("Up").gameObject.SetActive(true);
        m_one.transform.Find("Down").gameObject.SetActive(true);
        m_one.transform.Find("Zero").gameObject.SetActive(true);
        m_one.transform.Find("Flower").gameObject.SetActive(true);

        // Sizes come from the renderer bounds of each TransparentUp child, so they are world-space
        // and already include the prefab's scale.
        m_hY = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
        m_hX = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;

        m_tY = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
        m_tX = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;

        m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
        m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;

        m_hundred.transform.position = new Vector3(0f, -0.85f, 0f);
        // The columns sit edge to edge, centre to centre by half widths. For example, with
        // hundreds 3 wide and tens 2 wide the tens column centre is at 0 + 1.5 + 1 = 2.5.
        m_ten.transform.position = new Vector3(m_hundred.transform.position.x + m_hX / 2 + m_tX / 2f, -0.85f, 0f);
        m_one.transform.position = new Vector3(m_ten.transform.position.x + m_tX / 2 + m_oX / 2f, -0.85f, 0f);

        m_hundred.transform.SetParent(m_fixedParent.transform);
        m_ten.transform.SetParent(m_fixedParent.transform);
        m_one.transform.SetParent(m_fixedParent.transform);

        m_line = Instantiate(m_linePrefab);
        m_addSign = Instantiate(m_addPrefab);
        // Vertical midpoint of the gap between the bottom edge of the ones Up area and the top
        // edge of its Down area. The bottom of Up is its centre minus oY/2, the top of Down is its
        // centre plus half its height, and the result is the bottom of Up minus half that gap.
        float m_posY = m_one.transform.Find("TransparentUp").position.y - m_oY / 2f
            - (m_one.transform.Find("TransparentUp").position.y - m_one.transform.Find("TransparentDown").position.y - m_oY / 2f
                - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2f) / 2f;

        // Shifts the whole group left by half the tens width plus half the ones width. The plus
        // sign and line placed next are positioned in world space after this shift, before they
        // are parented.
        m_fixedParent.transform.position = new Vector3((-m_tX / 2f - m_oX / 2f), 0f, 0f);

        m_line.transform.localScale = new Vector3(2.4f, 1f, 1f);
        // The plus sign goes 0.5 left of the hundreds column's left edge and 1 above the gap
        // midpoint; the line is anchored at the ones column's right edge and stretched by the 2.4
        // x-scale.
        m_addSign.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2f - 0.5f, m_posY + 1f, 0f);
        m_line.transform.position = new Vector3(m_one.transform.position.x + m_oX / 2f, m_posY, 0f);

        m_line.transform.SetParent(m_fixedParent.transform);
        m_addSign.transform.SetParent(m_fixedParent.transform);

        // A single tips box is reused for every column. MouseActions repositions it into the
        // top-left corner of the active column's TransparentDown area and sets its text to the
        // current selection count.
        m_tips = Instantiate(m_tipsPrefab);
        m_tips.transform.SetParent(m_fixedParent.transform);
        m_tips.SetActive(false);

        m_composeTen = Instantiate(m_composeTenPrefab);
        m_composeTen.name = "ComposeTen";
        // A collider and an OnMouseAction component are added here so the button can be clicked.
        // MouseActions recognises the button by reference and its compose branch by the name set
        // just above.
        m_composeTen.AddComponent<BoxCollider2D>();
        m_composeTen.AddComponent<OnMouseAction>();
        // Each compose button sits just above its column: left-aligned on the column's left edge,
        // with its centre half its own height plus 0.1 above the top of TransparentUp.
        m_composeTen.transform.position = new Vector3(m_one.transform.position.x - m_oX / 2, m_one.transform.Find("TransparentUp").position.y + m_oY / 2 + m_composeTen.GetComponent<Renderer>()
            .bounds.size.y / 2 + 0.1f, 0f);
        m_composeTen.transform.SetParent(m_fixedParent.transform);

        m_composeHundred = Instantiate(m_composeHundredPrefab);
        m_composeHundred.name = "ComposeHundred";
        m_composeHundred.AddComponent<BoxCollider2D>();
        m_composeHundred.AddComponent<OnMouseAction>();
        m_composeHundred.transform.position = new Vector3(m_ten.transform.position.x - m_tX / 2, m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 + m_composeHundred
            .GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0f);
        m_composeHundred.transform.SetParent(m_fixedParent.transform);
        // The hundreds and thousands buttons start hidden. ShowFlowerButton reveals each one after
        // the column below it is answered.
        m_composeHundred.SetActive(false);

        m_composeThousand = Instantiate(m_composeThousandPrefab);
        m_composeThousand.name = "ComposeThousand";
        m_composeThousand.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2, m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2
            + m_composeThousand.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0f);
        m_composeThousand.transform.SetParent(m_fixedParent.transform);
        m_composeThousand.SetActive(false);

        // flower
        m_removeParent = new GameObject("RemoveObj");
        GameObject m_temp;
        // One petal is created per unit of the ones addend. All of them start on the same point
        // near the top of the ones Up area, and MoveAddendNum later spreads them into a grid.
        for (int i = 0; i < m_addendOne[m_currentTest]; i++)
        {
            m_temp = Instantiate(m_petalPrefab);
            // Vertical start is the top of the Up area minus one eighth of its height and half the
            // petal's own height.
            float m_tempY = m_one.transform.Find("TransparentUp").position.y + m_oY / 2 - m_oY / 2f / 2f / 2f - m_temp.GetComponent<Renderer>().bounds.size
                .y / 2;
            float m_tempX = m_one.transform.Find("TransparentUp").position.x;
            m_temp.transform.position = new Vector3(m_tempX, m_tempY, 0f);
            m_temp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_addendOneArray.Add(m_temp);
            m_temp.transform.SetParent(m_removeParent.transform);
            // Only the first counter of a row gets a digit label. A row with a 0 digit therefore
            // has no label object, and the code that later touches a label checks the digit or the
            // object first.
            if (i == 0)
            {
                m_addendOneNum = Instantiate(m_textPrefab);
                m_addendOneNum.transform.SetParent(m_removeParent.transform);
                m_addendOneNum.GetComponent<TextMesh>().text = m_addendOne[m_currentTest].ToString();
                // Addend labels sit at the fixed height 3.29 and augend labels at 0.43,
                // horizontally offset left of the counter by about its width.
                m_addendOneNum.transform.position = new Vector3(m_temp.transform.position.x - m_temp.GetComponent<Renderer>().bounds.size.x * 1.2f + 0.3f, 3.29f, 0f);
            }
        }
        for (int i = 0; i < m_augendOne[m_currentTest]; i++)
        {
            m_temp = Instantiate(m_petalPrefab);
            // Augend petals start at the centre of the ones Up area minus one eighth of its
            // height, below the addend row.
            float m_tempY = m_one.transform.Find("TransparentUp").position.y - m_oY / 2 / 2f / 2f - m_temp.GetComponent<Renderer>().bounds.size.y / 2;
            float m_tempX = m_one.transform.Find("TransparentUp").position.x;
            m_temp.transform.position = new Vector3(m_tempX, m_tempY, 0f);
            m_temp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_augendOneArray.Add(m_temp);
            m_temp.transform.SetParent(m_removeParent.transform);
            if (i == 0)
            {
                m_augendOneNum = Instantiate(m_textPrefab);
                m_augendOneNum.transform.SetParent(m_removeParent.transform);
                m_augendOneNum.GetComponent<TextMesh>().text = m_augendOne[m_currentTest].ToString();
                m_augendOneNum.transform.position = new Vector3(m_temp.transform.position.x
                    - m_temp.GetComponent<Renderer>().bounds.size.x * 1.2f + 0.3f, 0.43f, 0f);
            }
        }

        // Switched on in the prefab itself before cloning, so each tens flower made here starts
        // with its base sprite visible.
        m_flowerPrefab.GetComponent<SpriteRenderer>().enabled = true;
        for (int i = 0; i < m_addendTen[m_currentTest]; i++)
        {
            m_temp = Instantiate(m_flowerPrefab);
            // Tens addend flowers start near the top of the tens Up area, one twelfth of its
            // height plus 0.15 below the top edge.
            float m_tempY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 3 / 2 + 0.15f);
            float m_tempX = m_ten.transform.Find("TransparentUp").position.x;
            m_temp.transform.position = new Vector3(m_tempX, m_tempY, 0f);
            m_temp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_addendTenArray.Add(m_temp);
            m_temp.transform.SetParent(m_removeParent.transform);
            if (i == 0)
            {
                m_addendTenNum = Instantiate(m_textPrefab);
                m_addendTenNum.transform.SetParent(m_removeParent.transform);
                m_addendTenNum.GetComponent<TextMesh>().text = m_addendTen[m_currentTest].ToString();
                // Tens labels are offset by the flower width divided by 1.65, and hundreds labels
                // further down by the bundle width divided by 1.25, because the three counter
                // prefabs differ in size.
                m_addendTenNum.transform.position = new Vector3(m_temp.transform.position.x - m_temp.GetComponent<Renderer>().bounds.size.x / 1.65f, 3.29f, 0f);
            }
        }
        for (int i = 0; i < m_augendTen[m_currentTest]; i++)
        {
            m_temp = Instantiate(m_flowerPrefab);
            float m_tempY = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2 / 3 / 2 + 0.15f);
            float m_tempX = m_ten.transform.Find("TransparentUp").position.x;
            m_temp.transform.position = new Vector3(m_tempX, m_tempY, 0f);
            m_temp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_augendTenArray.Add(m_temp);
            m_temp.transform.SetParent(m_removeParent.transform);
            if (i == 0)
            {
                m_augendTenNum = Instantiate(m_textPrefab);
                m_augendTenNum.transform.SetParent(m_removeParent.transform);
                m_augendTenNum.GetComponent<TextMesh>().text = m_augendTen[m_currentTest].ToString();
                m_augendTenNum.transform.position = new Vector3(m_temp.transform.position.x - m_temp.GetComponent<Renderer>().bounds.size.x / 1.65f, 0.43f, 0f);
            }
        }
        // As with the flower prefab, the bind prefab's base sprite is switched on before cloning.
        // Its base sprite is also the uncolored look that the selection code restores on hundreds
        // items.
        m_flowerBindPrefab.GetComponent<SpriteRenderer>().enabled = true;
        for (int i = 0; i < m_addendHundred[m_currentTest]; i++)
        {
            m_temp = Instantiate(m_flowerBindPrefab);
            float m_tempY = m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 - (m_hY / 2 / 3 / 2 + 0.15f);
            float m_tempX = m_hundred.transform.Find("TransparentUp").position.x;
            m_temp.transform.position = new Vector3(m_tempX, m_tempY, 0f);
            m_temp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_addendHundredArray.Add(m_temp);
            m_temp.transform.SetParent(m_removeParent.transform);
            if (i == 0)
            {
                m_addendHundredNum = Instantiate(m_textPrefab);
                m_addendHundredNum.transform.SetParent(m_removeParent.transform);
                m_addendHundredNum.GetComponent<TextMesh>().text = m_addendHundred[m_currentTest].ToString();
                m_addendHundredNum.transform.position = new Vector3(m_temp.transform.position.x - m_temp.GetComponent<Renderer>().bounds.size.x / 1.25f, 3.29f, 0f);
            }
        }
        for (int i = 0; i < m_augendHundred[m_currentTest]; i++)
        {
            m_temp = Instantiate(m_flowerBindPrefab);
            float m_tempY = m_hundred.transform.Find("TransparentUp").position.y - (m_hY / 2 / 3 / 2 + 0.15f);
            float m_tempX = m_hundred.transform.Find("TransparentUp").position.x;
            m_temp.transform.position = new Vector3(m_tempX, m_tempY, 0f);
            m_temp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_augendHundredArray.Add(m_temp);
            m_temp.transform.SetParent(m_removeParent.transform);
            if (i == 0)
            {
                m_augendHundredNum = Instantiate(m_textPrefab);
                m_augendHundredNum.transform.SetParent(m_removeParent.transform);
                m_augendHundredNum.GetComponent<TextMesh>().text = m_augendHundredNum.GetComponent<TextMesh>().text = m_augendHundred[m_currentTest].ToString();
                m_augendHundredNum.transform.position = new Vector3(m_temp.transform.position.x - m_temp.GetComponent<Renderer>().bounds.size.x / 1.25f, 0.43f, 0f);
            }
        }

        // A fresh problem always starts on the ones column with no compose pressed. This reset
        // matters on redo, where the previous attempt may have left m_clickNum at 3.
        m_clickNum = 0;
        m_clickComposeButton = false;
        ChangeiOSConfirmButton(false);

        // The player is shrunk and stood on top of the walking path, using the path's rendered
        // height as the ground level.
        p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
        p_player.transform.position = new Vector3(p_player.transform.position.x,
            m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0f);
    }

    /// <summary>
    /// Handles every pointer event from buttons, compose buttons, Zero buttons and the numbered
    /// items 1 to 20. On desktop an enter event previews a selection and a down event confirms it;
    /// on a tablet a tap previews, stores the item in m_clickObj and shows the confirm button, and
    /// a down event on that button confirms. Several independent blocks run in sequence, so one
    /// event can pass through more than one of them.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {

        // All input, the status bar included, is ignored while an animation chain runs, so a
        // second confirmation cannot start a parallel chain.
        if (m_duringAnimation)
        {
            return;
        }

        // During a selection or compose animation, leaving the exercise or opening info or gold is
        // blocked, while other buttons still reach the base handler.
        if (m_controlRodo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }
        }

        // The base class handles the shared buttons first and may set p_blocked, in which case
        // this exercise ignores the event.
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }
        // Redo is taken only on the down event and only when no selection or compose animation is
        // running.
        if (sender == p_redo && eventString == "down" && !m_controlRodo)
        {
            RedoCurrentTest();
        }

        // Status bar buttons are fully handled by the base class, so nothing below runs for them.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        //compose button
        if (sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand)
        {
            // Hover feedback for compose buttons is shown only on desktop; on a tablet the Enter
            // child is shown by the tap handling below instead.
            if (eventString == "enter")
            {
                if (!ResourceManager.Instance.isTablet)
                {
                    sender.transform.Find("Enter").gameObject.SetActive(true);
                }
            }
            else if (eventString == "exit")
            {
                // Leaving a tablet compose button clears m_iosObj, so the up event that follows no
                // longer counts as a press.
                sender.transform.Find("Enter").gameObject.SetActive(false);
                // On a tablet, sliding off the pressed button cancels the compose.
                if (ResourceManager.Instance.isTablet && sender == m_iosObj)
                {
                    m_iosObj = null;
                }
            }

            // A tablet tap on a compose button first cancels any pending numbered selection,
            // undoing its preview the same way the enter handlers below do.
            if (ResourceManager.Instance.isTablet && eventString == "down")
            {
                if (m_clickObj)
                {
                    // Preview loops run from 1 normally and from 11 after a compose, because items
                    // 1 to 10 then stand for the carried ten.
                    int start = 1;
                    if (m_clickComposeButton)
                    {
                        start = 11;
                    }
                    int end = 0;
                    // A pending Zero selection previews no items, so its end of 0 makes the undo
                    // loop run zero times.
                    if (m_clickObj.name == "Zero")
                    {
                        end = 0;
                    }
                    else
                    {
                        end = int.Parse(m_clickObj.name);
                    }
                    // Undo of a preview depends on the column. Ones and tens hide the color child
                    // of each previewed item, and hundreds items get the plain bind sprite back,
                    // with the Nursery markers hidden again.
                    for (int i = start; i <= end; i++)
                    {
                        if (m_clickNum == 0)
                        {
                            m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        }
                        else if (m_clickNum == 1)
                        {
                            // In the tens column a preview above 10 had pushed the first ten
                            // flowers behind the bundle background. This undoes that by restoring
                            // sorting order 6 and the positions saved in m_saveTempPos, and by
                            // hiding the colored FlowerBg.
                            m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                            if (i > 10)
                            {
                                for (int j = 1; j < 11; j++)
                                {
                                    m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                                    m_ten.transform.Find("Flower").Find(j.ToString()).position = m_saveTempPos[j - 1];
                                    m_clickObj.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                }
                                m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                            if (i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
                            {
                                m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                            }
                            if (i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
                            {
                                m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                            }
                        }
                    }
                    // After the undo, tips, every column's Zero highlight and the confirm button
                    // are reset, so only the compose button remains highlighted.
                    m_tips.SetActive(false);

                    m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                    m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                    m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);

                    ChangeiOSConfirmButton(false);
                }

                // Records the tablet press; the matching up event below completes the compose only
                // while m_iosObj is still set.
                sender.transform.Find("Enter").gameObject.SetActive(true);
                m_iosObj = sender;
            }

            //click composebutton
            if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj))
            {
                // A compose runs on the desktop down event or on the tablet up event after a press
                // that was not cancelled by an exit.
                m_duringAnimation = true;
                if (ResourceManager.Instance.isTablet)
                {
                    m_iosObj = null;
                }
                sender.transform.Find("Enter").gameObject.SetActive(false);
                sender.SetActive(false);

                // From here on, selections in this column count from 11, since the carried bundle
                // represents the first ten.
                m_clickComposeButton = true;
                //into flyer animation
                if (sender.name == "ComposeTen")
                {
                    // Compose-ten hides the ones column's first ten Flower items and creates a new
                    // tens flower at the ones column's pos marker. The new flower is appended to
                    // m_addendTenArray, which makes that list one longer than the generated tens
                    // digit; the judges read that difference as the carry.
                    m_controlRodo = true;
                    for (int i = 1; i <= 10; i++)
                    {
                        m_one.transform.Find("Flower").Find(i.ToString()).gameObject.SetActive(false);
                    }

                    // The carried flower is parented to m_removeParent so NewTest destroys it with
                    // the rest of the problem.
                    m_addendTenArray.Add(Instantiate(m_flowerPrefab));
                    m_addendTenArray[m_addendTenArray.Count - 1].transform.position = m_one.transform.Find("pos").position;
                    m_addendTenArray[m_addendTenArray.Count - 1].transform.localScale = new Vector3(0.45f, 0.45f, 0f);
                    m_addendTenArray[m_addendTenArray.Count - 1].transform.SetParent(m_removeParent.transform);

                    // The carried flower shows its color immediately only if the ones answer was
                    // already confirmed. Otherwise ShowFlowerButton colors it once the ones column
                    // is finished.
                    if (m_clickNum == 1)
                    {
                        m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
                    }

                    // The carried item first rises to the button's height in 0.5 s;
                    // MoveComposeFloaer, called with the button name, then slides it into the next
                    // column.
                    iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1], iTween.Hash("y", sender.transform.position.y, "easeType", "linear", "time", 0.5f
                            , "oncomplete", "MoveComposeFloaer", "onCompleteTarget", gameObject, "oncompleteparams", sender.name));
                }
                else if (sender.name == "ComposeHundred")
                {
                    // Compose-hundred does the same with the tens column: it hides the first ten
                    // tens flowers and adds a bundle at the tens column's Down marker to
                    // m_addendHundredArray as the hundreds carry.
                    m_controlRodo = true;
                    for (int i = 1; i <= 10; i++)
                    {
                        m_ten.transform.Find("Flower").Find(i.ToString()).gameObject.SetActive(false);
                    }

                    m_addendHundredArray.Add(Instantiate(m_flowerBindPrefab));
                    m_addendHundredArray[m_addendHundredArray.Count - 1].transform.position = m_ten.transform.Find("Down").position;
                    m_addendHundredArray[m_addendHundredArray.Count - 1].transform.localScale = new Vector3(0.6f, 0.6f, 0f);
                    m_addendHundredArray[m_addendHundredArray.Count - 1].transform.SetParent(m_removeParent.transform);

                    // The hundreds carry is colored at once only when the tens answer was already
                    // confirmed.
                    if (m_clickNum == 2)
                    {
                        m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
                    }
                    iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("y", sender.transform.position.y, "easeType", "linear", "time", 0.5f,
                        "oncomplete", "MoveComposeFloaer", "onCompleteTarget", gameObject, "oncompleteparams", sender.name));
                }
                else if (sender.name == "ComposeThousand")
                {
                }


            }
        }

        //click flower button
        if (sender.name == "Zero" ||
            (sender == p_iOSConfirmButton && m_clickObj && m_clickObj.name == "Zero"))
        {

            // Enter on a Zero button previews the answer 0: it undoes any pending preview,
            // highlights Zero, places the tips box in the active column and shows 0 there.
            if (eventString == "enter" && sender != p_iOSConfirmButton)
            {
                // Same undo as in the compose branch: item previews are reverted for the pending
                // selection before the new one is shown.
                if (m_clickObj)
                {
                    int start = 1;
                    if (m_clickComposeButton)
                    {
                        start = 11;
                    }
                    int end = 0;
                    if (m_clickObj.name == "Zero")
                    {
                        end = 0;
                    }
                    else
                    {
                        end = int.Parse(m_clickObj.name);
                    }
                    for (int i = start; i <= end; i++)
                    {
                        if (m_clickNum == 0)
                        {
                            m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        }
                        else if (m_clickNum == 1)
                        {
                            m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                            if (i > 10)
                            {
                                for (int j = 1; j < 11; j++)
                                {
                                    m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                                    m_ten.transform.Find("Flower").Find(j.ToString()).position = m_saveTempPos[j - 1];
                                    m_clickObj.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                }
                                m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                            if (i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
                            {
                                m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                            }
                            if (i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
                            {
                                m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                            }
                        }
                    }
                    m_tips.SetActive(false);
                }
                sender.transform.Find("Enter").gameObject.SetActive(true);
                // The tips box is moved into the top-left corner of the active column's
                // TransparentDown area: left edge plus half the tips width, top edge minus half
                // the tips height.
                if (m_clickNum == 0)
                {
                    m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2f + m_tips.GetComponent<Renderer>().bounds.size.x / 2f
                        , m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2f - m_tips.GetComponent<Renderer>().bounds.size.y / 2f, 0f);
                }
                if (m_clickNum == 1)
                {
                    m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2f + m_tips.GetComponent<Renderer>().bounds.size.x / 2f
                        , m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2f - m_tips.GetComponent<Renderer>().bounds.size.y / 2f, 0f);
                }
                if (m_clickNum == 2)
                {
                    m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2f + m_tips.GetComponent<Renderer>().bounds.size.x / 2f
                        , m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2f - m_tips.GetComponent<Renderer>().bounds.size.y / 2f, 0f);
                }

                m_tips.SetActive(true);
                // A Zero selection always displays 0, regardless of any compose.
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = 0.ToString();

                // On a tablet the Zero button becomes the pending selection, and the confirm
                // button has to be pressed to accept it.
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_clickObj = sender;
                }
            }
            else if (eventString == "exit")
            {
                // On desktop, leaving Zero removes the preview; on a tablet the preview stays
                // until another item is tapped or the answer is confirmed.
                if (!ResourceManager.Instance.isTablet)
                {
                    sender.transform.Find("Enter").gameObject.SetActive(false);
                    m_tips.SetActive(false);
                }
            }

            //down
            if ((!ResourceManager.Instance.isTablet && eventString == "down") ||
                (ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj))
            {

                // Confirming Zero answers the active column with no selected items, so
                // m_clickFlowerArray stays empty and only a carry can contribute to the total the
                // judge compares.
                m_duringAnimation = true;
                // On a tablet the event came from the confirm button, so the pending Zero object
                // becomes the sender for the steps below.
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(false);
                    sender = m_clickObj;
                    m_clickObj = null;
                }
                // The column counter is raised before MoveAddendNum starts, and that chain reads
                // the new value to decide which column to animate and judge.
                m_clickNum++;
                // The collider and mouse component are removed so the Zero button can never fire
                // again in this problem.
                Destroy(sender.GetComponent<BoxCollider2D>());
                Destroy(sender.GetComponent<OnMouseAction>());

                m_tips.SetActive(false);

                sender.SetActive(false);

                m_controlRodo = true;
                // Hides the numbered items of the column just answered: value 1 means ones, 2
                // means tens, and any higher value means hundreds.
                if (m_clickNum == 1)
                {
                    m_one.transform.Find("Flower").gameObject.SetActive(false);
                }
                else if (m_clickNum == 2)
                {
                    m_ten.transform.Find("Flower").gameObject.SetActive(false);
                }
                else
                {
                    m_hundred.transform.Find("Flower").gameObject.SetActive(false);
                }

                // Starts the counting animation for the answered column; it ends in that column's
                // judge.
                StartCoroutine(MoveAddendNum());
            }
        }
        //click flower

        if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
        {
            // Everything below only handles the numbered items, whose names are 1 to 20. Any other
            // sender returns here, including Zero buttons and compose buttons, which have already
            // been handled above.
            bool temStr = false;
            for (int i = 1; i <= 20; i++)
            {
                if (i.ToString() == sender.name)
                {
                    temStr = true;
                }
            }
            // On a tablet, a confirm press skips this name check, because the confirm button's own
            // name is not a number and it is resolved through m_clickObj below.
            if (!temStr)
            {
                return;
            }

            // Moves the tips box into the active column before the enter, exit or down handling
            // below uses it.
            if (m_clickNum == 0)
            {
                m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2f + m_tips.GetComponent<Renderer>().bounds.size.x / 2f
                    , m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2f - m_tips.GetComponent<Renderer>().bounds.size.y / 2f, 0f);
            }
            if (m_clickNum == 1)
            {
                m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2f + m_tips.GetComponent<Renderer>().bounds.size.x / 2f
                    , m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2f - m_tips.GetComponent<Renderer>().bounds.size.y / 2f, 0f);
            }
            if (m_clickNum == 2)
            {
                m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2f + m_tips.GetComponent<Renderer>().bounds.size.x / 2f
                    , m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2f - m_tips.GetComponent<Renderer>().bounds.size.y / 2f, 0f);
            }
        }

        // Enter on a numbered item previews the selection from the start item up to the hovered
        // number, after undoing any pending tablet selection.
        if (eventString == "enter" && sender != p_iOSConfirmButton)
        {
            if (m_clickObj)
            {
                int start = 1;
                if (m_clickComposeButton)
                {
                    start = 11;
                }
                int end = 0;
                if (m_clickObj.name == "Zero")
                {
                    end = 0;
                }
                else
                {
                    end = int.Parse(m_clickObj.name);
                }
                for (int i = start; i <= end; i++)
                {
                    if (m_clickNum == 0)
                    {
                        m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                    }
                    else if (m_clickNum == 1)
                    {
                        m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        if (i > 10)
                        {
                            for (int j = 1; j < 11; j++)
                            {
                                m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                                m_ten.transform.Find("Flower").Find(j.ToString()).position = m_saveTempPos[j - 1];
                                m_clickObj.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                            }
                            m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                        if (i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
                        {
                            m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                        }
                        if (i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
                        {
                            m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                        }
                    }
                }
                m_tips.SetActive(false);

                // Clears Zero highlights on all three columns, because the previous pending
                // selection may have been a Zero button.
                m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);

            }
            int start1 = 1;
            if (m_clickComposeButton)
            {
                start1 = 11;
            }
            // After a compose the tips show only the part beyond ten. Item 13 displays 3 and item
            // 20 displays 10, because 20 % 10 is 0 and is replaced by 10.
            if (m_clickComposeButton)
            {
                // Without a compose the tips show the item's name, so hovering item 14 shows 14.
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();
                if (int.Parse(sender.name) % 10 == 0)
                {
                    m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "10";
                }
            }
            else
            {
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
            }
            // Previews every item from the start index to the hovered one. For example, hovering 5
            // with no compose lights items 1 to 5, and hovering 14 after a compose lights 11 to
            // 14.
            for (int i = start1; i <= int.Parse(sender.name); i++)
            {
                if (m_clickNum == 0)
                {
                    sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                }
                else if (m_clickNum == 1)
                {
                    // In the tens column, previewing past item 10 regroups: the first ten flowers
                    // are sent behind with sorting order -1, their positions are stored in
                    // m_saveTempPos, and their color children are hidden.
                    sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                    if (i > 10)
                    {
                        for (int j = 1; j < 11; j++)
                        {
                            m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = -1;
                            m_saveTempPos.Add(m_ten.transform.Find("Flower").Find(j.ToString()).position);
                            sender.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        }
                        // The colored bundle background appears only when the displayed count
                        // exceeds 10, which happens only without a compose, because after a
                        // compose the tips text is at most 10.
                        if (int.Parse(m_tips.transform.Find("Text").GetComponent<TextMesh>().text) > 10)
                        {
                            m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    // Hundreds items are colored by swapping in the color child's sprite from the
                    // bind prefab rather than activating a child. Nursery1 appears when item 10 is
                    // reached and Nursery2 when item 20 is reached, where those children exist.
                    sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
                    if (i == 10 && sender.transform.parent.Find("Nursery1"))
                    {
                        sender.transform.parent.Find("Nursery1").gameObject.SetActive(true);
                    }
                    if (i == 20 && sender.transform.parent.Find("Nursery2"))
                    {
                        sender.transform.parent.Find("Nursery2").gameObject.SetActive(true);
                    }
                }
            }
            m_tips.SetActive(true);

            // On a tablet the hovered item becomes the pending selection, and the confirm button
            // appears.
            if (ResourceManager.Instance.isTablet)
            {
                m_clickObj = sender;
                ChangeiOSConfirmButton(true);
            }
        }
        else if (eventString == "exit")
        {
            // On desktop, leaving an item undoes its preview with the same per-column rules as the
            // other undo loops.
            if (!ResourceManager.Instance.isTablet)
            {
                int start1 = 1;
                if (m_clickComposeButton)
                {
                    start1 = 11;
                }
                for (int i = start1; i <= int.Parse(sender.name); i++)
                {
                    if (m_clickNum == 0)
                    {
                        sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                    }
                    else if (m_clickNum == 1)
                    {
                        sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        if (i > 10)
                        {
                            for (int j = 1; j < 11; j++)
                            {
                                m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                                m_ten.transform.Find("Flower").Find(j.ToString()).position = m_saveTempPos[j - 1];
                                sender.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                            }
                            m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                        if (i < 10 && sender.transform.parent.Find("Nursery1"))
                        {
                            sender.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                        }
                        if (i < 20 && sender.transform.parent.Find("Nursery2"))
                        {
                            sender.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                        }
                    }
                }

                m_tips.SetActive(false);
            }


        }
        else if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet
            && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj))
        {
            // On a tablet the confirm button is the sender, so the pending item is swapped in as
            // the selection.
            if (ResourceManager.Instance.isTablet)
            {
                sender = m_clickObj;
                m_clickObj = null;
                ChangeiOSConfirmButton(false);
            }
            m_tips.SetActive(false);
            // Raised before the loops below, so they see the new column counter: value 1 means the
            // ones column was just answered.
            m_clickNum++;
            // Hides the answered column's Zero button; a numbered item's parent is the column's
            // Flower group, and its parent in turn is the column.
            sender.transform.parent.parent.Find("Zero").gameObject.SetActive(false);
            if (m_clickComposeButton)
            {
                // After a compose only items 11 to 20 are examined. Items above the chosen number
                // are destroyed, and the rest are kept as the answer; choosing 14 keeps 11 to 14,
                // so the column answer is 10 + 4.
                for (int i = 11; i <= 20; i++)
                {
                    if (i > int.Parse(sender.name))
                    {
                        Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
                    }
                    else
                    {
                        // Kept items lose their mouse component, and their polygon collider if
                        // they have no box collider, so they cannot be selected again.
                        Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());

                        if (!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>())
                        {
                            Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
                        }
                        else
                        {
                            Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
                        }

                        // Items are added in ascending name order, so index k of
                        // m_clickFlowerArray is the (k+1)th selected item. The judges rely on that
                        // order to pair each moving clone with a target.
                        m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
                    }
                }
            }
            else
            {
                // Without a compose all items 1 to 20 are examined in the same way; choosing 6
                // keeps items 1 to 6.
                for (int i = 1; i <= 20; i++)
                {
                    if (i > int.Parse(sender.name))
                    {
                        Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
                    }
                    else
                    {
                        Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());

                        if (!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>())
                        {
                            Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
                        }
                        else
                        {
                            Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
                        }

                        m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
                    }
                }
            }

            // Removes the preview coloring from the kept items, because the judge animation
            // recolors them later in ShowFlowerButton.
            for (int i = 0; i < m_clickFlowerArray.Count; i++)
            {
                if (m_clickNum == 1)
                {
                    m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
                }
                else if (m_clickNum == 2)
                {
                    // In the tens column, a selection of more than ten puts the first ten flowers
                    // back in front, at their saved positions, and hides the bundle background.
                    if (m_clickFlowerArray.Count > 10)
                    {
                        for (int j = 1; j < 11; j++)
                        {
                            m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                            m_ten.transform.Find("Flower").Find(j.ToString()).position = m_saveTempPos[j - 1];
                            sender.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        }
                        m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
                    }

                    m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
                }
                else
                {
                    // Hundreds items go back to the plain bind sprite.
                    m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                }
            }

            // Blocks redo and leaving during the count animation, which MoveAddendNum starts.
            m_controlRodo = true;
            StartCoroutine(MoveAddendNum());
        }
    }

    /// <summary>
    /// A redo counts as a wrong attempt and rebuilds the same problem, because m_currentTest is not
    /// advanced.
    /// </summary>
    void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Tears down the current problem and builds problem m_currentTest again. The order matters:
    /// the two parent objects are destroyed with every counter, label and button under them, the
    /// shared lists are cleared so no stale references survive, and only then is BuildSectionUI
    /// called.
    /// </summary>
    protected override void NewTest()
    {
        // Unity destroys these objects at the end of the frame. The new ones built below are
        // separate objects held in the same fields, so the rebuild does not depend on the old ones
        // being gone yet.
        Destroy(m_fixedParent);
        Destroy(m_removeParent);
        //flower
        m_addendOneArray.Clear();
        m_addendTenArray.Clear();
        m_addendHundredArray.Clear();
        m_augendOneArray.Clear();
        m_augendTenArray.Clear();
        m_augendHundredArray.Clear();
        m_clickFlowerArray.Clear();
        m_moveFlowerArray.Clear();
        m_errorFlowerArray.Clear();

        // Input is re-enabled only after the rebuild, so no event can reach half-built state.
        BuildSectionUI();
        m_duringAnimation = false;
        m_controlRodo = false;
    }

    /// <summary>
    /// Moves the middle beacon to an error item's x position before the base class runs its failure
    /// handling.
    /// </summary>
    void UpdatePlayerOnFailure()
    {
        Vector3 mPlayerPos = p_beaconMiddle.transform.position;
        // Starts from the first error item's x and replaces it with any later item's x that is
        // smaller than the item just before it. For example, x values 4, 2, 3 leave the beacon at
        // 2.
        for (int i = 0; i < m_errorFlowerArray.Count; i++)
        {
            if (i == 0)
            {
                mPlayerPos.x = m_errorFlowerArray[i].transform.position.x;
            }
            else
            {
                if (m_errorFlowerArray[i].transform.position.x < m_errorFlowerArray[i - 1].transform.position.x)
                {
                    mPlayerPos.x = m_errorFlowerArray[i].transform.position.x;
                }
            }
        }
        // Only x is changed; the beacon keeps its y and z.
        p_beaconMiddle.transform.position = mPlayerPos;

        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Ends a problem by putting the player back at the path's left start, x -8.5, and reporting
    /// the judged result to the shared player and status bar updates.
    /// </summary>
    void Finish()
    {
        p_player.transform.position = new Vector3(-8.5f, m_walkingPath.transform.position.y
            + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0f);

        if (m_currentTestIsCorrect)
        {
            // The problem index advances before the ratio is taken, so after the third correct
            // problem the bar receives 3/7, about 0.43. A wrong answer leaves the index unchanged,
            // so the same problem is offered again.
            m_currentTest++;
            //update status bar:
            float percentComplete = (float)m_currentTest / (float)m_maxTest;
            //update player:
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentComplete);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Second half of the compose animation, called by iTween with the button name after the
    /// carried item has risen. It slides the carried item sideways into the next column in 0.1 s.
    /// </summary>
    void MoveComposeFloaer(string str)
    {
        if (str == m_composeTen.name)
        {
            //10
            iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1], iTween.Hash("x", m_ten.transform.position.x, "easeType", "linear", "time", 0.1f));
            // When the ones answer was already confirmed, a 0.1 s tween on this object acts as a
            // timer that then calls ShowFlowerButton to present the tens column.
            if (m_clickNum == 1)
            {
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.1f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
            }
            // Input is unlocked 0.2 s later, after the 0.1 s slide has finished.
            StartCoroutine(ControlRodo());
        }
        else if (str == m_composeHundred.name)
        {
            //100
            iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("x", m_hundred.transform.position.x, "easeType", "linear", "time", 0.1f));
            // The carried bundle also shrinks to scale 0.3 as it moves into the hundreds column.
            iTween.ScaleTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("x", 0.3f, "y", 0.3f, "easeType", "linear", "time", 0.1f));
            if (m_clickNum == 2)
            {
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.1f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
            }
            StartCoroutine(ControlRodo());
        }
    }

    /// <summary>
    /// Clears both input locks after a fixed 0.2 s, used once a compose slide is finished.
    /// </summary>
    IEnumerator ControlRodo()
    {
        yield return new WaitForSeconds(0.2f);
        m_controlRodo = false;
        m_duringAnimation = false;
    }

    /// <summary>
    /// Judges the ones column. The answer is the number of selected items plus ten when a compose
    /// added the carry flower; the required total is the number of ones petals in both rows. Clones
    /// of the petals fly to their targets, and the result is either correct, too few selected or
    /// too many.
    /// </summary>
    void ClickOneJudge()
    {
        // Line drawing is stopped before the petals are cloned and moved, so Update cannot redraw
        // lines for objects being replaced.
        m_isDrawLine = false;
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        // The augend label has done its job once counting is over. The addend label was already
        // destroyed in MoveAugendNum.
        if (m_augendOneNum)
        {
            Destroy(m_augendOneNum);
        }

        for (int i = 0; i < m_addendOneArray.Count; i++)
        {
            // The original's base sprite is hidden before cloning, so the clone's base sprite is
            // hidden too. The color child is faded to 40 % only after cloning, so the clone keeps
            // full color and the original stays as a faint trace.
            m_addendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
            // m_moveFlowerArray is empty on entry, so the clone of petal i lands at index i here;
            // the augend loop below uses the last index instead.
            m_moveFlowerArray.Add(Instantiate(m_addendOneArray[i]));
            m_addendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
            m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
        }
        for (int i = 0; i < m_augendOneArray.Count; i++)
        {
            m_augendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
            m_moveFlowerArray.Add(Instantiate(m_augendOneArray[i]));
            m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
            m_moveFlowerArray[(m_moveFlowerArray.Count - 1)].transform.SetParent(m_removeParent.transform);
        }

        // The carry is m_addendTenArray.Count minus the generated tens digit, 1 after a compose
        // and 0 otherwise. For 7 + 5, composing and choosing 12 keeps items 11 and 12, giving 10 +
        // 2 = 12 against 12 petals, which is the correct branch; choosing 4 without a compose
        // gives 4 against 12, which lands here.
        if ((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count)
        {
            m_currentTestIsCorrect = false;
            //flower no enough
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                // Only as many clones as the answer covers fly to a target; the rest become error
                // items that MoveErrorObject drops to the path.
                if (i < (m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count)
                {
                    // With a carry, the first ten clones fill the carried flower's Pos1 to Pos10
                    // slots. Each is scaled to its slot, turned to the slot's angle plus 30
                    // degrees and parented to the flower so they move together.
                    if ((m_addendTenArray.Count - m_addendTen[m_currentTest]) == 1 && i < 10)
                    {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x
                            , "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i],
                            iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x
                        , "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i],
                            iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z + 30f, "easeType", "linear", "time", 0.5f));
                        m_moveFlowerArray[i].transform.SetParent(m_addendTenArray[m_addendTenArray.Count - 1].transform);
                    }
                    else if ((m_addendTenArray.Count - m_addendTen[m_currentTest]) == 1)
                    {
                        // With a carry, the clones after the first ten go to the selected items,
                        // offset by 10 because the selected list holds only the part beyond ten.
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x,
                            "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x,
                        "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                    }
                    else
                    {
                        // Without a carry, clone i simply goes to selected item i.
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
                            "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
                        "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                    }

                }
                else
                {
                    m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                }
            }
            // After 1 s, enough for the 0.5 s moves, MoveErrorObject drops the surplus and ends
            // the problem.
            iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
        }
        else if ((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count)
        {
            //flower enough
            m_currentTestIsCorrect = false;
            // Too many selected: the loop runs over the full answer total and marks every target
            // that no clone will reach as an error.
            for (int i = 0; i < (m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count; i++)
            {
                // With a carry and fewer than ten petals, the carried flower itself is wrong
                // because the ones never reached ten, so it is added to the error list first.
                if ((m_addendTenArray.Count - m_addendTen[m_currentTest]) == 1)
                {
                    //enough
                    if (m_moveFlowerArray.Count < 10)
                    {
                        // Clones fill the selected items first and then the carried flower's
                        // slots; selected items beyond the petal count become errors.
                        if (i == 0)
                        {
                            m_errorFlowerArray.Add(m_addendTenArray[m_addendTenArray.Count - 1]);
                        }
                        if (i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
                           "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
                            "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                        }
                        else if (i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x
                            , "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
                            iTween.ScaleTo(m_moveFlowerArray[i],
                                iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x
                            , "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y, "easeType", "linear", "time", 0.5f));
                            iTween.RotateTo(m_moveFlowerArray[i],
                                iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z + 30f, "easeType", "linear", "time", 0.5f));
                            m_moveFlowerArray[i].transform.SetParent(m_addendTenArray[m_addendTenArray.Count - 1].transform);
                        }
                        else if (i < m_clickFlowerArray.Count)
                        {
                            m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                        }
                    }
                    else
                    {
                        // With a carry and ten or more petals, the first ten clones fill the
                        // carried flower's slots, the rest go to selected items offset by 10, and
                        // any selected items left over become errors.
                        if (i < m_moveFlowerArray.Count)
                        {
                            if (i < 10)
                            {
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x
                                , "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
                                iTween.ScaleTo(m_moveFlowerArray[i],
                                    iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x
                                , "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y, "easeType", "linear", "time", 0.5f));
                                iTween.RotateTo(m_moveFlowerArray[i],
                                    iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z + 30f, "easeType", "linear", "time", 0.5f));
                                m_moveFlowerArray[i].transform.SetParent(m_addendTenArray[m_addendTenArray.Count - 1].transform);
                            }
                            else
                            {
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x,
                                    "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x,
                                    "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                            }
                        }
                        else
                        {
                            m_errorFlowerArray.Add(m_clickFlowerArray[i - 10]);
                        }

                    }

                }
                else
                {
                    //enough
                    if (i < m_moveFlowerArray.Count)
                    {
                        // Without a carry, clone i goes to selected item i and selected items past
                        // the petal count become errors.
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
                            "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
                            "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                    }
                    else
                    {
                        m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                    }
                }

            }

            iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));

        }
        else
        {
            // Equal totals: the answer is correct and every clone has a target.
            m_currentTestIsCorrect = true;
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                if (i < 10 && (m_addendTenArray.Count - m_addendTen[m_currentTest]) == 1)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x
                        , "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
                    // In the correct case the clones shrink to 0.45 of the slot scale, matching
                    // the 0.45 scale the carried flower was given when it was created.
                    iTween.ScaleTo(m_moveFlowerArray[i],
                        iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x * 0.45f
                       , "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y * 0.45f, "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_moveFlowerArray[i],
                            iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z + 30f, "easeType", "linear", "time", 0.5f));
                }
                else if ((m_addendTenArray.Count - m_addendTen[m_currentTest]) == 1)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x,
                        "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x,
                            "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                }
                else
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
                        "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
                            "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                }
            }

            // When fewer than ten items were selected, ShowFlowerButton runs after 0.5 s to
            // recolor the selection and present the next column; otherwise only the input locks
            // are cleared.
            if (m_clickFlowerArray.Count < 10)
            {
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
            }
            else
            {
                m_duringAnimation = false;
                m_controlRodo = false;
            }
        }
    }

    /// <summary>
    /// Judges the tens column the same way as ClickOneJudge, one column up. Every tens flower
    /// counts, including a carried one from the ones column, and the carry is the extra bundle that
    /// compose-hundred added to m_addendHundredArray. For example, 3 + 4 tens plus a carried ten
    /// needs 8.
    /// </summary>
    void ClickTenJudge()
    {
        m_isDrawLine = false;
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        if (m_augendTenNum)
        {
            Destroy(m_augendTenNum);
        }

        // Same clone-and-fade step as for the ones: the base sprite is hidden before cloning and
        // the color child is faded after, so only the clone shows full color.
        for (int i = 0; i < m_addendTenArray.Count; i++)
        {
            m_addendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;
            m_moveFlowerArray.Add(Instantiate(m_addendTenArray[i]));
            m_addendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
            m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
        }
        for (int i = 0; i < m_augendTenArray.Count; i++)
        {
            m_augendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;
            m_moveFlowerArray.Add(Instantiate(m_augendTenArray[i]));
            m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
            m_moveFlowerArray[(m_moveFlowerArray.Count - 1)].transform.SetParent(m_removeParent.transform);
        }

        // Answer total is ten times the hundreds carry plus the selected tens items, compared with
        // every tens flower in both rows.
        if ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count)
        {
            m_currentTestIsCorrect = false;
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                if (i < (m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count)
                {
                    // Clones entering a bundle slot are turned to 90 degrees minus the slot's
                    // local angle, a different rotation rule from the ones column's +30.
                    if ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) == 1 && i < 10)
                    {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x
                            , "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i],
                            iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x
                        , "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i],
                            iTween.Hash("z", 90f - m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z
                            , "easeType", "linear", "time", 0.5f));
                        m_moveFlowerArray[i].transform.SetParent(m_addendHundredArray[m_addendHundredArray.Count - 1].transform);
                    }
                    else if ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) == 1)
                    {
                        // With a carry, clones after the first ten target selected items offset by
                        // 10; this branch scales but does not rotate them.
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x,
                            "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x,
                            "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                    }
                    else
                    {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
                            "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
                            "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90f - m_clickFlowerArray[i].transform.localEulerAngles.z,
                            "easeType", "linear", "time", 0.5f));
                    }
                }
                else
                {
                    m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                }
            }

            // After 1 s the surplus is dropped and the problem ends.
            iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
        }
        else if ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count)
        {
            m_currentTestIsCorrect = false;
            // Too many selected, with the same pairing rules as in the ones judge: carried slots
            // first, then the selected items, with uncovered targets marked as errors.
            for (int i = 0; i < (m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count; i++)
            {
                if ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) == 1)
                {
                    // With a carry but fewer than ten tens flowers, the carried bundle itself is
                    // wrong and goes to the error list first.
                    if (m_moveFlowerArray.Count < 10)
                    {
                        if (i == 0)
                        {
                            m_errorFlowerArray.Add(m_addendHundredArray[m_addendHundredArray.Count - 1]);
                        }
                        if (i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
                           "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
                            "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90f - m_clickFlowerArray[i].transform.localEulerAngles.z,
                            "easeType", "linear", "time", 0.5f));
                        }
                        else if (i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x
                            , "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
                            iTween.ScaleTo(m_moveFlowerArray[i],
                                iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x
                            , "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y, "easeType", "linear", "time", 0.5f));
                            iTween.RotateTo(m_moveFlowerArray[i],
                                iTween.Hash("z", 90f - m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z
                                , "easeType", "linear", "time", 0.5f));
                            m_moveFlowerArray[i].transform.SetParent(m_addendHundredArray[m_addendHundredArray.Count - 1].transform);
                        }
                        else if (i < m_clickFlowerArray.Count)
                        {
                            m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                        }
                    }
                    else
                    {
                        if (i < m_moveFlowerArray.Count)
                        {
                            if (i < 10)
                            {
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x
                                , "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x
                                    , "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y, "easeType", "linear", "time", 0.5f));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90f - m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z,
                                    "easeType", "linear", "time", 0.5f));
                                m_moveFlowerArray[i].transform.SetParent(m_addendHundredArray[m_addendHundredArray.Count - 1].transform);
                            }
                            else
                            {
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x,
                                    "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x,
                                    "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90f - m_clickFlowerArray[i - 10].transform.localEulerAngles.z
                                    , "easeType", "linear", "time", 0.5f));
                            }
                        }
                        else
                        {
                            // Selected items beyond the clone count, offset by 10 for the carry,
                            // become errors.
                            m_errorFlowerArray.Add(m_clickFlowerArray[i - 10]);
                        }
                    }
                }
                else
                {
                    if (i < m_moveFlowerArray.Count)
                    {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
                            "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
                            "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90f - m_clickFlowerArray[i].transform.localEulerAngles.z,
                            "easeType", "linear", "time", 0.5f));
                    }
                    else
                    {
                        m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                    }
                }
            }
            iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
        }
        else
        {
            // Equal totals count as correct.
            m_currentTestIsCorrect = true;
            // The last tens item, the carried flower when one exists, is hidden, since its clone
            // now shows the result.
            if (m_addendTenArray.Count > 0)
            {
                m_addendTenArray[m_addendTenArray.Count - 1].gameObject.SetActive(false);
            }

            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                if (i < 10 && (m_addendHundredArray.Count - m_addendHundred[m_currentTest]) == 1)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x
                        , "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5f));
                    // Clones filling the carried bundle shrink to 0.3 of the slot scale, matching
                    // the 0.3 scale the bundle reached when it slid into the hundreds column.
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x * 0.3f
                        , "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y * 0.3f, "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90f - m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z,
                        "easeType", "linear", "time", 0.5f));
                }
                else if ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) == 1)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x,
                        "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x,
                        "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90f - m_clickFlowerArray[i - 10].transform.localEulerAngles.z
                        , "easeType", "linear", "time", 0.5f));
                }
                else
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
                        "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
                        "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90f - m_clickFlowerArray[i].transform.localEulerAngles.z,
                        "easeType", "linear", "time", 0.5f));
                }
            }

            // As in the ones judge, fewer than ten selected items continue to ShowFlowerButton
            // after 0.5 s; otherwise only the locks are released.
            if (m_clickFlowerArray.Count < 10)
            {
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
            }
            else
            {
                m_duringAnimation = false;
                m_controlRodo = false;
            }

        }
    }

    /// <summary>
    /// Judges the hundreds column, with no carry into thousands: the answer is just the number of
    /// selected items, compared with the hundreds bundles, a carried one included. For 4 bundles
    /// plus a carry, choosing 5 is correct.
    /// </summary>
    void ClickHundredJudge()
    {
        m_isDrawLine = false;
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        if (m_augendHundredNum)
        {
            Destroy(m_augendHundredNum);
        }

        for (int i = 0; i < m_addendHundredArray.Count; i++)
        {
            m_addendHundredArray[i].GetComponent<SpriteRenderer>().enabled = false;
            m_moveFlowerArray.Add(Instantiate(m_addendHundredArray[i]));
            m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
            m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
        }
        for (int i = 0; i < m_augendHundredArray.Count; i++)
        {
            m_augendHundredArray[i].GetComponent<SpriteRenderer>().enabled = false;
            m_moveFlowerArray.Add(Instantiate(m_augendHundredArray[i]));
            m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.4f);
            m_moveFlowerArray[(m_moveFlowerArray.Count - 1)].transform.SetParent(m_removeParent.transform);
        }

        // Too few selected: the clones that have a target move there at 0.75 of its scale, and the
        // rest become errors.
        if (m_clickFlowerArray.Count < m_moveFlowerArray.Count)
        {
            m_currentTestIsCorrect = false;
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                if (i < m_clickFlowerArray.Count)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
                        "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                    // Hundreds clones keep the target's own local angle rather than the 90-degree
                    // rule used for tens.
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x * 0.75f,
                        "y", m_clickFlowerArray[i].transform.localScale.y * 0.75f, "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
                }
                else
                {
                    m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                }
            }

            iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
        }
        else if (m_clickFlowerArray.Count > m_moveFlowerArray.Count)
        {
            m_currentTestIsCorrect = false;
            // Too many selected: surplus selected items become errors.
            for (int i = 0; i < m_clickFlowerArray.Count; i++)
            {
                if (i < m_moveFlowerArray.Count)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
                        "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x * 0.75f,
                        "y", m_clickFlowerArray[i].transform.localScale.y * 0.75f, "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5f));
                }
                else
                {
                    m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                }
            }
            iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
        }
        else
        {
            // Correct: the last hundreds bundle is hidden and every clone moves onto its selected
            // item at full scale.
            m_currentTestIsCorrect = true;
            m_addendHundredArray[m_addendHundredArray.Count - 1].gameObject.SetActive(false);

            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
                        "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x,
                    "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
            }

            // ShowFlowerButton then runs with m_clickNum at 3 and ends the problem.
            if (m_clickFlowerArray.Count < 10)
            {
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
            }
            else
            {
                m_duringAnimation = false;
                m_controlRodo = false;
            }

        }
    }

    /// <summary>
    /// Destroys the clones paired with selected items, gives each selected item the colored bundle
    /// sprite, clears both lists and, after 0.5 s, runs MoveErrorObject.
    /// </summary>
    void MoveMoreClick()
    {
        for (int i = 0; i < m_clickFlowerArray.Count; i++)
        {
            // Loops by the selected count, so this assumes at least that many clones exist.
            Destroy(m_moveFlowerArray[i]);
        }

        for (int i = 0; i < m_clickFlowerArray.Count; i++)
        {
            m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
        }

        // Destroy does not shrink the lists, so they are cleared explicitly here.
        m_moveFlowerArray.Clear();
        m_clickFlowerArray.Clear();
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Same clean-up as MoveMoreClick, but driven by the clone count.
    /// </summary>
    void MoveLessClick()
    {
        for (int i = 0; i < m_moveFlowerArray.Count; i++)
        {
            Destroy(m_moveFlowerArray[i]);
        }

        // Destroy leaves the list length unchanged, so this second loop still sees every clone
        // slot; it assumes there are at least as many selected items.
        for (int i = 0; i < m_moveFlowerArray.Count; i++)
        {
            m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
        }

        m_moveFlowerArray.Clear();
        m_clickFlowerArray.Clear();

        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// First step of the counting animation for the column just answered. It colors the addend
    /// label blue and moves it above the column, arranges the addend counters in a grid, turns on
    /// guide lines from each counter to the label, and hands over to MoveAugendNum. A column
    /// without addend counters goes straight to MoveAugendNum.
    /// </summary>
    IEnumerator MoveAddendNum()
    {

        // Set again here because this coroutine also runs after a numbered-item confirmation.
        m_duringAnimation = true;
        // The line start list is rebuilt for each column, so lines never point from the previous
        // column's counters.
        m_startPos.Clear();
        float temY, temX;
        // Ones column: runs only when there are addend petals.
        if (m_clickNum == 1 && m_addendOneArray.Count > 0)
        {
            if (m_addendOne[m_currentTest] != 0)
            {
                //blue
                m_addendOneNum.GetComponent<TextMesh>().color = Color.blue;

                // The label moves 0.5 right of the column centre and 0.5 above the top of the Up
                // area in 0.5 s; the coroutine waits that long before moving the petals.
                iTween.MoveTo(m_addendOneNum, iTween.Hash("x", m_one.transform.position.x + 0.5f, "y", m_one.transform.Find("TransparentUp").position.y
                    + m_oY / 2 + 0.5f, "easeType", "linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);

                // Petals are laid out five per row from the top-left of the Up area. Column
                // spacing is oX/6 and row spacing oY/8, so petal 7 lands in row 1, column 2.
                for (int i = 0; i < m_addendOneArray.Count; i++)
                {
                    //left
                    temY = m_one.transform.Find("TransparentUp").position.y + 0.3f + m_oY / 2 - m_oY / 2f / 2f / 2f - m_oY / 2f / 2f / 2f * (i / 5)
                        - m_addendOneArray[i].GetComponent<Renderer>().bounds.size.y / 2;
                    temX = m_one.transform.Find("TransparentUp").position.x - m_oX / 2 + m_oX / 2f / 2f / 1.5f * (i % 5) + m_addendOneArray[i].GetComponent<Renderer>().bounds.size.x / 2;
                    iTween.MoveTo(m_addendOneArray[i], iTween.Hash("x", temX, "y", temY, "easeType", "linear", "time", 0.5f));
                    // Each counter moved here becomes a line start, so Update draws one guide line
                    // per petal to the label.
                    m_startPos.Add(m_addendOneArray[i]);

                }
                m_endPos = m_addendOneNum;
                m_isDrawLine = true;
                // 0.75 s covers the 0.5 s moves with a margin before the augend row is animated.
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
            }
            else
            {
                // No ones addend: skips quickly to the augend step.
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.05f, "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
            }
        }
        else if (m_clickNum == 2 && m_addendTenArray.Count > 0)
        {
            // Tens column: the generated digit decides whether there is an addend row to animate.
            // A carried flower alone, with a digit of 0, takes the quick path.
            if (m_addendTen[m_currentTest] != 0)
            {
                // The label shows the generated tens digit, so this test matches the digit check
                // above.
                if (int.Parse(m_addendTenNum.GetComponent<TextMesh>().text) > 0)
                {
                    //blue
                    m_addendTenNum.GetComponent<TextMesh>().color = Color.blue;

                    iTween.MoveTo(m_addendTenNum, iTween.Hash("x", m_ten.transform.position.x + 0.5f, "y", m_ten.transform.Find("TransparentUp").position.y
                         + m_tY / 2 + 0.5f, "easeType", "linear", "time", 0.5f));

                    // The carried flower is excluded from the grid when the list is longer than
                    // the label's digit: with 4 generated flowers plus a carry, only 4 are
                    // arranged.
                    int m_temp = m_addendTenArray.Count;
                    // The carried flower is identified by the list being longer than the digit,
                    // since compose-ten appended it last.
                    if (m_addendTenArray.Count > int.Parse(m_addendTenNum.GetComponent<TextMesh>().text))
                    {
                        m_temp = m_addendTenArray.Count - 1;
                    }
                    yield return new WaitForSeconds(0.5f);

                    for (int i = 0; i < m_temp; i++)
                    {
                        // The grid gets denser as the list grows, counting the carry: under 10
                        // flowers use 3 per row, 10 to 16 use 4 per row, and more use 5 per row.
                        // Cell size is the column width or height divided by the per-row count,
                        // tightened by 0.15.
                        if (m_addendTenArray.Count < 10)
                        {
                            //left
                            temY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 3 / 2 + 0.15f) - (m_tY / 2 / 3 - 0.15f) * (i / 3);
                            temX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 3 / 2 + 0.15f) + (m_tX / 3 - 0.15f) * (i % 3);
                        }
                        else if (m_addendTenArray.Count <= 16)
                        {
                            // For example, 9 generated flowers plus a carry make 10, so the
                            // 4-per-row grid is used and flower 5 lands in row 1, column 1.
                            temY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.15f) * (i / 4);
                            temX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 4 / 2 + 0.15f) + (m_tX / 4 - 0.15f) * (i % 4);
                        }
                        else
                        {
                            temY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 5 / 2 + 0.15f) - (m_tY / 2 / 5 - 0.15f) * (i / 5);
                            temX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 5 / 2 + 0.15f) + (m_tX / 5 - 0.15f) * (i % 5);
                        }

                        // Only the arranged flowers become line starts; the carried flower gets no
                        // guide line.
                        iTween.MoveTo(m_addendTenArray[i], iTween.Hash("x", temX, "y", temY, "easeType", "linear", "time", 0.5f));
                        m_startPos.Add(m_addendTenArray[i]);
                    }
                    m_endPos = m_addendTenNum;
                    m_isDrawLine = true;
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
                }
                else
                {
                    m_addendTenNum.GetComponent<TextMesh>().color = Color.blue;

                    iTween.MoveTo(m_addendTenNum, iTween.Hash("x", m_ten.transform.position.x + 0.2f, "y", m_ten.transform.Find("TransparentUp").position.y
                        + m_tY / 2 + 0.5f, "easeType", "linear", "time", 0.5f));
                    yield return new WaitForSeconds(0.5f);
                    // The else branch plays a step animation: a burst object's children 0 to 5 are
                    // switched on one per 0.1 s, then the label fades out, and the fade's
                    // oncomplete starts MoveAugendNum.
                    m_OneFlowerToZero = Instantiate(m_OneFlowerToZeroPrefab);
                    m_OneFlowerToZero.transform.position = new Vector3(m_ten.transform.position.x, m_ten.transform.Find("TransparentUp").position.y
                        + m_tY / 2 - 0.5f, 0f);

                    for (int i = 0; i < 6; i++)
                    {
                        m_OneFlowerToZero.transform.Find(i.ToString()).gameObject.SetActive(true);
                        yield return new WaitForSeconds(0.1f);
                    }

                    // The chain continues from this fade's callback, so it does not wait for the
                    // clean-up below.
                    iTween.ColorTo(m_addendTenNum, iTween.Hash("a", 0, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));

                    yield return new WaitForSeconds(0.3f);
                    Destroy(m_OneFlowerToZero);
                    // Removes the last tens flower and empties the list.
                    Destroy(m_addendTenArray[m_addendTenArray.Count - 1]);
                    m_addendTenArray.Clear();
                }
            }
            else
            {
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.05f, "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
            }
        }
        else if (m_clickNum == 3 && m_addendHundredArray.Count > 0)
        {
            // Hundreds column: same flow as tens, reading the digit from the label text.
            if (int.Parse(m_addendHundredNum.GetComponent<TextMesh>().text) > 0)
            {
                //blue
                m_addendHundredNum.GetComponent<TextMesh>().color = Color.blue;

                iTween.MoveTo(m_addendHundredNum, iTween.Hash("x", m_hundred.transform.position.x + 0.5f, "y", m_hundred.transform.Find("TransparentUp").position.y
                     + m_hY / 2 + 0.5f, "easeType", "linear", "time", 0.5f));

                // A carried bundle, appended last by compose-hundred, is left out of the grid when
                // the list is longer than the digit.
                int m_temp = m_addendHundredArray.Count;
                if (m_addendHundredArray.Count > int.Parse(m_addendHundredNum.GetComponent<TextMesh>().text))
                {
                    m_temp = m_addendHundredArray.Count - 1;
                }
                yield return new WaitForSeconds(0.5f);

                for (int i = 0; i < m_temp; i++)
                {
                    //left
                    temY = m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 - (m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3);
                    // Hundreds use a fixed 3-per-row grid, lifted 0.2 when moved.
                    temX = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3);
                    iTween.MoveTo(m_addendHundredArray[i], iTween.Hash("x", temX, "y", temY + 0.2f, "easeType", "linear", "time", 0.5f));
                    m_startPos.Add(m_addendHundredArray[i]);
                }

                m_endPos = m_addendHundredNum;
                m_isDrawLine = true;

                iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
            }
            else
            {
                // Label at 0 or below: plays the same burst-and-fade as the tens branch before
                // MoveAugendNum.
                m_addendHundredNum.GetComponent<TextMesh>().color = Color.blue;

                iTween.MoveTo(m_addendHundredNum, iTween.Hash("x", m_hundred.transform.position.x + 0.2f, "y", m_hundred.transform.Find("TransparentUp").position.y
                    + m_tY / 2 + 0.5f, "easeType", "linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                m_OneFlowerToZero = Instantiate(m_OneFlowerToZeroPrefab);
                m_OneFlowerToZero.transform.position = new Vector3(m_hundred.transform.position.x, m_hundred.transform.Find("TransparentUp").position.y
                    + m_tY / 2 - 0.5f, 0f);

                for (int i = 0; i < 6; i++)
                {
                    m_OneFlowerToZero.transform.Find(i.ToString()).gameObject.SetActive(true);
                    yield return new WaitForSeconds(0.1f);
                }

                iTween.ColorTo(m_addendHundredNum, iTween.Hash("a", 0, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));

                yield return new WaitForSeconds(0.3f);
                Destroy(m_OneFlowerToZero);
                Destroy(m_addendHundredArray[m_addendHundredArray.Count - 1]);
                m_addendHundredArray.Clear();
            }
        }
        else
        {
            // Nothing to animate in this column's addend row, so the augend step starts at once.
            StartCoroutine(MoveAugendNum());
        }
    }

    /// <summary>
    /// Second step of the counting animation. It removes the addend lines and label and, in the
    /// tens column, shrinks every tens flower when there are many. It then colors the augend label,
    /// arranges the augend counters in a grid with guide lines and, after 0.75 s, calls the
    /// column's judge; an empty augend row calls the judge directly.
    /// </summary>
    IEnumerator MoveAugendNum()
    {
        // Addend lines must be removed before the start list is cleared, or Update would draw from
        // an emptied list.
        m_isDrawLine = false;
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        m_startPos.Clear();
        // Destroys the addend label of the answered column, checking each one because a row with a
        // 0 digit never created one.
        if (m_clickNum == 1)
        {
            if (m_addendOneNum)
            {
                Destroy(m_addendOneNum);
            }
        }
        else if (m_clickNum == 2)
        {
            if (m_addendTenNum)
            {
                Destroy(m_addendTenNum);
            }
        }
        else if (m_clickNum == 3)
        {
            if (m_addendHundredNum)
            {
                Destroy(m_addendHundredNum);
            }
        }
        // With 10 to 16 tens flowers in the tens stage they shrink to 0.25, and above 16 to 0.2,
        // so the denser grids fit; the coroutine pauses 0.5 s after resizing.
        if (m_addendTenArray.Count >= 10 && m_addendTenArray.Count <= 16 && m_clickNum == 2)
        {
            for (int i = 0; i < m_addendTenArray.Count; i++)
            {
                m_addendTenArray[i].transform.localScale = new Vector3(0.25f, 0.25f, 0f);
            }
            yield return new WaitForSeconds(0.5f);

        }
        else if (m_addendTenArray.Count > 16)
        {
            // This larger-count resize is not limited to the tens stage.
            for (int i = 0; i < m_addendTenArray.Count; i++)
            {
                m_addendTenArray[i].transform.localScale = new Vector3(0.2f, 0.2f, 0f);
            }
            yield return new WaitForSeconds(0.5f);
        }


        float temY, temX;
        // Ones augend petals: five per row like the addend row, starting at the centre of the Up
        // area instead of its top.
        if (m_clickNum == 1 && m_augendOneArray.Count > 0)
        {
            //blue
            m_augendOneNum.GetComponent<TextMesh>().color = Color.blue;

            // The augend label moves 0.5 right of the column centre and 0.5 above the Up area's
            // centre.
            iTween.MoveTo(m_augendOneNum, iTween.Hash("x", m_one.transform.position.x + 0.5f, "y",
                m_one.transform.Find("TransparentUp").position.y + 0.5f, "easeType", "linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < m_augendOneArray.Count; i++)
            {
                //left
                temY = m_one.transform.Find("TransparentUp").position.y + 0.3f - m_oY / 2 / 2f / 2f - m_oY / 2 / 2f / 2f * (i / 5)
                    - m_augendOneArray[i].GetComponent<Renderer>().bounds.size.y / 2;
                // Same oX/6 column spacing as the addend grid, so the two rows line up.
                temX = m_one.transform.Find("TransparentUp").position.x - m_oX / 2 + m_oX / 2f / 2f / 1.5f * (i % 5) + m_augendOneArray[i].GetComponent<Renderer>().bounds.size.x / 2;
                iTween.MoveTo(m_augendOneArray[i], iTween.Hash("x", temX, "y", temY, "easeType", "linear", "time", 0.5f));
                m_startPos.Add(m_augendOneArray[i]);
            }
            m_endPos = m_augendOneNum;
            m_isDrawLine = true;
            // The ones judge runs 0.75 s later, after the moves finish.
            iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "ClickOneJudge", "onCompleteTarget", gameObject));
        }
        else if (m_clickNum == 2 && m_augendTenArray.Count > 0)
        {
            //blue
            m_augendTenNum.GetComponent<TextMesh>().color = Color.blue;

            iTween.MoveTo(m_augendTenNum, iTween.Hash("x", m_ten.transform.position.x + 0.5f, "y",
                m_ten.transform.Find("TransparentUp").position.y + 0.5f, "easeType", "linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < m_augendTenArray.Count; i++)
            {
                // The augend grid follows the addend grid's density. At levels below 4 up to 9
                // addend flowers keep 3 per row, but level 4 switches to 4 per row already at 9.
                if (m_addendTenArray.Count <= 9 && m_currentLevel < 4 || m_addendTenArray.Count < 9 && m_currentLevel == 4)
                {
                    //left
                    temY = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2 / 3 / 2 + 0.15f) - (m_tY / 2 / 3 - 0.15f) * (i / 3);
                    temX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 3 / 2 + 0.15f) + (m_tX / 3 - 0.15f) * (i % 3);
                }
                else if (m_addendTenArray.Count <= 16)
                {
                    // The denser tens grids start at the centre of the Up area, under the addend
                    // grid.
                    temY = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2 / 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.15f) * (i / 4);
                    temX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 4 / 2 + 0.15f) + (m_tX / 4 - 0.15f) * (i % 4);
                }
                else
                {
                    temY = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2 / 5 / 2 + 0.15f) - (m_tY / 2 / 5 - 0.15f) * (i / 5);
                    temX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 5 / 2 + 0.15f) + (m_tX / 5 - 0.15f) * (i % 5);
                }

                iTween.MoveTo(m_augendTenArray[i], iTween.Hash("x", temX, "y", temY, "easeType", "linear", "time", 0.5f));
                m_startPos.Add(m_augendTenArray[i]);
            }
            m_endPos = m_augendTenNum;
            m_isDrawLine = true;
            // The tens judge follows after the moves.
            iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "ClickTenJudge", "onCompleteTarget", gameObject));
        }
        else if (m_clickNum == 3 && m_augendHundredArray.Count > 0)
        {
            //blue
            m_augendHundredNum.GetComponent<TextMesh>().color = Color.blue;

            iTween.MoveTo(m_augendHundredNum, iTween.Hash("x", m_hundred.transform.position.x + 0.5f, "y",
                m_hundred.transform.Find("TransparentUp").position.y + 0.5f, "easeType", "linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            for (int i = 0; i < m_augendHundredArray.Count; i++)
            {
                //left
                temY = m_hundred.transform.Find("TransparentUp").position.y - (m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3);
                temX = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3);
                // The hundreds augend row uses the 3-per-row grid lifted 0.2, like the addend row.
                iTween.MoveTo(m_augendHundredArray[i], iTween.Hash("x", temX, "y", temY + 0.2f, "easeType", "linear", "time", 0.5f));
                m_startPos.Add(m_augendHundredArray[i]);
            }
            m_endPos = m_augendHundredNum;
            m_isDrawLine = true;
            // The hundreds judge follows after the moves.
            iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "ClickHundredJudge", "onCompleteTarget", gameObject));
        }
        else
        {
            //emptyadd
            if (m_clickNum == 1)
            {
                // An empty augend row goes straight to the judge for the current column.
                ClickOneJudge();
            }
            else if (m_clickNum == 2)
            {
                ClickTenJudge();
            }
            else
            {
                ClickHundredJudge();
            }
        }
    }

    /// <summary>
    /// Ends a wrong answer. The columns and counters slide up to y 2.5, every error item drops to
    /// the path's surface, the path rises to -5.6, and Finish runs after 1 s.
    /// </summary>
    void MoveErrorObject()
    {
        // Both parents are moved, so everything except the error items, which are tweened on their
        // own, slides up together.
        iTween.MoveTo(m_fixedParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
        iTween.MoveTo(m_removeParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
        // Error items fall to y -6.5 plus the path's rendered height, the same ground level used
        // for the player.
        for (int i = 0; i < m_errorFlowerArray.Count; i++)
        {
            // In the ones stage with fewer than two error items, items named 1, 2, 11 or 12 land
            // half their height higher, so they rest on the path instead of sinking into it.
            if (m_errorFlowerArray.Count < 3 && m_clickNum == 1)
            {
                if (m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2" || m_errorFlowerArray[i].name == "11" || m_errorFlowerArray[i].name == "12")
                {
                    iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_errorFlowerArray[i].GetComponent<Renderer>().bounds.size.y / 2 +
                    m_walkingPath.GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5f));
                    continue;
                }

            }
            // Other items land with their centre at the ground level.
            iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5f));
        }
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }
        // The path rises to -5.6 in the same 0.5 s.
        iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5f));
        // The 1 s timer lets all the 0.5 s moves finish before Finish resets the player.
        iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "Finish", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Called after a correct column or a compose. It removes the judge's clones, recolors the
    /// selected items and, based on m_clickNum, switches the visible column, compose buttons and
    /// input locks to the next stage, or ends the problem once all three columns are answered.
    /// </summary>
    void ShowFlowerButton()
    {
        // The next column starts counting from item 1 again.
        m_clickComposeButton = false;
        // The clones were only for the judge animation; the selected items themselves show the
        // result.
        for (int i = 0; i < m_moveFlowerArray.Count; i++)
        {
            Destroy(m_moveFlowerArray[i]);
        }

        for (int i = 0; i < m_clickFlowerArray.Count; i++)
        {

            // Ones and tens items show their color child again, and hundreds items get the colored
            // bundle sprite.
            if (m_clickNum <= 2)
            {
                m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }
            else
            {
                m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
            }
        }

        m_moveFlowerArray.Clear();
        m_clickFlowerArray.Clear();
        // Stage 0 shows only the ones column, enables the ones compose button and re-centres the
        // group, using a wider shift below level 2.
        if (m_clickNum == 0)
        {
            m_one.transform.Find("Up").gameObject.SetActive(true);
            m_one.transform.Find("Down").gameObject.SetActive(true);
            m_one.transform.Find("Zero").gameObject.SetActive(true);
            m_one.transform.Find("Flower").gameObject.SetActive(true);
            m_ten.transform.Find("Up").gameObject.SetActive(false);
            m_ten.transform.Find("Down").gameObject.SetActive(false);
            m_ten.transform.Find("Zero").gameObject.SetActive(false);
            m_ten.transform.Find("Flower").gameObject.SetActive(false);
            m_hundred.transform.Find("Up").gameObject.SetActive(false);
            m_hundred.transform.Find("Down").gameObject.SetActive(false);
            m_hundred.transform.Find("Zero").gameObject.SetActive(false);
            m_hundred.transform.Find("Flower").gameObject.SetActive(false);

            m_tips.SetActive(false);
            if (m_currentLevel < 2)
            {
                // The wider shift of half the hundreds, tens and ones widths moves the group
                // further left than the shift BuildSectionUI applies.
                m_fixedParent.transform.position = new Vector3((-m_hX / 2f - m_tX / 2f - m_oX / 2f), 0f, 0f);
            }
            else
            {
                m_fixedParent.transform.position = new Vector3((-m_tX / 2f - m_oX / 2f), 0f, 0f);
            }

            // The tens and hundreds compose buttons are enabled here but kept hidden, so they
            // already work once they are revealed.
            m_composeTen.SetActive(true);
            m_composeTen.GetComponent<BoxCollider2D>().enabled = true;
            m_composeTen.GetComponent<OnMouseAction>().enabled = true;
            m_composeHundred.SetActive(false);
            m_composeHundred.GetComponent<BoxCollider2D>().enabled = true;
            m_composeHundred.GetComponent<OnMouseAction>().enabled = true;
            m_composeThousand.SetActive(false);
            m_composeThousand.GetComponent<BoxCollider2D>().enabled = true;
            m_composeThousand.GetComponent<OnMouseAction>().enabled = true;
        }
        else if (m_clickNum == 1)
        {
            // Ones answered: input is unlocked and the carried tens flower, if there is one, gets
            // its color.
            m_controlRodo = false;
            m_duringAnimation = false;
            // A carry exists when the tens list is longer than the generated tens digit.
            if (m_addendTenArray.Count > m_addendTen[m_currentTest])
            {
                m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }

            // Tens is now active: compose-hundred is revealed, compose-ten is disabled, the ones
            // Up and Down areas are hidden, and every tens part is shown.
            m_composeHundred.SetActive(true);
            // Compose-ten was hidden when pressed; disabling its collider and mouse component as
            // well keeps it inert if it is shown again.
            m_composeTen.GetComponent<BoxCollider2D>().enabled = false;
            m_composeTen.GetComponent<OnMouseAction>().enabled = false;
            m_one.transform.Find("Up").gameObject.SetActive(false);
            m_one.transform.Find("Down").gameObject.SetActive(false);
            m_ten.transform.Find("Up").gameObject.SetActive(true);
            m_ten.transform.Find("Down").gameObject.SetActive(true);
            m_ten.transform.Find("Zero").gameObject.SetActive(true);
            m_ten.transform.Find("Flower").gameObject.SetActive(true);
        }
        else if (m_clickNum == 2)
        {
            // Tens answered: input is unlocked, the hundreds carry is colored, and the carried
            // tens flower is destroyed now that it has been counted.
            m_controlRodo = false;
            m_duringAnimation = false;
            if (m_addendHundredArray.Count > m_addendHundred[m_currentTest])
            {
                m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }
            // Destroys only the last tens item and only when the list is longer than the generated
            // digit, which is the carried flower.
            if (m_addendTenArray.Count > m_addendTen[m_currentTest])
            {
                Destroy(m_addendTenArray[m_addendTenArray.Count - 1]);
            }

            m_ten.transform.Find("Up").gameObject.SetActive(false);
            m_ten.transform.Find("Down").gameObject.SetActive(false);
            // The thousands button is revealed, compose-hundred is disabled, and the hundreds
            // column becomes active.
            m_composeThousand.SetActive(true);
            m_ten.transform.Find("Up").gameObject.SetActive(false);
            m_ten.transform.Find("Down").gameObject.SetActive(false);
            m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
            m_composeHundred.GetComponent<OnMouseAction>().enabled = false;
            m_hundred.transform.Find("Up").gameObject.SetActive(true);
            m_hundred.transform.Find("Down").gameObject.SetActive(true);
            m_hundred.transform.Find("Zero").gameObject.SetActive(true);
            m_hundred.transform.Find("Flower").gameObject.SetActive(true);
        }
        else if (m_clickNum == 3)
        {
            // All three columns answered: the hundreds areas are hidden, the group slides up, and
            // Finish runs when the path finishes rising.
            m_hundred.transform.Find("Up").gameObject.SetActive(false);
            m_hundred.transform.Find("Down").gameObject.SetActive(false);
            iTween.MoveTo(m_fixedParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(m_removeParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
            // Finish is triggered by this move's completion callback, aimed at this object.
            iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
        }
        else
        {
            // Any other counter value ends the problem the same way, but with a 1 s timer for
            // Finish and the tablet confirm button hidden first.
            if (ResourceManager.Instance.isTablet)
            {
                ChangeiOSConfirmButton(false);
            }
            iTween.MoveTo(m_fixedParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(m_removeParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "Finish", "onCompleteTarget", gameObject));
        }
    }

    /// <summary>
    /// Rebuilds the guide lines from every start object to the label tempEnd. Update calls it each
    /// frame while drawing is on, so the lines track counters and labels still being moved by
    /// iTween.
    /// </summary>
    void drawBundleLines(List<GameObject> tempStart, GameObject tempEnd)
    {
        // The previous frame's lines are destroyed first, so only one set exists at a time.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        float tempX = 0f;
        float tempY = 0f;
        // In the ones stage the line starts from a point offset from the petal's centre, derived
        // from the color child's size; other stages start from the counter's centre.
        if (m_clickNum == 1)
        {
            // The offset is a quarter of the color child's width to the left plus 0.45, and its
            // full height minus 0.15 upwards.
            tempX = -tempStart[0].transform.Find(m_color[m_currentTest]).GetComponent<Renderer>().bounds.size.x / 2 / 2 + 0.45f;
            tempY = tempStart[0].transform.Find(m_color[m_currentTest]).GetComponent<Renderer>().bounds.size.y - 0.15f;
        }

        for (int i = 0; i < tempStart.Count; i++)
        {
            linePoints[0] = new Vector2(tempStart[i].transform.position.x + tempX, tempStart[i].transform.position.y + tempY);
            // The end point sits 0.3 below the label and 0.25 to its left, or 0.35 when both the
            // ones and tens addend lists hold ten or more items outside the hundreds stage.
            if (m_addendOneArray.Count < 10 || m_addendTenArray.Count < 10 || m_clickNum == 3)
            {
                linePoints[1] = new Vector2(tempEnd.transform.position.x - 0.25f, tempEnd.transform.position.y - 0.3f);
            }
            else
            {
                linePoints[1] = new Vector2(tempEnd.transform.position.x - 0.35f, tempEnd.transform.position.y - 0.3f);
            }
            // Each line is 0.05 wide and blue, is drawn immediately and is kept in ListLines for
            // the next rebuild.
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Color32(7, 120, 229, 255));
            line.Draw();
            ListLines.Add(line);
        }
        // Switches the canvas created by the line library to world space and raises its sorting
        // order to 7, so the lines draw over the counters; once it is at 7 this step is skipped.
        if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 7)
        {
            GameObject vectorCanvas = GameObject.Find("VectorCanvas");
            vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            vectorCanvas.GetComponent<Canvas>().sortingOrder = 7;
        }
    }

}
