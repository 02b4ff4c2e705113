/*
 * Runs a seven-question round that compares two fractions, shown as mixed numbers or improper
 * fractions. The player answers by pointer height, and a crossed chain of sprites acts out the
 * result. InitGameVariables draws every question pair up front, and BuildSectionUI lays out one
 * question under a shared "Parent" object. Update bends the chain to follow the pointer until a
 * release or the tablet confirm button starts the answer. SetNum then animates the right number,
 * then the left, each as a stack of bars whose height shows its value. SetTanHuang grades the
 * choice, moves the chain and calls Finish; NewTest destroys "Parent" and rebuilds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Update, MouseActions and several coroutines share the same fields; m_duringAnimation is what
/// keeps Update and MouseActions from touching the chain while SetNum and SetTanHuang run.
/// </summary>
public class FOMixedMoreOrLessManager : SectionManager
{
    /// <summary>
    /// Number of question pairs InitGameVariables draws, and the divisor for the progress value
    /// Finish reports.
    /// </summary>
    const int m_maxTest = 7;

    GameObject m_parent;

    GameObject m_LNum;
    GameObject m_RNum;

    /// <summary>
    /// Root of the chain built in BuildSectionUI; its child "1" follows the chain's far end, its
    /// height is compared against m_lLine and m_rLine, and PlayerPos parents the player to it.
    /// </summary>
    GameObject m_tanHuang;
    /// <summary>
    /// Pivots of the five crossed pairs; entry i of each list is pinned to the far ends of entry
    /// i-1 of the other list whenever angles change, so both lists must keep the same length.
    /// </summary>
    List<GameObject> m_tanHuangL = new List<GameObject>();
    List<GameObject> m_tanHuangR = new List<GameObject>();

    /// <summary>
    /// Markers placed on the top coloured bar of each side at the end of SetNum; their heights are
    /// the targets the chain is driven to.
    /// </summary>
    GameObject m_lLine;
    GameObject m_rLine;

    /// <summary>
    /// Pointer zone written by Update from the ±0.25 band around y = 0; SetTanHuang treats "Middle"
    /// as "equal", "Down" as "left is smaller" and any other value as "left is larger".
    /// </summary>
    string m_MousePos = "M";

    /// <summary>
    /// Coloured bars, one per numerator unit, added by SetNum; the last entry is the top of that
    /// side's coloured stack.
    /// </summary>
    List<GameObject> m_lRect = new List<GameObject>();
    List<GameObject> m_rRect = new List<GameObject>();

    List<GameObject> m_lRectWhite = new List<GameObject>();
    List<GameObject> m_rRectWhite = new List<GameObject>();
    /// <summary>
    /// Each bar gets a y scale of m_rectSc divided by the denominator, so one whole's worth of bars
    /// always adds up to m_rectSc times the bar sprite's height.
    /// </summary>
    float m_rectSc = 5f;
    /// <summary>
    /// Vectrosity lines currently on screen; drawBundleLines and each highlight step in SetNum
    /// destroy and clear them before moving on.
    /// </summary>
    List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Two-point buffer refilled for every line drawBundleLines creates.
    /// </summary>
    Vector2[] linePoints = new[] { Vector2.zero, Vector2.zero };

    GameObject m_iosClickObj;

    int m_currentTest;
    bool m_currentTestIsCorrect;

    /// <summary>
    /// Set when an answer starts and cleared only by NewTest, so for the rest of a question Update
    /// stops following the pointer and MouseActions ignores input.
    /// </summary>
    bool m_duringAnimation;

    int m_currentLevel;

    /// <summary>
    /// One row per question: [0] is the denominator, [1] the numerator of an improper fraction;
    /// m_Num is the left number, m_Num1 the right, and the two rows of a question always share a
    /// denominator.
    /// </summary>
    int[][] m_Num;
    int[][] m_Num1;

    /// <summary>
    /// Lets Update start PlayerPos only once per question; BuildSectionUI resets it.
    /// </summary>
    bool m_setPlayerPos;

    #region ASSETS
    GameObject m_BK;
    GameObject m_BK_Up;
    GameObject m_BluePrefab;
    GameObject m_GrayPrefab;
    GameObject m_LLinePrefab;
    GameObject m_RLinePrefab;
    GameObject m_RectPrefab;
    GameObject m_TextPrefab;

    VectorLine line;

    #endregion

    // Use this for initialization
    void Start()
    {
        // Assets must be loaded before InitGameVariables, which reads m_BK, and before
        // BuildSectionUI, which instantiates the prefabs.
        BuildCommonUI();

        LoadAssetBundle();

        InitGameVariables();

        // m_currentTest indexes m_Num and m_Num1 in BuildSectionUI, so it is set before the first
        // build.
        m_currentTest = 0;

        BuildSectionUI();

    }

    // Update is called once per frame
    void Update()
    {
        if (!p_blocked)
        {
            // After a correct answer other than "Middle", once the player has walked to x >= 0,
            // PlayerPos carries it on the chain to the right marker's height; m_setPlayerPos stops
            // later frames from starting it again.
            if (m_currentTestIsCorrect && m_MousePos != "Middle" && !m_setPlayerPos)
            {
                if (p_player.transform.position.x >= 0)
                {
                    m_setPlayerPos = true;
                    StartCoroutine(PlayerPos());
                }
            }

            if (!m_duringAnimation)
            {
                // Depth 10 turns the pointer into a world point in front of the camera; only its y
                // is used.
                Vector3 temp = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
                // Pointer heights outside (-5, 5) leave the chain and m_MousePos as they were.
                if (temp.y < 5f && temp.y > - 5f)
                {
                    for (int i = 0;i < m_tanHuangL.Count;i++)
                    {
                        // Inside the ±0.25 band every pair is set to angle 0; elsewhere the two
                        // lists take +22 and -22 degrees, which changes where the chain's far end
                        // sits.
                        if (temp.y < 0.25f && temp.y > - 0.25f)
                        {
                            m_tanHuangL[i].transform.eulerAngles = new Vector3(0f, 0f, 0f);
                            m_tanHuangR[i].transform.eulerAngles = new Vector3(0f, 0f, 0f);
                        }
                        else
                        {
                            m_tanHuangL[i].transform.eulerAngles = new Vector3(0f, 0f, 22f);
                            m_tanHuangR[i].transform.eulerAngles = new Vector3(0f, 0f, -22f);
                        }
                        // Pair 0 stays at the root; each later pair is pinned to the far ends of
                        // the pair below after its rotation, and "1" is moved to the height of the
                        // latest far end, so after the loop it marks the last pair.
                        if (i > 0)
                        {
                            m_tanHuangL[i].transform.position = m_tanHuangR[i - 1].transform.Find("R").Find("L").position;
                            m_tanHuangR[i].transform.position = m_tanHuangL[i - 1].transform.Find("L").Find("R").position;
                            
                            m_tanHuang.transform.Find("1").transform.position = new Vector3(0f, m_tanHuangL[i].transform.Find("L").Find("R").position.y, 0f);
                        }
                    }

                    // A pointer below the band also drops the whole chain root to y = -4.9;
                    // otherwise the root returns to the origin.
                    if(temp.y < - 0.25f)
                    {
                        m_tanHuang.transform.position = new Vector3(0f, -4.9f, 0f);
                    }
                    else
                    {
                        m_tanHuang.transform.position = new Vector3(0f, 0f, 0f);
                    }

                    if (temp.y < - 0.25f)
                    {
                        m_MousePos = "Down";
                    }
                    else if (temp.y > 0.25f)
                    {
                        m_MousePos = "Up";
                    }
                    else
                    {
                        m_MousePos = "Middle";
                    }



                    // On tablets a press or release only shows the confirm button; the answer
                    // starts in MouseActions when that button is pressed.
                    if (ResourceManager.Instance.isTablet)
                    {
                        if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0))
                        {
                            ChangeiOSConfirmButton(true);
                        }
                    }

                    // Elsewhere, releasing the pointer commits the current zone as the answer:
                    // input is locked, every chain sprite is reset to white and the right number
                    // is animated.
                    if (Input.GetMouseButtonUp(0) && !ResourceManager.Instance.isTablet)
                    {
                        m_duringAnimation = true;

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

                        // Only the right number is started here; SetNum hands over to the left
                        // number and then to SetTanHuang through ToSetText.
                        StartCoroutine(SetNum(m_RNum));
                    } 
                }
            }
        }
    }

    protected override void LoadAssetBundle()
    {
        Font tempFont = ResourceManager.Instance.defaultChineseFont;

        m_BK = p_assetBundle.LoadAsset<GameObject>("Section2_BK");
        m_BluePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Blue");
        m_GrayPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Gray");
        m_LLinePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_LLine");
        m_RLinePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_RLine");
        m_RectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Rect");
        m_TextPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Text");
        m_BK_Up = p_assetBundle.LoadAsset<GameObject>("Section2_BK_0");


        // The font and its material are set on the loaded prefab, so every copy BuildSectionUI
        // makes from m_TextPrefab draws its "1", "2" and "3" texts in that font; a TextMesh draws
        // glyphs only when its renderer uses the font's material.
        m_TextPrefab.transform.Find("1").GetComponent<TextMesh>().font = tempFont;
        m_TextPrefab.transform.Find("1").GetComponent<MeshRenderer>().material = tempFont.material;
        m_TextPrefab.transform.Find("2").GetComponent<TextMesh>().font = tempFont;
        m_TextPrefab.transform.Find("2").GetComponent<MeshRenderer>().material = tempFont.material;
        m_TextPrefab.transform.Find("3").GetComponent<TextMesh>().font = tempFont;
        m_TextPrefab.transform.Find("3").GetComponent<MeshRenderer>().material = tempFont.material;
    }

    /// <summary>
    /// Draws every question pair for the round, swaps in this section's background sprite and adds
    /// the upper background piece, which lives outside "Parent" and so survives NewTest.
    /// </summary>
    protected override void InitGameVariables()
    {

        m_currentLevel = GameController.Instance.currentLevel;

        m_Num = new int[m_maxTest][];
        m_Num1 = new int[m_maxTest][];

        for (int i = 0; i < m_maxTest; i++)
        {

            m_Num[i] = new int[2];
            m_Num1[i] = new int[2];
            // Denominator 2 to 5 (Random.Range's integer maximum is exclusive); the numerator is
            // k·den + r with k in 0..2 and r in 1..den-1, so it is never a multiple of den and the
            // value stays below 3. Example: den 3, k 2, r 1 gives 7, shown as 2 1/3.
            m_Num[i][0] = UnityEngine.Random.Range(2, 6);
            m_Num[i][1] = UnityEngine.Random.Range(0, 3) * m_Num[i][0] + UnityEngine.Random.Range(1, m_Num[i][0]);

            // The right number reuses the left denominator and draws its numerator the same way.
            m_Num1[i][0] = m_Num[i][0];
            m_Num1[i][1] = UnityEngine.Random.Range(0, 3) * m_Num1[i][0] + UnityEngine.Random.Range(1, m_Num1[i][0]);
            // Level 3 redraws both so they sit on opposite sides of 1: a left numerator above den
            // pairs with a proper right fraction, a proper left fraction with a right numerator of
            // den or 2·den plus a remainder. Example: den 4, left 3 gives right 5..7 or 9..11.
            if(m_currentLevel == 3)
            {
                m_Num[i][0] = UnityEngine.Random.Range(2, 6);
                m_Num[i][1] = UnityEngine.Random.Range(0, 3) * m_Num[i][0] + UnityEngine.Random.Range(1, m_Num[i][0]);

                m_Num1[i][0] = m_Num[i][0];
                if (m_Num[i][1] > m_Num[i][0])
                {
                    m_Num1[i][1] = UnityEngine.Random.Range(1, m_Num1[i][0]);
                }
                else
                {
                    m_Num1[i][1] = UnityEngine.Random.Range(1, 3) * m_Num1[i][0] + UnityEngine.Random.Range(1, m_Num1[i][0]);
                }
            }

            // Draws 0..4 out of 0..14, a one-in-three chance, copy the right number into the left
            // so the pair is equal and "Middle" becomes the correct answer.
            if (UnityEngine.Random.Range(0, 15) < 5)
            {
                m_Num[i][0] = m_Num1[i][0];
                m_Num[i][1] = m_Num1[i][1];
            }
        }

        m_currentTestIsCorrect = true;

        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;

        GameObject temp = Instantiate(m_BK_Up);
        temp.transform.position = new Vector3(0f, 5.6f, 0);
    }

    /// <summary>
    /// Builds the question at m_currentTest under a fresh "Parent", so NewTest can remove it all at
    /// once, and resets the per-question state.
    /// </summary>
    protected override void BuildSectionUI()
    {
        m_parent = new GameObject("Parent");

        m_setPlayerPos = false;

        m_MousePos = "Middel";

        // Starts at 5 each question and can only be lowered below.
        m_rectSc = 5f;

        m_LNum = Instantiate(m_TextPrefab);

        // Text "1" shows the denominator, "2" the numerator part and "3" the whole part; for 7/3
        // that is 3, 7 % 3 = 1 and 7 / 3 = 2.
        m_LNum.transform.Find("1").GetComponent<TextMesh>().text = m_Num[m_currentTest][0].ToString();
        m_LNum.transform.Find("2").GetComponent<TextMesh>().text = (m_Num[m_currentTest][1] % m_Num[m_currentTest][0]).ToString();
        int tempNum = m_Num[m_currentTest][1] / m_Num[m_currentTest][0];
        // A remainder of 0 is shown as den/den with the whole part lowered by one, e.g. 6/3
        // becomes 1 3/3.
        if (m_Num[m_currentTest][1] % m_Num[m_currentTest][0] == 0)
        {
            m_LNum.transform.Find("2").GetComponent<TextMesh>().text = m_Num[m_currentTest][0].ToString();
            tempNum--;
        }

        // m_rectSc is shared by both sides, so a whole part above 1 on either number shrinks the
        // bars of both stacks to 3.
        if (tempNum > 1)
        {
            m_rectSc = 3f;
        }

        // Level 3 shows the improper numerator itself and no whole part; this runs after the scale
        // check, so m_rectSc still follows the value's whole part.
        if (m_currentLevel == 3)
        {
            m_LNum.transform.Find("2").GetComponent<TextMesh>().text = m_Num[m_currentTest][1].ToString();
            tempNum = 0;
        }

        // An empty "3" text is how SetNum tells that there is no whole part to fold into the
        // numerator.
        m_LNum.transform.Find("3").GetComponent<TextMesh>().text = tempNum > 0 ? tempNum.ToString() : string.Empty;
        m_LNum.transform.position = new Vector3(-4f, 0f, 0);
        m_LNum.transform.SetParent(m_parent.transform);

        // The right number is laid out the same way at x = 4, reusing tempNum.
        m_RNum = Instantiate(m_TextPrefab);

        m_RNum.transform.Find("1").GetComponent<TextMesh>().text = m_Num1[m_currentTest][0].ToString();
        m_RNum.transform.Find("2").GetComponent<TextMesh>().text = (m_Num1[m_currentTest][1] % m_Num1[m_currentTest][0]).ToString();
        tempNum = m_Num1[m_currentTest][1] / m_Num1[m_currentTest][0];
        if (m_Num1[m_currentTest][1] % m_Num1[m_currentTest][0] == 0)
        {
            m_RNum.transform.Find("2").GetComponent<TextMesh>().text = m_Num1[m_currentTest][0].ToString();
            tempNum--;
        }

        if (tempNum > 1)
        {
            m_rectSc = 3f;
        }

        if (m_currentLevel == 3)
        {
            m_RNum.transform.Find("2").GetComponent<TextMesh>().text = m_Num1[m_currentTest][1].ToString();
            tempNum = 0;
        }

        m_RNum.transform.Find("3").GetComponent<TextMesh>().text = tempNum > 0 ? tempNum.ToString() : string.Empty;
        m_RNum.transform.position = new Vector3(4f, 0f, 0);
        m_RNum.transform.SetParent(m_parent.transform);

        m_tanHuang = Instantiate(m_GrayPrefab);
        m_tanHuang.transform.position = Vector3.zero;
        m_tanHuang.transform.SetParent(m_parent.transform);
        // tanHuangL and r
        for (int i = 0; i < 5; i++)
        {
            // Each pass builds one crossed pair. The prefab's child "L" (or "R") is detached and
            // the prefab root is reparented under it, inverting the hierarchy: the list keeps the
            // former child as the pivot, and the renamed root with its remaining children swings
            // around it when the pivot rotates.
            GameObject tempObj = Instantiate(m_BluePrefab);
            tempObj.name = "L";
            tempObj.transform.position = m_tanHuang.transform.position;

            GameObject tempObj1 = tempObj.transform.Find("L").gameObject;
            tempObj1.transform.parent = null;
            tempObj.transform.SetParent(tempObj1.transform);
            m_tanHuangL.Add(tempObj1);

            tempObj = Instantiate(m_BluePrefab);
            tempObj.name = "R";
            tempObj.transform.position = m_tanHuang.transform.position;

            tempObj1 = tempObj.transform.Find("R").gameObject;
            tempObj1.transform.parent = null;
            tempObj.transform.SetParent(tempObj1.transform);
            m_tanHuangR.Add(tempObj1);
            // Pivots sit under m_tanHuang, so moving or destroying the root carries the whole
            // chain.
            m_tanHuangL[i].transform.SetParent(m_tanHuang.transform);
            m_tanHuangR[i].transform.SetParent(m_tanHuang.transform);

            m_tanHuangL[i].transform.eulerAngles = new Vector3(0f, 0f, 0f);
            m_tanHuangR[i].transform.eulerAngles = new Vector3(0f, 0f, 0f);
            // Same pinning as in Update: pair i's left pivot goes to the far "L" end of pair i-1's
            // right arm and the right pivot to the far "R" end of its left arm, crossing the pairs
            // into one chain.
            if (i > 0)
            {
                m_tanHuangL[i].transform.position = m_tanHuangR[i - 1].transform.Find("R").Find("L").position;
                m_tanHuangR[i].transform.position = m_tanHuangL[i - 1].transform.Find("L").Find("R").position;

                m_tanHuang.transform.Find("1").transform.position = new Vector3(0f, m_tanHuangL[i].transform.Find("L").Find("R").position.y, 0f);
            }
        }


        // On tablets the confirm button stays hidden until Update sees a press or release.
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }

        m_currentTestIsCorrect = true;

        // The player starts scaled down at the left edge, waiting for SetNum to stand it on the
        // left marker.
        p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0);
        p_player.transform.position = new Vector3(-8.6f, -1.7f, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 10;
    }

    /// <summary>
    /// Ignores all input while an answer is animating; otherwise the base class handles the event
    /// first, and nothing more happens if that leaves p_blocked set.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked)
            return;

        // The redo button rebuilds the question at the same m_currentTest.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Other status bar objects are left to the base handler.
        if (sender.transform.parent == p_statusBar.transform)
            return;


        // Pressing the tablet confirm button does what a mouse release does in Update: it locks
        // input, hides the button, whitens the chain and animates the right number.
        if (ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && eventString == "down")
        {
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

            StartCoroutine(SetNum(m_RNum));
        }
    }

    /// <summary>
    /// Destroying "Parent" removes both numbers, the chain, every bar and the two markers parented
    /// to bars; the lists are cleared so they hold no destroyed objects. m_duringAnimation is
    /// cleared only after the rebuild, so input resumes with the new question in place.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_parent);
        m_tanHuangL.Clear();
        m_tanHuangR.Clear();
        m_lRect.Clear();
        m_rRect.Clear();
        m_lRectWhite.Clear();
        m_rRectWhite.Clear();

        BuildSectionUI();

        m_duringAnimation = false;
    }

    /// <summary>
    /// Called from the redo button; hides the tablet confirm button and marks the answer wrong
    /// before rebuilding the same question.
    /// </summary>
    void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }

        m_currentTestIsCorrect = false;

        NewTest();
    }

    /// <summary>
    /// Moves p_beaconMiddle to x = -1.1 before the base class's failure handling; Finish calls this
    /// version directly from this class.
    /// </summary>
    void UpdatePlayerOnFailure()
    {
        p_beaconMiddle.transform.position = new Vector3(-1.1f, 0, 0);
       

        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Reactivates the player and reports the result; only a correct answer advances m_currentTest,
    /// and progress is that count over m_maxTest, e.g. after the third correct question 3 / 7 ≈
    /// 0.43.
    /// </summary>
    void Finish()
    {
        p_player.SetActive(true);

        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float progress = (float)m_currentTest / m_maxTest;

            
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Animates one number: folds any whole part into the numerator, builds one bar per denominator
    /// part, extends to enough wholes to hold the numerator, colours one bar per numerator unit,
    /// drops the stack and puts a marker on its top. Called first for m_RNum; ToSetText decides
    /// what follows.
    /// </summary>
    IEnumerator SetNum(GameObject Text)
    {
        // Folding a whole part: for 2 1/3, "2" becomes 1 + 2·3 = 7 and "3" is emptied.
        if (Text.transform.Find("3").GetComponent<TextMesh>().text != string.Empty)
        {
            Text.transform.Find("3").GetComponent<TextMesh>().color = Color.blue;
            Text.transform.Find("2").GetComponent<TextMesh>().color = Color.blue;
            Text.transform.Find("1").GetComponent<TextMesh>().color = Color.blue;

            yield return new WaitForSeconds(0.5f);

            int temp = int.Parse(Text.transform.Find("2").GetComponent<TextMesh>().text) + int.Parse(Text.transform.Find("3").GetComponent<TextMesh>().text) * int.Parse(Text.transform.Find("1").GetComponent<TextMesh>().text);
            Text.transform.Find("3").GetComponent<TextMesh>().text = string.Empty;
            Text.transform.Find("2").GetComponent<TextMesh>().text = temp.ToString();

            yield return new WaitForSeconds(0.5f);

            Text.transform.Find("2").GetComponent<TextMesh>().color = Color.black;
            Text.transform.Find("1").GetComponent<TextMesh>().color = Color.black;

            yield return new WaitForSeconds(0.25f);
        }
        yield return new WaitForSeconds(0.25f);

        Text.transform.Find("1").GetComponent<TextMesh>().color = Color.blue;

        yield return new WaitForSeconds(0.25f);

        List<GameObject> tempList = new List<GameObject>();

        // First set: den bars, each m_rectSc/den tall, 2 units right of the text and centred on y
        // = 0; for den 3 and bar height h they sit at -h, 0 and h.
        int loop = int.Parse(Text.transform.Find("1").GetComponent<TextMesh>().text);

        for (int i = 0; i < loop; i++)
        {
            tempList.Add(Instantiate(m_RectPrefab));
            tempList[i].transform.Find("Rect").localScale = new Vector3(1f, m_rectSc / (float)loop, 0f);
            tempList[i].transform.Find("up").transform.position = new Vector3(tempList[i].transform.Find("Rect").position.x, tempList[i].transform.Find("Rect").position.y + tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y / 2, 0f);
            tempList[i].transform.Find("down").transform.position = new Vector3(tempList[i].transform.Find("Rect").position.x, tempList[i].transform.Find("Rect").position.y - tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y / 2, 0f);

            tempList[i].transform.position = new Vector3(Text.transform.position.x + 2f, - tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y * ((float)loop - 1) / 2 + i * tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y, 0);
            tempList[i].transform.SetParent(m_parent.transform);
        }

        // The denominator's lines to each bar show for one second, then the text is greyed and the
        // lines removed.
        drawBundleLines(tempList, Text.transform.Find("1").gameObject);

        yield return new WaitForSeconds(1.0f);
        Text.transform.Find("1").GetComponent<TextMesh>().color = Color.gray;
        Text.transform.Find("line").GetComponent<SpriteRenderer>().color = Color.gray;
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        yield return new WaitForSeconds(0.25f);

        // Rounds the numerator up to whole multiples of the denominator: for 7/3, integer division
        // gives 7 / 3 · 3 = 6 and the remainder 1 adds 3, so 9 bars (three wholes).
        loop = int.Parse(Text.transform.Find("2").GetComponent<TextMesh>().text) / int.Parse(Text.transform.Find("1").GetComponent<TextMesh>().text) * int.Parse(Text.transform.Find("1").GetComponent<TextMesh>().text);
        if (int.Parse(Text.transform.Find("2").GetComponent<TextMesh>().text) % int.Parse(Text.transform.Find("1").GetComponent<TextMesh>().text) > 0)
        {
            loop += int.Parse(Text.transform.Find("1").GetComponent<TextMesh>().text);
        }
        // Bars beyond the first set get the same scale, then every bar is restacked around y = 0
        // for the new count.
        for (int i = 0; i < loop; i++)
        {
            if (i >= tempList.Count)
            {
                tempList.Add(Instantiate(m_RectPrefab));
                tempList[i].transform.Find("Rect").localScale = new Vector3(1f, m_rectSc / int.Parse(Text.transform.Find("1").GetComponent<TextMesh>().text), 0f);
                tempList[i].transform.Find("up").transform.position = new Vector3(tempList[i].transform.Find("Rect").position.x, tempList[i].transform.Find("Rect").position.y + tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y / 2, 0f);
                tempList[i].transform.Find("down").transform.position = new Vector3(tempList[i].transform.Find("Rect").position.x, tempList[i].transform.Find("Rect").position.y - tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y / 2, 0f);
                tempList[i].transform.SetParent(m_parent.transform);
            }
            tempList[i].transform.position = new Vector3(Text.transform.position.x + 2f, -tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y * ((float)loop - 1) / 2 + i * tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y, 0);
        }

        // The first numerator-count bars, from the bottom of the stack, take the "setRect" sprite
        // and that side's line colour and go into m_rRect or m_lRect, chosen by comparing Text
        // with m_RNum.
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

        // The numerator's lines point to the coloured bars only.
        if (Text == m_RNum)
        {
            drawBundleLines(m_rRect, Text.transform.Find("2").gameObject);
        }
        else
        {
            drawBundleLines(m_lRect, Text.transform.Find("2").gameObject);
        }
        yield return new WaitForSeconds(1.0f);
        Text.transform.Find("2").GetComponent<TextMesh>().color = Color.gray;
        VectorLine.Destroy(ListLines);
        ListLines.Clear();
        
        yield return new WaitForSeconds(0.25f);

        for (int i = 0; i < tempList.Count; i++)
        {
            // Each bar slides back under its text and down so the stack starts at y = -4.91, over
            // 0.5 s; the 0.55 s wait lets iTween finish before bar positions are read for the
            // marker.
            iTween.MoveTo(tempList[i], iTween.Hash("x", tempList[i].transform.position.x - 2f, "y", -4.91f + tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y / 2 + i * tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y, "easeType", "linear", "time", 0.5));
        }
        yield return new WaitForSeconds(0.55f);
        if (Text == m_RNum)
        {
            // Right marker at x = 8, resting on the top edge of the top coloured bar less 0.045
            // and parented to that bar, so its height shows the right value.
            m_rLine = Instantiate(m_RLinePrefab);
            m_rLine.transform.position = new Vector3(8f, m_rRect[m_rRect.Count - 1].transform.Find("up").position.y + m_rLine.GetComponent<Renderer>().bounds.size.y / 2 - 0.045f, 0);
            m_rLine.transform.SetParent(m_rRect[m_rRect.Count - 1].transform);
            // For "Down" the root is first dropped to -4.9, then the two lists rotate in opposite
            // directions by deltaTime·10 degrees per step until "1" reaches 0.03 above the right
            // marker, from above or below.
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

                                m_tanHuang.transform.Find("1").transform.position = new Vector3(0f, m_tanHuangL[i].transform.Find("L").Find("R").position.y, 0f);
                            }
                        }
                        // Each step waits for the last frame's delta time before rotating again.
                        yield return new WaitForSeconds(Time.deltaTime * 1f);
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

                                m_tanHuang.transform.Find("1").transform.position = new Vector3(0f, m_tanHuangL[i].transform.Find("L").Find("R").position.y, 0f);

                            }
                        }
                        yield return new WaitForSeconds(Time.deltaTime * 1f);
                    }
                }
            }
            else
            {
                // For other answers the root is placed at the marker height and parented to it
                // instead of being bent.
                m_tanHuang.transform.position = new Vector3(0, m_rLine.transform.position.y + 0.03f, 0);
                m_tanHuang.transform.SetParent(m_rLine.transform);
            }
            // The text moves 1 unit right and 1.05 above its marker.
            Text.transform.position = new Vector3(Text.transform.position.x + 1f, m_rLine.transform.position.y + 1.05f, 0f);
        }
        else
        {
            m_lLine = Instantiate(m_LLinePrefab);
            m_lLine.transform.position = new Vector3(-8f, m_lRect[m_lRect.Count - 1].transform.Find("up").position.y + m_lLine.GetComponent<Renderer>().bounds.size.y / 2 - 0.045f, 0);
            m_lLine.transform.SetParent(m_lRect[m_lRect.Count - 1].transform);

            Text.transform.position = new Vector3(Text.transform.position.x + 1f, m_lLine.transform.position.y + 1.05f, 0f);

            // The player stands on the left marker, its centre half its own height above it.
            p_player.transform.position = new Vector3(-8.5f, m_lLine.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y / 2, 0);
        }

        ToSetText(Text);

    }

    /// <summary>
    /// After the right number the left one is animated; after the left, SetTanHuang grades, so the
    /// order is always right, left, grade.
    /// </summary>
    void ToSetText(GameObject Text)
    {
        if (Text == m_RNum)
        {
            StartCoroutine(SetNum(m_LNum));
        }
        else
        {
            StartCoroutine(SetTanHuang());
        }
    }

    /// <summary>
    /// Grades the zone and, on the graded paths, moves the chain's far end to the left marker's
    /// height before Finish. Values are compared as float quotients; "Middle" needs both entries to
    /// match exactly.
    /// </summary>
    IEnumerator SetTanHuang()
    {
        if (m_MousePos == "Middle")
        {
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

            // "Down" is correct when left < right, e.g. 5/4 < 7/4; the chain then only lowers "1"
            // to 0.03 above the left marker.
            if ((float)m_Num[m_currentTest][1] / (float)m_Num[m_currentTest][0] < (float)m_Num1[m_currentTest][1] / (float)m_Num1[m_currentTest][0])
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

                            m_tanHuang.transform.Find("1").transform.position = new Vector3(0f, m_tanHuangL[i].transform.Find("L").Find("R").position.y, 0f);

                        }
                    }
                    yield return new WaitForSeconds(Time.deltaTime);
                }
            }
            else
            {
                m_currentTestIsCorrect = false;

                if (m_Num[m_currentTest][0] == m_Num1[m_currentTest][0] && m_Num[m_currentTest][1] == m_Num1[m_currentTest][1])
                {
                    // For an equal pair answered "Down" the chain folds instead: pairs rotate
                    // while the first left pivot's angle is in (0, 300); eulerAngles reads 0..360,
                    // so once it passes 0 it reads just under 360 and the loop stops.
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

                                m_tanHuang.transform.Find("1").transform.position = new Vector3(0f, m_tanHuangL[i].transform.Find("L").Find("R").position.y, 0f);

                            }
                        }
                        yield return new WaitForSeconds(Time.deltaTime);
                    }
                }
            }
        }
        else
        {
            
            // Any zone other than "Middle" and "Down" is graded as "Up": correct when left >
            // right, and "1" is moved up or down to 0.03 above the left marker.
            if ((float)m_Num[m_currentTest][1] / (float)m_Num[m_currentTest][0] > (float)m_Num1[m_currentTest][1] / (float)m_Num1[m_currentTest][0])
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

                                m_tanHuang.transform.Find("1").transform.position = new Vector3(0f, m_tanHuangL[i].transform.Find("L").Find("R").position.y, 0f);

                            }
                        }
                        yield return new WaitForSeconds(Time.deltaTime * 1f);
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

                                m_tanHuang.transform.Find("1").transform.position = new Vector3(0f, m_tanHuangL[i].transform.Find("L").Find("R").position.y, 0f);
                            }
                        }
                        yield return new WaitForSeconds(Time.deltaTime * 1f);
                    }
                }
            }
            else
            {
                m_currentTestIsCorrect = false;
            }
        }

        // Every branch ends here, so each answer is reported once.
        Finish();
    }

    /// <summary>
    /// Parents the player to "1" and stops its body, rotates the chain until "1" is 0.03 above the
    /// right marker, carrying the player along, then releases it walking right at 3.5 with walk
    /// status 1.
    /// </summary>
    IEnumerator PlayerPos()
    {
        p_playerAnimator.SetInteger("walkstatus", 2);
        p_player.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
        p_player.transform.SetParent(m_tanHuang.transform.Find("1"));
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

                        m_tanHuang.transform.Find("1").transform.position = new Vector3(0f, m_tanHuangL[i].transform.Find("L").Find("R").position.y, 0f);

                    }
                }
                yield return new WaitForSeconds(Time.deltaTime * 1f);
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

                        m_tanHuang.transform.Find("1").transform.position = new Vector3(0f, m_tanHuangL[i].transform.Find("L").Find("R").position.y, 0f);

                    }
                }
                yield return new WaitForSeconds(Time.deltaTime * 1f);
            }
        }
        p_player.transform.parent = null;
        p_player.GetComponent<Rigidbody2D>().velocity = new Vector2(3.5f, 0f);
        p_playerAnimator.SetInteger("walkstatus", 1);
    }

    /// <summary>
    /// Replaces any existing lines with one blue line, 0.025 wide, per object in t1, from 0.5 units
    /// right of t2 to the left edge of that object's "Rect" at the object's height.
    /// </summary>
    void drawBundleLines(List<GameObject> t1, GameObject t2)
    {
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        for (int i = 0; i < t1.Count; i++)
        {
            linePoints[0] = new Vector2(t2.transform.position.x + 0.5f, t2.transform.position.y);
            linePoints[1] = new Vector2(t1[i].transform.position.x - t1[i].transform.Find("Rect").GetComponent<SpriteRenderer>().bounds.size.x / 2, t1[i].transform.position.y);
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
            line.SetColor(Color.blue);
            line.Draw();
            ListLines.Add(line);
        }

        // When Vectrosity's "VectorCanvas" exists it is switched to world space with sorting order
        // 4, so the lines are drawn in the scene among the sprites.
        if (GameObject.Find("VectorCanvas"))
        {
            GameObject obj = GameObject.Find("VectorCanvas");
            obj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            obj.GetComponent<Canvas>().sortingOrder = 4;
        }
    }

}
