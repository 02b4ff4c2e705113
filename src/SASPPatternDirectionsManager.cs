/*
 * Runs a seven-round puzzle built from chains of arrow pieces. InitGameVariables draws one digit
 * code per round from Lv. BuildSectionUI splits that code into digits, each naming a piece in the
 * direction prefab, and lays the pieces end to end. At level 0, SetScene1 shows part of a chain
 * and the player fills the next slots one click at a time, each checked in judge1. At higher
 * levels the player picks one of four candidate chains, which MouseDown moves and judge compares
 * slot by slot with an eight-piece input row. Both paths end in ToFinish or Finish, and NewTest
 * clears every shared list before rebuilding, since BuildSectionUI only appends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SASPPatternDirectionsManager : SectionManager
{
    /// <summary>
    /// Root for a round's white rects, input row and input rect, so NewTest can remove them with
    /// one Destroy.
    /// </summary>
    private GameObject m_parent;

    /// <summary>
    /// At levels above 0, the eight-piece input row built from the target code. At level 0, the
    /// pieces shown from the start plus each correctly filled piece, so its Count is the index of
    /// the next slot to fill.
    /// </summary>
    private List<GameObject> m_clickRectArray = new List<GameObject>();

    /// <summary>
    /// The chain being checked. At level 0 SetScene1 builds it. At higher levels MouseDown assigns
    /// it the picked candidate's list itself, not a copy.
    /// </summary>
    private List<GameObject> m_hideRectArray = new List<GameObject>();

    /// <summary>
    /// Chains under the four candidate white rects at levels above 0, one per code in m_lvIndexs
    /// for the round.
    /// </summary>
    private List<GameObject> m_hideRectArray1 = new List<GameObject>();

    private List<GameObject> m_hideRectArray2 = new List<GameObject>();

    private List<GameObject> m_hideRectArray3 = new List<GameObject>();

    private List<GameObject> m_hideRectArray4 = new List<GameObject>();

    private GameObject[] m_buttonBubble = new GameObject[4];

    private List<GameObject> m_inputRect = new List<GameObject>();

    /// <summary>
    /// Tablet only: the object last entered or pressed, which an "up" event or the confirm button
    /// then commits.
    /// </summary>
    private GameObject m_clickObj;

    private GameObject m_bubble;

    /// <summary>
    /// The MovePlaye child currently shown; at levels above 0 only one candidate handle shows it at
    /// a time.
    /// </summary>
    private GameObject m_movePlaye;

    /// <summary>
    /// Rounds per session: sizes m_lvIndex and m_lvIndexs and is the divisor of the status bar
    /// percentage.
    /// </summary>
    private int m_maxTest = 7;

    private GameObject m_clickRect;

    private GameObject m_whiteRect;

    private GameObject m_whiteRect1;

    private GameObject m_whiteRect2;

    private GameObject m_whiteRect3;

    private GameObject m_whiteRect4;

    private GameObject m_p;

    private GameObject m_whiteInputRect;

    /// <summary>
    /// Index into m_lvIndex for the round; only ToFinish advances it, so it stays put after a
    /// failed round.
    /// </summary>
    private int m_currentTest;

    /// <summary>
    /// Cleared by a mismatch in judge or by a redo. BuildSectionUI sets it true only after
    /// SetScene1 has read it.
    /// </summary>
    private bool m_currentTestIsCorrect;

    /// <summary>
    /// While true, MouseActions drops every event. It is set when a choice is committed and cleared
    /// by ContinueClick or NewTest.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// 0 selects the click-by-click scene of SetScene1; any higher value selects the four-candidate
    /// scene.
    /// </summary>
    private int m_currentLevel;

    /// <summary>
    /// Codes in runs of four that share one digit count: indexes 0-7 hold two-digit codes, 8-15
    /// three-digit codes and 16-31 four-digit codes. All 32 values differ.
    /// </summary>
    private List<int> Lv = new List<int>();

    /// <summary>
    /// Digits of the target code, highest first; each digit is the name of a child of the direction
    /// prefab. MouseDown overwrites it with the picked candidate's digits.
    /// </summary>
    private List<int> m_rectNane = new List<int>();

    /// <summary>
    /// Digits of the four candidate codes, filled the same way as m_rectNane.
    /// </summary>
    private List<int> m_rectNane1 = new List<int>();

    private List<int> m_rectNane2 = new List<int>();

    private List<int> m_rectNane3 = new List<int>();

    private List<int> m_rectNane4 = new List<int>();

    /// <summary>
    /// Level 0: slots the player still has to fill. SetScene1 sets it from the code length, and
    /// judge1 counts it down to 0.
    /// </summary>
    private int m_clickNum = 3;

    /// <summary>
    /// Level 0: how many leading chain pieces are visible from the start, 8 to 14 when freshly
    /// drawn.
    /// </summary>
    private int m_rectIndex;

    /// <summary>
    /// Target code per round, all seven distinct.
    /// </summary>
    private int[] m_lvIndex;

    /// <summary>
    /// Levels above 0: for each round, the four codes of the Lv run holding the target, so one of
    /// them is the target itself.
    /// </summary>
    private int[][] m_lvIndexs;

    private GameObject m_directionPrefab;

    private GameObject m_whiteRectPrefab;

    private GameObject m_whiteInputPrefab;
    //方向按钮

    private GameObject m_ButtonPrefab;

    private GameObject m_BKPrefab;

    private GameObject m_BK1Prefab;

    /// <summary>
    /// Level 0: position of the pressed button, where a wrong clone flies back to.
    /// </summary>
    private Vector3 m_clickPos = Vector3.zero;

    // Use this for initialization
    void Start()
    {
        // LoadAssetBundle must run before InitGameVariables, which reads m_BKPrefab and
        // m_BK1Prefab. Both must run before BuildSectionUI, which instantiates the prefabs and
        // indexes m_lvIndex with m_currentTest.
        BuildCommonUI();

        LoadAssetBundle();

        InitGameVariables();

        m_currentTest = 0;

        BuildSectionUI();
    }

    void Update()
    {
    }

    /// <summary>
    /// These asset names must exist in p_assetBundle, because later code uses every loaded prefab
    /// without a null check.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_BJ");
        m_BK1Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_BJ1");
        m_ButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Button");
        m_directionPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Direction");
        m_whiteRectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_WhiteRect");
        m_whiteInputPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_DownWhiteRect");
    }

    protected override void InitGameVariables()
    {
        //使用游戏级别
        m_currentLevel = GameController.Instance.currentLevel;

        // Each run of four below shares a digit count. InitGameVariables depends on this when it
        // takes a whole run as one round's candidates.
        m_currentTestIsCorrect = true;
        m_duringAnimation = false;
        Lv.Add(12);
        Lv.Add(13);
        Lv.Add(42);
        Lv.Add(43);
        Lv.Add(34);
        Lv.Add(24);
        Lv.Add(21);
        Lv.Add(31);

        Lv.Add(221);
        Lv.Add(224);
        Lv.Add(331);
        Lv.Add(334);

        Lv.Add(113);
        Lv.Add(112);
        Lv.Add(443);
        Lv.Add(442);

        Lv.Add(1113);
        Lv.Add(1112);
        Lv.Add(4442);
        Lv.Add(4443);

        Lv.Add(1333);
        Lv.Add(1222);
        Lv.Add(4333);
        Lv.Add(4222);

        Lv.Add(2221);
        Lv.Add(2224);
        Lv.Add(3331);
        Lv.Add(3334);

        Lv.Add(2111);
        Lv.Add(2444);
        Lv.Add(3111);
        Lv.Add(3444);
        // Both arrays hold one entry per round. m_lvIndexs is filled only when the level is above
        // 0.
        m_lvIndex = new int[m_maxTest];

        m_lvIndexs = new int[m_maxTest][];

        // Difficulty rises by round. Random.Range with ints excludes its upper bound, so rounds
        // 1-2 draw indexes 0-7 (two digits), rounds 3-4 draw 8-15 (three digits), and rounds 5-7
        // draw 16-31 (four digits).
        for (int i = 0; i < m_maxTest; i++)
        {
            int num = 0;
            if (i < 2)
            {
                num = Random.Range(0, 8);
            }
            else if (i < 4)
            {
                num = Random.Range(8, 16);
            }
           
            else
            {
                num = Random.Range(16, Lv.Count);
            }

            m_lvIndex[i] = Lv[num];

            // num / 4 * 4 is the start of num's run. For example, num = 13 gives 12, so the
            // candidates are Lv[12..15]: 113, 112, 443, 442.
            if (m_currentLevel > 0)
            {
                m_lvIndexs[i] = new int[4];
                for (int j = 0; j < 4; j++)
                {
                    m_lvIndexs[i][j] = Lv[num / 4 * 4 + j];
                }
            }

            // Lv values are unique, so an equal earlier code means the same index was drawn again.
            // i-- repeats the slot and overwrites m_lvIndexs[i]. Each range has more entries than
            // rounds drawing from it (8 for 2, 8 for 2, 16 for 3), so the loop ends.
            bool flag = false;
            for (int j = 0; j < i; j++)
            {
                if (m_lvIndex[j] == m_lvIndex[i])
                {
                    flag = true;
                }
            }
            if (flag)
            {
                i--;
            }

        }

        // Swaps in the section background and places the second background high on screen with
        // sorting order 99, above every order this class uses for pieces (at most 50).
        GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BKPrefab.GetComponent<SpriteRenderer> ().sprite;
        GameObject M_BK1Prefab=Instantiate (m_BK1Prefab);
        M_BK1Prefab.transform.position=new Vector3(0,5.6f,0);
        M_BK1Prefab.GetComponent<SpriteRenderer>().sortingOrder=99;
    }

    protected override void BuildSectionUI()
    {

        // Everything built below hangs under this fresh Parent, so tearing down a round needs only
        // one Destroy.
        m_parent = new GameObject("Parent");
        m_clickRect = new GameObject("ClickRect");
        m_clickRect.transform.SetParent(m_parent.transform);

        if (m_currentLevel > 0)
        {

            // Four white rects from one prefab. Each has a "Rect" holder for its chain and a child
            // "1" that becomes the clickable handle.
            m_whiteRect1 = Instantiate(m_whiteRectPrefab);
            m_whiteRect1.transform.SetParent(m_parent.transform);
            m_whiteRect1.transform.position = Vector3.zero;

            m_whiteRect2 = Instantiate(m_whiteRectPrefab);
            m_whiteRect2.transform.SetParent(m_parent.transform);
            m_whiteRect2.transform.position = Vector3.zero;

            m_whiteRect3 = Instantiate(m_whiteRectPrefab);
            m_whiteRect3.transform.SetParent(m_parent.transform);
            m_whiteRect3.transform.position = Vector3.zero;

            m_whiteRect4 = Instantiate(m_whiteRectPrefab);
            m_whiteRect4.transform.SetParent(m_parent.transform);
            m_whiteRect4.transform.position = Vector3.zero;


            // Splits the code into digits, highest first. For 1113: over 1000 adds 1, over 100
            // adds 1113 % 1000 / 100 = 1, over 10 adds 1113 % 100 / 10 = 1, then adds 3, giving
            // [1,1,1,3]. For 221 the first test fails, giving [2,2,1].
            int rectIndex = m_lvIndex[m_currentTest];

            if (rectIndex > 1000)
            {
                m_rectNane.Add(rectIndex / 1000);
            }

            if (rectIndex > 100)
            {
                m_rectNane.Add(rectIndex % 1000 / 100);
            }

            if (rectIndex > 10)
            {
                m_rectNane.Add(rectIndex % 100 / 10);
            }

            m_rectNane.Add(rectIndex % 10);

            /******************/
            rectIndex = m_lvIndexs[m_currentTest][0];

            // The same split for the four candidate codes, into m_rectNane1 to m_rectNane4.
            if (rectIndex > 1000)
            {
                m_rectNane1.Add(rectIndex / 1000);
            }

            if (rectIndex > 100)
            {
                m_rectNane1.Add(rectIndex % 1000 / 100);
            }

            if (rectIndex > 10)
            {
                m_rectNane1.Add(rectIndex % 100 / 10);
            }

            m_rectNane1.Add(rectIndex % 10);

            /******************/
            rectIndex = m_lvIndexs[m_currentTest][1];

            if (rectIndex > 1000)
            {
                m_rectNane2.Add(rectIndex / 1000);
            }

            if (rectIndex > 100)
            {
                m_rectNane2.Add(rectIndex % 1000 / 100);
            }

            if (rectIndex > 10)
            {
                m_rectNane2.Add(rectIndex % 100 / 10);
            }

            m_rectNane2.Add(rectIndex % 10);

            /******************/
            rectIndex = m_lvIndexs[m_currentTest][2];

            if (rectIndex > 1000)
            {
                m_rectNane3.Add(rectIndex / 1000);
            }

            if (rectIndex > 100)
            {
                m_rectNane3.Add(rectIndex % 1000 / 100);
            }

            if (rectIndex > 10)
            {
                m_rectNane3.Add(rectIndex % 100 / 10);
            }

            m_rectNane3.Add(rectIndex % 10);

            /******************/
            rectIndex = m_lvIndexs[m_currentTest][3];

            if (rectIndex > 1000)
            {
                m_rectNane4.Add(rectIndex / 1000);
            }

            if (rectIndex > 100)
            {
                m_rectNane4.Add(rectIndex % 1000 / 100);
            }

            if (rectIndex > 10)
            {
                m_rectNane4.Add(rectIndex % 100 / 10);
            }

            m_rectNane4.Add(rectIndex % 10);

            int temp = 0;
            for (int i = 0; i < m_rectNane.Count; i++)
            {
                if (i == 0)
                {
                    temp = m_rectNane[i];
                }

                if (temp != m_rectNane[i] && temp < 10)
                {
                    temp = temp * 10 + m_rectNane[i];
                }
            }

            m_rectIndex = m_rectNane.Count == 3 ? 3 : 4;

            // Each pass appends one full pattern cycle to each of the four chains. Only list 1 is
            // tested, which works because the four codes share one length. Growth stops at 30
            // pieces for 2- or 3-digit codes and 32 for 4-digit codes.
            while (m_hideRectArray1.Count < 30)
            {
                for (int i = 0; i < m_rectNane1.Count; i++)
                {
                    // Clones the prefab child named by the digit and renames it to that digit,
                    // because judge compares pieces by name. Pieces start inactive.
                    m_hideRectArray1.Add(Instantiate(m_directionPrefab.transform.Find(m_rectNane1[i].ToString()).gameObject));
                    m_hideRectArray1[m_hideRectArray1.Count - 1].transform.SetParent(m_whiteRect1.transform.Find("Rect"));
                    m_hideRectArray1[m_hideRectArray1.Count - 1].name = m_rectNane1[i].ToString();

                    m_hideRectArray1[m_hideRectArray1.Count - 1].SetActive(false);
                    // The first piece sits at the holder's origin. Each later piece is placed at
                    // the previous piece's Dot2 world position minus its own Dot1 local offset, so
                    // each new start joins the previous end.
                    if (m_hideRectArray1.Count == 1)
                    {
                        m_hideRectArray1[m_hideRectArray1.Count - 1].transform.localPosition = Vector3.zero;
                    }
                    else
                    {
                        m_hideRectArray1[m_hideRectArray1.Count - 1].transform.position = new Vector3(
                            m_hideRectArray1[m_hideRectArray1.Count - 2].transform.Find("Dot2").position.x -
                                m_hideRectArray1[m_hideRectArray1.Count - 1].transform.Find("Dot1").localPosition.x,
                            m_hideRectArray1[m_hideRectArray1.Count - 2].transform.Find("Dot2").position.y -
                                m_hideRectArray1[m_hideRectArray1.Count - 1].transform.Find("Dot1").localPosition.y,
                            0);
                    }
                }

                for (int i = 0; i < m_rectNane2.Count; i++)
                {
                    m_hideRectArray2.Add(Instantiate(m_directionPrefab.transform.Find(m_rectNane2[i].ToString()).gameObject));
                    m_hideRectArray2[m_hideRectArray2.Count - 1].transform.SetParent(m_whiteRect2.transform.Find("Rect"));
                    m_hideRectArray2[m_hideRectArray2.Count - 1].name = m_rectNane2[i].ToString();

                    m_hideRectArray2[m_hideRectArray2.Count - 1].SetActive(false);
                    if (m_hideRectArray2.Count == 1)
                    {
                        m_hideRectArray2[m_hideRectArray2.Count - 1].transform.localPosition = Vector3.zero;
                    }
                    else
                    {
                        m_hideRectArray2[m_hideRectArray2.Count - 1].transform.position = new Vector3(
                            m_hideRectArray2[m_hideRectArray2.Count - 2].transform.Find("Dot2").position.x -
                                m_hideRectArray2[m_hideRectArray2.Count - 1].transform.Find("Dot1").localPosition.x,
                            m_hideRectArray2[m_hideRectArray2.Count - 2].transform.Find("Dot2").position.y -
                                m_hideRectArray2[m_hideRectArray2.Count - 1].transform.Find("Dot1").localPosition.y,
                            0);
                    }
                }

                for (int i = 0; i < m_rectNane3.Count; i++)
                {
                    m_hideRectArray3.Add(Instantiate(m_directionPrefab.transform.Find(m_rectNane3[i].ToString()).gameObject));
                    m_hideRectArray3[m_hideRectArray3.Count - 1].transform.SetParent(m_whiteRect3.transform.Find("Rect"));
                    m_hideRectArray3[m_hideRectArray3.Count - 1].name = m_rectNane3[i].ToString();

                    m_hideRectArray3[m_hideRectArray3.Count - 1].SetActive(false);
                    if (m_hideRectArray3.Count == 1)
                    {
                        m_hideRectArray3[m_hideRectArray3.Count - 1].transform.localPosition = Vector3.zero;
                    }
                    else
                    {
                        m_hideRectArray3[m_hideRectArray3.Count - 1].transform.position = new Vector3(
                            m_hideRectArray3[m_hideRectArray3.Count - 2].transform.Find("Dot2").position.x -
                                m_hideRectArray3[m_hideRectArray3.Count - 1].transform.Find("Dot1").localPosition.x,
                            m_hideRectArray3[m_hideRectArray3.Count - 2].transform.Find("Dot2").position.y -
                                m_hideRectArray3[m_hideRectArray3.Count - 1].transform.Find("Dot1").localPosition.y,
                            0);
                    }
                }

                for (int i = 0; i < m_rectNane4.Count; i++)
                {
                    m_hideRectArray4.Add(Instantiate(m_directionPrefab.transform.Find(m_rectNane4[i].ToString()).gameObject));
                    m_hideRectArray4[m_hideRectArray4.Count - 1].transform.SetParent(m_whiteRect4.transform.Find("Rect"));
                    m_hideRectArray4[m_hideRectArray4.Count - 1].name = m_rectNane4[i].ToString();

                    m_hideRectArray4[m_hideRectArray4.Count - 1].SetActive(false);
                    if (m_hideRectArray4.Count == 1)
                    {
                        m_hideRectArray4[m_hideRectArray4.Count - 1].transform.localPosition = Vector3.zero;
                    }
                    else
                    {
                        m_hideRectArray4[m_hideRectArray4.Count - 1].transform.position = new Vector3(
                            m_hideRectArray4[m_hideRectArray4.Count - 2].transform.Find("Dot2").position.x -
                                m_hideRectArray4[m_hideRectArray4.Count - 1].transform.Find("Dot1").localPosition.x,
                            m_hideRectArray4[m_hideRectArray4.Count - 2].transform.Find("Dot2").position.y -
                                m_hideRectArray4[m_hideRectArray4.Count - 1].transform.Find("Dot1").localPosition.y,
                            0);
                    }
                }
            }
            // Turns handle "1" toward the first piece of the last full cycle, measured before the
            // leading pieces are removed. Atan2 gives degrees from +x; a direction of (0,1) gives
            // 90.
            Vector3 vt11 = m_hideRectArray1[m_hideRectArray1.Count - m_rectNane1.Count].transform.position
                - m_whiteRect1.transform.Find("1").position;
            vt11.Normalize();
            float f11 = Mathf.Atan2(vt11.y, vt11.x) * Mathf.Rad2Deg;
            m_whiteRect1.transform.Find("1").rotation = Quaternion.Euler(0f, 0f, f11);

            // Turns on the handle's collider and OnMouseAction, the components MouseActions later
            // destroys to stop further clicks.
            m_whiteRect1.transform.Find("1").GetComponent<BoxCollider2D>().enabled = true;
            m_whiteRect1.transform.Find("1").GetComponent<OnMouseAction>().enabled = true;

            // The first candidate starts as the selected one, with its indicator left visible.
            m_movePlaye = m_whiteRect1.transform.Find("1").Find("MovePlaye").gameObject;

            // Drops leading pieces: four for a 2-digit code (two cycles), or one cycle of 3 or 4.
            // Each list still starts on the pattern's first digit and keeps 26, 27 or 28 pieces.
            for (int i = 0;
                i < (m_rectNane1.Count == 3 ? 3 : 4);
                i++)
            {

                m_hideRectArray1[0].SetActive(false);
                m_hideRectArray1.Remove(m_hideRectArray1[0]);

            }
            // MouseDown reads the names "1" to "4" back through the handle's parent to tell which
            // candidate was picked.
            m_whiteRect1.name = "1";

            Vector3 vt12 = m_hideRectArray2[m_hideRectArray2.Count - m_rectNane2.Count].transform.position
                - m_whiteRect2.transform.Find("1").position;
            vt12.Normalize();
            float f12 = Mathf.Atan2(vt12.y, vt12.x) * Mathf.Rad2Deg;
            m_whiteRect2.transform.Find("1").rotation = Quaternion.Euler(0f, 0f, f12);



            // Candidates 2-4 start with their indicator and handle sprite hidden; hovering turns
            // them on.
            m_whiteRect2.transform.Find("1").Find("MovePlaye").gameObject.SetActive(false);
            m_whiteRect2.transform.Find("1").GetComponent<SpriteRenderer>().enabled = false;

            m_whiteRect2.transform.Find("1").GetComponent<BoxCollider2D>().enabled = true;
            m_whiteRect2.transform.Find("1").GetComponent<OnMouseAction>().enabled = true;

            for (int i = 0;
                i < (m_rectNane2.Count == 3 ? 3 : 4);
                i++)
            {

                m_hideRectArray2[0].SetActive(false);
                m_hideRectArray2.Remove(m_hideRectArray2[0]);

            }
            m_whiteRect2.name = "2";

            Vector3 vt13 = m_hideRectArray3[m_hideRectArray3.Count - m_rectNane3.Count].transform.position
                - m_whiteRect3.transform.Find("1").position;
            vt13.Normalize();
            float f13 = Mathf.Atan2(vt13.y, vt13.x) * Mathf.Rad2Deg;
            m_whiteRect3.transform.Find("1").rotation = Quaternion.Euler(0f, 0f, f13);



            m_whiteRect3.transform.Find("1").Find("MovePlaye").gameObject.SetActive(false);
            m_whiteRect3.transform.Find("1").GetComponent<SpriteRenderer>().enabled = false;

            m_whiteRect3.transform.Find("1").GetComponent<BoxCollider2D>().enabled = true;
            m_whiteRect3.transform.Find("1").GetComponent<OnMouseAction>().enabled = true;

            for (int i = 0;
                i < (m_rectNane3.Count == 3 ? 3 : 4);
                i++)
            {

                m_hideRectArray3[0].SetActive(false);
                m_hideRectArray3.Remove(m_hideRectArray3[0]);

            }
            m_whiteRect3.name = "3";

            Vector3 vt14 = m_hideRectArray4[m_hideRectArray4.Count - m_rectNane4.Count].transform.position
                - m_whiteRect4.transform.Find("1").position;
            vt14.Normalize();
            float f14 = Mathf.Atan2(vt14.y, vt14.x) * Mathf.Rad2Deg;
            m_whiteRect4.transform.Find("1").rotation = Quaternion.Euler(0f, 0f, f14);



            m_whiteRect4.transform.Find("1").Find("MovePlaye").gameObject.SetActive(false);
            m_whiteRect4.transform.Find("1").GetComponent<SpriteRenderer>().enabled = false;

            m_whiteRect4.transform.Find("1").GetComponent<BoxCollider2D>().enabled = true;
            m_whiteRect4.transform.Find("1").GetComponent<OnMouseAction>().enabled = true;

            for (int i = 0;
                i < (m_rectNane4.Count == 3 ? 3 : 4);
                i++)
            {

                m_hideRectArray4[0].SetActive(false);
                m_hideRectArray4.Remove(m_hideRectArray4[0]);

            }
            m_whiteRect4.name = "4";







            m_whiteInputRect = Instantiate(m_whiteInputPrefab);
            m_whiteInputRect.transform.SetParent(m_parent.transform);


            // Eight pieces spaced w + 2 apart span seven steps, so starting at -7(w + 2) / 2
            // centres the row on x = 0. For w = 1 the row runs from -10.5 to 10.5.
            float startPosX = -7.0f * (m_whiteInputRect.transform.Find("1").GetComponent<Renderer>().bounds.size.x + 2) / 2;
            for (int i = 0; i < 8; i++)
            {
                // The row cycles through the target digits: for 221 it reads 2,2,1,2,2,1,2,2, the
                // same order as a matching chain's first eight pieces.
                m_clickRectArray.Add(Instantiate(m_directionPrefab.transform.Find(m_rectNane[(i % m_rectNane.Count)].ToString()).gameObject));
                m_clickRectArray[m_clickRectArray.Count - 1].transform.SetParent(m_parent.transform);
                m_clickRectArray[m_clickRectArray.Count - 1].name = m_rectNane[(i % m_rectNane.Count)].ToString();

                // Sorting orders 6 and 7 keep these row pieces under level-0 clones (10 and 11)
                // and the gray markers (50).
                m_clickRectArray[m_clickRectArray.Count - 1].transform.Find ("index").GetComponent<SpriteRenderer>().sortingOrder=6;
                m_clickRectArray[m_clickRectArray.Count - 1].transform.Find ("red").GetComponent<SpriteRenderer>().sortingOrder=7;
                m_clickRectArray[m_clickRectArray.Count - 1].transform.position = new Vector3(startPosX + i * (m_whiteInputRect.transform.Find("1").GetComponent<Renderer>().bounds.size.x + 2),
                    m_whiteInputRect.transform.position.y+0.2f, 0);

            }
       }
    else
    {
        // Level 0 builds a single partly shown chain instead of four candidates.
        SetScene1();
    }

        // Set after SetScene1, so SetScene1 still sees a false value left by a redo.
        m_currentTestIsCorrect = true;
        //把播放按键隐藏
        ChangeiOSConfirmButton (false);

        // The player figure is shrunk, parked bottom right and hidden until a successful Finish
        // shows it.
        p_player.transform.localScale=new Vector3 (0.7f,0.7f,1);
        p_player.transform.position=new Vector3 (8.5f,-4.1f,0);
        p_player.SetActive (false);
		
		
    }


    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Checked before base handling, so nothing, not even redo, reacts while pieces are moving.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }
        // A redo rebuilds the round at once on press.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status bar children get only the base handling above.
        if (sender.transform.parent == p_statusBar.transform)
        {

            return;
        }

        // Tablets use a two-step flow: a press or hover selects and highlights, and then a release
        // or the confirm button commits.
        if (ResourceManager.Instance.isTablet)
        {
            if (sender != p_iOSConfirmButton)
            {
                // Moves the "enter" highlight from the previous selection to the sender.
                if (eventString == "enter" || eventString == "down") //MouseActions : enter
                {
                    if (m_clickObj)
                    {
                        m_clickObj.transform.Find("enter").gameObject.SetActive(false);
                    }
                    sender.transform.Find("enter").gameObject.SetActive(true);
                    // At levels above 0, the MovePlaye indicator and handle sprite follow the
                    // selection, so only one candidate shows them.
                    if (m_currentLevel > 0)
                    {
                        if (m_movePlaye)
                        {
                            m_movePlaye.SetActive(false);
                            m_movePlaye.transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                        }

                        m_movePlaye = sender.transform.Find("MovePlaye").gameObject;
                        m_movePlaye.SetActive(true);
                        m_movePlaye.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                    }

                    m_clickObj = sender;
                }
                if (eventString == "exit")
                {
                    if (m_clickObj)
                    {
                        m_clickObj.transform.Find("enter").gameObject.SetActive(false);
                        m_clickObj = null;
                    }
                }
                // A release commits whatever is in m_clickObj. A press and release on one object
                // commit it, while an exit in between clears m_clickObj and cancels.
                if (eventString == "up")
                {
                    if (m_clickObj)
                    {
                        m_duringAnimation = true;
                        // Level 0 clones the button's same-named child, so the button stays in
                        // place and usable. The clone loses its collider and OnMouseAction, so it
                        // sends no events while flying.
                        if (m_currentLevel == 0)
                        {
                            m_clickPos = m_clickObj.transform.position;
                            m_clickObj.transform.Find("enter").gameObject.SetActive(false);
                            GameObject o1 = Instantiate(m_clickObj.transform.Find(m_clickObj.name).gameObject);
                            o1.name = m_clickObj.name;
                            o1.transform.Find("index").GetComponent<SpriteRenderer>().sortingOrder = 10;
                            o1.transform.Find("red").GetComponent<SpriteRenderer>().sortingOrder = 11;
                            Destroy(o1.GetComponent<BoxCollider2D>());
                            Destroy(o1.GetComponent<OnMouseAction>());
                            MouseDown1(o1);
                        }
                        else
                        {
                            // Higher levels commit the handle itself and strip its click
                            // components so it cannot fire again.
                            Destroy(m_clickObj.GetComponent<BoxCollider2D>());
                            Destroy(m_clickObj.GetComponent<OnMouseAction>());
                            MouseDown(m_clickObj);
                        }
                    }
                    m_clickObj = null;
                }


            }
            // The confirm button commits the pending selection, then hides itself again.
            if (sender == p_iOSConfirmButton && m_clickObj && eventString == "down")
            {
                m_duringAnimation = true;
                if (m_currentLevel == 0)
                {
                    m_clickPos = m_clickObj.transform.position;
                    m_clickObj.transform.Find("enter").gameObject.SetActive(false);
                    GameObject o2 = Instantiate(m_clickObj.transform.Find(m_clickObj.name).gameObject);
                    o2.transform.position = sender.transform.Find(sender.name).position;
                    o2.name = m_clickObj.name;
                    o2.transform.Find("index").GetComponent<SpriteRenderer>().sortingOrder = 10;
                    o2.transform.Find("red").GetComponent<SpriteRenderer>().sortingOrder = 11;
                    Destroy(o2.GetComponent<BoxCollider2D>());
                    Destroy(o2.GetComponent<OnMouseAction>());
                    MouseDown1(o2);
                }
                else
                {
                    Destroy(m_clickObj.GetComponent<BoxCollider2D>());
                    Destroy(m_clickObj.GetComponent<OnMouseAction>());
                    MouseDown(m_clickObj);
                }
                ChangeiOSConfirmButton(false);
                m_clickObj = null;
            }

           
        }
        else
        {
        // On desktop a press commits at once; enter and exit only toggle the highlight.
        if(m_currentLevel==0)
        {
            if (eventString == "enter") //MouseActions : enter
            {
                sender.transform.Find("enter").gameObject.SetActive(true);
            }
            if (eventString == "exit")
            {
                sender.transform.Find("enter").gameObject.SetActive(false);
            }
            if (eventString == "down")
            {
                m_duringAnimation = true;
                m_clickPos = sender.transform.position;
                sender.transform.Find("enter").gameObject.SetActive(false);
                // The clone starts exactly on the source child and draws above the row pieces.
                GameObject o = Instantiate(sender.transform.Find(sender.name).gameObject);
                o.transform.position = sender.transform.Find(sender.name).position;
                o.name = sender.name;
                o.transform.Find("index").GetComponent<SpriteRenderer>().sortingOrder = 10;
                o.transform.Find("red").GetComponent<SpriteRenderer>().sortingOrder = 11;
                Destroy(o.GetComponent<BoxCollider2D>());
                Destroy(o.GetComponent<OnMouseAction>());
                MouseDown1(o);
            }
        }
        else
        {
            // Hover moves the indicator to this candidate, and a press commits it.
            if (eventString == "enter") //MouseActions : enter
            {
                sender.transform.Find("enter").gameObject.SetActive(true);
                if (m_movePlaye)
                {
                    m_movePlaye.SetActive(false);
                    m_movePlaye.transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                  

                }

                m_movePlaye = sender.transform.Find("MovePlaye").gameObject;
                m_movePlaye.SetActive(true);
                m_movePlaye.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
               
            }
            if (eventString == "exit")
            {
                sender.transform.Find("enter").gameObject.SetActive(false);
            }
            if (eventString == "down")
            {
                m_duringAnimation = true;

                Destroy(sender.GetComponent<BoxCollider2D>());
                Destroy(sender.GetComponent<OnMouseAction>());
                MouseDown(sender);
            }
        }
           
        }
    }

    protected override void NewTest()
    {
        // Destroying m_parent removes every object the round created under it. The lists must be
        // emptied because BuildSectionUI only appends, and its while loops stop on Count.
        Destroy(m_parent);
        m_clickRectArray.Clear();
        m_hideRectArray.Clear();
        m_rectNane.Clear();
        m_inputRect.Clear();

        m_hideRectArray1.Clear();
        m_hideRectArray2.Clear();
        m_hideRectArray3.Clear();
        m_hideRectArray4.Clear();
        m_rectNane1.Clear();
        m_rectNane2.Clear();
        m_rectNane3.Clear();
        m_rectNane4.Clear();

        BuildSectionUI();

        // Input comes back only after the new round is built.
        m_duringAnimation = false;
    }

    /// <summary>
    /// A redo marks the round as not correct. SetScene1 then keeps the previous m_rectIndex, so the
    /// rebuilt round shows the same number of arrows. The flag is cleared again after the rebuild,
    /// because BuildSectionUI sets it to true.
    /// </summary>
    private void RedoCurrentTest()
    { 
        m_currentTestIsCorrect = false;
        NewTest();
        m_currentTestIsCorrect = false;
    }

    private void UpdatePlayerOnFailure()
    {
        StartCoroutine(OnFinsh());
    }

    private void Finish()
    {
        // Success shows the player and calls UpdatePlayerOnSuccess. Failure waits 0.5 s through
        // OnFinsh before OnTestFinished.
        if (m_currentTestIsCorrect)
        {
            p_player.SetActive (true);
            UpdatePlayerOnSuccess();
        }
        else
        {
            UpdatePlayerOnFailure();
        }
    }

    IEnumerator OnFinsh()
    {
        yield return new WaitForSeconds(0.5f);
        OnTestFinished();
    }

    private void MouseDown(GameObject sender)
    {
        // The handle's parent name, "1" to "4", picks the candidate. The other three rects are
        // destroyed, the chosen chain is aliased into m_hideRectArray, and its digits replace
        // m_rectNane so judge and ToFinish work on the pick.
        m_rectNane.Clear();
        float x = 0;
        float y = 0;
       
        if (sender.transform.parent.name == "1")
        {



            Destroy (m_whiteRect2);
            Destroy (m_whiteRect3);
            Destroy (m_whiteRect4);
            m_hideRectArray = m_hideRectArray1;
            for (int i = 0; i < m_rectNane1.Count; i++)
            {
                m_rectNane.Add(m_rectNane1[i]);
            }

            m_whiteRect = m_whiteRect1;
        }
        else if (sender.transform.parent.name == "2")
        {
            Destroy (m_whiteRect1);
            Destroy (m_whiteRect3);
            Destroy (m_whiteRect4);

            m_hideRectArray = m_hideRectArray2;
            for (int i = 0; i < m_rectNane2.Count; i++)
            {
                m_rectNane.Add(m_rectNane2[i]);
            }

            m_whiteRect = m_whiteRect2;
        }
        else if (sender.transform.parent.name == "3")
        {
            Destroy (m_whiteRect2);
            Destroy (m_whiteRect1);
            Destroy (m_whiteRect4);

            m_hideRectArray = m_hideRectArray3;
            for (int i = 0; i < m_rectNane3.Count; i++)
            {
                m_rectNane.Add(m_rectNane3[i]);
            }

            m_whiteRect = m_whiteRect3;
        }
        else if (sender.transform.parent.name == "4")
        {
            Destroy (m_whiteRect2);
            Destroy (m_whiteRect3);
            Destroy (m_whiteRect1);

            m_hideRectArray = m_hideRectArray4;
            for (int i = 0; i < m_rectNane4.Count; i++)
            {
                m_rectNane.Add(m_rectNane4[i]);
            }

            m_whiteRect = m_whiteRect4;
        }
        m_whiteRect.transform.Find("1").Find("enter").gameObject.SetActive(false);
        m_whiteRect.transform.Find("1").GetComponent<SpriteRenderer>().enabled = true;

        // Reduces the digits to the first digit followed by the first different digit: [2,2,2,4]
        // gives 24 and [1,3,3,3] gives 13. Each Lv code reduces to one of the eight pairs below,
        // so x and y are always set.
        int temp = 0;
        for (int i = 0; i < m_rectNane.Count; i++)
        {
            if (i == 0)
            {
                temp = m_rectNane[i];
            }
            if (temp != m_rectNane[i] && temp < 10)
            {
                temp = temp * 10 + m_rectNane[i];
            }
        }
        if (temp == 12 || temp == 21)
        {
            x = 5;
            y = -4;
        }
        if (temp == 13 || temp == 31)
        {
            x = -5;
            y = -4;
        }
        if (temp == 24 || temp == 42)
        {
            x = 5;
            y = 4;
        }
        if (temp == 34 || temp == 43)
        {
            x = -5;
            y = 4;
        }


        // The rect moves to its corner in 0.5 s, and then iTween calls judge on this object.
        iTween.MoveTo(m_whiteRect, iTween.Hash(
            "x", x, "y", y,
            "easeType", "linear",
            "time", 0.5f,
            "oncomplete", "judge",
            "onCompleteTarget", gameObject));
    }

    IEnumerator ToFinish()
    {
        // Shared end for a correct round at every level: the indicator is shown and the first
        // white line hidden.
        m_whiteRect.transform.Find("1").Find("MovePlaye").gameObject.SetActive(true);
        m_whiteRect.transform.Find("1").Find("WhiteLine1").gameObject.SetActive(false);
        // How many pieces are trimmed from the chain's end: 10, 12 or 14 for 2, 3 or 4 digits. A
        // picked 3-digit chain of 27 keeps 15.
        int temp = 0;
        if (m_rectNane.Count == 3)
        {
            temp = 12;
        }
        else if (m_rectNane.Count == 2)
        {
            temp = 10;
        }
        else
        {
            temp = 14;
        }
        // Every piece is shown at full alpha while pieces are destroyed from the end in the same
        // pass. Unity's Destroy takes effect after the frame, so indexes stay valid during the
        // loop.
        for (int i = 0; i < m_hideRectArray.Count; i++)
        {
            

            m_hideRectArray[i].SetActive(true);
            m_hideRectArray[i].transform.Find("index").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);

            if (i < temp)
            {
                Destroy(m_hideRectArray[m_hideRectArray.Count - 1 - i]);
            }
        }
        m_whiteRect.transform.Find("1").Find("2").gameObject.SetActive(true);
        // The indicator travels to the bubble under child "2" over 2 s.
        iTween.MoveTo (m_whiteRect.transform.Find ("1").Find ("MovePlaye").gameObject, iTween.Hash(
            "x", m_whiteRect.transform.Find("1").Find("2").Find("bubble").position.x,
            "y", m_whiteRect.transform.Find("1").Find("2").Find("bubble").position.y,
            "easeType", "linear",
            "time", 2.0f));
        // Progress is rounds passed over m_maxTest; after the third success it is 3 / 7, about
        // 0.43.
        m_currentTest++;

        float percentage = (float)m_currentTest / (float)m_maxTest;
        UpdateStatusBarOnSuccess(percentage);
        // 2.1 s outlasts the 2.0 s indicator tween before Finish.
        yield return new WaitForSeconds(2.1f);
        Finish();
    }

    IEnumerator judge()
    {
        // Compares the eight input pieces with the chain's first eight by name. For target 221 and
        // pick 224, slots 0 and 1 match and slot 2 ("1" against "4") fails.
        for (int i = 0; i < m_clickRectArray.Count; i++)
        {
            // Matching pieces start moving without waiting, so they fly together. Reparenting
            // "gray" leaves it behind on the empty input slot.
            if (m_clickRectArray[i].name == m_hideRectArray[i].name)
            {
                m_clickRectArray[i].transform.Find("gray").gameObject.SetActive(true);
                m_clickRectArray[i].transform.Find("gray").GetComponent<SpriteRenderer>().sortingOrder = 50;
                m_clickRectArray[i].transform.Find("gray").SetParent(m_parent.transform);

                iTween.MoveTo(m_clickRectArray[i], iTween.Hash(
                "x", m_hideRectArray[i].transform.position.x,
                "y", m_hideRectArray[i].transform.position.y,
                "easeType", "linear",
                "time", 0.5f));
            }
            else
            {
                // On a mismatch the hidden piece is also shown, so both can be seen before the
                // blink.
                m_currentTestIsCorrect = false;
                m_clickRectArray[i].transform.Find("gray").gameObject.SetActive(true);
                m_clickRectArray[i].transform.Find("gray").GetComponent<SpriteRenderer>().sortingOrder = 50;
                m_clickRectArray[i].transform.Find("gray").SetParent(m_parent.transform);
                m_hideRectArray[i].SetActive(true);
                iTween.MoveTo(m_clickRectArray[i], iTween.Hash(
                "x", m_hideRectArray[i].transform.position.x,
                "y", m_hideRectArray[i].transform.position.y,
                "easeType", "linear",
                "time", 0.5f));

                yield return new WaitForSeconds(0.75f);

                // Six steps of 0.15 s: even steps turn the red and gray markers on and odd steps
                // turn them off. The blink lasts 0.9 s and ends with both off.
                for (int j = 0; j < 6; j++)
                {
                    if (j % 2 == 0)
                    {
                        m_clickRectArray[i].transform.Find("red").gameObject.SetActive(true);
                        m_hideRectArray[i].transform.Find("gray").gameObject.SetActive(true);
                    }
                    else
                    {
                        m_clickRectArray[i].transform.Find("red").gameObject.SetActive(false);
                        m_hideRectArray[i].transform.Find("gray").gameObject.SetActive(false);
                    }
                    yield return new WaitForSeconds(0.15f);
                }
                // Stops at the first mismatch; later input pieces stay in the row.
                break;
            }
        }

        // A success lowers the input rect's sorting order to 49, under the gray markers, before
        // the finish animation.
        if (m_currentTestIsCorrect)
        {
            yield return new WaitForSeconds(0.75f);
            m_whiteInputRect.GetComponent<SpriteRenderer>().sortingOrder = 49;
            StartCoroutine(ToFinish());
        }
        else
        {
            UpdateStatusBarOnFailure();
            yield return new WaitForSeconds(0.5f);
            Finish();
        }
    }


    /// <summary>
    /// The only place besides NewTest that lets MouseActions accept input again.
    /// </summary>
    private void ContinueClick()
    {
        m_duringAnimation = false;
    }
    private void MouseDown1(GameObject sender)
    {
        // Level 0 always takes this branch. The target is the first unfilled slot, whose index
        // equals m_clickRectArray's Count.
        if (m_currentLevel < 2)
        {
            iTween.MoveTo(sender, iTween.Hash(
                "x", m_hideRectArray[m_clickRectArray.Count].transform.position.x,
                "y", m_hideRectArray[m_clickRectArray.Count].transform.position.y,
                "easeType", "linear",
                "time", 0.55f));
        }
        else
        {
            iTween.MoveTo(sender, iTween.Hash(
                "x", m_inputRect[m_inputRect.Count - m_clickNum].transform.position.x,
                "y", m_inputRect[m_inputRect.Count - m_clickNum].transform.position.y,
                "easeType", "linear",
                "time", 0.55f));
        }

        // This tween has no x or y; it only calls judge1 with the clone after the same 0.55 s the
        // clone's flight takes.
        iTween.MoveTo(gameObject, iTween.Hash(
          "easeType", "linear",
          "time", 0.55f,
          "oncomplete", "judge1",
          "onCompleteTarget", gameObject,
          "oncompleteparams", sender));
    }
    IEnumerator judge1(GameObject sender)
    {
        // Expected name is the chain piece at the next slot. At level 0 the chain pieces stay
        // active with a transparent "index" sprite.
        if (sender.name == m_hideRectArray[m_clickRectArray.Count].name)
        {
            // A correct clone reveals the chain piece and adds it to m_clickRectArray, which moves
            // the next slot on by one. The clone itself is then destroyed.
            m_clickNum--;
            m_hideRectArray[m_clickRectArray.Count].transform.Find("index").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			//把点击后显示的指针添加到点击的指针list中
            m_clickRectArray.Add(m_hideRectArray[m_clickRectArray.Count]);
			//销毁点击之后显示的指针
            Destroy(sender);
            // Input reopens while slots remain; the last correct click goes straight to ToFinish.
            if (m_clickNum > 0)
            {
                ContinueClick();
            }
            else
                StartCoroutine(ToFinish());
        }
        else
        {
            
			//更改显示的指针
			sender.transform.Find("red").GetComponent<SpriteRenderer>().sortingOrder ++;
            // A wrong pick blinks red on the clone and gray on the slot, six steps of 0.15 s, then
            // flies back. The round's success flag is left as it was, so the player can simply
            // retry.
            for (int i = 0; i < 6; i++)
            {
                if (i % 2 == 0)
                {
                    sender.transform.Find("red").gameObject.SetActive(true);
                    m_hideRectArray[m_clickRectArray.Count].transform.Find("gray").gameObject.SetActive(true);
                }
                else
                {
                    sender.transform.Find("red").gameObject.SetActive(false);
                    m_hideRectArray[m_clickRectArray.Count].transform.Find("gray").gameObject.SetActive(false);
                }
                yield return new WaitForSeconds(0.15f);
            }

            iTween.MoveTo(sender, iTween.Hash(
                "x", m_clickPos.x,
                "y", m_clickPos.y,
                "easeType", "linear",
                "time", 0.5f));
            // Waits past the 0.5 s return flight before removing the clone and reopening input.
            yield return new WaitForSeconds(0.55f);
            Destroy(sender);
            ContinueClick();
        }
    }


    void SetScene1()
    {
        // Level 0 uses one white rect, positioned from the code below.
        m_whiteRect = Instantiate(m_whiteRectPrefab);
        m_whiteRect.transform.SetParent(m_parent.transform);

        // The button row is not under m_parent, so NewTest's Destroy of m_parent does not remove
        // it.
        GameObject clickBoxPloteObj = Instantiate(m_ButtonPrefab);
        clickBoxPloteObj.transform.position=new Vector3(0,-5.4f);
    	
        for(int filePloteObjnum=1;filePloteObjnum<=4;filePloteObjnum++)
        {
            
            m_buttonBubble[filePloteObjnum-1] = clickBoxPloteObj.transform.Find (filePloteObjnum.ToString()).gameObject;
            

        }
        int rectIndex = m_lvIndex[m_currentTest];

        if (rectIndex > 1000)
        {
            m_rectNane.Add(rectIndex / 1000);
        }

        if (rectIndex > 100)
        {
            m_rectNane.Add(rectIndex % 1000 / 100);
        }

        if (rectIndex > 10)
        {
            m_rectNane.Add(rectIndex % 100 / 10);
        }

        m_rectNane.Add(rectIndex % 10);

        // Clicks required per code length: 5 for two digits, 3 for three, 4 for four. For 221 with
        // m_rectIndex 10, the slots are 10, 11 and 12, expecting digits [1], [2] and [0] of the
        // pattern: "2", "1", "2".
        if (m_rectNane.Count == 2)
        {
            m_clickNum = 5;
        }
        else if (m_rectNane.Count == 3)
        {
            m_clickNum = 3;
        }
        else if (m_rectNane.Count == 4)
        {
            m_clickNum = 4;
        }
        int temp = 0;
        for (int i = 0; i < m_rectNane.Count; i++)
        {
            if (i == 0)
            {
                temp = m_rectNane[i];
            }
            if (temp != m_rectNane[i] && temp < 10)
            {
                temp = temp * 10 + m_rectNane[i];
            }
        }

        // A fresh round draws a new shown count. Random.Range(8, 15) gives 8 to 14. After a redo
        // the flag is false and the count is kept.
        if (m_currentTestIsCorrect)
        {
            if (m_currentLevel < 2)
            {
                m_rectIndex = Random.Range(8, 15);
            }
            else
                m_rectIndex = m_rectNane.Count == 3 ? 3 : 4;
        }

        // Places the rect by its digit pair, the same corners MouseDown tweens to.
        int[] xx = new int[] { 12, 21 };
        if (temp == xx[0] || temp == xx[1])
        {
            m_whiteRect.transform.position = new Vector3(5, -4);
        }
        int[] xx1 = new int[] { 13, 31 };
        if (temp == xx1[0] || temp == xx1[1])
        {
            m_whiteRect.transform.position = new Vector3(-5, -4);
        }
        int[] xx2 = new int[] { 24, 42 };
        if (temp == xx2[0] || temp == xx2[1])
        {
            m_whiteRect.transform.position = new Vector3(5, 4);
        }
        int[] xx3 = new int[] { 34, 43 };
        if (temp == xx3[0] || temp == xx3[1])
        {
            m_whiteRect.transform.position = new Vector3(-5, 4);
        }
        // Builds the chain to at least 30 pieces (32 for 4-digit codes), joining each piece's Dot1
        // to the previous Dot2 as in BuildSectionUI.
        while (m_hideRectArray.Count < 30)
        {
            for (int i = 0; i < m_rectNane.Count; i++)
            {
                m_hideRectArray.Add(Instantiate(m_directionPrefab.transform.Find(m_rectNane[i].ToString()).gameObject));
                m_hideRectArray[m_hideRectArray.Count - 1].transform.SetParent(m_whiteRect.transform.Find("Rect"));
                m_hideRectArray[m_hideRectArray.Count - 1].name = m_rectNane[i].ToString();

                // Pieces after the first m_rectIndex stay active but get a transparent "index"
                // sprite. The visible ones go into m_clickRectArray, so its Count starts at
                // m_rectIndex.
                if (m_hideRectArray.Count > m_rectIndex)
                {
                    m_hideRectArray[m_hideRectArray.Count - 1].transform.Find("index").GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                }
                else
                {
                    m_clickRectArray.Add(m_hideRectArray[m_hideRectArray.Count - 1]);
                }

                if (m_hideRectArray.Count == 1)
                {
                    m_hideRectArray[m_hideRectArray.Count - 1].transform.localPosition = Vector3.zero;
                }
                else
                {
                    m_hideRectArray[m_hideRectArray.Count - 1].transform.position = new Vector3(
                        m_hideRectArray[m_hideRectArray.Count - 2].transform.Find("Dot2").position.x -
                            m_hideRectArray[m_hideRectArray.Count - 1].transform.Find("Dot1").localPosition.x,
                        m_hideRectArray[m_hideRectArray.Count - 2].transform.Find("Dot2").position.y -
                            m_hideRectArray[m_hideRectArray.Count - 1].transform.Find("Dot1").localPosition.y,
                        0);
                }
            }
        }

        // Points handle "1" toward the first piece of the last full cycle, using Atan2 degrees
        // from +x.
        Vector3 vt = m_hideRectArray[m_hideRectArray.Count - m_rectNane.Count].transform.position - m_whiteRect.transform.Find("1").position;
        vt.Normalize();
        float f = Mathf.Atan2(vt.y, vt.x) * Mathf.Rad2Deg;
        m_whiteRect.transform.Find("1").rotation = Quaternion.Euler(0f, 0f, f);
    }
}
