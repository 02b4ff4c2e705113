/*
 * Runs one fraction-arithmetic exercise. InitGameVariables draws seven problems for the current
 * level, and BuildSectionUI lays out the red and yellow operand circles as pie slices, three white
 * answer circles whose slices are the answer slots, a fraction readout and a zero button.
 * MouseActions turns hovering and pressing into a proposed and then committed answer. Addition
 * answers run MoveWaterMelon or ZeroAnimation and subtraction answers run SubMoveWaterMelon or
 * SubZeroAnimation; each one moves slices, sets m_currentTestIsCorrect and calls Finish. Slice
 * objects keep their angle as their name, and the animations parse those names to rotate slices
 * onto slots. NewTest destroys and clears the shared per-test objects and lists, then rebuilds
 * them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Derives from SectionManager and overrides its asset loading, variable setup, UI building, input
/// handling and NewTest hooks. The p_ fields it reads (p_assetBundle, p_player, p_blocked, p_redo,
/// p_beaconMiddle, p_iOSConfirmButton) belong to that base.
/// </summary>
public class FractionsRobotManager :  SectionManager
{
    private MeshFilter m_meshFilter;

    /// <summary>
    /// Scratch reference to the white answer circle or collider placeholder most recently made in
    /// BuildSectionUI; later code reaches them through m_circleList and m_colliderList instead.
    /// </summary>
    private GameObject m_circle;
    
    /// <summary>
    /// The red operand circle being built; each pass of the red loop replaces it.
    /// </summary>
    private GameObject m_redCircle;

    /// <summary>
    /// Last yellow operand circle built. SubZeroAnimation hides this one, and it is the only one
    /// there because subtraction problems always get one yellow circle.
    /// </summary>
    private GameObject m_yellowCircle;

    /// <summary>
    /// A new CircleMesh is made for every slice, so this holds only the last one used.
    /// </summary>
    private CircleMesh m_circleMesh;

    /// <summary>
    /// Most recently created pie slice; every slice is also kept in one of the slice lists.
    /// </summary>
    private GameObject m_drawCircle;

    private GameObject m_line;

    private GameObject m_addSign;
    
    private GameObject m_subSign;

    private GameObject m_equalSign;

    /// <summary>
    /// Fraction readout. Its Down child shows the denominator and Up shows the count of lit slots;
    /// the Zero child replaces both while the zero button is hovered.
    /// </summary>
    private GameObject m_Num;

    /// <summary>
    /// Button that answers zero; its Bg child is the hover highlight.
    /// </summary>
    private GameObject m_button;

    /// <summary>
    /// Holds the slices and legs of a committed answer. The move animations create it at the world
    /// origin, and in the correct cases they give it a Rigidbody2D so Update can make it hop.
    /// </summary>
    private GameObject m_parent;

    /// <summary>
    /// Parents of the red and yellow operand circles, placed left and right of the operation sign
    /// at y 1.4.
    /// </summary>
    private GameObject m_redParent;

    private GameObject m_yellowParent;

    private GameObject m_circleParent;

    private GameObject m_leg;

    private GameObject m_subBorder;

    private GameObject m_subLine;

    /// <summary>
    /// On tablets, the slot or button waiting to be confirmed through p_iOSConfirmButton; null when
    /// nothing is pending.
    /// </summary>
    private GameObject m_clickObj;

    /// <summary>
    /// Background sprite and the prefabs below are all filled by LoadAssetBundle.
    /// </summary>
    private Sprite m_BGPrefab;
    
    private GameObject m_circlePrefab;

    private GameObject m_redCirclePrefab;

    private GameObject m_yellowCirclePrefab;

    private GameObject m_drawCirclePrefab;
    
    private GameObject m_linePrefab;

    private GameObject m_addSignPrefab;
    
    private GameObject m_subSignPrefab;

    private GameObject m_equalSignPrefab;

    private GameObject m_NumPrefab;

    private GameObject m_buttonPrefab;

    private GameObject m_legPrefab;

    private GameObject m_subBorderPrefab;

    private GameObject m_subLinePrefab;

    /// <summary>
    /// Number of problems InitGameVariables draws, and the divisor of the success rate in Finish.
    /// </summary>
    private int m_maxTest = 7;

    /// <summary>
    /// Index into the per-test arrays. Finish advances it only after a correct answer, so a wrong
    /// answer keeps the same problem.
    /// </summary>
    private int m_currentTest;

    /// <summary>
    /// Set by each answer animation just before it calls Finish.
    /// </summary>
    private bool m_currentTestIsCorrect;

    /// <summary>
    /// Red operand slices in build order, first circle before second. The subtraction animations
    /// remove the cancelled ones from the end.
    /// </summary>
    private List<GameObject> m_redList = new List<GameObject>();

    private List<GameObject> m_yellowList = new List<GameObject>();

    /// <summary>
    /// Answer slots in build order, m_SepNum per white circle, so slot j*m_SepNum+k is slice k of
    /// white circle j and hovering slot i proposes i+1 slices.
    /// </summary>
    private List<GameObject> m_whiteList = new List<GameObject>();

    /// <summary>
    /// The three white answer circles; circles 1 and 2 start hidden and are shown as the player
    /// reaches them.
    /// </summary>
    private List<GameObject> m_circleList = new List<GameObject>();

    /// <summary>
    /// Collects the slices MoveWaterMelon moves into the answer; NewTest clears it.
    /// </summary>
    private List<GameObject> m_allList = new List<GameObject>();

    /// <summary>
    /// Border slices that stand for the subtrahend in the subtraction animations.
    /// </summary>
    private List<GameObject> m_subList = new List<GameObject>();

    /// <summary>
    /// Yellow operand circle objects, hidden by SubMoveWaterMelon once their border copies exist.
    /// </summary>
    private List<GameObject> m_yellowCircleList = new List<GameObject>();

    /// <summary>
    /// Invisible box-collider placeholders over white circles 1 and 2, named "1" and "2". Hovering
    /// one opens that many extra circles, and they are destroyed when an answer is committed.
    /// </summary>
    private List<GameObject> m_colliderList = new List<GameObject>();

    /// <summary>
    /// True from the moment an answer is committed until NewTest; MouseActions ignores all input
    /// meanwhile.
    /// </summary>
    private bool m_duringAnimation;

    private int m_currentLevel;

    /// <summary>
    /// Tracks how many white circles past the first are open while the player hovers.
    /// </summary>
    private int m_index;

    /// <summary>
    /// Set when the pointer returns to an earlier white circle while later ones are open; the same
    /// MouseActions pass then closes the later circles.
    /// </summary>
    private bool m_nextCirle;

    /// <summary>
    /// Per-test denominator, the number of slices per circle: 2 or 3 at level 0, and 2, 3 or 6
    /// above it.
    /// </summary>
    private int[] m_randomSepNum;

    /// <summary>
    /// Per-test red and yellow numerators. At level 3 they can exceed the denominator, which sets
    /// m_circleNum or m_yellowCircleNum to 2.
    /// </summary>
    private int[] m_randomRedNum;

    private int[] m_randomYellowNum;

    /// <summary>
    /// Enables the hop in Update. The correct branches of the move animations set it once m_parent
    /// has physics, and NewTest clears it.
    /// </summary>
    private bool m_controlUpdate;

    private int[] m_circleNum;

    private int[] m_yellowCircleNum;

    /// <summary>
    /// Level 3 draw from 0 to 9 whose remainder mod 3 picks denominator 3, 2 or 6; the subtraction
    /// line code also reads it for levels 4 and up.
    /// </summary>
    private int[] m_randomNum;

    /// <summary>
    /// Denominator of the current test. BuildSectionUI copies it from m_randomSepNum, and the input
    /// and animation code read it afterwards.
    /// </summary>
    private int m_SepNum;

    private int[] m_randomChangeNum;

    /// <summary>
    /// True once an answer is committed; it blocks redo and the return, info and gold buttons until
    /// NewTest.
    /// </summary>
    private bool m_controlRedo;

    /// <summary>
    /// Tablet only: index of the last slot lit, so the next selection can dim slots 0 through it.
    /// </summary>
    private int m_mousePos;

    /// <summary>
    /// Per-test draw from 0 to 9: even means addition and odd means subtraction. At level 0 it
    /// stays 0, which is even.
    /// </summary>
    private int[] m_addOrSubNum;

    /// <summary>
    /// Latch for the hop in Update: set when an impulse is given at or below y 0, and cleared once
    /// m_parent rises above 0.
    /// </summary>
    private bool isTrue;

    /// <summary>
    /// Order matters here. LoadFont edits the Num prefab that LoadAssetBundle loads, and
    /// BuildSectionUI reads the arrays that InitGameVariables allocates, at index m_currentTest.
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

    /// <summary>
    /// Makes a correctly answered m_parent hop to the right while the section is not blocked. Each
    /// time it falls to y 0 or below it gets a new velocity and an upward push, and only once per
    /// landing, because isTrue stays set until it is above 0 again.
    /// </summary>
    void Update()
    {
        if (m_controlUpdate && !p_blocked)
        {
            if (m_parent.transform.position.y > 0)
            {
                isTrue = false;  
            }
            if(m_parent.transform.position.y <= 0 && !isTrue)
            {
                isTrue = true;
                // Setting the velocity to (3, 0) first cancels the fall speed, so the 200 upward
                // force is not offset by it and each hop starts alike.
                m_parent.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
                m_parent.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 200));
            }
        }
    }
    
    /// <summary>
    /// Every name must exist in p_assetBundle. The red, yellow and sub-border prefabs only lend
    /// their sprite textures to slice materials, while the others are instantiated as templates.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section1");
        m_drawCirclePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_DrawCircle");
        m_circlePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Circle");
        m_redCirclePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_RedCircle");
        m_yellowCirclePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_YellowCircle");
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Line");
        m_addSignPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_AddSign");
        m_subSignPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_SubSign");
        m_equalSignPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_EqualSign");
        m_NumPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Num");
        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Button");
        m_legPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Leg");
        m_subBorderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_SubBorder");
        m_subLinePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_SubLine");
    }

    /// <summary>
    /// Sets the shared default font on the four text children of the Num prefab asset itself, so
    /// every Num instance made later inherits it. It must run after LoadAssetBundle and before
    /// BuildSectionUI.
    /// </summary>
    protected void LoadFont()
    {
        Font tempFont = ResourceManager.Instance.defaultChineseFont;
        this.m_NumPrefab.transform.Find("Up").GetComponent<TextMesh>().font = tempFont;
        // The renderer material is swapped along with the font because a TextMesh draws with its
        // font's material texture.
        this.m_NumPrefab.transform.Find("Up").GetComponent<MeshRenderer>().material = tempFont.material;
        this.m_NumPrefab.transform.Find("Line").GetComponent<TextMesh>().font = tempFont;
        this.m_NumPrefab.transform.Find("Line").GetComponent<MeshRenderer>().material = tempFont.material;
        this.m_NumPrefab.transform.Find("Down").GetComponent<TextMesh>().font = tempFont;
        this.m_NumPrefab.transform.Find("Down").GetComponent<MeshRenderer>().material = tempFont.material;
        this.m_NumPrefab.transform.Find("Zero").GetComponent<TextMesh>().font = tempFont;
        this.m_NumPrefab.transform.Find("Zero").GetComponent<MeshRenderer>().material = tempFont.material;
    }

    /// <summary>
    /// Draws all m_maxTest problems for the level into parallel arrays indexed by test. Level 0
    /// makes single-circle additions, levels 1 and 2 mix additions and subtractions inside one
    /// circle, and level 3 lets numerators exceed the denominator so an operand can span two
    /// circles.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        m_randomSepNum = new int[m_maxTest];
        m_randomRedNum = new int[m_maxTest];
        m_randomYellowNum = new int[m_maxTest];
        m_randomNum = new int[m_maxTest];
        m_circleNum = new int[m_maxTest];
        m_yellowCircleNum = new int[m_maxTest];
        m_randomChangeNum = new int[m_maxTest];
        m_addOrSubNum = new int[m_maxTest];

        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0)
            {
                m_circleNum[i] = 1;
                m_yellowCircleNum[i] = 1;
                // Random.Range on ints excludes the upper bound, so the denominator is 2 or 3 and
                // each numerator runs from 1 to the denominator minus 1; denominator 3 gives
                // numerators 1 or 2.
                m_randomSepNum[i] = UnityEngine.Random.Range(2, 4);
                m_randomRedNum[i] = UnityEngine.Random.Range(1, m_randomSepNum[i]);
                m_randomYellowNum[i] = UnityEngine.Random.Range(1, m_randomSepNum[i]);
            }
            else if (m_currentLevel == 1 || m_currentLevel == 2)
            {
                // Even values (5 of the 10) give addition and odd ones give subtraction;
                // BuildSectionUI and MouseActions repeat the same parity test.
                m_addOrSubNum[i] = UnityEngine.Random.Range(0, 10);
                if (m_addOrSubNum[i] % 2 == 0)
                {
                    m_circleNum[i] = 1;
                    m_yellowCircleNum[i] = 1;
                    // n from 0 to 9 mod 3 picks the denominator: 0, 3, 6 and 9 give 2; 1, 4 and 7
                    // give 3; 2, 5 and 8 give 6.
                    int n = UnityEngine.Random.Range(0, 10);
                    if(n % 3 == 0)
                    {
                        m_randomSepNum[i] = 2;
                    }
                    else if(n % 3 == 1)
                    {
                        m_randomSepNum[i] = 3;
                    }
                    else if(n % 3 == 2)
                    {
                        m_randomSepNum[i] = 6;
                    }
                    // Both numerators stay below the denominator, so each operand fits one circle
                    // and the sum, at most 2*(denominator-1), fits in the three white circles.
                    m_randomRedNum[i] = UnityEngine.Random.Range(1, m_randomSepNum[i]);
                    m_randomYellowNum[i] = UnityEngine.Random.Range(1, m_randomSepNum[i]);
                }
                else
                {
                    m_circleNum[i] = 1;
                        m_yellowCircleNum[i] = 1;
                        int real = UnityEngine.Random.Range(0, 10);
                    if(real % 3 == 0)
                    {
                        m_randomSepNum[i] = 2;
                    }
                    else if(real % 3 == 1)
                    {
                        m_randomSepNum[i] = 3;
                    }
                    else if(real % 3 == 2)
                    {
                        m_randomSepNum[i] = 6;
                    }
                    // With two slices the only pair with both numerators in 1 to 2 and red above
                    // yellow is 2/2 minus 1/2, so it is set directly instead of drawn.
                    if(m_randomSepNum[i] == 2)
                    {
                        m_randomRedNum[i] = 2;
                        m_randomYellowNum[i] = 1;
                    }
                    else
                    {
                        // Here numerators run from 1 to the denominator and are redrawn until red
                        // is strictly greater than yellow, so the difference is at least one
                        // slice; for thirds that allows 2-1, 3-1 and 3-2.
                        m_randomRedNum[i] = Random.Range(1, m_randomSepNum[i] + 1);
                        m_randomYellowNum[i] = Random.Range(1, m_randomSepNum[i] + 1);
                        while (m_randomRedNum[i] <= m_randomYellowNum[i])
                        {
                            m_randomRedNum[i] = Random.Range(1, m_randomSepNum[i] + 1);
                            m_randomYellowNum[i] = Random.Range(1, m_randomSepNum[i] + 1);
                        }
                    }
                }
            }
            else if (m_currentLevel == 3)
            {
                // Level 3 draws the operation and the denominator separately. The addition sum
                // limits (9 thirds, 6 halves, 18 sixths) each equal three circles' worth, which is
                // what the white circles can hold.
                m_addOrSubNum[i] = UnityEngine.Random.Range(0, 10);
                m_randomNum[i] = UnityEngine.Random.Range(0, 10);
                if (m_addOrSubNum[i] % 2 == 0)
                {
                    if (m_randomNum[i] % 3 == 0)
                    {
                        m_randomSepNum[i] = 3;
                        // Thirds: numerators 1 to 6, redrawn until their sum is at most 9. An
                        // operand above 3 thirds needs a second circle.
                        m_randomRedNum[i] = UnityEngine.Random.Range(1, 7);
                        m_randomYellowNum[i] = UnityEngine.Random.Range(1, 7);
                        while (m_randomRedNum[i] + m_randomYellowNum[i] > 9)
                        {
                            m_randomRedNum[i] = UnityEngine.Random.Range(1, 7);
                            m_randomYellowNum[i] = UnityEngine.Random.Range(1, 7);
                        }
                        if (m_randomRedNum[i] > 3)
                        {
                            m_circleNum[i] = 2;
                        }
                        else
                        {
                            m_circleNum[i] = 1;
                        }
                        if (m_randomYellowNum[i] > 3)
                        {
                            m_yellowCircleNum[i] = 2;
                        }
                        else
                        {
                            m_yellowCircleNum[i] = 1;
                        }
                    }
                    else if (m_randomNum[i] % 3 == 1)
                    {
                        // Halves: numerators 1 to 4, sum at most 6, and a second circle for an
                        // operand above 2.
                        m_randomSepNum[i] = 2;
                        m_randomRedNum[i] = UnityEngine.Random.Range(1, 5);
                        m_randomYellowNum[i] = UnityEngine.Random.Range(1, 5);
                        while (m_randomRedNum[i] + m_randomYellowNum[i] > 6)
                        {
                            m_randomRedNum[i] = UnityEngine.Random.Range(1, 5);
                            m_randomYellowNum[i] = UnityEngine.Random.Range(1, 5);
                        }
                        if (m_randomRedNum[i] > 2)
                        {
                            m_circleNum[i] = 2;
                        }
                        else
                        {
                            m_circleNum[i] = 1;
                        }
                        if (m_randomYellowNum[i] > 2)
                        {
                            m_yellowCircleNum[i] = 2;
                        }
                        else
                        {
                            m_yellowCircleNum[i] = 1;
                        }
                    }
                    else if (m_randomNum[i] % 3 == 2)
                    {
                        // Sixths: numerators 1 to 12, sum at most 18, and a second circle for an
                        // operand above 6.
                        m_randomSepNum[i] = 6;
                        m_randomRedNum[i] = UnityEngine.Random.Range(1, 13);
                        m_randomYellowNum[i] = UnityEngine.Random.Range(1, 13);
                        while (m_randomRedNum[i] + m_randomYellowNum[i] > 18)
                        {
                            m_randomRedNum[i] = UnityEngine.Random.Range(1, 13);
                            m_randomYellowNum[i] = UnityEngine.Random.Range(1, 13);
                        }
                        if (m_randomRedNum[i] > 6)
                        {
                            m_circleNum[i] = 2;
                        }
                        else
                        {
                            m_circleNum[i] = 1;
                        }
                        if (m_randomYellowNum[i] > 6)
                        {
                            m_yellowCircleNum[i] = 2;
                        }
                        else
                        {
                            m_yellowCircleNum[i] = 1;
                        }
                    }
                }
                else
                {
                    // Subtraction at level 3 keeps the subtrahend within one circle (yellow up to
                    // the denominator) and redraws only while red is below yellow, so equal
                    // numerators and a zero result such as 2/3 - 2/3 are possible. Yellow always
                    // gets one circle.
                    if(m_randomNum[i] % 3 == 0)
                    {
                        m_randomSepNum[i] = 3;
                        m_randomRedNum[i] = UnityEngine.Random.Range(1, 7);
                        m_randomYellowNum[i] = UnityEngine.Random.Range(1, 4);
                        while(m_randomRedNum[i] - m_randomYellowNum[i] < 0)
                        {
                            m_randomRedNum[i] = UnityEngine.Random.Range(1, 7);
                            m_randomYellowNum[i] = UnityEngine.Random.Range(1, 4);
                        }
                        if (m_randomRedNum[i] > 3)
                        {
                            m_circleNum[i] = 2;
                        }
                        else
                        {
                            m_circleNum[i] = 1;
                        }
                        m_yellowCircleNum[i] = 1;
                    }
                    else if(m_randomNum[i] % 3 == 1)
                    {
                        m_randomSepNum[i] = 2;
                        m_randomRedNum[i] = UnityEngine.Random.Range(1, 5);
                        m_randomYellowNum[i] = UnityEngine.Random.Range(1, 3);
                        while (m_randomRedNum[i] - m_randomYellowNum[i] < 0)
                        {
                            m_randomRedNum[i] = UnityEngine.Random.Range(1, 5);
                            m_randomYellowNum[i] = UnityEngine.Random.Range(1, 3);
                        }
                        if (m_randomRedNum[i] > 2)
                        {
                            m_circleNum[i] = 2;
                        }
                        else
                        {
                            m_circleNum[i] = 1;
                        }
                        m_yellowCircleNum[i] = 1;
                    }
                    else if(m_randomNum[i] % 3 == 2)
                    {
                        m_randomSepNum[i] = 6;
                        // For sixths red runs 1 to 11 and yellow 1 to 6.
                        m_randomRedNum[i] = UnityEngine.Random.Range(1, 12);
                        m_randomYellowNum[i] = UnityEngine.Random.Range(1, 7);
                        while (m_randomRedNum[i] - m_randomYellowNum[i] < 0)
                        {
                            m_randomRedNum[i] = UnityEngine.Random.Range(1, 12);
                            m_randomYellowNum[i] = UnityEngine.Random.Range(1, 7);
                        }
                        if (m_randomRedNum[i] > 6)
                        {
                            m_circleNum[i] = 2;
                        }
                        else
                        {
                            m_circleNum[i] = 1;
                        }
                        m_yellowCircleNum[i] = 1;
                    }
                }
            }

            // A problem identical to the previous one in denominator and both numerators is
            // redrawn: decrementing i makes the loop repeat this index. Only the immediate
            // predecessor is compared, and the operation draw is not part of the comparison.
            if (i != 0 && m_randomSepNum[i] == m_randomSepNum[i - 1] && m_randomRedNum[i] == m_randomRedNum[i - 1] && m_randomYellowNum[i] == m_randomYellowNum[i - 1])
            {
                i--;
            }
        }
    }
    /// <summary>
    /// Builds the scene for m_currentTest: operation and equal signs, red and yellow operand
    /// circles cut into m_SepNum slices, three white answer circles whose slices are the hoverable
    /// slots, placeholders for the hidden circles, the readout and the zero button.
    /// </summary>
    protected override void BuildSectionUI()
    {
        // Hides the tablet confirm button so no pending selection carries into the new test.
        ChangeiOSConfirmButton(false);
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
        p_player.transform.position = new Vector3(-9f, -3.3f, 0);
        //addsign
        if(m_currentLevel == 0 || (m_currentLevel > 0 && m_addOrSubNum[m_currentTest] % 2 == 0))
        {
            // Level 0 always uses addition. Above it the parity of m_addOrSubNum picks the sign,
            // and MouseActions uses the same test to pick which animation a committed answer runs.
            m_addSign = Instantiate(m_addSignPrefab);
            m_addSign.name = "AddSign";
            m_addSign.transform.position = new Vector3(0, 1.4f, 0);
        }
        else if(m_currentLevel > 0 && m_addOrSubNum[m_currentTest] % 2 != 0)
        {
            m_subSign = Instantiate(m_subSignPrefab);
            m_subSign.name = "SubSign";
            m_subSign.transform.position = new Vector3(0, 1.4f, 0);
        }

        //equalsign
        m_equalSign = Instantiate(m_equalSignPrefab);
        m_equalSign.name = "EqualSign";
        m_equalSign.transform.position = new Vector3(-3, -3, 0);

        //redcircle
        
        m_redParent = new GameObject("RedParent");
        // One or two red circles. The first holds at most a full circle of slices and the second
        // holds the rest, so 5 thirds give 3 slices and then 2.
        for (int j = 0; j < m_circleNum[m_currentTest]; j++)
        {

            m_redCircle = Instantiate(m_circlePrefab);
            m_redCircle.name = "RedCircle";
            // The circle sprite shows half transparent behind its slices.
            m_redCircle.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
            int drawPosition = 0;
            int tempDrawPosition = 0;
            m_SepNum = m_randomSepNum[m_currentTest];
            tempDrawPosition = m_SepNum;
            // drawPosition is the number of slices in the first circle: the numerator capped at
            // the denominator.
            if (m_randomRedNum[m_currentTest] >= m_randomSepNum[m_currentTest])
            {
                drawPosition = m_SepNum;
            }
            else
            {
                drawPosition = m_randomRedNum[m_currentTest];
            }
            if (j == 0)
            {
                for (int k = 0; k < drawPosition; k++)
                {
                    m_circleMesh = new CircleMesh();
                    m_drawCircle = Instantiate(m_drawCirclePrefab);
                    // The name is the slice angle in degrees, 0, -120, -240 for thirds; the move
                    // animations parse it to work out the rotation onto a slot.
                    m_drawCircle.name = (-(360 / m_SepNum) * k).ToString();
                    // Only the red prefab's sprite texture is used. Each slice gets its own
                    // material instance through .material.
                    m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_redCirclePrefab.GetComponent<SpriteRenderer>().sprite.texture;
                    m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
                    // All operand and white slices share render queue 1000001 and sorting order 4.
                    // Subtraction borders use 5, and moving red slices briefly use 6 so they draw
                    // on top.
                    m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                    m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
                    // The first three CreateMesh arguments are the same for every slice. The
                    // fourth is the slice angle 360/m_SepNum, exact for 2, 3 and 6, and the fifth
                    // steps by it: -210 and then -330 for thirds.
                    m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0f, (360 / m_SepNum), -90 - (k + 1) * (360 / m_SepNum));
                    m_drawCircle.transform.SetParent(m_redCircle.transform);
                    m_redList.Add(m_drawCircle);
                }
            }
            else
            {
                // The second circle gets the slices beyond the first circle's full set, red minus
                // drawPosition of them.
                for (int k = 0; k < m_randomRedNum[m_currentTest] - drawPosition; k++)
                {
                    m_circleMesh = new CircleMesh();
                    m_drawCircle = Instantiate(m_drawCirclePrefab);
                    // Second-circle names are shifted by a full turn. For thirds, k 0 gives
                    // -(120)*(0-3) = 360 and k 1 gives 240, and the mesh value -90-(k-3+1)*120
                    // gives 150, equal to -210 modulo 360.
                    m_drawCircle.name = (-(360 / m_SepNum) * (k - m_SepNum)).ToString();
                    m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_redCirclePrefab.GetComponent<SpriteRenderer>().sprite.texture;
                    m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
                    m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                    m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
                    m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0f, (360 / m_SepNum), (-90 - ((k - m_SepNum + 1) * (360 / m_SepNum))));
                    m_drawCircle.transform.SetParent(m_redCircle.transform);
                    m_redList.Add(m_drawCircle);
                }
            }

            // Each of the m_SepNum positions gets two line objects, at steps k and k+1, so
            // neighbouring positions both draw their shared edge. Lines are made for every
            // position whatever the numerator, so the circle shows all its divisions.
            for (int k = 0; k < tempDrawPosition; k++)
            {
                for(int t = 0; t < 2; t++)
                {
                    m_line = Instantiate(m_linePrefab);
                    m_line.name = "Line" + t.ToString();
                    m_line.transform.localEulerAngles = new Vector3(0f, 0f, (-90 - ((k + t) * (360 / tempDrawPosition))));
                    m_line.transform.SetParent(m_redCircle.transform);
                }

            }

            // Circle j sits one sprite width plus 0.5 to the right of the one before, measured
            // from the circle sprite's renderer bounds before it is parented.
            m_redCircle.transform.position = new Vector3(j * (m_redCircle.GetComponent<Renderer>().bounds.size.x + 0.5f), 0f, 0f);
            m_redCircle.transform.SetParent(m_redParent.transform);
        }
        // Moving the parent after its children are placed shifts the whole red group as one.
        m_redParent.transform.position = new Vector3(-5.25f, 1.4f, 0f);

        //yellowcircle
        m_yellowParent = new GameObject("YellowParent");
        // Same construction as the red group, with the yellow texture; each yellow circle is also
        // stored in m_yellowCircleList.
        for (int j = 0; j < m_yellowCircleNum[m_currentTest]; j++)
        {

            m_yellowCircle = Instantiate(m_circlePrefab);
            m_yellowCircle.name = "YellowCircle";
            m_yellowCircle.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
            int drawPosition = 0;
            int tempDrawPosition = 0;
            m_SepNum = m_randomSepNum[m_currentTest];
            tempDrawPosition = m_SepNum;
            if (m_randomYellowNum[m_currentTest] >= m_randomSepNum[m_currentTest])
            {
                drawPosition = m_randomSepNum[m_currentTest];
            }
            else
            {
                drawPosition = m_randomYellowNum[m_currentTest];
            }
            if (j == 0)
            {
                for (int k = 0; k < drawPosition; k++)
                {
                    m_circleMesh = new CircleMesh();
                    m_drawCircle = Instantiate(m_drawCirclePrefab);
                    m_drawCircle.name = (-(360 / m_SepNum) * k).ToString();
                    m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_yellowCirclePrefab.GetComponent<SpriteRenderer>().sprite.texture;
                    m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
                    m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                    m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
                    m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0f, (360 / m_SepNum), -90 - (k + 1) * (360 / m_SepNum));
                    m_drawCircle.transform.SetParent(m_yellowCircle.transform);
                    m_yellowList.Add(m_drawCircle);
                }
            }
            else
            {
                for (int k = 0; k < m_randomYellowNum[m_currentTest] - drawPosition; k++)
                {
                    m_circleMesh = new CircleMesh();
                    m_drawCircle = Instantiate(m_drawCirclePrefab);
                    m_drawCircle.name = (-(360 / m_SepNum) * (k - m_SepNum)).ToString();
                    m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_yellowCirclePrefab.GetComponent<SpriteRenderer>().sprite.texture;
                    m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
                    m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                    m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
                    m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0f, (360 / m_SepNum), (-90 - ((k - m_SepNum + 1) * (360 / m_SepNum))));
                    m_drawCircle.transform.SetParent(m_yellowCircle.transform);
                    m_yellowList.Add(m_drawCircle);
                }
            }

            for (int k = 0; k < tempDrawPosition; k++)
            {
                for (int t = 0; t < 2; t++)
                {
                    m_line = Instantiate(m_linePrefab);
                    m_line.name = "Line" + t.ToString();
                    m_line.transform.localEulerAngles = new Vector3(0f, 0f, (-90 - ((k + t) * (360 / tempDrawPosition))));
                    m_line.transform.SetParent(m_yellowCircle.transform);
                }
            }

            m_yellowCircle.transform.position = new Vector3(j * (m_yellowCircle.GetComponent<Renderer>().bounds.size.x + 0.5f), 0f, 0f);
            m_yellowCircle.transform.SetParent(m_yellowParent.transform);
            m_yellowCircleList.Add(m_yellowCircle);
        }
        m_yellowParent.transform.position = new Vector3(2f, 1.4f, 0f);

        //whitecircle
        for (int j = 0; j < 3; j++)
        {
            // Three white answer circles of m_SepNum slots each. The sprite is disabled so only
            // the slot slices show, and the names 0 to 2 give the circle index.
            m_circle = Instantiate(m_circlePrefab);
            m_circle.GetComponent<SpriteRenderer>().enabled = false;
            m_circle.name = j.ToString();
            int tempDrawPosition = 1;
            m_SepNum = m_randomSepNum[m_currentTest];
            tempDrawPosition = m_SepNum;
            for (int k = 0; k < m_SepNum; k++)
            {
                m_circleMesh = new CircleMesh();
                m_drawCircle = Instantiate(m_drawCirclePrefab);
                // Slot order differs from the operand slices: the first half steps away from angle
                // 0 and the second half comes back from the far side. For sixths the names are 0,
                // -60, -120, then -300, -240, -180.
                if (k < m_SepNum / 2)
                {
                    m_drawCircle.name = (-(360 / m_SepNum) * k).ToString();
                }
                else
                {
                    m_drawCircle.name = ((-(360 / m_SepNum) * (m_SepNum - 1)) + (360 / m_SepNum) * (k - (m_SepNum / 2))).ToString();
                }
                m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_circle.GetComponent<SpriteRenderer>().sprite.texture;
                m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
                m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
                if (k < m_SepNum / 2)
                {
                    m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0f, (360 / m_SepNum), -90 - (k + 1) * (360 / m_SepNum));
                }
                else if (k >= m_SepNum / 2)
                {
                    // For sixths the last CreateMesh value is -150, -210, -270 for the first half
                    // and -450, -390, -330 for the second.
                    m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0f, (360 / m_SepNum), -90 - (m_SepNum - ((k - (m_SepNum / 2)))) * (360 / m_SepNum));
                    
                }
                // Each slot gets its own MeshCollider and OnMouseAction, and MouseActions
                // identifies it by its position in m_whiteList.
                m_drawCircle.AddComponent<MeshCollider>();
                m_drawCircle.AddComponent<OnMouseAction>();
                m_drawCircle.transform.SetParent(m_circle.transform);
                // Alpha 127 is the idle look; hovering sets 255 on every slot up to the hovered
                // one.
                m_drawCircle.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 127));
                m_whiteList.Add(m_drawCircle);
            }
            // Lines become children of their slot, not of the circle, so hiding a slot after
            // commit hides its edges too. The index j*tempDrawPosition+k needs m_whiteList to be
            // empty when the build starts, and NewTest clears it first.
            for (int k = 0; k < tempDrawPosition; k++)
            {
                for (int n = 0; n < 2; n++)
                {
                    m_line = Instantiate(m_linePrefab);
                    m_line.name = "Line" + n.ToString();
                    if (k < tempDrawPosition / 2)
                    {
                        m_line.transform.localEulerAngles = new Vector3(0f, 0f, (-90 - ((k + n) * (360 / tempDrawPosition))));
                    }
                    else
                    {
                        // Second-half line angles count back from a full turn: for sixths, slot 3
                        // gets -90-(6-(3+n-3))*60, which is -450 and -390.
                        m_line.transform.localEulerAngles = new Vector3(0f, 0f, (-90 - (tempDrawPosition - (k + n - (tempDrawPosition / 2))) * (360 / tempDrawPosition)));
                    }
                    m_line.transform.SetParent(m_whiteList[(j * tempDrawPosition) + k].transform);
                }
            }

            // Only the first white circle starts visible; the others open as the player fills
            // slots or hovers their placeholders.
            if (j != 0)
            {
                m_circle.SetActive(false);
            }
            // Circles start at x -1 and step by the circle's width plus 0.5, at y -3 below the
            // operands.
            m_circle.transform.position = new Vector3(-1f + j * (m_circle.GetComponent<Renderer>().bounds.size.x + 0.5f), -3f, 0f);
            m_circleList.Add(m_circle);
        }
        //WhiteCircle_Collider
        for(int j = 1; j < m_circleList.Count; j++)
        {
            // Circles 1 and 2 are inactive, so their slot colliders get no pointer events. These
            // active box colliders at the same spots let hovering there open them.
            m_circle = Instantiate(m_circlePrefab);
            // The name is the circle index; MouseActions parses it to know how many circles to
            // open.
            m_circle.name = j.ToString();
            m_circle.GetComponent<SpriteRenderer>().enabled = false;
            m_circle.transform.position = m_circleList[j].transform.position;
            m_circle.AddComponent<BoxCollider2D>().size = new Vector2(3.0f, 2.54f);
            m_circle.AddComponent<OnMouseAction>();
            m_colliderList.Add(m_circle);
        }
        
        //Num
        m_Num = Instantiate(m_NumPrefab);
        m_Num.name = "Num";
        m_Num.transform.position = new Vector3(-1, -1, 0);
        // By now m_SepNum holds the current test's denominator from the loops above, and it stays
        // the lower figure of the readout.
        m_Num.transform.Find("Down").GetComponent<TextMesh>().text =  m_SepNum.ToString();
        // The readout stays hidden until a slot, placeholder or the zero button is hovered.
        m_Num.SetActive(false);
        
        //button
        m_button = Instantiate(m_buttonPrefab);
        m_button.name = "Button";
        m_button.transform.position = new Vector3(-1, -4.89f, 0);
        // The button gets a collider and an OnMouseAction like the slots, and MouseActions
        // compares senders with m_button.
        m_button.AddComponent<BoxCollider2D>();
        m_button.AddComponent<OnMouseAction>();

        
    }

    /// <summary>
    /// Handles pointer events for the redo button, the answer slots, the zero button and the circle
    /// placeholders. On desktop a down event on a slot or the button commits an answer. On tablets
    /// enter stores the choice in m_clickObj and shows p_iOSConfirmButton, and a down on that
    /// button commits the stored choice.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // While an answer animates, everything is ignored, including the base class handling.
        if (m_duringAnimation)
        {
            return;
        }
        // After commit, the return, info and gold buttons are swallowed before the base handler
        // sees them.
        if(m_controlRedo)
        {
            if (sender == this.p_returnToLevels || sender == this.p_info || sender == this.p_gold)
            {
                return;
            }
        }
        // Base handling runs first; if the section is then blocked, nothing below reacts.
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // Redo works only before an answer is committed. It rebuilds the same problem because
        // RedoCurrentTest does not advance m_currentTest.
        if (sender == this.p_redo && eventString == "down" && !m_controlRedo)
        {
            RedoCurrentTest();
        }

        // Slot i stands for the fraction (i+1)/m_SepNum, counted across all white circles.
        for (int i = 0; i < m_whiteList.Count; i++)
        {

            if (sender == m_whiteList[i] && eventString == "enter")
            {
                if(!ResourceManager.Instance.isTablet || sender != this.p_iOSConfirmButton)
                {
                    // A pending tablet selection is undone first by dimming the slots it lit.
                    if(m_clickObj != null)
                    {
                        for (int j = 0; j <= m_mousePos; j++)
                        {
                            m_whiteList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 127));
                        }
                        m_Num.SetActive(false);
                    }

                    // Switches the readout from the zero form back to the fraction form.
                    m_button.transform.Find("Bg").gameObject.SetActive(false); 
                    m_Num.transform.Find("Up").gameObject.SetActive(true);
                    m_Num.transform.Find("Line").gameObject.SetActive(true);
                    m_Num.transform.Find("Down").gameObject.SetActive(true);
                    m_Num.transform.Find("Zero").gameObject.SetActive(false);
                    m_Num.SetActive(false);
                    if (i >= 0)
                    {
                        // Lights slots 0 through i: hovering slot 4 of thirds lights five slots
                        // and shows 5 over 3.
                        for (int j = 0; j <= i; j++)
                        {
                            m_whiteList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 255));

                        }
                    }
                    m_Num.SetActive(true);
                    m_Num.transform.Find("Up").GetComponent<TextMesh>().text = (i + 1).ToString();
                    // The readout moves under the circle that holds slot i: circle 0 below index
                    // m_SepNum, circle 1 below 2*m_SepNum, and circle 2 for the rest.
                    if(i < m_SepNum)
                    {
                        m_Num.transform.position = new Vector3(m_circleList[0].transform.position.x, -1, 0);
                    }
                    else if(i > m_SepNum - 1 && i < m_SepNum * 2)
                    {
                        m_Num.transform.position = new Vector3(m_circleList[1].transform.position.x, -1, 0);
                    }
                    else
                    {
                        m_Num.transform.position = new Vector3(m_circleList[2].transform.position.x, -1, 0);
                    }

                    // Slot i completes a circle when i+1 is a multiple of m_SepNum. m_index
                    // advances only if it still points at that circle, and then the next circle is
                    // shown. For thirds, slot 2 with m_index 0 sets m_index to 1 and shows circle
                    // 1; slot 8 sets it to 3, past the last circle, so nothing is shown.
                    if((i + 1) % m_SepNum == 0)
                    {
                        if(m_index == i / m_SepNum)
                        {
                            m_index++;
                        }
                        if (m_index < m_circleList.Count)
                        {
                            m_circleList[m_index].SetActive(true);
                        }
                        
                    }
                    else if(i / m_SepNum < m_index && (i + 1) % m_SepNum != 0)
                    {
                        // The pointer is in a circle before the last one opened and not on its
                        // final slot, so later circles must close; the block below does that in
                        // this same pass.
                        m_nextCirle = true;
                    }

                    if(ResourceManager.Instance.isTablet)
                    {
                        // Tablet: remember the lit range and the slot so the confirm button can
                        // commit it.
                        m_mousePos = i;
                        m_clickObj = sender;
                        ChangeiOSConfirmButton(true);
                    }

                }
                    
                }
            
            // Desktop only: leaving a slot dims the slots it lit and hides the readout.
            if (sender == m_whiteList[i] && eventString == "exit" && !ResourceManager.Instance.isTablet)
            {
                for (int j = 0; j <= i; j++)
                {
                    m_whiteList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 127));
                }
                m_Num.SetActive(false);
                if(ResourceManager.Instance.isTablet)
                {
                    m_clickObj = sender;
                    ChangeiOSConfirmButton(false);
                }
                
            }

            
            // Runs right after the enter branch for the same slot, whatever the event. It hides
            // every circle after the slot's circle and steps m_index back by one; for thirds with
            // circle 1 open, entering slot 1 hides circles 1 and 2 and m_index goes from 1 to 0.
            if (sender == m_whiteList[i] && m_nextCirle)
            {
                m_nextCirle = false;
                for (int j = i / m_SepNum + 1; j < m_circleList.Count; j++)
                {
                    m_circleList[j].SetActive(false);
                }
                m_index = m_index - 1;
            }
            
            // Commit: a down on the slot itself on desktop, or on tablets a down on the confirm
            // button while this slot is the stored choice.
            if ((sender == m_whiteList[i] && eventString == "down" && !ResourceManager.Instance.isTablet) || (eventString == "down" && ResourceManager.Instance.isTablet && sender == this.p_iOSConfirmButton && m_clickObj == m_whiteList[i]))
            {
                if(ResourceManager.Instance.isTablet)
                {
                    // sender is replaced by the stored slot and the pending choice is cleared
                    // before the animation starts.
                    sender = m_clickObj;
                    m_clickObj = null;
                    ChangeiOSConfirmButton(false);
                }
                m_duringAnimation = true;
                m_controlRedo = true;
                m_button.SetActive(false);
                m_Num.SetActive(false);
                m_equalSign.SetActive(false);
                // Slots after the chosen one are hidden, which leaves exactly i+1 target slots.
                // The placeholders are destroyed so hovering can no longer open circles.
                for(int j = i + 1; j < m_whiteList.Count; j++)
                {
                    m_whiteList[j].SetActive(false);
                }
                for (int j = 0; j < m_colliderList.Count; j++)
                {
                    Destroy(m_colliderList[j]);
                }
                m_colliderList.Clear();
                
                // The animation gets i, the chosen count minus one.
                if (m_currentLevel == 0 || (m_currentLevel > 0 && m_addOrSubNum[m_currentTest] % 2 == 0))
                {
                    StartCoroutine(MoveWaterMelon(i));
                }
                else if (m_currentLevel > 0 && m_addOrSubNum[m_currentTest] % 2 != 0)
                {
                    StartCoroutine(SubMoveWaterMelon(i));
                }
                
            }
        }

        // Hovering the zero button cancels any pending tablet choice, shows the readout in its
        // Zero form at (-1, -1), lights the button and closes circles 1 and 2.
        if (sender == m_button && eventString == "enter")
        {
            if(!ResourceManager.Instance.isTablet || sender != this.p_iOSConfirmButton)
            {
                if(m_clickObj != null)
                {
                    for (int j = 0; j <= m_mousePos; j++)
                    {
                        m_whiteList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 127));
                    }
                    m_Num.SetActive(false);
                }
                m_Num.SetActive(true);
                m_Num.transform.position = new Vector3(-1, -1, 0);
                sender.transform.Find("Bg").gameObject.SetActive(true);
                m_Num.transform.Find("Up").gameObject.SetActive(false);
                m_Num.transform.Find("Line").gameObject.SetActive(false);
                m_Num.transform.Find("Down").gameObject.SetActive(false);
                m_Num.transform.Find("Zero").gameObject.SetActive(true);
                for (int j = 1; j < m_circleList.Count; j++)
                {
                    m_circleList[j].SetActive(false);
                }
                if(ResourceManager.Instance.isTablet)
                    {
                        m_clickObj = sender;
                        ChangeiOSConfirmButton(true);
                    }

            }
            
        }
        // Desktop exit restores the fraction form and hides the readout.
        if (sender == m_button && eventString == "exit" && !ResourceManager.Instance.isTablet)
        {
            sender.transform.Find("Bg").gameObject.SetActive(false);
            m_Num.transform.Find("Up").gameObject.SetActive(true);
            m_Num.transform.Find("Line").gameObject.SetActive(true);
            m_Num.transform.Find("Down").gameObject.SetActive(true);
            m_Num.transform.Find("Zero").gameObject.SetActive(false);
            m_Num.SetActive(false);
            if(ResourceManager.Instance.isTablet)
                {
                    m_clickObj = sender;
                    ChangeiOSConfirmButton(false);
                }
        }

        // Commit of zero, by a desktop down or a tablet confirm while the button is the stored
        // choice. The first white circle is hidden as well since no slot is used.
        if ((sender == m_button && eventString == "down" && !ResourceManager.Instance.isTablet) || (eventString == "down" && ResourceManager.Instance.isTablet && sender == this.p_iOSConfirmButton && m_clickObj == this.m_button))
        {
            if(ResourceManager.Instance.isTablet)
                {
                    sender = m_clickObj;
                    m_clickObj = null;
                    ChangeiOSConfirmButton(false);
                }
            m_duringAnimation = true;
            m_controlRedo = true;
            m_circleList[0].SetActive(false);
            m_button.SetActive(false);
            m_Num.SetActive(false);
            m_equalSign.SetActive(false);
            for(int i = 0; i < m_colliderList.Count; i++)
            {
                Destroy(m_colliderList[i]);
            }
            m_colliderList.Clear();
            // Uses the same parity test as the sign to choose the addition or subtraction zero
            // animation.
            if (m_currentLevel == 0 || (m_currentLevel > 0 && m_addOrSubNum[m_currentTest] % 2 == 0))
            {
                StartCoroutine(ZeroAnimation());
            }
            else if (m_currentLevel > 0 && m_addOrSubNum[m_currentTest] % 2 != 0)
            {
                StartCoroutine(SubZeroAnimation());
            }
            
        }

        // Placeholder named "1" or "2": entering opens circles 1 up to that number, and desktop
        // exit closes both extra circles, dims every slot and hides the readout.
        for(int i = 0; i < m_colliderList.Count; i++)
        {
            if(sender == m_colliderList[i])
            {
                if(eventString == "enter" & (!ResourceManager.Instance.isTablet || sender != this.p_iOSConfirmButton))
                {
                    for(int j = 1; j <= int.Parse(sender.name); j++)
                    {
                        m_circleList[j].SetActive(true);
                    }
                    m_Num.SetActive(true);
                    // m_index becomes the number of extra circles now open, which later slot
                    // hovering compares against.
                    m_index = int.Parse(sender.name);
                }
                if (eventString == "exit" && !ResourceManager.Instance.isTablet)
                {
                    for (int j = 1; j <= 2; j++)
                    {
                        m_circleList[j].SetActive(false);
                    }
                    for(int k = 0; k < m_whiteList.Count; k++)
                    {
                        m_whiteList[k].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 127));
                    }
                    m_Num.SetActive(false);
                }
            }
        }

    }

    /// <summary>
    /// Tears down every per-test object and list, stops the hop and rebuilds the scene for
    /// m_currentTest. The input locks m_duringAnimation and m_controlRedo are reset only after
    /// BuildSectionUI. Destroying a parent destroys its children, so slices, lines, borders and
    /// legs go with m_parent, the operand parents and the white circles.
    /// </summary>
    protected override void NewTest()
    {
        // The operand parents still hold any slices that were not moved into m_parent.
        Destroy(m_parent);
        Destroy(m_redParent);
        Destroy(m_yellowParent);
        Destroy(m_addSign);
        Destroy(m_subSign);
        Destroy(m_equalSign);
        Destroy(m_Num);
        Destroy(m_button);
        for (int i = 0; i < m_circleList.Count; i++)
        {
            Destroy(m_circleList[i]);
        }
        for (int i = 0; i < m_colliderList.Count; i++)
        {
            Destroy(m_colliderList[i]);
        }
        // Lists are cleared at once because BuildSectionUI refills them and the white-line
        // indexing assumes an empty m_whiteList; Destroy itself takes effect only at the end of
        // the frame.
        m_colliderList.Clear();
        m_allList.Clear();
        m_circleList.Clear();
        m_redList.Clear();
        m_yellowList.Clear();
        m_whiteList.Clear();
        m_subList.Clear();
        // Stops Update from pushing m_parent, which is being destroyed.
        m_controlUpdate = false;
        m_yellowCircleList.Clear();
        BuildSectionUI();

        m_duringAnimation = false;
        // Resets m_index so hover tracking starts again at the first white circle.
        m_index = 0;
        m_controlRedo = false;
    }

    /// <summary>
    /// Forwards to the base class; Finish calls it on a wrong answer.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }


    /// <summary>
    /// Reports the result. A correct answer advances m_currentTest and reports progress
    /// m_currentTest/m_maxTest, 3/7 ≈ 0.43 after the third correct test; a wrong answer reports
    /// failure and keeps the test index.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float successRate = (float)m_currentTest / (float) m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(successRate);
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
        yield return new WaitForSeconds(1f);
        OnTestFinished();

    }

    /// <summary>
    /// Marks the test as not correct and rebuilds the same problem without reporting a result.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Zero answer for an addition. It is correct only when both operands have no slices. Otherwise
    /// every slice drops to y -3.5 over one second, p_beaconMiddle goes half a unit left of the
    /// first red slice, and the test fails.
    /// </summary>
    private IEnumerator ZeroAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        if (m_redList.Count + m_yellowList.Count == 0)
        {
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            for (int i = 0; i < m_yellowList.Count; i++)
            {
                iTween.MoveTo(m_yellowList[i], iTween.Hash("y", -3.5f, "time", 1f, "EaseType", "linear"));
            }
            for (int i = 0; i < m_redList.Count; i++)
            {
                iTween.MoveTo(m_redList[i], iTween.Hash("y", -3.5f, "time", 1f, "EaseType", "linear"));
            }
            // Reads m_redList[0]; InitGameVariables draws at least one red slice at levels 0 to 3.
            p_beaconMiddle.transform.position = new Vector3(m_redList[0].transform.position.x - 0.5f, 0f, 0f);
            yield return new WaitForSeconds(1f);
            m_currentTestIsCorrect = false;
            Finish();
        }
    }

    /// <summary>
    /// Animates an addition answer of temp+1 slices against the true sum m_redList.Count +
    /// m_yellowList.Count. If equal, yellow then red slices fly into the slots, legs appear and
    /// m_parent hops off with the test correct. If too large, all slices fly in and a run of slots
    /// blinks before the test fails. If too small, only temp+1 slices fly in, taken from the end of
    /// the lists, and the rest drop.
    /// </summary>
    private IEnumerator MoveWaterMelon(int temp)
    {
        
        if (temp + 1 == m_redList.Count + m_yellowList.Count)
        {
            m_parent = new GameObject("Parent");
            for (int i = 0; i < m_yellowList.Count; i++)
            {
                // Yellow slice i goes to slot i and turns to the slot's name minus its own: a
                // slice named "-120" heading for a slot named "-300" turns to z -180.
                iTween.MoveTo(m_yellowList[i], iTween.Hash("position", m_whiteList[i].transform.position, "time", 0.8f, "EaseType", "linear"));
                iTween.RotateTo(m_yellowList[i], iTween.Hash("z", int.Parse(m_whiteList[i].name) - int.Parse(m_yellowList[i].name), "time", 0.8f, "EaseType", "linear"));
                m_yellowList[i].transform.SetParent(m_parent.transform);
                m_allList.Add(m_yellowList[i]);
            }
            // Yellow moves finish before red starts, so the sum fills the slots in operand order.
            yield return new WaitForSeconds(0.8f);
            for (int i = 0; i < m_redList.Count; i++)
            {
                
                // Red slices take the slots after the yellow ones, at index i plus the yellow
                // count.
                iTween.MoveTo(m_redList[i], iTween.Hash("position", m_whiteList[i + m_yellowList.Count].transform.position, "time", 0.8f, "EaseType", "linear"));
                iTween.RotateTo(m_redList[i], iTween.Hash("z", int.Parse(m_whiteList[i + m_yellowList.Count].name) - int.Parse(m_redList[i].name), "time", 0.8f, "EaseType", "linear"));
                m_redList[i].transform.SetParent(m_parent.transform);
                m_allList.Add(m_redList[i]);
            }
            yield return new WaitForSeconds(0.8f);
            // Once every slice has left them, the operand groups and the plus sign are hidden.
            m_redParent.SetActive(false);
            m_yellowParent.SetActive(false);
            m_addSign.SetActive(false);
            // One leg per white circle the answer reaches, temp/m_SepNum + 1: 4 thirds (temp 3)
            // gives 2 legs.
            for (int i = 0; i < (temp / m_SepNum) + 1; i++)
            {
                m_leg = Instantiate(m_legPrefab);
                m_leg.name = "Leg" + i.ToString();
                m_leg.transform.position = new Vector3(m_circleList[i].transform.position.x, -3, 0);
                m_leg.transform.SetParent(m_parent.transform);
                // When the last circle is at most half filled, its leg loses its right leg. For 4
                // thirds, 4%3 - 1 = 0 and (temp+1)/m_SepNum = 1, so leg 1 is trimmed; for 6
                // thirds, (temp+1)/m_SepNum is 2, and no leg has that index.
                if((temp + 1) % m_SepNum - (m_SepNum / 2) <= 0)
                {
                    if (i == (temp + 1) / m_SepNum)
                    {
                        m_leg.transform.Find("RightLeg").gameObject.SetActive(false);
                    }
                }
            }
            // The white circles are hidden; the moved slices stay visible because they now belong
            // to m_parent.
            for (int i = 0; i < m_circleList.Count; i++)
            {
                m_circleList[i].SetActive(false);
            }
            yield return new WaitForSeconds(0.3f);
            // A trigger BoxCollider2D and a Rigidbody2D hand m_parent to physics, and
            // m_controlUpdate lets Update drive the hop.
            m_parent.AddComponent<BoxCollider2D>();
            m_parent.AddComponent<Rigidbody2D>();
            m_parent.GetComponent<BoxCollider2D>().isTrigger = true;
            m_controlUpdate = true;
            m_parent.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
            // The correct result is reported at once while the hop continues.
            m_currentTestIsCorrect = true;
            Finish();
        }
        else if(temp + 1 > m_redList.Count + m_yellowList.Count)
        {
            // Answer larger than the sum: every slice moves in as in the equal case, but the
            // operand groups stay active and no physics is added.
            m_parent = new GameObject("Parent");
            for (int i = 0; i < m_yellowList.Count; i++)
            {
                iTween.MoveTo(m_yellowList[i], iTween.Hash("position", m_whiteList[i].transform.position, "time", 0.8f, "EaseType", "linear"));
                iTween.RotateTo(m_yellowList[i], iTween.Hash("z", int.Parse(m_whiteList[i].name) - int.Parse(m_yellowList[i].name), "time", 0.8f, "EaseType", "linear"));
                m_yellowList[i].transform.SetParent(m_parent.transform);
                m_allList.Add(m_yellowList[i]);
            }
            yield return new WaitForSeconds(0.8f);
            for (int i = 0; i < m_redList.Count; i++)
            {

                iTween.MoveTo(m_redList[i], iTween.Hash("position", m_whiteList[i + m_yellowList.Count].transform.position, "time", 0.8f, "EaseType", "linear"));
                iTween.RotateTo(m_redList[i], iTween.Hash("z", int.Parse(m_whiteList[i + m_yellowList.Count].name) - int.Parse(m_redList[i].name), "time", 0.8f, "EaseType", "linear"));
                m_redList[i].transform.SetParent(m_parent.transform);
                m_allList.Add(m_redList[i]);
            }
            yield return new WaitForSeconds(0.8f);
            for (int i = 0; i < (temp / m_SepNum) + 1; i++)
            {
                m_leg = Instantiate(m_legPrefab);
                m_leg.name = "Leg" + i.ToString();
                m_leg.transform.position = new Vector3(m_circleList[i].transform.position.x, -3, 0);
                m_leg.transform.SetParent(m_parent.transform);
                if ((temp + 1) % m_SepNum - (m_SepNum / 2) <= 0)
                {
                    if (i == (temp + 1) / m_SepNum)
                    {
                        m_leg.transform.Find("RightLeg").gameObject.SetActive(false);
                    }
                }
            }

            for (int i = 0; i < m_redList.Count; i++)
            {
                m_redList[i].GetComponent<Renderer>().sortingOrder = 4;
            }
            yield return new WaitForSeconds(0.3f);
            // Slots from index m_redList.Count to temp blink off and on twice at 0.3 second
            // intervals.
            for (int i = m_redList.Count; i < temp + 1; i++)
            {
                m_whiteList[i].SetActive(false);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_redList.Count; i < temp + 1; i++)
            {
                m_whiteList[i].SetActive(true);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_redList.Count; i < temp + 1; i++)
            {
                m_whiteList[i].SetActive(false);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_redList.Count; i < temp + 1; i++)
            {
                m_whiteList[i].SetActive(true);
            }
            yield return new WaitForSeconds(0.3f);
            // The test fails and p_beaconMiddle goes to the fixed point x -2.
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(-2f, 0f, 0f);
            Finish();
        }
        else
        {
            // Answer smaller than the sum: only temp+1 slices move into the slots.
            m_parent = new GameObject("Parent");
            // If the yellow slices alone cover the answer, they are taken from the end of
            // m_yellowList, so slot 0 gets the last yellow slice.
            if (m_yellowList.Count >= temp + 1)
            {
                for (int i = 0; i < temp + 1; i++)
                {
                    iTween.MoveTo(m_yellowList[m_yellowList.Count - 1 - i], iTween.Hash("position", m_whiteList[i].transform.position, "time", 0.8f, "EaseType", "linear"));
                    iTween.RotateTo(m_yellowList[m_yellowList.Count - 1 - i], iTween.Hash("z", int.Parse(m_whiteList[i].name) - int.Parse(m_yellowList[m_yellowList.Count - 1 - i].name), "time", 0.8f, "EaseType", "linear"));
                    m_yellowList[m_yellowList.Count - 1 - i].transform.SetParent(m_parent.transform);
                    m_allList.Add(m_yellowList[m_yellowList.Count - 1 - i]);
                }
                yield return new WaitForSeconds(0.8f);
            }
            else
            {
                for (int i = 0; i < m_yellowList.Count; i++)
                {
                    iTween.MoveTo(m_yellowList[i], iTween.Hash("position", m_whiteList[i].transform.position, "time", 0.8f, "EaseType", "linear"));
                    iTween.RotateTo(m_yellowList[i], iTween.Hash("z", int.Parse(m_whiteList[i].name) - int.Parse(m_yellowList[i].name), "time", 0.8f, "EaseType", "linear"));
                    m_yellowList[i].transform.SetParent(m_parent.transform);
                    m_allList.Add(m_yellowList[i]);
                }
                yield return new WaitForSeconds(0.8f);
                // Otherwise all yellow slices move, then the remaining (temp+1) minus the yellow
                // count come from the end of m_redList; with 4 red, 2 yellow and answer 3, red
                // slice 3 goes to slot 2.
                for (int i = 0; i < (temp + 1) - m_yellowList.Count; i++)
                {

                    iTween.MoveTo(m_redList[m_redList.Count - 1 - i], iTween.Hash("position", m_whiteList[i + m_yellowList.Count].transform.position, "time", 0.8f, "EaseType", "linear"));
                    iTween.RotateTo(m_redList[m_redList.Count - 1 - i], iTween.Hash("z", int.Parse(m_whiteList[i + m_yellowList.Count].name) - int.Parse(m_redList[m_redList.Count - 1 - i].name), "time", 0.8f, "EaseType", "linear"));
                    m_redList[m_redList.Count - 1 - i].transform.SetParent(m_parent.transform);
                    m_allList.Add(m_redList[m_redList.Count - 1 - i]);
                }
                yield return new WaitForSeconds(0.8f);
            }
            for (int i = 0; i < (temp / m_SepNum) + 1; i++)
            {
                m_leg = Instantiate(m_legPrefab);
                m_leg.name = "Leg" + i.ToString();
                m_leg.transform.position = new Vector3(m_circleList[i].transform.position.x, -3, 0);
                m_leg.transform.SetParent(m_parent.transform);
                if ((temp + 1) % m_SepNum - (m_SepNum / 2) <= 0)
                {
                    if (i == (temp + 1) / m_SepNum)
                    {
                        m_leg.transform.Find("RightLeg").gameObject.SetActive(false);
                    }
                }
            }
            for (int i = 0; i < m_circleList.Count; i++)
            {
                m_circleList[i].SetActive(false);
            }
            yield return new WaitForSeconds(0.3f);
            // Slices left behind drop to y -3.5. With enough yellow, that means the yellow slices
            // not moved (counted back from the end) plus all red; yellow 3 with answer 1 drops
            // yellow 1 and 0. Otherwise it means the red slices from temp+1 minus the yellow count
            // onward, counted from the end.
            if (m_yellowList.Count >= temp + 1)
            {
                for (int i = temp + 1; i < m_yellowList.Count; i++)
                {
                    iTween.MoveTo(m_yellowList[m_yellowList.Count - 1 - i], iTween.Hash("y", -3.5f, "time", 1f, "EaseType", "linear"));
                }
                for (int i = 0; i < m_redList.Count; i++)
                {
                    iTween.MoveTo(m_redList[i], iTween.Hash("y", -3.5f, "time", 1f, "EaseType", "linear"));
                }
                // The beacon goes half a unit left of the first red slice.
                p_beaconMiddle.transform.position = new Vector3(m_redList[0].transform.position.x - 0.5f, 0f, 0f);
            }
            else
            {
                for (int i = temp + 1 - m_yellowList.Count; i < m_redList.Count; i++)
                {
                    iTween.MoveTo(m_redList[m_redList.Count - 1 - i], iTween.Hash("y", -3.5f, "time", 1f, "EaseType", "linear"));
                }
                p_beaconMiddle.transform.position = new Vector3(m_redList[0].transform.position.x - 0.5f, 0f, 0f);
            }

            yield return new WaitForSeconds(1f);
            m_currentTestIsCorrect = false;
            Finish();            
        }
 
    }

    /// <summary>
    /// Zero answer for a subtraction. The minus sign slides right and fades, border copies of the
    /// yellow slices slide onto the last red slices, and both are hidden, with the cancelled red
    /// slices removed from m_redList. The test is correct only when the red and yellow counts were
    /// equal; otherwise the remaining red slices drop and it fails.
    /// </summary>
    private IEnumerator SubZeroAnimation()
    {
        // Only x is tweened, to 2, over 0.5 seconds; the fade to alpha 0 starts after the wait.
        iTween.MoveTo(m_subSign, iTween.Hash("x", 2, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);
        iTween.ColorTo(m_subSign, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));

        // One border slice per yellow slice, named and shaped like first-circle slices but with
        // 1.4f instead of 1.35f as the first CreateMesh argument and sorting order 5.
        for (int i = 0; i < m_yellowList.Count; i++)
        {
            m_circleMesh = new CircleMesh();
            m_drawCircle = Instantiate(m_drawCirclePrefab);
            m_drawCircle.name = (-(360 / m_SepNum) * i).ToString();
            m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_subBorderPrefab.GetComponent<SpriteRenderer>().sprite.texture;
            m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
            m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
            m_drawCircle.GetComponent<Renderer>().sortingOrder = 5;
            m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.4f, 50, 0f, (360 / m_SepNum), -90 - (i + 1) * (360 / m_SepNum));
            // Local zero under the yellow group puts the border on the single yellow circle, which
            // sits at local x 0.
            m_drawCircle.transform.SetParent(m_yellowParent.transform);
            m_drawCircle.transform.localPosition = Vector3.zero;
            m_subList.Add(m_drawCircle);
        }

        //SubLine
        if(m_currentLevel < 4)
        {
            // Below level 4 each border slice gets its two edge lines. From level 4 up,
            // m_randomNum splits each slice into 2 or 3 finer sectors, with line i parented to
            // border i/2 or i/3.
            for (int i = 0; i < m_subList.Count; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    m_subLine = Instantiate(m_subLinePrefab);
                    m_subLine.name = "SubLine" + j.ToString();
                    m_subLine.transform.localEulerAngles = new Vector3(0f, 0f, (-90 - (i + j) * (360 / m_SepNum)));
                    m_subLine.transform.SetParent(m_subList[i].transform);
                    m_subLine.transform.localPosition = Vector3.zero;
                }
            }
        }
        else
        {
            if(m_randomNum[m_currentTest] % 3 == 0)
            {
                for (int i = 0; i < m_subList.Count * 2; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        m_subLine = Instantiate(m_subLinePrefab);
                        m_subLine.name = "SubLine" + j.ToString();
                        m_subLine.transform.localEulerAngles = new Vector3(0f, 0f, (-90 - (i + j) * (360 / (m_SepNum * 2))));
                        m_subLine.transform.SetParent(m_subList[i/2].transform);
                        m_subLine.transform.localPosition = Vector3.zero;
                    }
                }
            }
            else if(m_randomNum[m_currentTest] % 3 == 1)
            {
                for (int i = 0; i < m_subList.Count * 3; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        m_subLine = Instantiate(m_subLinePrefab);
                        m_subLine.name = "SubLine" + j.ToString();
                        m_subLine.transform.localEulerAngles = new Vector3(0f, 0f, (-90 - (i + j) * (360 / (m_SepNum * 3))));
                        m_subLine.transform.SetParent(m_subList[i / 3].transform);
                        m_subLine.transform.localPosition = Vector3.zero;
                    }
                }
            }
        }
        

        // Hides the yellow circle so only the border slices stand for the subtrahend.
        m_yellowCircle.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < m_subList.Count; i++)
        {
            // Border i lands on red slice Count - borderCount + i, so the subtrahend cancels the
            // last red slices: 5 red and 2 yellow target red 3 and 4.
            iTween.MoveTo(m_subList[i], iTween.Hash("position", m_redList[m_redList.Count - m_subList.Count + i].transform.position, "time", 0.8f, "EaseType", "linear"));
            iTween.RotateTo(m_subList[i], iTween.Hash("z", int.Parse(m_redList[m_redList.Count - m_subList.Count + i].name) - int.Parse(m_subList[i].name), "time", 0.8f, "EaseType", "linear"));
        }
        // Waits 0.85 s, a little longer than the 0.8 s tween, before hiding both sets.
        yield return new WaitForSeconds(0.85f);
        for (int i = 0; i < m_subList.Count; i++)
        {
            m_subList[i].SetActive(false);
        }
        for (int i = m_redList.Count - m_subList.Count; i < m_redList.Count; i++)
        {
            m_redList[i].SetActive(false);
        }
        // tempRed keeps the red count before removal; the loop runs once per border slice, each
        // time removing the current last element.
        int tempRed = m_redList.Count;
        for (int i = tempRed - m_subList.Count; i < tempRed; i++)
        {
            m_redList.Remove(m_redList[m_redList.Count - 1]);
        }
        yield return new WaitForSeconds(0.5f);
        // Zero is right only when red and yellow counts match, which leaves no red slice.
        if (tempRed - m_yellowList.Count == 0)
        {
            m_redParent.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            // Remaining red slices drop, and the beacon goes half a unit left of the first one.
            for(int i = 0; i < m_redList.Count; i++)
            {
                iTween.MoveTo(m_redList[i], iTween.Hash("y", -3.5f, "time", 1f, "EaseType", "linear"));
            }
            p_beaconMiddle.transform.position = new Vector3(m_redList[0].transform.position.x - 0.5f, 0f, 0f);
            yield return new WaitForSeconds(1f);
            m_currentTestIsCorrect = false;
            Finish();
        }
    }

    /// <summary>
    /// Animates a subtraction answer of temp+1 slices. The yellow slices are first cancelled
    /// against the last red slices as in SubZeroAnimation, then the answer is compared with the
    /// difference tempRed minus the yellow count. If equal, the remaining red slices move into the
    /// slots, legs appear and m_parent hops with the test correct. If too large, they move in and
    /// slots blink; if too small, temp+1 red slices from the end move and the rest drop.
    /// </summary>
    private IEnumerator SubMoveWaterMelon(int temp)
    {
        iTween.MoveTo(m_subSign, iTween.Hash("x", 2, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.5f);
        iTween.ColorTo(m_subSign, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
        for(int i = 0; i < m_yellowList.Count; i++)
        {

            // Borders for yellow indices from m_SepNum on use the second-circle names and mesh
            // values.
            if(i < m_SepNum)
            {
                m_circleMesh = new CircleMesh();
                m_drawCircle = Instantiate(m_drawCirclePrefab);
                m_drawCircle.name = (-(360 / m_SepNum) * i).ToString();
                m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_subBorderPrefab.GetComponent<SpriteRenderer>().sprite.texture;
                m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
                m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                m_drawCircle.GetComponent<Renderer>().sortingOrder = 5;
                m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.4f, 50, 0f, (360 / m_SepNum), -90 - (i + 1) * (360 / m_SepNum));
                // Each border first sits on its own yellow slice at local zero, and is moved under
                // m_yellowParent below, keeping that world position.
                m_drawCircle.transform.SetParent(m_yellowList[i].transform);
                m_drawCircle.transform.localPosition = Vector3.zero;
            }
            else
            {
                m_circleMesh = new CircleMesh();
                m_drawCircle = Instantiate(m_drawCirclePrefab);
                m_drawCircle.name = (-(360 / m_SepNum) * (i - m_SepNum)).ToString();
                m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_subBorderPrefab.GetComponent<SpriteRenderer>().sprite.texture;
                m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
                m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                m_drawCircle.GetComponent<Renderer>().sortingOrder = 5;
                m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.4f, 50, 0f, (360 / m_SepNum), (-90 - ((i - m_SepNum + 1) * (360 / m_SepNum))));
                m_drawCircle.transform.SetParent(m_yellowList[i].transform);
                m_drawCircle.transform.localPosition = Vector3.zero;
            }
            m_subList.Add(m_drawCircle);
        }

        //SubLine
        if (m_currentLevel < 4)
        {
            for (int i = 0; i < m_subList.Count; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    m_subLine = Instantiate(m_subLinePrefab);
                    m_subLine.name = "SubLine" + j.ToString();
                    m_subLine.transform.localEulerAngles = new Vector3(0f, 0f, (-90 - (i + j) * (360 / m_SepNum)));
                    m_subLine.transform.SetParent(m_subList[i].transform);
                    m_subLine.transform.localPosition = Vector3.zero;
                }
            }
        }
        else
        {
            if (m_randomNum[m_currentTest] % 3 == 0)
            {
                for (int i = 0; i < m_subList.Count * 2; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        m_subLine = Instantiate(m_subLinePrefab);
                        m_subLine.name = "SubLine" + j.ToString();
                        m_subLine.transform.localEulerAngles = new Vector3(0f, 0f, (-90 - (i + j) * (360 / (m_SepNum * 2))));
                        m_subLine.transform.SetParent(m_subList[i / 2].transform);
                        m_subLine.transform.localPosition = Vector3.zero;
                    }
                }
            }
            else if (m_randomNum[m_currentTest] % 3 == 1)
            {
                for (int i = 0; i < m_subList.Count * 3; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        m_subLine = Instantiate(m_subLinePrefab);
                        m_subLine.name = "SubLine" + j.ToString();
                        m_subLine.transform.localEulerAngles = new Vector3(0f, 0f, (-90 - (i + j) * (360 / (m_SepNum * 3))));
                        m_subLine.transform.SetParent(m_subList[i / 3].transform);
                        m_subLine.transform.localPosition = Vector3.zero;
                    }
                }
            }
        }

        for(int i = 0; i < m_subList.Count; i++)
        {
            m_subList[i].transform.SetParent(m_yellowParent.transform);
        }
        // The reparenting above must come first, or hiding the yellow circles would hide the
        // borders with them.
        for(int i = 0; i < m_yellowCircleList.Count; i++)
        {
            m_yellowCircleList[i].SetActive(false);
        }
        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < m_subList.Count; i++)
        {
            // Same targeting as SubZeroAnimation: border i lands on red slice Count - borderCount
            // + i.
            iTween.MoveTo(m_subList[i], iTween.Hash("position", m_redList[m_redList.Count - m_subList.Count + i].transform.position, "time", 0.8f, "EaseType", "linear"));
            iTween.RotateTo(m_subList[i], iTween.Hash("z", int.Parse(m_redList[m_redList.Count - m_subList.Count + i].name) - int.Parse(m_subList[i].name), "time", 0.8f, "EaseType", "linear"));
        }
        yield return new WaitForSeconds(0.85f);
        for (int i = 0; i < m_subList.Count; i++)
        {
            m_subList[i].SetActive(false);
        }
        for (int i = m_redList.Count - m_subList.Count; i < m_redList.Count; i++)
        {
            m_redList[i].SetActive(false);
        }
        int tempRed = m_redList.Count;
        for (int i = tempRed - m_subList.Count; i < tempRed; i++)
        {
            m_redList.Remove(m_redList[m_redList.Count - 1]);
        }
        yield return new WaitForSeconds(0.3f);


        // Answer equal to the difference: the remaining red slices go to slots 0 onward at sorting
        // order 6, drawn over everything, and drop back to 4 once they arrive.
        if (temp + 1 == tempRed - m_yellowList.Count)
        {
            m_parent = new GameObject("Parent");
            for (int i = 0; i < m_redList.Count; i++)
            {
                m_redList[i].GetComponent<Renderer>().sortingOrder = 6;
                iTween.MoveTo(m_redList[i], iTween.Hash("position", m_whiteList[i].transform.position, "time", 0.8f, "EaseType", "linear"));
                iTween.RotateTo(m_redList[i], iTween.Hash("z", int.Parse(m_whiteList[i].name) - int.Parse(m_redList[i].name), "time", 0.8f, "EaseType", "linear"));
                m_redList[i].transform.SetParent(m_parent.transform);
            }
            yield return new WaitForSeconds(0.85f);
            for (int i = 0; i < m_redList.Count; i++)
            {
                m_redList[i].GetComponent<Renderer>().sortingOrder = 4;
            }
            // Hiding the red group leaves the kept slices visible because they now belong to
            // m_parent.
            m_redParent.SetActive(false);
            for (int i = 0; i < (temp / m_SepNum) + 1; i++)
            {
                m_leg = Instantiate(m_legPrefab);
                m_leg.name = "Leg" + i.ToString();
                m_leg.transform.position = new Vector3(m_circleList[i].transform.position.x, -3, 0);
                m_leg.transform.SetParent(m_parent.transform);
                if ((temp + 1) % m_SepNum - (m_SepNum / 2) <= 0)
                {
                    if (i == (temp + 1) / m_SepNum)
                    {
                        m_leg.transform.Find("RightLeg").gameObject.SetActive(false);
                    }
                }
            }
            for (int i = 0; i < m_circleList.Count; i++)
            {
                m_circleList[i].SetActive(false);
            }
            yield return new WaitForSeconds(0.3f);
            m_parent.AddComponent<BoxCollider2D>();
            m_parent.AddComponent<Rigidbody2D>();
            m_parent.GetComponent<BoxCollider2D>().isTrigger = true;
            m_controlUpdate = true;
            m_parent.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
            m_currentTestIsCorrect = true;
            Finish();
        }
        else if(temp + 1 > tempRed - m_yellowList.Count)
        {
            // Answer larger than the difference: same move, then the red group is hidden, legs are
            // added and slots from m_redList.Count to temp blink twice; the test fails with the
            // beacon at x -2.
            m_parent = new GameObject("Parent");
            for (int i = 0; i < m_redList.Count; i++)
            {
                m_redList[i].GetComponent<Renderer>().sortingOrder = 6;
                iTween.MoveTo(m_redList[i], iTween.Hash("position", m_whiteList[i].transform.position, "time", 0.8f, "EaseType", "linear"));
                iTween.RotateTo(m_redList[i], iTween.Hash("z", int.Parse(m_whiteList[i].name) - int.Parse(m_redList[i].name), "time", 0.8f, "EaseType", "linear"));
                m_redList[i].transform.SetParent(m_parent.transform);
            }
            yield return new WaitForSeconds(0.85f);
            m_redParent.SetActive(false);
            for (int i = 0; i < (temp / m_SepNum) + 1; i++)
            {
                m_leg = Instantiate(m_legPrefab);
                m_leg.name = "Leg" + i.ToString();
                m_leg.transform.position = new Vector3(m_circleList[i].transform.position.x, -3, 0);
                m_leg.transform.SetParent(m_parent.transform);
                if ((temp + 1) % m_SepNum - (m_SepNum / 2) <= 0)
                {
                    if (i == (temp + 1) / m_SepNum)
                    {
                        m_leg.transform.Find("RightLeg").gameObject.SetActive(false);
                    }
                }
            }
            for (int i = 0; i < m_redList.Count; i++)
            {
                m_redList[i].GetComponent<Renderer>().sortingOrder = 4;
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_redList.Count; i < temp + 1; i++)
            {
                m_whiteList[i].SetActive(false);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_redList.Count; i < temp + 1; i++)
            {
                m_whiteList[i].SetActive(true);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_redList.Count; i < temp + 1; i++)
            {
                m_whiteList[i].SetActive(false);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_redList.Count; i < temp + 1; i++)
            {
                m_whiteList[i].SetActive(true);
            }
            yield return new WaitForSeconds(0.3f);
            m_currentTestIsCorrect = false;
            p_beaconMiddle.transform.position = new Vector3(-2f, 0f, 0f);
            Finish();
        }
        else
        {
            // Answer smaller: temp+1 red slices from the end of m_redList go to slots 0 onward, so
            // slot 0 gets the last one. The red group stays visible so the rest can drop.
            m_parent = new GameObject("Parent");
            for (int i = 0; i < temp + 1; i++)
            {
                m_redList[i].GetComponent<Renderer>().sortingOrder = 6;
                iTween.MoveTo(m_redList[m_redList.Count - 1 - i], iTween.Hash("position", m_whiteList[i].transform.position, "time", 0.8f, "EaseType", "linear"));
                iTween.RotateTo(m_redList[m_redList.Count - 1 - i], iTween.Hash("z", int.Parse(m_whiteList[i].name) - int.Parse(m_redList[m_redList.Count - 1 - i].name), "time", 0.8f, "EaseType", "linear"));
                m_redList[m_redList.Count - 1 - i].transform.SetParent(m_parent.transform);
            }
            yield return new WaitForSeconds(0.85f);
            for (int i = 0; i < (temp / m_SepNum) + 1; i++)
            {
                m_leg = Instantiate(m_legPrefab);
                m_leg.name = "Leg" + i.ToString();
                m_leg.transform.position = new Vector3(m_circleList[i].transform.position.x, -3, 0);
                m_leg.transform.SetParent(m_parent.transform);
                if ((temp + 1) % m_SepNum - (m_SepNum / 2) <= 0)
                {
                    if (i == (temp + 1) / m_SepNum)
                    {
                        m_leg.transform.Find("RightLeg").gameObject.SetActive(false);
                    }
                }
            }
            for (int i = 0; i < m_circleList.Count; i++)
            {
                m_circleList[i].SetActive(false);
            }
            yield return new WaitForSeconds(0.3f);
            // Red slices not moved, counted back from the end starting at temp+1, drop to y -3.5:
            // with 4 left and answer 1 they are indices 2, 1 and 0.
            for (int i = temp + 1; i < m_redList.Count; i++)
            {
                iTween.MoveTo(m_redList[m_redList.Count - 1 - i], iTween.Hash("y", -3.5f, "time", 1f, "EaseType", "linear"));
            }
            yield return new WaitForSeconds(1f);
            m_currentTestIsCorrect = false;
            // After the drop, the beacon goes half a unit left of the first red slice and the test
            // fails.
            p_beaconMiddle.transform.position = new Vector3(m_redList[0].transform.position.x - 0.5f, 0f, 0f);
            Finish();
        }
    }
}
