using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Takes its asset bundle, player, beacon, shared buttons, blocking flag and status-bar updates
/// from SectionManager, and overrides the loading, setup, UI-building, input and new-question
/// hooks. Many methods here are reached only through iTween "oncomplete" strings such as
/// "MoveComposeFloaer", "ShowFlowerButton", "MoveErrorObject" and "Finish". Renaming any of them
/// silently breaks the animation chain, because nothing checks those strings.
/// </summary>
public class RCISWIntroToBorrowingManager : SectionManager
{
    #region Parameter & Variable
    /// <summary>
    /// Kept for the whole session, not rebuilt per question. The player stands on top of it, and
    /// the end of each question raises it from its starting height of -7.5 to -5.6.
    /// </summary>
    private GameObject m_walkingPath;
    private GameObject m_hundred;
    private GameObject m_ten;
    private GameObject m_one;
    private GameObject m_line;
    private GameObject m_subSign;
    /// <summary>
    /// Number label that previews the hovered or pending choice. It sits under m_fixedParent, stays
    /// hidden until a choice is previewed, and is moved to the top-left corner of the open column's
    /// TransparentDown area for each stage.
    /// </summary>
    private GameObject m_tips;
    /// <summary>
    /// Root of the three columns, the line, the minus sign, the tips label and the compose buttons.
    /// NewTest destroys it to remove all of them at once, and the end of a question slides it up to
    /// y 2.5.
    /// </summary>
    private GameObject m_fixedParent;
    /// <summary>
    /// Root of every counter of the current question, including the ten counters made each time a
    /// unit is broken. Counters that are only hidden, such as a broken flower, stay under it until
    /// NewTest destroys it.
    /// </summary>
    private GameObject m_removeParent;
    /// <summary>
    /// ComposeTen and ComposeHundred sit on the border between two columns and break one upper unit
    /// into ten of the place to their right. ComposeThousand is built and hidden, and gets no
    /// collider or OnMouseAction here.
    /// </summary>
    private GameObject m_composeThousand;
    private GameObject m_composeTen;
    private GameObject m_composeHundred;
    /// <summary>
    /// Overlays shown when the player tries to break a place whose upper count is zero. Each one is
    /// destroyed by its own completion callback before the question fails.
    /// </summary>
    private GameObject m_flowerIsZero;
    private GameObject m_hundredFlowerIsZero;
    private GameObject m_bgForMenu;

    /// <summary>
    /// Index into every per-question array. Only Finish advances it, and only after a correct
    /// question, so a redo or a failure keeps the same index and the same numbers.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Set true by ShowFlowerButton after each correct stage, and set false by MoveErrorObject or a
    /// redo. Finish reads it to pick the success or failure path, so whichever of these ran last
    /// before Finish decides the outcome.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions ignores every event, including the base-class buttons. It is set
    /// when a compose button fires and cleared by ControlRodo or NewTest.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// Copied from GameController in InitGameVariables. It selects the number ranges for each
    /// question, and level 0 keeps both compose buttons hidden.
    /// </summary>
    private int m_currentLevel;

    private int[] m_randomPetal;

    /// <summary>
    /// Number of questions per session. It sizes all per-question arrays and is the denominator of
    /// the progress fraction in Finish.
    /// </summary>
    private int m_maxTest = 7;

    /// <summary>
    /// World-space sizes of each column's TransparentUp renderer: h is the hundreds column, t the
    /// tens and o the ones. They are measured in BuildSectionUI, and every layout formula is built
    /// from them.
    /// </summary>
    private float m_hY;
    private float m_hX;
    private float m_tY;
    private float m_tX;
    private float m_oY;
    private float m_oX;

    /// <summary>
    /// Per-question counts of the upper number, the one the lower number is taken from: index i
    /// holds question i's ones, tens and hundreds. InitGameVariables redraws any question where
    /// upper minus lower would be negative.
    /// </summary>
    private int[] m_addendOne;
    private int[] m_addendTen;
    private int[] m_addendHundred;

    /// <summary>
    /// Per-question counts of the lower number, which is drawn in the bottom half of each column's
    /// upper area.
    /// </summary>
    private int[] m_augendOne;
    private int[] m_augendTen;
    private int[] m_augendHundred;

    /// <summary>
    /// Per-question color name. Every counter prefab has a child with each of these names, and the
    /// code shows or looks up the child that matches the current question.
    /// </summary>
    private string[] m_color;


    /// <summary>
    /// Live counters of the current question, one list per place and row. Order matters: the judges
    /// pair the lower counters with the last upper counters and fill the answer slots from the
    /// first ones. MoveComposeFloaer appends ten new counters at the end and removes the last
    /// counter of the higher place.
    /// </summary>
    private List<GameObject>
        m_addendOneArray = new List<GameObject>(),
        m_augendOneArray = new List<GameObject>(),
        m_addendTenArray = new List<GameObject>(),
        m_augendTenArray = new List<GameObject>(),
        m_addendHundredArray = new List<GameObject>(),
        m_augendHundredArray = new List<GameObject>();

    /// <summary>
    /// m_clickFlowerArray holds the answer slots kept when a count is committed, in order 1 to n,
    /// and is cleared after each correct stage. m_errorFlowerArray collects the objects that
    /// MoveErrorObject drops and UpdatePlayerOnFailure reads.
    /// </summary>
    private List<GameObject>
        m_clickFlowerArray = new List<GameObject>(),
        m_moveFlowerArray = new List<GameObject>(),
            m_errorFlowerArray = new List<GameObject>();
    /// <summary>
    /// Number of stages committed in this question: 0 while the ones are being chosen, then 1, 2
    /// and 3. MouseActions increments it before calling a judge, so the judges and ShowFlowerButton
    /// see 1 for ones, 2 for tens and 3 for hundreds, while the preview code sees 0, 1 or 2.
    /// </summary>
    private int m_clickNum;

    /// <summary>
    /// True once a compose button has fired in the current stage. While set, the tips label shows
    /// the count modulo 10. ShowFlowerButton and BuildSectionUI clear it.
    /// </summary>
    private bool m_clickComposeButton;

    /// <summary>
    /// Tablet only: the choice a tap has previewed and that now waits for the confirm button.
    /// Tapping another choice undoes this preview first, and committing sets it back to null.
    /// </summary>
    private GameObject m_clickObj;
    /// <summary>
    /// Tablet only: the compose button currently held down. A release fires it only while it is
    /// still stored here, and an exit event clears it, so dragging off the button cancels.
    /// </summary>
    private GameObject m_iosObj;

    /// <summary>
    /// Prefabs and the background sprite fetched by name in LoadAssetBundle. m_flowerBindPrefab
    /// also supplies the plain bundle sprite and, through its color children, the colored bundle
    /// sprites used by hundreds-stage previews.
    /// </summary>
    private GameObject
    m_walkingPathPrefab,
    m_hundredPrefab,
    m_tenPrefab,
    m_onePrefab,
    m_flowerBindPrefab,
    m_flowerPrefab,
    m_petalPrefab,
    m_linePrefab,
    m_subPrefab,
    m_composeThousandPrefab,
    m_composeTenPrefab,
    m_composeHundredPrefab,
    m_tipsPrefab,
    m_flowerIsZeroPrefab,
    m_hundredFlowerIsZeroPrefab,
    m_bgForMenuPrefab;

    private Sprite m_bgPrefab;

    /// <summary>
    /// True while a step is being animated or judged. It blocks redo and the return, info and gold
    /// buttons. ControlRodo, NewTest and ShowFlowerButton, after the ones and tens stages, clear
    /// it.
    /// </summary>
    private bool m_controlRodo;

    /// <summary>
    /// Set when ComposeHundred fires. It keeps a second hundred from being broken in the same
    /// question and keeps ShowFlowerButton from showing the button again. NewTest resets it.
    /// </summary>
    private bool m_clickFlag1;
    #endregion

    #region Built-in Methods
    /// <summary>
    /// Order matters here. The bundle must load before LoadFont patches the tips prefab and before
    /// InitGameVariables uses the background sprite. The per-question arrays must exist before
    /// BuildSectionUI indexes them with m_currentTest.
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
    #endregion

    #region Override Methods
    /// <summary>
    /// Each asset is looked up by its exact name in the base-class bundle, including the lower-case
    /// t in "Composeten". A mismatched name leaves the field null, and the first Instantiate of it
    /// fails.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");
        m_hundredPrefab = p_assetBundle.LoadAsset<GameObject>("SubHundred");
        m_tenPrefab = p_assetBundle.LoadAsset<GameObject>("SubTen");
        m_onePrefab = p_assetBundle.LoadAsset<GameObject>("SubOne");
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Line");
        m_subPrefab = p_assetBundle.LoadAsset<GameObject>("Sub");

        m_flowerBindPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerBind");
        m_flowerPrefab = p_assetBundle.LoadAsset<GameObject>("Flower");
        m_petalPrefab = p_assetBundle.LoadAsset<GameObject>("SubPetal");
        m_composeThousandPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeThousand");
        m_composeHundredPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeHundred");
        m_composeTenPrefab = p_assetBundle.LoadAsset<GameObject>("Composeten");

        m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Tips");
        m_flowerIsZeroPrefab = p_assetBundle.LoadAsset<GameObject>("FlowerIsZeroBg");
        m_hundredFlowerIsZeroPrefab = p_assetBundle.LoadAsset<GameObject>("HundredFlowerIsZeroBg");
        m_bgPrefab = p_assetBundle.LoadAsset<Sprite>("BG");
        m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
    }

    /// <summary>
    /// Changes the tips prefab itself rather than an instance, so every tips object instantiated
    /// later already has the font. TextMesh draws with its font's material, so the renderer
    /// material is set to match.
    /// </summary>
    protected void LoadFont()
    {
        Font tempFont = ResourceManager.Instance.defaultChineseFont;

        m_tipsPrefab.transform.Find("Text").GetComponent<TextMesh>().font = tempFont;

        m_tipsPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = tempFont.material;
    }

    /// <summary>
    /// Draws all m_maxTest questions before play begins. Each pass of the loop picks a color and
    /// counts for index i. When a draw is rejected, i is decremented so that the loop's own
    /// increment repeats the same index with fresh values, color included.
    /// </summary>
    protected override void InitGameVariables()
    {
        // Replaces the sprite on the scene's Background object. m_bgForMenu is created once here,
        // not per question, so NewTest never rebuilds it.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;

        m_bgForMenu = Instantiate(m_bgForMenuPrefab);

        m_currentLevel = GameController.Instance.currentLevel;

        m_addendOne = new int[m_maxTest];
        m_addendTen = new int[m_maxTest];
        m_addendHundred = new int[m_maxTest];

        m_augendOne = new int[m_maxTest];
        m_augendTen = new int[m_maxTest];
        m_augendHundred = new int[m_maxTest];

        m_color = new string[m_maxTest];

        int tempRandom = 0;

        for (int i = 0; i < m_maxTest; i++)
        {
            // Integer Random.Range excludes its upper bound, so here and in every range below the
            // result runs from min up to max minus one.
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

            // Each level above 0 sets up a different kind of borrowing; a level of 0 or below uses
            // the else branch further down.
            if (m_currentLevel > 0)
            {
                if (m_currentLevel == 1)
                {
                    // Level 1: the upper ones run 1 to 8 and the lower ones run from that value to
                    // 9, so the ones column needs a ten broken unless the two are equal. The lower
                    // number has no tens and no hundreds, e.g. upper 3 ones against lower 7 ones.
                    m_addendOne[i] = Random.Range(1, 9);
                    m_augendOne[i] = Random.Range(m_addendOne[i], 10);
                    m_addendTen[i] = Random.Range(1, 6);
                    m_augendTen[i] = 0;
                    tempRandom = Random.Range(1, 6);
                    m_addendHundred[i] = tempRandom;
                    m_augendHundred[i] = 0;
                }
                else if (m_currentLevel == 2)
                {
                    // Level 2: the ones are independent, 1 to 9 each. The upper tens run 1 to 8,
                    // the lower tens from that value to 8, and the lower number has no hundreds,
                    // so the tens column is the one that usually needs a hundred broken.
                    m_addendOne[i] = Random.Range(1, 10);
                    m_augendOne[i] = Random.Range(1, 10);
                    m_addendTen[i] = Random.Range(1, 9);
                    m_augendTen[i] = Random.Range(m_addendTen[i], 9);
                    tempRandom = Random.Range(1, 6);
                    m_addendHundred[i] = tempRandom;
                    m_augendHundred[i] = 0;
                }
                else if(m_currentLevel == 3)
                {
                    // Level 3: all three places are filled. The lower hundreds are drawn strictly
                    // under the upper hundreds, which run 2 to 5, so upper 3 hundreds allows lower
                    // 1 or 2. Ones and tens may each need a borrow.
                    m_addendOne[i] = Random.Range(1, 10);
                    m_augendOne[i] = Random.Range(1, 10);
                    m_addendTen[i] = Random.Range(1, 6);
                    m_augendTen[i] = Random.Range(1, 6);
                    tempRandom = Random.Range(2, 6);
                    m_addendHundred[i] = tempRandom;
                    m_augendHundred[i] = Random.Range(1, tempRandom);
                }
                else
                {
                    // Level 4 and above: the upper number has zero tens, so a borrow for the ones
                    // first has to break a hundred to refill the empty tens column. The upper ones
                    // may also be 0, and the upper hundreds run 2 to 4.
                    m_augendOne[i] = Random.Range(1, 10);
                    m_addendOne[i] = Random.Range(0, 10);
                    m_addendTen[i] = 0;
                    m_augendTen[i] = Random.Range(1, 6);
                    tempRandom = Random.Range(2, 5);
                    m_addendHundred[i] = tempRandom;
                    m_augendHundred[i] = Random.Range(1, tempRandom);
                }

                // && binds tighter than ||, so a draw is redone when its ones and tens exactly
                // repeat the previous question's, or when the upper value minus the lower value is
                // negative. Example: upper hundreds 2, tens 0, ones 3 gives 203; lower 1, 4, 5
                // gives 145; the difference is 58, so the draw is kept.
                if (i != 0 && m_augendOne[i] == m_augendOne[i - 1] && m_addendOne[i] == m_addendOne[i - 1] && m_augendTen[i] == m_augendTen[i - 1] && m_addendTen[i] == m_addendTen[i - 1] ||
                    (m_addendOne[i] + (m_addendTen[i] * 10) + (m_addendHundred[i] * 100) - (m_augendOne[i] + (m_augendTen[i] * 10) + (m_augendHundred[i] * 100))) < 0)
                    i--;
            }
            else
            {
                // Level 0 has no borrowing: each lower count is drawn from 1 up to one less than
                // the matching upper count, e.g. upper ones 6 gives lower ones 1 to 5. The same
                // rejection rule as above follows.
                m_addendOne[i] = Random.Range(1, 10);
                m_augendOne[i] = Random.Range(1, m_addendOne[i]);
                m_addendTen[i] = Random.Range(1, 10);
                m_augendTen[i] = Random.Range(1, m_addendTen[i]);
                tempRandom = Random.Range(2, 10);
                m_addendHundred[i] = tempRandom;
                m_augendHundred[i] = Random.Range(1, tempRandom);

                if (i != 0 && m_augendOne[i] == m_augendOne[i - 1] && m_addendOne[i] == m_addendOne[i - 1] && m_augendTen[i] == m_augendTen[i - 1] && m_addendTen[i] == m_addendTen[i - 1] ||
                    (m_addendOne[i] + (m_addendTen[i] * 10) + (m_addendHundred[i] * 100) - (m_augendOne[i] + (m_augendTen[i] * 10) + (m_augendHundred[i] * 100))) < 0)
                    i--;
            }
        }
    }

    /// <summary>
    /// Builds the columns, line, minus sign, tips label, compose buttons and all counters for
    /// m_currentTest, then resets the per-question click state. It runs from Start and again from
    /// NewTest, which has already destroyed the previous roots, so both roots are always created
    /// fresh here.
    /// </summary>
    protected override void BuildSectionUI()
    {
        ChangeiOSConfirmButton(false);

        // The first build creates the path; later builds only put it back at its starting height,
        // undoing the rise to -5.6 from the end of the last question.
        if (!m_walkingPath)
        {
            m_walkingPath = Instantiate(m_walkingPathPrefab);
        }
        else
        {
            m_walkingPath.transform.position = new Vector3(0, -7.5f);
        }

        m_fixedParent = new GameObject("Parent");

        m_hundred = Instantiate(m_hundredPrefab);
        m_ten = Instantiate(m_tenPrefab);
        m_one = Instantiate(m_onePrefab);

        // Only the ones column starts with its Up, Down, Zero and Flower children active, so the
        // player answers the ones first. ShowFlowerButton opens the tens column and then the
        // hundreds column in turn.
        m_one.transform.Find("Up").gameObject.SetActive(true);
        m_one.transform.Find("Down").gameObject.SetActive(true);
        m_one.transform.Find("Zero").gameObject.SetActive(true);
        m_one.transform.Find("Flower").gameObject.SetActive(true);


        // The sizes come from renderer bounds, so they are in world units and include any scale
        // set on the prefabs.
        m_hY = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
        m_hX = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
        m_tY = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
        m_tX = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
        m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
        m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;

        // Lays the columns side by side from x 0. Each centre sits half its neighbour's width plus
        // half its own width to the right. With every width 2, the hundreds are at 0, the tens at
        // 2 and the ones at 4.
        m_hundred.transform.position = new Vector3(0, -0.85f, 0);
        m_ten.transform.position = new Vector3(m_hundred.transform.position.x + m_hX / 2.0f + m_tX / 2.0f, -0.85f, 0);
        m_one.transform.position = new Vector3(m_ten.transform.position.x + m_tX / 2.0f + m_oX / 2.0f, -0.85f, 0);

        m_hundred.transform.SetParent(m_fixedParent.transform);
        m_ten.transform.SetParent(m_fixedParent.transform);
        m_one.transform.SetParent(m_fixedParent.transform);

        m_line = Instantiate(m_linePrefab);
        m_subSign = Instantiate(m_subPrefab);

        // The y value midway between the bottom edge of the ones TransparentUp area and the top
        // edge of its TransparentDown area, which is the centre of the gap between the question
        // half and the answer half. The line and the minus sign are aligned to it.
        float tempLineY = m_one.transform.Find("TransparentUp").position.y -
            m_oY / 2.0f -
            (m_one.transform.Find("TransparentUp").position.y - m_one.transform.Find("TransparentDown").position.y - m_oY / 2.0f - (m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y) / 2.0f) / 2.0f;

        // Shifting the parent left by half the tens width plus half the ones width centres the
        // tens column on x 0 when the widths match; in the width-2 example the columns end up at
        // -2, 0 and 2. Everything positioned after this line uses the shifted columns.
        m_fixedParent.transform.position = new Vector3(-m_tX / 2.0f - m_oX / 2.0f, 0, 0);

        // The line is stretched and anchored at the right edge of the ones column. The minus sign
        // sits 0.5 left of the hundreds column and 1 above the line.
        m_line.transform.localScale = new Vector3(2.4f, 1f, 1f);
        m_subSign.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2.0f - 0.5f, tempLineY + 1f, 0);
        m_line.transform.position = new Vector3(m_one.transform.position.x + m_oX / 2.0f, tempLineY, 0);

        m_line.transform.SetParent(m_fixedParent.transform);
        m_subSign.transform.SetParent(m_fixedParent.transform);

        // The tips label stays hidden until a choice is previewed.
        m_tips = Instantiate(m_tipsPrefab);
        m_tips.transform.SetParent(m_fixedParent.transform);

        m_tips.SetActive(false);

        m_composeTen = Instantiate(m_composeTenPrefab);
        m_composeTen.name = "ComposeTen";
        // The added BoxCollider2D and OnMouseAction make the button clickable. MouseActions
        // recognises its events by comparing the sender with m_composeTen, and ShowFlowerButton
        // disables both components to switch the button off.
        m_composeTen.AddComponent<BoxCollider2D>();
        m_composeTen.AddComponent<OnMouseAction>();
        // Placed on the border between ones and tens, at the left edge of the ones column, just
        // above the top of the ones TransparentUp area with a 0.1 gap.
        m_composeTen.transform.position = new Vector3(
            m_one.transform.position.x - m_oX / 2.0f,
            m_one.transform.Find("TransparentUp").position.y + m_oY / 2.0f + (m_composeTen.GetComponent<Renderer>().bounds.size.y) / 2.0f + 0.1f,
            0);
        m_composeTen.transform.SetParent(m_fixedParent.transform);

        // Level 0 questions are drawn without borrowing, so the ten-breaking button is hidden
        // there.
        if (m_currentLevel == 0)
            m_composeTen.SetActive(false);

        // Built like ComposeTen but on the border between tens and hundreds. It is created hidden
        // and switched on further down once all counters exist, and only above level 0.
        m_composeHundred = Instantiate(m_composeHundredPrefab);
        m_composeHundred.name = "ComposeHundred";
        m_composeHundred.AddComponent<BoxCollider2D>();
        m_composeHundred.AddComponent<OnMouseAction>();
        m_composeHundred.transform.position = new Vector3(
            m_ten.transform.position.x - m_tX / 2.0f,
            m_ten.transform.Find("TransparentUp").position.y + m_tY / 2.0f + (m_composeHundred.GetComponent<Renderer>().bounds.size.y) / 2.0f + 0.1f,
            0);
        m_composeHundred.transform.SetParent(m_fixedParent.transform);
        m_composeHundred.SetActive(false);

        m_composeThousand = Instantiate(m_composeThousandPrefab);
        m_composeThousand.name = "ComposeThousand";
        m_composeThousand.transform.position = new Vector3(
            m_hundred.transform.position.x - m_hX / 2.0f,
            m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2.0f + (m_composeThousand.GetComponent<Renderer>().bounds.size.y) / 2.0f + 0.1f,
            0);
        m_composeThousand.transform.SetParent(m_fixedParent.transform);
        m_composeThousand.SetActive(false);

        m_removeParent = new GameObject("RemoveObj");

        // The upper ones petals fill rows of five in the top half of the ones Up area: row i / 5,
        // column i % 5, so petal 7 lands in row 1, column 2. Rows step down by an eighth of the
        // area height and columns step right by a sixth of its width.
        for (int i = 0; i < m_addendOne[m_currentTest]; i++)
        {
            GameObject tempObj = Instantiate(m_petalPrefab);

            float tempY = m_one.transform.Find("TransparentUp").position.y + 0.3f + m_oY / 2.0f - m_oY / 2.0f / 2.0f / 2.0f - (m_oY / 2.0f / 2.0f / 2.0f) * (i / 5) - tempObj.GetComponent<Renderer>().bounds.size.y / 2.0f;
            float tempX = m_one.transform.Find("TransparentUp").position.x - m_oX / 2.0f + (m_oX / 2.0f / 2.0f / 1.5f) * (i % 5) + tempObj.GetComponent<Renderer>().bounds.size.x * 1.7f - 0.68f;

            tempObj.transform.position = new Vector3(tempX, tempY, 0);

            tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

            m_addendOneArray.Add(tempObj);

            tempObj.transform.SetParent(m_removeParent.transform);
        }

        // The lower ones petals use the same grid, half the Up area height lower, which puts them
        // in the bottom half of the same area.
        for(int i = 0;i<m_augendOne[m_currentTest];i++)
        {
            GameObject tempObj = Instantiate(m_petalPrefab);

            float tempY = m_one.transform.Find("TransparentUp").position.y + 0.3f - m_oY / 2.0f / 2.0f / 2.0f - (m_oY / 2.0f / 2.0f / 2.0f) * (i / 5) - tempObj.GetComponent<Renderer>().bounds.size.y / 2.0f;
            float tempX = m_one.transform.Find("TransparentUp").position.x - m_oX / 2.0f + (m_oX / 2.0f / 2.0f / 1.5f) * (i % 5) + tempObj.GetComponent<Renderer>().bounds.size.x * 1.7f - 0.68f;

            tempObj.transform.position = new Vector3(tempX, tempY, 0);

            tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

            m_augendOneArray.Add(tempObj);

            tempObj.transform.SetParent(m_removeParent.transform);
        }

        // The upper tens flowers use a three-wide grid in the top half of the tens Up area.
        // Columns step by a third of the width minus 0.15 and rows by a sixth of the height minus
        // 0.15, so flower 4 lands in row 1, column 1.
        for(int i = 0;i < m_addendTen[m_currentTest];i ++)
        {
            GameObject tempObj = Instantiate(m_flowerPrefab);

            float tempY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2.0f - (m_tY / 2.0f / 3.0f / 2.0f + 0.15f) - (m_tY / 2.0f / 3.0f - 0.15f) * (i / 3);
            float tempX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2.0f + (m_tX / 3.0f / 2.0f + 0.15f) + (m_tX / 3.0f - 0.15f) * (i % 3);

            tempObj.transform.position = new Vector3(tempX, tempY, 0);

            tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

            m_addendTenArray.Add(tempObj);

            tempObj.transform.SetParent(m_removeParent.transform);
        }

        // The lower tens flowers start at the Up area's centre line instead of its top edge,
        // filling the bottom half with the same three-wide grid.
        for(int i = 0;i<m_augendTen[m_currentTest];i++)
        {
            GameObject tempObj = Instantiate(m_flowerPrefab);

            float tempY = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2.0f / 3.0f / 2.0f + 0.15f) - (m_tY / 2.0f / 3.0f - 0.15f) * (i / 3);
            float tempX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2.0f + (m_tX / 3.0f / 2.0f + 0.15f) + (m_tX / 3.0f - 0.15f) * (i % 3);

            tempObj.transform.position = new Vector3(tempX, tempY, 0);

            tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

            m_augendTenArray.Add(tempObj);

            tempObj.transform.SetParent(m_removeParent.transform);
        }

        // The hundreds bundles use the tens grid in the hundreds column, with every bundle raised
        // a further 0.2.
        for(int i = 0; i< m_addendHundred[m_currentTest];i++)
        {
            GameObject tempObj = Instantiate(m_flowerBindPrefab);

            float tempY = m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2.0f - (m_hY / 2.0f / 3.0f / 2.0f + 0.15f) - (m_hY / 2.0f / 3.0f - 0.15f) * (i / 3);
            float tempX = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2.0f + (m_hX / 3.0f / 2.0f + 0.15f) + (m_hX / 3.0f - 0.15f) * (i % 3);
            tempObj.transform.position = new Vector3(tempX, tempY + 0.2f, 0);

            tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

            m_addendHundredArray.Add(tempObj);

            tempObj.transform.SetParent(m_removeParent.transform);
        }

        for(int i = 0; i < m_augendHundred[m_currentTest];i++)
        {
            GameObject tempObj = Instantiate(m_flowerBindPrefab);

            float tempY = m_hundred.transform.Find("TransparentUp").position.y - (m_hY / 2.0f / 3.0f / 2.0f + 0.15f) - (m_hY / 2.0f / 3.0f - 0.15f) * (i / 3);
            float tempX = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2.0f + (m_hX / 3.0f / 2.0f + 0.15f) + (m_hX / 3.0f - 0.15f) * (i % 3);

            tempObj.transform.position = new Vector3(tempX, tempY + 0.2f, 0);

            tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

            m_augendHundredArray.Add(tempObj);

            tempObj.transform.SetParent(m_removeParent.transform);
        }

        // ComposeHundred is clickable from the ones stage onward, so a hundred may be broken
        // before the ones are answered.
        if (m_currentLevel > 0)
            m_composeHundred.SetActive(true);
        // The stage counter must start at 0, because the preview and tips code picks the ones
        // column for 0.
        m_clickNum = 0;

        m_clickComposeButton = false;

        // The player is shrunk and stood on top of the path: its y is the path's centre plus the
        // path's full renderer height.
        p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1f);

        p_player.transform.position = new Vector3(p_player.transform.position.x, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);
    }

    /// <summary>
    /// Routes every pointer event. On desktop, enter and exit preview a choice and down commits it.
    /// On tablet, a tap previews the choice and stores it in m_clickObj, and the base class's
    /// confirm button commits it. Past the compose-button and Zero sections, a name check lets only
    /// choices named 1 to 9, or the tablet confirm button, reach the number handling.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // This return comes before the base handler, so redo and the shared menu buttons are also
        // dead while a compose animation runs.
        if (m_duringAnimation)
            return;
        // During a step the player may not leave, open info or the gold panel. These returns also
        // happen before the base class sees the event.
        if (m_controlRodo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
                return;
        }
        // After the base class has handled its shared buttons, p_blocked stops all handling
        // specific to this section.
        base.MouseActions(sender, eventString);

        if (p_blocked)
            return;

        // Redo is refused while a step is in progress, because rebuilding would destroy objects
        // that running tweens and coroutines still use.
        if (sender == p_redo && eventString == "down" && !m_controlRodo)
            RedoCurrentTest();

        // Compose-button handling. The Enter child is the hover highlight, shown on enter only on
        // desktop and hidden on exit.
        if (sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand)
        {
            if (eventString == "enter" && !ResourceManager.Instance.isTablet)
                sender.transform.Find("Enter").gameObject.SetActive(true);

            if (eventString == "exit")
            {
                sender.transform.Find("Enter").gameObject.SetActive(false);
                if (ResourceManager.Instance.isTablet && sender == m_iosObj)
                    m_iosObj = null;
            }

            // On tablet, a press on a compose button first undoes the preview of any pending
            // choice, using the same steps as the Zero and number sections below. It then
            // highlights this button and records it, so that the matching release fires it.
            if (ResourceManager.Instance.isTablet && eventString == "down")
            {
                if (m_clickObj)
                {
                    int tempNum = 0;

                    // Choices are named "Zero" or by their count as digits. Zero previews nothing,
                    // so it counts as 0 and the undo loop below does not run.
                    if (m_clickObj.name == "Zero")
                        tempNum = 0;
                    else
                        tempNum = int.Parse(m_clickObj.name);

                    // Undoes a preview. In the ones and tens stages a preview shows each slot's
                    // color child, so that child is hidden again. In the hundreds stage a preview
                    // swaps sprites, so the plain bundle sprite from the prefab is restored and
                    // the Nursery children are hidden.
                    for (int i = 1; i <= tempNum; i++)
                    {
                        if (m_clickNum < 2)
                        {
                            m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        }
                        else
                        {
                            m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;

                            if(i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
                                m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                            if(i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
                                m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                        }
                    }

                    m_tips.SetActive(false);

                    m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                    m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                    m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);

                    base.ChangeiOSConfirmButton(false);
                }

                sender.transform.Find("Enter").gameObject.SetActive(true);

                m_iosObj = sender;
            }

            // Fires the button: on desktop on the press, on tablet on the release while m_iosObj
            // is still set. An exit event in between would have cleared m_iosObj.
            if ((!ResourceManager.Instance.isTablet && eventString == "down") ||
                (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj))
            {
                // Input stays locked from here until ControlRodo, after a successful break, or
                // NewTest clears the flag.
                m_duringAnimation = true;

                // A fired button hides itself and marks the stage as having borrowed, which
                // switches the tips label to the count modulo 10.
                if (sender.name != "Zero")
                {
                    sender.transform.Find("Enter").gameObject.SetActive(false);

                    sender.SetActive(false);

                    m_clickComposeButton = true;
                }
                
                if (sender.name == "ComposeTen")
                {
                    m_controlRodo = true;

                    // To break a ten, the last upper tens flower flies to the ones column, to the
                    // x of the ones Up area and twice its y, over 0.5 s. MoveComposeFloaer, given
                    // the button's name, then splits it into ten petals.
                    if (m_addendTenArray.Count != 0)
                    {
                        iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1], iTween.Hash("x", m_one.transform.Find("TransparentUp").position.x, "y", m_one.transform.Find("TransparentUp").position.y * 2, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
                    }
                    else
                    {
                        // There is no upper ten to break. Both buttons are shown again but their
                        // colliders are disabled, and an overlay over the tens column slides its
                        // child in from 0.5 to the right. TenFlowerIsZero then fails the question.
                        m_composeTen.SetActive(true);
                        m_composeHundred.SetActive(true);

                        m_composeTen.GetComponent<BoxCollider2D>().enabled = false;
                        m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;

                        m_flowerIsZero = Instantiate(m_flowerIsZeroPrefab);
                        m_flowerIsZero.transform.position = new Vector3(m_ten.transform.Find("TransparentUp").position.x,
                            m_ten.transform.Find("TransparentUp").position.y * 2 - 0.5f, 0);
                        m_flowerIsZero.transform.Find("FlowerIsZero").position = new Vector3(m_ten.transform.Find("TransparentUp").position.x + 0.5f,
                            m_ten.transform.Find("TransparentUp").position.y * 2, 0);
                        iTween.MoveTo(m_flowerIsZero.transform.Find("FlowerIsZero").gameObject, iTween.Hash("x", m_ten.transform.Find("TransparentUp").position.x,
                            "y", m_ten.transform.Find("TransparentUp").position.y * 2 - 0.5f,
                            "easeType", "linear", "time", 0.5f, "oncomplete", "TenFlowerIsZero", "onCompleteTarget", this.gameObject));
                    }
                }
                else if (sender.name == "ComposeHundred" && !m_clickFlag1)
                {
                    // m_clickFlag1 allows at most one hundred to be broken per question. The press
                    // still sets m_duringAnimation above even when this branch is skipped.
                    m_controlRodo = true;
                    m_clickFlag1 = true;

                    if (m_addendHundredArray.Count != 0)
                    {
                        // The last upper bundle flies to the tens column over 0.5 s, then
                        // MoveComposeFloaer splits it into ten flowers.
                        iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("x", m_ten.transform.Find("TransparentUp").position.x, "y", m_ten.transform.Find("TransparentUp").position.y * 2, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
                    }
                    else
                    {
                        // There is no upper hundred to break. The button is shown unclickable, and
                        // the overlay's child slides down and left into place before
                        // HundredFlowerIsZero fails the question.
                        m_composeHundred.SetActive(true);

                        m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;

                        m_hundredFlowerIsZero = Instantiate(m_hundredFlowerIsZeroPrefab);
                        m_hundredFlowerIsZero.transform.position = new Vector3(m_hundred.transform.Find("TransparentUp").position.x,
                            m_hundred.transform.Find("TransparentUp").position.y * 2, 0);
                        m_hundredFlowerIsZero.transform.Find("HundredFlowerIsZero").position = new Vector3(m_hundred.transform.Find("TransparentUp").position.x + 0.5f,
                            m_hundred.transform.Find("TransparentUp").position.y * 2 + 0.5f, 0);
                        iTween.MoveTo(m_hundredFlowerIsZero.transform.Find("HundredFlowerIsZero").gameObject, iTween.Hash("x", m_hundred.transform.Find("TransparentUp").position.x,
                            "y", m_hundred.transform.Find("TransparentUp").position.y * 2,
                            "easeType", "linear", "time", 0.5f, "oncomplete", "HundredFlowerIsZero", "onCompleteTarget", this.gameObject));
                    }
                }
            }
        }

        // Handles the Zero choice of whichever column is open, and on tablet the confirm press
        // when the pending choice is a Zero.
        if (sender.name == "Zero" || (sender == p_iOSConfirmButton && m_clickObj && m_clickObj.name == "Zero"))
        {
            if (eventString == "enter" && sender != p_iOSConfirmButton)
            {
                // An earlier pending choice, possibly a number in the same column, has its preview
                // undone before Zero is highlighted.
                if (m_clickObj)
                {
                    int tempNum = 0;

                    if (m_clickObj.name == "Zero")
                        tempNum = 0;
                    else
                        tempNum = int.Parse(m_clickObj.name);

                    for (int i = 1; i <= tempNum; i++)
                    {
                        if (m_clickNum < 2)
                        {
                            m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        }
                        else
                        {
                            m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;

                            if (i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
                                m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                            if (i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
                                m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                        }
                    }

                    m_tips.SetActive(false);

                    m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                    m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                    m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
                }

                sender.transform.Find("Enter").gameObject.SetActive(true);

                // The tips label goes to the top-left corner of the open column's TransparentDown
                // area: the corner's x plus half the label's width, and the corner's y minus half
                // its height. Stage 0 uses the ones column, 1 the tens and 2 the hundreds.
                if (m_clickNum == 0)
                    m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - 
                        m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2.0f +
                        m_tips.GetComponent<Renderer>().bounds.size.x / 2.0f,
                        m_one.transform.Find("TransparentDown").position.y + 
                        m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2.0f - 
                        m_tips.GetComponent<Renderer>().bounds.size.y / 2.0f );

                if (m_clickNum == 1)
                    m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x -
                        m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2.0f +
                        m_tips.GetComponent<Renderer>().bounds.size.x / 2.0f,
                        m_ten.transform.Find("TransparentDown").position.y +
                        m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2.0f -
                        m_tips.GetComponent<Renderer>().bounds.size.y / 2.0f);

                if (m_clickNum == 2)
                    m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x -
                        m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2.0f +
                        m_tips.GetComponent<Renderer>().bounds.size.x / 2.0f,
                        m_hundred.transform.Find("TransparentDown").position.y +
                        m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2.0f -
                        m_tips.GetComponent<Renderer>().bounds.size.y / 2.0f);

                m_tips.SetActive(true);

                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = 0.ToString();

                // On tablet the tap only previews Zero; the confirm button commits it later.
                if (ResourceManager.Instance.isTablet)
                {
                    base.ChangeiOSConfirmButton(true);

                    m_clickObj = sender;
                }
            }

            // Desktop hover-out removes the highlight and the label. On tablet the preview stays
            // until another tap or a confirm.
            if (eventString == "exit" && !ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("Enter").gameObject.SetActive(false);

                m_tips.SetActive(false);
            }

            // Commits Zero: on desktop with the press itself, on tablet with the confirm press
            // while a Zero is pending.
            if ((!ResourceManager.Instance.isTablet && eventString == "down") ||
                (ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj))
            {
                if (ResourceManager.Instance.isTablet)
                {
                    // On tablet the sender is the confirm button, so the stored choice replaces
                    // it. Clearing m_clickObj also keeps the number section below from treating
                    // this same confirm press as a second commit.
                    sender = m_clickObj;
                    m_clickObj = null;

                    base.ChangeiOSConfirmButton(false);
                }

                // The stage counts as answered before the judge runs, so the judges see 1, 2 or 3.
                m_clickNum++;

                // Before it is hidden, Zero loses its collider and its OnMouseAction. The compose
                // buttons and the tips label are hidden too, and the step lock blocks redo and the
                // menu buttons until the outcome is shown.
                Destroy(sender.GetComponent<BoxCollider2D>());
                Destroy(sender.GetComponent<OnMouseAction>());

                m_composeTen.SetActive(false);
                m_composeHundred.SetActive(false);
                m_tips.SetActive(false);
                sender.SetActive(false);
                m_controlRodo = true;

                // The just-answered column's Flower and Zero children are hidden. m_clickNum
                // already includes this stage, so 1 means the ones column.
                if (m_clickNum == 1)
                {
                    m_one.transform.Find("Flower").gameObject.SetActive(false);
                    m_one.transform.Find("Zero").gameObject.SetActive(false);
                }
                else if (m_clickNum == 2)
                {
                    m_ten.transform.Find("Flower").gameObject.SetActive(false);
                    m_ten.transform.Find("Zero").gameObject.SetActive(false);
                }
                else
                {
                    m_hundred.transform.Find("Flower").gameObject.SetActive(false);
                    m_hundred.transform.Find("Zero").gameObject.SetActive(false);
                }

                // With Zero committed, m_clickFlowerArray stays empty, so the judge compares the
                // column's remainder with 0. For example, upper 5 against lower 5 is correct.
                if (m_clickNum == 1)
                    ClickOneJudge();
                else if (m_clickNum == 2)
                    ClickTenJudge();
                else
                    ClickHundredJudge();
            }
        }

        // Filters the rest of the method down to number choices. On desktop, or for any sender
        // other than the tablet confirm button, the sender's name must be one of 1 to 9, or the
        // method returns. The tablet confirm button skips this check and reaches the commit block
        // below.
        if(!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
        {
            bool tempJudge = false;

            for(int i = 1;i < 10;i++)
            {
                if (i.ToString() == sender.name)
                    tempJudge = true;
            }

            if (!tempJudge)
                return;

            // Same corner placement of the tips label as for Zero, chosen by the stage counter.
            if (m_clickNum == 0)
                m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x -
                  m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2.0f +
                  m_tips.GetComponent<Renderer>().bounds.size.x / 2.0f,
                  m_one.transform.Find("TransparentDown").position.y +
                  m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2.0f -
                  m_tips.GetComponent<Renderer>().bounds.size.y / 2.0f);

            if (m_clickNum == 1)
                m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x -
                  m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2.0f +
                  m_tips.GetComponent<Renderer>().bounds.size.x / 2.0f,
                  m_ten.transform.Find("TransparentDown").position.y +
                  m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2.0f -
                  m_tips.GetComponent<Renderer>().bounds.size.y / 2.0f);

            if (m_clickNum == 2)
                m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x -
                  m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2.0f +
                  m_tips.GetComponent<Renderer>().bounds.size.x / 2.0f,
                  m_hundred.transform.Find("TransparentDown").position.y +
                  m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2.0f -
                  m_tips.GetComponent<Renderer>().bounds.size.y / 2.0f);
        }

        // Preview of a number choice n. After any earlier pending preview is undone, slots 1 to n
        // among the sender's siblings show the question's color, or in the hundreds stage get the
        // colored bundle sprite, and the tips label shows the count. Hovering 4 in the tens column
        // colors tens slots 1 to 4.
        if (eventString == "enter" && sender != p_iOSConfirmButton)
        {
            if(m_clickObj)
            {
                int tempNum = 0;

                if (m_clickObj.name == "Zero")
                    tempNum = 0;
                else
                    tempNum = int.Parse(m_clickObj.name);

                for(int i = 1;i <= tempNum;i++)
                {
                    if(m_clickNum < 2)
                    {
                        m_clickObj.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                    }
                    else
                    {
                        m_clickObj.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;

                        if (i < 10 && m_clickObj.transform.parent.Find("Nursery1"))
                            m_clickObj.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                        if (i < 20 && m_clickObj.transform.parent.Find("Nursery2"))
                            m_clickObj.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                    }
                }

                m_tips.SetActive(false);

                m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
            }

            // The slots are siblings of the choice, named "1" to "9". Parsing the sender's name
            // gives how many of them to fill.
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                if (m_clickNum < 2)
                {
                    sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                }
                else
                {
                    // In the hundreds stage the colored sprite comes from the bundle prefab's
                    // child named by the question's color. Nursery1 and Nursery2 appear only when
                    // the loop reaches 10 or 20.
                    sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;

                    if (i == 10 && sender.transform.parent.Find("Nursery1"))
                        sender.transform.parent.Find("Nursery1").gameObject.SetActive(true);
                    if (i == 20 && sender.transform.parent.Find("Nursery2"))
                        sender.transform.parent.Find("Nursery2").gameObject.SetActive(true);
                }
            }

            m_tips.SetActive(true);

            // After a break in this stage, the label shows the count modulo 10, writing 10 where
            // that gives 0. Otherwise it shows the choice's name unchanged.
            if (m_clickComposeButton)
            {
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();

                if ((int.Parse(sender.name) % 10) == 0)
                    m_tips.transform.Find("Text").GetComponent<TextMesh>().text = 10.ToString();
            }
            else
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;

            // On tablet the tap only stores the choice and shows the confirm button; the commit
            // comes with the confirm press.
            if (ResourceManager.Instance.isTablet)
            {
                m_clickObj = sender;

                base.ChangeiOSConfirmButton(true);
            }
        }

        // Desktop hover-out reverses exactly the preview above for slots 1 to n and hides the
        // label.
        if (eventString == "exit" && !ResourceManager.Instance.isTablet)
        {
            for (int i = 1; i <= int.Parse(sender.name); i++)
            {
                if (m_clickNum < 2)
                {
                    sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                }
                else
                {
                    sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;

                    if (i < 10 && sender.transform.parent.Find("Nursery1"))
                        sender.transform.parent.Find("Nursery1").gameObject.SetActive(false);
                    if (i < 20 && sender.transform.parent.Find("Nursery2"))
                        sender.transform.parent.Find("Nursery2").gameObject.SetActive(false);
                }
            }

            m_tips.SetActive(false);
        }

        // Commits a number choice n: on desktop with the press itself, on tablet with the confirm
        // press while a choice is pending.
        if ((eventString == "down" && !ResourceManager.Instance.isTablet) ||
            (eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj))
        {
            if (ResourceManager.Instance.isTablet)
            {
                sender = m_clickObj;
                m_clickObj = null;

                base.ChangeiOSConfirmButton(false);
            }

            m_tips.SetActive(false);
            m_composeTen.SetActive(false);
            m_composeHundred.SetActive(false);

            m_clickNum++;
            // The column's Zero choice is a sibling of the slots' parent, one level up, and is
            // hidden once a number has been chosen.
            sender.transform.parent.parent.Find("Zero").gameObject.SetActive(false);

            // Slots above n are destroyed. Slots 1 to n lose their input components and are kept,
            // in order, as the answer in m_clickFlowerArray. Choosing 4 keeps slots 1 to 4 and
            // destroys 5 to 9.
            for (int i = 1; i < 10; i++)
            {
                if (i > int.Parse(sender.name))
                {
                    Destroy(sender.transform.parent.Find(i.ToString()).gameObject);
                }
                else
                {
                    Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
                    // A slot that has a PolygonCollider2D instead of a BoxCollider2D loses that
                    // collider as well.
                    if (!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>())
                        Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
                    else
                        Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<OnMouseAction>());
                    m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
                }
            }

            // The kept slots go blank again, with the color child hidden, or the plain bundle
            // sprite in the hundreds stage, so that the judge can fill them with flying counters.
            // m_clickNum has already been incremented, so the test is <= 2 for ones and tens.
            for (int i = 0; i < m_clickFlowerArray.Count; i++)
            {
                if (m_clickNum <= 2)
                {
                    m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
                }
                else
                    m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
            }

            // Locks redo and the menu buttons, then sends the minus sign into the answered column
            // through that stage's judge.
            m_controlRodo = true;

            if (m_clickNum == 1)
                ClickOneJudge();
            else if (m_clickNum == 2)
                ClickTenJudge();
            else
                ClickHundredJudge();
        }
    }

    /// <summary>
    /// A redo counts as not correct and rebuilds the same question, because m_currentTest is
    /// unchanged.
    /// </summary>
    void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;

        NewTest();
    }

    /// <summary>
    /// Tears down the current question and builds the one at m_currentTest. Both roots are
    /// destroyed and every counter list is cleared first, because BuildSectionUI only appends to
    /// the lists and the judges rely on their counts and order.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_fixedParent);

        Destroy(m_removeParent);

        m_addendOneArray.Clear();
        m_addendTenArray.Clear();
        m_addendHundredArray.Clear();
        m_augendOneArray.Clear();
        m_augendTenArray.Clear();
        m_augendHundredArray.Clear();
        m_clickFlowerArray.Clear();
        m_moveFlowerArray.Clear();
        m_errorFlowerArray.Clear();

        m_clickFlag1 = false;

        BuildSectionUI();

        m_duringAnimation = false;

        // Releases locks left set by a failed or interrupted step, so the new question accepts
        // input.
        m_controlRodo = false;
    }

    /// <summary>
    /// Declared with new rather than override, so only calls made from inside this class, such as
    /// the one in Finish, run it. It puts the beacon at an error object's x before the base version
    /// runs. The scan keeps the first error's x and replaces it whenever an element lies left of
    /// the element just before it; for x values 1, 3, 2 the result is 2.
    /// </summary>
    private new void UpdatePlayerOnFailure()
    {
        Vector3 temPos = p_beaconMiddle.transform.position;

        for (int i = 0; i < m_errorFlowerArray.Count; i++)
        {
            if (i == 0)
            {
                temPos.x = m_errorFlowerArray[i].transform.position.x;
            }
            else
            {
                if (m_errorFlowerArray[i].transform.position.x < m_errorFlowerArray[i - 1].transform.position.x)
                    temPos.x = m_errorFlowerArray[i].transform.position.x;
            }
        }

        p_beaconMiddle.transform.position = temPos;

        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Reached through iTween at the end of every question, correct or failed. It puts the player
    /// back at x -8.5 on top of the path, which may have been raised, and then runs the base
    /// feedback.
    /// </summary>
    void Finish()
    {
        p_player.transform.position = new Vector3(-8.5f, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);

        if (m_currentTestIsCorrect)
        {
            // A correct question advances the index, and the bar gets questions done over
            // m_maxTest; after the third correct question that is 3 / 7, about 0.43.
            m_currentTest++;

            // update progress bar
            float progressFraction = m_currentTest / (float)m_maxTest;

            // update player feedback
            UpdatePlayerOnSuccess();

            // update status bar
            UpdateStatusBarOnSuccess(progressFraction);
        }
        else
        {
            // update player feedback
            UpdatePlayerOnFailure();

            // update status bar
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Ends a failed break of an empty tens column. It removes the overlay, marks the ComposeTen
    /// button itself as the error object and calls MoveErrorObject after 0.5 s. A MoveTo on this
    /// object with only a time serves purely as a delay before the named callback.
    /// </summary>
    void TenFlowerIsZero()
    {
        Destroy(m_flowerIsZero);

        m_errorFlowerArray.Add(m_composeTen);

        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// Counterpart of TenFlowerIsZero for an empty hundreds column: the ComposeHundred button
    /// becomes the error object and MoveErrorObject follows 0.5 s later.
    /// </summary>
    void HundredFlowerIsZero()
    {
        Destroy(m_hundredFlowerIsZero);

        m_errorFlowerArray.Add(m_composeHundred);

        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// Unlocks input 0.55 s after a successful break, just after the 0.5 s move tweens started by
    /// MoveComposeFloaer have finished.
    /// </summary>
    IEnumerator ControlRodo()
    {
        yield return new WaitForSeconds(0.55f);

        m_controlRodo = false;

        m_duringAnimation = false;
    }
    #endregion

    #region Private Methodi
    /// <summary>
    /// Completion callback for a broken unit; str is the name of the button that fired. It replaces
    /// the last upper counter of the higher place with ten counters of the lower place, set at that
    /// counter's Pos1 to Pos10 children, adds them to the lower place's upper list and lays the
    /// whole row out again. The old counter is only hidden and stays under m_removeParent until
    /// NewTest.
    /// </summary>
    private void MoveComposeFloaer(string str)
    {
        // Re-reads the ones area size before laying out, using the same measurement as
        // BuildSectionUI.
        m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
        m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;

        if (str == m_composeTen.name)
        {
            for (int i = 0; i < 10; i++)
            {
                GameObject tempObj = Instantiate(m_petalPrefab);
                // Each new petal starts exactly at the matching Pos child, with its rotation and
                // scale, so the ten appear where the flower was before they slide into the grid.
                tempObj.transform.position = m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position;
                tempObj.transform.eulerAngles = m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).eulerAngles;
                tempObj.transform.localScale = m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale;
                
                tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

                m_addendOneArray.Add(tempObj);

                tempObj.transform.SetParent(m_removeParent.transform);
            }

            // Removed from the tens list so that later counts, pairing and ShowFlowerButton's
            // length check no longer include it.
            m_addendTenArray[m_addendTenArray.Count - 1].SetActive(false);
            m_addendTenArray.Remove(m_addendTenArray[m_addendTenArray.Count - 1]);

            for (int i = 0;i < m_addendOneArray.Count;i++)
            {
                float tempY;
                float tempX;

                // Exactly 10 petals means the ones row was empty before the break, and that case
                // uses a layout without the 0.3 raise and shifted 0.15 right. Otherwise the usual
                // grid from BuildSectionUI applies: 3 petals plus 10 gives 13, in rows of five,
                // the last one at row 2, column 2.
                if (m_addendOneArray.Count == 10)
                {
                    tempY = m_one.transform.Find("TransparentUp").position.y + m_oY / 2.0f - m_oY / 2.0f / 2.0f / 2.0f - ( m_oY / 2.0f / 2.0f / 2.0f) * (i / 5) - m_addendOneArray[0].GetComponent<Renderer>().bounds.size.y / 2.0f;
                    tempX = m_one.transform.Find("TransparentUp").position.x + 0.15f - m_oX / 2.0f + (m_oX / 2.0f / 2.0f / 1.5f) * (i % 5) + m_addendOneArray[0].GetComponent<Renderer>().bounds.size.x * 1.7f - 0.68f;
                }
                else
                {
                    tempY = m_one.transform.Find("TransparentUp").position.y + 0.3f + m_oY / 2.0f - m_oY / 2.0f / 2.0f / 2.0f - (m_oY / 2.0f / 2.0f / 2.0f) * (i / 5) - m_addendOneArray[0].GetComponent<Renderer>().bounds.size.y / 2.0f;
                    tempX = m_one.transform.Find("TransparentUp").position.x - m_oX / 2.0f + (m_oX / 2.0f / 2.0f / 1.5f) * (i % 5) + m_addendOneArray[0].GetComponent<Renderer>().bounds.size.x * 1.7f - 0.68f;
                }

                iTween.MoveTo(m_addendOneArray[i], iTween.Hash("x", tempX, "y", tempY, "time", 0.5f, "easeType", "linear"));

                // Every petal in the row is turned to -30 degrees at once while its move tweens.
                m_addendOneArray[i].transform.eulerAngles = new Vector3(0, 0, -30f);
            }

            StartCoroutine(ControlRodo());
        }
        else if (str == m_composeHundred.name)
        {
            // The same split for a hundred: ten flowers made from the bundle's Pos children are
            // appended to the upper tens list.
            for (int i = 0; i < 10; i++)
            {
                GameObject tempObj = Instantiate(m_flowerPrefab);
                tempObj.transform.position = m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).position;
                tempObj.transform.eulerAngles = m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).eulerAngles;
                tempObj.transform.localScale = m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1).ToString()).localScale;

                tempObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

                m_addendTenArray.Add(tempObj);

                tempObj.transform.SetParent(m_removeParent.transform);
            }

            m_addendHundredArray[m_addendHundredArray.Count - 1].SetActive(false);
            m_addendHundredArray.Remove(m_addendHundredArray[m_addendHundredArray.Count - 1]);

            // Only the ten flowers just appended are turned to 30 degrees; the older tens flowers
            // keep their rotation.
            for (int i = m_addendTenArray.Count - 10; i < m_addendTenArray.Count; i++)
            {
                m_addendTenArray[i].transform.localEulerAngles = new Vector3(0, 0, 30f);
            }

            for (int i = 0; i < m_addendTenArray.Count; i++)
            {
                float tempY;
                float tempX;

                // More than 16 upper tens switch the grid from four to five per row, with tighter
                // steps and a smaller final scale, 0.2 instead of 0.25. For example, 5 tens plus
                // 10 gives 15 and uses four per row, while 8 plus 10 gives 18 and uses five.
                if(m_addendTenArray.Count > 16)
                {
                    tempY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2.0f - (m_tY / 2.0f / 5.0f / 2.0f + 0.15f) - (m_tY / 2.0f / 5.0f - 0.1f) * (i / 5);
                    tempX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2.0f + (m_tX / 5.0f / 2.0f + 0.15f) + (m_tX / 5.0f - 0.1f) * (i % 5);
                }
                else
                {
                    tempY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2.0f - (m_tY / 2.0f / 4.0f / 2.0f + 0.15f) - (m_tY / 2.0f / 4.0f - 0.15f) * (i / 4);
                    tempX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2.0f + (m_tX / 4.0f / 2.0f + 0.15f) + (m_tX / 4.0f - 0.15f) * (i % 4);
                }

                iTween.MoveTo(m_addendTenArray[i], iTween.Hash("x", tempX, "y", tempY, "time", 0.5f, "easeType", "linear"));

                if (m_addendTenArray.Count <= 16)
                    iTween.ScaleTo(m_addendTenArray[i], iTween.Hash("x", 0.25f, "y", 0.25f, "time", 0.5f, "easeType", "linear"));
                else
                    iTween.ScaleTo(m_addendTenArray[i], iTween.Hash("x", 0.2f, "y", 0.2f, "time", 0.5f, "easeType", "linear"));
            }

            // The lower tens are laid out again in the same number of columns, decided by the
            // upper count, so the two rows stay aligned. They start at the Up area's centre line.
            for (int i = 0; i < m_augendTenArray.Count; i++)
            {
                float tempY;
                float tempX;

                if(m_addendTenArray.Count > 16)
                {
                    tempY = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2.0f / 5.0f / 2.0f + 0.15f) - (m_tY / 2.0f / 5.0f - 0.1f) * (i / 5);
                    tempX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2.0f + (m_tX / 5.0f / 2.0f + 0.15f) + (m_tX / 5.0f - 0.1f) * (i % 5);
                }
                else
                {
                    tempY = m_ten.transform.Find("TransparentUp").position.y - (m_tY / 2.0f / 4.0f / 2.0f + 0.15f) - (m_tY / 2.0f / 4.0f - 0.1f) * (i / 4);
                    tempX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2.0f + (m_tX / 4.0f / 2.0f + 0.15f) + (m_tX / 4.0f - 0.1f) * (i % 4);
                }

                iTween.MoveTo(m_augendTenArray[i], iTween.Hash("x", tempX, "y", tempY, "time", 0.5f, "easeType", "linear"));

                if(m_augendTenArray.Count != 0)
                {
                    if (m_addendTenArray.Count <= 16)
                        iTween.ScaleTo(m_augendTenArray[i], iTween.Hash("x", 0.25f, "y", 0.25f, "time", 0.5f, "easeType", "linear"));
                    else
                        iTween.ScaleTo(m_augendTenArray[i], iTween.Hash("x", 0.2f, "y", 0.2f, "time", 0.5f, "easeType", "linear"));
                }
            }



            StartCoroutine(ControlRodo());
        }
    }

    /// <summary>
    /// Judges the ones stage once the minus sign has arrived. The lower petals pair off with upper
    /// petals in four timed steps: move, inflate a balloon, float away, hide. The remainder, upper
    /// minus lower, is then compared with the count picked, and the result goes to ShowFlowerButton
    /// or MoveErrorObject.
    /// </summary>
    IEnumerator MoveOnePetals()
    {
        m_subSign.transform.Find("BlueSub").gameObject.SetActive(false);

        // Each lower petal fades to alpha 0.4 and shows its RedMesh, the part that carries it away
        // in the steps below.
        if (m_augendOneArray.Count != 0)
        {
            for (int i = 0; i < m_augendOneArray.Count; i++)
            {
                iTween.ColorTo(m_augendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject,
                    iTween.Hash("a", 0.4f,
                    "time", 0.1f, "easeType", "linear"));

                m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
            }
        }

        // The subtraction fits inside this column; the else branch at the end handles more lower
        // petals than upper ones.
        if (m_addendOneArray.Count >= m_augendOneArray.Count)
        {
            if(m_augendOneArray.Count != 0)
            {
                yield return new WaitForSeconds(0.2f);
                {
                    // Lower petal i pairs with upper petal Count - lowerCount + i, which is one of
                    // the last lowerCount upper petals, leaving the first ones for the answer.
                    // With upper 7 and lower 3, lower 0, 1 and 2 pair with upper 4, 5 and 6.
                    for (int i = 0; i < m_augendOneArray.Count; i++)
                    {
                        iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x", m_addendOneArray[m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1].transform.Find("RedMesh").position.x,
                            "y", m_addendOneArray[m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1].transform.Find("RedMesh").position.y,
                            "easeType", "linear", "time", 0.5f));
                    }
                }

                yield return new WaitForSeconds(0.5f);
                {
                    for (int i = 0; i < m_augendOneArray.Count; i++)
                    {
                        m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
                        // Each balloon sorts above its own petal's color sprite, offset by i + 1
                        // so that later balloons draw on top of earlier ones.
                        m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;

                        iTween.ScaleTo(m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, 
                            iTween.Hash("x", 2.0f, 
                            "y", 2.0f,
                            "time", 0.5f, "easeType", "linear"));
                    }
                }

                yield return new WaitForSeconds(0.5f);
                {
                    for (int i = 0; i < m_augendOneArray.Count; i++)
                    {
                        // The RedMesh carriers rise 4 units while the paired upper petals fade,
                        // showing them as taken away.
                        iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y", m_augendOneArray[i].transform.Find("RedMesh").position.y + 4f,
                            "time", 0.5f, "easeType", "linear"));

                        iTween.ColorTo(m_addendOneArray[m_addendOneArray.Count - 1 - m_augendOneArray.Count + i + 1], iTween.Hash("a", 0.4f,
                            "time", 0.1f, "easeType", "linear"));
                    }
                }

                yield return new WaitForSeconds(0.5f);
                {
                    for (int i = 0; i < m_augendOneArray.Count; i++)
                    {
                        m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
                    }
                }
            }

            // The answer is correct when the remainder equals the number of slots picked. Each
            // remaining upper petal i sends the inner copy of its color child to slot i, matching
            // the slot's position and rotation, while the outer sprite fades to 0.4.
            // ShowFlowerButton follows after 0.5 s. Upper 7, lower 3 and a pick of 4 is correct.
            if (m_addendOneArray.Count - m_augendOneArray.Count == m_clickFlowerArray.Count)
            {
                for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count; i++)
                {
                    // Each counter's color child holds a nested child of the same name. The inner
                    // copy is what flies to the slot, so a faded outline of the original stays in
                    // place.
                    m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);

                    iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
                        "y", m_clickFlowerArray[i].transform.position.y,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 1, "y", 1,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));

                    iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
                }

                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
            }
            else if (m_addendOneArray.Count - m_augendOneArray.Count > m_clickFlowerArray.Count)
            {
                // Too few were picked. m_tempNum is the shortfall: the first picked-count
                // remainder petals fill the slots and the next m_tempNum remainder petals become
                // errors. A remainder of 4 with a pick of 2 fills slots 0 and 1 and drops petals 2
                // and 3.
                int m_tempNum = m_addendOneArray.Count - m_augendOneArray.Count - m_clickFlowerArray.Count;

                for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum; i++)
                {
                    m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);

                    iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
                        "y", m_clickFlowerArray[i].transform.position.y,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 1, "y", 1,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));

                    iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
                }

                for (int i = m_addendOneArray.Count - m_augendOneArray.Count - m_tempNum; i < m_addendOneArray.Count - m_augendOneArray.Count; i++)
                {
                    m_errorFlowerArray.Add(m_addendOneArray[i]);
                }

                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
            }
            else
            {
                // Too many were picked. Every remainder petal fills a slot, and the unused slots
                // from index remainder onward become the errors: a remainder of 4 with a pick of 6
                // drops slots 4 and 5.
                for (int i = 0; i < m_addendOneArray.Count - m_augendOneArray.Count; i++)
                {
                    m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);

                    iTween.MoveTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
                        "y", m_clickFlowerArray[i].transform.position.y,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.RotateTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.ScaleTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 1, "y", 1,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));

                    iTween.ColorTo(m_addendOneArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
                }

                for (int i = m_addendOneArray.Count - m_augendOneArray.Count; i < m_clickFlowerArray.Count; i++)
                {
                    m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                }

                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
            }
        }
        else
        {
            // There are more lower ones than upper ones, so the column fails without a break,
            // whatever count was picked. The first upper-count lower petals pair with upper petals
            // of the same index, and the leftover lower petals become errors. Upper 2 with lower 5
            // pairs 0 and 1 and drops lower 2, 3 and 4.
            int m_tempNum = m_augendOneArray.Count - m_addendOneArray.Count;

            yield return new WaitForSeconds(0.2f);
            {
                for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++)
                {
                    iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x", m_addendOneArray[i].transform.Find("RedMesh").position.x,
                        "y", m_addendOneArray[i].transform.Find("RedMesh").position.y,
                        "easeType", "linear", "time", 0.5f));
                }
            }

            yield return new WaitForSeconds(0.5f);
            {
                for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++)
                {
                    m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
                    m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;

                    iTween.ScaleTo(m_augendOneArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash("x", 2.0f,
                        "y", 2.0f,
                        "time", 0.5f, "easeType", "linear"));
                }
            }

            yield return new WaitForSeconds(0.5f);
            {
                for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++)
                {
                    iTween.MoveTo(m_augendOneArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y", m_augendOneArray[i].transform.Find("RedMesh").position.y + 4f,
                        "time", 0.5f, "easeType", "linear"));

                    // In this branch the paired upper petals are the first ones, at the same
                    // index, rather than the last ones as in the branch above.
                    iTween.ColorTo(m_addendOneArray[i], iTween.Hash("a", 0.4f,
                        "time", 0.1f, "easeType", "linear"));
                }
            }

            yield return new WaitForSeconds(0.5f);
            {
                for (int i = 0; i < m_augendOneArray.Count - m_tempNum; i++)
                {
                    m_augendOneArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
                }
            }

            for (int i = m_augendOneArray.Count - m_tempNum; i < m_augendOneArray.Count; i++)
            {
                m_errorFlowerArray.Add(m_augendOneArray[i]);
            }

            iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
        }
    }

    /// <summary>
    /// The same judging sequence as MoveOnePetals, applied to the tens rows and the tens minus
    /// sign. The balloons grow to 2.5, and the failure callbacks wait 1 s instead of 0.5 s.
    /// </summary>
    IEnumerator MoveTenPetals()
    {
        m_subSign.transform.Find("BlueTenSub").gameObject.SetActive(false);

        if (m_augendTenArray.Count != 0)
        {
            for (int i = 0; i < m_augendTenArray.Count; i++)
            {
                iTween.ColorTo(m_augendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, 
                    iTween.Hash("a", 0.4f, "time", 0.1f,"easeType", "linear"));

                m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
            }
        }

        if (m_addendTenArray.Count >= m_augendTenArray.Count)
        {
            if(m_augendTenArray.Count != 0)
            {
                yield return new WaitForSeconds(0.2f);
                {
                    for (int i = 0; i < m_augendTenArray.Count; i++)
                    {
                        // Pairs lower flower i with upper flower Count - lowerCount + i, as in the
                        // ones judge. After a hundred has been broken, those are the newest of the
                        // ten appended flowers.
                        iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1].transform.Find("RedMesh").position.x,
                        "y", m_addendTenArray[m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1].transform.Find("RedMesh").position.y,
                        "easeType", "linear", "time", 0.5f));
                    }
                }

                yield return new WaitForSeconds(0.5f);
                {
                    for (int i = 0; i < m_augendTenArray.Count; i++)
                    {
                        m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
                        m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;

                        iTween.ScaleTo(m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash("x", 2.5f,
                        "y", 2.5f,
                        "time", 0.5f, "easeType", "linear"));
                    }
                }

                yield return new WaitForSeconds(0.5f);
                {
                    for (int i = 0; i < m_augendTenArray.Count; i++)
                    {
                        iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y", m_augendTenArray[i].transform.Find("RedMesh").position.y + 4f,
                            "time", 0.5f, "easeType", "linear"));

                        iTween.ColorTo(m_addendTenArray[m_addendTenArray.Count - 1 - m_augendTenArray.Count + i + 1], iTween.Hash("a", 0.4f,
                            "time", 0.1f, "easeType", "linear"));
                    }
                }

                yield return new WaitForSeconds(0.5f);
                {
                    for (int i = 0; i < m_augendTenArray.Count; i++)
                    {
                        m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
                    }
                }
            }

            // The answer is correct when the upper tens left over equal the number of tens slots
            // picked; the flying copies are then scaled to fit those slots.
            if (m_addendTenArray.Count - m_augendTenArray.Count == m_clickFlowerArray.Count)
            {
                for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
                {
                    m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);

                    iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
                        "y", m_clickFlowerArray[i].transform.position.y,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
                        "time", 0.5f, "easeType", "linear"));

                    // Scale of each flying flower. When the rows are equal, the lower row is
                    // empty, or there are fewer than 9 upper flowers, the slot's scale plus 0.35
                    // on x and y is used, with -0.35 on y from index 5 on. Otherwise a fixed 0.85
                    // is used, with y at -0.85 from index 5.
                    if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
                    {
                        if (i < 5)
                        {
                            iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.35f, 0.35f, 0),
                        "time", 0.5f, "easeType", "linear"));
                        }
                        else
                        {
                            iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.35f, -0.35f, 0),
                        "time", 0.5f, "easeType", "linear"));
                        }
                    }
                    else
                    {
                        if (i < 5)
                        {
                            iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.85f, "y", 0.85f,
                        "time", 0.5f, "easeType", "linear"));
                        }
                        else
                        {
                            iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.85f, "y", -0.85f,
                        "time", 0.5f, "easeType", "linear"));
                        }
                    }

                    iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));

                    iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
                }

                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
            }
            else if (m_addendTenArray.Count - m_augendTenArray.Count > m_clickFlowerArray.Count)
            {
                // Too few tens were picked. The surplus remainder flowers become errors, and the
                // flowers that do fly use offsets of 0.65, or an unmirrored 0.85 on the other
                // branch.
                int m_tempNum = m_addendTenArray.Count - m_augendTenArray.Count - m_clickFlowerArray.Count;

                for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum; i++)
                {
                    m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);

                    iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
                        "y", m_clickFlowerArray[i].transform.position.y,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
                        "time", 0.5f, "easeType", "linear"));

                    if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
                    {
                        if (i < 5)
                        {
                            iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.65f, 0.65f, 0),
                        "time", 0.5f, "easeType", "linear"));
                        }
                        else
                        {
                            iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.65f, -0.65f, 0),
                        "time", 0.5f, "easeType", "linear"));
                        }
                    }
                    else
                    {
                        iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.85f, "y", 0.85f,
                        "time", 0.5f, "easeType", "linear"));
                    }

                    iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));

                    iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
                }

                for (int i = m_addendTenArray.Count - m_augendTenArray.Count - m_tempNum; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
                {
                    m_errorFlowerArray.Add(m_addendTenArray[i]);
                }

                iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
            }
            else
            {
                // Too many tens were picked. Every remainder flower fills a slot, and the unused
                // slots from index remainder onward become errors that MoveErrorObject drops 1 s
                // later.
                for (int i = 0; i < m_addendTenArray.Count - m_augendTenArray.Count; i++)
                {
                    m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);

                    iTween.MoveTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
                        "y", m_clickFlowerArray[i].transform.position.y,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.RotateTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
                        "time", 0.5f, "easeType", "linear"));

                    if (m_addendTenArray.Count == m_augendTenArray.Count || m_augendTenArray.Count == 0 || m_addendTenArray.Count < 9)
                    {
                        if (i < 5)
                        {
                            iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.35f, 0.35f, 0),
                        "time", 0.5f, "easeType", "linear"));
                        }
                        else
                        {
                            iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.35f, -0.35f, 0),
                        "time", 0.5f, "easeType", "linear"));
                        }
                    }
                    else
                    {
                        if (i < 5)
                        {
                            iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.85f, "y", 0.85f,
                        "time", 0.5f, "easeType", "linear"));
                        }
                        else
                        {
                            iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.85f, "y", -0.85f,
                        "time", 0.5f, "easeType", "linear"));
                        }
                    }

                    iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));

                    iTween.ColorTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
                }

                for (int i = m_addendTenArray.Count - m_augendTenArray.Count; i < m_clickFlowerArray.Count; i++)
                {
                    m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                }

                iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
            }
        }
        else
        {
            // There are more lower tens than upper tens. As in the ones judge, the leftover lower
            // flowers become errors; this version also rescales the upper flowers at the indexes
            // of the picked slots.
            int m_tempNum = m_augendTenArray.Count - m_addendTenArray.Count;

            yield return new WaitForSeconds(0.2f);
            {
                for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++)
                {
                    iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x", m_addendTenArray[i].transform.Find("RedMesh").position.x,
                        "y", m_addendTenArray[i].transform.Find("RedMesh").position.y,
                        "easeType", "linear", "time", 0.5f));
                }
            }

            yield return new WaitForSeconds(0.5f);
            {
                for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++)
                {
                    m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
                    m_augendTenArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendTenArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;

                    // In this branch, scaling goes by index into m_addendTenArray and
                    // m_clickFlowerArray, which are read at the same i as the paired lower
                    // flowers while that many flowers were picked.
                    if (i >= m_clickFlowerArray.Count)
                        continue;
                    if (i < 5)
                    {
                        iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f, 0.38f, 0),
                        "time", 0.5f, "easeType", "linear"));
                    }
                    else
                    {
                        iTween.ScaleTo(m_addendTenArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("scale", m_clickFlowerArray[i].transform.localScale + new Vector3(0.38f, -0.38f, 0),
                        "time", 0.5f, "easeType", "linear"));
                    }
                }
            }

            yield return new WaitForSeconds(0.5f);
            {
                for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++)
                {
                    iTween.MoveTo(m_augendTenArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y", m_augendTenArray[i].transform.Find("RedMesh").position.y + 4f,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.ColorTo(m_addendTenArray[i], iTween.Hash("a", 0.4f,
                        "time", 0.1f, "easeType", "linear"));
                }
            }

            yield return new WaitForSeconds(0.5f);
            {
                for (int i = 0; i < m_augendTenArray.Count - m_tempNum; i++)
                {
                    m_augendTenArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
                }
            }

            for (int i = m_augendTenArray.Count - m_tempNum; i < m_augendTenArray.Count; i++)
            {
                m_errorFlowerArray.Add(m_augendTenArray[i]);
            }

            iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
        }
    }

    /// <summary>
    /// Hundreds judge, with the same sequence as the ones and tens versions. The flying bundles
    /// scale to a fixed 0.6. A correct answer here completes the last stage, so ShowFlowerButton
    /// ends the question.
    /// </summary>
    IEnumerator MoveHundredPetals()
    {
        m_subSign.transform.Find("BlueHundredSub").gameObject.SetActive(false);

        if (m_augendHundredArray.Count != 0)
        {
            for (int i = 0; i < m_augendHundredArray.Count; i++)
            {
                iTween.ColorTo(m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f,
                    "time", 0.1f, "easeType", "linear"));

                m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(true);
            }
        }

        if (m_addendHundredArray.Count >= m_augendHundredArray.Count)
        {
            if(m_augendHundredArray.Count != 0)
            {
                yield return new WaitForSeconds(0.2f);
                {
                    for (int i = 0; i < m_augendHundredArray.Count; i++)
                    {
                        // Lower bundle i pairs with one of the last lowerCount upper bundles, as
                        // in the other judges.
                        iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1].transform.Find("RedMesh").position.x,
                        "y", m_addendHundredArray[m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1].transform.Find("RedMesh").position.y,
                        "easeType", "linear", "time", 0.5f));
                    }
                }

                yield return new WaitForSeconds(0.5f);
                {
                    for (int i = 0; i < m_augendHundredArray.Count; i++)
                    {
                        m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
                        m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;

                        iTween.ScaleTo(m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash("x", 2.5f,
                        "y", 2.5f,
                        "time", 0.5f, "easeType", "linear"));
                    }
                }

                yield return new WaitForSeconds(0.5f);
                {
                    for (int i = 0; i < m_augendHundredArray.Count; i++)
                    {
                        iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y", m_augendHundredArray[i].transform.Find("RedMesh").position.y + 4f,
                            "time", 0.5f, "easeType", "linear"));

                        iTween.ColorTo(m_addendHundredArray[m_addendHundredArray.Count - 1 - m_augendHundredArray.Count + i + 1], iTween.Hash("a", 0.4f,
                            "time", 0.1f, "easeType", "linear"));
                    }
                }

                yield return new WaitForSeconds(0.5f);
                {
                    for (int i = 0; i < m_augendHundredArray.Count; i++)
                    {
                        m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
                    }
                }
            }

            // Correct when the upper bundles left over match the bundles picked; every flying copy
            // goes to its slot at scale 0.6.
            if (m_addendHundredArray.Count - m_augendHundredArray.Count == m_clickFlowerArray.Count)
            {
                for (int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++)
                {
                    m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);

                    iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
                        "y", m_clickFlowerArray[i].transform.position.y,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.6f, "y", 0.6f,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));

                    iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
                }

                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
            }
            else if (m_addendHundredArray.Count - m_augendHundredArray.Count > m_clickFlowerArray.Count)
            {
                // Too few bundles were picked: the first picked-count bundles fly, and the rest of
                // the remainder becomes errors.
                int m_tempNum = m_addendHundredArray.Count - m_augendHundredArray.Count - m_clickFlowerArray.Count;

                for (int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum; i++)
                {
                    m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);

                    iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
                        "y", m_clickFlowerArray[i].transform.position.y,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.6f, "y", 0.6f,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));

                    iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
                }

                for (int i = m_addendHundredArray.Count - m_augendHundredArray.Count - m_tempNum; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++)
                {
                    m_errorFlowerArray.Add(m_addendHundredArray[i]);
                }

                iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
            }
            else
            {
                // Too many bundles were picked: all remainder bundles fly, and the extra slots
                // become errors.
                for (int i = 0; i < m_addendHundredArray.Count - m_augendHundredArray.Count; i++)
                {
                    m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject.SetActive(true);

                    iTween.MoveTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", m_clickFlowerArray[i].transform.position.x,
                        "y", m_clickFlowerArray[i].transform.position.y,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.RotateTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.ScaleTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("x", 0.6f, "y", 0.6f,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 0.4f, "time", 0.1f, "easeType", "linear"));

                    iTween.ColorTo(m_addendHundredArray[i].transform.Find(m_color[m_currentTest]).Find(m_color[m_currentTest]).gameObject, iTween.Hash("a", 1, "time", 0, "easeType", "linear"));
                }

                for (int i = m_addendHundredArray.Count - m_augendHundredArray.Count; i < m_clickFlowerArray.Count; i++)
                {
                    m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                }

                iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
            }
        }
        else
        {
            // There are more lower bundles than upper ones; the unpaired lower bundles become
            // errors, whatever count was picked.
            int m_tempNum = m_augendHundredArray.Count - m_addendHundredArray.Count;

            yield return new WaitForSeconds(0.2f);
            {
                for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++)
                {
                    iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("x", m_addendHundredArray[i].transform.Find("RedMesh").position.x,
                        "y", m_addendHundredArray[i].transform.Find("RedMesh").position.y,
                        "easeType", "linear", "time", 0.5f));
                }
            }

            yield return new WaitForSeconds(0.5f);
            {
                for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++)
                {
                    m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject.SetActive(true);
                    m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").GetComponent<SpriteRenderer>().sortingOrder = m_augendHundredArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sortingOrder + i + 1;

                    iTween.ScaleTo(m_augendHundredArray[i].transform.Find("RedMesh").Find("RedBalloon").gameObject, iTween.Hash("x", 2.5f,
                        "y", 2.5f,
                        "time", 0.5f, "easeType", "linear"));
                }
            }

            yield return new WaitForSeconds(0.5f);
            {
                for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++)
                {
                    iTween.MoveTo(m_augendHundredArray[i].transform.Find("RedMesh").gameObject, iTween.Hash("y", m_augendHundredArray[i].transform.Find("RedMesh").position.y + 4f,
                        "time", 0.5f, "easeType", "linear"));

                    iTween.ColorTo(m_addendHundredArray[i], iTween.Hash("a", 0.4f,
                        "time", 0.1f, "easeType", "linear"));
                }
            }

            yield return new WaitForSeconds(0.5f);
            {
                for (int i = 0; i < m_augendHundredArray.Count - m_tempNum; i++)
                {
                    m_augendHundredArray[i].transform.Find("RedMesh").gameObject.SetActive(false);
                }
            }

            for (int i = m_augendHundredArray.Count - m_tempNum; i < m_augendHundredArray.Count; i++)
            {
                m_errorFlowerArray.Add(m_augendHundredArray[i]);
            }

            iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
        }
    }

    /// <summary>
    /// Slides the ones minus sign to the ones column, to the x of its Up area and half of its y,
    /// over 0.5 s. When it arrives, iTween calls MoveOnePetals by name.
    /// </summary>
    void ClickOneJudge()
    {
        iTween.MoveTo(m_subSign.transform.Find("BlueSub").gameObject, iTween.Hash("x", m_one.transform.Find("TransparentUp").position.x, "y", m_one.transform.Find("TransparentUp").position.y / 2, "easeType", "linear",
            "time", 0.5f, "oncomplete", "MoveOnePetals", "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// Same for the tens minus sign, which leads to MoveTenPetals.
    /// </summary>
    void ClickTenJudge()
    {
        iTween.MoveTo(m_subSign.transform.Find("BlueTenSub").gameObject, iTween.Hash("x", m_ten.transform.Find("TransparentUp").position.x, "y", m_ten.transform.Find("TransparentUp").position.y / 2, "easeType", "linear",
           "time", 0.5f, "oncomplete", "MoveTenPetals", "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// Same for the hundreds minus sign, which leads to MoveHundredPetals.
    /// </summary>
    void ClickHundredJudge()
    {
        iTween.MoveTo(m_subSign.transform.Find("BlueHundredSub").gameObject, iTween.Hash("x", m_hundred.transform.Find("TransparentUp").position.x, "y", m_hundred.transform.Find("TransparentUp").position.y / 2, "easeType", "linear",
          "time", 0.5f, "oncomplete", "MoveHundredPetals", "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// Failure ending shared by all three judges and both empty-break callbacks. It marks the
    /// question failed, lifts both roots to y 2.5, drops each error object toward the path and
    /// raises the path to y -5.6, then calls Finish after 1 s.
    /// </summary>
    void MoveErrorObject()
    {
        m_currentTestIsCorrect = false;

        iTween.MoveTo(m_fixedParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
        iTween.MoveTo(m_removeParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));

        for (int i = 0; i < m_errorFlowerArray.Count; i++)
        {
            // In the ones stage, when fewer than three errors were collected, an error object
            // named 1, 2, 11 or 12 lands higher than the rest by half its own height.
            if (m_errorFlowerArray.Count < 3 && m_clickNum == 1)
            {
                if (m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2" || m_errorFlowerArray[i].name == "11" || m_errorFlowerArray[i].name == "12")
                {
                    iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_errorFlowerArray[i].GetComponent<Renderer>().bounds.size.y / 2.0f + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 
                        "easeType", "linear", "time", 0.5f));
                    continue;
                }
            }

            // Every other error object lands at -6.5 plus the path height, or 0.5 higher when the
            // upper tens list is empty.
            if (m_addendTenArray.Count != 0)
            {
                iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y,
                    "easeType", "linear", "time", 0.5f));
            }
            else
            {
                iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y + 0.5f,
                    "easeType", "linear", "time", 0.5f));
            }
        }

        iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5f));

        // The 1 s delay outlasts the 0.5 s drops, so Finish runs after everything has landed.
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// Success step after a correct stage, chosen by m_clickNum. After the ones or tens it unlocks
    /// input, closes the finished column and opens the next. After the hundreds it lifts the scene
    /// as a failure does, but reaches Finish with the question still marked correct.
    /// </summary>
    void ShowFlowerButton()
    {
        m_currentTestIsCorrect = true;
        m_clickComposeButton = false;

        for (int i = 0; i < m_moveFlowerArray.Count; i++)
        {
            Destroy(m_moveFlowerArray[i]);
        }

        m_moveFlowerArray.Clear();

        if (m_clickNum == 1)
        {
            m_controlRodo = false;

            // The tens list is longer than the drawn tens count only after a hundred has been
            // broken; in that case the last tens flower's color child is shown again.
            if (m_addendTenArray.Count > m_addendTen[m_currentTest])
            {
                m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }

            // ComposeHundred comes back for the tens stage, unless a hundred has already been
            // broken in this question.
            if (m_currentLevel > 0 && !m_clickFlag1)
                m_composeHundred.SetActive(true);

            // When the upper and lower ones drawn for the question add up to less than 10,
            // ComposeTen's collider and handler are switched off.
            if(m_addendOne[m_currentTest] + m_augendOne[m_currentTest] < 10)
            {
                m_composeTen.GetComponent<BoxCollider2D>().enabled = false;
                m_composeTen.GetComponent<OnMouseAction>().enabled = false;
            }

            // The ones column's Up and Down children close, and the tens column opens with its Up,
            // Down, Zero and Flower children, the same set the ones column started with.
            m_one.transform.Find("Up").gameObject.SetActive(false);
            m_one.transform.Find("Down").gameObject.SetActive(false);

            m_ten.transform.Find("Up").gameObject.SetActive(true);
            m_ten.transform.Find("Down").gameObject.SetActive(true);
            m_ten.transform.Find("Zero").gameObject.SetActive(true);
            m_ten.transform.Find("Flower").gameObject.SetActive(true);
        }
        else if (m_clickNum == 2)
        {
            m_controlRodo = false;

            // Same check for the hundreds: the list is longer than the drawn hundreds count only
            // if counters were added to it, and then its last bundle's color child is shown again.
            if (m_addendHundredArray.Count > m_addendHundred[m_currentTest])
            {
                m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }

            m_ten.transform.Find("Up").gameObject.SetActive(false);
            m_ten.transform.Find("Down").gameObject.SetActive(false);

            // ComposeHundred is switched off when the current upper tens count plus the lower tens
            // drawn for the question is under 10.
            if(m_addendTenArray.Count + m_augendTen[m_currentTest] < 10)
            {
                m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
                m_composeHundred.GetComponent<OnMouseAction>().enabled = false;
            }

            m_hundred.transform.Find("Up").gameObject.SetActive(true);
            m_hundred.transform.Find("Down").gameObject.SetActive(true);
            m_hundred.transform.Find("Zero").gameObject.SetActive(true);
            m_hundred.transform.Find("Flower").gameObject.SetActive(true);
        }
        else
        {
            // Final stage: the hundreds column closes, both roots rise to y 2.5 and the path rises
            // to -5.6. Finish runs when the path's tween completes, with m_currentTestIsCorrect
            // still true.
            m_hundred.transform.Find("Up").gameObject.SetActive(false);
            m_hundred.transform.Find("Down").gameObject.SetActive(false);

            iTween.MoveTo(m_fixedParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(m_removeParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5f, "oncomplete", "Finish",
                "onCompleteTarget", this.gameObject));
        }

        // Cleared after every correct stage, because the next judge compares its Count with that
        // column's remainder.
        m_clickFlowerArray.Clear();
    }
    #endregion
}
