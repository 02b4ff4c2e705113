/*
 * Runs a six-question expiration-date exercise. Each question shows a production date and a shelf
 * life; the player pages a month calendar by month or year, picks a day, and presses ok to check
 * the pick against the computed expiration date. Start loads the prefabs, draws random questions
 * into four parallel lists indexed by m_currentTest, sets the text font and builds the scene.
 * InitBorder then writes the prompt, computes the answer into the answer slots and draws the
 * calendar for the production month. The header month and year texts are shared state that paging,
 * button limits and checking all read back with int.Parse, and NewTest tears everything down and
 * rebuilds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class CalculateTheExpirationDateManager : SectionManager {
   
    /// <summary>
    /// Scene roots are instantiated in BuildSectionUI and destroyed in NewTest. m_obj and m_obj2
    /// hold the object last pressed or hovered, and m_gameobj holds the one last acted on.
    /// </summary>
    GameObject m_bj, m_ground, m_days, m_button, m_border, m_cube, m_text, m_obj,m_obj2,m_gameobj;
    /// <summary>
    /// Leap-year flag, rewritten by ChangeDays and InitMouse from whichever year each one was
    /// given, so it only means something inside the call that set it.
    /// </summary>
    bool m_smooth;
    bool m_enter, m_enter1, m_enter2, m_enter3;
    /// <summary>
    /// Day picked in the calendar; 0 means none is picked, and paging the month or year resets it
    /// to 0.
    /// </summary>
    int m_day;
    int m_click;
    /// <summary>
    /// InitBorder and the answer methods read element 0 as the current question's shelf-life
    /// object; NewTest clears the list before BuildSectionUI adds the next one, so element 0 is
    /// always current.
    /// </summary>
    List<GameObject> m_listView = new List<GameObject>();
    /// <summary>
    /// Weekday header labels of the calendar; day-number labels are parented to the cells in
    /// m_listcube and are destroyed with them.
    /// </summary>
    List<GameObject> m_listText = new List<GameObject>();
    /// <summary>
    /// Flying year, month and day labels made by MoveAnswer; only NewTest clears them, so calendar
    /// paging leaves them in place.
    /// </summary>
    List<GameObject> m_listText1 = new List<GameObject>();
    /// <summary>
    /// Empty container objects made for the calendar grid and its header row.
    /// </summary>
    List<GameObject> m_listEmpty = new List<GameObject>();
    /// <summary>
    /// The 42 calendar cells, six rows of seven, named cu1 to cu42.
    /// </summary>
    List<GameObject> m_listcube = new List<GameObject>();
    /// <summary>
    /// Per-question parallel lists, each given m_maxTest entries by InitGameVariables: the
    /// shelf-life child index in m_days, then production year, month and day.
    /// </summary>
    List<int> m_listnumber = new List<int>();
    List<int> m_listnumber1 = new List<int>();
    List<int> m_listnumber2 = new List<int>();
    List<int> m_listnumber3 = new List<int>();
    bool m_detection;

    /// <summary>
    /// Index into the four question lists; only a correct answer advances it, so a redo or failure
    /// rebuilds the same question.
    /// </summary>
    private int m_currentTest;
    private int m_maxTest = 6;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions ignores every event; it is set when ok is pressed and cleared only
    /// by NewTest.
    /// </summary>
    private bool m_duringAnimation;


    private int m_currentLevel;
    private GameObject m_bjPrefabs;
    private GameObject m_groundPrefabs;
    private GameObject m_daysPrefabs;
    private GameObject m_buttonPrefabs;
    private GameObject m_borderPrefabs;
    private GameObject m_cubePrefabs;
    private GameObject m_textPrefabs;

    /// <summary>
    /// Order matters: prefabs must be loaded before InitAllfont changes the text prefab's font, the
    /// font must be set before BuildSectionUI clones that prefab, and the question lists must exist
    /// before InitBorder indexes them with m_currentTest.
    /// </summary>
    void Start () 
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        InitAllfont();
        BuildSectionUI();
    }
    
    void Update () 
    {
       
    }
    /// <summary>
    /// Loads the seven prefabs by name from the section's asset bundle; each cast assumes the asset
    /// is a GameObject.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_bjPrefabs = (GameObject)p_assetBundle.LoadAsset("BG_sectionx_bj");
        m_groundPrefabs = (GameObject)p_assetBundle.LoadAsset("sectionx_ground");
        m_daysPrefabs = (GameObject)p_assetBundle.LoadAsset("section6_view");
        m_buttonPrefabs = (GameObject)p_assetBundle.LoadAsset("sectionx_button");
        m_borderPrefabs = (GameObject)p_assetBundle.LoadAsset("sectionx_border");
        m_cubePrefabs = (GameObject)p_assetBundle.LoadAsset("sectionx_cube");
        m_textPrefabs = (GameObject)p_assetBundle.LoadAsset("sectionx_text");
    }
    protected override void InitGameVariables()
    {
        // Level 0 draws shelf-life children 0 to 10, level 1 draws 11 to 18 and level 2 draws 0 to
        // 18, since the int Random.Range excludes its upper bound; any other level adds nothing to
        // m_listnumber.
        m_currentLevel = GameController.Instance.currentLevel;

        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0)
            {
                int index = Random.Range(0, 11);//保鲜期
                m_listnumber.Add(index);
            }
            else if (m_currentLevel == 1)
            {
                int index = Random.Range(11, 19);//保鲜期
                m_listnumber.Add(index);
            }
            else if (m_currentLevel == 2)
            {
                int index = Random.Range(0, 19);//保鲜期
                m_listnumber.Add(index);
            }

            // Production year is 1970 to 2016, month 1 to 12 and day 1 to 27, so the day is valid
            // in every month, February included.
            int index1 = Random.Range(1970, 2017);//年
            m_listnumber1.Add(index1);

            int index2 = Random.Range(1, 13);//月
            m_listnumber2.Add(index2);

            int index3 = Random.Range(1, 28);//日
            m_listnumber3.Add(index3);
        }


    }
    /// <summary>
    /// Lays out the prompt, answer panel and buttons for the current question. It copies the chosen
    /// shelf-life child next to the ground, writes the production date and shelf life, fills the
    /// answer slots through ChangeDays or ChangeDays1, and opens the calendar at the production
    /// year and month.
    /// </summary>
    private void InitBorder()
    {
        m_border.transform.GetChild(0).transform.position = new Vector2(5.25f,1.19f);
        // Instantiate returns a root clone whose name ends in "(Clone)"; every Substring(0, Length
        // - 7) below strips those seven characters to leave the number the child is named with,
        // which is parsed as a day count.
        GameObject border2 = Instantiate(m_days.transform.GetChild(m_listnumber[m_currentTest]).gameObject);
        border2.transform.position = new Vector2(m_ground.transform.GetChild(0).GetChild(0).transform.position.x -1.5f, m_ground.transform.GetChild(0).GetChild(0).transform.position.y - 0.5f);
        m_listView.Add(border2);

        m_border.transform.GetChild(1).transform.position = new Vector2(-1.33f,3.44f);

        m_border.transform.GetChild(2).transform.position = new Vector2(-0.79f,2.12f);
        // The label reads "expiration date:"; the prompt below lists the production year, month
        // and day, then the shelf life.
        m_border.transform.GetChild(2).transform.GetChild(0).GetComponent<TextMesh>().text = "截止日期:";

        // Level 0 shows the shelf life in days. For example, a child named "15" reads 15天, and
        // ChangeDays adds 15 days.
        if (m_currentLevel == 0)
        {            
            m_border.transform.GetChild(1).transform.GetChild(0).GetComponent<TextMesh>().text = "生产日期:"+m_listnumber1[m_currentTest]+"年"+ m_listnumber2[m_currentTest] + "月"+ m_listnumber3[m_currentTest] + "日"+
                                                                                                "\n保质期:"+ m_listView[0].name.Substring(0,m_listView[0].name.Length-7) + "天";
            ChangeDays(m_listnumber2[m_currentTest], m_listnumber3[m_currentTest], m_listnumber1[m_currentTest]);
        }
        else if (m_currentLevel == 1)
        {
            // Level 1 shows whole months by integer division. For example, a child named "180"
            // reads 6个月, and ChangeDays1 adds 6 to the month.
            m_border.transform.GetChild(1).transform.GetChild(0).GetComponent<TextMesh>().text = "生产日期:" + m_listnumber1[m_currentTest] + "年" + m_listnumber2[m_currentTest] + "月" + m_listnumber3[m_currentTest] + "日" +
                                                                                                "\n保质期:" + int.Parse( m_listView[0].name.Substring(0, m_listView[0].name.Length - 7)) / 30 + "个月";
            ChangeDays1(m_listnumber2[m_currentTest], m_listnumber3[m_currentTest], m_listnumber1[m_currentTest]);

        }
        else if (m_currentLevel == 2)
        {
            // Level 2 decides by digit count: a three-digit number such as 360 is shown and
            // computed as months (12), and anything shorter is treated as days.
            if (m_listView[0].name.Substring(0, m_listView[0].name.Length - 7).Length == 3)
            {
                m_border.transform.GetChild(1).transform.GetChild(0).GetComponent<TextMesh>().text = "生产日期:" + m_listnumber1[m_currentTest] + "年" + m_listnumber2[m_currentTest] + "月" + m_listnumber3[m_currentTest] + "日" +
                                                                                       "\n保质期:" + int.Parse(m_listView[0].name.Substring(0, m_listView[0].name.Length - 7))/30 + "个月";
                ChangeDays1(m_listnumber2[m_currentTest], m_listnumber3[m_currentTest], m_listnumber1[m_currentTest]);
            }
            else
            {
                m_border.transform.GetChild(1).transform.GetChild(0).GetComponent<TextMesh>().text = "生产日期:" + m_listnumber1[m_currentTest] + "年" + m_listnumber2[m_currentTest] + "月" + m_listnumber3[m_currentTest] + "日" +
                                                                                       "\n保质期:" + m_listView[0].name.Substring(0, m_listView[0].name.Length - 7) + "天";
                ChangeDays(m_listnumber2[m_currentTest], m_listnumber3[m_currentTest], m_listnumber1[m_currentTest]);
            }
           
           
        }

        // Buttons get fixed positions and names. The first two letters choose the handler in the
        // mouse methods, and the third character is parsed as the direction tag by InitLL1 and
        // InitRR1, so these names must stay in step with that parsing.
        m_button.transform.GetChild(0).transform.position = new Vector2(3.935f,3.505f);
        m_button.transform.GetChild(0).name = "LL1";
        m_button.transform.GetChild(1).transform.position = new Vector2(6.515f,3.449f);
        m_button.transform.GetChild(1).name = "LL2";

        m_button.transform.GetChild(2).transform.position = new Vector2(3.305f,-1.403f);
        m_button.transform.GetChild(2).name = "RR1";
        m_button.transform.GetChild(3).transform.position = new Vector2(7.202f,-1.417f);
        m_button.transform.GetChild(3).name = "RR2";
        m_button.transform.GetChild(4).transform.position = new Vector2(5.242f,-3.098f);
        m_button.transform.GetChild(4).name = "ok";

        // The vector is the header row position: 1.573 left of the calendar panel's origin and
        // 1.14 + 0.514 above it, the same offset the paging methods pass.
        InitCalendar( m_listnumber1[m_currentTest], m_listnumber2[m_currentTest], new Vector2(m_border.transform.GetChild(0).transform.position.x-1.573f, m_border.transform.GetChild(0).transform.position.y + 1.14f + 0.513999999f));
    }
  
    //得出截止日期
    private void ChangeDays(int a, int b, int year)
    {
        // Adds the shelf-life days to day b of month a and allows at most one carry into the next
        // month; a December carry also moves to January of the next year. For example, a=12, b=25
        // with 10 days gives 35, which exceeds 31, so the answer is day 4, month 1, year + 1.
        int month = 0;
        int day = 0;
        // Any year divisible by 4 counts as leap here; m_smooth then picks 29 or 28 for February
        // below.
        if (year % 4 == 0 || year % 400 == 0)
        {
            m_smooth = true;
        }
        else
        {
            m_smooth = false;
        }
        day = b + int.Parse(m_listView[0].name.Substring(0, m_listView[0].name.Length - 7));
        // a is always 1 to 12 from InitGameVariables, so one of the three branches sets month.
        // Carries from 30-day months or February reach at most month 12, so only the 31-day branch
        // needs the year wrap.
        if (a == 1 || a == 3 || a == 5 || a == 7 || a == 8 || a == 10 || a == 12)
        {
            
            if (day > 31)
            {
                day -= 31;
                month = a+1;
                if (month > 12)
                {
                    month -= 12;
                    year++;
                }
            }

            else
            {
                month = a;
            }
        }
        else if (a == 4 || a == 6 || a == 9 || a == 11)
        {
            if (day > 30)
            {
                day -= 30;
                month = a+1;
            }
            else
            {
                month = a;
            }
        }

        else if (a == 2)
        {
            // For example, February 20 of 2000 plus 10 days gives 30, which exceeds 29, so the
            // answer is March 1.
            if (m_smooth)
            {
                if (day > 29)
                {
                    day -= 29;
                    month = a+1;
                }
                else
                {
                    month = a;
                }
            }
            else
            {
                if (day > 28)
                {
                    day -= 28;
                    month = a+1;
                }
                else
                {
                    month = a;
                }
            }
        }
        // The three slots under the panel's third child receive year, month and day, and
        // MoveAnswer compares the player's choice against these strings.
        m_border.transform.GetChild(2).transform.GetChild(1).GetChild(0).GetComponent<TextMesh>().text = year + "";
        m_border.transform.GetChild(2).transform.GetChild(1).GetChild(1).GetComponent<TextMesh>().text = month + "";
        m_border.transform.GetChild(2).transform.GetChild(1).GetChild(2).GetComponent<TextMesh>().text = day + "";

    }
    //得出截止日期（月）
    private void ChangeDays1(int a, int b, int year)
    {
        // Month-based answer: the day stays b, shelf-life days divided by 30 are added to month a,
        // and whole years are then carried out. For example, a=11 with 360 days adds 12 to give
        // 23, which becomes month 11 of the next year.
        int month = 0;
        int day = 0;
        day = b;
        month = a + int.Parse(m_listView[0].name.Substring(0, m_listView[0].name.Length - 7)) / 30;
        // The do-while tests month > 12 again inside, so it acts as a plain while loop and handles
        // carries of more than one year.
        do
        {
            if (month > 12)
            {
                month -= 12;
                year++;
            }
        }
        while (month > 12);
        m_border.transform.GetChild(2).transform.GetChild(1).GetChild(0).GetComponent<TextMesh>().text =  year + "";
        m_border.transform.GetChild(2).transform.GetChild(1).GetChild(1).GetComponent<TextMesh>().text = month + "";
        m_border.transform.GetChild(2).transform.GetChild(1).GetChild(2).GetComponent<TextMesh>().text = day + "";
    }

    private void InitCalendar(int year, int month, Vector2 vec)
    {
        // Builds the 42-cell grid for the given month in a fresh container and has InitMouse
        // attach day labels. It then makes only labelled cells clickable and writes month and year
        // into the header texts, which the paging methods, BoxcollderShow and MoveAnswer read back
        // as the calendar's state.
        GameObject days = new GameObject();
        days.name = "days";
        m_listEmpty.Add(days);
        for (int i = 0; i < 42; i++)
        {
            GameObject cube = Instantiate(m_cube.transform.GetChild(0).gameObject);
            cube.transform.parent = days.transform;
            cube.name = "cu" +(i+1);
            // Cell i goes to column i % 7 and row i / 7, spaced 0.512 across and 0.514 down; for
            // example, cell 9 sits in column 2 of row 1.
            cube.transform.position = new Vector2(m_border.transform.GetChild(0).transform.position.x - 1.573f + (i % 7) * 0.512f, m_border.transform.GetChild(0).transform.position.y + 1.027f - (i / 7) * 0.514f);
            m_listcube.Add(cube);
        }
        // Must run after the cells exist, because InitMouse parents each day label to its cell.
        InitMouse(year, month, vec);
        for (int i = 0; i < m_listcube.Count; i++)
        {
            // Hides every highlight. Unlabelled cells keep whatever collider state the cloned
            // first child of m_cube had.
            m_listcube[i].GetComponent<SpriteRenderer>().enabled = false;
            if (m_listcube[i].transform.childCount != 0)
            {
                m_listcube[i].GetComponent<BoxCollider2D>().enabled = true;
            }
        }

        
        m_border.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<TextMesh>().text = month + "";
        m_border.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<TextMesh>().text = year + "";
    }
    //得出日历结构
    private void InitMouse(int year,int month, Vector2 vec)
    {      
        // Finds where day 1 falls by counting days from 1 January 1970 to the first of the
        // requested month, taking that modulo 7 and adding the column of 1 January 1970. It then
        // places labels 1 to the month length in consecutive cells; any year divisible by 4 counts
        // as leap.
        if (year % 4 == 0 || year % 400 == 0)
        {
            m_smooth = true;
        }
        else
        {
            m_smooth = false;
        }
        int m_totalday = 0;
        // The column of 1 January 1970: counting column 0 as Sunday, column 4 is that date's
        // weekday, Thursday.
        int m_lastMonth = 4;
        int m_totalday1 = 0;
        int m_moveIntonum = 0;
        // text1 holds the seven header labels and is later parented under text2; both go into
        // m_listEmpty so that paging destroys them.
        GameObject text1 = new GameObject();
        m_listEmpty.Add(text1);
        GameObject text2 = new GameObject();
        m_listEmpty.Add(text2);
        for (int i = 0; i < 7; i++)
        {
            GameObject text = Instantiate(m_text);
            text.transform.position = new Vector2(vec.x + i * 0.512f, vec.y);
            text.transform.parent = text1.transform;
            m_listText.Add(text);
            // Columns 0 and 6 are drawn red, both in the header row and for the day labels below.
            if (i%7 ==0 || i % 7 == 6)
            {                
                text.GetComponent<TextMesh>().color = new Color32(255, 25, 25, 255);
            }
        }
        if (month == 4 || month == 6 || month == 9 || month == 11)
        {
            m_totalday = 30;

        }
        else if (month == 2 && m_smooth)
        {
            m_totalday = 29;
        }
        else if (month == 2 && !m_smooth)
        {
            m_totalday = 28;
        }
        else
        {
            m_totalday = 31;
        }

        //月份的总天数
        for (int i = 1970; i < year; i++)
        {
            if (i % 4 == 0 || i % 400 == 0)
            {
                m_totalday1 += 366;
            }
            else
            {
                m_totalday1 += 365;
            }
        }
        // Adds the whole months before the requested one in the same year, using the leap flag of
        // that year.
        for (int i = 1; i < month; i++)
        {
            int day = 0;
            if (i == 4 || i == 6 || i == 9 || i == 11)
            {
                day = 30;

            }
            else if (i == 2 && m_smooth)
            {
                day = 29;
            }
            else if (i == 2 && !m_smooth)
            {
                day = 28;
            }
            else
            {
                day = 31;
            }
            m_totalday1 += day;
        }
        // For example, February 1970 sums 31 days; 31 % 7 = 3 and 4 + 3 = 7, which wraps to column
        // 0, matching 1 February 1970 being a Sunday.
        int lastday = m_totalday1 % 7;
        // lastday is 0 to 6, so the sum is at most 10, and one subtraction of 7 brings it into 0
        // to 6.
        if (m_lastMonth + lastday > 6)
        {
            m_moveIntonum = m_lastMonth + lastday - 7;
        }
        else
        {
            m_moveIntonum = m_lastMonth + lastday;
        }

        text1.transform.parent = text2.transform;

        // The last label lands in cell m_moveIntonum + m_totalday - 1, at most 6 + 30 = 36, so 42
        // cells always suffice. Each label takes its x from its column's header label and its y
        // from the header minus 0.5 and minus 0.514 per row.
        for (int i = 0; i < m_totalday; i++)
        {
            GameObject text = Instantiate(m_text);
            text.GetComponent<TextMesh>().fontSize = 30;
            text.transform.parent = m_listcube[m_moveIntonum + i].transform;
            text.transform.position = new Vector2(text1.transform.GetChild((m_moveIntonum + i) % 7).transform.position.x, text1.transform.GetChild((m_moveIntonum + i) % 7).transform.position.y - 0.5f - ((m_moveIntonum + i) / 7) * 0.514f);
            text.GetComponent<TextMesh>().text = (i + 1) + "";

            if ((m_moveIntonum + i) % 7 == 0 || (m_moveIntonum + i) % 7 == 6)
            {
                text.GetComponent<TextMesh>().color = new Color32(255, 25, 25, 255);
            }
        }

    }
    protected override void BuildSectionUI()
    {       
        p_player.transform.position = new Vector2(-9,-4.2f);

        // Every prefab is cloned at (100, 100), and the visible pieces are then repositioned child
        // by child in InitBorder and the calendar code. The background clone only lends its sprite
        // to the scene object named "Background".
        m_bj = Instantiate(m_bjPrefabs, new Vector2(100, 100), Quaternion.identity);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
        m_ground = Instantiate(m_groundPrefabs, new Vector2(0.58f, -0.41f), Quaternion.identity);
        m_days = Instantiate(m_daysPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_button = Instantiate(m_buttonPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_border = Instantiate(m_borderPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_cube = Instantiate(m_cubePrefabs, new Vector2(100, 100), Quaternion.identity);
        m_text = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.identity);
        // InitBorder needs the clones made above, and BoxcollderShow parses the calendar header
        // that InitBorder writes.
        InitBorder();
        BoxcollderShow();
    }
    private void RedoCurrentTest()
    {
        // m_currentTest is kept, so NewTest rebuilds the same question with the same random date
        // and shelf life.
        m_currentTestIsCorrect = false;
        NewTest();        
    }
    //ios鼠标操作
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet input works as press and release: "down" highlights the sender and stores it in
        // m_obj, "up" acts only when it comes from that same object, and "exit" cancels the press.
        // The LL, RR and ok prefixes come from the button names set in InitBorder, and cu comes
        // from the cell names.
        string name = sender.name.Substring(0, 2);
        if (name == "LL")
        {
            if (eventString == "down")
            {
                m_enter = true;
                m_obj = sender;
                m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
            if (eventString == "up" && sender == m_obj)
            {
                m_gameobj = m_obj;
                // Paging to another month or year drops any picked day, because its cell is
                // destroyed with the old grid.
                m_day = 0;
                m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                InitLL1(m_obj);
            }
            if (eventString == "exit" && sender == m_obj)
            {
                m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_enter = false;
                m_obj = null;
            }

        }
        if (name == "RR")
        {
            if (eventString == "down")
            {
                m_enter1 = true;
                m_obj = sender;
                m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
            if (eventString == "up" && sender == m_obj)
            {
                m_gameobj = m_obj;
                m_day = 0;
                m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                InitRR1(m_obj);
            }
            if (eventString == "exit" && sender == m_obj)
            {
                m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_enter1 = false;
                m_obj = null;
            }
        }
        if (name == "cu")
        {
            if (eventString == "down")
            {
                m_enter2 = true;
                m_obj = sender;
                m_obj.GetComponent<SpriteRenderer>().enabled = true;
            }
            if (eventString == "up" && sender == m_obj)
            {
                // Clears all highlights and re-enables every labelled cell, then lights this cell
                // and turns off its collider. The exit handler only clears cells whose collider is
                // on, so the picked cell stays lit while other cells lose their hover highlight.
                m_gameobj = m_obj;
                for (int i = 0; i < m_listcube.Count; i++)
                {
                    m_listcube[i].GetComponent<SpriteRenderer>().enabled = false;
                    if (m_listcube[i].transform.childCount != 0)
                    {
                        m_listcube[i].GetComponent<BoxCollider2D>().enabled = true;
                    }
                }

                m_obj.GetComponent<SpriteRenderer>().enabled = true;
                // The day is read back from the cell's label text; for example, "17" gives 17.
                m_day = int.Parse(m_obj.transform.GetChild(0).GetComponent<TextMesh>().text);
                m_obj.GetComponent<BoxCollider2D>().enabled = false;
            }
            if (eventString == "exit" && sender == m_obj)
            {
                for (int i = 0; i < m_listcube.Count; i++)
                {
                    if (m_listcube[i].GetComponent<BoxCollider2D>().enabled)
                    {
                        m_listcube[i].GetComponent<SpriteRenderer>().enabled = false;
                    }
                }
                m_enter2 = false;
                m_obj = null;
            }
        }
        if (name == "ok")
        {
            if (eventString == "down")
            {
                m_enter3 = true;
                m_obj = sender;
                m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
            if (eventString == "up" && sender == m_obj)
            {
                m_gameobj = m_obj;
                // Locks input before the coroutine starts, so the player cannot page or pick again
                // while the answer is checked.
                m_duringAnimation = true;
                m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                StartCoroutine(MoveAnswer());

            }
            if (eventString == "exit" && sender == m_obj)
            {
                m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_enter3 = false;
                m_obj = null;
            }
        }
    }
    //安卓鼠标操作
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Returns while the check animation runs, then lets the base class handle shared events
        // and returns if it sets p_blocked.
        if (m_duringAnimation)
            return;
        base.MouseActions(sender,eventString);
        if (p_blocked)
            return;
        // The redo button rebuilds the question at once; status bar objects are then filtered out
        // before the name dispatch.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
            ChangeiOSConfirmButton(false);
        }
        if (sender.transform.parent == p_statusBar.transform)
            return;
        // Tablets use the press-and-release handler. Other devices use hover: "enter" highlights,
        // "down" acts immediately, and "exit" removes the highlight from m_obj2.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            string name = sender.name.Substring(0, 2);
            if (name == "LL")
            {
                if (eventString == "enter")
                {
                    m_obj = sender;
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    m_obj2 = m_obj;
                }
                if (eventString == "down")
                {
                    m_obj2 = sender;
                    m_day = 0;
                    m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    InitLL1(m_obj2);
                }
                if (eventString == "exit")
                {
                    // m_obj2 is the object last entered or pressed, so exit clears that object's
                    // highlight rather than the sender's.
                    m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;                    
                }

            }
            if (name == "RR")
            {
                if (eventString == "enter")
                {
                    m_obj = sender;
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    m_obj2 = m_obj;
                }
                if (eventString == "down")
                {
                    m_obj2 = sender;
                    m_day = 0;
                    m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    InitRR1(m_obj2);
                }
                if (eventString == "exit")
                {
                    m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;                                        
                }
            }
            if (name == "cu")
            {
                if (eventString == "enter")
                {
                    m_obj = sender;
                    m_obj.GetComponent<SpriteRenderer>().enabled = true;
                    m_obj2 = m_obj;
                }
                if (eventString == "down")
                {
                    m_obj2 = sender;                   
                    for (int i = 0; i < m_listcube.Count; i++)
                    {
                        m_listcube[i].GetComponent<SpriteRenderer>().enabled = false;
                        if (m_listcube[i].transform.childCount != 0)
                        {
                            m_listcube[i].GetComponent<BoxCollider2D>().enabled = true;
                        }
                    }
                    m_obj2.GetComponent<SpriteRenderer>().enabled = true;
                    m_day = int.Parse(m_obj2.transform.GetChild(0).GetComponent<TextMesh>().text);
                    // As on tablets, turning off the picked cell's collider keeps its highlight
                    // through later exit events.
                    m_obj2.GetComponent<BoxCollider2D>().enabled = false;
                }
                if (eventString == "exit")
                {                    
                    for (int i = 0; i < m_listcube.Count; i++)
                    {
                        if (m_listcube[i].GetComponent<BoxCollider2D>().enabled)
                        {
                            m_listcube[i].GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
                }
            }
            if (name == "ok")
            {
                if (eventString == "enter")
                {
                    m_obj = sender;
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    m_obj2 = m_obj;
                }
                if (eventString == "down")
                {
                    // Input is locked before MoveAnswer starts, the same as on tablets.
                    m_duringAnimation = true;
                    m_obj2 = sender;
                    m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    StartCoroutine(MoveAnswer());

                }
                if (eventString == "exit")
                {
                    m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                }
            }
        }
    }

    private void InitLL1(GameObject gameobj)
    {
        // Pages the calendar by one month, reading month and year from the header: tag 1 goes back
        // and tag 2 goes forward, wrapping across years. For example, month 1 of 2000 going back
        // becomes month 12 of 1999.
        int num1 = int.Parse(m_border.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<TextMesh>().text);
        int num2 = int.Parse(m_border.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<TextMesh>().text);

        int tag = int.Parse(gameobj.name.Substring(2, 1));
        if (tag == 1)
        {
            num1--;
            if (num1 < 1)
            {
                num1 += 12;
                num2--;
            }

            // Destroying the cells also removes their day labels, which are their children;
            // m_listView and m_listText1 are left intact.
            DesstroyList(m_listText);
            DesstroyList(m_listcube);
            DesstroyList(m_listEmpty);
            InitCalendar(num2, num1, new Vector2(m_border.transform.GetChild(0).transform.position.x - 1.573f, m_border.transform.GetChild(0).transform.position.y + 1.14f + 0.513999999f));
            BoxcollderShow();
        }
        if (tag == 2)
        {
            num1++;
            if (num1 > 12)
            {
                num1 -= 12;
                num2++; ;
            }

            DesstroyList(m_listText);
            DesstroyList(m_listcube);
            DesstroyList(m_listEmpty);
            InitCalendar(num2, num1, new Vector2(m_border.transform.GetChild(0).transform.position.x - 1.573f, m_border.transform.GetChild(0).transform.position.y + 1.14f + 0.513999999f));
            BoxcollderShow();
        }
    }
    private void InitRR1(GameObject gameobj)
    {
        // Pages by one year and keeps the month: tag 1 goes back and tag 2 goes forward.
        // BoxcollderShow disables the buttons at the limits, which keeps the year count in
        // InitMouse from starting before 1970.
        int num1 = int.Parse(m_border.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<TextMesh>().text);
        int num2 = int.Parse(m_border.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<TextMesh>().text);
        int tag = int.Parse(gameobj.name.Substring(2, 1));
        if (tag == 1)
        {
            num2--;
            DesstroyList(m_listText);
            DesstroyList(m_listcube);
            DesstroyList(m_listEmpty);
            InitCalendar(num2, num1, new Vector2(m_border.transform.GetChild(0).transform.position.x - 1.573f, m_border.transform.GetChild(0).transform.position.y + 1.14f + 0.513999999f));
            BoxcollderShow();

        }
        if (tag == 2)
        {
            num2++;
            DesstroyList(m_listText);
            DesstroyList(m_listcube);
            DesstroyList(m_listEmpty);
            InitCalendar(num2, num1, new Vector2(m_border.transform.GetChild(0).transform.position.x - 1.573f, m_border.transform.GetChild(0).transform.position.y + 1.14f + 0.513999999f));
            BoxcollderShow();
        }
    }
    private void BoxcollderShow()
    {
        // Enables or disables the paging buttons so the calendar stays between January 1970 and
        // December 2021. Children 0 and 2 step back by month and by year, and children 1 and 3
        // step forward. The year-only checks run last and override the combined ones for children
        // 2 and 3: in March 2021 child 3 is off and child 1 is on, while in December 2021 both are
        // off.
        int num1 = int.Parse(m_border.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<TextMesh>().text);
        int num2 = int.Parse(m_border.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<TextMesh>().text);
        if (num1 == 12 && num2 == 2021)
        {
            m_button.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
            m_button.transform.GetChild(3).GetComponent<BoxCollider2D>().enabled = false;
        }
        else
        {
            m_button.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
            m_button.transform.GetChild(3).GetComponent<BoxCollider2D>().enabled = true;
        }
        if (num2 == 2021)
        {
            m_button.transform.GetChild(3).GetComponent<BoxCollider2D>().enabled = false;
        }
        else
        {
            m_button.transform.GetChild(3).GetComponent<BoxCollider2D>().enabled = true;
        }
        if (num1 == 1 && num2 == 1970)
        {
            m_button.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            m_button.transform.GetChild(2).GetComponent<BoxCollider2D>().enabled = false;
        }
        else
        {
            m_button.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
            m_button.transform.GetChild(2).GetComponent<BoxCollider2D>().enabled = true;
        }
        if (num2 == 1970)
        {
            m_button.transform.GetChild(2).GetComponent<BoxCollider2D>().enabled = false;
        }
        else
        {
            m_button.transform.GetChild(2).GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    private IEnumerator MoveAnswer()
    {
        // Month and year are read before the first wait, so they are the values shown when ok was
        // pressed.
        int num1 = int.Parse(m_border.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<TextMesh>().text);
        int num2 = int.Parse(m_border.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<TextMesh>().text);
        yield return new WaitForSeconds(0.1f);
        // Shows a sprite under each header slot, then rotates the answer panel's children: child 2
        // turns to 90 degrees about y, edge-on, and child 1 turns back to 0. The waits match the
        // 0.7 second tweens.
        m_border.transform.GetChild(0).GetChild(0).GetChild(2).GetComponent<SpriteRenderer>().enabled = true;

        yield return new WaitForSeconds(0.15f);
        m_border.transform.GetChild(0).GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSeconds(0.15f);

        iTween.RotateTo(m_border.transform.GetChild(2).GetChild(2).gameObject, iTween.Hash("y", 90, "time", 0.7f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.7f);
        iTween.RotateTo(m_border.transform.GetChild(2).GetChild(1).gameObject, iTween.Hash("y", 0, "time", 0.7f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.75f);
        

        // The year label grows from zero and moves from the header year to the answer year slot
        // over 1.5 seconds; after 1.6 seconds its text is compared with that slot.
        GameObject text2 = Instantiate(m_text);
        text2.GetComponent<TextMesh>().text = num2+"";
        m_listText1.Add(text2);
        text2.transform.position = m_border.transform.GetChild(0).GetChild(1).GetChild(0).transform.position;
        text2.transform.localScale = new Vector2(0, 0);
        text2.GetComponent<TextMesh>().fontSize = 25;
        iTween.ScaleTo(text2, iTween.Hash("x", 1, "y", 1, "time", 0.8f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(text2, iTween.Hash("x", m_border.transform.GetChild(2).GetChild(1).GetChild(0).transform.position.x, "y", m_border.transform.GetChild(2).GetChild(1).GetChild(0).transform.position.y, "time", 1.5f, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(1.6f);
        // Checking stops at the first mismatch, so a wrong year never shows the month or day
        // labels.
        if (num2+"" == m_border.transform.GetChild(2).GetChild(1).GetChild(0).GetComponent<TextMesh>().text)
        {
            text2.transform.localScale = new Vector2(0, 0);
            GameObject text1 = Instantiate(m_text);
            text1.GetComponent<TextMesh>().text = num1 + "";
            m_listText1.Add(text1);
            text1.transform.position = m_border.transform.GetChild(0).GetChild(0).GetChild(0).transform.position;
            text1.transform.localScale = new Vector2(0, 0);
            text1.GetComponent<TextMesh>().fontSize = 25;
            iTween.ScaleTo(text1, iTween.Hash("x", 1, "y", 1, "time", 0.8f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(text1, iTween.Hash("x", m_border.transform.GetChild(2).GetChild(1).GetChild(1).transform.position.x, "y", m_border.transform.GetChild(2).GetChild(1).GetChild(1).transform.position.y, "time", 1.5f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(1.6f);
            if (num1 + "" == m_border.transform.GetChild(2).GetChild(1).GetChild(1).GetComponent<TextMesh>().text)
            {
                text1.transform.localScale = new Vector2(0, 0);
                GameObject text = Instantiate(m_text);
                text.GetComponent<TextMesh>().text = m_day + "";
                m_listText1.Add(text);
                // With no day picked, the day label starts at the month header. Otherwise it
                // starts at the picked cell's label, found by text, since each day number appears
                // once in the grid.
                if (m_day == 0)
                {
                    text.transform.position = m_border.transform.GetChild(0).GetChild(0).GetChild(0).transform.position;
                }
                else
                {
                    for (int i = 0; i < m_listcube.Count; i++)
                    {
                        if (m_listcube[i].transform.childCount != 0 && m_listcube[i].transform.GetChild(0).GetComponent<TextMesh>().text == m_day + "")
                        {
                            text.transform.position = m_listcube[i].transform.GetChild(0).transform.position;
                        }
                    }
                }


                text.transform.localScale = new Vector2(0, 0);
                text.GetComponent<TextMesh>().fontSize = 25;
                iTween.ScaleTo(text, iTween.Hash("x", 1, "y", 1, "time", 0.8f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(text, iTween.Hash("x", m_border.transform.GetChild(2).GetChild(1).GetChild(2).transform.position.x, "y", m_border.transform.GetChild(2).GetChild(1).GetChild(2).transform.position.y, "time", 1f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(1.1f);
                if (m_border.transform.GetChild(2).GetChild(1).GetChild(2).GetComponent<TextMesh>().text == m_day + "")
                {
                    // All three parts matched, so cells and buttons stop taking clicks before
                    // success is reported; m_duringAnimation stays true until NewTest.
                    text.transform.localScale = new Vector2(0, 0);
                    for (int i = 0; i < m_listcube.Count; i++)
                    {
                        m_listcube[i].GetComponent<BoxCollider2D>().enabled = false;
                    }
                    for (int i = 0; i < m_button.transform.childCount; i++)
                    {
                        m_button.transform.GetChild(i).GetComponent<BoxCollider2D>().enabled = false;
                    }
                    PassTrouble();
                }
                else
                {
                    // On a mismatch the label turns red, falls to y -5 while doubling in size over
                    // 2 seconds, and the beacon becomes a thin vertical bar just left of where it
                    // ends before failure is reported.
                    text.GetComponent<TextMesh>().color = new Color32(255, 25, 25, 255);
                    iTween.MoveTo(text, iTween.Hash("y", -5, "time", 2f, "easetype", iTween.EaseType.linear));
                    iTween.ScaleTo(text, iTween.Hash("x", 2, "y", 2, "time", 2f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(2.1f);
                    p_beaconMiddle.transform.position = new Vector2(text.transform.position.x - 0.4f, 0);
                    p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);
                    Failing();
                }
            }
            else
            {
                text1.GetComponent<TextMesh>().color = new Color32(255, 25, 25, 255);
                iTween.MoveTo(text1, iTween.Hash("y", -5, "time", 2f, "easetype", iTween.EaseType.linear));
                iTween.ScaleTo(text1, iTween.Hash("x", 2, "y", 2, "time", 2f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(2.1f);
                p_beaconMiddle.transform.position = new Vector2(text1.transform.position.x - 0.4f, 0);
                p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);
                Failing();
            }
        }
        else
        {
            text2.GetComponent<TextMesh>().color = new Color32(255, 25, 25, 255);
            iTween.MoveTo(text2, iTween.Hash("y", -5, "time", 2f, "easetype", iTween.EaseType.linear));
            iTween.ScaleTo(text2, iTween.Hash("x", 2, "y", 2, "time", 2f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(2.1f);
            p_beaconMiddle.transform.position = new Vector2(text2.transform.position.x - 0.6f, 0);
            p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);
            Failing();
        }
    }


    private void PassTrouble()
    {
        // Both outcomes keep input locked and pass the result to Finish.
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
        // Sets the Chinese font and its material on the text prefab itself, so every later clone
        // of m_text uses them.
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    protected override void NewTest()
    {      
        // Destroys every object this section made, resets the flags and the picked day, and
        // rebuilds through BuildSectionUI for m_currentTest, which Finish has already advanced
        // after a correct answer.
        DesstroyList(m_listView);
        DesstroyList(m_listText);
        DesstroyList(m_listText1);
        DesstroyList(m_listEmpty);
        DesstroyList(m_listcube);
        Destroy(m_bj);
        Destroy(m_ground);
        Destroy(m_days);
        Destroy(m_button);
        Destroy(m_border);
        Destroy(m_cube);
        Destroy(m_text);
        m_smooth = false;
        m_enter = false;
        m_enter1 = false;
        m_enter2 = false;
        m_enter3 = false;
        
        m_day = 0;
     
        m_duringAnimation = false;
        BuildSectionUI();
        
        ChangeiOSConfirmButton(false);
    }

    private void DesstroyList(List<GameObject> list)
    {
        // Unity's Destroy takes effect at the end of the frame, so the list is cleared here to
        // drop the references right away.
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i]);
        }
        list.Clear();
    }

    private void UpdatePlayerOnFailure()
    {
        // Forwards to the base implementation; Finish calls this method.
        base.UpdatePlayerOnFailure();
    }

    private void StartAnimation()
    {
    }
    private void Finish()
    {
        // On success the status bar receives the fraction of questions done, for example 3 / 6 =
        // 0.5 after the third correct answer; failure leaves m_currentTest unchanged.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float testDivision = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(testDivision);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }
    private IEnumerator WaitOnFailure()
    {
        // Waits one second, then calls OnTestFinished.
        yield return new WaitForSeconds(1.0f);       
        OnTestFinished();
    }

}
