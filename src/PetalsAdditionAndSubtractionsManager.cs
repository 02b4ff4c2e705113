/*
 * Runs a place-value exercise of seven three-digit questions, each an addition or a subtraction,
 * drawn as petals for ones, flowers for tens and bound bundles for hundreds in three vases. Start
 * loads the prefabs, generates every question up front in InitGameVariables and builds the scene
 * for m_currentTest. MouseActions then takes one answer per place, ones first, then tens, then
 * hundreds, with m_clickNum tracking the place, and each commit calls the matching Click*Judge.
 * The judges chain iTween callbacks, and for subtraction the Move*Petals coroutines, by method
 * name. A right place ends in ShowFlowerButton, and a right hundreds answer or any failure ends in
 * Finish. NewTest destroys the two scene roots, clears every list and rebuilds the current
 * question.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Derives from SectionManager, which supplies the p_ fields used here (asset bundle, player,
/// beacon, redo, info, gold and the tablet confirm button). The base class also provides
/// BuildCommonUI, ChangeiOSConfirmButton and the UpdatePlayerOn* and UpdateStatusBarOn* calls that
/// Finish relies on.
/// </summary>
public class PetalsAdditionAndSubtractionsManager : SectionManager
{
    
    /// <summary>
    /// Created once and never parented to either scene root, so NewTest keeps it. BuildSectionUI
    /// only moves it back to y -7.5, because both end animations raise it to y -5.6.
    /// </summary>
    private GameObject m_walkingPath;
    /// <summary>
    /// Vases for the hundreds, tens and ones. They are instantiated again in every BuildSectionUI
    /// from the addition or subtraction prefabs and parented to m_fixedParent. Their Up, Down,
    /// Zero, Flower, TransparentUp and TransparentDown children are looked up by name throughout
    /// the class, so every vase prefab needs all of them.
    /// </summary>
    private GameObject m_hundred, m_ten, m_one;
    /// <summary>
    /// Horizontal rule under the second operand. It is placed at height m_sY and stretched by an
    /// x-scale of 2.4.
    /// </summary>
    private GameObject m_line;
    /// <summary>
    /// Each build instantiates only the sign for the current question's operation, and the other
    /// field keeps whatever it held before. The subtraction judges slide the BlueSub, BlueTenSub
    /// and BlueHundredSub children of m_subSign.
    /// </summary>
    private GameObject m_addSign, m_subSign;
    /// <summary>
    /// Shows the previewed count as text. It lives under m_fixedParent, starts hidden and is moved
    /// into the top-left corner of the lower slot of the place being answered.
    /// </summary>
    private GameObject m_tips;
    /// <summary>
    /// Root for the vases, rule, sign and tip. NewTest destroys it, and both end animations move it
    /// to y 2.5 so the whole board rises together.
    /// </summary>
    private GameObject m_fixedParent;
    /// <summary>
    /// Root for the petals, flowers, binds and the flying copies made by the addition judges, so
    /// destroying it in NewTest removes every spawned item at once.
    /// </summary>
    private GameObject m_removeParent;
    /// <summary>
    /// Instantiated once in InitGameVariables and not parented to either root, so it survives every
    /// NewTest and redo.
    /// </summary>
    private GameObject m_bgForMenu;
    
    /// <summary>
    /// Index of the question on screen, from 0 up to m_maxTest - 1, into every per-question array.
    /// Only Finish advances it, and only after a correct answer, so a redo or a failure replays the
    /// same digits and colour.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Outcome flag read by Finish. The judges set it when they compare counts, ShowFlowerButton
    /// sets it true, and MoveErrorObject and RedoCurrentTest set it false.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions drops every event before any other check. NewTest resets it to
    /// false after rebuilding.
    /// </summary>
    private bool m_duringAnimation;
    
    /// <summary>
    /// Level copied from GameController at start. Level 0 gives only addition and level 1 only
    /// subtraction. Levels 2 and 3 mix both by the parity of m_tempRandom, each with the opposite
    /// mapping.
    /// </summary>
    private int m_currentLevel;
    private int[] m_randomPetal;
    
    /// <summary>
    /// Height (Y) and width (X) of the TransparentUp renderer bounds of the hundreds (h), tens (t)
    /// and ones (o) vases. They are refreshed in every BuildSectionUI and feed all item and sign
    /// placement.
    /// </summary>
    private float m_hY, m_hX, m_tY, m_tX, m_oY, m_oX;
    
    /// <summary>
    /// Spawned ones petals of the first operand, the minuend in subtraction, in creation order. The
    /// judges and coroutines pair items by index, so this order decides which petals fly to which
    /// slot and which are popped.
    /// </summary>
    private List<GameObject> m_addendOneArray = new List<GameObject> ();
    /// <summary>
    /// Generated ones digit of the first operand for each question. After a build the list above
    /// holds exactly this many petals.
    /// </summary>
    private int[] m_addendOne;
    /// <summary>
    /// Spawned ones petals of the second operand, the subtrahend in subtraction, in creation order.
    /// </summary>
    private List<GameObject> m_augendOneArray = new List<GameObject> ();
    /// <summary>
    /// Generated ones digit of the second operand for each question.
    /// </summary>
    private int[] m_augendOne;
    
    /// <summary>
    /// Tens flowers of the first operand. The judges treat any Count above
    /// m_addendTen[m_currentTest] as one carried ten that the ones petals fly into, and
    /// ShowFlowerButton destroys that last item once the tens place is right.
    /// </summary>
    private List<GameObject> m_addendTenArray = new List<GameObject> ();
    /// <summary>
    /// Generated tens digit of the first operand for each question.
    /// </summary>
    private int[] m_addendTen;
    /// <summary>
    /// Tens flowers of the second operand, in creation order.
    /// </summary>
    private List<GameObject> m_augendTenArray = new List<GameObject> ();
    private int[] m_augendTen;
    
    /// <summary>
    /// Hundreds binds of the first operand. ClickTenJudge treats a Count above
    /// m_addendHundred[m_currentTest] as a carried bind whose pos1 to pos10 children receive ten
    /// tens flowers.
    /// </summary>
    private List<GameObject> m_addendHundredArray = new List<GameObject> ();
    /// <summary>
    /// Generated hundreds digit of the first operand for each question.
    /// </summary>
    private int[] m_addendHundred;
    /// <summary>
    /// Hundreds binds of the second operand, in creation order.
    /// </summary>
    private List<GameObject> m_augendHundredArray = new List<GameObject> ();
    /// <summary>
    /// Generated hundreds digit of the second operand for each question.
    /// </summary>
    private int[] m_augendHundred;

    /// <summary>
    /// Answer slots committed for the place being judged, in numeric order of their names (1, 2, …
    /// or 11, 12, …). The judges pair index i here with flying item i. The list is cleared when a
    /// place ends and by NewTest.
    /// </summary>
    private List<GameObject> m_clickFlowerArray = new List<GameObject> ();
    
    /// <summary>
    /// Copies of the operand items made by the addition judges. The copies fly to the slots while
    /// the originals stay behind as faded ghosts. Each judge starts with this list empty, and it is
    /// cleared again when a place ends.
    /// </summary>
    private List<GameObject> m_moveFlowerArray = new List<GameObject> ();
    
    /// <summary>
    /// Items left over when the counts differ. MoveErrorObject drops them onto the path, and
    /// UpdatePlayerOnFailure takes the beacon's x from them. NewTest clears it.
    /// </summary>
    private List<GameObject> m_errorFlowerArray = new List<GameObject> ();
    
    /// <summary>
    /// Per-question roll from 0 to 9. Only its parity is read, and only on levels 2 and 3.
    /// </summary>
    private int[] m_tempRandom;
    /// <summary>
    /// Per-question colour name. Every petal, flower, bind and answer slot has a child with this
    /// name, and that child is shown, faded or flown.
    /// </summary>
    private string[] m_color;
    
    /// <summary>
    /// Count of places committed for this question. While previewing, 0, 1 and 2 select the ones,
    /// tens and hundreds. The commit paths increment it first, so the judges see 1, 2 or 3.
    /// </summary>
    private int m_clickNum;
    /// <summary>
    /// When true, answer choices are numbered from 11 instead of 1 in the preview, clear and commit
    /// code. BuildSectionUI and ShowFlowerButton reset it, so it applies to at most one place.
    /// </summary>
    private bool m_clickComposeButton;

    /// <summary>
    /// Set when a place is committed and cleared when ShowFlowerButton hands input to the next
    /// place or NewTest rebuilds. While set, redo and the return, info and gold buttons are
    /// ignored.
    /// </summary>
    private bool m_controlRodo;
    
    /// <summary>
    /// Tablet only: the last previewed choice, a numbered slot or Zero, which the confirm button
    /// commits. It is set to null on commit. On desktop nothing sets it, so the blocks that clear a
    /// previous preview through it never run there.
    /// </summary>
    private GameObject m_clickObj;
    
    /// <summary>
    /// Prefabs loaded once in LoadAssetBundle and instantiated by BuildSectionUI and the judges.
    /// The bind prefab's own sprite and the sprites of its colour children also serve as the plain
    /// and coloured sprites for hundreds answer slots.
    /// </summary>
    private GameObject m_walkingPathPrefab;
    private GameObject m_hundredPrefab, m_tenPrefab, m_onePrefab;
    private GameObject m_flowerBindPrefab, m_flowerPrefab;
    private GameObject m_petalPrefab, m_subPetalPrefab;
    private GameObject m_linePrefab;
    private GameObject m_addPrefab, m_subPrefab;
    private GameObject m_composeTenPrefab, m_composeHundredPrefab;
    private GameObject m_tipsPrefab;
    private GameObject m_subHundredPrefab, m_subTenPrefab, m_subOnePrefab;
    private GameObject m_bgForMenuPrefab;
    
    /// <summary>
    /// Sprite that BuildSectionUI assigns to the scene object named Background.
    /// </summary>
    private Sprite m_bgPrefab;
    
    /// <summary>
    /// Number of questions per run. It sizes every per-question array and is the denominator of the
    /// progress fraction in Finish.
    /// </summary>
    private int m_maxTest = 7;

    /// <summary>
    /// Order matters: LoadFont edits the tips prefab, so it runs after LoadAssetBundle, and
    /// BuildSectionUI reads the generated questions and m_currentTest, so it runs last.
    /// </summary>
    private void Start ()
    {
        BuildCommonUI ();
        LoadAssetBundle ();
        LoadFont ();
        InitGameVariables ();
        m_currentTest = 0;
        BuildSectionUI ();
    }

    /// <summary>
    /// Each name must match an asset in p_assetBundle exactly, including the lower-case t in
    /// Composeten. A missing asset leaves its field null and fails at its first use.
    /// </summary>
    protected override void LoadAssetBundle ()
    {
        m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject> ("WalkingPath");
        
        m_hundredPrefab = p_assetBundle.LoadAsset<GameObject> ("Hundred");
        m_subHundredPrefab = p_assetBundle.LoadAsset<GameObject> ("SubHundred");
        m_tenPrefab = p_assetBundle.LoadAsset<GameObject> ("Ten");
        m_subTenPrefab = p_assetBundle.LoadAsset<GameObject> ("SubTen");
        m_onePrefab = p_assetBundle.LoadAsset<GameObject> ("One");
        m_subOnePrefab = p_assetBundle.LoadAsset<GameObject> ("SubOne");
        
        m_linePrefab = p_assetBundle.LoadAsset<GameObject> ("Line");
        
        m_addPrefab = p_assetBundle.LoadAsset<GameObject> ("Add");
        m_subPrefab = p_assetBundle.LoadAsset<GameObject> ("Sub");
        
        m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject> ("FlowerBind");
        m_flowerPrefab = p_assetBundle.LoadAsset<GameObject> ("Flower");
        m_petalPrefab = p_assetBundle.LoadAsset<GameObject> ("Petal");
        m_subPetalPrefab = p_assetBundle.LoadAsset<GameObject> ("SubPetal");

        m_composeHundredPrefab = p_assetBundle.LoadAsset<GameObject> ("ComposeHundred");
        m_composeTenPrefab = p_assetBundle.LoadAsset<GameObject> ("Composeten");
        
        m_tipsPrefab = p_assetBundle.LoadAsset<GameObject> ("Tips");
        
        m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject> ("BgForMenu");
        
        m_bgPrefab = p_assetBundle.LoadAsset<Sprite> ("BG");
    }
    
    /// <summary>
    /// Sets the font on the loaded tips prefab itself, so every m_tips instance made later in
    /// BuildSectionUI already carries it.
    /// </summary>
    protected void LoadFont()
    {
        Font chineseFont = ResourceManager.Instance.defaultChineseFont;
        m_tipsPrefab.transform.Find ("Text").GetComponent<TextMesh> ().font = chineseFont;
        // A TextMesh draws with its MeshRenderer's material, which must be the font's own material
        // for the glyphs of the new font to appear.
        m_tipsPrefab.transform.Find ("Text").GetComponent<MeshRenderer> ().material = chineseFont.material;
    }

    protected override void InitGameVariables ()
    {
        // Made here rather than in BuildSectionUI, so there is one for the whole run and
        // rebuilding does not duplicate it.
        m_bgForMenu = Instantiate (m_bgForMenuPrefab);

        // Read once. A level change needs a new section instance, because every question below is
        // generated from this value.
        m_currentLevel = GameController.Instance.currentLevel;
        
        // Six digit arrays hold the two operands for each place. Index i is question i, and
        // BuildSectionUI spawns exactly that many items per list.
        m_addendOne = new int[m_maxTest];
        m_addendTen = new int[m_maxTest];
        m_addendHundred = new int[m_maxTest];
        
        m_augendOne = new int[m_maxTest];
        m_augendTen = new int[m_maxTest];
        m_augendHundred = new int[m_maxTest];
        
        m_tempRandom = new int[m_maxTest];
        m_color = new string[m_maxTest];
        
        // Each of the m_maxTest questions is generated up front, so progress and redo always
        // replay the same numbers. m_tempRandom's parity picks addition or subtraction for levels
        // 2 and 3.
        for (int i = 0; i < m_maxTest; i++) {
            // One roll per question index. If the slot is regenerated below, the roll is drawn
            // again, so the operation of a retried slot can change on levels 2 and 3.
            m_tempRandom [i] = Random.Range (0, 10);
            // This condition means "this question is addition". Level 0 is always addition. Level
            // 2 uses addition on even rolls and level 3 on odd ones. The same test is repeated
            // wherever the class chooses between the add and subtract assets.
            if (m_currentLevel == 0 || (m_currentLevel == 2 && m_tempRandom [i] % 2 == 0) ||
                (m_currentLevel == 3 && m_tempRandom [i] % 2 != 0)) {
                // Random.Range with ints excludes the upper bound, so each addition digit is 1..5.
                // When the first digit is 5 the second is capped at 4, so a single place sums to
                // at most 9 (5+4 or 4+5).
                m_addendOne [i] = Random.Range (1, 6);
                if (m_addendOne [i] == 5) {
                    m_augendOne [i] = Random.Range (1, m_addendOne [i]);
                } else {
                    m_augendOne [i] = Random.Range (1, 6);
                }
                
                // Worked example: first-operand digits 2, 3, 5 (hundreds, tens, ones) make 235,
                // and second-operand digits 1, 4, 4 make 144. Every place sums to 9 or less, so
                // 379 needs no carry.
                m_addendTen [i] = Random.Range (1, 6);
                if (m_addendTen [i] == 5) {
                    m_augendTen [i] = Random.Range (1, m_addendTen [i]);
                } else {
                    m_augendTen [i] = Random.Range (1, 6);
                }
                
                m_addendHundred [i] = Random.Range (1, 6);
                if (m_addendHundred [i] == 5) {
                    m_augendHundred [i] = Random.Range (1, m_addendHundred [i]);
                } else {
                    m_augendHundred [i] = Random.Range (1, 6);
                }
            } else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_tempRandom [i] % 2 != 0) ||
                       (m_currentLevel == 3 && m_tempRandom [i] % 2 == 0)) {
                // The minuend digits are 2..5 and each subtrahend digit is 1..that digit. Every
                // place difference is therefore 0..4, so no place needs to borrow.
                m_addendOne [i] = Random.Range (2, 6);
                // Worked example: minuend digits 4, 3, 5 make 435. The subtrahend digits are drawn
                // from 1..4, 1..3 and 1..5 and could be 2, 3, 1, which is 231, leaving 204. A
                // place difference of 0, like the tens here, is answered with the Zero button.
                m_addendTen [i] = Random.Range (2, 6);
                m_addendHundred [i] = Random.Range (2, 6);
                
                m_augendOne [i] = Random.Range (1, m_addendOne [i] + 1);
                m_augendTen [i] = Random.Range (1, m_addendTen [i] + 1);
                m_augendHundred [i] = Random.Range (1, m_addendHundred [i] + 1);
                
                // If all three places are equal the answer is 0 in every place, so the question is
                // rolled again until at least one place differs.
                while (m_addendOne [i] == m_augendOne [i] && m_addendTen [i] == m_augendTen [i] &&
                m_addendHundred [i] == m_augendHundred [i]) {
                    m_addendOne [i] = Random.Range (2, 6);
                    m_addendTen [i] = Random.Range (2, 6);
                    m_addendHundred [i] = Random.Range (2, 6);
                    
                    m_augendOne [i] = Random.Range (1, m_addendOne [i] + 1);
                    m_augendTen [i] = Random.Range (1, m_addendTen [i] + 1);
                    m_augendHundred [i] = Random.Range (1, m_addendHundred [i] + 1);
                }
            }
            
            // If this question matches the previous one in every place, i is decremented so the
            // loop regenerates the same slot.
            if (i > 0 && m_augendOne [i] == m_augendOne [i - 1] && m_addendOne [i] == m_addendOne [i - 1] &&
            m_augendTen [i] == m_augendTen [i - 1] && m_addendTen [i] == m_addendTen [i - 1] &&
            m_augendHundred [i] == m_augendHundred [i - 1] && m_addendHundred [i] == m_addendHundred [i - 1]) {
                // The loop's i++ then returns to the same slot, so its roll and digits are drawn
                // again. Index 0 is never compared, so the first question is kept as drawn.
                i--;
            }
            
            // Range(0, 5) yields 0..4. The chosen name must match a child object on every petal,
            // flower, bind and vase prefab, because it is looked up with Find.
            int m_tempint = Random.Range (0, 5);
            // m_tempint only picks a colour name and is not stored anywhere else.
            switch (m_tempint) {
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
    /// Rebuilds the whole scene for m_currentTest. NewTest destroys m_fixedParent and
    /// m_removeParent first, so everything created here must hang under one of those two roots.
    /// </summary>
    protected override void BuildSectionUI ()
    {
        // The tablet confirm button starts hidden for each question and is shown only after a
        // choice is previewed.
        ChangeiOSConfirmButton(false);
        
        // GameObject.Find searches the scene by name, so an object named Background must exist
        // when this runs.
        GameObject.Find ("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;
        
        // 创建水路
        if (!m_walkingPath) {
            m_walkingPath = Instantiate (m_walkingPathPrefab);
        } else {
            // Reset because both end animations move the path to y -5.6.
            m_walkingPath.transform.position = new Vector3 (0.0f, -7.5f, 0.0f);
        }
        
        // 创建花瓶
        m_fixedParent = new GameObject ("Parent");
        
        // Addition and subtraction use different vase prefabs. The subtraction prefabs are
        // expected to carry the extra children (RedMesh targets and Blue*Sub signs) that the
        // Move*Petals coroutines look up.
        if (m_currentLevel == 0 || (m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 == 0) ||
            (m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 != 0)) {
            m_hundred = Instantiate (m_hundredPrefab);
            m_ten = Instantiate (m_tenPrefab);
            m_one = Instantiate (m_onePrefab);
        } else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 != 0) ||
                   (m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 == 0)) {
            m_hundred = Instantiate (m_subHundredPrefab);
            m_ten = Instantiate (m_subTenPrefab);
            m_one = Instantiate (m_subOnePrefab);
        }
        
        // Only the ones vase is active for input at the start. ShowFlowerButton enables the tens
        // and then the hundreds as each place is answered.
        m_one.transform.Find ("Up").gameObject.SetActive (true);
        m_one.transform.Find ("Down").gameObject.SetActive (true);
        m_one.transform.Find ("Zero").gameObject.SetActive (true);
        m_one.transform.Find ("Flower").gameObject.SetActive (true);

        // The vase sizes are taken from the TransparentUp child's renderer bounds. They drive all
        // of the placement arithmetic below, so the vase art sets the layout.
        m_hY = m_hundred.transform.Find ("TransparentUp").GetComponent<Renderer> ().bounds.size.y;
        m_hX = m_hundred.transform.Find ("TransparentUp").GetComponent<Renderer> ().bounds.size.x;
        m_tY = m_ten.transform.Find ("TransparentUp").GetComponent<Renderer> ().bounds.size.y;
        m_tX = m_ten.transform.Find ("TransparentUp").GetComponent<Renderer> ().bounds.size.x;
        m_oY = m_one.transform.Find ("TransparentUp").GetComponent<Renderer> ().bounds.size.y;
        m_oX = m_one.transform.Find ("TransparentUp").GetComponent<Renderer> ().bounds.size.x;
        
        // The hundreds vase is the anchor at x 0. The other two are placed from it, and the whole
        // group is shifted later through m_fixedParent.
        m_hundred.transform.position = new Vector3 (0.0f, -0.85f, 0.0f);
        // The vases sit edge to edge. Each centre is the previous centre plus half of each width,
        // with the ones to the right of the tens and the tens to the right of the hundreds.
        m_ten.transform.position = new Vector3 (m_hundred.transform.position.x + m_hX / 2 + m_tX / 2, -0.85f, 0.0f);
        // Worked example: widths of 2, 2 and 2 put the hundreds at x 0, the tens at 0 + 1 + 1 = 2
        // and the ones at 2 + 1 + 1 = 4, before the group shift.
        m_one.transform.position = new Vector3 (m_ten.transform.position.x + m_tX / 2 + m_oX / 2, -0.85f, 0.0f);
        
        // The vases are parented after being placed, while m_fixedParent is still at the origin,
        // so their world positions do not change.
        m_hundred.transform.SetParent (m_fixedParent.transform);
        m_ten.transform.SetParent (m_fixedParent.transform);
        m_one.transform.SetParent (m_fixedParent.transform);

        // 加号与横线
        m_line = Instantiate (m_linePrefab);
        
        if (m_currentLevel == 0 || (m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 == 0) ||
            (m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 != 0)) {
            m_addSign = Instantiate (m_addPrefab);
        } else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 != 0) ||
            (m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 == 0)) {
            m_subSign = Instantiate (m_subPrefab);
        }
        
        // 计算每个物体的坐标
        float m_sY = m_one.transform.Find ("TransparentUp").position.y - m_oY / 2 - 
            (m_one.transform.Find ("TransparentUp").position.y - (m_one.transform.Find ("TransparentDown").position.y + m_oY / 2 + 
            m_one.transform.Find ("TransparentDown").GetComponent<Renderer> ().bounds.size.y / 2)) / 2;
        
        // The whole fixed group is shifted left after the children are placed. The placement maths
        // above uses positions from before this shift, so the order of these steps matters.
        m_fixedParent.transform.position = new Vector3 (-m_tX / 2 - m_oX / 2, 0.0f, 0.0f);
        
        // 横线的移动
        m_line.transform.localScale = new Vector3 (2.4f, 1.0f, 1.0f);
        if (m_currentLevel == 0 || (m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 == 0) ||
            (m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 != 0)) {
            // The sign sits half a unit left of the hundreds vase's left edge and one unit above
            // the rule. m_hundred's position already includes the group shift here, so the sign is
            // set in world space before parenting.
            m_addSign.transform.position = new Vector3 (m_hundred.transform.position.x - m_hX / 2 - 0.5f, 
                                                        m_sY + 1.0f, 0.0f);
        } else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 != 0) ||
                   (m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 == 0)) {
            m_subSign.transform.position = new Vector3 (m_hundred.transform.position.x - m_hX / 2 - 0.5f, 
                                                        m_sY + 1.0f, 0.0f);
        }
        
        // The line's left end is placed at the right edge of the ones vase. This relies on the
        // line sprite's pivot and its 2.4 x-scale to span all three vases.
        m_line.transform.position = new Vector3 (m_one.transform.position.x + m_oX / 2, m_sY, 0.0f);
        m_line.transform.SetParent (m_fixedParent.transform);
        if (m_currentLevel == 0 || (m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 == 0) ||
            (m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 != 0)) {
            // Parented after positioning, so the world positions just set are kept.
            m_addSign.transform.SetParent (m_fixedParent.transform);
        } else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 != 0) ||
                   (m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 == 0)) {
            m_subSign.transform.SetParent (m_fixedParent.transform);
        }
        
        // 提示语
        m_tips = Instantiate (m_tipsPrefab);
        // Under m_fixedParent, so it rises with the vases in the end animations and is destroyed
        // with them.
        m_tips.transform.SetParent (m_fixedParent.transform);
        // Hidden until a choice is previewed in MouseActions.
        m_tips.SetActive (false);
        
        // 创建物体
        m_removeParent = new GameObject ("RemoveObj");
        GameObject g = null;
        // Ones petals are laid out five per row: column i % 5, row i / 5. The top number's petals
        // start at the top edge of the upper slot, and the second number's petals start at its
        // centre.
        for (int i = 0; i < m_addendOne[m_currentTest]; i++) {
            if (m_currentLevel == 0 || (m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 == 0) ||
                (m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 != 0)) {
                g = Instantiate (m_petalPrefab);
                // Worked numbers: with m_oY = 4 the row step is (4 / 2) / 2 / 2 = 0.5, and with
                // m_oX = 2.8 the column step is (2.8 / 2) / 2 / 1.4 = 0.5. Petal i = 7 goes to row
                // 1, column 2: 0.5 below the first row and 1.0 right of the first column.
                float m_oy = (m_one.transform.Find ("TransparentUp").position.y + m_oY / 2) - (m_oY / 2) / 2 / 2 -
                (m_oY / 2) / 2 / 2 * (i / 5) - g.GetComponent<Renderer> ().bounds.size.y / 2 + 0.2f;
                float m_ox = m_one.transform.Find ("TransparentUp").position.x - m_oX / 2 + (m_oX / 2) / 2 / 1.4f * (i % 5) +
                    g.GetComponent<Renderer> ().bounds.size.x * 1.4f - 0.6f;
                g.transform.position = new Vector3 (m_ox, m_oy, 0.0f);
            } else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 != 0) ||
                       (m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 == 0)) {
                // Subtraction petals are raised by 0.3 compared with addition petals.
                g = Instantiate (m_subPetalPrefab);
                float m_oy = (m_one.transform.Find ("TransparentUp").position.y + 0.3f + m_oY / 2) - (m_oY / 2) / 2 / 2 -
                    (m_oY / 2) / 2 / 2 * (i / 5) -  g.GetComponent<Renderer> ().bounds.size.y / 2;
                float m_ox = m_one.transform.Find ("TransparentUp").position.x - m_oX / 2 + (m_oX / 2) / 2 / 1.4f * (i % 5) +
                    g.GetComponent<Renderer> ().bounds.size.x * 1.4f - 0.6f;
                g.transform.position = new Vector3 (m_ox, m_oy, 0.0f);
            }
            // Each item prefab has a child per colour. Only the question's colour is turned on,
            // and the judges later fade or fly that same child.
            g.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
            // Added in creation order, which the judges use to pair items with slots by index.
            m_addendOneArray.Add (g);
            g.transform.SetParent (m_removeParent.transform);
        }
        for (int i = 0; i < m_augendOne[m_currentTest]; i++) {
            if (m_currentLevel == 0 || (m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 == 0) ||
                (m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 != 0)) {
                g = Instantiate (m_petalPrefab);
                float m_oy = (m_one.transform.Find ("TransparentUp").position.y) - (m_oY / 2) / 2 / 2 -
                    (m_oY / 2) / 2 / 2 * (i / 5) - g.GetComponent<Renderer> ().bounds.size.y / 2;
                float m_ox = m_one.transform.Find ("TransparentUp").position.x - m_oX / 2 + (m_oX / 2) / 2 / 1.4f * (i % 5) +
                    g.GetComponent<Renderer> ().bounds.size.x * 1.4f - 0.6f;
                g.transform.position = new Vector3 (m_ox, m_oy, 0.0f);
            } else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 != 0) ||
                       (m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 == 0)) {
                g = Instantiate (m_subPetalPrefab);
                float m_oy = m_one.transform.Find ("TransparentUp").position.y + 0.3f - (m_oY / 2) / 2 / 2 -
                    (m_oY / 2) / 2 / 2 * (i / 5) - g.GetComponent<Renderer> ().bounds.size.y / 2;
                float m_ox = m_one.transform.Find ("TransparentUp").position.x - m_oX / 2 + (m_oX / 2) / 2 / 1.4f * (i % 5) +
                    g.GetComponent<Renderer> ().bounds.size.x * 1.4f - 0.6f;
                g.transform.position = new Vector3 (m_ox, m_oy, 0.0f);
            }
            g.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
            m_augendOneArray.Add (g);
            g.transform.SetParent (m_removeParent.transform);
        }
        
        // Tens flowers and hundreds binds use a three-column grid: column i % 3, row i / 3. For
        // example, the 4th flower (i = 3) goes to row 1, column 0.
        for (int i = 0; i < m_addendTen[m_currentTest]; i++) {
            g = Instantiate (m_flowerPrefab);
            // Worked numbers: with m_tX = 3 the first column sits 3 / 6 + 0.15 = 0.65 right of the
            // vase's left edge, and each further column is 3 / 3 - 0.15 = 0.85 further. With m_tY
            // = 3 the first row is 3 / 12 + 0.15 = 0.4 below the top, and rows are 0.35 apart.
            float m_ty = (m_ten.transform.Find ("TransparentUp").position.y + m_tY / 2) - (m_tY / 2 / 3 / 2 + 0.15f) - 
                (m_tY / 6 - 0.15f) * (i / 3);
            float m_tx = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + (m_tX / 6 + 0.15f) +
                (m_tX / 3 - 0.15f) * (i % 3);
            g.transform.position = new Vector3 (m_tx, m_ty, 0.0f);
            g.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
            m_addendTenArray.Add (g);
            g.transform.SetParent (m_removeParent.transform);
        }
        for (int i = 0; i < m_augendTen[m_currentTest]; i++) {
            g = Instantiate (m_flowerPrefab);
            // The second operand's tens start from the TransparentUp centre rather than its top
            // edge, so they sit below the first operand's flowers.
            float m_ty = (m_ten.transform.Find ("TransparentUp").position.y) - (m_tY / 2 / 3 / 2 + 0.15f) - 
                (m_tY / 6 - 0.15f) * (i / 3);
            float m_tx = m_ten.transform.Find ("TransparentUp").position.x - m_tX / 2 + (m_tX / 6 + 0.15f) +
                (m_tX / 3 - 0.15f) * (i % 3);
            g.transform.position = new Vector3 (m_tx, m_ty, 0.0f);
            g.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
            m_augendTenArray.Add (g);
            g.transform.SetParent (m_removeParent.transform);
        }
        
        // Same three-column grid as the tens, sized from the hundreds vase.
        for (int i = 0; i < m_addendHundred[m_currentTest]; i++) {
            g = Instantiate (m_flowerBindPrefab);
            float m_hy = (m_hundred.transform.Find ("TransparentUp").position.y + m_hY / 2) - (m_hY / 2 / 3 / 2 + 0.15f) - 
            (m_hY / 6 - 0.15f) * (i / 3);
            float m_hx = m_hundred.transform.Find ("TransparentUp").position.x - m_hX / 2 + (m_hX / 6 + 0.15f) + 
            (m_hX / 3 - 0.15f) * (i % 3);
            g.transform.position = new Vector3 (m_hx, m_hy, 0.0f);
            g.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
            m_addendHundredArray.Add (g);
            g.transform.SetParent (m_removeParent.transform);
        }
        for (int i = 0; i < m_augendHundred[m_currentTest]; i++) {
            g = Instantiate (m_flowerBindPrefab);
            float m_hy = (m_hundred.transform.Find ("TransparentUp").position.y) - (m_hY / 2 / 3 / 2 + 0.15f) - 
            (m_hY / 6 - 0.15f) * (i / 3);
            float m_hx = m_hundred.transform.Find ("TransparentUp").position.x - m_hX / 2 + (m_hX / 6 + 0.15f) + 
            (m_hX / 3 - 0.15f) * (i % 3);
            g.transform.position = new Vector3 (m_hx, m_hy, 0.0f);
            g.transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
            m_augendHundredArray.Add (g);
            g.transform.SetParent (m_removeParent.transform);
        }
        
        // 基本设置
        m_clickNum = 0;
        // Both flags start fresh, so the ones place is answered first, with choices numbered from
        // 1.
        m_clickComposeButton = false;
        // The player is shrunk and stood on the top edge of the walking path.
        p_player.transform.localScale = new Vector3 (0.7f, 0.7f, 1.0f);
        p_player.transform.position = new Vector3 (p_player.transform.position.x, m_walkingPath.transform.position.y + 
                                                    m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0.0f);
    }

    /// <summary>
    /// Handles all input for this section. "enter" previews a count, "exit" clears the preview on
    /// desktop, and "down" commits it. On tablets "down" on a number only previews, and the count
    /// is committed through p_iOSConfirmButton using the stored m_clickObj.
    /// </summary>
    protected override void MouseActions (GameObject sender, string eventString)
    {       
        // Checked before base.MouseActions, so while it is true even the shared buttons get no
        // handling from this class.
        if (m_duringAnimation)
            return;
        
        // Once a place has been committed (m_controlRodo), leaving the level, info and gold
        // buttons are ignored until ShowFlowerButton or NewTest clears the flag. This keeps the
        // scene from being torn down mid-animation.
        if (m_controlRodo) {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold) {
                return;
            }
        }
        
        // The shared handling for the common buttons runs first. If it leaves p_blocked set, none
        // of the section logic below runs.
        base.MouseActions (sender, eventString);
        
        if (p_blocked)
            return;
        
        // Redo is refused while an answer is being checked, because it would destroy objects that
        // the running tweens still target.
        if (sender == p_redo && eventString == "down" && !m_controlRodo) {
            RedoCurrentTest ();
        }

        // The "Zero" button means the answer for this place is 0. On tablets the confirm button
        // counts as a press on Zero only when Zero was the last previewed choice.
        if (sender.name == "Zero" || sender == p_iOSConfirmButton && m_clickObj && m_clickObj.name == "Zero") {
            // && binds tighter than ||, so this branch is entered for a Zero sender or for the
            // confirm button with a stored Zero. Only a hover (enter) on Zero itself previews; the
            // confirm button never previews.
            if (eventString == "enter" && sender != p_iOSConfirmButton) {
                // Only tablets store m_clickObj, so this undo of the previous preview runs only
                // there.
                if(m_clickObj) {
                    int m_tempInt;
                    // Before the new preview, the previous preview is undone. The previous
                    // choice's number (Zero counts as 0) gives the last index to clear.
                    if(m_clickObj.name == "Zero") {
                        m_tempInt = 0;
                    } else {
                        m_tempInt = int.Parse (m_clickObj.name);
                    }
                    
                    int m_tempInt2 = 1;
                    // After the compose button, the answer options are numbered 11..20, so
                    // clearing starts at 11.
                    if (m_clickComposeButton) {
                        m_tempInt2 = 11;
                    }
                    
                    // Worked example: a previous preview of 4 clears slots 1 to 4, and after
                    // compose a previous 14 clears 11 to 14. A previous Zero gives an upper bound
                    // of 0, so no numbered slot is cleared.
                    for (int i = m_tempInt2; i <= m_tempInt; i++) {
                        if (m_clickNum == 0) {
                            m_clickObj.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
                        } else if (m_clickNum == 1) {
                            m_clickObj.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
                            // In the tens place, choices above 10 draw a full ten as the vase's
                            // "Flower" background. Undoing that preview restores sortingOrder 6 on
                            // the ten single flowers and hides the background.
                            if (i > 10) {
                                for (int j = 1; j < 11; j++) {
                                    m_ten.transform.Find ("Flower").Find (j.ToString ()).GetComponent<SpriteRenderer> ().sortingOrder = 6;
                                    m_clickObj.transform.parent.Find (j.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
                                }
                                m_ten.transform.Find ("Flower").Find ("FlowerBg").Find (m_color [m_currentTest]).gameObject.SetActive (false);
                            }
                        } else {
                            // In the hundreds place the chosen items are shown by swapping their
                            // sprite. Resetting to the prefab's plain sprite undoes the preview,
                            // and the Nursery1 and Nursery2 extras are hidden below 10 and 20.
                            m_clickObj.transform.parent.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sprite = 
                                m_flowerBindPrefab.GetComponent<SpriteRenderer> ().sprite;
                            if(i < 10 && m_clickObj.transform.parent.Find("Nursery1")) {
                                m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                            }
                            if (i < 20 && m_clickObj.transform.parent.Find ("Nursery2")) {
                                m_clickObj.transform.parent.Find ("Nursery2").gameObject.SetActive (false);
                            }
                        }
                    }

                    m_tips.SetActive (false);
                    // Zero's highlight is cleared on all three vases, so whichever place held the
                    // previous Zero preview is reset.
                    m_hundred.transform.Find ("Zero/Enter").gameObject.SetActive (false);
                    m_ten.transform.Find ("Zero/Enter").gameObject.SetActive (false);
                    m_one.transform.Find ("Zero/Enter").gameObject.SetActive (false);
                }

                // The Enter child of the Zero object is its highlight.
                sender.transform.Find ("Enter").gameObject.SetActive (true);
                
                if (m_clickNum == 0) {
                    // The tip is aligned to the top-left corner of the ones vase's TransparentDown
                    // slot. x is the slot's left edge plus half the tip width, and y is its top
                    // edge minus half the tip height. Worked example: a slot centred at (4, -3) of
                    // size 2 by 2 and a tip of 0.5 by 0.5 puts the tip at (3.25, -2.25).
                    m_tips.transform.position = new Vector3 (
                        m_one.transform.Find ("TransparentDown").position.x -
                        m_one.transform.Find ("TransparentDown").GetComponent<Renderer> ().bounds.size.x / 2 + m_tips.GetComponent<Renderer> ().bounds.size.x / 2,
                        m_one.transform.Find ("TransparentDown").position.y +
                        m_one.transform.Find ("TransparentDown").GetComponent<Renderer> ().bounds.size.y / 2 - m_tips.GetComponent<Renderer> ().bounds.size.y / 2
                    );
                }
                if (m_clickNum == 1) {
                    // Same top-left placement in the tens vase's lower slot while the tens place
                    // is being answered.
                    m_tips.transform.position = new Vector3 (
                        m_ten.transform.Find ("TransparentDown").position.x -
                        m_ten.transform.Find ("TransparentDown").GetComponent<Renderer> ().bounds.size.x / 2 + m_tips.GetComponent<Renderer> ().bounds.size.x / 2,
                        m_ten.transform.Find ("TransparentDown").position.y +
                        m_ten.transform.Find ("TransparentDown").GetComponent<Renderer> ().bounds.size.y / 2 - m_tips.GetComponent<Renderer> ().bounds.size.y / 2
                    );
                }
                if (m_clickNum == 2) {
                    // Same placement in the hundreds vase once the ones and tens are committed.
                    m_tips.transform.position = new Vector3 (
                        m_hundred.transform.Find ("TransparentDown").position.x -
                        m_hundred.transform.Find ("TransparentDown").GetComponent<Renderer> ().bounds.size.x / 2 + m_tips.GetComponent<Renderer> ().bounds.size.x / 2,
                        m_hundred.transform.Find ("TransparentDown").position.y +
                        m_hundred.transform.Find ("TransparentDown").GetComponent<Renderer> ().bounds.size.y / 2 - m_tips.GetComponent<Renderer> ().bounds.size.y / 2
                    );
                }
                m_tips.SetActive (true);
                // Choosing Zero always shows 0 in the tip.
                m_tips.transform.Find ("Text").GetComponent<TextMesh> ().text = 0.ToString ();
                
                // On tablets a tap on Zero only previews. The confirm button made visible here
                // commits it.
                if(ResourceManager.Instance.isTablet) {
                    ChangeiOSConfirmButton (true);
                    m_clickObj = sender;
                }
            }
            
            // On desktop, moving off Zero removes its highlight and the tip.
            if (!ResourceManager.Instance.isTablet && eventString == "exit") {
                sender.transform.Find ("Enter").gameObject.SetActive (false);
                m_tips.SetActive (false);
            }
            
            // Commit path for Zero. On desktop this is a "down" on Zero. On tablets it is the
            // confirm button with a stored choice, and the stored choice replaces sender.
            if (!ResourceManager.Instance.isTablet == true && eventString == "down" || 
                ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj) {
                // On tablets the confirm button stands in for the stored choice. sender is swapped
                // for it, the store is emptied and the button hidden before committing.
                if(ResourceManager.Instance.isTablet) {
                    sender = m_clickObj;
                    m_clickObj = null;
                    ChangeiOSConfirmButton (false);
                }
                
                m_tips.SetActive (false);
                // From here until the place is judged, redo and leaving are refused.
                m_controlRodo = true;
                // A non-Zero sender here can only be the tablet's stored numbered choice. Hiding
                // it and setting m_clickComposeButton appears to switch later numbering to 11..20;
                // the code sets that flag here, in a branch reached with sender named "Zero".
                if (sender.name != "Zero") {
                    sender.transform.Find ("Enter").gameObject.SetActive (false);
                    sender.SetActive (false);

                    m_clickComposeButton = true;
                } else if (sender.name == "Zero") {
                    // Zero's collider and input script are destroyed so the same place cannot be
                    // answered twice.
                    m_clickNum++;
                    Destroy (sender.GetComponent<BoxCollider2D> ());
                    Destroy (sender.GetComponent<OnMouseAction> ());
                    
                    // The counter has already been incremented here, so 1 means the ones were just
                    // answered, 2 the tens and 3 the hundreds.
                    if (m_clickNum == 1) {
                        // The answered place's Flower choices and Zero button are hidden.
                        // ShowFlowerButton shows the next place's controls if the answer is right.
                        m_one.transform.Find ("Flower").gameObject.SetActive (false);
                        m_one.transform.Find ("Zero").gameObject.SetActive (false);
                    } else if (m_clickNum == 2) {
                        m_ten.transform.Find ("Flower").gameObject.SetActive (false);
                        m_ten.transform.Find ("Zero").gameObject.SetActive (false);
                    } else {
                        m_hundred.transform.Find ("Flower").gameObject.SetActive (false);
                        m_hundred.transform.Find ("Zero").gameObject.SetActive (false);
                    }

                    // A Zero answer reaches the judge with m_clickFlowerArray empty, so the judge
                    // compares 0 chosen slots with the place's items.
                    if (m_clickNum == 1) {
                        ClickOneJudge ();
                    } else if (m_clickNum == 2) {
                        ClickTenJudge ();
                    } else {
                        ClickHundredJudge ();
                    }
                }
            }
        } 

        // The tip is moved into the current place's lower slot for any numbered choice. The tablet
        // confirm button is skipped here because its real target is m_clickObj.
        if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton) {
            // Every Zero event also reaches this point, including a tablet Zero commit whose
            // sender was swapped above. It then returns at the name check below, because Zero is
            // not among the names 1 to 20.
            bool canDestroy = false;
            // Only objects named "1" to "20" are answer choices. Any other sender stops here, so
            // the blocks below can safely call int.Parse(sender.name).
            for (int i = 1; i <= 20; i++) {
                if (i.ToString () == sender.name) {
                    canDestroy = true;
                }
            }
            if (!canDestroy)
                return;

            // Tip placement repeated from the Zero branch, keyed on the place currently being
            // answered.
            if (m_clickNum == 0) {
                m_tips.transform.position = new Vector3 (
                    m_one.transform.Find ("TransparentDown").position.x -
                    m_one.transform.Find ("TransparentDown").GetComponent<Renderer> ().bounds.size.x / 2 + m_tips.GetComponent<Renderer> ().bounds.size.x / 2,
                    m_one.transform.Find ("TransparentDown").position.y +
                    m_one.transform.Find ("TransparentDown").GetComponent<Renderer> ().bounds.size.y / 2 - m_tips.GetComponent<Renderer> ().bounds.size.y / 2
                );
            }
            if (m_clickNum == 1) {
                m_tips.transform.position = new Vector3 (
                    m_ten.transform.Find ("TransparentDown").position.x -
                    m_ten.transform.Find ("TransparentDown").GetComponent<Renderer> ().bounds.size.x / 2 + m_tips.GetComponent<Renderer> ().bounds.size.x / 2,
                    m_ten.transform.Find ("TransparentDown").position.y +
                    m_ten.transform.Find ("TransparentDown").GetComponent<Renderer> ().bounds.size.y / 2 - m_tips.GetComponent<Renderer> ().bounds.size.y / 2
                );
            }
            if (m_clickNum == 2) {
                m_tips.transform.position = new Vector3 (
                    m_hundred.transform.Find ("TransparentDown").position.x -
                    m_hundred.transform.Find ("TransparentDown").GetComponent<Renderer> ().bounds.size.x / 2 + m_tips.GetComponent<Renderer> ().bounds.size.x / 2,
                    m_hundred.transform.Find ("TransparentDown").position.y +
                    m_hundred.transform.Find ("TransparentDown").GetComponent<Renderer> ().bounds.size.y / 2 - m_tips.GetComponent<Renderer> ().bounds.size.y / 2
                );
            }
        }
        
        // Preview: every choice from the first (1, or 11 after compose) up to the hovered one
        // lights in the question's colour. Any previous preview is cleared first, so only one
        // count shows at a time.
        if (eventString == "enter" && sender != p_iOSConfirmButton) {
            // The first numbered choice for this place: 1, or 11 once compose is set.
            int m_tempInt = 1;
            if (m_clickComposeButton) {
                m_tempInt = 11;
            }
            
            // Clears the tablet's stored preview before lighting the new one. On desktop
            // m_clickObj stays null, and the exit event does the clearing instead.
            if(m_clickObj) {
                int m_tempInt2;
                if(m_clickObj.name == "Zero") {
                    m_tempInt2 = 0;
                } else {
                    m_tempInt2 = int.Parse (m_clickObj.name);
                }
                
                for (int i = m_tempInt; i <= m_tempInt2; i++) {
                    if (m_clickNum == 0) {
                        m_clickObj.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
                    } else if (m_clickNum == 1) {
                        m_clickObj.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
                        if (i > 10) {
                            for (int j = 1; j < 11; j++) {
                                m_ten.transform.Find ("Flower").Find (j.ToString ()).GetComponent<SpriteRenderer> ().sortingOrder = 6;
                                m_clickObj.transform.parent.Find (j.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
                            }
                            m_ten.transform.Find ("Flower").Find ("FlowerBg").Find (m_color [m_currentTest]).gameObject.SetActive (false);
                        }
                    } else {
                        m_clickObj.transform.parent.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sprite = 
                            m_flowerBindPrefab.GetComponent<SpriteRenderer> ().sprite;
                        if(i < 10 && m_clickObj.transform.parent.Find("Nursery1")) {
                            m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                        }
                        if (i < 20 && m_clickObj.transform.parent.Find ("Nursery2")) {
                            m_clickObj.transform.parent.Find ("Nursery2").gameObject.SetActive (false);
                        }
                    }
                }
                
                m_tips.SetActive (false);
                m_hundred.transform.Find ("Zero/Enter").gameObject.SetActive (false);
                m_ten.transform.Find ("Zero/Enter").gameObject.SetActive (false);
                m_one.transform.Find ("Zero/Enter").gameObject.SetActive (false);
            }
            
            // Worked example: hovering 13 after compose lights 11, 12 and 13, and hovering 4
            // without it lights 1 to 4. int.Parse only sees names 1 to 20 here because of the name
            // check above.
            for (int i = m_tempInt; i <= int.Parse (sender.name); i++) {
                if (m_clickNum == 0) {
                    // Ones choices are lit by showing their colour child.
                    sender.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (true);
                } else if (m_clickNum == 1) {
                    sender.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (true);
                    // A tens answer above 10 shows as a full ten plus single flowers. The ten
                    // singles are pushed behind (sortingOrder -1) and hidden, and the FlowerBg
                    // bundle appears instead.
                    if (i > 10) {
                        // This inner loop runs again for every i above 10 and sets the same state
                        // each time, so the result does not depend on how far past 10 the choice
                        // goes.
                        for (int j = 1; j < 11; j++) {
                            m_ten.transform.Find ("Flower").Find (j.ToString ()).GetComponent<SpriteRenderer> ().sortingOrder = -1;
                            sender.transform.parent.Find (j.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
                        }
                        m_ten.transform.Find ("Flower").Find ("FlowerBg").Find (m_color [m_currentTest]).gameObject.SetActive (true);
                    }
                } else {
                    // Hundreds choices are lit by taking the coloured sprite from the bind
                    // prefab's colour child. Nursery1 and Nursery2 appear exactly at 10 and 20.
                    sender.transform.parent.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sprite = 
                        m_flowerBindPrefab.transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sprite;
                    if (i == 10 && sender.transform.parent.Find ("Nursery1")) {
                        sender.transform.parent.Find ("Nursery1").gameObject.SetActive (true);
                    }
                    if (i == 20 && sender.transform.parent.Find ("Nursery2")) {
                        sender.transform.parent.Find ("Nursery2").gameObject.SetActive (true);
                    }
                }
            }

            m_tips.SetActive (true);
            // After compose, choices are numbered 11..20, but the tip shows the count within the
            // second ten. For example, "14" shows 4, and "20" gives 0, which is shown as 10.
            if (m_clickComposeButton) {
                m_tips.transform.Find ("Text").GetComponent<TextMesh> ().text = (int.Parse (sender.name) % 10).ToString ();
                if ((int.Parse (sender.name) % 10) == 0) {
                    m_tips.transform.Find ("Text").GetComponent<TextMesh> ().text = 10.ToString ();
                }
            } else {
                m_tips.transform.Find ("Text").GetComponent<TextMesh> ().text = sender.name;
            }
            
            // On tablets the hovered choice is remembered so the confirm button can commit it.
            if(ResourceManager.Instance.isTablet) {
                m_clickObj = sender;
                ChangeiOSConfirmButton (true);
            }
        }

        // Desktop only: leaving a choice clears its preview. On tablets the preview stays until
        // another choice is tapped or the answer is confirmed.
        if (eventString == "exit" && !ResourceManager.Instance.isTablet) {
            // Exit clears the same range that enter lit, from the first number up to this one.
            int m_tempInt = 1;
            if (m_clickComposeButton) {
                m_tempInt = 11;
            }
            
            for (int i = m_tempInt; i <= int.Parse (sender.name); i++) {
                if (m_clickNum == 0) {
                    sender.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
                } else if (m_clickNum == 1) {
                    sender.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
                    if (i > 10) {
                        for (int j = 1; j < 11; j++) {
                            m_ten.transform.Find ("Flower").Find (j.ToString ()).GetComponent<SpriteRenderer> ().sortingOrder = 6;
                            sender.transform.parent.Find (j.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
                        }
                        m_ten.transform.Find ("Flower").Find ("FlowerBg").Find (m_color [m_currentTest]).gameObject.SetActive (false);
                    }
                } else {
                    sender.transform.parent.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sprite = 
                        m_flowerBindPrefab.GetComponent<SpriteRenderer> ().sprite;
                    // When clearing starts at 1, both Nursery1 and Nursery2 are hidden if they
                    // exist. When it starts at 11, no i is below 10, so Nursery1 keeps its state
                    // and only Nursery2 is hidden.
                    if(i < 10 && sender.transform.parent.Find("Nursery1")) {
                        sender.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                    }
                    if (i < 20 && sender.transform.parent.Find ("Nursery2")) {
                        sender.transform.parent.Find ("Nursery2").gameObject.SetActive (false);
                    }
                }
            }

            // The tip goes with the preview.
            m_tips.SetActive (false);
        }
        
        // A tablet tap on a number behaves like desktop hover: it clears the old preview, lights
        // the new one and shows the confirm button.
        if(eventString == "down" && ResourceManager.Instance.isTablet && sender != p_iOSConfirmButton) {
            // Start number for the tablet tap, as in the hover path.
            int m_tempInt = 1;
            if (m_clickComposeButton) {
                m_tempInt = 11;
            }
            
            // Undoes the stored preview first. A stored Zero gives an upper bound of 0 and clears
            // no numbered slots, but its highlight is still cleared below.
            if(m_clickObj) {
                int m_tempInt2;
                if(m_clickObj.name == "Zero") {
                    m_tempInt2 = 0;
                } else {
                    m_tempInt2 = int.Parse (m_clickObj.name);
                }

                for (int i = m_tempInt; i <= m_tempInt2; i++) {
                    if (m_clickNum == 0) {
                        m_clickObj.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
                    } else if (m_clickNum == 1) {
                        m_clickObj.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
                        if (i > 10) {
                            for (int j = 1; j < 11; j++) {
                                m_ten.transform.Find ("Flower").Find (j.ToString ()).GetComponent<SpriteRenderer> ().sortingOrder = 6;
                                m_clickObj.transform.parent.Find (j.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
                            }
                            m_ten.transform.Find ("Flower").Find ("FlowerBg").Find (m_color [m_currentTest]).gameObject.SetActive (false);
                        }
                    } else {
                        m_clickObj.transform.parent.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sprite = 
                            m_flowerBindPrefab.GetComponent<SpriteRenderer> ().sprite;
                        if(i < 10 && m_clickObj.transform.parent.Find("Nursery1")) {
                            m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                        }
                        if (i < 20 && m_clickObj.transform.parent.Find ("Nursery2")) {
                            m_clickObj.transform.parent.Find ("Nursery2").gameObject.SetActive (false);
                        }
                    }
                }
                
                m_tips.SetActive (false);
                m_hundred.transform.Find ("Zero/Enter").gameObject.SetActive (false);
                m_ten.transform.Find ("Zero/Enter").gameObject.SetActive (false);
                m_one.transform.Find ("Zero/Enter").gameObject.SetActive (false);
            }
            
            // Lights 1 (or 11) up to the tapped number, the same way hover does on desktop.
            for (int i = m_tempInt; i <= int.Parse (sender.name); i++) {
                if (m_clickNum == 0) {
                    sender.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (true);
                } else if (m_clickNum == 1) {
                    sender.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (true);
                    if (i > 10) {
                        for (int j = 1; j < 11; j++) {
                            m_ten.transform.Find ("Flower").Find (j.ToString ()).GetComponent<SpriteRenderer> ().sortingOrder = -1;
                            sender.transform.parent.Find (j.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
                        }
                        m_ten.transform.Find ("Flower").Find ("FlowerBg").Find (m_color [m_currentTest]).gameObject.SetActive (true);
                    }
                } else {
                    sender.transform.parent.Find (i.ToString ()).GetComponent<SpriteRenderer> ().sprite = 
                        m_flowerBindPrefab.transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sprite;
                    if (i == 10 && sender.transform.parent.Find ("Nursery1")) {
                        sender.transform.parent.Find ("Nursery1").gameObject.SetActive (true);
                    }
                    if (i == 20 && sender.transform.parent.Find ("Nursery2")) {
                        sender.transform.parent.Find ("Nursery2").gameObject.SetActive (true);
                    }
                }
            }

            // Tip text follows the same compose rule as hover: 14 shows 4 and 20 shows 10.
            m_tips.SetActive (true);
            if (m_clickComposeButton) {
                m_tips.transform.Find ("Text").GetComponent<TextMesh> ().text = (int.Parse (sender.name) % 10).ToString ();
                if ((int.Parse (sender.name) % 10) == 0) {
                    m_tips.transform.Find ("Text").GetComponent<TextMesh> ().text = 10.ToString ();
                }
            } else {
                m_tips.transform.Find ("Text").GetComponent<TextMesh> ().text = sender.name;
            }
            
            if(ResourceManager.Instance.isTablet) {
                // Stored so that the confirm button commits this choice.
                m_clickObj = sender;
                ChangeiOSConfirmButton (true);
            }
        }
        
        // Commit path for a numbered choice. It finalises the count, collects the chosen items
        // into m_clickFlowerArray and starts the judge for the place just answered.
        if ((eventString == "down" && !ResourceManager.Instance.isTablet == true) || 
            (eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj)) {
            if (ResourceManager.Instance.isTablet) {
                sender = m_clickObj;
                m_clickObj = null;
                ChangeiOSConfirmButton (false);
            }
            
            m_controlRodo = true;
            m_tips.SetActive (false);
            
            // m_clickNum is incremented before the judges run, and they rely on that: 1 = ones, 2
            // = tens, 3 = hundreds.
            m_clickNum++;
            // sender.transform.parent.parent is taken as the vase, and its Zero button is hidden
            // once a number is committed for this place.
            sender.transform.parent.parent.Find ("Zero").gameObject.SetActive (false);
            if (m_currentLevel == 0 || (m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 == 0) ||
                (m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 != 0)) {
                if (m_clickComposeButton) {
                    // Choices above the chosen number are destroyed. The chosen ones lose their
                    // input so they become fixed answer slots. After compose only 11..20 are
                    // collected, so the first ten are not in m_clickFlowerArray.
                    for (int i = 11; i <= 20; i++) {
                        // Worked example: committing 14 after compose destroys 15 to 20 and keeps
                        // 11 to 14, which become m_clickFlowerArray[0] to [3].
                        if (i > int.Parse (sender.name)) {
                            Destroy (sender.transform.parent.Find (i.ToString ()).gameObject);
                        } else {
                            Destroy (sender.transform.parent.Find (i.ToString ()).GetComponent<OnMouseAction> ());
                            // Each kept slot loses its input script and, when it has no
                            // BoxCollider2D, its PolygonCollider2D, so it no longer reacts to the
                            // pointer.
                            if (!sender.transform.parent.Find (i.ToString ()).GetComponent<BoxCollider2D> ()) {
                                Destroy (sender.transform.parent.Find (i.ToString ()).GetComponent<PolygonCollider2D> ());
                            } else {
                                Destroy (sender.transform.parent.Find (i.ToString ()).GetComponent<OnMouseAction> ());
                            }
                            // Slots are added in numeric order, which fixes the index pairing the
                            // judges use.
                            m_clickFlowerArray.Add (sender.transform.parent.Find (i.ToString ()).gameObject);
                        }
                    }
                } else {
                    // Worked example: committing 7 destroys 8 to 20 and keeps 1 to 7 as
                    // m_clickFlowerArray[0] to [6].
                    for (int i = 1; i <= 20; i++) {
                        if (i > int.Parse (sender.name)) {
                            Destroy (sender.transform.parent.Find (i.ToString ()).gameObject);
                        } else {
                            Destroy (sender.transform.parent.Find (i.ToString ()).GetComponent<OnMouseAction> ());
                            if (!sender.transform.parent.Find (i.ToString ()).GetComponent<BoxCollider2D> ()) {
                                Destroy (sender.transform.parent.Find (i.ToString ()).GetComponent<PolygonCollider2D> ());
                            } else {
                                Destroy (sender.transform.parent.Find (i.ToString ()).GetComponent<OnMouseAction> ());
                            }
                            m_clickFlowerArray.Add (sender.transform.parent.Find (i.ToString ()).gameObject);
                        }
                    }
                }
            } else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 != 0) ||
                       (m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 == 0)) {
                // Subtraction offers only 1..9 per place, which matches the generated differences
                // of 0..4.
                for (int i = 1; i < 10; i++) {
                    // Slots above the chosen number are destroyed, as in the addition paths, and
                    // the rest are kept as targets.
                    if (i > int.Parse (sender.name)) {
                        Destroy (sender.transform.parent.Find (i.ToString ()).gameObject);
                    } else {
                        Destroy (sender.transform.parent.Find (i.ToString ()).GetComponent<OnMouseAction> ());
                        if (!sender.transform.parent.Find (i.ToString ()).GetComponent<BoxCollider2D> ()) {
                            Destroy (sender.transform.parent.Find (i.ToString ()).GetComponent<PolygonCollider2D> ());
                        } else {
                            Destroy (sender.transform.parent.Find (i.ToString ()).GetComponent<OnMouseAction> ());
                        }
                        m_clickFlowerArray.Add (sender.transform.parent.Find (i.ToString ()).gameObject);
                    }
                }
            }
            
            // The chosen slots are hidden again (their colour child for ones and tens, the plain
            // sprite for hundreds). They act as targets the animation fills; ShowFlowerButton
            // shows them again if the answer is right.
            for (int i = 0; i < m_clickFlowerArray.Count; i++) {
                // m_clickNum was already incremented, so 1 and 2 are the ones and tens (colour
                // child) and 3 is the hundreds (sprite).
                if (m_clickNum <= 2) {
                    m_clickFlowerArray [i].transform.Find (m_color [m_currentTest]).gameObject.SetActive (false);
                } else {
                    m_clickFlowerArray [i].GetComponent<SpriteRenderer> ().sprite = 
                        m_flowerBindPrefab.GetComponent<SpriteRenderer> ().sprite;
                }
            }
            
            // A tens answer above 10 also hides the previewed ten bundle, so only the animation
            // reveals it.
            if (m_clickFlowerArray.Count > 10 && m_clickNum == 2) {
                for (int i = 1; i < 11; i++) {
                    m_ten.transform.Find ("Flower").Find (i.ToString ()).GetComponent<SpriteRenderer> ().sortingOrder = 6;
                    sender.transform.parent.Find (i.ToString ()).Find (m_color [m_currentTest]).gameObject.SetActive (false);
                }
                m_ten.transform.Find ("Flower").Find ("FlowerBg").Find (m_color [m_currentTest]).gameObject.SetActive (false);
            }
            
            // Each judge is called with m_clickFlowerArray holding this place's slots and
            // m_moveFlowerArray empty.
            if (m_clickNum == 1) {
                ClickOneJudge ();
            } else if (m_clickNum == 2) {
                ClickTenJudge ();
            } else {
                ClickHundredJudge ();
            }
        }
    }

    /// <summary>
    /// Redo rebuilds the same question: m_currentTest is not advanced, and the outcome is forced to
    /// not-correct.
    /// </summary>
    private void RedoCurrentTest ()
    {
        m_currentTestIsCorrect = false;
        NewTest ();
    }

    /// <summary>
    /// Order matters: both roots and every list are cleared before BuildSectionUI. Otherwise the
    /// lists would keep references to destroyed objects and the judges would count them again.
    /// </summary>
    protected override void NewTest ()
    {
        // Destroy removes the roots at the end of the frame, so BuildSectionUI can create new
        // roots with the same names in the same frame. The old roots then vanish with all their
        // children.
        Destroy (m_fixedParent);
        Destroy (m_removeParent);
        m_addendOneArray.Clear ();
        m_addendTenArray.Clear ();
        m_addendHundredArray.Clear ();
        m_augendOneArray.Clear ();
        m_augendTenArray.Clear ();
        m_augendHundredArray.Clear ();
        m_clickFlowerArray.Clear ();
        m_moveFlowerArray.Clear ();
        m_errorFlowerArray.Clear ();
        
        BuildSectionUI ();
        
        // Reset after the rebuild, so the new question accepts redo and the shared buttons again.
        m_duringAnimation = false;
        m_controlRodo = false;
    }
    
    /// <summary>
    /// Moves the middle beacon to an error item's x before the base failure handling. It starts
    /// from the first item and takes any item lying left of the one listed before it. With no error
    /// items the beacon keeps its x.
    /// </summary>
    private void UpdatePlayerOnFailure ()
    {
        // Starts from the beacon's current position, so y and z are kept and only x may change.
        Vector3 m_tempNum = p_beaconMiddle.transform.position;
        for (int i = 0; i < m_errorFlowerArray.Count; i++) {
            if (i == 0) {
                m_tempNum.x = m_errorFlowerArray [i].transform.position.x;
            } else {
                // For error x values 1, 3, 2: i = 0 takes 1, i = 1 keeps it because 3 is not less
                // than 1, and i = 2 takes 2 because 2 is less than 3, so the beacon ends at x 2.
                if (m_errorFlowerArray [i].transform.position.x < m_errorFlowerArray [i - 1].transform.position.x) {
                    m_tempNum.x = m_errorFlowerArray [i].transform.position.x;
                }
            }
        }
        p_beaconMiddle.transform.position = m_tempNum;
        // The base class handles the rest of the failure with the beacon already moved.
        base.UpdatePlayerOnFailure ();
    }
    
    /// <summary>
    /// Runs after every answer animation. A correct answer advances the question and reports
    /// progress as a fraction. For example, after the 3rd of 7 questions, 3 / 7 ≈ 0.43.
    /// </summary>
    private void Finish ()
    {
        // The player goes back to x -8.5 on top of the path, which the end animations raised,
        // before the base success or failure handling runs.
        p_player.transform.position = new Vector3 (-8.5f, m_walkingPath.transform.position.y + 
                                                    m_walkingPath.GetComponent<Renderer> ().bounds.size.y, 0.0f);
        
        if (m_currentTestIsCorrect) {
            m_currentTest++;
            float m_progress = (float)m_currentTest / (float)m_maxTest;
            
            // The status bar gets a progress value that already includes the question just
            // finished.
            UpdatePlayerOnSuccess ();
            UpdateStatusBarOnSuccess (m_progress);
        } else {
            UpdatePlayerOnFailure ();
            UpdateStatusBarOnFailure ();
        }
    }
    
    /// <summary>
    /// Checks the ones place. Addition copies every ones petal into m_moveFlowerArray and flies the
    /// copies onto the chosen slots. The originals stay as faded ghosts at alpha 0.4.
    /// </summary>
    private void ClickOneJudge ()
    {
        // Addition path: the comparison and every flight are decided at once. Subtraction is
        // handed to the MoveOnePetals coroutine after the sign slides.
        if (m_currentLevel == 0 || (m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 == 0) ||
            (m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 != 0)) {
            for (int i = 0; i < m_addendOneArray.Count; i++) {
                // The original's base renderer is disabled before the copy is made, so the copy
                // inherits that. The colour child is faded to 0.4 only after copying, so the copy
                // keeps full opacity.
                m_addendOneArray [i].GetComponent<SpriteRenderer> ().enabled = false;
                m_moveFlowerArray.Add (Instantiate (m_addendOneArray [i]));
                m_addendOneArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().color = new Color (1.0f, 1.0f, 1.0f, 0.4f);
                // m_moveFlowerArray is empty when a place starts, so index i is the copy just
                // added. The second loop below must use Count - 1 instead, because its indices are
                // offset by the first operand's count.
                m_moveFlowerArray [i].transform.SetParent (m_removeParent.transform);
            }
            
            for (int i = 0; i < m_augendOneArray.Count; i++) {
                m_augendOneArray [i].GetComponent<SpriteRenderer> ().enabled = false;
                m_moveFlowerArray.Add (Instantiate (m_augendOneArray [i]));
                m_augendOneArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().color = new Color (1.0f, 1.0f, 1.0f, 0.4f);
                m_moveFlowerArray [m_moveFlowerArray.Count - 1].transform.SetParent (m_removeParent.transform);
            }
            
            // Expected slots = a full ten for each extra tens item (list count beyond the
            // generated digit) plus the clicked count. Fewer slots than petals means too few were
            // chosen, and the unmatched petals become errors.
            if ((m_addendTenArray.Count - m_addendTen [m_currentTest]) * 10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count) {
                // Worked example: the digits give 3 + 4 = 7 petals and no extra ten. Choosing 5
                // gives 0 * 10 + 5 = 5, which is less than 7, so copies 0 to 4 fly to slots 1 to 5
                // and copies 5 and 6 become errors.
                m_currentTestIsCorrect = false;
                for (int i = 0; i < m_moveFlowerArray.Count; i++) {
                    if (i < (m_addendTenArray.Count - m_addendTen [m_currentTest]) * 10 + m_clickFlowerArray.Count) {
                        // When one extra ten exists, the first 10 petals fly into that ten flower
                        // and the rest fill the chosen slots, offset by 10.
                        if (m_addendTenArray.Count - m_addendTen [m_currentTest] == 1 && i < 10) {
                            iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_addendTenArray [m_addendTenArray.Count - 1].transform.position.x, 
                                                                                "y", m_addendTenArray [m_addendTenArray.Count - 1].transform.position.y, 
                                                                                "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
                                                                                "y", m_clickFlowerArray [i].transform.position.y, 
                                                                                "easeType", "linear", "time", 0.5));
                            iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                        } else if (m_addendTenArray.Count - m_addendTen [m_currentTest] == 1) {
                            // With a carried ten, copy 10 flies to slot 0, copy 11 to slot 1, and
                            // so on, since the first ten copies went into the ten.
                            iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.position.x, 
                                                                                "y", m_clickFlowerArray [i - 10].transform.position.y, 
                                                                                "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.localScale.x, 
                                                                                "y", m_clickFlowerArray [i - 10].transform.localScale.y, 
                                                                                "easeType", "linear", "time", 0.5));
                            iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", m_clickFlowerArray [i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                        } else {
                            iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
                                                                                "y", m_clickFlowerArray [i].transform.position.y, 
                                                                                "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x, 
                                                                                "y", m_clickFlowerArray [i].transform.localScale.y, 
                                                                                "easeType", "linear", "time", 0.5));
                            iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                        }
                    } else {
                        m_errorFlowerArray.Add (m_moveFlowerArray [i]);
                    }
                }
                // iTween.MoveTo on this object with no target values acts as a timer:
                // MoveErrorObject runs after 1 second, once the petals have landed.
                iTween.MoveTo (gameObject, iTween.Hash ("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
            } else if ((m_addendTenArray.Count - m_addendTen [m_currentTest]) * 10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count) {
                // Too many chosen. Worked example: 7 petals and 8 slots with no extra ten. The
                // loop runs to 8, copies 0 to 6 fly to slots 0 to 6, and slot 7 becomes an error.
                m_currentTestIsCorrect = false;
                for (int i = 0; i < (m_addendTenArray.Count - m_addendTen [m_currentTest]) * 10 + m_clickFlowerArray.Count; i++) {
                    if (m_addendTenArray.Count - m_addendTen [m_currentTest] == 1) {
                        // With a ten expected but fewer than 10 petals, the ten itself is counted
                        // as an error, once (at i == 0).
                        if (m_moveFlowerArray.Count < 10) {
                            if (i == 0) {
                                m_errorFlowerArray.Add (m_addendTenArray [m_addendTenArray.Count - 1]);
                            }
                            // Petals with a matching slot fly to it. Petals past the chosen slots
                            // head for the ten and are also errors. Chosen slots past the last
                            // petal become errors themselves.
                            if (i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count) {
                                iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
                                                                                    "y", m_clickFlowerArray [i].transform.position.y, 
                                                                                    "easeType", "linear", "time", 0.5));
                                iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x, 
                                                                                    "y", m_clickFlowerArray [i].transform.localScale.y, 
                                                                                    "easeType", "linear", "time", 0.5));
                                iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                            } else if (i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count) {
                                iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_addendTenArray [m_addendTenArray.Count - 1].transform.position.x, 
                                                                                    "y", m_addendTenArray [m_addendTenArray.Count - 1].transform.position.y, 
                                                                                    "easeType", "linear", "time", 0.5));
                                
                                iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
                                                                                    "y", m_clickFlowerArray [i].transform.position.y, 
                                                                                    "easeType", "linear", "time", 0.5));
                                iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                                m_errorFlowerArray.Add (m_moveFlowerArray [i]);
                            } else if (i < m_clickFlowerArray.Count) {
                                m_errorFlowerArray.Add (m_clickFlowerArray [i]);
                            }
                        } else if(i < m_moveFlowerArray.Count) {
                            if (i < 10) {
                                iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_addendTenArray [m_addendTenArray.Count - 1].transform.position.x, 
                                                                                    "y", m_addendTenArray [m_addendTenArray.Count - 1].transform.position.y, 
                                                                                    "easeType", "linear", "time", 0.5));
                                iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
                                                                                    "y", m_clickFlowerArray [i].transform.position.y, 
                                                                                    "easeType", "linear", "time", 0.5));
                                iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                            } else {
                                iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.position.x, 
                                                                                    "y", m_clickFlowerArray [i - 10].transform.position.y, 
                                                                                    "easeType", "linear", "time", 0.5));
                                iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.localScale.x, 
                                                                                    "y", m_clickFlowerArray [i - 10].transform.localScale.y, 
                                                                                    "easeType", "linear", "time", 0.5));
                                iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", m_clickFlowerArray [i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                            }
                        } else {
                            // With a carried ten and at least 10 petals, slots past the last copy
                            // are read at i - 10, the same offset used for the flights.
                            m_errorFlowerArray.Add (m_clickFlowerArray [i - 10]);
                        }
                    } else if(i < m_moveFlowerArray.Count) {
                        iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
                                                                            "y", m_clickFlowerArray [i].transform.position.y, 
                                                                            "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x, 
                                                                            "y", m_clickFlowerArray [i].transform.localScale.y, 
                                                                            "easeType", "linear", "time", 0.5));
                        iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                    } else {
                        m_errorFlowerArray.Add (m_clickFlowerArray [i]);
                    }
                }
                iTween.MoveTo (gameObject, iTween.Hash ("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
            } else {
                // Counts match. With a carried ten, the first 10 petals shrink to 0.35 and fan out
                // 36 degrees apart (i * -36), forming a full ten flower.
                m_currentTestIsCorrect = true;
                for (int i = 0; i < m_moveFlowerArray.Count; i++) {
                    if (i < 10 && m_addendTenArray.Count - m_addendTen [m_currentTest] == 1) {
                        iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", 
                                                                           m_addendTenArray [m_addendTenArray.Count - 1].transform.position.x,
                                                                           "y", 
                                                                           m_addendTenArray [m_addendTenArray.Count - 1].transform.position.y, 
                                                                           "easeType", "linear", "time", 0.5));
                        // 0.35 is an absolute scale, and z = i * -36 spreads ten petals over 0,
                        // -36, …, -324 degrees.
                        iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", 0.35f, "y", 0.35f, "easeType", "linear", "time", 0.5));
                        iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", i * -36, "easeType", "linear", "time", 0.5));
                    } else if (m_addendTenArray.Count - m_addendTen [m_currentTest] == 1) {
                        iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", 
                                                                           m_clickFlowerArray [i - 10].transform.position.x, 
                                                                           "y", 
                                                                           m_clickFlowerArray [i - 10].transform.position.y, 
                                                                           "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", 
                                                                            m_clickFlowerArray [i - 10].transform.localScale.x, 
                                                                            "y", 
                                                                            m_clickFlowerArray [i - 10].transform.localScale.y, 
                                                                            "easeType", "linear", "time", 0.5));
                        iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", m_clickFlowerArray [i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                    } else {
                        // Plain case: copy i lands on slot i and copies its position, scale and
                        // world z rotation.
                        iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, "y", m_clickFlowerArray [i].transform.position.y, "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x, "y", m_clickFlowerArray [i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                        iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5));
                    }
                }
                // The next place is unlocked only when fewer than 10 slots were chosen. A count of
                // 10 or more leaves no callback from this branch.
                if (m_clickFlowerArray.Count < 10) {
                    // 0.5 s matches the flights, so ShowFlowerButton runs as they land.
                    iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
                }
            }
        } else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 != 0) ||
                   (m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 == 0)) {
            // Subtraction first slides the "BlueSub" sign to the ones vase, at half the vase's y,
            // and then starts the MoveOnePetals coroutine by name.
            iTween.MoveTo (m_subSign.transform.Find ("BlueSub").gameObject, iTween.Hash ("x", m_one.transform.Find ("TransparentUp").position.x, 
                                                                                            "y", m_one.transform.Find ("TransparentUp").position.y / 2, 
                                                                                            "easeType", "linear", "time", 0.5f, 
                                                                                            "oncomplete", "MoveOnePetals", "onCompleteTarget", gameObject));
        }
    }
    
    /// <summary>
    /// Same check as ClickOneJudge for the tens place. A carry here fills the ten "pos1".."pos10"
    /// points of the extra hundred bind, scaling each flower to 0.15.
    /// </summary>
    private void ClickTenJudge ()
    {
        // Same cloning as the ones judge, on the tens lists. m_moveFlowerArray was emptied when
        // the ones place ended.
        if (m_currentLevel == 0 || (m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 == 0) ||
            (m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 != 0)) {
            for (int i = 0; i < m_addendTenArray.Count; i++) {
                m_addendTenArray [i].GetComponent<SpriteRenderer> ().enabled = false;
                m_moveFlowerArray.Add (Instantiate (m_addendTenArray [i]));
                m_addendTenArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().color = new Color (1.0f, 1.0f, 1.0f, 0.4f);
                m_moveFlowerArray [i].transform.SetParent (m_removeParent.transform);
            }
            
            for (int i = 0; i < m_augendTenArray.Count; i++) {
                m_augendTenArray [i].GetComponent<SpriteRenderer> ().enabled = false;
                m_moveFlowerArray.Add (Instantiate (m_augendTenArray [i]));
                m_augendTenArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().color = new Color (1.0f, 1.0f, 1.0f, 0.4f);
                m_moveFlowerArray [m_moveFlowerArray.Count - 1].transform.SetParent (m_removeParent.transform);
            }
            
            // Worked example: tens digits 2 and 3 give 5 flowers. With no extra bind, choosing 4
            // gives 0 * 10 + 4 = 4, which is less than 5, so flowers 0 to 3 fly and flower 4
            // becomes an error.
            if ((m_addendHundredArray.Count - m_addendHundred [m_currentTest]) * 10 + m_clickFlowerArray.Count < m_moveFlowerArray.Count) {
                m_currentTestIsCorrect = false;
                for (int i = 0; i < m_moveFlowerArray.Count; i++) {
                    if (i < (m_addendHundredArray.Count - m_addendHundred [m_currentTest]) * 10 + m_clickFlowerArray.Count) {
                        if (m_addendHundredArray.Count - m_addendHundred [m_currentTest] == 1 && i < 10) {
                            // Carried case: flower i goes to the child pos(i + 1) of the last
                            // hundreds bind, so the bind prefab needs children pos1 to pos10.
                            iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find ("pos" + (i + 1).ToString ()).position.x, 
                                                                                "y", m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find ("pos" + (i + 1).ToString ()).position.y, 
                                                                                "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5));
                        } else if (m_addendHundredArray.Count - m_addendHundred [m_currentTest] == 1) {
                            iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.position.x, 
                                                                                "y", m_clickFlowerArray [i - 10].transform.position.y, 
                                                                                "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.localScale.x, 
                                                                                "y", m_clickFlowerArray [i - 10].transform.localScale.y, 
                                                                                "easeType", "linear", "time", 0.5));
                        } else {
                            iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
                                                                                "y", m_clickFlowerArray [i].transform.position.y, 
                                                                                "easeType", "linear", "time", 0.5));
                            iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x, 
                                                                                "y", m_clickFlowerArray [i].transform.localScale.y, 
                                                                                "easeType", "linear", "time", 0.5));
                            // Tens flowers are rotated to 90 minus the slot's local z angle,
                            // unlike ones petals, which copy the world z angle.
                            iTween.RotateTo (m_moveFlowerArray [i], 
                                            iTween.Hash ("z", 90 - m_clickFlowerArray [i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5));
                        }
                    } else {
                        m_errorFlowerArray.Add (m_moveFlowerArray [i]);
                    }
                }
                // Timer only: MoveErrorObject runs 1 s later, after the 0.5 s flights.
                iTween.MoveTo (gameObject, iTween.Hash ("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
            } else if ((m_addendHundredArray.Count - m_addendHundred [m_currentTest]) * 10 + m_clickFlowerArray.Count > m_moveFlowerArray.Count) {
                m_currentTestIsCorrect = false;
                for (int i = 0; i < (m_addendHundredArray.Count - m_addendHundred [m_currentTest]) * 10 + m_clickFlowerArray.Count; i++) {
                    if (m_addendHundredArray.Count - m_addendHundred [m_currentTest] == 1) {
                        if (m_moveFlowerArray.Count < 10) {
                            if (i == 0) {
                                // When a carried bind is expected but fewer than 10 flowers exist,
                                // the bind itself is listed as an error once.
                                m_errorFlowerArray.Add (m_addendHundredArray [m_addendHundredArray.Count - 1]);
                            }
                            if (i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count) {
                                iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
                                                                                    "y", m_clickFlowerArray [i].transform.position.y, 
                                                                                    "easeType", "linear", "time", 0.5));
                                iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x, 
                                                                                    "y", m_clickFlowerArray [i].transform.localScale.y, 
                                                                                    "easeType", "linear", "time", 0.5));
                                iTween.RotateTo (m_moveFlowerArray [i], 
                                                iTween.Hash ("z", 90 - m_clickFlowerArray [i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5));
                            } else if (i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count) {
                                iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find ("pos" + (i + 1).ToString ()).position.x, 
                                                                                    "y", m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find ("pos" + (i + 1).ToString ()).position.y, 
                                                                                    "easeType", "linear", "time", 0.5));
                                iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5));
                                iTween.RotateTo (m_moveFlowerArray [i], 
                                                iTween.Hash ("z", 90 - m_clickFlowerArray [i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5));
                                m_errorFlowerArray.Add (m_moveFlowerArray [i]);
                            } else if (i < m_clickFlowerArray.Count) {
                                m_errorFlowerArray.Add (m_clickFlowerArray [i]);
                            }
                        } else if(i < m_moveFlowerArray.Count){
                            if (i < 10) {
                                iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find ("pos" + (i + 1).ToString ()).position.x, 
                                                                                    "y", m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find ("pos" + (i + 1).ToString ()).position.y, 
                                                                                    "easeType", "linear", "time", 0.5));
                                iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5));
                                iTween.RotateTo (m_moveFlowerArray [i], 
                                                iTween.Hash ("z", 90 - m_clickFlowerArray [i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5));
                            } else {
                                iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.position.x, 
                                                                                    "y", m_clickFlowerArray [i - 10].transform.position.y, 
                                                                                    "easeType", "linear", "time", 0.5));
                                iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.localScale.x, 
                                                                                    "y", m_clickFlowerArray [i - 10].transform.localScale.y, 
                                                                                    "easeType", "linear", "time", 0.5));
                                iTween.RotateTo (m_moveFlowerArray [i], 
                                                iTween.Hash ("z", 90 - m_clickFlowerArray [i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5));
                            }
                        } else {
                            m_errorFlowerArray.Add (m_clickFlowerArray [i - 10]);
                        }
                    } else if(i < m_moveFlowerArray.Count) {
                        iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
                                                                            "y", m_clickFlowerArray [i].transform.position.y, 
                                                                            "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x, 
                                                                            "y", m_clickFlowerArray [i].transform.localScale.y, 
                                                                            "easeType", "linear", "time", 0.5));
                        iTween.RotateTo (m_moveFlowerArray [i], iTween.Hash ("z", 90 - m_clickFlowerArray [i].transform.localEulerAngles.z, "easeType", "linear", "time", 0.5));
                    } else {
                        m_errorFlowerArray.Add (m_clickFlowerArray [i]);
                    }
                }
                iTween.MoveTo (gameObject, iTween.Hash ("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
            } else {
                m_currentTestIsCorrect = true;
                // Correct count: the flowers fly and scale to their slots. Unlike the wrong-count
                // paths, no rotation is applied here.
                for (int i = 0; i < m_moveFlowerArray.Count; i++) {
                    if (i < 10 && m_addendHundredArray.Count - m_addendHundred [m_currentTest] == 1) {
                        iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", 
                                                                           m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find ("pos" + (i + 1).ToString ()).position.x, 
                                                                           "y", 
                                                                           m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find ("pos" + (i + 1).ToString ()).position.y, 
                                                                           "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5));
                    } else if (m_addendHundredArray.Count - m_addendHundred [m_currentTest] == 1) {
                        iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.position.x, 
                                                                            "y", m_clickFlowerArray [i - 10].transform.position.y, 
                                                                            "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i - 10].transform.localScale.x, 
                                                                            "y", m_clickFlowerArray [i - 10].transform.localScale.y, 
                                                                            "easeType", "linear", "time", 0.5));
                    } else {
                        iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
                                                                            "y", m_clickFlowerArray [i].transform.position.y, 
                                                                            "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x, 
                                                                            "y", m_clickFlowerArray [i].transform.localScale.y, 
                                                                            "easeType", "linear", "time", 0.5));
                    }
                }
                // Same guard as the ones judge: ShowFlowerButton is chained only when fewer than
                // 10 slots were chosen.
                if (m_clickFlowerArray.Count < 10) {
                    iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
                }
            }
        } else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 != 0) ||
                   (m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 == 0)) {
            // Subtraction: the BlueTenSub child slides to the tens vase, and MoveTenPetals starts
            // when it arrives.
            iTween.MoveTo (m_subSign.transform.Find ("BlueTenSub").gameObject, iTween.Hash ("x", m_ten.transform.Find ("TransparentUp").position.x, 
                                                                                            "y", m_ten.transform.Find ("TransparentUp").position.y / 2, 
                                                                                            "easeType", "linear", "time", 0.5f, 
                                                                                            "oncomplete", "MoveTenPetals", "onCompleteTarget", gameObject));
        }
    }
    
    /// <summary>
    /// The hundreds place has no carry target, so the judge compares only the clicked count with
    /// the hundreds items.
    /// </summary>
    private void ClickHundredJudge ()
    {
        if (m_currentLevel == 0 || (m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 == 0) ||
            (m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 != 0)) {
            // Copies are made from the binds the same way as for the ones and tens. No carry is
            // considered in the hundreds.
            for (int i = 0; i < m_addendHundredArray.Count; i++) {
                m_addendHundredArray [i].GetComponent<SpriteRenderer> ().enabled = false;
                m_moveFlowerArray.Add (Instantiate (m_addendHundredArray [i]));
                m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().color = new Color (1.0f, 1.0f, 1.0f, 0.4f);
                m_moveFlowerArray [i].transform.SetParent (m_removeParent.transform);
            }
            
            for (int i = 0; i < m_augendHundredArray.Count; i++) {
                m_augendHundredArray [i].GetComponent<SpriteRenderer> ().enabled = false;
                m_moveFlowerArray.Add (Instantiate (m_augendHundredArray [i]));
                m_augendHundredArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().color = new Color (1.0f, 1.0f, 1.0f, 0.4f);
                m_moveFlowerArray [m_moveFlowerArray.Count - 1].transform.SetParent (m_removeParent.transform);
            }
            
            if (m_clickFlowerArray.Count < m_moveFlowerArray.Count) {
                // Worked example: 2 + 3 = 5 binds and 3 chosen slots. Binds 0 to 2 fly, and binds
                // 3 and 4 become errors.
                m_currentTestIsCorrect = false;
                for (int i = 0; i < m_moveFlowerArray.Count; i++) {
                    if (i < m_clickFlowerArray.Count) {
                        iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
                                                                            "y", m_clickFlowerArray [i].transform.position.y, 
                                                                            "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x, 
                                                                            "y", m_clickFlowerArray [i].transform.localScale.y, 
                                                                            "easeType", "linear", "time", 0.5));
                    } else {
                        m_errorFlowerArray.Add (m_moveFlowerArray [i]);
                    }
                }
                // Too few chosen: MoveMoreClick runs after the flights, and only then does the
                // error drop begin.
                iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveMoreClick", "onCompleteTarget", gameObject));
            } else if (m_clickFlowerArray.Count > m_moveFlowerArray.Count) {
                m_currentTestIsCorrect = false;
                // Worked example: 5 binds and 7 slots. All 5 fly, and slots 5 and 6 become errors.
                for (int i = 0; i < m_clickFlowerArray.Count; i++) {
                    if (i < m_moveFlowerArray.Count) {
                        iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
                                                                            "y", m_clickFlowerArray [i].transform.position.y, 
                                                                            "easeType", "linear", "time", 0.5));
                        iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x, 
                                                                            "y", m_clickFlowerArray [i].transform.localScale.y, 
                                                                            "easeType", "linear", "time", 0.5));
                    } else {
                        m_errorFlowerArray.Add (m_clickFlowerArray [i]);
                    }
                }
                // Too many chosen: MoveLessClick clears the matched copies first.
                iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveLessClick", "onCompleteTarget", gameObject));
            } else {
                m_currentTestIsCorrect = true;
                // Hundreds flights copy position and scale only, with no rotation.
                for (int i = 0; i < m_moveFlowerArray.Count; i++) {
                    iTween.MoveTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, "y", m_clickFlowerArray [i].transform.position.y, "easeType", "linear", "time", 0.5));
                    iTween.ScaleTo (m_moveFlowerArray [i], iTween.Hash ("x", m_clickFlowerArray [i].transform.localScale.x, "y", m_clickFlowerArray [i].transform.localScale.y, "easeType", "linear", "time", 0.5));
                }
                // When the lists hold exactly the generated digits, the total is at most 9, so
                // this callback is chained for every right hundreds answer.
                if (m_clickFlowerArray.Count < 10) {
                    iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
                }
            }
        } else if (m_currentLevel == 1 || (m_currentLevel == 2 && m_tempRandom [m_currentTest] % 2 != 0) ||
                   (m_currentLevel == 3 && m_tempRandom [m_currentTest] % 2 == 0)) {
            // The BlueHundredSub child slides to the hundreds vase, and MoveHundredPetals takes
            // over on arrival.
            iTween.MoveTo (m_subSign.transform.Find ("BlueHundredSub").gameObject, iTween.Hash ("x", m_hundred.transform.Find ("TransparentUp").position.x, 
                                                                                                "y", m_hundred.transform.Find ("TransparentUp").position.y / 2, 
                                                                                                "easeType", "linear", "time", 0.5f, 
                                                                                                "oncomplete", "MoveHundredPetals", "onCompleteTarget", gameObject));
        }
    }
    
    /// <summary>
    /// Failure ending. The board and the movable group rise to y 2.5, the path rises to y -5.6, and
    /// each error item falls onto the path. Finish runs after 1 second.
    /// </summary>
    private void MoveErrorObject ()
    {
        // Set again here because this is the common failure end, reached from the judges, the
        // coroutines, MoveMoreClick and MoveLessClick.
        m_currentTestIsCorrect = false;
        
        // The roots start at y 0, so moving them to y 2.5 lifts the whole question by 2.5 units
        // while the errors fall.
        iTween.MoveTo (m_fixedParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5));
        iTween.MoveTo (m_removeParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5));
        for (int i = 0; i < m_errorFlowerArray.Count; i++) {
            // On a ones error with fewer than 3 items, items named 1, 2, 11 or 12 are lowered a
            // further 0.5 and offset by half their own height. This adjusts for the size of those
            // answer slots.
            if (m_errorFlowerArray.Count < 3 && m_clickNum == 1) {
                if (m_errorFlowerArray [i].name == "1" || m_errorFlowerArray [i].name == "2" || m_errorFlowerArray [i].name == "11" ||
                    m_errorFlowerArray [i].name == "12") {
                    // The landing y is -6.5 plus the path height plus half the item's height, less
                    // 0.5.
                    iTween.MoveTo (m_errorFlowerArray [i], iTween.Hash ("y", -6.5f + m_errorFlowerArray [i].GetComponent<Renderer> ().bounds.size.y / 2 + m_walkingPath.GetComponent<Renderer> ().bounds.size.y - 0.5f, 
                                                                        "easeType", "linear", "time", 0.5));
                    continue;
                }
            }
            // Error items land at path height; when the tens list is empty they land 0.5 higher.
            if (m_addendTenArray.Count != 0) {
                // Worked example: a path 1.5 units high gives a landing y of -6.5 + 1.5 = -5 for
                // each error item.
                iTween.MoveTo (m_errorFlowerArray [i], iTween.Hash ("y", -6.5f + m_walkingPath.GetComponent<Renderer> ().bounds.size.y, 
                                                                    "easeType", "linear", "time", 0.5));
            } else {
                iTween.MoveTo (m_errorFlowerArray [i], iTween.Hash ("y", -6.5f + m_walkingPath.GetComponent<Renderer> ().bounds.size.y + 0.5f, 
                                                                    "easeType", "linear", "time", 0.5));
            }
        }
        // The path rises to -5.6 in the same 0.5 s. BuildSectionUI puts it back at -7.5.
        iTween.MoveTo (m_walkingPath, iTween.Hash ("y", -5.6f, "easeType", "linear", "time", 0.5));
        
        // Finish waits 1 s, after the 0.5 s drops, the rise and the path move.
        iTween.MoveTo (gameObject, iTween.Hash ("time", 1, "oncomplete", "Finish", "onCompleteTarget", gameObject));
    }
    
    /// <summary>
    /// Removes the flown copies that matched a slot and shows every chosen slot in colour. Both
    /// lists are then cleared, so only m_errorFlowerArray still holds the unmatched items.
    /// </summary>
    private void MoveMoreClick ()
    {
        // Reached only from ClickHundredJudge when too few were chosen. The first
        // m_clickFlowerArray.Count copies are the ones that landed on slots, so they are destroyed
        // and the slots replace them.
        for (int i = 0; i < m_clickFlowerArray.Count; i++) {
            Destroy (m_moveFlowerArray [i]);
        }
        for (int i = 0; i < m_clickFlowerArray.Count; i++) {
            // The coloured bind sprite is used because this path only ever serves the hundreds.
            m_clickFlowerArray [i].GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sprite;
        }
        m_moveFlowerArray.Clear ();
        m_clickFlowerArray.Clear ();
        // 0.5 s pause before the error drop.
        iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
    }
    
    /// <summary>
    /// Mirror of MoveMoreClick: all copies matched a slot, so it destroys them and colours as many
    /// slots as there were copies.
    /// </summary>
    private void MoveLessClick ()
    {
        // Reached only from ClickHundredJudge when too many were chosen, so every copy landed on a
        // slot.
        for (int i = 0; i < m_moveFlowerArray.Count; i++) {
            Destroy (m_moveFlowerArray [i]);
        }
        // Destroy is deferred, so the list still has the same Count here. Only that many slots are
        // coloured, and the surplus slots are already in m_errorFlowerArray.
        for (int i = 0; i < m_moveFlowerArray.Count; i++) {
            m_clickFlowerArray [i].GetComponent<SpriteRenderer> ().sprite = m_flowerBindPrefab.transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sprite;
        }
        m_moveFlowerArray.Clear ();
        m_clickFlowerArray.Clear ();
        iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
    }
    
    /// <summary>
    /// Success ending for one place. The flown copies are replaced by the real chosen slots in
    /// colour, and input is handed to the next place. After the hundreds the scene rises and Finish
    /// runs.
    /// </summary>
    private void ShowFlowerButton ()
    {
        // Reached from the addition judges and the subtraction coroutines only when the place's
        // counts matched.
        m_currentTestIsCorrect = true;
        // Compose numbering applies to one place only, so the next place starts again from 1.
        m_clickComposeButton = false;
        // The subtraction flow makes no copies, so there this loop and the clear below do nothing.
        for (int i = 0; i < m_moveFlowerArray.Count; i++) {
            Destroy (m_moveFlowerArray [i]);
        }
        for (int i = 0; i < m_clickFlowerArray.Count; i++) {
            // m_clickNum values 1 and 2 mean ones and tens, which show a colour child. The
            // hundreds use a sprite swap.
            if (m_clickNum <= 2) {
                m_clickFlowerArray [i].transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
            } else {
                m_clickFlowerArray [i].GetComponent<SpriteRenderer> ().sprite = 
                    m_flowerBindPrefab.transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sprite;
            }
        }
        m_moveFlowerArray.Clear ();
        m_clickFlowerArray.Clear ();
        
        // m_clickNum is 1, 2 or 3 here, for the place just judged.
        if (m_clickNum == 1) {
            // Input reopens only between places. After the hundreds it stays closed until NewTest.
            m_controlRodo = false;
            // If a carried ten exists, its colour is shown now that the ones petals have formed
            // it.
            if (m_addendTenArray.Count > m_addendTen [m_currentTest]) {
                m_addendTenArray [m_addendTenArray.Count - 1].transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
            }
            // The ones vase's Up and Down are hidden and the tens vase's controls shown, moving
            // input to the tens.
            m_one.transform.Find ("Up").gameObject.SetActive (false);
            m_one.transform.Find ("Down").gameObject.SetActive (false);
            
            m_ten.transform.Find ("Up").gameObject.SetActive (true);
            m_ten.transform.Find ("Down").gameObject.SetActive (true);
            m_ten.transform.Find ("Zero").gameObject.SetActive (true);
            m_ten.transform.Find ("Flower").gameObject.SetActive (true);
        } else if (m_clickNum == 2) {
            m_controlRodo = false;
            // A carried bind is shown in colour once the tens are right.
            if (m_addendHundredArray.Count > m_addendHundred [m_currentTest]) {
                m_addendHundredArray [m_addendHundredArray.Count - 1].transform.Find (m_color [m_currentTest]).gameObject.SetActive (true);
            }
            // The carried ten's flower is destroyed once it has been merged into the hundreds
            // bind.
            if (m_addendTenArray.Count > m_addendTen [m_currentTest]) {
                Destroy (m_addendTenArray [m_addendTenArray.Count - 1]);
            }
            m_ten.transform.Find ("Up").gameObject.SetActive (false);
            m_ten.transform.Find ("Down").gameObject.SetActive (false);
            
            m_ten.transform.Find ("Up").gameObject.SetActive (false);
            m_ten.transform.Find ("Down").gameObject.SetActive (false);
            
            m_hundred.transform.Find ("Up").gameObject.SetActive (true);
            m_hundred.transform.Find ("Down").gameObject.SetActive (true);
            m_hundred.transform.Find ("Zero").gameObject.SetActive (true);
            m_hundred.transform.Find ("Flower").gameObject.SetActive (true);
        } else {
            // All three places are right: the hundreds controls are hidden and the scene rises as
            // in the failure end.
            m_hundred.transform.Find ("Up").gameObject.SetActive (false);
            m_hundred.transform.Find ("Down").gameObject.SetActive (false);
            
            iTween.MoveTo (m_fixedParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5));
            iTween.MoveTo (m_removeParent, iTween.Hash ("y", 2.5f, "easeType", "linear", "time", 0.5));
            // Finish is the path tween's oncomplete, so it runs after 0.5 s.
            iTween.MoveTo (m_walkingPath, iTween.Hash ("y", -5.6f, "easeType", "linear", "time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
        }
    }
    
    /// <summary>
    /// Subtraction for the ones place. Each subtrahend petal gets a RedMesh that flies onto a
    /// minuend petal, inflates a red balloon, and floats away with it, leaving the difference to
    /// fill the chosen slots.
    /// </summary>
    IEnumerator MoveOnePetals ()
    {
        // The sign child has finished its slide when this coroutine starts, and it is hidden now.
        m_subSign.transform.Find ("BlueSub").gameObject.SetActive (false);
        
        // Each subtrahend petal is faded to alpha 0.5 over 0.1 s and its RedMesh shown. RedMesh is
        // the part that flies, inflates and floats away.
        if (m_augendOneArray.Count != 0) {
            for (int i = 0; i < m_augendOneArray.Count; i++) {
                iTween.ColorTo (m_augendOneArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
                m_augendOneArray [i].transform.Find ("RedMesh").gameObject.SetActive (true);
            }
        }
        
        // Normal case: the minuend has at least as many petals as the subtrahend. The generator
        // keeps every place this way (minuend digit ≥ subtrahend digit).
        if (m_addendOneArray.Count >= m_augendOneArray.Count) {
            if (m_augendOneArray.Count != 0) {
                // Short pause so the fade shows before the RedMeshes move.
                yield return new WaitForSeconds (0.2f);
                for (int i = 0; i < m_augendOneArray.Count; i++) {
                    // Subtrahend petal i pairs with minuend index Count - augendCount + i, which
                    // is the last petals. For example, 5 minus 2 takes minuend indices 3 and 4.
                    iTween.MoveTo (m_augendOneArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", 
                                                                                                            m_addendOneArray [m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1].transform.Find ("RedMesh").position.x, 
                                                                                                            "y", 
                                                                                                            m_addendOneArray [m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1].transform.Find ("RedMesh").position.y, 
                                                                                                            "easeType", "linear", "time", 0.5f));
                }
                
                // Each wait equals the 0.5 s tween before it, so each step starts as the previous
                // one finishes.
                yield return new WaitForSeconds (0.5f);
                
                for (int i = 0; i < m_augendOneArray.Count; i++) {
                    m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
                    // Each balloon's sortingOrder is raised by i + 1 above its petal, so
                    // overlapping balloons stack in order.
                    m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer> ().sortingOrder =
                        m_augendOneArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
                    iTween.ScaleTo (m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, 
                                    iTween.Hash ("x", 2.0f, "y", 2.0f, "time", 0.5f, "easeType", "linear"));
                }
                
                yield return new WaitForSeconds (0.5f);
                
                for (int i = 0; i < m_augendOneArray.Count; i++) {
                    // Each RedMesh rises 4 units from where it is, and the minuend petal it covers
                    // fades to alpha 0.5.
                    iTween.MoveTo (m_augendOneArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", 
                                                                                                            m_augendOneArray [i].transform.Find ("RedMesh").position.y + 4, 
                                                                                                            "time", 0.5f, "easeType", "linear"));
                    iTween.ColorTo (m_addendOneArray [m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1], 
                                    iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
                }
                
                yield return new WaitForSeconds (0.5f);
                
                for (int i = 0; i < m_augendOneArray.Count; i++) {
                    // Each RedMesh is hidden after rising, and its balloon goes with it.
                    m_augendOneArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
                }
            }
            // The remaining minuend petals (indices 0..difference-1) fly into the chosen slots. An
            // exact match leads to ShowFlowerButton; any other count leads to MoveErrorObject.
            if (m_addendOneArray.Count - m_augendOneArray.Count == m_clickFlowerArray.Count) {
                for (int i = 0; i < (m_addendOneArray.Count - m_augendOneArray.Count); i++) {
                    // The colour child has an inner child with the same name. The inner one is
                    // shown and flown to the slot while the outer stays behind at alpha 0.5, and
                    // the inner is set to alpha 1 at once. Worked example: 5 minus 2 with 3 chosen
                    // flies indices 0, 1 and 2 into slots 0 to 2, while indices 3 and 4 were
                    // popped.
                    m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
                    iTween.MoveTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
                                                                                                                                                        "y", m_clickFlowerArray [i].transform.position.y, 
                                                                                                                                                        "time", 0.5f, "easeType", "linear"));
                    iTween.RotateTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, 
                                                                                                                                                            "time", 0.5f, "easeType", "linear"));
                    iTween.ScaleTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));
                    iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
                    iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
                }
                // Chained after the 0.5 s flights.
                iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
            } else if (m_addendOneArray.Count - m_augendOneArray.Count > m_clickFlowerArray.Count) {
                // Too few chosen: the first m_clickFlowerArray.Count remaining petals fill the
                // slots, and the rest of the difference becomes errors.
                int m_tempNum = m_addendOneArray.Count - m_augendOneArray.Count - m_clickFlowerArray.Count;
                // Worked example: 5 minus 2 with 1 chosen gives m_tempNum = 5 - 2 - 1 = 2. Index 0
                // flies to slot 0, and indices 1 and 2 become errors.
                for (int i = 0; i < (m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum); i++) {
                    m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
                    iTween.MoveTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
                                                                                                                                                        "y", m_clickFlowerArray [i].transform.position.y, 
                                                                                                                                                        "time", 0.5f, "easeType", "linear"));
                    iTween.RotateTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, 
                                                                                                                                                            "time", 0.5f, "easeType", "linear"));
                    iTween.ScaleTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));
                    iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
                    iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
                }
                for (int i = (m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum); i < (m_addendOneArray.Count - m_augendOneArray.Count); i++) {
                    m_errorFlowerArray.Add (m_addendOneArray [i]);
                }
                iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
            } else {
                // Too many chosen: all remaining petals fly, and the chosen slots beyond the
                // difference become errors.
                for (int i = 0; i < (m_addendOneArray.Count - m_augendOneArray.Count); i++) {
                    m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
                    iTween.MoveTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
                                                                                                                                                        "y", m_clickFlowerArray [i].transform.position.y, 
                                                                                                                                                        "time", 0.5f, "easeType", "linear"));
                    iTween.RotateTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, 
                                                                                                                                                            "time", 0.5f, "easeType", "linear"));
                    iTween.ScaleTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 1, "y", 1, "time", 0.5f, "easeType", "linear"));
                    iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
                    iTween.ColorTo (m_addendOneArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
                }
                // Worked example: 4 minus 2 with 4 chosen. Indices 0 and 1 fly to slots 0 and 1,
                // and slots 2 and 3 become errors.
                for (int i = (m_addendOneArray.Count - m_augendOneArray.Count); i < m_clickFlowerArray.Count; i++) {
                    m_errorFlowerArray.Add (m_clickFlowerArray [i]);
                }
                iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
            }
        } else {
            // Subtrahend larger than minuend: only the first minuend-count pairs pop, and the
            // surplus subtrahend petals become errors. The generator never produces this case.
            int m_tempNum = m_augendOneArray.Count - m_addendOneArray.Count;
            yield return new WaitForSeconds (0.2f);
            for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++) {
                // Here pairs are taken from the start of both lists: subtrahend i goes to minuend
                // i.
                iTween.MoveTo (m_augendOneArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendOneArray [i].transform.Find ("RedMesh").position.x, 
                                                                                                        "y", m_addendOneArray [i].transform.Find ("RedMesh").position.y, 
                                                                                                        "easeType", "linear", "time", 0.5f));
            }
            
            yield return new WaitForSeconds (0.5f);
            
            for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++) {
                m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
                m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer> ().sortingOrder =
                    m_augendOneArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
                iTween.ScaleTo (m_augendOneArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, 
                                iTween.Hash ("x", 2.0f, "y", 2.0f, "time", 0.5f, "easeType", "linear"));
            }
            
            yield return new WaitForSeconds (0.5f);
            
            for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++) {
                iTween.MoveTo (m_augendOneArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendOneArray [i].transform.Find ("RedMesh").position.y + 4, 
                                                                                                        "time", 0.5f, "easeType", "linear"));
                iTween.ColorTo (m_addendOneArray [i], iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
            }
            
            yield return new WaitForSeconds (0.5f);
            
            for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++) {
                m_augendOneArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
            }
            for (int i = (m_augendOneArray.Count - m_tempNum); i < m_augendOneArray.Count; i++) {
                m_errorFlowerArray.Add (m_augendOneArray [i]);
            }
            iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
        }
    }
    
    /// <summary>
    /// Same flow as MoveOnePetals for the tens place. Balloons scale to 3.0 here, against 2.0 for
    /// the ones.
    /// </summary>
    IEnumerator MoveTenPetals ()
    {
        // Same steps and the same 0.2 s and 0.5 s waits as MoveOnePetals, on the tens lists.
        m_subSign.transform.Find ("BlueTenSub").gameObject.SetActive (false);
        
        if (m_augendTenArray.Count != 0) {
            for (int i = 0; i < m_augendTenArray.Count; i++) {
                iTween.ColorTo (m_augendTenArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
                m_augendTenArray [i].transform.Find ("RedMesh").gameObject.SetActive (true);
            }
        }
        
        if (m_addendTenArray.Count >= m_augendTenArray.Count) {
            if (m_augendTenArray.Count != 0) {
                yield return new WaitForSeconds (0.2f);
                for (int i = 0; i < m_augendTenArray.Count; i++) {
                    // Subtrahend flower i covers minuend flower Count - subtrahendCount + i, the
                    // last ones. Worked example: 4 minus 1 covers index 3.
                    iTween.MoveTo (m_augendTenArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", 
                                                                                                            m_addendTenArray [m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1].transform.Find ("RedMesh").position.x, 
                                                                                                            "y", 
                                                                                                            m_addendTenArray [m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1].transform.Find ("RedMesh").position.y, 
                                                                                                            "easeType", "linear", "time", 0.5f));
                }
                
                yield return new WaitForSeconds (0.5f);
                
                for (int i = 0; i < m_augendTenArray.Count; i++) {
                    m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
                    m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer> ().sortingOrder =
                        m_augendTenArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
                    iTween.ScaleTo (m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 3.0f, "y", 3.0f, 
                                                                                                                                "time", 0.5f, "easeType", "linear"));
                }
                
                yield return new WaitForSeconds (0.5f);
                
                for (int i = 0; i < m_augendTenArray.Count; i++) {
                    iTween.MoveTo (m_augendTenArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendTenArray [i].transform.Find ("RedMesh").position.y + 4, 
                                                                                                            "time", 0.5f, "easeType", "linear"));
                    iTween.ColorTo (m_addendTenArray [m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1], iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
                }
                
                yield return new WaitForSeconds (0.5f);
                
                for (int i = 0; i < m_augendTenArray.Count; i++) {
                    m_augendTenArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
                }
            }
            // Exact match. Worked example: minuend 4, subtrahend 1 and 3 chosen. Indices 0 to 2
            // fly, and ShowFlowerButton follows.
            if (m_addendTenArray.Count - m_augendTenArray.Count == m_clickFlowerArray.Count) {
                for (int i = 0; i < (m_addendTenArray.Count - m_augendTenArray.Count); i++) {
                    m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
                    iTween.MoveTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
                                                                                                                                                        "y", m_clickFlowerArray [i].transform.position.y, 
                                                                                                                                                        "time", 0.5f, "easeType", "linear"));
                    iTween.RotateTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, 
                                                                                                                                                            "time", 0.5f, "easeType", "linear"));
                    // Scale for a flying ten depends on the layout. The first five go to slot
                    // scale + 0.38 and later ones have y flipped (-0.38). A fixed 0.8 is used when
                    // the counts differ, the subtrahend is non-zero and there are at least 9
                    // minuend flowers.
                    if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9) {
                        if (i < 5) {
                            iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, 
                                            iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.38f, 0.38f, 0), "time", 0.5f, "easeType", "linear"));
                        } else {
                            iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, 
                                            iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.38f, -0.38f, 0), "time", 0.5f, "easeType", "linear"));
                        }
                    } else {
                        if (i < 5) {
                            iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, 
                                            iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0.5f, "easeType", "linear"));
                        } else {
                            iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, 
                                            iTween.Hash ("x", 0.8f, "y", -0.8f, "time", 0.5f, "easeType", "linear"));
                        }
                    }
                    iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
                    iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
                }
                iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
            } else if (m_addendTenArray.Count - m_augendTenArray.Count > m_clickFlowerArray.Count) {
                // Worked example: 5 minus 1 with 2 chosen gives m_tempNum = 2. Indices 0 and 1
                // fly, and indices 2 and 3 become errors.
                int m_tempNum = m_addendTenArray.Count - m_augendTenArray.Count - m_clickFlowerArray.Count;
                for (int i = 0; i < (m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum); i++) {
                    m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
                    iTween.MoveTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
                                                                                                                                                        "y", m_clickFlowerArray [i].transform.position.y, 
                                                                                                                                                        "time", 0.5f, "easeType", "linear"));
                    iTween.RotateTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, 
                                                                                                                                                            "time", 0.5f, "easeType", "linear"));
                    // In this branch the fallback scale is 1 on both axes for every i, with no
                    // flip.
                    if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9) {
                        if (i < 5) {
                            iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, 
                                            iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.38f, 0.38f, 0), "time", 0.5f, "easeType", "linear"));
                        } else {
                            iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, 
                                            iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.38f, -0.38f, 0), "time", 0.5f, "easeType", "linear"));
                        }
                    } else {
                        iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 1f, "y", 1f, 
                                                                                                                                                            "time", 0.5f, "easeType", "linear"));
                    }
                    iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
                    iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
                }
                for (int i = (m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum); i < (m_addendTenArray.Count - m_augendTenArray.Count); i++) {
                    m_errorFlowerArray.Add (m_addendTenArray [i]);
                }
                iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
                // After the error drop has been scheduled, the chosen slots are hidden half a
                // second later, leaving only the flown flowers visible.
                yield return new WaitForSeconds (0.5f);
                for (int i = 0; i < m_clickFlowerArray.Count; i++) {
                    m_clickFlowerArray [i].SetActive (false);
                }
            } else {
                for (int i = 0; i < (m_addendTenArray.Count - m_augendTenArray.Count); i++) {
                    m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
                    iTween.MoveTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
                                                                                                                                                        "y", m_clickFlowerArray [i].transform.position.y, 
                                                                                                                                                        "time", 0.5f, "easeType", "linear"));
                    iTween.RotateTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, 
                                                                                                                                                            "time", 0.5f, "easeType", "linear"));
                    if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9) {
                        if (i < 5) {
                            iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, 
                                            iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.38f, 0.38f, 0), "time", 0.5f, "easeType", "linear"));
                        } else {
                            iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, 
                                            iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.38f, -0.38f, 0), "time", 0.5f, "easeType", "linear"));
                        }
                    } else {
                        if (i < 5) {
                            iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, 
                                            iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0.5f, "easeType", "linear"));
                        } else {
                            iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, 
                                            iTween.Hash ("x", 0.8f, "y", -0.8f, "time", 0.5f, "easeType", "linear"));
                        }
                    }
                    iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
                    iTween.ColorTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
                }
                // Slots beyond the difference become errors. Worked example: 3 minus 1 with 4
                // chosen marks slots 2 and 3.
                for (int i = (m_addendTenArray.Count - m_augendTenArray.Count); i < m_clickFlowerArray.Count; i++) {
                    m_errorFlowerArray.Add (m_clickFlowerArray [i]);
                }
                iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
                yield return new WaitForSeconds (0.5f);
                // Hides the first difference-count slots, the ones that received flowers. The
                // surplus slots are left for the error drop.
                for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++) {
                    m_clickFlowerArray [i].SetActive (false);
                }
            }
        } else {
            // Subtrahend larger than minuend. The generator never produces this, because every
            // minuend digit is at least its subtrahend digit.
            int m_tempNum = m_augendTenArray.Count - m_addendTenArray.Count;
            yield return new WaitForSeconds (0.2f);
            for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++) {
                iTween.MoveTo (m_augendTenArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendTenArray [i].transform.Find ("RedMesh").position.x, 
                                                                                                        "y", m_addendTenArray [i].transform.Find ("RedMesh").position.y, 
                                                                                                        "easeType", "linear", "time", 0.5f));
            }
            
            yield return new WaitForSeconds (0.5f);
            
            for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++) {
                m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
                m_augendTenArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer> ().sortingOrder =
                    m_augendTenArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
                if (i < 5) {
                    iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, 
                                    iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.38f, 0.38f, 0), "time", 0.5f, "easeType", "linear"));
                } else {
                    iTween.ScaleTo (m_addendTenArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, 
                                    iTween.Hash ("scale", m_clickFlowerArray [i].transform.localScale + new Vector3 (0.38f, -0.38f, 0), "time", 0.5f, "easeType", "linear"));
                }
            }
            
            yield return new WaitForSeconds (0.5f);
            
            for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++) {
                iTween.MoveTo (m_augendTenArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendTenArray [i].transform.Find ("RedMesh").position.y + 4, 
                                                                                                        "time", 0.5f, "easeType", "linear"));
                iTween.ColorTo (m_addendTenArray [i], iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
            }
            
            yield return new WaitForSeconds (0.5f);
            
            for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++) {
                m_augendTenArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
            }
            for (int i = (m_augendTenArray.Count - m_tempNum); i < m_augendTenArray.Count; i++) {
                m_errorFlowerArray.Add (m_augendTenArray [i]);
            }
            iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
        }
    }
    
    /// <summary>
    /// Same flow as MoveOnePetals for the hundreds place. Binds are flown at scale 0.6 and balloons
    /// scale to 2.5.
    /// </summary>
    IEnumerator MoveHundredPetals ()
    {
        // Same steps as MoveOnePetals, on the hundreds lists, with a fixed 0.6 scale for flown
        // binds.
        m_subSign.transform.Find ("BlueHundredSub").gameObject.SetActive (false);
        
        if (m_augendHundredArray.Count != 0) {
            for (int i = 0; i < m_augendHundredArray.Count; i++) {
                iTween.ColorTo (m_augendHundredArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
                m_augendHundredArray [i].transform.Find ("RedMesh").gameObject.SetActive (true);
            }
        }
        
        if (m_addendHundredArray.Count >= m_augendHundredArray.Count) {
            if (m_augendHundredArray.Count != 0) {
                yield return new WaitForSeconds (0.2f);
                for (int i = 0; i < m_augendHundredArray.Count; i++) {
                    // Subtrahend bind i covers the minuend's last binds, at index Count -
                    // subtrahendCount + i.
                    iTween.MoveTo (m_augendHundredArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", 
                                                                                                                m_addendHundredArray [m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1].transform.Find ("RedMesh").position.x, 
                                                                                                                "y", 
                                                                                                                m_addendHundredArray [m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1].transform.Find ("RedMesh").position.y, 
                                                                                                                "easeType", "linear", "time", 0.5f));
                }
                
                yield return new WaitForSeconds (0.5f);
                
                for (int i = 0; i < m_augendHundredArray.Count; i++) {
                    m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
                    m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer> ().sortingOrder =
                        m_augendHundredArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
                    iTween.ScaleTo (m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, iTween.Hash ("x", 2.5f, "y", 2.5f, 
                                                                                                                                    "time", 0.5f, "easeType", "linear"));
                }
                
                yield return new WaitForSeconds (0.5f);
                
                for (int i = 0; i < m_augendHundredArray.Count; i++) {
                    iTween.MoveTo (m_augendHundredArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendHundredArray [i].transform.Find ("RedMesh").position.y + 4, 
                                                                                                                "time", 0.5f, "easeType", "linear"));
                    iTween.ColorTo (m_addendHundredArray [m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1], iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
                }
                
                yield return new WaitForSeconds (0.5f);
                
                for (int i = 0; i < m_augendHundredArray.Count; i++) {
                    m_augendHundredArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
                }
            }
            // Exact match: the first difference-count binds fly into the slots, then
            // ShowFlowerButton runs. After the hundreds it raises the scene and calls Finish.
            if (m_addendHundredArray.Count - m_augendHundredArray.Count == m_clickFlowerArray.Count) {
                for (int i = 0; i < (m_addendHundredArray.Count - m_augendHundredArray.Count); i++) {
                    m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
                    iTween.MoveTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
                                                                                                                                                            "y", m_clickFlowerArray [i].transform.position.y, 
                                                                                                                                                            "time", 0.5f, "easeType", "linear"));
                    iTween.RotateTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, 
                                                                                                                                                                "time", 0.5f, "easeType", "linear"));
                    iTween.ScaleTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 0.6f, "y", 0.6f, 
                                                                                                                                                            "time", 0.5f, "easeType", "linear"));
                    iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
                    iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
                }
                iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
            } else if (m_addendHundredArray.Count - m_augendHundredArray.Count > m_clickFlowerArray.Count) {
                // Worked example: 4 minus 1 with 1 chosen gives m_tempNum = 2. Bind 0 flies, and
                // binds 1 and 2 become errors.
                int m_tempNum = m_addendHundredArray.Count - m_augendHundredArray.Count - m_clickFlowerArray.Count;
                for (int i = 0; i < (m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum); i++) {
                    m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
                    iTween.MoveTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
                                                                                                                                                            "y", m_clickFlowerArray [i].transform.position.y, 
                                                                                                                                                            "time", 0.5f, "easeType", "linear"));
                    iTween.RotateTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, 
                                                                                                                                                                "time", 0.5f, "easeType", "linear"));
                    iTween.ScaleTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 0.6f, "y", 0.6f, 
                                                                                                                                                            "time", 0.5f, "easeType", "linear"));
                    iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
                    iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
                }
                for (int i = (m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum); i < (m_addendHundredArray.Count - m_augendHundredArray.Count); i++) {
                    m_errorFlowerArray.Add (m_addendHundredArray [i]);
                }
                // The error callback waits 1 s here, against 0.5 s in the ones and tens
                // coroutines.
                iTween.MoveTo (gameObject, iTween.Hash ("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
            } else {
                for (int i = 0; i < (m_addendHundredArray.Count - m_augendHundredArray.Count); i++) {
                    m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject.SetActive (true);
                    iTween.MoveTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", m_clickFlowerArray [i].transform.position.x, 
                                                                                                                                                            "y", m_clickFlowerArray [i].transform.position.y, 
                                                                                                                                                            "time", 0.5f, "easeType", "linear"));
                    iTween.RotateTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("z", m_clickFlowerArray [i].transform.eulerAngles.z, 
                                                                                                                                                                "time", 0.5f, "easeType", "linear"));
                    iTween.ScaleTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("x", 0.6f, "y", 0.6f, 
                                                                                                                                                            "time", 0.5f, "easeType", "linear"));
                    iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
                    iTween.ColorTo (m_addendHundredArray [i].transform.Find (m_color [m_currentTest]).Find (m_color [m_currentTest]).gameObject, iTween.Hash ("a", 1, "time", 0, "easeType", "linear"));
                }
                // Slots beyond the difference become errors, as in the other places.
                for (int i = (m_addendHundredArray.Count - m_augendHundredArray.Count); i < m_clickFlowerArray.Count; i++) {
                    m_errorFlowerArray.Add (m_clickFlowerArray [i]);
                }
                iTween.MoveTo (gameObject, iTween.Hash ("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
            }
        } else {
            // Surplus subtrahend binds become errors. This is unreachable with generated digits,
            // as in the other places.
            int m_tempNum = m_augendHundredArray.Count - m_addendHundredArray.Count;
            yield return new WaitForSeconds (0.2f);
            
            for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++) {
                iTween.MoveTo (m_augendHundredArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("x", m_addendHundredArray [i].transform.Find ("RedMesh").position.x, 
                                                                                                            "y", m_addendHundredArray [i].transform.Find ("RedMesh").position.y, 
                                                                                                            "easeType", "linear", "time", 0.5f));
            }
            
            yield return new WaitForSeconds (0.5f);
            
            for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++) {
                m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject.SetActive (true);
                m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").GetComponent<SpriteRenderer> ().sortingOrder =
                    m_augendHundredArray [i].transform.Find (m_color [m_currentTest]).GetComponent<SpriteRenderer> ().sortingOrder + i + 1;
                iTween.ScaleTo (m_augendHundredArray [i].transform.Find ("RedMesh").Find ("RedBalloon").gameObject, 
                                iTween.Hash ("x", 2.5f, "y", 2.5f, "time", 0.5f, "easeType", "linear"));
            }
            
            yield return new WaitForSeconds (0.5f);
            
            for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++) {
                iTween.MoveTo (m_augendHundredArray [i].transform.Find ("RedMesh").gameObject, iTween.Hash ("y", m_augendHundredArray [i].transform.Find ("RedMesh").position.y + 4, 
                                                                                                            "time", 0.5f, "easeType", "linear"));
                iTween.ColorTo (m_addendHundredArray [i], iTween.Hash ("a", 0.5f, "time", 0.1f, "easeType", "linear"));
            }
            
            yield return new WaitForSeconds (0.5f);
            
            for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++) {
                m_augendHundredArray [i].transform.Find ("RedMesh").gameObject.SetActive (false);
            }
            for (int i = (m_augendHundredArray.Count - m_tempNum); i < m_augendHundredArray.Count; i++) {
                m_errorFlowerArray.Add (m_augendHundredArray [i]);
            }
            iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
        }
    }
}
