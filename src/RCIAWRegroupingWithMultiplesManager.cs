/*
 * Runs a column-addition exercise. A three-digit upper number and a two-digit lower number are
 * shown as coloured pieces, and the child answers one column at a time, ones first.
 * InitGameVariables draws every question up front, and BuildSectionUI lays out the current one
 * under two parent objects that NewTest destroys. MouseActions previews and commits a slot count
 * or a carry. A chain of coroutines and iTween completion callbacks then runs MoveAddendNum,
 * MoveAugendNum, the column's judge, and then ShowFlowerButton or MoveErrorObject, ending in
 * Finish. m_clickNum tells these steps which column is active, and m_duringAnimation and
 * m_controlRodo block input while they run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Drives one place-value addition lesson of m_maxTest questions. For each question it lays out the
/// two numbers as petals (ones), flowers (tens) and bunches (hundreds). The child then picks a
/// total column by column, ones first, carrying ten into the next column when needed. After each
/// pick, the chosen count is animated against the real sum.
/// </summary>
public class RCIAWRegroupingWithMultiplesManager : SectionManager
{
    //物件。
    private GameObject m_walkingPath;
    /// <summary>
    /// Column objects for hundreds, tens and ones. Each holds a "TransparentUp" area for both
    /// numbers (upper number above its centre, lower number below), a "TransparentDown" answer
    /// area, a "Zero" button, a "Flower" group of answer slots named "1".."20", and "Up"/"Down"
    /// children that ShowFlowerButton switches per stage.
    /// </summary>
    private GameObject m_hundred;
    private GameObject m_ten;
    private GameObject m_one;
    /// <summary>
    /// Answer line and plus sign. Both are placed once per question in BuildSectionUI and never
    /// moved afterwards, except as children of m_fixedParent.
    /// </summary>
    private GameObject m_line;
    private GameObject m_addSign;
    /// <summary>
    /// Popup that shows the previewed count. It is placed so its top-left corner meets the top-left
    /// corner of the active column's answer area, and it is hidden whenever a preview is undone or
    /// committed.
    /// </summary>
    private GameObject m_tips;

    /// <summary>
    /// Parent of the columns, answer line, plus sign, tips and carry buttons. Its x shift centres
    /// the sum, and the end of every question lifts it to y 2.5 together with m_removeParent.
    /// </summary>
    private GameObject m_fixedParent;
    /// <summary>
    /// Parent of every number piece, carried piece, clone and label. Keeping these apart from the
    /// columns lets NewTest remove them with one Destroy, and lets the end-of-question tween lift
    /// them as a group.
    /// </summary>
    private GameObject m_removeParent;

    /// <summary>
    /// Carry buttons that sit above the left edge of the ones, tens and hundreds columns.
    /// ShowFlowerButton reveals them in turn as the columns advance. Only the ten and hundred
    /// buttons start a carry animation when committed.
    /// </summary>
    private GameObject m_composeThousand;
    private GameObject m_composeTen;
    private GameObject m_composeHundred;

    private GameObject m_bgForMenu;
    /// <summary>
    /// Instance of the "TenCircleAnimation" prefab. It exists only during the short sequence in
    /// MoveAddendNum that plays when a column's upper label reads 0, and it is destroyed at the end
    /// of that sequence.
    /// </summary>
    private GameObject m_OneFlowerToZero;

    /// <summary>
    /// Number labels, each made together with the first piece of its row. Upper-number labels sit
    /// at y 3.29 and lower-number labels at y 0.43. A row with zero pieces gets no label. During
    /// the check each label turns blue, floats up, and is destroyed once its row has been gathered
    /// or judged.
    /// </summary>
    private GameObject m_addendOneNum;
    private GameObject m_augendOneNum;
    private GameObject m_addendTenNum;
    private GameObject m_augendTenNum;
    private GameObject m_addendHundredNum;
    private GameObject m_augendHundredNum;
    /// <summary>
    /// Label that the lines drawn by drawBundleLines end at. It is set to the label of whichever
    /// row is being gathered.
    /// </summary>
    private GameObject m_endPos;

    /// <summary>
    /// Pending tablet choice: a slot named "1".."20" or a "Zero" object. Its name is parsed to
    /// learn how many slots the preview lit, so those slots can be dimmed again when another choice
    /// or a carry button replaces it. It is assigned only when ResourceManager reports a tablet.
    /// </summary>
    private GameObject m_clickObj;
    /// <summary>
    /// Carry button pressed down on a tablet. The carry commits on the following "up" only while
    /// this field is set. An "exit" from that button clears it, so sliding off the button cancels
    /// the carry.
    /// </summary>
    private GameObject m_iosObj;
    //流程。
    private int m_currentTest;
    /// <summary>
    /// Result of the last judged column, read by Finish. A wrong column ends the question through
    /// MoveErrorObject at once, so a true value at Finish means every judged column was correct.
    /// RedoCurrentTest forces it to false.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Input lock checked first in MouseActions and set by every commit. It is cleared by
    /// ControlRodo after a carry, by ShowFlowerButton when the next column opens, by a judge that
    /// keeps ten or more slots, and by NewTest.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// Level copied from GameController. InitGameVariables uses it to choose between three digit
    /// rules (0, 1, or higher). ShowFlowerButton shifts the layout further left below level 2, and
    /// MoveAugendNum tightens the tens grid rule at level 4.
    /// </summary>
    private int m_currentLevel;

    //数据。
    private int[] m_randomPetal;
    
    /// <summary>
    /// World-space height and width of each column's "TransparentUp" renderer, measured in
    /// BuildSectionUI after instantiation. The layout formulas divide these values; for example
    /// m_oY / 2 / 2 / 2 is one eighth of the ones area height and m_tY / 2 / 3 / 2 is one twelfth
    /// of the tens area height.
    /// </summary>
    private float m_hY;
    private float m_hX;
    private float m_tY;
    private float m_tX;
    private float m_oY;
    private float m_oX;

    /// <summary>
    /// Digits of every question, indexed by m_currentTest and sized m_maxTest. The addend arrays
    /// hold the upper number and the augend arrays the lower one. m_augendHundred is always set to
    /// 0, so the lower number never has a hundreds digit.
    /// </summary>
    private int[] m_addendOne;
    private int[] m_addendTen;
    private int[] m_addendHundred;
    private int[] m_augendOne;
    private int[] m_augendTen;
    private int[] m_augendHundred;
    /// <summary>
    /// Colour name for each question. Pieces and slots carry child objects named after each colour,
    /// and Find(m_color[m_currentTest]) switches on the child for the current question. The bunch
    /// prefab's colour child also supplies the coloured sprite that hundreds slots take.
    /// </summary>
    private string[] m_color;

    //操控。
    private int m_clickNum;
    /// <summary>
    /// True from a committed ten or hundred carry until ShowFlowerButton runs. While it is set,
    /// previews, undos and commits all start at slot 11, so the child picks only what is left over
    /// beyond the carried ten.
    /// </summary>
    private bool m_clickComposeButton;

    /// <summary>
    /// While this is true, Update calls drawBundleLines every frame. It is set after a row's pieces
    /// start moving and cleared before the lines are destroyed, so no frame redraws lines after
    /// their pieces have been handed to a judge.
    /// </summary>
    private bool m_isDrawLine;

    //章节容器。
    private List<GameObject> m_addendOneArray = new List<GameObject>();
    /// <summary>
    /// Piece lists for each row, filled by BuildSectionUI in creation order. A carry appends one
    /// extra piece to the upper tens or hundreds list, and the judges detect that carry by
    /// comparing the list length with the question's digit.
    /// </summary>
    private List<GameObject> m_augendOneArray = new List<GameObject>();
    private List<GameObject> m_addendTenArray = new List<GameObject>();
    private List<GameObject> m_augendTenArray = new List<GameObject>();
    private List<GameObject> m_addendHundredArray = new List<GameObject>();
    private List<GameObject> m_augendHundredArray = new List<GameObject>();
    /// <summary>
    /// Answer slots kept by the last commit, in ascending slot order: 1..n, or 11..n while a carry
    /// is held. The judges compare its count with the pieces and fly clones onto its entries.
    /// ShowFlowerButton colours these slots and then clears the list.
    /// </summary>
    private List<GameObject> m_clickFlowerArray = new List<GameObject>();
    /// <summary>
    /// Clones made by the judges, with upper-number pieces first and then lower-number pieces.
    /// Clone i flies to kept slot i (or slot i - 10 after a carry), so this order decides where
    /// each piece lands.
    /// </summary>
    private List<GameObject> m_moveFlowerArray = new List<GameObject>();
    /// <summary>
    /// Pieces or slots that a judge left without a partner. MoveErrorObject drops them onto the
    /// path, and UpdatePlayerOnFailure reads their x positions.
    /// </summary>
    private List<GameObject> m_errorFlowerArray = new List<GameObject>();
    private List<Vector3> m_saveTempPos = new List<Vector3>();
    /// <summary>
    /// Pieces that the drawn lines start from. MoveAddendNum and MoveAugendNum clear this list and
    /// refill it for each row.
    /// </summary>
    private List<GameObject> m_startPos = new List<GameObject>();

    /// <summary>
    /// Questions per lesson. It sizes every question array and is the divisor of the progress value
    /// in Finish.
    /// </summary>
    private int m_maxTest = 7;

    /// <summary>
    /// Lines that exist in the current frame. drawBundleLines destroys and rebuilds them every
    /// frame, and the judges and MoveAugendNum destroy them when a row's lines are finished.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>(); 
    /// <summary>
    /// Two-point buffer reused for every VectorLine built in drawBundleLines. Index 0 is the end at
    /// the piece and index 1 the end at the label.
    /// </summary>
    private Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };

    //预置物件。
    private GameObject m_walkingPathPrefab;
    private GameObject m_hundredPrefab;
    private GameObject m_tenPrefab;
    private GameObject m_onePrefab;
    private GameObject m_flowerBindPrefab;
    private GameObject m_flowerPrefab;
    private GameObject m_petalPrefab;
    private GameObject m_linePrefab;
    private GameObject m_addPrefab;
    private GameObject m_composeThousandPrefab;
    private GameObject m_composeTenPrefab;
    private GameObject m_composeHundredPrefab;
    private GameObject m_tipsPrefab;
    private GameObject m_textPrefab;
    private GameObject m_bgForMenuPrefab;
    private Sprite m_bgPrefab;
    private GameObject m_OneFlowerToZeroPrefab;

    /// <summary>
    /// Second input lock. While it is set, redo and the return, info and gold buttons are ignored.
    /// Every commit and every carry sets it, and it is cleared together with m_duringAnimation.
    /// </summary>
    private bool m_controlRodo = false;
    private VectorLine line;
    
    public RCIAWRegroupingWithMultiplesManager() : base()
    { 
    }
    /// <summary>
    /// The order of these calls matters. LoadAssetBundle fills the prefab fields that the other two
    /// methods instantiate, and InitGameVariables must create the question arrays before
    /// BuildSectionUI reads them at m_currentTest.
    /// </summary>
    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();

        // The lesson starts at question 0, and BuildSectionUI builds from that index. Question
        // generation does not depend on this value, so setting it after InitGameVariables is safe.
        m_currentTest = 0;
        BuildSectionUI();
    }
    void Update()
    {

        // Lines are redrawn only while the base class has not blocked the section. While it is
        // blocked, the lines drawn last stay as they are.
        if (!p_blocked)
        {
            //画线。
            if(m_isDrawLine)
            {
                drawBundleLines(m_startPos, m_endPos);
            }
        }
    }
    /// <summary>
    /// Loads every prefab and the background sprite by name from p_assetBundle. It also sets the
    /// TextMesh font and material on the two text prefabs. Because the loaded prefabs themselves
    /// are changed, every later instance of the tips and the labels uses the default Chinese font.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        // Font shared by the tips prefab and the label prefab below.
        Font tempFont = ResourceManager.Instance.defaultChineseFont;

        //走道物件。
        m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");
        m_hundredPrefab = p_assetBundle.LoadAsset<GameObject>("Hundred");
        m_tenPrefab = p_assetBundle.LoadAsset<GameObject>("Ten");
        m_onePrefab = p_assetBundle.LoadAsset<GameObject>("One");
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Line");
        m_addPrefab = p_assetBundle.LoadAsset<GameObject>("Add");
        m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerBind");
        m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Flower");
        m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("Petal");
        m_composeThousandPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeThousand");
        m_composeHundredPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeHundredAdd");
        m_composeTenPrefab = p_assetBundle.LoadAsset<GameObject>("ComposetenAdd");

        m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Tips");
        // A TextMesh draws through its MeshRenderer, so the renderer takes the font's own material
        // to match the new font.
        m_tipsPrefab.transform.Find("Text").GetComponent<TextMesh>().font = tempFont;
        m_tipsPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = tempFont.material;

        m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Text");
        m_textPrefab.GetComponent<TextMesh>().font = tempFont;
        m_textPrefab.GetComponent<MeshRenderer>().material = tempFont.material;

        m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
        m_bgPrefab = p_assetBundle.LoadAsset<Sprite>("BG");
        //动画
        m_OneFlowerToZeroPrefab = p_assetBundle.LoadAsset<GameObject>("TenCircleAnimation");
    }
    protected override void InitGameVariables()
    {
        // Replaces the sprite of the scene object named "Background". GameObject.Find means an
        // object with that exact name must exist in the loaded scene.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;

        // Menu background made once per lesson. It sits outside both question parents, so NewTest
        // does not remove it.
        m_bgForMenu = Instantiate(m_bgForMenuPrefab);

        m_currentLevel = GameController.Instance.currentLevel;

        m_addendOne = new int[m_maxTest];
        m_addendTen = new int[m_maxTest];
        m_addendHundred = new int[m_maxTest];
        m_augendOne = new int[m_maxTest];
        m_augendTen = new int[m_maxTest];
        m_augendHundred = new int[m_maxTest];
        m_color = new string[m_maxTest];
        // Holds the random hundreds value drawn in the current pass. At level 0 it serves only as
        // the exclusive upper bound for the upper hundreds digit.
        int tempAugendHundredNum = 0;
        // One question is made per loop pass. i-- repeats a pass whenever a question equals the
        // one before it, so no two consecutive questions are the same.
        for (int i = 0; i < m_maxTest; i++)
        {
            // Three rule sets. Level 0 makes every ones and tens digit 1..9. Level 1 lets either
            // upper digit be 0, but not both. Higher levels zero one upper digit per question,
            // alternating by question index.
            if (m_currentLevel > 0)
            {
                if (m_currentLevel == 1)
                {
                    // Random.Range with int arguments excludes its upper bound. So (1, 10) gives
                    // 1..9, and (1, 9) gives 1..8.
                    m_augendOne[i] = UnityEngine.Random.Range(1, 10);
                    m_addendOne[i] = UnityEngine.Random.Range(0, 10);
                    // At level 1 the upper tens digit may be 0, so a question can have no upper
                    // tens flowers and MoveAddendNum skips that row.
                    m_addendTen[i] = UnityEngine.Random.Range(0, 10);
                    // Level 1 re-rolls until at least one of the ones and tens addends is
                    // non-zero.
                    while (m_addendOne[i] == 0 && m_addendTen[i] == 0)
                    {
                        //为了百位不变小。
                        m_addendOne[i] = UnityEngine.Random.Range(0, 10);
                        m_addendTen[i] = UnityEngine.Random.Range(0, 10);
                    }
                    // The lower number's ones and tens digits are 1..9 at every level, so the
                    // lower ones and tens rows always have pieces and labels.
                    m_augendTen[i] = UnityEngine.Random.Range(1, 10);
                    // At level 1 and above the upper hundreds digit is 1..8 and the lower hundreds
                    // digit is always 0.
                    tempAugendHundredNum = UnityEngine.Random.Range(1, 9);
                    m_addendHundred[i] = tempAugendHundredNum;
                    m_augendHundred[i] = 0;
                }
                else
                {
                    m_augendOne[i] = UnityEngine.Random.Range(1, 10);
                    // Above level 1, even-numbered questions have no ones addend and odd-numbered
                    // questions have no tens addend.
                    if (i % 2 == 0)
                    {
                        m_addendOne[i] = 0;
                        m_addendTen[i] = UnityEngine.Random.Range(1, 10);
                    }
                    else
                    {
                        m_addendOne[i] = UnityEngine.Random.Range(1, 10);
                        m_addendTen[i] = 0;
                    }
                    m_augendTen[i] = UnityEngine.Random.Range(1, 10);
                    tempAugendHundredNum = UnityEngine.Random.Range(1, 9);
                    m_addendHundred[i] = tempAugendHundredNum;
                    m_augendHundred[i] = 0;
                }
                // A pass is repeated only when all six digits equal the previous question's.
                // Because i is decremented before the colour switch below, a repeated pass also
                // redraws the colour of the previous question before the retry.
                if (i > 0)
                {
                    if (m_augendOne[i] == m_augendOne[i - 1] && m_addendOne[i] == m_addendOne[i - 1] && m_augendTen[i] == m_augendTen[i - 1] && m_addendTen[i] == m_addendTen[i - 1] && m_augendHundred[i] == m_augendHundred[i - 1] && m_addendHundred[i] == m_addendHundred[i - 1])
                    {
                        i--;
                    }
                }
            }
            else
            {
                // Level 0: every ones and tens digit of both numbers is 1..9, so no row is ever
                // empty except the lower hundreds row.
                m_augendOne[i] = UnityEngine.Random.Range(1, 10);
                m_addendOne[i] = UnityEngine.Random.Range(1, 10);
                m_addendTen[i] = UnityEngine.Random.Range(1, 10);
                m_augendTen[i] = UnityEngine.Random.Range(1, 10);
                tempAugendHundredNum = UnityEngine.Random.Range(1, 9);
                // At level 0 the hundreds addend is drawn below a random 1..8 bound, so it stays
                // smaller than that bound.
                m_addendHundred[i] = UnityEngine.Random.Range(1, tempAugendHundredNum);
                m_augendHundred[i] = 0;
                // Level 0 compares only the ones and tens digits, so two consecutive questions
                // that differ only in the hundreds digit also cause a repeat.
                if (i > 0)
                {
                    if (m_augendOne[i] == m_augendOne[i - 1] && m_addendOne[i] == m_addendOne[i - 1] && m_augendTen[i] == m_augendTen[i - 1] && m_addendTen[i] == m_addendTen[i - 1])
                    {
                        i--;
                    }
                }
            }
            // Range(0, 5) yields 0..4 only, so the default branch is never taken.
            switch (UnityEngine.Random.Range(0, 5))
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
    }
    /// <summary>
    /// Builds one question from scratch. NewTest destroys m_fixedParent and m_removeParent first,
    /// so everything made here must be parented to one of them. The walking path survives and is
    /// only moved back.
    /// </summary>
    protected override void BuildSectionUI()
    {
        // The tablet confirm button starts hidden. It appears only once a slot or a Zero is
        // previewed.
        ChangeiOSConfirmButton(false);
        
        // The path is created only for the first question. It survives NewTest because it is
        // parented to neither question parent. Later questions move it back to y -7.5, because the
        // end of every question lifts it to y -5.6.
        if (!m_walkingPath)
        {
            //铺设场景的道路。
            m_walkingPath = Instantiate(m_walkingPathPrefab);
        }else{
            m_walkingPath.transform.position = new Vector3(0, -7.5f, 0);
        }
        // Fresh parent for the fixed layout. NewTest has already destroyed the previous one.
        m_fixedParent = new GameObject("Parent");

        m_hundred = Instantiate(m_hundredPrefab);
        m_ten = Instantiate(m_tenPrefab);
        m_one = Instantiate(m_onePrefab);

        // The ones column's children are switched on here, so answering starts in the ones column.
        // ShowFlowerButton switches the other columns' children on later.
        m_one.transform.Find("Up").gameObject.SetActive(true);
        m_one.transform.Find("Down").gameObject.SetActive(true);
        m_one.transform.Find("Zero").gameObject.SetActive(true);
        m_one.transform.Find("Flower").gameObject.SetActive(true);

        
        // Sizes come from renderer bounds, which are in world units, so they already include the
        // prefabs' own scale.
        m_hY = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
        m_hX = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
        m_tY = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
        m_tX = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
        m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
        m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;

        // The hundreds column is the anchor, at x 0 and y -0.85. The other two columns are placed
        // relative to it.
        m_hundred.transform.position = new Vector3(0, 0 - 0.85f, 0);
        // Columns sit edge to edge. Each centre is offset from the one before by half of each
        // width.
        m_ten.transform.position = new Vector3(m_hundred.transform.position.x + m_hX / 2 + m_tX / 2, 0 - 0.85f, 0);
        m_one.transform.position = new Vector3(m_ten.transform.position.x + m_tX / 2 + m_oX / 2, 0 - 0.85f, 0);
        
        // The columns are parented before the parent is shifted below, so the shift moves them
        // too.
        m_hundred.transform.SetParent(m_fixedParent.transform);
        m_ten.transform.SetParent(m_fixedParent.transform);
        m_one.transform.SetParent(m_fixedParent.transform);

        //横线和加号。
        m_line = Instantiate(m_linePrefab);
        m_addSign = Instantiate(m_addPrefab);

        // Puts the answer line midway in the gap between the upper and lower number areas of the
        // ones column.
        float tempPositionY = m_one.transform.Find("TransparentUp").position.y - m_oY / 2 - (m_one.transform.Find("TransparentUp").position.y - m_one.transform.Find("TransparentDown").position.y - m_oY / 2 - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2) / 2;

        // Shifts the whole layout left by half the tens width plus half the ones width. Example:
        // with every width 4, the columns sit at 0, 4 and 8, and the shift moves them to -4, 0 and
        // 4. This puts the tens column on x 0.
        m_fixedParent.transform.position = new Vector3(-m_tX / 2 - m_oX / 2, 0, 0);
        m_line.transform.localScale = new Vector3(2.4f, 1f, 1f);
        // The sign and the line take world positions measured after the shift and are parented
        // only afterwards, so they keep those positions. The sign sits 0.5 left of the hundreds
        // column and 1 above the answer line.
        m_addSign.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2 - 0.5f, tempPositionY + 1, 0);
        m_line.transform.position = new Vector3(m_one.transform.position.x + m_oX / 2, tempPositionY, 0);

        m_line.transform.SetParent(m_fixedParent.transform);
        m_addSign.transform.SetParent(m_fixedParent.transform);

        //提示。
        m_tips = Instantiate(m_tipsPrefab);
        m_tips.transform.SetParent(m_fixedParent.transform);
        m_tips.SetActive(false);

        //进位按钮。
        m_composeTen = Instantiate(m_composeTenPrefab);
        m_composeTen.name = "ComposeTen";
        // Adds a BoxCollider2D and an OnMouseAction so the button can be hit like the answer
        // slots. ShowFlowerButton later toggles both components to turn the button's input off and
        // on.
        m_composeTen.AddComponent<BoxCollider2D>();
        m_composeTen.AddComponent<OnMouseAction>();
        // Placed at the left edge of the ones column, resting 0.1 above the top of its upper area.
        // The y value is that top, plus half the button's height, plus the gap.
        m_composeTen.transform.position = new Vector3(m_one.transform.position.x - m_oX / 2, m_one.transform.Find("TransparentUp").position.y + m_oY / 2 + m_composeTen.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0);
        m_composeTen.transform.SetParent(m_fixedParent.transform);

        m_composeHundred = Instantiate(m_composeHundredPrefab);
        m_composeHundred.name = "ComposeHundred";
        m_composeHundred.AddComponent<BoxCollider2D>();
        m_composeHundred.AddComponent<OnMouseAction>();
        m_composeHundred.transform.position = new Vector3(m_ten.transform.position.x - m_tX / 2, m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 + m_composeHundred.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0);
        m_composeHundred.transform.SetParent(m_fixedParent.transform);
        // Hidden until the ones column is done. ShowFlowerButton shows it at stage 1.
        m_composeHundred.SetActive(false);

        m_composeThousand = Instantiate(m_composeThousandPrefab);
        m_composeThousand.name = "ComposeThousand";
        m_composeThousand.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2, m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 + (m_composeThousand.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f), 0);
        m_composeThousand.transform.SetParent(m_fixedParent.transform);
        // Hidden until ShowFlowerButton reaches stage 2.
        m_composeThousand.SetActive(false);

        // Parent for every piece and label made below. Being a separate object lets NewTest drop
        // them all at once.
        m_removeParent = new GameObject("RemoveObj");
        GameObject tempFloater;

        //被减数-个位花的数量。
        for (int i = 0; i < m_addendOne[m_currentTest]; i++)
        {
            tempFloater = Instantiate(m_petalPrefab);
            // Top of the upper area, less one eighth of its height, less half the petal height.
            float tempFloaterY = m_one.transform.Find("TransparentUp").position.y + m_oY / 2 - (m_oY / 2 / 2 / 2 + tempFloater.GetComponent<Renderer>().bounds.size.y / 2);
            float tempFloaterX = m_one.transform.Find("TransparentUp").position.x;
            tempFloater.transform.position = new Vector3(tempFloaterX, tempFloaterY, 0);
            tempFloater.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_addendOneArray.Add(tempFloater);
            tempFloater.transform.SetParent(m_removeParent.transform);
            if (i == 0)
            {
                m_addendOneNum = Instantiate(m_textPrefab);
                m_addendOneNum.transform.SetParent(m_removeParent.transform);
                m_addendOneNum.GetComponent<TextMesh>().text = m_addendOne[m_currentTest].ToString();
                // The label sits 1.2 petal widths left of the petal, moved back right by 0.3, at
                // the fixed upper-row height 3.29.
                m_addendOneNum.transform.position = new Vector3(tempFloater.transform.position.x - tempFloater.GetComponent<Renderer>().bounds.size.x * 1.2f + 0.3f, 3.29f, 0);
            }
        }

        //被减数-个位花的数量。
        for (int i = 0; i < m_augendOne[m_currentTest]; i++)
        {
            tempFloater = Instantiate(m_petalPrefab);
            float tempFloaterY = m_one.transform.Find("TransparentUp").position.y - m_oY / 2 / 2 / 2 - tempFloater.GetComponent<Renderer>().bounds.size.y / 2;
            float tempFloaterX = m_one.transform.Find("TransparentUp").position.x;
            tempFloater.transform.position = new Vector3(tempFloaterX, tempFloaterY, 0);
            tempFloater.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

            m_augendOneArray.Add(tempFloater);
            tempFloater.transform.SetParent(m_removeParent.transform);
            if (i == 0)
            {
                m_augendOneNum = Instantiate(m_textPrefab);
                m_augendOneNum.transform.SetParent(m_removeParent.transform);
                m_augendOneNum.GetComponent<TextMesh>().text = m_augendOne[m_currentTest].ToString();
                m_augendOneNum.transform.position = new Vector3(tempFloater.transform.position.x - tempFloater.GetComponent<Renderer>().bounds.size.x * 1.2f + 0.3f, 0.43f, 0);
            }
        }

        //被减数-十位花的数量。
        m_flowerPrefab.GetComponent<SpriteRenderer>().enabled = true;
        for (int i = 0; i < m_addendTen[m_currentTest]; i++)
        {
            tempFloater = Instantiate(m_flowerPrefab);
            // Upper tens flowers start one twelfth of the area height plus 0.15 below its top.
            // Lower tens flowers use the same offset below the area's centre.
            float tempFloaterY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 3 / 2 + 0.15f);
            float tempFloaterX = m_ten.transform.Find("TransparentUp").position.x;
            tempFloater.transform.position = new Vector3(tempFloaterX, tempFloaterY, 0);
            tempFloater.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

            m_addendTenArray.Add(tempFloater);
            tempFloater.transform.SetParent(m_removeParent.transform);
            if (i == 0)
            {
                m_addendTenNum = Instantiate(m_textPrefab);
                m_addendTenNum.transform.SetParent(m_removeParent.transform);
                m_addendTenNum.GetComponent<TextMesh>().text = m_addendTen[m_currentTest].ToString();
                m_addendTenNum.transform.position = new Vector3(tempFloater.transform.position.x - tempFloater.GetComponent<Renderer>().bounds.size.x / 1.65f, 3.29f, 0);
            }
        }

        //被减数-十位花的数量。
        for (int i = 0; i < m_augendTen[m_currentTest]; i++)
        {
            tempFloater = Instantiate(m_flowerPrefab);
            float tempFloaterY = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2 / 3 / 2 + 0.15f);
            float tempFloaterX = m_ten.transform.Find("TransparentUp").position.x;
            tempFloater.transform.position = new Vector3(tempFloaterX, tempFloaterY, 0);
            tempFloater.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

            m_augendTenArray.Add(tempFloater);
            tempFloater.transform.SetParent(m_removeParent.transform);
            if (i == 0)
            {
                m_augendTenNum = Instantiate(m_textPrefab);
                m_augendTenNum.transform.SetParent(m_removeParent.transform);
                m_augendTenNum.GetComponent<TextMesh>().text = m_augendTen[m_currentTest].ToString();
                m_augendTenNum.transform.position = new Vector3(tempFloater.transform.position.x - tempFloater.GetComponent<Renderer>().bounds.size.x / 1.65f, 0.43f, 0);
            }
        }

        //被减数-百位花的数量。
        m_flowerBindPrefab.GetComponent<SpriteRenderer>().enabled = true;
        // The upper hundreds digit is at least 1 at every level, so this row always gets at least
        // one bunch and a label.
        for (int i = 0; i < m_addendHundred[m_currentTest]; i++)
        {
            tempFloater = Instantiate(m_flowerBindPrefab);
            float tempFloaterY = m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 - (m_hY / 2 / 3 / 2 + 0.15f);
            float tempFloaterX = m_hundred.transform.Find("TransparentUp").position.x;
            tempFloater.transform.position = new Vector3(tempFloaterX, tempFloaterY, 0);
            tempFloater.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

            m_addendHundredArray.Add(tempFloater);
            tempFloater.transform.SetParent(m_removeParent.transform);
            if (i == 0)
            {
                m_addendHundredNum = Instantiate(m_textPrefab);
                m_addendHundredNum.transform.SetParent(m_removeParent.transform);
                m_addendHundredNum.GetComponent<TextMesh>().text = m_addendHundred[m_currentTest].ToString();
                m_addendHundredNum.transform.position = new Vector3(tempFloater.transform.position.x - tempFloater.GetComponent<Renderer>().bounds.size.x / 1.25f, 3.29f, 0);
            }
        }

        //被减数-百位花的数量。
        for (int i = 0; i < m_augendHundred[m_currentTest]; i++)
        {
            tempFloater = Instantiate(m_flowerBindPrefab);
            float tempFloaterY = m_hundred.transform.Find("TransparentUp").position.y - (m_hY / 2 / 3 / 2 + 0.15f);
            float tempFloaterX = m_hundred.transform.Find("TransparentUp").position.x;
            tempFloater.transform.position = new Vector3(tempFloaterX, tempFloaterY, 0);
            tempFloater.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

            m_augendHundredArray.Add(tempFloater);
            tempFloater.transform.SetParent(m_removeParent.transform);
            if (i == 0)
            {
                m_augendHundredNum = Instantiate(m_textPrefab);
                m_augendHundredNum.transform.SetParent(m_removeParent.transform);
                m_augendHundredNum.GetComponent<TextMesh>().text = m_augendHundred[m_currentTest].ToString();
                m_augendHundredNum.transform.position = new Vector3(tempFloater.transform.position.x - tempFloater.GetComponent<Renderer>().bounds.size.x / 1.25f, 0.43f, 0);
            }
        }

        // m_clickNum counts committed columns: 0 = choosing ones, 1 = tens, 2 = hundreds, 3 =
        // done.
        m_clickNum = 0;
        // A new question starts with no carry held, so previews count from slot 1.
        m_clickComposeButton = false;
        ChangeiOSConfirmButton(false);
        // The player is shrunk to 0.7 and stood on top of the path: the path's y plus the path's
        // height.
        p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        p_player.transform.position = new Vector3(p_player.transform.position.x, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);
    }
    /// <summary>
    /// Handles every pointer event. On tablets, "enter"/"down" only preview a choice and the iOS
    /// confirm button commits it; elsewhere "down" commits at once. m_clickObj holds the pending
    /// tablet choice.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Ignores all input while a check or carry animation is running.
        if (m_duringAnimation)
            return;
        // While m_controlRodo is set, redo and the status-bar buttons are swallowed so the
        // question cannot be rebuilt mid-animation.
        if (m_controlRodo)
        {           
            // Returning before base.MouseActions means the base class never sees these three
            // buttons while a carry or commit runs.
            if(sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }
        }

        // Base handling runs before the blocked check below, so the status bar keeps working while
        // the section is blocked.
        base.MouseActions(sender, eventString);

        if (p_blocked)
            return;
        // Redo fires only on "down", and only while no commit or carry is in progress.
        if (sender == p_redo && eventString == "down" && !m_controlRodo)
            RedoCurrentTest();

        // Status-bar buttons stop here; everything below handles the sum itself.
        if (sender.transform.parent == p_statusBar.transform)
            return;
        


        //按进位按钮。
        if (sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand)
        {
            // Carry-button events. Hovering only highlights the button. A commit needs "down" on a
            // desktop, or on a tablet an "up" that follows a "down" on the same button.
            if (eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                //显示进位按键的箭头。
                sender.transform.Find("Enter").gameObject.SetActive(true);
            }
            // Leaving the button removes its highlight. On a tablet it also clears m_iosObj, so
            // lifting the finger elsewhere does not carry.
            if (eventString == "exit")
            {
                sender.transform.Find("Enter").gameObject.SetActive(false);
				if(ResourceManager.Instance.isTablet && sender == m_iosObj)
				{
					m_iosObj = null;
				}
            }

            // Tablet press: any pending number preview is undone first, so a carry never starts
            // while slots are still lit. This button then becomes the pending carry.
            if(ResourceManager.Instance.isTablet && eventString == "down")
			{

				//把鼠标按键过的数字进位键，放回原位。
				if(m_clickObj)
				{
					// The undo starts where the preview started: slot 1, or slot 11 while a carry
					// is held. Example: a pending "14" with a carry dims slots 11..14.
					int j = 1;
					if(m_clickComposeButton)
					{
						//代表有拿到进位面板。
						j = 11;
					}
					int tempNum = 0;
					// A pending Zero lit no slots, so its count is 0 and the loop below does
					// nothing.
					if(m_clickObj.name == "Zero") 
					{
						//个位数要用更改变数，因为没有办法更改自己的名称。
						tempNum = 0;
					}else{
						tempNum = int.Parse(m_clickObj.name);
					}
					// Mirrors the preview for the active column. Ones and tens slots dim their
					// colour child. Tens slots past 10 also put the first ten flowers back in
					// front at their saved positions. Hundreds slots get the plain bunch sprite
					// and lose the extra bunch pictures.
					for (int i = j; i <= tempNum; i++)
					{
						//治数的地方。
						if(m_clickNum == 0)
						{
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
						}else if(m_clickNum == 1)
						{
							//花的地方。
							m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
							// Slots above 10 had pushed the ten flowers to sortingOrder -1 and
							// saved their positions. This restores order 6 and the saved
							// positions.
							if(i > 10)
							{
								for(int k = 1; k < 11; k++)
								{
									m_ten.transform.Find("Flower").Find(k.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
									m_ten.transform.Find("Flower").Find(k.ToString()).position = m_saveTempPos[k - 1];
									m_clickObj.transform.parent.Find(k.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
								}
								m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
							}
						}else{
							m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
							if(i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
							{
								m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
							}
							if(i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
							{
								m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
							}
						}
					}
					m_tips.SetActive(false);
					// Clears the Zero highlight in every column, because the pending choice may
					// have been any column's Zero.
					m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
					m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
					ChangeiOSConfirmButton(false);
				}

				// Highlights the carry button as the pending choice until the finger lifts or
				// leaves.
				sender.transform.Find("Enter").gameObject.SetActive(true);
				m_iosObj = sender;

			}

            // Commits the carry: the button hides itself and a new flower (or bunch) rises from
            // the column and is sent up to the button's height.
            if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj))
            {
                m_duringAnimation = true;

				// The pending button is consumed, so a second "up" cannot carry twice.
				if(ResourceManager.Instance.isTablet)
				{
					m_iosObj = null;
				}
                sender.transform.Find("Enter").gameObject.SetActive(false);
                sender.SetActive(false);
                // From now until ShowFlowerButton, previews and commits use slots 11..20.
                m_clickComposeButton = true;
                if (sender.name == "ComposeTen")
                {
                    m_controlRodo = true;
                    // Ones slots 1..10 are hidden, so only slots 11..20 remain to be chosen after
                    // the carry.
                    for (int i = 1; i <= 10; i++)
                    {
                        m_one.transform.Find("Flower").Find(i.ToString()).gameObject.SetActive(false);
                    }

                    // The carried ten is appended to the tens list. The judges find it by
                    // comparing the list length with the addend count.
                    m_addendTenArray.Add(Instantiate(m_flowerPrefab));
                    // The carried flower starts at the ones column's "pos" marker, shrunk to 0.45.
                    // It sits under m_removeParent so NewTest removes it.
                    m_addendTenArray[m_addendTenArray.Count - 1].transform.position = m_one.transform.Find("pos").position;
                    m_addendTenArray[m_addendTenArray.Count - 1].transform.localScale = new Vector3(0.45f, 0.45f, 0);
                    m_addendTenArray[m_addendTenArray.Count - 1].transform.SetParent(m_removeParent.transform);
                    // If the ones column has already been answered, the flower is coloured at
                    // once. Otherwise it stays uncoloured while the ones column is still open.
                    if (m_clickNum == 1)
                    {
                        m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
                    }
                    // MoveComposeFloaer is the completion callback and receives the button name to
                    // tell which carry finished.
                    iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1], iTween.Hash("y", sender.transform.position.y, "easeType", "linear", "time", 0.5, "oncomplete", "MoveComposeFloaer", "onCompleteTarget", gameObject, "oncompleteparams", sender.name));

                }
                else if (sender.name == "ComposeHundred")
                {
                    m_controlRodo = true;
                    // Tens slots 1..10 are hidden, leaving 11..20 for the tens answer.
                    for (int i = 1; i <= 10; i++)
                    {
                        m_ten.transform.Find("Flower").Find(i.ToString()).gameObject.SetActive(false);
                    }

                    m_addendHundredArray.Add(Instantiate(m_flowerBindPrefab));
                    // The carried bunch starts at the tens column's "Down" marker at scale 0.6.
                    // MoveComposeFloaer later slides it to the hundreds column and shrinks it to
                    // 0.3.
                    m_addendHundredArray[m_addendHundredArray.Count - 1].transform.position = m_ten.transform.Find("Down").position;
                    m_addendHundredArray[m_addendHundredArray.Count - 1].transform.localScale = new Vector3(0.6f, 0.6f, 0);
                    m_addendHundredArray[m_addendHundredArray.Count - 1].transform.SetParent(m_removeParent.transform);

                    // Coloured at once only if the tens column has already been answered.
                    if (m_clickNum == 2)
                    {
                        m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
                    }
                    iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("y", sender.transform.position.y, "easeType", "linear", "time", 0.5, "oncomplete", "MoveComposeFloaer", "onCompleteTarget", gameObject, "oncompleteparams", sender.name));
                }
                else if(sender.name == "ComposeThousand")
                {

                }
            }
        }
        //按数字。
        if (sender.name == "Zero" || sender == p_iOSConfirmButton && m_clickObj && m_clickObj.name == "Zero")
        {

            // && binds tighter than ||, so this block runs for any object named "Zero", or for the
            // tablet confirm button when the pending choice is a Zero. On "enter" it undoes any
            // pending preview, highlights the Zero and shows the tips at the active column with
            // the text 0.
            if (eventString == "enter" && sender != p_iOSConfirmButton)
            {
                //把鼠标按键过的数字进位键，放回原位。
                if(m_clickObj)
                {
                    int j = 1;
                    if(m_clickComposeButton)
                    {
                        //代表有拿到进位面板。
                        j = 11;
                    }
                    int tempNum = 0;
                    if(m_clickObj.name == "Zero") 
                    {
                        //个位数要用更改变数，因为没有办法更改自己的名称。
                        tempNum = 0;
                    }else{
                        tempNum = int.Parse(m_clickObj.name);
                    }
                    for (int i = j; i <= tempNum; i++)
                    {
                        //治数的地方。
                        if(m_clickNum == 0)
                        {
                            m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        }else if(m_clickNum == 1)
                        {
                            //花的地方。
                            m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                            if(i > 10)
                            {
                                for(int k = 1; k < 11; k++)
                                {
                                    m_ten.transform.Find("Flower").Find(k.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                                    m_ten.transform.Find("Flower").Find(k.ToString()).position = m_saveTempPos[k - 1];
                                    m_clickObj.transform.parent.Find(k.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                                }
                                m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
                            }
                        }else{
                            m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                            if(i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
                            {
                                m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                            }
                            if(i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
                            {
                                m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                            }
                        }
                    }
                    m_tips.SetActive(false);
                }
                
                
                sender.transform.Find("Enter").gameObject.SetActive(true);

                if (m_clickNum == 0)
                {
                    // Aligns the tips' top-left corner with the answer area's top-left corner. x
                    // is the area's left edge plus half the tips width, and y is the area's top
                    // minus half the tips height.
                    m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
                                                                    m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
                }
                if (m_clickNum == 1)
                {
                    m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
                                                                    m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
                }
                if (m_clickNum == 2)
                {
                    m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
                                                                    m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
                }
                m_tips.SetActive(true);
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = 0.ToString();

                // On a tablet the preview waits for the confirm button, and the Zero becomes the
                // pending choice.
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_clickObj = sender;
                }
            }
            // Desktop only: moving off the Zero clears its highlight and hides the tips.
            if (eventString == "exit" && !ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("Enter").gameObject.SetActive(false);
                m_tips.SetActive(false);
            }

            // Commits 0. On a desktop this happens at once on "down". On a tablet it happens when
            // the confirm button is pressed while a Zero is pending.
            if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj))
            {
                m_duringAnimation = true;

                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(false);
                    // From here on, sender is the Zero object itself rather than the confirm
                    // button, and the pending choice is cleared. Clearing it also stops the final
                    // commit block in this method from running a second time.
                    sender = m_clickObj;
                    m_clickObj = null;
                }


                // Advances the column before MoveAddendNum, which reads m_clickNum as 1 = ones, 2
                // = tens, 3 = hundreds.
                m_clickNum++;
                // The Zero loses its input components, so it cannot be committed twice.
                Destroy(sender.GetComponent<BoxCollider2D>());
                Destroy(sender.GetComponent<OnMouseAction>());
                m_tips.SetActive(false);

                sender.SetActive(false);
                m_controlRodo = true;
                // m_clickNum has just been advanced, so 1 hides the ones slots, 2 the tens slots
                // and 3 the hundreds slots. No slot is added to m_clickFlowerArray, so the judge
                // compares the pieces against zero kept slots.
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
                // The check sequence starts from the upper row of the column just answered.
                StartCoroutine(MoveAddendNum());

            }


        }

        // This block is skipped for the tablet confirm button. A Zero or a carry button passes
        // into it as well, but stops at the name check below.
        if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
        {
            bool tempBoolForClickNumber = false;
            // Only objects named "1".."20" are answer slots; everything else stops here.
            for (int i = 1; i <= 20; i++)
            {
                if (i.ToString() == sender.name)
                {
                    tempBoolForClickNumber = true;
                }
            }
            if (!tempBoolForClickNumber)
            {
                //如果不是按数字的地方就 return;
                return;
            }

            // The tips follow the active column for every slot event, exits included.
            if (m_clickNum == 0)
            {
                m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
                                                                    m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
            }
            if (m_clickNum == 1)
            {
                m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
                                                                    m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
            }
            if (m_clickNum == 2)
            {
                m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
                                                                    m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
            }
        }


        //如果滑鼠按在数字上时，数字变红和移动的动作。
        if (eventString == "enter" && sender != p_iOSConfirmButton)
        {

            // A slot preview first undoes the old preview, then shows the count on the tips and
            // lights every slot from the start index up to this slot. m_clickObj is assigned only
            // on tablets, so on a desktop this undo never runs and the "exit" handler below undoes
            // the preview instead.
            if(m_clickObj)
            {
                //代表有按下数字的时候，把其他处理掉。
                int j = 1;
                if(m_clickComposeButton)
                {
                    //代表有拿到进位面板。
                    j = 11;
                }
                int tempNum = 0;
                if(m_clickObj.name == "Zero") 
                {
                    //个位数要用更改变数，因为没有办法更改自己的名称。
                    tempNum = 0;
                }else{
                    tempNum = int.Parse(m_clickObj.name);
                }
                for (int i = j; i <= tempNum; i++)
                {
                    //治数的地方。
                    if(m_clickNum == 0)
                    {
                        m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                    }else if(m_clickNum == 1)
                    {
                        //花的地方。
                        m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        if(i > 10)
                        {
                            for(int k = 1; k < 11; k++)
                            {
                                m_ten.transform.Find("Flower").Find(k.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                                m_ten.transform.Find("Flower").Find(k.ToString()).position = m_saveTempPos[k - 1];
                                m_clickObj.transform.parent.Find(k.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                            }
                            m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        }
                    }else{
                        m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                        if(i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
                        {
                            m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                        }
                        if(i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
                        {
                            m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                        }
                    }
                }
                m_tips.SetActive(false);
                m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
            }
            // Start index of the lit range: 1, or 11 while a carry is held.
            int TempnumForCompseFlower = 1;
            if (m_clickComposeButton)
            {
                //代表有拿到进位面板。
                TempnumForCompseFlower = 11;
            }
            // While a carry is held, slots 11..20 are shown as 1..10. Example: "13" shows 3, and
            // "20" shows 10 instead of 0.
            if (m_clickComposeButton)
            {
                //如果单是进位花，因为是扣在一块，所以左右减10。
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();
                if (int.Parse(sender.name) % 10 == 0)
                {
                    m_tips.transform.Find("Text").GetComponent<TextMesh>().text = 10.ToString();
                }
            }
            else
            {
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
            }

            // Lights slots from the start index up to this slot. Example: slot "6" without a carry
            // lights 1..6, and slot "13" with a carry lights 11..13.
            for (int i = TempnumForCompseFlower; i <= int.Parse(sender.name); i++)
            {
                if (m_clickNum == 0)
                {
                    sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                }
                else if (m_clickNum == 1)
                {                    
                    // Tens column (stage 1, after the ones were answered).
                    sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                    if (i > 10)
                    {
                        // Past ten, the ten flowers are sent behind (order -1) and their positions
                        // saved to m_saveTempPos. Every restore reads this list by k - 1.
                        for (int j = 1; j < 11; j++)
                        {
                            m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = -1;
                            m_saveTempPos.Add(m_ten.transform.Find("Flower").Find(j.ToString()).position);
                            sender.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        }
                        // FlowerBg is coloured only when the tips number is above 10. While a
                        // carry is held the tips show 1..10, so FlowerBg stays off.
                        if (int.Parse(m_tips.transform.Find("Text").GetComponent<TextMesh>().text) > 10)
                        {
                            m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    // Hundreds column: the slot's sprite is swapped for the coloured sprite taken
                    // from the bunch prefab's colour child.
                    sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;

                    // The extra bunch pictures appear only when slot 10 or 20 is reached.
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


            // On a tablet the lit slot becomes the pending choice and the confirm button appears.
            if (ResourceManager.Instance.isTablet)
            {
                m_clickObj = sender;
                ChangeiOSConfirmButton(true);
            }

        }

        //滑鼠離开后恢复原状的动作。
        if (eventString == "exit" && !ResourceManager.Instance.isTablet)
        {
            // The desktop exit undoes exactly the range that the enter lit, using the same start
            // index.
            int TempnumForCompseFlower = 1;
            if (m_clickComposeButton)
            {
                //代表有拿到进位面板。
                TempnumForCompseFlower = 11;
            }
            for (int i = TempnumForCompseFlower; i <= int.Parse(sender.name); i++)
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
                    // Hundreds slots go back to the plain bunch sprite. The extra bunch pictures
                    // hide again for slots below 10 or 20.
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

        //按下选择数值。
        if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj))
        {
            // On a tablet the confirm button stands in for the pending slot, so sender is swapped
            // back to that slot before anything else.
            if (ResourceManager.Instance.isTablet)
            {
                sender = m_clickObj;
                m_clickObj = null;
                ChangeiOSConfirmButton(false);
            }

            m_tips.SetActive(false);
            // Commits a number choice. Slots above the chosen number are destroyed; kept slots
            // lose their input components and go into m_clickFlowerArray in order. The judges
            // count this list.
            m_clickNum++;

            // Hides this column's Zero. A slot's parent is the "Flower" group, and its grandparent
            // is the column.
            sender.transform.parent.parent.Find("Zero").gameObject.SetActive(false);

            //把多余的數字和進位的花刪去。
            if (m_clickComposeButton)
            {
                // With a carry held, only slots 11..20 count, so the carried ten is not also
                // counted as ten slots.
                for (int i = 11; i <= 20; i++)
                {
                    // Example: slot "7" without a carry keeps 1..7 and destroys 8..20. Slot "14"
                    // with a carry keeps 11..14 and destroys 15..20, and slots 1..10 stay hidden.
                    if (i > int.Parse(sender.name))
                    {
                        Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
                    }
                    else
                    {
                        // Kept slots lose their input components, so they can no longer be
                        // previewed or committed.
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
            else
            {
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
            // Clears the preview colouring on the kept slots so the check animation fills them.
            for (int i = 0; i < m_clickFlowerArray.Count; i++)
            {
                // Ones: the colour child is hidden so the arriving clones can fill the slots.
                if (m_clickNum == 1)
                {
                    m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
                }
                else if (m_clickNum == 2)
                {
                    //因为十的嫩芽还没出来，所以要设定进位花出来。
                    if (m_clickFlowerArray.Count > 10)
                    {
                        // With more than ten kept tens slots, the first ten flowers go back in
                        // front at their saved positions and the FlowerBg colour is removed, which
                        // undoes the effect of the preview.
                        for (int k = 1; k < 11; k++)
                        {
                            m_ten.transform.Find("Flower").Find(k.ToString()).GetComponent<SpriteRenderer>().sortingOrder = 6;
                            m_ten.transform.Find("Flower").Find(k.ToString()).position = m_saveTempPos[k - 1];
                            sender.transform.parent.Find(k.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        }
                        m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(false);
                    }
                    m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
                }
                else
                {
                    // Hundreds: back to the plain bunch sprite, so the bunch clones show where
                    // they land.
                    m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                }
            }
            // Locks redo for the whole check. Input is unlocked again by ShowFlowerButton, by a
            // judge that keeps ten or more slots, or by NewTest.
            m_controlRodo = true;
            StartCoroutine(MoveAddendNum());
        }
    }
    /// <summary>
    /// Redo counts as a failed attempt and rebuilds the same question, since m_currentTest is not
    /// advanced.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }
    /// <summary>
    /// Destroying both parents removes every object of the question, so the lists only need
    /// clearing. Flags are reset after the rebuild so no input slips in between.
    /// </summary>
    protected override void NewTest()
    {
        // Destroy takes effect at the end of the frame, so the old objects still exist briefly.
        // The fields, however, already point at the new ones that BuildSectionUI creates below.
        Destroy(m_fixedParent);
        Destroy(m_removeParent);
        // The lists are cleared because they hold references into the destroyed parents.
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
        m_duringAnimation = false;
        m_controlRodo = false;
    }
    /// <summary>
    /// Moves the middle beacon to an error object's x before the base failure handling runs. It
    /// takes the last one that is further left than the one before it.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        Vector3 tempPosition = p_beaconMiddle.transform.position;
        // Example: error x values 1, 5, 4 give 4, since only 4 lies left of its predecessor.
        // Values 3, 2, 1 give 1. With no errors the beacon keeps its current x.
        for (int i = 0; i < m_errorFlowerArray.Count; i++)
        {
            if (i == 0)
            {
                tempPosition.x = m_errorFlowerArray[i].transform.position.x;
            }
            else
            {
                if (m_errorFlowerArray[i].transform.position.x < m_errorFlowerArray[i - 1].transform.position.x)
                {
                    tempPosition.x = m_errorFlowerArray[i].transform.position.x;
                }
            }
        }
        p_beaconMiddle.transform.position = tempPosition;
        // Base handling runs after the beacon is placed, so it sees the new position.
        base.UpdatePlayerOnFailure();
    }
    void Finish()
    {
        // The player goes back to x -8.5, on top of the path that the end of the question has just
        // lifted to y -5.6.
        p_player.transform.position = new Vector3(-8.5f, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);

        // Only a correct answer moves on. Example: after the third correct question, progress is 3
        // / 7.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;

            float newProgress = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(newProgress);
        }
        else
        {
            // On failure m_currentTest stays unchanged, so a rebuild shows this question again.
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }
    //跳出讓進位花瓣漂浮的動畫完成後，傳進名子。
    void MoveComposeFloaer(string str)
    {
        //判斷物件的名子來進行不同的動作。
        if (str == m_composeTen.name)
        {

            // Second leg of a carry. The piece has risen to the button's height and now slides
            // along x to the next column's centre in 0.1 s, keeping that height.
            iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1], iTween.Hash("x", m_ten.transform.position.x, "easeType", "linear", "time", 0.1));
            // The carry was pressed before this column was answered. The next column is opened a
            // tick later through ShowFlowerButton, not here.
            if (m_clickNum == 1)
            {
                //因為要慢一拍才吐出來進位的花，所以才分開。
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.1, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
            }
            // ControlRodo unlocks input after 0.2 s, which is after the 0.1 s slide has ended.
            StartCoroutine(ControlRodo());


        }
        else if (str == m_composeHundred.name)
        {
            iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("x", m_hundred.transform.position.x, "easeType", "linear", "time", 0.1));
            // The carried bunch is also shrunk to fit the hundreds column.
            iTween.ScaleTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("x", 0.3f, "y", 0.3f, "easeType", "linear", "time", 0.1));

            // As with the ten carry: if the tens column is already answered, the hundreds column
            // opens after a 0.1 s timer.
            if (m_clickNum == 2)
            {
                //因為要慢一拍才吐出來進位的花，所以才分開。
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.1, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
            }
            StartCoroutine(ControlRodo());

        }
    }
    /// <summary>
    /// Short delay so the carry slide ends before redo and other input are allowed again.
    /// </summary>
    IEnumerator ControlRodo()
    {
        yield return new WaitForSeconds(0.2f);
        m_controlRodo = false;
        m_duringAnimation = false;
    }
    //被減數-個位的答案判斷。
    void ClickOneJudge()
    {
        // Stops the per-frame line drawing before the lines are destroyed.
        m_isDrawLine = false;
        // Removes the lower-row lines drawn by MoveAugendNum.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        // Removes the lower ones label. MoveAugendNum has already removed the upper one.
        if (m_augendOneNum)
        {
            Destroy(m_augendOneNum);
        }
        

        //把數字位的花瓣上色後再創造花被移動的物件。
        for (int i = 0; i < m_addendOneArray.Count; i++)
        {
            // The base sprite is switched off before cloning and the colour is dimmed after
            // cloning. Each clone is therefore a fully coloured petal, while the original stays
            // behind at 0.4 alpha as a faint outline.
            m_addendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
            m_moveFlowerArray.Add(Instantiate(m_addendOneArray[i]));
            m_addendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
            // Indexing by i works because m_moveFlowerArray is empty when a judge starts;
            // ShowFlowerButton clears it after each column.
            m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
        }
        for (int i = 0; i < m_augendOneArray.Count; i++)
        {
            m_augendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
            m_moveFlowerArray.Add(Instantiate(m_augendOneArray[i]));
            m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
            m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.SetParent(m_removeParent.transform);
        }

        //判斷是不是需要移動錯誤圖層。
        if ((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count)
        {

            // Capacity is 10 for each carried ten plus the kept slots. The carried count is the
            // length of the upper tens list minus the upper tens digit, so 0 or 1. Example 7 + 5 =
            // 12 petals: a carry with slot "12" kept gives 10 + 2 = 12, which is correct. Slot "9"
            // without a carry gives 9, which is too few.
            m_currentTestIsCorrect = false;
            //一個一個增加。
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                //代表在九裡面。
                if (i < ((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count))
                {
                    // When one ten was carried, the first ten moving petals fill the carried
                    // flower's Pos1..Pos10 slots. The rest go to the kept answer slots, which is
                    // why those are indexed i - 10.
                    if (m_addendTenArray.Count - m_addendTen[m_currentTest] == 1 && i < 10)
                    {
                        // The carried flower's children "Pos1".."Pos10" are the ten places inside
                        // it. Petal i takes place Pos(i + 1), with its rotation turned 30 degrees
                        // past that place's angle.
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y, "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z + 30f, "easeType", "linear", "time", 0.5));
                        // Parented to the carried flower so the petals stay inside it from now on.
                        m_moveFlowerArray[i].transform.SetParent(m_addendTenArray[m_addendTenArray.Count - 1].transform);
                    }
                    else if (m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
                    {
                        // After the ten petals inside the carried flower, petal i maps to kept
                        // slot i - 10. Example: petals 10 and 11 land on the kept slots 11 and 12.
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                    }
                    else
                    {
                        // No carry: petal i lands on kept slot i, taking that slot's position,
                        // scale and rotation.
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                    }
                }
                else
                {
                    // Petals beyond the capacity become errors. In the 9-slot example with 12
                    // petals, petals 9..11 are errors.
                    m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                }
            }
            // The failure path continues after 1 s, once the 0.5 s tweens have finished.
            iTween.MoveTo(gameObject, iTween.Hash("time", 1.0f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
        }
        else if ((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count)
        {

            // Too many slots: every petal finds a slot and the surplus kept slots become errors.
            // Example: 12 petals and slot "15" without a carry put petals on slots 1..12 and make
            // slots 13..15 errors.
            m_currentTestIsCorrect = false;
            for (int i = 0; i < (m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count; i++)
            {
                if (m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
                {
                    // With a carry pending but fewer than ten petals to move, the carried flower
                    // itself is wrong. It is added to the error list once, at i == 0.
                    if (m_moveFlowerArray.Count < 10)
                    {
                        if (i == 0)
                        {
                            // Fewer than ten petals cannot fill the carried flower, so the carried
                            // flower itself is reported once as an error.
                            m_errorFlowerArray.Add(m_addendTenArray[m_addendTenArray.Count - 1]);
                        }

                        // The first petals fill the kept slots, the next ones go to the flower's
                        // Pos places, and kept slots beyond the petals become errors.
                        if (i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                        }
                        else if (i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y, "easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z + 30f, "easeType", "linear", "time", 0.5));
                            m_moveFlowerArray[i].transform.SetParent(m_addendTenArray[m_addendTenArray.Count - 1].transform);
                        }
                        else if (i < m_clickFlowerArray.Count)
                        {
                            m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                        }
                    }
                    else if (i < m_moveFlowerArray.Count)
                    {
                        // Ten or more petals: the first ten fill the carried flower and the rest
                        // go to kept slots i - 10.
                        if (i < 10)
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y, "easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z + 30f, "easeType", "linear", "time", 0.5));
                            m_moveFlowerArray[i].transform.SetParent(m_addendTenArray[m_addendTenArray.Count - 1].transform);
                        }
                        else
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                        }
                    }
                    else
                    {
                        // A capacity position with no petal marks kept slot i - 10 as an error.
                        m_errorFlowerArray.Add(m_clickFlowerArray[i - 10]);
                    }
                }
                else if (i < m_moveFlowerArray.Count)
                {
                    // No carry: petal i goes to slot i.
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                }
                else
                {
                    // Kept slots past the last petal become errors.
                    m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                }

            }
            iTween.MoveTo(gameObject, iTween.Hash("time", 1.0f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
        }
        else
        {

            // Equal counts mean the answer is correct. Example: 7 + 5 with slot "12" kept and no
            // carry is also correct. With twelve kept slots, though, input is only unlocked, and
            // the child must still press the ten carry, whose completion opens the tens column
            // through ShowFlowerButton.
            m_currentTestIsCorrect = true;
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                // On a correct carry, the first ten petals shrink into the carried flower (scale ×
                // 0.45). The remaining ones fill the kept slots.
                if (i < 10 && m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x * 0.45f, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y * 0.45f, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z + 30f, "easeType", "linear", "time", 0.5));
                }
                else if (m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                }
                else
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                }
            }
            // Fewer than ten kept answers means this column is finished, so the next column is
            // opened through ShowFlowerButton. With ten or more, input is unlocked here so the
            // child can still press a carry button.
            if (m_clickFlowerArray.Count < 10)
            {
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
            }
            else
            {
                m_duringAnimation = false;
                m_controlRodo = false;
            }

        }


    }
    //被減數-十位的答案判斷。
    void ClickTenJudge()
    {
        // Mirrors ClickOneJudge one column up. The pieces are the tens flowers, including any
        // flower carried from the ones column, and the carry term counts bunches carried to the
        // hundreds.
        m_isDrawLine = false;
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        if (m_augendTenNum)
        {
            Destroy(m_augendTenNum);
        }

        //把數字位的花瓣上色後再創造花被移動的物件。
        for (int i = 0; i < m_addendTenArray.Count; i++)
        {
            // The upper tens list may end with the carried ten flower, so that flower is cloned
            // and counted with the upper tens.
            m_addendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;
            m_moveFlowerArray.Add(Instantiate(m_addendTenArray[i]));
            m_addendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
            // As in the ones judge, index i is valid because the clone list starts empty.
            m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);

        }
        for (int i = 0; i < m_augendTenArray.Count; i++)
        {
            m_augendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;
            m_moveFlowerArray.Add(Instantiate(m_augendTenArray[i]));
            m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
            m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.SetParent(m_removeParent.transform);
        }

        //判斷是不是需要移動錯誤圖層。
        if ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count)
        {

            // Example: upper tens 4, lower tens 7 and a carried ten give 12 clones. Pressing the
            // hundred carry and keeping slot "12" gives 10 + 2 = 12, which is correct. Slot "9"
            // without a carry leaves three flowers as errors.
            m_currentTestIsCorrect = false;
            //一個一個增加。
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                //代表在九裡面。
                if (i < ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count))
                {
                    // With one bunch carried, the first ten flowers fill that bunch's Pos1..Pos10
                    // places and are parented to it.
                    if (m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1 && i < 10)
                    {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y, "easeType", "linear", "time", 0.5));
                        // Hundred-bunch slots are turned by 90 minus the slot angle, unlike the
                        // ten-flower slots, which use angle + 30.
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90f - m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z, "easeType", "linear", "time", 0.5));
                        m_moveFlowerArray[i].transform.SetParent(m_addendHundredArray[m_addendHundredArray.Count - 1].transform);
                    }
                    else if (m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
                    {
                        // The remaining flowers go to kept slots i - 10.
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5));

                    }
                    else
                    {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                        // Kept tens slots use 90 minus their local angle, the same rule as the
                        // bunch places.
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90 - m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5));
                    }
                }
                else
                {
                    // Flowers beyond the capacity become errors and drop onto the path.
                    m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                }
            }
            iTween.MoveTo(gameObject, iTween.Hash("time", 1.0f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
        }
        else if ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count)
        {

            // Too many slots: the surplus kept slots, or the carried bunch when fewer than ten
            // flowers exist, become errors.
            m_currentTestIsCorrect = false;
            for (int i = 0; i < (m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count; i++)
            {
                if (m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
                {
                    if (m_moveFlowerArray.Count < 10)
                    {
                        if (i == 0)
                        {
                            // Fewer than ten flowers cannot fill the carried bunch, so the bunch
                            // is reported once as an error.
                            m_errorFlowerArray.Add(m_addendHundredArray[m_addendHundredArray.Count - 1]);
                        }

                        if (i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90 - m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5));
                        }
                        else if (i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y, "easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90f - m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z, "easeType", "linear", "time", 0.5));
                            m_moveFlowerArray[i].transform.SetParent(m_addendHundredArray[m_addendHundredArray.Count - 1].transform);
                        }
                        else if (i < m_clickFlowerArray.Count)
                        {
                            m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                        }
                    }
                    else if (i < m_moveFlowerArray.Count)
                    {
                        if (i < 10)
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y, "easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90f - m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z, "easeType", "linear", "time", 0.5));
                            m_moveFlowerArray[i].transform.SetParent(m_addendHundredArray[m_addendHundredArray.Count - 1].transform);
                        }
                        else
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90 - m_clickFlowerArray[i - 10].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5));
                        }
                    }
                    else
                    {
                        m_errorFlowerArray.Add(m_clickFlowerArray[i - 10]);
                    }
                }
                else if (i < m_moveFlowerArray.Count)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90 - m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5));
                }
                else
                {
                    m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                }

            }
            iTween.MoveTo(gameObject, iTween.Hash("time", 1.0f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
        }
        else
        {

            m_currentTestIsCorrect = true;
            // On a correct tens answer, the carried ten flower left over from the ones stage is
            // hidden so it is not counted twice.
            if (m_addendTenArray.Count > 0)
            {
                m_addendTenArray[m_addendTenArray.Count - 1].gameObject.SetActive(false);
            }
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                if (i < 10 && m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position.y, "easeType", "linear", "time", 0.5));
                    // Ten flowers shrink to 0.3 of the place scale inside a carried bunch, against
                    // 0.45 for petals inside a carried flower.
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.x * 0.3f, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale.y * 0.3f, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90f - m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localEulerAngles.z, "easeType", "linear", "time", 0.5));
                }
                else if (m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90 - m_clickFlowerArray[i - 10].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5));
                }
                else
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", 90 - m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5));
                }
            }
            // As in the ones judge, ten or more kept slots leave the column open for the hundred
            // carry instead of advancing.
            if (m_clickFlowerArray.Count < 10)
            {
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
            }
            else
            {
                m_duringAnimation = false;
                m_controlRodo = false;
            }

        }


    }
    //被減數-百位的答案判斷。
    void ClickHundredJudge()
    {
        // The hundreds judge has no carry term. It compares the kept slots directly with the
        // hundreds bunches, which include any bunch carried from the tens column.
        m_isDrawLine = false;
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        if (m_augendHundredNum)
        {
            Destroy(m_augendHundredNum);
        }

        //把數字位的花瓣上色後再創造花被移動的物件。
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

        //判斷是不是需要移動錯誤圖層。
        if (m_clickFlowerArray.Count < m_moveFlowerArray.Count)
        {

            // Example: upper hundreds 3 plus a carried bunch give 4 clones. Slot "4" is correct,
            // slot "3" leaves one bunch as an error, and slot "6" makes slots 5 and 6 errors.
            m_currentTestIsCorrect = false;
            //一個一個增加。
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                if (i < m_clickFlowerArray.Count)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5));
                    // On a mismatch the bunches land at 0.75 of the slot's scale.
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x * 0.75f, "y", m_clickFlowerArray[i].transform.localScale.y * 0.75f, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5));
                }
                else
                {
                    m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                }
            }
            iTween.MoveTo(gameObject, iTween.Hash("time", 1.0f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
        }
        else if (m_clickFlowerArray.Count > m_moveFlowerArray.Count)
        {
            // Too many slots: surplus kept slots become errors.
            m_currentTestIsCorrect = false;
            for (int i = 0; i < m_clickFlowerArray.Count; i++)
            {
                if (i < m_moveFlowerArray.Count)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x * 0.75f, "y", m_clickFlowerArray[i].transform.localScale.y * 0.75f, "easeType", "linear", "time", 0.5));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5));
                }
                else
                {
                    m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                }
            }
            iTween.MoveTo(gameObject, iTween.Hash("time", 1.0f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
        }
        else
        {

            m_currentTestIsCorrect = true;
            // Hides the carried hundred bunch made during the tens stage once the hundreds answer
            // is correct.
            m_addendHundredArray[m_addendHundredArray.Count - 1].gameObject.SetActive(false);
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5));
                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5));
            }
            if (m_clickFlowerArray.Count < 10)
            {
                // Fewer than ten kept slots: ShowFlowerButton runs at stage 3 and ends the
                // question.
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
            }
            else
            {
                m_duringAnimation = false;
                m_controlRodo = false;
            }

        }

    }
    
    /// <summary>
    /// Clears the copies matched to answer slots and colours those slots, then goes on to the
    /// failure exit.
    /// </summary>
    void MoveMoreClick()
    {
        // Removes as many clones as there are kept slots, starting from the first clone.
        for (int i = 0; i < m_clickFlowerArray.Count; i++)
        {           
            Destroy(m_moveFlowerArray[i]);
        }
        for (int i = 0; i < m_clickFlowerArray.Count; i++)
        {
            // The kept slots take the coloured bunch sprite of the current question's colour.
            m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
        }
        m_moveFlowerArray.Clear();
        m_clickFlowerArray.Clear();
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
    }
    void MoveLessClick()
    {
        // Removes every clone.
        for (int i = 0; i < m_moveFlowerArray.Count; i++)
        {
            Destroy(m_moveFlowerArray[i]);
        }
        // Destroy leaves the entries in the list, so Count still gives the number of clones, and
        // that many slots are coloured.
        for (int i = 0; i < m_moveFlowerArray.Count; i++)
        {
            m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
        }
        m_moveFlowerArray.Clear();
        m_clickFlowerArray.Clear();
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
    }

    /// <summary>
    /// First half of a check: the addend label turns blue, floats above the column, and its pieces
    /// rise into a grid with lines drawn to the label. MoveAugendNum follows on a timer.
    /// </summary>
    IEnumerator MoveAddendNum()
    {
        // Every check starts here. The line-start list is emptied for the new row.
        m_duringAnimation = true;
        m_startPos.Clear();
        // The ones stage runs only when the upper ones row has petals. An empty row falls through
        // to the final else, which goes straight to MoveAugendNum.
        if (m_clickNum == 1 && m_addendOneArray.Count > 0)
        {
            if (m_addendOne[m_currentTest] != 0)
            {
                m_addendOneNum.GetComponent<TextMesh>().color = Color.blue;
                // The label floats to 0.5 right of the column centre and 0.5 above the top of the
                // upper area. The petals start moving once its 0.5 s tween has ended.
                iTween.MoveTo(m_addendOneNum, iTween.Hash("x", m_one.transform.position.x + 0.5f, "y", m_one.transform.Find("TransparentUp").position.y + m_oY / 2 + 0.5f, "easeType", "linear", "time", 0.5));
                yield return new WaitForSeconds(0.5f);
                //位數往上飄。
                for (int i = 0; i < m_addendOneArray.Count; i++)
                {
                    // Ones petals are laid out 5 per row. Example: i = 7 is row 1, column 2.
                    float tempPosition_y = m_one.transform.Find("TransparentUp").position.y + 0.3f + m_oY / 2 - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - m_addendOneArray[i].GetComponent<Renderer>().bounds.size.y / 2;
                    // Rows step down by one eighth of the area height, and columns step right by
                    // one sixth of its width, measured from 0.3 above the area's top edge.
                    float tempPosition_x = m_one.transform.Find("TransparentUp").position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + m_addendOneArray[i].GetComponent<Renderer>().bounds.size.x / 2;
                    iTween.MoveTo(m_addendOneArray[i], iTween.Hash("x", tempPosition_x, "y", tempPosition_y, "easeType", "linear", "time", 0.5));
                    m_startPos.Add(m_addendOneArray[i]);
                }
                m_endPos = m_addendOneNum;
                m_isDrawLine = true;
                // The lower-row step starts after 0.75 s: the 0.5 s petal tween plus a short pause
                // with the lines shown.
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
            }
            else
            {
                // No addend in this column: the addend step is skipped after a short delay.
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.05f, "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
            }

        }
        else if (m_clickNum == 2 && m_addendTenArray.Count > 0)
        {
            // An upper tens digit of 0 skips straight to the lower row, even when a carried ten
            // flower is in the list. The judge still clones that carried flower.
            if (m_addendTen[m_currentTest] != 0)
            {
                // A shown addend of 0 with flowers present means only a carried flower exists.
                // That case plays the ten-circle animation and clears the list instead of laying
                // flowers out.
                if (int.Parse(m_addendTenNum.GetComponent<TextMesh>().text) > 0)
                {
                    m_addendTenNum.GetComponent<TextMesh>().color = Color.blue;
                    iTween.MoveTo(m_addendTenNum, iTween.Hash("x", m_ten.transform.position.x + 0.5f, "y", m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 + 0.5f, "easeType", "linear", "time", 0.5));

                    // The carried flower is appended last to m_addendTenArray. When the list is
                    // longer than the shown addend, the last entry is left out of the grid so it
                    // stays where the carry put it.
                    int m_temp = m_addendTenArray.Count;
                    if (m_addendTenArray.Count > int.Parse(m_addendTenNum.GetComponent<TextMesh>().text))
                    {
                        m_temp = m_addendTenArray.Count - 1;
                    }
                    yield return new WaitForSeconds(0.5f);

                    for (int i = 0; i < m_temp; i++)
                    {
                        float tempPosition_y = 0;
                        float tempPosition_x = 0;
                        // Grid width grows with the count: 3 per row below 10, 4 per row up to 16,
                        // 5 per row beyond. Example with 3 per row: i = 4 gives row 4 / 3 = 1 and
                        // column 4 % 3 = 1.
                        if (m_addendTenArray.Count < 10)
                        {
                            tempPosition_y = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 3 / 2 + 0.15f) - (m_tY / 2 / 3 - 0.15f) * (i / 3);
                            tempPosition_x = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 3 / 2 + 0.15f) + (m_tX / 3 - 0.15f) * (i % 3);
                        }
                        else if (m_addendTenArray.Count <= 16)
                        {
                            tempPosition_y = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.15f) * (i / 4);
                            tempPosition_x = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 4 / 2 + 0.15f) + (m_tX / 4 - 0.15f) * (i % 4);
                        }
                        else
                        {
                            tempPosition_y = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 5 / 2 + 0.15f) - (m_tY / 2 / 5 - 0.15f) * (i / 5);
                            tempPosition_x = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 5 / 2 + 0.15f) + (m_tX / 5 - 0.15f) * (i % 5);
                        }

                        iTween.MoveTo(m_addendTenArray[i], iTween.Hash("x", tempPosition_x, "y", tempPosition_y, "easeType", "linear", "time", 0.5));
                        m_startPos.Add(m_addendTenArray[i]);
                    }
                    m_endPos = m_addendTenNum;
                    m_isDrawLine = true;
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
                }
                else
                {
                    m_addendTenNum.GetComponent<TextMesh>().color = Color.blue;
                    iTween.MoveTo(m_addendTenNum, iTween.Hash("x", m_ten.transform.position.x + 0.2f, "y", m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 + 0.5f, "easeType", "linear", "time", 0.5));
                    yield return new WaitForSeconds(0.5f);
                    m_OneFlowerToZero = Instantiate(m_OneFlowerToZeroPrefab);
                    m_OneFlowerToZero.transform.position = new Vector3(m_ten.transform.position.x, m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - 0.5f, 0);
                    // Child objects "0".."5" of the animation prefab are switched on one at a
                    // time, 0.1 s apart.
                    for (int i = 0; i < 6; i++)
                    {
                        m_OneFlowerToZero.transform.Find(i.ToString()).gameObject.SetActive(true);
                        yield return new WaitForSeconds(0.1f);
                    }
                    // MoveAugendNum is started by this fade's completion, not by the coroutine, so
                    // the Destroy calls below run while the fade is still going.
                    iTween.ColorTo(m_addendTenNum, iTween.Hash("a", 0, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));
                    yield return new WaitForSeconds(0.3f);
                    Destroy(m_OneFlowerToZero);
                    // The carried flower and the whole list go, so the tens judge clones no upper
                    // flowers.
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
            // Hundreds: bunches are laid out three per row, 0.2 higher than the grid formula
            // gives.
            if (int.Parse(m_addendHundredNum.GetComponent<TextMesh>().text) > 0)
            {
                m_addendHundredNum.GetComponent<TextMesh>().color = Color.blue;
                iTween.MoveTo(m_addendHundredNum, iTween.Hash("x", m_hundred.transform.position.x + 0.5f, "y", m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 + 0.5f, "easeType", "linear", "time", 0.5));

                // The carried bunch, the last entry, stays out of the grid when the list is longer
                // than the upper digit.
                int m_temp = m_addendHundredArray.Count;
                //避免位置超出。
                if (m_addendHundredArray.Count > int.Parse(m_addendHundredNum.GetComponent<TextMesh>().text))
                {
                    m_temp = m_addendHundredArray.Count - 1;
                }

                yield return new WaitForSeconds(0.5f);

                for (int i = 0; i < m_temp; i++)
                {

                    float tempPosition_y = m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 - (m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3);
                    float tempPosition_x = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3);
                    iTween.MoveTo(m_addendHundredArray[i], iTween.Hash("x", tempPosition_x, "y", tempPosition_y + 0.2f, "easeType", "linear", "time", 0.5));
                    m_startPos.Add(m_addendHundredArray[i]);
                }
                m_endPos = m_addendHundredNum;
                m_isDrawLine = true;
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "MoveAugendNum", "onCompleteTarget", gameObject));

            }
            else
            {
                m_addendHundredNum.GetComponent<TextMesh>().color = Color.blue;
                iTween.MoveTo(m_addendHundredNum, iTween.Hash("x", m_hundred.transform.position.x + 0.2f, "y", m_hundred.transform.Find("TransparentUp").position.y + m_tY / 2 + 0.5f, "easeType", "linear", "time", 0.5));
                yield return new WaitForSeconds(0.5f);
                m_OneFlowerToZero = Instantiate(m_OneFlowerToZeroPrefab);
                m_OneFlowerToZero.transform.position = new Vector3(m_hundred.transform.position.x, m_hundred.transform.Find("TransparentUp").position.y + m_tY / 2 - 0.5f, 0);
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
            // No pieces for this column: goes straight to the augend step.
            StartCoroutine(MoveAugendNum());
        }
    }

    /// <summary>
    /// Second half of a check: the addend lines and label are removed, then the augend pieces are
    /// gathered the same way before the column's judge is called.
    /// </summary>
    IEnumerator MoveAugendNum()
    {
        // Ends the upper row's lines before the lower row is gathered.
        m_isDrawLine = false;
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        m_startPos.Clear();
        // Removes the upper label of the column being checked.
        if (m_clickNum == 1 && m_addendOneNum)
        {
            Destroy(m_addendOneNum);
        }
        if (m_clickNum == 2 && m_addendTenNum)
        {
            Destroy(m_addendTenNum);
        }
        if (m_clickNum == 3 && m_addendHundredNum)
        {
            Destroy(m_addendHundredNum);
        }

        //維持位置的花瓣變位置。
        if (m_addendTenArray.Count >= 10 && m_addendTenArray.Count <= 16 && m_clickNum == 2)
        {
            // Before the lower row moves, tens flowers are scaled to 0.25 when there are 10..16
            // upper flowers at stage 2, or to 0.2 whenever there are more than 16. Each case waits
            // 0.5 s.
            for (int i = 0; i < m_addendTenArray.Count; i++)
            {
                m_addendTenArray[i].transform.localScale = new Vector3(0.25f, 0.25f, 0);
            }
            yield return new WaitForSeconds(0.5f);
        }
        else if (m_addendTenArray.Count > 16)
        {
            for (int i = 0; i < m_addendTenArray.Count; i++)
            {
                m_addendTenArray[i].transform.localScale = new Vector3(0.2f, 0.2f, 0);
            }
            yield return new WaitForSeconds(0.5f);
        }

        // The lower row is gathered the same way as the upper one, with its own label as the line
        // end.
        if (m_clickNum == 1 && m_augendOneArray.Count > 0)
        {
            m_augendOneNum.GetComponent<TextMesh>().color = Color.blue;
            // The lower label floats to 0.5 above the centre of the upper area, below where the
            // upper label went.
            iTween.MoveTo(m_augendOneNum, iTween.Hash("x", m_one.transform.position.x + 0.5f, "y", m_one.transform.Find("TransparentUp").position.y + 0.5f, "easeType", "linear", "time", 0.5));
            yield return new WaitForSeconds(0.5f);
            //位數往上飄。
            for (int i = 0; i < m_augendOneArray.Count; i++)
            {
                // Uses the same five-per-row grid as the upper petals, measured from the area's
                // centre instead of its top, so the lower row sits under the upper one.
                float tempPosition_y = m_one.transform.Find("TransparentUp").position.y + 0.3f - m_oY / 2 / 2 / 2 - m_oY / 2 / 2 / 2 * (i / 5) - m_augendOneArray[i].GetComponent<Renderer>().bounds.size.y / 2;
                float tempPosition_x = m_one.transform.Find("TransparentUp").position.x - m_oX / 2 + m_oX / 2 / 2 / 1.5f * (i % 5) + m_augendOneArray[i].GetComponent<Renderer>().bounds.size.x / 2;
                iTween.MoveTo(m_augendOneArray[i], iTween.Hash("x", tempPosition_x, "y", tempPosition_y, "easeType", "linear", "time", 0.5));
                m_startPos.Add(m_augendOneArray[i]);
            }
            m_endPos = m_augendOneNum;
            m_isDrawLine = true;
            iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "ClickOneJudge", "onCompleteTarget", gameObject));
        }
        else if (m_clickNum == 2 && m_augendTenArray.Count > 0)
        {
            m_augendTenNum.GetComponent<TextMesh>().color = Color.blue;
            iTween.MoveTo(m_augendTenNum, iTween.Hash("x", m_ten.transform.position.x + 0.5f, "y", m_ten.transform.Find("TransparentUp").position.y + 0.5f, "easeType", "linear", "time", 0.5));
            yield return new WaitForSeconds(0.5f);

            //像是計數器，要判斷一行超過的數量。
            for (int i = 0; i < m_augendTenArray.Count; i++)
            {
                float tempPosition_y = 0;
                float tempPosition_x = 0;



                // At level 4 the narrow 3-per-row grid is used only below 9 flowers; other levels
                // allow up to 9.
                if ((m_addendTenArray.Count <= 9 && m_currentLevel < 4) || (m_addendTenArray.Count < 9 && m_currentLevel == 4))
                {
                    tempPosition_y = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2 / 3 / 2 + 0.15f) - (m_tY / 2 / 3 - 0.15f) * (i / 3);
                    tempPosition_x = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 3 / 2 + 0.15f) + (m_tX / 3 - 0.15f) * (i % 3);
                }
                else if (m_addendTenArray.Count <= 16)
                {
                    tempPosition_y = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2 / 4 / 2 + 0.15f) - (m_tY / 2 / 4 - 0.15f) * (i / 4);
                    tempPosition_x = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 4 / 2 + 0.15f) + (m_tX / 4 - 0.15f) * (i % 4);
                }
                else
                {
                    tempPosition_y = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2 / 5 / 2 + 0.15f) - (m_tY / 2 / 5 - 0.15f) * (i / 5);
                    tempPosition_x = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 5 / 2 + 0.15f) + (m_tX / 5 - 0.15f) * (i % 5);
                }
                iTween.MoveTo(m_augendTenArray[i], iTween.Hash("x", tempPosition_x, "y", tempPosition_y, "easeType", "linear", "time", 0.5));
                m_startPos.Add(m_augendTenArray[i]);
            }
            m_endPos = m_augendTenNum;
            m_isDrawLine = true;
            iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "ClickTenJudge", "onCompleteTarget", gameObject));
        }
        else if (m_clickNum == 3 && m_augendHundredArray.Count > 0)
        {
            m_augendHundredNum.GetComponent<TextMesh>().color = Color.blue;
            iTween.MoveTo(m_augendHundredNum, iTween.Hash("x", m_hundred.transform.position.x + 0.5f, "y", m_hundred.transform.Find("TransparentUp").position.y + 0.5f, "easeType", "linear", "time", 0.5));
            yield return new WaitForSeconds(0.5f);

            //像是計數器，要判斷一行超過的數量。
            for (int i = 0; i < m_augendHundredArray.Count; i++)
            {
                float tempPosition_y = m_hundred.transform.Find("TransparentUp").position.y - (m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3);
                float tempPosition_x = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3);
                iTween.MoveTo(m_augendHundredArray[i], iTween.Hash("x", tempPosition_x, "y", tempPosition_y + 0.2f, "easeType", "linear", "time", 0.5));
                m_startPos.Add(m_augendHundredArray[i]);
            }
            m_endPos = m_augendHundredNum;
            m_isDrawLine = true;
            iTween.MoveTo(gameObject, iTween.Hash("time", 0.75f, "oncomplete", "ClickHundredJudge", "onCompleteTarget", gameObject));
        }
        else if (m_clickNum == 1)
        {
            // An empty lower row calls the judge directly, without a gather animation.
            ClickOneJudge();
        }
        else if (m_clickNum == 2)
        {
            ClickTenJudge();
        }
        else
        {
            // m_augendHundred is always 0, so the hundreds column always reaches its judge here.
            ClickHundredJudge();
        }
    }
    /// <summary>
    /// Failure exit: the sums rise to y 2.5, the error pieces drop onto the path, the path rises,
    /// and Finish runs after 1 s.
    /// </summary>
    void MoveErrorObject()
    {
        // The sum rises out of the way while the error pieces fall. Every one of these tweens
        // takes 0.5 s.
        iTween.MoveTo(m_fixedParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));
        iTween.MoveTo(m_removeParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));
        for (int i = 0; i < m_errorFlowerArray.Count; i++)
        {
            // When fewer than three ones are wrong, slots "1", "2", "11" and "12" land half their
            // height higher so they sit on the path.
            if (m_errorFlowerArray.Count < 3 && m_clickNum == 1)
            {
                if (m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2" || m_errorFlowerArray[i].name == "11" || m_errorFlowerArray[i].name == "12")
                {
                    // The target y is -6.5 plus the path's height, raised by half the piece's
                    // height for these slots.
                    iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_errorFlowerArray[i].GetComponent<Renderer>().bounds.size.y / 2 + m_walkingPath.GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5));
                    continue;
                }
            }

            iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5));
        }

		// Hides the tablet confirm button while the question ends.
		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
        // The path rises to -5.6 together with the falling pieces. Finish runs after 1 s, once the
        // 0.5 s tweens are done.
        iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5));
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 1.0f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));

    }
    //讓進位按鈕恢復。
    void ShowFlowerButton()
    {
        // Reached after a correct column, from a judge or a carry. The held carry ends, the clones
        // are removed, and the kept slots stay coloured as that column's answer.
        m_clickComposeButton = false;
        for (int i = 0; i < m_moveFlowerArray.Count; i++)
        {
            Destroy(m_moveFlowerArray[i]);
        }

        //把吐出進位花瓣恢復。
        for (int i = 0; i < m_clickFlowerArray.Count; i++)
        {
            // Tens and ones slots show colour through a child object; hundreds slots change their
            // sprite instead.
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
        // Stage 0 shows only the ones column and its carry button, hides the other columns, and
        // sets the layout shift according to the level.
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

            // Below level 2 the whole sum is shifted further left by a hundreds width.
            if (m_currentLevel < 2)
            {
                // Example: with widths of 4 each, the shift is -6 instead of -4.
                m_fixedParent.transform.position = new Vector3(-m_hX / 2 - m_tX / 2 - m_oX / 2, 0, 0);
            }
            else
            {
                m_fixedParent.transform.position = new Vector3(-m_tX / 2 - m_oX / 2, 0, 0);
            }

            m_composeTen.SetActive(true);
            // The carry buttons' components are re-enabled even while the buttons are hidden, so
            // they respond as soon as they are shown.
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
            // Ones done: input is unlocked, any carried ten is coloured, the hundred carry button
            // appears, and the ten carry button stops taking input while the tens column opens.
            m_controlRodo = false;
            m_duringAnimation = false;
            // A list longer than the upper tens digit means a ten was carried, and its flower is
            // the last entry.
            if (m_addendTenArray.Count > m_addendTen[m_currentTest])
            {
                m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }
            m_composeHundred.SetActive(true);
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
            // Tens done: the same steps for the hundreds column. The carried ten flower is
            // destroyed and the thousand button is shown.
            m_controlRodo = false;
            m_duringAnimation = false;
            if (m_addendHundredArray.Count > m_addendHundred[m_currentTest])
            {
                m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }
            // The carried ten flower from the ones stage is removed once the tens column is done.
            if (m_addendTenArray.Count > m_addendTen[m_currentTest])
            {
                Destroy(m_addendTenArray[m_addendTenArray.Count - 1]);
            }

            m_ten.transform.Find("Up").gameObject.SetActive(false);
            m_ten.transform.Find("Down").gameObject.SetActive(false);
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

            // Hundreds done: the sum and the path rise, and Finish runs when the path's 0.5 s
            // tween completes. m_currentTestIsCorrect is still true from the last judge.
            m_hundred.transform.Find("Up").gameObject.SetActive(false);
            m_hundred.transform.Find("Down").gameObject.SetActive(false);


            iTween.MoveTo(m_fixedParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));
            iTween.MoveTo(m_removeParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));
            iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
        }
        else
        {
			if(ResourceManager.Instance.isTablet)
			{
				ChangeiOSConfirmButton(false);
			}
            // Any other stage value ends the question the same way, but with a separate 1 s timer.
            iTween.MoveTo(m_fixedParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));
            iTween.MoveTo(m_removeParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5));
            iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5));
            iTween.MoveTo(this.gameObject, iTween.Hash("time", 1.0f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
        }
    }

    /// <summary>
    /// Called every frame while m_isDrawLine is set. It rebuilds one line from each piece to the
    /// label, so lines follow the pieces while they move.
    /// </summary>
    void drawBundleLines(List<GameObject> tempStart, GameObject tempEnd)
    {
        // Lines from the previous frame are destroyed first, so only one set exists at a time.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        float tempPosition_x = 0;
        float tempPosition_y = 0;
        // In the ones column, the line start is offset to the petal's top instead of its centre.
        if (m_clickNum == 1)
        {
            // The offset is read from the first piece only and applied to all pieces. x moves left
            // by a quarter of the colour sprite's width, then right by 0.45. y moves up by the
            // sprite's height less 0.15.
            tempPosition_x = -tempStart[0].transform.Find(m_color[m_currentTest]).GetComponent<Renderer>().bounds.size.x / 2 / 2 + 0.45f;
            tempPosition_y = tempStart[0].transform.Find(m_color[m_currentTest]).GetComponent<Renderer>().bounds.size.y - 0.15f;
        }

        for (int i = 0; i < tempStart.Count; i++)
        {
            linePoints[0] = new Vector2(tempStart[i].transform.position.x + tempPosition_x, tempStart[i].transform.position.y + tempPosition_y);
            // The label end sits 0.3 below the label and 0.25 left of it. It is 0.35 left instead
            // only when both upper ones and tens lists hold ten or more pieces and the stage is
            // not hundreds.
            if (m_addendOneArray.Count < 10 || m_addendTenArray.Count < 10 || m_clickNum == 3)
            {
                linePoints[1] = new Vector2(tempEnd.transform.position.x - 0.25f, tempEnd.transform.position.y - 0.3f);
            }
            else
            {
                linePoints[1] = new Vector2(tempEnd.transform.position.x - 0.35f, tempEnd.transform.position.y - 0.3f);
            }
            // Each line is 0.05 wide, drawn at once in a fixed opaque colour and kept in ListLines
            // until the next redraw.
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Color32(7, 120, 229, 255));
            line.Draw();
            ListLines.Add(line);
        }

        // Raises the Vectrosity canvas to sorting order 7, one above the flowers' order 6, so the
        // lines draw on top. It is done only once.
        if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 7)
        {
            GameObject tempGameObject = GameObject.Find("VectorCanvas");
            tempGameObject.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            tempGameObject.GetComponent<Canvas>().sortingOrder = 7;
        }

    }
}
