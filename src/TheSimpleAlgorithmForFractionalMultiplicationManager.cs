/*
 * Runs a seven-round exercise in which the pupil drags number and fraction cards into slots of an
 * expression. Start loads prefabs from the asset bundle, sets the shared font on them, draws the
 * numbers for every round up front, and builds the current round. The level picks one of four
 * layouts; level 4 picks one per round from m_randomLv4. MouseActions turns a click or tap on a
 * card into one of three coroutines. Each flies the card into the next slot of m_bgList and, after
 * the last pick, compares the filled slots with accepted arrangements before calling Finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The p_-prefixed members used below are inherited, as are BuildCommonUI, OnTestFinished and the
/// UpdatePlayer and UpdateStatusBar calls. This class overrides LoadAssetBundle, InitGameVariables,
/// BuildSectionUI, MouseActions and NewTest, and keeps all round state in the fields below. Each of
/// those fields is either drawn once for all rounds in InitGameVariables or rebuilt for one round
/// by BuildSectionUI.
/// </summary>
public class TheSimpleAlgorithmForFractionalMultiplicationManager : SectionManager
{
    // Private Instance Variables ---------------------------------------
    // algorithmDescription
    private GameObject m_algorithmDescription;
    // expression
    private GameObject m_expression;
    // choice
    private GameObject m_choice;
    // arrow
    private GameObject m_arrow;
    // tempExpression
    private GameObject m_tempExpression;
    // expressionlv2
    private GameObject m_expressionlv2;
    // expressionlv3
    private GameObject m_expressionlv3;
    // correctExpression
    private GameObject m_correctExpression;
    // expressionlv4
    private GameObject m_expressionlv4;
    // iosObj
    private GameObject m_iosObj;


    /// <summary>
    /// Holds the choice cards of the current round in child order 0 to 2, or 0 to 3 on the
    /// four-card layouts. MouseActions passes a card's index in this list to the coroutines, which
    /// use it to fly, hide and read that card. NewTest clears the list and BuildSectionUI refills
    /// it, so indices are valid for one round only.
    /// </summary>
    private List<GameObject> m_choiceList = new List<GameObject>();
    /// <summary>
    /// Holds the target slots in the order the picks fill them: the n-th pick of a round flies to
    /// m_bgList[n - 1], where n is taken from m_index. Layout 0 holds the two highlighted
    /// right-hand slots sorted left to right, layout 1 three slots in child order, layout 2 four
    /// slots in child order, and layout 3 the single slot that reads "1".
    /// </summary>
    private List<GameObject> m_bgList = new List<GameObject>();
    // tempList
    private List<GameObject> m_tempList = new List<GameObject>();
    // expressionList
    private List<GameObject> m_expressionList = new List<GameObject>();
    // tempExpressionList
    private List<GameObject> m_tempExpressionList = new List<GameObject>();
    // swapList
    private List<GameObject> m_swapList = new List<GameObject>();

    /// <summary>
    /// These assets are loaded once by LoadAssetBundle. LoadFont then edits the loaded prefab
    /// objects themselves, so every Instantiate in BuildSectionUI already carries the font and
    /// needs no further text setup.
    /// </summary>
    private Sprite m_BGPrefab;
    private GameObject m_algorithmDescriptionPrefab;
    private GameObject m_expressionPrefab;
    private GameObject m_choicePrefab;
    // GameObject
    private GameObject m_arrowPrefab;
    // GameObject
    private GameObject m_arrow0Prefab;
    // GameObject
    private GameObject m_expressionlv2Prefab;
    // GameObject
    private GameObject m_expressionlv3Prefab;
    private GameObject m_correctExpressionPrefab;
    // GameObject
    private GameObject m_expressionlv4Prefab;

    // maxTest
    private int m_maxTest = 7;
    // currentTest
    private int m_currentTest;

    // currentTestIsCorrect
    private bool m_currentTestIsCorrect;

    // duringAnimation
    private bool m_duringAnimation;
    // currentLevel
    private int m_currentLevel;
    // randomNum
    private List<int>[] m_randomNum;
    // num
    private int[] m_num;
    // num0
    private int[] m_num0;
    // num1
    private int[] m_num1;
    // num2
    private int[] m_num2;
    // num3
    private int[] m_num3;
    // num4
    private int[] m_num4;
    // num5
    private int[] m_num5;
    // num6
    private int[] m_num6;
    // num7
    private int[] m_num7;
    // controlRedo
    private bool m_controlRedo;
    // randomPos
    private List<int>[] m_randomPos;
    // pos
    private List<Vector3>[] m_pos;
    // random
    private int[] m_random;
    // randomSep
    private int[] m_randomSep;
    // choicePos
    private List<Vector3>[] m_choicePos;
    // randomLv4
    private int[] m_randomLv4;
    // index
    private int m_index;


    // MonoBehaviour Methods --------------------------------------------
    void Start()
    {
        // The common UI is built first. The next steps must keep their order: LoadFont and
        // InitGameVariables read the prefabs that LoadAssetBundle fills in, and BuildSectionUI
        // reads the per-round arrays that InitGameVariables draws.
        base.BuildCommonUI();
        LoadAssetBundle();
        LoadFont();
        InitGameVariables();
        // Rounds are counted from zero. m_currentTest indexes every per-round array, and only a
        // correct answer in Finish moves it on.
        m_currentTest = 0;
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Fetches each asset from p_assetBundle by its name. Every name must exist in the bundle,
    /// because LoadFont and InitGameVariables use these fields straight away without a null check.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_BGPrefab                   = p_assetBundle.LoadAsset<Sprite    >("Bg_section3");
        m_algorithmDescriptionPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_AlgorithmDescription");
        m_expressionPrefab           = p_assetBundle.LoadAsset<GameObject>("Section3_Expression");
        m_choicePrefab               = p_assetBundle.LoadAsset<GameObject>("Section3_Choice");
        m_arrowPrefab                = p_assetBundle.LoadAsset<GameObject>("Section3_Arrow");
        // The lv2, lv3 and lv4 expression fields load the assets whose names end in 0, 1 and 2, in
        // that order. The field suffix and the asset suffix therefore differ by two.
        m_expressionlv2Prefab        = p_assetBundle.LoadAsset<GameObject>("Section3_Expression0");
        m_expressionlv3Prefab        = p_assetBundle.LoadAsset<GameObject>("Section3_Expression1");
        m_correctExpressionPrefab    = p_assetBundle.LoadAsset<GameObject>("Section3_CorrectExpression");
        m_expressionlv4Prefab        = p_assetBundle.LoadAsset<GameObject>("Section3_Expression2");
        m_arrow0Prefab               = p_assetBundle.LoadAsset<GameObject>("Section3_Arrow0");
    }

    /// <summary>
    /// Walks the fixed child hierarchy of each prefab by path and gives every TextMesh the default
    /// Chinese font, and its MeshRenderer the font's material. A TextMesh draws its glyphs from
    /// that material, so the two must be set together. The loop bounds mirror the prefab layouts
    /// and must change with them, because Transform.Find returns null for a missing path and the
    /// GetComponent call after it then throws.
    /// </summary>
    protected void LoadFont ()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;
        // Every direct child of the description prefab is expected to carry both a TextMesh and a
        // MeshRenderer.
        for (int i = 0; i < m_algorithmDescriptionPrefab.transform.childCount; i ++)
        {
            m_algorithmDescriptionPrefab.transform.GetChild(i).GetComponent<TextMesh    >().font = font;
            m_algorithmDescriptionPrefab.transform.GetChild(i).GetComponent<MeshRenderer>().material = font.material;
        }
        // Slots Num0 to Num2 exist on both sides of the layout-0 expression, on the right side of
        // the lv2 prefab, on the left side of the lv3 prefab, and as cards 0 to 2 of the choice
        // prefab. Each slot has its own text plus three child texts, and both levels are set here.
        for (int i = 0; i < 3; i ++)
        {
            m_expressionPrefab.transform.Find("Left/Num" + i.ToString())          .GetComponent<TextMesh    >().font = font;
            m_expressionPrefab.transform.Find("Left/Num" + i.ToString())          .GetComponent<MeshRenderer>().material = font.material;
            m_expressionPrefab.transform.Find("Right/Num" + i.ToString())         .GetComponent<TextMesh    >().font = font;
            m_expressionPrefab.transform.Find("Right/Num" + i.ToString())         .GetComponent<MeshRenderer>().material = font.material;
            m_expressionlv2Prefab.transform.Find("Right/Num" + i.ToString())      .GetComponent<TextMesh    >().font = font;
            m_expressionlv2Prefab.transform.Find("Right/Num" + i.ToString())      .GetComponent<MeshRenderer>().material = font.material;
            m_expressionlv3Prefab.transform.Find("Left/Num" + i.ToString())       .GetComponent<TextMesh    >().font = font;
            m_expressionlv3Prefab.transform.Find("Left/Num" + i.ToString())       .GetComponent<MeshRenderer>().material = font.material;
            m_choicePrefab.transform.Find(i.ToString() + "/Num")                  .GetComponent<TextMesh    >().font = font;
            m_choicePrefab.transform.Find(i.ToString() + "/Num")                  .GetComponent<MeshRenderer>().material = font.material;
            // The three children of a slot form the fraction display. Elsewhere in this class
            // child 0 receives the numerator and child 2 the denominator, while child 1 is only
            // switched on and off.
            for (int j = 0; j < 3; j ++)
            {
                m_expressionPrefab.transform.Find("Left/Num" + i.ToString()).GetChild(j) .GetComponent<TextMesh    >().font = font;
                m_expressionPrefab.transform.Find("Left/Num" + i.ToString()).GetChild(j) .GetComponent<MeshRenderer>().material = font.material;
                m_expressionPrefab.transform.Find("Right/Num" + i.ToString()).GetChild(j).GetComponent<TextMesh    >().font = font;
                m_expressionPrefab.transform.Find("Right/Num" + i.ToString()).GetChild(j).GetComponent<MeshRenderer>().material = font.material;
                m_expressionlv2Prefab.transform.Find("Right/Num" + i.ToString()).GetChild(j).GetComponent<TextMesh    >().font = font;
                m_expressionlv2Prefab.transform.Find("Right/Num" + i.ToString()).GetChild(j).GetComponent<MeshRenderer>().material = font.material;
                m_expressionlv3Prefab.transform.Find("Left/Num" + i.ToString()).GetChild(j) .GetComponent<TextMesh    >().font = font;
                m_expressionlv3Prefab.transform.Find("Left/Num" + i.ToString()).GetChild(j) .GetComponent<MeshRenderer>().material = font.material;
                m_choicePrefab.transform.Find(i.ToString() + "/Num").GetChild(j)          .GetComponent<TextMesh    >().font = font;
                m_choicePrefab.transform.Find(i.ToString() + "/Num").GetChild(j)          .GetComponent<MeshRenderer>().material = font.material;
            }
        }
        // The sign count is read from the prefab, so adding or removing a Sign child of the
        // layout-0 expression needs no change here.
        for (int i = 0; i < m_expressionPrefab.transform.Find("Sign").childCount; i ++)
        {
            m_expressionPrefab.transform.Find("Sign/" + i.ToString()).GetComponent<TextMesh>().font = font;
            m_expressionPrefab.transform.Find("Sign/" + i.ToString()).GetComponent<MeshRenderer>().material = font.material;
        }
        // Index i covers two things here. It covers the four slots per side where a layout has
        // four (the left of lv2 and the right of lv3), and it covers the lv4 prefab's layout
        // children 0 to 3. Each of those layout children has three left slots, four right slots
        // and six signs.
        for (int i = 0; i < 4; i ++)
        {
            for (int j = 0; j < 3; j ++)
            {
                m_expressionlv2Prefab.transform.Find("Left/Num" + i.ToString() + "/" + j.ToString()).GetComponent<TextMesh    >().font = font;
                m_expressionlv2Prefab.transform.Find("Left/Num" + i.ToString() + "/" + j.ToString()).GetComponent<MeshRenderer>().material = font.material;
                m_expressionlv3Prefab.transform.Find("Right/Num" + i.ToString() + "/" + j.ToString()).GetComponent<TextMesh    >().font = font;
                m_expressionlv3Prefab.transform.Find("Right/Num" + i.ToString() + "/" + j.ToString()).GetComponent<MeshRenderer>().material = font.material;
            }
            for (int j = 0; j < 3; j ++)
            {
                for (int k = 0; k < 3; k ++)
                {
                    m_expressionlv4Prefab.transform.Find(i.ToString() + "/Left/Num" + j.ToString() + "/" + k.ToString()).GetComponent<TextMesh    >().font = font;
                    m_expressionlv4Prefab.transform.Find(i.ToString() + "/Left/Num" + j.ToString() + "/" + k.ToString()).GetComponent<MeshRenderer>().material = font.material;
                }
            }
            for (int j = 0; j < 4; j ++)
            {
                m_expressionlv4Prefab.transform.Find(i.ToString() + "/Right/Num" + j.ToString()).GetComponent<TextMesh    >().font = font;
                m_expressionlv4Prefab.transform.Find(i.ToString() + "/Right/Num" + j.ToString()).GetComponent<MeshRenderer>().material = font.material;
                for (int k = 0; k < 3; k ++)
                {
                    m_expressionlv4Prefab.transform.Find(i.ToString() + "/Right/Num" + j.ToString() + "/" + k.ToString()).GetComponent<TextMesh    >().font = font;
                    m_expressionlv4Prefab.transform.Find(i.ToString() + "/Right/Num" + j.ToString() + "/" + k.ToString()).GetComponent<MeshRenderer>().material = font.material;
                }
            }
            for (int j = 0; j < 6; j ++)
            {
                m_expressionlv4Prefab.transform.Find(i.ToString() + "/Sign/" + j.ToString()).GetComponent<TextMesh    >().font = font;
                m_expressionlv4Prefab.transform.Find(i.ToString() + "/Sign/" + j.ToString()).GetComponent<MeshRenderer>().material = font.material;
            }
        }
        // The sign count comes from the lv2 prefab and is applied to the lv3 prefab as well, so
        // the lv3 prefab needs at least as many Sign children as lv2.
        for (int i = 0; i < m_expressionlv2Prefab.transform.Find("Sign").childCount; i ++)
        {
            m_expressionlv2Prefab.transform.Find("Sign/" + i.ToString()).GetComponent<TextMesh>().font = font;
            m_expressionlv2Prefab.transform.Find("Sign/" + i.ToString()).GetComponent<MeshRenderer>().material = font.material;
            m_expressionlv3Prefab.transform.Find("Sign/" + i.ToString()).GetComponent<TextMesh>().font = font;
            m_expressionlv3Prefab.transform.Find("Sign/" + i.ToString()).GetComponent<MeshRenderer>().material = font.material;
        }
        // The CorrectExpression prefab has rows 0 to 7, each with four fraction slots and three
        // signs. These match the eight accepted rows that BuildSectionUI writes and Lv3Animation
        // compares.
        for (int i = 0; i < 8; i ++)
        {
            for (int j = 0; j < 4; j ++)
            {
                for (int k = 0; k < 3; k ++)
                {
                    m_correctExpressionPrefab.transform.Find(i.ToString() + "/Num" + j.ToString() + "/" + k.ToString()).GetComponent<TextMesh    >().font = font;
                    m_correctExpressionPrefab.transform.Find(i.ToString() + "/Num" + j.ToString() + "/" + k.ToString()).GetComponent<MeshRenderer>().material = font.material;
                }
            }
            for (int j = 0; j < 3; j ++)
            {
                m_correctExpressionPrefab.transform.Find(i.ToString() + "/Sign/" + j.ToString()).GetComponent<TextMesh    >().font = font;
                m_correctExpressionPrefab.transform.Find(i.ToString() + "/Sign/" + j.ToString()).GetComponent<MeshRenderer>().material = font.material;
            }
        }
    }

    /// <summary>
    /// Draws the numbers for all m_maxTest rounds at once, so a redo or a replay after a wrong
    /// answer reuses the same round. Each round is drawn inside the loop and thrown away, by
    /// stepping i back, whenever it breaks its layout's rule. The loop therefore ends once all
    /// seven rounds pass.
    /// </summary>
    protected override void InitGameVariables ()
    {
        // The level is read once here, and every later layout switch in this class compares
        // against this copy. Level 4 is the mixed level that picks a layout per round through
        // m_randomLv4.
        m_currentLevel = GameController.Instance.currentLevel;
        // Each array below has one entry per round and is indexed by m_currentTest in
        // BuildSectionUI, MouseActions and the coroutines.
        m_randomNum = new List<int>[m_maxTest];
        m_num = new int[m_maxTest];
        m_num0 = new int[m_maxTest];
        m_num1 = new int[m_maxTest];
        m_num2 = new int[m_maxTest];
        m_num3 = new int[m_maxTest];
        m_num4 = new int[m_maxTest];
        m_num5 = new int[m_maxTest];
        m_num6 = new int[m_maxTest];
        m_num7 = new int[m_maxTest];
        m_randomPos = new List<int>[m_maxTest];
        m_pos = new List<Vector3>[m_maxTest];
        m_random = new int[m_maxTest];
        m_randomSep = new int[m_maxTest];
        m_choicePos = new List<Vector3>[m_maxTest];
        m_randomLv4 = new int[m_maxTest];
        // temp and tempPos are scratch values shared by the retry loops inside each round. Each
        // use sets them before reading them.
        int temp = 0;
        Vector3 tempPos = new Vector3();
        // Every value for round i is drawn again on each pass, so a rejected round gets fresh
        // fractions as well as fresh layout choices.
        for (int i = 0; i < m_maxTest; i ++)
        {
            // This value is drawn even outside level 4. On level 4, m_randomLv4[i] % 4 picks the
            // layout for this round: 0 for values 0, 4, 8; 1 for 1, 5, 9; 2 for 2, 6; 3 for 3, 7.
            // So layouts 0 and 1 come up 3 in 10 times and layouts 2 and 3 come up 2 in 10 times.
            m_randomLv4[i] = UnityEngine.Random.Range(0,10);
            // Only the parity is used on levels 1 and 2: it decides whether the first or the
            // second fraction is shared with the extra fraction. Level 3 overwrites this value
            // with a child index.
            m_random[i] = UnityEngine.Random.Range(0,10);
            m_randomNum[i] = new List<int>();
            // Integer Random.Range excludes its upper bound, so the whole number runs from 1 to
            // 49.
            m_num[i] = UnityEngine.Random.Range(1,50);
            // The numerator runs from 1 to 9 and the denominator from numerator + 1 to 10, so
            // every fraction drawn is proper. For example, 3 gives a denominator in 4..10.
            m_num0[i] = UnityEngine.Random.Range(1,10);
            m_num1[i] = UnityEngine.Random.Range(m_num0[i] + 1,11);
            m_num2[i] = UnityEngine.Random.Range(1,10);
            m_num3[i] = UnityEngine.Random.Range(m_num2[i] + 1,11);
            m_randomPos[i] = new List<int>();
            m_pos[i] = new List<Vector3>();
            m_choicePos[i] = new List<Vector3>();
            // Each branch below fills the data for one layout. A branch may decrement i, which
            // redraws the round from scratch; all the per-round lists are rebuilt at the top of
            // the loop, so nothing left over from the rejected draw survives.
            if ((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[i]%4 == 0))
            {
                // The two distinct indices out of 0..2 chosen here mark the right-hand slots that
                // get a highlighted background, and these become the pick targets.
                for (int j = 0; j < 2; j ++)
                {
                    temp = UnityEngine.Random.Range(0,3);
                    // The while loop redraws until the value is not yet in the list. On the second
                    // draw two of the three values are still free, so each redraw has a
                    // two-in-three chance of ending the loop.
                    while (m_randomNum[i].Contains(temp))
                    {
                        temp = UnityEngine.Random.Range(0,3);
                    }
                    m_randomNum[i].Add(temp);
                }
                // This draws a random permutation of 0..2. Each Right/Num slot is moved to the
                // prefab position of the slot at randomPos[j], which scrambles the right-hand
                // side.
                for (int j = 0; j < 3; j ++)
                {
                    temp = UnityEngine.Random.Range(0,3);
                    // On the third draw only one value is left, so each redraw there succeeds with
                    // a chance of one in three. The list always ends with each of 0, 1 and 2
                    // exactly once.
                    while (m_randomPos[i].Contains(temp))
                    {
                        temp = UnityEngine.Random.Range(0,3);
                    }
                    m_randomPos[i].Add(temp);
                    // m_pos[i][j] stores the prefab world position of slot randomPos[j].
                    // BuildSectionUI later moves Right/Num j there, so slot j ends up in the
                    // column that slot randomPos[j] had in the prefab.
                    m_pos[i].Add(m_expressionPrefab.transform.Find("Right/Num" + temp.ToString()).position);
                }
                temp = 0;
                // This counts the fixed points of the permutation. The round is redrawn unless no
                // slot keeps its own place. For example, [1,2,0] is kept and [0,2,1] is redrawn.
                for (int j = 0; j < m_randomPos[i].Count; j ++)
                {
                    if (m_randomPos[i][j] == j)
                    {
                        temp ++;
                    }
                }
                // The round is also redrawn when the two fractions are identical, so the pupil can
                // tell them apart. The retry loop keeps running until both conditions pass.
                if ((temp > 0) || (m_num0[i] == m_num2[i] && m_num1[i] == m_num3[i]))
                {
                    // Stepping i back makes the loop's i ++ land on the same index again, so round
                    // i is drawn anew instead of being skipped.
                    i --;
                }
            }
            else if ((m_currentLevel == 1) || (m_currentLevel == 2) || (m_currentLevel == 4 && m_randomLv4[i]%4 == 1) || (m_currentLevel == 4 && m_randomLv4[i]%4 == 2))
            {
                // The parity of m_randomSep decides which of the two fraction pairs (num4/num5 or
                // num6/num7) copies the shared fraction. The other pair gets a fresh proper
                // fraction.
                m_randomSep[i] = UnityEngine.Random.Range(0,10);
                // On an even m_random the extra fraction shares num0/num1 with the first fraction.
                // On an odd one it shares num2/num3.
                if (m_random[i]%2 == 0)
                {
                    // Example: when m_random and m_randomSep are both even, num6/num7 becomes a
                    // copy of num0/num1 and num4/num5 is drawn fresh. An odd m_randomSep puts the
                    // copy in num4/num5 instead and draws num6/num7 fresh.
                    if (m_randomSep[i]%2 == 0)
                    {
                        m_num6[i] = m_num0[i];
                        m_num7[i] = m_num1[i];
                        // The fresh fraction follows the same proper-fraction rule as num0 to
                        // num3: the numerator runs from 1 to 9 and the denominator from numerator
                        // + 1 to 10.
                        m_num4[i] = UnityEngine.Random.Range(1,10);
                        m_num5[i] = UnityEngine.Random.Range(m_num4[i] + 1,11);
                    }
                    else
                    {
                        m_num4[i] = m_num0[i];
                        m_num5[i] = m_num1[i];
                        m_num6[i] = UnityEngine.Random.Range(1,10);
                        m_num7[i] = UnityEngine.Random.Range(m_num6[i] + 1,11);
                    }
                }
                else
                {
                    // An odd m_random gives the same split as above, except that the copied pair
                    // is num2/num3 rather than num0/num1.
                    if (m_randomSep[i]%2 == 0)
                    {
                        m_num6[i] = m_num2[i];
                        m_num7[i] = m_num3[i];
                        m_num4[i] = UnityEngine.Random.Range(1,10);
                        m_num5[i] = UnityEngine.Random.Range(m_num4[i] + 1,11);
                    }
                    else
                    {
                        m_num4[i] = m_num2[i];
                        m_num5[i] = m_num3[i];
                        m_num6[i] = UnityEngine.Random.Range(1,10);
                        m_num7[i] = UnityEngine.Random.Range(m_num6[i] + 1,11);
                    }
                }
                // A round is redrawn when any two of the three distinct fractions coincide. The
                // check skips the pair that was copied on purpose, so only the freshly drawn pair
                // is compared against both.
                if (m_randomSep[i]%2 == 0)
                {
                    // Example with an even m_randomSep: num0/num1 = 2/5, num2/num3 = 3/7 and a
                    // fresh num4/num5 of 3/7 fail the third test, so the round is drawn again.
                    if ((m_num0[i] == m_num2[i] && m_num1[i] == m_num3[i]) || (m_num0[i] == m_num4[i] && m_num1[i] == m_num5[i]) || (m_num4[i] == m_num2[i] && m_num5[i] == m_num3[i]))
                    {
                        i --;
                    }
                }
                else
                {
                    if ((m_num0[i] == m_num2[i] && m_num1[i] == m_num3[i]) || (m_num0[i] == m_num6[i] && m_num1[i] == m_num7[i]) || (m_num6[i] == m_num2[i] && m_num7[i] == m_num3[i]))
                    {
                        i --;
                    }
                }
            }
            else if ((m_currentLevel == 3) || (m_currentLevel == 4 && m_randomLv4[i]%4 == 3))
            {
                // Here m_random is reused as the index of the active layout child of the lv4
                // prefab, drawn from 0 up to childCount - 1. BuildSectionUI and Lv4Animation look
                // that child up by this number.
                m_random[i] = UnityEngine.Random.Range(0,m_expressionlv4Prefab.transform.childCount);
                // num4/num5 repeats the first fraction, and BuildSectionUI writes it into the
                // third left slot. On this layout the first and third left fractions are therefore
                // always equal.
                m_num4[i] = m_num0[i];
                m_num5[i] = m_num1[i];
                // This picks the three choice positions as a shuffle. Each draw is retried until
                // it is a position not used yet, so all three distinct prefab positions are used
                // once each.
                for (int j = 0; j < 3; j ++)
                {
                    // The three cards are named 0, 1 and 2 in the prefab, so Range(0,3) picks one
                    // of them. A repeated pick yields the very same position vector from the same
                    // transform, so Contains rejects it and the draw is retried.
                    tempPos = m_choicePrefab.transform.Find(UnityEngine.Random.Range(0,3).ToString()).position;
                    while (m_choicePos[i].Contains(tempPos))
                    {
                        tempPos = m_choicePrefab.transform.Find(UnityEngine.Random.Range(0,3).ToString()).position;
                    }
                    m_choicePos[i].Add(tempPos);
                }
                // On this layout only the first two fractions have to differ.
                if (m_num0[i] == m_num2[i] && m_num1[i] == m_num3[i])
                {
                    // Stepping i back redraws the whole round, including the layout child index
                    // and the choice positions just chosen.
                    i --;
                }
            }
        }
    }

    /// <summary>
    /// Builds the scene for round m_currentTest from the precomputed arrays: background,
    /// description, the layout's expression, the choice cards, and either an arrow or the accepted
    /// rows. It also fills m_choiceList, m_bgList and, on layouts 0 and 1, m_expressionList, which
    /// the input handler and coroutines index by position. Those lists must therefore be empty on
    /// entry; NewTest clears them before calling it.
    /// </summary>
    protected override void BuildSectionUI ()
    {
        // The scene must contain an object named "Background" with a SpriteRenderer.
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
        // The player is placed at y = -3.9 on the z = 0 plane and keeps its x.
        p_player.transform.position = new Vector3(p_player.transform.position.x, -3.9f, 0.0f);
        // Level 4 shows no description, because it mixes the layouts. The other levels enable the
        // child whose index equals the level number.
        if (m_currentLevel != 4)
        {
            // Each non-mixed level shows one description child, and the child index equals the
            // level. The description prefab therefore needs a child for each of levels 0 to 3.
            m_algorithmDescription = Instantiate(m_algorithmDescriptionPrefab);
            m_algorithmDescription.name = "AlgorithmDescription";
            m_algorithmDescription.transform.GetChild(m_currentLevel).gameObject.SetActive(true);
        }
        if ((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0))
        {
            // Layout 0 shows a whole number and two fractions on the left, copied to the right in
            // a shuffled column order, with two right-hand slots highlighted as the pick targets.
            m_expression = Instantiate(m_expressionPrefab);
            m_expression.name = "Expression";
            // This turns on the highlight backgrounds of the two target slots chosen in
            // InitGameVariables.
            for (int i = 0; i < m_randomNum[m_currentTest].Count; i ++)
            {
                m_expression.transform.Find("Right/Num" + m_randomNum[m_currentTest][i].ToString() + "/Bg").gameObject.SetActive(true);
            }
            // The left side fills the slot numbers from randomPos: the whole number goes into slot
            // randomPos[0], and the two fractions go into randomPos[1] and randomPos[2].
            m_expression.transform.Find("Left/Num" + m_randomPos[m_currentTest][0].ToString()).GetComponent<TextMesh>().text = m_num[m_currentTest].ToString();
            // An empty TextMesh text is what marks a slot as a fraction in every later check, so
            // fraction slots must clear their own text and use children 0 and 2.
            m_expression.transform.Find("Left/Num" + m_randomPos[m_currentTest][1].ToString()).GetComponent<TextMesh>().text = string.Empty;
            m_expression.transform.Find("Left/Num" + m_randomPos[m_currentTest][2].ToString()).GetComponent<TextMesh>().text = string.Empty;
            // Example: randomPos = [2,0,1] puts the whole number in Left/Num2, num0/num1 in
            // Left/Num0 and num2/num3 in Left/Num1.
            m_expression.transform.Find("Left/Num" + m_randomPos[m_currentTest][1].ToString()).GetChild(0).GetComponent<TextMesh>().text = m_num0[m_currentTest].ToString();
            m_expression.transform.Find("Left/Num" + m_randomPos[m_currentTest][1].ToString()).GetChild(2).GetComponent<TextMesh>().text = m_num1[m_currentTest].ToString();
            m_expression.transform.Find("Left/Num" + m_randomPos[m_currentTest][2].ToString()).GetChild(0).GetComponent<TextMesh>().text = m_num2[m_currentTest].ToString();
            m_expression.transform.Find("Left/Num" + m_randomPos[m_currentTest][2].ToString()).GetChild(2).GetComponent<TextMesh>().text = m_num3[m_currentTest].ToString();
            // The right side copies the left values and is then moved onto the shuffled positions.
            // The child objects of fraction slots are switched on only where the slot text is
            // empty.
            for (int i = 0; i < 3; i ++)
            {
                // Right/Num i takes the plain text of Left/Num i. For a fraction slot that text is
                // empty, and the check below uses that to switch on the fraction children.
                m_expression.transform.Find("Right/Num" + i.ToString()).GetComponent<TextMesh>().text = m_expression.transform.Find("Left/Num" + i.ToString()).GetComponent<TextMesh>().text;
                for (int j = 0; j < 3; j ++)
                {
                    if (m_expression.transform.Find("Right/Num" + i.ToString()).GetComponent<TextMesh>().text == string.Empty)
                    {
                        m_expression.transform.Find("Right/Num" + i.ToString()).GetChild(j).gameObject.SetActive(true);
                    }
                    m_expression.transform.Find("Right/Num" + i.ToString()).GetChild(j).GetComponent<TextMesh>().text = m_expression.transform.Find("Left/Num" + i.ToString()).GetChild(j).GetComponent<TextMesh>().text;
                }
                // Moving slot i to m_pos[i] places it in the column of Right/Num randomPos[i].
                // Example: randomPos = [1,2,0] moves Right/Num0 to Num1's column, Num1 to Num2's
                // and Num2 to Num0's, so every value changes column.
                m_expression.transform.Find("Right/Num" + i.ToString()).position = m_pos[m_currentTest][i];
            }
            for (int i = 0; i < 3; i ++)
            {
                // The left-side fraction children are switched on for the two fraction slots. The
                // highlighted right-hand slots are collected in child order, and the swap further
                // down then orders them by x.
                m_expression.transform.Find("Left/Num" + m_randomPos[m_currentTest][1].ToString()).GetChild(i).gameObject.SetActive(true);
                m_expression.transform.Find("Left/Num" + m_randomPos[m_currentTest][2].ToString()).GetChild(i).gameObject.SetActive(true);
                if (m_expression.transform.Find("Right/Num" + i.ToString() + "/Bg").gameObject.activeSelf)
                {
                    m_bgList.Add(m_expression.transform.Find("Right/Num" + i.ToString()).gameObject);
                }
            }
            // These three loops put the right-hand slots in m_expressionList in visual order, left
            // to right, by exact float comparison of localPosition.x against the prefab's column x
            // values 3.6, 4.8 and 6.0. Those values must match the prefab exactly, or a slot is
            // left out of the list.
            for (int i = 0; i < 3; i ++)
            {
                if (m_expression.transform.Find("Right/Num" + i.ToString()).localPosition.x == 3.6f)
                {
                    m_expressionList.Add(m_expression.transform.Find("Right/Num" + i.ToString()).gameObject);
                }
            }
            for (int i = 0; i < 3; i ++)
            {
                if (m_expression.transform.Find("Right/Num" + i.ToString()).localPosition.x == 4.8f)
                {
                    m_expressionList.Add(m_expression.transform.Find("Right/Num" + i.ToString()).gameObject);
                }
            }
            for (int i = 0; i < 3; i ++)
            {
                if (m_expression.transform.Find("Right/Num" + i.ToString()).localPosition.x == 6.0f)
                {
                    m_expressionList.Add(m_expression.transform.Find("Right/Num" + i.ToString()).gameObject);
                }
            }
            // This orders the two target slots left to right, so the first pick always fills the
            // left highlighted slot.
            GameObject temp = null;
            // With exactly two targets, a single compare-and-swap fully sorts them by world x.
            if (m_bgList[0].transform.position.x > m_bgList[1].transform.position.x)
            {
                temp = m_bgList[0];
                m_bgList[0] = m_bgList[1];
                m_bgList[1] = temp;
            }
        }
        else if ((m_currentLevel == 1) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 1))
        {
            // Layout 1 shows four fractions on the left in the order num0/num1, num2/num3,
            // num4/num5, num6/num7, and three on the right.
            m_expressionlv2 = Instantiate(m_expressionlv2Prefab);
            m_expressionlv2.name = "Expression";
            m_expressionlv2.transform.Find("Left/Num0/0").GetComponent<TextMesh>().text = m_num0[m_currentTest].ToString();
            m_expressionlv2.transform.Find("Left/Num0/2").GetComponent<TextMesh>().text = m_num1[m_currentTest].ToString();
            m_expressionlv2.transform.Find("Left/Num1/0").GetComponent<TextMesh>().text = m_num2[m_currentTest].ToString();
            m_expressionlv2.transform.Find("Left/Num1/2").GetComponent<TextMesh>().text = m_num3[m_currentTest].ToString();
            m_expressionlv2.transform.Find("Left/Num2/0").GetComponent<TextMesh>().text = m_num4[m_currentTest].ToString();
            m_expressionlv2.transform.Find("Left/Num2/2").GetComponent<TextMesh>().text = m_num5[m_currentTest].ToString();
            m_expressionlv2.transform.Find("Left/Num3/0").GetComponent<TextMesh>().text = m_num6[m_currentTest].ToString();
            m_expressionlv2.transform.Find("Left/Num3/2").GetComponent<TextMesh>().text = m_num7[m_currentTest].ToString();
            // In all four branches the right row reads in the same pattern. It shows the original
            // fraction that is not shared, then the freshly drawn extra fraction, then the copy of
            // the shared one. Example: an even m_random and an odd m_randomSep give num2/num3,
            // num6/num7, then num4/num5, which equals num0/num1.
            if (m_random[m_currentTest]%2 == 0)
            {
                if (m_randomSep[m_currentTest]%2 == 0)
                {
                    m_expressionlv2.transform.Find("Right/Num0/0").GetComponent<TextMesh>().text = m_num2[m_currentTest].ToString();
                    m_expressionlv2.transform.Find("Right/Num0/2").GetComponent<TextMesh>().text = m_num3[m_currentTest].ToString();
                    m_expressionlv2.transform.Find("Right/Num1/0").GetComponent<TextMesh>().text = m_num4[m_currentTest].ToString();
                    m_expressionlv2.transform.Find("Right/Num1/2").GetComponent<TextMesh>().text = m_num5[m_currentTest].ToString();
                    m_expressionlv2.transform.Find("Right/Num2/0").GetComponent<TextMesh>().text = m_num6[m_currentTest].ToString();
                    m_expressionlv2.transform.Find("Right/Num2/2").GetComponent<TextMesh>().text = m_num7[m_currentTest].ToString();
                }
                else
                {
                    m_expressionlv2.transform.Find("Right/Num0/0").GetComponent<TextMesh>().text = m_num2[m_currentTest].ToString();
                    m_expressionlv2.transform.Find("Right/Num0/2").GetComponent<TextMesh>().text = m_num3[m_currentTest].ToString();
                    m_expressionlv2.transform.Find("Right/Num1/0").GetComponent<TextMesh>().text = m_num6[m_currentTest].ToString();
                    m_expressionlv2.transform.Find("Right/Num1/2").GetComponent<TextMesh>().text = m_num7[m_currentTest].ToString();
                    m_expressionlv2.transform.Find("Right/Num2/0").GetComponent<TextMesh>().text = m_num4[m_currentTest].ToString();
                    m_expressionlv2.transform.Find("Right/Num2/2").GetComponent<TextMesh>().text = m_num5[m_currentTest].ToString();
                }
            }
            else
            {
                if (m_randomSep[m_currentTest]%2 == 0)
                {
                    m_expressionlv2.transform.Find("Right/Num0/0").GetComponent<TextMesh>().text = m_num0[m_currentTest].ToString();
                    m_expressionlv2.transform.Find("Right/Num0/2").GetComponent<TextMesh>().text = m_num1[m_currentTest].ToString();
                    m_expressionlv2.transform.Find("Right/Num1/0").GetComponent<TextMesh>().text = m_num4[m_currentTest].ToString();
                    m_expressionlv2.transform.Find("Right/Num1/2").GetComponent<TextMesh>().text = m_num5[m_currentTest].ToString();
                    m_expressionlv2.transform.Find("Right/Num2/0").GetComponent<TextMesh>().text = m_num6[m_currentTest].ToString();
                    m_expressionlv2.transform.Find("Right/Num2/2").GetComponent<TextMesh>().text = m_num7[m_currentTest].ToString();
                }
                else
                {
                    m_expressionlv2.transform.Find("Right/Num0/0").GetComponent<TextMesh>().text = m_num0[m_currentTest].ToString();
                    m_expressionlv2.transform.Find("Right/Num0/2").GetComponent<TextMesh>().text = m_num1[m_currentTest].ToString();
                    m_expressionlv2.transform.Find("Right/Num1/0").GetComponent<TextMesh>().text = m_num6[m_currentTest].ToString();
                    m_expressionlv2.transform.Find("Right/Num1/2").GetComponent<TextMesh>().text = m_num7[m_currentTest].ToString();
                    m_expressionlv2.transform.Find("Right/Num2/0").GetComponent<TextMesh>().text = m_num4[m_currentTest].ToString();
                    m_expressionlv2.transform.Find("Right/Num2/2").GetComponent<TextMesh>().text = m_num5[m_currentTest].ToString();
                }
            }
            // The pick targets here are all three right-hand slots, added in child order
            // Num0..Num2. The column lists use the x values 5.4, 6.6 and 8.5.
            for (int i = 0; i < 3; i ++)
            {
                // Here each slot joins m_bgList in child order regardless of its x, while
                // m_expressionList is built in column order by the three x tests.
                if (m_expressionlv2.transform.Find("Right/Num" + i.ToString()).localPosition.x == 5.4f)
                {
                    m_expressionList.Add(m_expressionlv2.transform.Find("Right/Num" + i.ToString()).gameObject);
                }
                m_bgList.Add(m_expressionlv2.transform.Find("Right/Num" + i.ToString()).gameObject);
            }
            for (int i = 0; i < 3; i ++)
            {
                if (m_expressionlv2.transform.Find("Right/Num" + i.ToString()).localPosition.x == 6.6f)
                {
                    m_expressionList.Add(m_expressionlv2.transform.Find("Right/Num" + i.ToString()).gameObject);
                }
            }
            for (int i = 0; i < 3; i ++)
            {
                if (m_expressionlv2.transform.Find("Right/Num" + i.ToString()).localPosition.x == 8.5f)
                {
                    m_expressionList.Add(m_expressionlv2.transform.Find("Right/Num" + i.ToString()).gameObject);
                }
            }
        }
        else if ((m_currentLevel == 2) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 2))
        {
            // Layout 2 shows three fractions on the left, and its four right-hand slots are filled
            // by four successive picks.
            m_expressionlv3 = Instantiate(m_expressionlv3Prefab);
            m_expressionlv3.name = "Expression";
            // Level 2 shows the three distinct fractions in the Left row. The shared fraction is
            // always first, and the order of the other two follows the parity of m_randomSep.
            if (m_random[m_currentTest]%2 == 0)
            {
                // In every branch the left row reads in the same pattern. It shows the original
                // fraction that is not shared, then the freshly drawn extra fraction, then the
                // copy of the shared one. Example: an odd m_random and an even m_randomSep give
                // num0/num1, num4/num5, then num6/num7, which equals num2/num3.
                if (m_randomSep[m_currentTest]%2 == 0)
                {
                    m_expressionlv3.transform.Find("Left/Num0/0").GetComponent<TextMesh>().text = m_num2[m_currentTest].ToString();
                    m_expressionlv3.transform.Find("Left/Num0/2").GetComponent<TextMesh>().text = m_num3[m_currentTest].ToString();
                    m_expressionlv3.transform.Find("Left/Num1/0").GetComponent<TextMesh>().text = m_num4[m_currentTest].ToString();
                    m_expressionlv3.transform.Find("Left/Num1/2").GetComponent<TextMesh>().text = m_num5[m_currentTest].ToString();
                    m_expressionlv3.transform.Find("Left/Num2/0").GetComponent<TextMesh>().text = m_num6[m_currentTest].ToString();
                    m_expressionlv3.transform.Find("Left/Num2/2").GetComponent<TextMesh>().text = m_num7[m_currentTest].ToString();
                }
                else
                {
                    m_expressionlv3.transform.Find("Left/Num0/0").GetComponent<TextMesh>().text = m_num2[m_currentTest].ToString();
                    m_expressionlv3.transform.Find("Left/Num0/2").GetComponent<TextMesh>().text = m_num3[m_currentTest].ToString();
                    m_expressionlv3.transform.Find("Left/Num1/0").GetComponent<TextMesh>().text = m_num6[m_currentTest].ToString();
                    m_expressionlv3.transform.Find("Left/Num1/2").GetComponent<TextMesh>().text = m_num7[m_currentTest].ToString();
                    m_expressionlv3.transform.Find("Left/Num2/0").GetComponent<TextMesh>().text = m_num4[m_currentTest].ToString();
                    m_expressionlv3.transform.Find("Left/Num2/2").GetComponent<TextMesh>().text = m_num5[m_currentTest].ToString();
                }
            }
            else
            {
                if (m_randomSep[m_currentTest]%2 == 0)
                {
                    m_expressionlv3.transform.Find("Left/Num0/0").GetComponent<TextMesh>().text = m_num0[m_currentTest].ToString();
                    m_expressionlv3.transform.Find("Left/Num0/2").GetComponent<TextMesh>().text = m_num1[m_currentTest].ToString();
                    m_expressionlv3.transform.Find("Left/Num1/0").GetComponent<TextMesh>().text = m_num4[m_currentTest].ToString();
                    m_expressionlv3.transform.Find("Left/Num1/2").GetComponent<TextMesh>().text = m_num5[m_currentTest].ToString();
                    m_expressionlv3.transform.Find("Left/Num2/0").GetComponent<TextMesh>().text = m_num6[m_currentTest].ToString();
                    m_expressionlv3.transform.Find("Left/Num2/2").GetComponent<TextMesh>().text = m_num7[m_currentTest].ToString();
                }
                else
                {
                    m_expressionlv3.transform.Find("Left/Num0/0").GetComponent<TextMesh>().text = m_num0[m_currentTest].ToString();
                    m_expressionlv3.transform.Find("Left/Num0/2").GetComponent<TextMesh>().text = m_num1[m_currentTest].ToString();
                    m_expressionlv3.transform.Find("Left/Num1/0").GetComponent<TextMesh>().text = m_num6[m_currentTest].ToString();
                    m_expressionlv3.transform.Find("Left/Num1/2").GetComponent<TextMesh>().text = m_num7[m_currentTest].ToString();
                    m_expressionlv3.transform.Find("Left/Num2/0").GetComponent<TextMesh>().text = m_num4[m_currentTest].ToString();
                    m_expressionlv3.transform.Find("Left/Num2/2").GetComponent<TextMesh>().text = m_num5[m_currentTest].ToString();
                }
            }
        }
        else if ((m_currentLevel == 3) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 3))
        {
            // Layout 3 uses an lv4 prefab that holds several prepared layouts, and m_random picks
            // the child to show.
            m_expressionlv4 = Instantiate(m_expressionlv4Prefab);
            m_expressionlv4.name = "Expression";
            // Only the chosen layout child is activated. Its right-hand slots are read from the
            // prefab as laid out.
            m_expressionlv4.transform.Find(m_random[m_currentTest].ToString()).gameObject.SetActive(true);
            // The left slots get num0/num1, num2/num3 and the repeat num4/num5, in that order.
            m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num0/0").GetComponent<TextMesh>().text = m_num0[m_currentTest].ToString();
            m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num0/2").GetComponent<TextMesh>().text = m_num1[m_currentTest].ToString();
            m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num1/0").GetComponent<TextMesh>().text = m_num2[m_currentTest].ToString();
            m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num1/2").GetComponent<TextMesh>().text = m_num3[m_currentTest].ToString();
            m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num2/0").GetComponent<TextMesh>().text = m_num4[m_currentTest].ToString();
            m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num2/2").GetComponent<TextMesh>().text = m_num5[m_currentTest].ToString();
            // The one right-hand slot whose text is "1" in the prefab becomes the single target
            // slot. The other three right-hand slots copy the left fractions in order.
            if (m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num0").GetComponent<TextMesh>().text == "1")
            {
                // The prefab text decides the target. The chain checks Num0 to Num3 in order, and
                // the first right-hand slot that already reads "1" goes into m_bgList. If none
                // reads "1", m_bgList stays empty for this round.
                m_bgList.Add(m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num0").gameObject);
                // The other three right-hand slots receive the three left fractions in
                // left-to-right order, skipping the target slot.
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num1/0").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num0/0").GetComponent<TextMesh>().text;
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num1/2").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num0/2").GetComponent<TextMesh>().text;
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num2/0").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num1/0").GetComponent<TextMesh>().text;
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num2/2").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num1/2").GetComponent<TextMesh>().text;
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num3/0").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num2/0").GetComponent<TextMesh>().text;
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num3/2").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num2/2").GetComponent<TextMesh>().text;
            }
            else if (m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num1").GetComponent<TextMesh>().text == "1")
            {
                m_bgList.Add(m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num1").gameObject);
                // With Num1 as the target, Num0, Num2 and Num3 take the left fractions in order.
                // The two branches that follow do the same with Num2 and then Num3 as the target.
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num0/0").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num0/0").GetComponent<TextMesh>().text;
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num0/2").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num0/2").GetComponent<TextMesh>().text;
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num2/0").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num1/0").GetComponent<TextMesh>().text;
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num2/2").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num1/2").GetComponent<TextMesh>().text;
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num3/0").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num2/0").GetComponent<TextMesh>().text;
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num3/2").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num2/2").GetComponent<TextMesh>().text;
            }
            else if (m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num2").GetComponent<TextMesh>().text == "1")
            {
                m_bgList.Add(m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num2").gameObject);
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num0/0").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num0/0").GetComponent<TextMesh>().text;
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num0/2").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num0/2").GetComponent<TextMesh>().text;
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num1/0").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num1/0").GetComponent<TextMesh>().text;
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num1/2").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num1/2").GetComponent<TextMesh>().text;
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num3/0").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num2/0").GetComponent<TextMesh>().text;
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num3/2").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num2/2").GetComponent<TextMesh>().text;
            }
            else if (m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num3").GetComponent<TextMesh>().text == "1")
            {
                m_bgList.Add(m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num3").gameObject);
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num0/0").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num0/0").GetComponent<TextMesh>().text;
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num0/2").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num0/2").GetComponent<TextMesh>().text;
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num1/0").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num1/0").GetComponent<TextMesh>().text;
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num1/2").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num1/2").GetComponent<TextMesh>().text;
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num2/0").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num2/0").GetComponent<TextMesh>().text;
                m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right/Num2/2").GetComponent<TextMesh>().text = m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Left/Num2/2").GetComponent<TextMesh>().text;
            }
        }
        // The choice prefab is instantiated for every layout. The branches below decide which
        // cards are used and how each one is drawn.
        m_choice = Instantiate(m_choicePrefab);
        m_choice.name = "Choice";
        // Levels 0 and 3 use three choices and levels 1 and 2 use four. A choice shows its
        // fraction children only when it carries a fraction, which is marked by empty text.
        if ((m_currentLevel == 0) || (m_currentLevel == 3) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 3))
        {
            for (int i = 0; i < 3; i ++)
            {
                // Cards 0 to 2 are collected first, and the layout checks below then decide which
                // of them show fraction children.
                m_choiceList.Add(m_choice.transform.Find(i.ToString()).gameObject);
                if ((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0))
                {
                    // In layout 0 each choice mirrors left slot i. An empty left text means a
                    // fraction, so the fraction children are shown and the plain-number setup is
                    // skipped.
                    if (m_expression.transform.Find("Left/Num" + i.ToString()).GetComponent<TextMesh>().text == string.Empty)
                    {
                        for (int j = 0; j < 3; j ++)
                        {
                            // Left slot text is empty only for the two fraction slots, so exactly
                            // two cards show fraction children and one shows the whole number.
                            m_choice.transform.Find(i.ToString() + "/Num").GetChild(j).gameObject.SetActive(true);
                        }
                        // continue skips the layout-3 check below, whose condition cannot hold in
                        // the same round as layout 0.
                        continue;
                    }
                }
                if ((m_currentLevel == 3) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 3))
                {
                    // In layout 3 choices 0 and 1 are fractions and choice 2 is the plain number
                    // "1" set below.
                    if (i < 2)
                    {
                        // Emptying the card text marks it as a fraction for the coroutines, which
                        // test the card's Num text for empty to decide how to fill the slot.
                        m_choice.transform.Find(i.ToString() + "/Num").GetComponent<TextMesh>().text = string.Empty;
                        for (int j = 0; j < 3; j ++)
                        {
                            m_choice.transform.Find(i.ToString() + "/Num").GetChild(j).gameObject.SetActive(true);
                        }
                    }
                }
            }
        }
        else if ((m_currentLevel == 1) || (m_currentLevel == 2) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 1) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 2))
        {
            for (int i = 0; i < 4; i ++)
            {
                // All four cards become fractions on layouts 1 and 2, so the coroutines always
                // take the fraction branch for these cards.
                m_choiceList.Add(m_choice.transform.Find(i.ToString()).gameObject);
                m_choice.transform.Find(i.ToString() + "/Num").GetComponent<TextMesh>().text = string.Empty;
                for (int j = 0; j < 3; j ++)
                {
                    m_choice.transform.Find(i.ToString() + "/Num").GetChild(j).gameObject.SetActive(true);
                }
            }
        }
        if ((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0))
        {
            for (int i = 0; i < 3; i ++)
            {
                // Card i copies both its own text and its children from Left/Num i. The cards
                // therefore carry the same values as the expression, in the left row's order.
                m_choice.transform.Find(i.ToString() + "/Num").GetComponent<TextMesh>().text = m_expression.transform.Find("Left/Num" + i.ToString()).GetComponent<TextMesh>().text;
                for (int j = 0; j < 3; j ++)
                {
                    m_choice.transform.Find(i.ToString() + "/Num").GetChild(j).GetComponent<TextMesh>().text = m_expression.transform.Find("Left/Num" + i.ToString()).GetChild(j).GetComponent<TextMesh>().text;
                }
            }
        }
        else if ((m_currentLevel == 1) || (m_currentLevel == 2) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 1) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 2))
        {
            // The four choices always list the fractions in the order num0, num2, then the two
            // extra pairs. Their order follows m_randomSep the same way the expressions do, so
            // choice 2 and choice 3 show the same two fractions that sit in those positions.
            if (m_randomSep[m_currentTest]%2 == 0)
            {
                m_choice.transform.Find("0/Num/0").GetComponent<TextMesh>().text = m_num0[m_currentTest].ToString();
                m_choice.transform.Find("0/Num/2").GetComponent<TextMesh>().text = m_num1[m_currentTest].ToString();
                m_choice.transform.Find("1/Num/0").GetComponent<TextMesh>().text = m_num2[m_currentTest].ToString();
                m_choice.transform.Find("1/Num/2").GetComponent<TextMesh>().text = m_num3[m_currentTest].ToString();
                m_choice.transform.Find("2/Num/0").GetComponent<TextMesh>().text = m_num4[m_currentTest].ToString();
                m_choice.transform.Find("2/Num/2").GetComponent<TextMesh>().text = m_num5[m_currentTest].ToString();
                m_choice.transform.Find("3/Num/0").GetComponent<TextMesh>().text = m_num6[m_currentTest].ToString();
                m_choice.transform.Find("3/Num/2").GetComponent<TextMesh>().text = m_num7[m_currentTest].ToString();
            }
            else
            {
                m_choice.transform.Find("0/Num/0").GetComponent<TextMesh>().text = m_num0[m_currentTest].ToString();
                m_choice.transform.Find("0/Num/2").GetComponent<TextMesh>().text = m_num1[m_currentTest].ToString();
                m_choice.transform.Find("1/Num/0").GetComponent<TextMesh>().text = m_num2[m_currentTest].ToString();
                m_choice.transform.Find("1/Num/2").GetComponent<TextMesh>().text = m_num3[m_currentTest].ToString();
                m_choice.transform.Find("2/Num/0").GetComponent<TextMesh>().text = m_num6[m_currentTest].ToString();
                m_choice.transform.Find("2/Num/2").GetComponent<TextMesh>().text = m_num7[m_currentTest].ToString();
                m_choice.transform.Find("3/Num/0").GetComponent<TextMesh>().text = m_num4[m_currentTest].ToString();
                m_choice.transform.Find("3/Num/2").GetComponent<TextMesh>().text = m_num5[m_currentTest].ToString();
            }
            // Child "3" is inactive in the prefab and is needed only for the four-choice layouts.
            m_choice.transform.Find("3").gameObject.SetActive(true);
            for (int i = 0; i < 4; i ++)
            {
                // The four choices are spaced 3 units apart, and the whole row is then moved
                // below.
                m_choice.transform.Find(i.ToString()).localPosition = new Vector3(i*3, 0, 0);
                if (m_currentLevel == 2 || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 2))
                {
                    // In layout 2 the pick targets are the four right-hand slots, filled in child
                    // order by successive picks.
                    m_bgList.Add(m_expressionlv3.transform.Find("Right/Num" + i.ToString()).gameObject);
                }
            }
            // The cards sit 3 local units apart at local x 0, 3, 6 and 9, and the row's root is
            // then placed at (-4.5, -3, 0).
            m_choice.transform.position = new Vector3(-4.5f, -3, 0);
        }
        else if ((m_currentLevel == 3) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 3))
        {
            // Card 0 shows the first fraction, card 1 the second, and card 2 the plain number 1.
            // Only card 2 leads to a correct answer in Lv4Animation.
            m_choice.transform.Find("0/Num/0").GetComponent<TextMesh>().text = m_num0[m_currentTest].ToString();
            m_choice.transform.Find("0/Num/2").GetComponent<TextMesh>().text = m_num1[m_currentTest].ToString();
            m_choice.transform.Find("1/Num/0").GetComponent<TextMesh>().text = m_num2[m_currentTest].ToString();
            m_choice.transform.Find("1/Num/2").GetComponent<TextMesh>().text = m_num3[m_currentTest].ToString();
            m_choice.transform.Find("2/Num").GetComponent<TextMesh>().text = "1";
            for (int i = 0; i < 3; i ++)
            {
                // The choices go to the shuffled positions drawn in InitGameVariables.
                m_choice.transform.Find(i.ToString()).position = m_choicePos[m_currentTest][i];
            }
        }
        if ((m_currentLevel == 0) || (m_currentLevel == 1) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 1))
        {
            // Layouts 0 and 1 share the standard arrow, which is placed above the expression and
            // made fully transparent.
            m_arrow = Instantiate(m_arrowPrefab);
            m_arrow.name = "Arrow";
            if ((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0))
            {
                // In layout 0 the arrow sits 0.6 above Left/Num1 and starts fully transparent. It
                // is faded in once the pupil's arrangement is compared.
                m_arrow.transform.position = m_expression.transform.Find("Left/Num1").position + new Vector3(0,0.6f,0);
            }
            else if ((m_currentLevel == 1) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 1))
            {
                // On layout 1 the arrow sits 0.6 above Sign/1 of the lv2 expression.
                m_arrow.transform.position = m_expressionlv2.transform.Find("Sign/1").position + new Vector3(0,0.6f,0);
            }
            for (int i = 0; i < m_arrow.transform.childCount; i ++)
            {
                // The alpha is 0 so the later iTween.ColorTo to "a" = 1 fades it in.
                m_arrow.transform.GetChild(i).GetComponent<SpriteRenderer>().material.color = new Vector4(1, 1, 1, 0);
            }
        }
        else if ((m_currentLevel == 2) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 2))
        {
            // The eight children of CorrectExpression hold the accepted orderings of the level-2
            // product, built from the three Left fractions. Lv3Animation compares the pupil's four
            // slots against these rows. The object stays hidden until the fourth pick.
            m_correctExpression = Instantiate(m_correctExpressionPrefab);
            m_correctExpression.name = "CorrectExpression";
            // Row 0 reads Left/Num0, Left/Num2, Left/Num1, Left/Num2. Each of the eight rows is
            // two pairs: Left/Num0 with Left/Num2, and Left/Num1 with Left/Num2. Each pair comes
            // in either order and the two pairs come in either order, which gives 2 × 2 × 2 = 8
            // rows.
            m_correctExpression.transform.Find("0/Num0/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num0/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("0/Num0/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num0/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("0/Num1/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("0/Num1/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("0/Num2/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num1/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("0/Num2/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num1/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("0/Num3/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("0/Num3/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("1/Num0/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("1/Num0/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("1/Num1/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num0/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("1/Num1/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num0/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("1/Num2/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num1/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("1/Num2/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num1/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("1/Num3/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("1/Num3/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("2/Num0/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num0/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("2/Num0/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num0/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("2/Num1/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("2/Num1/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("2/Num2/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("2/Num2/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("2/Num3/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num1/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("2/Num3/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num1/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("3/Num0/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("3/Num0/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("3/Num1/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num0/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("3/Num1/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num0/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("3/Num2/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("3/Num2/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("3/Num3/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num1/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("3/Num3/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num1/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("4/Num0/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num1/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("4/Num0/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num1/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("4/Num1/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("4/Num1/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("4/Num2/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num0/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("4/Num2/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num0/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("4/Num3/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("4/Num3/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("5/Num0/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("5/Num0/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("5/Num1/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num1/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("5/Num1/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num1/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("5/Num2/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num0/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("5/Num2/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num0/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("5/Num3/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("5/Num3/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("6/Num0/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num1/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("6/Num0/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num1/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("6/Num1/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("6/Num1/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("6/Num2/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("6/Num2/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("6/Num3/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num0/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("6/Num3/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num0/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("7/Num0/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("7/Num0/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("7/Num1/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num1/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("7/Num1/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num1/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("7/Num2/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("7/Num2/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num2/2").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("7/Num3/0").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num0/0").GetComponent<TextMesh>().text;
            m_correctExpression.transform.Find("7/Num3/2").GetComponent<TextMesh>().text = m_expressionlv3.transform.Find("Left/Num0/2").GetComponent<TextMesh>().text;
            // The rows stay hidden until Lv3Animation shows them after the fourth pick.
            m_correctExpression.SetActive(false);
        }
        else if ((m_currentLevel == 3) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 3))
        {
            // Layout 3 uses its own arrow prefab. Only its first child is made transparent.
            m_arrow = Instantiate(m_arrow0Prefab);
            m_arrow.name = "Arrow";
            // Only child 0 of this arrow starts transparent, and Lv4Animation fades the arrow in
            // after the pick.
            m_arrow.transform.GetChild(0).GetComponent<SpriteRenderer>().material.color = new Vector4(1, 1, 1, 0);
        }
    }

    /// <summary>
    /// Receives pointer events as a sender object and an event string: enter, exit, down or up. The
    /// two guards run first, then the base menu handling, then redo, and finally the hover and pick
    /// logic for each card.
    /// </summary>
    protected override void MouseActions (GameObject sender, string eventString)
    {
        // Every input, menu buttons included, is ignored while an answer is animating.
        if (m_duringAnimation)
        {
            return;
        }
        if (m_controlRedo)
        {
            // While a choice is animating, returning to the levels and the info and gold buttons
            // are also blocked.
            if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
            {
                return;
            }
        }
        // Base handling runs only after both guards, so the blocked menu buttons never reach it
        // while a card is animating.
        base.MouseActions(sender, eventString);
        // p_blocked is set by the base handling and stops all choice handling for this event.
        if (p_blocked)
        {
            return;
        }
        // Redo is accepted only between animations, because m_controlRedo is cleared again when a
        // step finishes.
        if (sender == p_redo && eventString == "down" && !m_controlRedo)
        {
            // RedoCurrentTest tears down and rebuilds the round before the card loop below runs,
            // so that loop already sees the new cards.
            RedoCurrentTest();
        }
        // Each event is tested against every card in the list. Only the card that equals the
        // sender reacts.
        for (int i = 0; i < m_choiceList.Count; i ++)
        {
            if (sender == m_choiceList[i] && eventString == "enter" && !ResourceManager.Instance.isTablet)
            {
                // The Enter child is the hover highlight. On a tablet it is shown on down instead,
                // since a touch gives no hover.
                m_choiceList[i].transform.Find("Enter").gameObject.SetActive(true);
            }
            if (sender == m_choiceList[i] && eventString == "exit")
            {
                m_choiceList[i].transform.Find("Enter").gameObject.SetActive(false);
                // This check sits inside the card loop, so m_iosObj is cleared when the pointer
                // leaves the card that received the down.
                if (ResourceManager.Instance.isTablet && sender == m_iosObj)
                {
                    m_iosObj = null;
                }
            }
            if (ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "down")
            {
                m_choiceList[i].transform.Find("Enter").gameObject.SetActive(true);
                // m_iosObj remembers the pressed card on a tablet, so that the matching up can
                // fire it.
                m_iosObj = sender;
            }
            // On a tablet a choice fires on "up" only if the same choice got "down" first and was
            // not left in between, because "exit" clears m_iosObj; with a mouse it fires on
            // "down".
            if ((!ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "down") || (ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "up" && m_iosObj))
            {
                // Both flags are set before the coroutine starts. m_duringAnimation drops every
                // input at the top of MouseActions, and m_controlRedo blocks redo, return, info
                // and gold until the animation clears them.
                m_duringAnimation = true;
                m_controlRedo = true;
                if (ResourceManager.Instance.isTablet)
                {
                    // The pressed card is forgotten here, so a later up without a new down does
                    // nothing.
                    m_iosObj = null;
                }
                // m_index counts the choices placed in this round, so m_bgList[m_index - 1] in the
                // coroutines is the slot this choice flies to. Its value runs 1, 2, 3 (and 4 on
                // the four-choice levels).
                m_index ++;
                // Hiding the sprite renderer marks this choice as used. The coroutines later hide
                // only the choices whose renderer is still enabled.
                m_choiceList[i].GetComponent<SpriteRenderer>().enabled = false;
                m_choiceList[i].transform.Find("Enter").gameObject.SetActive(false);
                // Layouts 0 and 1 share MoveNum, layout 2 uses Lv3Animation, and layout 3 uses
                // Lv4Animation. Each receives the card's index in m_choiceList.
                if ((m_currentLevel == 0) || (m_currentLevel == 1) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 1))
                {
                    StartCoroutine(MoveNum(i));
                }
                else if ((m_currentLevel == 2) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 2))
                {
                    StartCoroutine(Lv3Animation(i));
                }
                else if ((m_currentLevel == 3) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 3))
                {
                    StartCoroutine(Lv4Animation(i));
                }
            }
        }
    }

    /// <summary>
    /// Redo rebuilds the same round: m_currentTest does not change, so the round is drawn from the
    /// same precomputed numbers.
    /// </summary>
    private void RedoCurrentTest ()
    {
        // RedoCurrentTest does not call Finish, so no failure is reported. The flag stays false
        // until a coroutine sets it again before its own Finish call.
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// This destroys every per-round object, including the ones not used by the current layout.
    /// Destroy(null) is ignored, so it does not matter which of them exist. The lists must be
    /// cleared before BuildSectionUI refills them, or stale entries would shift every m_index
    /// lookup.
    /// </summary>
    protected override void NewTest ()
    {
        Destroy(m_algorithmDescription);
        Destroy(m_expression);
        Destroy(m_choice);
        Destroy(m_arrow);
        Destroy(m_expressionlv3);
        Destroy(m_correctExpression);
        Destroy(m_expressionlv4);
        Destroy(m_expressionlv2);
        m_bgList.Clear();
        m_choiceList.Clear();
        m_expressionList.Clear();
        m_swapList.Clear();
        m_tempExpressionList.Clear();
        m_tempList.Clear();
        // BuildSectionUI runs before the flags are cleared, so input stays blocked until the new
        // round exists.
        BuildSectionUI();
        m_duringAnimation = false;
        // reset this back to false
        m_controlRedo = false;
        // m_index is reset so the next first pick targets m_bgList[0] again.
        m_index = 0;
    }

    /// <summary>
    /// Finish reaches the base failure update through this method.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Only a correct answer advances the round. The status bar value is the share of rounds done;
    /// for example, after the third correct round it is 3 / 7 ≈ 0.43. A wrong answer keeps
    /// m_currentTest, so the same round is replayed.
    /// </summary>
    private void Finish()
    {
        // The coroutine sets m_currentTestIsCorrect just before it calls Finish, so the value read
        // here belongs to the round that just ended.
        if (m_currentTestIsCorrect)
        {
            m_currentTest ++;
            float statusTest = (float)m_currentTest / (float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(statusTest);
        }
        else
        {
            // On failure only the player and the status bar are updated, and m_currentTest keeps
            // its value.
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    private IEnumerator WaitOnFailure()
    {
        // One second passes before the base class is told the round is over.
        yield return new WaitForSeconds(1f);

        base.OnTestFinished();
    }

    /// <summary>
    /// The level-3 layout takes a single pick. The chosen choice flies into the only target slot, a
    /// copy of the right side rises, and the answer counts as correct only if the placed text is
    /// "1".
    /// </summary>
    private IEnumerator Lv4Animation (int temp)
    {
        // The waits after iTween moves are 0.01 s longer than the tween, so the object has arrived
        // before the next step reads or reparents it.
        iTween.MoveTo(m_choiceList[temp],iTween.Hash("position", m_bgList[m_index - 1].transform.position, "time", 0.8f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.81f);
        // This is a white copy of the layout's right side without the left part and the first
        // three signs. It is drawn at sorting order 7 and kept inactive until the arrow fades in.
        m_tempExpression = Instantiate(m_expressionlv4.transform.Find(m_random[m_currentTest].ToString()).gameObject);
        m_tempExpression.name = "TempExpression";
        // Destroy takes effect at the end of the frame, so the lookups that follow still find the
        // whole copy. They touch only Right and Sign 3 to 5, which are the parts that remain.
        Destroy(m_tempExpression.transform.Find("Left").gameObject);
        for (int i = 0; i < 3; i ++)
        {
            Destroy(m_tempExpression.transform.Find("Sign/" + i.ToString()).gameObject);
        }
        for (int i = 0; i < 4; i ++)
        {
            m_tempExpression.transform.Find("Right/Num" + i.ToString() + "/Bg").gameObject.SetActive(false);
            // Every right-hand text of the copy turns white and moves to sorting order 7, and its
            // Bg highlight is hidden, so the copy reads as a separate white row.
            m_tempExpression.transform.Find("Right/Num" + i.ToString()).GetComponent<TextMesh>().color = Color.white;
            m_tempExpression.transform.Find("Right/Num" + i.ToString()).GetComponent<SetSortingOrder>().sortingOrder = 7;
            for (int j = 0; j < 3; j ++)
            {
                m_tempExpression.transform.Find("Right/Num" + i.ToString() + "/" + j.ToString()).GetComponent<TextMesh>().color = Color.white;
                m_tempExpression.transform.Find("Right/Num" + i.ToString() + "/" + j.ToString()).GetComponent<SetSortingOrder>().sortingOrder = 7;
            }
        }
        for (int i = 3; i < 6; i ++)
        {
            m_tempExpression.transform.Find("Sign/" + i.ToString()).GetComponent<TextMesh>().color = Color.white;
            m_tempExpression.transform.Find("Sign/" + i.ToString()).GetComponent<SetSortingOrder>().sortingOrder = 7;
        }
        // The copy starts at (-7.8, 2.7, 0) and later travels to 1.2 above the layout's Right
        // object.
        m_tempExpression.transform.position = new Vector3(-7.8f, 2.7f, 0);
        // The copy is parented to the expression so NewTest destroys it with the round.
        m_tempExpression.transform.SetParent(m_expressionlv4.transform);
        m_tempExpression.gameObject.SetActive(false);
        // The flown card is hidden as the slot takes over its value.
        m_choiceList[temp].gameObject.SetActive(false);
        // The target slot's Bg sprite gets sorting order 3, as it does in the other two
        // coroutines.
        m_bgList[m_index - 1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 3;
        // An empty Num text means the chosen card is a fraction. The slot then shows its fraction
        // children; otherwise it shows the plain number and hides them.
        if (m_choiceList[temp].transform.Find("Num").GetComponent<TextMesh>().text == string.Empty)
        {
            // A fraction card clears the slot's own text and shows the fraction children with the
            // card's numerator and denominator. This is why a fraction pick can never pass the "1"
            // test below.
            m_bgList[m_index - 1].GetComponent<TextMesh>().text = string.Empty;
            m_bgList[m_index - 1].transform.Find("0").gameObject.SetActive(true);
            m_bgList[m_index - 1].transform.Find("1").gameObject.SetActive(true);
            m_bgList[m_index - 1].transform.Find("2").gameObject.SetActive(true);
            m_bgList[m_index - 1].transform.Find("0").GetComponent<TextMesh>().text = m_choiceList[temp].transform.Find("Num/0").GetComponent<TextMesh>().text;
            m_bgList[m_index - 1].transform.Find("2").GetComponent<TextMesh>().text = m_choiceList[temp].transform.Find("Num/2").GetComponent<TextMesh>().text;
        }
        else
        {
            // A plain card writes its text into the slot and hides the fraction children, whose
            // texts are reset to "8".
            m_bgList[m_index - 1].GetComponent<TextMesh>().text = m_choiceList[temp].transform.Find("Num").GetComponent<TextMesh>().text;
            m_bgList[m_index - 1].transform.Find("0").gameObject.SetActive(false);
            m_bgList[m_index - 1].transform.Find("1").gameObject.SetActive(false);
            m_bgList[m_index - 1].transform.Find("2").gameObject.SetActive(false);
            m_bgList[m_index - 1].transform.Find("0").GetComponent<TextMesh>().text = "8";
            m_bgList[m_index - 1].transform.Find("2").GetComponent<TextMesh>().text = "8";
        }
        // Cards that still show their sprite were never picked. They are hidden now, since this
        // layout takes a single pick.
        for (int i = 0; i < m_choiceList.Count; i ++)
        {
            if (m_choiceList[i].GetComponent<SpriteRenderer>().enabled)
            {
                m_choiceList[i].gameObject.SetActive(false);
            }
        }
        yield return new WaitForSeconds(0.5f);
        // The arrow fades in over 0.5 s while the white copy appears at its start position.
        iTween.ColorTo(m_arrow, iTween.Hash("a", 1, "time", 0.5f));
        m_tempExpression.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.51f);
        // The copy moves over 0.8 s to 1.2 above the layout's right side, which puts it over the
        // pupil's answer.
        iTween.MoveTo(m_tempExpression,iTween.Hash("position", m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right").position + new Vector3(0,1.2f,0), "time", 0.8f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.81f);
        // The answer is correct when the placed text is "1", the value of the choice that
        // BuildSectionUI sets on choice 2.
        if (m_bgList[m_index - 1].GetComponent<TextMesh>().text == "1")
        {
            // On a correct answer the copy settles onto the right side and the arrow is hidden.
            // m_duringAnimation and m_controlRedo stay set, so input remains locked until NewTest
            // clears them.
            iTween.MoveTo(m_tempExpression,iTween.Hash("position", m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right").position, "time", 0.5f, "EaseType", "linear"));
            m_arrow.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            // On a wrong answer the copy still settles onto the right side, and then the filled
            // slot falls away beneath it.
            iTween.MoveTo(m_tempExpression,iTween.Hash("position", m_expressionlv4.transform.Find(m_random[m_currentTest].ToString() + "/Right").position, "time", 0.5f, "EaseType", "linear"));
            // The Bg is detached first so it stays in place while the wrong slot falls to y =
            // -5.2.
            m_bgList[m_index - 1].transform.Find("Bg").SetParent(m_expressionlv4.transform);
            iTween.MoveTo(m_bgList[m_index - 1],iTween.Hash("y", -5.2f, "time", 0.8f, "EaseType", "linear"));
            m_arrow.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.8f);
            m_currentTestIsCorrect = false;
            // The beacon is placed 0.25 to the right of the dropped slot.
            p_beaconMiddle.transform.position = new Vector3(m_bgList[m_index - 1].transform.position.x + 0.25f,0,0);
            Finish();
        }
    }

    /// <summary>
    /// Layout 2 takes four picks, one per right-hand slot in child order. After the fourth pick the
    /// slots are compared with the eight accepted rows.
    /// </summary>
    private IEnumerator Lv3Animation (int temp)
    {
        // The card flies to this pick's slot, m_bgList[m_index - 1], which on layout 2 is
        // Right/Num0, Num1, Num2 and Num3 in turn.
        iTween.MoveTo(m_choiceList[temp],iTween.Hash("position", m_bgList[m_index - 1].transform.position, "time", 0.8f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.81f);
        m_choiceList[temp].SetActive(false);
        m_bgList[m_index - 1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 3;
        // All four cards on layout 2 have empty text, so the fraction branch is the one taken
        // here. The else branch has the same shape as the one in the other coroutines.
        if (m_choiceList[temp].transform.Find("Num").GetComponent<TextMesh>().text == string.Empty)
        {
            m_bgList[m_index - 1].transform.Find("0").gameObject.SetActive(true);
            m_bgList[m_index - 1].transform.Find("1").gameObject.SetActive(true);
            m_bgList[m_index - 1].transform.Find("2").gameObject.SetActive(true);
            m_bgList[m_index - 1].transform.Find("0").GetComponent<TextMesh>().text = m_choiceList[temp].transform.Find("Num/0").GetComponent<TextMesh>().text;
            m_bgList[m_index - 1].transform.Find("2").GetComponent<TextMesh>().text = m_choiceList[temp].transform.Find("Num/2").GetComponent<TextMesh>().text;
        }
        else
        {
            m_bgList[m_index - 1].transform.Find("0").gameObject.SetActive(false);
            m_bgList[m_index - 1].transform.Find("1").gameObject.SetActive(false);
            m_bgList[m_index - 1].transform.Find("2").gameObject.SetActive(false);
            m_bgList[m_index - 1].transform.Find("0").GetComponent<TextMesh>().text = "8";
            m_bgList[m_index - 1].transform.Find("2").GetComponent<TextMesh>().text = "8";
        }
        // After picks one to three input is enabled again; only the fourth pick runs the check.
        if (m_index < 4)
        {
            m_duringAnimation = false;
            // reset this back to false
            m_controlRedo = false;
        }
        else
        {
            // The accepted rows become visible before the comparison. A matching row, or a
            // randomly chosen one, is then moved over the answer.
            m_correctExpression.gameObject.SetActive(true);
            // The pupil's answer is read as eight strings: the numerator and denominator of
            // Right/Num0 to Num3, in that order.
            string m_str0 = m_expressionlv3.transform.Find("Right/Num0/0").GetComponent<TextMesh>().text;
            string m_str1 = m_expressionlv3.transform.Find("Right/Num0/2").GetComponent<TextMesh>().text;
            string m_str2 = m_expressionlv3.transform.Find("Right/Num1/0").GetComponent<TextMesh>().text;
            string m_str3 = m_expressionlv3.transform.Find("Right/Num1/2").GetComponent<TextMesh>().text;
            string m_str4 = m_expressionlv3.transform.Find("Right/Num2/0").GetComponent<TextMesh>().text;
            string m_str5 = m_expressionlv3.transform.Find("Right/Num2/2").GetComponent<TextMesh>().text;
            string m_str6 = m_expressionlv3.transform.Find("Right/Num3/0").GetComponent<TextMesh>().text;
            string m_str7 = m_expressionlv3.transform.Find("Right/Num3/2").GetComponent<TextMesh>().text;
            string[] m_strC0 = new string[8];
            string[] m_strC1 = new string[8];
            string[] m_strC2 = new string[8];
            string[] m_strC3 = new string[8];
            string[] m_strC4 = new string[8];
            string[] m_strC5 = new string[8];
            string[] m_strC6 = new string[8];
            string[] m_strC7 = new string[8];
            // This gathers each accepted row's eight numerator and denominator texts so they can
            // be compared by index.
            for (int i = 0; i < 8; i ++)
            {
                m_strC0[i] = m_correctExpression.transform.Find(i.ToString() + "/Num0/0").GetComponent<TextMesh>().text;
                m_strC1[i] = m_correctExpression.transform.Find(i.ToString() + "/Num0/2").GetComponent<TextMesh>().text;
                m_strC2[i] = m_correctExpression.transform.Find(i.ToString() + "/Num1/0").GetComponent<TextMesh>().text;
                m_strC3[i] = m_correctExpression.transform.Find(i.ToString() + "/Num1/2").GetComponent<TextMesh>().text;
                m_strC4[i] = m_correctExpression.transform.Find(i.ToString() + "/Num2/0").GetComponent<TextMesh>().text;
                m_strC5[i] = m_correctExpression.transform.Find(i.ToString() + "/Num2/2").GetComponent<TextMesh>().text;
                m_strC6[i] = m_correctExpression.transform.Find(i.ToString() + "/Num3/0").GetComponent<TextMesh>().text;
                m_strC7[i] = m_correctExpression.transform.Find(i.ToString() + "/Num3/2").GetComponent<TextMesh>().text;
            }
            bool m_bool0 = false;
            bool m_bool1 = false;
            bool m_bool2 = false;
            bool m_bool3 = false;
            int m_temp = 0;
            // All four slots must match within the same row. The flags are cleared at the end of
            // every row that fails, so slot matches from different rows never combine. m_temp
            // keeps the first matching row.
            for (int i = 0; i < 8; i ++)
            {
                if ((m_str0 == m_strC0[i]) && (m_str1 == m_strC1[i]))
                {
                    m_bool0 = true;
                }
                if ((m_str2 == m_strC2[i]) && (m_str3 == m_strC3[i]))
                {
                    m_bool1 = true;
                }
                if ((m_str4 == m_strC4[i]) && (m_str5 == m_strC5[i]))
                {
                    m_bool2 = true;
                }
                if ((m_str6 == m_strC6[i]) && (m_str7 == m_strC7[i]))
                {
                    m_bool3 = true;
                }
                // Example: if slots 0 and 1 match row 2 but slots 2 and 3 match row 5, no single
                // row sets all four flags, so the answer fails.
                if (m_bool0 && m_bool1 && m_bool2 && m_bool3)
                {
                    m_temp = i;
                    break;
                }
                m_bool0 = false;
                m_bool1 = false;
                m_bool2 = false;
                m_bool3 = false;
            }
            // A match moves that row up over the pupil's answer, scales it to 1, drops it into
            // place, and fades out the rest of CorrectExpression.
            if (m_bool0 && m_bool1 && m_bool2 && m_bool3)
            {
                iTween.MoveTo(m_correctExpression.transform.Find(m_temp.ToString()).gameObject,iTween.Hash("position", m_expressionlv3.transform.Find("Right").position + new Vector3(0,1.2f,0), "time", 0.8f, "EaseType", "linear"));
                iTween.ScaleTo(m_correctExpression.transform.Find(m_temp.ToString()).gameObject,iTween.Hash("x", 1, "y", 1, "time", 0.8f, "EaseType", "linear"));
                // The 0.9 s wait covers the 0.8 s move and scale that run together.
                yield return new WaitForSeconds(0.9f);
                iTween.MoveTo(m_correctExpression.transform.Find(m_temp.ToString()).gameObject,iTween.Hash("position", m_expressionlv3.transform.Find("Right").position, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                // The matched row is reparented first so the fade-out of CorrectExpression does
                // not hide it.
                m_correctExpression.transform.Find(m_temp.ToString()).SetParent(m_expressionlv3.transform);
                // Fading CorrectExpression to alpha 0 hides the other seven rows, because the
                // matched row has already left that object.
                iTween.ColorTo(m_correctExpression, iTween.Hash("a", 0, "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                m_currentTestIsCorrect = true;
                Finish();
            }
            else
            {
                // With no match a random accepted row is shown instead. Every slot that differs
                // from it falls off the screen.
                m_temp = UnityEngine.Random.Range(0,8);
                iTween.MoveTo(m_correctExpression.transform.Find(m_temp.ToString()).gameObject,iTween.Hash("position", m_expressionlv3.transform.Find("Right").position + new Vector3(0,1.2f,0), "time", 0.8f, "EaseType", "linear"));
                iTween.ScaleTo(m_correctExpression.transform.Find(m_temp.ToString()).gameObject,iTween.Hash("x", 1, "y", 1, "time", 0.8f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.9f);
                // The randomly chosen row settles onto the answer while the differing slots fall,
                // so the pupil sees an accepted row next to the slots that broke it.
                iTween.MoveTo(m_correctExpression.transform.Find(m_temp.ToString()).gameObject,iTween.Hash("position", m_expressionlv3.transform.Find("Right").position, "time", 0.5f, "EaseType", "linear"));
                // The slots are checked from Num3 down to Num0, so the beacon ends at the leftmost
                // slot that differs.
                if ((m_str6 == m_strC6[m_temp]) && (m_str7 == m_strC7[m_temp]))
                {
                    // do nothing...
                }
                else
                {
                    m_expressionlv3.transform.Find("Right/Num3/Bg").SetParent(m_expressionlv3.transform);
                    iTween.MoveTo(m_expressionlv3.transform.Find("Right/Num3").gameObject, iTween.Hash("y", -5.2f, "time", 0.8f, "EaseType", "linear"));
                    p_beaconMiddle.transform.position = new Vector3(m_expressionlv3.transform.Find("Right/Num3").position.x + 0.25f,0,0);
                }
                if ((m_str4 == m_strC4[m_temp]) && (m_str5 == m_strC5[m_temp]))
                {
                    // do nothing...
                }
                else
                {
                    m_expressionlv3.transform.Find("Right/Num2/Bg").SetParent(m_expressionlv3.transform);
                    iTween.MoveTo(m_expressionlv3.transform.Find("Right/Num2").gameObject, iTween.Hash("y", -5.2f, "time", 0.8f, "EaseType", "linear"));
                    p_beaconMiddle.transform.position = new Vector3(m_expressionlv3.transform.Find("Right/Num2").position.x + 0.25f,0,0);
                }
                if ((m_str2 == m_strC2[m_temp]) && (m_str3 == m_strC3[m_temp]))
                {
                    // do nothing...
                }
                else
                {
                    m_expressionlv3.transform.Find("Right/Num1/Bg").SetParent(m_expressionlv3.transform);
                    iTween.MoveTo(m_expressionlv3.transform.Find("Right/Num1").gameObject, iTween.Hash("y", -5.2f, "time", 0.8f, "EaseType", "linear"));
                    p_beaconMiddle.transform.position = new Vector3(m_expressionlv3.transform.Find("Right/Num1").position.x + 0.25f,0,0);
                }
                if ((m_str0 == m_strC0[m_temp]) && (m_str1 == m_strC1[m_temp]))
                {
                    // do nothing...
                }
                else
                {
                    m_expressionlv3.transform.Find("Right/Num0/Bg").SetParent(m_expressionlv3.transform);
                    iTween.MoveTo(m_expressionlv3.transform.Find("Right/Num0").gameObject, iTween.Hash("y", -5.2f, "time", 0.8f, "EaseType", "linear"));
                    p_beaconMiddle.transform.position = new Vector3(m_expressionlv3.transform.Find("Right/Num0").position.x + 0.25f,0,0);
                }
                yield return new WaitForSeconds(0.8f);
                // The shown row is kept by reparenting it to the expression before the rest of
                // CorrectExpression fades out.
                m_correctExpression.transform.Find(m_temp.ToString()).SetParent(m_expressionlv3.transform);
                iTween.ColorTo(m_correctExpression, iTween.Hash("a", 0, "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                m_currentTestIsCorrect = false;
                Finish();
            }
        }
    }

    /// <summary>
    /// This is the animation for layouts 0 and 1. Layout 0 takes two picks and layout 1 takes
    /// three. The first pick also builds two hidden candidate copies of the right side; after the
    /// last pick the pupil's slots are compared with them.
    /// </summary>
    private IEnumerator MoveNum (int temp)
    {
        // Every pick starts the card's 0.8 s flight to its target slot before anything else
        // happens.
        iTween.MoveTo(m_choiceList[temp],iTween.Hash("position", m_bgList[m_index - 1].transform.position, "time", 0.8f, "EaseType", "linear"));
        // The candidates are built only once, on the first pick, while the first move is still
        // running.
        if (m_index == 1)
        {
            for (int i = 0; i < 2; i ++)
            {
                if ((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0))
                {
                    // The copy is taken while the target slot still holds its built value, because
                    // the slot is filled only after the wait below. On layout 0 both candidates
                    // therefore start from the right row exactly as BuildSectionUI laid it out.
                    m_tempExpression = Instantiate(m_expression);
                }
                else if ((m_currentLevel == 1) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 1))
                {
                    m_tempExpression = Instantiate(m_expressionlv2);
                }
                m_tempExpression.name = "tempExpression" + i.ToString();
                // Only the right side and the later signs remain in each candidate row; the left
                // side is removed.
                Destroy(m_tempExpression.transform.Find("Left").gameObject);
                // The two copies are offset to sit side by side above the expression. In one of
                // them the two highlighted slots swap positions: in the first copy when m_random
                // is odd, in the second when it is even.
                if (i == 0)
                {
                    if ((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0))
                    {
                        // The layout 0 candidates shift by (-6, 3) and (-1.2, 3), and the layout 1
                        // candidates by (-7.5, 3) and (-2.2, 3), so the two rows sit side by side
                        // above the expression.
                        m_tempExpression.transform.position = m_tempExpression.transform.position + new Vector3(-6,3.0f,0);
                    }
                    else if ((m_currentLevel == 1) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 1))
                    {
                        m_tempExpression.transform.position = m_tempExpression.transform.position + new Vector3(-7.5f,3.0f,0);
                    }
                    // m_swapList collects the highlighted slots of this copy. Only one of the two
                    // copies ever fills it, so indices 0 and 1 always refer to that copy.
                    if (m_random[m_currentTest]%2 != 0)
                    {
                        Vector3 m_pos0 = new Vector3();
                        for (int j = 0; j < 3; j ++)
                        {
                            // This Bg check must run before the Bg objects are switched off
                            // further down, because it finds the highlighted slots through them.
                            if (m_tempExpression.transform.Find("Right/Num" + j.ToString() + "/Bg").gameObject.activeSelf)
                            {
                                m_swapList.Add(m_tempExpression.transform.Find("Right/Num" + j.ToString()).gameObject);
                            }
                        }
                        // Swapping the two world positions also swaps their localPosition.x, which
                        // the column sort at the last pick reads. In this copy the two highlighted
                        // values therefore trade columns.
                        m_pos0 = m_swapList[0].transform.position;
                        m_swapList[0].transform.position = m_swapList[1].transform.position;
                        m_swapList[1].transform.position = m_pos0;
                    }
                }
                else
                {
                    if ((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0))
                    {
                        m_tempExpression.transform.position = m_tempExpression.transform.position + new Vector3(-1.2f,3.0f,0);
                    }
                    else if ((m_currentLevel == 1) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 1))
                    {
                        m_tempExpression.transform.position = m_tempExpression.transform.position + new Vector3(-2.2f,3.0f,0);
                    }
                    if (m_random[m_currentTest]%2 == 0)
                    {
                        Vector3 m_pos0 = new Vector3();
                        for (int j = 0; j < 3; j ++)
                        {
                            if (m_tempExpression.transform.Find("Right/Num" + j.ToString() + "/Bg").gameObject.activeSelf)
                            {
                                m_swapList.Add(m_tempExpression.transform.Find("Right/Num" + j.ToString()).gameObject);
                            }
                        }
                        m_pos0 = m_swapList[0].transform.position;
                        m_swapList[0].transform.position = m_swapList[1].transform.position;
                        m_swapList[1].transform.position = m_pos0;
                    }
                }
                if ((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0))
                {
                    for (int j = 0; j < 3; j ++)
                    {
                        // Signs 0 to 2 are removed on layout 0 and signs 0 to 3 on layout 1. The
                        // remaining signs are recoloured below.
                        Destroy(m_tempExpression.transform.Find("Sign/" + j.ToString()).gameObject);
                    }
                }
                else if ((m_currentLevel == 1) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 1))
                {
                    for (int j = 0; j < 4; j ++)
                    {
                        Destroy(m_tempExpression.transform.Find("Sign/" + j.ToString()).gameObject);
                    }
                }
                for (int j = 0; j < 3; j ++)
                {
                    if ((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0))
                    {
                        // Only layout 0 recolours the slots' own text, since on layout 1 the
                        // right-hand slots show their values through the fraction children.
                        m_tempExpression.transform.Find("Right/Num" + j.ToString()).GetComponent<TextMesh>().color = Color.white;
                        m_tempExpression.transform.Find("Right/Num" + j.ToString()).GetComponent<SetSortingOrder>().sortingOrder = 7;
                    }
                    for (int k = 0; k < 3; k ++)
                    {
                        m_tempExpression.transform.Find("Right/Num" + j.ToString() + "/Bg").gameObject.SetActive(false);
                        m_tempExpression.transform.Find("Right/Num" + j.ToString()).GetChild(k).GetComponent<TextMesh>().color = Color.white;
                        m_tempExpression.transform.Find("Right/Num" + j.ToString()).GetChild(k).GetComponent<SetSortingOrder>().sortingOrder = 7;
                    }
                }
                if ((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0))
                {
                    m_tempExpression.transform.Find("Sign/3").GetComponent<TextMesh>().color = Color.white;
                    m_tempExpression.transform.Find("Sign/4").GetComponent<TextMesh>().color = Color.white;
                }
                else if ((m_currentLevel == 1) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 1))
                {
                    for (int j = 4; j < 8; j ++)
                    {
                        m_tempExpression.transform.Find("Sign/" + j.ToString()).GetComponent<TextMesh>().color = Color.white;
                        m_tempExpression.transform.Find("Sign/" + j.ToString()).GetComponent<SetSortingOrder>().sortingOrder = 7;
                    }
                }
                // The copies are parented to the arrow, so they fade and get destroyed with it.
                m_tempExpression.transform.SetParent(m_arrow.transform);
                // The candidates stay inactive until the last pick. m_tempList keeps them in
                // creation order, first copy then second, until the comparison may swap them.
                m_tempExpression.gameObject.SetActive(false);
                m_tempList.Add(m_tempExpression);
            }
        }
        // After this wait the branch is chosen by m_index and layout: the first pick, layout 1's
        // second pick, or the final pick of either layout.
        yield return new WaitForSeconds(0.81f);
        // Input is re-enabled right after the first pick (and the second on layout 1), since the
        // round goes on. The last pick keeps input locked through the comparison.
        if (m_index == 1)
        {
            m_duringAnimation = false;
            // reset this back to false
            m_controlRedo = false;
            // The same fill steps repeat in each branch: hide the card, set the slot's Bg order,
            // then show either a fraction or a plain number in the slot. On layout 1 the slot's
            // own text is left as built.
            m_choiceList[temp].SetActive(false);
            m_bgList[m_index - 1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 3;
            if (m_choiceList[temp].transform.Find("Num").GetComponent<TextMesh>().text == string.Empty)
            {
                // In layout 1 the slot's own text is left unchanged; only layout 0 clears it or
                // writes the number.
                if ((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0))
                {
                    m_bgList[m_index - 1].GetComponent<TextMesh>().text = string.Empty;
                }
                m_bgList[m_index - 1].transform.Find("0").gameObject.SetActive(true);
                m_bgList[m_index - 1].transform.Find("1").gameObject.SetActive(true);
                m_bgList[m_index - 1].transform.Find("2").gameObject.SetActive(true);
                m_bgList[m_index - 1].transform.Find("0").GetComponent<TextMesh>().text = m_choiceList[temp].transform.Find("Num/0").GetComponent<TextMesh>().text;
                m_bgList[m_index - 1].transform.Find("2").GetComponent<TextMesh>().text = m_choiceList[temp].transform.Find("Num/2").GetComponent<TextMesh>().text;
            }
            else
            {
                if ((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0))
                {
                    m_bgList[m_index - 1].GetComponent<TextMesh>().text = m_choiceList[temp].transform.Find("Num").GetComponent<TextMesh>().text;
                }
                m_bgList[m_index - 1].transform.Find("0").gameObject.SetActive(false);
                m_bgList[m_index - 1].transform.Find("1").gameObject.SetActive(false);
                m_bgList[m_index - 1].transform.Find("2").gameObject.SetActive(false);
                m_bgList[m_index - 1].transform.Find("0").GetComponent<TextMesh>().text = "8";
                m_bgList[m_index - 1].transform.Find("2").GetComponent<TextMesh>().text = "8";
            }
        }
        else if (((m_currentLevel == 1) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 1)) && m_index == 2)
        {
            // Layout 1's second pick also re-enables input, since one more pick follows.
            m_duringAnimation = false;
            // reset this back to false
            m_controlRedo = false;
            m_choiceList[temp].SetActive(false);
            m_bgList[m_index - 1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 3;
            if (m_choiceList[temp].transform.Find("Num").GetComponent<TextMesh>().text == string.Empty)
            {
                if ((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0))
                {
                    m_bgList[m_index - 1].GetComponent<TextMesh>().text = string.Empty;
                }
                m_bgList[m_index - 1].transform.Find("0").gameObject.SetActive(true);
                m_bgList[m_index - 1].transform.Find("1").gameObject.SetActive(true);
                m_bgList[m_index - 1].transform.Find("2").gameObject.SetActive(true);
                m_bgList[m_index - 1].transform.Find("0").GetComponent<TextMesh>().text = m_choiceList[temp].transform.Find("Num/0").GetComponent<TextMesh>().text;
                m_bgList[m_index - 1].transform.Find("2").GetComponent<TextMesh>().text = m_choiceList[temp].transform.Find("Num/2").GetComponent<TextMesh>().text;
            }
            else
            {
                if ((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0))
                {
                    m_bgList[m_index - 1].GetComponent<TextMesh>().text = m_choiceList[temp].transform.Find("Num").GetComponent<TextMesh>().text;
                }
                m_bgList[m_index - 1].transform.Find("0").gameObject.SetActive(false);
                m_bgList[m_index - 1].transform.Find("1").gameObject.SetActive(false);
                m_bgList[m_index - 1].transform.Find("2").gameObject.SetActive(false);
                m_bgList[m_index - 1].transform.Find("0").GetComponent<TextMesh>().text = "8";
                m_bgList[m_index - 1].transform.Find("2").GetComponent<TextMesh>().text = "8";
            }
        }
        else if ((((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0)) && m_index == 2) || (((m_currentLevel == 1) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 1)) && m_index == 3))
        {
            // The last pick is the second on layout 0 and the third on layout 1. Input stays
            // locked from here until the round ends.
            m_choiceList[temp].SetActive(false);
            m_bgList[m_index - 1].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 3;
            if (m_choiceList[temp].transform.Find("Num").GetComponent<TextMesh>().text == string.Empty)
            {
                if ((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0))
                {
                    m_bgList[m_index - 1].GetComponent<TextMesh>().text = string.Empty;
                }
                m_bgList[m_index - 1].transform.Find("0").gameObject.SetActive(true);
                m_bgList[m_index - 1].transform.Find("1").gameObject.SetActive(true);
                m_bgList[m_index - 1].transform.Find("2").gameObject.SetActive(true);
                m_bgList[m_index - 1].transform.Find("0").GetComponent<TextMesh>().text = m_choiceList[temp].transform.Find("Num/0").GetComponent<TextMesh>().text;
                m_bgList[m_index - 1].transform.Find("2").GetComponent<TextMesh>().text = m_choiceList[temp].transform.Find("Num/2").GetComponent<TextMesh>().text;
            }
            else
            {
                if ((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0))
                {
                    m_bgList[m_index - 1].GetComponent<TextMesh>().text = m_choiceList[temp].transform.Find("Num").GetComponent<TextMesh>().text;
                }
                m_bgList[m_index - 1].transform.Find("0").gameObject.SetActive(false);
                m_bgList[m_index - 1].transform.Find("1").gameObject.SetActive(false);
                m_bgList[m_index - 1].transform.Find("2").gameObject.SetActive(false);
                m_bgList[m_index - 1].transform.Find("0").GetComponent<TextMesh>().text = "8";
                m_bgList[m_index - 1].transform.Find("2").GetComponent<TextMesh>().text = "8";
            }
            // Cards whose sprite is still enabled were not picked, and they are hidden now that
            // all targets are filled.
            for (int i = 0; i < m_choiceList.Count; i ++)
            {
                if (m_choiceList[i].GetComponent<SpriteRenderer>().enabled)
                {
                    m_choiceList[i].gameObject.SetActive(false);
                }
            }
            // These are the column x values for each layout. They must equal the prefab's
            // localPosition.x exactly, because they are matched with ==.
            float m_tempA = 0;
            float m_tempB = 0;
            float m_tempC = 0;
            if ((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0))
            {
                m_tempA = 3.6f;
                m_tempB = 4.8f;
                m_tempC = 6.0f;
            }
            else if ((m_currentLevel == 1) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 1))
            {
                m_tempA = 5.4f;
                m_tempB = 6.6f;
                m_tempC = 8.5f;
            }
            // This orders the first candidate's slots left to right, mirroring m_expressionList.
            for (int i = 0; i < 3; i ++)
            {
                if (m_tempList[0].transform.Find("Right/Num" + i.ToString()).localPosition.x == m_tempA)
                {
                    m_tempExpressionList.Add(m_tempList[0].transform.Find("Right/Num" + i.ToString()).gameObject);
                }
            }
            for (int i = 0; i < 3; i ++)
            {
                if (m_tempList[0].transform.Find("Right/Num" + i.ToString()).localPosition.x == m_tempB)
                {
                    m_tempExpressionList.Add(m_tempList[0].transform.Find("Right/Num" + i.ToString()).gameObject);
                }
            }
            for (int i = 0; i < 3; i ++)
            {
                if (m_tempList[0].transform.Find("Right/Num" + i.ToString()).localPosition.x == m_tempC)
                {
                    m_tempExpressionList.Add(m_tempList[0].transform.Find("Right/Num" + i.ToString()).gameObject);
                }
            }
            // Each flag marks one column whose texts match the chosen candidate.
            bool m_bool0 = false;
            bool m_bool1 = false;
            bool m_bool2 = false;
            string m_str0 = string.Empty;
            string m_strTmp0 = string.Empty;
            string m_str10 = string.Empty;
            string m_str20 = string.Empty;
            string m_strTmp10 = string.Empty;
            string m_strTmp20 = string.Empty;
            if ((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0))
            {
                // m_expressionList holds the pupil's right row in column order, as built by
                // BuildSectionUI.
                m_str0 = m_expressionList[0].GetComponent<TextMesh>().text;
                m_str10 = m_expressionList[1].GetComponent<TextMesh>().text;
                m_str20 = m_expressionList[2].GetComponent<TextMesh>().text;
            }
            string m_str1 = m_expressionList[0].transform.Find("0").GetComponent<TextMesh>().text;
            string m_str2 = m_expressionList[0].transform.Find("2").GetComponent<TextMesh>().text;
            string m_str11 = m_expressionList[1].transform.Find("0").GetComponent<TextMesh>().text;
            string m_str12 = m_expressionList[1].transform.Find("2").GetComponent<TextMesh>().text;
            string m_str21 = m_expressionList[2].transform.Find("0").GetComponent<TextMesh>().text;
            string m_str22 = m_expressionList[2].transform.Find("2").GetComponent<TextMesh>().text;
            if ((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0))
            {
                m_strTmp0 = m_tempExpressionList[0].GetComponent<TextMesh>().text;
                m_strTmp10 = m_tempExpressionList[1].GetComponent<TextMesh>().text;
                m_strTmp20 = m_tempExpressionList[2].GetComponent<TextMesh>().text;
            }
            string m_strTmp1 = m_tempExpressionList[0].transform.Find("0").GetComponent<TextMesh>().text;
            string m_strTmp2 = m_tempExpressionList[0].transform.Find("2").GetComponent<TextMesh>().text;
            string m_strTmp11 = m_tempExpressionList[1].transform.Find("0").GetComponent<TextMesh>().text;
            string m_strTmp12 = m_tempExpressionList[1].transform.Find("2").GetComponent<TextMesh>().text;
            string m_strTmp21 = m_tempExpressionList[2].transform.Find("0").GetComponent<TextMesh>().text;
            string m_strTmp22 = m_tempExpressionList[2].transform.Find("2").GetComponent<TextMesh>().text;
            
            // A pupil's row passes if it equals either candidate. Example on layout 0: if the two
            // highlighted columns show 2/3 and 5 after building, placing 2/3 then 5, or 5 then
            // 2/3, passes. Any other pair fails and is judged against the other candidate.
            GameObject m_temp = null;
            // If the pupil's row differs from the first candidate, the two candidates swap places
            // in m_tempList, so tempList[0] is the second candidate. Its column list is then
            // rebuilt from it.
            if (m_str0 == m_strTmp0 && m_str1 == m_strTmp1 && m_str2 == m_strTmp2 && m_str10 == m_strTmp10 && m_str11 == m_strTmp11 && m_str12 == m_strTmp12 && m_str20 == m_strTmp20 && m_str21 == m_strTmp21 && m_str22 == m_strTmp22)
            {
                // do nothing...
            }
            else
            {
                m_temp = m_tempList[0];
                m_tempList[0] = m_tempList[1];
                m_tempList[1] = m_temp;
                // The 0.3 s pause comes before the column list is rebuilt from the other
                // candidate.
                yield return new WaitForSeconds(0.3f);
                m_tempExpressionList.Clear();
                for (int i = 0; i < 3; i ++)
                {
                    if (m_tempList[0].transform.Find("Right/Num" + i.ToString()).localPosition.x == m_tempA)
                    {
                        m_tempExpressionList.Add(m_tempList[0].transform.Find("Right/Num" + i.ToString()).gameObject);
                    }
                }
                for (int i = 0; i < 3; i ++)
                {
                    if (m_tempList[0].transform.Find("Right/Num" + i.ToString()).localPosition.x == m_tempB)
                    {
                        m_tempExpressionList.Add(m_tempList[0].transform.Find("Right/Num" + i.ToString()).gameObject);
                    }
                }
                for (int i = 0; i < 3; i ++)
                {
                    if (m_tempList[0].transform.Find("Right/Num" + i.ToString()).localPosition.x == m_tempC)
                    {
                        m_tempExpressionList.Add(m_tempList[0].transform.Find("Right/Num" + i.ToString()).gameObject);
                    }
                }
            }
            // The arrow fades in and both candidate rows appear together.
            iTween.ColorTo(m_arrow, iTween.Hash("a", 1, "time", 0.5f));
            for (int i = 0; i < m_tempList.Count; i ++)
            {
                m_tempList[i].gameObject.SetActive(true);
            }
            // Each column is compared with the candidate now in tempList[0]. The plain-number text
            // is compared only in layout 0; in layout 1 those strings stay empty on both sides.
            if ((m_currentLevel == 0) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 0))
            {
                // The candidate strings are read again because m_tempExpressionList may now point
                // at the second candidate.
                m_strTmp0 = m_tempExpressionList[0].GetComponent<TextMesh>().text;
                m_strTmp10 = m_tempExpressionList[1].GetComponent<TextMesh>().text;
                m_strTmp20 = m_tempExpressionList[2].GetComponent<TextMesh>().text;
            }
            m_strTmp1 = m_tempExpressionList[0].transform.Find("0").GetComponent<TextMesh>().text;
            m_strTmp2 = m_tempExpressionList[0].transform.Find("2").GetComponent<TextMesh>().text;
            m_strTmp11 = m_tempExpressionList[1].transform.Find("0").GetComponent<TextMesh>().text;
            m_strTmp12 = m_tempExpressionList[1].transform.Find("2").GetComponent<TextMesh>().text;
            m_strTmp21 = m_tempExpressionList[2].transform.Find("0").GetComponent<TextMesh>().text;
            m_strTmp22 = m_tempExpressionList[2].transform.Find("2").GetComponent<TextMesh>().text;
            // A column matches when its plain text, numerator and denominator all equal the
            // candidate's.
            if (m_str0 == m_strTmp0 && m_str1 == m_strTmp1 && m_str2 == m_strTmp2)
            {
                m_bool0 = true;
            }
            if (m_str10 == m_strTmp10 && m_str11 == m_strTmp11 && m_str12 == m_strTmp12)
            {
                m_bool1 = true;
            }
            if (m_str20 == m_strTmp20 && m_str21 == m_strTmp21 && m_str22 == m_strTmp22)
            {
                m_bool2 = true;
            }
            yield return new WaitForSeconds(0.5f);
            // In layout 1 m_expression is pointed at the lv2 expression so the moves below target
            // it. NewTest then destroys the same object twice, which is ignored.
            if ((m_currentLevel == 1) || (m_currentLevel == 4 && m_randomLv4[m_currentTest]%4 == 1))
            {
                m_expression = m_expressionlv2;
            }
            // The chosen candidate rises 1.2 above the expression, then settles onto it.
            iTween.MoveTo(m_tempList[0],iTween.Hash("position", m_expression.transform.position + new Vector3(0,1.2f,0), "time", 0.8f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.81f);
            if (m_bool0 && m_bool1 && m_bool2)
            {
                // On a match the candidate settles onto the expression and the round counts as
                // correct.
                iTween.MoveTo(m_tempList[0],iTween.Hash("position", m_expression.transform.position, "time", 0.5f, "EaseType", "linear"));
                yield return new WaitForSeconds(0.5f);
                m_currentTestIsCorrect = true;
                Finish();
            }
            else
            {
                iTween.MoveTo(m_tempList[0],iTween.Hash("position", m_expression.transform.position, "time", 0.5f, "EaseType", "linear"));
                // The columns are checked right to left, so the beacon ends at the leftmost wrong
                // column. Plain numbers fall to y = -5.5 and fractions to -5.2.
                if (!m_bool2)
                {
                    // The Bg is reparented to the Left object so the highlight stays in place
                    // while the slot falls.
                    m_expressionList[2].transform.Find("Bg").SetParent(m_expression.transform.Find("Left"));
                    if (m_expressionList[2].GetComponent<TextMesh>().text == string.Empty)
                    {
                        iTween.MoveTo(m_expressionList[2].gameObject, iTween.Hash("y", -5.2f, "time", 1, "EaseType", "linear"));
                    }
                    else
                    {
                        iTween.MoveTo(m_expressionList[2].gameObject, iTween.Hash("y", -5.5f, "time", 1, "EaseType", "linear"));
                    }
                    p_beaconMiddle.transform.position = new Vector3(m_expressionList[2].transform.position.x + 0.25f,0,0);
                }
                if (!m_bool1)
                {
                    m_expressionList[1].transform.Find("Bg").SetParent(m_expression.transform.Find("Left"));
                    if (m_expressionList[1].GetComponent<TextMesh>().text == string.Empty)
                    {
                        iTween.MoveTo(m_expressionList[1].gameObject, iTween.Hash("y", -5.2f, "time", 1, "EaseType", "linear"));
                    }
                    else
                    {
                        iTween.MoveTo(m_expressionList[1].gameObject, iTween.Hash("y", -5.5f, "time", 1, "EaseType", "linear"));
                    }
                    p_beaconMiddle.transform.position = new Vector3(m_expressionList[1].transform.position.x + 0.25f,0,0);
                }
                if (!m_bool0)
                {
                    m_expressionList[0].transform.Find("Bg").SetParent(m_expression.transform.Find("Left"));
                    if (m_expressionList[0].GetComponent<TextMesh>().text == string.Empty)
                    {
                        iTween.MoveTo(m_expressionList[0].gameObject, iTween.Hash("y", -5.2f, "time", 1, "EaseType", "linear"));
                    }
                    else
                    {
                        iTween.MoveTo(m_expressionList[0].gameObject, iTween.Hash("y", -5.5f, "time", 1, "EaseType", "linear"));
                    }
                    p_beaconMiddle.transform.position = new Vector3(m_expressionList[0].transform.position.x + 0.25f,0,0);
                }
                // The one-second wait covers the 1 s falls before Finish reports the failure.
                yield return new WaitForSeconds(1.0f);
                m_currentTestIsCorrect = false;
                Finish();
            }
        }
    }
}
