/*
 * Runs a column-addition exercise: the child models each column of a generated sum with flowers,
 * composes ten flowers into a bundle to carry, and then types the carry and sum digits for that
 * column. Start loads prefabs, generates seven problems for the current level and builds the
 * scene; NewTest tears the scene down and BuildSectionUI rebuilds it for m_currentTest. Pointer
 * events arrive in MouseActions and go on to MouseEnter, MouseExit and MouseDown. A marked count
 * is checked by ClickOneJudge, ClickTenJudge or ClickHundredJudge, and typed digits are checked by
 * JudgeInputNun. Steps are chained through iTween oncomplete callbacks named by string, and
 * m_duringAnimation blocks input while a chain runs. A right column leads through ShowFlowerButton
 * to the next column or to Finish; a mistake leads through MoveErrorObject (and, for digits,
 * SetErrorNum first) to Finish on its failure branch.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// All per-test scene objects hang under one of two roots, m_fixedParent or m_removeParent, so a
/// single pair of Destroy calls in NewTest clears a test. The fields below then hold stale
/// references until BuildSectionUI fills them again.
/// </summary>
public class RegroupingDualModeAdditionManager : SectionManager {
    // Prefabs:
    private GameObject m_walkingPath;
    /// <summary>
    /// Column containers for hundreds, tens and ones. This code reaches into each one for
    /// TransparentUp and TransparentDown (sizes and layout), Up, Down, Zero, Flower, WhiteBox and
    /// CarryBit. The numbered slots "1" to "20" under Flower are what the child hovers and clicks.
    /// </summary>
    private GameObject m_hundred;
    private GameObject m_ten;
    private GameObject m_one;
    /// <summary>
    /// Underline and plus sign drawn beside the nurseries. Both are parented to m_fixedParent, so
    /// they move with the board.
    /// </summary>
    private GameObject m_line;
    private GameObject m_addSign;
    /// <summary>
    /// Floating label that shows the count under the pointer. It is shown and positioned by
    /// MouseEnter and hidden by MouseExit, by MouseDown and by the compose buttons.
    /// </summary>
    private GameObject m_tips;
    /// <summary>
    /// Root of the board: nurseries, written white box, compose buttons, tips, line and plus sign.
    /// It is recreated on every BuildSectionUI and slid up when a test ends.
    /// </summary>
    private GameObject m_fixedParent;
    /// <summary>
    /// Root for every flower, bundle, flying clone and blue correction digit. NewTest destroys it,
    /// so anything parented here lives for one test only.
    /// </summary>
    private GameObject m_removeParent;
    /// <summary>
    /// The three compose buttons. ComposeTen gets a collider on every level, ComposeHundred only
    /// above level 1, and ComposeThousand gets none here. MouseDown and MoveComposeFloaer tell them
    /// apart by the names set in BuildSectionUI.
    /// </summary>
    private GameObject m_composeThousand;
    private GameObject m_composeTen;
    private GameObject m_composeHundred;
    /// <summary>
    /// Blue copies of the correct carry and sum digits, built in SetErrorNum and moved over the
    /// child's entries by MoveErrorNum and CompareNum.
    /// </summary>
    private GameObject m_carryNum;
    private GameObject m_sumNum;
    private GameObject m_addendOneNum;
    private GameObject m_augendOneNum;
    private GameObject m_addendTenNum;
    private GameObject m_augendTenNum;
    private GameObject m_addendHundredNum;
    private GameObject m_augendHundredNum;
    private GameObject m_sumOne;
    private GameObject m_sumTen;
    private GameObject m_sumhundred;
    /// <summary>
    /// The written sum with its digit fields, carry and sum input boxes and two keypads. It is
    /// instantiated from the prefab on every build, so the scale and position changes made in
    /// BuildSectionUI start from the prefab each time and never build up.
    /// </summary>
    private GameObject m_whiteBox;
    /// <summary>
    /// Flower objects per column and row. The ten and hundred addend lists also receive the bundle
    /// made by composing, so Count minus the problem's digit gives the number of bundles composed
    /// in this test (0 or 1).
    /// </summary>
    private List<GameObject> m_addendOneArray = new List<GameObject>();
    private List<GameObject> m_augendOneArray = new List<GameObject>();
    private List<GameObject> m_addendTenArray = new List<GameObject>();
    private List<GameObject> m_augendTenArray = new List<GameObject>();
    private List<GameObject> m_addendHundredArray = new List<GameObject>();
    private List<GameObject> m_augendHundredArray = new List<GameObject>();
    /// <summary>
    /// Slots the child marked in the current column, in slot order. After a compose, the first ten
    /// are dropped, so Count is the remainder the sum digit must show.
    /// </summary>
    private List<GameObject> m_clickFlowerArray = new List<GameObject>();
    /// <summary>
    /// Clones of the current column's flowers that fly onto the marked slots or bundle positions.
    /// Judge methods address new clones by loop index, so the list must be empty when a judge
    /// method starts; NewTest and ShowFlowerButton clear it.
    /// </summary>
    private List<GameObject> m_moveFlowerArray = new List<GameObject>();
    /// <summary>
    /// Objects that drop to the walking path on failure. UpdatePlayerOnFailure also uses their x
    /// positions to place the beacon.
    /// </summary>
    private List<GameObject> m_errorFlowerArray = new List<GameObject>();
    /// <summary>
    /// Tablet only: a slot or the Zero button that is highlighted and waits for p_iOSConfirmButton.
    /// </summary>
    private GameObject m_clickObj;
    /// <summary>
    /// Tablet only: a compose or keypad button that was pressed down and waits for its release.
    /// </summary>
    private GameObject m_clickObj1;
    /// <summary>
    /// Index into the per-test digit and color arrays, from 0 to m_maxTest - 1. It advances only in
    /// Finish after a correct test, so a rebuild after a failure shows the same problem again.
    /// </summary>
    private int m_currentTest = 0;
    private int m_maxTest = 7;
    /// <summary>
    /// Set by each judge step. Finish reads it to pick the success or failure branch; SetErrorNum
    /// and every wrong branch set it back to false.
    /// </summary>
    private bool m_currentTestIsCorrect = false;
    /// <summary>
    /// Input lock. While it is true, MouseActions returns before doing anything, even before base
    /// handling.
    /// </summary>
    private bool m_duringAnimation = false;
    /// <summary>
    /// Copied from GameController. Levels 0 and 1 use two-digit problems, level 2 adds an addend
    /// hundreds digit only, and higher levels give both numbers a hundreds digit.
    /// </summary>
    private int m_currentLevel = 0;
    private VectorLine line;
    /// <summary>
    /// Blue lines from drawBundleLines. MoveErrorNum destroys them and clears the list.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer that drawBundleLines refills for each line it draws.
    /// </summary>
    private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    private int[] m_randomPetal;
    /// <summary>
    /// World sizes of each nursery's TransparentUp area. They are measured once, on the first
    /// build, and drive all column spacing and flower layout.
    /// </summary>
    private float m_hY, m_hX, m_tY, m_tX, m_oY, m_oX;
    /// <summary>
    /// Width of the yellow column marker, also used as the column pitch for every digit in the
    /// white box.
    /// </summary>
    private float m_YellowBoxSizeX;
    /// <summary>
    /// Digits of each generated problem, indexed by test. On levels 0 and 1 the hundreds arrays are
    /// never assigned and stay 0, which the judge formulas rely on.
    /// </summary>
    private int[] m_addendOne;
    private int[] m_addendTen;
    private int[] m_addendHundred;
    private int[] m_augendOne;
    private int[] m_augendTen;
    private int[] m_augendHundred;
    /// <summary>
    /// Name of the color child that is switched on in every flower for that test. It must match a
    /// child on the petal, flower and bundle prefabs.
    /// </summary>
    private string[] m_color;
    /// <summary>
    /// Column step counter. Before a count is chosen it names the column being counted (0 ones, 1
    /// tens, 2 hundreds). MouseDown increments it on a choice, so from then on 1, 2 or 3 names the
    /// column just answered, and judge, keypad and ShowFlowerButton branch on that value.
    /// </summary>
    private int m_clickNum = 0;
    /// <summary>
    /// True once a compose button was pressed in the current column. Slot ranges then start at 11,
    /// because slots 1 to 10 were folded into the bundle. ShowFlowerButton and BuildSectionUI reset
    /// it.
    /// </summary>
    private bool m_clickComposeButton = false;

    #region Asset Bundles
    private GameObject m_walkingPathPrefab;
    private GameObject m_hundredPrefab;
    private GameObject m_tenPrefab;
    private GameObject m_onePrefab;
    /// <summary>
    /// Hundred bundle. Its own sprite is used as the unlit look of hundreds slots, and its color
    /// child sprites are used as the lit look.
    /// </summary>
    private GameObject m_flowerBindPrefab;
    /// <summary>
    /// Ten bundle. It has Pos1..Pos10 children where ones clones land after a compose.
    /// </summary>
    private GameObject m_flowerPrefab;
    /// <summary>
    /// Single ones flower.
    /// </summary>
    private GameObject m_petalPrefab;
    private GameObject m_linePrefab;
    private GameObject m_addPrefab;
    private GameObject m_composeThousandPrefab;
    private GameObject m_composeTenPrefab;
    private GameObject m_composeHundredPrefab;
    private GameObject m_tipsPrefab;
    private GameObject m_whiteBoxPrefab;
    /// <summary>
    /// BG supplies only a sprite for the scene's Background; BG1 is instantiated once.
    /// </summary>
    private GameObject m_BK, m_BK1;
    #endregion
    // Use this for initialization
    void Start () {
        // The order matters: LoadAssetBundle fills the prefab fields, InitGameVariables reads m_BK
        // and m_BK1 and generates the digits, and BuildSectionUI needs both the prefabs and the
        // digits.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }
    
    // Update is called once per frame
    void Update () {
    }

    /// <summary>
    /// Loads every prefab from p_assetBundle and puts the font from
    /// ResourceManager.Instance.defaultChineseFont on the text fields of the Tips and WhiteBox
    /// prefab assets. Because the prefabs themselves are changed, every instance made later already
    /// carries that font.
    /// </summary>
    protected override void LoadAssetBundle(){
        Font lanSongziGeneralFont = ResourceManager.Instance.defaultChineseFont;

        m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");
        #region Load Nursery
        m_hundredPrefab = p_assetBundle.LoadAsset<GameObject>("Hundred");
        m_tenPrefab = p_assetBundle.LoadAsset<GameObject>("Ten");
        m_onePrefab = p_assetBundle.LoadAsset<GameObject>("One");
        #endregion
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Line");
        m_addPrefab = p_assetBundle.LoadAsset<GameObject>("Add");

        #region Load Flower
        m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerBind");
        m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Flower");
        m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("Petal");
        #endregion
        #region Load Button
        m_composeThousandPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeThousand");
        m_composeHundredPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeHundred");
        m_composeTenPrefab = p_assetBundle.LoadAsset<GameObject>("Composeten");
        #endregion
        #region Load Tip
        m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Tips");
        // A TextMesh draws its glyphs through its MeshRenderer's material, so the font's material
        // is set together with the font.
        m_tipsPrefab.transform.Find("Text").GetComponent<TextMesh>().font = lanSongziGeneralFont;
        m_tipsPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = lanSongziGeneralFont.material;
        #endregion
        #region Load Box
        m_whiteBoxPrefab = p_assetBundle.LoadAsset<GameObject>("WhiteBox");
        // The keypads hold keys named "0" to "9" in both ButtonBoxUp and ButtonBoxDown.
        // JudgeInputNun later reads the key name as the typed digit.
        for (int i = 0; i < 10; i++)
        {
            m_whiteBoxPrefab.transform.Find("ButtonBoxUp").Find(i.ToString()).Find("Text").GetComponent<TextMesh>().font = lanSongziGeneralFont;
            m_whiteBoxPrefab.transform.Find("ButtonBoxUp").Find(i.ToString()).Find("Text").GetComponent<MeshRenderer>().material = lanSongziGeneralFont.material;
            m_whiteBoxPrefab.transform.Find("ButtonBoxDown").Find(i.ToString()).Find("Text").GetComponent<TextMesh>().font = lanSongziGeneralFont;
            m_whiteBoxPrefab.transform.Find("ButtonBoxDown").Find(i.ToString()).Find("Text").GetComponent<MeshRenderer>().material = lanSongziGeneralFont.material;
        }
        // Each named digit field of the white box gets the same font and material pair, or it
        // would render with the prefab's original font.
        m_whiteBoxPrefab.transform.Find("AddendOneNum").GetComponent<TextMesh>().font = lanSongziGeneralFont;
        m_whiteBoxPrefab.transform.Find("AddendOneNum").GetComponent<MeshRenderer>().material = lanSongziGeneralFont.material;
        m_whiteBoxPrefab.transform.Find("AddendTenNum").GetComponent<TextMesh>().font = lanSongziGeneralFont;
        m_whiteBoxPrefab.transform.Find("AddendTenNum").GetComponent<MeshRenderer>().material = lanSongziGeneralFont.material;
        m_whiteBoxPrefab.transform.Find("AddendHundredNum").GetComponent<TextMesh>().font = lanSongziGeneralFont;
        m_whiteBoxPrefab.transform.Find("AddendHundredNum").GetComponent<MeshRenderer>().material = lanSongziGeneralFont.material;
        m_whiteBoxPrefab.transform.Find("AugendOneNum").GetComponent<TextMesh>().font = lanSongziGeneralFont;
        m_whiteBoxPrefab.transform.Find("AugendOneNum").GetComponent<MeshRenderer>().material = lanSongziGeneralFont.material;
        m_whiteBoxPrefab.transform.Find("AugendTenNum").GetComponent<TextMesh>().font = lanSongziGeneralFont;
        m_whiteBoxPrefab.transform.Find("AugendTenNum").GetComponent<MeshRenderer>().material = lanSongziGeneralFont.material;
        m_whiteBoxPrefab.transform.Find("AugendHundredNum").GetComponent<TextMesh>().font = lanSongziGeneralFont;
        m_whiteBoxPrefab.transform.Find("AugendHundredNum").GetComponent<MeshRenderer>().material = lanSongziGeneralFont.material;
        m_whiteBoxPrefab.transform.Find("SumOneNum").GetComponent<TextMesh>().font = lanSongziGeneralFont;
        m_whiteBoxPrefab.transform.Find("SumOneNum").GetComponent<MeshRenderer>().material = lanSongziGeneralFont.material;
        m_whiteBoxPrefab.transform.Find("SumTenNum").GetComponent<TextMesh>().font = lanSongziGeneralFont;
        m_whiteBoxPrefab.transform.Find("SumTenNum").GetComponent<MeshRenderer>().material = lanSongziGeneralFont.material;
        m_whiteBoxPrefab.transform.Find("SumHundredNum").GetComponent<TextMesh>().font = lanSongziGeneralFont;
        m_whiteBoxPrefab.transform.Find("SumHundredNum").GetComponent<MeshRenderer>().material = lanSongziGeneralFont.material;
        m_whiteBoxPrefab.transform.Find("CarryNumOne").GetComponent<TextMesh>().font = lanSongziGeneralFont;
        m_whiteBoxPrefab.transform.Find("CarryNumOne").GetComponent<MeshRenderer>().material = lanSongziGeneralFont.material;
        m_whiteBoxPrefab.transform.Find("CarryNumTen").GetComponent<TextMesh>().font = lanSongziGeneralFont;
        m_whiteBoxPrefab.transform.Find("CarryNumTen").GetComponent<MeshRenderer>().material = lanSongziGeneralFont.material;
        #endregion
        // BG is only a sprite source for the existing Background object; BG1 is placed in the
        // scene by InitGameVariables.
        m_BK = p_assetBundle.LoadAsset<GameObject>("BG");
        m_BK1 = p_assetBundle.LoadAsset<GameObject>("BG1");
    }

    /// <summary>
    /// Generates all m_maxTest problems up front and sets up the background. Start runs it once, so
    /// a redo or a rebuild replays the same digits and color for a given m_currentTest.
    /// </summary>
    protected override void InitGameVariables(){
        // Determine level:
        m_currentLevel = GameController.Instance.currentLevel;
        // Every array is sized to m_maxTest and indexed by test number.
        m_addendOne = new int[m_maxTest];
        m_addendTen = new int[m_maxTest];
        m_addendHundred = new int[m_maxTest];

        m_augendOne = new int[m_maxTest];
        m_augendTen = new int[m_maxTest];
        m_augendHundred = new int[m_maxTest];

        m_color = new string[m_maxTest];
        // Column total that is then split between the two numbers.
        int tempNumber = 0;
        // A rejected duplicate runs the same index again, so the loop ends only when each index
        // holds a problem that differs from the one before it.
        for (int i = 0; i < m_maxTest; i++) {      
            // Levels 2 and up build three-digit problems. Levels 0 and 1 build two-digit problems
            // whose ones always carry.
            if (m_currentLevel > 1) {
                // Random.Range(1, 10) gives 1..9, so at these levels the ones may or may not
                // carry.
                m_augendOne[i] = Random.Range(1, 10);
                m_addendOne[i] = Random.Range(1, 10);
                m_addendTen[i] = Random.Range(1, 10);
                // Level 2: only the upper number has a hundreds digit (1..8, since Range(1, 9)
                // excludes 9), so the lower number is two-digit and its hundreds field is blanked
                // later.
                if (m_currentLevel == 2){
                    m_augendTen[i] = Random.Range(1, 10);
                    tempNumber = Random.Range(1, 9);
                    m_addendHundred[i] = tempNumber;
                    m_augendHundred[i] = 0;
                } else {
                    m_augendTen [i] = Random.Range(1, 10);
                    tempNumber = Random.Range(1, 9);
                    // Random.Range with ints excludes its upper bound, so addend is
                    // 1..tempNumber-1 and augend is at least 1. If tempNumber is 1, Range(1,1)
                    // returns 1 and the augend becomes 0.
                    m_addendHundred[i] = Random.Range(1, tempNumber);
                    m_augendHundred[i] = tempNumber-m_addendHundred[i];
                }
                // Have the same value twice or more,to discacrd
                if (i > 0 && m_augendOne[i] == m_augendOne[i-1]
                    && m_addendOne[i] == m_addendOne[i-1]
                    && m_augendTen[i] == m_augendTen[i-1]
                    && m_addendTen[i] == m_addendTen[i-1]
                    && m_augendHundred[i] == m_augendHundred[i-1]
                    && m_addendHundred[i] == m_addendHundred[i-1]){
                    // Repeats this index whenever it matches the previous problem exactly. Only
                    // adjacent duplicates are rejected; a problem may still recur later.
                    i--;
                }
            } else {
                // Two-digit levels: ones digits 1..9 at first, then forced into a carrying pair
                // below.
                m_augendOne[i] = Random.Range(1, 10);
                m_addendOne[i] = Random.Range(1, 10);
                // Don't Out Of Range
                if (m_augendOne[i] + m_addendOne[i] < 10) {
                    // Replacing both digits by their complements to 10 turns a sum s below 10 into
                    // 20 - s, which is at least 11. Example: 3 and 4 (sum 7) become 7 and 6 (sum
                    // 13).
                    m_augendOne[i] = 10 - m_augendOne[i];
                    m_addendOne[i] = 10 - m_addendOne[i];
                }
                // Range(1, 9) gives a tens total of 1..8.
                tempNumber = Random.Range(1,9);
                // Level 0: only the upper number has tens, so a problem looks like 47 + 5.
                if (m_currentLevel == 0){
                    m_addendTen[i] = tempNumber;
                    m_augendTen[i] = 0;
                } else {
                    // Sum of tens stays at tempNumber (1..8), so even with a carry the tens column
                    // stays below 10 and no hundreds column is needed.
                    m_addendTen[i] = Random.Range(0, tempNumber);
                    m_augendTen[i] = tempNumber - m_addendTen[i];
                }
                // Have the same value twice or more,to discacrd
                if (i > 0 && m_augendOne[i] == m_augendOne[i-1]
                    && m_addendOne[i] == m_addendOne[i-1]
                    && m_augendTen[i] == m_augendTen[i-1]
                    && m_addendTen [i] == m_addendTen[i-1]) {
                    // The same adjacent-only rejection as in the three-digit branch; the index is
                    // drawn again together with its color.
                    i--;
                }
            }
            // Range(0,5) returns 0..4, so the default case is never reached. Each name must match
            // a child object on the flower prefabs.
            switch (Random.Range(0, 5))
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
        // Needs a scene object named Background with a SpriteRenderer.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;

        // BG1 is parented to neither root, so NewTest never removes it; it is made once because
        // Start calls this method once.
        GameObject BK = Instantiate(m_BK1);
        BK.transform.position = new Vector3(0, 5.6f, 0);

    }

    /// <summary>
    /// Builds the whole board for m_currentTest: white box, the three nurseries, compose buttons,
    /// and one flower object per unit of each digit. It makes new roots on every call, so it must
    /// run only on the first Start or after NewTest destroyed the old ones. It also resets the
    /// per-test step state.
    /// </summary>
    protected override void BuildSectionUI(){
        // The walking path is created once and kept across tests. Later steps raise it to y -5.6,
        // and this resets it to -7.5 on every rebuild.
        if (!m_walkingPath){
            m_walkingPath = Instantiate(m_walkingPathPrefab);
        } else {
            m_walkingPath.transform.position = new Vector3(0, -7.5f, 0);
        }
        // Create Object
        m_fixedParent = new GameObject("Parent");
        m_whiteBox = Instantiate(m_whiteBoxPrefab);
        // Calculate the width of the whiteBox's YellowBox
        m_YellowBoxSizeX = m_whiteBox.transform.Find("YellowBox").GetComponent<Renderer>().bounds.size.x;

        // Levels below 2 show two columns and the underline spans 3 box widths; higher levels add
        // the hundreds column and the underline spans 4.
        if (m_currentLevel < 2) {
            // YellowBox marks the active column and starts on ones. It sits half a box right of
            // the white box origin on two-digit levels, and one box further right on three-digit
            // levels to leave room for hundreds.
            m_whiteBox.transform.Find("YellowBox").position = new Vector3(
            m_whiteBox.transform.position.x + m_YellowBoxSizeX /2, m_whiteBox.transform.Find("YellowBox").position.y, 0);
            // The underline's right end follows the yellow box's right edge. Its x scale comes
            // from the ratio of box width to the line's current width, times 3 columns or 4
            // columns.
            m_whiteBox.transform.Find("Line").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x + m_YellowBoxSizeX /2, -1.5f, 0);
            m_whiteBox.transform.Find("Line").localScale = new Vector3(m_YellowBoxSizeX /
                                                                       m_whiteBox.transform.Find("Line").GetComponent<Renderer>().bounds.size.x * 3,
                                                                       m_whiteBox.transform.Find("Line").localScale.y, 1);
        } else {
            m_whiteBox.transform.Find("YellowBox").position = new Vector3(
            m_whiteBox.transform.position.x + m_YellowBoxSizeX /2 + m_YellowBoxSizeX, m_whiteBox.transform.Find("YellowBox").position.y, 0);
            m_whiteBox.transform.Find("Line").position = new Vector3(m_whiteBox.transform.Find("YellowBox").position.x + m_YellowBoxSizeX /2, -1.5f, 0);
            m_whiteBox.transform.Find("Line").localScale = new Vector3(m_YellowBoxSizeX /
                                                                       m_whiteBox.transform.Find("Line").GetComponent<Renderer>().bounds.size.x * 4,
                                                                       m_whiteBox.transform.Find("Line").localScale.y, 1);
        }
        // The sum row sits at y -2.45, and the upper and lower number rows 3.6 and 1.8 box widths
        // above it. Every other column reuses these y values, shifted left by one box width per
        // column.
        m_whiteBox.transform.Find("SumOneNum").localPosition = new Vector3(m_whiteBox.transform.Find("YellowBox").localPosition.x, -2.45f, 0);
        m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text = string.Empty;
        m_whiteBox.transform.Find("AddendOneNum").position = new Vector3(
            m_whiteBox.transform.Find("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 3.6f, 0);
        m_whiteBox.transform.Find("AddendOneNum").GetComponent<TextMesh>().text = m_addendOne[m_currentTest].ToString();
        m_whiteBox.transform.Find("AugendOneNum").position = new Vector3(
            m_whiteBox.transform.Find("YellowBox").position.x, -2.45f + m_YellowBoxSizeX * 1.8f, 0);
        m_whiteBox.transform.Find("AugendOneNum").GetComponent<TextMesh>().text = m_augendOne[m_currentTest].ToString();
        // If addend is not existing,text = string.empty
        m_whiteBox.transform.Find("AddendTenNum").position = new Vector3(
            m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AddendOneNum").position.y, 0);
        m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = m_addendTen[m_currentTest].ToString();
        m_whiteBox.transform.Find("AugendTenNum").position = new Vector3(
            m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AugendOneNum").position.y, 0);
        m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = m_augendTen[m_currentTest].ToString();
        m_whiteBox.transform.Find("SumTenNum").position = new Vector3(
            m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("SumOneNum").position.y, 0);
        m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text = string.Empty;

        // A zero ten digit is blanked only when there is no hundred digit to its left, so no
        // leading zeros are shown.
        if (m_addendHundred[m_currentTest] == 0 && m_addendTen[m_currentTest] == 0){
            m_whiteBox.transform.Find("AddendTenNum").GetComponent<TextMesh>().text = string.Empty;
        }
        if (m_augendHundred[m_currentTest] == 0 && m_augendTen[m_currentTest] == 0){
            m_whiteBox.transform.Find("AugendTenNum").GetComponent<TextMesh>().text = string.Empty;
        }
        // Shrinks the carry box to 70%. This runs on a fresh instance each build, so the factor
        // does not compound.
        m_whiteBox.transform.Find("InputBoxCarryOne").localScale = new Vector3(m_whiteBox.transform.Find("InputBoxCarryOne").localScale.x * 0.7f, 
                                                                               m_whiteBox.transform.Find("InputBoxCarryOne").localScale.y * 0.7f, 1);
        // Each carry digit sits one box width above the addend digit of the column it carries
        // into, so the ones carry stands over tens.
        m_whiteBox.transform.Find("CarryNumOne").position = new Vector3(
            m_whiteBox.transform.Find("AddendTenNum").position.x, m_whiteBox.transform.Find("AddendTenNum").position.y + m_YellowBoxSizeX, 0); 
        m_whiteBox.transform.Find("CarryNumOne").GetComponent<TextMesh>().text = string.Empty;
        // The input frame covers the carry digit's place and stays hidden until ShowNumButton.
        m_whiteBox.transform.Find("InputBoxCarryOne").position = m_whiteBox.transform.Find("CarryNumOne").position;
        m_whiteBox.transform.Find("InputBoxCarryOne").gameObject.SetActive(false);

        m_whiteBox.transform.Find("AddendHundredNum").position = new Vector3(
            m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("AddendTenNum").position.y, 0);
        m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text = m_addendHundred[m_currentTest].ToString();
        m_whiteBox.transform.Find("AugendHundredNum").position = new Vector3(
            m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("AugendTenNum").position.y, 0);
        m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = m_augendHundred[m_currentTest].ToString();
        m_whiteBox.transform.Find("SumHundredNum").position = new Vector3(
            m_whiteBox.transform.Find("YellowBox").position.x - m_YellowBoxSizeX * 2, m_whiteBox.transform.Find("SumTenNum").position.y, 0);
        m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text = string.Empty;

        // Hundreds digits are blanked when 0, as for the level 2 lower number.
        if (m_addendHundred[m_currentTest] == 0){
            m_whiteBox.transform.Find("AddendHundredNum").GetComponent<TextMesh>().text = string.Empty;
        }
        if (m_augendHundred[m_currentTest] == 0){
            m_whiteBox.transform.Find("AugendHundredNum").GetComponent<TextMesh>().text = string.Empty;
        }
        // The tens carry sits above the hundreds addend digit, in the same way as the ones carry.
        m_whiteBox.transform.Find("CarryNumTen").position = new Vector3(
            m_whiteBox.transform.Find("AddendHundredNum").position.x, m_whiteBox.transform.Find("AddendHundredNum").position.y + m_YellowBoxSizeX, 0); 
        m_whiteBox.transform.Find("CarryNumTen").GetComponent<TextMesh>().text = string.Empty;
        m_whiteBox.transform.Find("InputBoxCarryTen").position = m_whiteBox.transform.Find("CarryNumTen").position;
        m_whiteBox.transform.Find("InputBoxCarryTen").localScale = m_whiteBox.transform.Find("InputBoxCarryOne").localScale;
        m_whiteBox.transform.Find("InputBoxCarryTen").gameObject.SetActive(false);
        // Sum input frames sit exactly over the sum digit fields, so a typed digit appears inside
        // its frame.
        m_whiteBox.transform.Find("InputBoxOne").position = m_whiteBox.transform.Find("SumOneNum").position;
        m_whiteBox.transform.Find("InputBoxTen").position = m_whiteBox.transform.Find("SumTenNum").position;
        m_whiteBox.transform.Find("InputBoxHundred").position = m_whiteBox.transform.Find("SumHundredNum").position;
        
        // Two-digit levels hide every hundreds field, and the plus sign takes the empty hundreds
        // place on the lower row. Three-digit levels put it one box further left.
        if (m_currentLevel < 2) {
            m_whiteBox.transform.Find("AddendHundredNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("AugendHundredNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(false);
            m_whiteBox.transform.Find("SumHundredNum").gameObject.SetActive(false);
            m_whiteBox.transform.Find("CarryNumTen").gameObject.SetActive(false);
            m_whiteBox.transform.Find("Sign").position = m_whiteBox.transform.Find("AugendHundredNum").position;
        } else {
            m_whiteBox.transform.Find("Sign").position = new Vector3
                (m_whiteBox.transform.Find("AugendHundredNum").position.x - m_YellowBoxSizeX, m_whiteBox.transform.Find("AugendHundredNum").position.y, 0);
        }

        // button
        m_whiteBox.transform.Find("ButtonBoxUp").localPosition = new Vector3(0, 4.05f, 0);
        m_whiteBox.transform.Find("ButtonBoxDown").localPosition = new Vector3(0, -3.95f, 0);
        // Both keypads stay hidden until ShowNumButton, after a column's count is judged correct.
        m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(false);
        m_whiteBox.transform.Find("ButtonBoxDown").gameObject.SetActive(false);
        // Nursery1 and Nursery2 stay hidden until MouseEnter lights them, when the hovered
        // hundreds count reaches 10 or 20.
        m_hundred = Instantiate(m_hundredPrefab);
        m_hundred.transform.Find("Flower").Find("Nursery1").gameObject.SetActive(false);
        m_hundred.transform.Find("Flower").Find("Nursery2").gameObject.SetActive(false);

        m_ten = Instantiate(m_tenPrefab);
        m_one = Instantiate(m_onePrefab);
        // The ones column starts as the active one; tens and hundreds are switched on by
        // ShowFlowerButton as the child advances.
        m_one.transform.Find("Up").gameObject.SetActive(true);
        m_one.transform.Find("Down").gameObject.SetActive(true);
        m_one.transform.Find("Zero").gameObject.SetActive(true);
        m_one.transform.Find("Flower").gameObject.SetActive(true);
        // Calculate the sizes of the nurseries
        if (m_oX == 0) {
            m_hY = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
            m_hX = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
            m_tY = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
            m_tX = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
            m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
            m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
        }
        // Columns sit side by side from hundreds to ones, each offset by half of both neighbouring
        // widths.
        m_hundred.transform.position = new Vector3(-m_whiteBox.GetComponent<Renderer>().bounds.size.x/2, -0.35f, 0);
        m_ten.transform.position = new Vector3(m_hundred.transform.position.x + m_hX/2 + m_tX/2, -0.35f, 0);
        m_one.transform.position = new Vector3(m_ten.transform.position.x + m_tX/2 + m_oX/2, -0.35f, 0);
        // Parenting after placement keeps the world positions, so the later moves of m_fixedParent
        // shift all three columns together.
        m_hundred.transform.SetParent(m_fixedParent.transform);
        m_ten.transform.SetParent(m_fixedParent.transform);
        m_one.transform.SetParent(m_fixedParent.transform);

        m_line = Instantiate(m_linePrefab);
        m_addSign = Instantiate(m_addPrefab);
        // y of the middle of the gap between the bottom of the ones TransparentUp and the top of
        // TransparentDown, where the underline goes. Example: Up centered at 2 with height 2 and
        // Down centered at -1.5 with height 2 give 2 - 1 - (2 + 1.5 - 1 - 1) / 2 = 0.25, halfway
        // between 1 and -0.5.
        float tempPositionY = m_one.transform.Find("TransparentUp").position.y - m_oY/2 - (
            m_one.transform.Find("TransparentUp").position.y - m_one.transform.Find("TransparentDown").position.y - m_oY/2 - 
            m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y/2)/2;
        
        // Two-digit levels hide hundreds, shift the root left by half of all three widths, shorten
        // the underline to 1.6 and put the plus sign left of tens. Three-digit levels shift less,
        // use 2.35 and put the sign left of hundreds.
        if (m_currentLevel < 2) {
            m_hundred.SetActive(false);
            m_fixedParent.transform.position = new Vector3(-m_hX /2 -m_tX /2 - m_oX/2, 0, 0);
            m_line.transform.localScale = new Vector3(1.6f, 1, 1);
            m_addSign.transform.position = new Vector3(m_ten.transform.position.x - m_tX/2 - 0.5f , tempPositionY + 1, 0);
        } else {
            m_fixedParent.transform.position = new Vector3(-m_tX /2 - m_oX/2, 0, 0);
            m_line.transform.localScale = new Vector3(2.35f, 1, 1);
            m_addSign.transform.position = new Vector3(m_hundred.transform.position.x - m_hX/2 - 0.3f, tempPositionY + 1, 0);
        }

        // The underline is anchored at the ones column's right edge, at the gap midpoint found
        // above.
        m_line.transform.position = new Vector3(m_one.transform.position.x + m_oX/2, tempPositionY, 0);
        m_line.transform.SetParent(m_fixedParent.transform);
        m_addSign.transform.SetParent(m_fixedParent.transform);

        // Tips starts hidden; MouseEnter shows and places it.
        m_tips = Instantiate(m_tipsPrefab);
        m_tips.transform.SetParent(m_fixedParent.transform);
        m_tips.SetActive(false);

        // composeTen
        m_composeTen = Instantiate(m_composeTenPrefab);
        // MouseDown and MoveComposeFloaer compare sender names with "ComposeTen", "ComposeHundred"
        // and "ComposeThousand", so these names must stay as set here.
        m_composeTen.name = "ComposeTen";
        // Adds the same BoxCollider2D and OnMouseAction pair that the slots carry. MouseDown
        // strips exactly this pair from chosen slots to make them unclickable.
        m_composeTen.AddComponent<BoxCollider2D>();
        m_composeTen.AddComponent<OnMouseAction>();
        // Centered on the ones column's left edge, 0.1 above its upper area. A composed bundle
        // rises to this height and then slides left into tens.
        m_composeTen.transform.position = new Vector3(m_one.transform.position.x - m_oX/2, m_one.transform.Find("TransparentUp").position.y + m_oY/2 + 
                                                      m_composeTen.GetComponent<Renderer>().bounds.size.y/2 + 0.1f, 0);
        m_composeTen.transform.SetParent(m_fixedParent.transform);

        // composeHundred
        m_composeHundred = Instantiate(m_composeHundredPrefab);
        m_composeHundred.name = "ComposeHundred";
        // ComposeHundred gets input components only on three-digit levels; on lower levels it
        // can't be clicked at all.
        if (m_currentLevel > 1){
            m_composeHundred.AddComponent<BoxCollider2D>();
            m_composeHundred.AddComponent<OnMouseAction>();
        }
        m_composeHundred.transform.position = new Vector3(m_ten.transform.position.x - m_tX/2, m_ten.transform.Find("TransparentUp").position.y + m_tY/2 + 
                                                          m_composeHundred.GetComponent<Renderer>().bounds.size.y/2 + 0.1f, 0);
        m_composeHundred.transform.SetParent(m_fixedParent.transform);
        // Hidden until ShowFlowerButton finishes the ones step on a three-digit level.
        m_composeHundred.SetActive(false);

        // Placed above hundreds and hidden; no input components are added for it here.
        m_composeThousand = Instantiate(m_composeThousandPrefab);
        m_composeThousand.name = "ComposeThousand";
        m_composeThousand.transform.position = new Vector3(m_hundred.transform.position.x - m_hX/2, m_hundred.transform.Find("TransparentUp").position.y + m_hY/2 + 
                                                           m_composeThousand.GetComponent<Renderer>().bounds.size.y/2 + 0.1f, 0);
        m_composeThousand.transform.SetParent(m_fixedParent.transform);
        m_composeThousand.SetActive(false);
        // Lowers the board to y -0.5 and keeps the x set above.
        m_fixedParent.transform.position = new Vector3(m_fixedParent.transform.position.x, -0.5f, 0);
        // Fresh root for all flowers; NewTest destroys it.
        m_removeParent = new GameObject("RemoveObj");
        GameObject temp;
        // OneFlower
        for (int i = 0; i < m_addendOne[m_currentTest]; i++)
        {
            // A single ones flower for each unit of the upper number's ones digit.
            temp = Instantiate(m_petalPrefab);
            // Ones flowers are laid out 5 per row (i%5 column, i/5 row). Addends go in the upper
            // half of the ones box, augends in the lower half.
            float tempY = m_one.transform.Find("TransparentUp").position.y + m_oY/2 - m_oY/2/2/2 - m_oY/2/2/2 * (i/5) - temp.GetComponent<Renderer>().bounds.size.y/2;
            float tempX = m_one.transform.Find("TransparentUp").position.x - m_oX/2 + m_oX/2/2/1.5f * (i%5) + temp.GetComponent<Renderer>().bounds.size.x/2;
            temp.transform.position = new Vector3(tempX, tempY, 0);
            temp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_addendOneArray.Add(temp);
            temp.transform.SetParent(m_removeParent.transform);
        }
        for (int i = 0; i < m_augendOne[m_currentTest]; i++)
        {
            temp = Instantiate(m_petalPrefab);
            // The lower number starts at TransparentUp's center y, so its flowers fill the lower
            // half of the upper box.
            float tempY = m_one.transform.Find("TransparentUp").position.y - m_oY/2/2/2 - m_oY/2/2/2 * (i/5) - temp.GetComponent<Renderer>().bounds.size.y/2;
            float tempX = m_one.transform.Find("TransparentUp").position.x - m_oX/2 + m_oX/2/2/1.5f * (i%5) + temp.GetComponent<Renderer>().bounds.size.x/2;
            temp.transform.position = new Vector3(tempX, tempY, 0);
            temp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_augendOneArray.Add(temp);
            temp.transform.SetParent(m_removeParent.transform);
        }
        // TenFlower
        for (int i = 0; i < m_addendTen[m_currentTest]; i++)
        {
            // A ten bundle for each unit of the tens digit.
            temp = Instantiate(m_flowerPrefab);
            // Ten-bundles are laid out 3 per row, with a 0.15 inset from the cell edges.
            float tempY = m_ten.transform.Find("TransparentUp").position.y + m_tY/2 - (m_tY/2/3/2 + 0.15f) - (m_tY/2/3 - 0.15f)*(i/3);
            float tempX = m_ten.transform.Find("TransparentUp").position.x - m_tX/2 + (m_tX/3/2 + 0.15f) + (m_tX/3 - 0.15f) * (i%3);
            temp.transform.position = new Vector3(tempX, tempY, 0);
            temp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_addendTenArray.Add(temp);
            temp.transform.SetParent(m_removeParent.transform);
        }
        for (int i = 0; i < m_augendTen[m_currentTest]; i++)
        {
            temp = Instantiate(m_flowerPrefab);
            float tempY = m_ten.transform.Find("TransparentUp").position.y - (m_tY/2/3/2 + 0.15f) - (m_tY/2/3 - 0.15f)*(i/3);
            float tempX = m_ten.transform.Find("TransparentUp").position.x - m_tX/2 + (m_tX/3/2 + 0.15f) + (m_tX/3 - 0.15f) * (i%3);
            temp.transform.position = new Vector3(tempX, tempY, 0);
            temp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_augendTenArray.Add(temp);
            temp.transform.SetParent(m_removeParent.transform);
        }
        // hundredFlower
        if (m_currentLevel > 1) {
            for (int i = 0; i < m_addendHundred[m_currentTest]; i++)
            {
                temp = Instantiate(m_flowerBindPrefab);
                float tempY = m_hundred.transform.Find("TransparentUp").position.y + m_hY/2 - (m_hY/2/3/2 + 0.15f) - (m_hY/2/3 - 0.15f)*(i/3);
                float tempX = m_hundred.transform.Find("TransparentUp").position.x - m_hX/2 + (m_hX/3/2 + 0.15f) + (m_hX/3 - 0.15f) * (i%3);
                // Same 3-per-row grid as tens, scaled to the hundreds box.
                temp.transform.position = new Vector3(tempX, tempY + 0.2f, 0);
                temp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
                m_addendHundredArray.Add(temp);
                temp.transform.SetParent(m_removeParent.transform);
            }
            for (int i = 0; i < m_augendHundred[m_currentTest]; i++)
            {
                temp = Instantiate(m_flowerBindPrefab);
                float tempY = m_hundred.transform.Find("TransparentUp").position.y - (m_hY/2/3/2 + 0.15f) - (m_hY/2/3 - 0.15f)*(i/3);
                float tempX = m_hundred.transform.Find("TransparentUp").position.x - m_hX/2 + (m_hX/3/2 + 0.15f) + (m_hX/3 - 0.15f) * (i%3);
                temp.transform.position = new Vector3(tempX, tempY + 0.2f, 0);
                temp.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
                m_augendHundredArray.Add(temp);
                temp.transform.SetParent(m_removeParent.transform);
            }
        }
        // The white box is parented last so it slides with the board at the end of a test.
        m_whiteBox.transform.SetParent(m_fixedParent.transform);
        // Step state starts over: ones is the column being counted and no compose has happened.
        m_clickNum = 0;
        m_clickComposeButton = false;
        // On tablets the confirm button is hidden until a slot or Zero is highlighted.
        if (ResourceManager.Instance.isTablet) {
            ChangeiOSConfirmButton(false);
        }
        // The player is put at x -9, standing on top of the walking path.
        p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        p_player.transform.position = new Vector3(-9, 
                                                  m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);
    }

    /// <summary>
    /// Tablets use two-step input: the first touch highlights a target, and p_iOSConfirmButton
    /// commits it. Compose and digit buttons instead commit on touch-up over the same object.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString){
        // Returns before base handling too, so no input of any kind is seen while a chain runs.
        if (m_duringAnimation == true){
            return;
        }
        // p_blocked is checked after base handling, so that handling decides whether the rest
        // runs.
        base.MouseActions(sender, eventString);
        if (p_blocked == true){
            return;
        }
        // Redo
        if (sender == p_redo && eventString == "down"){
            // Redo rebuilds the board at once; the event then continues into the checks below.
            RedoCurrentTest();
        }
        // Statua causes null error
        if (sender.transform.parent == p_statusBar.transform){
            return;
        }
        // Touch screen
        if (ResourceManager.Instance.isTablet) {
            // The confirm button is handled on its own further down.
            if (sender != p_iOSConfirmButton){
                // Compose and keypad buttons commit on release: "down" highlights, "exit" cancels
                // and "up" commits.
                if (sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand || sender.transform.parent.name == "ButtonBoxDown" || 
                    sender.transform.parent.name == "ButtonBoxUp"){
                    // A new press first clears the highlight of an older pending button.
                    if (eventString == "down") {
                        if (m_clickObj1) {
                            MouseExit(m_clickObj1);
                        }
                        m_clickObj1 = sender;
                        MouseEnter(sender);
                    }
                    // Sliding off the pressed button clears it, so a later release commits
                    // nothing.
                    if (eventString == "exit" && m_clickObj1 && sender == m_clickObj1){
                        MouseExit(m_clickObj1);
                        m_clickObj1 = null;
                    }
                    // An "up" from any compose or keypad button commits whatever m_clickObj1
                    // holds.
                    if (eventString == "up" && m_clickObj1){
                        MouseDown(m_clickObj1);
                        m_clickObj1 = null;
                    }
                } else if (eventString == "enter" || eventString == "down") {
                    if (m_clickObj) {
                        MouseExit(m_clickObj);
                    }
                    m_clickObj = sender;
                    MouseEnter(m_clickObj);
                    ChangeiOSConfirmButton(true);
                }
            }
            // Confirm commits the highlighted slot or Zero and hides the confirm button again.
            if (eventString == "down" && sender == p_iOSConfirmButton && m_clickObj) {
                MouseDown(m_clickObj);
                m_clickObj = null;
                ChangeiOSConfirmButton(false);
            } 
        } else {
            // On desktop, hover highlights and a press commits at once.
            if (eventString == "enter") {
                MouseEnter(sender);
            }
            if (eventString == "exit") {
                MouseExit(sender);
            }
            if (eventString == "down") {
                MouseDown(sender);
            }
        }
        
        
    }
    /// <summary>
    /// Shows a highlight without committing. For slots it lights every slot up to the hovered one
    /// and shows the count in tips. m_clickNum here is still the column being counted (0, 1 or 2),
    /// because MouseDown increments it only on a choice.
    /// </summary>
    private void MouseEnter(GameObject sender){
        if (sender.transform.parent.name == "ButtonBoxDown" || sender.transform.parent.name == "ButtonBoxUp"){
            sender.transform.Find("Enter").gameObject.SetActive(true);
        } else if (sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand){
            sender.transform.Find("Enter").gameObject.SetActive(true);
        } else {
            m_tips.SetActive(true);
            // Tips goes to the top-left corner of the current column's lower area.
            if (m_clickNum == 0){
                m_tips.transform.position = new Vector3 (m_one.transform.Find("TransparentDown").position.x - 
                                                         m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x/2 + m_tips.GetComponent<Renderer>().bounds.size.x/2, 
                                                         m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y/2 - 
                                                         m_tips.GetComponent<Renderer>().bounds.size.y/2);
            }
            if (m_clickNum == 1){
                m_tips.transform.position = new Vector3 (m_ten.transform.Find("TransparentDown").position.x - 
                                                         m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x/2 + m_tips.GetComponent<Renderer>().bounds.size.x/2, 
                                                         m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y/2 - 
                                                         m_tips.GetComponent<Renderer>().bounds.size.y/2);
            }
            if (m_clickNum == 2){
                m_tips.transform.position = new Vector3 (m_hundred.transform.Find("TransparentDown").position.x - 
                                                         m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x/2 + m_tips.GetComponent<Renderer>().bounds.size.x/2, 
                                                         m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y/2 - 
                                                         m_tips.GetComponent<Renderer>().bounds.size.y/2);
            }
            // Zero
            if (sender.name == "Zero"){
                sender.transform.Find("Enter").gameObject.SetActive(true);
                m_tips.SetActive(true);
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "0";
                return;
            }       
            // After a compose, the ones slots 1–10 are already used, so highlighting starts at
            // slot 11.
            int i = 1;
            if (m_clickComposeButton){
                i = 11;
            }
            // The hovered slot's name must parse as an integer. Every slot up to and including it
            // is highlighted, so the child sees the count they would pick.
            for (i = i; i <= int.Parse(sender.name); i++)
            {
                // Ones and tens slots light up by switching on the color child. Hundreds slots
                // swap their sprite for the bundle's color sprite and also show Nursery1 or
                // Nursery2 once the count reaches 10 or 20.
                if (m_clickNum < 2) {
                    sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                } else {
                    sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
                    if (i >= 10 && sender.transform.parent.Find("Nursery1")) {
                        sender.transform.parent.Find("Nursery1").gameObject.SetActive(true);
                    } 
                    if (i >= 20 && sender.transform.parent.Find("Nursery2")){
                        sender.transform.parent.Find("Nursery2").gameObject.SetActive(true);
                    }
                }
            }
            m_tips.SetActive(true);
            if (m_clickComposeButton){
                // After composing, the slot name minus 10 is the remainder; slot 20 shows as 10.
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name)%10).ToString();
                if (int.Parse(sender.name)%10 == 0){
                    m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "10";
                }
            } 
            else {
                // Without a compose the slot name is the count itself, for example "7".
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
            }
        }
    }
    /// <summary>
    /// Undoes MouseEnter over the same range, so both methods must agree on slot names and on the
    /// start at 1 or 11.
    /// </summary>
    private void MouseExit(GameObject sender){
        if (sender.transform.parent.name == "ButtonBoxDown" || sender.transform.parent.name == "ButtonBoxUp"){
            sender.transform.Find("Enter").gameObject.SetActive(false);
            return;
        } else if (sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand || sender.name == "Zero"){
            sender.transform.Find("Enter").gameObject.SetActive(false);
            return;
        }else {
            int i = 1;
            if (m_clickComposeButton){
                i = 11;
            }
            // The hovered slot's name must parse as an integer, as in MouseEnter.
            for (i = i; i <= int.Parse(sender.name); i++)
            {
                if (m_clickNum < 2) {
                    sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                } else {
                    sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                    // The loop starts at 1 or 11, so the i < 20 test is met on its first pass and
                    // Nursery2 is always hidden here; Nursery1 is hidden whenever the loop starts
                    // at 1.
                    if (i < 10 && sender.transform.parent.Find("Nursery1")) {
                        sender.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                    } 
                    if (i < 20 && sender.transform.parent.Find("Nursery2")){
                        sender.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                    }
                }
            }
            // The tips label is hidden on every exit from a slot.
            m_tips.SetActive(false);
        }
    }

    #region MouseDown

    /// <summary>
    /// Commits one choice: a keypad digit, a compose button, Zero, or a slot count. Each branch
    /// starts its own callback chain, and that chain clears m_duringAnimation when it is done.
    /// </summary>
    private void MouseDown(GameObject sender){
        // Locks input at once; each branch below clears the lock only when its own animation or
        // step is finished.
        m_duringAnimation = true;
        // jugde correct
        if (sender.transform.parent.name == "ButtonBoxDown" || sender.transform.parent.name == "ButtonBoxUp"){
            sender.transform.Find("Enter").gameObject.SetActive(false);
            // Keypad digits go to JudgeInputNun, which clears the lock.
            JudgeInputNun(sender);
            return;
        } else if (sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand || sender.name == "Zero"){
            // Compose buttons hide themselves once used, which keeps the composed count at 0 or 1
            // per column; Zero stays visible.
            if (sender.name != "Zero"){
                sender.transform.Find("Enter").gameObject.SetActive(false);
                sender.SetActive(false);
                // Slot ranges in this column now start at 11.
                m_clickComposeButton = true;
                m_tips.SetActive(false);
            }
            // ComposeTen can be pressed before counting (m_clickNum 0, compose first) or after a
            // correct count of ten or more (m_clickNum 1, released by OnIsClick); the steps below
            // branch on which.
            if (sender.name == "ComposeTen"){
                ChangeiOSConfirmButton(false);
                // Hides the first ten ones slots, which are now represented by the new ten-bundle.
                for (int i = 1; i <= 10; i++){
                    // Slots 1 to 10 vanish because their value now lives in the new bundle.
                    m_one.transform.Find("Flower").Find(i.ToString()).gameObject.SetActive(false);
                }
                // Appending the bundle raises m_addendTenArray.Count above m_addendTen by one.
                // That difference is the carry checked in JudgeInputNun and in the judge formulas.
                m_addendTenArray.Add(Instantiate(m_flowerPrefab));
                m_addendTenArray[m_addendTenArray.Count - 1].transform.position = m_one.transform.Find("pos").position;
                m_addendTenArray[m_addendTenArray.Count - 1].transform.localScale = new Vector3(0.4f, 0.4f, 0);
                m_addendTenArray[m_addendTenArray.Count - 1].transform.SetParent(m_removeParent.transform);
                // Colored at once only when the ones count is already accepted. In compose-first
                // mode it is colored later by ShowNumButton or ShowFlowerButton.
                if (m_clickNum == 1) {
                    m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
                }
                // Only the count-first path holds ten or more marked flowers here. Example: 12
                // marked, then compose, leaves 2 marked.
                if (m_clickFlowerArray.Count >= 10){
                    for(int i = 0; i < 10; i++){
                        // Drops the first ten marked flowers, since they now belong to the
                        // composed bundle. Only the remainder stays counted as marked.
                        m_clickFlowerArray.Remove(m_clickFlowerArray[0]);
                    }
                }
                // The new bundle rises to the compose button, then MoveComposeFloaer slides it
                // across into the next column.
                iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1], iTween.Hash("y", sender.transform.position.y, "easeType", 
                              "linear", "time", 0.5, "oncomplete", "MoveComposeFloaer", "onCompleteTarget", gameObject, "oncompleteparams", sender.name));
            } else if (sender.name == "ComposeHundred"){
                ChangeiOSConfirmButton(false);
                for (int i = 1; i <= 10; i++){
                    m_ten.transform.Find("Flower").Find(i.ToString()).gameObject.SetActive(false);
                }
                m_addendHundredArray.Add(Instantiate(m_flowerBindPrefab));
                m_addendHundredArray[m_addendHundredArray.Count - 1].transform.position = m_ten.transform.Find("Down").position;
                m_addendHundredArray[m_addendHundredArray.Count - 1].transform.localScale = new Vector3(0.6f, 0.6f, 0);
                m_addendHundredArray[m_addendHundredArray.Count - 1].transform.SetParent(m_removeParent.transform);
                if (m_clickNum == 2) {
                    m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
                }
                if (m_clickFlowerArray.Count >= 10){
                    for(int i = 0; i < 10; i++){
                        m_clickFlowerArray.Remove(m_clickFlowerArray[0]);
                    }
                }
                iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("y", sender.transform.position.y, "easeType", 
                              "linear", "time", 0.5, "oncomplete", "MoveComposeFloaer", "onCompleteTarget", gameObject, "oncompleteparams", sender.name));
            } else if (sender.name == "ComposeThousand"){

            }else if (sender.name == "Zero"){
                // Zero answers the column with no flowers marked.
                m_tips.SetActive(false);
                // Choosing Zero still moves on to the next column, with no flowers marked.
                m_clickNum++;
                // Removing these makes Zero unclickable for the rest of the test.
                Destroy(sender.GetComponent<BoxCollider2D>());
                Destroy(sender.GetComponent<OnMouseAction>());
                // m_clickNum is now 1, 2 or 3, and the whole Flower group of that column is
                // hidden.
                if (m_clickNum == 1) {
                    m_one.transform.Find("Flower").gameObject.SetActive(false);
                } else if (m_clickNum == 2){
                    m_ten.transform.Find("Flower").gameObject.SetActive(false);
                } else {
                    m_hundred.transform.Find("Flower").gameObject.SetActive(false);
                }
                // The judge runs with an empty m_clickFlowerArray, so only composed bundles can
                // match the total. Example: 5 + 5 with a composed ten gives 1 * 10 + 0 = 10, which
                // counts as correct.
                if (m_clickNum == 1){
                    ClickOneJudge();
                }else if (m_clickNum == 2){
                    ClickTenJudge();
                } else {
                    ClickHundredJudge();
                }
            }

            // The lock stays set; the judge chain releases it.
            return;
        } else {
            // Slot branch: the hovered count is being committed.
            m_tips.SetActive(false);
            // m_clickNum now names the column just answered: 1 ones, 2 tens, 3 hundreds.
            m_clickNum++;
            // Once a count is chosen, the Zero option is hidden and every slot above the chosen
            // number is destroyed.
            sender.transform.parent.parent.Find("Zero").gameObject.SetActive(false);
            // After a compose, slots 1 to 10 are hidden but still exist, so only 11 to 20 are
            // touched.
            if (m_clickComposeButton){
                // After a compose, only slots 11–20 are still in play.
                for (int i = 11; i <= 20; i++){
                    // Example: choosing slot 14 destroys 15 to 20 and marks 11 to 14 in order.
                    if (i > int.Parse(sender.name)){
                        Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
                    } else {
                        Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
                        // Slots carry either a BoxCollider2D or a PolygonCollider2D; whichever one
                        // exists is removed so the slot can't be clicked again.
                        if (!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>()){
                            Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
                        } else {
                            Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>());
                        }
                        m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
                    }
                }
            } else {
                // Example: choosing slot 7 destroys 8 to 20 and marks 1 to 7. Destroy takes effect
                // at the end of the frame, so Find still sees every slot during this loop.
                for (int i = 1; i <= 20; i++){
                    if (i > int.Parse(sender.name)){
                        Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
                    } else {
                        Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
                        if (!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>()){
                            Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
                        } else {
                            Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>());
                        }
                        m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
                    }
                }
            }
            for (int i = 0; i < m_clickFlowerArray.Count; i++){
                // Marked flowers are hidden until the judge animation lands copies on them. The
                // hundreds column swaps sprites instead, because bundle prefabs use a different
                // display.
                if (m_clickNum <= 2){
                    m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
                }else {
                    m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                }
            }
            if (m_clickNum == 1){
                ClickOneJudge();
            }else if (m_clickNum == 2){
                ClickTenJudge();
            } else {
                ClickHundredJudge();
            }
        }
    }
    #endregion

    /// <summary>
    /// Rebuilds the current problem from scratch. m_currentTest is unchanged, so the digits and
    /// color are the same.
    /// </summary>
    private void RedoCurrentTest(){
        if (ResourceManager.Instance.isTablet) {
            ChangeiOSConfirmButton(false);
        }
        // The redone test starts as not yet correct.
        m_currentTestIsCorrect = false;
        NewTest();
    }
    /// <summary>
    /// Tears the board down and rebuilds it for m_currentTest. Destroying the two roots removes
    /// every per-test object, including m_sumNum and m_carryNum, which ShowErrorNum parents under
    /// m_removeParent.
    /// </summary>
    protected override void NewTest(){
        Destroy(m_fixedParent);
        Destroy(m_removeParent);
        // The lists still hold references to the objects just destroyed, so they must be emptied
        // before BuildSectionUI refills them; the judge methods index m_moveFlowerArray from 0.
        m_addendOneArray.Clear();
        m_addendTenArray.Clear();
        m_addendHundredArray.Clear();
        m_augendOneArray.Clear();
        m_augendTenArray.Clear();
        m_augendHundredArray.Clear();
        m_clickFlowerArray.Clear();
        m_moveFlowerArray.Clear();
        m_errorFlowerArray.Clear();
        BuildSectionUI();
        // Input opens again only after the new board exists.
        m_duringAnimation = false;
    }

    private void UpdatePlayerOnFailure(){
        // The beacon moves to the x of the error object that starts the last strictly decreasing
        // run in m_errorFlowerArray (the first one if there is only one). The player then walks to
        // it on failure.
        Vector3 temp = p_beaconMiddle.transform.position;
        for (int i = 0; i < m_errorFlowerArray.Count; i++){
            if (i == 0){
                temp.x = m_errorFlowerArray[i].transform.position.x;
            } else if (m_errorFlowerArray[i].transform.position.x < m_errorFlowerArray[i-1].transform.position.x){
                temp.x = m_errorFlowerArray[i].transform.position.x;
            } 
        }
        p_beaconMiddle.transform.position = temp;
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// End of every test chain. The lock stays set and the player goes back to the start of the
    /// path before the success or failure sequence runs.
    /// </summary>
    private void Finish(){
        m_duringAnimation = true;
        p_player.transform.position = new Vector3(-9, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);
        if(m_currentTestIsCorrect == true)  {
            // Only a correct test advances; a failure keeps the same index.
            m_currentTest++;
            // Progress fraction after this test, for example 3 of 7 gives about 0.43.
            float tempPercentage = (float)m_currentTest/(float)m_maxTest;
            // The player and status bar are updated with the new fraction.
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(tempPercentage);
        }else {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    #region OneLevel
    /// <summary>
    /// Runs when the rise animation finishes. The input lock is cleared here; the digit buttons
    /// appear only if the column being judged matches.
    /// </summary>
    private void MoveComposeFloaer(string str){
        // The lock is released before the slide; in compose-first mode the child can now choose
        // slots 11 to 20.
        m_duringAnimation = false;
        // str is the sender name passed through oncompleteparams, compared with the names set in
        // BuildSectionUI.
        if (str == m_composeTen.name){
            // Slides the ten bundle to the tens column's center x in 0.1 s.
            iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1], iTween.Hash("x", m_ten.transform.position.x, "easeType", "linear", "time", 0.1));
            if (m_clickNum == 1){
                // Only when the count was already accepted does an empty MoveTo act as a 0.1 s
                // timer for ShowNumButton; in compose-first mode nothing more happens here.
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.1, "oncomplete", "ShowNumButton", "onCompleteTarget", gameObject));
            }
        } else if (str == m_composeHundred.name){
            // The hundred bundle also shrinks to 0.3 while it slides into the hundreds column.
            iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("x", m_hundred.transform.position.x, "easeType", "linear", "time", 0.1));
            iTween.ScaleTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("x", 0.3f, "y", 0.3f, "easeType", "linear", "time", 0.1));
            if (m_clickNum == 2){
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.1, "oncomplete", "ShowNumButton", "onCompleteTarget", gameObject));
            }
        }
    }
    /// <summary>
    /// Checks the ones count just committed. Every ones flower is cloned into m_moveFlowerArray
    /// (upper number first, then lower), so the clone count is the true ones total. That total is
    /// compared with the modelled amount, composed tens times 10 plus marked flowers, and less,
    /// more and equal each get their own animation and next callback.
    /// </summary>
    private void ClickOneJudge(){
        for (int i = 0; i < m_addendOneArray.Count; i++)
        {
            // The base sprite goes off while the original's color child fades to 0.4 alpha; the
            // clone keeps full color and flies off.
            m_addendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
            // Each original flower leaves a faded 0.4-alpha ghost behind, and a copy of it flies
            // to its target.
            m_moveFlowerArray.Add(Instantiate(m_addendOneArray[i]));
            m_addendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
            // m_moveFlowerArray[i] is the clone just added only because the list was empty on
            // entry.
            m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
        }
        for (int i = 0; i < m_augendOneArray.Count; i++)
        {
            m_augendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
            // Clones of the lower number are appended after those of the upper, so they are
            // addressed by Count - 1.
            m_moveFlowerArray.Add(Instantiate(m_augendOneArray[i]));
            m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
            m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.SetParent(m_removeParent.transform);
        }

        // Correctness check for the ones column: (carried tens × 10) + flowers the child marked
        // must equal the total ones shown. For example, 7 + 5 = 12 needs one composed ten plus 2
        // marked flowers: 1×10 + 2 = 12.
        if ((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count) {
            // Too few. Example without a compose: total 12 and 9 marked, so clones 0 to 8 fly to
            // the marked slots and clones 9 to 11 become errors.
            m_currentTestIsCorrect = false;
            // Set again here because this branch waits on a delayed callback; input must stay
            // blocked until MoveErrorObject and Finish have run.
            m_duringAnimation = true;
            // With a composed ten, clones 0 to 9 fill its Pos1..Pos10 and shrink to 0.24, clones
            // from 10 on fly to marked slot i - 10, and anything past the modelled amount is an
            // error.
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                if (i < (m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count){
                    if (m_addendTenArray.Count - m_addendTen[m_currentTest] == 1 && i < 10){
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
                                                                        "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.24f, "y", 0.24f, "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).eulerAngles.z,
                                                                          "easeType", "linear", "time", 0.5));
                    } else if (m_addendTenArray.Count - m_addendTen[m_currentTest] == 1) {
                        // Marked slots are indexed from 0, so the eleventh clone lands on the
                        // first marked slot.
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, 
                                                                        "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", 
                                                                         m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                    } else {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, 
                                                                        "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", 
                                                                         m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                    }
                }else{
                    // Clones beyond the modelled amount drop to the path in MoveErrorObject.
                    m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                }
            }
            // An empty iTween.MoveTo on this object works as a timer: it fires MoveErrorObject
            // after 1 second, once the flower animations have had time to play.
            iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
        } else if ((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count) {
            m_currentTestIsCorrect = false;
            m_duringAnimation = true;
            // Example with a composed ten: total 12 and 5 marked give 15. Clones 0 to 9 fill the
            // bundle, clones 10 and 11 land on the first two marked slots, and marked slots 3 to 5
            // are errors.
            for (int i = 0; i < (m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count; i++)
            {
                // A ten was composed, but the ones total may still be under 10. In that case the
                // composed ten itself counts as an error and is added once, when i is 0.
                if (m_addendTenArray.Count - m_addendTen[m_currentTest] == 1){
                    // Example: total 6 with a composed ten and 2 marked. The bundle itself is an
                    // error, clones 0 and 1 land on the marked slots, and clones 2 to 5 go into
                    // the bundle's Pos3..Pos6 as errors.
                    if (m_moveFlowerArray.Count < 10){
                        if (i == 0){
                            m_errorFlowerArray.Add(m_addendTenArray[m_addendTenArray.Count - 1]);
                        }
                        if (i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count){
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, 
                                                                            "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", 
                                                                             m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                        } else if (i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count){
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
                                                                            "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.24f, "y", 0.24f, "easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).eulerAngles.z,
                                                                              "easeType", "linear", "time", 0.5));
                            m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                        }else if (i < m_clickFlowerArray.Count){
                            m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                        }
                    } else {
                        // Ten or more clones: the first ten fill the bundle, and the rest land on
                        // marked slots until the clones run out.
                        if (i < m_moveFlowerArray.Count){
                            if (i < 10){
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
                                                                                "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.24f, "y", 0.24f, "easeType", "linear", "time", 0.5));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).eulerAngles.z,
                                                                                  "easeType", "linear", "time", 0.5));
                            } else {
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, 
                                                                                "easeType", "linear", "time", 0.5));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", 
                                                                                 m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                            }
                        } else {
                            // Marked slots left over once every clone has landed are errors.
                            m_errorFlowerArray.Add(m_clickFlowerArray[i - 10]);
                        }
                    }
                }
                else if (i < m_moveFlowerArray.Count){
                    // No compose: clones land on marked slots one by one, and the extra marked
                    // slots become errors. Example: total 4 and 6 marked leave the 5th and 6th
                    // marked slots as errors.
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, 
                                                                    "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", 
                                                                     m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                } else {
                    // A marked slot with no clone to land on.
                    m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                }
            }
            iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
        } else {
            // Equal: every clone has a place. It fills the composed ten first if there is one,
            // then the marked slots.
            m_currentTestIsCorrect = true;
            // The same placement rule as the too-few branch, with no errors.
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                if (i < 10 && m_addendTenArray.Count - m_addendTen[m_currentTest] == 1){
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
                                                                    "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.24f, "y", 0.24f, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).eulerAngles.z,
                                                                      "easeType", "linear", "time", 0.5));
                }else if (m_addendTenArray.Count - m_addendTen[m_currentTest] == 1){
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, 
                                                                    "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", 
                                                                     m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                } else {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, 
                                                                    "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", 
                                                                     m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                }
            }
            // Judge
            if (m_clickFlowerArray.Count <10){
                // Fewer than 10 marked flowers means the remainder fits as a single digit, so the
                // digit buttons come up next. With 10 or more, the child has to compose another
                // ten first, so only the input lock is released.
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "ShowNumButton", "onCompleteTarget", gameObject));
            } else {
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "OnIsClick", "onCompleteTarget", gameObject));
            }
        }
    }

    #endregion

    #region TwoLevel
    /// <summary>
    /// Judges the tens count with the same three-way rule as ClickOneJudge. Here the carried term
    /// counts hundred bundles and flowers shrink to 0.15. The list is empty on entry because
    /// ShowFlowerButton cleared it after the ones step.
    /// </summary>
    private void ClickTenJudge(){
        for (int i = 0; i < m_addendTenArray.Count; i++)
        {
            m_addendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;
            // The clones include the ten composed in the ones step, which is still in
            // m_addendTenArray until ShowFlowerButton finishes tens.
            m_moveFlowerArray.Add(Instantiate(m_addendTenArray[i]));
            m_addendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
            m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
        }
        for (int i = 0; i < m_augendTenArray.Count; i++)
        {
            m_augendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;
            m_moveFlowerArray.Add(Instantiate(m_augendTenArray[i]));
            m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
            m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.SetParent(m_removeParent.transform);
        }
        // Same rule one column up: (carried hundreds × 10) + marked ten-flowers must equal the
        // tens total. That total already includes any ten composed from the ones column, because
        // it was appended to m_addendTenArray.
        if ((m_addendHundredArray.Count - m_addendHundred[m_currentTest])*10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count){
            // On levels 0 and 1 the carried term is always 0 (m_addendHundred is never assigned
            // and ComposeHundred has no collider), so the rule becomes marked == total. Example:
            // 47 + 5 with a composed ten gives 4 + 1 = 5 tens to mark.
            m_currentTestIsCorrect = false;
            m_duringAnimation = true;
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                if (i < (m_addendHundredArray.Count - m_addendHundred[m_currentTest])*10 + m_clickFlowerArray.Count){
                    if (m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1 && i <10) {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i+ 1).ToString()).position.x, 
                                                                        "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i+ 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
                        // Ten-flowers shrink to 0.15 to fit the hundred bundle's slots. Ones use
                        // 0.24 because the ten bundle's slots are a different size.
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i+ 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
                    }else if (m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1){
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, 
                                                                        "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", 
                                                                         m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                    }else{
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, 
                                                                        "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", 
                                                                         m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                    }
                } else {
                    m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                }
            }
            iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
        }else if ((m_addendHundredArray.Count - m_addendHundred[m_currentTest])*10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count){
            m_currentTestIsCorrect = false;
            m_duringAnimation = true;
            for (int i = 0; i < (m_addendHundredArray.Count - m_addendHundred[m_currentTest])*10 + m_clickFlowerArray.Count; i++){
                if (m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1){
                    if (m_moveFlowerArray.Count < 10){
                        if (i == 0){
                            m_errorFlowerArray.Add(m_addendHundredArray[m_addendHundredArray.Count- 1]);
                        }
                        if (i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count){
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, 
                                                                            "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", 
                                                                             m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                        } else if (i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count){
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
                                                                            "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).eulerAngles.z,
                                                                              "easeType", "linear", "time", 0.5));
                            m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                        }else if (i < m_clickFlowerArray.Count){
                            m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                        }
                    } else {
                        if (i < m_moveFlowerArray.Count){
                            if (i < 10){
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x,
                                                                                "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).eulerAngles.z,
                                                                                  "easeType", "linear", "time", 0.5));
                            } else {
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, 
                                                                                "easeType", "linear", "time", 0.5));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", 
                                                                                 m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                            }
                        } else {
                            m_errorFlowerArray.Add(m_clickFlowerArray[i - 10]);
                        }
                    }
                } else if (i < m_moveFlowerArray.Count){
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, 
                                                                    "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", 
                                                                     m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                } else {
                    m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                }
            }
            iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
        }else {
            m_currentTestIsCorrect = true;
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                if (i < 10 && m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1){
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i+ 1).ToString()).position.x, 
                                                                    "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i+ 1).ToString()).position.y, 
                                                                    "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 
                                                                      m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i+ 1).ToString()).eulerAngles.z, "easeType", "linear", "time", 0.5));
                }else if (m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1){
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, 
                                                                    "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", 
                                                                     m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                } else {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, 
                                                                    "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", 
                                                                     m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                }
            }
            // On levels 0 and 1 the tens total is at most 9 (a tempNumber of at most 8 plus one
            // carried ten), so a correct count there always goes to ShowNumButton.
            if (m_clickFlowerArray.Count < 10){
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "ShowNumButton", "onCompleteTarget", gameObject));
            } else {
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "OnIsClick", "onCompleteTarget", gameObject));
            }
        }
    }

    #endregion

    #region ThreeLevel
    /// <summary>
    /// Judges the hundreds count. Clones of every bundle are compared with the marked slots, with
    /// no composing and hence no carried term.
    /// </summary>
    private void ClickHundredJudge(){
        for (int i = 0; i < m_addendHundredArray.Count; i++)
        {
            m_addendHundredArray[i].GetComponent<SpriteRenderer>().enabled = false;
            m_moveFlowerArray.Add(Instantiate(m_addendHundredArray[i]));
            m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
            m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
        }
        for (int i = 0; i < m_augendHundredArray.Count; i++)
        {
            m_augendHundredArray[i].GetComponent<SpriteRenderer>().enabled = false;
            m_moveFlowerArray.Add(Instantiate(m_augendHundredArray[i]));
            m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
            m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.SetParent(m_removeParent.transform);
        }
        // The hundreds column can never be composed further, so the only rule is marked flowers ==
        // hundred bundles.
        if (m_clickFlowerArray.Count < m_moveFlowerArray.Count){
            // Too few: clones land on the marked slots, the rest become errors, and MoveMoreClick
            // follows.
            m_currentTestIsCorrect = false;
            m_duringAnimation = true;
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                if (i < m_clickFlowerArray.Count){
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, 
                                                                    "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", 
                                                                     m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                }else {
                    m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                }
            }
            // In the hundreds column, too few marked flowers goes through MoveMoreClick and too
            // many through MoveLessClick. Both destroy the animated copies before the shared error
            // sequence runs.
            iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveMoreClick", "onCompleteTarget", gameObject));
        } else if (m_clickFlowerArray.Count > m_moveFlowerArray.Count){
            // Too many: clones land on the first marked slots, the extra marked slots become
            // errors, and MoveLessClick follows.
            m_currentTestIsCorrect = false;
            m_duringAnimation = true;
            for (int i =0; i < m_clickFlowerArray.Count; i++)
            {
                if (i < m_moveFlowerArray.Count){
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, 
                                                                    "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", 
                                                                     m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                } else {
                    m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                }
            }
            iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveLessClick", "onCompleteTarget", gameObject));

        } else {
            // Equal: every clone lands on a marked slot.
            m_currentTestIsCorrect = true;
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, 
                                                                "easeType", "linear", "time", 0.5));
                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", 
                                                                 m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
            }
            // With the generated problems the hundreds total is at most 9: hundreds digits summing
            // to at most 8, plus one composed bundle. A correct count here therefore goes to
            // ShowNumButton.
            if (m_clickFlowerArray.Count < 10){
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "ShowNumButton", "onCompleteTarget", gameObject));
            }else {
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "OnIsClick", "onCompleteTarget", gameObject));
            }
        }
    }
    #endregion
    // ShowNumButton be more 10
    private void OnIsClick(){
        // Ends a chain without showing keypads. The child must press a compose button first,
        // because ten or more flowers are still marked.
        m_duringAnimation = false;
    }
    /// <summary>
    /// Hundreds too-few follow-up: removes the clones that landed, lights those marked slots with
    /// the colored bundle sprite, then hands over to MoveErrorObject. The unmatched clones stay
    /// alive in m_errorFlowerArray and drop to the path.
    /// </summary>
    private void MoveMoreClick(){
        for (int i = 0; i < m_clickFlowerArray.Count; i++)
        {
            // Loops over m_clickFlowerArray.Count here; this branch is only reached when that
            // count is below m_moveFlowerArray.Count, so every index is valid.
            Destroy(m_moveFlowerArray[i]);
        }
        for (int i = 0; i < m_clickFlowerArray.Count; i++)
        {
            // Hundreds slots show color by sprite swap, not by a color child.
            m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
        }
        // Only the two working lists are emptied; m_errorFlowerArray keeps its references for
        // MoveErrorObject.
        m_moveFlowerArray.Clear();
        m_clickFlowerArray.Clear();
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
    }
    /// <summary>
    /// Hundreds too-many follow-up: every clone is destroyed, and only the slots a clone reached
    /// are lit. The extra marked slots keep the plain sprite and are already in m_errorFlowerArray.
    /// </summary>
    private void MoveLessClick(){
        for (int i = 0; i < m_moveFlowerArray.Count; i++)
        {
            Destroy(m_moveFlowerArray[i]);
        }
        // Loops over m_moveFlowerArray.Count; this branch is only reached when that count is below
        // m_clickFlowerArray.Count, so every index is valid.
        for (int i = 0; i < m_moveFlowerArray.Count; i++)
        {
            // Lights only as many marked slots as there were clones.
            m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
        }
        // Cleared before MoveErrorObject, which reads m_errorFlowerArray only.
        m_moveFlowerArray.Clear();
        m_clickFlowerArray.Clear();
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
    }
    /// <summary>
    /// Called only after a correct count. This is the step where the child types the carry and sum
    /// digits.
    /// </summary>
    private void ShowNumButton(){
        // Keypads need input, so the lock is released here.
        m_duringAnimation = false;
        // Red, when number is wrong， don't show red border
        for (int i = 0; i < m_clickFlowerArray.Count; i++)
        {
            // Marked flowers were hidden in MouseDown and are lit now that the count is accepted;
            // the clones that covered them are destroyed below.
            if (m_clickNum <= 2) {
                m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            } else {
                m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
            }
        }
        // A composed bundle is colored only while its own column is being answered.
        if (m_addendTenArray.Count > m_addendTen[m_currentTest] && m_clickNum == 1) {
            m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
        } 
        if (m_addendHundredArray.Count > m_addendHundred[m_currentTest] && m_clickNum == 2){
            m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
        }
        // Destroy trans image
        for (int i = 0; i < m_moveFlowerArray.Count; i++)
        {
            Destroy(m_moveFlowerArray[i]);
        }
        // Input , ButtonBoxUp
        if ((m_currentLevel < 2 && m_clickNum == 1) || (m_currentLevel > 1 && m_clickNum < 3)){
            // The carry keypad appears for the ones step on every level and for the tens step on
            // three-digit levels; the hundreds step has no carry.
            m_whiteBox.transform.Find("ButtonBoxUp").gameObject.SetActive(true);
        }
        // The sum keypad is shown on every step.
        m_whiteBox.transform.Find("ButtonBoxDown").gameObject.SetActive(true);
        // Ones step: ComposeTen is hidden, the tens CarryBit and the ones WhiteBox are shown, and
        // both ones inputs are armed.
        if (m_clickNum == 1){
            m_composeTen.SetActive(false);
            m_ten.transform.Find("CarryBit").gameObject.SetActive(true);
            m_one.transform.Find("WhiteBox").gameObject.SetActive(true);
            // Input
            m_whiteBox.transform.Find("InputBoxCarryOne").gameObject.SetActive(true);
            // An armed input shows only its dotted line and text area; JudgeInputNun swaps
            // DottedLine for Box once a digit arrives.
            m_whiteBox.transform.Find("InputBoxCarryOne").GetComponent<SpriteRenderer>().enabled = false;
            m_whiteBox.transform.Find("InputBoxCarryOne").Find("DottedLine").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxCarryOne").Find("TextBox").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxCarryOne").Find("Box").gameObject.SetActive(false);
            // The keypad guide slides to line up with the input it fills.
            m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").position = new Vector3(m_whiteBox.transform.Find("InputBoxCarryOne").position.x, 
                                                                                            m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").position.y, 0);
            m_whiteBox.transform.Find("InputBoxOne").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxOne").GetComponent<SpriteRenderer>().enabled = false;
            m_whiteBox.transform.Find("InputBoxOne").Find("DottedLine").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxOne").Find("TextBox").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxOne").Find("Box").gameObject.SetActive(false);
            m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position = new Vector3(m_whiteBox.transform.Find("InputBoxOne").position.x, 
                                                                                                m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position.y, 0);
        } else if (m_clickNum == 2) {
            // Tens step: the carry input exists only on three-digit levels, and ComposeHundred is
            // hidden there too.
            m_ten.transform.Find("WhiteBox").gameObject.SetActive(true);
            if (m_currentLevel > 1) {
                m_composeHundred.SetActive(false);
                m_whiteBox.transform.Find("InputBoxCarryTen").gameObject.SetActive(true);
                m_whiteBox.transform.Find("InputBoxCarryTen").GetComponent<SpriteRenderer>().enabled = false;
                m_whiteBox.transform.Find("InputBoxCarryTen").Find("DottedLine").gameObject.SetActive(true);
                m_whiteBox.transform.Find("InputBoxCarryTen").Find("TextBox").gameObject.SetActive(true);
                m_whiteBox.transform.Find("InputBoxCarryTen").Find("Box").gameObject.SetActive(false);

                m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").position = new Vector3(m_whiteBox.transform.Find("InputBoxCarryTen").position.x, 
                                                                                                m_whiteBox.transform.Find("ButtonBoxUp").Find("GuideUp").position.y, 0);
            }
            // CarryBit on hundreds marks where a carried hundred would show.
            m_hundred.transform.Find("CarryBit").gameObject.SetActive(true);

            m_whiteBox.transform.Find("InputBoxTen").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxTen").GetComponent<SpriteRenderer>().enabled = false;
            m_whiteBox.transform.Find("InputBoxTen").Find("DottedLine").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxTen").Find("TextBox").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxTen").Find("Box").gameObject.SetActive(false);
            m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position = new Vector3(m_whiteBox.transform.Find("InputBoxTen").position.x, 
                                                                                                m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position.y, 0);
        } else {
            // Hundreds step: only the sum input, with no carry.
            m_hundred.transform.Find("WhiteBox").gameObject.SetActive(true);

            m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxHundred").GetComponent<SpriteRenderer>().enabled = false;
            m_whiteBox.transform.Find("InputBoxHundred").Find("DottedLine").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxHundred").Find("TextBox").gameObject.SetActive(true);
            m_whiteBox.transform.Find("InputBoxHundred").Find("Box").gameObject.SetActive(false);
            m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position = new Vector3(m_whiteBox.transform.Find("InputBoxHundred").position.x, 
                                                                                                m_whiteBox.transform.Find("ButtonBoxDown").Find("GuideDown").position.y, 0);
        }
    }

    /// <summary>
    /// Takes one keypad digit, the pressed key's name "0" to "9", for the current column and writes
    /// it into the carry or sum field. Once every required field of that column is filled, the
    /// column is judged: ShowFlowerButton on success, SetErrorNum otherwise.
    /// </summary>
    private void JudgeInputNun(GameObject buttonName){
        // Released so the other keypad can still be used.
        m_duringAnimation = false;
        // Hides the whole button row the pressed key belongs to, so each row accepts one digit per
        // step.
        buttonName.transform.parent.gameObject.SetActive(false);
        // Ones step example: 7 + 5 with a composed ten leaves 2 marked flowers, so the expected
        // entries are sum 2 and carry 1. Neither order of typing matters, since judging waits for
        // both.
        if (m_clickNum == 1){
            // The carry entry goes into CarryNumOne, above the tens column.
            if (buttonName.transform.parent.name == "ButtonBoxUp"){
                m_whiteBox.transform.Find("InputBoxCarryOne").Find("DottedLine").gameObject.SetActive(false);
                m_whiteBox.transform.Find("InputBoxCarryOne").Find("Box").gameObject.SetActive(true);
                m_whiteBox.transform.Find("CarryNumOne").GetComponent<TextMesh>().text = buttonName.name;
            } 
            if (buttonName.transform.parent.name == "ButtonBoxDown"){
                m_whiteBox.transform.Find("InputBoxOne").Find("DottedLine").gameObject.SetActive(false);
                m_whiteBox.transform.Find("InputBoxOne").Find("Box").gameObject.SetActive(true);
                m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text = buttonName.name;
            }
            // Judge once both numbers have been entered
            if (m_whiteBox.transform.Find("CarryNumOne").GetComponent<TextMesh>().text != string.Empty && 
                m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text != string.Empty)
            {
                // The input number is right,enter the next step
                if (m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text == m_clickFlowerArray.Count.ToString()){
                    // The expected carry is the number of tens composed in this test: current ten
                    // count minus the tens the problem started with. It comes out as 0 or 1,
                    // because composing disables the button.
                    if (m_whiteBox.transform.Find("CarryNumOne").GetComponent<TextMesh>().text == (m_addendTenArray.Count - m_addendTen[m_currentTest]).ToString()){
                        ShowFlowerButton();
                        // Error instructions 
                    }else {
                        SetErrorNum();
                    }
                    // Two input numbers are not right,Error instructions
                }else {
                    SetErrorNum();
                }
            } 
        } else if (m_clickNum == 2){
            // The tens carry entry, accepted only where ButtonBoxUp is shown, which is on
            // three-digit levels.
            if (buttonName.transform.parent.name == "ButtonBoxUp"){
                m_whiteBox.transform.Find("InputBoxCarryTen").Find("DottedLine").gameObject.SetActive(false);
                m_whiteBox.transform.Find("InputBoxCarryTen").Find("Box").gameObject.SetActive(true);
                m_whiteBox.transform.Find("CarryNumTen").GetComponent<TextMesh>().text = buttonName.name;
            } 
            if (buttonName.transform.parent.name == "ButtonBoxDown"){
                m_whiteBox.transform.Find("InputBoxTen").Find("DottedLine").gameObject.SetActive(false);
                m_whiteBox.transform.Find("InputBoxTen").Find("Box").gameObject.SetActive(true);
                m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text = buttonName.name;
            }

            // The tens carry box exists only on the hundreds levels (level above 1). Lower levels
            // check just the sum digit, in the branch below.
            if (m_currentLevel > 1 && m_whiteBox.transform.Find("CarryNumTen").GetComponent<TextMesh>().text != string.Empty && 
                m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text != string.Empty)
            {
                // Example: tens total 13 with a composed hundred leaves 3 marked, so the entries
                // must be sum 3 and carry 1.
                if (m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text == m_clickFlowerArray.Count.ToString()){
                    if (m_whiteBox.transform.Find("CarryNumTen").GetComponent<TextMesh>().text == (m_addendHundredArray.Count - m_addendHundred[m_currentTest]).ToString()){
                        ShowFlowerButton();
                    }else{
                        SetErrorNum();
                    }
                } else {
                    SetErrorNum();
                }
            } else if (m_currentLevel <= 1){
                // Judged on the single sum digit as soon as it is typed.
                if (m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text == m_clickFlowerArray.Count.ToString()){
                    ShowFlowerButton();
                } else {
                    SetErrorNum();
                }
            }   
        } else {
            // Hundreds step: one digit, judged at once against the marked count.
            m_whiteBox.transform.Find("InputBoxHundred").Find("DottedLine").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputBoxHundred").Find("Box").gameObject.SetActive(true);
            m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text = buttonName.name;
            if (m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text == m_clickFlowerArray.Count.ToString()){
                ShowFlowerButton();
            } else {
                SetErrorNum();
            }
        }
    }

    // Move the whitebox and the error objects
    private void MoveErrorObject()
    {
        // Error path: the board slides up, the error objects drop down to the path, and Finish
        // plays the failure sequence.
        m_duringAnimation = true;
        // The board rises to y 3.5 and the flower root to y 4, clearing the view for the falling
        // errors.
        iTween.MoveTo(m_fixedParent, iTween.Hash("y", 3.5f, "easeType", "linear", "time", 0.5));
        iTween.MoveTo(m_removeParent, iTween.Hash("y", 4, "easeType", "linear", "time", 0.5));
        // Every error object drops to just above the top of the walking path.
        for (int i = 0; i < m_errorFlowerArray.Count; i++)
        {
            // With one or two errors in the ones column, flowers whose names are slots 1, 2, 11 or
            // 12 get a half-height lift.
            if (m_errorFlowerArray.Count < 3 && m_clickNum == 1){
                if (m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2" || m_errorFlowerArray[i].name == "11" 
                    || m_errorFlowerArray[i].name == "12") {
                    iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_errorFlowerArray[0].GetComponent<Renderer>().bounds.size.y/2 + 
                                                                     m_walkingPath.GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5));
                } else {
                    iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y, "easeType", 
                                                                     "linear", "time", 0.5));
                }
            } else {
                iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y, "easeType", 
                                                                 "linear", "time", 0.5));
            }
        }
        // The path rises from the -7.5 set in BuildSectionUI.
        iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5));
        if (ResourceManager.Instance.isTablet) {
            ChangeiOSConfirmButton(false);
        }

        // Every route here has set m_currentTestIsCorrect to false, so Finish takes its failure
        // branch after 1 s.
        iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "Finish", "onCompleteTarget", gameObject));
    }

    // Error return 
    private void SetErrorNum(){
        // Starts the digit correction chain SetErrorNum, ShowErrorNum, MoveErrorNum, CompareNum,
        // MoveErrorObject, Finish, where each step is a timed iTween callback.
        m_duringAnimation = true;
        m_currentTestIsCorrect = false;
        // tempStart is replaced by m_clickFlowerArray below, and tempEnd gets at most the carry
        // marker.
        List<GameObject> tempStart = new List<GameObject>();
        List<GameObject> tempEnd = new List<GameObject>();
        // Builds the correct digits as blue clones and links them with lines to the flowers they
        // count, so the child can compare them with what they entered.
        m_sumNum = Instantiate(m_whiteBox.transform.Find("SumOneNum").gameObject);
        m_sumNum.name = "SumNum";
        // The correct sum digit is the marked count, the same value JudgeInputNun checked.
        m_sumNum.GetComponent<TextMesh>().text = m_clickFlowerArray.Count.ToString();
        m_sumNum.GetComponent<TextMesh>().color = Color.blue;
        m_sumNum.transform.localScale = new Vector3(1, 1, 1);
        if (m_clickNum == 1){
            // The answered column fades to half alpha so the blue lines and digits stand out.
            m_one.transform.Find("Up").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            m_one.transform.Find("Down").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            m_one.transform.Find("WhiteBox").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            // With flowers marked, the digit sits near the bottom of the upper area; with Zero, at
            // the lower area's position.
            if (m_clickFlowerArray.Count > 0) {
                m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x, 
                                                          m_one.transform.Find("Up").position.y - m_oY/2 + 0.5f, 0);
            } else {
                m_sumNum.transform.position = new Vector3(m_one.transform.Find("Up").position.x, 
                                                          m_one.transform.Find("Down").position.y, 0);
            }
            // The carry digit is always built on the ones step, so CompareNum can use m_carryNum
            // there.
            m_carryNum = Instantiate(m_whiteBox.transform.Find("CarryNumOne").gameObject);
            m_carryNum.name = "CarryNum";
            // The correct carry is derived the same way it is checked in JudgeInputNun.
            m_carryNum.GetComponent<TextMesh>().text = (m_addendTenArray.Count - m_addendTen[m_currentTest]).ToString();
            m_carryNum.GetComponent<TextMesh>().color = Color.blue;
            // Placed 0.35 inside the tens Up area's right edge, level with CarryBit.
            m_carryNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x + m_tX/2 - 0.35f, m_ten.transform.Find("CarryBit").position.y, 0);
            // One line runs from the CarryBit marker to the carry digit.
            tempEnd.Add(m_ten.transform.Find("CarryBit").gameObject);
            m_carryNum.transform.localScale = new Vector3(1, 1, 1);
            // Digits stay hidden until ShowErrorNum, so the lines appear first.
            m_carryNum.SetActive(false);
            // Only the input frames are hidden; the typed digits stay in their fields for
            // CompareNum.
            m_whiteBox.transform.Find("InputBoxOne").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputBoxCarryOne").gameObject.SetActive(false);
            drawBundleLines(tempEnd, m_carryNum);
        } else if (m_clickNum == 2){
            m_ten.transform.Find("Up").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            m_ten.transform.Find("Down").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            m_ten.transform.Find("WhiteBox").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);

            if (m_clickFlowerArray.Count > 0) {
                m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x, 
                                                          m_ten.transform.Find("Up").position.y - m_oY/2 + 0.5f, 0);
            } else {
                m_sumNum.transform.position = new Vector3(m_ten.transform.Find("Up").position.x, m_ten.transform.Find("Down").position.y, 0);
            }
            m_whiteBox.transform.Find("InputBoxTen").gameObject.SetActive(false);
            // The tens carry exists only on three-digit levels, matching JudgeInputNun.
            if (m_currentLevel > 1){
                m_carryNum = Instantiate(m_whiteBox.transform.Find("CarryNumOne").gameObject);
                m_carryNum.name = "CarryNum";
                m_carryNum.GetComponent<TextMesh>().text = (m_addendHundredArray.Count - m_addendHundred[m_currentTest]).ToString();
                m_carryNum.GetComponent<TextMesh>().color = Color.blue;
                m_carryNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x + m_hX/2 - 0.35f, m_hundred.transform.Find("CarryBit").position.y, 0);
                tempEnd.Add(m_hundred.transform.Find("CarryBit").gameObject);
                m_carryNum.transform.localScale = new Vector3(1, 1, 1);
                m_carryNum.SetActive(false);
                m_whiteBox.transform.Find("InputBoxCarryTen").gameObject.SetActive(false);
                drawBundleLines(tempEnd, m_carryNum);
            }
        } else {
            // Hundreds step: sum only, with no carry.
            m_hundred.transform.Find("Up").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            m_hundred.transform.Find("Down").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
            m_hundred.transform.Find("WhiteBox").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);

            if (m_clickFlowerArray.Count > 0) {
                m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x, 
                                                          m_hundred.transform.Find("Up").position.y - m_oY/2 + 0.5f, 0);
            } else {
                m_sumNum.transform.position = new Vector3(m_hundred.transform.Find("Up").position.x, 
                                                          m_hundred.transform.Find("Down").position.y, 0);
            }
            m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(false);
        }
        // tempStart now refers to the same list as m_clickFlowerArray, so each marked flower gets
        // a line to the sum digit.
        tempStart = m_clickFlowerArray;
        m_sumNum.SetActive(false);
        drawBundleLines(tempStart, m_sumNum);
        // ShowErrorNum follows after 0.25 s.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.25f, "oncomplete", "ShowErrorNum", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// Reveals the blue digits and parents them under m_removeParent, so NewTest deletes them with
    /// the test.
    /// </summary>
    private void ShowErrorNum(){
        m_sumNum.SetActive(true);
        m_sumNum.transform.SetParent(m_removeParent.transform);
        // m_carryNum may never have been set, or may point at an object destroyed by an earlier
        // NewTest; Unity's bool test is false in both cases.
        if (m_carryNum){
            m_carryNum.SetActive(true);
            m_carryNum.transform.SetParent(m_removeParent.transform);
        }
        // MoveErrorNum follows after 0.5 s.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorNum", "onCompleteTarget", gameObject));
    }
    // MoveTo Whitebox
    private void MoveErrorNum(){
        // Each blue digit flies to 0.5 left of its white box field, beside the child's entry.
        if (m_clickNum == 1){
            iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("SumOneNum").position.x - 0.5f, "y", m_whiteBox.transform.Find("SumOneNum").position.y, 
                                                "easeType", "linear", "time", 0.5));
            iTween.MoveTo(m_carryNum, iTween.Hash("x", m_whiteBox.transform.Find("CarryNumOne").position.x - 0.5f, "y", 
                                                  m_whiteBox.transform.Find("CarryNumOne").position.y, "easeType", "linear", "time", 0.5));
        } else if (m_clickNum == 2) {
            iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("SumTenNum").position.x - 0.5f, "y", m_whiteBox.transform.Find("SumTenNum").position.y, "easeType", 
                                                "linear", "time", 0.5));
            if (m_currentLevel > 1){
                iTween.MoveTo(m_carryNum, iTween.Hash("x", m_whiteBox.transform.Find("CarryNumTen").position.x - 0.5f, "y", 
                                                      m_whiteBox.transform.Find("CarryNumTen").position.y, "easeType", "linear", "time", 0.5));
            }
        } else {
            iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("SumHundredNum").position.x - 0.5f, "y", m_whiteBox.transform.Find("SumHundredNum").position.y, 
                                                "easeType", "linear", "time", 0.5));
        }
        // The lines are removed once the digits leave their start points.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        // CompareNum follows after 0.5 s.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "CompareNum", "onCompleteTarget", gameObject));
    }
    private void CompareNum(){
        // SetErrorNum runs only after at least one entry failed, so at least one blue digit here
        // turns red and joins the error objects.
        if (m_clickNum == 1){
            // A correct digit snaps into its box in green. A wrong one turns red and joins the
            // error objects that drop to the path.
            if (m_sumNum.GetComponent<TextMesh>().text == m_whiteBox.transform.Find("SumOneNum").GetComponent<TextMesh>().text){
                iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("SumOneNum").position.x, "y", m_whiteBox.transform.Find("SumOneNum").position.y, 
                                                    "easeType", "linear", "time", 0.25));
                // A match snaps the digit into the field in dark green.
                m_sumNum.GetComponent<TextMesh>().color = new Color(0, 0.5f , 0 ,1);
            } else {
                m_sumNum.GetComponent<TextMesh>().color = Color.red;
                m_errorFlowerArray.Add(m_sumNum);
            }

            if (m_carryNum.GetComponent<TextMesh>().text == m_whiteBox.transform.Find("CarryNumOne").GetComponent<TextMesh>().text){
                iTween.MoveTo(m_carryNum, iTween.Hash("x", m_whiteBox.transform.Find("CarryNumOne").position.x, "y", m_whiteBox.transform.Find("CarryNumOne").position.y, 
                                                      "easeType", "linear", "time", 0.25));
                m_carryNum.GetComponent<TextMesh>().color = new Color(0, 0.5f , 0, 1);
            } else {
                m_carryNum.GetComponent<TextMesh>().color = Color.red;
                m_errorFlowerArray.Add(m_carryNum);
            }
        } else if (m_clickNum == 2){
            if (m_sumNum.GetComponent<TextMesh>().text == m_whiteBox.transform.Find("SumTenNum").GetComponent<TextMesh>().text){
                iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("SumTenNum").position.x, "y", m_whiteBox.transform.Find("SumTenNum").position.y, 
                                                    "easeType", "linear", "time", 0.25));
                m_sumNum.GetComponent<TextMesh>().color = new Color(0, 0.5f , 0, 1);
            } else {
                m_sumNum.GetComponent<TextMesh>().color = Color.red;
                m_errorFlowerArray.Add(m_sumNum);
            }

            if (m_currentLevel > 1){
                if (m_carryNum.GetComponent<TextMesh>().text == m_whiteBox.transform.Find("CarryNumTen").GetComponent<TextMesh>().text){
                    // On the tens step the carry comes to rest 0.4 left of its field.
                    iTween.MoveTo(m_carryNum, iTween.Hash("x", m_whiteBox.transform.Find("CarryNumTen").position.x - 0.4f, "y", m_whiteBox.transform.Find("CarryNumTen").position.y, 
                                                          "easeType", "linear", "time", 0.5));
                    m_carryNum.GetComponent<TextMesh>().color = new Color(0, 0.5f , 0 ,1); 
                } else {
                    m_carryNum.GetComponent<TextMesh>().color = Color.red;
                    m_errorFlowerArray.Add(m_carryNum);
                }
            }
        } else {
            if (m_sumNum.GetComponent<TextMesh>().text == m_whiteBox.transform.Find("SumHundredNum").GetComponent<TextMesh>().text){
                iTween.MoveTo(m_sumNum, iTween.Hash("x", m_whiteBox.transform.Find("SumHundredNum").position.x, "y", m_whiteBox.transform.Find("SumHundredNum").position.y, 
                                                    "easeType", "linear", "time", 0.25));
                m_sumNum.GetComponent<TextMesh>().color = new Color(0, 0.5f , 0 ,1);
            } else {
                m_sumNum.GetComponent<TextMesh>().color = Color.red;
                m_errorFlowerArray.Add(m_sumNum);
            }
        }

        // After 0.75 s the usual failure sequence runs.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));

    }
    // Put flower,Enter new frmae
    private void ShowFlowerButton(){
        // Opens the next column after a correct entry. The lock is released, the compose flag is
        // cleared so the next column's slots start at 1, and both working lists are emptied for
        // the next judge. m_clickNum is the column just finished.
        m_duringAnimation = false;
        m_clickComposeButton = false;
        m_moveFlowerArray.Clear();
        m_clickFlowerArray.Clear();

        // m_clickNum 0 puts the board back to its opening ones step: ones shown, tens and hundreds
        // hidden, root position restored, ComposeTen shown and the other compose buttons hidden.
        if (m_clickNum == 0) {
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
            // Same root x as BuildSectionUI uses for the level.
            if (m_currentLevel < 2) {
                m_fixedParent.transform.position = new Vector3(-m_hX /2 -m_tX /2 - m_oX/2, 0, 0);
            } else {
                m_fixedParent.transform.position = new Vector3(-m_tX /2 - m_oX/2, 0, 0);
            }
            m_composeTen.SetActive(true);
            m_composeTen.GetComponent<BoxCollider2D>().enabled = true;
            m_composeTen.GetComponent<OnMouseAction>().enabled = true;
            m_composeHundred.SetActive(false);
            m_composeHundred.GetComponent<BoxCollider2D>().enabled = true;
            m_composeHundred.GetComponent<OnMouseAction>().enabled = true;
            m_composeThousand.SetActive(false);
            m_composeThousand.GetComponent<BoxCollider2D>().enabled = true;
            m_composeThousand.GetComponent<OnMouseAction>().enabled = true;

        } else if (m_clickNum == 1) {
            // Ones finished: the ones inputs are hidden and the yellow marker moves to tens.
            m_whiteBox.transform.Find("InputBoxCarryOne").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputBoxOne").gameObject.SetActive(false);
            m_whiteBox.transform.Find("YellowBox").position = new Vector3(m_whiteBox.transform.Find("AddendTenNum").position.x, 
                                                                          m_whiteBox.transform.Find("YellowBox").position.y, 0);
            // The composed ten gets its color if it had not yet been colored.
            if (m_addendTenArray.Count > m_addendTen[m_currentTest]) {
                m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }
            if (m_currentLevel > 1) {
                // ComposeHundred appears only on three-digit levels, for the tens step.
                m_composeHundred.SetActive(true);
            }
            // ComposeTen can't be used after the ones step.
            m_composeTen.GetComponent<BoxCollider2D>().enabled = false;
            m_composeTen.GetComponent<OnMouseAction>().enabled = false;
            m_one.transform.Find("Up").gameObject.SetActive(false);
            m_one.transform.Find("Down").gameObject.SetActive(false);
            m_one.transform.Find("WhiteBox").gameObject.SetActive(false);

            m_ten.transform.Find("CarryBit").gameObject.SetActive(false);
            // The tens column becomes the active one with its slots, Zero and Flower shown.
            m_ten.transform.Find("Up").gameObject.SetActive(true);
            m_ten.transform.Find("Down").gameObject.SetActive(true);
            m_ten.transform.Find("Zero").gameObject.SetActive(true);
            m_ten.transform.Find("Flower").gameObject.SetActive(true);
        } else if (m_clickNum == 2) {
            // Tens finished: the composed hundred is colored if there is one.
            if (m_addendHundredArray.Count > m_addendHundred[m_currentTest]) {
                m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }
            if (m_addendTenArray.Count > m_addendTen[m_currentTest]){
                // The composed ten from the ones step is removed once the tens column is accepted.
                Destroy(m_addendTenArray[m_addendTenArray.Count - 1]);
            }
            // Tens inputs and frames are hidden for good.
            m_whiteBox.transform.Find("InputBoxTen").gameObject.SetActive(false);
            m_ten.transform.Find("WhiteBox").gameObject.SetActive(false);
            m_hundred.transform.Find("CarryBit").gameObject.SetActive(false);
            m_ten.transform.Find("Up").gameObject.SetActive(false);
            m_ten.transform.Find("Down").gameObject.SetActive(false);

            // On levels 0–1, the tens column is the last one, so the test ends here.
            if (m_currentLevel < 2) {
                // Enter Next step form one Level
                m_duringAnimation = true;
                // Two-digit levels end here with the success exit.
                if (ResourceManager.Instance.isTablet) {
                    ChangeiOSConfirmButton(false);
                }
                m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(false);
                // The same slide-up as MoveErrorObject, but with no falling errors.
                iTween.MoveTo(m_fixedParent, iTween.Hash("y", 3.5f, "easeType", "linear", "time", 0.5));
                iTween.MoveTo(m_removeParent, iTween.Hash("y", 4, "easeType", "linear", "time", 0.5));
                // Finish runs when the path's move completes, with m_currentTestIsCorrect still
                // true from ClickTenJudge.
                iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
            } else {
                // Three-digit levels move the marker to hundreds and open the hundreds column.
                m_whiteBox.transform.Find("InputBoxCarryTen").gameObject.SetActive(false);
                m_whiteBox.transform.Find("YellowBox").position = new Vector3(m_whiteBox.transform.Find("AddendHundredNum").position.x, 
                                                                              m_whiteBox.transform.Find("YellowBox").position.y, 0);
                m_composeHundred.GetComponent<BoxCollider2D>().enabled = false; 
                m_composeHundred.GetComponent<OnMouseAction>().enabled = false;
                // The hundreds column becomes active with its slots, Zero and Flower.
                m_hundred.transform.Find("Up").gameObject.SetActive(true);
                m_hundred.transform.Find("Down").gameObject.SetActive(true);
                m_hundred.transform.Find("Zero").gameObject.SetActive(true);
                m_hundred.transform.Find("Flower").gameObject.SetActive(true);

            }
        } else {
            // Hundreds finished: the lock is set for the success exit.
            m_duringAnimation = true;
            if (ResourceManager.Instance.isTablet) {
                ChangeiOSConfirmButton(false);
            }
            m_hundred.transform.Find("Up").gameObject.SetActive(false);
            m_hundred.transform.Find("Down").gameObject.SetActive(false);
            m_whiteBox.transform.Find("InputBoxHundred").gameObject.SetActive(false);
            // third level whitebox dispear
            m_whiteBox.transform.Find("YellowBox").gameObject.SetActive(false);
            m_hundred.transform.Find("WhiteBox").gameObject.SetActive(false);
            m_hundred.transform.Find("CarryBit").gameObject.SetActive(false);
            // The board and the flowers rise, and the path follows.
            iTween.MoveTo(m_fixedParent, iTween.Hash("y", 3.5f, "easeType", "linear", "time", 0.5));
            iTween.MoveTo(m_removeParent, iTween.Hash("y", 4, "easeType", "linear", "time", 0.5));
            // Finish runs when the path's move completes.
            iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
        }

    }
    /// <summary>
    /// Draws one blue VectorLine from each start object to the end digit and keeps it in ListLines
    /// for MoveErrorNum to destroy. The end point is offset by the digit's kind, which is told
    /// apart by the names "CarryNum" and "SumNum" set in SetErrorNum.
    /// </summary>
    private void drawBundleLines(List<GameObject>tempStart, GameObject tempEnd){
        // end's position offset
        float tempX = 0;
        float tempY = 0;
        // carryNum start point'Position bias = tempX 
        if (tempEnd.name == "CarryNum") {
            tempX = -0.35f;
            tempY = 0;
        } else {
            // sumNum 
            tempX = 0;
            tempY = -0.4f;
        }
        // An empty start list draws no lines, as happens after Zero.
        for (int i = 0; i < tempStart.Count; i++)
        {
            if (tempEnd.name == "SumNum" && m_clickNum == 1){
                // Ones-column flowers start their line at their child "Pos"; other starts use the
                // object's origin.
                linePoints[0] = new Vector2(tempStart[i].transform.Find("Pos").position.x, tempStart[i].transform.Find("Pos").position.y);
            } else {
                // Other starts (tens and hundreds slots, CarryBit markers) use their own origin.
                linePoints[0] = new Vector2(tempStart[i].transform.position.x , tempStart[i].transform.position.y);
            }

            // End point is the digit's position plus the offset chosen above.
            linePoints[1] = new Vector2(tempEnd.transform.position.x + tempX, tempEnd.transform.position.y + tempY);
            // Each line uses p_defaultMaterial and a width of 0.05.
            line = new VectorLine("Line",linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(Color.blue);
            line.Draw();
            // Kept so MoveErrorNum can destroy every line in one call.
            ListLines.Add(line);
        }     
        // Raises the Vectrosity canvas to sort order 7 so the lines draw above the sprites. It is
        // changed only once, while the order is still below 7.
        if ((bool)GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 7){
            GameObject VectorCanvasTemp = GameObject.Find("VectorCanvas");
            VectorCanvasTemp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            VectorCanvasTemp.GetComponent<Canvas>().sortingOrder = 7;
        }
    }

}
