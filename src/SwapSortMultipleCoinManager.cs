/*
 * Runs a six-question coin counting exercise: ten copies of one coin are laid out in two rows of
 * five, a target coin sits at the cloud, and the player picks how many coins from the start of the
 * row match it. Start loads prefabs, draws random values for every question up front, then builds
 * the scene, where InitMoney places the coins. A hover or click, or on tablets a hover plus the
 * confirm button, picks a prefix of the row and starts MoveMoney. MoveMoney works out the correct
 * count by dividing numbers parsed from object names, animates that many copies onto the row, and
 * reports the outcome through Finish. NewTest tears everything down and rebuilds the current
 * question.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Swap sort multiple coin manager.
/// </summary>
public class SwapSortMultipleCoinManager : SectionManager
{
    /// <summary>
    /// Instance of the background prefab, parked off screen; only its sprite is used, copied onto
    /// the scene's Background object.
    /// </summary>
    private GameObject m_bj;
    private GameObject m_bd;
    private GameObject m_cloud;
    /// <summary>
    /// Off-screen template; InitMoney clones its grandchildren rather than the template itself.
    /// </summary>
    private GameObject m_money;


    private bool m_enter;
    /// <summary>
    /// Index of the question being played, from 0 up to m_maxTest; it advances only on a correct
    /// answer, so a failed question is rebuilt with the same random values.
    /// </summary>
    private int m_currentTest = 0;

    private int m_maxTest = 6;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Blocks all input in MouseActions from the moment a choice is committed; PassTrouble and
    /// Failing leave it set, and in this class only NewTest clears it.
    /// </summary>
    private bool m_duringAnimation;

    private GameObject m_obj;
    /// <summary>
    /// The last coin hovered or clicked; the number after RR in its name is the player's chosen
    /// count when the choice is committed.
    /// </summary>
    private GameObject m_obj2;

    private int m_currentLevel;

    private GameObject m_bjPrefabs;
    private GameObject m_bdPrefabs;
    private GameObject m_cloudPrefabs;
    private GameObject m_moneyPrefabs;

    /// <summary>
    /// The ten row coins, named RR1 to RR10 in placement order.
    /// </summary>
    private List<GameObject> m_listMoney = new List<GameObject>();
    /// <summary>
    /// Holds the single target coin of the current question.
    /// </summary>
    private List<GameObject> m_listMoney1 = new List<GameObject>();
    /// <summary>
    /// Copies spawned by MoveMoney, one per coin in the correct count.
    /// </summary>
    private List<GameObject> m_listMoney2 = new List<GameObject>();
    /// <summary>
    /// Parent objects created per question and per answer, so NewTest can destroy them with their
    /// children.
    /// </summary>
    private List<GameObject> m_listEmpty = new List<GameObject>();
    /// <summary>
    /// Three values per question, always some ordering of 0, 1 and 2; InitMoney reads only entry
    /// m_currentTest % 2.
    /// </summary>
    private List<int> m_listmoneynumber = new List<int>();
    /// <summary>
    /// One value from 0 to 5 per question, selecting which child of m_money supplies the row and
    /// target coins.
    /// </summary>
    private List<int> m_listmoneynumber1 = new List<int>();

    private List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Start and stop points are stored in pairs, one pair per spawned copy, and drawBundleLines
    /// draws one line per pair.
    /// </summary>
    private List<Vector2> m_listvecStop = new List<Vector2>();
    private List<Vector2> m_listvecStart = new List<Vector2>();
    private Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };
    private VectorLine line;
    /// <summary>
    /// When false, the next drawBundleLines call reconfigures the VectorCanvas and then sets it
    /// back to true.
    /// </summary>
    bool draw;
    // Use this for initialization
    void Start()
    {
        // Prefabs must be loaded and the per-question lists filled before BuildSectionUI, because
        // InitMoney indexes both.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
        InitAllfont();
    }
    // Update is called once per frame
    void Update()
    {
    }
    protected override void LoadAssetBundle()
    {
        // Loads the four prefabs by name from p_assetBundle, which must already be set.
        m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section4_bj");
        m_bdPrefabs = p_assetBundle.LoadAsset<GameObject>("section4_bd");
        m_cloudPrefabs = p_assetBundle.LoadAsset<GameObject>("section4_cloud");
        m_moneyPrefabs = p_assetBundle.LoadAsset<GameObject>("section1_money");

    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        // All six questions are drawn here, so a retried question reuses its values; the integer
        // Random.Range excludes its upper bound, so a is 0 to 5.
        for (int i = 0; i < m_maxTest; i++)
        {
            InitNummber1();
            int a = Random.Range(0, 6);
            m_listmoneynumber1.Add(a);
        }
    }

    private void InitNummber1()
    {
        int a = 0, b = 0, c = 0;
        // Draws again until the three values differ; with only 0, 1 and 2 possible, the result is
        // a permutation of them.
        do
        {
            a = Random.Range(0, 3);
            b = Random.Range(0, 3);
            c = Random.Range(0, 3);
        } while (a == b || a == c || b == c);

        m_listmoneynumber.Add(a);
        m_listmoneynumber.Add(b);
        m_listmoneynumber.Add(c);
    }

    private void InitMoney()
    {
        // This empty object becomes the parent of the row coins and is tracked in m_listEmpty so
        // NewTest destroys it.
        GameObject obj = new GameObject();
        m_listEmpty.Add(obj);
        for (int i = 0; i < 10; i++)
        {
            //实例化十个币子
            if (m_listmoneynumber1[m_currentTest] < 3)
            {
                if (m_currentTest < 3)//x1~x3
                {
                    GameObject money = Instantiate(m_money.transform.GetChild(m_listmoneynumber1[m_currentTest]).GetChild(m_currentTest % 2 + 2).gameObject);
                    m_listMoney.Add(money);
                }
                else
                {
                    GameObject money = Instantiate(m_money.transform.GetChild(m_listmoneynumber1[m_currentTest]).GetChild(m_currentTest % 2).gameObject);
                    m_listMoney.Add(money);
                }
            }
            else
            {
                GameObject money = Instantiate(m_money.transform.GetChild(m_listmoneynumber1[m_currentTest]).GetChild(m_currentTest % 2).gameObject);
                m_listMoney.Add(money);
            }
        }

        // Two rows of five, with coin width w: the first row's x runs -2w, -w, 0, w, 2w at y -1.2,
        // and the second row repeats these x one coin height lower.
        for (int i = 0; i < m_listMoney.Count; i++)
        {
            if (i < 5)
            {
                m_listMoney[i].transform.position = new Vector2(-m_listMoney[i].GetComponent<SpriteRenderer>().bounds.size.x * 2 + i * m_listMoney[i].GetComponent<SpriteRenderer>().bounds.size.x, -1.2f);
            }
            else
            {
                m_listMoney[i].transform.position = new Vector2(-m_listMoney[i].GetComponent<SpriteRenderer>().bounds.size.x * 2 + (i - 5) * m_listMoney[i].GetComponent<SpriteRenderer>().bounds.size.x, -1.2f - m_listMoney[i].GetComponent<SpriteRenderer>().bounds.size.y);
            }
            m_listMoney[i].GetComponent<BoxCollider2D>().enabled = true;
            // The clone's own name moves to its first child before the rename, because MoveMoney
            // later parses four characters from index 2 of that child name as the divisor.
            m_listMoney[i].transform.GetChild(0).name = m_listMoney[i].name;
            // Input handlers read the chosen count from this 1-based number, so picking RR7 means
            // seven coins.
            m_listMoney[i].name = "RR" + (i + 1);

            m_listMoney[i].transform.parent = obj.transform;
        }


        // The target clones child m_listmoneynumber1[test] + m_listmoneynumber[test % 2],
        // grandchild test % 2. Values 2 and 1 give child 3, and the index moves up by one when the
        // first value is 5 and the sum is 6, so 5 and 1 give child 7.
        if (m_listmoneynumber1[m_currentTest] < 3)
        {
            if (m_currentTest < 3)//x1~x3
            {
                if (m_listmoneynumber1[m_currentTest] == 5 && m_listmoneynumber1[m_currentTest] + m_listmoneynumber[m_currentTest % 2] == 6)
                {
                    GameObject money1 = Instantiate(m_money.transform.GetChild(m_listmoneynumber1[m_currentTest] + m_listmoneynumber[m_currentTest % 2] + 1).GetChild(m_currentTest % 2).gameObject);
                    m_listMoney1.Add(money1);

                }
                else
                {
                    GameObject money1 = Instantiate(m_money.transform.GetChild(m_listmoneynumber1[m_currentTest] + m_listmoneynumber[m_currentTest % 2]).GetChild(m_currentTest % 2).gameObject);
                    m_listMoney1.Add(money1);
                }
            }
            else
            {
                if (m_listmoneynumber1[m_currentTest] == 5 && m_listmoneynumber1[m_currentTest] + m_listmoneynumber[m_currentTest % 2] == 6)
                {
                    GameObject money1 = Instantiate(m_money.transform.GetChild(m_listmoneynumber1[m_currentTest] + m_listmoneynumber[m_currentTest % 2] + 1).GetChild(m_currentTest % 2).gameObject);
                    m_listMoney1.Add(money1);

                }
                else
                {
                    GameObject money1 = Instantiate(m_money.transform.GetChild(m_listmoneynumber1[m_currentTest] + m_listmoneynumber[m_currentTest % 2]).GetChild(m_currentTest % 2).gameObject);
                    m_listMoney1.Add(money1);
                }
            }
        }
        else
        {
            if (m_listmoneynumber1[m_currentTest] == 5 && m_listmoneynumber1[m_currentTest] + m_listmoneynumber[m_currentTest % 2] == 6)
            {
                GameObject money1 = Instantiate(m_money.transform.GetChild(m_listmoneynumber1[m_currentTest] + m_listmoneynumber[m_currentTest % 2] + 1).GetChild(m_currentTest % 2).gameObject);
                m_listMoney1.Add(money1);

            }
            else
            {
                GameObject money1 = Instantiate(m_money.transform.GetChild(m_listmoneynumber1[m_currentTest] + m_listmoneynumber[m_currentTest % 2]).GetChild(m_currentTest % 2).gameObject);
                m_listMoney1.Add(money1);
            }
        }
        // The target is placed at the cloud, and MoveMoney centres the copies and lines on its x.
        m_listMoney1[0].transform.position = m_cloud.transform.position;

    }

    protected override void BuildSectionUI()
    {
        // Runs after InitGameVariables and again from NewTest, rebuilding the board, cloud and
        // template each time before InitMoney uses them.
        p_player.transform.position = new Vector2(-9f, -3.8f);
        m_bj = Instantiate(m_bjPrefabs, new Vector2(100f, 100f), Quaternion.identity);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
        m_bd = Instantiate(m_bdPrefabs, new Vector2(0f, -1.8f), Quaternion.identity);
        m_cloud = Instantiate(m_cloudPrefabs, new Vector2(0f, 3.19f), Quaternion.identity);
        m_money = Instantiate(m_moneyPrefabs, new Vector2(100f, 100f), Quaternion.identity);
        InitMoney();
    }

    private void RedoCurrentTest()
    {
        // Rebuilds the current question without advancing m_currentTest.
        m_currentTestIsCorrect = false;
        NewTest();
    }





    /// <summary>
    /// On tablets a hover only previews the choice and shows the confirm button; pressing the
    /// confirm button commits the previewed m_obj2.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        if (sender != p_iOSConfirmButton)
        {
            m_obj = sender;
        }
        if (sender != p_iOSConfirmButton)
        {
            if (sender.name.Substring(0, 2) == "RR" && eventString == "enter")
            {
                // Every coin drops to order 4 first, since this path handles no exit event, then
                // coins up to num rise to order 8 so the selection shows as a prefix; hovering RR4
                // raises indices 0 to 3.
                for (int i = 0; i < m_listMoney.Count; i++)
                {
                    m_listMoney[i].GetComponent<SpriteRenderer>().sortingOrder = 4;
                }
                m_obj = sender;
                int num = int.Parse(m_obj.name.Substring(2, m_obj.name.Length - 2));
                for (int i = 0; i < num; i++)
                {
                    m_listMoney[i].GetComponent<SpriteRenderer>().sortingOrder = 8;
                }
                m_obj2 = m_obj;

                ChangeiOSConfirmButton(true);
            }
        }

        if (sender == p_iOSConfirmButton)
        {
            if (m_obj2.name.Substring(0, 2) == "RR" && eventString == "down")
            {
                ChangeiOSConfirmButton(false);

                m_duringAnimation = true;
                // Coins from index num on are hidden and every collider is disabled so no further
                // pick registers. The board moves off screen and MoveMoney starts with the chosen
                // coin.
                int num = int.Parse(m_obj2.name.Substring(2, m_obj2.name.Length - 2));
                for (int i = num; i < m_listMoney.Count; i++)
                {
                    m_listMoney[i].GetComponent<SpriteRenderer>().enabled = false;
                }
                for (int i = 0; i < m_listMoney.Count; i++)
                {
                    m_listMoney[i].GetComponent<BoxCollider2D>().enabled = false;
                }
                for (int i = 0; i < num; i++)
                {
                    m_listMoney[i].GetComponent<SpriteRenderer>().sortingOrder = 8;
                }
                m_bd.transform.position = new Vector2(100f, 100f);

                StartCoroutine(MoveMoney(m_obj2));
            }
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Ignores everything during an animation, then lets the base class handle shared input;
        // p_blocked and status-bar children end handling after that.
        if (m_duringAnimation) { return; }
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }
        if (sender == p_redo)
        {
            if (eventString == "down")
            {
                RedoCurrentTest();
                ChangeiOSConfirmButton(false);
            }
        }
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
            // On desktop, enter previews the prefix, down commits it at once with the same steps
            // as the tablet confirm, and exit drops every coin back to order 4.
            if (sender.name.Substring(0, 2) == "RR")
            {
                if (eventString == "enter")
                {
                    m_obj = sender;
                    int num = int.Parse(m_obj.name.Substring(2, m_obj.name.Length - 2));
                    for (int i = 0; i < num; i++)
                    {
                        m_listMoney[i].GetComponent<SpriteRenderer>().sortingOrder = 8;
                    }
                    m_obj2 = m_obj;
                }
                if (eventString == "down")
                {
                    m_duringAnimation = true;
                    m_obj2 = sender;
                    int num = int.Parse(m_obj2.name.Substring(2, m_obj2.name.Length - 2));
                    for (int i = num; i < m_listMoney.Count; i++)
                    {
                        m_listMoney[i].GetComponent<SpriteRenderer>().enabled = false;
                    }
                    for (int i = 0; i < m_listMoney.Count; i++)
                    {
                        m_listMoney[i].GetComponent<BoxCollider2D>().enabled = false;
                    }
                    for (int i = 0; i < num; i++)
                    {
                        m_listMoney[i].GetComponent<SpriteRenderer>().sortingOrder = 8;
                    }
                    m_bd.transform.position = new Vector2(100f, 100f);
                    StartCoroutine(MoveMoney(m_obj2));
                }
                if (eventString == "exit")
                {
                    for (int i = 0; i < m_listMoney.Count; i++)
                    {
                        m_listMoney[i].GetComponent<SpriteRenderer>().sortingOrder = 4;
                    }
                }
            }
        }
    }

    private int CountTimes(int a, int b)
    {
        int times = 0;
        // Integer division drops any remainder, so 10 and 3 give 3; a zero b throws
        // DivideByZeroException.
        times = a / b;
        return times;
    }


    /// <summary>
    /// Animates the answer for the chosen coin gameobj, then compares the count in its RR name with
    /// the computed count to pick the outcome.
    /// </summary>
    IEnumerator MoveMoney(GameObject gameobj)
    {
        GameObject empty = new GameObject();
        m_listEmpty.Add(empty);

        yield return new WaitForSeconds(0.1f);
        // The correct count is the target's number divided by the row coin's number, each parsed
        // from four characters at index 2 of a name; 10 over 2 gives 5.
        int num = CountTimes(int.Parse(m_listMoney1[0].name.Substring(2, 4)), int.Parse(m_listMoney[0].transform.GetChild(0).name.Substring(2, 4)));

        for (int i = 0; i < num; i++)
        {
            GameObject money = Instantiate(m_listMoney[0].gameObject);
            money.GetComponent<SpriteRenderer>().enabled = false;
            money.transform.localScale = new Vector2(0.6f, 0.6f);
            money.transform.parent = empty.transform;
            // Copies are centred on the target's x at y 1.5: for num 4 the offsets are -1.5w,
            // -0.5w, 0.5w, 1.5w; for num 3, num / 2 is 1 and the offsets are -w, 0, w.
            if (num % 2 == 0)
            {
                money.transform.position = new Vector2(m_listMoney1[0].transform.position.x - num / 2 * money.GetComponent<SpriteRenderer>().bounds.size.x + money.GetComponent<SpriteRenderer>().bounds.size.x * (0.5f + i), 1.5f);

            }
            else
            {
                money.transform.position = new Vector2(m_listMoney1[0].transform.position.x - num / 2 * money.GetComponent<SpriteRenderer>().bounds.size.x + money.GetComponent<SpriteRenderer>().bounds.size.x * i, 1.5f);

            }
            m_listMoney2.Add(money);
        }

        for (int i = 0; i < m_listMoney2.Count; i++)
        {
            // Each line runs from a copy's top edge to the target's bottom edge.
            m_listvecStart.Add(new Vector2(m_listMoney2[i].transform.position.x, m_listMoney2[i].transform.position.y + m_listMoney2[i].GetComponent<SpriteRenderer>().bounds.size.y / 2));
            m_listvecStop.Add(new Vector2(m_listMoney1[0].transform.position.x, m_listMoney1[0].transform.position.y - m_listMoney1[0].GetComponent<SpriteRenderer>().bounds.size.y / 2));
        }

        // Clearing draw lets drawBundleLines set up the canvas for these lines.
        draw = false;
        drawBundleLines();


        yield return new WaitForSeconds(0.1f);

        // Copies start hidden and appear only after the lines are drawn; the lines are removed 0.2
        // s later.
        for (int i = 0; i < m_listMoney2.Count; i++)
        {
            m_listMoney2[i].GetComponent<SpriteRenderer>().enabled = true;
        }

        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();

        // Correct answer: each copy slides onto the matching row coin and grows to scale 1,
        // started 0.1 s apart. The last wait covers the 0.8 s tweens plus the stagger before
        // PassTrouble.
        if (num == int.Parse(gameobj.name.Substring(2, gameobj.name.Length - 2)))
        {
            for (int i = 0; i < int.Parse(gameobj.name.Substring(2, gameobj.name.Length - 2)); i++)
            {
                iTween.MoveTo(m_listMoney2[i].gameObject, iTween.Hash("x", m_listMoney[i].transform.position.x, "y", m_listMoney[i].transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.easeOutExpo));
                iTween.ScaleTo(m_listMoney2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.8f, "easetype", iTween.EaseType.easeOutExpo));

                yield return new WaitForSeconds(0.1f);
            }
            yield return new WaitForSeconds(0.9f + 0.1f * int.Parse(gameobj.name.Substring(2, gameobj.name.Length - 2)));
            PassTrouble();
        }//答对
        else if (num < int.Parse(gameobj.name.Substring(2, gameobj.name.Length - 2)))
        {
            // Too many chosen: after num copies land, the chosen row coins with no copy (indices
            // num to N-1) show a sprite from their first child's first child and drop to y -4.7.
            for (int i = 0; i < num; i++)
            {
                iTween.MoveTo(m_listMoney2[i].gameObject, iTween.Hash("x", m_listMoney[i].transform.position.x, "y", m_listMoney[i].transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.easeOutExpo));
                iTween.ScaleTo(m_listMoney2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.8f, "easetype", iTween.EaseType.easeOutExpo));
                yield return new WaitForSeconds(0.1f);
            }
            yield return new WaitForSeconds(0.9f + 0.1f * num);
            for (int i = num; i < int.Parse(gameobj.name.Substring(2, gameobj.name.Length - 2)); i++)
            {
                m_listMoney[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                m_listMoney[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 10;
                iTween.MoveTo(m_listMoney[i].gameObject, iTween.Hash("y", -4.7f, "time", 0.6f, "easetype", iTween.EaseType.easeOutExpo));
            }
            yield return new WaitForSeconds(0.65f);
            // The beacon becomes a tall thin bar at the left edge of coin num. It moves to coin 5,
            // the first of the second row, when N is 6, or when N is above 6 and num is at most 5;
            // N 8 with num 3 uses coin 5.
            p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);
            if (int.Parse(gameobj.name.Substring(2, gameobj.name.Length - 2)) < 6 || (int.Parse(gameobj.name.Substring(2, gameobj.name.Length - 2)) > 6 && num > 5))
            {
                p_beaconMiddle.transform.position = new Vector2(m_listMoney[num].transform.position.x - m_listMoney[num].GetComponent<SpriteRenderer>().bounds.size.x / 2, 0);
            }
            else
            {
                p_beaconMiddle.transform.position = new Vector2(m_listMoney[5].transform.position.x - m_listMoney[5].GetComponent<SpriteRenderer>().bounds.size.x / 2, 0);
            }
            Failing();
        }//答错；
        else if (num > int.Parse(gameobj.name.Substring(2, gameobj.name.Length - 2)))
        {
            // Too few chosen: all num copies land, some over row coins hidden at commit. Copies N
            // to num-1 show the sprite at child(0).child(1) and drop, and the beacon follows the
            // mirrored rule on the copies.
            for (int i = 0; i < num; i++)
            {
                iTween.MoveTo(m_listMoney2[i].gameObject, iTween.Hash("x", m_listMoney[i].transform.position.x, "y", m_listMoney[i].transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.easeOutExpo));
                iTween.ScaleTo(m_listMoney2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.8f, "easetype", iTween.EaseType.easeOutExpo));
                yield return new WaitForSeconds(0.1f);
            }
            yield return new WaitForSeconds(0.9f + 0.1f * num);
            for (int i = int.Parse(gameobj.name.Substring(2, gameobj.name.Length - 2)); i < num; i++)
            {
                m_listMoney2[i].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 10;
                m_listMoney2[i].transform.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                iTween.MoveTo(m_listMoney2[i].gameObject, iTween.Hash("y", -4.7f, "time", 0.6f, "easetype", iTween.EaseType.easeOutExpo));
            }
            yield return new WaitForSeconds(0.65f);
            p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);

            if (num < 6 || (num > 6 && int.Parse(gameobj.name.Substring(2, gameobj.name.Length - 2)) > 5))
            {
                p_beaconMiddle.transform.position = new Vector2(m_listMoney2[int.Parse(gameobj.name.Substring(2, gameobj.name.Length - 2))].transform.position.x - m_listMoney2[int.Parse(gameobj.name.Substring(2, gameobj.name.Length - 2))].GetComponent<SpriteRenderer>().bounds.size.x / 2, 0);
            }
            else
            {
                p_beaconMiddle.transform.position = new Vector2(m_listMoney2[5].transform.position.x - m_listMoney2[5].GetComponent<SpriteRenderer>().bounds.size.x / 2, 0);
            }
            Failing();
        }//答错；
    }

    private void PassTrouble()
    {
        // Both outcomes leave m_duringAnimation set, so input stays blocked while Finish reports
        // the result.
        m_duringAnimation = true;
        m_currentTestIsCorrect = true;
        Finish();
    }

    private void Failing()
    {
        m_duringAnimation = true;
        m_currentTestIsCorrect = false;
        Finish();
    }

    private void InitAllfont()
    {

    }

    protected override void NewTest()
    {
        // Destroys every object of the question, including background, board, cloud and template,
        // and clears the line points and vector canvas. It then rebuilds the same m_currentTest,
        // and clearing m_duringAnimation here reopens input.
        DesstroyList(m_listMoney);
        DesstroyList(m_listMoney1);
        DesstroyList(m_listMoney2);
        DesstroyList(m_listEmpty);

        Destroy(m_bj);
        Destroy(m_bd);
        Destroy(m_cloud);
        Destroy(m_money);

        m_listvecStart.Clear();
        m_listvecStop.Clear();

        if (GameObject.Find("VectorCanvas") != null) { Destroy(GameObject.Find("VectorCanvas")); }
        draw = true;

        m_duringAnimation = false;


        BuildSectionUI();
        ChangeiOSConfirmButton(false);

    }

    /// <summary>
    /// Unity's Destroy takes effect later in the frame, but the list is emptied at once so the next
    /// question starts indexing from zero.
    /// </summary>
    private void DesstroyList(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i]);
        }
        list.Clear();
    }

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
            m_currentTest += 1;
            // The fraction is taken after the increment, so the third correct answer reports 3 / 6
            // = 0.5.
            float percentage = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentage);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second, then hands control to OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }


    /// <summary>
    /// Rebuilds one VectorLine per start/stop pair, reusing linePoints as scratch. With draw false
    /// it switches the VectorCanvas found by name to world space at sortingOrder 10, then sets draw
    /// so this runs once until draw is cleared again.
    /// </summary>
    void drawBundleLines()
    {

        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();

        for (int i = 0; i < m_listvecStop.Count; i++)
        {
            linePoints[0] = m_listvecStart[i];
            linePoints[1] = m_listvecStop[i];

            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(new Color32(43, 42, 42, 255));
            line.Draw();
            ListLines.Add(line);
        }
        if (GameObject.Find("VectorCanvas") && !draw)
        {
            draw = true;
            GameObject obj = GameObject.Find("VectorCanvas");
            obj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            obj.GetComponent<Canvas>().sortingOrder = 10;
        }
    }



}
