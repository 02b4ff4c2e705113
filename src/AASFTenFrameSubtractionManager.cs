/*
 * Runs one ten-frame subtraction section in which each test shows (10 + a) − b as three
 * ten-frames, or for higher levels as numbers, and the student picks the answer by hovering a row
 * of bees or clicking a numbered button. Start loads the prefabs, pre-generates seven number
 * triples into m_Num and builds the first test under a single "Parent" object, so NewTest can
 * clear a test by destroying that one object and emptying the lists. Mouse and touch events reach
 * MouseActions, which routes them to MouseEnter, MouseExit and MouseDown. MouseDown locks input
 * and starts the MoveRect coroutine, which animates the subtraction, flies the chosen bees onto
 * the remaining filled cells, flashes any surplus or shortfall and ends in Finish. Update drives
 * the bee wing animation only while MoveRect has m_paly set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class AASFTenFrameSubtractionManager : SectionManager
{
    #region Private Variables

    // Reference to the GameObject "Parent", the parent of all instantiated GameObjects in one test
    private GameObject m_parent;
    /// <summary>
    /// The "－" sign text between the second and third frames; MoveRect turns it red, moves it onto
    /// the first subtrahend cell and reparents it there.
    /// </summary>
    private GameObject m_sign;

    // Beehive or buttons
    private List<GameObject> m_bee = new List<GameObject>();
    /// <summary>
    /// Every cell of the first two frames (20 in all), in frame order then cell order 1 to 10.
    /// </summary>
    private List<GameObject> m_rect = new List<GameObject>();
    /// <summary>
    /// Filled "enter1" markers of the first two frames, 10 + a of them in order, so the last b
    /// entries are the cells the subtraction removes; MoveRect trims the list to the answer count.
    /// </summary>
    private List<GameObject> m_clickRect = new List<GameObject>();

    /// <summary>
    /// The ten cells of the third (subtrahend) frame.
    /// </summary>
    private List<GameObject> m_subRect = new List<GameObject>();
    /// <summary>
    /// The "sub" children of the first b subtrahend cells; MoveRect flies them onto the last b
    /// filled cells to cancel them.
    /// </summary>
    private List<GameObject> m_subClickRect = new List<GameObject>();

    /// <summary>
    /// Answer buttons 0 to 20, only built when m_currentLevel is 3 or more.
    /// </summary>
    private List<GameObject> m_button = new List<GameObject>();
    /// <summary>
    /// Number labels drawn in place of the frames on levels 2 and up.
    /// </summary>
    private List<GameObject> m_textTip = new List<GameObject>();

    /// <summary>
    /// Frames hidden behind m_textTip labels; MoveRect shows them again before the subtraction
    /// plays.
    /// </summary>
    private List<GameObject> m_hidRect = new List<GameObject>();

    // Reference to the "OS CONFIRM" button used on iOS and Android
    private GameObject m_iosClickObj;

    // Store the index of the current test in this section
    private int m_currentTest;

    // Store the number of tests in this section
    private int m_maxTest = 7;

    // Store whether the student has passed the current test
    private bool m_currentTestIsCorrect;

    // If an animation is still in progress, do not allow other action
    private bool m_duringAnimation;

    /// <summary>
    /// Level thresholds used throughout: below 3 uses bees, 3 and up uses number buttons, above 1
    /// shows number labels, above 2 also flies the chosen number down into a row of bees.
    /// </summary>
    private int m_currentLevel;

    /// <summary>
    /// One row per test holding {10, a, b}: the first two frames show 10 and a filled cells, the
    /// third shows b cells to take away, so the answer is 10 + a − b.
    /// </summary>
    private int[][] m_Num;
    /// <summary>
    /// Default button text color taken from the prefab so MouseExit can restore it after the white
    /// hover color.
    /// </summary>
    private Color m_textColor;

    /// <summary>
    /// Lines drawn by drawBundleLines, kept so the next call or MoveRect can destroy them.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Shared two-point buffer overwritten for each line before it is passed to a new VectorLine.
    /// </summary>
    Vector2[] linePoints = { Vector2.zero, Vector2.zero };

    /// <summary>
    /// True while MoveRect wants the bees animated; Update only calls PalyBee when this is set.
    /// </summary>
    private bool m_paly = false;
    /// <summary>
    /// Direction of the m_time sweep in PalyBee: true counts down, false counts up.
    /// </summary>
    private bool m_isEnd = true;
    /// <summary>
    /// Wing-frame clock for PalyBee that sweeps between about 0 and 3; BuildSectionUI resets it to
    /// 2 for each test.
    /// </summary>
    private float m_time = 2;

    private GameObject m_BK;
    private GameObject m_beePrefab;
    private GameObject m_rectPrefab;
    private GameObject m_addPrefab;
    private GameObject m_buttonPrefab;
    /// <summary>
    /// Last line created by drawBundleLines; all of them are also held in ListLines.
    /// </summary>
    private VectorLine line;

    #endregion


    #region Unity Functions
	// Use this for initialization
	void Start ()
    {
        base.BuildCommonUI();
        LoadAssetBundle();
        // InitGameVariables reads m_buttonPrefab and m_BK, so it must run after LoadAssetBundle
        // has loaded them.
        InitGameVariables();
        m_currentTest = 0;
        // m_currentTest has to be 0 before this call because BuildSectionUI indexes m_Num with it.
        BuildSectionUI();
    }

	// Update is called once per frame
	void Update ()
    {
        // While the base class blocks input the wing animation pauses as well.
        if (!p_blocked)
        {
            if (m_paly)
            {
                PalyBee();
            }
        }
    }
    #endregion

    #region Private Functions
    protected override void LoadAssetBundle()
    {
        Font font = ResourceManager.Instance.defaultChineseFont;
        m_BK = p_assetBundle.LoadAsset<GameObject>("Section4_BG");

        // Load GameObject Prefabs
        m_beePrefab = p_assetBundle.LoadAsset<GameObject>("Section4_bee");
        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_rect");
        m_addPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_add");
        // The font is set on the prefabs themselves, so every later Instantiate copy already
        // carries it.
        m_addPrefab.GetComponent<TextMesh>().font = font;
        m_addPrefab.GetComponent<MeshRenderer>().material = font.material;
        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_button");
        m_buttonPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
        m_buttonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;

        //改变预设体
        for (int i = 1; i <= 10; i++)
        {
            m_rectPrefab.transform.Find(i.ToString()).Find("enter1").GetComponent<SpriteRenderer>().sortingOrder = 3;
            m_rectPrefab.transform.Find(i.ToString()).Find("error").GetComponent<SpriteRenderer>().sortingOrder = 4;
        }
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        // Random.Range with int arguments excludes the upper bound, so level 0 gives a from 1 to 4
        // and later levels give a from 1 to 10, with b from 1 to a in both cases.
        m_Num = new int[m_maxTest][];
        for (var i = 0; i < m_maxTest; i++)
        {
            int length = 3;
            if (m_currentLevel == 0)
            {
                m_Num[i] = new int[length];
                m_Num[i][0] = 10;
                m_Num[i][1] = Random.Range(1, 5);
                m_Num[i][2] = Random.Range(1, (m_Num[i][1] + 1));
            }
            else
            {
                m_Num[i] = new int[length];
                m_Num[i][0] = 10;
                m_Num[i][1] = Random.Range(1, 11);
                m_Num[i][2] = Random.Range(1, (m_Num[i][1] + 1));
            }
            if (i > 0)
            {
                // If b repeats the previous test's b, i-- makes the loop regenerate the same row,
                // so consecutive tests never share a subtrahend.
                if (m_Num[i][2] == m_Num[i - 1][2])
                {
                    i--;
                }
            }
        }
        m_textColor = m_buttonPrefab.transform.Find("text").GetComponent<TextMesh>().color;

        // Replaces the scene's "Background" sprite with the one from this section's bundle.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }

    protected override void BuildSectionUI()
    {
        m_parent = new GameObject("Parent");

        m_paly = false;

        m_isEnd = true;
        m_time = 2;
        // Every m_Num row has three entries, so frames are always drawn at 0.75 scale.
        float Size = m_Num[m_currentTest].Length > 2 ? 0.75f : 1;

        GameObject pre=null;
        //绘制创建部分
        for (int i = 0; i < m_Num[m_currentTest].Length; i++)
        {
            pre = Instantiate(m_rectPrefab);
            pre.transform.SetParent(m_parent.transform);
            pre.transform.localScale = new Vector3(Size,Size);
            if (i == 0)
            {
                pre.transform.position = new Vector3(-5f, 1.75f);
            }
            else if (i == 1)
            {
                pre.transform.position = new Vector3(-1.5f, 1.75f);

                m_sign = Instantiate(m_addPrefab);
                m_sign.GetComponent<SetSortingOrder>().sortingOrder = 1;
                m_sign.transform.localScale = new Vector3(Size, Size);
                m_sign.transform.SetParent(m_parent.transform);
                m_sign.GetComponent<TextMesh>().text = "－";
                m_sign.transform.position = new Vector3(1.25f, 1.75f);

            }
            else
            {
                pre.transform.position = new Vector3(4, 1.75f);
            }

            // The first two frames fill m_rect and m_clickRect; the third fills the separate
            // subtrahend lists that MoveRect moves onto them.
            if (i < 2)
            {
                for (int j = 1; j <= 10; j++)
                {
                    m_rect.Add(pre.transform.Find(j.ToString()).gameObject);

                    // Cells 1 to m_Num[i] are shown filled; with a = 3 the second frame shows
                    // cells 1 to 3 and adds 3 markers, giving 13 in m_clickRect.
                    if (j <= m_Num[m_currentTest][i])
                    {
                        m_rect[m_rect.Count - 1].transform.Find("enter1").gameObject.SetActive(true);
                        m_clickRect.Add(m_rect[m_rect.Count - 1].transform.Find("enter1").gameObject);
                    }
                }
            }
            else
            {
                for (int k = 1; k <= 10; k++)
                {
                    m_subRect.Add(pre.transform.Find(k.ToString()).gameObject);
     
                    if (k <= m_Num[m_currentTest][i])
                    {
                        m_subRect[m_subRect.Count - 1].transform.Find("enter1").gameObject.SetActive(true);
                        // The "sub" child is collected while "enter1" is the child made visible;
                        // MoveRect activates the "sub" objects later.
                        m_subClickRect.Add(m_subRect[m_subRect.Count - 1].transform.Find("sub").gameObject);
                    }
                }
            }


            // Levels 2 and up hide each frame behind a number label, and the frames are recorded
            // in m_hidRect so MoveRect can reveal them.
            if (m_currentLevel > 1)
            {
                m_textTip.Add(Instantiate(m_addPrefab));
                m_textTip[i].GetComponent<SetSortingOrder>().sortingOrder = 1;
                m_textTip[i].transform.position=pre.transform.position;
                m_textTip[i].transform.localScale=new Vector3(Size,Size);
                m_textTip[i].transform.SetParent(m_parent.transform);
                m_textTip[i].GetComponent<TextMesh>().text = m_Num[m_currentTest][i].ToString();


                pre.SetActive(false);
                m_hidRect.Add(pre);
            }
        }

        // Only the second and third labels stay: the first is destroyed and the second now shows
        // 10 + a, so the student reads (10 + a) − b.
        if (m_currentLevel > 1)
        {
            Destroy(m_textTip[0]);
            m_textTip.Remove(m_textTip[0]);
            m_textTip[0].GetComponent<TextMesh>().text = (m_Num[m_currentTest][0] + m_Num[m_currentTest][1]).ToString();
        }

        //绘制按钮或小蜜蜂

        if (m_currentLevel < 3)
        {
            // Twenty bees in two rows of ten named "1" to "20", each name being the count it
            // selects; bee i = 13 sits at x = −5.85 + 3 × 1.3 = −1.95, y = −2.8 − 1.3 = −4.1.
            for (int i = 0; i < 20; i++)
            {
                m_bee.Add(Instantiate(m_beePrefab));
                m_bee[i].name = (i + 1).ToString();
                m_bee[i].transform.position = new Vector3(-5.85f + i%10 * 1.3f, -2.8f-(i/10)*1.3f);
                m_bee[i].transform.SetParent(m_parent.transform);

                m_bee[i].AddComponent<BoxCollider2D>().size = new Vector2(1.3f,1.3f);
                m_bee[i].AddComponent<OnMouseAction>();
            }
        }
        else
        {
            // The first row holds buttons 0 to 10 at y = −2.5; the second row holds 11 to 20 at y
            // = −3.5, shifted so 11 sits under 1. Each button name is the number MouseDown parses.
            for (int i = 0; i < 11; i++)
            {
                m_button.Add(Instantiate(m_buttonPrefab));
                m_button[i].transform.position = new Vector3(-6.5f+(i * 1.3f), -2.5f);
                m_button[i].transform.SetParent(m_parent.transform);

                m_button[i].AddComponent<BoxCollider2D>();

                m_button[i].AddComponent<OnMouseAction>();
                m_button[i].name = i.ToString();

                m_button[i].transform.Find("text").GetComponent<TextMesh>().text = i.ToString();
            }
            for (int i = 11; i <= 20; i++)
            {
                m_button.Add(Instantiate(m_buttonPrefab));
                m_button[i].transform.position = new Vector3(-6.5f+((i-10) * 1.3f), -3.5f);
                m_button[i].transform.SetParent(m_parent.transform);

                m_button[i].AddComponent<BoxCollider2D>();

                m_button[i].AddComponent<OnMouseAction>();
                m_button[i].name = i.ToString();

                m_button[i].transform.Find("text").GetComponent<TextMesh>().text = i.ToString();
            }
        }

        // On tablets the confirm button starts hidden and only appears once a choice is pending.
        if(ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }

        // Reset test variables
        m_currentTestIsCorrect = true;

        p_player.transform.position = new Vector3(-9,-3.55f,0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }

    /// <summary>
    /// Every input passes through here; the first guard ignores all events from MouseDown until
    /// NewTest clears m_duringAnimation.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // If an animation is still in progress, then do not allow other action
        if (m_duringAnimation)
        {
            return;
        }

        // The base class handles its shared UI first and may set p_blocked, which the next check
        // reads.
        base.MouseActions(sender, eventString);

        // The user cannot click anything during animation
        if (p_blocked)
        {
            return;
        }

        // If the redo button is down, call the RedoCurrentTest() function
        if (sender == p_redo)
        {
            if (eventString == "down")
            {
                RedoCurrentTest();
            }
        }

        // Events from status-bar children stop here after the redo check, so they never reach the
        // bees or buttons.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        //如果使用的是ios或安卓设备
        if (ResourceManager.Instance.isTablet)
        {
            //使用按钮方式
            if (m_currentLevel < 3)
            {
                // Bee levels on tablets select on touch instead of hover: the earlier highlight is
                // cleared, the new count is highlighted and stored, and the confirm button is
                // shown so the choice can be committed.
                if (sender != p_iOSConfirmButton)
                {
                    if (eventString == "enter"||eventString=="down")
                    {
                        if (m_iosClickObj)
                        {
                            MouseExit(m_iosClickObj);
                        }

                        MouseEnter(sender);

                        m_iosClickObj = sender;

                        ChangeiOSConfirmButton(true);
                    }
                }
            }
  
            else
            {
                // Button levels on tablets act like a press: "down" highlights the touched button,
                // leaving that same button cancels, and "up" commits the selection through
                // MouseDown.
                if (eventString == "down")
                {
                    if (m_iosClickObj)
                    {
                        MouseExit(m_iosClickObj);
                    }
                    m_iosClickObj = sender;
                    MouseEnter(m_iosClickObj);
                }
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
                if (eventString == "up")
                {
                    if (m_iosClickObj)
                    {
                        MouseDown(m_iosClickObj);
                        m_iosClickObj = null;
                    }
                }
            }

            //确定按钮（OS CONFIRM）
            if (sender == p_iOSConfirmButton)
            {
                // The confirm button commits the stored selection and hides itself again.
                if (eventString == "down")
                {
                    MouseDown(m_iosClickObj);
                    m_iosClickObj = null;
                    ChangeiOSConfirmButton(false);
                }
            }
        }
        else
        {
            // If the mouse is now entering a bee or a button, update the color of the object
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }

            // If the mouse is now exiting a bee or a button, update the color of the object
            if (eventString == "exit")
            {
                MouseExit(sender);
            }

            // If either object is actually clicked, then check if the test is finished
            if (eventString == "down")
            {
                MouseDown(sender);
            }
        }
    }

    private void MouseEnter(GameObject sender)
    {
        if (m_currentLevel < 3)
        {
            // The bee's name is its count, so hovering bee "7" highlights bees 1 to 7; this
            // depends on m_bee being in name order.
            int length = int.Parse(sender.name);
            for (int i = 0; i < length; i++)
            {
                m_bee[i].transform.Find("enter").gameObject.SetActive(true);
            }
        }

        else
        {
            sender.transform.Find("enter").gameObject.SetActive(true);
            sender.transform.Find("text").GetComponent<TextMesh>().color = Color.white;
        }
    }

    private void MouseExit(GameObject sender)
    {
        if (m_currentLevel < 3)
        {
            // Clears the highlight on every bee, because MouseEnter may have lit any prefix of the
            // row.
            for (int i = 0; i < m_bee.Count; i++)
            {
                m_bee[i].transform.Find("enter").gameObject.SetActive(false);
            }
        }

        else
        {
            sender.transform.Find("enter").gameObject.SetActive(false);
            sender.transform.Find("text").GetComponent<TextMesh>().color = m_textColor;
        }
    }

    private void MouseDown(GameObject sender)
    {
        // Locks MouseActions for the rest of the test; only NewTest clears this flag.
        m_duringAnimation = true;

        int length = int.Parse(sender.name);
        if (m_currentLevel < 3)
        {
            // Keeps the first N bees, strips their collider and mouse script so they can't be
            // clicked again, and destroys the rest; i-- cancels the index step after each removal
            // so no bee is skipped.
            for (int i = 0; i < m_bee.Count; i++)
            {
                if (i < length)
                {
                    Destroy(m_bee[i].GetComponent<BoxCollider2D>());
                    Destroy(m_bee[i].GetComponent<OnMouseAction>());
                    m_bee[i].transform.Find("enter").gameObject.SetActive(false);
                }
                else
                {
                    Destroy(m_bee[i]);
                    m_bee.Remove(m_bee[i]);
                    i--;
                }
            }
        }
        else
        {
            // Keeps only the button whose name equals the chosen number, without input, and
            // destroys the others using the same i-- step after each removal.
            for (int j = 0; j < m_button.Count; j++)
            {
                if (int.Parse(m_button[j].name) == length)
                {
                    Destroy(m_button[j].GetComponent<BoxCollider2D>());
                    Destroy(m_button[j].GetComponent<OnMouseAction>());
                }
                else
                {
                    Destroy(m_button[j]);
                    m_button.Remove(m_button[j]);
                    j--;
                }
            }
            // Restores the kept button's text color before MoveRect detaches that text.
            MouseExit(sender);
        }

        StartCoroutine(MoveRect(sender));
    }

    private void drawBundleLines(List<GameObject> t1, GameObject t2)
    {

        // Lines from any earlier call are destroyed first, so only the current set is on screen.
        VectorLine.Destroy(ListLines);
        ListLines.Clear();

        for (int i = 0; i < t1.Count; i++)
        {

            linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y-0.25f);
            // Each line runs from 0.25 below t2 to the top edge of one t1 item, found as its
            // center y plus half its sprite height.
            linePoints[1] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y + t1[i].GetComponent<SpriteRenderer>().bounds.size.y/2);
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
            line.SetColor(Color.white);
            line.Draw();
            ListLines.Add(line);
        }

        // The Vectrosity canvas is switched to world space with sorting order 4 once, so the lines
        // sit in the same sorted scene as the sprites.
        if (GameObject.Find("VectorCanvas"))
        {
            if (GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder != 4)
            {
                GameObject temp = GameObject.Find("VectorCanvas");
                temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                temp.GetComponent<Canvas>().sortingOrder = 4;
            }
        }
    }

    protected override void NewTest()
    {
        // Destroying "Parent" removes every object built for the test, so the lists are then
        // emptied to drop their references before the rebuild.
        Destroy(m_parent);
        m_bee.Clear();
        m_rect.Clear();
        m_clickRect.Clear();

        m_textTip.Clear();
        m_hidRect.Clear();

        m_subClickRect.Clear();
        m_subRect.Clear();

        m_button.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
    }


    /// <summary>
    /// A redo counts the test as failed and rebuilds it with the same m_currentTest, so the same
    /// numbers appear again.
    /// </summary>
    private void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }
		m_currentTestIsCorrect = false;
		NewTest();
    }

    /// <summary>
    /// Only forwards to the base implementation.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        // Call function in superclass to update the variables
        base.UpdatePlayerOnFailure();
    }

    private void Finish()
    {
        p_player.SetActive(true);

        // On success the test index advances and the status bar shows the fraction done; after the
        // third success it shows 3 / 7 ≈ 0.43.
        if (m_currentTestIsCorrect)
        {
            m_currentTest += 1;
            float currentStatusBarValue = ((float)(m_currentTest)) / m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(currentStatusBarValue);
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    //蜜蜂闪烁
    private void PalyBee()
    {
        if (m_paly)
        {
            if (m_isEnd)
            {
                // m_time changes by 10 units per second and turns around when it leaves the 0 to 3
                // range, so the wing frame changes about every tenth of a second.
                m_time -= Time.deltaTime * 10;
            }
            else
            {
                m_time += Time.deltaTime * 10;
            }

            for (int i = 0; i < m_bee.Count; i++)
            {
                // The integer part of m_time picks the frame: 2.4 shows child "3", 1.7 shows "2",
                // and 0.5, a value just below 0 or just above 3 shows "1".
                if ((int)m_time % 3 == 2)
                {
                    m_bee[i].transform.Find("3").gameObject.SetActive(true);
                    m_bee[i].transform.Find("2").gameObject.SetActive(false);
                    m_bee[i].transform.Find("1").gameObject.SetActive(false);
                }
                else if ((int)m_time % 3 == 1)
                {
                    m_bee[i].transform.Find("3").gameObject.SetActive(false);
                    m_bee[i].transform.Find("2").gameObject.SetActive(true);
                    m_bee[i].transform.Find("1").gameObject.SetActive(false);
                }
                else
                {
                    m_bee[i].transform.Find("3").gameObject.SetActive(false);
                    m_bee[i].transform.Find("2").gameObject.SetActive(false);
                    m_bee[i].transform.Find("1").gameObject.SetActive(true);
                }
            }

            if (m_time > 3)
            {
                m_isEnd = true;
            }
            if (m_time < 0)
            {
                m_isEnd = false;
            }
        }
    }
    #endregion

    #region Coroutine Functions
    private IEnumerator MoveRect(GameObject sender)
    {
        // Level 2 only reveals the frames here; level 3 and up first turns the chosen number into
        // a row of bees.
        if (m_currentLevel > 1)
        {
            if (m_currentLevel > 2)
            {
                // The button's text is detached before the button is destroyed, so the number can
                // fly to (0, −1) by itself.
                GameObject MoveText = sender.transform.Find("text").gameObject;
                MoveText.transform.SetParent(m_parent.transform);
                Destroy(sender);
                iTween.MoveTo(MoveText, iTween.Hash("x", 0, "y", -1f, "easeType", "linear", "time", 1));
                yield return new WaitForSeconds(1.1f);
                int num = int.Parse(MoveText.GetComponent<TextMesh>().text);
                // m_bee is empty on button levels, so m_bee[i] is the bee just added; num bees are
                // centered on x = 0 at 0.7 spacing, so num = 3 gives x = −0.7, 0 and 0.7.
                for (int i = 0; i < num; i++)
                {
                    m_bee.Add(Instantiate(m_beePrefab));
                    m_bee[i].transform.SetParent(m_parent.transform);
                    m_bee[i].transform.localScale = new Vector3(0.6f, 0.6f);
                    m_bee[i].transform.position = new Vector3(-((num - 1) * 0.7f) / 2 + i * 0.7f, -3);
                }
                // Lines link the number to each of its bees for one second before the lines and
                // the number are removed.
                drawBundleLines(m_bee, MoveText);
                yield return new WaitForSeconds(1f);
                VectorLine.Destroy(ListLines);
                ListLines.Clear();
                Destroy(MoveText);
            }
            for (int i = 0; i < m_hidRect.Count; i++)
            {
                m_hidRect[i].SetActive(true);
            }
            for (int i = 0; i < m_textTip.Count; i++)
            {
                m_textTip[i].SetActive(false);
            }
            yield return new WaitForSeconds(0.5f);
        }

        // The sign turns red and moves onto the first subtrahend cell; each wait is slightly
        // longer than its tween so steps never overlap.
        m_sign.GetComponent<TextMesh>().color = Color.red;
        iTween.MoveTo(m_sign, iTween.Hash("x", m_subRect[0].transform.position.x, "y", m_subRect[0].transform.position.y, "easeType", "linear", "time", 0.5f));
        yield return new WaitForSeconds(0.55f);

        for (int i = 0; i < m_subClickRect.Count; i++)
        {
            // The "sub" markers are moved out from under the frame cells and activated before
            // those cells fade.
            m_subClickRect[i].transform.SetParent(m_parent.transform);
            m_subClickRect[i].SetActive(true);
        }

        m_sign.transform.SetParent(m_subRect[0].transform);

        for (int i = 0; i < m_subRect.Count; i++)
        {
            iTween.ColorTo(m_subRect[i], iTween.Hash("a", 0, "easeType", "linear", "time", 0.5f));
        }

        yield return new WaitForSeconds(0.55f);

        // Each sub marker flies onto one of the last b filled cells; with a = 3 and b = 2,
        // m_clickRect holds 13 entries and the targets are indices 11 and 12.
        for (int i = 0; i < m_subClickRect.Count; i++)
        {
             iTween.MoveTo(m_subClickRect[i], iTween.Hash("x", m_clickRect[m_clickRect.Count - m_subClickRect.Count + i].transform.position.x, "y", m_clickRect[m_clickRect.Count - m_subClickRect.Count + i].transform.position.y, "easeType", "linear", "time", 1));
        }
        yield return new WaitForSeconds(1.1f);

        for (int i = 0; i < m_subClickRect.Count; i++)
        {
            // The cancelled fill markers are parented under the sub markers so the fade on the sub
            // markers also reaches them.
            m_clickRect[m_clickRect.Count - m_subClickRect.Count + i].transform.SetParent(m_subClickRect[i].transform);
            m_clickRect[m_clickRect.Count - m_subClickRect.Count + i].transform.localScale = new Vector3(1, 1);
            iTween.ColorTo(m_subClickRect[i], iTween.Hash("a", 0, "easeType", "linear", "time", 0.5f));
        }

        yield return new WaitForSeconds(0.75f);

        // Dropping the last b entries leaves 10 + a − b markers, the correct answer; for 13 − 2
        // that leaves 11.
        for (int i = 0; i < m_subClickRect.Count; i++)
        {
            m_clickRect.Remove(m_clickRect[m_clickRect.Count - 1]);
        }

        m_paly = true;
        // With more than ten on each side, the first ten bees fly onto the full first frame ahead
        // of the rest; the parent frame scale 0.75 × 0.6 makes each bee 0.45.
        if (m_bee.Count > 10 && m_clickRect.Count > 10)
        {
            for (int x = 0; x < 10; x++)
            {
                iTween.ScaleTo(m_bee[x], iTween.Hash("x", m_clickRect[x].transform.parent.parent.localScale.x * 0.6f, "y", m_clickRect[x].transform.parent.parent.localScale.y * 0.6f, "easeType", "linear", "time", 1));
                iTween.MoveTo(m_bee[x], iTween.Hash("x", m_clickRect[x].transform.position.x, "y", m_clickRect[x].transform.position.y, "easeType", "linear", "time", 1));
            }
            yield return new WaitForSeconds(1.1f);
        }


        List<GameObject> error = new List<GameObject>();
        // More bees than remaining cells: each cell gets one bee, and the extra bees are the
        // errors.
        if (m_bee.Count >= m_clickRect.Count)
        {
            for (int x = 0; x < m_bee.Count; x++)
            {
                if (x < m_clickRect.Count)
                {
                    iTween.ScaleTo(m_bee[x], iTween.Hash("x", m_clickRect[x].transform.parent.parent.localScale.x * 0.6f, "y", m_clickRect[x].transform.parent.parent.localScale.y * 0.6f, "easeType", "linear", "time", 1));
                    iTween.MoveTo(m_bee[x], iTween.Hash("x", m_clickRect[x].transform.position.x, "y", m_clickRect[x].transform.position.y, "easeType", "linear", "time", 1));
                }
                else
                {
                    error.Add(m_bee[x]);
                }
            }
            yield return new WaitForSeconds(1.1f);
            if (error.Count > 0)
            {
                m_currentTestIsCorrect = false;
                // Errors flash three times at 0.1 s on and 0.1 s off.
                for (int y = 0; y < 3; y++)
                {
                    for (int x = 0; x < error.Count; x++)
                    {
                        error[x].transform.Find("error").gameObject.SetActive(true);
                    }

                    yield return new WaitForSeconds(0.1f);

                    for (int x = 0; x < error.Count; x++)
                    {
                        error[x].transform.Find("error").gameObject.SetActive(false);
                    }

                    yield return new WaitForSeconds(0.1f);
                }

                // The beacon is placed at the x of the leftmost wrong bee.
                float tempX = error[0].transform.position.x;
                for (int x = 0; x < error.Count; x++)
                {
                    if (tempX > error[x].transform.position.x)
                    {
                        tempX = error[x].transform.position.x;
                    }
                }
                p_beaconMiddle.transform.position = new Vector3(tempX, 0, 0);
            }
            else
            {
                m_currentTestIsCorrect = true;
            }
        }
        else
        {
            // Fewer bees than remaining cells: the cells left without a bee are the errors, and
            // their cell's "error" child flashes.
            for (int x = 0; x < m_clickRect.Count; x++)
            {
                if (x < m_bee.Count)
                {
                    iTween.ScaleTo(m_bee[x], iTween.Hash("x", m_clickRect[x].transform.parent.parent.localScale.x * 0.6f, "y", m_clickRect[x].transform.parent.parent.localScale.y * 0.6f, "easeType", "linear", "time", 1));
                    iTween.MoveTo(m_bee[x], iTween.Hash("x", m_clickRect[x].transform.position.x, "y", m_clickRect[x].transform.position.y, "easeType", "linear", "time", 1));
                }
                else
                {
                    error.Add(m_clickRect[x]);
                }
            }


            yield return new WaitForSeconds(1.1f);


            if (error.Count > 0)
            {
                m_currentTestIsCorrect = false;
                for (int y = 0; y < 3; y++)
                {
                    for (int x = 0; x < error.Count; x++)
                    {
                        error[x].transform.parent.Find("error").gameObject.SetActive(true);
                    }

                    yield return new WaitForSeconds(0.1f);

                    for (int x = 0; x < error.Count; x++)
                    {
                        error[x].transform.parent.Find("error").gameObject.SetActive(false);
                    }

                    yield return new WaitForSeconds(0.1f);
                }



                float tempX = error[0].transform.position.x;
                List<float> tempY = new List<float>();
                List<GameObject> errorLiset=new List<GameObject>();

                //先改变位置并存储y坐标
                for (int i = 0; i < error.Count; i++)
                {
                    //求x的最小坐标
                    if (tempX > error[i].transform.position.x)
                    {
                        tempX = error[i].transform.position.x;
                    }
                    // A marker within 1 unit in x of the previous one joins the last group: it is
                    // parented under that group's first marker, and tempY keeps the lowest y in
                    // the group.
                    if (i > 0)
                    {
                        if (Mathf.Abs(error[i].transform.position.x - error[i-1].transform.position.x)<1)
                        {
                            error[i].transform.SetParent(errorLiset[errorLiset.Count - 1].transform);
                            error[i].transform.localScale = new Vector3(1, 1, 1);
                            if (tempY[tempY.Count-1]>error[i].transform.position.y)
                            {
                                tempY[tempY.Count-1] = error[i].transform.position.y;
                            }
                            continue;
                        }
                    }
                    errorLiset.Add(error[i]);
                    tempY.Add(error[i].transform.position.y);
                }

                //再处理y轴坐标
                for (int x = 0; x < errorLiset.Count; x++)
                {
                    // Each group moves down by −5.1 + h/2 − tempY, where h is the height of one
                    // remaining fill marker, so its lowest marker ends with its center at −5.1 +
                    // h/2, that is its bottom edge at −5.1.
                    iTween.MoveBy(errorLiset[x], iTween.Hash("y", -5.1f + m_clickRect[x].GetComponent<Renderer>().bounds.size.y / 2 - tempY[x], "easeType", "linear", "time", 1));
                }

                yield return new WaitForSeconds(1.1f);
                p_beaconMiddle.transform.position = new Vector3(tempX, 0, 0);
            }
            else
            {
                m_currentTestIsCorrect = true;
            }
        }
        // Wing animation stops before Finish reports the result.
        m_paly = false;
        Finish();
    }
	#endregion
}
