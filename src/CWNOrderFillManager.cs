/*
 * Runs an ordering exercise of seven rounds. In each round, bars of random, distinct lengths are
 * picked one at a time and animated into a stack at the lower left. The shortest bar is expected
 * at the bottom, and each next bar must be exactly one rank larger. InitGameVariables generates
 * all seven rounds up front, and BuildSectionUI builds the round chosen by m_currentTest.
 * MouseActions routes input to MouseDown, and a chain of iTween callbacks (Click, at level 4
 * Lv4ScaleG and Lv4Rect, then MoveRect, MoveRectDown and sometimes ToFInish) carries each bar to
 * its slot and ends in Finish. Each bar's name holds its ascending rank and m_MoveRect holds the
 * last filled slot's rank; comparing the two decides both correctness and placement, while
 * m_duringAnimation blocks input during a chain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Level selects the variant: 0 shows unlabelled bars with values 1–9, 1 adds value labels, 2 and 3
/// hide the bars behind labelled buttons (three bars at level 2, four otherwise), and 4 uses
/// buttons on which all four picks are made before any bar moves.
/// </summary>
public class CWNOrderFillManager : SectionManager
{
    /// <summary>
    /// Bar instances of the current round, in the same order as m_Num[m_currentTest]; each is
    /// renamed to its ascending rank ("0" is the shortest), and all are destroyed together with
    /// m_parent.
    /// </summary>
    private List<GameObject> m_Rect = new List<GameObject>();
    /// <summary>
    /// Level 4 only: bars in the order they were picked; MoveRectDown removes the head after it
    /// lands and Click is then called on the next one.
    /// </summary>
    private List<GameObject> m_clickRectArray = new List<GameObject>();
    /// <summary>
    /// Bars that landed wrongly this round; the ranks of the first two entries decide whether
    /// ToFInish plays.
    /// </summary>
    private List<GameObject> m_error = new List<GameObject>();
    /// <summary>
    /// Marker object built once and kept across rounds because it is not under m_parent; its
    /// children "1" to "3" are moved to bar-end x positions each round.
    /// </summary>
    private GameObject m_greedRect;
    private GameObject m_parent;
    /// <summary>
    /// Tablet input: the object touched on "down" that will receive the pick on "up", or null.
    /// </summary>
    private GameObject m_iosClickObj;
    /// <summary>
    /// Rounds per session; also the divisor of the status-bar fill ratio in Finish.
    /// </summary>
    private int m_maxTest = 7;
    private int m_currentTest;
    /// <summary>
    /// Cleared by any wrong placement and by RedoCurrentTest; set back to true only when a round is
    /// built.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions drops every input event; set as soon as a bar starts animating.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;
    /// <summary>
    /// Ascending copy of the current round's values; its last element is the longest bar and scales
    /// every other bar.
    /// </summary>
    private List<int> m_recordNum = new List<int>();
    private int[][] m_Num;
    /// <summary>
    /// Per-round indexes 0–6 into the three palettes, unique within a round so no two bars share a
    /// hue.
    /// </summary>
    private int[][] m_color;
    /// <summary>
    /// Seven hues in three shades: m_color1 is the base used on M, m_color2 a lighter shade for MP
    /// and the caps, m_color3 a darker shade for R.
    /// </summary>
    private Color[] m_color1;
    private Color[] m_color2;
    private Color[] m_color3;
    /// <summary>
    /// Picks made this round; compared with the bar count (3 or 4) to know when the last bar has
    /// landed.
    /// </summary>
    private int m_clickNum;
    /// <summary>
    /// Rank, as text, of the highest stack slot filled so far; string.Empty before the first bar of
    /// a round lands.
    /// </summary>
    private string m_MoveRect;
    /// <summary>
    /// Per-round horizontal offsets in [-2, 2] added to each bar's starting x of -4.
    /// </summary>
    private float[][] m_posX;
    private GameObject m_greedRectPrefab;
    private GameObject m_rectPrefab;
    private GameObject m_numButtonPrefab;
    private GameObject m_RectButtonPrefab;
    private GameObject m_BK;
    // Use this for initialization
    void Start()
    {
        // The order matters: prefabs must be loaded before InitGameVariables reads m_BK, and the
        // rounds must exist before BuildSectionUI reads m_Num.
        base.BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {

    }

    protected override void LoadAssetBundle()
    {
        // Sets the default Chinese font on every TextMesh of the prefabs so all instances inherit
        // it; font and renderer material are set as a pair because a TextMesh draws with its
        // MeshRenderer's material.
        Font CnF = ResourceManager.Instance.defaultChineseFont;
        m_greedRectPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_LvRect");
        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_Rect");
        m_rectPrefab.transform.Find("text").GetComponent<TextMesh>().font = CnF;
        m_rectPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = CnF.material;
        m_numButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_NumButton");
        m_numButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = CnF;
        m_numButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = CnF.material;
        m_RectButtonPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_RectButton");
        m_RectButtonPrefab.transform.Find("text").GetComponent<TextMesh>().font = CnF;
        m_RectButtonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = CnF.material;
        // The level 4 button has a second label under child Y that shows the pick number.
        m_RectButtonPrefab.transform.Find("Y").Find("text").GetComponent<TextMesh>().font = CnF;
        m_RectButtonPrefab.transform.Find("Y").Find("text").GetComponent<MeshRenderer>().material = CnF.material;
        m_BK = p_assetBundle.LoadAsset<GameObject>("Section5_BK");
    }

    protected override void InitGameVariables()
    {
        // Read once here; the level selects the bar count, the value range and how bars are shown
        // and picked.
        m_currentLevel = GameController.Instance.currentLevel;
        m_Num = new int[m_maxTest][];
        m_color = new int[m_maxTest][];
        m_posX = new float[m_maxTest][];
        m_color1 = new Color[7];
        m_color2 = new Color[7];
        m_color3 = new Color[7];
        m_color1[0] = Color.red;
        m_color2[0] = new Color32(255, 130, 130, 255);
        m_color3[0] = new Color32(210, 0, 0, 255);
        m_color1[1] = new Color32(255, 0, 190, 255);
        m_color2[1] = new Color32(255, 130, 224, 255);
        m_color3[1] = new Color32(210, 4, 162, 255);
        m_color1[2] = new Color32(174, 0, 255, 255);
        m_color2[2] = new Color32(218, 140, 255, 255);
        m_color3[2] = new Color32(150, 0, 217, 255);
        m_color1[3] = new Color32(0, 138, 255, 255);
        m_color2[3] = new Color32(130, 198, 255, 255);
        m_color3[3] = new Color32(0, 117, 217, 255);
        m_color1[4] = new Color32(56, 215, 7, 255);
        m_color2[4] = new Color32(157, 235, 133, 255);
        m_color3[4] = new Color32(48, 183, 6, 255);
        m_color1[5] = new Color32(255, 246, 0, 255);
        m_color2[5] = new Color32(255, 251, 130, 255);
        m_color3[5] = new Color32(218, 209, 0, 255);
        m_color1[6] = new Color32(255, 156, 0, 255);
        m_color2[6] = new Color32(255, 206, 130, 255);
        m_color3[6] = new Color32(218, 133, 0, 255);

        // Draws distinct hue indexes: Random.Range(0, 7) returns 0–6, and on a clash with an
        // earlier column j is decremented so the same column is drawn again, e.g. draws 4, 4
        // redraw column 1 until it differs from 4.
        for (int i = 0; i < m_maxTest; i++)
        {
            m_color[i] = new int[m_currentLevel == 2 ? 3 : 4];
            for (int j = 0; j < (m_currentLevel == 2 ? 3 : 4); j++)
            {
                m_color[i][j] = Random.Range(0, 7);

                if (j > 0)
                {
                    for (int temp = 0; temp < j; temp++)
                    {
                        if (m_color[i][j] == m_color[i][temp])
                        {
                            j--;
                        }
                    }
                }
            }
        }

        for (int i = 0; i < m_maxTest; i++)
        {
            m_Num[i] = new int[m_currentLevel == 2 ? 3 : 4];
            m_posX[i] = new float[m_currentLevel == 2 ? 3 : 4];
            for (int j = 0; j < (m_currentLevel == 2 ? 3 : 4); j++)
            {
                // Level 0 draws 1–9 because the integer Random.Range excludes its maximum; every
                // other level draws 200000–999999, so IntToString needs only one comma.
                if (m_currentLevel == 0)
                {
                    m_Num[i][j] = Random.Range(1, 10);
                }
                else
                {
                    m_Num[i][j] = Random.Range(200000, 1000000);
                }
                // The same redraw-on-clash rule keeps values unique within a round, so ranks are
                // unambiguous and m_recordNum has no ties.
                if (j > 0)
                {
                    for (int temp = 0; temp < j; temp++)
                    {
                        if (m_Num[i][j] == m_Num[i][temp])
                        {
                            j--;
                        }
                    }
                }
                // The float Random.Range includes both ends, giving 0–2; the coin flip (0–4 out of
                // 0–9) negates it about half the time, so starting x spans -6 to -2.
                m_posX[i][j] = Random.Range(0, 2f);
                if (Random.Range(0, 10) < 5)
                {
                    m_posX[i][j] = -m_posX[i][j];
                }
            }
        }
        m_currentTestIsCorrect = true;

        // Replaces the scene's "Background" sprite with the one from the loaded Section5_BK
        // prefab.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }

    protected override void BuildSectionUI()
    {
        // Every bar is parented here so NewTest can remove a whole round with a single Destroy.
        m_parent = new GameObject("Parend");
        for (int i = 0; i < (m_currentLevel == 2 ? 3 : 4); i++)
        {
            m_recordNum.Add(m_Num[m_currentTest][i]);
        }
        // Swap sort into ascending order; for example, 7, 2, 5, 9 becomes 2, 5, 7, 9.
        for (int i = 0; i < m_recordNum.Count; i++)
        {
            for (int j = i + 1; j < m_recordNum.Count; j++)
            {
                if (m_recordNum[i] > m_recordNum[j])
                {
                    int temp = m_recordNum[j];
                    m_recordNum[j] = m_recordNum[i];
                    m_recordNum[i] = temp;
                }
            }
        }
        for (int i = 0; i < (m_currentLevel == 2 ? 3 : 4); i++)
        {
            m_Rect.Add(Instantiate(m_rectPrefab));
            // Length is the value over the largest value, so the longest bar gets x scale 1; for
            // example, 5 with a maximum of 9 gives about 0.556.
            m_Rect[i].transform.Find("M").localScale = new Vector3((float)m_Num[m_currentTest][i] / ((float)m_recordNum[m_recordNum.Count - 1]), 1, 1);
            // Names the bar by its index in the sorted list; with values 7, 2, 5, 9 the bars are
            // named "2", "0", "1", "3". Values are unique, so exactly one index matches.
            for (int j = 0; j < m_recordNum.Count; j++)
            {
                if (m_Num[m_currentTest][i] == m_recordNum[j])
                {
                    m_Rect[i].name = j.ToString();
                }
            }
            // Levels 0 and 1 pick by clicking the bar body M itself; levels 2–4 add a separate
            // button further down instead.
            if (m_currentLevel < 2)
            {
                m_Rect[i].transform.Find("M").gameObject.AddComponent<BoxCollider2D>();
                m_Rect[i].transform.Find("M").gameObject.AddComponent<OnMouseAction>();
            }
            // Rows start at y 3.5 and step down one unit per bar.
            m_Rect[i].transform.position = new Vector3(-4 + m_posX[m_currentTest][i], 3.5f - (i * 1f), 0);
            m_Rect[i].transform.Find("M").GetComponent<SpriteRenderer>().color = m_color1[m_color[m_currentTest][i]];
            m_Rect[i].transform.Find("R").GetComponent<SpriteRenderer>().color = m_color3[m_color[m_currentTest][i]];
            m_Rect[i].transform.Find("MP").GetComponent<SpriteRenderer>().color = m_color2[m_color[m_currentTest][i]];
            m_Rect[i].transform.Find("LMUP").GetComponent<SpriteRenderer>().color = m_color2[m_color[m_currentTest][i]];
            m_Rect[i].transform.Find("RMUP").GetComponent<SpriteRenderer>().color = m_color2[m_color[m_currentTest][i]];

            // Stretches MP from its local x to M's right edge, then places R after MP's end plus
            // R's own width and RMUP at MP's end, so the pieces follow M's length.
            float scaleOfMP = (m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x - m_Rect[i].transform.Find("MP").localPosition.x) / m_Rect[i].transform.Find("MP").GetComponent<SpriteRenderer>().bounds.size.x;
            m_Rect[i].transform.Find("MP").localScale = new Vector3(scaleOfMP, 1.02f, 1);
            m_Rect[i].transform.Find("R").transform.position = new Vector3(m_Rect[i].transform.Find("MP").position.x + m_Rect[i].transform.Find("MP").GetComponent<SpriteRenderer>().bounds.size.x + m_Rect[i].transform.Find("R").GetComponent<SpriteRenderer>().bounds.size.x, m_Rect[i].transform.Find("R").transform.position.y, 0);
            m_Rect[i].transform.Find("RMUP").transform.position = new Vector3(m_Rect[i].transform.Find("MP").position.x + m_Rect[i].transform.Find("MP").GetComponent<SpriteRenderer>().bounds.size.x, m_Rect[i].transform.Find("RMUP").transform.position.y, 0);
            // Levels 0–1 start with the bar drawn raised: M is offset by (0.5, 0.5), MP is hidden,
            // and LMUP and R are collapsed to zero height; Click later grows them and moves M back
            // by (-0.5, -0.5).
            if (m_currentLevel < 2)
            {
                m_Rect[i].transform.Find("M").localPosition = new Vector3(0.5f, 0.5f, 0);
                m_Rect[i].transform.Find("MP").gameObject.SetActive(false);
                m_Rect[i].transform.Find("R").gameObject.SetActive(true);
                m_Rect[i].transform.Find("RMUP").gameObject.SetActive(true);
                m_Rect[i].transform.Find("LMUP").gameObject.SetActive(true);
                // RMUP becomes a child of MP, which is why later code looks it up as MP/RMUP.
                m_Rect[i].transform.Find("RMUP").SetParent(m_Rect[i].transform.Find("MP"));
                m_Rect[i].transform.Find("LMUP").localScale = new Vector3(0, 0, 1);
                m_Rect[i].transform.Find("R").localScale = new Vector3(1, 0, 1);
                m_Rect[i].transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder += 1;
            }
            // Level 0 shows no value, so ordering must be judged by length alone.
            if (m_currentLevel == 0)
            {
                m_Rect[i].transform.Find("text").gameObject.SetActive(false);
            }
            if (m_currentLevel > 0)
            {
                m_Rect[i].transform.Find("text").gameObject.SetActive(true);
                // Puts the label at M's position plus half its width, then parents it to M so it
                // travels with the bar; MoveRect and MoveRectDown look for it there.
                m_Rect[i].transform.Find("text").position = new Vector3(m_Rect[i].transform.Find("M").position.x + (m_Rect[i].transform.Find("M").GetComponent<SpriteRenderer>().bounds.size.x / 2), m_Rect[i].transform.Find("M").position.y, 0);
                m_Rect[i].transform.Find("text").GetComponent<TextMesh>().text = IntToString(m_Num[m_currentTest][i]);
                m_Rect[i].transform.Find("text").SetParent(m_Rect[i].transform.Find("M"));
                // Levels 2–4 hide the bar and place a button labelled with the value at half of
                // M's width and half of its height from M's position; the pick is made on that
                // button.
                if (m_currentLevel > 1)
                {
                    GameObject obj;
                    if (m_currentLevel == 4)
                    {
                        obj = Instantiate(m_RectButtonPrefab);
                    }
                    else
                    {
                        obj = Instantiate(m_numButtonPrefab);
                    }
                    obj.transform.position = new Vector3(m_Rect[i].transform.Find("M").position.x + (m_Rect[i].transform.Find("M").GetComponent<SpriteRenderer>().bounds.size.x / 2), m_Rect[i].transform.Find("M").position.y + (m_Rect[i].transform.Find("M").GetComponent<SpriteRenderer>().bounds.size.y / 2), 0);
                    obj.name = "button";
                    obj.transform.Find("text").GetComponent<TextMesh>().text = IntToString(m_Num[m_currentTest][i]);
                    m_Rect[i].transform.Find("M").gameObject.SetActive(false);
                    m_Rect[i].transform.Find("MP").gameObject.SetActive(false);
                    m_Rect[i].transform.Find("R").gameObject.SetActive(false);
                    m_Rect[i].transform.Find("RMUP").gameObject.SetActive(true);
                    m_Rect[i].transform.Find("LMUP").gameObject.SetActive(false);
                    // RMUP stays active, but its new parent MP is inactive, so RMUP stays hidden
                    // until MouseDown or Lv4Rect reactivates MP.
                    m_Rect[i].transform.Find("RMUP").SetParent(m_Rect[i].transform.Find("MP"));
                    obj.transform.SetParent(m_Rect[i].transform);
                    obj.AddComponent<OnMouseAction>();
                    obj.AddComponent<BoxCollider2D>();
                }
            }
            m_Rect[i].transform.SetParent(m_parent.transform);
        }
        m_MoveRect = string.Empty;
        m_clickNum = 0;
        // The marker object survives NewTest, so it is instantiated only on the first round.
        if (!m_greedRect)
        {
            m_greedRect = Instantiate(m_greedRectPrefab);
        }
        // Markers "3", "2", "1" are set to x = -3.85 plus the width of ranks 0, 1 and 2; at level
        // 2 they shift one step, with "3" at -3.85 and "2", "1" at ranks 0 and 1. MoveRectDown
        // measures wrong bars against these lines.
        List<GameObject> greedObjList = new List<GameObject>();
        greedObjList.Add(m_greedRect.transform.Find("3").gameObject);
        greedObjList.Add(m_greedRect.transform.Find("2").gameObject);
        greedObjList.Add(m_greedRect.transform.Find("1").gameObject);

        for (int i = 0; i < m_Rect.Count; i++)
        {
            if (m_Rect[i].name == "0")
            {
                greedObjList[0].transform.position = new Vector3(-3.85f + (m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x), greedObjList[0].transform.position.y, 0);
                if (m_currentLevel == 2)
                {
                    greedObjList[0].transform.position = new Vector3(-3.85f, greedObjList[0].transform.position.y, 0);
                    greedObjList[1].transform.position = new Vector3(-3.85f + (m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x), greedObjList[1].transform.position.y, 0);
                }
            }
            if (m_Rect[i].name == "1")
            {
                if (m_currentLevel != 2)
                {
                    greedObjList[1].transform.position = new Vector3(-3.85f + (m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x), greedObjList[1].transform.position.y, 0);
                }
                if (m_currentLevel == 2)
                {
                    greedObjList[2].transform.position = new Vector3(-3.85f + (m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x), greedObjList[2].transform.position.y, 0);
                }
            }
            if (m_Rect[i].name == "2" && m_currentLevel != 2)
            {
                greedObjList[2].transform.position = new Vector3(-3.85f + (m_Rect[i].transform.Find("M").GetComponent<Renderer>().bounds.size.x), greedObjList[2].transform.position.y, 0);
            }
        }
        // Set again on every rebuild, which is why RedoCurrentTest clears it only after calling
        // NewTest.
        m_currentTestIsCorrect = true;
        p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
        p_player.transform.position = new Vector3(-7f, -1.7f, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // While a chain runs, every event is dropped, including the redo button.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")//按下再来一次按键
        {
            RedoCurrentTest();
        }
        // Status-bar children are handled only by the base class.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // For iOS, only accept one object at a time. When the finger first touches a button, the object is picked up in the case
        // Detect a touch on the button, then make sure it doesn't move off the button. Finally, register a 'click' when the finger is
        //  lifted off of the object (only if it's still the picked up object).
        if (ResourceManager.Instance.isTablet)
        {
            // The confirm button is excluded, so it never becomes the held object.
            if (sender != p_iOSConfirmButton)
            {
                // When a new object is touched, turn off the old one
                if (eventString == "down")
                {
                    if (m_iosClickObj)
                    {
                        MouseExit(m_iosClickObj);
                    }
                    MouseEnter(sender);
                    m_iosClickObj = sender;
                }
                // If the object travels outside of the button, disable the button (script will also catch 'up' events so we need to null out the object)
                if (eventString == "exit")
                {
                    if (m_iosClickObj)
                    {
                        if (sender == m_iosClickObj)
                        {
                            MouseExit(m_iosClickObj);
                            m_iosClickObj = null;
                        }
                    }
                }
                // When the finger is lifted from the GameObject, only do stuff if the object isn't null
                if (eventString == "up")
                {
                    if (m_iosClickObj)
                    {
                        MouseDown(m_iosClickObj);
                        m_iosClickObj = null;
                    }
                }
            }
        }

        // Fire click event immediately on non-iOS platforms
        else
        {
            // Desktop input maps enter and exit to hover feedback and down to an immediate pick.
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
    private void MouseDown(GameObject sender)
    {
        // The pick is counted first; level 4 uses the count as the pick label and starts animating
        // on the fourth pick.
        m_clickNum += 1;
        // Level 4 only records the pick: the button loses its handlers so it can't be picked
        // twice, takes the bar's base colour and shows its pick number.
        if (m_currentLevel == 4)
        {
            Destroy(sender.GetComponent<OnMouseAction>());
            Destroy(sender.GetComponent<BoxCollider2D>());
            sender.transform.Find("enter").gameObject.SetActive(false);
            sender.GetComponent<SpriteRenderer>().color = sender.transform.parent.Find("M").GetComponent<SpriteRenderer>().color;
            sender.transform.Find("Y").Find("text").GetComponent<TextMesh>().text = m_clickNum.ToString();
            sender.transform.Find("Y").gameObject.SetActive(true);
            m_clickRectArray.Add(sender.transform.parent.gameObject);
            // For example, picks on bars B, D, A, C store those bars in that order, and the fourth
            // pick starts Click on B.
            if (m_clickNum == 4)
            {
                m_duringAnimation = true;
                Click(m_clickRectArray[0]);
            }
        }
        else
        {
            // Other levels animate each pick at once and keep input blocked until MoveRectDown
            // clears the flag.
            m_duringAnimation = true;
            // Levels 2–3 swap the button for the bar and continue with M as the sender, so the
            // steps below and Click see the same layout as levels 0–1.
            if (m_currentLevel > 1)
            {
                sender.SetActive(false);
                sender = sender.transform.parent.Find("M").gameObject;
                sender.SetActive(true);
                sender.transform.parent.Find("MP").gameObject.SetActive(true);
                sender.transform.parent.Find("R").gameObject.SetActive(true);
                sender.transform.parent.Find("LMUP").gameObject.SetActive(true);
            }
            else
            {
                // Levels 0–1 reveal MP and remove the handlers so the bar can't be picked again.
                // Subtracting 0.2 per channel reverses the +0.2 that MouseEnter applied when the
                // pointer came over the bar.
                sender.transform.parent.Find("MP").gameObject.SetActive(true);
                Destroy(sender.GetComponent<OnMouseAction>());
                Destroy(sender.GetComponent<BoxCollider2D>());
                float r = sender.GetComponent<SpriteRenderer>().color.r;
                float g = sender.GetComponent<SpriteRenderer>().color.g;
                float b = sender.GetComponent<SpriteRenderer>().color.b;
                sender.GetComponent<SpriteRenderer>().color = new Color(r - 0.2f, g - 0.2f, b - 0.2f);
            }
            // Raises every visible piece by one sorting step so the picked bar draws over the bars
            // still waiting.
            sender.GetComponent<SpriteRenderer>().sortingOrder += 1;
            sender.transform.parent.Find("MP").GetComponent<SpriteRenderer>().sortingOrder += 1;
            sender.transform.parent.Find("R").GetComponent<SpriteRenderer>().sortingOrder += 1;
            sender.transform.parent.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder += 1;
            sender.transform.parent.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder += 1;
            Click(sender);
        }
    }
    private void MouseEnter(GameObject sender)
    {
        // Levels 0–1 brighten M by 0.2 per channel, and levels 2–4 show the button's "enter"
        // child. MouseExit applies the exact inverse, so enters and exits must stay paired or the
        // colour drifts.
        if (m_currentLevel < 2)
        {
            float r = sender.GetComponent<SpriteRenderer>().color.r;
            float g = sender.GetComponent<SpriteRenderer>().color.g;
            float b = sender.GetComponent<SpriteRenderer>().color.b;
            sender.GetComponent<SpriteRenderer>().color = new Color(r + 0.2f, g + 0.2f, b + 0.2f, 1);
        }
        else
        {
            sender.transform.Find("enter").gameObject.SetActive(true);
        }
    }
    private void MouseExit(GameObject sender)
    {
        if (m_currentLevel < 2)
        {
            float r = sender.GetComponent<SpriteRenderer>().color.r;
            float g = sender.GetComponent<SpriteRenderer>().color.g;
            float b = sender.GetComponent<SpriteRenderer>().color.b;
            sender.GetComponent<SpriteRenderer>().color = new Color(r - 0.2f, g - 0.2f, b - 0.2f, 1);
        }
        else
        {
            sender.transform.Find("enter").gameObject.SetActive(false);
        }
    }

    protected override void NewTest()
    {
        // Destroying m_parent removes every bar and button; the lists are cleared because they
        // still hold those destroyed objects. The marker object is kept, and input is unblocked
        // only after the rebuild.
        Destroy(m_parent);
        m_Rect.Clear();
        m_recordNum.Clear();
        m_error.Clear();
        m_clickRectArray.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
    }

    private void RedoCurrentTest()
    {
        // On tablets the confirm button is switched off before the round is rebuilt.
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }

        // Marks the test as failed after rebuilding it (BuildSectionUI resets the flag), so that
        // Finish treats a redone test as not correct.
        NewTest();
        m_currentTestIsCorrect = false;
    }

    private void UpdatePlayerOnFailure()
    {
        // Moves the beacon to x -3.35 before the shared failure handling; this method hides the
        // base one, and it is the version Finish calls.
        p_beaconMiddle.transform.position = new Vector3(-3.35f, 0, 0);
        base.UpdatePlayerOnFailure();
    }


    private void Finish()
    {
        p_player.SetActive(true);
        // Only a correct round advances m_currentTest; after the third correct round the fill is
        // 3/7 ≈ 0.43. A failed round keeps its index, so the next BuildSectionUI reuses the same
        // values.
        if (m_currentTestIsCorrect)
        {
            m_currentTest += 1;
            float fillRatio = (float)m_currentTest / m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(fillRatio);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }

    }
    private void Click(GameObject sender)
    {
        // Levels 0–1: over 0.5 s, R and LMUP grow back to full height and M drops by (-0.5, -0.5)
        // into its frame. The tween on this manager carries no position, so it serves as a 0.5 s
        // timer that calls MoveRect with the whole bar.
        if (m_currentLevel < 2)
        {
            iTween.ScaleTo(sender.transform.parent.Find("R").gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5));
            iTween.ScaleTo(sender.transform.parent.Find("LMUP").gameObject, iTween.Hash("x", 1f, "y", 1.02f, "easeType", "linear", "time", 0.5));
            iTween.MoveBy(sender, iTween.Hash("x", -0.5f, "y", -0.5f, "easeType", "linear", "time", 0.5));
            iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveRect", "onCompleteTarget", gameObject, "oncompleteparams", sender.transform.parent.gameObject));
        }
        else
        {
            // Level 4 receives the whole bar from m_clickRectArray, not a button: Y's sprite is
            // hidden and Y is moved under G, which then grows; Lv4ScaleG shrinks G and Lv4Rect
            // reveals the bar.
            if (m_currentLevel == 4)
            {
                sender.transform.Find("button").Find("Y").GetComponent<SpriteRenderer>().enabled = false;
                sender.transform.Find("button").Find("G").gameObject.SetActive(true);
                sender.transform.Find("button").Find("Y").SetParent(sender.transform.Find("button").Find("G"));
                iTween.ScaleTo(sender.transform.Find("button").Find("G").gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 0.5, "oncomplete", "Lv4ScaleG", "onCompleteTarget", gameObject, "oncompleteparams", sender));
            }
            else
            {
                // Levels 2–3 were already revealed by MouseDown, so only the delayed MoveRect is
                // needed.
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveRect", "onCompleteTarget", gameObject, "oncompleteparams", sender.transform.parent.gameObject));
            }
        }
    }
    private void Lv4ScaleG(GameObject sender)
    {
        // Second half of the level 4 pulse: G shrinks back to zero over 0.5 s, then Lv4Rect runs
        // on the same bar.
        iTween.ScaleTo(sender.transform.Find("button").Find("G").gameObject, iTween.Hash("x", 0f, "y", 0f, "easeType", "linear", "time", 0.5, "oncomplete", "Lv4Rect", "onCompleteTarget", gameObject, "oncompleteparams", sender));
    }
    private void Lv4Rect(GameObject sender)
    {
        // Swaps the button for the bar, raises it one sorting step as MouseDown does for other
        // levels, and after 0.5 s hands it to MoveRect.
        sender.transform.Find("M").gameObject.SetActive(true);
        sender.transform.Find("MP").gameObject.SetActive(true);
        sender.transform.Find("R").gameObject.SetActive(true);
        sender.transform.Find("LMUP").gameObject.SetActive(true);
        sender.transform.Find("button").gameObject.SetActive(false);
        sender.transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder += 1;
        sender.transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder += 1;
        sender.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder += 1;
        sender.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder += 1;
        sender.transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder += 1;
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveRect", "onCompleteTarget", gameObject, "oncompleteparams", sender));
    }

    private void MoveRect(GameObject T)
    {
        // Lifts the bar 50 sorting steps (its label to 70) during the flight so it passes over
        // other bars; MoveRectDown removes the same 50.
        T.transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder += 50;
        if (T.transform.Find("M").Find("text"))
        {
            T.transform.Find("M").Find("text").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 70;
        }
        T.transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder += 50;
        T.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder += 50;
        T.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder += 50;
        T.transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder += 50;
        // Decides whether to fly to the staging point (-3.85, -1.1) first. With p from m_MoveRect
        // the test value is -1.86 - (2 - p) * 0.54: p = 3 gives -1.32, not above -1.1, so the bar
        // stages. Only p = 4 or more, reachable through MoveRectDown's else branch, gives -0.78 or
        // higher and goes straight to MoveRectDown.
        if (m_MoveRect != string.Empty && -1.86f - ((3 - (int.Parse(m_MoveRect) + 1)) * 0.54f) > -1.1f)
    {
            MoveRectDown(T);
        }
        else
        {
            iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -1.1f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveRectDown", "onCompleteTarget", gameObject, "oncompleteparams", T));
        }
    }
    private void MoveRectDown(GameObject T)
    {
        // Drops the flight lift so the slot-based orders set below start from the normal range.
        T.transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder -= 50;
        if (T.transform.Find("M").Find("text"))
        {
            T.transform.Find("M").Find("text").gameObject.AddComponent<SetSortingOrder>().sortingOrder = 20;
        }
        T.transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder -= 50;
        T.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder -= 50;
        T.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder -= 50;
        T.transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder -= 50;
        // Level 4 keeps input blocked because the rest of its queue still has to animate.
        if (m_currentLevel != 4)
        {
            m_duringAnimation = false;
        }
        // A placement is correct only if the first bar to land is rank "0" and each later bar is
        // exactly one rank above m_MoveRect; the landing order 0, 1, 3 fails at 3 because 3 - 1 =
        // 2.
        if ((m_MoveRect == string.Empty && T.name != "0")||(m_MoveRect != string.Empty && int.Parse(T.name) - int.Parse(m_MoveRect) != 1))
        {
            m_currentTestIsCorrect = false;
        }
        // A bar larger than the last stacked rank goes to its own slot at y = -2.97 - ((N - 1) -
        // r) * 0.54 for N bars and rank r. With four bars, rank 0 lands at -4.59 and rank 3 at
        // -2.97; at level 2, rank 0 lands at -4.05 and rank 2 at -2.97.
        if (m_MoveRect == string.Empty || int.Parse(T.name) > int.Parse(m_MoveRect))
        {
            // The sorting order 2t + 3 follows the slot counted from the bottom; level 2 adds 1
            // because its rank 0 sits in the second slot. For example, rank 1 gets 5 at level 3
            // and 7 at level 2.
            int t = int.Parse(T.name);
            if (m_currentLevel == 2)
            {
                t++;
            }
            T.transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder = t * 2 + 3;
            T.transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder = t * 2 + 3;
            T.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder = t * 2 + 3;
            T.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder = t * 2 + 3;
            T.transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder = t * 2 + 3;
            if (T.name == "0")
            {
                iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -2.97f - ((m_currentLevel == 2 ? 2 : 3) * 0.54f), "easeType", "linear", "time", 0.5));
            }
            if (T.name == "1")
            {
                iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -2.97f - ((m_currentLevel == 2 ? 1 : 2) * 0.54f), "easeType", "linear", "time", 0.5));
            }
            if (T.name == "2")
            {
                iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -2.97f - ((m_currentLevel == 2 ? 0 : 1) * 0.54f), "easeType", "linear", "time", 0.5));
            }
            if (T.name == "3")
            {
                iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -2.97f, "easeType", "linear", "time", 0.5));
            }
            m_MoveRect = T.name;
        }
        else
        {
            // A bar not larger than m_MoveRect goes into the slot above it, two sorting steps over
            // that slot's order, and m_MoveRect advances by one. With four bars, m_MoveRect "3"
            // and rank 0 arriving gives y = -2.97 + 0.54 = -2.43 and m_MoveRect "4".
            int t = int.Parse(m_MoveRect);
            if (m_currentLevel == 2)
            {
                t++;
            }
            m_currentTestIsCorrect = false;
            T.transform.Find("M").GetComponent<SpriteRenderer>().sortingOrder = t * 2 + 5;
            T.transform.Find("MP").GetComponent<SpriteRenderer>().sortingOrder = t * 2 + 5;
            T.transform.Find("R").GetComponent<SpriteRenderer>().sortingOrder = t * 2 + 5;
            T.transform.Find("MP").Find("RMUP").GetComponent<SpriteRenderer>().sortingOrder = t * 2 + 5;
            T.transform.Find("LMUP").GetComponent<SpriteRenderer>().sortingOrder = t * 2 + 5;
            iTween.MoveTo(T, iTween.Hash("x", -3.85f, "y", -2.97f - (((m_currentLevel == 2 ? 2 : 3) - (int.Parse(m_MoveRect) + 1)) * 0.54f), "easeType", "linear", "time", 0.5));
            m_MoveRect = (int.Parse(m_MoveRect) + 1).ToString();
        }
        if (m_currentTestIsCorrect)
        {
            if (m_currentLevel == 4)
            {
                // Removes the bar that just landed; the next queued bar is clicked after a 0.5 s
                // timer, and once the queue is empty Finish follows after 0.5 s.
                m_clickRectArray.Remove(m_clickRectArray[0]);
                if (m_clickRectArray.Count > 0)
                {
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "Click", "onCompleteTarget", gameObject, "oncompleteparams", m_clickRectArray[0]));
                }
                else
                {
                    m_duringAnimation = true;
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
                }
            }
            else if (m_clickNum == (m_currentLevel == 2 ? 3 : 4))
            {
                m_duringAnimation = true;
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
            }
        }
        else
        {
            // Maps a wrong bar's rank r to the marker drawn at the width of rank r - 1: with four
            // bars, 1→"3", 2→"2", 3→"1"; at level 2, 1→"2", 2→"1".
            int i = int.Parse(T.name);
            if (m_currentLevel == 2)
            {
                if (i == 2)
                {
                    i = 1;
                }
                else if (i == 1)
                {
                    i = 2;
                }
            }
            else
            {
                if (i == 3)
                {
                    i = 1;
                }
                else if (i == 1)
                {
                    i = 3;
                }
            }

            m_error.Add(T);
            // Tipping is considered only when the bar's x is more than half its width from that
            // marker and its right end reaches past the marker.
            if (Mathf.Abs(m_greedRect.transform.Find(i.ToString()).transform.position.x - T.transform.position.x) > T.transform.Find("M").GetComponent<Renderer>().bounds.size.x / 2)
            {
                if (T.transform.position.x + (T.transform.Find("M").GetComponent<Renderer>().bounds.size.x) > m_greedRect.transform.Find(i.ToString()).transform.position.x)
                {
                    // Before the last pick, ToFInish plays on the first error, or on a later one
                    // when the ranks of the first two wrong bars differ by more than one;
                    // otherwise nothing is scheduled and the round goes on. On the last pick,
                    // Finish is simply scheduled.
                    if (m_clickNum != (m_currentLevel == 2 ? 3 : 4))
                    {
                        if (m_error.Count < 2 || (m_error.Count > 1 && int.Parse(m_error[1].name) - int.Parse(m_error[0].name) > 1))
                        {
                            m_duringAnimation = true;
                            StartCoroutine(ToFInish(T, i));
                        }
                        else if (m_clickNum == (m_currentLevel == 2 ? 3 : 4))
                        {
                            m_duringAnimation = true;
                            iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
                        }
                    }
                    else
                    {
                        m_duringAnimation = true;
                        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
                    }
                }
                else if (m_clickNum == (m_currentLevel == 2 ? 3 : 4))
                {
                    m_duringAnimation = true;
                    iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
                }
            }
            else if (m_clickNum == (m_currentLevel == 2 ? 3 : 4))
            {
                m_duringAnimation = true;
                iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
            }
        }
    }
    private IEnumerator ToFInish(GameObject T, int temp)
    {
        // Waits 0.51 s so the 0.5 s slot move has already ended before the bar tips.
        yield return new WaitForSeconds(0.51f);
        // θ is the angle of the vector from the marker to a point one row (0.54) below the bar;
        // rotating to 180 + θ (+1.08) points the bar's x axis from its lowered position back
        // toward the marker while it drops that row.
        Vector3 v3 = new Vector3(T.transform.position.x, T.transform.position.y - 0.54f, 0) - m_greedRect.transform.Find(temp.ToString()).position;
        v3.Normalize();
        float rotZ = Mathf.Atan2(v3.y, v3.x) * Mathf.Rad2Deg;

        iTween.MoveTo(T, iTween.Hash("y", T.transform.position.y - 0.54f, "easeType", "linear", "time", 0.5));
        iTween.RotateTo(T, iTween.Hash("z", 180 + rotZ + 1.08f, "easeType", "linear", "time", 0.5));
        // Finish runs 0.5 s later with the round already marked wrong, even if picks remain.
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.5, "oncomplete", "Finish", "onCompleteTarget", gameObject));
    }

    private string IntToString(int T)
    {
        // Groups thousands with one comma and zero-pads the last three digits: 523047 gives "523"
        // + "," + "0" + "4" + "7" = "523,047"; values under 1000 are returned as plain digits.
        if (T >= 1000)
        {
            return (T / 1000) + "," + (T % 1000 / 100) + (T % 100 / 10) + (T % 10);
        }
        return T.ToString();
    }
}
