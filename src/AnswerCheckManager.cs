/*
 * Runs one section of a multiplication and division puzzle. For each of six generated problems it
 * shows a top equation whose first number is lifted away, plus four candidate expressions in
 * holes, and the player picks the hole whose hidden value fills the gap. Start loads prefabs and
 * generates every problem's numbers and hole order up front, then BuildSectionUI clones templates
 * and lays out the current problem. A click goes through MouseActions to the SubmitAnswer
 * coroutine, which animates the other holes away and flies the chosen value to the gap;
 * SubmitAnswer1 then checks it, and Passtrouble or Failing calls Finish. NewTest destroys the
 * built objects and rebuilds them from m_currentTest, while m_duringAnimation blocks input during
 * animations.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Relies on members inherited from SectionManager: p_assetBundle, p_player, the beacons, p_redo,
/// p_statusBar, p_blocked, and its progress and status-bar methods.
/// </summary>
public class AnswerCheckManager : SectionManager
{
    /// <summary>
    /// Scene instances created by BuildSectionUI. Most sit offscreen at (100,100) and serve as
    /// templates for Instantiate, and NewTest destroys each one before rebuilding.
    /// </summary>
    private GameObject m_bj;
    private GameObject m_hole;
    private GameObject m_bigborder;
    private GameObject m_smallborder;
    private GameObject m_symbol;
    private GameObject m_emptynumber;
    private GameObject m_entitynumber;
    private GameObject m_empty;
    private GameObject m_bj_border;
    private GameObject m_text;
    private GameObject m_hammer;
    /// <summary>
    /// Root of the top equation; its child 0 is the number that MoveOneNumber lifts away.
    /// </summary>
    private GameObject m_top;
    /// <summary>
    /// Digit group for the chosen value, created in SubmitAnswer and then moved to the gap.
    /// </summary>
    private GameObject m_answer;
    /// <summary>
    /// Outline copy of the lifted number, left at its old spot as the target slot for the answer.
    /// </summary>
    private GameObject m_empty2;
    private bool m_click;
    /// <summary>
    /// Hole currently pressed or hovered. On tablets the release must land on this same object to
    /// submit.
    /// </summary>
    private GameObject m_obj;
    /// <summary>
    /// Index into the per-problem lists. Finish increments it only on a correct answer, so a failed
    /// or redone problem is rebuilt with the same index.
    /// </summary>
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions ignores all input. It is set when a hole is submitted or the top
    /// number starts moving, and cleared by CanClick and NewTest.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;

    private GameObject m_bjPrefabs;
    private GameObject m_holePrefabs;
    private GameObject m_bigborderPrefabs;
    private GameObject m_smallborderPrefabs;
    private GameObject m_symbolPrefabs;
    private GameObject m_emptynumberPrefabs;
    private GameObject m_entitynumberPrefabs;
    private GameObject m_emptyPrefabs;
    private GameObject m_bj_borderPrefabs;
    private GameObject m_textPrefabs;
    private GameObject m_hammerPrefabs;

    /// <summary>
    /// The four hole instances in creation order. Index c matches the candidate that
    /// AnswerAlternative built with that c, and the answer checks depend on this.
    /// </summary>
    private List<GameObject> m_listhole = new List<GameObject>();
    /// <summary>
    /// The same hole objects reordered by the current permutation; used only for placement.
    /// </summary>
    private List<GameObject> m_listholeRangposition = new List<GameObject>();
    private List<GameObject> m_listhammer = new List<GameObject>();
    /// <summary>
    /// Digit templates indexed by digit value, so m_listnumber[d] draws digit d wherever the code
    /// splits a number.
    /// </summary>
    private List<GameObject> m_listnumber = new List<GameObject>();
    /// <summary>
    /// Symbol templates. Index 3 makes AnswerAlternative divide, index 2 makes it multiply, and
    /// index 4 stands before the result in the top equation.
    /// </summary>
    private List<GameObject> m_listsymbol = new List<GameObject>();
    private List<GameObject> m_listemptynumber = new List<GameObject>();
    private List<GameObject> m_listanswerAtlerRsult = new List<GameObject>();

    private int m_multiplier1;//乘数1
    private int m_multiplier2;//乘数2
    private int m_product;//乘积

    /// <summary>
    /// Parallel per-problem lists, generated once in InitGameVariables. The division lists reuse
    /// the same triple: dividend = product, divisor = first factor, quotient = second factor.
    /// </summary>
    private List<int> m_listmultiplier1 = new List<int>();//乘数列表
    private List<int> m_listmultiplier2 = new List<int>();//乘数列表
    private List<int> m_listmultresult = new List<int>();//乘积列表

    private int m_holeIndex0;
    private int m_holeIndex1;
    private int m_holeIndex2;
    private int m_holeIndex3;
    /// <summary>
    /// Four entries per problem, forming a permutation of 0 to 3 stored at offset m_currentTest *
    /// 4. It is distinct from m_listhole.
    /// </summary>
    private List<int> m_listHole = new List<int>();

    private List<int> m_listdividend = new List<int>();//被除数
    private List<int> m_listdivisior = new List<int>();//除数
    private List<int> m_listdivireult = new List<int>();//商

    /// <summary>
    /// Width of one outline digit sprite. All horizontal spacing is measured in multiples of it, so
    /// it must be set before any equation is built.
    /// </summary>
    private float m_numberlength;

    /// <summary>
    /// Number of problems generated, and the denominator of section progress.
    /// </summary>
    private int m_maxTest = 6;

    /// <summary>
    /// The order matters: prefabs must be loaded before BuildSectionUI clones them, problems must
    /// exist before the equation is built, and InitAllfont edits the text prefab before it is
    /// copied.
    /// </summary>
    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        InitAllfont();
        BuildSectionUI();
    }

    // Update is called once per frame 
    void Update()
    {
    }

    /// <summary>
    /// Only fetches prefab assets from the inherited bundle by name; nothing is instantiated here.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section3_bj");
        m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_text");
        m_holePrefabs = p_assetBundle.LoadAsset<GameObject>("section3_hole");
        m_bigborderPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_bigborder");
        m_smallborderPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_smallborder");
        m_symbolPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_symbol");
        m_emptynumberPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_emptynumber");
        m_entitynumberPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_entitynumber");
        m_emptyPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_empty");
        m_bj_borderPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_bj_border");
        m_hammerPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_hammer");
    }

    /// <summary>
    /// Generates all m_maxTest problems at once, so NewTest, which only rebuilds the scene, replays
    /// the same numbers for the same index. Random.Range with ints excludes its maximum, so the
    /// first factor is 1 to 9, the second is 2 to 9, and products lie in 2 to 81.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        for (int i = 0; i < m_maxTest; i++)
        {
            m_multiplier1 = Random.Range(1, 10);
            m_listmultiplier1.Add(m_multiplier1);
            m_multiplier2 = Random.Range(2, 10);
            m_listmultiplier2.Add(m_multiplier2);
            m_product = m_multiplier1 * m_multiplier2;
            m_listmultresult.Add(m_product);

            m_listdividend.Add(m_product);
            m_listdivisior.Add(m_multiplier1);
            m_listdivireult.Add(m_multiplier2);

            // Rejection sampling: all four indices are redrawn until they are pairwise distinct,
            // which yields a random permutation of 0 to 3, such as 2, 0, 3, 1.
            do
            {
                m_holeIndex0 = Random.Range(0, 4);
                m_holeIndex1 = Random.Range(0, 4);
                m_holeIndex2 = Random.Range(0, 4);
                m_holeIndex3 = Random.Range(0, 4);
            } while (m_holeIndex0 == m_holeIndex1 || m_holeIndex0 == m_holeIndex2 || m_holeIndex0 == m_holeIndex3
                    || m_holeIndex1 == m_holeIndex2 || m_holeIndex1 == m_holeIndex3 || m_holeIndex2 == m_holeIndex3);
            m_listHole.Add(m_holeIndex0);
            m_listHole.Add(m_holeIndex1);
            m_listHole.Add(m_holeIndex2);
            m_listHole.Add(m_holeIndex3);
        }
    }

    /// <summary>
    /// Appends children in hierarchy order; callers then index the resulting digit lists by digit
    /// value.
    /// </summary>
    private void Extract(GameObject obj, List<GameObject> list)//提取主体对象的子对象并添加到list集合中
    {
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            list.Add(obj.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Builds first factor, symbol 2, second factor, symbol 4 and the product as children of m_top.
    /// It also places an outline of the first factor in m_empty2, so lifting child 0 leaves that
    /// outline as the gap to fill.
    /// </summary>
    private void InitTopicMul()//创建并添加上方乘法算式到list集合中
    {
        GameObject obj1 = Instantiate(m_listnumber[m_listmultiplier1[m_currentTest]].gameObject);
        m_empty2 = Instantiate(m_empty, new Vector2(0, 0), Quaternion.Euler(0, 0, 0));
        GameObject obj3 = Instantiate(m_listemptynumber[m_listmultiplier1[m_currentTest]].gameObject);
        obj3.transform.parent = m_empty2.transform;
        m_empty2.name = "empty2";
        GameObject obj4 = Instantiate(m_listnumber[m_listmultiplier2[m_currentTest]].gameObject);
        GameObject obj5 = Instantiate(m_empty);
        obj5.transform.position = new Vector2(0, 0);
        // Splits the product into tens and ones. For example, 56 gives ten 5 and one 6 with two
        // digit objects, while 8 gives a single digit.
        int ten = m_listmultresult[m_currentTest] / 10;
        int one = m_listmultresult[m_currentTest] % 10;
        if (ten > 0)
        {
            GameObject objten = Instantiate(m_listnumber[ten].gameObject);
            GameObject objone = Instantiate(m_listnumber[one].gameObject);
            objone.transform.position = new Vector2(objten.transform.position.x + m_numberlength + 0.2f, objten.transform.position.y);
            objten.transform.parent = obj5.transform;
            objone.transform.parent = obj5.transform;
        }
        else
        {
            GameObject objone = Instantiate(m_listnumber[one].gameObject);
            objone.transform.parent = obj5.transform;
        }
        GameObject obj6 = Instantiate(m_listsymbol[2].gameObject);
        GameObject obj7 = Instantiate(m_listsymbol[4].gameObject);

        m_top = Instantiate(m_empty, new Vector2(0, 0), Quaternion.Euler(0, 0, 0));
        m_top.name = "top";

        obj1.transform.parent = m_top.transform;
        obj6.transform.parent = m_top.transform;
        obj4.transform.parent = m_top.transform;
        obj7.transform.parent = m_top.transform;
        obj5.transform.parent = m_top.transform;

        // Uses a fixed stride of m_numberlength + 0.5 per child, starting at x = -3 on y = 4. The
        // product is the last child, so its second digit never overlaps a following child.
        for (int i = 0; i < m_top.transform.childCount; i++)
        {
            m_top.transform.GetChild(i).transform.position = new Vector2(-3 + (0.5f + m_numberlength) * i, 4);
        }

        // The outline sits exactly where the first number starts, so it becomes visible when
        // MoveOneNumber lifts that number.
        m_empty2.transform.position = m_top.transform.GetChild(0).transform.position;

        // The candidates in holes 0 to 3 evaluate to product, first factor, second factor and
        // product times first factor. For 3 and 4 that gives 12, 3, 4 and 36, and hole 1 (value 3)
        // is the one SubmitAnswer1 accepts here.
        AnswerAlternative(m_listmultiplier1[m_currentTest], m_listsymbol[2], m_listmultiplier2[m_currentTest], m_listhole[0].transform.position, 0);//创建并添加下方算式一
        AnswerAlternative(m_listmultresult[m_currentTest], m_listsymbol[3], m_listmultiplier2[m_currentTest], m_listhole[1].transform.position, 1);//创建并添加下方算式二
        AnswerAlternative(m_listmultresult[m_currentTest], m_listsymbol[3], m_listmultiplier1[m_currentTest], m_listhole[2].transform.position, 2);//创建并添加下方算式三
        AnswerAlternative(m_listmultresult[m_currentTest], m_listsymbol[2], m_listmultiplier1[m_currentTest], m_listhole[3].transform.position, 3);//创建并添加下方算式四
    }

    /// <summary>
    /// Same structure as InitTopicMul, for dividend, symbol 3, divisor, symbol 4 and quotient. The
    /// dividend is the lifted child 0 and may have two digits, in which case m_empty2 gets two
    /// outline digits.
    /// </summary>
    private void InitTopicDiv()//创建并添加上方除法算式到list集合中
    {
        GameObject obj1 = Instantiate(m_empty, new Vector2(0, 0), Quaternion.Euler(0, 0, 0));
        int ten = m_listdividend[m_currentTest] / 10;
        int one = m_listdividend[m_currentTest] % 10;
        if (ten > 0)
        {
            GameObject objten = Instantiate(m_listnumber[ten].gameObject);
            GameObject objone = Instantiate(m_listnumber[one].gameObject);
            objone.transform.position = new Vector2(objten.transform.position.x + m_numberlength + 0.2f, objten.transform.position.y);
            objten.transform.parent = obj1.transform;
            objone.transform.parent = obj1.transform;
        }
        else
        {
            GameObject objone = Instantiate(m_listnumber[one].gameObject);
            objone.transform.parent = obj1.transform;
        }

        m_empty2 = Instantiate(m_empty, new Vector2(0, 0), Quaternion.Euler(0, 0, 0));
        m_empty2.name = "empty2";
        if (ten > 0)
        {
            GameObject objten = Instantiate(m_listemptynumber[ten].gameObject);
            GameObject objone = Instantiate(m_listemptynumber[one].gameObject);
            objone.transform.position = new Vector2(objten.transform.position.x + m_numberlength + 0.2f, objten.transform.position.y);
            objten.transform.parent = m_empty2.transform;
            objone.transform.parent = m_empty2.transform;
        }
        else
        {
            GameObject objone = Instantiate(m_listemptynumber[one].gameObject);
            objone.transform.parent = m_empty2.transform;
        }

        GameObject obj4 = Instantiate(m_listsymbol[3].gameObject);
        GameObject obj5 = Instantiate(m_listnumber[m_listdivisior[m_currentTest]].gameObject);
        GameObject obj6 = Instantiate(m_listsymbol[4].gameObject);
        GameObject obj7 = Instantiate(m_listnumber[m_listdivireult[m_currentTest]].gameObject);

        m_top = Instantiate(m_empty, new Vector2(0, 0), Quaternion.Euler(0, 0, 0));
        m_top.name = "top";

        obj1.transform.parent = m_top.transform;
        obj4.transform.parent = m_top.transform;
        obj5.transform.parent = m_top.transform;
        obj6.transform.parent = m_top.transform;
        obj7.transform.parent = m_top.transform;

        m_top.transform.GetChild(0).transform.position = new Vector2(-3, 4);
        // Each child starts after the previous one. A digit group with n children advances n *
        // m_numberlength + 0.5, and a childless sprite advances m_numberlength + 0.5. For example,
        // dividend 24 at x = -3 puts the symbol at -3 + 2 * m_numberlength + 0.5.
        for (int i = 1; i < m_top.transform.childCount; i++)
        {
            if (m_top.transform.GetChild(i - 1).transform.childCount > 0)
            {
                m_top.transform.GetChild(i).transform.position = new
                    Vector2(m_top.transform.GetChild(i - 1).transform.position.x - m_numberlength + m_top.transform.GetChild(i - 1).childCount
                    * (m_numberlength) + m_numberlength + 0.5f, m_top.transform.GetChild(0).transform.position.y);
            }
            else
            {
                m_top.transform.GetChild(i).transform.position = new Vector2(m_top.transform.GetChild(i - 1).transform.position.x + m_top.transform.GetChild(i - 1).childCount
                    * (m_numberlength) + m_numberlength + 0.5f, m_top.transform.GetChild(0).transform.position.y);
            }
        }
        m_empty2.transform.position = m_top.transform.GetChild(0).transform.position;

        // These are the same four candidates as for multiplication. Here hole 0 (first factor
        // times second factor) equals the dividend and is the accepted one.
        AnswerAlternative(m_listmultiplier1[m_currentTest], m_listsymbol[2], m_listmultiplier2[m_currentTest], m_listhole[0].transform.position, 0);//创建并添加下方算式一
        AnswerAlternative(m_listmultresult[m_currentTest], m_listsymbol[3], m_listmultiplier2[m_currentTest], m_listhole[1].transform.position, 1);//创建并添加下方算式二
        AnswerAlternative(m_listmultresult[m_currentTest], m_listsymbol[3], m_listmultiplier1[m_currentTest], m_listhole[2].transform.position, 2);//创建并添加下方算式三
        AnswerAlternative(m_listmultresult[m_currentTest], m_listsymbol[2], m_listmultiplier1[m_currentTest], m_listhole[3].transform.position, 3);//创建并添加下方算式四
    }

    private void InitHole()//创建并添加四个空槽到list集合中,并根据位置布局摆放这四个空槽
    {
        for (int i = 0; i < 4; i++)
        {
            GameObject hole = Instantiate(m_hole);
            m_listhole.Add(hole);
        }

        for (int i = 0; i < m_listhole.Count; i++)
        {
            // Default slots are x = -5.9, -1.9, 2.1 and 6.1 at y = -3.3; RangePositon later
            // reassigns them.
            m_listhole[i].transform.position = new Vector2(-5.9f + 4 * i, -3.3f);
        }
    }

    /// <summary>
    /// Moves the hole whose index is entry i of the current permutation into slot i, so the
    /// accepted candidate lands in a varying slot. For example, permutation 2, 0, 3, 1 puts hole 2
    /// leftmost. Holes keep their m_listhole index, which the answer checks rely on.
    /// </summary>
    private void RangePositon()//混淆算式答案路径
    {
        for (int i = 0; i < m_listhole.Count; i++)
        {
            m_listholeRangposition.Add(m_listhole[m_listHole[m_currentTest * 4 + i]].gameObject);
        }

        for (int i = 0; i < m_listholeRangposition.Count; i++)
        {
            m_listholeRangposition[i].transform.position = new Vector2(-5.9f + 4 * i, -3.3f);
        }
    }

    /// <summary>
    /// Builds the candidate expression "a operator b" for hole c: a digit group, an operator copy,
    /// digit b and a hidden TextMesh holding the evaluated result, all at half scale. Concealhile,
    /// SubmitAnswer and SubmitAnswer1 rely on the child order (0 digits, 1 operator, 2 b, 3 text).
    /// The container becomes the hole's child 0 because it is attached before the hammers.
    /// </summary>
    private void AnswerAlternative(int a, GameObject obj1, int b, Vector2 vec, int c)
    {
        GameObject obj = Instantiate(m_empty, new Vector2(0, 0), Quaternion.Euler(0, 0, 0));
        int ten = a / 10;
        int one = a % 10;
        if (ten > 0)
        {
            GameObject objten = Instantiate(m_listnumber[ten].gameObject);
            GameObject objone = Instantiate(m_listnumber[one].gameObject);
            objone.transform.position = new Vector2(objten.transform.position.x + m_numberlength + 0.2f, objten.transform.position.y);
            objten.transform.parent = obj.transform;
            objone.transform.parent = obj.transform;
        }
        else
        {
            GameObject objone = Instantiate(m_listnumber[one].gameObject, new Vector2(0, 0), Quaternion.Euler(0, 0, 0));
            objone.transform.parent = obj.transform;
        }

        GameObject obj2 = Instantiate(obj1, new Vector2(0, 0), Quaternion.Euler(0, 0, 0));
        GameObject obj3 = Instantiate(m_listnumber[b].gameObject, new Vector2(0, 0), Quaternion.Euler(0, 0, 0));
        GameObject obj4 = Instantiate(m_text, new Vector2(0, 0), Quaternion.Euler(0, 0, 0));
        // The text only carries the value for comparison and parsing; its renderer is off, so it
        // never shows.
        obj4.GetComponent<MeshRenderer>().enabled = false;
        // Chooses the operation by comparing the passed reference with template symbol 3, not with
        // the clone. The float result is written as text, so 12 / 4 gives "3" and 12 * 3 gives
        // "36".
        if (obj1 == m_listsymbol[3])
        {
            obj4.GetComponent<TextMesh>().text = (float)a / (float)b + string.Empty;
        }
        else
        {
            obj4.GetComponent<TextMesh>().text = (float)a * (float)b + string.Empty;
        }

        GameObject obj5 = Instantiate(m_empty, new Vector2(vec.x - 1.4f, vec.y + 0.85f), Quaternion.Euler(0, 0, 0));
        obj5.name = "obj2";
        obj.transform.parent = obj5.transform;
        obj2.transform.parent = obj5.transform;
        obj3.transform.parent = obj5.transform;
        // A two-digit first operand starts half a digit width left of vec; a one-digit operand
        // starts at vec.
        if (obj5.transform.GetChild(0).transform.childCount > 1)
        {
            obj5.transform.GetChild(0).transform.position = new Vector2(vec.x - m_numberlength / 2, vec.y);
        }
        else
        {
            obj5.transform.GetChild(0).transform.position = vec;
        }
        // Uses the same advance rule as the division equation's layout loop.
        for (int i = 1; i < obj5.transform.childCount; i++)
        {
            if (obj5.transform.GetChild(i - 1).transform.childCount > 0)
            {
                obj5.transform.GetChild(i).transform.position = new
                    Vector2(obj5.transform.GetChild(i - 1).transform.position.x - m_numberlength + obj5.transform.GetChild(i - 1).childCount
                    * (m_numberlength) + m_numberlength + 0.5f, obj5.transform.GetChild(0).transform.position.y);
            }
            else
            {
                obj5.transform.GetChild(i).transform.position = new Vector2(obj5.transform.GetChild(i - 1).transform.position.x + obj5.transform.GetChild(i - 1).childCount
                    * (m_numberlength) + m_numberlength + 0.5f, obj5.transform.GetChild(0).transform.position.y);
            }
        }

        // The text is attached after layout so the spacing loop does not move it; it still ends up
        // at child index 3.
        obj4.transform.parent = obj5.transform;
        obj5.transform.localScale = new Vector2(0.5f, 0.5f);
        obj5.transform.parent = m_listhole[c].transform;
    }

    /// <summary>
    /// Compares the hidden results pairwise in order (0 against 1 to 3, 1 against 2 to 3, 2 against
    /// 3) and deactivates the later hole of any equal pair. For 3 * 3, holes 1 and 2 are both 3, so
    /// hole 2 is hidden. For 1 * 5, holes 2 and 3 both equal hole 0's 5 and are both hidden. It
    /// must run after the candidates exist.
    /// </summary>
    private void Concealhile()//根据数值相符,隐藏空槽
    {
        for (int i = 1; i < m_listhole.Count; i++)
        {
            if (m_listhole[0].transform.GetChild(0).GetChild(3).GetComponent<TextMesh>().text
                == m_listhole[i].transform.GetChild(0).GetChild(3).GetComponent<TextMesh>().text)
            {
                m_listhole[i].SetActive(false);
            }
        }

        for (int i = 2; i < m_listhole.Count; i++)
        {
            if (i != 1)
            {
                if (m_listhole[1].transform.GetChild(0).GetChild(3).GetComponent<TextMesh>().text
                == m_listhole[i].transform.GetChild(0).GetChild(3).GetComponent<TextMesh>().text)
                {
                    m_listhole[i].SetActive(false);
                }
            }
        }

        for (int i = 3; i < m_listhole.Count; i++)
        {
            if (i != 2)
            {
                if (m_listhole[2].transform.GetChild(0).GetChild(3).GetComponent<TextMesh>().text
                == m_listhole[i].transform.GetChild(0).GetChild(3).GetComponent<TextMesh>().text)
                {
                    m_listhole[i].SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Lifts the first number 5 units at speed 4 (about 1.25 s), keeping input blocked until
    /// CanClick runs on completion. A two-digit gap gets the big border shifted 0.45 to the right;
    /// otherwise the small border sits on the gap.
    /// </summary>
    private void MoveOneNumber()//移动列式的第一个数字
    {
        m_duringAnimation = true;
        iTween.MoveTo(m_top.transform.GetChild(0).gameObject, iTween.Hash("y", m_top.transform.GetChild(0).transform.position.y + 5, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "CanClick", "oncompletetarget", gameObject));
        if (m_empty2.transform.childCount > 1)
        {
            m_bigborder.transform.position = new Vector2(m_empty2.transform.position.x + 0.45f, m_empty2.transform.position.y);
        }
        else if (m_empty2.transform.childCount <= 1)
        {
            m_smallborder.transform.position = m_empty2.transform.position;
        }
    }
    /// <summary>
    /// iTween calls this by name through the oncomplete of MoveOneNumber, so that string must match
    /// the method name.
    /// </summary>
    private void CanClick()
    {
        m_duringAnimation = false;
    }

    protected override void BuildSectionUI()
    {
        p_beaconLeft.transform.position = new Vector2(-12, 0);
        p_player.transform.position = new Vector2(-9, -3.8f);

        // This instance only supplies its sprite to the scene object named Background; the
        // instance itself stays offscreen.
        m_bj = Instantiate(m_bjPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;

        m_bj_border = Instantiate(m_bj_borderPrefabs, new Vector2(0, 5.63f), Quaternion.Euler(0, 0, 0));

        
        // Templates are placed offscreen at (100,100) and cloned later by the equation, hole and
        // answer builders.
        m_text = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_hole = Instantiate(m_holePrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_bigborder = Instantiate(m_bigborderPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_smallborder = Instantiate(m_smallborderPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_symbol = Instantiate(m_symbolPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_emptynumber = Instantiate(m_emptynumberPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_entitynumber = Instantiate(m_entitynumberPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_empty = Instantiate(m_emptyPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_hammer = Instantiate(m_hammerPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        InitHole();
        Extract(m_emptynumber, m_listemptynumber);
        Extract(m_entitynumber, m_listnumber);
        Extract(m_symbol, m_listsymbol);
        // Must run after Extract and before any equation builder, since all of them space digits
        // by this width.
        m_numberlength = m_listemptynumber[0].GetComponent<SpriteRenderer>().bounds.size.x;

        // Level 0 is multiplication only and level 1 division only. Level 2 alternates, with
        // multiplication on even test indices, and level 3 alternates, with division on even
        // indices. SubmitAnswer1 repeats this mapping to pick its check, so the two must change
        // together.
        if (m_currentLevel == 0)
        {//乘数空乘积算式
            InitTopicMul();
        }
        else if (m_currentLevel == 1)
        {
            InitTopicDiv();
        }
        else if (m_currentLevel == 2)
        {
            if (m_currentTest % 2 == 0)
            {
                InitTopicMul();
            }
            else
            {
                InitTopicDiv();
            }
        }
        else if (m_currentLevel == 3)
        {
            if (m_currentTest % 2 == 0)
            {
                InitTopicDiv();
            }
            else
            {
                InitTopicMul();
            }
        }
        // RangePositon and Concealhile need the candidates to be attached to the holes already.
        RangePositon();
        MoveOneNumber();
        Concealhile();
        // Hammers are added after the candidates, so each becomes its hole's child 1, which
        // SubmitAnswer animates. Zero scale keeps them invisible until then.
        for (int i = 0; i < 4; i++)
        {
            GameObject hammer = Instantiate(m_hammer);
            hammer.transform.parent = m_listhole[i].transform;
            hammer.transform.position = new Vector2(m_listhole[i].transform.position.x + 1.07f, m_listhole[i].transform.position.y + 1.6f);
            hammer.transform.rotation = Quaternion.Euler(0, 0, -30);
            hammer.transform.localScale = new Vector3(0, 0, 0);
            m_listhammer.Add(hammer);
        }
    }

    /// <summary>
    /// Rebuilds the current problem without advancing m_currentTest, so the same numbers and hole
    /// order return.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Tablet flow: a press enlarges a hole to 0.8, releasing on the same hole submits it, and
    /// leaving it cancels. Holes are recognised by name characters 9 to 12, so a name starting with
    /// section3_hole gives "hole".
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        string n = sender.name.Substring(9, 4);
        if (n == "hole")
        {
            if (eventString == "down")
            {
                m_obj = sender;
                m_click = true;
                m_obj.transform.localScale = new Vector2(0.8f, 0.8f);
            }
            if (eventString == "up" && sender == m_obj)
            {
                m_duringAnimation = true;
                m_obj.transform.localScale = new Vector2(0.7f, 0.7f);
                // Disabling the collider stops repeat clicks and also excludes this hole from the
                // hammer animation in SubmitAnswer.
                m_obj.GetComponent<BoxCollider2D>().enabled = false;
                StartCoroutine(SubmitAnswer(m_obj));
            }
            if (eventString == "exit" && sender == m_obj)
            {
                m_click = false;
                m_obj.transform.localScale = new Vector2(0.7f, 0.7f);
                m_obj = null;
            }
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)//按键动作
    {
        // Drops every event while an animation runs, before the base class sees it.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
            ChangeiOSConfirmButton(false);
        }

        // Status bar objects get only the base handling.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
        if (ResourceManager.Instance.isTablet)
        {

            iOSMouseActions(sender, eventString);
        }
        else
        {
            // Desktop flow: hovering enlarges a hole and a single press submits it at once. Any
            // sender reaching this line needs a name of at least 13 characters, or Substring
            // throws.
            string n = sender.name.Substring(9, 4);
            if (n == "hole")
            {
                m_obj = sender;
                if (eventString == "enter")
                {
                    m_obj.transform.localScale = new Vector2(0.8f, 0.8f);
                }
                if (eventString == "down")
                {
                    m_duringAnimation = true;
                    m_obj.transform.localScale = new Vector2(0.7f, 0.7f);
                    m_obj.GetComponent<BoxCollider2D>().enabled = false;
                    StartCoroutine(SubmitAnswer(m_obj));
                }
                if (eventString == "exit")
                {
                    m_obj.transform.localScale = new Vector2(0.7f, 0.7f);
                }
            }
        }
    }

    /// <summary>
    /// Runs the animation and reveal for the chosen hole. Its collider is already off, so only the
    /// other enabled holes get hammers and shrink.
    /// </summary>
    IEnumerator SubmitAnswer(GameObject obj)
    {
        int entercount = 0;
        for (int i = 0; i < m_listhole.Count; i++)
        {
            if (m_listhole[i].GetComponent<BoxCollider2D>().enabled)
            {
                iTween.ScaleTo(m_listhole[i].transform.GetChild(1).gameObject, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.7f, "easetype", iTween.EaseType.easeOutBack));
                entercount++;
                yield return new WaitForSeconds(0.1f);
            }
        }
        // entercount is never reset, so the second wait counts both loops. With three other holes,
        // the first wait is 0.3 + 0.75 = 1.05 s and the second is 0.6 + 0.75 = 1.35 s.
        yield return new WaitForSeconds(entercount * 0.1f + 0.75f);

        for (int i = 0; i < m_listhole.Count; i++)
        {
            if (m_listhole[i].GetComponent<BoxCollider2D>().enabled)
            {
                // The hammer drops 0.5 and tilts to 15 degrees over 0.2 s, then its hole shrinks
                // to zero.
                iTween.MoveTo(m_listhole[i].transform.GetChild(1).gameObject, iTween.Hash("y", m_listhole[i].transform.GetChild(1).transform.position.y - 0.5f, "time", 0.2f, "easetype", iTween.EaseType.linear));
                iTween.RotateTo(m_listhole[i].transform.GetChild(1).gameObject, iTween.Hash("z", 15, "time", 0.2f, "easetype", iTween.EaseType.linear));
                entercount++;
                yield return new WaitForSeconds(0.2f);
                iTween.ScaleTo(m_listhole[i].gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.7f, "easetype", iTween.EaseType.easeOutBack));
                yield return new WaitForSeconds(0.1f);
            }
        }
        yield return new WaitForSeconds(entercount * 0.1f + 0.75f);

        // Hides every hole and its candidate, then shows only the chosen one again.
        for (int i = 0; i < m_listhole.Count; i++)
        {
            m_listhole[i].GetComponent<SpriteRenderer>().enabled = false;
            m_listhole[i].GetComponent<BoxCollider2D>().enabled = false;
            m_listhole[i].transform.GetChild(0).gameObject.SetActive(false);
        }

        obj.GetComponent<SpriteRenderer>().enabled = true;
        obj.transform.GetChild(0).gameObject.SetActive(true);

        // The hidden result text is parsed as an integer. Results reach up to 81 * 9 = 729, hence
        // the split into three digits.
        int answerNum = int.Parse(obj.transform.GetChild(0).GetChild(3).GetComponent<TextMesh>().text);

        // Splits the value into hundreds, tens and ones. For example, 216 gives 2, 1, 6 and 40
        // gives 0, 4, 0.
        int a = answerNum / 100;
        int b = (answerNum - 100 * a) / 10;
        int c = answerNum - 100 * a - 10 * b;

        m_answer = Instantiate(m_empty, obj.transform.position, Quaternion.Euler(0, 0, 0));
        m_answer.name = "answer";

        GameObject objthree = Instantiate(m_listnumber[c].gameObject);
        // Digits are laid out from the candidate operator's x, 0.425 below it, spaced
        // m_numberlength + 0.2 apart; leading zeros get no object.
        if (a == 0 && b == 0 && c != 0)
        {
            objthree.transform.position = new Vector2(obj.transform.GetChild(0).GetChild(1).transform.position.x, obj.transform.GetChild(0).GetChild(1).transform.position.y - 0.425f);
            objthree.transform.parent = m_answer.transform;
        }
        else if (a == 0 && b != 0)
        {
            GameObject objtwo = Instantiate(m_listnumber[b].gameObject);
            objtwo.transform.position = new Vector2(obj.transform.GetChild(0).GetChild(1).transform.position.x, obj.transform.GetChild(0).GetChild(1).transform.position.y - 0.425f);
            objthree.transform.position = new Vector2(obj.transform.GetChild(0).GetChild(1).transform.position.x + m_numberlength + 0.2f, obj.transform.GetChild(0).GetChild(1).transform.position.y - 0.425f);
            objtwo.transform.parent = m_answer.transform;
            objthree.transform.parent = m_answer.transform;
        }
        else if (a != 0)
        {
            GameObject objone = Instantiate(m_listnumber[a].gameObject);
            GameObject objtwo = Instantiate(m_listnumber[b].gameObject);
            objone.transform.position = new Vector2(obj.transform.GetChild(0).GetChild(1).transform.position.x, obj.transform.GetChild(0).GetChild(1).transform.position.y - 0.425f);
            objtwo.transform.position = new Vector2(obj.transform.GetChild(0).GetChild(1).transform.position.x + m_numberlength + 0.2f, obj.transform.GetChild(0).GetChild(1).transform.position.y - 0.425f);
            objthree.transform.position = new Vector2(obj.transform.GetChild(0).GetChild(1).transform.position.x + m_numberlength * 2f + 0.4f, obj.transform.GetChild(0).GetChild(1).transform.position.y - 0.425f);
            objone.transform.parent = m_answer.transform;
            objtwo.transform.parent = m_answer.transform;
            objthree.transform.parent = m_answer.transform;
        }
        // The group starts at zero scale and grows to full size over 1 s.
        m_answer.transform.localScale = new Vector2(0, 0);

        obj.GetComponent<SpriteRenderer>().enabled = true;
        obj.transform.GetChild(0).gameObject.SetActive(true);

        iTween.ScaleTo(m_answer, iTween.Hash("x", 1, "y", 1, "time", 1, "easetype", iTween.EaseType.linear));
        // Subtracting the first digit's local x makes that digit finish on the gap's x, 1.5 below
        // the gap.
        iTween.MoveTo(m_answer, iTween.Hash("x", m_empty2.transform.position.x - m_answer.transform.GetChild(0).transform.localPosition.x, "y", m_empty2.transform.position.y - 1.5f, "time", 1.5f));

        // Waits just past the 1.5 s move before checking.
        yield return new WaitForSeconds(1.55f);

        SubmitAnswer1(obj);
    }

    /// <summary>
    /// Re-reads the chosen value and checks it against the number lifted from the equation: the
    /// first factor for multiplication, the dividend for division.
    /// </summary>
    private void SubmitAnswer1(GameObject obj)
    {
        int number = int.Parse(obj.transform.GetChild(0).GetChild(3).GetComponent<TextMesh>().text);
        if (m_currentLevel == 0 || (m_currentLevel == 2 && m_currentTest % 2 == 0) || (m_currentLevel == 3 && m_currentTest % 2 == 1))
        {
            if (number == m_listmultiplier1[m_currentTest])
            {
                // On a correct answer the digits rise into the gap at speed 3, then iTween calls
                // Passtrouble by name.
                iTween.MoveTo(m_answer.gameObject, iTween.Hash("y", m_empty2.transform.position.y, "speed", 3, "easetype", iTween.EaseType.linear, "oncomplete", "Passtrouble", "oncompletetarget", gameObject));
            }
            else
            {
                // On a wrong answer the digits turn red, the middle beacon moves to the answer's
                // x, and the digits fall to y = -4.4 before Failing runs.
                for (int i = 0; i < m_answer.gameObject.transform.childCount; i++)
                {
                    m_answer.gameObject.transform.GetChild(i).GetComponent<SpriteRenderer>().color = Color.red;
                }
                p_beaconMiddle.transform.position = new Vector2(m_answer.gameObject.transform.position.x, 0);
                iTween.MoveTo(m_answer.gameObject, iTween.Hash("y", -4.4f, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "Failing", "oncompletetarget", gameObject));
            }
        }
        else if (m_currentLevel == 1 || (m_currentLevel == 3 && m_currentTest % 2 == 0) || (m_currentLevel == 2 && m_currentTest % 2 == 1))
        {
            if (number == m_listdividend[m_currentTest])
            {
                iTween.MoveTo(m_answer.gameObject, iTween.Hash("y", m_empty2.transform.position.y, "speed", 3, "easetype", iTween.EaseType.linear, "oncomplete", "Passtrouble", "oncompletetarget", gameObject));
            }
            else
            {
                for (int i = 0; i < m_answer.gameObject.transform.childCount; i++)
                {
                    m_answer.gameObject.transform.GetChild(i).GetComponent<SpriteRenderer>().color = Color.red;
                }
                p_beaconMiddle.transform.position = new Vector2(m_answer.gameObject.transform.position.x, 0);
                iTween.MoveTo(m_answer.gameObject, iTween.Hash("y", -4.4f, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "Failing", "oncompletetarget", gameObject));
            }
        }
    }

    /// <summary>
    /// Recolours the digits magenta and moves the outline offscreen, so only the answer shows in
    /// the gap.
    /// </summary>
    private void Passtrouble()
    {
        for (int i = 0; i < m_answer.gameObject.transform.childCount; i++)
        {
            m_answer.gameObject.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color32(255, 0, 255, 255);
        }
        m_empty2.transform.position = new Vector2(100, 100);
        m_currentTestIsCorrect = true;
        Finish();
    }

    private void Failing()
    {
        m_currentTestIsCorrect = false;
        Finish();
    }

    /// <summary>
    /// Sets the font and its material on the text prefab asset itself, so every later copy made in
    /// BuildSectionUI inherits them.
    /// </summary>
    private void InitAllfont()
    {
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    /// <summary>
    /// Tears down everything that BuildSectionUI and the answer flow created, then rebuilds for the
    /// current m_currentTest. The generated problem lists are left untouched. m_empty2, m_top and
    /// m_answer may not exist yet, hence the null checks.
    /// </summary>
    protected override void NewTest()
    {
        DesstroyList(m_listhammer);
        DesstroyList(m_listhole);
        // Clearing this list matters because RangePositon appends to it; stale entries would
        // otherwise stay in front.
        DesstroyList(m_listholeRangposition);
        DesstroyList(m_listnumber);
        DesstroyList(m_listsymbol);
        DesstroyList(m_listanswerAtlerRsult);
        DesstroyList(m_listemptynumber);

        Destroy(m_bj);
        Destroy(m_hole);
        Destroy(m_bigborder);
        Destroy(m_smallborder);
        Destroy(m_symbol);
        Destroy(m_emptynumber);
        Destroy(m_entitynumber);
        Destroy(m_empty);
        Destroy(m_bj_border);
        Destroy(m_text);
        Destroy(m_hammer);
        if (m_empty2 != null)
        {
            Destroy(m_empty2);
        }
        if (m_top != null)
        {
            Destroy(m_top);
        }
        if (m_answer != null)
        {
            Destroy(m_answer);
        }

        m_click = false;
        m_duringAnimation = false;
        m_numberlength = 0;

        BuildSectionUI();

        ChangeiOSConfirmButton(false);

    }

    /// <summary>
    /// Destroys each element, then clears the list so the next build starts from an empty list.
    /// </summary>
    private void DesstroyList(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i]);
        }
        list.Clear();
    }

    /// <summary>
    /// Forwards to the base implementation; Finish calls this method.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    private void StartAnimation()
    {
    }

    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++; // 可能超出数组的边界

            // Progress is the fraction of solved problems. For example, after the third correct
            // answer it is 3 / 6 = 0.5.
            float currentSectionPercentage = (float)m_currentTest / m_maxTest;
            UpdatePlayerOnSuccess(); // 这是本section里面每道题的进度，用来判断主角走多远
            UpdateStatusBarOnSuccess(currentSectionPercentage);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second, then reports the test as finished to the base class.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }
}
