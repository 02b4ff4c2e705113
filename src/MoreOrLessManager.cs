/*
 * Runs a fraction-comparison exercise over seven generated tests. Two fractions are shown as text,
 * and the player picks less, equal or greater. On levels 0 and 1 the choice is made by moving the
 * pointer above, inside or below a band around a spring; on higher levels it is made by pressing
 * one of three sign buttons. After the choice, MoveSign (button levels only) hands off to SetNum,
 * which draws the right fraction and then the left one as stacks of rectangles topped by a line.
 * SetTanHuang then judges the choice, drives the spring top toward the left line and calls Finish.
 * The choice travels between these coroutines in m_MousePos, and m_duringAnimation blocks input
 * until NewTest rebuilds everything under m_parent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

/// <summary>
/// Overrides the SectionManager hooks LoadAssetBundle, InitGameVariables, BuildSectionUI,
/// MouseActions and NewTest, and uses the p_ fields (player, asset bundle, redo and confirm
/// buttons, blocked flag) that come from SectionManager.
/// </summary>
public class MoreOrLessManager : SectionManager
{
    /// <summary>
    /// Root of every per-test object; the texts, spring, buttons and rectangles are parented here,
    /// so NewTest removes them all by destroying this one object.
    /// </summary>
    GameObject m_parent;
    GameObject m_LNum;
    GameObject m_RNum;
    /// <summary>
    /// Spring root sprite. Its child "1" marks the top joint and is repositioned to follow the
    /// highest piece of the chain, and the pieces in m_tanHuangL and m_tanHuangR are its children.
    /// </summary>
    GameObject m_tanHuang;
    /// <summary>
    /// Lines set on top of the left and right rectangle stacks by SetNum; their y plus 0.03 is the
    /// height the spring top is driven toward.
    /// </summary>
    GameObject m_lLine;
    GameObject m_rLine;
    GameObject m_upBox;
    /// <summary>
    /// Sign child taken out of the chosen button; its name (DaYu, DengYu or XiaoYu) decides the
    /// answer in MoveSign.
    /// </summary>
    GameObject m_sign;
    /// <summary>
    /// Tablet button currently held down: it is highlighted on "down", released on "exit" and
    /// committed on "up".
    /// </summary>
    GameObject m_iosClickObj;

    /// <summary>
    /// Five left and five right spring pieces built in BuildSectionUI; piece i is always placed at
    /// a joint of piece i-1 on the opposite side, so they must be updated in index order.
    /// </summary>
    List<GameObject> m_tanHuangL = new List<GameObject>();
    List<GameObject> m_tanHuangR = new List<GameObject>();
    /// <summary>
    /// Rectangles recoloured as numerator parts by SetNum, stored bottom to top; the "up" marker of
    /// the last one gives the line height.
    /// </summary>
    List<GameObject> m_lRect = new List<GameObject>();
    List<GameObject> m_rRect = new List<GameObject>();
    List<GameObject> m_lRectWhite = new List<GameObject>();
    List<GameObject> m_rRectWhite = new List<GameObject>();

    /// <summary>
    /// Index into the generated arrays; it only advances in Finish on a correct answer, so it
    /// ranges from 0 to m_maxTest.
    /// </summary>
    int m_currentTest;
    /// <summary>
    /// Number of generated tests and the divisor of the progress fraction passed to the status bar.
    /// </summary>
    int m_maxTest = 7;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when a choice is committed and cleared only by NewTest; while true, the pointer handling
    /// in Update and every MouseActions call are ignored.
    /// </summary>
    bool m_duringAnimation;
    int m_currentLevel;
    /// <summary>
    /// Carries the chosen relation as "Up", "Down" or "Middle" from Update or MoveSign to SetNum
    /// and SetTanHuang.
    /// </summary>
    string m_MousePos = "M";

    /// <summary>
    /// Per-test left (m_Num) and right (m_Num1) fractions, where [0] is the denominator and [1] the
    /// numerator, as SetTanHuang compares [1]/[0].
    /// </summary>
    int[][] m_Num;
    int[][] m_Num1;
    /// <summary>
    /// Per-test permutation of 0, 1 and 2 giving the slot of each of the three sign buttons.
    /// </summary>
    int[][] m_buttonPos;
    GameObject[] m_button = new GameObject[3];
    /// <summary>
    /// Guard that lets Update start PlayerPos only once per test; BuildSectionUI resets it.
    /// </summary>
    bool m_setPlayerPos = false;
    /// <summary>
    /// Total height split across one denominator's worth of rectangles in SetNum; it is 5 unless a
    /// displayed whole part exceeds 1, in which case it is 3.
    /// </summary>
    float m_rectSc = 5;

    // Prefabs
    private GameObject m_BK;
    private GameObject m_BluePrefab;
    private GameObject m_GrayPrefab;
    private GameObject m_LLinePrefab;
    private GameObject m_RLinePrefab;
    private GameObject m_RectPrefab;
    private GameObject m_TextPrefab;

    private GameObject m_BK_Up;
    private GameObject m_upPrefab;
    private GameObject m_buttonPrefab;

    // Use this for initialization
    void Start()
    {
        // Order matters: the prefabs must be loaded before InitGameVariables swaps the background,
        // and the pairs must be generated before BuildSectionUI reads them for test 0.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;

        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {
        // Returns before any input or PlayerPos check while the base class blocks the section.
        if (p_blocked)
        {
            return;
        }
        // BuildSectionUI sets this flag to true, so this check passes during normal play. Once the
        // player has walked to x 0 or beyond and a non-"Middle" choice is held, PlayerPos starts,
        // and it starts only once per test.
        if (m_currentTestIsCorrect)
        {
            if (m_MousePos != "Middle" && m_setPlayerPos == false)
            {
                if (p_player.transform.position.x >= 0)
                {
                    m_setPlayerPos = true;
                    StartCoroutine("PlayerPos");
                }
            }
        }
        // Pointer-driven spring preview; after a choice is committed the spring stays as the
        // coroutines leave it.
        if(m_duringAnimation == false)
        {
            // Levels 0 and 1 use the pointer height as the answer; higher levels use the sign
            // buttons handled in MouseActions.
            if (m_currentLevel < 2)
            {
                // The z of 10 is the distance from the camera at which the screen point is
                // converted, giving a world point on the play plane.
                Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
                // Only a pointer between y -5 and 5 updates the spring or can commit a choice.
                if (pos.y < 5 && pos.y > -5)
                {
                    for (int i = 0; i < m_tanHuangL.Count; i++)
                    {
                        // Within 0.25 of y 0 the pieces stand flat (equal); anywhere else they
                        // bend to +22 and -22 degrees, the same shape for up and down.
                        if (pos.y < 0.25f && pos.y > -0.25f)
                        {
                            m_tanHuangL[i].transform.eulerAngles = new Vector3(0, 0, 0);
                            m_tanHuangR[i].transform.eulerAngles = new Vector3(0, 0, 0);
                        }
                        else
                        {
                            m_tanHuangL[i].transform.eulerAngles = new Vector3(0, 0, 22);
                            m_tanHuangR[i].transform.eulerAngles = new Vector3(0, 0, -22);
                        }

                        // Each piece is moved onto a joint of the previous opposite piece after
                        // its rotation, and the top marker "1" follows the last joint's y, so the
                        // chain's height reflects the angles just set.
                        if (i > 0)
                        {
                            m_tanHuangL[i].transform.position = m_tanHuangR[i - 1].transform.Find("R").Find("L").position;
                            m_tanHuangR[i].transform.position = m_tanHuangL[i - 1].transform.Find("L").Find("R").position;
                            m_tanHuang.transform.Find("1").transform.position = new Vector3(0, m_tanHuangL[i].transform.Find("L").Find("R").position.y, 0);
                        }
                    }
                    // Below the band the whole spring is lowered so it hangs at y -4.9; otherwise
                    // it rests at the origin.
                    if (pos.y < -0.25f)
                    {
                        m_tanHuang.transform.position = new Vector3(0, -4.9f, 0);
                    }
                    else
                    {
                        m_tanHuang.transform.position = new Vector3(0, 0, 0);
                    }
                    // Example: a pointer at y 1.0 gives "Up", y -0.1 gives "Middle" and y -3 gives
                    // "Down".
                    if (pos.y < -0.25f)
                    {
                        m_MousePos = "Down";
                    }
                    else if (pos.y > 0.25f)
                    {
                        m_MousePos = "Up";
                    }
                    else
                    {
                        m_MousePos = "Middle";
                    }

                    // On a tablet, pressing or releasing only shows the confirm button; the choice
                    // is committed in MouseActions.
                    if (ResourceManager.Instance.isTablet)
                    {
                        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
                        {
                            ChangeiOSConfirmButton(true);
                        }
                    }

                    // On a desktop, releasing the mouse inside the band commits whatever
                    // m_MousePos holds at that moment.
                    if (Input.GetMouseButtonUp(0) && !ResourceManager.Instance.isTablet)
                    {
                        m_duringAnimation = true;
                        for (int i = 0; i < m_tanHuangL.Count; i++)
                        {
                            // Resets every piece and its child sprites to white before the
                            // fraction animation.
                            m_tanHuangL[i].GetComponent<SpriteRenderer>().color = Color.white;
                            m_tanHuangL[i].transform.Find("L").GetComponent<SpriteRenderer>().color = Color.white;
                            m_tanHuangL[i].transform.Find("L").Find("R").GetComponent<SpriteRenderer>().color = Color.white;
                            m_tanHuangL[i].transform.Find("L").Find("M").GetComponent<SpriteRenderer>().color = Color.white;
                            m_tanHuangR[i].GetComponent<SpriteRenderer>().color = Color.white;
                            m_tanHuangR[i].transform.Find("R").GetComponent<SpriteRenderer>().color = Color.white;
                            m_tanHuangR[i].transform.Find("R").Find("L").GetComponent<SpriteRenderer>().color = Color.white;
                            m_tanHuangR[i].transform.Find("R").Find("M").GetComponent<SpriteRenderer>().color = Color.white;
                        }
                        m_tanHuang.GetComponent<SpriteRenderer>().color = Color.white;
                        m_tanHuang.transform.Find("1").GetComponent<SpriteRenderer>().color = Color.white;
                        // The right fraction is always animated first; SetNum then chains to the
                        // left one through ToSetText.
                        StartCoroutine("SetNum", m_RNum);
                    }
                }
            }
        }
    }

    // Load all GameObjects
    protected override void LoadAssetBundle()
    {
        // The font is applied to the prefab asset itself, so every text object instantiated later
        // inherits the font and its material.
        Font chineseFont = ResourceManager.Instance.defaultChineseFont;

        m_BK = p_assetBundle.LoadAsset<GameObject>("Section6_BK");

        m_BluePrefab = p_assetBundle.LoadAsset<GameObject>("Section6_Blue");
        m_GrayPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_Gray");
        m_LLinePrefab = p_assetBundle.LoadAsset<GameObject>("Section6_LLine");
        m_RLinePrefab = p_assetBundle.LoadAsset<GameObject>("Section6_RLine");
        m_RectPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_Rect");
        m_upPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_up");
        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_button");

        m_BK_Up = p_assetBundle.LoadAsset<GameObject>("Section6_BK_0");

        m_TextPrefab = p_assetBundle.LoadAsset<GameObject>("Section6_Text");
        // Children "1", "2" and "3" are the denominator, numerator and whole-part labels that
        // BuildSectionUI fills in.
        m_TextPrefab.transform.Find("1").GetComponent<TextMesh>().font = chineseFont;
        m_TextPrefab.transform.Find("1").GetComponent<MeshRenderer>().material = chineseFont.material;
        m_TextPrefab.transform.Find("2").GetComponent<TextMesh>().font = chineseFont;
        m_TextPrefab.transform.Find("2").GetComponent<MeshRenderer>().material = chineseFont.material;
        m_TextPrefab.transform.Find("3").GetComponent<TextMesh>().font = chineseFont;
        m_TextPrefab.transform.Find("3").GetComponent<MeshRenderer>().material = chineseFont.material;
    }

    // Initialize game variables
    protected override void InitGameVariables()
    {
        // The level chosen here decides both how the pairs are generated and whether the spring or
        // the sign buttons are used.
        m_currentLevel = GameController.Instance.currentLevel;

        m_Num = new int[m_maxTest][];
        m_Num1 = new int[m_maxTest][];
        m_buttonPos = new int[m_maxTest][];
        // Generates all seven tests up front; Random.Range with ints excludes the upper bound, so
        // Range(3, 10) gives 3 to 9.
        for (int i = 0; i < m_maxTest; i++)
        {
            m_Num[i] = new int[2];
            m_Num1[i] = new int[2];

            if (m_currentLevel == 0)
            {
                // Level 0 gives both sides the same denominator, with each numerator between 1 and
                // that denominator, e.g. 5 with numerators 2 and 4.
                m_Num[i][0] = Random.Range(3, 10);
                m_Num[i][1] = Random.Range(1, m_Num[i][0] + 1);
                m_Num1[i][0] = m_Num[i][0];
                m_Num1[i][1] = Random.Range(1, m_Num1[i][0] + 1);
            }
            else if (m_currentLevel == 1)
            {
                // Level 1 gives two unit fractions with denominators 2 to 9, so the larger
                // denominator is the smaller value.
                m_Num[i][0] = Random.Range(2, 10);
                m_Num[i][1] = 1;
                m_Num1[i][0] = Random.Range(2, 10);
                m_Num1[i][1] = 1;
            }
            else if (m_currentLevel == 2)
            {
                // Level 2 keeps either the numerator or the denominator shared, with even odds.
                // When the right side gets a new denominator below the shared numerator, the loop
                // draws again, so every right numerator ends up no larger than its denominator.
                do
                {
                    m_Num[i][0] = Random.Range(3, 10);
                    m_Num[i][1] = Random.Range(1, m_Num[i][0] + 1);
                    if (Random.Range(0, 10) < 5)
                    {
                        m_Num1[i][0] = Random.Range(3, 10);
                        m_Num1[i][1] = m_Num[i][1];
                    }
                    else
                    {
                        m_Num1[i][0] = m_Num[i][0];
                        m_Num1[i][1] = Random.Range(1, m_Num1[i][0] + 1);
                    }
                } while (m_Num1[i][0] < m_Num1[i][1]);
            }
            else
            {
                // Any other level generates pairs the same way as level 0.
                m_Num[i][0] = Random.Range(3, 10);
                m_Num[i][1] = Random.Range(1, m_Num[i][0] + 1);
                m_Num1[i][0] = m_Num[i][0];
                m_Num1[i][1] = Random.Range(1, m_Num1[i][0] + 1);
            }

            // Five values out of fifteen, a one-in-three chance, make the left pair a copy of the
            // right, so "equal" is sometimes the answer. In every branch the two pairs share a
            // numerator or a denominator, so equal values always mean identical pairs.
            if (Random.Range(0, 15) < 5)
            {
                m_Num[i][0] = m_Num1[i][0];
                m_Num[i][1] = m_Num1[i][1];
            }

            m_buttonPos[i] = new int[3];
            // Picks one of the six orders of slots 0, 1 and 2 for the sign buttons.
            switch (Random.Range(0, 6))
            {
                case 0:
                    m_buttonPos[i][0] = 0;
                    m_buttonPos[i][1] = 1;
                    m_buttonPos[i][2] = 2;
                    break;
                case 1:
                    m_buttonPos[i][0] = 0;
                    m_buttonPos[i][1] = 2;
                    m_buttonPos[i][2] = 1;
                    break;
                case 2:
                    m_buttonPos[i][0] = 1;
                    m_buttonPos[i][1] = 0;
                    m_buttonPos[i][2] = 2;
                    break;
                case 3:
                    m_buttonPos[i][0] = 1;
                    m_buttonPos[i][1] = 2;
                    m_buttonPos[i][2] = 0;
                    break;
                case 4:
                    m_buttonPos[i][0] = 2;
                    m_buttonPos[i][1] = 0;
                    m_buttonPos[i][2] = 1;
                    break;
                case 5:
                    m_buttonPos[i][0] = 2;
                    m_buttonPos[i][1] = 1;
                    m_buttonPos[i][2] = 0;
                    break;
            }
        }
        // Starts true so the first test is treated as passing until judged otherwise.
        m_currentTestIsCorrect = true;
        // Replaces the scene background's sprite with the section's background sprite.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;

        // The top overlay is not parented to m_parent, so it survives NewTest and is created only
        // once.
        GameObject BK_1 = Instantiate(m_BK_Up);
        BK_1.transform.position = new Vector3(0,5.6f,0);
    }

    // Build and layout the UI for the section
    protected override void BuildSectionUI()
    {
        // A fresh parent for this test; NewTest destroys the previous one before calling this
        // again.
        m_parent = new GameObject("Parent");
        m_setPlayerPos = false;
        // This value matches none of "Up", "Down" or "Middle", so until Update or MoveSign assigns
        // a choice, the check in Update sees it as not "Middle".
        m_MousePos = "Middel";
        m_rectSc = 5;

        m_LNum = Instantiate(m_TextPrefab);
        // Splits the fraction into labels: "1" is the denominator, "2" the remainder and "3" the
        // whole part. For 6/4 the labels read 4, 2 and 1. For an exact multiple such as 8/4, the
        // remainder of 0 is shown as the full denominator and one whole is removed, giving 4, 4
        // and 1. So 4/4 shows 4 and 4 with an empty whole part.
        m_LNum.transform.Find("1").GetComponent<TextMesh>().text = "" + m_Num[m_currentTest][0];
        m_LNum.transform.Find("2").GetComponent<TextMesh>().text = "" + m_Num[m_currentTest][1] % m_Num[m_currentTest][0];
        int temp = m_Num[m_currentTest][1] / m_Num[m_currentTest][0];
        if (m_Num[m_currentTest][1] % m_Num[m_currentTest][0] == 0)
        {
            m_LNum.transform.Find("2").GetComponent<TextMesh>().text = "" + m_Num[m_currentTest][0];
            temp--;
        }
        // A whole part above 1 on either side shrinks the rectangle height from 5 to 3 for both
        // stacks, so taller stacks still fit.
        if (temp > 1)
        {
            m_rectSc = 3;
        }
        // A zero whole part leaves label "3" empty, which is the test SetNum uses to skip the
        // mixed-number conversion.
        m_LNum.transform.Find("3").GetComponent<TextMesh>().text = temp > 0 ? "" + temp : string.Empty;
        m_LNum.transform.position = new Vector3(-4, 0, 0);
        m_LNum.transform.SetParent(m_parent.transform);
        m_RNum = Instantiate(m_TextPrefab);
        m_RNum.transform.Find("1").GetComponent<TextMesh>().text = "" + m_Num1[m_currentTest][0];
        m_RNum.transform.Find("2").GetComponent<TextMesh>().text = "" + m_Num1[m_currentTest][1] % m_Num1[m_currentTest][0];
        temp = m_Num1[m_currentTest][1] / m_Num1[m_currentTest][0];
        if (m_Num1[m_currentTest][1] % m_Num1[m_currentTest][0] == 0)
        {
            m_RNum.transform.Find("2").GetComponent<TextMesh>().text = "" + m_Num1[m_currentTest][0];
            temp--;
        }
        if (temp > 1)
        {
            m_rectSc = 3;
        }
        m_RNum.transform.Find("3").GetComponent<TextMesh>().text = temp > 0 ? "" + temp : string.Empty;
        m_RNum.transform.position = new Vector3(4, 0, 0);
        m_RNum.transform.SetParent(m_parent.transform);

        m_tanHuang = Instantiate(m_GrayPrefab);
        m_tanHuang.transform.position = Vector3.zero;
        m_tanHuang.transform.SetParent(m_parent.transform);

        // Builds five pairs of spring pieces. Each piece starts flat at the root and is then
        // chained onto the previous pair, the same way Update does it.
        for (int i = 0; i < 5; i++)
        {
            GameObject m_bluePrefab;
            GameObject m_red;
            GameObject m_yellow;

            m_bluePrefab = Instantiate(m_BluePrefab);
            m_bluePrefab.name = "L";
            m_bluePrefab.transform.position = m_tanHuang.transform.position;
            // The prefab's child "L" (or "R") is detached and made the parent of its former prefab
            // root. This inverts the hierarchy so the child becomes the rotation pivot and its own
            // "L"/"R" children give the joints used for chaining.
            m_red = m_bluePrefab.transform.Find("L").gameObject;
            m_red.transform.parent = null;
            m_bluePrefab.transform.SetParent(m_red.transform);
            m_tanHuangL.Add(m_red);

            m_bluePrefab = Instantiate(m_BluePrefab);
            m_bluePrefab.name = "R";
            m_bluePrefab.transform.position = m_tanHuang.transform.position;
            m_yellow = m_bluePrefab.transform.Find("R").gameObject;
            m_yellow.transform.parent = null;
            m_bluePrefab.transform.SetParent(m_yellow.transform);
            m_tanHuangR.Add(m_yellow);

            // Pieces are parented to the spring root, so moving or hiding m_tanHuang carries the
            // whole chain.
            m_tanHuangL[i].transform.SetParent(m_tanHuang.transform);
            m_tanHuangR[i].transform.SetParent(m_tanHuang.transform);
            m_tanHuangL[i].transform.eulerAngles = new Vector3(0, 0, 0);
            m_tanHuangR[i].transform.eulerAngles = new Vector3(0, 0, 0);

            
            if (i > 0)
            {
                m_tanHuangL[i].transform.position = m_tanHuangR[i - 1].transform.Find("R").Find("L").position;
                m_tanHuangR[i].transform.position = m_tanHuangL[i - 1].transform.Find("L").Find("R").position;
                m_tanHuang.transform.Find("1").transform.position = new Vector3(0, m_tanHuangL[i].transform.Find("L").Find("R").position.y, 0);
            }
        }

        // Button levels get the upper box and three sign buttons, and the spring stays hidden
        // until MoveSign reveals it.
        if (m_currentLevel > 1)
        {
            m_upBox = Instantiate(m_upPrefab);
            m_upBox.transform.position = new Vector3(0.0f, 4.0f, 0.0f);
            m_upBox.transform.SetParent(m_parent.transform);

            for (int i = 0; i < 3; i++)
            {
                m_button[i] = Instantiate(m_buttonPrefab);
                
                if(i == 0)
                {
                    // Button 0 is DaYu, 1 is DengYu and 2 is XiaoYu. The same-named child sprite
                    // is activated and later becomes m_sign.
                    m_button[i].name = "DaYu";
                }
                else if(i == 1)
                {
                    m_button[i].name = "DengYu";
                }
                else if(i == 2)
                {
                    m_button[i].name = "XiaoYu";
                }

                m_button[i].transform.Find(m_button[i].name).gameObject.SetActive(true);

                // Slots 0, 1 and 2 map to x -2.5, 0 and 2.5. For example, permutation {1, 2, 0}
                // puts DaYu in the middle, DengYu on the right and XiaoYu on the left.
                m_button[i].transform.position = new Vector3(-2.5f + m_buttonPos[m_currentTest][i] * 2.5f, -1.5f, 0.0f);

                m_button[i].transform.SetParent(m_parent.transform);
            }

            m_tanHuang.SetActive(false);
        }

        // Hides the tablet confirm button until the pointer is used again.
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = true;

        // Reset the state of the player in this section
        p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
        // Puts the player back at the left edge, scaled down and drawn above the section's
        // sprites.
        p_player.transform.position = new Vector3(-8.6f, -1.7f, 0f);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }

    // Mouse click on object handler
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Ignores every event, including redo, while a choice is being animated.
        if (m_duringAnimation == true)
        {
            return;
        }
        // The base handler runs first and can set p_blocked, which is checked again right after
        // it.
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        // Redo acts on press, and the status-bar check below then ends handling for the redo
        // button.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status-bar objects need no handling beyond the base call and redo.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        if (ResourceManager.Instance.isTablet)
        {
            // On tablet spring levels, only a press on the confirm button commits the choice
            // currently held in m_MousePos.
            if (m_currentLevel < 2)//判断第一纵大小关系，确认之后进入下一步
            {
                if (sender == p_iOSConfirmButton)
                {
                    if (eventString == "down")
                    {
                        // Same commit sequence as the desktop mouse-up in Update: block input,
                        // hide the confirm button, whiten the spring and start the right fraction.
                        m_duringAnimation = true;
                        ChangeiOSConfirmButton(false);
                        for (int i = 0; i < m_tanHuangL.Count; i++)
                        {
                            m_tanHuangL[i].GetComponent<SpriteRenderer>().color = Color.white;
                            m_tanHuangL[i].transform.Find("L").GetComponent<SpriteRenderer>().color = Color.white;
                            m_tanHuangL[i].transform.Find("L").Find("R").GetComponent<SpriteRenderer>().color = Color.white;
                            m_tanHuangL[i].transform.Find("L").Find("M").GetComponent<SpriteRenderer>().color = Color.white;
                            m_tanHuangR[i].GetComponent<SpriteRenderer>().color = Color.white;
                            m_tanHuangR[i].transform.Find("R").GetComponent<SpriteRenderer>().color = Color.white;
                            m_tanHuangR[i].transform.Find("R").Find("L").GetComponent<SpriteRenderer>().color = Color.white;
                            m_tanHuangR[i].transform.Find("R").Find("M").GetComponent<SpriteRenderer>().color = Color.white;
                        }
                        m_tanHuang.GetComponent<SpriteRenderer>().color = Color.white;
                        m_tanHuang.transform.Find("1").GetComponent<SpriteRenderer>().color = Color.white;
                        StartCoroutine("SetNum", m_RNum);
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                // On tablet button levels, a choice takes a press and then a release; moving off
                // the button in between cancels it.
                if (sender != p_iOSConfirmButton)
                {
                    if (eventString == "down")
                    {
                        // Only one button shows its "enter" highlight at a time; a new press
                        // clears the previous one.
                        if (m_iosClickObj)
                        {
                            m_iosClickObj.transform.Find("enter").gameObject.SetActive(false);
                        }
                        m_iosClickObj = sender;
                        sender.transform.Find("enter").gameObject.SetActive(true);
                    }

                    if (eventString == "exit" && sender == m_iosClickObj)
                    {
                        m_iosClickObj.transform.Find("enter").gameObject.SetActive(false);
                        m_iosClickObj = null;
                    }

                    // Any "up" while a button is held commits that held button, whichever object
                    // sends the release.
                    if (eventString == "up" && m_iosClickObj != null)
                    {
                        m_duringAnimation = true;
                        for (int i = 0; i < m_button.Length; i++)
                        {
                            if (m_iosClickObj == m_button[i])
                            {
                                // The chosen button's sign is detached to m_parent before the
                                // button is destroyed, so it survives for MoveSign; all three
                                // buttons are removed.
                                m_sign = m_button[i].transform.Find(m_button[i].name).gameObject;
                                m_sign.transform.SetParent(m_parent.transform);
                                Destroy(m_button[i]);
                            }
                            else
                            {
                                Destroy(m_button[i]);
                            }
                        }
                        StartCoroutine("MoveSign");
                    }
                }
                else
                {
                    return;
                }
            }
        }
        else
        {
            // On desktop, only button levels react to clicks here; spring levels commit through
            // Update.
            if (m_currentLevel > 1)
            {
                if (eventString == "enter")
                {
                    // Hover shows the button's "enter" highlight, and leaving hides it.
                    sender.transform.Find("enter").gameObject.SetActive(true);
                }

                if (eventString == "exit")
                {
                    sender.transform.Find("enter").gameObject.SetActive(false);
                }

                // A single press commits at once on desktop, with no release step as on tablet.
                if (eventString == "down")
                {
                    m_duringAnimation = true;
                    for (int i = 0; i < m_button.Length; i++)
                    {
                        if (sender == m_button[i])
                        {
                            m_sign = m_button[i].transform.Find(m_button[i].name).gameObject;
                            m_sign.transform.SetParent(m_parent.transform);
                            Destroy(m_button[i]);
                        }
                        else
                        {
                            Destroy(m_button[i]);
                        }
                    }

                    StartCoroutine("MoveSign");
                }
            }
            else
            {
                return;
            }
        }
    }
    // Moves on to the next test
    protected override void NewTest()
    {
        // Destroying the parent removes every per-test object. The lists are cleared because they
        // would otherwise keep references to destroyed objects, and the spring loop and SetNum
        // index them.
        Destroy(m_parent);
        m_tanHuangL.Clear();
        m_tanHuangR.Clear();
        m_lRect.Clear();
        m_rRect.Clear();
        m_lRectWhite.Clear();
        m_rRectWhite.Clear();

        BuildSectionUI();
        // Input is re-enabled only after the new scene exists.
        m_duringAnimation = false;
    }

    // Resets the current test
    private void RedoCurrentTest()
    {
        // Rebuilds the same test, because m_currentTest is not advanced here.
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }
        m_currentTestIsCorrect = false;
        NewTest();
    }

    // Update player animation on failure
    private void UpdatePlayerOnFailure()
    {
        // Moves the middle beacon to x -1.1 before the base failure animation uses it.
        p_beaconMiddle.transform.position = new Vector3(-1.1f, 0, 0);
        base.UpdatePlayerOnFailure();
    }

    // Change test or section by updating player and status bar animations in sequence
    private void Finish()
    {
        // Re-enables the player first, then plays either the success or the failure animation.
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            // Progress counts only correct answers; after the first correct test the status bar
            // gets 1/7, about 0.14.
            m_currentTest++;
            float percentage = (float)m_currentTest / (float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(percentage);
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    IEnumerator MoveSign()
    {
        // Fades the upper box over 0.5 s and waits half of that before marking the chosen sign
        // blue.
        iTween.ColorTo(m_upBox, iTween.Hash( "a", 0,"easeType","linear","time",0.5f ));
        yield return new WaitForSeconds(0.25f);
        m_sign.GetComponent<SpriteRenderer>().color = Color.blue;
        // Sets the spring shape from the sign as the pointer would have: flat for DengYu, bent for
        // the other two.
        for (int i = 0; i < m_tanHuangL.Count; i++)
        {
            if (m_sign.name == "DengYu")
            {
                m_tanHuangL[i].transform.eulerAngles = new Vector3(0, 0, 0);
                m_tanHuangR[i].transform.eulerAngles = new Vector3(0, 0, 0);
            }
            else
            {
                m_tanHuangL[i].transform.eulerAngles = new Vector3(0, 0, 22);
                m_tanHuangR[i].transform.eulerAngles = new Vector3(0, 0, -22);
            }

            if (i > 0)
            {
                m_tanHuangL[i].transform.position = m_tanHuangR[i - 1].transform.Find("R").Find("L").position;
                m_tanHuangR[i].transform.position = m_tanHuangL[i - 1].transform.Find("L").Find("R").position;
                m_tanHuang.transform.Find("1").transform.position = new Vector3(0, m_tanHuangL[i].transform.Find("L").Find("R").position.y, 0);
            }
        }

        // XiaoYu lowers the spring like a pointer below the band. The sign names are then turned
        // into the same m_MousePos values the spring levels produce, so SetNum and SetTanHuang
        // handle both input styles the same way.
        if (m_sign.name == "XiaoYu")
        {
            m_tanHuang.transform.position = new Vector3(0, -4.9f, 0);
        }
        else
        {
            m_tanHuang.transform.position = new Vector3(0, 0, 0);
        }
        if (m_sign.name == "XiaoYu")
        {
            m_MousePos = "Down";
        }
        else if (m_sign.name == "DaYu")
        {
            m_MousePos = "Up";
        }
        else
        {
            m_MousePos = "Middle";
        }

        // The sign moves to x 0 at y -2.45 for XiaoYu, 2.45 for DaYu and 0 for DengYu.
        float PosY = 0;
        if (m_sign.name == "XiaoYu")
        {
            PosY = -2.45f;
        }
        else if (m_sign.name == "DaYu")
        {
            PosY = 2.45f;
        }

        iTween.MoveTo(m_sign, iTween.Hash("x", 0, "y", PosY, "easeType", "linear", "time", 0.75f));
        // The 0.8 s wait outlasts the 0.75 s move, so the spring is revealed only after the sign
        // has landed.
        yield return new WaitForSeconds(0.8f);

        // Shows the spring, which has been hidden since BuildSectionUI, while the sign fades out.
        m_tanHuang.SetActive(true);
        iTween.ColorTo(m_sign, iTween.Hash("a", 0, "easeType", "linear", "time", 0.5f));
        for (int i = 0; i < m_tanHuangL.Count; i++)
        {
            m_tanHuangL[i].GetComponent<SpriteRenderer>().color = Color.white;
            m_tanHuangL[i].transform.Find("L").GetComponent<SpriteRenderer>().color = Color.white;
            m_tanHuangL[i].transform.Find("L").Find("R").GetComponent<SpriteRenderer>().color = Color.white;
            m_tanHuangL[i].transform.Find("L").Find("M").GetComponent<SpriteRenderer>().color = Color.white;
            m_tanHuangR[i].GetComponent<SpriteRenderer>().color = Color.white;
            m_tanHuangR[i].transform.Find("R").GetComponent<SpriteRenderer>().color = Color.white;
            m_tanHuangR[i].transform.Find("R").Find("L").GetComponent<SpriteRenderer>().color = Color.white;
            m_tanHuangR[i].transform.Find("R").Find("M").GetComponent<SpriteRenderer>().color = Color.white;
        }

        m_tanHuang.GetComponent<SpriteRenderer>().color = Color.white;
        m_tanHuang.transform.Find("1").GetComponent<SpriteRenderer>().color = Color.white;

        yield return new WaitForSeconds(0.5f);
        // Starts the right fraction, the same entry point the spring levels use.
        StartCoroutine("SetNum", m_RNum);
    }

    /// <summary>
    /// Animates one fraction into rectangles in stages: an optional mixed-to-improper conversion,
    /// one denominator's worth of rectangles, extra rectangles up to the next whole multiple,
    /// recolouring of the numerator parts, then a drop to the floor and placement of the top line.
    /// It relies on labels "1" and "2" holding integers and on a numerator of at least 1, which
    /// every generator branch gives.
    /// </summary>
    IEnumerator SetNum(GameObject Text)
    {
        // Converts a mixed number back to a single numerator: labels 4, 2 and 1 become 2 + 1 × 4 =
        // 6, so "2" shows 6 and "3" is cleared.
        if (Text.transform.Find("3").GetComponent<TextMesh>().text != string.Empty)
        {
            Text.transform.Find("3").GetComponent<TextMesh>().color = Color.blue;
            Text.transform.Find("2").GetComponent<TextMesh>().color = Color.blue;
            Text.transform.Find("1").GetComponent<TextMesh>().color = Color.blue;
            yield return new WaitForSeconds(0.5f);
            int temp = int.Parse(Text.transform.Find("2").GetComponent<TextMesh>().text) + int.Parse(Text.transform.Find("3").GetComponent<TextMesh>().text) * int.Parse(Text.transform.Find("1").GetComponent<TextMesh>().text);
            Text.transform.Find("3").GetComponent<TextMesh>().text = string.Empty;
            Text.transform.Find("2").GetComponent<TextMesh>().text = "" + temp;
            yield return new WaitForSeconds(0.5f);
            Text.transform.Find("2").GetComponent<TextMesh>().color = Color.black;
            Text.transform.Find("1").GetComponent<TextMesh>().color = Color.black;
            yield return new WaitForSeconds(0.25f);
        }
        yield return new WaitForSeconds(0.25f);
        Text.transform.Find("1").GetComponent<TextMesh>().color = Color.blue;
        yield return new WaitForSeconds(0.25f);
        List<GameObject> tempList = new List<GameObject>();
        // Draws exactly denominator-many rectangles first, each Rect scaled to m_rectSc divided by
        // the denominator, so one whole always has the same total height; with a denominator of 4
        // and m_rectSc of 5 each is scaled by 1.25.
        int loop = int.Parse(Text.transform.Find("1").GetComponent<TextMesh>().text);
        for (int i = 0; i < loop; i++)
        {
            tempList.Add(Instantiate(m_RectPrefab));
            tempList[i].transform.Find("Rect").localScale = new Vector3(1, m_rectSc / loop, 0);
            // The "up" and "down" markers are set to the top and bottom edges of the scaled Rect;
            // the "up" marker later places the line.
            tempList[i].transform.Find("up").transform.position = new Vector3(tempList[i].transform.Find("Rect").position.x, tempList[i].transform.Find("Rect").position.y + (tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y / 2), 0);
            tempList[i].transform.Find("down").transform.position = new Vector3(tempList[i].transform.Find("Rect").position.x, tempList[i].transform.Find("Rect").position.y - (tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y / 2), 0);
            // Centres the stack on y 0, 2 units right of the label. With height h and loop
            // rectangles, rectangle i sits at -h·(loop-1)/2 + i·h; for loop 4 that gives -1.5h,
            // -0.5h, 0.5h and 1.5h.
            tempList[i].transform.position = new Vector3(Text.transform.position.x + 2, 0 - tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y * (loop - 1) / 2 + i * tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y, 0);
            tempList[i].transform.SetParent(m_parent.transform);
        }
        // Connects the denominator label to every rectangle for half a second, then the lines are
        // destroyed.
        drawBundleLines(tempList, Text.transform.Find("1").gameObject);

        yield return new WaitForSeconds(0.5f);
        Text.transform.Find("1").GetComponent<TextMesh>().color = Color.gray;
        Text.transform.Find("line").GetComponent<SpriteRenderer>().color = Color.gray;
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        
        yield return new WaitForSeconds(0.25f);
        // Rounds the numerator up to a whole number of denominators: 6 with denominator 4 gives 4
        // + 4 = 8, 3 gives 0 + 4 = 4, and 4 gives 4.
        loop = int.Parse(Text.transform.Find("2").GetComponent<TextMesh>().text) / int.Parse(Text.transform.Find("1").GetComponent<TextMesh>().text) * int.Parse(Text.transform.Find("1").GetComponent<TextMesh>().text);
        if (int.Parse(Text.transform.Find("2").GetComponent<TextMesh>().text) % int.Parse(Text.transform.Find("1").GetComponent<TextMesh>().text) > 0)
        {
            loop += int.Parse(Text.transform.Find("1").GetComponent<TextMesh>().text);
        }
        // Adds only the rectangles beyond those already drawn, then re-centres the whole stack for
        // the new count.
        for (int i = 0; i < loop; i++)
        {
            if (i >= tempList.Count)
            {
                tempList.Add(Instantiate(m_RectPrefab));
                tempList[i].transform.Find("Rect").localScale = new Vector3(1, m_rectSc / int.Parse(Text.transform.Find("1").GetComponent<TextMesh>().text), 0);
                tempList[i].transform.Find("up").transform.position = new Vector3(tempList[i].transform.Find("Rect").position.x, tempList[i].transform.Find("Rect").position.y + (tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y / 2), 0);
                tempList[i].transform.Find("down").transform.position = new Vector3(tempList[i].transform.Find("Rect").position.x, tempList[i].transform.Find("Rect").position.y - (tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y / 2), 0);
                tempList[i].transform.SetParent(m_parent.transform);
            }
            tempList[i].transform.position = new Vector3(Text.transform.position.x + 2, 0 - tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y * (loop - 1) / 2 + i * tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y, 0);
        }
        
        // The first numerator-many rectangles, counted from the bottom, get the set sprite and the
        // side's line colour and are added to m_rRect or m_lRect; the rest stay plain.
        loop = int.Parse(Text.transform.Find("2").GetComponent<TextMesh>().text);
        for (int i = 0; i < tempList.Count; i++)
        {
            if (i < loop)
            {
                if (Text == m_RNum)
                {
                    m_rRect.Add(tempList[i]);
                    m_rRect[m_rRect.Count - 1].transform.Find("Rect").GetComponent<SpriteRenderer>().sprite = m_rRect[m_rRect.Count - 1].transform.Find("setRect").GetComponent<SpriteRenderer>().sprite;
                    m_rRect[m_rRect.Count - 1].transform.Find("Rect").GetComponent<SpriteRenderer>().color = m_RLinePrefab.GetComponent<SpriteRenderer>().color;
                }
                else
                {
                    m_lRect.Add(tempList[i]);
                    m_lRect[m_lRect.Count - 1].transform.Find("Rect").GetComponent<SpriteRenderer>().sprite = m_lRect[m_lRect.Count - 1].transform.Find("setRect").GetComponent<SpriteRenderer>().sprite;
                    m_lRect[m_lRect.Count - 1].transform.Find("Rect").GetComponent<SpriteRenderer>().color = m_LLinePrefab.GetComponent<SpriteRenderer>().color;
                }
            }
        }

        Text.transform.Find("2").GetComponent<TextMesh>().color = Color.blue;
        // Links the numerator label to only the recoloured rectangles.
        if(Text == m_RNum)
        {
            drawBundleLines(m_rRect, Text.transform.Find("2").gameObject);
        }
        else
        {
            drawBundleLines(m_lRect, Text.transform.Find("2").gameObject);
        }

        yield return new WaitForSeconds(0.5f);
        Text.transform.Find("2").GetComponent<TextMesh>().color = Color.gray;
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        yield return new WaitForSeconds(0.25f);
        for (int i = 0; i < tempList.Count; i++)
        {
            // Moves every rectangle 2 units left and stacks them upward from a bottom edge at y
            // -4.91. Index order is kept, so the last recoloured rectangle is the top of the
            // filled part.
            iTween.MoveTo(tempList[i], iTween.Hash("x", tempList[i].transform.position.x - 2, "y", -4.91f + tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y / 2 + i * tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5f));
        }
        // The wait of 0.55 s outlasts the 0.5 s moves, so the line below is placed from the final
        // positions.
        yield return new WaitForSeconds(0.55f);

        if (Text == m_RNum)
        {
            m_rLine = Instantiate(m_RLinePrefab);
            // The right line sits at x 8 with its centre half its height above the top filled
            // rectangle's "up" marker, lowered by 0.045. It is parented to that rectangle.
            m_rLine.transform.position = new Vector3(8, m_rRect[m_rRect.Count - 1].transform.Find("up").position.y + m_rLine.GetComponent<Renderer>().bounds.size.y / 2 - 0.045f, 0);
            m_rLine.transform.SetParent(m_rRect[m_rRect.Count - 1].transform);
            // When the spring hangs low ("Down"), its top is moved toward the right line by small
            // opposite turns of the left and right pieces until it crosses line y plus 0.03.
            // Otherwise the spring root is placed straight at that height and parented to the
            // line.
            if (m_MousePos == "Down")
            {
                m_tanHuang.transform.position = new Vector3(0, -4.9f, 0);
                if (m_tanHuang.transform.Find("1").position.y > m_rLine.transform.position.y + 0.03f)
                {
                    while (m_tanHuang.transform.Find("1").position.y > m_rLine.transform.position.y + 0.03f)
                    {
                        for (int i = 0; i < m_tanHuangL.Count; i++)
                        {
                            m_tanHuangL[i].transform.eulerAngles = new Vector3(0, 0, m_tanHuangL[i].transform.eulerAngles.z - Time.deltaTime * 10);
                            m_tanHuangR[i].transform.eulerAngles = new Vector3(0, 0, m_tanHuangR[i].transform.eulerAngles.z + Time.deltaTime * 10);
                            if (i > 0)
                            {
                                m_tanHuangL[i].transform.position = m_tanHuangR[i - 1].transform.Find("R").Find("L").position;
                                m_tanHuangR[i].transform.position = m_tanHuangL[i - 1].transform.Find("L").Find("R").position;
                                m_tanHuang.transform.Find("1").transform.position = new Vector3(0, m_tanHuangL[i].transform.Find("L").Find("R").position.y, 0);
                            }
                        }
                        // Each step waits about one frame's duration, so each turn of
                        // Time.deltaTime × 10 degrees adds up to roughly 10 degrees per second.
                        yield return new WaitForSeconds(Time.deltaTime * 1);
                    }
                }
                else
                {
                    while (m_tanHuang.transform.Find("1").position.y < m_rLine.transform.position.y + 0.03f)
                    {
                        for (int i = 0; i < m_tanHuangL.Count; i++)
                        {
                            m_tanHuangL[i].transform.eulerAngles = new Vector3(0, 0, m_tanHuangL[i].transform.eulerAngles.z + Time.deltaTime * 10);
                            m_tanHuangR[i].transform.eulerAngles = new Vector3(0, 0, m_tanHuangR[i].transform.eulerAngles.z - Time.deltaTime * 10);
                            if (i > 0)
                            {
                                m_tanHuangL[i].transform.position = m_tanHuangR[i - 1].transform.Find("R").Find("L").position;
                                m_tanHuangR[i].transform.position = m_tanHuangL[i - 1].transform.Find("L").Find("R").position;
                                m_tanHuang.transform.Find("1").transform.position = new Vector3(0, m_tanHuangL[i].transform.Find("L").Find("R").position.y, 0);
                            }
                        }
                        yield return new WaitForSeconds(Time.deltaTime * 1);
                    }
                }
            }
            else
            {
                m_tanHuang.transform.position = new Vector3(0, m_rLine.transform.position.y + 0.03f, 0);
                m_tanHuang.transform.SetParent(m_rLine.transform);
            }
            // Moves the label 1 unit right and 1.05 above its line, out of the way of the stacks.
            Text.transform.position = new Vector3(Text.transform.position.x + 1, m_rLine.transform.position.y + 1.05f, 0);
        }
        else
        {
            // The left line mirrors the right at x -8, and the player is stood on it by half its
            // sprite height.
            m_lLine = Instantiate(m_LLinePrefab);
            m_lLine.transform.position = new Vector3(-8, m_lRect[m_lRect.Count - 1].transform.Find("up").position.y + m_lLine.GetComponent<Renderer>().bounds.size.y / 2 - 0.045f, 0);
            m_lLine.transform.SetParent(m_lRect[m_lRect.Count - 1].transform);
            Text.transform.position = new Vector3(Text.transform.position.x + 1, m_lLine.transform.position.y + 1.05f, 0);
            p_player.transform.position = new Vector3(-8.5f, m_lLine.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y / 2, 0);
        }

        // Chains the next stage only after this fraction has fully finished.
        ToSetText(Text);
    }

    /// <summary>
    /// Right leads to left, and left leads to judging, so the order is always right fraction, left
    /// fraction, then SetTanHuang.
    /// </summary>
    void ToSetText(GameObject Text)
    {
        if (Text == m_RNum)
        {
            StartCoroutine("SetNum", m_LNum);
        }
        else
        {
            StartCoroutine("SetTanHuang");
        }
    }

    /// <summary>
    /// Judges the held choice against the two fractions and animates the spring. The spring top
    /// moves toward the left line's height, so m_lLine must already exist, which the left SetNum
    /// run guarantees.
    /// </summary>
    IEnumerator SetTanHuang()
    {
        if (m_MousePos == "Middle")
        {
            // An equal answer is right only if the pairs match exactly. Because of how the pairs
            // are generated, equal values always mean identical pairs.
            if (m_Num[m_currentTest][0] == m_Num1[m_currentTest][0] && m_Num[m_currentTest][1] == m_Num1[m_currentTest][1])
            {
                m_currentTestIsCorrect = true;
            }
            else
            {
                m_currentTestIsCorrect = false;
            }
        }
        else if (m_MousePos == "Down")
        {
            // "Down" (pointer below or XiaoYu) is right when left is less than right. For example,
            // 2/7 against 5/7 compares 0.29 < 0.71, so the answer is correct and the spring top is
            // brought down to the left line.
            if ((float)m_Num[m_currentTest][1] / m_Num[m_currentTest][0] < (float)m_Num1[m_currentTest][1] / m_Num1[m_currentTest][0])
            {
                m_currentTestIsCorrect = true;
                while (m_tanHuang.transform.Find("1").position.y > m_lLine.transform.position.y + 0.03f)
                {
                    for (int i = 0; i < m_tanHuangL.Count; i++)
                    {
                        m_tanHuangL[i].transform.eulerAngles = new Vector3(0, 0, m_tanHuangL[i].transform.eulerAngles.z - Time.deltaTime * 10);
                        m_tanHuangR[i].transform.eulerAngles = new Vector3(0, 0, m_tanHuangR[i].transform.eulerAngles.z + Time.deltaTime * 10);
                        if (i > 0)
                        {
                            m_tanHuangL[i].transform.position = m_tanHuangR[i - 1].transform.Find("R").Find("L").position;
                            m_tanHuangR[i].transform.position = m_tanHuangL[i - 1].transform.Find("L").Find("R").position;
                            m_tanHuang.transform.Find("1").transform.position = new Vector3(0, m_tanHuangL[i].transform.Find("L").Find("R").position.y, 0);
                        }
                    }
                    yield return new WaitForSeconds(Time.deltaTime);
                }
            }
            else
            {
                m_currentTestIsCorrect = false;
                // A wrong "Down" on equal fractions turns the left pieces back toward 0 degrees.
                // Read-back euler angles lie between 0 and 360, so the loop stops once the angle
                // reaches 0 or wraps past 300. From 22 degrees this takes about 2.2 s of steps.
                if (m_Num[m_currentTest][0] == m_Num1[m_currentTest][0] && m_Num[m_currentTest][1] == m_Num1[m_currentTest][1])
                {
                    while (m_tanHuangL[0].transform.eulerAngles.z > 0 && m_tanHuangL[0].transform.eulerAngles.z < 300)
                    {
                        for (int i = 0; i < m_tanHuangL.Count; i++)
                        {
                            m_tanHuangL[i].transform.eulerAngles = new Vector3(0, 0, m_tanHuangL[i].transform.eulerAngles.z - Time.deltaTime * 10);
                            m_tanHuangR[i].transform.eulerAngles = new Vector3(0, 0, m_tanHuangR[i].transform.eulerAngles.z + Time.deltaTime * 10);
                            if (i > 0)
                            {
                                m_tanHuangL[i].transform.position = m_tanHuangR[i - 1].transform.Find("R").Find("L").position;
                                m_tanHuangR[i].transform.position = m_tanHuangL[i - 1].transform.Find("L").Find("R").position;
                                m_tanHuang.transform.Find("1").transform.position = new Vector3(0, m_tanHuangL[i].transform.Find("L").Find("R").position.y, 0);
                            }
                        }
                        yield return new WaitForSeconds(Time.deltaTime);
                    }
                }
            }
        }
        else
        {
            // The remaining case, "Up" from the pointer or DaYu, is right when left is greater
            // than right; the spring top is then moved up or down to the left line.
            if ((float)m_Num[m_currentTest][1] / m_Num[m_currentTest][0] > (float)m_Num1[m_currentTest][1] / m_Num1[m_currentTest][0])
            {
                m_currentTestIsCorrect = true;
                if (m_tanHuang.transform.Find("1").position.y > m_lLine.transform.position.y + 0.03f)
                {
                    while (m_tanHuang.transform.Find("1").position.y > m_lLine.transform.position.y + 0.03f)
                    {
                        for (int i = 0; i < m_tanHuangL.Count; i++)
                        {
                            m_tanHuangL[i].transform.eulerAngles = new Vector3(0, 0, m_tanHuangL[i].transform.eulerAngles.z - Time.deltaTime * 10);
                            m_tanHuangR[i].transform.eulerAngles = new Vector3(0, 0, m_tanHuangR[i].transform.eulerAngles.z + Time.deltaTime * 10);
                            if (i > 0)
                            {
                                m_tanHuangL[i].transform.position = m_tanHuangR[i - 1].transform.Find("R").Find("L").position;
                                m_tanHuangR[i].transform.position = m_tanHuangL[i - 1].transform.Find("L").Find("R").position;
                                m_tanHuang.transform.Find("1").transform.position = new Vector3(0, m_tanHuangL[i].transform.Find("L").Find("R").position.y, 0);
                            }
                        }
                        yield return new WaitForSeconds(Time.deltaTime * 1);
                    }
                }
                else
                {
                    while (m_tanHuang.transform.Find("1").position.y < m_lLine.transform.position.y + 0.03f)
                    {
                        for (int i = 0; i < m_tanHuangL.Count; i++)
                        {
                            m_tanHuangL[i].transform.eulerAngles = new Vector3(0, 0, m_tanHuangL[i].transform.eulerAngles.z + Time.deltaTime * 10);
                            m_tanHuangR[i].transform.eulerAngles = new Vector3(0, 0, m_tanHuangR[i].transform.eulerAngles.z - Time.deltaTime * 10);
                            if (i > 0)
                            {
                                m_tanHuangL[i].transform.position = m_tanHuangR[i - 1].transform.Find("R").Find("L").position;
                                m_tanHuangR[i].transform.position = m_tanHuangL[i - 1].transform.Find("L").Find("R").position;
                                m_tanHuang.transform.Find("1").transform.position = new Vector3(0, m_tanHuangL[i].transform.Find("L").Find("R").position.y, 0);
                            }
                        }
                        yield return new WaitForSeconds(Time.deltaTime * 1);
                    }
                }
            }
            else
            {
                // A wrong "Up" leaves the spring as it is.
                m_currentTestIsCorrect = false;
            }
        }
        // Judging has finished, so Finish plays the success or failure result.
        Finish();
    }

    /// <summary>
    /// Lets the player ride the spring top to the right line's height, then walk on. It reads
    /// m_rLine, which exists only after SetNum has run for the right fraction.
    /// </summary>
    IEnumerator PlayerPos()
    {
        p_playerAnimator.SetInteger("walkstatus", 2);
        p_player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        // Parenting the player to the top marker, with physics velocity stopped, makes it move
        // with the spring while the angles change.
        p_player.transform.SetParent(m_tanHuang.transform.Find("1"));
        // The direction of the turns depends on whether the top starts above or below the right
        // line plus 0.03.
        if (m_tanHuang.transform.Find("1").position.y > m_rLine.transform.position.y + 0.03f)
        {
            while (m_tanHuang.transform.Find("1").position.y > m_rLine.transform.position.y + 0.03f)
            {
                for (int i = 0; i < m_tanHuangL.Count; i++)
                {
                    m_tanHuangL[i].transform.eulerAngles = new Vector3(0, 0, m_tanHuangL[i].transform.eulerAngles.z - Time.deltaTime * 10);
                    m_tanHuangR[i].transform.eulerAngles = new Vector3(0, 0, m_tanHuangR[i].transform.eulerAngles.z + Time.deltaTime * 10);
                    if (i > 0)
                    {
                        m_tanHuangL[i].transform.position = m_tanHuangR[i - 1].transform.Find("R").Find("L").position;
                        m_tanHuangR[i].transform.position = m_tanHuangL[i - 1].transform.Find("L").Find("R").position;
                        m_tanHuang.transform.Find("1").transform.position = new Vector3(0, m_tanHuangL[i].transform.Find("L").Find("R").position.y, 0);
                    }
                }
                yield return new WaitForSeconds(Time.deltaTime * 1);
            }
        }
        else
        {
            while (m_tanHuang.transform.Find("1").position.y < m_rLine.transform.position.y + 0.03f)
            {
                for (int i = 0; i < m_tanHuangL.Count; i++)
                {
                    m_tanHuangL[i].transform.eulerAngles = new Vector3(0, 0, m_tanHuangL[i].transform.eulerAngles.z + Time.deltaTime * 10);
                    m_tanHuangR[i].transform.eulerAngles = new Vector3(0, 0, m_tanHuangR[i].transform.eulerAngles.z - Time.deltaTime * 10);
                    if (i > 0)
                    {
                        m_tanHuangL[i].transform.position = m_tanHuangR[i - 1].transform.Find("R").Find("L").position;
                        m_tanHuangR[i].transform.position = m_tanHuangL[i - 1].transform.Find("L").Find("R").position;
                        m_tanHuang.transform.Find("1").transform.position = new Vector3(0, m_tanHuangL[i].transform.Find("L").Find("R").position.y, 0);
                    }
                }
                yield return new WaitForSeconds(Time.deltaTime * 1);
            }
        }
        // The player is released at the line height and sent right at 3.5 units per second with
        // the walking animation.
        p_player.transform.parent = null;
        p_player.GetComponent<Rigidbody2D>().velocity = new Vector2(3.5f, 0);
        p_playerAnimator.SetInteger("walkstatus", 1);
    }


    /// <summary>
    /// Start and end points reused for each line that drawBundleLines creates.
    /// </summary>
    Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };
    /// <summary>
    /// Lines of the bundle currently shown; both drawBundleLines and SetNum destroy and clear them
    /// before the next bundle.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    // The VectorLine plugin is used to draw straight lines in the game.
    private VectorLine line;
    /// <summary>
    /// Draws one blue line from the label to each object in the list. Earlier lines are destroyed
    /// first, so only one bundle is visible at a time.
    /// </summary>
    void drawBundleLines(List<GameObject> t1,GameObject t2)
    {
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        for (int i = 0; i < t1.Count;i++)
        {
            // Each line starts 0.5 right of the label's centre and ends at the left edge of the
            // rectangle's Rect, at the rectangle's centre height.
            linePoints[0] = new Vector2(t2.transform.position.x + 0.5f, t2.transform.position.y);
            linePoints[1] = new Vector2(t1[i].transform.position.x - (t1[i].transform.Find("Rect").GetComponent<SpriteRenderer>().bounds.size.x / 2), t1[i].transform.position.y);
            // Each line is 0.025 wide, uses the base material, and is drawn as soon as it is
            // created.
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }

        // Switches the line canvas to world space with sorting order 4, so the lines sit among the
        // scene sprites.
        if(GameObject.Find("VectorCanvas"))
        {
            GameObject VectorCanvas = GameObject.Find("VectorCanvas");
            VectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            VectorCanvas.GetComponent<Canvas>().sortingOrder = 4;
        }
    }
}
