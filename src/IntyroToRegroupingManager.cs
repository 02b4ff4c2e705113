/*
 * Runs a column-addition exercise with regrouping. Each of seven generated sums is drawn as petals
 * for ones, flowers for tens and flower bunches for hundreds, and the player enters each column's
 * total in turn, ones first. MouseActions turns the input into a chosen count for the active
 * column: hover and click on desktop, select then confirm on tablets. Compose buttons carry ten
 * units into the next column. m_clickNum picks ClickOneJudge, ClickTenJudge or ClickHundredJudge.
 * Each judge flies cloned units onto the chosen markers, then chains through iTween callbacks to
 * ShowFlowerButton or MoveErrorObject, and both of those end in Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Each sum's objects hang under one of two parents. m_fixedParent holds the columns, line, plus
/// sign, tips and compose buttons; m_removeParent holds the unit instances and their clones.
/// Destroying those two objects therefore clears a sum, except for the walking path, the player and
/// the menu background, which live outside them.
/// </summary>
public class IntyroToRegroupingManager : SectionManager
{
    /// <summary>
    /// Created once and kept across sums. BuildSectionUI puts its y back to -7.5 on each rebuild,
    /// because the end-of-sum tweens raise it to -5.6.
    /// </summary>
    private GameObject m_walkingPath;
    private GameObject m_hundred;
    private GameObject m_ten;
    private GameObject m_one;
    private GameObject m_line;
    private GameObject m_addSign;
    private GameObject m_tips;
    /// <summary>
    /// Parent of the three columns and their controls. It is shifted left so the tens column is
    /// centred when all widths match, and the end-of-sum tweens raise it as a whole.
    /// </summary>
    private GameObject m_fixedParent;
    /// <summary>
    /// Parent of every petal, flower and bunch instance, including judge clones and carried items,
    /// so NewTest can remove them all with one Destroy.
    /// </summary>
    private GameObject m_removeParent;
    private GameObject m_composeThousand;
    private GameObject m_composeTen;
    private GameObject m_composeHundred;
    private GameObject m_bgForMenu;

    /// <summary>
    /// Tablet only. Holds the numbered marker or Zero that was tapped and previewed but not yet
    /// confirmed with p_iOSConfirmButton. Its preview is undone when another target is tapped.
    /// </summary>
    private GameObject m_clickObj;
    /// <summary>
    /// Tablet only. Holds a compose button pressed with down; the following up commits it. An exit
    /// in between clears it, so sliding off the button cancels the press.
    /// </summary>
    private GameObject m_iosObj;

    /// <summary>
    /// Index of the sum on screen, from 0 to m_maxTest - 1. Only Finish advances it, and only after
    /// a correct answer, so RedoCurrentTest rebuilds the same sum.
    /// </summary>
    private int m_currentTest;
    /// <summary>
    /// Written by the three judge methods and by MoveErrorObject. Finish reads it to choose between
    /// the success path and the failure path.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions drops every event. Commits set it when an animation starts.
    /// ControlRodo, ShowFlowerButton, the judges (when no follow-up is needed) and NewTest clear
    /// it.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Sets the length of every per-sum array. It is also the denominator of the progress fraction
    /// in Finish.
    /// </summary>
    private int m_maxTest = 7;

    /// <summary>
    /// Copied from GameController. Level 0 gives small sums with no carries and no compose buttons;
    /// higher levels widen the digit ranges so carries happen.
    /// </summary>
    private int m_currentLevel;
    private int[] m_randomPetal;

    /// <summary>
    /// Unit instances per digit and operand, filled in BuildSectionUI. A compose button also
    /// appends its carried flower or bunch to m_addendTenArray or m_addendHundredArray. Each list's
    /// Count minus its generated digit is therefore 1 after a carry and 0 otherwise, which is how
    /// the judges detect a carry.
    /// </summary>
    private List<GameObject> m_addendOneArray = new List<GameObject>();
    private List<GameObject> m_augendOneArray = new List<GameObject>();
    private List<GameObject> m_addendTenArray = new List<GameObject>();
    private List<GameObject> m_augendTenArray = new List<GameObject>();
    private List<GameObject> m_addendHundredArray = new List<GameObject>();
    private List<GameObject> m_augendHundredArray = new List<GameObject>();

    /// <summary>
    /// Markers the player committed to, in ascending order by number; the judges use them as
    /// landing spots for clones.
    /// </summary>
    private List<GameObject> m_clickFlowerArray = new List<GameObject>();
    /// <summary>
    /// Clones made by a judge that fly onto the markers. ShowFlowerButton destroys them and clears
    /// the list.
    /// </summary>
    private List<GameObject> m_moveFlowerArray = new List<GameObject>();
    /// <summary>
    /// Objects left over on a mismatch: surplus clones, unmatched markers, or an unused carried
    /// item. MoveErrorObject drops them onto the path, and UpdatePlayerOnFailure reads their x
    /// positions.
    /// </summary>
    private List<GameObject> m_errorFlowerArray = new List<GameObject>();

    /// <summary>
    /// Width and height of each column's TransparentUp renderer bounds. They are measured after
    /// instantiation and drive all layout arithmetic.
    /// </summary>
    private float m_hY;
    private float m_hX;
    private float m_tY;
    private float m_tX;
    private float m_oY;
    private float m_oX;
    /// <summary>
    /// Per-sum digits indexed by m_currentTest. In every column the addend digit fills the upper
    /// half and the augend digit the lower half.
    /// </summary>
    private int[] m_addendOne;
    private int[] m_addendTen;
    private int[] m_addendHundred;
    private int[] m_augendOne;
    private int[] m_augendTen;
    private int[] m_augendHundred;
    /// <summary>
    /// Name of the colour child switched on for every unit of a sum. The same name is looked up
    /// inside the prefabs.
    /// </summary>
    private string[] m_color;
    /// <summary>
    /// Columns already committed for the current sum. At 0 the ones are being counted, at 1 the
    /// tens and at 2 the hundreds; 3 means the sum is complete.
    /// </summary>
    private int m_clickNum;
    /// <summary>
    /// True from a compose press until ShowFlowerButton ends that column. While true, selection and
    /// preview start at marker 11, because a compose hides markers 1 to 10 of that column.
    /// </summary>
    private bool m_clickComposeButton;
    /// <summary>
    /// World positions of the tens column's Flower children 1 to 10. They are saved when a preview
    /// above ten pushes those flowers to sorting order -1. Undo code reads entries 0 to 9 back.
    /// </summary>
    private List<Vector3> m_saveTempPos = new List<Vector3>();

    /// <summary>
    /// Loaded from p_assetBundle in LoadAssetBundle; every visible object of the section is
    /// instantiated from these.
    /// </summary>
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
    private Sprite m_bgPrefab;
    private GameObject m_bgForMenuPrefab;

    /// <summary>
    /// While true, the redo, return, info and gold buttons are ignored. It is raised by each commit
    /// and cleared together with m_duringAnimation.
    /// </summary>
    private bool m_controlRodo;

    private void Start()
    {
        // The order matters. InitGameVariables needs the background sprite and menu background
        // that LoadAssetBundle loads. BuildSectionUI needs the digit arrays that InitGameVariables
        // fills.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
    }

    protected override void LoadAssetBundle()
    {
        // The tips prefab asset is edited in place, so every tips instance made later inherits
        // this font. A TextMesh also needs the font's material on its MeshRenderer for the glyphs
        // to be drawn.
        Font mFont = ResourceManager.Instance.defaultChineseFont;

        // Asset names must match the bundle exactly. LoadAsset returns null for an unknown name,
        // and the first Instantiate or transform access on that prefab then fails.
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
		m_tipsPrefab.transform.Find ("Text").GetComponent<TextMesh> ().font = mFont;
		m_tipsPrefab.transform.Find ("Text").GetComponent<MeshRenderer>().material = mFont.material;
        m_bgPrefab = p_assetBundle.LoadAsset<Sprite>("BG");
        m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BgForMenu");
    }

    protected override void InitGameVariables()
    {
        // The scene's existing Background object takes the bundle's sprite, and the menu
        // background is created once per section rather than per sum.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bgPrefab;
        m_bgForMenu = Instantiate(m_bgForMenuPrefab);

        // Generates all m_maxTest sums up front. Unity's integer Random.Range excludes its upper
        // bound, so Range(1, 10) yields 1 to 9 and Range(1, 9) yields 1 to 8.
        m_currentLevel = GameController.Instance.currentLevel;
        m_addendOne = new int[m_maxTest];
        m_addendTen = new int[m_maxTest];
        m_addendHundred = new int[m_maxTest];
        m_augendOne = new int[m_maxTest];
        m_augendTen = new int[m_maxTest];
        m_augendHundred = new int[m_maxTest];
        m_color = new string[m_maxTest];

        // Holds the drawn hundreds value. At level 4 and above it becomes the hundreds total that
        // is split between the two operands.
        int randomNumber = 0;
        for(int i = 0; i < m_maxTest; i ++)
        {
            // Levels above 0 allow sums whose ones or tens need regrouping. The checks at the end
            // of this branch keep each sum different from the one before and below 1000.
            if (m_currentLevel > 0)
            {
                // Level 1 adds a one-digit augend (tens and hundreds 0) to a three-digit addend,
                // so only the ones column can carry.
                if (m_currentLevel == 1)
                {
                    m_augendOne[i] = Random.Range(1, 10);
                    m_addendOne[i] = Random.Range(1, 10);
                    m_addendTen[i] = Random.Range(1, 10);
                    m_augendTen[i] = 0;
					randomNumber = Random.Range (1, 9);
					m_addendHundred [i] = randomNumber;
                    m_augendHundred[i] = 0;
                }
                else if (m_currentLevel == 2)
                {
                    m_augendOne[i] = Random.Range(1, 10);
                    m_addendOne[i] = Random.Range(1, 10);
                    m_addendTen[i] = Random.Range(1, 10);
                    m_augendTen[i] = Random.Range(0, 10);
					randomNumber = Random.Range (1, 9);
					m_addendHundred [i] = randomNumber;
                    m_augendHundred[i] = 0;
                }
                else if (m_currentLevel == 3)
                {
                    m_augendOne[i] = Random.Range(1, 10);
                    m_addendOne[i] = Random.Range(0, 10);
                    m_addendTen[i] = Random.Range(1, 10);
                    m_augendTen[i] = Random.Range(0, 10);
					randomNumber = Random.Range (1, 9);
					m_addendHundred [i] = randomNumber;
                    m_augendHundred[i] = 0;
                }
                else
                {
                    m_augendOne[i] = Random.Range(1, 10);
                    m_addendOne[i] = Random.Range(0, 10);
                    m_addendTen[i] = Random.Range(1, 10);
                    m_augendTen[i] = Random.Range(1, 10);
					randomNumber = Random.Range (1, 9);
					m_addendHundred [i] = Random.Range(1, randomNumber);
					m_augendHundred[i] = randomNumber - m_addendHundred[i];   
                }

				// From the second sum on, a draw is rejected in two cases. One is when all six
				// digits equal the previous sum's digits. The other is when the total would reach
				// the thousands: hundreds adding to more than 9, or to exactly 9 while tens times
				// ten plus ones reach 100 or more.
				if (i > 0)
				{
					if ((m_augendOne [i] == m_augendOne [i - 1] && m_addendOne [i] == m_addendOne [i - 1]
					    && m_augendTen [i] == m_augendTen [i - 1] && m_addendTen [i] == m_addendTen [i - 1]
					    && m_augendHundred [i] == m_augendHundred [i - 1] && m_addendHundred [i] == m_addendHundred [i - 1]) ||
					  (m_addendHundred [i] + m_augendHundred [i] > 9 || ((m_addendHundred [i] + m_augendHundred [i] == 9)
					                                                   && ((m_addendTen [i] + m_augendTen [i]) * 10 + m_addendOne [i] + m_augendOne [i] >= 100)) ) )
					{
						// After this decrement the colour step below writes m_color for the
						// previous index. The loop's increment then returns to this index, which
						// is drawn again.
						i--;
					}
				}
			}
            else
            {
                // Level 0 keeps every column free of carries: ones add to at most 8 and tens to at
                // most 5. Example: augendOne 3 gives Range(1, 6), so addendOne is 1 to 5 and the
                // ones total at most 8.
                m_augendOne[i] = Random.Range(1, 9);
                m_addendOne[i] = Random.Range(1, 9 - m_augendOne[i]);
                m_augendTen[i] = Random.Range(1, 6);
                m_addendTen[i] = Random.Range(1, 6 - m_augendTen[i]);
				// Hundreds are drawn with the addend from 2 to 4 and the augend from 1 up to one
				// below it; an addend of 4 allows an augend of 1 to 3.
				randomNumber = Random.Range (2, 5);
				m_addendHundred [i] = randomNumber;
                m_augendHundred[i] = Random.Range(1, randomNumber);

                // Only ones and tens are compared with the previous sum here, so two sums in a row
                // may share hundreds digits.
                if (i > 0 && m_augendOne[i] == m_augendOne[i - 1] && m_addendOne[i] == m_addendOne[i - 1]
                    && m_augendTen[i] == m_augendTen[i - 1] && m_addendTen[i] == m_addendTen[i - 1])
                {
                    i--;
                }
            }

            // Range(0, 5) yields 0 to 4, so each sum gets one of five colour names.
            int randomColor = Random.Range(0, 5);
            switch (randomColor)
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

    protected override void BuildSectionUI()
    {
        // Called by Start and by NewTest after the previous sum's parents were destroyed. The
        // tablet confirm button is switched off until a target is tapped.
        ChangeiOSConfirmButton(false);

        // The walking path survives NewTest, so after the first build it is only moved back down.
        if (!m_walkingPath)
        {
            m_walkingPath = Instantiate(m_walkingPathPrefab);
        }
        else
        {
            m_walkingPath.transform.position = new Vector3(0, -7.5f, 0);
        }

        // Created at the origin, so the column positions set below are also their local positions
        // until the parent is shifted.
        m_fixedParent = new GameObject("Parent");

        m_hundred = Instantiate(m_hundredPrefab);
        m_ten = Instantiate(m_tenPrefab);
        m_one = Instantiate(m_onePrefab);
        // Only the ones column starts with its counting controls shown. ShowFlowerButton enables
        // the tens and hundreds controls in turn.
        m_one.transform.Find("Up").gameObject.SetActive(true);
        m_one.transform.Find("Down").gameObject.SetActive(true);
        m_one.transform.Find("Zero").gameObject.SetActive(true);
        m_one.transform.Find("Flower").gameObject.SetActive(true);

        // All later placement uses these bounds sizes, so resizing the TransparentUp sprites in a
        // prefab moves every unit and button.
        m_hY = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
        m_hX = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
        m_tY = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
        m_tX = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
        m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
        m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;

        // The columns sit edge to edge at y -0.85. Hundreds start at x 0, and each next column
        // sits half the neighbour's width plus half its own width further right.
        m_hundred.transform.position = new Vector3 (0, -0.85f, 0);
        m_ten.transform.position = new Vector3 (m_hundred.transform.position.x + m_hX/2 + m_tX/2, -0.85f, 0);
        m_one.transform.position = new Vector3 (m_ten.transform.position.x + m_tX/2 + m_oX/2, -0.85f, 0);

        m_hundred.transform.SetParent(m_fixedParent.transform);
        m_ten.transform.SetParent(m_fixedParent.transform);
        m_one.transform.SetParent(m_fixedParent.transform);

        m_line = Instantiate(m_linePrefab);
        m_addSign = Instantiate(m_addPrefab);

        // Midpoint of the gap between the bottom of the ones TransparentUp and the top of its
        // TransparentDown. Example: an up part centred at 2 with height 2 has its bottom at 1;
        // with the down part's top at -1 the gap is 2 and the midpoint is 0.
        float oneUpPosition_Y = m_one.transform.Find("TransparentUp").position.y - m_oY / 2 -
            ((m_one.transform.Find("TransparentUp").position.y - m_one.transform.Find("TransparentDown").position.y - m_oY / 2 - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2) / 2);

        // Shifting left by half the tens width plus half the ones width centres the tens column
        // when the widths match; with width w the columns land at -w, 0 and w. Only x changes, so
        // oneUpPosition_Y stays valid.
        m_fixedParent.transform.position = new Vector3 (- m_tX/2 - m_oX/2, 0, 0);
        // The line is stretched 2.4 times horizontally and anchored at the ones column's right
        // edge, where the next line places it.
        m_line.transform.localScale = new Vector3 (2.4f, 1, 1);
        // The plus sign sits half a unit left of the hundreds column and one unit above the line.
        // Both positions are world positions taken after the shift, and SetParent keeps them.
        m_addSign.transform.position = new Vector3 (m_hundred.transform.position.x - m_hX/2 - 0.5f, oneUpPosition_Y + 1, 0);
        m_line.transform.position = new Vector3 (m_one.transform.position.x + m_oX/2, oneUpPosition_Y, 0);

        m_line.transform.SetParent(m_fixedParent.transform);
        m_addSign.transform.SetParent(m_fixedParent.transform);

        // Count label for previews; it stays hidden until a marker or Zero is entered.
        m_tips = Instantiate(m_tipsPrefab);
        m_tips.transform.SetParent(m_fixedParent.transform);
        m_tips.SetActive(false);
        
        // The compose buttons are named explicitly because MouseActions and MoveComposeFloaer
        // recognise them by name. The collider and OnMouseAction make them report mouse events.
        // Each one is centred on its column's left edge, just above TransparentUp with a 0.1 gap.
        m_composeTen = Instantiate(m_composeTenPrefab);
        m_composeTen.name = "ComposeTen";
        m_composeTen.AddComponent<BoxCollider2D>();
        m_composeTen.AddComponent<OnMouseAction>();
        m_composeTen.transform.position = new Vector3(m_one.transform.position.x - m_oX / 2, 
            m_one.transform.Find("TransparentUp").position.y + m_oY / 2 + m_composeTen.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0);
        m_composeTen.transform.SetParent(m_fixedParent.transform);

        m_composeHundred = Instantiate(m_composeHundredPrefab);
        m_composeHundred.name = "ComposeHundred";
        m_composeHundred.AddComponent<BoxCollider2D>();
        m_composeHundred.AddComponent<OnMouseAction>();
        m_composeHundred.transform.position = new Vector3(m_ten.transform.position.x - m_tX / 2,
         m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 + m_composeHundred.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0);
        m_composeHundred.transform.SetParent(m_fixedParent.transform);
        // Hidden until ShowFlowerButton finishes the ones column at level 1 or higher.
        m_composeHundred.SetActive(false);

        // ComposeThousand receives no collider or OnMouseAction here. It starts hidden, and
        // ShowFlowerButton shows it after the tens column at level 1 or higher.
        m_composeThousand = Instantiate(m_composeThousandPrefab);
        m_composeThousand.name = "ComposeThousand";
        m_composeThousand.transform.position = new Vector3(m_hundred.transform.position.x - m_hX / 2,
             m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 + m_composeThousand.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0);
        m_composeThousand.transform.SetParent(m_fixedParent.transform);
        m_composeThousand.SetActive(false);

        m_removeParent = new GameObject("RemoveObj");

        GameObject newArrayObj;

        // Ones petals go five to a row: petal i sits in column i % 5 and row i / 5. Columns are
        // one sixth of the column width apart and rows one eighth of its height. Example: petal 7
        // is in column 2 of row 1. Addend petals start at the top edge of TransparentUp.
        for (int i = 0; i < m_addendOne[m_currentTest]; i++)
        {
            newArrayObj = Instantiate(m_petalPrefab);
            float newPY = m_one.transform.Find("TransparentUp").position.y + m_oY / 2 - (m_oY / 2) / 2 / 2 - (m_oY / 2) / 2 / 2 * (i / 5) - newArrayObj.GetComponent<Renderer>().bounds.size.y / 2+0.3f;
            float newPX = m_one.transform.Find("TransparentUp").position.x - m_oX / 2 + (m_oX / 2) / 2 / 1.5f * (i % 5) + newArrayObj.GetComponent<Renderer>().bounds.size.x / 2;
            newArrayObj.transform.position = new Vector3(newPX, newPY, 0);
            // The colour child for this sum is switched on. The judges fade it on originals or
            // hide it on markers, and ShowFlowerButton switches marker colours back on.
            newArrayObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_addendOneArray.Add(newArrayObj);
            newArrayObj.transform.SetParent(m_removeParent.transform);
        }

        // Augend petals use the same grid but start half a column height lower, at the centre of
        // TransparentUp, so they fill the lower half.
        for (int i = 0; i < m_augendOne[m_currentTest]; i++)
        {
            newArrayObj = Instantiate(m_petalPrefab);
			float newPY = m_one.transform.Find("TransparentUp").position.y  - (m_oY / 2) / 2 / 2 - (m_oY / 2) / 2 / 2 * (i / 5) - newArrayObj.GetComponent<Renderer>().bounds.size.y / 2+0.3f;
			float newPX = m_one.transform.Find("TransparentUp").position.x - m_oX / 2 + (m_oX / 2) / 2 / 1.5f * (i % 5) + newArrayObj.GetComponent<Renderer>().bounds.size.x / 2;
            newArrayObj.transform.position = new Vector3(newPX, newPY, 0);
            newArrayObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_augendOneArray.Add(newArrayObj);
            newArrayObj.transform.SetParent(m_removeParent.transform);
        }

        // The renderer is enabled on the prefab asset itself, so every flower instantiated from it
        // starts with its base sprite drawn. The judges later disable that renderer on the
        // instances they clone.
        m_flowerPrefab.GetComponent<SpriteRenderer>().enabled = true;
        // Tens flowers go three to a row: flower i sits in column i % 3 and row i / 3. Each step
        // is one third of the column size minus 0.15, starting from the top of TransparentUp.
        // Example: flower 4 is in column 1 of row 1.
        for (int i = 0; i < m_addendTen[m_currentTest]; i++)
        {
            newArrayObj = Instantiate(m_flowerPrefab);
            
			float newPY = m_ten.transform.Find("TransparentUp").position.y + m_tY / 2 - (m_tY / 2 / 3 / 2 + 0.15f) - (m_tY / 2 / 3 - 0.15f) * (i / 3);
			float newPX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 3 / 2 + 0.15f) + (m_tX / 3 - 0.15f) * (i % 3);
            newArrayObj.transform.position = new Vector3(newPX, newPY, 0);
            newArrayObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_addendTenArray.Add(newArrayObj);
            newArrayObj.transform.SetParent(m_removeParent.transform);
        }

        // Augend flowers use the tens grid starting from the centre of TransparentUp, filling the
        // lower half.
        for (int i = 0; i < m_augendTen[m_currentTest]; i++)
        {   
            newArrayObj = Instantiate(m_flowerPrefab);
          
			float newPY = m_ten.transform.Find("TransparentUp").position.y  - (m_tY / 2 / 3 / 2 + 0.15f) - (m_tY / 2 / 3 - 0.15f) * (i / 3);
			float newPX = m_ten.transform.Find("TransparentUp").position.x - m_tX / 2 + (m_tX / 3 / 2 + 0.15f) + (m_tX / 3 - 0.15f) * (i % 3);
            newArrayObj.transform.position = new Vector3(newPX, newPY, 0);
            newArrayObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_augendTenArray.Add(newArrayObj);
            newArrayObj.transform.SetParent(m_removeParent.transform);
        }
        // The same prefab-level enabling is applied for hundreds bunches.
        m_flowerBindPrefab.GetComponent<SpriteRenderer>().enabled = true;
        // Hundreds bunches use the tens grid on the hundreds column, shifted up by 0.1.
        for (int i = 0; i < m_addendHundred[m_currentTest]; i++)
        {
            newArrayObj = Instantiate(m_flowerBindPrefab);

            float newPY = m_hundred.transform.Find("TransparentUp").position.y + m_hY / 2 - (m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3);
            float newPX = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3);
            newArrayObj.transform.position = new Vector3(newPX, newPY + 0.1f, 0);
            newArrayObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_addendHundredArray.Add(newArrayObj);
            newArrayObj.transform.SetParent(m_removeParent.transform);
        }
        
        for (int i = 0; i < m_augendHundred[m_currentTest]; i++)
        {
            newArrayObj = Instantiate(m_flowerBindPrefab);
            
			float newPY = m_hundred.transform.Find("TransparentUp").position.y  - (m_hY / 2 / 3 / 2 + 0.15f) - (m_hY / 2 / 3 - 0.15f) * (i / 3);
			float newPX = m_hundred.transform.Find("TransparentUp").position.x - m_hX / 2 + (m_hX / 3 / 2 + 0.15f) + (m_hX / 3 - 0.15f) * (i % 3);
            newArrayObj.transform.position = new Vector3(newPX, newPY + 0.1f, 0);
            newArrayObj.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            m_augendHundredArray.Add(newArrayObj);
            newArrayObj.transform.SetParent(m_removeParent.transform);
        }

        // A fresh sum always starts at the ones column with no compose used.
        m_clickNum = 0;
        m_clickComposeButton = false;

        // Level 0 sums never carry, so the ten compose button is removed from view.
        if (m_currentLevel < 1)
        {
            m_composeTen.SetActive(false);
        }

        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }

        // The player is shrunk to 0.7 and stood on the walking path: its y is the path's y plus
        // the path's full rendered height.
        p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        p_player.transform.position = new Vector3 (p_player.transform.position.x, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Events arrive as the strings enter, exit, down and up. On desktop, entering a marker or
        // Zero previews the count and down commits it. On tablets, enter selects and previews, and
        // a down on the confirm button commits. Every event is dropped while an animation runs.
        if (m_duringAnimation)
        {
            return;
        }

        // During a commit, the return, info and gold buttons are swallowed before the base class
        // sees them.
        if (m_controlRodo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }
        }

        // The base class handles the shared interface buttons and may set p_blocked, which stops
        // all section input below.
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        /*** 重做 ***/
        if (sender == p_redo)
        {
            // Redo acts on down only, and not while a commit is locking input.
            if (eventString == "down")
            {
                if (!m_controlRodo)
                {
                    RedoCurrentTest();
                }
            }
        }

        // Desktop shows a hover highlight on the compose button. On tablets, a down only
        // highlights and arms the button, and the commit comes with the following up.
        if (sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand)
        {
            if (eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("Enter").gameObject.SetActive(true);
            }

            if (eventString == "exit")
            {
                sender.transform.Find("Enter").gameObject.SetActive(false);
                
                if (ResourceManager.Instance.isTablet)
                {
                    if (sender == m_iosObj)
                    {
                        m_iosObj = null;
                    }
                }
            }

            // A pending preview from another tap is undone first. Markers from index up to the
            // previewed number lose their colour, or get the plain bunch sprite back in the
            // hundreds column. For a tens preview above ten, the tens flowers are re-sorted and
            // moved back from m_saveTempPos. Example: a preview of 13 after a compose undoes
            // markers 11 to 13.
            if (ResourceManager.Instance.isTablet && eventString == "down")
            {
                if (m_clickObj)
                {
                    int index = 1;

                    if (m_clickComposeButton)
                    {
                        index = 11;
                    }

                    int endNum = 0;
                    // A pending Zero maps to 0, so the undo loop does not run; int.Parse requires
                    // every other selectable marker name to be a plain number.
                    if (m_clickObj.name == "Zero")
                    {
                        endNum = 0;
                    }
                    else
                    {
                        endNum = int.Parse(m_clickObj.name);
                    }

                    for (int i = index; i <= endNum; i++)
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

                    m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                    m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                    m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);

                    ChangeiOSConfirmButton(false);
                }

                // The button stays highlighted and armed until the up arrives or an exit clears
                // m_iosObj.
                sender.transform.Find("Enter").gameObject.SetActive(true);
                m_iosObj = sender;
            }

            // Commit happens on a desktop down, or on a tablet up while the button is still armed.
            if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj))
            { 
                m_duringAnimation = true;

                if (ResourceManager.Instance.isTablet)
                {
                    m_iosObj = null;
                }

                sender.transform.Find("Enter").gameObject.SetActive(false);
                sender.SetActive(false);
                // From here on, the current column's selection counts from marker 11.
                m_clickComposeButton = true;
                
                if (sender.name == "ComposeTen")
                {
                    // For a ten compose, the ones column's markers 1 to 10 are hidden. A new
                    // flower is created at the ones column's pos child with scale 0.45 and
                    // appended to m_addendTenArray; that extra entry is the carry the judges look
                    // for.
                    m_controlRodo = true;
                    for(int i = 1; i <= 10; i ++)
                    {
                        m_one.transform.Find("Flower").Find(i.ToString()).gameObject.SetActive(false);
                    }
                    m_addendTenArray.Add(Instantiate(m_flowerPrefab));
                    m_addendTenArray[m_addendTenArray.Count-1].transform.position = m_one.transform.Find("pos").position;
                    m_addendTenArray[m_addendTenArray.Count-1].transform.localScale = new Vector3 (0.45f, 0.45f, 0);
                    m_addendTenArray[m_addendTenArray.Count-1].transform.SetParent(m_removeParent.transform);
                    
                    // If the ones count is already committed (m_clickNum 1), the carried flower is
                    // coloured now. Otherwise ShowFlowerButton colours it when the ones column is
                    // finished.
                    if (m_clickNum == 1)
                    {
                        m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
                    }

                    // The flower first rises to the button's height in 0.5 s. iTween then calls
                    // MoveComposeFloaer by name, passing the button's name, which slides the
                    // flower into the tens column.
                    iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count-1], iTween.Hash("y", sender.transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveComposeFloaer", "onCompleteTarget", gameObject, "oncompleteparams", sender.name));
                }
                else if (sender.name == "ComposeHundred")
                {
                    // The hundred compose works the same way one column up. It hides the tens
                    // column's markers 1 to 10 and creates a bunch at the tens column's Down child
                    // with scale 0.6.
                    m_controlRodo = true;
                    for (int i = 1; i <= 10; i++)
                    {
                        m_ten.transform.Find("Flower").Find(i.ToString()).gameObject.SetActive(false);
                    }
                    m_addendHundredArray.Add(Instantiate(m_flowerBindPrefab));
                    m_addendHundredArray[m_addendHundredArray.Count - 1].transform.position = m_ten.transform.Find("Down").position;
                    m_addendHundredArray[m_addendHundredArray.Count - 1].transform.localScale = new Vector3(0.6f, 0.6f, 0);
                    m_addendHundredArray[m_addendHundredArray.Count - 1].transform.SetParent(m_removeParent.transform);
                    
                    // The bunch is coloured right away only if the tens count is already
                    // committed.
                    if (m_clickNum == 2)
                    {
                        m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
                    }

                    iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("y", sender.transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveComposeFloaer", "onCompleteTarget", gameObject, "oncompleteparams", sender.name));
                }
                else if (sender.name == "ComposeThousand")
                {

                }
            }
        }

        // This block handles a column's Zero option, or the tablet confirm button while the
        // pending selection is a Zero.
        if (sender.name == "Zero" || (sender == p_iOSConfirmButton && m_clickObj && m_clickObj.name == "Zero"))
        {
            // Entering Zero undoes any pending preview in the same way as the compose path, then
            // shows 0 in the tips label.
            if (eventString == "enter" && sender != p_iOSConfirmButton)
            {
                if (m_clickObj)
                {
                    int index = 1;

                    if (m_clickComposeButton)
                    {
                        index = 11;
                    }

                    int endNum = 0;
                    if (m_clickObj.name == "Zero")
                    {
                        endNum = 0;
                    }
                    else
                    {
                        endNum = int.Parse(m_clickObj.name);
                    }

                    for (int i = index; i <= endNum; i++)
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
                // The tips label goes to the top-left corner inside the active column's
                // TransparentDown. Its x is the left edge plus half the label's width, and its y
                // is the top edge minus half the label's height.
                if(m_clickNum == 0)
                {
                    m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, 
                        m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
                }
                else if(m_clickNum == 1)
                {
                    m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
                        m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
                }
                else if(m_clickNum == 2)
                {
                    m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
                        m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
                }
                m_tips.SetActive(true);
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = 0.ToString();

                // On tablets the Zero becomes the pending selection, and the confirm button is
                // switched on for it.
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(true);
                    m_clickObj = sender;
                }
            }

            // On desktop, leaving Zero removes its highlight and the label.
            if (eventString == "exit" && !ResourceManager.Instance.isTablet)
            {
                sender.transform.Find("Enter").gameObject.SetActive(false);
                m_tips.SetActive(false);
            }

            // Commits zero for the active column. m_clickNum is raised first, so afterwards 1
            // means the ones column was just answered.
            if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj))
            {
                m_clickNum++;

                // On tablets the confirm button was the sender, so the stored Zero takes its
                // place. Clearing m_clickObj also stops the numbered-marker commit further down
                // from firing for the same confirm tap.
                if (ResourceManager.Instance.isTablet)
                {
                    ChangeiOSConfirmButton(false);
                    sender = m_clickObj;
                    m_clickObj = null;
                }
                // With its collider and OnMouseAction removed, this column's Zero can no longer
                // send events.
                Destroy(sender.GetComponent<BoxCollider2D>());
                Destroy(sender.GetComponent<OnMouseAction>());
                m_tips.SetActive(false);
                sender.SetActive(false);
                m_controlRodo = true;
                // The answered column's Flower group of markers is hidden, since no marker was
                // chosen.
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

                if (m_clickNum == 1)
                {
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

        // Only senders named 1 to 20 get past this check; every other sender, Zero included,
        // returns here. The tablet confirm skips the check so it can reach the commit below.
        if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
        {
            bool doIt = false;
            for (int i = 1; i <= 20; i++)
            {
                if (i.ToString() == sender.name)
                {
                    doIt = true;
                }
            }

            if (!doIt)
            {
                return;
            }

            // On every marker event the tips label is moved to the active column, using the same
            // corner placement as for Zero.
            if (m_clickNum == 0)
            {
                m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
                    m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
            }
            else if (m_clickNum == 1)
            {
                m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
                    m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
            }
            else if (m_clickNum == 2)
            {
                m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2,
                    m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2);
            }
        }

        if (eventString == "enter" && sender != p_iOSConfirmButton)
        {
            // On tablets a previously tapped marker or Zero still carries its preview. It is
            // undone over the same range as the exit handler, and the Zero highlights in all
            // columns are cleared.
            if (m_clickObj)
            {
                int index = 1;

                if (m_clickComposeButton)
                {
                    index = 11;
                }

                int endNum = 0;
                if (m_clickObj.name == "Zero")
                {
                    endNum = 0;
                }
                else
                {
                    endNum = int.Parse(m_clickObj.name);
                }

                for (int i = index; i <= endNum; i++)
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

                m_hundred.transform.Find("Zero/Enter").gameObject.SetActive(false);
                m_ten.transform.Find("Zero/Enter").gameObject.SetActive(false);
                m_one.transform.Find("Zero/Enter").gameObject.SetActive(false);
            }

            //father process
            int startNum = 1;
            // After a compose the count starts at marker 11, and the label shows only the part
            // beyond ten: hovering 14 shows 4, and hovering 20 shows 10.
            if (m_clickComposeButton)
            {
                startNum = 11;
            }

            if (m_clickComposeButton)
            {
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = (int.Parse(sender.name) % 10).ToString();

                if ((int.Parse(sender.name) % 10) == 0)
                {
                    m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "10";
                }
            }
            else
            {
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
            }

            // The preview colours markers from startNum up to the hovered number within the
            // sender's own group.
            for (int i = startNum; i <= int.Parse(sender.name); i++)
            {
                if (m_clickNum == 0)
                {
                    sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                }
                else if (m_clickNum == 1)
                {
                    sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);

                    // For a tens preview above ten, the first ten markers are hidden. The tens
                    // column's flowers 1 to 10 drop to sorting order -1, with their positions
                    // saved for the undo. FlowerBg appears only when the label exceeds 10, which
                    // happens only without a compose, since a compose caps the label at 10.
                    if (i > 10)
                    {
                        for (int j = 1; j < 11; j++)
                        {
                            m_ten.transform.Find("Flower").Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = -1;
                            m_saveTempPos.Add(m_ten.transform.Find("Flower").Find(j.ToString()).position);
                            sender.transform.parent.Find(j.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                        }

                        if (int.Parse(m_tips.transform.Find("Text").GetComponent<TextMesh>().text) > 10)
                        {
                            m_ten.transform.Find("Flower").Find("FlowerBg").Find(m_color[m_currentTest]).gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    // Hundreds markers switch to the coloured bunch sprite taken from the prefab's
                    // colour child. Nursery1 and Nursery2, where they exist, appear when markers
                    // 10 and 20 are reached.
                    sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite =
                        m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;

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

            // On tablets the previewed marker becomes the pending selection until confirm or
            // another tap.
            if (ResourceManager.Instance.isTablet)
            {
                m_clickObj = sender;
                ChangeiOSConfirmButton(true);
            }
        }

        // Leaving a marker on desktop undoes its preview over the same range. For hundreds,
        // Nursery1 or Nursery2 is hidden as soon as the loop passes any index below 10 or 20.
        if (eventString == "exit" && !ResourceManager.Instance.isTablet)
        {
            int startNum = 1;
            if (m_clickComposeButton)
            {
                startNum = 11;
            }
            for (int i = startNum; i <= int.Parse(sender.name); i++)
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

        if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "down" && sender == p_iOSConfirmButton && m_clickObj))
        {
             // On tablets the confirm button was the sender, so the stored marker stands in for it
             // from here on.
             if (ResourceManager.Instance.isTablet)
            {
                sender = m_clickObj;
                m_clickObj = null;
                ChangeiOSConfirmButton(false);
            }
            

            m_tips.SetActive(false);
            m_clickNum++;

            // parent.parent is the column itself, so its Zero option is hidden once a number is
            // chosen.
            sender.transform.parent.parent.Find("Zero").gameObject.SetActive(false);

            // Markers above the chosen number are destroyed; the rest lose their input components
            // and join m_clickFlowerArray as landing spots. Example: choosing 13 without a compose
            // keeps markers 1 to 13. With a compose the range is 11 to 20, so choosing 13 keeps
            // 11, 12 and 13.
            if (m_clickComposeButton)
            {
                for (int i = 11; i <= 20; i++)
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

            // The kept markers lose their preview colour so they show as empty targets. For a tens
            // choice above ten, the tens flowers are moved back from m_saveTempPos, as in the
            // undo.
            for (int i = 0; i < m_clickFlowerArray.Count; i++)
            {
                if (m_clickNum == 1)
                {
                    m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
                }
                else if (m_clickNum == 2)
                {
                    m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);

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
                }
                else
                {
                    m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                }
            }

            // Both locks stay on until the judge's animation chain releases them.
            m_controlRodo = true;
            m_duringAnimation = true;

            if (m_clickNum == 1)
            {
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

    private void RedoCurrentTest()
    {
        // Clears the result flag so an earlier correct judgement does not carry over.
        // m_currentTest is unchanged, so the same sum is rebuilt.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    protected override void NewTest()
    {
        // Destroying the two parents removes every column, control and unit of the old sum. The
        // lists still refer to those objects, so they are emptied before the rebuild.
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

        // BuildSectionUI moves the kept walking path back and draws the sum at m_currentTest; the
        // input locks are released only after that.
        BuildSectionUI();

        m_duringAnimation = false;
        m_controlRodo = false;
    }

    private void UpdatePlayerOnFailure()
    {
        // Moves the middle beacon's x to an error object before the base failure handling. The
        // loop takes the first object's x, then overrides it with each later object that lies left
        // of the one just before it; x values 2, 1, 3 give 1. With no error objects the beacon
        // stays where it was.
        Vector3 newBeaconPosition = p_beaconMiddle.transform.position;

        for (int i = 0; i < m_errorFlowerArray.Count; i++)
        {
            if (i == 0)
            {
                newBeaconPosition.x = m_errorFlowerArray[i].transform.position.x;
            }
            else if (m_errorFlowerArray[i].transform.position.x < m_errorFlowerArray[i - 1].transform.position.x)
            {
                newBeaconPosition.x = m_errorFlowerArray[i].transform.position.x;
            }
        }

        p_beaconMiddle.transform.position = newBeaconPosition;
        base.UpdatePlayerOnFailure();
    }

    private void Finish()
    {
        // The player is put back at x -8.5 on top of the walking path before the result is
        // reported.
        p_player.transform.position = new Vector3(-8.5f, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);

        if (m_currentTestIsCorrect)
        {
            // Only a correct sum advances. Finishing the third sum, for example, gives 3 / 7,
            // about 0.43, as the status bar progress.
            m_currentTest++;
            float fProgress = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(fProgress);
        }
        else
        {
            // This calls the class's own UpdatePlayerOnFailure, which places the beacon before
            // running the base failure logic.
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    private void MoveComposeFloaer(string str)
    {
        // This is the second stage of a compose animation, called by iTween with the button's
        // name. The carried flower slides in 0.1 s to the centre x of the tens column.
        if (str == m_composeTen.name)
        {
            iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1], iTween.Hash("x", m_ten.transform.position.x, "easeType", "linear", "time", 0.1f));
            // If the ones count is already committed, the compose also finishes the ones column. A
            // 0.1 s tween on the manager, used only as a timer, then calls ShowFlowerButton.
            if (m_clickNum == 1)
            {
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.1f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
            }
            // ControlRodo reopens input 0.2 s later, after the slide has ended.
            StartCoroutine("ControlRodo");
        }
        else if (str == m_composeHundred.name)
        {
            // The carried bunch moves to the hundreds column's centre and shrinks to scale 0.3 on
            // the way.
            iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("x", m_hundred.transform.position.x, "easeType", "linear", "time", 0.1f));
            iTween.ScaleTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("x", 0.3f, "y", 0.3f, "easeType", "linear", "time", 0.1f));

            if (m_clickNum == 2)
            {
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.1f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", gameObject));
            }

            StartCoroutine("ControlRodo");
        }
    }

    IEnumerator ControlRodo()
    {
        // Started by name from MoveComposeFloaer. The wait outlasts the 0.1 s slide, so input
        // reopens only after the carried item has arrived.
        yield return new WaitForSeconds(0.2f);

        m_controlRodo = false;
        m_duringAnimation = false;
    }

    private void ClickOneJudge()
    {
        // Each ones unit hides its base sprite, is cloned, and then has its colour child faded to
        // 40% alpha. The clone therefore shares the hidden base but keeps full colour, and a faint
        // copy stays behind while the clone flies.
        for (int i = 0; i < m_addendOneArray.Count; i++)
        {
            m_addendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
            m_moveFlowerArray.Add(Instantiate(m_addendOneArray[i]));
            m_addendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
            // Indexing by i finds the clone just added only because the list is empty on entry;
            // ShowFlowerButton and NewTest guarantee that by clearing it.
            m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
        }

        for (int i = 0; i < m_augendOneArray.Count; i++)
        {
            m_augendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
            m_moveFlowerArray.Add(Instantiate(m_augendOneArray[i]));
            m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
            m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.SetParent(m_removeParent.transform);
        }

        // The expected count is 10 when a flower was carried, plus the number of markers chosen;
        // the actual count is every ones petal. Example: 7 + 5 gives 12 petals. A compose plus
        // choosing 12 gives 10 + 2 = 12, which is correct, and so is choosing 12 without a
        // compose.
        if (((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count) < m_moveFlowerArray.Count)
        {
            m_currentTestIsCorrect = false;
            // With too few targets, petals are matched in order. With a carry, the first ten go
            // into the carried flower's Pos1 to Pos10 and the rest onto markers at i - 10. Petals
            // beyond the target count become error objects.
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                if (i < (m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count)
                {

                    if (m_addendTenArray.Count - m_addendTen[m_currentTest] == 1 && i < 10)
                    {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).position.x, "y",
                            m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).localScale.x,
                            "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).localScale.y, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).localEulerAngles.z + 30, "easeType", "linear", "time", 0.5f));
                        // Clones that land in the carried flower are reparented to it, so they
                        // stay in place inside it while the scene moves.
                        m_moveFlowerArray[i].transform.SetParent(m_addendTenArray[m_addendTenArray.Count - 1].transform);
                    }
                    else if (m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
                    {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                    }
                    else
                    {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                    }
                }
                else
                {
                    m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                }
            }

            // A tween on the manager with no target values acts only as a timer. MoveErrorObject
            // runs 1 s later, once the 0.5 s flights have ended.
            iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
        }
        else if (((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count) > m_moveFlowerArray.Count)
        {
            m_currentTestIsCorrect = false;
            for (int i = 0; i < ((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count); i++)
            {
                // With a carry but fewer than ten petals, the carried flower itself is an error,
                // added once at i 0. Petals fill the markers first and then the flower's slots.
                if (m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
                {
                    if (m_moveFlowerArray.Count < 10)
                    {
                        if (i == 0)
                        {
                            m_errorFlowerArray.Add(m_addendTenArray[m_addendTenArray.Count - 1]);
                        }

                        if (i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                        }
                        else if (i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).position.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).localScale.x,
                                "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).localScale.y, "easeType", "linear", "time", 0.5f));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).localEulerAngles.z + 30, "easeType", "linear", "time", 0.5f));
                            m_moveFlowerArray[i].transform.SetParent(m_addendTenArray[m_addendTenArray.Count - 1].transform);
                        }
                        else if (i < m_clickFlowerArray.Count)
                        {
                            m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                        }
                    }
                    else
                    {
                        // With a carry and ten or more petals, the flower's slots fill first and
                        // the remaining petals land on markers at i - 10.
                        if (i < m_moveFlowerArray.Count)
                        {
                            if (i < 10)
                            {
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).position.x, "y",
                            m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).localScale.x,
                                    "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).localScale.y, "easeType", "linear", "time", 0.5f));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).localEulerAngles.z + 30, "easeType", "linear", "time", 0.5f));
                                m_moveFlowerArray[i].transform.SetParent(m_addendTenArray[m_addendTenArray.Count - 1].transform);
                            }
                            else
                            {
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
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
                    if (i < m_moveFlowerArray.Count)
                    {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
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
            // Petals reach the same places as in the mismatch branches. Those entering the carried
            // flower take 0.45 of the slot's scale, the factor the flower was created with, and
            // turn 30 degrees past the slot's angle.
            m_currentTestIsCorrect = true;

            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                if (i < 10 && m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).position.x, "y",
                            m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).localScale.x * 0.45f, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).localScale.y * 0.45f, "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).localEulerAngles.z + 30, "easeType", "linear", "time", 0.5f));
                }
                else if (m_addendTenArray.Count - m_addendTen[m_currentTest] == 1)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i - 10].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                }
                else
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                }
            }

            // Fewer than ten markers means the column is finished, so ShowFlowerButton follows the
            // 0.5 s flight. Ten or more can only come from counting past ten without a compose.
            // Input then reopens, and the ComposeTen press that follows calls ShowFlowerButton via
            // MoveComposeFloaer.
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

    private void ClickTenJudge()
    {
        // ClickTenJudge uses the same scheme one column up. The cloned tens flowers include any
        // flower carried from the ones, and the target is 10 for a carried bunch plus the chosen
        // markers. Example: tens 3 + 4 with a carried flower give 8 clones, so choosing 8 without
        // a compose is correct.
        for (int i = 0; i < m_addendTenArray.Count; i++)
        {
            m_addendTenArray[i].GetComponent<SpriteRenderer>().enabled = false;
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

        // A carried bunch shows up as m_addendHundredArray holding one more entry than the addend
        // hundreds digit.
        if (((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count) < m_moveFlowerArray.Count)
        {
            m_currentTestIsCorrect = false;
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                if (i < ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count))
                {
                    if (m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1 && i < 10)
                    {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).position.x, "y",
                            m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).localScale.x,
                            "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).localScale.y, "easeType", "linear", "time", 0.5f));
                        // Flowers entering a bunch are rotated to 90 minus the slot's angle,
                        // rather than the ones judge's slot angle plus 30.
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", (90 - m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).localEulerAngles.z), "easeType", "linear", "time", 0.5f));
                        m_moveFlowerArray[i].transform.SetParent(m_addendHundredArray[m_addendHundredArray.Count - 1].transform);
                    }
                    else if (m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
                    {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                    }
                    else
                    {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", (90 - m_clickFlowerArray[i].transform.localEulerAngles.z), "easeType", "linear", "time", 0.5f));
                    }
                }
                else
                {
                    m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                }
            }

            iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", gameObject));
        }
        else if (((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count) > m_moveFlowerArray.Count)
        {
            m_currentTestIsCorrect = false;
            for (int i = 0; i < ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count); i++)
            {
                if (m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
                {
                    // With a carry but fewer than ten flowers, the carried bunch is an error, and
                    // flowers fill the markers before the bunch's slots, as in the ones judge.
                    if (m_moveFlowerArray.Count < 10)
                    {
                        if (i == 0)
                        {
                            m_errorFlowerArray.Add(m_addendHundredArray[m_addendHundredArray.Count - 1]);
                        }

                        if (i < m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", (90 - m_clickFlowerArray[i].transform.localEulerAngles.z), "easeType", "linear", "time", 0.5f));
                        }
                        else if (i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).localScale.x,
                                "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).localScale.y, "easeType", "linear", "time", 0.5f));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", (90 - m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).localEulerAngles.z), "easeType", "linear", "time", 0.5f));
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
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).position.x, "y",
                            m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).localScale.x,
                                    "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).localScale.y, "easeType", "linear", "time", 0.5f));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", (90 - m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).localEulerAngles.z), "easeType", "linear", "time", 0.5f));
                                m_moveFlowerArray[i].transform.SetParent(m_addendHundredArray[m_addendHundredArray.Count - 1].transform);
                            }
                            else
                            {
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", (90 - m_clickFlowerArray[i - 10].transform.localEulerAngles.z), "easeType", "linear", "time", 0.5f));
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
                    if (i < m_moveFlowerArray.Count)
                    {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", (90 - m_clickFlowerArray[i].transform.localEulerAngles.z), "easeType", "linear", "time", 0.5f));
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
            m_currentTestIsCorrect = true;
            // If m_addendTenArray holds more entries than the two tens digits add up to, its last
            // entry is hidden. For example, tens 3 and 0 plus a carried flower give 4 entries
            // against a sum of 3.
            if (m_addendTenArray.Count > m_addendTen[m_currentTest] + m_augendTen[m_currentTest])
            {
                m_addendTenArray[m_addendTenArray.Count - 1].gameObject.SetActive(false);
            }

            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                if (i < 10 && m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).position.x, "y",
                            m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
                    // Flowers landing in the carried bunch take 0.3 of the slot's scale, the scale
                    // the bunch reaches in MoveComposeFloaer.
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).localScale.x * 0.3f, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).localScale.y * 0.3f, "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", (90 - m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).localEulerAngles.z), "easeType", "linear", "time", 0.5f));
                }
                else if (m_addendHundredArray.Count - m_addendHundred[m_currentTest] == 1)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.position.x, "y", m_clickFlowerArray[i - 10].transform.position.y, "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i - 10].transform.localScale.x, "y", m_clickFlowerArray[i - 10].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", (90 - m_clickFlowerArray[i - 10].transform.localEulerAngles.z), "easeType", "linear", "time", 0.5f));
                }
                else
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", (90 - m_clickFlowerArray[i].transform.localEulerAngles.z), "easeType", "linear", "time", 0.5f));
                }
            }

            // The same rule as the ones judge applies: ten or more markers leave the column open
            // for a ComposeHundred press, which then calls ShowFlowerButton.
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

    private void ClickHundredJudge()
    {
        // No carry past the hundreds is counted, so the target is simply the chosen markers
        // compared with all hundreds bunches. In the mismatch branches, clones land on markers at
        // 0.75 of the marker's scale.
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

        if (m_clickFlowerArray.Count < m_moveFlowerArray.Count)
        {
            m_currentTestIsCorrect = false;
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                if (i < m_clickFlowerArray.Count)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x * 0.75f, "y", m_clickFlowerArray[i].transform.localScale.y * 0.75f, "easeType", "linear", "time", 0.5f));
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
            for (int i = 0; i < m_clickFlowerArray.Count; i++)
            {
                if (i < m_moveFlowerArray.Count)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x * 0.75f, "y", m_clickFlowerArray[i].transform.localScale.y * 0.75f, "easeType", "linear", "time", 0.5f));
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
            m_currentTestIsCorrect = true;
            // The last hundreds entry is hidden. Every level draws at least one addend hundred, so
            // the list is never empty here.
            m_addendHundredArray[m_addendHundredArray.Count - 1].gameObject.SetActive(false);

            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
            }

            // A count of ten or more hundreds reopens input instead of ending the sum.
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

    private void MoveErrorObject()
    {
        // Shows the failure: the columns and units rise to y 2.5 and the walking path rises to
        // -5.6. Each error object drops to -6.5 plus the path's height, 0.5 higher when no tens
        // flowers exist. These tweens all take 0.5 s, and Finish runs after 1 s.
        m_currentTestIsCorrect = false;
        iTween.MoveTo(m_fixedParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
        iTween.MoveTo(m_removeParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));

        for (int i = 0; i < m_errorFlowerArray.Count; i++)
        {
            // In the ones stage, with fewer than three error objects, those named 1, 2, 11 or 12
            // are set 0.5 lower and raised by half their own height.
            if (m_errorFlowerArray.Count < 3 && m_clickNum == 1)
            {
                if (m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2" || m_errorFlowerArray[i].name == "11" || m_errorFlowerArray[i].name == "12")
                {
                    iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_errorFlowerArray[i].GetComponent<Renderer>().bounds.size.y / 2 + m_walkingPath.GetComponent<Renderer>().bounds.size.y - 0.5f, 
                        "easeType", "linear", "time", 0.5f));
                    continue;
                }
            }

            if (m_addendTenArray.Count != 0)
            {
                iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5f));
            }
            else
            {
                iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y + 0.5f, "easeType", "linear", "time", 0.5f));
            }
        }
        
        iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5f));
        iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "Finish", "onCompleteTarget", gameObject));
    }

    private void ShowFlowerButton()
    {
        // Completes a correctly answered column. The flying clones are destroyed, and the chosen
        // markers take the sum's colour: a colour child for ones and tens, and the coloured bunch
        // sprite for hundreds (m_clickNum 3).
        m_clickComposeButton = false;
        for (int i = 0; i < m_moveFlowerArray.Count; i++)
        {
            Destroy(m_moveFlowerArray[i]);
        }

        for (int i = 0; i < m_clickFlowerArray.Count; i++)
        {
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

        // After the ones column, the carried ten flower, if any, is coloured and ComposeHundred
        // appears from level 1 up. ComposeTen stops taking input, and the tens column's controls
        // replace the ones column's.
        if (m_clickNum == 1)
        {
            m_controlRodo = false;
            m_duringAnimation = false;
            if (m_addendTenArray.Count > m_addendTen[m_currentTest])
            {
                m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }
            if (m_currentLevel > 0)
            {
                m_composeHundred.SetActive(true);
            }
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
            // After the tens column, the carried bunch is coloured and the carried ten flower
            // destroyed. ComposeThousand appears from level 1 up, ComposeHundred stops taking
            // input, and the hundreds column's controls are shown.
            m_controlRodo = false;
            m_duringAnimation = false;
            if (m_addendHundredArray.Count > m_addendHundred[m_currentTest])
            {
                m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }
            if (m_addendTenArray.Count > m_addendTen[m_currentTest])
            {
                Destroy(m_addendTenArray[m_addendTenArray.Count - 1]);
            }
            m_ten.transform.Find("Up").gameObject.SetActive(false);
            m_ten.transform.Find("Down").gameObject.SetActive(false);
            if (m_currentLevel > 0)
            {
                m_composeThousand.SetActive(true);
            }
            m_ten.transform.Find("Up").gameObject.SetActive(false);
            m_ten.transform.Find("Down").gameObject.SetActive(false);
            m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
            m_composeHundred.GetComponent<OnMouseAction>().enabled = false;
            m_hundred.transform.Find("Up").gameObject.SetActive(true);
            m_hundred.transform.Find("Down").gameObject.SetActive(true);
            m_hundred.transform.Find("Zero").gameObject.SetActive(true);
            m_hundred.transform.Find("Flower").gameObject.SetActive(true);
        }
        else
        {
            // After the hundreds column the sum is complete. The scene rises as in
            // MoveErrorObject, and Finish runs when the walking path tween ends, with
            // m_currentTestIsCorrect still true from the last judge.
            if (ResourceManager.Instance.isTablet)
            {
                ChangeiOSConfirmButton(false);
            }
            m_hundred.transform.Find("Up").gameObject.SetActive(false);
            m_hundred.transform.Find("Down").gameObject.SetActive(false);
            iTween.MoveTo(m_fixedParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(m_removeParent, iTween.Hash("y", 2.5f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
        }
    }
}
