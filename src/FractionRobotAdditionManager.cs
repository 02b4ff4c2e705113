/*
 * Runs a fraction-addition exercise: two fractions are drawn as red and yellow slices of circles,
 * and the player answers by highlighting that many slices across up to three white answer circles.
 * Start loads prefabs and the font, rolls m_maxTest tests in InitGameVariables, and then
 * BuildSectionUI lays out the current test. The shared field m_SepNum ends up as the answer
 * circles' slice count, and MouseActions and the animations divide by it. A click in MouseActions
 * starts MoveWaterMelon or ZeroAnimation, which move the pieces into the chosen slots and call
 * Finish with the verdict. On a right answer the pieces become a legged body that Update makes hop
 * to the right, and NewTest tears everything down and rebuilds for m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Overrides SectionManager's LoadAssetBundle, InitGameVariables, BuildSectionUI, MouseActions and
/// NewTest, and uses its inherited p_ members (asset bundle, player, redo, info, gold, confirm
/// button, beacon, p_blocked).
/// </summary>
public class FractionRobotAdditionManager : SectionManager
{
    #region member variables
    //model variable
    MeshFilter m_meshFilter;

    //member variable
    GameObject m_circle;
    GameObject m_redCircle;
    GameObject m_yellowCircle;
    /// <summary>
    /// A new instance is made for every slice, and only CreateMesh is called on it.
    /// </summary>
    CircleMesh m_circleMesh;
    GameObject m_drawCircle;
    GameObject m_line;
    GameObject m_addSign;
    GameObject m_equalSign;
    GameObject m_Num;
    GameObject m_button;
    /// <summary>
    /// Created only when an answer is committed. It takes the moved pieces and the legs, later gets
    /// a Rigidbody2D, and is the object Update moves.
    /// </summary>
    GameObject m_parent;
    GameObject m_redParent;
    GameObject m_yellowParent;
    GameObject m_circleParent;
    GameObject m_leg;
    /// <summary>
    /// Tablet only: the white slice or button picked by an enter event, waiting for
    /// p_iOSConfirmButton; reset to null when the pick is committed.
    /// </summary>
    GameObject m_clickObj;

    //prefab and texture variable
    Sprite m_BGPrefab;
    GameObject m_circlePrefab;
    GameObject m_redCirclePrefab;
    GameObject m_yellowCirclePrefab;
    GameObject m_drawCirclePrefab;
    GameObject m_linePrefab;
    GameObject m_addSignPrefab;
    GameObject m_equalSignPrefab;
    GameObject m_NumPrefab;
    GameObject m_buttonPrefab;
    GameObject m_legPrefab;

    //gameobject array or list variable
    List<GameObject> m_redList = new List<GameObject>();
    List<GameObject> m_yellowList = new List<GameObject>();
    /// <summary>
    /// Every answer slice of the three white circles, circle by circle, so slice s of circle c sits
    /// at index c * m_SepNum + s; a hover on index i means i + 1 slices.
    /// </summary>
    List<GameObject> m_whiteList = new List<GameObject>();
    /// <summary>
    /// The three white answer circles; only circle 0 is active after BuildSectionUI, and hovering
    /// reveals the others.
    /// </summary>
    List<GameObject> m_circleList = new List<GameObject>();
    /// <summary>
    /// Gathers each piece moved into the answer; NewTest empties it.
    /// </summary>
    List<GameObject> m_allList = new List<GameObject>();
    /// <summary>
    /// Invisible hover targets over answer circles 1 and 2, named "1" and "2"; destroyed once an
    /// answer is committed.
    /// </summary>
    List<GameObject> m_colliderList = new List<GameObject>();

    //game variable
    int m_maxTest = 7;
    int m_currentTest;
    bool m_currentTestIsCorrect;
    bool m_duringAnimation;
    /// <summary>
    /// Read from GameController; InitGameVariables handles the values 0 to 4.
    /// </summary>
    int m_currentLevel;
    /// <summary>
    /// Index of the last answer circle revealed by hovering; MouseActions raises and lowers it as
    /// whole circles are covered or left.
    /// </summary>
    int m_index;
    /// <summary>
    /// Set when the hover moves back into an earlier circle that is not its last slice, so the
    /// following block in MouseActions hides the circles after it.
    /// </summary>
    bool m_nextCirle;
    /// <summary>
    /// Per-test denominator rolled in InitGameVariables; level 4 doubles it in BuildSectionUI when
    /// m_randomNum is even.
    /// </summary>
    int[] m_randomSepNum;
    int[] m_randomRedNum;
    int[] m_randomYellowNum;
    bool m_controlUpdate;
    /// <summary>
    /// How many circles the red fraction occupies (1 or 2); m_yellowCircleNum is the same for
    /// yellow.
    /// </summary>
    int[] m_circleNum;
    int[] m_yellowCircleNum;
    /// <summary>
    /// Per-test roll of 0 to 9 whose parity and remainder mod 3 pick the layout in levels 2 to 4,
    /// read again in BuildSectionUI.
    /// </summary>
    int[] m_randomNum;
    /// <summary>
    /// Rewritten by each circle built in BuildSectionUI, so after it finishes it holds the white
    /// circles' slice count, which MouseActions, m_Num and MoveWaterMelon depend on.
    /// </summary>
    int m_SepNum;
    /// <summary>
    /// Level 4 only: its parity chooses which operand gets the finer or coarser dividers.
    /// </summary>
    int[] m_randomChangeNum;
    /// <summary>
    /// True from the moment an answer is committed until NewTest; it blocks redo and the return,
    /// info and gold buttons.
    /// </summary>
    bool m_controlRedo;
    /// <summary>
    /// Tablet only: index of the last highlighted white slice, so a new pick can first clear that
    /// highlight.
    /// </summary>
    int m_mousePos;
    /// <summary>
    /// Latch for the hop in Update: set when a kick is given, cleared once the body is above y 0
    /// again.
    /// </summary>
    bool isTrue = false;

    #endregion
    #region unity functions
    void Start()
    {
        // The order matters: LoadFont reads m_NumPrefab set by LoadAssetBundle, and BuildSectionUI
        // reads the arrays InitGameVariables fills.
        BuildCommonUI();
        LoadAssetBundle();
        LoadFont();

        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    /// <summary>
    /// Does nothing until MoveWaterMelon sets m_controlUpdate on a right answer, and pauses while
    /// p_blocked.
    /// </summary>
    void Update()
    {
        if (m_controlUpdate && !p_blocked)
        {
            // Rearms the latch once the body has risen above 0, allowing the next kick.
            if (m_parent.transform.position.y > 0)
            {
                isTrue = false;
            }

            // Each time the body comes down to y 0 or below it gets one kick, horizontal speed 3
            // plus an upward force of 200; the latch stops the kick repeating every frame while it
            // is still below 0.
            if (m_parent.transform.position.y <= 0 && !isTrue)
            {
                isTrue = true;
                m_parent.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
                m_parent.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 200));
            }
        }
    }
    #endregion
    #region class variable functions
    /// <summary>
    /// Loads the background sprite and every prefab from p_assetBundle by name; BuildSectionUI
    /// instantiates from these fields.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        //texture and prefab variable
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section1");
        m_drawCirclePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_DrawCircle");
        m_circlePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Circle");
        m_redCirclePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_RedCircle");
        m_yellowCirclePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_YellowCircle");
        m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Line");
        m_addSignPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_AddSign");
        m_equalSignPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_EqualSign");
        m_NumPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Num");
        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Button");
        m_legPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Leg");
    }

    protected void LoadFont()
    {
        // The font is set on the prefab asset itself, so each m_Num cloned later by Instantiate
        // already carries it; the prefab must have children Up, Line, Down and Zero.
        Font font = ResourceManager.Instance.defaultChineseFont;
        m_NumPrefab.transform.Find("Up").GetComponent<TextMesh>().font = font;
        m_NumPrefab.transform.Find("Up").GetComponent<MeshRenderer>().material = font.material;
        m_NumPrefab.transform.Find("Line").GetComponent<TextMesh>().font = font;
        m_NumPrefab.transform.Find("Line").GetComponent<MeshRenderer>().material = font.material;
        m_NumPrefab.transform.Find("Down").GetComponent<TextMesh>().font = font;
        m_NumPrefab.transform.Find("Down").GetComponent<MeshRenderer>().material = font.material;
        m_NumPrefab.transform.Find("Zero").GetComponent<TextMesh>().font = font;
        m_NumPrefab.transform.Find("Zero").GetComponent<MeshRenderer>().material = font.material;
    }

    /// <summary>
    /// Rolls every test up front, so RedoCurrentTest and NewTest rebuild the same test for a given
    /// m_currentTest.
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
        // Each pass fills index i for the current level; a level outside 0 to 4 leaves all values
        // at 0.
        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0)
            {
                m_circleNum[i] = 1;
                m_yellowCircleNum[i] = 1;
                // Integer Random.Range excludes its upper bound: the denominator is 2 or 3 and
                // each numerator 1 to denominator minus 1, so both fractions are proper and fit in
                // one circle.
                m_randomSepNum[i] = Random.Range(2, 4);
                m_randomRedNum[i] = Random.Range(1, m_randomSepNum[i]);
                m_randomYellowNum[i] = Random.Range(1, m_randomSepNum[i]);
            }
            else if (m_currentLevel == 1)
            {
                m_circleNum[i] = 1;
                m_yellowCircleNum[i] = 1;
                // An even roll of 0 to 9 gives thirds, an odd one sixths, five values each.
                if (Random.Range(0, 10) % 2 == 0)
                {
                    m_randomSepNum[i] = 3;
                }
                else
                {
                    m_randomSepNum[i] = 6;
                }
                m_randomRedNum[i] = Random.Range(1, m_randomSepNum[i]);
                m_randomYellowNum[i] = Random.Range(1, m_randomSepNum[i]);
            }
            else if (m_currentLevel == 2)
            {
                // The parity of this roll decides which operand spans two circles; BuildSectionUI
                // does not reread it below level 3.
                m_randomNum[i] = Random.Range(0, 10);
                if (Random.Range(0, 10) % 2 == 0)
                {
                    m_randomSepNum[i] = 3;
                    if (m_randomNum[i] % 2 == 0)
                    {
                        m_circleNum[i] = 2;
                        m_yellowCircleNum[i] = 1;
                        // Red is 4 or 5 thirds, more than a whole, so it takes the second red
                        // circle; yellow is 1 or 2 thirds.
                        m_randomRedNum[i] = Random.Range(4, 6);
                        m_randomYellowNum[i] = Random.Range(1, 3);
                    }
                    else
                    {
                        m_circleNum[i] = 1;
                        m_yellowCircleNum[i] = 2;
                        m_randomRedNum[i] = Random.Range(1, 3);
                        m_randomYellowNum[i] = Random.Range(4, 6);
                    }
                }
                else
                {
                    m_randomSepNum[i] = 6;
                    if (m_randomNum[i] % 2 == 0)
                    {
                        m_circleNum[i] = 2;
                        m_yellowCircleNum[i] = 1;
                        // With sixths the larger operand is 7 to 11, again more than one circle,
                        // and the smaller one 1 to 5.
                        m_randomRedNum[i] = Random.Range(7, 12);
                        m_randomYellowNum[i] = Random.Range(1, 6);
                    }
                    else
                    {
                        m_circleNum[i] = 1;
                        m_yellowCircleNum[i] = 2;
                        m_randomRedNum[i] = Random.Range(1, 6);
                        m_randomYellowNum[i] = Random.Range(7, 12);
                    }
                }
            }
            else if (m_currentLevel == 3)
            {
                // Level 3 always uses sixths and one circle each; one operand is 2 or 4 sixths,
                // and BuildSectionUI draws that side with three dividers so it reads as thirds.
                m_circleNum[i] = 1;
                m_yellowCircleNum[i] = 1;
                m_randomNum[i] = Random.Range(0, 10);
                m_randomSepNum[i] = 6;
                // Odd roll: red is any 1 to 5 sixths and yellow is 2 or 4; even roll swaps the
                // roles.
                if (m_randomNum[i] % 2 != 0)
                {
                    m_randomRedNum[i] = Random.Range(1, m_randomSepNum[i]);
                    m_randomYellowNum[i] = Random.Range(1, 3) * 2;
                }
                else
                {
                    m_randomRedNum[i] = Random.Range(1, 3) * 2;
                    m_randomYellowNum[i] = Random.Range(1, m_randomSepNum[i]) ;
                }
            }
            else if (m_currentLevel == 4)
            {
                // Level 4 rolls the layout and a second value for the dividers; the stored
                // denominator is 3 and BuildSectionUI turns it into 6 when m_randomNum is even.
                m_randomNum[i] = Random.Range(0, 10);
                m_randomChangeNum[i] = Random.Range(0, 10);
                m_randomSepNum[i] = 3;
                // The remainder mod 3 picks which side spans two circles (0 red, 1 yellow, 2
                // both), and the parity picks the count: even gives 8, drawn as sixths, odd gives
                // 4, drawn as thirds.
                if (m_randomNum[i] % 3 == 0)
                {
                    m_circleNum[i] = 2;
                    m_yellowCircleNum[i] = 1;
                    if (m_randomNum[i] % 2 == 0)
                    {
                        // Random.Range(2, 3) can only return 2, so this is 8 and the odd branch 4;
                        // the same holds for each Random.Range(2, 3) below.
                        m_randomRedNum[i] = Random.Range(2, 3) * 2 * 2;
                        m_randomYellowNum[i] = Random.Range(1, 3);
                    }
                    else
                    {
                        m_randomRedNum[i] = Random.Range(2, 3) * 2;
                        m_randomYellowNum[i] = Random.Range(1, 3);
                    }
                }
                else if (m_randomNum[i] % 3 == 1)
                {
                    m_circleNum[i] = 1;
                    m_yellowCircleNum[i] = 2;
                    if (m_randomNum[i] % 2 == 0)
                    {
                        m_randomRedNum[i] = Random.Range(1, 3);
                        m_randomYellowNum[i] = Random.Range(2, 3) * 2 * 2;
                    }
                    else
                    {
                        m_randomRedNum[i] = Random.Range(1, 3);
                        m_randomYellowNum[i] = Random.Range(2, 3) * 2;
                    }
                }
                else if (m_randomNum[i] % 3 == 2)
                {
                    m_circleNum[i] = 2;
                    m_yellowCircleNum[i] = 2;
                    if (m_randomNum[i] % 2 == 0)
                    {
                        m_randomRedNum[i] = Random.Range(2, 3) * 2 * 2;
                        m_randomYellowNum[i] = Random.Range(2, 3) * 2 * 2;
                    }
                    else
                    {
                        m_randomRedNum[i] = Random.Range(2, 3) * 2;
                        m_randomYellowNum[i] = Random.Range(2, 3) * 2;
                    }
                }
            }
            // If a test repeats the previous one's denominator and both numerators, i is stepped
            // back so the loop rolls that index again; only neighbouring tests are compared, and
            // the circle counts are not.
            if (i != 0)
            {
                if (m_randomSepNum[i] == m_randomSepNum[i - 1] && m_randomRedNum[i] == m_randomRedNum[i - 1]
					&& m_randomYellowNum[i] == m_randomYellowNum[i - 1])
                {
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// Builds the question (red plus yellow), the three white answer circles, their hover overlays,
    /// the fraction label and the answer button, all for m_currentTest.
    /// </summary>
    protected override void BuildSectionUI()
    {
        // The tablet confirm button starts off; MouseActions turns it on only after a slice or the
        // button has been picked.
        ChangeiOSConfirmButton(false);

        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
        p_player.transform.position = new Vector3(p_player.transform.position.x, -3.3f, 0);

        m_addSign = Object.Instantiate(m_addSignPrefab);
        m_addSign.name = "AddSign";
        m_addSign.transform.position = new Vector3(0, 1.4f, 0);
        m_equalSign = Object.Instantiate(m_equalSignPrefab);
        m_equalSign.name = "EqualSign";
        m_equalSign.transform.position = new Vector3(-3, -3, 0);

        // Red circles are laid out under one parent, so they can be placed and later hidden
        // together.
        m_redParent = new GameObject("RedParent");
        for (int i = 0; i < m_circleNum[m_currentTest]; i++)
        {
            m_redCircle = Object.Instantiate(m_circlePrefab);
            m_redCircle.name = "RedCircle";
            m_redCircle.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
            // temp is how many slices go into the first circle (the numerator capped at the
            // denominator) and temp2 how many dividers are drawn; a second circle gets numerator
            // minus temp slices.
            int temp = 0;
            int temp2 = 0;
            if (m_currentLevel < 3)
            {
                m_SepNum = m_randomSepNum[m_currentTest];
                temp2 = m_SepNum;
                // Example at level 2 with thirds and red 5: the first circle gets 3 slices and the
                // second 5 - 3 = 2.
                if (m_randomRedNum[m_currentTest] >= m_randomSepNum[m_currentTest])
                {
                    temp = m_SepNum;
                }
                else
                {
                    temp = m_randomRedNum[m_currentTest];
                }
            }
            else if (m_currentLevel == 3)
            {
                m_SepNum = m_randomSepNum[m_currentTest];
                if (m_randomRedNum[m_currentTest] >= m_randomSepNum[m_currentTest])
                {
                    temp = m_SepNum;
                }
                else
                {
                    temp = m_randomRedNum[m_currentTest];
                }
                // For level 3 an even roll means red is 2 or 4 sixths, so only 3 dividers are
                // drawn; 4 sixth-slices then look like 2/3.
                if (m_randomNum[m_currentTest] % 2 == 0)
                {
                    temp2 = m_SepNum/2;
                }
                else
                {
                    temp2 = m_SepNum;
                }
            }
            else if (m_currentLevel == 4)
            {
                // Level 4, even roll: sixths. Red 8 puts 6 slices in the first circle and 2 in the
                // second; m_randomChangeNum picks 3 or 6 dividers.
                if (m_randomNum[m_currentTest] % 2 == 0)
                {
                    m_SepNum = m_randomSepNum[m_currentTest] * 2;
                    if (m_randomRedNum[m_currentTest] >= m_SepNum)
                    {
                        temp = m_SepNum;
                    }
                    else
                    {
                        temp = m_randomRedNum[m_currentTest];
                    }
                    if (m_randomChangeNum[m_currentTest] % 2 == 0)
                    {
                        temp2 = m_SepNum/2;
                    }
                    else
                    {
                        temp2 = m_SepNum;
                    }
                }
                else
                {
                    // Level 4, odd roll: thirds. Red 4 gives 3 + 1 slices; m_randomChangeNum picks
                    // 3 dividers or 6, which splits each third in two.
                    m_SepNum = m_randomSepNum[m_currentTest];
                    if (m_randomRedNum[m_currentTest] >= m_SepNum)
                    {
                        temp = m_SepNum;
                    }
                    else
                    {
                        temp = m_randomRedNum[m_currentTest];
                    }
                    if (m_randomChangeNum[m_currentTest] % 2 == 0)
                    {
                        temp2 = m_SepNum;
                    }
                    else
                    {
                        temp2 = m_SepNum * 2;
                    }
                }
            }

            // Only the first circle uses temp; the second circle receives the remainder.
            if (i == 0)
            {
                for (int j = 0; j < temp; j++)
                {
                    m_circleMesh = new CircleMesh();
                    m_drawCircle = Object.Instantiate(m_drawCirclePrefab);
                    // The name stores the slice's angle in degrees, which MoveWaterMelon parses to
                    // work out a rotation; for thirds the names are 0, -120, -240.
                    m_drawCircle.name = (-(360/m_SepNum) * j).ToString();
                    m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_redCirclePrefab.GetComponent<SpriteRenderer>().sprite.texture;
                    m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
                    m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                    m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
					// Each slice is a separate mesh whose last argument steps by 360 / m_SepNum
					// per slice; 2, 3 and 6 all divide 360 exactly, so no degrees are lost to
					// integer division.
					m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0, 360 / m_SepNum, -90 - (j + 1) * (360 /m_SepNum));
                    m_drawCircle.transform.SetParent(m_redCircle.transform);
                    m_redList.Add(m_drawCircle);
                }
            }
            else
            {
                // The second circle's slices continue the numbering past a full turn: for thirds,
                // j = 0 is named -120 * (0 - 3) = 360 and j = 1 is 240.
                for (int j = 0; j < m_randomRedNum[m_currentTest] - temp; j++)
                {
                    m_circleMesh = new CircleMesh();
                    m_drawCircle = Object.Instantiate(m_drawCirclePrefab);
                    m_drawCircle.name = (-(360 / m_SepNum) * (j - m_SepNum)).ToString();
                    // This texture comes from the red prefab, like the first circle's slices.
                    m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_redCirclePrefab.GetComponent<SpriteRenderer>().sprite.texture;
                    m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
                    m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                    m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
					m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0, 360 / m_SepNum, -90 - (j - m_SepNum + 1) * (360 / m_SepNum));
                    m_drawCircle.transform.SetParent(m_redCircle.transform);
                    m_redList.Add(m_drawCircle);
                }
            }
            // Two line objects per divider, at angles j and j + 1 steps; temp2 may differ from
            // m_SepNum, which changes how the slices read.
            for (int j = 0; j < temp2; j++)
            {
                for (int k = 0; k < 2; k++)
                {
                    m_line = Object.Instantiate(m_linePrefab);
                    m_line.name = "Line" + k.ToString();
                    m_line.transform.localEulerAngles = new Vector3(0, 0, -90 - (j + k) * (360 / temp2));
                    m_line.transform.SetParent(m_redCircle.transform);
                }
            }
            // Circles are spaced by their sprite width plus 0.5 inside the parent.
            m_redCircle.transform.position = new Vector3(i * (m_redCircle.GetComponent<Renderer>().bounds.size.x + 0.5f), 0, 0);
            m_redCircle.transform.SetParent(m_redParent.transform);
        }
        // The red group sits at the left of the upper row, level with the plus sign.
        m_redParent.transform.position = new Vector3(-5.25f, 1.4f, 0);

        // The yellow group is built like the red one, with its own counts and slices.
        m_yellowParent = new GameObject("YellowParent");
        for (int i = 0; i < m_yellowCircleNum[m_currentTest]; i++)
        {
            m_yellowCircle = Object.Instantiate(m_circlePrefab);
            m_yellowCircle.name = "YellowCircle";
            m_yellowCircle.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
            int temp = 0;
            int temp2 = 0;
            if (m_currentLevel < 3)
            {
                m_SepNum = m_randomSepNum[m_currentTest];
                temp2 = m_SepNum;
                if (m_randomYellowNum[m_currentTest] >= m_randomSepNum[m_currentTest])
                {
                    temp = m_randomSepNum[m_currentTest];
                }
                else
                {
                    temp = m_randomYellowNum[m_currentTest];
                }
            }
            else if (m_currentLevel == 3)
            {
                m_SepNum = m_randomSepNum[m_currentTest];
                if (m_randomYellowNum[m_currentTest] >= m_randomSepNum[m_currentTest])
                {
                    temp = m_randomSepNum[m_currentTest];
                }
                else
                {
                    temp = m_randomYellowNum[m_currentTest];
                }
                // The parity test is the reverse of red's: an odd roll is the one where yellow is
                // 2 or 4 sixths, so yellow then gets 3 dividers.
                if (m_randomNum[m_currentTest] % 2 == 0)
                {
                    temp2 = m_SepNum;
                }
                else
                {
                    temp2 = m_SepNum / 2;
                }
            }
            else if (m_currentLevel == 4)
            {
                if (m_randomNum[m_currentTest] % 2 == 0)
                {
                    m_SepNum = m_randomSepNum[m_currentTest] * 2;
                    if (m_randomYellowNum[m_currentTest] >= m_SepNum)
                    {
                        temp = m_SepNum;
                    }
                    else
                    {
                        temp = m_randomYellowNum[m_currentTest];
                    }
                    // Level 4 yellow takes the other divider choice from red: with sixths, an even
                    // m_randomChangeNum gives red 3 dividers and yellow 6.
                    if (m_randomChangeNum[m_currentTest] % 2 == 0)
                    {
                        temp2 = m_SepNum;
                    }
                    else
                    {
                        temp2 = m_SepNum / 2;
                    }
                }
                else
                {
                    m_SepNum = m_randomSepNum[m_currentTest];
                    if (m_randomYellowNum[m_currentTest] >= m_SepNum)
                    {
                        temp = m_SepNum;
                    }
                    else
                    {
                        temp = m_randomYellowNum[m_currentTest];
                    }
                    if (m_randomChangeNum[m_currentTest] % 2 == 0)
                    {
                        temp2 = m_SepNum * 2;
                    }
                    else
                    {
                        temp2 = m_SepNum;
                    }
                }
            }

            if (i == 0)
            {
                for (int j = 0; j < temp; j++)
                {
                    m_circleMesh = new CircleMesh();
                    m_drawCircle = Object.Instantiate(m_drawCirclePrefab);
                    m_drawCircle.name = (-(360 / m_SepNum) * j).ToString();
                    m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_yellowCirclePrefab.GetComponent<SpriteRenderer>().sprite.texture;
                    m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
                    m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                    m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
					m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0, 360 / m_SepNum, -90 - (j + 1) * (360 / m_SepNum));
                    m_drawCircle.transform.SetParent(m_yellowCircle.transform);
                    m_yellowList.Add(m_drawCircle);
                }
            }
            else
            {
                for (int j = 0; j < m_randomYellowNum[m_currentTest] - temp; j++)
                {
                    m_circleMesh = new CircleMesh();
                    m_drawCircle = Object.Instantiate(m_drawCirclePrefab);
                    m_drawCircle.name = (-(360 / m_SepNum) * (j - m_SepNum)).ToString();
                    m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_yellowCirclePrefab.GetComponent<SpriteRenderer>().sprite.texture;
                    m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
                    m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                    m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
					m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0, 360 / m_SepNum, -90 - (j - m_SepNum + 1) * (360 / m_SepNum));
                    m_drawCircle.transform.SetParent(m_yellowCircle.transform);
                    m_yellowList.Add(m_drawCircle);
                }
            }

            for (int j = 0; j < temp2; j++)
            {
                for (int k = 0; k < 2; k++)
                {
                    m_line = Object.Instantiate(m_linePrefab);
                    m_line.name = "Line" + k.ToString();
                    m_line.transform.localEulerAngles = new Vector3(0, 0, -90 - (j + k) * (360 / temp2));
                    m_line.transform.SetParent(m_yellowCircle.transform);
                }
            }
            m_yellowCircle.transform.position = new Vector3(i * (m_yellowCircle.GetComponent<Renderer>().bounds.size.x + 0.5f), 0, 0);
            m_yellowCircle.transform.SetParent(m_yellowParent.transform);
        }
        // The yellow group sits right of the plus sign.
        m_yellowParent.transform.position = new Vector3(2, 1.4f, 0);

        // Builds the three white answer circles, each split into the answer denominator, with
        // circle 0 shown and circles 1 and 2 hidden.
        for (int i = 0; i < 3; i++)
        {
            m_circle = Object.Instantiate(m_circlePrefab);
            m_circle.GetComponent<SpriteRenderer>().enabled = false;
            m_circle.name = i.ToString();
            int temp2 = 1;
            // This branch leaves m_SepNum at the value the rest of the class uses; for level 3 it
            // is fixed at 6, so the answer is counted in sixths.
            if (m_currentLevel < 3)
            {
                m_SepNum = m_randomSepNum[m_currentTest];
                temp2 = m_SepNum;
            }
            else if (m_currentLevel == 3)
            {
                m_SepNum = 6;
                temp2 = m_SepNum;
            }
            else if (m_currentLevel == 4)
            {
                if (m_randomNum[m_currentTest] % 2 == 0)
                {
                    m_SepNum = m_randomSepNum[m_currentTest] * 2;
                    temp2 = m_SepNum;
                }
                else
                {
                    m_SepNum = m_randomSepNum[m_currentTest];
                    temp2 = m_SepNum;
                }
            }
            // Slices are made in an order that fills the first half going one way and the second
            // half from the far end back.
            for (int j = 0; j < m_SepNum; j++)
            {
                m_circleMesh = new CircleMesh();
                m_drawCircle = Object.Instantiate(m_drawCirclePrefab);
                if (j < m_SepNum / 2)
                {
                    // For m_SepNum 6 the names come out 0, -60, -120, then -300, -240, -180 for j
                    // = 3 to 5.
                    m_drawCircle.name = (-(360 / m_SepNum) * j).ToString();
                }
                else
                {
                    m_drawCircle.name = ((-(360 / m_SepNum)) * (m_SepNum - 1) + (360 / m_SepNum) * (j - m_SepNum / 2)).ToString();
                }
                m_drawCircle.GetComponent<MeshRenderer>().material.mainTexture = m_circle.GetComponent<SpriteRenderer>().sprite.texture;
                m_drawCircle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
                m_drawCircle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
                m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
                if (j < m_SepNum / 2)
                {
					// Example for sixths: the first half gets last arguments -150, -210, -270 and
					// the second half -450, -390, -330.
					m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0, 360 / m_SepNum, -90 - (j + 1) * (360 / m_SepNum));
                }
                else if (j >= m_SepNum / 2)
                {
					m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0, 360 / m_SepNum, -90 - (m_SepNum - (j - m_SepNum / 2)) * (360 / m_SepNum));
                }
                // The mesh collider and OnMouseAction make each slice send enter, exit and down
                // events to MouseActions.
                m_drawCircle.AddComponent<MeshCollider>();
                m_drawCircle.AddComponent<OnMouseAction>();
                m_drawCircle.transform.SetParent(m_circle.transform);
                // Unselected slices are drawn at half alpha; MouseActions sets 255 on highlighted
                // ones.
                m_drawCircle.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 127));
                m_whiteList.Add(m_drawCircle);
            }

            // Here temp2 equals m_SepNum in every level branch, so each line pair belongs to one
            // slice of this circle.
            for (int j = 0; j < temp2; j++)
            {
                for (int k = 0; k < 2; k++)
                {
                    m_line = Object.Instantiate(m_linePrefab);
                    m_line.name = "Line" + k.ToString();
                    if (j < temp2 / 2)
                    {
                        m_line.transform.localEulerAngles = new Vector3(0, 0, -90 - (j + k) * (360 / temp2));
                    }
                    else
                    {
                        m_line.transform.localEulerAngles = new Vector3(0, 0, -90 - (temp2 - (j + k - temp2 / 2)) * (360 / temp2));
                    }
                    // Index i * temp2 + j is this circle's slice j, because all earlier circles
                    // added exactly m_SepNum slices to m_whiteList.
                    m_line.transform.SetParent(m_whiteList[(i * temp2) + j].transform);
                }
            }

            if (i != 0)
            {
                m_circle.SetActive(false);
            }
            // The circles are placed side by side from x = -1 in the bottom row; the overlays and
            // legs reuse these positions.
            m_circle.transform.position = new Vector3(-1 + i * (m_circle.GetComponent<Renderer>().bounds.size.x + 0.5f), -3, 0);
            m_circleList.Add(m_circle);
        }

        // One invisible 3 by 2.54 box per hidden circle, at the same spot, so hovering where
        // circle 1 or 2 will appear can reveal it.
        for (int i = 1; i < m_circleList.Count; i++)
        {
            m_circle = Object.Instantiate(m_circlePrefab);
            m_circle.name = i.ToString();
            m_circle.GetComponent<SpriteRenderer>().enabled = false;
            m_circle.transform.position = m_circleList[i].transform.position;
            m_circle.AddComponent<BoxCollider2D>().size = new Vector2(3, 2.54f);
            m_circle.AddComponent<OnMouseAction>();
            m_colliderList.Add(m_circle);
        }

        // The fraction label: Down shows the answer denominator, Up the hovered count, and Zero
        // replaces them for the button.
        m_Num = Object.Instantiate(m_NumPrefab);
        m_Num.name = "Num";
        m_Num.transform.position = new Vector3(-1, -1, 0);
        m_Num.transform.Find("Down").GetComponent<TextMesh>().text = m_SepNum.ToString();
        m_Num.SetActive(false);

        // The button stands for an answer of zero.
        m_button = Object.Instantiate(m_buttonPrefab);
        m_button.name = "Button";
        m_button.transform.position = new Vector3(-1, -4.89f, 0);
        m_button.AddComponent<BoxCollider2D>();
        m_button.AddComponent<OnMouseAction>();
    }

    /// <summary>
    /// Handles hover (enter/exit) and press (down) for the white slices, the zero button and the
    /// overlays; on a tablet a press is replaced by enter to pick and the confirm button to commit.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // No input at all is handled while an answer animation runs.
        if (m_duringAnimation)
        {
            return;
        }
        // After an answer is committed, the return, info and gold buttons are ignored before the
        // base class sees them.
        if (m_controlRedo)
        {
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }
        // Redo rebuilds the current test, but not once an answer has been committed.
        if (sender == p_redo && eventString == "down" && !m_controlRedo)
        {
            RedoCurrentTest();
        }

        // The slice loop checks every white slice against sender; several blocks can run for the
        // same event.
        for (int i = 0; i < m_whiteList.Count; i++)
        {
            if (sender == m_whiteList[i] && eventString == "enter")
            {
                if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
                {
                    // On a tablet the previous pick stays lit until a new one is made, so it is
                    // cleared here first.
                    if (m_clickObj != null)
                    {
                        for (int j = 0; j <= m_mousePos; j++)
                        {
                            m_whiteList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 127));
                        }
                        m_Num.SetActive(false);
                    }

                    m_button.transform.Find("Bg").gameObject.SetActive(false);
                    m_Num.transform.Find("Up").gameObject.SetActive(true);
                    m_Num.transform.Find("Line").gameObject.SetActive(true);
                    m_Num.transform.Find("Down").gameObject.SetActive(true);
                    m_Num.transform.Find("Zero").gameObject.SetActive(false);

                    m_Num.SetActive(false);
                    // Slices 0 to i are lit, so hovering index i shows i + 1 slices and Up reads i
                    // + 1.
                    for (int j = 0; j <= i; j++)
                    {
                        m_whiteList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 255));
                    }

                    m_Num.SetActive(true);
                    m_Num.transform.Find("Up").GetComponent<TextMesh>().text = (i + 1).ToString();
                    // The label moves above the circle holding slice i: index i / m_SepNum picks
                    // circle 0, 1 or 2.
                    if (i < m_SepNum)
                    {
                        m_Num.transform.position = new Vector3(m_circleList[0].transform.position.x, -1, 0);
                    }
                    else if (i > m_SepNum - 1 && i < m_SepNum * 2)
                    {
                        m_Num.transform.position = new Vector3(m_circleList[1].transform.position.x, -1, 0);
                    }
                    else
                    {
                        m_Num.transform.position = new Vector3(m_circleList[2].transform.position.x, -1, 0);
                    }

                    // Hovering the last slice of a circle reveals the next one. With thirds, i = 2
                    // raises m_index from 0 to 1 and shows circle 1; i = 5 shows circle 2; i = 8
                    // raises m_index to 3, which has no circle.
                    if ((i + 1) % m_SepNum == 0)
                    {
                        if (m_index == i / m_SepNum)
                        {
                            m_index++;
                        }
                        if (m_index < m_circleList.Count)
                        {
                            m_circleList[m_index].SetActive(true);
                        }
                    }
                    else if (i / m_SepNum < m_index && (i + 1) % m_SepNum != 0)
                    {
                        m_nextCirle = true;
                    }

                    if (ResourceManager.Instance.isTablet)
                    {
                        m_mousePos = i;
                        m_clickObj = sender;
                        this.ChangeiOSConfirmButton(true);
                    }
                }
            }
            // On desktop, leaving a slice clears the highlight and the label; a tablet keeps its
            // pick until the next enter or commit.
            if (sender == m_whiteList[i] && eventString == "exit" && !ResourceManager.Instance.isTablet)
            {
                for (int j = 0; j <= i; j++)
                {
                    m_whiteList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 127));
                }
                m_Num.SetActive(false);
                if (ResourceManager.Instance.isTablet)
                {
                    m_clickObj = sender;
                    this.ChangeiOSConfirmButton(false);
                }
            }
            // Runs for any event from this slice while the flag is set, right after the enter that
            // set it.
            if (sender == m_whiteList[i] && m_nextCirle)
            {
                m_nextCirle = false;
                for (int j = i / m_SepNum + 1; j < m_circleList.Count; j++)
                {
                    m_circleList[j].SetActive(false);
                }
                m_index--;
            }
            
            // The && binds before ||: either a desktop press on this slice, or a tablet confirm
            // while this slice is the pending pick.
            if (sender == m_whiteList[i] && eventString == "down" && !ResourceManager.Instance.isTablet || 
                (eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj == m_whiteList[i]))
            {
                if (ResourceManager.Instance.isTablet)
                {
                    // On a tablet sender becomes the stored slice, so the rest of the block works
                    // on the pick, not the confirm button.
                    sender = m_clickObj;
                    m_clickObj = null;
                    this.ChangeiOSConfirmButton(false);
                }
                
                //mouse row
                m_duringAnimation = true;
                m_controlRedo = true;
                m_button.SetActive(false);
                m_Num.SetActive(false);
                m_equalSign.SetActive(false);
                // Slices beyond the chosen count are hidden, leaving only the i + 1 target slots
                // visible.
                for (int j = i + 1; j < m_whiteList.Count; j++)
                {
                    m_whiteList[j].SetActive(false);
                }
                // The overlays are removed so they no longer reveal circles during the animation;
                // the list is emptied to match.
                for (int j = 0; j < m_colliderList.Count; j++)
                {
                    Destroy(m_colliderList[j]);
                }
                m_colliderList.Clear();
                // MoveWaterMelon gets the zero-based index, so the chosen answer is i + 1 slices.
                StartCoroutine(MoveWaterMelon(i));
            }
        }

        // Hovering the button previews the zero answer: the label shows Zero at x = -1 and circles
        // 1 and 2 are hidden.
        if (sender == m_button && eventString == "enter")
        {
            if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
            {
                if (m_clickObj != null)
                {
                    for (int i = 0; i <= m_mousePos; i++)
                    {
                        m_whiteList[i].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 127));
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
                for (int i = 1; i < m_circleList.Count; i++)
                {
                    m_circleList[i].SetActive(false);
                }
                if (ResourceManager.Instance.isTablet)
                {
                    m_clickObj = sender;
                    this.ChangeiOSConfirmButton(true);
                }
            }           
        }
        if (sender == m_button && eventString == "exit" && !ResourceManager.Instance.isTablet)
        {
            sender.transform.Find("Bg").gameObject.SetActive(false);
            m_Num.transform.Find("Up").gameObject.SetActive(true);
            m_Num.transform.Find("Line").gameObject.SetActive(true);
            m_Num.transform.Find("Down").gameObject.SetActive(true);
            m_Num.transform.Find("Zero").gameObject.SetActive(false);
            m_Num.SetActive(false);
            if (ResourceManager.Instance.isTablet)
            {
                m_clickObj = sender;
                this.ChangeiOSConfirmButton(false);
            }
        }
        // Same desktop-or-tablet-confirm test as for slices; committing starts ZeroAnimation
        // instead of MoveWaterMelon.
        if (sender == m_button && eventString == "down" && !ResourceManager.Instance.isTablet || 
            (eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj == m_button))
        {
            if (ResourceManager.Instance.isTablet)
            {
                sender = m_clickObj;
                m_clickObj = null;
                this.ChangeiOSConfirmButton(false);
            }
            //mouse row
            m_duringAnimation = true;
            m_controlRedo = true;
            // Circle 0 is hidden as well, so no answer circle is shown for zero.
            m_circleList[0].SetActive(false);
            m_button.SetActive(false);
            m_Num.SetActive(false);
            m_equalSign.SetActive(false);
            for (int i = 0; i < m_colliderList.Count; i++)
            {
                Destroy(m_colliderList[i]);
            }
            m_colliderList.Clear();
            StartCoroutine(ZeroAnimation());
        }

        // Overlays named "1" and "2": entering one shows circles 1 up to its number and sets
        // m_index to it, so the slice logic continues from there.
        for (int i = 0; i < m_colliderList.Count; i++)
        {
            if (sender == m_colliderList[i])
            {
                if (eventString == "enter" && (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton))
                {
                    for (int j = 1; j <= int.Parse(sender.name); j++)
                    {
                        m_circleList[j].SetActive(true);
                    }
                    m_Num.SetActive(true);
                    m_index = int.Parse(sender.name);
                }
                // On desktop, leaving an overlay hides circles 1 and 2 and clears every highlight.
                if (eventString == "exit" && !ResourceManager.Instance.isTablet)
                {
                    for (int j = 1; j <= 2; j++)
                    {
                        m_circleList[j].SetActive(false);
                    }
                    for (int j = 0; j < m_whiteList.Count; j++)
                    {
                        m_whiteList[j].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 127));
                    }
                    m_Num.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Destroys everything BuildSectionUI and the animations made, clears the lists, rebuilds for
    /// m_currentTest, and only then resets the animation, hover and redo state.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_parent);
        Destroy(m_redParent);
        Destroy(m_yellowParent);
        Destroy(m_addSign);
        Destroy(m_equalSign);
        Destroy(m_Num);
        Destroy(m_button);
        // White slices and their lines are children of these circles, and the moved pieces and
        // legs hang under m_parent, so destroying the parents removes them too.
        for (int i = 0; i < m_circleList.Count; i++)
        {
            Destroy(m_circleList[i]);
        }
        for (int i = 0;  i < m_colliderList.Count; i++)
        {
            Destroy(m_colliderList[i]);
        }
        m_colliderList.Clear();
        m_allList.Clear();
        m_circleList.Clear();
        m_redList.Clear();
        m_yellowList.Clear();
        m_whiteList.Clear();
        // Stops Update before the rebuild, since m_parent has just been destroyed.
        m_controlUpdate = false;
        BuildSectionUI();


        // Cleared after the rebuild so input is accepted again for the new test.
        m_duringAnimation = false;
        m_index = 0;
        m_controlRedo = false;
    }

    /// <summary>
    /// Finish calls this, which passes straight to the base-class version.
    /// </summary>
    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }
    #endregion
    #region iTween and Animation Functions

    void Finish()//run after each try
    {
        // On success m_currentTest moves on before the base updates run, so a following NewTest
        // builds the next test.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // The value is the share of tests passed so far: after the third right answer it is 3
            // / 7, about 0.43.
            float oldvalue = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(oldvalue);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }


    /// <summary>
    /// Waits one second, then calls the inherited OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1);
        OnTestFinished();
    }

    /// <summary>
    /// Marks the attempt as wrong and rebuilds the same test, since m_currentTest is not advanced.
    /// </summary>
    void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }
#endregion
#region Animations
    /// <summary>
    /// Checks a zero answer half a second after it is committed: right only if there are no pieces
    /// at all, else every piece drops to y -3.5 over one second and the attempt fails.
    /// </summary>
    IEnumerator ZeroAnimation()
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
            // The beacon is placed just left of the first red piece after its fall has started.
            p_beaconMiddle.transform.position = new Vector3(m_redList[0].transform.position.x - 0.5f, 0, 0);
            yield return new WaitForSeconds(1f);

            m_currentTestIsCorrect = false;
            Finish();
        }
    }

	/// <summary>
	/// temp is the index of the last chosen slice, so the answer is temp + 1 slices; it is compared
	/// with the total number of red and yellow pieces.
	/// </summary>
	IEnumerator MoveWaterMelon(int temp)
    {
        // Equal count: every piece moves into a slot, yellow first into slots 0 onward, then red
        // right after them.
        if (temp + 1 == m_redList.Count + m_yellowList.Count)
        {
            m_parent = new GameObject("Parent");
            for (int i = 0; i < m_yellowList.Count; i++)
            {
                iTween.MoveTo(m_yellowList[i], iTween.Hash("position", m_whiteList[i].transform.position, "time", 0.8f, "EaseType", "linear"));
                // RotateTo's z is the slot's angle name minus the piece's, both parsed from the
                // names set in BuildSectionUI; a piece named -120 going into slot -60 turns to 60.
                iTween.RotateTo(m_yellowList[i], iTween.Hash("z", int.Parse(m_whiteList[i].name) - int.Parse(m_yellowList[i].name), "time", 0.8f, "EaseType", "linear"));
                m_yellowList[i].transform.SetParent(m_parent.transform);
                m_allList.Add(m_yellowList[i]);
            }

            yield return new WaitForSeconds(0.8f);

            for (int i = 0; i < m_redList.Count; i++)
            {
				// Red pieces take the slots after the yellow ones, index i + yellow count.
				iTween.MoveTo(m_redList[i], iTween.Hash("position", m_whiteList[i + m_yellowList.Count].transform.position, "time", 0.8f,
					"EaseType", "linear"));
				iTween.RotateTo(m_redList[i], iTween.Hash("z", int.Parse(m_whiteList[i + m_yellowList.Count].name) - int.Parse(m_redList[i].name),
					"time", 0.8f, "EaseType", "linear"));
                m_redList[i].transform.SetParent(m_parent.transform);
                m_allList.Add(m_redList[i]);
            }

            yield return new WaitForSeconds(0.8f);

            // The question row and plus sign are hidden once both groups have arrived.
            m_redParent.SetActive(false);
            m_yellowParent.SetActive(false);
            m_addSign.SetActive(false);

            // One leg per answer circle in use, temp / m_SepNum + 1; with thirds and temp 4 (five
            // slices) that is two legs, under circles 0 and 1.
            for (int i = 0; i < (temp / m_SepNum) + 1; i++)
            {
                m_leg = Object.Instantiate(m_legPrefab);
                m_leg.name = "Leg" + i.ToString();
                m_leg.transform.position = new Vector3(m_circleList[i].transform.position.x, -3, 0);
                m_leg.transform.SetParent(m_parent.transform);
                // When the last circle is at most half filled its right leg is hidden: with thirds
                // and temp 3, (4 % 3) - 1 = 0 and i == 4 / 3 = 1, so leg 1 loses it; with temp 2
                // the loop stops before i = 1.
                if ((temp + 1) % m_SepNum - m_SepNum / 2 <= 0)
                {
                    if (i == (temp + 1) / m_SepNum)
                    {
                        m_leg.transform.Find("RightLeg").gameObject.SetActive(false);
                    }
                }
            }

            // Hiding the circles hides the white slices and lines too, so only the moved pieces
            // and legs remain.
            for (int i = 0; i < m_circleList.Count; i++)
            {
                m_circleList[i].SetActive(false);
            }

            yield return new WaitForSeconds(0.3f);
            // The trigger box plus a Rigidbody2D lets physics move the body without colliding, and
            // m_controlUpdate makes Update kick it each time it lands.
            m_parent.AddComponent<BoxCollider2D>();
            m_parent.AddComponent<Rigidbody2D>();
            m_parent.GetComponent<BoxCollider2D>().isTrigger = true;
            m_controlUpdate = true;
            m_parent.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
            m_currentTestIsCorrect = true;
            Finish();
        }
        else if (temp + 1 > m_redList.Count + m_yellowList.Count)
        {
            m_parent = new GameObject("Parent");
            for (int i = 0; i < m_yellowList.Count; i++)
            {
                iTween.MoveTo(m_yellowList[i], iTween.Hash("position", m_whiteList[i].transform.position, "time", 0.8f, "EaseType", "linear"));
                iTween.RotateTo(m_yellowList[i], iTween.Hash("z", int.Parse(m_whiteList[i].name) - int.Parse(m_yellowList[i].name),
                    "time", 0.8f, "EaseType", "linear"));
                m_yellowList[i].transform.SetParent(m_parent.transform);
                m_allList.Add(m_yellowList[i]);
            }

            yield return new WaitForSeconds(0.8f);

            for (int i = 0; i < m_redList.Count; i++)
            {
                iTween.MoveTo(m_redList[i], iTween.Hash("position", m_whiteList[i + m_yellowList.Count].transform.position, "time", 0.8f,
                    "EaseType", "linear"));
                iTween.RotateTo(m_redList[i], iTween.Hash("z", int.Parse(m_whiteList[i + m_yellowList.Count].name) - int.Parse(m_redList[i].name),
                    "time", 0.8f, "EaseType", "linear"));
                m_redList[i].transform.SetParent(m_parent.transform);
                m_allList.Add(m_redList[i]);
            }

            yield return new WaitForSeconds(0.8f);

            // Legs are counted from the chosen answer, not from the pieces, and the circles stay
            // visible for the flash below.
            for (int i = 0; i < (temp / m_SepNum) + 1; i++)
            {
                m_leg = Object.Instantiate(m_legPrefab);
                m_leg.name = "Leg" + i.ToString();
                m_leg.transform.position = new Vector3(m_circleList[i].transform.position.x, -3, 0);
                m_leg.transform.SetParent(m_parent.transform);
                if ((temp + 1) % m_SepNum - m_SepNum / 2 <= 0)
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

            // All pieces cover white slices 0..red+yellow-1. The loop flashes the white slices
            // from index red+yellow up to temp twice (0.3 s each step), the slots left unfilled.
            for (int i = m_redList.Count + m_yellowList.Count; i < (temp + 1); i++)
            {
                m_whiteList[i].SetActive(false);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_redList.Count + m_yellowList.Count; i < (temp + 1); i++)
            {
                m_whiteList[i].SetActive(true);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_redList.Count + m_yellowList.Count; i < (temp + 1); i++)
            {
                m_whiteList[i].SetActive(false);
            }
            yield return new WaitForSeconds(0.3f);
            for (int i = m_redList.Count + m_yellowList.Count; i < (temp + 1); i++)
            {
                m_whiteList[i].SetActive(true);
            }
            yield return new WaitForSeconds(0.3f);

            m_currentTestIsCorrect = false;
            // The beacon is put at a fixed spot near the middle before the failure updates.
            p_beaconMiddle.transform.position = new Vector3(-2, 0, 0);
            Finish();
        }
        else
        {
            // Too few slots: only temp + 1 pieces move in, taken from the end of the lists, and
            // the rest fall.
            m_parent = new GameObject("Parent");
            // If yellow alone covers the answer, the last temp + 1 yellow pieces fill slots 0 to
            // temp and no red moves.
            if (m_yellowList.Count >= (temp + 1))
            {
                for (int i = 0; i < temp + 1; i++)
                {
                    iTween.MoveTo(m_yellowList[m_yellowList.Count - 1 - i], iTween.Hash("position", m_whiteList[i].transform.position, "time", 0.8f,
						"EaseType", "linear"));
                    iTween.RotateTo(m_yellowList[m_yellowList.Count - 1 - i], iTween.Hash("z", int.Parse(m_whiteList[i].name) - int.Parse(m_yellowList[m_yellowList.Count-1-i].name),
						"time", 0.8f, "EaseType", "linear"));
                    m_yellowList[m_yellowList.Count - 1 - i].transform.SetParent(m_parent.transform);
                    m_allList.Add(m_yellowList[m_yellowList.Count - 1 - i]);
                }
                yield return new WaitForSeconds(0.8f);
            }
            else
            {
                // Otherwise all yellow pieces move, then red pieces from the end of m_redList fill
                // the slots after them, temp + 1 minus yellow count in all.
                for (int i = 0; i < m_yellowList.Count; i++)
                {
                    iTween.MoveTo(m_yellowList[m_yellowList.Count - 1 - i], iTween.Hash("position", m_whiteList[m_yellowList.Count - 1 - i].transform.position, "time", 0.8f,
						"EaseType", "linear"));
                    iTween.RotateTo(m_yellowList[m_yellowList.Count - 1 - i], iTween.Hash("z", int.Parse(m_whiteList[i].name) - int.Parse(m_yellowList[m_yellowList.Count - 1 - i].name),
						"time", 0.8f, "EaseType", "linear"));
                    m_yellowList[m_yellowList.Count - 1 - i].transform.SetParent(m_parent.transform);
                    m_allList.Add(m_yellowList[m_yellowList.Count - 1 - i]);
                }
                yield return new WaitForSeconds(0.8f);
                for (int i = 0; i < (temp + 1) - m_yellowList.Count; i++)
                {
                    iTween.MoveTo(m_redList[m_redList.Count - 1 - i], iTween.Hash("position", m_whiteList[i + m_yellowList.Count].transform.position, "time", 0.8f,
						"EaseType", "linear"));
                    iTween.RotateTo(m_redList[m_redList.Count - 1 - i], iTween.Hash("z", int.Parse(m_whiteList[i + m_yellowList.Count].name) - int.Parse(m_redList[m_redList.Count - 1 - i].name),
						"time", 0.8f, "EaseType", "linear"));
                    m_redList[m_redList.Count - 1 - i].transform.SetParent(m_parent.transform);
                    m_allList.Add(m_redList[m_redList.Count - 1 - i]);
                }
                yield return new WaitForSeconds(0.8f);
            }


            for (int i = 0; i < (temp / m_SepNum) + 1; i++)
            {
                m_leg = Object.Instantiate(m_legPrefab);
                m_leg.name = "Leg" + i.ToString();
                m_leg.transform.position = new Vector3(m_circleList[i].transform.position.x, -3, 0);
                m_leg.transform.SetParent(m_parent.transform);
                if ((temp + 1) % m_SepNum - m_SepNum / 2 <= 0)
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

            // The pieces not moved are dropped to y -3.5: with enough yellow, the leading yellow
            // ones and every red; otherwise the leading red ones.
            if (m_yellowList.Count >= (temp + 1))
            {
                for (int i = temp + 1; i < m_yellowList.Count; i++)
                {
                    iTween.MoveTo(m_yellowList[m_yellowList.Count - 1 - i], iTween.Hash("y", -3.5f, "time", 1f, "EaseType", "linear"));
                }
                for (int i = 0; i < m_redList.Count; i++)
                {
                    iTween.MoveTo(m_redList[i], iTween.Hash("y", -3.5f, "time", 1f, "EaseType", "linear"));
                }
                p_beaconMiddle.transform.position = new Vector3(m_redList[0].transform.position.x - 0.5f, 0, 0);
            }
            else
            {
                for (int i = (temp + 1) - m_yellowList.Count; i < m_redList.Count; i++)
                {
                    iTween.MoveTo(m_redList[m_redList.Count - 1 - i], iTween.Hash("y", -3.5f, "time", 1f, "EaseType", "linear"));
                }
                // The beacon goes just left of the first red piece, which in this branch is among
                // those that fall.
                p_beaconMiddle.transform.position = new Vector3(m_redList[0].transform.position.x - 0.5f, 0, 0);
            }
            yield return new WaitForSeconds(1f);

            m_currentTestIsCorrect = false;
            Finish();
        }
    }
    #endregion
}
