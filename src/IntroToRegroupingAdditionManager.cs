/*
 * Runs a place-value addition exercise with regrouping. Each of seven generated problems is drawn
 * as petals, flowers and bound flowers for ones, tens and hundreds. The player answers one column
 * at a time, starting from the ones, by picking how many items to keep and pressing a compose
 * button to carry ten pieces into the next column. MouseActions routes input either to a preview
 * (MouseEnter/MouseExit) or to a commit (MouseDown), and each commit goes to a judge that flies
 * cloned counters onto the picks. Judges chain through iTween oncomplete callbacks: a match leads
 * to ShowFlowerButton, a mismatch to MoveErrorObject and then Finish. While these chains run,
 * m_duringAnimation blocks input.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Per-problem objects live under two parents built in BuildSectionUI. m_fixedParent holds the
/// column boxes, line, plus sign, tips and compose buttons. m_removeParent holds every counter,
/// carried piece and flying clone. The walking path and the BG1 instance sit outside both parents,
/// so NewTest leaves them in place.
/// </summary>
public class IntroToRegroupingAdditionManager : SectionManager
{

    /// <summary>
    /// Instantiated on the first build only and reused by later problems; BuildSectionUI moves it
    /// back to y -7.5 because the end-of-problem tweens raise it to -5.6.
    /// </summary>
    private GameObject m_walkingPath;
    private GameObject m_walkingPathPrefab;

    /// <summary>
    /// Column boxes for hundreds, tens and ones. Each has TransparentUp and TransparentDown
    /// children that give its size and the tips position. Each also has Up, Down and Zero children
    /// and a Flower group whose items are named "1" to "20"; the player points at those items, and
    /// in the hundreds group they sit beside Nursery1 and Nursery2.
    /// </summary>
    private GameObject m_hundred;
    private GameObject m_hundredPrefab;
    
    private GameObject m_ten;
    private GameObject m_tenPrefab;
    
    private GameObject m_one;
    private GameObject m_onePrefab;

    private GameObject m_line;
    private GameObject m_linePrefab;
   
    private GameObject m_addSign;
    private GameObject m_addPrefab;

    /// <summary>
    /// Count label shown at the top-left of the active column's TransparentDown while an item is
    /// previewed; being parented to m_fixedParent, it is destroyed with each problem.
    /// </summary>
    private GameObject m_tips;
    private GameObject m_tipsPrefab;

    private GameObject m_fixedParent;
    /// <summary>
    /// Parent for every counter placed in BuildSectionUI and for the carried pieces and flying
    /// clones made later, so NewTest removes all of them with one Destroy.
    /// </summary>
    private GameObject m_removeParent;
    
    /// <summary>
    /// ComposeTen sits above the boundary between the tens and ones boxes, and ComposeHundred above
    /// the boundary between hundreds and tens. Pressing one hides the first ten items of the column
    /// below it and sends one new piece up and across into the next column.
    /// </summary>
    private GameObject m_composeThousand;
    private GameObject m_composeThousandPrefab;
    private GameObject m_composeTen;
    private GameObject m_composeTenPrefab;
    private GameObject m_composeHundred;
    private GameObject m_composeHundredPrefab;

    private GameObject m_iOSConfirmButton;

    /// <summary>
    /// m_currentTest indexes the generated problem arrays and advances only in Finish after a
    /// correct problem. m_maxTest sets the length of every per-problem array and is the denominator
    /// of the progress fraction.
    /// </summary>
    private int m_currentTest;
    private int m_maxTest = 7;
    /// <summary>
    /// Copied from GameController in InitGameVariables. Levels 0 and 1 use the tens and ones
    /// columns; level 2 and above add the hundreds column.
    /// </summary>
    private int m_currentLevel;

    /// <summary>
    /// Set true by a judge on a match and false on any mismatch. A mismatch always ends the problem
    /// through MoveErrorObject, so true in Finish means every answered column matched.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Input gate checked first in MouseActions. MouseDown, the mismatch branches, MoveErrorObject
    /// and Finish set it. OnIsClick, MoveComposeFloaer, ShowFlowerButton and NewTest clear it.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// Counters of the current problem, one list per column and row: addend lists fill the upper
    /// rows and augend lists the lower rows. A compose press appends the carried piece to
    /// m_addendTenArray or m_addendHundredArray, so Count minus the generated addend digit gives
    /// the number of carried pieces, 0 or 1, because each compose button deactivates itself when
    /// pressed.
    /// </summary>
    private List<GameObject> m_addendOneArray = new List<GameObject>();
    private List<GameObject> m_augendOneArray = new List<GameObject>();
    private List<GameObject> m_addendTenArray = new List<GameObject>();
    private List<GameObject> m_augendTenArray = new List<GameObject>();
    private List<GameObject> m_addendHundredArray = new List<GameObject>();
    private List<GameObject> m_augendHundredArray = new List<GameObject>();
    /// <summary>
    /// Items the player kept in the current column, in name order from 1, or from 11 after a
    /// compose press. A compose press made after a pick of ten or more drops the first ten, since
    /// the carried piece now stands for them.
    /// </summary>
    private List<GameObject> m_clickFlowerArray = new List<GameObject>();
    /// <summary>
    /// Clones of the current column's counters that fly onto the kept items; the indices hold all
    /// addend counters first, then all augend counters.
    /// </summary>
    private List<GameObject> m_moveFlowerArray = new List<GameObject>();
    /// <summary>
    /// Items left unmatched by a wrong answer; MoveErrorObject drops them onto the path and
    /// UpdatePlayerOnFailure reads their x positions.
    /// </summary>
    private List<GameObject> m_errorFlowerArray = new List<GameObject>();

    private GameObject m_flowerBindPrefab;
    private GameObject m_flowerPrefab;
    private GameObject m_petalPrefab;
    private int[] m_randomPetal;

    /// <summary>
    /// World-space width and height of each column's TransparentUp renderer, measured in
    /// BuildSectionUI before anything is moved; the layout of columns, counters and compose buttons
    /// is derived from them.
    /// </summary>
    private float m_hY;
    private float m_hX;
    private float m_tY;
    private float m_tX;
    private float m_oY;
    private float m_oX;
    
    /// <summary>
    /// Generated digit counts per problem index: addend arrays are the upper row and augend arrays
    /// the lower row of each column.
    /// </summary>
    private int[] m_addendOne;
    private int[] m_addendTen;
    private int[] m_addendHundred;

    private int[] m_augendOne;
    private int[] m_augendTen;
    private int[] m_augendHundred;
    
    /// <summary>
    /// Name of the colour child shown on every counter and highlighted item, one per problem.
    /// </summary>
    private string[] m_color;

    /// <summary>
    /// Tablet selections. m_clickObj is the item previewed by enter or down and committed by the
    /// confirm button; m_clickObj1 is a compose button being held, committed when it is released.
    /// </summary>
    private GameObject m_clickObj;
    private GameObject m_clickObj1;
    /// <summary>
    /// Number of columns answered in the current problem: 0 while choosing ones, 1 while choosing
    /// tens, 2 while choosing hundreds. It decides where the tips go, how items are coloured and
    /// which judge runs.
    /// </summary>
    private int m_clickNum;
    /// <summary>
    /// True from a compose press until ShowFlowerButton. While it is set, previews and picks cover
    /// items 11 to 20 instead of 1 to 20, because the first ten items have been folded into the
    /// carried piece.
    /// </summary>
    private bool m_clickComposeButton;

    /// <summary>
    /// Background prefabs: m_BK supplies the sprite for the scene's Background object, and m_BK1 is
    /// instantiated once above it.
    /// </summary>
    private GameObject m_BK;
    private GameObject m_BK1;

    // Use this for initialization
    void Start()
    {
        // Order matters here. The prefabs must be loaded before InitGameVariables reads the
        // background prefabs, and the problem arrays must exist before BuildSectionUI reads the
        // entry at m_currentTest.
        base.BuildCommonUI();

        LoadAssetBundle();

        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
    }

    protected override void LoadAssetBundle()
    {
        Font kFont = ResourceManager.Instance.defaultChineseFont;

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
        m_composeHundredPrefab = p_assetBundle.LoadAsset<GameObject>("ComposeHundred");
        m_composeTenPrefab = p_assetBundle.LoadAsset<GameObject>("Composeten");
        m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Tips");
        // The font and its material are set on the loaded Tips prefab itself, so every tips
        // instance made from it in BuildSectionUI already carries them.
        m_tipsPrefab.transform.Find("Text").GetComponent<TextMesh>().font = kFont;
        m_tipsPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = kFont.material;
        m_BK = p_assetBundle.LoadAsset<GameObject>("BG");
        m_BK1 = p_assetBundle.LoadAsset<GameObject>("BG1");

    }

    protected override void InitGameVariables()
    {
        // All m_maxTest problems are generated up front. Random.Range with int arguments excludes
        // the upper bound, so Range(0, 10) yields 0 to 9 and Range(1, 9) yields 1 to 8.
        m_currentLevel = GameController.Instance.currentLevel;

        m_addendOne = new int[m_maxTest];   
        m_addendTen = new int[m_maxTest];   
        m_addendHundred = new int[m_maxTest];

        m_augendOne = new int[m_maxTest];
        m_augendTen = new int[m_maxTest];
        m_augendHundred = new int[m_maxTest];
        
        m_color = new string[m_maxTest];
        
        int kCount = 0;

        for (int i = 0; i < m_maxTest; i++)
        {
            // Levels 2 and up: each ones digit is 0 to 9, so the ones may or may not regroup, and
            // the upper tens digit is 0 to 9. The lower tens digit and the hundreds depend on the
            // level.
            if (m_currentLevel > 1)
            {
                m_augendOne[i] = Random.Range(0, 10);
                m_addendOne[i] = Random.Range(0, 10);
                m_addendTen[i] = Random.Range(0, 10);
                
                // Level 2: the lower number has no tens and no hundreds, and the upper number has
                // 1 to 8 hundreds.
                if (m_currentLevel == 2)
                {
                    m_augendTen[i] = 0;
                    kCount = Random.Range(1, 9);
                    m_addendHundred[i] = kCount;
                    m_augendHundred[i] = 0;
                }
                else
                {
                    // Level 3 adds a random lower tens digit. Level 4 and above also split kCount
                    // between the two hundreds digits; for example, kCount 5 with an addend of 2
                    // gives an augend of 3. The hundreds therefore sum to 1 to 8, with at least
                    // one on the lower row.
                    if (m_currentLevel == 3)
                    {
                        m_augendTen[i] = Random.Range(0, 10);
                        kCount = Random.Range(1, 9);
                        m_addendHundred[i] = kCount;
                        m_augendHundred[i] = 0;
                    }
                    else
                    {
                        m_augendTen[i] = Random.Range(0, 10);
                        kCount = Random.Range(1, 9);
                        m_addendHundred[i] = Random.Range(0, (kCount));
                        m_augendHundred[i] = (kCount) - m_addendHundred[i];
                    }
                }

                // A problem equal in every digit to the one just before it is rerolled by stepping
                // i back; only adjacent problems are compared. The colour switch below still runs
                // for the stepped-back index, so that earlier problem gets a new colour.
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
                // Levels 0 and 1 always regroup the ones. Both digits are 1 to 9, and a sum below
                // ten is mirrored to 10 minus each digit, giving 20 minus the old sum. For
                // example, 3 and 4 (sum 7) become 7 and 6 (sum 13).
                m_augendOne[i] = Random.Range(1, 10);
                m_addendOne[i] = Random.Range(1, 10);

                if (m_augendOne[i] + m_addendOne[i] < 10)
                {
                    m_augendOne[i] = 10 - m_augendOne[i];
                    m_addendOne[i] = 10 - m_addendOne[i];
                }

                // kCount is the tens total, 1 to 8. Level 0 puts all of it on the upper row. Level
                // 1 splits it; for example, kCount 6 with an addend of 4 gives an augend of 2, so
                // the lower tens digit is at least 1.
                kCount = Random.Range(1, 9);

                if (m_currentLevel == 0)
                {
                    m_addendTen[i] = kCount;
                    m_augendTen[i] = 0;
                }
                else
                {
                    m_addendTen[i] = Random.Range(0, (kCount));
                    m_augendTen[i] = (kCount) - m_addendTen[i];
                }

                if (i > 0)
                {
                    if (m_augendOne[i] == m_augendOne[i - 1] && m_addendOne[i] == m_addendOne[i - 1] && m_augendTen[i] == m_augendTen[i - 1] && m_addendTen[i] == m_addendTen[i - 1])
                    {
                        i--;
                    }
                }
            }

            // Range(0, 5) yields 0 to 4, choosing one of five colour names for this problem.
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

        // Swaps the sprite of the scene's Background object and adds the BG1 instance at y 5.6.
        // Neither belongs to a per-problem parent, so both stay for the whole session.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;

        GameObject kClone = Instantiate(m_BK1);
        kClone.transform.position = new Vector3(0, 5.6f, 0);
    }

    protected override void BuildSectionUI()
    {
        // The path is created on the first build only; later builds move it back down because the
        // end-of-problem tweens raise it.
        if (!m_walkingPath)
        {
            m_walkingPath = Instantiate(m_walkingPathPrefab);
        }
        else
        {
            m_walkingPath.transform.position = new Vector3(0, -7.5f, 0);
        }

        // A fresh parent for the static layout. It sits at the origin while its children are
        // positioned and parented, so their world positions carry over, and it is moved as a whole
        // afterwards.
        m_fixedParent = new GameObject("Parent");

        // The hundreds box starts with both nursery markers hidden; a hundreds preview reveals
        // them when it reaches item 10 or item 20.
        m_hundred = Instantiate(m_hundredPrefab);
        m_hundred.transform.Find("Flower").Find("Nursery1").gameObject.SetActive(false);
        m_hundred.transform.Find("Flower").Find("Nursery2").gameObject.SetActive(false);
        
        m_ten = Instantiate(m_tenPrefab);

        // Only the ones column starts open for answering; ShowFlowerButton later switches these
        // children off here and on in the next column.
        m_one = Instantiate(m_onePrefab);
        m_one.transform.Find("Up").gameObject.SetActive(true);
        m_one.transform.Find("Down").gameObject.SetActive(true);
        m_one.transform.Find("Zero").gameObject.SetActive(true);
        m_one.transform.Find("Flower").gameObject.SetActive(true);

        // Sizes are read from the renderer bounds while the boxes are still at their prefab
        // positions, before the layout below moves them.
        m_hY = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
        m_hX = m_hundred.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
        
        m_tY = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
        m_tX = m_ten.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
        
        m_oY = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.y;
        m_oX = m_one.transform.Find("TransparentUp").GetComponent<Renderer>().bounds.size.x;
        
        // The columns are laid side by side, edge to edge. Each centre is half the left box's
        // width plus half its own width to the right of the previous centre.
        m_hundred.transform.position = new Vector3(0, -0.35f, 0);
        m_ten.transform.position = new Vector3(m_hundred.transform.position.x + (m_hX / 2) + (m_tX / 2), -0.35f, 0);
        m_one.transform.position = new Vector3(m_ten.transform.position.x + (m_tX / 2) + (m_oX / 2), -0.35f, 0);

        m_hundred.transform.SetParent(m_fixedParent.transform);
        m_ten.transform.SetParent(m_fixedParent.transform);
        m_one.transform.SetParent(m_fixedParent.transform);

        m_line = Instantiate(m_linePrefab);
        m_addSign = Instantiate(m_addPrefab);

        // The line's height is the midpoint of the gap between the bottom edge of the ones
        // TransparentUp and the top edge of its TransparentDown. For example, a bottom edge at 1.0
        // and a top edge at 0.0 give 0.5.
        float k_linePosY = (m_one.transform.Find("TransparentUp").position.y - (m_oY / 2)) - ((m_one.transform.Find("TransparentUp").position.y - m_one.transform.Find("TransparentDown").position.y - (m_oY / 2) - (m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2)) / 2);

        // Levels 0 and 1 hide the hundreds box and shift the parent so the tens and ones pair
        // straddles x 0: with every width w, tens lands at -w/2 and ones at w/2. With three
        // columns the other shift puts hundreds at -w, tens at 0 and ones at w.
        if (m_currentLevel < 2)
        {
            m_hundred.SetActive(false);

            m_fixedParent.transform.position = new Vector3((-m_hX / 2) - (m_tX / 2) - (m_oX / 2), 0, 0);
            
            // The line is scaled wider for three columns, and its x is set below to the right edge
            // of the ones box. The plus sign goes 0.5 left of the leftmost visible column and 1
            // above the line.
            m_line.transform.localScale = new Vector3(1.6f, 1, 1);
            m_addSign.transform.position = new Vector3(m_ten.transform.position.x - (m_tX / 2) - 0.5f, k_linePosY + 1f, 0);
        }
        else
        {
            m_fixedParent.transform.position = new Vector3((-m_tX / 2) - (m_oX / 2), 0, 0);
            
            m_line.transform.localScale = new Vector3(2.35f, 1, 1);
            m_addSign.transform.position = new Vector3(m_hundred.transform.position.x - (m_hX / 2) - 0.5f, k_linePosY + 1f, 0);
        }

        m_line.transform.position = new Vector3(m_one.transform.position.x + (m_oX / 2), k_linePosY, 0);

        m_line.transform.SetParent(m_fixedParent.transform);
        m_addSign.transform.SetParent(m_fixedParent.transform);

        m_tips = Instantiate(m_tipsPrefab);
        m_tips.transform.SetParent(m_fixedParent.transform);
        m_tips.SetActive(false);
        
        // ComposeTen is clickable at every level. It sits 0.1 above the top edge of the ones
        // TransparentUp, centred on the boundary between tens and ones.
        m_composeTen = Instantiate(m_composeTenPrefab);
        m_composeTen.name = "ComposeTen";
        m_composeTen.AddComponent<BoxCollider2D>();
        m_composeTen.AddComponent<OnMouseAction>();
        m_composeTen.transform.position = new Vector3(m_one.transform.position.x - (m_oX / 2), m_one.transform.Find("TransparentUp").position.y + (m_oY / 2) + m_composeTen.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0);
        m_composeTen.transform.SetParent(m_fixedParent.transform);

        m_composeHundred = Instantiate(m_composeHundredPrefab);
        m_composeHundred.name = "ComposeHundred";
        // ComposeHundred gets a collider and mouse handler only from level 2. It is created
        // inactive, and ShowFlowerButton activates it after the ones column, so at levels 0 and 1
        // it is shown but cannot be clicked.
        if (m_currentLevel > 1)
        {
            m_composeHundred.AddComponent<BoxCollider2D>();
            m_composeHundred.AddComponent<OnMouseAction>();
        }
        m_composeHundred.transform.position = new Vector3(m_ten.transform.position.x - (m_tX / 2), m_ten.transform.Find("TransparentUp").position.y + (m_tY / 2) + m_composeHundred.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0);
        m_composeHundred.transform.SetParent(m_fixedParent.transform);
        m_composeHundred.SetActive(false);
        
        m_composeThousand = Instantiate(m_composeThousandPrefab);
        m_composeThousand.name = "ComposeThousand";
        m_composeThousand.transform.position = new Vector3(m_hundred.transform.position.x - (m_hX / 2), m_hundred.transform.Find("TransparentUp").position.y + (m_hY / 2) + m_composeThousand.GetComponent<Renderer>().bounds.size.y / 2 + 0.1f, 0);
        m_composeThousand.transform.SetParent(m_fixedParent.transform);
        m_composeThousand.SetActive(false);

        // The parent drops to y -0.5 before any counter is placed. Counters read the column
        // positions in world space, so they line up with the shifted boxes.
        m_fixedParent.transform.position = new Vector3(m_fixedParent.transform.position.x, -0.5f, 0);

        // Counters go under m_removeParent, not m_fixedParent, so the end-of-problem tweens can
        // lift the two groups to different heights.
        m_removeParent = new GameObject("RemoveObj");
        GameObject kClone;

        // Upper-row petals fill five per row from the top-left of TransparentUp. The column step
        // is oX/6, the row step oY/8, and the first row starts oY/8 below the top edge. For
        // example, i = 7 is row 1, column 2.
        for(int i=0; i<m_addendOne[m_currentTest]; i++)
        {
            kClone = Instantiate(m_petalPrefab);
            
            float k_posY = m_one.transform.Find("TransparentUp").position.y + (m_oY / 2) - (m_oY / 2 / 2 / 2) - (((m_oY / 2) / 2 / 2) * (i / 5)) - kClone.GetComponent<Renderer>().bounds.size.y / 2;
            float k_posX = m_one.transform.Find("TransparentUp").position.x - (m_oX / 2) + (((m_oX / 2) / 2 / 1.5f) * (i % 5)) + kClone.GetComponent<Renderer>().bounds.size.x / 2;
            
            kClone.transform.position = new Vector3(k_posX, k_posY, 0);
            kClone.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            
            m_addendOneArray.Add(kClone);
            kClone.transform.SetParent(m_removeParent.transform);
        }

        // Lower-row petals use the same grid, but start oY/8 below the centre of TransparentUp
        // instead of its top edge.
        for(int i=0; i<m_augendOne[m_currentTest]; i++)
        {
            kClone = Instantiate(m_petalPrefab);

            float k_posY = m_one.transform.Find("TransparentUp").position.y - (m_oY / 2 / 2 / 2) - (((m_oY / 2) / 2 / 2) * (i / 5)) - kClone.GetComponent<Renderer>().bounds.size.y / 2;
            float k_posX = m_one.transform.Find("TransparentUp").position.x - (m_oX / 2) + (((m_oX / 2) / 2 / 1.5f) * (i % 5)) + kClone.GetComponent<Renderer>().bounds.size.x / 2;

            kClone.transform.position = new Vector3(k_posX, k_posY, 0);
            kClone.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

            m_augendOneArray.Add(kClone);
            kClone.transform.SetParent(m_removeParent.transform);
        }

        // Tens flowers fill three per row. The column step is tX/3 - 0.15 and the row step tY/6 -
        // 0.15; the first flower is inset tX/6 + 0.15 from the left and tY/12 + 0.15 from the top.
        // For example, i = 4 is row 1, column 1.
        for (int i = 0; i < m_addendTen[m_currentTest]; i++)
        {
            kClone = Instantiate(m_flowerPrefab);
            
            float k_posY = m_ten.transform.Find("TransparentUp").position.y + (m_tY / 2) - ((m_tY / 2 / 3 / 2) + 0.15f) - (((m_tY / 2 / 3) - 0.15f) * (i / 3));
            float k_posX = m_ten.transform.Find("TransparentUp").position.x - (m_tX / 2) + ((m_tX / 3 / 2) + 0.15f) + (((m_tX / 3) - 0.15f) * (i % 3));
            
            kClone.transform.position = new Vector3(k_posX, k_posY, 0);
            kClone.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            
            m_addendTenArray.Add(kClone);
            kClone.transform.SetParent(m_removeParent.transform);
        }

        // Lower tens flowers use the same grid, but their first row is measured from the centre of
        // TransparentUp rather than its top edge.
        for (int i = 0; i < m_augendTen[m_currentTest]; i++)
        {
            kClone = Instantiate(m_flowerPrefab);

            float k_posY = m_ten.transform.Find("TransparentUp").position.y - ((m_tY / 2 / 3 / 2) + 0.15f) - (((m_tY / 2 / 3) - 0.15f) * (i / 3));
            float k_posX = m_ten.transform.Find("TransparentUp").position.x - (m_tX / 2) + ((m_tX / 3 / 2) + 0.15f) + (((m_tX / 3) - 0.15f) * (i % 3));

            kClone.transform.position = new Vector3(k_posX, k_posY, 0);
            kClone.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

            m_augendTenArray.Add(kClone);
            kClone.transform.SetParent(m_removeParent.transform);
        }

        // Hundreds counters exist only from level 2. They use the tens grid scaled by the hundreds
        // box size, each raised a further 0.2.
        if (m_currentLevel > 1)
        {
            for (int i = 0; i < m_addendHundred[m_currentTest]; i++)
            {
                kClone = Instantiate(m_flowerBindPrefab);

                float k_posY = m_hundred.transform.Find("TransparentUp").position.y + (m_hY / 2) - ((m_hY / 2 / 3 / 2) + 0.15f) - (((m_hY / 2 / 3) - 0.15f) * (i / 3));
                float k_posX = m_hundred.transform.Find("TransparentUp").position.x - (m_hX / 2) + ((m_hX / 3 / 2) + 0.15f) + (((m_hX / 3) - 0.15f) * (i % 3));

                kClone.transform.position = new Vector3(k_posX, k_posY + 0.2f, 0);
                kClone.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

                m_addendHundredArray.Add(kClone);
                kClone.transform.SetParent(m_removeParent.transform);
            }

            for (int i = 0; i < m_augendHundred[m_currentTest]; i++)
            {
                kClone = Instantiate(m_flowerBindPrefab);

                float k_posY = m_hundred.transform.Find("TransparentUp").position.y - ((m_hY / 2 / 3 / 2) + 0.15f) - (((m_hY / 2 / 3) - 0.15f) * (i / 3));
                float k_posX = m_hundred.transform.Find("TransparentUp").position.x - (m_hX / 2) + ((m_hX / 3 / 2) + 0.15f) + (((m_hX / 3) - 0.15f) * (i % 3));

                kClone.transform.position = new Vector3(k_posX, k_posY + 0.2f, 0);
                kClone.transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);

                m_augendHundredArray.Add(kClone);
                kClone.transform.SetParent(m_removeParent.transform);
            }
        }

        // The per-problem answer state is reset here, so a rebuild through NewTest needs no
        // separate reset.
        m_clickNum = 0;
        m_clickComposeButton = false;

        m_clickObj = null;
        m_clickObj1 = null;

        // On tablets the confirm button starts hidden; MouseActions shows it once an item is
        // previewed.
        if (ResourceManager.Instance.isTablet)
        {
            base.ChangeiOSConfirmButton(false);
        }

        p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1);
        p_player.transform.position = new Vector3(-9, -6.2f, 0);
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // While any animation chain runs, every event is dropped, including presses on the redo
        // button, and the base handler does not see them.
        if(m_duringAnimation)
        {
            return;
        }
        
        // p_blocked is checked only after the base handler has seen the event.
        base.MouseActions(sender, eventString);

        if(p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Events from status bar children go no further than the redo check above.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // Tablets separate preview from commit. A compose button highlights on down, cancels on
        // exit and fires on up; any other object is previewed on enter or down and committed
        // through the confirm button.
        if (ResourceManager.Instance.isTablet)
        {
            if (sender != p_iOSConfirmButton)
            {
                if (sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand)
                {
                    if (eventString == "down")
                    {
                        // A new press first un-highlights the compose button held before, so only
                        // one is lit at a time.
                        if (m_clickObj1)
                        {
                            MouseExit(m_clickObj1);
                        }
                        m_clickObj1 = sender;
                        MouseEnter(sender);
                    }

                    if ((eventString == "exit") && m_clickObj1 && (sender == m_clickObj1))
                    {
                        MouseExit(m_clickObj1);
                        m_clickObj1 = null;
                    }

                    // Releasing commits the held compose button and forgets it.
                    if (eventString == "up" && m_clickObj1)
                    {
                        MouseDown(m_clickObj1);
                        m_clickObj1 = null;
                    }
                }
                else
                {
                    // Previewing a new item first clears the old preview. MouseExit undoes the
                    // highlight range given by that item's name.
                    if (eventString == "enter" || eventString == "down")
                    {
                        if (m_clickObj)
                        {
                            MouseExit(m_clickObj);
                        }
                        m_clickObj = sender;

                        MouseEnter(m_clickObj);
                        base.ChangeiOSConfirmButton(true);
                    }
                }
            }

            // Confirm commits the previewed item and hides itself until the next preview.
            if (eventString == "down" && sender == p_iOSConfirmButton && m_clickObj)
            {
                MouseDown(m_clickObj);
                m_clickObj = null;

                base.ChangeiOSConfirmButton(false);
            }
        }
        else
        {
            // With a mouse, hovering previews and pressing commits directly, with no confirm step.
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }

            if (eventString == "exit")
            {
                MouseExit(sender);
            }

            if (eventString == "down")
            {
                MouseDown(sender);
            }
        }
    }

    /// <summary>
    /// Shows a preview without changing any answer state. Compose buttons light their Enter child,
    /// and a Zero item shows 0. A numbered item N lights items kNum to N of its group and shows
    /// their count. Every other sender's name must parse as an integer, and its siblings must be
    /// named by number.
    /// </summary>
    private void MouseEnter(GameObject sender)
    {
        if (sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand)
        {
            sender.transform.Find("Enter").gameObject.SetActive(true);
        }
        else
        {
            m_tips.SetActive(true);

            // The tip's top-left corner is aligned with the top-left corner of the current
            // column's TransparentDown. Its centre is half its width right of that box's left edge
            // and half its height below its top edge.
            if (m_clickNum == 0)
            {
                m_tips.transform.position = new Vector3(m_one.transform.Find("TransparentDown").position.x - m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x /2 + m_tips.GetComponent<Renderer>().bounds.size.x/2 , m_one.transform.Find("TransparentDown").position.y + m_one.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2 , 0);
            }
            if (m_clickNum == 1)
            {
                m_tips.transform.position = new Vector3(m_ten.transform.Find("TransparentDown").position.x - m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, m_ten.transform.Find("TransparentDown").position.y + m_ten.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2, 0);
            }
            if (m_clickNum == 2)
            {
                m_tips.transform.position = new Vector3(m_hundred.transform.Find("TransparentDown").position.x - m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.x / 2 + m_tips.GetComponent<Renderer>().bounds.size.x / 2, m_hundred.transform.Find("TransparentDown").position.y + m_hundred.transform.Find("TransparentDown").GetComponent<Renderer>().bounds.size.y / 2 - m_tips.GetComponent<Renderer>().bounds.size.y / 2, 0);
            }
            
            if (sender.name == "Zero")
            {
                sender.transform.Find("Enter").gameObject.SetActive(true);
                m_tips.SetActive(true);
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = "0";
                
                return;
            }

            // After a compose press the first ten items are already folded into the carry, so the
            // preview starts at 11.
            int kNum = 1;

            if (m_clickComposeButton)
            {
                kNum = 11;
            }

            for (int i = kNum; i <= int.Parse(sender.name); i++)
            {
                // Ones and tens items are lit by activating their colour child. Hundreds items
                // swap to the coloured bind sprite and reveal Nursery1 at item 10 and Nursery2 at
                // item 20 when those markers exist.
                if (m_clickNum < 2)
                {
                    sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(true);
                }
                else
                {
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

            // After a compose press the label counts only items past ten, N % 10, with 20 giving 0
            // and shown as 10. For example, N = 14 shows 4.
            if (m_clickComposeButton)
            {
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text    = (int.Parse(sender.name) % 10).ToString();
                if ((int.Parse(sender.name) % 10) == 0)
                {
                    m_tips.transform.Find("Text").GetComponent<TextMesh>().text = 10.ToString();
                }
            }
            else
            {
                m_tips.transform.Find("Text").GetComponent<TextMesh>().text = sender.name;
            }
        }
    }

    /// <summary>
    /// Undoes MouseEnter over the same range, which depends on m_clickNum and m_clickComposeButton,
    /// so those must not change between the enter and exit of one item.
    /// </summary>
    private void MouseExit(GameObject sender)
    {
        if (sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand || sender.name == "Zero")
        {
            sender.transform.Find("Enter").gameObject.SetActive(false);
        }
        else
        {
            int kNum = 1;

            if (m_clickComposeButton)
            {
                kNum = 11;
            }

            for (int i = kNum; i <= int.Parse(sender.name); i++)
            {
                if (m_clickNum < 2)
                {
                    sender.transform.parent.Find(i.ToString()).Find(m_color[m_currentTest]).gameObject.SetActive(false);
                }
                else
                {
                    sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;

                    // A nursery marker hides when the cleared range includes an item below its
                    // threshold. Clearing from item 1 hides both markers; clearing from item 11
                    // hides only Nursery2.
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

    /// <summary>
    /// Commits a press. The input gate closes here, and later callbacks or NewTest reopen it.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        m_duringAnimation = true;

        if (sender == m_composeHundred || sender == m_composeTen || sender == m_composeThousand || sender.name == "Zero")
        {
            // A pressed compose button hides and disables itself. It then switches previews and
            // picks to items 11 to 20 through m_clickComposeButton.
            if (sender.name != "Zero")
            {
                sender.transform.Find("Enter").gameObject.SetActive(false);
                sender.SetActive(false);

                m_clickComposeButton = true;
                m_tips.SetActive(false);
            }

            // Folds ten ones into a ten. Items 1 to 10 of the ones group are hidden, and a new
            // flower at the ones box's pos marker is appended to m_addendTenArray as the carry. It
            // is coloured now only if the ones digit is already answered; otherwise
            // ShowFlowerButton colours it.
            if (sender.name == "ComposeTen")
            {
                base.ChangeiOSConfirmButton(false);
                for (int i = 1; i <= 10; i++)
                {
                    m_one.transform.Find("Flower").Find(i.ToString()).gameObject.SetActive(false);
                }
                
                m_addendTenArray.Add(Instantiate(m_flowerPrefab));
                m_addendTenArray[m_addendTenArray.Count - 1].transform.position = m_one.transform.Find("pos").position;
                m_addendTenArray[m_addendTenArray.Count - 1].transform.localScale = new Vector3(0.4f, 0.4f, 0);
                m_addendTenArray[m_addendTenArray.Count - 1].transform.SetParent(m_removeParent.transform);
                
                if (m_clickNum == 1)
                {
                    m_addendTenArray[m_addendTenArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
                }

                // If the ones were picked first with ten or more kept, the first ten kept items
                // leave the list because the carry stands for them. A pick of 15, for example,
                // leaves items 11 to 15.
                if (m_clickFlowerArray.Count >= 10)
                {
                    for (int i = 0; i < 10; i++)
                    {
                        m_clickFlowerArray.Remove(m_clickFlowerArray[0]);
                    }
                }

                // The carry rises to the button's height in 0.5 s, then MoveComposeFloaer slides
                // it across. iTween calls that method by name on this object and passes the button
                // name.
                iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1], iTween.Hash("y", sender.transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
            }
            else if (sender.name == "ComposeHundred")
            {
                // Folds ten tens into a hundred. A bind flower appears at the tens box's Down
                // marker, scale 0.6, and is coloured now only if the tens digit is already
                // answered.
                base.ChangeiOSConfirmButton(false);
                for (int i = 1; i <= 10; i++)
                {
                    m_ten.transform.Find("Flower").Find(i.ToString()).gameObject.SetActive(false);
                }

                m_addendHundredArray.Add(Instantiate(m_flowerBindPrefab));
                m_addendHundredArray[m_addendHundredArray.Count - 1].transform.position = m_ten.transform.Find("Down").position;
                m_addendHundredArray[m_addendHundredArray.Count - 1].transform.localScale = new Vector3(0.6f, 0.6f, 0);
                m_addendHundredArray[m_addendHundredArray.Count - 1].transform.SetParent(m_removeParent.transform);
                
                if (m_clickNum == 2)
                {
                    m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
                }

                if (m_clickFlowerArray.Count >= 10)
                {
                    for (int i = 0; i < 10; i++)
                    {
                        m_clickFlowerArray.Remove(m_clickFlowerArray[0]);
                    }
                }

                iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("y", sender.transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveComposeFloaer", "onCompleteTarget", this.gameObject, "oncompleteparams", sender.name));
            }
            else if (sender.name == "ComposeThousand")
            {
            }
            else if (sender.name == "Zero")
            {
                // Zero answers the current column with nothing kept. Its collider and handler are
                // removed, the column's item group is hidden, and the judge for that column runs
                // with no new items added to m_clickFlowerArray.
                m_tips.SetActive(false);
                m_clickNum += 1;
                Destroy(sender.GetComponent<BoxCollider2D>());
                Destroy(sender.GetComponent<OnMouseAction>());

                // m_clickNum has just been incremented, so 1 means the ones column was answered, 2
                // the tens column, and anything else the hundreds column.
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
        else
        {
            // A numbered item N answers the column. Zero is hidden, items past N in the range are
            // destroyed, and items up to N lose their mouse handler and collider and join
            // m_clickFlowerArray in order.
            m_tips.SetActive(false);
            m_clickNum += 1;
            
            sender.transform.parent.parent.Find("Zero").gameObject.SetActive(false);
            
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
                        // Each item has either a BoxCollider2D or a PolygonCollider2D; whichever
                        // exists is removed, so the kept item stops receiving input.
                        if (!sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>())
                        {
                            Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>());
                        }
                        else
                        {
                            Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>());
                        }
                        m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
                    }
                }
            }
            else
            {
                // Without a compose press the range is 1 to 20; a pick of 13 keeps items 1 to 13
                // and destroys 14 to 20.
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
                            Destroy(sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>());
                        }
                        m_clickFlowerArray.Add(sender.transform.parent.Find(i.ToString()).gameObject);
                    }
                }
            }
           
            // Kept items lose their colour until a match recolours them in ShowFlowerButton, or
            // MoveMoreClick or MoveLessClick recolours the matched ones. m_clickNum is already
            // incremented here, so the threshold is 2 rather than the 1 used by the previews.
            for (int i = 0; i < m_clickFlowerArray.Count; i++)
            {
                if (m_clickNum <= 2)
                {
                    m_clickFlowerArray[i].transform.Find(m_color[m_currentTest]).gameObject.SetActive(false);
                }
                else
                {
                    m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.GetComponent<SpriteRenderer>().sprite;
                }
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
    
    /// <summary>
    /// Rebuilds the same problem, because m_currentTest is not advanced. The correctness flag is
    /// cleared so the retry starts fresh.
    /// </summary>
    private void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet)
        {
            base.ChangeiOSConfirmButton(false);
        }
        
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Destroying the two parents removes every box, button, tip, counter and clone of the problem
    /// at once. Unity removes them at the end of the frame, while the new layout is built
    /// immediately. The lists are emptied before BuildSectionUI refills them for m_currentTest, and
    /// the input gate opens only after the rebuild.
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

        BuildSectionUI();

        m_duringAnimation = false;
    }

    void UpdatePlayerOnFailure()
    {
        // This Manager Class has is position calculated, so we are just resetting the player position here
        // based on what we need. hWe also have to call the parent class' version of this function
        // afterwards to ensure that it resets it's position also.
        Vector3 kNewPos = p_beaconMiddle.transform.position;
        // kNewPos.x first takes the x of the first error item. It then takes the x of any later
        // item that lies left of the item just before it, so the last such item wins. For example,
        // xs 2, 1, 3, 0 give 0, and xs 1, 2, 3 give 1. With no error items, the beacon keeps its
        // x.
        for (int i = 0; i < m_errorFlowerArray.Count; i++)
        {
            if (i == 0)
            {
                kNewPos.x = m_errorFlowerArray[i].transform.position.x;
            }
            else if (m_errorFlowerArray[i].transform.position.x < m_errorFlowerArray[i - 1].transform.position.x)
            {
                kNewPos.x = m_errorFlowerArray[i].transform.position.x;
            }
        }
        p_beaconMiddle.transform.position = kNewPos;

        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Ends a problem after the tween chains have run. The input gate stays closed, and the player
    /// is placed at x -9, at the path's y plus the path's full height.
    /// </summary>
    void Finish()
    {
        m_duringAnimation = true;
        p_player.transform.position = new Vector3(-9f, m_walkingPath.transform.position.y + m_walkingPath.GetComponent<Renderer>().bounds.size.y, 0);
        if (m_currentTestIsCorrect)
        {
            m_currentTest += 1;

            // Progress is the number of solved problems over m_maxTest; the third correct problem,
            // for example, reports 3/7, about 0.43.
            float kPercent = (float)m_currentTest / (float)m_maxTest;

            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(kPercent);
        }
        else
        {
            // On failure m_currentTest is not advanced, so the problem index stays on the one just
            // failed.
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Second half of a compose press, called with the button's name. The gate opens here, so input
    /// is allowed during the 0.1 s slide.
    /// </summary>
    private void MoveComposeFloaer(string str)
    {
        m_duringAnimation = false;

        // The ten carry slides to the centre of the tens column. If the ones were already answered
        // and matched, a 0.1 s timer then runs ShowFlowerButton; otherwise the carry waits, and
        // ClickOneJudge counts it later.
        if (str == m_composeTen.name)
        {
            iTween.MoveTo(m_addendTenArray[m_addendTenArray.Count - 1], iTween.Hash("x", m_ten.transform.position.x, "easeType", "linear", "time", 0.1f));
            if (m_clickNum == 1)
            {
                // MoveTo on this object with only a time acts as a delay before the named
                // callback.
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.1f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
            }
        }
        else if (str == m_composeHundred.name)
        {
            // The hundred carry slides to the centre of the hundreds column and shrinks to 0.3
            // while it moves.
            iTween.MoveTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("x", m_hundred.transform.position.x, "easeType", "linear", "time", 0.1f));
            iTween.ScaleTo(m_addendHundredArray[m_addendHundredArray.Count - 1], iTween.Hash("x", 0.3f, "y", 0.3f, "easeType", "linear", "time", 0.1f));
            if(m_clickNum == 2)
            {
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.1f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
            }
        }
    }
    
    /// <summary>
    /// Judges the ones answer. The answered total is carried tens × 10 plus the kept items; the
    /// present total is the upper plus lower ones petals. Each petal's root sprite is hidden and
    /// the petal is cloned before its colour child is faded to 40 percent alpha, so the clone keeps
    /// full colour while a faint copy stays in place. m_moveFlowerArray is empty on entry, so index
    /// i in the first loop is the clone just added.
    /// </summary>
    private void ClickOneJudge()
    {
        for (int i = 0; i < m_addendOneArray.Count; i++)
        {
            m_addendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
            m_moveFlowerArray.Add(Instantiate(m_addendOneArray[i]));
            m_addendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
            m_moveFlowerArray[i].transform.SetParent(m_removeParent.transform);
        }
        for (int i = 0; i < m_augendOneArray.Count; i++)
        {
            m_augendOneArray[i].GetComponent<SpriteRenderer>().enabled = false;
            m_moveFlowerArray.Add(Instantiate(m_augendOneArray[i]));
            m_augendOneArray[i].transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.4f);
            m_moveFlowerArray[m_moveFlowerArray.Count - 1].transform.SetParent(m_removeParent.transform);
        }
        
        // Too few answered. With 8 + 7 = 15 petals, one carry and 3 kept items, the answer is 13:
        // clones 0 to 9 fly to the carry's Pos1 to Pos10, clones 10 to 12 to the kept items, and
        // clones 13 and 14 become errors.
        if (((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count) < m_moveFlowerArray.Count)
        {
            m_currentTestIsCorrect = false;
            
            m_duringAnimation = true;
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                if (i < ((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count))
                {
                    // The carry count is 0 or 1 here. With a carry, the first ten clones fill its
                    // Pos slots, and later clones are offset by ten into the kept items.
                    if ((m_addendTenArray.Count - m_addendTen[m_currentTest]) == 1 && (i < 10))
                    {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).position.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.24f, "y", 0.24f, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).eulerAngles.z, "easeType", "linear", "time", 0.5f));
                    }
                    else if ((m_addendTenArray.Count - m_addendTen[m_currentTest]) == 1)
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

            // After 1 s, MoveErrorObject drops the errors and then leads to Finish.
            iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
        }
        else if (((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count) > m_moveFlowerArray.Count)
        {
            // Too many answered. The loop runs over the answered total and marks as errors the
            // kept items, or the carry, that no petal reaches.
            m_currentTestIsCorrect = false;
            
            m_duringAnimation = true;
            for (int i = 0; i < ((m_addendTenArray.Count - m_addendTen[m_currentTest]) * 10 + m_clickFlowerArray.Count); i++)
            {
                if ((m_addendTenArray.Count - m_addendTen[m_currentTest]) == 1)
                {
                    // With a carry but fewer than ten petals, the carry itself is an error. Petals
                    // fill the kept items first, and the rest sit in carry slots and are errors
                    // too. For example, with 6 petals and 2 kept, petals 0 and 1 go to kept items
                    // and petals 2 to 5 go to Pos3 to Pos6. Kept items past the last petal become
                    // errors.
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
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.24f, "y", 0.24f, "easeType", "linear", "time", 0.5f));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).eulerAngles.z, "easeType", "linear", "time", 0.5f));
                            m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                        }
                        else if (i < m_clickFlowerArray.Count)
                        {
                            m_errorFlowerArray.Add(m_clickFlowerArray[i]);
                        }
                    }
                    else 
                    {
                        // With ten or more petals, the first ten fill the carry and the rest fill
                        // the kept items from index 0. For example, 12 petals with 4 kept gives an
                        // answer of 14: petals 10 and 11 reach kept items 0 and 1, and kept items
                        // 2 and 3 are errors.
                        if (i < m_moveFlowerArray.Count)
                        {
                            if (i < 10)
                            {   
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).position.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.24f, "y", 0.24f, "easeType", "linear", "time", 0.5f));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendTenArray[m_addendTenArray.Count - 1].transform.Find("Pos" + (i + 1)).eulerAngles.z, "easeType", "linear", "time", 0.5f));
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
                    // Without a carry, petal i goes to kept item i, and kept items with no petal
                    // are errors.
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

            iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
        }
        else
        {
            // On a match, the first ten petals of a carry gather on the carry flower at scale 0.35
            // and turn in -36 degree steps, so the ten of them cover a full circle. The rest land
            // on the kept items from index 0.
            m_currentTestIsCorrect = true;
            
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                if (i < 10 && (m_addendTenArray.Count - m_addendTen[m_currentTest]) == 1)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.x, "y", m_addendTenArray[m_addendTenArray.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.35f, "y", 0.35f, "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", i * (-36), "easeType", "linear", "time", 0.5f));
                }
                else if ((m_addendTenArray.Count - m_addendTen[m_currentTest]) == 1)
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

            // Fewer than ten kept items means the column is done. Ten or more means a compose
            // press is still owed, so OnIsClick only reopens input, and the ComposeTen press
            // finishes the step through MoveComposeFloaer.
            if (m_clickFlowerArray.Count < 10)
            {
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "OnIsClick", "onCompleteTarget", this.gameObject));
            }
        }
    }

    /// <summary>
    /// Applies the ClickOneJudge rules one column up, comparing tens flowers with carried hundreds
    /// × 10 plus kept items. m_addendTenArray includes any ten carried from the ones, so 4 + 5 tens
    /// plus that carry count as 10 pieces. Carry slots use scale 0.15, and on a match the carried
    /// flowers go to the Pos slots rather than the carry's centre.
    /// </summary>
    private void ClickTenJudge()
    {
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
        

        // Too few answered: clones past the answered total become errors, and the rest fill the
        // carry slots and then the kept items, as in the ones judge.
        if (((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count) < m_moveFlowerArray.Count)
        {
            m_currentTestIsCorrect = false;
            
            m_duringAnimation = true;
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                if (i < ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count))
                {
                    if ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) == 1 && (i < 10))
                    {
                        iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
                        iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).localScale.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).localScale.y, "easeType", "linear", "time", 0.5f));
                        iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).eulerAngles.z, "easeType", "linear", "time", 0.5f));
                    }
                    else if ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) == 1)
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

            iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
        }
        else if (((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count) > m_moveFlowerArray.Count)
        {
            m_currentTestIsCorrect = false;
            
            m_duringAnimation = true;
            for (int i = 0; i < ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) * 10 + m_clickFlowerArray.Count); i++)
            {
                if ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) == 1)
                {
                    // With a hundred carry but fewer than ten tens, the carry and any clones
                    // parked in its slots are errors, as in the ones judge.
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
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                        }
                        else if (i >= m_clickFlowerArray.Count && i < m_moveFlowerArray.Count)
                        {
                            iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
                            iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5f));
                            iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                            m_errorFlowerArray.Add(m_moveFlowerArray[i]);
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
                                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
                                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5f));
                                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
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

            iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
        }
        else
        {
            // Match: with a carry, the first ten clones take the carry's Pos slots at scale 0.15
            // and the rest take the kept items from index 0.
            m_currentTestIsCorrect = true;
            
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                if (i < 10 && (m_addendHundredArray.Count - m_addendHundred[m_currentTest]) == 1)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).position.x, "y", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).position.y, "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", 0.15f, "y", 0.15f, "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find("Pos" + (i + 1)).eulerAngles.z, "easeType", "linear", "time", 0.5f));
                }
                else if ((m_addendHundredArray.Count - m_addendHundred[m_currentTest]) == 1)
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

            // As in the ones judge, ten or more kept items wait for a compose press before the
            // column is done.
            if (m_clickFlowerArray.Count < 10)
            {
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "OnIsClick", "onCompleteTarget", this.gameObject));
            }
        }
    }

    /// <summary>
    /// Nothing carries out of the hundreds, so the kept count is compared directly with the
    /// hundreds pieces, including any hundred carried from the tens. Too few kept leads to
    /// MoveMoreClick and too many to MoveLessClick; both recolour the matched kept items before the
    /// errors drop.
    /// </summary>
    private void ClickHundredJudge()
    {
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

        // Too few kept: with 5 pieces and 3 kept, pieces 0 to 2 land on the kept items and pieces
        // 3 and 4 become errors.
        if (m_clickFlowerArray.Count < m_moveFlowerArray.Count)
        {
            m_currentTestIsCorrect = false;
            
            m_duringAnimation = true;
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                if (i < m_clickFlowerArray.Count)
                {
                    iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                    iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                    iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
                }
                else
                {
                    m_errorFlowerArray.Add(m_moveFlowerArray[i]);
                }
            }

            iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveMoreClick", "onCompleteTarget", this.gameObject));
        }
        else if (m_clickFlowerArray.Count > m_moveFlowerArray.Count)
        {
            // Too many kept: with 3 pieces and 5 kept, kept items 0 to 2 receive pieces and kept
            // items 3 and 4 become errors.
            m_currentTestIsCorrect = false;
            
            m_duringAnimation = true;
            for (int i = 0; i < m_clickFlowerArray.Count; i++)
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

            iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "MoveLessClick", "onCompleteTarget", this.gameObject));
        }
        else
        {
            m_currentTestIsCorrect = true;
            
            // Match: piece i lands on kept item i.
            for (int i = 0; i < m_moveFlowerArray.Count; i++)
            {
                iTween.MoveTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.position.x, "y", m_clickFlowerArray[i].transform.position.y, "easeType", "linear", "time", 0.5f));
                iTween.ScaleTo(m_moveFlowerArray[i], iTween.Hash("x", m_clickFlowerArray[i].transform.localScale.x, "y", m_clickFlowerArray[i].transform.localScale.y, "easeType", "linear", "time", 0.5f));
                iTween.RotateTo(m_moveFlowerArray[i], iTween.Hash("z", m_clickFlowerArray[i].transform.eulerAngles.z, "easeType", "linear", "time", 0.5f));
            }

            if (m_clickFlowerArray.Count < 10)
            {
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ShowFlowerButton", "onCompleteTarget", this.gameObject));
            }
            else
            {
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "OnIsClick", "onCompleteTarget", this.gameObject));
            }
        }
    }
    
    /// <summary>
    /// A callback that only reopens input. It is used when a kept count of ten or more still waits
    /// for a compose press.
    /// </summary>
    private void OnIsClick()
    {
        m_duringAnimation = false;
    }

    /// <summary>
    /// Runs after too few hundreds were kept. The clones that landed on kept items are destroyed,
    /// and those items show the coloured bind sprite as a correct pick would. The unmatched clones
    /// stay alive through m_errorFlowerArray, so clearing the lists drops only references.
    /// </summary>
    private void MoveMoreClick()
    {
        for (int i = 0; i < m_clickFlowerArray.Count; i++)
        {
            Destroy(m_moveFlowerArray[i]);
        }

        for (int i = 0; i < m_clickFlowerArray.Count; i++)
        {
            m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
        }

        m_moveFlowerArray.Clear();
        m_clickFlowerArray.Clear();

        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
    }
    
    /// <summary>
    /// Runs after too many hundreds were kept. Every clone is destroyed, and only as many kept
    /// items as there were pieces are recoloured; the rest stay uncoloured in m_errorFlowerArray.
    /// </summary>
    private void MoveLessClick()
    {
        for (int i = 0; i < m_moveFlowerArray.Count; i++)
        {
            Destroy(m_moveFlowerArray[i]);
        }

        for (int i = 0; i < m_moveFlowerArray.Count; i++)
        {
            m_clickFlowerArray[i].GetComponent<SpriteRenderer>().sprite = m_flowerBindPrefab.transform.Find(m_color[m_currentTest]).GetComponent<SpriteRenderer>().sprite;
        }

        m_moveFlowerArray.Clear();
        m_clickFlowerArray.Clear();

        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveErrorObject", "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// Wrong-answer finale. The boxes rise to y 3.5 and the counters to y 4 while the error items
    /// fall to the walking path, which itself rises to -5.6. Finish follows after 1 s.
    /// </summary>
    private void MoveErrorObject()
    {
        m_duringAnimation = true;
        iTween.MoveTo(m_fixedParent, iTween.Hash("y", 3.5f, "easeType", "linear", "time", 0.5f));
        iTween.MoveTo(m_removeParent, iTween.Hash("y", 4f, "easeType", "linear", "time", 0.5f));

        for (int i = 0; i < m_errorFlowerArray.Count; i++)
        {
            // At the ones step with one or two errors, items named 1, 2, 11 or 12 stop half their
            // own height higher. All other errors stop at -6.5 plus the path height.
            if (m_errorFlowerArray.Count < 3 && m_clickNum == 1)
            {
                if (m_errorFlowerArray[i].name == "1" || m_errorFlowerArray[i].name == "2" || m_errorFlowerArray[i].name == "11" || m_errorFlowerArray[i].name == "12")
                {
                    iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_errorFlowerArray[i].GetComponent<Renderer>().bounds.size.y / 2 + m_walkingPath.GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5f));
                    continue;
                }     
            }

            iTween.MoveTo(m_errorFlowerArray[i], iTween.Hash("y", -6.5f + m_walkingPath.GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5f));
        }

        iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5f));
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
    }

    /// <summary>
    /// Match finale for a column. Clones are destroyed, the kept items take their colour and the
    /// lists are emptied. m_clickNum then picks the next step: after the ones the tens open; after
    /// the tens the hundreds open from level 2, otherwise the problem ends; after the hundreds the
    /// problem ends.
    /// </summary>
    private void ShowFlowerButton()
    {
        m_duringAnimation = false;
        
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

        // Colours the ten carry if it was made before the ones were answered and shows
        // ComposeHundred. It turns ComposeTen's input off in case the button was never pressed,
        // then moves the active Up, Down, Zero and item group to the tens box.
        if (m_clickNum == 1)
        {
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
            if (m_addendHundredArray.Count > m_addendHundred[m_currentTest])
            {
                m_addendHundredArray[m_addendHundredArray.Count - 1].transform.Find(m_color[m_currentTest]).gameObject.SetActive(true);
            }

            // ClickTenJudge cloned the ten carried from the ones and faded the original, so that
            // faded original is destroyed here.
            if (m_addendTenArray.Count > m_addendTen[m_currentTest])
            {
                Destroy(m_addendTenArray[m_addendTenArray.Count - 1]);
            }
            m_ten.transform.Find("Up").gameObject.SetActive(false);
            m_ten.transform.Find("Down").gameObject.SetActive(false);
            
            // With only two columns the problem ends here. The lift matches MoveErrorObject, but
            // nothing drops.
            if (m_currentLevel < 2)
            {
                m_duringAnimation = true;
                if (ResourceManager.Instance.isTablet)
                {
                    base.ChangeiOSConfirmButton(false);
                }
                iTween.MoveTo(m_fixedParent, iTween.Hash("y", 3.5f, "easeType", "linear", "time", 0.5f));
                iTween.MoveTo(m_removeParent, iTween.Hash("y", 4f, "easeType", "linear", "time", 0.5f));
                iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5f));
                iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
            }
            else
            {
                m_ten.transform.Find("Up").gameObject.SetActive(false);
                m_ten.transform.Find("Down").gameObject.SetActive(false);

                // ComposeHundred's input is turned off in case it was never pressed, and the
                // hundreds box opens for the last digit.
                m_composeHundred.GetComponent<BoxCollider2D>().enabled = false;
                m_composeHundred.GetComponent<OnMouseAction>().enabled = false;

                m_hundred.transform.Find("Up").gameObject.SetActive(true);
                m_hundred.transform.Find("Down").gameObject.SetActive(true);
                m_hundred.transform.Find("Zero").gameObject.SetActive(true);
                m_hundred.transform.Find("Flower").gameObject.SetActive(true);
            }
        }
        else
        {
            // The hundreds matched, so the problem ends with the same lift and a 1 s timer to
            // Finish.
            m_duringAnimation = true;
            if (ResourceManager.Instance.isTablet)
            {
                base.ChangeiOSConfirmButton(false);
            }
            
            m_hundred.transform.Find("Up").gameObject.SetActive(false);
            m_hundred.transform.Find("Down").gameObject.SetActive(false);
            
            iTween.MoveTo(m_fixedParent, iTween.Hash("y", 3.5f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(m_removeParent, iTween.Hash("y", 4f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(m_walkingPath, iTween.Hash("y", -5.6f, "easeType", "linear", "time", 0.5f));
            iTween.MoveTo(this.gameObject, iTween.Hash("time", 1, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
        }
    }
}
