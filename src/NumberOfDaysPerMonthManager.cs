/*
 * Runs a two-level calendar lesson of eight tests, built from asset bundle prefabs whose text
 * meshes first get the shared Chinese font. Level 0 asks how many days months of the current year
 * have: a picked number tile flies into the first blank row, a copy of that month's calendar is
 * counted cell by cell, and the count is compared with the pick. Level 1 shows four February
 * calendars of consecutive years; the player picks one, markers on every card fade in, and the
 * pick is correct only if that February has 29 days. Test index 7 of either level is a summary
 * screen that completes itself after half a second. Start draws the random data once,
 * BuildSectionUI draws whichever test m_currentTest points to, MouseActions starts the checking
 * coroutines that end in Finish, and NewTest tears the scene down and rebuilds it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Section-specific subclass of SectionManager; the p_ fields and the player and status bar calls
/// used here are inherited from it.
/// </summary>
public class NumberOfDaysPerMonthManager : SectionManager
{
    /// <summary>
    /// The twelve calendar grids built for level 0, in month order, so month m sits at index m - 1;
    /// MoveNum relies on that to find the calendar to count.
    /// </summary>
    private List<GameObject> m_monthList = new List<GameObject>();
    /// <summary>
    /// Clickable choices of the current test: the number tiles of the Choice object in level 0, or
    /// the four February cards in level 1. MouseActions matches the sender against this list, so it
    /// must be emptied before each rebuild.
    /// </summary>
    private List<GameObject> m_choiceList = new List<GameObject>();
    /// <summary>
    /// Level 1 markers, one per February card, created transparent and faded in together by
    /// ShowDifference.
    /// </summary>
    private List<GameObject> m_differenceList =new List<GameObject>();

    private GameObject m_bg;
    private GameObject m_month;
    private GameObject m_parent;
    private GameObject m_question;
    private GameObject m_choice;
    private GameObject m_description;
    private GameObject m_twoMonth;
    private GameObject m_ground;
    private GameObject m_showDifference;
    private GameObject m_common;
    private GameObject m_circleForYear;

    /// <summary>
    /// On tablets, the choice pressed down and not yet released or left; a release only counts as a
    /// pick while this is set.
    /// </summary>
    private GameObject m_iosObj;

    private Sprite m_BGPrefab;
    private Sprite m_BGPrefab1;
    private GameObject m_bgPrefab;
    private GameObject m_monthPrefab;
    private GameObject m_questionPrefab;
    private GameObject m_choicePrefab;
    private GameObject m_descriptionPrefab;
    private GameObject m_twoMonthPrefab;
    private GameObject m_groundPrefab;
    private GameObject m_showDifferencePrefab;
    private GameObject m_commonPrefab;
    /// <summary>
    /// Prefab for the level 1 summary screen, holding a Year list of text cells.
    /// </summary>
    private GameObject m_common0Prefab;
    private GameObject m_circleForYearPrefab;

    /// <summary>
    /// Tests per level; Finish divides by this for the status bar, and index 7 is the summary
    /// screen.
    /// </summary>
    private int m_maxTest = 8;
    /// <summary>
    /// Index of the test being shown; only Finish raises it, and only on a correct answer, so a
    /// failure or a redo leaves it on the same test.
    /// </summary>
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set while a pick is being animated; MouseActions ignores all input until NewTest or the
    /// second-pick branch of MoveNum clears it.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;
    /// <summary>
    /// Set together with m_duringAnimation; while set, redo and the return, info and gold buttons
    /// are ignored.
    /// </summary>
    private bool m_controlRedo;

    /// <summary>
    /// Per test in level 0: the months shown in the question rows, one distinct month 1..12 per
    /// row; sorted when the test is built.
    /// </summary>
    private List<int>[] m_monthNum;
    /// <summary>
    /// Per test in level 0: indices of the question rows whose day count is shown instead of left
    /// blank.
    /// </summary>
    private List<int>[] m_showDayNum;
    /// <summary>
    /// Per test in level 0: a shuffle of 0..3; entry i is the tile position that receives the value
    /// 28 + i.
    /// </summary>
    private List<int>[] m_randomPos;

    /// <summary>
    /// Number of picks made in the current level 0 test; reset by NewTest and read by MoveNum to
    /// tell a first pick from a finishing one.
    /// </summary>
    private int m_index;
    /// <summary>
    /// Per test in level 1: four consecutive years in ascending order, shown on the February cards.
    /// </summary>
    private List<int>[] m_randomYear;

    /// <summary>
    /// Days in February for the year being processed; scratch value reused by both level 1 screens.
    /// </summary>
    private int m_dayOfTowMonth;

    //获取当前系统时间
    DateTime now = DateTime.Now;

    // Use this for initialization
    void Start()
    {
        // Order matters: fonts are set on prefabs that LoadAssetBundle loads, InitGameVariables
        // reads the question prefab's row count, and BuildSectionUI reads the arrays it fills.
        BuildCommonUI();

        LoadAssetBundle();

        LoadFont();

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
        // Two background sprites, one per level, are swapped onto the scene's Background object in
        // BuildSectionUI; the rest are prefabs instantiated for each test.
        m_BGPrefab          = p_assetBundle.LoadAsset<Sprite>("Bg_section2");
        m_BGPrefab1         = p_assetBundle.LoadAsset<Sprite>("Bg_section2_1");
        m_bgPrefab          = p_assetBundle.LoadAsset<GameObject>("Section2_Bg");
        m_monthPrefab       = p_assetBundle.LoadAsset<GameObject>("Section2_Month");
        m_questionPrefab    = p_assetBundle.LoadAsset<GameObject>("Section2_Question");
        m_choicePrefab      = p_assetBundle.LoadAsset<GameObject>("Section2_Choice");
        m_descriptionPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Description");
        m_twoMonthPrefab    = p_assetBundle.LoadAsset<GameObject>("Section2_twoMonth");
        m_groundPrefab      = p_assetBundle.LoadAsset<GameObject>("Section2_Ground");
        m_showDifferencePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Difference");
        m_commonPrefab      = p_assetBundle.LoadAsset<GameObject>("Section2_Common");
        m_common0Prefab      = p_assetBundle.LoadAsset<GameObject>("Section2_Common0");
        m_circleForYearPrefab =p_assetBundle.LoadAsset<GameObject>("Section2_CircleForYear");
    }

    /// <summary>
    /// Sets the shared Chinese font on every TextMesh of the loaded prefabs, so each instance
    /// created later already carries it.
    /// </summary>
    protected void LoadFont()
    {
        // Each TextMesh gets both the font and the font's material on its MeshRenderer, since the
        // text is drawn with the renderer's material and it has to match the font.
        Font m_tempFont = ResourceManager.Instance.defaultChineseFont;

        m_monthPrefab.transform.Find("Month").GetComponent<TextMesh>().font = m_tempFont;
        m_monthPrefab.transform.Find("Month").GetComponent<MeshRenderer>().material = m_tempFont.material;

        // Week and Day children are named by their index 0..childCount-1, which these Find paths
        // rely on.
        for ( int i = 0; i < m_monthPrefab.transform.Find("Week").childCount; i++ )
        {
            m_monthPrefab.transform.Find("Week/" + i.ToString()).GetComponent<TextMesh>().font = m_tempFont;
            m_monthPrefab.transform.Find("Week/" + i.ToString()).GetComponent<MeshRenderer>().material = m_tempFont.material;
        }

        for ( int i = 0; i < m_monthPrefab.transform.Find("Day").childCount; i++ )
        {
            m_monthPrefab.transform.Find("Day/" + i.ToString()).GetComponent<TextMesh>().font = m_tempFont;
            m_monthPrefab.transform.Find("Day/" + i.ToString()).GetComponent<MeshRenderer>().material = m_tempFont.material;
        }

        // Each question row is named by its index and has three children, each with a text child;
        // the third child also has a second text child.
        for ( int i = 0; i < m_questionPrefab.transform.childCount; i++ )
        {
            for ( int j = 0; j < 3; j++ )
            {
                m_questionPrefab.transform.Find(i.ToString()).GetChild(j).GetComponent<TextMesh>().font = 
                    m_tempFont;
                m_questionPrefab.transform.Find(i.ToString()).GetChild(j).GetComponent<MeshRenderer>().material = 
                    m_tempFont.material;

                m_questionPrefab.transform.Find(i.ToString()).GetChild(j).GetChild(0).GetComponent<TextMesh>().font = 
                    m_tempFont;
                m_questionPrefab.transform.Find(i.ToString()).GetChild(j).GetChild(0).GetComponent<MeshRenderer>().material = 
                    m_tempFont.material;

                if ( j == 2 )
                {
                    m_questionPrefab.transform.Find(i.ToString()).GetChild(j).GetChild(1).GetComponent<TextMesh>().font = 
                        m_tempFont;
                    m_questionPrefab.transform.Find(i.ToString()).GetChild(j).GetChild(1).GetComponent<MeshRenderer>().material = 
                        m_tempFont.material;
                }
            }
        }

        for ( int i = 0; i < m_choicePrefab.transform.childCount; i++ )
        {
            m_choicePrefab.transform.Find(i.ToString() + "/Num").GetComponent<TextMesh>().font = m_tempFont;
            m_choicePrefab.transform.Find(i.ToString() + "/Num").GetComponent<MeshRenderer>().material = m_tempFont.material;
        }

        m_descriptionPrefab.GetComponent<TextMesh>().font = m_tempFont;
        m_descriptionPrefab.GetComponent<MeshRenderer>().material = m_tempFont.material;

        m_twoMonthPrefab.transform.Find("Year").GetComponent<TextMesh>().font = m_tempFont;
        m_twoMonthPrefab.transform.Find("Year").GetComponent<MeshRenderer>().material = m_tempFont.material;

        m_twoMonthPrefab.transform.Find("Month").GetComponent<TextMesh>().font = m_tempFont;
        m_twoMonthPrefab.transform.Find("Month").GetComponent<MeshRenderer>().material = m_tempFont.material;

        for ( int i = 0; i < m_twoMonthPrefab.transform.Find("Week").childCount; i++ )
        {
            m_twoMonthPrefab.transform.Find("Week/" + i.ToString()).GetComponent<TextMesh>().font = m_tempFont;
            m_twoMonthPrefab.transform.Find("Week/" + i.ToString()).GetComponent<MeshRenderer>().material = m_tempFont.material;
        }

        for ( int i = 0; i < m_twoMonthPrefab.transform.Find("Day").childCount; i++ )
        {
            m_twoMonthPrefab.transform.Find("Day/" + i.ToString()).GetComponent<TextMesh>().font = m_tempFont;
            m_twoMonthPrefab.transform.Find("Day/" + i.ToString()).GetComponent<MeshRenderer>().material = m_tempFont.material;
        }

        m_showDifferencePrefab.transform.Find("Show/Text").GetComponent<TextMesh>().font = m_tempFont;
        m_showDifferencePrefab.transform.Find("Show/Text").GetComponent<MeshRenderer>().material = m_tempFont.material;

        m_commonPrefab.transform.Find("0/0/Text").GetComponent<TextMesh>().font = m_tempFont;
        m_commonPrefab.transform.Find("0/0/Text").GetComponent<MeshRenderer>().material = m_tempFont.material;

        m_commonPrefab.transform.Find("0/1/Text").GetComponent<TextMesh>().font = m_tempFont;
        m_commonPrefab.transform.Find("0/1/Text").GetComponent<MeshRenderer>().material = m_tempFont.material;

        m_commonPrefab.transform.Find("Description").GetComponent<TextMesh>().font = m_tempFont;
        m_commonPrefab.transform.Find("Description").GetComponent<MeshRenderer>().material = m_tempFont.material;

        m_commonPrefab.transform.Find("Description0").GetComponent<TextMesh>().font = m_tempFont;
        m_commonPrefab.transform.Find("Description0").GetComponent<MeshRenderer>().material = m_tempFont.material;

        for ( int i = 0; i < m_common0Prefab.transform.Find("Year").childCount; i++ )
        {
            m_common0Prefab.transform.Find("Year/" + i.ToString()).GetComponent<TextMesh>().font = m_tempFont;
            m_common0Prefab.transform.Find("Year/" + i.ToString()).GetComponent<MeshRenderer>().material = m_tempFont.material;
        }

    }

    /// <summary>
    /// Draws random data for the seven regular tests, indices 0..6, of the current level only; slot
    /// 7 stays null because the summary screen uses none.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_monthNum = new List<int>[m_maxTest];
        m_showDayNum = new List<int>[m_maxTest];
        m_randomPos = new List<int>[m_maxTest];

        m_randomYear = new List<int>[m_maxTest];
        

        int m_tempNum = 0;

        for ( int i = 0; i < m_maxTest - 1; i++ )
        {
            if ( m_currentLevel == 0 )
            {
                m_monthNum[i] = new List<int>();
                m_showDayNum[i] = new List<int>();
                m_randomPos[i] = new List<int>();

                // One distinct month per question row, drawn from 1..12 (Random.Range excludes the
                // upper int bound) and redrawn while already used, so the row count must not
                // exceed 12.
                for ( int j = 0; j < m_questionPrefab.transform.childCount; j++ )
                {
                    m_tempNum = UnityEngine.Random.Range(1, 13);

                    while ( m_monthNum[i].Contains(m_tempNum) )
                    {
                        m_tempNum = UnityEngine.Random.Range(1, 13);
                    }

                    m_monthNum[i].Add(m_tempNum);
                }

                // Tests 0..2 reveal two rows' day counts and tests 3..6 reveal one, leaving more
                // blanks to fill.
                if ( i < 3 )
                {
                    for ( int k = 0; k < 2; k++ )
                    {
                        m_tempNum = UnityEngine.Random.Range(0, m_questionPrefab.transform.childCount);

                        while ( m_showDayNum[i].Contains(m_tempNum) )
                        {
                            m_tempNum = UnityEngine.Random.Range(0, m_questionPrefab.transform.childCount);
                        }

                        m_showDayNum[i].Add(m_tempNum);
                    }
                }
                else
                {
                    m_tempNum = UnityEngine.Random.Range(0, m_questionPrefab.transform.childCount);

                    m_showDayNum[i].Add(m_tempNum);
                }

                // Redrawing while used yields a permutation of 0..3; for example [2,0,3,1] puts 28
                // on tile 2, 29 on tile 0, 30 on tile 3 and 31 on tile 1.
                for ( int k = 0; k < 4; k++ )
                {
                    m_tempNum = UnityEngine.Random.Range(0, 4);

                    while ( m_randomPos[i].Contains(m_tempNum) )
                    {
                        m_tempNum = UnityEngine.Random.Range(0, 4);
                    }

                    m_randomPos[i].Add(m_tempNum);
                }
            }
            else if ( m_currentLevel == 1 )
            {
                m_randomYear[i] = new List<int>();
                
                for ( int j = 0; j < 4; j++ )
                {
                    // Years come from 1990 up to 1990 + now.Year % 1990 - 1; in 2024 that is
                    // 1990..2023, drawn without repeats.
                    m_tempNum = 1990 + (UnityEngine.Random.Range(0, now.Year%1990));
                    
                    while ( m_randomYear[i].Contains(m_tempNum) )
                    {
                        m_tempNum = 1990 + (UnityEngine.Random.Range(0, now.Year%1990));
                    }
                    
                    m_randomYear[i].Add(m_tempNum);
                }
                
                // After sorting, any gap other than 1 discards the set: i-- cancels the loop's
                // i++, so the same slot is drawn again with a fresh list until four consecutive
                // years come out, such as 2013, 2014, 2015, 2016.
                m_randomYear[i].Sort();
                
                // For years in this range, four in a row hold exactly one multiple of four, and
                // each such year is a leap year (2000 included), so exactly one card has a 29-day
                // February.
                for ( int j = 0; j < m_randomYear[i].Count; j++ )
                {
                    if ( j != 0 && m_randomYear[i][j] - m_randomYear[i][j-1] != 1 )
                    {
                        i--;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the scene for m_currentTest of the current level; called from Start and again by
    /// NewTest after the previous objects are destroyed.
    /// </summary>
    protected override void BuildSectionUI()
    {
        if ( m_currentLevel == 0 )
        {
            // Background and player placement depend on the level and are reapplied on every
            // rebuild.
            GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
            
            p_player.transform.position = new Vector3(p_player.transform.position.x, -3.55f, 0.0f);
            p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        }
        else if ( m_currentLevel == 1 )
        {
            GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab1;
            
            p_player.transform.position = new Vector3(p_player.transform.position.x, -4.0f, 0.0f);
        }

        if ( m_currentLevel == 0 )
        {
            // Tests 0..6 of level 0: a question card, four number tiles and a grid of the twelve
            // months of the current year.
            if ( m_currentTest < 7 )
            {
                m_bg = Instantiate(m_bgPrefab);
                m_bg.name = "Bg";
                m_bg.transform.Find("Year").GetComponent<TextMesh>().text = now.Year.ToString();

                m_question = Instantiate(m_questionPrefab);
                m_question.name = "Question";

                // Sorting the stored list makes the rows show their months in ascending order, and
                // MoveNum later reads those month numbers back from the row texts.
                m_monthNum[m_currentTest].Sort();

                for ( int i = 0; i < m_question.transform.childCount; i++ )
                {
                    m_question.transform.Find(i.ToString() + "/Year").GetComponent<TextMesh>().text = now.Year.ToString();
                    m_question.transform.Find(i.ToString() + "/Month").GetComponent<TextMesh>().text = m_monthNum[m_currentTest][i].ToString();
                }

                // Revealed rows get the real day count and lose their Line placeholder; rows that
                // keep the Line are the blanks MoveNum fills, top first.
                for ( int i = 0; i < m_showDayNum[m_currentTest].Count; i++ )
                {
                    m_question.transform.Find(m_showDayNum[m_currentTest][i].ToString() + "/Day").GetComponent<TextMesh>().text = 
                        System.DateTime.DaysInMonth(now.Year, m_monthNum[m_currentTest][m_showDayNum[m_currentTest][i]]).ToString();
                    m_question.transform.Find(m_showDayNum[m_currentTest][i].ToString() + "/Day/Line").gameObject.SetActive(false);
                }

                m_choice = Instantiate(m_choicePrefab);
                m_choice.name = "Choice";

                for ( int i = 0; i < m_randomPos[m_currentTest].Count; i++ )
                {
                    m_choice.transform.Find(m_randomPos[m_currentTest][i].ToString() + "/Num").GetComponent<TextMesh>().text = (28 + i).ToString();
                }

                // Choice children are named 0..childCount-1 and added in that order, so choice
                // index i handed to MoveNum is the tile named i.
                for ( int i = 0; i < m_choice.transform.childCount; i++ )
                {
                    m_choiceList.Add(m_choice.transform.Find(i.ToString()).gameObject);
                }

                m_parent = new GameObject("Parent");

                // Cell pitch is the prefab's renderer bounds plus a 0.1 gap.
                float m_width = m_monthPrefab.GetComponent<Renderer>().bounds.size.x;
                float m_height = m_monthPrefab.GetComponent<Renderer>().bounds.size.y;

                for ( int i = 0; i < 12; i++ )
                {
                    m_month = Instantiate(m_monthPrefab);
                    m_month.name = "Month" + i.ToString();

                    m_month.transform.Find("Month").GetComponent<TextMesh>().text = (i + 1).ToString() + "月";

                    // Four columns by three rows: index 5 (June) lands in column 5 % 4 = 1 and row
                    // 5 / 4 = 1, one pitch right and one pitch down.
                    m_month.transform.position = new Vector3((m_width+0.1f) * (i%4), -(m_height+0.1f) * (i/4), 0.0f);

                    m_monthList.Add(m_month);

                    m_month.transform.SetParent(m_parent.transform);

                    // DayOfWeek counts Sunday as 0, so day 1 goes to the Day cell numbered by the
                    // weekday of the 1st; if the 1st is a Wednesday (3), days 1..31 fill cells
                    // 3..33 and cells 0..2 stay empty.
                    DateTime newDate = new DateTime(now.Year, (i + 1), 1);

                    for ( int j = 0; j < System.DateTime.DaysInMonth(now.Year, i + 1); j++ )
                    {
                        m_month.transform.Find("Day/" + (j + (int)newDate.DayOfWeek)).GetComponent<TextMesh>().text = 
                            (j + 1).ToString();
                    }
                }

                // Shifts the grid left by two pitches and then right by 3.83, with the top row at
                // y 1.4.
                m_parent.transform.position = new Vector3(-4 * (m_width+0.1f) * 0.5f + 3.83f, 1.4f, 0.0f);
            }
            else if ( m_currentTest == 7 )
            {
                // Summary screen of level 0: a table of months and their lengths in the current
                // year.
                m_parent = new GameObject("Parent");

                float m_width = m_commonPrefab.transform.Find("0/0").GetComponent<Renderer>().bounds.size.x;

                int m_index = 0;
                int m_num = 0;

                // Column 0 keeps the prefab's own texts; columns 1..11 get month labels where
                // m_num skips 2: i = 1 gives 1, i = 2 gives 2 then 3, up to i = 11 giving 12, so
                // February is left out of the table.
                for ( int i = 0; i < 12; i++ )
                {
                    m_common = Instantiate(m_commonPrefab.transform.Find("0").gameObject);
                    m_common.name = i.ToString();

                    m_common.transform.position = new Vector3(i * (m_width+0.1f), 0.0f, 0.0f);

                    if ( i != 0 )
                    {
                        m_num++;
                        
                        if ( m_num == 2 )
                        {
                            m_num++;
                        }
                        
                        m_common.transform.Find("0/Text").GetComponent<TextMesh>().text = m_num.ToString() + "月";
                        // The second cell shows that month's length in the current year with the
                        // day suffix.
                        m_common.transform.Find("1/Text").GetComponent<TextMesh>().text = 
                            System.DateTime.DaysInMonth(now.Year, m_num).ToString() + "天";
                    }

                    m_common.transform.SetParent(m_parent.transform);
                }

                // Column centres run from 0 to 11 pitches, so shifting left by 5.5 pitches centres
                // the table on x 0.
                m_parent.transform.position = new Vector3(-11 * (m_width+0.1f) * 0.5f, 2.5f, 0.0f);

                // The full prefab is added again with its 0 row hidden; its world position is set
                // before parenting, and SetParent keeps world position by default.
                m_common = Instantiate(m_commonPrefab);
                m_common.name = "Common";

                m_common.transform.Find("0").gameObject.SetActive(false);
            
                m_common.transform.position = new Vector3(0.0f, 0.5f, 0.0f);

                m_common.transform.SetParent(m_parent.transform);

                // The summary has no question, so MovePlayer marks it correct after a short pause.
                StartCoroutine(MovePlayer());
            }
        }
        else if ( m_currentLevel == 1 )
        {
            // Level 1 always gets a Ground object, which NewTest destroys again.
            m_ground = Instantiate(m_groundPrefab);
            m_ground.name = "Ground";

            if ( m_currentTest < 7 )
            {
                m_description = Instantiate(m_descriptionPrefab);
                m_description.name = "Description";

                m_parent = new GameObject("Parent");

                // Card pitch is the Bg child's width plus a 0.1 gap.
                float m_width = m_twoMonthPrefab.transform.Find("Bg").GetComponent<Renderer>().bounds.size.x;

                for ( int i = 0; i < 4; i++ )
                {
                    m_twoMonth = Instantiate(m_twoMonthPrefab);
                    m_twoMonth.name = "TwoMonth" + i.ToString();

                    m_twoMonth.transform.Find("Year").GetComponent<TextMesh>().text = m_randomYear[m_currentTest][i].ToString();

                    m_twoMonth.transform.position = new Vector3(i * (m_width+0.1f), 0.0f, 0.0f);

                    m_twoMonth.transform.SetParent(m_parent.transform);

                    // The card itself is the clickable choice; ShowDifference reads its Year text
                    // back to judge the pick.
                    m_choiceList.Add(m_twoMonth);

                    DateTime newDate = new DateTime(m_randomYear[m_currentTest][i], 2, 1);

                    // Days use the same weekday offset as in level 0, so the last day of February
                    // sits in cell (days - 1) + weekday of the 1st.
                    m_dayOfTowMonth = System.DateTime.DaysInMonth(m_randomYear[m_currentTest][i], 2);

                    for ( int j = 0; j < m_dayOfTowMonth; j++ )
                    {
                        m_twoMonth.transform.Find("Day/" + (j + (int)newDate.DayOfWeek)).GetComponent<TextMesh>().text = (j + 1).ToString();
                    }

                    // A 28-day card gets a Circle marker on its last day and a 29-day card a Show
                    // marker half a unit below its 29th; both start fully transparent, the Show
                    // text too, until ShowDifference fades them in.
                    if ( m_dayOfTowMonth == 28 )
                    {
                        m_showDifference = Instantiate(m_showDifferencePrefab.transform.Find("Circle").gameObject);
                        m_showDifference.name = "ShowDifference" + i.ToString();

                        m_showDifference.transform.position = 
                            m_twoMonth.transform.Find("Day/" + (m_dayOfTowMonth - 1 + (int)newDate.DayOfWeek).ToString()).position;

                        m_showDifference.GetComponent<SpriteRenderer>().material.color = new Vector4(1.0f, 1.0f, 1.0f, 0.0f);
                    }
                    else if ( m_dayOfTowMonth == 29 )
                    {
                        m_showDifference = Instantiate(m_showDifferencePrefab.transform.Find("Show").gameObject);
                        m_showDifference.name = "ShowDifference" + i.ToString();

                        m_showDifference.transform.position = 
                            m_twoMonth.transform.Find("Day/" + (m_dayOfTowMonth - 1 + (int)newDate.DayOfWeek).ToString()).position 
                                - new Vector3(0.0f, 0.5f, 0.0f);

                        m_showDifference.GetComponent<SpriteRenderer>().material.color = new Vector4(1.0f, 1.0f, 1.0f, 0.0f);
                        m_showDifference.transform.Find("Text").GetComponent<MeshRenderer>().material.color = new Vector4(0.0f, 0.0f, 0.0f, 0.0f);
                    }

                    m_showDifference.transform.SetParent(m_parent.transform);

                    m_differenceList.Add(m_showDifference);
                }

                // With four cards this shifts by 1.5 pitches, centring the row on x 0; the count
                // is exactly four because NewTest emptied the list first.
                m_parent.transform.position = new Vector3(-(m_choiceList.Count - 1) * (m_width+0.1f) * 0.5f, 1.0f, 0.0f);
            }
            else if ( m_currentTest == 7 )
            {
                // Summary screen of level 1: the Year cells list years counting down from the
                // current one, and each year whose February has 29 days gets a circle placed on
                // its cell.
                m_common = Instantiate(m_common0Prefab);
                m_common.name = "Common";

                int m_tmpYear = now.Year;

                for ( int i = 0; i < m_common.transform.Find("Year").childCount; i++ )
                {
                    m_common.transform.Find("Year/" + i.ToString()).GetComponent<TextMesh>().text = m_tmpYear.ToString();

                    m_dayOfTowMonth = System.DateTime.DaysInMonth(m_tmpYear, 2);

                    if ( m_dayOfTowMonth == 29 )
                    {
                        m_circleForYear = Instantiate(m_circleForYearPrefab);
                        m_circleForYear.name = m_tmpYear.ToString();

                        m_circleForYear.transform.position = m_common.transform.Find("Year/" + i.ToString()).position;

                        m_circleForYear.transform.SetParent(m_common.transform);
                    }

                    m_tmpYear--;
                }

                StartCoroutine(MovePlayer());
            }
        }
    }

    /// <summary>
    /// Routes input: while a pick is animating nothing reacts; otherwise the base handles shared
    /// buttons, then redo and choice picks are handled here.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if ( m_duringAnimation )
        {
            return;
        }

        // During a pick the return, info and gold buttons are dropped before the base can act on
        // them.
        if ( m_controlRedo )
        {
            if ( sender == p_returnToLevels || sender == p_info || sender == p_gold )
            {
                return;
            }
        }

        base.MouseActions(sender, eventString);

        // Section handling stops here whenever p_blocked is set after the base call.
        if ( p_blocked )
        {
            return;
        }

        if ( sender == p_redo )
        {
            if ( eventString == "down" && !m_controlRedo )
            {
                RedoCurrentTest();
            }
        }

        for ( int i = 0; i < m_choiceList.Count; i++ )
        {
            if ( sender == m_choiceList[i] )
            {
                // The hover highlight appears only on non-tablet devices; tablets show it on press
                // instead.
                if ( eventString == "enter" && !ResourceManager.Instance.isTablet )
                {
                    m_choiceList[i].transform.Find("Enter").gameObject.SetActive(true);
                }

                if ( eventString == "exit" )
                {
                    m_choiceList[i].transform.Find("Enter").gameObject.SetActive(false);

                    // Leaving the pressed choice on a tablet cancels the pending pick.
                    if ( ResourceManager.Instance.isTablet && sender == m_iosObj )
                    {
                        m_iosObj = null;
                    }
                }

                if ( ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "down" )
                {
                    m_choiceList[i].transform.Find("Enter").gameObject.SetActive(true);
                    m_iosObj = sender;
                }

                // A pick fires on press for mouse input, or on a tablet on release after a press
                // that was not cancelled.
                if ( (!ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "down") || 
                     (ResourceManager.Instance.isTablet && sender == m_choiceList[i] && eventString == "up" && m_iosObj != null) )
                {
                    // Both flags lock input until the pick's coroutine finishes or the test is
                    // rebuilt.
                    m_duringAnimation = true;
                    m_controlRedo = true;

                    if ( ResourceManager.Instance.isTablet )
                    {
                        m_iosObj = null;
                    }

                    if ( m_currentLevel == 0 )
                    {
                        // Counts picks within this test; MoveNum reads it to tell the first of two
                        // picks from the finishing one.
                        m_index++;

                        for ( int j = 0; j < m_choiceList.Count; j++ )
                        {
                            // Other tiles are hidden; the picked tile hides its sprite and
                            // highlight but keeps its Num text visible while it flies to the
                            // blank.
                            if ( j != i )
                            {
                                m_choiceList[j].SetActive(false);
                            }
                            else
                            {
                                m_choiceList[j].GetComponent<SpriteRenderer>().enabled = false;
                                m_choiceList[j].transform.Find("Enter").gameObject.SetActive(false);
                            }
                        }

                        StartCoroutine(MoveNum(i));
                    }
                    else if ( m_currentLevel == 1 )
                    {
                        StartCoroutine(ShowDifference(i));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the same test: m_currentTest is not changed, and the test is marked not correct.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;

        NewTest();
    }

    /// <summary>
    /// Destroys the test's objects, empties the lists that MouseActions and the coroutines index,
    /// rebuilds from m_currentTest and unlocks input; the lists must be empty before BuildSectionUI
    /// refills them.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_bg);
        Destroy(m_question);
        Destroy(m_choice);
        Destroy(m_parent);
        Destroy(m_ground);
        Destroy(m_description);

        m_choiceList.Clear();
        m_monthList.Clear();
        m_differenceList.Clear();

        BuildSectionUI();

        m_duringAnimation = false;
        m_controlRedo = false;

        m_index = 0;
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// On success moves on to the next test and reports progress m_currentTest / 8, so finishing
    /// test 2 gives 3 / 8 = 0.375; on failure the test index stays where it is.
    /// </summary>
    private void Finish()
    {
        if ( m_currentTestIsCorrect )
        {
            m_currentTest++;
            
            float m_percentageOfStatusBar = (float)m_currentTest / (float)m_maxTest;
            
            UpdatePlayerOnSuccess();
            
            UpdateStatusBarOnSuccess(m_percentageOfStatusBar);
        }
        else
        {
            UpdatePlayerOnFailure();
            
            UpdateStatusBarOnFailure();
        }
    }

    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);

        OnTestFinished();
    }

    /// <summary>
    /// Completes a summary screen as correct after half a second.
    /// </summary>
    private IEnumerator MovePlayer()
    {
        yield return new WaitForSeconds(0.5f);

        m_currentTestIsCorrect = true;
        Finish();
    }

    /// <summary>
    /// Level 1 check: after a short pause all markers fade in over 0.5 s, then the picked card's
    /// year decides the result by the length of its February.
    /// </summary>
    private IEnumerator ShowDifference( int m_para )
    {
        yield return new WaitForSeconds(0.3f);

        for ( int i = 0; i < m_differenceList.Count; i++ )
        {
            iTween.ColorTo(m_differenceList[i], iTween.Hash("a", 1, "time", 0.5f));
        }

        yield return new WaitForSeconds(0.51f);

        // The year is parsed back from the card's text, which BuildSectionUI set from
        // m_randomYear.
        int m_int = DateTime.DaysInMonth(Int32.Parse(m_choiceList[m_para].transform.Find("Year").GetComponent<TextMesh>().text), 2);

        if ( m_int == 29 )
        {
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            yield return new WaitForSeconds(0.5f);

            // On a wrong pick the player's x is mirrored and y set to -3.55 before failure is
            // reported.
            p_player.transform.position = new Vector3(-p_player.transform.position.x, -3.55f, 0.0f);
            
            m_currentTestIsCorrect = false;
            Finish();
        }
    }

    /// <summary>
    /// Level 0 check for one pick: fills the topmost blank row with the tile's number, counts the
    /// days of that row's month on a copy of its calendar, then compares the count with the pick.
    /// </summary>
    private IEnumerator MoveNum( int m_para )
    {
        int m_tempMonth = 0;
        int m_tempIndex = 0;

        Vector3 m_pos = m_choiceList[m_para].transform.position;

        for ( int i = 0; i < m_question.transform.childCount; i++ )
        {
            // A row whose Line is still active is a blank; only the first one found is filled, so
            // blanks are answered top to bottom.
            if ( m_question.transform.Find(i.ToString() + "/Day/Line").gameObject.activeSelf )
            {
                iTween.MoveTo(m_choiceList[m_para],
                              iTween.Hash("position", m_question.transform.Find(i.ToString() + "/Day").position, 
                                          "time", 0.8f, "EaseType", "linear"));
                
                yield return new WaitForSeconds(0.81f);
                
                m_question.transform.Find(i.ToString() + "/Day/Line").gameObject.SetActive(false);
                
                m_question.transform.Find(i.ToString() + "/Day").GetComponent<TextMesh>().text = 
                    m_choiceList[m_para].transform.Find("Num").GetComponent<TextMesh>().text;
                
                m_tempMonth = Int32.Parse(m_question.transform.Find(i.ToString() + "/Month").GetComponent<TextMesh>().text);
                
                // The tile is hidden and given back its start position and sprite, ready to be
                // shown again for a second pick.
                m_choiceList[m_para].SetActive(false);
                m_choiceList[m_para].transform.position = m_pos;
                
                m_choiceList[m_para].GetComponent<SpriteRenderer>().enabled = true;

                m_tempIndex = i;

                break;
            }
        }

        // Month numbers are 1..12 and m_monthList is in month order, so month m is at index m - 1.
        GameObject m_tempObject = Instantiate(m_monthList[m_tempMonth - 1]);
        m_tempObject.name = "TempObject";

        m_tempObject.transform.position = m_monthList[m_tempMonth - 1].transform.position;

        // The copy is drawn above the grid at sorting orders 13 and 14 while the original is
        // dimmed to half alpha.
        m_tempObject.GetComponent<SpriteRenderer>().sortingOrder = 13;

        m_tempObject.transform.Find("Month").GetComponent<SetSortingOrder>().sortingOrder = 14;
        
        for ( int i = 0; i < m_tempObject.transform.Find("Week").childCount; i++ )
        {
            m_tempObject.transform.Find("Week/" + i.ToString()).GetComponent<SetSortingOrder>().sortingOrder = 14;
        }
        
        for ( int i = 0; i < m_tempObject.transform.Find("Day").childCount; i++ )
        {
            m_tempObject.transform.Find("Day/" + i.ToString()).GetComponent<SetSortingOrder>().sortingOrder = 14;
        }

        iTween.ColorTo(m_monthList[m_tempMonth - 1], iTween.Hash("a", 0.5f, "time", 0.01f));

        yield return new WaitForSeconds(0.01f);

        iTween.MoveTo(m_tempObject, 
                      iTween.Hash("position", m_bg.transform.Find("Calc").position - new Vector3(0.0f, 0.5f, 0.0f), 
                                  "time", 0.8f, "EaseType", "linear"));
        
        yield return new WaitForSeconds(0.81f);

        m_bg.transform.Find("Calc").gameObject.SetActive(true);

        int m_temp = 0;

        // Only cells with text are counted; each pulses to double size and back in about 0.62 s
        // before the count updates, so a 31-day month takes about 19 s.
        for ( int i = 0; i < m_tempObject.transform.Find("Day").childCount; i++ )
        {
            if ( m_tempObject.transform.Find("Day/" + i.ToString()).GetComponent<TextMesh>().text != string.Empty )
            {
                m_temp++;

                iTween.ScaleTo(m_tempObject.transform.Find("Day/" + i.ToString()).gameObject,
                               iTween.Hash("x", 2.0f, "y", 2.0f, "time", 0.3f, "EaseType", "linear"));

                yield return new WaitForSeconds(0.31f);

                iTween.ScaleTo(m_tempObject.transform.Find("Day/" + i.ToString()).gameObject,
                               iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.3f, "EaseType", "linear"));

                yield return new WaitForSeconds(0.31f);

                m_bg.transform.Find("Calc/Num").GetComponent<TextMesh>().text = m_temp.ToString();
            }
        }

        yield return new WaitForSeconds(0.3f);

        Destroy(m_tempObject);
        m_bg.transform.Find("Calc/Bg").gameObject.SetActive(false);

        // Both values are compared as text: the picked tile's number against the counted total, so
        // picking 30 for a 31-day month gives "30" against "31" and fails.
        string m_str0 = m_question.transform.Find(m_tempIndex.ToString() + "/Day").GetComponent<TextMesh>().text;
        string m_str1 = m_bg.transform.Find("Calc/Num").GetComponent<TextMesh>().text;

        iTween.MoveTo(m_bg.transform.Find("Calc/Num").gameObject, 
                      iTween.Hash("position", m_question.transform.Find(m_tempIndex.ToString() + "/Day").position - new Vector3(0.0f, 0.5f, 0.0f), 
                                  "time", 0.8f, "EaseType", "linear"));
        
        yield return new WaitForSeconds(0.81f);

        if ( m_str0 == m_str1 )
        {
            iTween.MoveTo(m_bg.transform.Find("Calc/Num").gameObject, 
                          iTween.Hash("position", m_question.transform.Find(m_tempIndex.ToString() + "/Day").position, 
                                      "time", 0.5f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.51f);

            // Tests 0..2 finish on the first correct pick; later tests finish only on the second
            // (m_index == 2). On finishing, Right, Year and the grid slide up 1.8 before success
            // is reported.
            if ( m_currentTest < 3 || (m_currentTest > 2 && m_index == 2))
            {
                iTween.MoveTo(m_bg.transform.Find("Right").gameObject, iTween.Hash("y", m_bg.transform.Find("Right").position.y + 1.8f, 
                    "time", 0.5f, "EaseType", "linear"));

                iTween.MoveTo(m_bg.transform.Find("Year").gameObject, iTween.Hash("y", m_bg.transform.Find("Year").position.y + 1.8f, 
                    "time", 0.5f, "EaseType", "linear"));

                iTween.MoveTo(m_parent, iTween.Hash("y", m_parent.transform.position.y + 1.8f, 
                    "time", 0.5f, "EaseType", "linear"));

                yield return new WaitForSeconds(0.5f);
                
                m_currentTestIsCorrect = true;
                Finish();
            }
            else if ( m_currentTest > 2 && m_index == 1 )
            {
                // After the first correct pick of a later test, all tiles reappear, the Bg is
                // rebuilt so the Calc display starts fresh, and input is unlocked; the filled row
                // has lost its Line, so the next pick goes to the next blank.
                for ( int i = 0; i < m_choiceList.Count; i++ )
                {
                    m_choiceList[i].SetActive(true);
                }

                Destroy(m_bg);

                DateTime now = DateTime.Now;
                m_bg = Instantiate(m_bgPrefab);
                m_bg.name = "Bg";
                m_bg.transform.Find("Year").GetComponent<TextMesh>().text = now.Year.ToString();

                m_duringAnimation = false;
                m_controlRedo = false;
            }
        }
        else
        {
            iTween.MoveTo(m_bg.transform.Find("Calc/Num").gameObject, 
                          iTween.Hash("position", m_question.transform.Find(m_tempIndex.ToString() + "/Day").position - new Vector3(0.0f, 0.25f, 0.0f), 
                                      "time", 0.5f, "EaseType", "linear"));

            yield return new WaitForSeconds(0.5f);

            // A wrong count turns red and drops off screen; the beacon is placed just right of
            // where it fell, then failure is reported.
            m_bg.transform.Find("Calc/Num").GetComponent<TextMesh>().color = Color.red;

            iTween.MoveTo(m_bg.transform.Find("Calc/Num").gameObject, 
                          iTween.Hash("y", -5.0f, "time", 0.8f, "EaseType", "linear"));
            
            yield return new WaitForSeconds(0.8f);

            m_currentTestIsCorrect = false;

            p_beaconMiddle.transform.position = new Vector3(m_bg.transform.Find("Calc/Num").position.x + 0.25f, 0, 0);
            
            Finish();
        }
    }
}
