/*
 * Runs a number-line fraction exercise. For each of seven questions the player drags a tree along
 * a line marked from 0 upward, and an animation then checks where a given fraction lies.
 * InitGameVariables draws all seven fractions up front for the current level, and BuildSectionUI
 * spawns the scene and shows the current fraction. While MouseActions holds the drag flag, Update
 * moves the tree with the pointer. Releasing the tree starts PaintAllPatara, which splits the line
 * into 1/denominator steps drawn as Vectrosity arcs, first across one whole unit and then up to
 * the numerator; MovePlay1 then drops the player at the end of the numerator's arc. Landing over
 * the tree counts as correct and landing beside it as wrong; Finish reports the result, and
 * NewTest tears the scene down and rebuilds it for m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// LoadAssetBundle, InitGameVariables, BuildSectionUI, MouseActions and NewTest override
/// SectionManager members; Start calls the first three itself, in a fixed order.
/// </summary>
public class EstimateFractionsOnTheNumberLineManager : SectionManager
{

    private GameObject m_bj;       //background
    private GameObject m_down;     //x paratactic
    private GameObject m_symmetry; //symmetry axis
    private GameObject m_topic;    //Subject
    private GameObject m_text;     //Temporary text
    private GameObject m_up;       //near to parabola_up
    private GameObject m_click;    //Choose the order
    private GameObject m_parabola; //parabola
    private GameObject m_head;     //parabola head
    private GameObject m_tree;     //tree
    private GameObject m_water;    //watering
    private GameObject m_sea;      //sea
    private GameObject m_down2;    //parabola paratactic
    private GameObject m_obj;      //Dragged object

    /// <summary>
    /// Prefabs loaded by name from p_assetBundle in LoadAssetBundle. BuildSectionUI instantiates
    /// the scene objects from them, and InitAllfont edits the text prefab itself, so every later
    /// copy inherits its font.
    /// </summary>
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

    private bool m_drawline;
    private bool m_shield;         //Mouse drag monitoring
    /// <summary>
    /// Scratch values for the random draws in InitGameVariables; suffixes 0, 1, 2 and 4 belong to
    /// levels 0, 1, 2 and 3. Each m_last* field keeps the previous question's denominator so that
    /// two questions in a row differ.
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
    /// Set per level to 2, 3 or 4, giving marks labelled 0 to 1, 2 or 3; it also fixes how many
    /// whole units the arcs cover.
    /// </summary>
    private int m_downcount;       //Number of marks on the number line

    /// <summary>
    /// line is the VectorLine most recently built by drawBundleLines or SParat. draw records
    /// whether VectorCanvas has already been switched to world space since the last reset.
    /// </summary>
    private VectorLine line;
    private bool draw;
    private Material lineMaterial;
    private Vector2 m_vecfirst;
    private Vector2 m_vecsecond;
    private Vector2 m_vecthird;
    /// <summary>
    /// Point buffer that PointAdd sizes to m_segment + 1 for the arc lines.
    /// </summary>
    private Vector2[] lin;


    private List<GameObject> m_listdown = new List<GameObject>(); //List x paratactic
    private List<GameObject> m_listtopic = new List<GameObject>();//List subjects
    private List<GameObject> m_listdown2= new List<GameObject>(); //List parabola paratactic
    private List<GameObject> m_listhead = new List<GameObject>(); //List parabola head
    private List<Vector2> m_listvecStart = new List<Vector2>(); // List start point
    private List<Vector2> m_listvecStop = new List<Vector2>(); //List stop point;
    /// <summary>
    /// Per-question numerators and denominators, indexed by m_currentTest and filled with m_maxTest
    /// entries by InitGameVariables; only the pair that matches m_currentLevel is filled.
    /// </summary>
    private List<int> m_listmolecule0=new List<int>(); //List of the numerator
    private List<int> m_listdenominator0 = new List<int>(); //List of the denominator
    private List<int> m_listmolecule1 = new List<int>(); //List of the numerator
    private List<int> m_listdenominator1 = new List<int>(); //List of the denominator
    private List<int> m_listmolecule2 = new List<int>(); //List of the numerator
    private List<int> m_listdenominator2 = new List<int>(); //List of the denominator
    private List<int> m_listmolecule4 = new List<int>(); //List of the numerator
    private List<int> m_listdenominator4 = new List<int>(); //List of the denominator

    private int m_maxTest = 7;
    /// <summary>
    /// m_currentTest indexes the fraction lists and advances only on a correct answer.
    /// m_duringAnimation makes MouseActions drop all input from release until NewTest clears it.
    /// </summary>
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    private bool m_duringAnimation;

    private int m_currentLevel;

    /// <summary>
    /// ListLines holds the straight bracket lines over the run of arcs being counted; ListParatline
    /// holds one arc line per 1/denominator step.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();
    private List<VectorLine> ListParatline = new List<VectorLine>();
    /// <summary>
    /// Reused as the two end points of every bracket line.
    /// </summary>
    private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    private int m_segment = 100;
    /// <summary>
    /// For arc i, m_listvecfirst is its left foot on the axis, m_listvecsecond its top 1.5 units
    /// higher at mid-step, and m_listvecthird its right end just short of the next foot. All three
    /// lists grow together and stay index-aligned with m_listtopic, m_listdown2 and m_listhead.
    /// </summary>
    private List<Vector2> m_listvecfirst = new List<Vector2>();
    private List<Vector2> m_listvecsecond = new List<Vector2>();
    private List<Vector2> m_listvecthird = new List<Vector2>();
    /// <summary>
    /// Control points for one arc; PointAdd adds this same array to m_listarray once per arc.
    /// </summary>
    private Vector2[] lineParatPoints = new Vector2[] { Vector2.zero, Vector2.zero, Vector2.zero };
    private List<Vector2[]> m_listarray = new List<Vector2[]>();

    public EstimateFractionsOnTheNumberLineManager() : base()
    {
    }

    /// <summary>
    /// Order matters: InitAllfont edits the text prefab that LoadAssetBundle loads, and
    /// BuildSectionUI reads the fraction lists that InitGameVariables fills, indexing them with
    /// m_currentTest.
    /// </summary>
    void Start()
    {
        this.BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

 
    void Update()
    {
        if (m_shield && !p_blocked)          // Mouse drag monitoring while not blocked
        {
            if (m_obj == null) // If mouse down has not been used
            {
                return;        // Out of the update function
            }
            Vector3 v = Camera.main.WorldToScreenPoint(m_obj.transform.position);//Get the screen coordinate value of the current object
            // The pointer is converted to world space at depth 10; the dragged object follows only
            // its x and keeps its own y.
            Vector3 v1 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f);
            //If the position of the mouse is not in the screen, then will be out of the update function,not to change position
            Vector3 v2 = Camera.main.ScreenToWorldPoint(v1);
            // Positions outside this world rectangle are ignored rather than clamped, so the tree
            // stays at its last in-range x; for example, a pointer at world x 8 leaves it where it
            // was.
            if ((v2.x < 7.5f) && (v2.x > -7.31f) && (v2.y > -5.7f) && (v2.y < 4.5f))
            {
                m_obj.transform.position = new Vector3(v2.x, m_obj.transform.position.y, 0f);
            }
            // The click marker follows the tree's x on every dragging frame, including frames
            // where the pointer was out of range.
            m_click.transform.position = new Vector2(m_obj.transform.position.x,m_click.transform.position.y);
        }
    }

    /// <summary>
    /// Loads each prefab by name from p_assetBundle. A name missing from the bundle leaves its
    /// field null, and BuildSectionUI cannot instantiate it.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section7_bj");
        m_downPrefabs = p_assetBundle.LoadAsset<GameObject>("section7_down");
        m_symmetryPrefabs = p_assetBundle.LoadAsset<GameObject>("section7_symmetry");
        m_topicPrefabs = p_assetBundle.LoadAsset<GameObject>("section7_topic");
        m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section7_text");
        m_upPrefabs = p_assetBundle.LoadAsset<GameObject>("section7_up");
        m_clickPrefabs = p_assetBundle.LoadAsset<GameObject>("section7_click");
        m_parabolaPrefabs = p_assetBundle.LoadAsset<GameObject>("section7_parabola");
        m_headPrefabs = p_assetBundle.LoadAsset<GameObject>("section7_head");
        m_treePrefabs = p_assetBundle.LoadAsset<GameObject>("section7_tree");
        m_waterPrefabs = p_assetBundle.LoadAsset<GameObject>("section7_water");
        m_seaPrefabs = p_assetBundle.LoadAsset<GameObject>("section7_sea");
        m_down2Prefabs = p_assetBundle.LoadAsset<GameObject>("section7_down2");
    }

    /// <summary>
    /// Generates all m_maxTest fractions before any question is shown, so a redo or a failed answer
    /// replays the same fraction, because only a success moves m_currentTest.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
                               
        p_player.transform.position = new Vector2(-3.72f, 7.99f);
        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0)
            {

                // Level 0: the line runs from 0 to 1 and every fraction is 1/d.
                m_downcount=2;
                m_numerator0=1;
                do{
                    // Random.Range with ints excludes the upper bound, so the denominator is 1 to
                    // 9. The loop only rejects the value used by the previous question, so two
                    // questions in a row never share a denominator. m_lastDenominator0 starts at 0, so the first
                    // draw always passes.
                    m_denominator0 = Random.Range(1,10);
                }while( m_lastDenominator0== m_denominator0);
                m_lastDenominator0 = m_denominator0;
                m_listmolecule0.Add(m_numerator0);
                m_listdenominator0.Add(m_denominator0);
                
                
            }
            else if (m_currentLevel ==1)
            {
                // Level 1: the line runs from 0 to 1 and the fraction is proper. The denominator
                // starts at 2 so that Random.Range(1, d) has at least one value; for example, d =
                // 5 gives n from 1 to 4.
                m_downcount=2;
                do
                {
                    m_denominator1 = Random.Range(2,10);
                }while(m_lastDenominator1 == m_denominator1) ;
                m_lastDenominator1 = m_denominator1;
                m_listdenominator1.Add(m_denominator1);
                m_numerator1 = Random.Range(1,m_denominator1);
                m_listmolecule1.Add(m_numerator1);
                
            }
            else if (m_currentLevel == 2)
            {
                // Level 2: the line runs from 0 to 2, and the numerator is drawn from d to 2d − 1,
                // so the fraction lies in [1, 2). For example, d = 3 gives 3/3, 4/3 or 5/3, and d
                // = 1 always gives 1/1.
                m_downcount=3;
                do
                {
                    m_denominator2 = Random.Range(1,6);
                }while(m_lastDenominator2 == m_denominator2);
                m_lastDenominator2 = m_denominator2;
                m_listdenominator2.Add(m_denominator2);
                // m_lastDenominator2 was set to this question's denominator just above, so this is
                // the same range as one using m_denominator2.
                m_numerator2 = Random.Range(m_lastDenominator2, m_lastDenominator2*2);
                m_listmolecule2.Add(m_numerator2);
            }
            else if (m_currentLevel == 3)
            {
                // Level 3: the line runs from 0 to 3, and a numerator from 1 to 3d − 1 keeps the
                // fraction below 3; for example, d = 4 gives n from 1 to 11.
                m_downcount=4;
                do
                {
                    m_denominator4 = Random.Range(1,5);
                }while(m_lastDenominator4 == m_denominator4);
                m_lastDenominator4 = m_denominator4;
                m_listdenominator4.Add(m_denominator4);
                m_numerator4 = Random.Range(1,m_denominator4*3);
                m_listmolecule4.Add(m_numerator4);
                
            }        
        }
    }

    /// <summary>
    /// Rebuilds the scene for m_currentTest. Objects placed at (100, 100) are parked off-screen
    /// until PaintAllPatara moves them in. The side beacons go to x ±50 and the middle one is
    /// scaled to zero; Pass and PassN1 later move a side beacon onto the player.
    /// </summary>
    protected override void BuildSectionUI()
    {
        p_beaconRight.transform.position = new Vector2(50f, 0f);
        p_beaconLeft.transform.position = new Vector2(-50f, 0f);
        p_beaconMiddle.transform.localScale = new Vector2(0f, 0f);
        m_bj = UnityEngine.Object.Instantiate(m_bjPrefabs, Vector2.zero, Quaternion.identity);
        // Only the sprite is copied onto the existing Background object; the m_bj instance is kept
        // so that NewTest can destroy it.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite =
            m_bj.GetComponent<SpriteRenderer>().sprite;
        m_down = UnityEngine.Object.Instantiate(m_downPrefabs, new Vector2(100f, 100f), Quaternion.identity);
        m_down2 = UnityEngine.Object.Instantiate(m_down2Prefabs, new Vector2(100f, 100f), Quaternion.identity);
        m_symmetry = UnityEngine.Object.Instantiate(m_symmetryPrefabs, new Vector2(0f, -3f), Quaternion.identity);
        m_topic = UnityEngine.Object.Instantiate(m_topicPrefabs, new Vector2(0f, 3.79f), Quaternion.identity);
        m_text = UnityEngine.Object.Instantiate(m_textPrefabs, new Vector2(100f, 100f), Quaternion.identity);
        m_up = UnityEngine.Object.Instantiate(m_upPrefabs, new Vector2(100f, 100f), Quaternion.identity);
        m_click = UnityEngine.Object.Instantiate(m_clickPrefabs, new Vector2(100f, 100f), Quaternion.identity);
        m_parabola = UnityEngine.Object.Instantiate(m_parabolaPrefabs, new Vector2(100f, 100f), Quaternion.identity);
        m_head = UnityEngine.Object.Instantiate(m_headPrefabs, new Vector2(100f, 100f), Quaternion.identity);
        m_tree = UnityEngine.Object.Instantiate(m_treePrefabs, new Vector2(0f, -5.09f), Quaternion.identity);
        // Renamed so that its name starts with "tree", the only prefix MouseActions treats as
        // draggable.
        m_tree.name = "tree";
        m_water = UnityEngine.Object.Instantiate(m_waterPrefabs, new Vector2(100f, 100f), Quaternion.identity);
        m_sea = UnityEngine.Object.Instantiate(m_seaPrefabs, new Vector2(0f, -5.78f), Quaternion.identity);
        // The marker starts under the tree at the height of the axis.
        m_click.transform.position = new Vector2(m_tree.transform.position.x, m_symmetry.transform.position.y);
        InitInterface();
        // Child 0 shows the numerator and child 2 the denominator; PaintAllPatara reads these
        // texts back and greys them.
        if (m_currentLevel==0)
        {
           m_topic.transform.GetChild(0).GetComponent<TextMesh>().text = m_listmolecule0[m_currentTest] + "";
           m_topic.transform.GetChild(2).GetComponent<TextMesh>().text = m_listdenominator0[m_currentTest] + "";
        }
        else if(m_currentLevel==1)
        {
            m_topic.transform.GetChild(0).GetComponent<TextMesh>().text = m_listmolecule1[m_currentTest] + "";
            m_topic.transform.GetChild(2).GetComponent<TextMesh>().text = m_listdenominator1[m_currentTest] + "";
        }
        else if(m_currentLevel==2)
        {
            m_topic.transform.GetChild(0).GetComponent<TextMesh>().text = m_listmolecule2[m_currentTest] + "";
            m_topic.transform.GetChild(2).GetComponent<TextMesh>().text = m_listdenominator2[m_currentTest] + "";
        }
        else if(m_currentLevel==3)
        {
            m_topic.transform.GetChild(0).GetComponent<TextMesh>().text = m_listmolecule4[m_currentTest] + "";
            m_topic.transform.GetChild(2).GetComponent<TextMesh>().text = m_listdenominator4[m_currentTest] + "";
        }
    }

    /// <summary>
    ///Initialize all of the targets
    /// </summary>
    private void InitInterface()
    {
        // Marks are spread over a fixed span from x −7.5 to 7.5 and labelled from 0 upward: 2
        // marks 15 apart for levels 0 and 1, 3 marks 7.5 apart for level 2, and 4 marks 5 apart
        // for level 3. PatarathirdPosition measures step width from the first and last mark, so
        // this span sets the arc spacing.
        InItGraph(m_down, m_downcount, m_listdown, m_downPrefabs);
       
        if(m_currentLevel==0 || m_currentLevel==1)
        {
            for(int i=0;i<m_listdown.Count;i++)
            {
                // Each mark sits a quarter of the mark sprite's height above the axis.
                m_listdown[i].transform.position = new Vector2(-7.5f + i * 15,m_symmetry.transform.position.y + m_down.GetComponent<SpriteRenderer>().bounds.size.y / 4);
                m_listdown[i].transform.GetChild(0).GetComponent<TextMesh>().text = i + "";
            }
        }
        else if (m_currentLevel == 2)
        {
            for(int i=0;i<m_listdown.Count;i++)
            {
                m_listdown[i].transform.position = new Vector2(-7.5f + i * 7.5f, m_symmetry.transform.position.y + m_down.GetComponent<SpriteRenderer>().bounds.size.y / 4);
                m_listdown[i].transform.GetChild(0).GetComponent<TextMesh>().text = i + "";
            }
        }
        else if (m_currentLevel == 3)
        {
            for(int i=0;i<m_listdown.Count;i++)
            {
                m_listdown[i].transform.position = new Vector2(-7.5f + i * 5, m_symmetry.transform.position.y + m_down.GetComponent<SpriteRenderer>().bounds.size.y / 4);
                m_listdown[i].transform.GetChild(0).GetComponent<TextMesh>().text = i + "";
            }
        }      
    }

    /// <summary>
    ///Initialize all of the paratactic targets
    ///Circulation means
    /// </summary>
    /// <param name="obj">Clone object Instantiate(m_width,a,list,m_widthPrefabs)</param>
    /// <param name="a">Crossbeam reference;</param>
    /// <param name="list">Crossbeam List</param>
    /// <param name="objPrefab">Crossbeam prefab</param>
    private void InItGraph(GameObject obj,int a,List<GameObject> list,GameObject objPrefab)
    {
        // The obj argument only serves as a local. Each pass makes a new instance of objPrefab,
        // appends the index to its name and adds it to list, so a second call without clearing
        // doubles the list.
        for (int i = 0; i < a; i++)
        {
            obj = GameObject.Instantiate(objPrefab);
            obj.name = obj.name + i; 
            list.Add(obj);
        }
    }
    /// <summary>
    /// Re do
    /// </summary>
    private void RedoCurrentTest()
    {
        // Marks the answer wrong without calling Finish, so the status bar and m_currentTest are
        // untouched and NewTest rebuilds the same question.
        m_currentTestIsCorrect = false;
        NewTest();
    }
       
    /// <summary>
    /// Mouse operation of Ios
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="eventString"></param>
    private void iOSMouseActions(GameObject sender,string eventString)
    {
        // Same drag logic as the non-tablet branch of MouseActions. Substring(0, 4) needs the
        // sender's name to have at least four characters.
        string s;
        s = sender.name.Substring(0, 4);
        if (s == "tree")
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
                // Disabling the collider blocks further presses on this tree, so the check
                // animation starts only once per question.
                m_tree.GetComponent<BoxCollider2D>().enabled = false;
                StartCoroutine(PaintAllPatara());
            }
             
            StartAnimation();
        }
    }

    /// <summary>
    /// Mouse control
    /// </summary>
    /// <param name="sender">The object that performed the operation</param>
    /// <param name="eventString">Event Name</param>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Input is dropped during the check. PaintAllPatara sets the flag on release and only
        // NewTest clears it, so redo is also ignored until then.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);
        if (p_blocked)
        {
            return;
        }
        // Redo rebuilds the current question and hides the tablet confirm button.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
            ChangeiOSConfirmButton(false);
        }
        // Clicks on status-bar children are left to the base class.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return; 
        }
        if (ResourceManager.Instance.isTablet)//if it is ios
        {
                        
            iOSMouseActions(sender, eventString);
                        
        }
        else
        {
            string s;
            s = sender.name.Substring(0, 4);
            // Only senders whose names start with "tree" react: down starts tracking in Update,
            // and up ends it and starts the check.
            if (s == "tree")
            {
                if (eventString == "down") //Mouse down;
                {
                    m_shield = true;    //Start Mouse Drag monitoring
                    m_obj = sender;     //Lock Operation Object				
                }
                if (eventString == "up")//Mouse up;
                {
                    m_shield = false;
                    m_obj = null;
                    m_tree.GetComponent<BoxCollider2D>().enabled = false;
                    StartCoroutine(PaintAllPatara());
                }
                if (eventString == "exit")
                {
                }
                
                StartAnimation();
            }
        }  
    }
    //Draw the arcs of the denominator, then of the numerator
    private IEnumerator PaintAllPatara()
    {
        // Plays the check in two phases and then drops the player. Phase one brackets arcs 0 to d
        // − 1, one whole unit, under a "d×" label. Phase two hides all arcs but arc 0 and brackets
        // arcs 0 to n − 1. The arc lists must be empty on entry, because TransmitPoint appends to
        // them while this code indexes them from 0.
        m_duringAnimation = true;
        m_click.transform.position = new Vector2(100f,100f);
        // Reset so that the next line drawing sets up VectorCanvas again; NewTest destroys the
        // canvas between questions.
        draw = false;
        TransmitPoint();
        // The bracket starts 2 units above the top of arc 0. Example, level 0 with d = 4: steps
        // are 15/4 = 3.75 wide and arc tops sit at x −5.625, −1.875, 1.875 and 5.625 with y −1.5,
        // so the bracket runs from (−5.625, 0.5) to (5.625, 0.5), the top of arc d − 1 = 3.
        m_listvecStart.Add(new Vector2(m_listvecsecond[0].x, m_listvecsecond[0].y + 2f));
        if (m_currentLevel == 0)
        {
            m_listvecStop.Add(new Vector2(m_listvecsecond[m_listdenominator0[m_currentTest] - 1].x , m_listvecsecond[m_listdenominator0[m_currentTest] - 1].y + 2f));
        }
        else if (m_currentLevel == 1)
        {
            m_listvecStop.Add(new Vector2(m_listvecsecond[m_listdenominator1[m_currentTest] - 1].x, m_listvecsecond[m_listdenominator1[m_currentTest] - 1].y + 2f));
        }
        else if (m_currentLevel == 2)
        {
            m_listvecStop.Add(new Vector2(m_listvecsecond[m_listdenominator2[m_currentTest] - 1].x, m_listvecsecond[m_listdenominator2[m_currentTest] - 1].y + 2f));
        }
        else if (m_currentLevel == 3)
        {
            m_listvecStop.Add(new Vector2(m_listvecsecond[m_listdenominator4[m_currentTest] - 1].x, m_listvecsecond[m_listdenominator4[m_currentTest] - 1].y + 2f));
        }
        
        // Move a copy of the denominator above the line
        GameObject finaltemp = GameObject.Instantiate(m_text, m_topic.transform.GetChild(2).transform.position, Quaternion.identity);
        finaltemp.GetComponent<TextMesh>().text = m_topic.transform.GetChild(2).GetComponent<TextMesh>().text;
        finaltemp.transform.localScale=new Vector2(0f,0f);
        finaltemp.name = "fenmu";
        iTween.ScaleTo(finaltemp, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(finaltemp, iTween.Hash("x", (m_listvecStart[0].x+m_listvecStop[0].x)/2, "y", m_listvecStart[0].y + m_up.GetComponent<SpriteRenderer>().bounds.size.y / 2 + 1.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        // Greys the denominator in the question once its copy has been sent up.
        m_topic.transform.GetChild(2).GetComponent<TextMesh>().color = new Color32(170,170,170,255);
        // Waits a little longer than the 0.5 s tweens, so the copy arrives before it is removed
        // and the bracket appears.
        yield return new WaitForSeconds(0.6f);
        Destroy(finaltemp);
        drawBundleLines(m_listvecStart, m_listvecStop);
        
        // The four level branches differ only in which fraction lists they read.
        if(m_currentLevel == 0)
        {
            for(int i=0;i<m_listdenominator0[m_currentTest];i++)
            {
                // m_listdown2 holds one clone per arc, made at scale 0 by PatarathirdPosition; the
                // first d clones are placed at their arc tops' x on the bracket height, then grown
                // together.
                m_listdown2[i].transform.position=new Vector2(m_listvecsecond[i].x,m_listvecStart[0].y);
            }
            m_up.transform.position = new Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<TextMesh>().fontSize = 100;
            // The label reads the denominator followed by "×", for example "4×".
            m_text.GetComponent<TextMesh>().text = m_topic.transform.GetChild(2).GetComponent<TextMesh>().text+"×";
            m_text.transform.position = new Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);
            yield return new WaitForSeconds(0.5f);
            for(int i = 0;i < m_listdenominator0[m_currentTest];i++)
            {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }

            yield return new WaitForSeconds(0.55f);
            // PointAdd builds one spline line per arc, and SParat parks them all at x 100; the
            // loop below brings back only the first d.
            PointAdd();

            for(int i=0;i<m_listdenominator0[m_currentTest];i++)
            {
                // Every arc line has the same shape (see PointAdd), so each is placed by shifting
                // its rect transform in x by arc i's end point relative to VectorCanvas.
                ListParatline[i].rectTransform.localPosition = new Vector2(m_listvecthird[i].x - GameObject.Find("VectorCanvas").transform.position.x-7.4f, ListParatline[i].rectTransform.localPosition.y);
                // The small label from PatarathirdPosition shows 1 over the current denominator,
                // just above arc i's top.
                m_listtopic[i].transform.position = new Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                // Heads were created at scale 0; the negative y flips the sprite as it is shown.
                m_listhead[i].transform.localScale = new Vector2(0.6f,-0.6f);
            }
        }
        else if(m_currentLevel == 1)
        {
            // Same sequence as level 0; here d runs from 2 to 9.
            for(int i=0;i<m_listdenominator1[m_currentTest];i++)
            {
                m_listdown2[i].transform.position=new Vector2(m_listvecsecond[i].x,m_listvecStart[0].y);
            }
            m_up.transform.position = new Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<TextMesh>().fontSize = 100;
            m_text.GetComponent<TextMesh>().text = m_topic.transform.GetChild(2).GetComponent<TextMesh>().text+"×";
            m_text.transform.position = new Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);
            yield return new WaitForSeconds(0.5f);
            for(int i = 0;i < m_listdenominator1[m_currentTest];i++)
            {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }

            yield return new WaitForSeconds(0.55f);
            PointAdd();

            for(int i=0;i<m_listdenominator1[m_currentTest];i++)
            {
                ListParatline[i].rectTransform.localPosition = new Vector2(m_listvecthird[i].x - GameObject.Find("VectorCanvas").transform.position.x-7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                m_listhead[i].transform.localScale = new Vector2(0.6f,-0.6f);
            }

        }
        else if(m_currentLevel == 2)
        {
            // The line has two units, so 2d arcs exist, and only the first d, one unit, are shown.
            for(int i = 0;i < m_listdenominator2[m_currentTest];i++)
            {
                m_listdown2[i].transform.position=new Vector2(m_listvecsecond[i].x,m_listvecStart[0].y);
            }
            m_up.transform.position = new Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<TextMesh>().fontSize = 100;
            m_text.GetComponent<TextMesh>().text = m_topic.transform.GetChild(2).GetComponent<TextMesh>().text+"×";
            m_text.transform.position = new Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);
            yield return new WaitForSeconds(0.5f);
            for(int i = 0;i < m_listdenominator2[m_currentTest];i++)
            {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }

            yield return new WaitForSeconds(0.55f);
            PointAdd();

            for(int i=0;i<m_listdenominator2[m_currentTest];i++)
            {
                ListParatline[i].rectTransform.localPosition = new Vector2(m_listvecthird[i].x - GameObject.Find("VectorCanvas").transform.position.x-7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                m_listhead[i].transform.localScale = new Vector2(0.6f,-0.6f);
            }

        }
        else if(m_currentLevel == 3)
        {
            // The line has three units, so 3d arcs exist, and only the first d are shown.
            for(int i=0;i<m_listdenominator4[m_currentTest];i++)
            {
                m_listdown2[i].transform.position=new Vector2(m_listvecsecond[i].x,m_listvecStart[0].y);
            }
            m_up.transform.position = new Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<TextMesh>().fontSize = 100;
            m_text.GetComponent<TextMesh>().text = m_topic.transform.GetChild(2).GetComponent<TextMesh>().text+"×";
            m_text.transform.position = new Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);
            yield return new WaitForSeconds(0.5f);
            for(int i = 0;i < m_listdenominator4[m_currentTest];i++)
            {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }

            yield return new WaitForSeconds(0.55f);
            PointAdd();

            for(int i=0;i<m_listdenominator4[m_currentTest];i++)
            {
                ListParatline[i].rectTransform.localPosition = new Vector2(m_listvecthird[i].x - GameObject.Find("VectorCanvas").transform.position.x-7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                m_listhead[i].transform.localScale = new Vector2(0.6f,-0.6f);
            }
        }
        // Between the phases the bracket goes away and every arc after arc 0 is parked or shrunk,
        // so arc 0, its head and its label stay visible into the numerator phase.
        yield return new WaitForSeconds(0.5f);
        m_listvecStop.Clear();
        m_listvecStart.Clear();
        
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        m_listdown2[0].transform.position = new Vector2(100f,100f);
        m_listdown2[0].transform.localScale = new Vector2(0f, 0f);
        // Runs over every arc on the line, not just the d shown, since m_listvecfirst holds all
        // steps.
        for (int i = 1; i < m_listvecfirst.Count; i++)
        {
            ListParatline[i].rectTransform.position = new Vector2(100f, 0f);
            m_listhead[i].transform.localScale = new Vector2(0f, 0f);
            m_listdown2[i].transform.position = new Vector2(100f,100f);
            m_listdown2[i].transform.localScale = new Vector2(0f, 0f);
            m_listtopic[i].transform.position = new Vector2(100f,100f);
        }
        m_up.transform.position = new Vector2(100f,100f);
        m_text.GetComponent<TextMesh>().text = string.Empty;
        yield return new WaitForSeconds(0.5f);
                      
        // Same start point as before; the stop is now the top of arc n − 1. Example, level 1 with
        // d = 4 and n = 3: arc tops are at −5.625, −1.875 and 1.875, so the bracket ends at x
        // 1.875.
        m_listvecStart.Add(new Vector2(m_listvecsecond[0].x, m_listvecsecond[0].y + 2f));
        if (m_currentLevel == 0)
        {
            m_listvecStop.Add(new Vector2(m_listvecsecond[m_listmolecule0[m_currentTest] - 1].x, m_listvecsecond[m_listmolecule0[m_currentTest] - 1].y + 2f));
        }
        else if (m_currentLevel == 1)
        {
            m_listvecStop.Add(new Vector2(m_listvecsecond[m_listmolecule1[m_currentTest] - 1].x, m_listvecsecond[m_listmolecule1[m_currentTest] - 1].y + 2f));
        }
        else if (m_currentLevel == 2)
        {
            m_listvecStop.Add(new Vector2(m_listvecsecond[m_listmolecule2[m_currentTest] - 1].x, m_listvecsecond[m_listmolecule2[m_currentTest] - 1].y + 2f));
        }
        else if (m_currentLevel == 3)
        {
            m_listvecStop.Add(new Vector2(m_listvecsecond[m_listmolecule4[m_currentTest] - 1].x, m_listvecsecond[m_listmolecule4[m_currentTest] - 1].y + 2f));
        }
        
        // Move a copy of the numerator above the line
        GameObject temp = GameObject.Instantiate(m_text, m_topic.transform.GetChild(2).transform.position, Quaternion.identity);
        temp.GetComponent<TextMesh>().text = m_topic.transform.GetChild(0).GetComponent<TextMesh>().text;
        temp.transform.localScale=new Vector2(0f,0f);
        temp.name = "fenzi";
        iTween.ScaleTo(temp, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
        
        // Two tweens run one after the other: x moves over 0.5 s, then y moves after a 0.5 s
        // delay, and the 1.1 s wait covers both.
        iTween.MoveTo(temp, iTween.Hash("x", (m_listvecStart[0].x+m_listvecStop[0].x)/2, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(temp, iTween.Hash("y", m_listvecStart[0].y + m_up.GetComponent<SpriteRenderer>().bounds.size.y / 2 + 1.5f, "time", 0.5f, "delay",0.5f, "easetype", iTween.EaseType.linear));
        m_topic.transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(170,170,170,255); 
        yield return new WaitForSeconds(1.1f);
        Destroy(temp);

        // PointAdd is not called again, so the arc lines from phase one are reused. This holds
        // because each level's numerator never exceeds the arc count (downcount − 1)·d: n = 1 ≤ d,
        // n < d, n < 2d and n < 3d.
        drawBundleLines(m_listvecStart, m_listvecStop);
        
        
        if(m_currentLevel == 0)
        {
            for(int i=0;i<m_listmolecule0[m_currentTest];i++)
            {
                m_listdown2[i].transform.position=new Vector2(m_listvecsecond[i].x,m_listvecStart[0].y);
            }
            m_up.transform.position = new Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<TextMesh>().fontSize = 100;
            m_text.GetComponent<TextMesh>().text = m_topic.transform.GetChild(0).GetComponent<TextMesh>().text+"×";
            m_text.transform.position = new Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);
            yield return new WaitForSeconds(0.5f);
            for(int i = 0;i < m_listmolecule0[m_currentTest];i++)
            {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }
            yield return new WaitForSeconds(0.55f);
            for(int i=0;i<m_listmolecule0[m_currentTest];i++)
            {
                ListParatline[i].rectTransform.localPosition = new Vector2(m_listvecthird[i].x - GameObject.Find("VectorCanvas").transform.position.x-7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                m_listhead[i].transform.localScale = new Vector2(0.6f,-0.6f);
            }
        }
        else if(m_currentLevel == 1)
        {
            for(int i=0;i<m_listmolecule1[m_currentTest];i++)
            {
                m_listdown2[i].transform.position=new Vector2(m_listvecsecond[i].x,m_listvecStart[0].y);
            }
            m_up.transform.position = new Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<TextMesh>().fontSize = 100;
            m_text.GetComponent<TextMesh>().text = m_topic.transform.GetChild(0).GetComponent<TextMesh>().text+"×";
            m_text.transform.position = new Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);
            yield return new WaitForSeconds(0.5f);
            for(int i = 0;i < m_listmolecule1[m_currentTest];i++)
            {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }
            yield return new WaitForSeconds(0.55f);
            for(int i=0;i<m_listmolecule1[m_currentTest];i++)
            {
               
                ListParatline[i].rectTransform.localPosition = new Vector2(m_listvecthird[i].x - GameObject.Find("VectorCanvas").transform.position.x-7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                m_listhead[i].transform.localScale = new Vector2(0.6f,-0.6f);
                
            }
            ListParatline[0].rectTransform.localPosition = new Vector2(ListParatline[0].rectTransform.localPosition.x,ListParatline[0].rectTransform.localPosition.y);
        }
        else if(m_currentLevel == 2)
        {
            for(int i=0;i<m_listmolecule2[m_currentTest];i++)
            {
                m_listdown2[i].transform.position=new Vector2(m_listvecsecond[i].x,m_listvecStart[0].y);
            }
            m_up.transform.position = new Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<TextMesh>().fontSize = 100;
            m_text.GetComponent<TextMesh>().text = m_topic.transform.GetChild(0).GetComponent<TextMesh>().text+"×";
            m_text.transform.position = new Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);
            yield return new WaitForSeconds(0.5f);
            for(int i = 0;i < m_listmolecule2[m_currentTest];i++)
            {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }
            yield return new WaitForSeconds(0.55f);
            for(int i=0;i<m_listmolecule2[m_currentTest];i++)
            {               
                ListParatline[i].rectTransform.localPosition = new Vector2(m_listvecthird[i].x - GameObject.Find("VectorCanvas").transform.position.x-7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                m_listhead[i].transform.localScale = new Vector2(0.6f,-0.6f);
            }
            ListParatline[0].rectTransform.localPosition = new Vector2(ListParatline[0].rectTransform.localPosition.x,ListParatline[0].rectTransform.localPosition.y);
        }
        else if(m_currentLevel == 3)
        {
            for(int i=0;i<m_listmolecule4[m_currentTest];i++)
            {
                    m_listdown2[i].transform.position=new Vector2(m_listvecsecond[i].x,m_listvecStart[0].y);
            }
            m_up.transform.position = new Vector2((m_listvecStart[0].x + m_listvecStop[0].x) / 2, m_listvecStart[0].y + m_up.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            m_text.GetComponent<TextMesh>().fontSize = 100;
            m_text.GetComponent<TextMesh>().text = m_topic.transform.GetChild(0).GetComponent<TextMesh>().text+"×";
            m_text.transform.position = new Vector2(m_up.transform.position.x, m_up.transform.position.y + 1.5f);
            yield return new WaitForSeconds(0.5f);
            for(int i = 0;i < m_listmolecule4[m_currentTest];i++)
            {
                iTween.ScaleTo(m_listdown2[i].gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.linear));
            }
            yield return new WaitForSeconds(0.55f);
            for(int i=0;i<m_listmolecule4[m_currentTest];i++)
            {               
                ListParatline[i].rectTransform.localPosition = new Vector2(m_listvecthird[i].x - GameObject.Find("VectorCanvas").transform.position.x-7.4f, ListParatline[i].rectTransform.localPosition.y);
                m_listtopic[i].transform.position = new Vector2(m_listvecsecond[i].x + 0.1f, m_listvecsecond[i].y + 0.8f);
                m_listhead[i].transform.localScale = new Vector2(0.6f,-0.6f);
            }
            ListParatline[0].rectTransform.localPosition = new Vector2(ListParatline[0].rectTransform.localPosition.x,ListParatline[0].rectTransform.localPosition.y);
        }
        // A short pause, then the player drops onto the end of arc n − 1.
        yield return new WaitForSeconds(0.7f);
        
        MovePlay1();

    }

    /// <summary>
    /// Get two numbers, a starting point position and parabola three digit position
    /// </summary>
    /// <param name="list">Incoming denominator</param>
    /// <param name="b">Parabola number</param>
    private void PatarathirdPosition(List<int> list,int b)
    {
        // Step width is the span from the first to the last mark divided by the number of steps.
        // Example, level 3 with d = 2: (7.5 − (−7.5)) / (3·2) = 2.5.
        float x = (m_listdown[m_listdown.Count - 1].transform.position.x - m_listdown[0].transform.position.x) / ((m_downcount-1)*list[m_currentTest]);
        // Indexing the vec lists by i assumes they were empty on entry, which holds on the first
        // question and after each NewTest.
        for (int i = 0; i < b; i++)
        {
            // With step 2.5 and i = 0, arc 0 has foot (−7.5, −3), top (−6.25, −1.5) and end (−5.1,
            // −2.9).
            m_listvecfirst.Add(new Vector2(m_listdown[0].transform.position.x + x * i, m_symmetry.transform.position.y));
            m_listvecsecond.Add(new Vector2(m_listvecfirst[i].x + x / 2, m_listvecfirst[i].y + 1.5f));
            m_listvecthird.Add(new Vector2(m_listvecsecond[i].x + x / 2 - 0.1f, m_listvecfirst[i].y + 0.1f));
            // The label is a shrunk, blue copy of the question object, so child 2 keeps the
            // denominator text copied from m_topic and child 0 becomes 1.
            GameObject temp = UnityEngine.Object.Instantiate(m_topic, new Vector2(100f, 100f), Quaternion.identity);
            temp.transform.localScale = new Vector2(0.6f, 0.6f);
            temp.transform.GetChild(0).GetComponent<TextMesh>().text = 1 + "";
            temp.transform.GetChild(0).GetComponent<TextMesh>().color = new Color32(41,162,255,255);
            temp.transform.GetChild(2).GetComponent<TextMesh>().color = new Color32(41,162,255,255);
            temp.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color32(41, 162, 255, 255);
            m_listtopic.Add(temp);

            // Kept at scale 0 until PaintAllPatara grows it.
            GameObject temp1 = GameObject.Instantiate(m_down2);
            temp1.transform.localScale = new Vector2(0f, 0f);
            m_listdown2.Add(temp1);

            float d = Mathf.Atan2(1.5f, x / 2);

            // The head sits slightly left of and below the arc end. 57.29578 converts radians to
            // degrees, so with a half-step of 1.25, atan2(1.5, 1.25) ≈ 50.2° gives a z rotation of
            // about 19.8°.
            GameObject temp2 = UnityEngine.Object.Instantiate(m_head, new Vector2(m_listvecthird[i].x - 0.044f, m_listvecthird[i].y + 0.1f - 0.023f), Quaternion.identity);
            temp2.transform.localScale = new Vector2(0f, 0f);
            temp2.transform.rotation = Quaternion.Euler(0f, 0f, -Mathf.Atan2(1.5f, x / 2) * 57.29578f + 70);
            temp2.GetComponent<SpriteRenderer>().color = new Color32(41,162,255,255);     
            m_listhead.Add(temp2);
        }
    }

    
    /// <summary>
    /// Build the arc points over the whole number line
    /// </summary>
    private void TransmitPoint()
    {
        // Requests (downcount − 1)·d arcs, one per 1/d step over the whole line; for example,
        // level 2 with d = 3 makes 6 arcs, each 2.5 units wide.
        if(m_currentLevel == 0)
        {
            PatarathirdPosition(m_listdenominator0,(m_downcount-1)*m_listdenominator0[m_currentTest]);
        }
        else if(m_currentLevel == 1)
        {
            PatarathirdPosition(m_listdenominator1,(m_downcount-1)*m_listdenominator1[m_currentTest]);
        }
        else if(m_currentLevel == 2)
        {
            PatarathirdPosition(m_listdenominator2,(m_downcount-1)*m_listdenominator2[m_currentTest]);
        }
        else if(m_currentLevel == 3)
        {
            PatarathirdPosition(m_listdenominator4,(m_downcount-1)*m_listdenominator4[m_currentTest]);
        }
    }
    /// <summary>
    /// Build the arc points for the numerator
    /// </summary>
    private void PartyTransmitPoint()
    {
        // Requests only n arcs from the line's left end, with the same step width as
        // TransmitPoint; like every PatarathirdPosition call, it appends to the arc lists.
        if(m_currentLevel == 0)
        {
            PatarathirdPosition(m_listdenominator0, m_listmolecule0[m_currentTest]);
        }
        else if(m_currentLevel == 1)
        {
            PatarathirdPosition(m_listdenominator1, m_listmolecule1[m_currentTest]);
        }
        else if(m_currentLevel == 2)
        {
            PatarathirdPosition(m_listdenominator2, m_listmolecule2[m_currentTest]);
        }
        else if(m_currentLevel == 3)
        {
            PatarathirdPosition(m_listdenominator4, m_listmolecule4[m_currentTest]);
        }
    }

    /// <summary>
    /// Moves the player to the numerator's position and drops it onto the tree or into the water
    /// </summary>
    private void MovePlay1()
    {
        // The player is drawn at sorting order 20 while it drops; MovePlay2 lowers this to 2.
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
        if (m_currentLevel == 0)
        {
            // The player is placed over the end of arc n − 1, which is n/d along the unit, with
            // its centre half its own height above that point.
            p_player.transform.position = new Vector2(m_listvecthird[m_listmolecule0[m_currentTest] - 1].x + 0.1f, m_listvecthird[m_listmolecule0[m_currentTest] - 1].y + p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2);
        }
        else if (m_currentLevel == 1)
        {
            p_player.transform.position = new Vector2(m_listvecthird[m_listmolecule1[m_currentTest] - 1].x + 0.1f, m_listvecthird[m_listmolecule1[m_currentTest] - 1].y + p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2);
        }
        else if (m_currentLevel == 2)
        {
            p_player.transform.position = new Vector2(m_listvecthird[m_listmolecule2[m_currentTest] - 1].x + 0.1f, m_listvecthird[m_listmolecule2[m_currentTest] - 1].y + p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2);
        }
        else if (m_currentLevel == 3)
        {
            p_player.transform.position = new Vector2(m_listvecthird[m_listmolecule4[m_currentTest] - 1].x + 0.1f, m_listvecthird[m_listmolecule4[m_currentTest] - 1].y + p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2);
        }

        p_playerAnimator.SetInteger("walkstatus", 2);
        // Success window: the player's x must lie strictly between tree.x − 0.8 and tree.x + 1.25.
        // Example, level 0 with d = 4: the player's x is −3.85 + 0.1 = −3.75, so the tree must sit
        // between x −5.0 and −2.95.
        if (p_player.transform.position.x > (m_tree.transform.position.x - 0.8f) && p_player.transform.position.x < (m_tree.transform.position.x + 1.25f))
        {
            iTween.MoveTo(p_player, iTween.Hash("y", m_tree.transform.position.y + 2.11f, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "MovePlay3", "oncompletetarget", gameObject));		//(position of the moving, moving speed, mobile mode, target when the task is completed,
        }
        else
        {
            // Otherwise the player falls only to tree height + 1, and MovePlay2 runs on
            // completion.
            iTween.MoveTo(p_player, iTween.Hash("y", m_tree.transform.position.y + 1f, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "MovePlay2", "oncompletetarget", gameObject));
        } 		
    }

    /// <summary>
    /// Wrong answer: a splash appears at the player's feet and is destroyed after 0.5 s. Finish
    /// records the failure, the player sinks to y −7, and PassN1 then moves the left beacon onto
    /// it.
    /// </summary>
    private void MovePlay2()
    {
        m_water.transform.position = new Vector2(p_player.transform.position.x, p_player.transform.position.y - 0.62f);
        m_water.transform.localScale = new Vector2(1f, 1f);
        Destroy(m_water,0.5f);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 2;
        m_duringAnimation = true;
        m_currentTestIsCorrect = false;
        Finish();
        iTween.MoveTo(p_player, iTween.Hash("y", -7f, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "PassN1", "oncompletetarget", gameObject));
    }

    private void MovePlay3()
    {
        // Parenting makes the player ride along as the tree moves to x 10; Finish records the
        // success first, and Pass then moves the right beacon onto the player.
        p_player.transform.parent = m_tree.transform;
        m_duringAnimation = true;
        m_currentTestIsCorrect = true;
        Finish();
        iTween.MoveTo(m_tree, iTween.Hash("x",10f, "speed", 4, "easetype", iTween.EaseType.linear, "oncomplete", "Pass", "oncompletetarget", gameObject));
    }

    private void Pass()
    {
        p_beaconRight.transform.position = p_player.transform.position;
    }

    private void PassN1()
    {
        p_beaconLeft.transform.position = p_player.transform.position;
    }


    /// <summary>
    /// Edits the prefab asset rather than an instance, so m_text and every copy made from it use
    /// ResourceManager's defaultChineseFont.
    /// </summary>
    private void InitAllfont() 
    {
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }



    /// <summary>
    /// Destroys everything BuildSectionUI and PaintAllPatara created, including the VectorCanvas
    /// object, resets the animation and canvas flags, then rebuilds for m_currentTest. The fraction
    /// lists from InitGameVariables are kept, and clearing the vec lists is required because
    /// PatarathirdPosition indexes them from 0.
    /// </summary>
    protected override void NewTest()
    {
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
        if (GameObject.Find("VectorCanvas") != null)
        {
            Destroy(GameObject.Find("VectorCanvas"));
        }
        m_listarray.Clear();
        m_segment = 100;
        m_duringAnimation = false;
        draw = false;
        BuildSectionUI();
        ChangeiOSConfirmButton(false);
    }

    /// <summary>
    /// Unity defers Destroy to the end of the frame, but the list is cleared at once so it can be
    /// refilled in the same frame.
    /// </summary>
    private void DesstroyList(List<GameObject> list)
    {
        for (int i = 0; i < list.Count;i++ )
        {
            Destroy(list[i]);
        }
        list.Clear();
    }

    /// <summary>
    /// Forwards to the base class version; Finish calls it on a wrong answer.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }


    private void StartAnimation()
    {
    }

    /// <summary>
    /// A correct answer advances m_currentTest and reports progress as a share of m_maxTest; for
    /// example, after three successes it reports 3/7 ≈ 0.43. A wrong answer leaves the index
    /// unchanged, so the rebuilt question shows the same fraction.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float f = (float)m_currentTest / (float)m_maxTest;
            this.UpdateStatusBarOnSuccess(f);
        }
        else
        {
            this.UpdatePlayerOnFailure();
            this.UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second, then calls OnTestFinished.
    /// </summary>
    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }

    /// <summary>
    /// Plot all multiple parabola paratactic
    /// </summary>
    /// <param name="list1">Parabola starting set</param>
    /// <param name="list2">Collection of terminal points</param>
    private void drawBundleLines(List<Vector2> list1, List<Vector2> list2)
    {
        for (int i = 0; i < ListLines.Count; i++)
        {
            VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
        
        for(int i=0;i<m_listvecStop.Count;i++)
        {
            linePoints[0] = m_listvecStart[i];
            linePoints[1] = m_listvecStop[i];
            line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
            line.SetColor(new Color32(43,42,42,255));
            line.Draw();
            ListLines.Add(line);
        }
        // The first drawing after a reset switches VectorCanvas to world-space rendering with
        // sorting order 10; the draw flag, shared with SParat, limits this to once per reset.
        if (GameObject.Find("VectorCanvas") && draw == false)
        {
            draw = true;
            GameObject findObject = GameObject.Find("VectorCanvas");
            findObject.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            findObject.GetComponent<Canvas>().sortingOrder = 10;

        }
    }
	
    /// <summary>
    /// Increasing parabola Paratactic
    /// </summary>
    private void PointAdd()
    {
        // Every entry added to m_listarray is the same lineParatPoints array. After the loop all
        // entries hold the last arc's three points, so every spline in SParat has that arc's
        // shape, and PaintAllPatara places each copy by shifting it in x. This works because all
        // arcs in a question share one width.
        for (int i = 0; i < m_listvecfirst.Count; i++)
        {
            lineParatPoints[0] = m_listvecfirst[i];
            lineParatPoints[1] = m_listvecsecond[i];
            lineParatPoints[2] = m_listvecthird[i];
            m_listarray.Add(lineParatPoints);
        }

        // A buffer of m_segment + 1 = 101 points, passed to each arc line for MakeSpline to fill.
        lin = new Vector2[m_segment + 1];
        lineMaterial = p_defaultMaterial;
        SParat();
    }

    /// <summary>
    /// Plot Paratactic
    /// </summary>
    private void SParat()
    {
        // One blue, continuous, welded line per m_listarray entry, shaped as a spline through that
        // entry's three points.
        for(int i=0;i<m_listarray.Count;i++)
        {
            line = new VectorLine("line", lin, lineMaterial, 0.05f, LineType.Continuous, Joins.Weld);
            line.SetColor(new Color32(41,162,255,255));
            line.MakeSpline(m_listarray[i]);
            line.Draw();
            ListParatline.Add(line);
        }
        // Every arc starts parked at world x 100, and PaintAllPatara moves the ones it needs into
        // view.
        for (int i = 0; i < ListParatline.Count; i++)
        {
            ListParatline[i].rectTransform.position = new Vector2(100f, 0f);
        }
        // Same one-time canvas setup as in drawBundleLines; whichever method runs first after a
        // reset performs it.
        if (GameObject.Find("VectorCanvas") && draw == false)
        {
            draw = true;
            GameObject findObject = GameObject.Find("VectorCanvas");
            findObject.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            findObject.GetComponent<Canvas>().sortingOrder = 10;

        }
    }
    

}
