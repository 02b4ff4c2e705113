/*
 * Runs one number-line fraction exercise: the player drags m_tree along the river to where a
 * generated fraction should sit, and releasing it starts an animation that checks the drop.
 * InitGameVariables builds all seven questions for the current level at once. BuildSectionUI lays
 * out the ticks and the question for index m_currentTest. PaintAllPatara draws one arc per
 * 1/denominator hop, brackets the denominator hops and then the numerator hops, and hands off to
 * MovePlay1. MovePlay1 drops the player at the fraction's point and ends in MovePlay2 (miss) or
 * MovePlay3 (hit). NewTest destroys every spawned object and line and rebuilds the scene for the
 * current index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
/// <summary>
/// Scene manager for this exercise; the SectionManager base supplies the shared p_ fields, the
/// status bar and the redo button used here.
/// </summary>
public class FOTNLEstimateFractionsOnANumberLineManager : SectionManager 
{
    private GameObject m_bj;//背景
    private GameObject m_down;//线
    private GameObject m_symmetry;//中线
    private GameObject m_topic;//题目
    private GameObject m_text;
    private GameObject m_up;
    private GameObject m_click;//鼠标
    private GameObject m_parabola;
    private GameObject m_head;
    private GameObject m_tree;//袋鼠
    private GameObject m_water;//水纹
    private GameObject m_sea;//河水
    private GameObject m_down2;//短线上的点

    private GameObject m_obj;

    /// <summary>
    /// Questions per round; it fixes the length of every numerator and denominator list and is the
    /// divisor for status-bar progress.
    /// </summary>
    private int m_maxTest = 7;
    /// <summary>
    /// Index of the question on screen; it rises only in Finish after a correct drop, so redo and
    /// failure rebuild the same question.
    /// </summary>
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions ignores all input; it is set when the check animation starts and
    /// cleared only in NewTest.
    /// </summary>
    private bool m_duringAnimation;

    /// <summary>
    /// Copied from GameController in InitGameVariables; levels 2 and 3 share one question set, and
    /// every other branch checks 0, 1 or 4 explicitly.
    /// </summary>
    private int m_currentLevel;

    //预设
    private GameObject m_bjPrefabs;
    private GameObject m_downPrefabs;
    private GameObject m_symmetryPrefabs;
    private GameObject m_topicPrefabs;
    private GameObject m_textPrefabs;
    private GameObject m_upPrefabs;
    private GameObject m_clickPrefabs;
    private GameObject m_parabolaPrefabs;
    private GameObject m_headPrefabs;
    private GameObject m_treePrefabs;
    private GameObject m_waterPrefabs;
    private GameObject m_seaPrefabs;
    private GameObject m_down2Prefabs;

    /// <summary>
    /// Tick marks for whole numbers along the line, created in InitInterface.
    /// </summary>
    private List<GameObject> m_listdown = new List<GameObject>();
    /// <summary>
    /// Small "1/denominator" labels, one per hop, created by PatarathirdPosition.
    /// </summary>
    private List<GameObject> m_listtopic = new List<GameObject>();
    /// <summary>
    /// Dots placed under the bracket, one per hop, each starting at zero scale.
    /// </summary>
    private List<GameObject> m_listdown2 = new List<GameObject>();
    /// <summary>
    /// Arrow heads at the end of each hop arc, shown by giving them a scale.
    /// </summary>
    private List<GameObject> m_listhead = new List<GameObject>();
    /// <summary>
    /// Bracket start point; the bracket code only ever reads entry 0 here and in m_listvecStop.
    /// </summary>
    private List<Vector2> m_listvecStart = new List<Vector2>();
    /// <summary>
    /// Bracket end point, paired index by index with m_listvecStart in drawBundleLines.
    /// </summary>
    private List<Vector2> m_listvecStop = new List<Vector2>();

    /// <summary>
    /// Unused by the drawing code, which reads the draw field instead.
    /// </summary>
    private bool m_drawline;
    /// <summary>
    /// True while the pointer holds m_tree down; Update drags m_obj only while this is set.
    /// </summary>
    private bool m_shield;

    /// <summary>
    /// Working values for level 0. The m_last fields keep the previous question's denominator so
    /// two questions in a row never share one.
    /// </summary>
    private int m_numerator0;
    private int m_denominator0;
    private int m_lastDenominator0;

    private int m_denominator1;
    private int m_lastDenominator1;
    private int m_numerator1;

    private int m_denominator2;
    private int m_lastDenominator2;
    private int m_numerator2;

    private int m_denominator4;
    private int m_lastDenominator4;
    private int m_numerator4;

    /// <summary>
    /// Number of whole-number ticks on the line: 2 for levels 0 and 1, 3 for levels 2 and 3, 4 for
    /// level 4. The line always spans 15 units, so one whole unit is 15/(m_downcount-1) wide.
    /// </summary>
    private int m_downcount;

    /// <summary>
    /// Numerators (the molecule lists) and denominators for each level, indexed by m_currentTest;
    /// only the pair for the current level is filled.
    /// </summary>
    private List<int> m_listmolecule0=new List<int>();
    private List<int> m_listdenominator0=new List<int>();

    private List<int> m_listmolecule1=new List<int>();
    private List<int> m_listdenominator1=new List<int>();

    private List<int> m_listmolecule2=new List<int>();
    private List<int> m_listdenominator2=new List<int>();

    private List<int> m_listmolecule4=new List<int>();
    private List<int> m_listdenominator4=new List<int>();

    /// <summary>
    /// The order matters: prefabs must be loaded before InitAllfont edits the text prefab, and the
    /// question lists must exist before BuildSectionUI indexes them.
    /// </summary>
    void Start()                      //初始化
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
	}
    void Update()
    {
        // Dragging runs only while a press on m_tree is held and the base class has not blocked
        // input.
        if (m_shield&&!p_blocked)
        {
            if (m_obj == null)
                return;
            Vector3 SobjWorldPoint = Camera.main.WorldToScreenPoint(m_obj.transform.position);
            // A depth of 10 is passed to ScreenToWorldPoint to set how far in front of the camera
            // the pointer is mapped.
            Vector3 WorldPoint = new Vector3(Input.mousePosition.x,Input.mousePosition.y,10f);
            Vector3 Worldobj = Camera.main.ScreenToWorldPoint(WorldPoint);
            // Outside this box the tree keeps its last x, so it cannot be dragged past either end
            // of the line.
            if (Worldobj.x < 7.5f && Worldobj.x > -7.31f && Worldobj.y > -5.7f && Worldobj.y < 4.5f)
            {
                // Only x follows the pointer; y and z stay fixed, so the tree slides along the
                // river.
                m_obj.transform.position = new Vector3(Worldobj.x,m_obj.transform.position.y,0);
            }
            // The pointer hint follows the tree's x at its own fixed height.
            m_click.transform.position = new Vector2(m_obj.transform.position.x,m_click.transform.position.y);
        }
    }
    /// <summary>
    /// Loads each prefab by name from the section's asset bundle; BuildSectionUI and NewTest
    /// instantiate from these fields.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section5_bj");
        m_downPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_down");
        m_symmetryPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_symmetry");
        m_topicPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_topic");
        m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_text");
        m_upPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_up");
        m_clickPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_click");
        m_parabolaPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_parabola");
        m_headPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_head");
        m_treePrefabs = p_assetBundle.LoadAsset<GameObject>("section5_tree");
        m_waterPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_water");
        m_seaPrefabs = p_assetBundle.LoadAsset<GameObject>("section5_sea");
        m_down2Prefabs = p_assetBundle.LoadAsset<GameObject>("section5_down2");
    }
    /// <summary>
    /// Generates all m_maxTest questions up front for the current level, so redo and new tests
    /// reuse them without drawing again.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        // Fixed start position for the player sprite, above the scene.
        p_player.transform.position = new Vector2(-3.72f,7.99f);

        for(int i = 0;i<m_maxTest;i++)
        { 
            // Level 0: unit fractions 1/d with d from 1 to 9, since the int Random.Range excludes
            // its upper bound.
            if (m_currentLevel == 0)
            {
                m_downcount = 2;
                m_numerator0 = 1;
                // Redraws until the denominator differs from the previous test's. On the first
                // pass m_lastDenominator0 is 0, which Random.Range(1, 10) never returns, so the loop runs once.
                do
                {
                    m_denominator0 = Random.Range(1, 10);
                }
                while (m_lastDenominator0 == m_denominator0);
                m_lastDenominator0 = m_denominator0;

                m_listmolecule0.Add(m_numerator0);
                m_listdenominator0.Add(m_denominator0);
            }
            else if (m_currentLevel == 1)
            {
                // Level 1: proper fractions n/d with d from 2 to 9 and n from 1 to d-1; the lower
                // bound of 2 keeps the numerator range non-empty.
                m_downcount = 2;
                do
                {
                    m_denominator1 = Random.Range(2, 10);
                }
                while (m_lastDenominator1 == m_denominator1);
                m_lastDenominator1 = m_denominator1;

                m_listdenominator1.Add(m_denominator1);
        
                m_numerator1 = Random.Range(1, m_denominator1);

                m_listmolecule1.Add(m_numerator1);
            }
            else if (m_currentLevel == 2||m_currentLevel ==3)
            {
                // Levels 2 and 3: the line runs 0 to 2 and the denominator is 1 to 5.
                m_downcount = 3;

                do
                {
                    m_denominator2 = Random.Range(1, 6);
                }
                while (m_lastDenominator2 == m_denominator2);
                m_lastDenominator2 = m_denominator2;

                m_listdenominator2.Add(m_denominator2);
          
                // The numerator runs from d up to 2d-1. For d = 3 that gives 3/3, 4/3 or 5/3. For
                // d = 1 it is always 1. This keeps the numerator within the 2d hops that
                // TransmitPoint lays out.
                m_numerator2 = Random.Range(m_lastDenominator2, m_lastDenominator2 * 2);

                m_listmolecule2.Add(m_numerator2);
            }
            else if (m_currentLevel == 4)
            {
                // Level 4: the line runs 0 to 3 and the denominator is 1 to 4.
                m_downcount = 4;
                do
                {
                    m_denominator4 = Random.Range(1, 5);
                }
                while (m_lastDenominator4 == m_denominator4);
                m_lastDenominator4 = m_denominator4;

                m_listdenominator4.Add(m_denominator4);

                // The numerator runs from 1 to 3d-1 (for d = 4, 1 to 11), so it never exceeds the
                // 3d hops on the line.
                m_numerator4 = Random.Range(1, m_denominator4 * 3);

                m_listmolecule4.Add(m_numerator4);
            }
        }
    }
    /// <summary>
    /// Builds the scene for the question at m_currentTest; it runs at start and again at the end of
    /// every NewTest.
    /// </summary>
    protected override void BuildSectionUI()
    {
        // Moves the left and right beacons well off screen, and Pass and PassN1 later move one of
        // them onto the player.
        p_beaconRight.transform.position = new Vector2(50f, 0f);
        p_beaconLeft.transform.position = new Vector2(-50f, 0f);
        p_beaconMiddle.transform.localScale = new Vector2(0, 0);

        m_bj = Instantiate(m_bjPrefabs, Vector2.zero, Quaternion.identity);
        // Copies the prefab's sprite onto the scene's existing Background object, which must be
        // present under that name.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
        // Objects placed at (100,100) start off screen and are moved into view during the
        // animation.
        m_down = Instantiate(m_downPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_down2 = Instantiate(m_down2Prefabs, new Vector2(100, 100), Quaternion.identity);
        m_symmetry = Instantiate(m_symmetryPrefabs, new Vector2(0, -3), Quaternion.identity);
        m_topic = Instantiate(m_topicPrefabs, new Vector2(0, 3.79f), Quaternion.identity);
        m_text = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_up = Instantiate(m_upPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_click = Instantiate(m_clickPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_parabola = Instantiate(m_parabolaPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_head = Instantiate(m_headPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_tree = Instantiate(m_treePrefabs, new Vector2(0,-5.09f), Quaternion.identity);
        // Renamed so that the four-character name check in MouseActions recognises it as the
        // draggable object.
        m_tree.name = "tree";
        m_water = Instantiate(m_waterPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_sea = Instantiate(m_seaPrefabs, new Vector2(0, -5.78f), Quaternion.identity);

        // Puts the pointer hint under the tree on the number line's height.
        m_click.transform.position = new Vector2(m_tree.transform.position.x,m_symmetry.transform.position.y) ;
        InitInterface();
        // On the topic object, child 0 holds the numerator text and child 2 the denominator text;
        // child 1 is the fraction bar sprite.
        if (m_currentLevel == 0)
        {
            m_topic.transform.GetChild(0).GetComponent<TextMesh>().text = m_listmolecule0[m_currentTest]+"";
            m_topic.transform.GetChild(2).GetComponent<TextMesh>().text = m_listdenominator0[m_currentTest] + "";
        }
        else if (m_currentLevel == 1)
        {
            m_topic.transform.GetChild(0).GetComponent<TextMesh>().text = m_listmolecule1[m_currentTest] + "";
            m_topic.transform.GetChild(2).GetComponent<TextMesh>().text = m_listdenominator1[m_currentTest] + "";
        }
        else if (m_currentLevel == 2||m_currentLevel==3)
        {
            m_topic.transform.GetChild(0).GetComponent<TextMesh>().text = m_listmolecule2[m_currentTest] + "";
            m_topic.transform.GetChild(2).GetComponent<TextMesh>().text = m_listdenominator2[m_currentTest] + "";
        }
        else if (m_currentLevel == 4)
        {
            m_topic.transform.GetChild(0).GetComponent<TextMesh>().text = m_listmolecule4[m_currentTest] + "";
            m_topic.transform.GetChild(2).GetComponent<TextMesh>().text = m_listdenominator4[m_currentTest] + "";
        }
    }
    /// <summary>
    /// Spawns m_downcount ticks and spreads them evenly from x = -7.5 to 7.5, labelling each with
    /// its whole number.
    /// </summary>
    private void InitInterface()
    {
        InItGraph(m_down, m_downcount, m_listdown, m_downPrefabs);
        if (m_currentLevel == 0 || m_currentLevel == 1)
        {
            for (int i = 0; i < m_listdown.Count; i++)
            {
                // Spacing is 15 for two ticks (at -7.5 and 7.5), 7.5 for three and 5 for four, so
                // the line always spans 15 units.
                m_listdown[i].transform.position = new Vector2(-7.5f + i * 15, m_symmetry.transform.position.y + m_down.GetComponent<SpriteRenderer>().bounds.size.y / 4);
                m_listdown[i].transform.GetChild(0).GetComponent<TextMesh>().text = i + "";
            }
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3)
        {       
            for (int i = 0; i < m_listdown.Count; i++)
            {
                m_listdown[i].transform.position = new Vector2(-7.5f + i * 7.5f, m_symmetry.transform.position.y + m_down.GetComponent<SpriteRenderer>().bounds.size.y / 4); 
                m_listdown[i].transform.GetChild(0).GetComponent<TextMesh>().text = i + "";
            }
        }
        else if (m_currentLevel == 4)
        {
            for (int i = 0; i < m_listdown.Count; i++)
            {
                m_listdown[i].transform.position = new Vector2(-7.5f + i * 5, m_symmetry.transform.position.y + m_down.GetComponent<SpriteRenderer>().bounds.size.y / 4);
                m_listdown[i].transform.GetChild(0).GetComponent<TextMesh>().text = i + "";
            }
        }
    }
    /// <summary>
    /// Instantiates a copies of the prefab into list. The obj parameter is only a local working
    /// variable, so the caller's field is left unchanged and the list is the only holder of the
    /// copies.
    /// </summary>
    private void InItGraph(GameObject obj,int a,List<GameObject>list,GameObject objPrefab)
    {
        for (int i = 0; i < a; i++)
        {
            obj = Instantiate(objPrefab);
            // Appends the index to the clone's name, so each copy gets its own name.
            obj.name =obj.name + i;            
            list.Add(obj);
        }
    }
    /// <summary>
    /// Marks the attempt as not correct and rebuilds the same question, because m_currentTest is
    /// left unchanged.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }
    /// <summary>
    /// Drag handling for tablets. It does the same as the desktop branch of MouseActions: press
    /// starts a drag and release locks the tree and starts the check.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Only the first four characters of the sender's name are compared.
        string name = sender.name.Substring(0,4);
        if (name == "tree")
        {
            if (eventString == "down")
            {
                m_shield = true;
                m_obj = sender;
            }
            if (eventString == "up")
            {
                m_shield = false;
                m_obj = null;
                // Turning off the tree's collider stops any further presses on it until NewTest
                // makes a new tree.
                m_tree.GetComponent<BoxCollider2D>().enabled = false;
                StartCoroutine(PaintAllPatara());
            }
            StartAnimation();
        }
    }
    /// <summary>
    /// Input entry point. Animation and the base class's block both stop input, and redo is handled
    /// before status-bar clicks are filtered out.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
            return;
        base.MouseActions(sender,eventString);
        if (p_blocked)
            return;
        // Redo also clears the iOS confirm button, and then falls through to the checks below.
        if (sender == p_redo&&eventString == "down")
        {
            RedoCurrentTest();
            ChangeiOSConfirmButton(false);
        }
        // Clicks on status-bar children are not treated as drag input.
        if (sender.transform.parent==p_statusBar.transform)
            return;
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender,eventString);
        }
        else
        {
            string name = sender.name.Substring(0, 4);

            if (name == "tree")
            {
                if (eventString == "down")
                {
                    m_shield = true;
                    m_obj = sender;
                }
                if (eventString == "up")
                {
                    m_shield = false;
                    m_obj = null;
                    m_tree.GetComponent<BoxCollider2D>().enabled = false;
                    StartCoroutine(PaintAllPatara());
                }
                StartAnimation();
            }
        }
    }
    /// <summary>
    /// Check animation. Phase one brackets the first d hops and shows "d×" for the denominator.
    /// Phase two clears everything except hop 0 and brackets the first n hops for the numerator.
    /// MovePlay1 then places the player at n/d.
    /// </summary>
    private IEnumerator PaintAllPatara()
    {
        m_duringAnimation = true;
        // Hides the pointer hint by moving it off screen.
        m_click.transform.position = new Vector2(100, 100);
        // Resetting draw makes the next line draw set up VectorCanvas again, since NewTest may
        // have destroyed it.
        draw = false;

        // Fills the hop point lists for every hop on the whole line; the index lookups below
        // depend on them.
        TransmitPoint();


        // The bracket is raised 2 units above the apex of hop 0 and ends above the apex of hop
        // d-1, so it spans exactly one whole unit.
        m_listvecStart.Add(new Vector2(m_listvecsecond[0].x, m_listvecsecond[0].y + 2));
        if (m_currentLevel == 0)
            m_listvecStop.Add(new Vector2(m_listvecsecond[m_listdenominator0[m_currentTest] - 1].x, m_listvecsecond[m_listdenominator0[m_currentTest] - 1].y + 2));
        else if (m_currentLevel == 1)
            m_listvecStop.Add(new Vector2(m_listvecsecond[m_listdenominator1[m_currentTest] - 1].x, m_listvecsecond[m_listdenominator1[m_currentTest] - 1].y + 2));
        else if (m_currentLevel == 2 || m_currentLevel == 3)
            m_listvecStop.Add(new Vector2(m_listvecsecond[m_listdenominator2[m_currentTest] - 1].x, m_listvecsecond[m_listdenominator2[m_currentTest] - 1].y + 2));
        else if (m_currentLevel == 4)
            m_listvecStop.Add(new Vector2(m_listvecsecond[m_listdenominator4[m_currentTest] - 1].x, m_listvecsecond[m_listdenominator4[m_currentTest] - 1].y + 2));

        // Makes a copy of the text object carrying the denominator, grows it from zero and flies
        // it to 1.5 units above the bracket's centre.
        GameObject m_fenmu = Instantiate(m_text, m_topic.transform.GetChild(2).transform.position, Quaternion.identity);
        m_fenmu.GetComponent<TextMesh>().text = m_topic.transform.GetChild(2).GetComponent<TextMesh>().text;
        m_fenmu.transform.localScale = new Vector2(0f, 0f);
        m_fenmu.name = "fenmu";
        iTween.ScaleTo(m_fenmu, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_fenmu, iTween.Hash("x", (m_listvecStart[0].x+m_listvecStop[0].x)/2, "y", m_listvecStart[0].y + m_up.GetComponent<SpriteRenderer>().bounds.size.y / 2 + 1.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // Greys the question's denominator to show it has been used.
        m_topic.transform.GetChild(2).GetComponent<TextMesh>().color = new Color32(170, 170, 170, 255);

        // Waits a little longer than the 0.5 s tweens so the flying copy has arrived before it is
        // destroyed.
        yield return new WaitForSeconds(0.6f);

        Destroy(m_fenmu);

        drawBundleLines(m_listvecStart, m_listvecStop);

        // The four level branches below match each other apart from which denominator list they
        // read.
        if (m_currentLevel == 0)
        {
            for (int i = 0; i < m_listdenominator0[m_currentTest]; i++)
            {
                // Puts one dot at each hop's apex x, at the bracket's height.
                m_listdown2[i].transform.position = new Vector2(m_listvecsecond[i].x, m_listvecStart[0].y);
            }

            m_up.transform.position = new Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<TextMesh>().fontSize = 100;
            // The label shows the denominator followed by "×".
            m_text.GetComponent<TextMesh>().text = m_topic.transform.GetChild(2).GetComponent<TextMesh>().text + "×";
            m_text.transform.position = new Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);

            yield return new WaitForSeconds(0.5f);

            for (int i = 0; i < m_listdenominator0[m_currentTest]; i++)
            {
                // Grows each dot from zero scale to full size over 0.5 s.
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }

            yield return new WaitForSeconds(0.55f);
        
            // Builds the spline arcs, which start off screen; the loop below moves the first d of
            // them into view.
            PointAdd();

            for (int i = 0; i < m_listdenominator0[m_currentTest]; i++)
            {
                // Moves arc i to end at hop i's end x, by way of the VectorCanvas x position and a
                // fixed offset.
                ListParatline[i].rectTransform.localPosition = new Vector2(m_listvecthird[i].x - GameObject.Find("VectorCanvas").transform.position.x - 7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                // The negative y scale shows the arrow head flipped vertically.
                m_listhead[i].transform.localScale = new Vector2(0.6f, -0.6f);
            }
        }
        else if (m_currentLevel == 1)
        {
            for (int i = 0; i < m_listdenominator1[m_currentTest]; i++)
            {
                m_listdown2[i].transform.position = new Vector2(m_listvecsecond[i].x, m_listvecStart[0].y);
            }

            m_up.transform.position = new Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<TextMesh>().fontSize = 100;
            m_text.GetComponent<TextMesh>().text = m_topic.transform.GetChild(2).GetComponent<TextMesh>().text + "×";
            m_text.transform.position = new Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);

            yield return new WaitForSeconds(0.5f);

            for (int i = 0; i < m_listdenominator1[m_currentTest]; i++)
            {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }

            yield return new WaitForSeconds(0.55f);

            PointAdd();

            for (int i = 0; i < m_listdenominator1[m_currentTest]; i++)
            {
                ListParatline[i].rectTransform.localPosition = new Vector2(m_listvecthird[i].x - GameObject.Find("VectorCanvas").transform.position.x - 7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                m_listhead[i].transform.localScale = new Vector2(0.6f, -0.6f);
            }
        }
        else if (m_currentLevel == 2 || m_currentLevel == 3)
        {
            for (int i = 0; i < m_listdenominator2[m_currentTest]; i++)
            {
                m_listdown2[i].transform.position = new Vector2(m_listvecsecond[i].x, m_listvecStart[0].y);
            }

            m_up.transform.position = new Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<TextMesh>().fontSize = 100;
            m_text.GetComponent<TextMesh>().text = m_topic.transform.GetChild(2).GetComponent<TextMesh>().text + "×";
            m_text.transform.position = new Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);

            yield return new WaitForSeconds(0.5f);

            for (int i = 0; i < m_listdenominator2[m_currentTest]; i++)
            {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }

            yield return new WaitForSeconds(0.55f);

            PointAdd();

            for (int i = 0; i < m_listdenominator2[m_currentTest]; i++)
            {
                ListParatline[i].rectTransform.localPosition = new Vector2(m_listvecthird[i].x - GameObject.Find("VectorCanvas").transform.position.x - 7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                m_listhead[i].transform.localScale = new Vector2(0.6f, -0.6f);
            }           
        }
        else if (m_currentLevel == 4)
        {
            for (int i = 0; i < m_listdenominator4[m_currentTest]; i++)
            {
                m_listdown2[i].transform.position = new Vector2(m_listvecsecond[i].x, m_listvecStart[0].y);
            }

            m_up.transform.position = new Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<TextMesh>().fontSize = 100;
            m_text.GetComponent<TextMesh>().text = m_topic.transform.GetChild(2).GetComponent<TextMesh>().text + "×";
            m_text.transform.position = new Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);

            yield return new WaitForSeconds(0.5f);

            for (int i = 0; i < m_listdenominator4[m_currentTest]; i++)
            {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }

            yield return new WaitForSeconds(0.55f);

            PointAdd();

            for (int i = 0; i < m_listdenominator4[m_currentTest]; i++)
            {
                ListParatline[i].rectTransform.localPosition = new Vector2(m_listvecthird[i].x - GameObject.Find("VectorCanvas").transform.position.x - 7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                m_listhead[i].transform.localScale = new Vector2(0.6f, -0.6f);
            }  
        }
   
        // The following block clears phase one: it removes the bracket, hides every dot and hides
        // the arcs, arrow heads and labels from index 1 on. Hop 0 keeps its arc, arrow head and
        // label on screen.
        yield return new WaitForSeconds(0.5f);

        m_listvecStop.Clear();
        m_listvecStart.Clear();
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();

        m_listdown2[0].transform.position = new Vector2(100,100);
        m_listdown2[0].transform.localScale = new Vector2(0,0);

        for (int i = 1; i < m_listvecfirst.Count; i++)
        {
            ListParatline[i].rectTransform.position = new Vector2(100, 0);
            m_listhead[i].transform.localScale = new Vector2(0,0);
            m_listdown2[i].transform.position = new Vector2(100, 100);
            m_listdown2[i].transform.localScale = new Vector2(0, 0);
            m_listtopic[i].transform.position = new Vector2(100, 100);
        }
        m_up.transform.position = new Vector2(100, 100);
        m_text.GetComponent<TextMesh>().text = string.Empty;

        yield return new WaitForSeconds(0.5f);
    
        // Phase two: the bracket now ends above hop n-1, where n is the numerator. With n > d
        // (levels 2 to 4) it runs past the first whole unit.
        m_listvecStart.Add(new Vector2(m_listvecsecond[0].x, m_listvecsecond[0].y + 2));
        if (m_currentLevel == 0)
            m_listvecStop.Add(new Vector2(m_listvecsecond[m_listmolecule0[m_currentTest] - 1].x, m_listvecsecond[m_listmolecule0[m_currentTest] - 1].y + 2));
        else if (m_currentLevel == 1)
            m_listvecStop.Add(new Vector2(m_listvecsecond[m_listmolecule1[m_currentTest] - 1].x, m_listvecsecond[m_listmolecule1[m_currentTest] - 1].y + 2));
        else if (m_currentLevel == 2 || m_currentLevel == 3)
            m_listvecStop.Add(new Vector2(m_listvecsecond[m_listmolecule2[m_currentTest] - 1].x, m_listvecsecond[m_listmolecule2[m_currentTest] - 1].y + 2));
        else if (m_currentLevel == 4)
            m_listvecStop.Add(new Vector2(m_listvecsecond[m_listmolecule4[m_currentTest] - 1].x, m_listvecsecond[m_listmolecule4[m_currentTest] - 1].y + 2));
        
        // The numerator copy moves first along x and then, after a 0.5 s delay, along y, which is
        // why the wait below is 1.1 s.
        GameObject m_fenzi = Instantiate(m_text, m_topic.transform.GetChild(2).transform.position, Quaternion.identity);
        m_fenzi.GetComponent<TextMesh>().text = m_topic.transform.GetChild(0).GetComponent<TextMesh>().text;
        m_fenzi.transform.localScale = new Vector2(0f, 0f);
        m_fenzi.name = "fenzi";
        iTween.ScaleTo(m_fenzi, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_fenzi, iTween.Hash("x", (m_listvecStart[0].x + m_listvecStop[0].x) / 2, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(m_fenzi, iTween.Hash("y", m_listvecStart[0].y + m_up.GetComponent<SpriteRenderer>().bounds.size.y / 2 + 1.5f, "time", 0.5f, "delay", 0.5f, "easetype", iTween.EaseType.linear));
        m_topic.transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(170, 170, 170, 255);

        yield return new WaitForSeconds(1.1f);

        Destroy(m_fenzi);

        // drawBundleLines removes the phase-one bracket before drawing this one.
        drawBundleLines(m_listvecStart, m_listvecStop);

        // Same reveal as phase one, using the numerator as the count. The arcs are the ones
        // PointAdd already made, so no new splines are created.
        if (m_currentLevel == 0)
        {
            for (int i = 0; i < m_listmolecule0[m_currentTest]; i++)
            {
                m_listdown2[i].transform.position = new Vector2(m_listvecsecond[i].x, m_listvecStart[0].y);
            }

            m_up.transform.position = new Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<TextMesh>().fontSize = 100;
            m_text.GetComponent<TextMesh>().text = m_topic.transform.GetChild(0).GetComponent<TextMesh>().text + "×";
            m_text.transform.position = new Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);

            yield return new WaitForSeconds(0.5f);

            for (int i = 0; i < m_listmolecule0[m_currentTest]; i++)
            {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }

            yield return new WaitForSeconds(0.55f);

            for (int i = 0; i < m_listmolecule0[m_currentTest]; i++)
            {
                ListParatline[i].rectTransform.localPosition = new Vector2(m_listvecthird[i].x - GameObject.Find("VectorCanvas").transform.position.x - 7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                m_listhead[i].transform.localScale = new Vector2(0.6f, -0.6f);
            }
        }
        else if (m_currentLevel == 1)
        {
            for (int i = 0; i < m_listmolecule1[m_currentTest]; i++)
            {
                m_listdown2[i].transform.position = new Vector2(m_listvecsecond[i].x, m_listvecStart[0].y);
            }

            m_up.transform.position = new Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<TextMesh>().fontSize = 100;
            m_text.GetComponent<TextMesh>().text = m_topic.transform.GetChild(0).GetComponent<TextMesh>().text + "×";
            m_text.transform.position = new Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);

            yield return new WaitForSeconds(0.5f);

            for (int i = 0; i < m_listmolecule1[m_currentTest]; i++)
            {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }

            yield return new WaitForSeconds(0.55f);

            for (int i = 0; i < m_listmolecule1[m_currentTest]; i++)
            {
                ListParatline[i].rectTransform.localPosition = new Vector2(m_listvecthird[i].x - GameObject.Find("VectorCanvas").transform.position.x - 7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                m_listhead[i].transform.localScale = new Vector2(0.6f, -0.6f);
            }  

            ListParatline[0].rectTransform.localPosition = new Vector2(ListParatline[0].rectTransform.localPosition.x, ListParatline[0].rectTransform.localPosition.y);
        }
        else  if (m_currentLevel == 2 || m_currentLevel == 3)
        {
            for (int i = 0; i < m_listmolecule2[m_currentTest]; i++)
            {
                m_listdown2[i].transform.position = new Vector2(m_listvecsecond[i].x, m_listvecStart[0].y);
            }

            m_up.transform.position = new Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<TextMesh>().fontSize = 100;
            m_text.GetComponent<TextMesh>().text = m_topic.transform.GetChild(0).GetComponent<TextMesh>().text + "×";
            m_text.transform.position = new Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);

            yield return new WaitForSeconds(0.5f);

            for (int i = 0; i < m_listmolecule2[m_currentTest]; i++)
            {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }

            yield return new WaitForSeconds(0.55f);

            for (int i = 0; i < m_listmolecule2[m_currentTest]; i++)
            {
                ListParatline[i].rectTransform.localPosition = new Vector2(m_listvecthird[i].x - GameObject.Find("VectorCanvas").transform.position.x - 7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                m_listhead[i].transform.localScale = new Vector2(0.6f, -0.6f);
            }

            ListParatline[0].rectTransform.localPosition = new Vector2(ListParatline[0].rectTransform.localPosition.x, ListParatline[0].rectTransform.localPosition.y);
        }
        else if (m_currentLevel == 4)
        {
            for (int i = 0; i < m_listmolecule4[m_currentTest]; i++)
            {
                m_listdown2[i].transform.position = new Vector2(m_listvecsecond[i].x, m_listvecStart[0].y);
            }

            m_up.transform.position = new Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<TextMesh>().fontSize = 100;
            m_text.GetComponent<TextMesh>().text = m_topic.transform.GetChild(0).GetComponent<TextMesh>().text +"×";
            m_text.transform.position = new Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);

            yield return new WaitForSeconds(0.5f);

            for (int i = 0; i < m_listmolecule4[m_currentTest]; i++)
            {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }

            yield return new WaitForSeconds(0.55f);

            for (int i = 0; i < m_listmolecule4[m_currentTest]; i++)
            {
                ListParatline[i].rectTransform.localPosition = new Vector2(m_listvecthird[i].x - GameObject.Find("VectorCanvas").transform.position.x - 7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                m_listhead[i].transform.localScale = new Vector2(0.6f, -0.6f);
            }

            ListParatline[0].rectTransform.localPosition = new Vector2(ListParatline[0].rectTransform.localPosition.x, ListParatline[0].rectTransform.localPosition.y);
        }

        // Pause before the player moves, so the finished picture stays on screen for a moment.
        yield return new WaitForSeconds(0.7f);

        MovePlay1();
    }
    /// <summary>
    /// Per hop i: the start point on the line (first), the arc apex 1.5 above the middle (second),
    /// and the end point, 0.1 short and 0.1 up (third).
    /// </summary>
    private List<Vector2> m_listvecfirst = new List<Vector2>();
    private List<Vector2> m_listvecsecond = new List<Vector2>();
    private List<Vector2> m_listvecthird = new List<Vector2>();
    /// <summary>
    /// Appends b hops of width one whole unit divided by the denominator, together with a label, a
    /// dot and an arrow head for each hop. Example: level 2 with d = 3 gives length 15/(2*3) = 2.5,
    /// hop 0 from -7.5 to -5, and an apex at -6.25.
    /// </summary>
    private void PatarathirdPosition(List<int> list, int b)
    {
        // Dividing the tick-to-tick span by the number of units times the denominator gives the
        // width of one 1/d step.
        float length = (m_listdown[m_listdown.Count - 1].transform.position.x - m_listdown[0].transform.position.x) / ((m_downcount-1) * list[m_currentTest]);

        for (int i = 0; i < b; i++)
        {
            m_listvecfirst.Add(new Vector2(m_listdown[0].transform.position.x + (length * i), m_symmetry.transform.position.y));
            m_listvecsecond.Add(new Vector2(m_listvecfirst[i].x + length / 2, m_listvecfirst[i].y + 1.5f));
            m_listvecthird.Add(new Vector2(m_listvecsecond[i].x + length / 2 - 0.1f, m_listvecfirst[i].y + 0.1f));

            // Clones the current topic object, so the denominator text in child 2 is already the
            // question's; only the numerator is set to 1.
            GameObject obj = Instantiate(m_topic, new Vector2(100, 100), Quaternion.identity);
            obj.transform.localScale = new Vector2(0.6f,0.6f);
            obj.transform.GetChild(0).GetComponent<TextMesh>().text = 1 + "";
            obj.transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(41, 162, 255, 255);
            obj.transform.GetChild(2).GetComponent<TextMesh>().color = new Color32(41, 162, 255, 255);
            obj.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(41, 162, 255, 255);
       
            m_listtopic.Add(obj);
            // Each dot is cloned from the scene's m_down2 and starts at zero scale until
            // PaintAllPatara grows it.
            GameObject o = Instantiate(m_down2);
            o.transform.localScale = new Vector2(0f, 0f);
            m_listdown2.Add(o);

            float tan = Mathf.Atan2(1.5f, length / 2);
            // Arrow heads start at zero scale at the hop's end point. Multiplying by 57.29578
            // turns the arc's rise angle from radians to degrees, and the 70 degree offset is
            // added to it: for a width of 2.5, atan2(1.5, 1.25) is about 50.2 degrees, so the
            // rotation is about 19.8.
            GameObject obj2 = Instantiate(m_head,new Vector2(m_listvecthird[i].x - 0.044f,m_listvecthird[i].y+0.1f - 0.023f),Quaternion.identity);
            obj2.transform.localScale = new Vector2(0f,0f);
            obj2.transform.rotation = Quaternion.Euler(0, 0, -Mathf.Atan2(1.5f, length / 2) * 57.29578f + 70f);
            obj2.GetComponent<SpriteRenderer>().color = new Color32(41,162,255,255);
            m_listhead.Add(obj2);
            
        }
    }
    /// <summary>
    /// Lays out hops across the whole line: (m_downcount-1) units times d hops each, for example 2
    /// × 3 = 6 for level 2 with d = 3.
    /// </summary>
    private void TransmitPoint()
    {
        if (m_currentLevel == 0)
        {
            PatarathirdPosition(m_listdenominator0,(m_downcount-1) * m_listdenominator0[m_currentTest]);
        }
        else if (m_currentLevel == 1)
        {
            PatarathirdPosition(m_listdenominator1, (m_downcount - 1) * m_listdenominator1[m_currentTest]);
        }
        else if (m_currentLevel == 2|| m_currentLevel == 3)
        {
            PatarathirdPosition(m_listdenominator2, (m_downcount - 1) * m_listdenominator2[m_currentTest]);
        }
        else if (m_currentLevel == 4)
        {
            PatarathirdPosition(m_listdenominator4, (m_downcount - 1) * m_listdenominator4[m_currentTest]);
        }

    }
    /// <summary>
    /// Lays out only as many hops as the numerator, using the same hop width.
    /// </summary>
    private void PartyTransmitPoint()
    {
        if (m_currentLevel == 0)
        {
            PatarathirdPosition(m_listdenominator0, m_listmolecule0[m_currentTest]);
        }
        else if (m_currentLevel == 1)
        {
            PatarathirdPosition(m_listdenominator1, m_listmolecule1[m_currentTest]);
        }
        else if (m_currentLevel == 2)
        {
            PatarathirdPosition(m_listdenominator2, m_listmolecule2[m_currentTest]);
        }
        else if (m_currentLevel == 4)
        {
            PatarathirdPosition(m_listdenominator4, m_listmolecule4[m_currentTest]);
        }
    }
    /// <summary>
    /// Lands the player at the end point of hop n-1, which is the position of n/d on the line, and
    /// decides the outcome from where the tree is.
    /// </summary>
    private void MovePlay1()
    {

        // Draws the player above the scenery while it falls.
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        if (m_currentLevel == 0)
            p_player.transform.position = new Vector2(m_listvecthird[m_listmolecule0[m_currentTest] - 1].x + 0.1f, m_listvecthird[m_listmolecule0[m_currentTest] - 1].y + p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2);
        else if (m_currentLevel == 1)
            p_player.transform.position = new Vector2(m_listvecthird[m_listmolecule1[m_currentTest] - 1].x + 0.1f, m_listvecthird[m_listmolecule1[m_currentTest] - 1].y + p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2);          
        else if (m_currentLevel == 2 || m_currentLevel == 3)
            p_player.transform.position = new Vector2(m_listvecthird[m_listmolecule2[m_currentTest] - 1].x + 0.1f, m_listvecthird[m_listmolecule2[m_currentTest] - 1].y + p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2);
        else if (m_currentLevel == 4)
            p_player.transform.position = new Vector2(m_listvecthird[m_listmolecule4[m_currentTest] - 1].x + 0.1f, m_listvecthird[m_listmolecule4[m_currentTest] - 1].y + p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2);

        // Sets the animator to its falling state, value 2.
        p_playerAnimator.SetInteger("walkstatus",2);
        // A hit means the player's x lies between 0.8 left and 1.25 right of the tree. The player
        // then drops onto the tree's top (2.11 above it); otherwise it drops to 1 above the tree's
        // y and continues in MovePlay2.
        if (p_player.transform.position.x > m_tree.transform.position.x - 0.8f && p_player.transform.position.x < m_tree.transform.position.x + 1.25f)
        {
            iTween.MoveTo(p_player, iTween.Hash("y", m_tree.transform.position.y + 2.11f, "speed", 4, "easetype", iTween.EaseType.linear,"oncomplete","MovePlay3","oncompletetarget",this.gameObject));
        }
        else
        {
            iTween.MoveTo(p_player, iTween.Hash("y", m_tree.transform.position.y + 1, "speed", 4, "easetype", iTween.EaseType.linear,"oncomplete","MovePlay2","oncompletetarget",this.gameObject));
        }
    }
    /// <summary>
    /// Miss: shows the splash for 0.5 s, puts the player behind the water, records failure and
    /// sinks the player to y = -7.
    /// </summary>
    private void MovePlay2()//掉河里
    {
        m_water.transform.position = new Vector2(p_player.transform.position.x,p_player.transform.position.y - 0.62f);
        m_water.transform.localScale = new Vector2(1,1);
        // m_water is destroyed here, and NewTest destroys it again when the scene is rebuilt.
        Destroy(m_water,0.5f);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 2;
        m_duringAnimation = true;
        m_currentTestIsCorrect = false;
        Finish();
        iTween.MoveTo(p_player,iTween.Hash("y",-7f,"speed",4,"easetype",iTween.EaseType.linear,"oncomplete","PassN1","oncompletetarget",this.gameObject));
    }
    /// <summary>
    /// Hit: parents the player to the tree so they move together, records success, and carries both
    /// off to x = 10.
    /// </summary>
    private void MovePlay3()//到袋鼠上游河
    {
        p_player.transform.parent = m_tree.transform;
        m_duringAnimation = true;
        m_currentTestIsCorrect = true;
        Finish();
        iTween.MoveTo(m_tree, iTween.Hash("x", 10f, "speed", 4, "easetype", iTween.EaseType.linear,"oncomplete","Pass","oncompletetarget",this.gameObject));
    }
    /// <summary>
    /// Moves the right beacon onto the player after a correct answer.
    /// </summary>
    private void Pass()
    {
        p_beaconRight.transform.position = p_player.transform.position;
    }
    /// <summary>
    /// Moves the left beacon onto the player after a wrong answer.
    /// </summary>
    private void PassN1()
    {
        p_beaconLeft.transform.position = p_player.transform.position;
    }
    /// <summary>
    /// Sets the font on the prefab itself, so every text copy made from it afterwards uses the
    /// default Chinese font and its material.
    /// </summary>
    private void InitAllfont()
    {
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    /// <summary>
    /// Destroys every object, list entry and vector line from the last question, resets the drawing
    /// state and rebuilds the scene for m_currentTest; the question lists are not regenerated.
    /// </summary>
    protected override void NewTest()
    {
        // Ends any drag still in progress so Update stops moving the old tree.
        m_shield = false;
        m_listvecStart.Clear();
        m_listvecStop.Clear();
        DesstroyList(m_listdown);
        DesstroyList(m_listtopic);
        DesstroyList(m_listdown2);
        DesstroyList(m_listhead);

        Destroy(m_bj);
        Destroy(m_down);
        Destroy(m_symmetry);
        Destroy(m_topic);
        Destroy(m_text);
        Destroy(m_up);
        Destroy(m_click);
        Destroy(m_parabola);
        Destroy(m_head);
        Destroy(m_tree);
        Destroy(m_water);
        Destroy(m_sea);
        Destroy(m_down2);
 
        // The hop lists must be emptied before PaintAllPatara fills them again, because its
        // indexes assume they start at zero.
        m_listvecfirst.Clear();
        m_listvecsecond.Clear();
        m_listvecthird.Clear();

        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();

        for (int i = 0; i < ListParatline.Count; i++)
        {
            VectorLine.Destroy(ListParatline);
        }
        ListParatline.Clear();

        // Removes the canvas the lines were drawn on; the next line draw checks whether it exists
        // before setting it up.
        if (GameObject.Find("VectorCanvas") != null)
        {
            Destroy(GameObject.Find("VectorCanvas"));
        }

        m_listarray.Clear();
        m_segment = 100;
        // Input is allowed again only here.
        m_duringAnimation = false;
        draw = false;
        BuildSectionUI();
        ChangeiOSConfirmButton(false);
    }
    /// <summary>
    /// Destroys every object in the list and then empties it.
    /// </summary>
    private void DesstroyList(List<GameObject>list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i]);
        }
        list.Clear();
    }
    /// <summary>
    /// Passes straight through to the base class version.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }
    private void StartAnimation()
    {
    }

    /// <summary>
    /// Success advances the question and reports progress as a fraction of m_maxTest, for example
    /// 3/7 ≈ 0.43 after the third correct answer; failure updates the player and status bar without
    /// advancing.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            
            float progess = (float)m_currentTest / (float)m_maxTest;
            UpdateStatusBarOnSuccess(progess);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second and then calls the base class's OnTestFinished.
    /// </summary>
    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    /// <summary>
    /// Bracket lines currently on screen; drawBundleLines replaces them and NewTest clears them.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Reused two-point buffer that each bracket line is built from.
    /// </summary>
    private Vector2[] linePoints = { Vector2.zero, Vector2.zero };
    /// <summary>
    /// Removes the old bracket lines and draws one dark 0.05-wide line from each m_listvecStart
    /// entry to the m_listvecStop entry at the same index.
    /// </summary>
    private void drawBundleLines(List<Vector2> list1,List<Vector2> list2)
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
            
            line.SetColor(new Color32(43,42,42,255));
            line.Draw();
            
            ListLines.Add(line);
        }
        // The first draw after draw was reset turns VectorCanvas into a world-space canvas with
        // sorting order 10, so lines sit on scene coordinates and are drawn over sprites with
        // lower sorting orders.
        if (GameObject.Find("VectorCanvas") && !draw)
        {
            draw = true;
            GameObject.Find("VectorCanvas").GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder = 10;
        }
    }
    private VectorLine line;
    private bool draw;
    private Material lineMaterial;
    private Vector2[] lin;
    /// <summary>
    /// Number of segments per arc; the arc buffer gets m_segment + 1 points.
    /// </summary>
    private int m_segment = 100;
    private Vector2 m_vecfirst;
    private Vector2 m_vecsecond;
    private Vector2 m_vecthird;
    /// <summary>
    /// Three-point buffer that holds a hop's start, apex and end for the spline.
    /// </summary>
    private Vector2[] lineParatPoints = { Vector2.zero, Vector2.zero, Vector2.zero };
    /// <summary>
    /// Hop arcs; they are created once per check animation and shown or hidden by moving their
    /// rectTransform.
    /// </summary>
    private List<VectorLine> ListParatline = new List<VectorLine>();
    /// <summary>
    /// Fills lineParatPoints with each hop's start, apex and end, adds that buffer to m_listarray,
    /// sizes the point buffer and draws the arcs through SParat.
    /// </summary>
    private void PointAdd()
    {
        for (int i = 0; i < m_listvecfirst.Count; i++)
        {
            lineParatPoints[0] = m_listvecfirst[i];
            lineParatPoints[1] = m_listvecsecond[i];
            lineParatPoints[2] = m_listvecthird[i];
            m_listarray.Add(lineParatPoints);
        }
        lin = new Vector2[m_segment + 1];
        lineMaterial = p_defaultMaterial;
        SParat();
    }
    /// <summary>
    /// Control points that SParat reads, one entry per add; NewTest clears it.
    /// </summary>
    private List<Vector2[]> m_listarray =new List<Vector2[]>();
    /// <summary>
    /// Makes one light-blue continuous welded spline per m_listarray entry, then moves every arc to
    /// x = 100 so the callers can move single arcs back into view.
    /// </summary>
    private void SParat()
    {
        for (int j = 0; j < m_listarray.Count; j++)
        {
            line = new VectorLine("line", lin, lineMaterial, 0.05f, LineType.Continuous, Joins.Weld);
            line.SetColor(new Color32(41, 162, 255, 255));
            // MakeSpline fits the curve through the three control points and fills the line's
            // point buffer with it.
            line.MakeSpline(m_listarray[j]);
            line.Draw();

            ListParatline.Add(line);
        }
        for (int j = 0; j < ListParatline.Count; j++)
        {
            ListParatline[j].rectTransform.position = new Vector2(100, 0);
        }
        // Sets up VectorCanvas the same way drawBundleLines does, in case the arcs are drawn
        // first.
        if (GameObject.Find("VectorCanvas") && !draw)
        {
            draw = true;
            GameObject.Find("VectorCanvas").GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder = 10;
        }
    }
}
