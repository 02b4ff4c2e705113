/*
 * Runs a six-question drill on polygon angle sums. Each question shows a polygon cloned from an
 * asset bundle, and the player picks an amount of angle: a number of half-discs, a number of
 * 45-degree circle pieces, or, at level 4, one of four polygons that matches an amount already
 * shown. InitGameVariables draws every question up front, and m_currentTest indexes that data
 * later. BuildSectionUI turns the current entry into on-screen clones, which NewTest destroys and
 * rebuilds. MouseActions previews a choice and starts one of three coroutines; each flies the
 * polygon's pieces onto a target layout, compares the chosen sum with m_currAngle, and reports
 * through PassTrouble or Failing to Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
//n边形内角和
public class AngleSumsManager : SectionManager
{
    private GameObject m_bj;
    private GameObject m_pendant;
    private GameObject m_number;
    private GameObject m_tree;
    /// <summary>
    /// Off-screen template whose child n is polygon n; InitGraph1 and InitGraph2 clone its children
    /// by the indices drawn in InitGraphNumber.
    /// </summary>
    private GameObject m_graph;
	/// <summary>
	/// Off-screen template whose child n is the target angle layout for polygon n, with one
	/// sub-object per half-disc of angle: one for indices 0 to 3, two for 4 to 7, three for 8 and
	/// four for 9, as the InitAngle methods position them.
	/// </summary>
	private GameObject m_angle;
    private GameObject m_semicircle;
    private GameObject m_circle;
    private GameObject m_empty;
    private GameObject m_text;
    private GameObject m_bjbd;
    private GameObject m_formula;
    /// <summary>
    /// Correct angle sum for the current question in degrees: 180, 360, 540 or 720. InitAngle1,
    /// InitAngle2 or InitAngle3 set it, the result coroutines compare the player's choice against
    /// it, and NewTest resets it to 0.
    /// </summary>
    private int m_currAngle;
	/// <summary>
	/// m_obj is the object last entered or pressed. m_obj2 is the candidate whose touch release or
	/// mouse press commits the answer; the touch exit handlers clear it.
	/// </summary>
	private GameObject m_obj;
	private GameObject m_obj2;
	/// <summary>
	/// Set on touch-down for the half-disc, circle-piece and polygon kinds respectively; cleared on
	/// touch exit and by NewTest.
	/// </summary>
	private bool m_enter;
    private bool m_enter1;
    private bool m_enter2;
    /// <summary>
    /// Zero-based index into the pre-drawn question lists. Only Finish advances it, and only after
    /// a correct answer, so a failed question is rebuilt from the same data.
    /// </summary>
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// True from the moment a choice is committed; MouseActions ignores every event while it is
    /// set. PassTrouble and Failing keep it true, and only NewTest clears it.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Copied from GameController at setup. It selects the draw range and the mode: 0 and 1 use
    /// half-discs, 2 and 3 use circle pieces, 4 asks the player to pick a polygon.
    /// </summary>
    private int m_currentLevel;
    /// <summary>
    /// Prefabs fetched by LoadAssetBundle; BuildSectionUI instantiates each one again for every
    /// question.
    /// </summary>
    private GameObject m_bjPrefabs;
    private GameObject m_pendantPrefabs;
    private GameObject m_numberPrefabs;
    private GameObject m_treePrefabs;
    private GameObject m_graphPrefabs;
    private GameObject m_anglePrefabs;
    private GameObject m_semicirclePrefabs;
    private GameObject m_circlePrefabs;
    private GameObject m_emptyPrefabs;
    private GameObject m_textPrefabs;
    private GameObject m_bjbdPrefabs;
    private GameObject m_formulaPrefabs;
    /// <summary>
    /// Clones for the current question only, emptied by DesstroyList in NewTest before each
    /// rebuild.
    /// </summary>
    private List<GameObject> m_listsemicircle=new List<GameObject>();
    private List<GameObject> m_listcircle = new List<GameObject>();
    private List<GameObject> m_listgraph = new List<GameObject>();
    private List<GameObject> m_listangle = new List<GameObject>();
    /// <summary>
    /// Clickable pieces in global order: four per half-disc named S0 upward, or eight per circle
    /// named CS0 upward. A CS press on piece k lights entries 0 to k, so the list order must match
    /// the numbers in the names.
    /// </summary>
    private List<GameObject> m_listsector = new List<GameObject>();
    /// <summary>
    /// Polygon index per question for levels 0 to 3, one entry per test.
    /// </summary>
    private List<int> m_listgraphnumber = new List<int>();
    /// <summary>
    /// Level 4 only: four distinct polygon indices per question, stored flat, so question t uses
    /// entries 4t to 4t+3.
    /// </summary>
    private List<int> m_listgraphnumber1 = new List<int>();
    /// <summary>
    /// For every level, the slot 0 to 3 among the four level-4 polygons whose angle sum is
    /// displayed; one entry per question.
    /// </summary>
    private List<int> m_listanswer5 = new List<int>();
    /// <summary>
    /// Scratch values for InitGraphNumber. At levels 0 to 3, m_b carries the previous draw so that
    /// consecutive questions get different polygons.
    /// </summary>
    private int m_a;
    private int m_b;
    private int m_c;
    private int m_d;
    /// <summary>
    /// Drawn answer slot and the previous one; the previous value is kept so that consecutive
    /// questions use different slots.
    /// </summary>
    private int m_answerIndex;
    private int m_previousAnswerIndex;

    /// <summary>
    /// Questions per session. It sets how many entries are pre-drawn and is the denominator of the
    /// progress ratio in Finish.
    /// </summary>
    private int m_maxTest=6;

    // Use this for initialization
    void Start()
    {
        // Order matters. Prefabs must be loaded before BuildSectionUI instantiates them, and
        // InitGameVariables must fill the question lists before BuildSectionUI indexes them with
        // m_currentTest.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
       
        m_currentTest = 0;

        BuildSectionUI();

        // Runs after the first build and changes the text prefab that was loaded from the bundle.
        InitAllfont();
    }

    // Update is called once per frame
    void Update()
    {
       
        
    }

    /// <summary>
    /// Looks up each prefab by name in the inherited asset bundle. LoadAsset returns null for a
    /// missing name, and the matching Instantiate in BuildSectionUI then throws.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section7_bj");
        m_pendantPrefabs = p_assetBundle.LoadAsset<GameObject>("section7_pendant");
        m_numberPrefabs = p_assetBundle.LoadAsset<GameObject>("section7_number");
        m_treePrefabs = p_assetBundle.LoadAsset<GameObject>("section7_tree");
        m_graphPrefabs = p_assetBundle.LoadAsset<GameObject>("section7_graph");
        m_anglePrefabs = p_assetBundle.LoadAsset<GameObject>("section7_angle");
        m_semicirclePrefabs = p_assetBundle.LoadAsset<GameObject>("section7_semicircle");
        m_circlePrefabs = p_assetBundle.LoadAsset<GameObject>("section7_circle");
        m_emptyPrefabs = p_assetBundle.LoadAsset<GameObject>("section7_empty");
        m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section7_text");
        m_bjbdPrefabs = p_assetBundle.LoadAsset<GameObject>("section7_bjbd");
        m_formulaPrefabs = p_assetBundle.LoadAsset<GameObject>("section7_formula");
    }

    protected override void InitGameVariables()
    {
        // The level is read once here; every later branch uses this copy.
        m_currentLevel = GameController.Instance.currentLevel;
        // Draws all six questions at once, so RedoCurrentTest and a rebuild after failure replay
        // the same polygon rather than a new one.
        for (int i = 0; i < m_maxTest; i++)
        {
            InitGraphNumber();
        }
    }
    /// <summary>
    /// Appends one question's data for the current level. Random.Range excludes its upper bound, so
    /// levels 0 and 2 draw indices 0 to 7 and levels 1 and 3 draw 4 to 9. Each loop rejects a
    /// repeat of the previous draw held in m_b, and because m_b starts at 0, the first draw at
    /// levels 0 and 2 is never 0.
    /// </summary>
    private void InitGraphNumber()
    {
        switch(m_currentLevel)
        {
            case 0:
            {
                 do
                    {
                        m_a = Random.Range(0, 8);
                    } while (m_a == m_b);
                    // Remembers this draw so the next call rejects it.
                    m_b = m_a;

                    m_listgraphnumber.Add(m_a);

                    break;
            }
            case 1:
            {
                 // Indices 4 to 9 map to sums of 360 or more in InitAngle1 and InitAngle2, so
                 // every question at these levels needs at least two half-discs or eight pieces.
                 do
                    {
                        m_a = Random.Range(4, 10);
                    } while (m_a == m_b);
                    m_b = m_a;

                    m_listgraphnumber.Add(m_a);
                    break;
            }
            case 2:
            {
                do
                    {
                        m_a = Random.Range(0, 8);
                    } while (m_a == m_b);
                    m_b = m_a;

                    m_listgraphnumber.Add(m_a);
                    break;
            }
            case 3:
            {
                 do
                    {
                        m_a = Random.Range(4, 10);
                    } while (m_a == m_b);
                    m_b = m_a;

                    m_listgraphnumber.Add(m_a);
                    break;
            }
            case 4:
            {
                // Redraws all four values until they are pairwise distinct, so the four polygons
                // on screen never repeat. With ten choices, 10·9·8·7 / 10⁴ ≈ 0.5 of the attempts
                // succeed.
                do
                    {
                        m_a = Random.Range(0, 10);
                        m_b = Random.Range(0, 10);
                        m_c = Random.Range(0, 10);
                        m_d = Random.Range(0, 10);
                    } while (m_a == m_b || m_a == m_c || m_a == m_d || m_b == m_c || m_b == m_d || m_c == m_d);
                    m_listgraphnumber1.Add(m_a);
                    m_listgraphnumber1.Add(m_b);
                    m_listgraphnumber1.Add(m_c);
                    m_listgraphnumber1.Add(m_d);

                    break;
            }
            default:
                break;
        }
        // Runs at every level, so m_listanswer5 always holds one entry per question. It rejects a
        // repeat of the previous slot, and since m_previousAnswerIndex starts at 0, the first
        // question's slot is 1, 2 or 3.
        do
        {
            m_answerIndex = Random.Range(0, 4);
        } while (m_answerIndex == m_previousAnswerIndex);
        m_previousAnswerIndex = m_answerIndex;

        m_listanswer5.Add(m_answerIndex);
    }


    private void InitGraph1()
    {
        // Clones the current polygon and centres it above the answer area. As m_listgraph[0] it is
        // the object MoveAngle and MoveAngle1 animate.
        GameObject obj = GameObject.Instantiate(m_graph.transform.GetChild(m_listgraphnumber[m_currentTest]).gameObject);
        obj.transform.position = new Vector2(0, 2f);
        m_listgraph.Add(obj);
       
    }
    /// <summary>
    /// Clones the four level-4 polygons for this question and enables the collider on each one's
    /// clickable sprite. That sprite is child 0 for indices below 4 and one level deeper otherwise;
    /// InitAnswer5, MOveAngle2 and the GG handlers use the same split.
    /// </summary>
    private void InitGraph2()
    {
        GameObject obj1 = GameObject.Instantiate(m_graph.transform.GetChild(m_listgraphnumber1[m_currentTest * 4]).gameObject);
        if (m_listgraphnumber1[m_currentTest * 4] < 4)
        {
            obj1.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;
        }
        else
        {
            obj1.transform.GetChild(0).GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;
        }
        GameObject obj2 = GameObject.Instantiate(m_graph.transform.GetChild(m_listgraphnumber1[m_currentTest * 4+1]).gameObject);
        if (m_listgraphnumber1[m_currentTest * 4 + 1] < 4)
        {
            obj2.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;
        }
        else
        {
            obj2.transform.GetChild(0).GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;
        }
        GameObject obj3 = GameObject.Instantiate(m_graph.transform.GetChild(m_listgraphnumber1[m_currentTest * 4 + 2]).gameObject);
        if (m_listgraphnumber1[m_currentTest * 4 + 2] < 4)
        {
            obj3.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;
        }
        else
        {
            obj3.transform.GetChild(0).GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;
        }
        GameObject obj4 = GameObject.Instantiate(m_graph.transform.GetChild(m_listgraphnumber1[m_currentTest * 4 + 3]).gameObject);
        if (m_listgraphnumber1[m_currentTest * 4 + 3] < 4)
        {
            obj4.transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;
        }
        else
        {
            obj4.transform.GetChild(0).GetChild(0).GetComponent<PolygonCollider2D>().enabled = true;
        }
        
           
        
        m_listgraph.Add(obj1);
        m_listgraph.Add(obj2);
        m_listgraph.Add(obj3);
        m_listgraph.Add(obj4);
        // Lays the four clones in a row at half size. m_listgraph is emptied by NewTest, so i runs
        // 0 to 3 and gives x = -6, -2, 2, 6.
        for(int i=0;i<m_listgraph.Count;i++)
        {
            m_listgraph[i].transform.localScale = new Vector2(0.5f, 0.5f);
            m_listgraph[i].transform.position = new Vector2(-6 + 4 * i, 2f);
           
        }
        
    }

    /// <summary>
    /// Builds the row of five half-discs for levels 0 and 1, 3.1525 apart, so x runs from -6.22 to
    /// about 6.39. Each clone is named by its bare index, which the SS handlers parse as a count of
    /// half-discs, and its child 4 becomes the clickable SS piece.
    /// </summary>
    private void InitSemicircle()
    {
        float x = 3.1525f;
        for (int i=0;i<5;i++)
        {
            GameObject obj = GameObject.Instantiate(m_semicircle);
            obj.name = i + "";
            obj.transform.GetChild(4).name = "SS" + i + "";
            obj.transform.position = new Vector2(-6.22f + i * x, -3.95f);
            m_listsemicircle.Add(obj);
        }
        // Renames the four pieces of every half-disc S0 to S19 in row order and appends them to
        // m_listsector; for example, half-disc 2, piece 1 becomes S9.
        for (int j = 0; j < m_listsemicircle.Count; j++)
        {
            for (int i= 0; i < 4;i++)
            {
                m_listsemicircle[j].transform.GetChild(i).name = "S" + (j * 4 + i) + "";
                m_listsector.Add(m_listsemicircle[j].transform.GetChild(i).gameObject);
            }
        }
       
    }
    /// <summary>
    /// Clones the current polygon's target layout and anchors one sub-object on each half-disc it
    /// needs, setting m_currAngle to 180 times that number. It reads m_listsemicircle positions, so
    /// InitSemicircle must run first.
    /// </summary>
    private void InitAngle1()
    {
        int x = m_listgraphnumber[m_currentTest];
        GameObject obj = GameObject.Instantiate( m_angle.transform.GetChild(x).gameObject ) ;
        if (x < 4)
        {
            // Indices 0 to 3 have a single layout, anchored as a whole on half-disc 0.
            obj.transform.position = m_listsemicircle[0].transform.position;
            m_currAngle = 180;
        }
        else if (x > 3 && x < 8)
        {
            obj.transform.GetChild(0).transform.position = m_listsemicircle[0].transform.position;
            obj.transform.GetChild(1).transform.position = m_listsemicircle[1].transform.position;
            m_currAngle = 360;
        }
        else if(x==8)
        {
            obj.transform.GetChild(0).transform.position = m_listsemicircle[0].transform.position;
            obj.transform.GetChild(1).transform.position = m_listsemicircle[1].transform.position;
            obj.transform.GetChild(2).transform.position = m_listsemicircle[2].transform.position;
            m_currAngle = 540;
        }
        else if(x==9)
        {
            obj.transform.GetChild(0).transform.position = m_listsemicircle[0].transform.position;
            obj.transform.GetChild(1).transform.position = m_listsemicircle[1].transform.position;
            obj.transform.GetChild(2).transform.position = m_listsemicircle[2].transform.position;
            obj.transform.GetChild(3).transform.position = m_listsemicircle[3].transform.position;
            m_currAngle = 720;
        }
        m_listangle.Add(obj);
    }
    /// <summary>
    /// Circle-mode counterpart of InitAngle1. The first two 180-degree sub-objects share circle 0,
    /// and the second has its pieces mirrored by negating their local y scale. Index 8 puts a third
    /// sub-object on circle 1. Index 9 puts a third and fourth there, mirroring the fourth and
    /// turning its pieces to 90 degrees about z.
    /// </summary>
    private void InitAngle2()
    {
        int x = m_listgraphnumber[m_currentTest];
        GameObject obj = GameObject.Instantiate(m_angle.transform.GetChild(x).gameObject);
        if (x < 4)
        {
            obj.transform.position = m_listcircle[0].transform.position;
            m_currAngle = 180;
        }
        else if (x > 3 && x < 8)
        {
            obj.transform.GetChild(0).transform.position = m_listcircle[0].transform.position;
            obj.transform.GetChild(1).transform.position = m_listcircle[0].transform.position;
            for (int j = 0; j < obj.transform.GetChild(1).childCount; j++)
            {
                obj.transform.GetChild(1).GetChild(j).transform.localScale = new Vector3(obj.transform.GetChild(1).GetChild(j).transform.localScale.x, -obj.transform.GetChild(1).GetChild(j).transform.localScale.y, obj.transform.GetChild(1).GetChild(j).transform.localScale.z);
            }
            m_currAngle = 360;
        }
        else if (x == 8)
        {
            obj.transform.GetChild(0).transform.position = m_listcircle[0].transform.position;
            obj.transform.GetChild(1).transform.position = m_listcircle[0].transform.position;
            for (int j = 0; j < obj.transform.GetChild(1).childCount; j++)
            {
                obj.transform.GetChild(1).GetChild(j).transform.localScale = new Vector3(obj.transform.GetChild(1).GetChild(j).transform.localScale.x, -obj.transform.GetChild(1).GetChild(j).transform.localScale.y, obj.transform.GetChild(1).GetChild(j).transform.localScale.z);
            }
            obj.transform.GetChild(2).transform.position = m_listcircle[1].transform.position;
            m_currAngle = 540;
        }
        else if (x == 9)
        {
            obj.transform.GetChild(0).transform.position = m_listcircle[0].transform.position;
            obj.transform.GetChild(1).transform.position = m_listcircle[0].transform.position;
            for (int j = 0; j < obj.transform.GetChild(1).childCount; j++)
            {
                obj.transform.GetChild(1).GetChild(j).transform.localScale = new Vector3(obj.transform.GetChild(1).GetChild(j).transform.localScale.x, -obj.transform.GetChild(1).GetChild(j).transform.localScale.y, obj.transform.GetChild(1).GetChild(j).transform.localScale.z);
            }
            obj.transform.GetChild(2).transform.position = m_listcircle[1].transform.position;
            obj.transform.GetChild(3).transform.position = m_listcircle[1].transform.position;
            // Rotation is set as a world rotation, overwriting whatever rotation the piece had in
            // the template.
            for (int j = 0; j < obj.transform.GetChild(3).childCount; j++)
            {
                obj.transform.GetChild(3).GetChild(j).transform.localScale = new Vector3(obj.transform.GetChild(3).GetChild(j).transform.localScale.x, -obj.transform.GetChild(3).GetChild(j).transform.localScale.y, obj.transform.GetChild(3).GetChild(j).transform.localScale.z);
                obj.transform.GetChild(3).GetChild(j).transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
            }
            m_currAngle = 720;
        }
        m_listangle.Add(obj);
    }
    /// <summary>
    /// Builds three full circles for levels 2 and 3 at x = -4.22, 0.085 and 4.39. Their eight
    /// pieces are named CS0 to CS23 in order and appended to m_listsector. The handlers read CS
    /// piece k as (k+1) × 45 degrees; for example, CS11 is 540.
    /// </summary>
    private void InitCircle()
    {
        float x = 4.305f;
        for(int i=0;i<3;i++)
        {
            GameObject obj = GameObject.Instantiate(m_circle);
            obj.transform.position = new Vector2(-4.22f+i*x, -4.2f);
            m_listcircle.Add(obj);
        }
        for(int j=0;j<m_listcircle.Count;j++)
        {
            for (int i = 0; i < 8; i++)
            {
                m_listcircle[j].transform.GetChild(i).name = "CS" + (j * 8 + i) + "";
                m_listsector.Add(m_listcircle[j].transform.GetChild(i).gameObject);
            }
        }
    }
    /// <summary>
    /// Level 4: shows the angle sum of the polygon in slot m_listanswer5[m_currentTest] as lit
    /// 45-degree pieces on two circles. It reads m_listgraph, so it must run after InitGraph2.
    /// These circles go into m_listcircle but not into m_listsector.
    /// </summary>
    private void InitAnswer5()
    {
        int j = m_listanswer5[m_currentTest];
        // Instantiate appends a clone suffix to names, so only the first two characters are parsed
        // as the template index. The sum is then parsed from the name of a child at the same depth
        // split as InitGraph2.
        int k = int.Parse(m_listgraph[j].name.Substring(0, 2));
        int l = 0;
        int m = 0;
        if (k < 4)
        {
            l =int.Parse( m_listgraph[j].transform.GetChild(1).name);
        }
        else
        {
            l = int.Parse(m_listgraph[j].transform.GetChild(0).GetChild(1).name);
        }
        // Converts degrees to pieces: 180 gives 4, 360 gives 8, 540 gives 12. Up to 8 fit on the
        // first circle; beyond that the first is lit in full and the second gets the rest, so 540
        // lights 8 + 4.
        m = l / 45;
        if (m < 9)
        {
            GameObject obj1 = GameObject.Instantiate(m_circle);
            for (int i = 0; i < m; i++)
            {
                obj1.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
            }
            obj1.transform.position = new Vector2(-2.26f, -4.1f);
            GameObject obj2 = GameObject.Instantiate(m_circle);
            obj2.transform.position = new Vector2(2.26f, -4.1f);
            
            m_listcircle.Add(obj1);
            m_listcircle.Add(obj2);

        }
        else
        {
            GameObject obj1 = GameObject.Instantiate(m_circle);
            for (int i = 0; i < 8;i++)
            {
                obj1.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
            }
            GameObject obj2 = GameObject.Instantiate(m_circle);
            for(int i=8;i<m;i++)
            {
                obj2.transform.GetChild(i-8).GetComponent<SpriteRenderer>().enabled = true;
            }

            obj1.transform.position = new Vector2(-2.26f, -4.1f);
            obj2.transform.position = new Vector2(2.26f, -4.1f);
            m_listcircle.Add(obj1);
            m_listcircle.Add(obj2);
        }

    }
    /// <summary>
    /// Rebuilds the whole scene for m_currentTest. Backgrounds go to fixed positions, templates are
    /// parked at (100,100) off screen, and then the level's answer area and polygons are built.
    /// Start and NewTest call it, and NewTest first destroys the previous build.
    /// </summary>
    protected override void BuildSectionUI()
    {
         p_player.transform.position = new Vector2(-9, -3.65f);
         m_bj = Instantiate(m_bjPrefabs, new Vector2(0, 0), Quaternion.identity);

        m_bjbd = Instantiate(m_bjbdPrefabs, new Vector2(0f, 5.59f), Quaternion.identity);

        m_pendant = Instantiate(m_pendantPrefabs, new Vector2(0, 0), Quaternion.identity);

        m_number = Instantiate(m_numberPrefabs, new Vector2(100, 100f), Quaternion.identity);

        m_tree = Instantiate(m_treePrefabs, new Vector2(0, -5f), Quaternion.identity);

        m_graph = Instantiate(m_graphPrefabs, new Vector2(100, 100), Quaternion.identity);

        m_angle = Instantiate(m_anglePrefabs, new Vector2(100, 100), Quaternion.identity);

        m_semicircle = Instantiate(m_semicirclePrefabs, new Vector2(100, 100), Quaternion.identity);

        m_circle = Instantiate(m_circlePrefabs, new Vector2(100, 100), Quaternion.identity);

        m_empty = Instantiate(m_emptyPrefabs, new Vector2(100, 100), Quaternion.identity);

        m_text = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.identity);

        m_formula = Instantiate(m_formulaPrefabs, new Vector2(100, 100), Quaternion.identity);

        if (m_currentLevel == 0 || m_currentLevel == 1)//选择半圆盘 下表为0
        {  
            // Each answer area must exist before its InitAngle method reads its positions; the
            // same holds for InitCircle before InitAngle2.
            InitSemicircle();
            InitAngle1();
        }
        else  if(m_currentLevel == 2 || m_currentLevel == 3)
        {
            InitCircle();
            InitAngle2();
        }
        if (m_currentLevel < 4)
        {
            InitGraph1();
        }
        else if (m_currentLevel == 4)
        {
            InitGraph2();

            // Level 4 hides the pendant and builds the answer circles, then turns off their piece
            // colliders so that only the four polygons take clicks.
            m_pendant.transform.position = new Vector2(100f, 100f);
            InitAnswer5();
                for(int i=0;i<m_listcircle.Count;i++)
                {
                    for(int j=0;j<8;j++)
                    {
                        m_listcircle[i].transform.GetChild(j).GetComponent<PolygonCollider2D>().enabled = false;
                    }
                }
        }
    }
    /// <summary>
    /// Marks the question wrong and rebuilds it from its stored data; m_currentTest does not
    /// change.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }
    /// <summary>
    /// Touch path. A press previews the choice, a release on the same object commits it, and
    /// leaving that object cancels the preview. The first two characters of the sender's name
    /// select the kind: SS half-disc, CS circle piece, GG level-4 polygon. m_obj2 remembers the
    /// pressed object, so a release anywhere else does nothing.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        // The confirm button does not replace the remembered object.
        if (sender != p_iOSConfirmButton)
        {
            m_obj = sender;
        }
       

        string str = sender.name.Substring(0, 2);
        if (str == "SS")
        {

            if (eventString.Equals("down"))
            {
                m_enter = true;
                m_obj = sender;

                m_number.transform.position = new Vector2(m_obj.transform.position.x, m_obj.transform.position.y+1.49f);
                // The parent name is the half-disc index set in InitSemicircle. Pressing the SS
                // piece of half-disc 2 shows (2 + 1) × 180 = 540 and highlights half-discs 0 to 2.
                m_number.transform.GetChild(1).GetComponent<TextMesh>().text = ((int.Parse(m_obj.transform.parent.name) + 1) * 180) + "";

                int j = int.Parse(m_obj.transform.parent.name) + 1;
                for (int i = 0; i < j; i++)
                {
                    m_listsemicircle[i].transform.GetChild(4).GetComponent<SpriteRenderer>().color = new Color32(252, 220, 122, 255);
                }

                m_obj2 = m_obj;
            }

            if (eventString.Equals("up"))
            {
                // Commits only if the release lands on the pressed object. m_duringAnimation is
                // set before the coroutine starts, so MouseActions ignores input until NewTest.
                if (sender == m_obj2)
                {
                    m_duringAnimation = true;
                    int j = int.Parse(m_obj2.transform.parent.name) + 1;
                    for (int i = 0; i < j; i++)
                    {
                        m_listsemicircle[i].transform.GetChild(4).GetComponent<SpriteRenderer>().color = new Color32(252, 220, 122, 255);
                    }
                    
                    StartCoroutine(MoveAngle(m_obj2));
                    m_number.transform.position = new Vector2(100f, 100f);
                }
            }
            if (eventString.Equals("exit"))
            {
                // Cancels only for the pressed object: it hides the label, whitens every
                // half-disc, and forgets m_obj2 so that a later release cannot commit.
                if (sender == m_obj2)
                {
                    m_enter = false;
                    m_number.transform.position = new Vector2(100f, 100f);
                    for (int j = 0; j < m_listsemicircle.Count; j++)
                    {
                        m_listsemicircle[j].transform.GetChild(4).GetComponent<SpriteRenderer>().color = new Color32((byte)255, (byte)255, (byte)255, (byte)255);
                    }
                    m_obj2 = null;
                }
            }
        }
        if (str == "CS")
        {
            if (eventString.Equals("down"))
            {
                m_enter1 = true;

                m_obj = sender;

                // The number after CS plus one is the count of pieces, lit in global order across
                // circles; CS10 lights 11 pieces and shows 11 × 45 = 495.
                int j = int.Parse(m_obj.name.Substring(2, m_obj.name.Length - 2)) + 1;
                for (int i = 0; i < j; i++)
                {
                    m_listsector[i].GetComponent<SpriteRenderer>().enabled = true;
                }


                m_number.transform.position = new Vector2(m_obj.transform.position.x, m_obj.transform.position.y + 1.45f);
                m_number.transform.GetChild(1).GetComponent<TextMesh>().text = (j * 45) + "";


                

                m_obj2 = m_obj;
            }

            if (eventString.Equals("up"))
            {
                if (sender == m_obj2)
                {
                    m_duringAnimation = true;
                    
                    m_number.transform.position = new Vector2(100f, 100f);
                    int j = int.Parse(m_obj2.name.Substring(2, m_obj2.name.Length - 2)) + 1;
                    for (int i = 0; i < j; i++)
                    {
                        m_listsector[i].GetComponent<SpriteRenderer>().enabled = true;
                    }


                    StartCoroutine(MoveAngle1(m_obj2));
                }
            }

            if (eventString.Equals("exit"))
            {
                // Turns off every piece sprite, clearing the preview.
                if (sender == m_obj2)
                {
                    m_enter1 = false;
                    m_number.transform.position = new Vector2(100f, 100f);
                    for (int i = 0; i < m_listsector.Count; i++)
                    {
                        m_listsector[i].GetComponent<SpriteRenderer>().enabled = false;
                    }
                    m_obj2 = null;
                }
            }
        }
        if (str == "GG")
        {
            if (eventString.Equals("down"))
            {
                m_enter2 = true;

                m_obj = sender;
                // Tints the pressed polygon's sprite as the preview.
                m_obj.GetComponent<SpriteRenderer>().color = new Color32((byte)113, (byte)130, (byte)178, (byte)255);
                m_obj2 = m_obj;
            }

            if (eventString.Equals("up"))
            {
                if (sender == m_obj2)
                {
                    m_duringAnimation = true;
                    m_obj2.GetComponent<SpriteRenderer>().color = new Color32((byte)255, (byte)255, (byte)255, (byte)255);
                    // Starts the level-4 check, then disables every polygon's collider so that no
                    // second polygon can be picked during it.
                    StartCoroutine(MOveAngle2(m_obj2));
                    for (int i = 0; i < m_listgraph.Count; i++)
                    {
                        // Each polygon's index, parsed from its clone name, decides whether its
                        // collider sits at child 0 or one level deeper.
                        int j = int.Parse(m_listgraph[i].name.Substring(0, 2));
                        if (j < 4)
                        {
                            m_listgraph[i].transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = false;
                        }
                        else
                        {
                            m_listgraph[i].transform.GetChild(0).GetChild(0).GetComponent<PolygonCollider2D>().enabled = false;
                        }
                    }
                }
            }
            if (eventString.Equals("exit"))
            {
                if (sender == m_obj2)
                {
                    m_enter2 = false;
                    // Re-tints the sender; the loop below then resets every polygon's clickable
                    // sprite to white.
                    m_obj.GetComponent<SpriteRenderer>().color = new Color32((byte)113, (byte)130, (byte)178, (byte)255);
                    
                    for (int i = 0; i < m_listgraph.Count; i++)
                    {
                        int j = int.Parse(m_listgraph[i].name.Substring(0, 2));
                        if (j < 4)
                        {
                            m_listgraph[i].transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color32((byte)255, (byte)255, (byte)255, (byte)255);
                        }
                        else
                        {
                            m_listgraph[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color = new Color32((byte)255, (byte)255, (byte)255, (byte)255);
                        }
                    }
                    m_obj2 = null;
                }
            }
        }

        
    }
    /// <summary>
    /// Entry point for pointer events. It returns at once while an animation runs, passes the event
    /// to the base class, and stops if that leaves p_blocked set. The redo button rebuilds the
    /// question. Other events go to the touch handler on tablets and to the hover handler below on
    /// other devices.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }     

        if (sender == p_redo && eventString.Equals("down"))
        {
            if (!m_duringAnimation)
            {
                RedoCurrentTest();
                ChangeiOSConfirmButton(false);
            }
        }
        // Objects under the inherited status bar are left to the base handler.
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
            // Mouse path: hovering previews, pressing commits at once, and leaving clears the
            // preview whichever object is left.
            string str = sender.name.Substring(0, 2);
            if (str == "SS")
            {

                if (eventString.Equals("enter"))
                {
                    m_obj = sender;

                    m_number.transform.position = new Vector2(m_obj.transform.position.x, m_obj.transform.position.y + 1.49f);
                    // Same count as the touch path: half-disc index plus one, times 180.
                    m_number.transform.GetChild(1).GetComponent<TextMesh>().text = ((int.Parse(m_obj.transform.parent.name) + 1) * 180) + "";

                    int j = int.Parse(m_obj.transform.parent.name) + 1;
                    for (int i = 0; i < j; i++)
                    {
                        m_listsemicircle[i].transform.GetChild(4).GetComponent<SpriteRenderer>().color = new Color32(252, 220, 122, 255);
                    }

                    m_obj2 = m_obj;

                }
                if (eventString.Equals("down"))
                {
                    // A press commits without a prior hover, because m_obj2 is taken from the
                    // sender directly.
                    m_duringAnimation = true;
                    m_obj2 = sender;

                    int j = int.Parse(m_obj2.transform.parent.name) + 1;
                    for (int i = 0; i < j; i++)
                    {
                        m_listsemicircle[i].transform.GetChild(4).GetComponent<SpriteRenderer>().color = new Color32(252, 220, 122, 255);
                    }


                    StartCoroutine(MoveAngle(m_obj2));
                    m_number.transform.position = new Vector2(100f, 100f);
                }
                if (eventString.Equals("exit"))
                {
                        // Hides the label and whitens all half-discs without checking which object
                        // was left.
                        m_number.transform.position = new Vector2(100f, 100f);
                        for (int i = 0; i < m_listsemicircle.Count; i++)
                        {
                            m_listsemicircle[i].transform.GetChild(4).GetComponent<SpriteRenderer>().color = new Color32((byte)255, (byte)255, (byte)255, (byte)255);
                            
                        }
                    
                }
            }
            if (str == "CS")
            {
                if (eventString.Equals("enter"))
                {
                    m_obj = sender;



                    int j = int.Parse(m_obj.name.Substring(2, m_obj.name.Length - 2)) + 1;
                    for (int i = 0; i < j; i++)
                    {
                        m_listsector[i].GetComponent<SpriteRenderer>().enabled = true;
                    }


                    m_number.transform.position = new Vector2(m_obj.transform.position.x, m_obj.transform.position.y + 1.45f);
                    // The label shows pieces × 45; hovering CS3 shows 180.
                    m_number.transform.GetChild(1).GetComponent<TextMesh>().text = (j * 45) + "";

                    m_obj2 = m_obj;

                }
                if (eventString.Equals("down"))
                {
                    m_duringAnimation = true;
                    // Hides the label before the result animation starts.
                    m_number.transform.position = new Vector2(100f, 100f);
                    m_obj2 = sender;

                    int j = int.Parse(m_obj2.name.Substring(2, m_obj2.name.Length - 2)) + 1;
                    for (int i = 0; i < j; i++)
                    {
                        m_listsector[i].GetComponent<SpriteRenderer>().enabled = true;
                    }


                    StartCoroutine(MoveAngle1(m_obj2));
                }

                if (eventString.Equals("exit"))
                {
                       m_number.transform.position = new Vector2(100f, 100f);
                        // Turns every piece sprite off, including those lit by the preview.
                        for (int i = 0; i < m_listsector.Count; i++)
                        {
                            m_listsector[i].GetComponent<SpriteRenderer>().enabled = false;
                        }
                    
                }
            }
            if (str == "GG")
            {

                if (eventString.Equals("enter"))
                {
                    m_obj = sender;

                    m_obj.GetComponent<SpriteRenderer>().color = new Color32((byte)113, (byte)130, (byte)178, (byte)255);

                    m_obj2 = m_obj;
                }
                if (eventString.Equals("down"))
                {
                    m_duringAnimation = true;
                    m_obj2 = sender;
                    // The tint from hovering is removed before the polygon starts moving.
                    m_obj2.GetComponent<SpriteRenderer>().color = new Color32((byte)255, (byte)255, (byte)255, (byte)255);
                    StartCoroutine(MOveAngle2(m_obj2));
                    // Disables every polygon's collider so that the check runs on one choice only.
                    for(int i=0;i<m_listgraph.Count;i++)
                    {
                        int j = int.Parse(m_listgraph[i].name.Substring(0, 2));
                        if(j<4)
                        {
                            m_listgraph[i].transform.GetChild(0).GetComponent<PolygonCollider2D>().enabled = false;
                        }
                        else
                        {
                            m_listgraph[i].transform.GetChild(0).GetChild(0).GetComponent<PolygonCollider2D>().enabled = false;
                        }
                    }
                    
                }
                if (eventString.Equals("exit"))
                {
                        // Re-tints the last hovered polygon, then resets every polygon's clickable
                        // sprite to white.
                        m_obj.GetComponent<SpriteRenderer>().color = new Color32((byte)113, (byte)130, (byte)178, (byte)255);
                    for (int i = 0; i < m_listgraph.Count; i++)
                    {
                        int j = int.Parse(m_listgraph[i].name.Substring(0, 2));
                        if (j < 4)
                        {
                            m_listgraph[i].transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color32((byte)255, (byte)255, (byte)255, (byte)255);
                        }
                        else
                        {
                            m_listgraph[i].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color = new Color32((byte)255, (byte)255, (byte)255, (byte)255);
                        }
                    }
                   
                }
            }



        }

    }

    /// <summary>
    /// Level 4: builds the target layout for the polygon the player clicked, on the answer circles
    /// from InitAnswer5, and sets m_currAngle to that polygon's sum. The sum comes from the name of
    /// the clicked sprite's sibling at index 1. For 180 the polygon is the sprite's parent,
    /// otherwise its grandparent. Any other value adds no layout, leaving m_listangle empty.
    /// </summary>
    private void InitAngle3(GameObject obj)
    {
        int x = 0;
        int y = 0;
        x = int.Parse(obj.transform.parent.GetChild(1).name);
        if (x == 180)
        {
            y = int.Parse(obj.transform.parent.name.Substring(0,2));
            GameObject obj1 = GameObject.Instantiate(m_angle.transform.GetChild(y).gameObject);

            obj1.transform.position = m_listcircle[0].transform.position;
            m_currAngle = 180;
            m_listangle.Add(obj1);
        }

        
        else if (x == 360)
        {
            // Layouts follow InitAngle2: circle 0 holds the first two sub-objects, with the second
            // mirrored, and circle 1 holds the rest.
            y = int.Parse(obj.transform.parent.parent.name.Substring(0, 2));
            GameObject obj2 = GameObject.Instantiate(m_angle.transform.GetChild(y).gameObject);

            obj2.transform.GetChild(0).transform.position = m_listcircle[0].transform.position;
            obj2.transform.GetChild(1).transform.position = m_listcircle[0].transform.position;
            for (int j = 0; j < obj2.transform.GetChild(1).childCount; j++)
            {
                obj2.transform.GetChild(1).GetChild(j).transform.localScale = new Vector3(obj2.transform.GetChild(1).GetChild(j).transform.localScale.x, -obj2.transform.GetChild(1).GetChild(j).transform.localScale.y, obj2.transform.GetChild(1).GetChild(j).transform.localScale.z);
            }
            m_currAngle = 360;
            m_listangle.Add(obj2);
        }

        else if (x == 540)
        {
            y = int.Parse(obj.transform.parent.parent.name.Substring(0, 2));
            GameObject obj3 = GameObject.Instantiate(m_angle.transform.GetChild(y).gameObject);

            obj3.transform.GetChild(0).transform.position = m_listcircle[0].transform.position;
            obj3.transform.GetChild(1).transform.position = m_listcircle[0].transform.position;
            for (int j = 0; j < obj3.transform.GetChild(1).childCount; j++)
            {
                obj3.transform.GetChild(1).GetChild(j).transform.localScale = new Vector3(obj3.transform.GetChild(1).GetChild(j).transform.localScale.x, -obj3.transform.GetChild(1).GetChild(j).transform.localScale.y, obj3.transform.GetChild(1).GetChild(j).transform.localScale.z);
            }
            obj3.transform.GetChild(2).transform.position = m_listcircle[1].transform.position;
            m_currAngle = 540;
            m_listangle.Add(obj3);
        }
        else if (x == 720)
        {
            y = int.Parse(obj.transform.parent.parent.name.Substring(0, 2));
            GameObject obj4 = GameObject.Instantiate(m_angle.transform.GetChild(y).gameObject);

            obj4.transform.GetChild(0).transform.position = m_listcircle[0].transform.position;
            obj4.transform.GetChild(1).transform.position = m_listcircle[0].transform.position;
            for (int j = 0; j < obj4.transform.GetChild(1).childCount; j++)
            {
                obj4.transform.GetChild(1).GetChild(j).transform.localScale = new Vector3(obj4.transform.GetChild(1).GetChild(j).transform.localScale.x, -obj4.transform.GetChild(1).GetChild(j).transform.localScale.y, obj4.transform.GetChild(1).GetChild(j).transform.localScale.z);
            }
            obj4.transform.GetChild(2).transform.position = m_listcircle[1].transform.position;
            obj4.transform.GetChild(3).transform.position = m_listcircle[1].transform.position;
            for (int j = 0; j < obj4.transform.GetChild(3).childCount; j++)
            {
                obj4.transform.GetChild(3).GetChild(j).transform.localScale = new Vector3(obj4.transform.GetChild(3).GetChild(j).transform.localScale.x, -obj4.transform.GetChild(3).GetChild(j).transform.localScale.y, obj4.transform.GetChild(3).GetChild(j).transform.localScale.z);
                obj4.transform.GetChild(3).GetChild(j).transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
            }
            m_currAngle = 720;
            m_listangle.Add(obj4);
        }
    }

    /// <summary>
    /// Half-disc result animation. The SS suffix plus one is the number of half-discs chosen; SS1
    /// gives 2 and 360 degrees. The polygon's children from index 1 onward fly over 1 s onto the
    /// matching sub-objects of m_listangle[0], then child 0 is shown again before the chosen sum is
    /// compared with m_currAngle.
    /// </summary>
    IEnumerator MoveAngle(GameObject gameobj)
    {
        int md = int.Parse(gameobj.name.Substring(2, gameobj.name.Length - 2)) + 1;
        int mousedown = md * 180;
        // Parks the half-discs that were not chosen; md = 2 parks half-discs 2, 3 and 4.
        for (int i = md; i < m_listsemicircle.Count; i++)
        {
            m_listsemicircle[i].transform.position = new Vector2(100f, 100f);
        }
        yield return new WaitForSeconds(0.1f);

        // Indices 0 to 3 keep their pieces directly under the polygon. Higher indices group them
        // one level down and first need every child activated and child 0 hidden.
        int b = int.Parse(m_listgraph[0].name.Substring(0, 2));
        if (b < 4)
        {
            yield return new WaitForSeconds(0.3f);//轻触屏幕后距魔法出现的时间
        }
        else
        {
            for(int i=0;i<m_listgraph[0].transform.childCount;i++)
            {
                m_listgraph[0].transform.GetChild(i).gameObject.SetActive(true);
            }
            m_listgraph[0].transform.GetChild(0).gameObject.SetActive(false);
            yield return new WaitForSeconds(0.3f);//轻触屏幕后距魔法出现的时间
        }

        
        yield return new WaitForSeconds(0.1f);
        
        if (b<4)
        {

            // Piece i goes to angle child i − 1, matching position, rotation and scale over the
            // same second.
            for (int i = 1; i < m_listgraph[0].transform.childCount; i++)
            {

                iTween.MoveTo(m_listgraph[0].transform.GetChild(i).gameObject, iTween.Hash(
                  "x", m_listangle[0].transform.GetChild(i-1).transform.position.x,
                  "y", m_listangle[0].transform.GetChild(i-1).transform.position.y,
                  "time", 1.0f,
                  "easetype", iTween.EaseType.linear));
                iTween.RotateTo(m_listgraph[0].transform.GetChild(i).gameObject, iTween.Hash(
                   "x", m_listangle[0].transform.GetChild(i-1).transform.localEulerAngles.x,
                   "y", m_listangle[0].transform.GetChild(i-1).transform.localEulerAngles.y,
                   "z", m_listangle[0].transform.GetChild(i-1).transform.localEulerAngles.z,
                   "time", 1.0f,
                   "easetype", iTween.EaseType.linear));
                iTween.ScaleTo(m_listgraph[0].transform.GetChild(i).gameObject, iTween.Hash(
                              "x", m_listangle[0].transform.GetChild(i-1).transform.localScale.x,
                              "y", m_listangle[0].transform.GetChild(i-1).transform.localScale.y,
                              "z", m_listangle[0].transform.GetChild(i-1).transform.localScale.z,
                              "time", 1.0f,
                              "easetype", iTween.EaseType.linear));

               
               
            }
            // 1.3 s covers the 1 s tweens before the pieces are hidden and child 0 returns.
            yield return new WaitForSeconds(1.3f);//两个动画间隔时间
            for (int i = 1; i < m_listgraph[0].transform.childCount; i++)
            {
                m_listgraph[0].transform.GetChild(i).gameObject.SetActive(false);
                
            }
            m_listgraph[0].transform.GetChild(0).gameObject.SetActive(true);

            // Correct: every SS collider is turned off before reporting, so no further choice can
            // be made.
            if (mousedown == m_currAngle)
            {
                for (int i = 0; i < m_listsemicircle.Count; i++)
                {
                    m_listsemicircle[i].transform.GetChild(4).GetComponent<PolygonCollider2D>().enabled = false;
                }
                PassTrouble();
            }
            else
            {
                // Wrong: the chosen half-discs turn red and are fully shown, then slide 3 right
                // and 1.5 down before the beacon is placed and the failure is reported.
                for(int i=0;i<md;i++)
                {
                    for(int j=0;j<5;j++)
                    {
                        m_listsemicircle[i].transform.GetChild(j).GetComponent<SpriteRenderer>().color = new Color32(238, 83, 83, 255);
                        m_listsemicircle[i].transform.GetChild(j).GetComponent<SpriteRenderer>().enabled = true;
                    }
                    
                }
                yield return new WaitForSeconds(0.5f);
                for (int i = 0; i < md; i++)
                {
                    iTween.MoveTo(m_listsemicircle[i].gameObject, iTween.Hash(
                        "x", m_listsemicircle[i].transform.position.x+3f,
                        "y", m_listsemicircle[i].transform.position.y-1.5f,
                        "time", 0.5f,
                        "easetype", iTween.EaseType.linear));
                }
                yield return new WaitForSeconds(1f);
                p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);
                p_beaconMiddle.transform.position = new Vector2(-4.53f, 0f);
                Failing();
            }

        }
        else
       {

           // Grouped pieces: group i moves its children from index 1 onward onto the matching
           // children of angle child i − 1, with 0.7 s between groups.
           for (int i = 1; i < m_listgraph[0].transform.childCount; i++)
           {
               for(int j=1;j<m_listgraph[0].transform.GetChild(i).childCount;j++)
               {
               iTween.MoveTo(m_listgraph[0].transform.GetChild(i).GetChild(j).gameObject, iTween.Hash(
                 "x", m_listangle[0].transform.GetChild(i - 1).GetChild(j-1).transform.position.x,
                 "y", m_listangle[0].transform.GetChild(i - 1).GetChild(j-1).transform.position.y,
                 "time", 1.0f,
                 "easetype", iTween.EaseType.linear));
               iTween.RotateTo(m_listgraph[0].transform.GetChild(i).GetChild(j).gameObject, iTween.Hash(
                  "x", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.localEulerAngles.x,
                  "y", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.localEulerAngles.y,
                  "z", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.localEulerAngles.z,
                  "time", 1.0f,
                  "easetype", iTween.EaseType.linear));
               iTween.ScaleTo(m_listgraph[0].transform.GetChild(i).GetChild(j).gameObject, iTween.Hash(
                             "x", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.localScale.x,
                             "y", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.localScale.y,
                             "z", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.localScale.z,
                             "time", 1.0f,
                             "easetype", iTween.EaseType.linear));
               }
               yield return new WaitForSeconds(0.7f);
               


           }
           // The extra wait grows with the number of groups; three children give 2 × 0.5 + 1.1 =
           // 2.1 s.
           yield return new WaitForSeconds((m_listgraph[0].transform.childCount-1)*0.5f+1.1f);//两个动画间隔时间
           for (int i = 1; i < m_listgraph[0].transform.childCount; i++)
           {
               m_listgraph[0].transform.GetChild(i).gameObject.SetActive(false);

           }
           m_listgraph[0].transform.GetChild(0).gameObject.SetActive(true);


           if (mousedown == m_currAngle)
           {
               for (int i = 0; i < m_listsemicircle.Count; i++)
               {
                   m_listsemicircle[i].transform.GetChild(4).GetComponent<PolygonCollider2D>().enabled = false;
               }
               PassTrouble();
           }
           else
           {
               for (int i = 0; i < md; i++)
               {
                   for (int j = 0; j < 5; j++)
                   {
                       m_listsemicircle[i].transform.GetChild(j).GetComponent<SpriteRenderer>().color = new Color32(238, 83, 83, 255);
                       m_listsemicircle[i].transform.GetChild(j).GetComponent<SpriteRenderer>().enabled = true;
                   }

               }
               yield return new WaitForSeconds(0.5f);
               for (int i = 0; i < md; i++)
               {
                   iTween.MoveTo(m_listsemicircle[i].gameObject, iTween.Hash(
                       "x", m_listsemicircle[i].transform.position.x+3f,
                       "y", m_listsemicircle[i].transform.position.y-1.5f,
                       "time", 0.5f,
                       "easetype", iTween.EaseType.linear));
               }
               yield return new WaitForSeconds(1f);
               p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);
               p_beaconMiddle.transform.position = new Vector2(-4.53f, 0f);
               Failing();
           }
       }
        

        
    }
    /// <summary>
    /// Circle-mode counterpart of MoveAngle. The CS suffix plus one counts 45-degree pieces, so CS7
    /// gives 8 pieces and 360. No circle is parked, and the polygon animation and timing match
    /// MoveAngle.
    /// </summary>
    IEnumerator MoveAngle1(GameObject gameobj)
    {
        int md = int.Parse(gameobj.name.Substring(2, gameobj.name.Length - 2)) + 1;
        int mousedown = md * 45;
        

        yield return new WaitForSeconds(0.1f);

        int b = int.Parse(m_listgraph[0].name.Substring(0, 2));
        if (b < 4)
        {
            yield return new WaitForSeconds(0.3f);//轻触屏幕后距魔法出现的时间
        }
        else
        {
            for(int i=0;i<m_listgraph[0].transform.childCount;i++)
            {
                m_listgraph[0].transform.GetChild(i).gameObject.SetActive(true);
            }
            m_listgraph[0].transform.GetChild(0).gameObject.SetActive(false);
            yield return new WaitForSeconds(0.3f);//轻触屏幕后距魔法出现的时间
        }

        yield return new WaitForSeconds(0.1f);
        if (b < 4)
        {

            for (int i = 1; i < m_listgraph[0].transform.childCount; i++)
            {

                iTween.MoveTo(m_listgraph[0].transform.GetChild(i).gameObject, iTween.Hash(
                  "x", m_listangle[0].transform.GetChild(i - 1).transform.position.x,
                  "y", m_listangle[0].transform.GetChild(i - 1).transform.position.y,
                  "time", 1.0f,
                  "easetype", iTween.EaseType.linear));
                iTween.RotateTo(m_listgraph[0].transform.GetChild(i).gameObject, iTween.Hash(
                   "x", m_listangle[0].transform.GetChild(i - 1).transform.localEulerAngles.x,
                   "y", m_listangle[0].transform.GetChild(i - 1).transform.localEulerAngles.y,
                   "z", m_listangle[0].transform.GetChild(i - 1).transform.localEulerAngles.z,
                   "time", 1.0f,
                   "easetype", iTween.EaseType.linear));
                iTween.ScaleTo(m_listgraph[0].transform.GetChild(i).gameObject, iTween.Hash(
                              "x", m_listangle[0].transform.GetChild(i - 1).transform.localScale.x,
                              "y", m_listangle[0].transform.GetChild(i - 1).transform.localScale.y,
                              "z", m_listangle[0].transform.GetChild(i - 1).transform.localScale.z,
                              "time", 1.0f,
                              "easetype", iTween.EaseType.linear));



            }
            yield return new WaitForSeconds(1.3f);//两个动画间隔时间
            for (int i = 1; i < m_listgraph[0].transform.childCount; i++)
            {
                m_listgraph[0].transform.GetChild(i).gameObject.SetActive(false);

            }
            m_listgraph[0].transform.GetChild(0).gameObject.SetActive(true);
            // Correct: piece colliders go off and the circles rise to y = -2.55; iTween keeps x
            // because only y is given.
            if (mousedown == m_currAngle)
            {
                for (int i = 0; i < m_listsector.Count; i++)
                {
                    m_listsector[i].GetComponent<PolygonCollider2D>().enabled = false;
                }
                for (int i = 0; i < m_listcircle.Count; i++)
                {
                    iTween.MoveTo(m_listcircle[i].gameObject, iTween.Hash(
                        "y", -2.55f,
                        "time", 0.4f,
                        "easetype", iTween.EaseType.linear));
                }
                yield return new WaitForSeconds(0.5f);
                // Checked before PassTrouble because Finish increments m_currentTest. On level 3
                // the sixth question (index 5) starts the formula sequence, which runs alongside
                // the pass report.
                if (m_currentLevel == 3 && m_currentTest == m_maxTest - 1)
                {
                    StartCoroutine(Moveformula());
                   
                }
                yield return new WaitForSeconds(0.1f);
                for (int i = 0; i < m_listsector.Count; i++)
                {
                    m_listsector[i].GetComponent<PolygonCollider2D>().enabled = false;
                }
                    PassTrouble();
               
               
            }
            else
            {
                // Wrong: only the chosen pieces turn red, and the beacon sits at x = -5.58 instead
                // of the half-disc mode's -4.53.
                for (int i = 0; i < md; i++)
                {
                    m_listsector[i].GetComponent<SpriteRenderer>().color = new Color32(238, 83, 83, 255);
                    
                }
                yield return new WaitForSeconds(1f);
                p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);
                p_beaconMiddle.transform.position = new Vector2(-5.58f, 0f);
                for (int i = 0; i < m_listsector.Count; i++)
                {
                    m_listsector[i].GetComponent<PolygonCollider2D>().enabled = false;
                }
                Failing();
            }

        }
        else
        {

            for (int i = 1; i < m_listgraph[0].transform.childCount; i++)
            {
                for (int j = 1; j < m_listgraph[0].transform.GetChild(i).childCount; j++)
                {
                    iTween.MoveTo(m_listgraph[0].transform.GetChild(i).GetChild(j).gameObject, iTween.Hash(
                      "x", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.position.x,
                      "y", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.position.y,
                      "time", 1.0f,
                      "easetype", iTween.EaseType.linear));
                    iTween.RotateTo(m_listgraph[0].transform.GetChild(i).GetChild(j).gameObject, iTween.Hash(
                       "x", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.localEulerAngles.x,
                       "y", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.localEulerAngles.y,
                       "z", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.localEulerAngles.z,
                       "time", 1.0f,
                       "easetype", iTween.EaseType.linear));
                    iTween.ScaleTo(m_listgraph[0].transform.GetChild(i).GetChild(j).gameObject, iTween.Hash(
                                  "x", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.localScale.x,
                                  "y", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.localScale.y,
                                  "z", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.localScale.z,
                                  "time", 1.0f,
                                  "easetype", iTween.EaseType.linear));
                }
                yield return new WaitForSeconds(0.7f);



            }
            // Same timing rule as MoveAngle, for example 2.1 s for three children.
            yield return new WaitForSeconds((m_listgraph[0].transform.childCount - 1) * 0.5f + 1.1f);//两个动画间隔时间
            for (int i = 1; i < m_listgraph[0].transform.childCount; i++)
            {
                m_listgraph[0].transform.GetChild(i).gameObject.SetActive(false);

            }
            m_listgraph[0].transform.GetChild(0).gameObject.SetActive(true);
            if (mousedown == m_currAngle)
            {
                for (int i = 0; i < m_listcircle.Count; i++)
                {
                    iTween.MoveTo(m_listcircle[i].gameObject, iTween.Hash(
                        "y", -2.55f,
                        "time", 0.4f,
                        "easetype", iTween.EaseType.linear));
                }
                yield return new WaitForSeconds(0.5f);
                if (m_currentLevel == 3 && m_currentTest == m_maxTest - 1)
                {
                    StartCoroutine(Moveformula());
                }
                yield return new WaitForSeconds(0.1f);
                for (int i = 0; i < m_listsector.Count; i++)
                {
                    m_listsector[i].GetComponent<PolygonCollider2D>().enabled = false;
                }
                PassTrouble();
            }
            else
            {
                for (int i = 0; i < md; i++)
                {
                    m_listsector[i].GetComponent<SpriteRenderer>().color = new Color32(238, 83, 83, 255);
                    
                }
                yield return new WaitForSeconds(1f);
                p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);
                p_beaconMiddle.transform.position = new Vector2(-5.58f, 0f);
                for (int i = 0; i < m_listsector.Count; i++)
                {
                    m_listsector[i].GetComponent<PolygonCollider2D>().enabled = false;
                }
                Failing();
            }
        }



    }

    /// <summary>
    /// Level-4 check. The expected sum z is read from the polygon in the answer slot. The clicked
    /// polygon's root is put at the clicked sprite's position while all others are parked off
    /// screen. InitAngle3 then sets m_currAngle from the clicked polygon, and after its pieces fly
    /// onto that layout the two sums are compared.
    /// </summary>
    IEnumerator MOveAngle2(GameObject gameobj)
    {
        Vector2 vec = gameobj.transform.position;


        int x = m_listanswer5[m_currentTest];
        int y = int.Parse(m_listgraph[x].name.Substring(0, 2));
        int z = 0;
        int q = 0;
        if (y < 4)
        {
            z = int.Parse( m_listgraph[x].transform.GetChild(1).name);
        }
        else
        {
            z= int.Parse(m_listgraph[x].transform.GetChild(0).GetChild(1).name);
        }


        // The two digits after GG, minus one, give the polygon's index. At 4 or above the root is
        // the grandparent, matching the deeper collider in InitGraph2.
        if (int.Parse(gameobj.name.Substring(2, 2)) - 1 < 4)
        {
            for (int i = 0; i < m_listgraph.Count; i++)
            {
            m_listgraph[i].transform.position = new Vector2(100f, 100f);
            }
            gameobj.transform.parent.transform.position = vec;
        }
        else
        {
            for (int i = 0; i < m_listgraph.Count; i++)
            {
                m_listgraph[i].transform.position = new Vector2(100f, 100f);
            }
            gameobj.transform.parent.parent.transform.position = vec;
        }
        yield return new WaitForSeconds(0.1f);
        // Replaces m_currAngle with the clicked polygon's sum before the comparison.
        InitAngle3(gameobj);

        yield return new WaitForSeconds(0.1f);


        int a = int.Parse(gameobj.name.Substring(2, 2)) - 1;
        if (a < 4)
        {
            yield return new WaitForSeconds(0.3f);//轻触屏幕后距魔法出现的时间
        }
        else
        {
            for(int i=0;i<gameobj.transform.parent.parent.childCount;i++)
            {
                gameobj.transform.parent.parent.GetChild(i).gameObject.SetActive(true);
            }
            
            gameobj.transform.parent.parent.GetChild(0).gameObject.SetActive(false);
            yield return new WaitForSeconds(0.3f);//轻触屏幕后距魔法出现的时间
        }
        yield return new WaitForSeconds(0.1f);
        if (a < 4)
        {

            for (int i = 1; i < gameobj.transform.parent.childCount; i++)
            {

                iTween.MoveTo(gameobj.transform.parent.GetChild(i).gameObject, iTween.Hash(
                  "x", m_listangle[0].transform.GetChild(i - 1).transform.position.x,
                  "y", m_listangle[0].transform.GetChild(i - 1).transform.position.y,
                  "time", 1.0f,
                  "easetype", iTween.EaseType.linear));
                iTween.RotateTo(gameobj.transform.parent.GetChild(i).gameObject, iTween.Hash(
                   "x", m_listangle[0].transform.GetChild(i - 1).transform.localEulerAngles.x,
                   "y", m_listangle[0].transform.GetChild(i - 1).transform.localEulerAngles.y,
                   "z", m_listangle[0].transform.GetChild(i - 1).transform.localEulerAngles.z,
                   "time", 1.0f,
                   "easetype", iTween.EaseType.linear));
                iTween.ScaleTo(gameobj.transform.parent.GetChild(i).gameObject, iTween.Hash(
                              "x", m_listangle[0].transform.GetChild(i - 1).transform.localScale.x,
                              "y", m_listangle[0].transform.GetChild(i - 1).transform.localScale.y,
                              "z", m_listangle[0].transform.GetChild(i - 1).transform.localScale.z,
                              "time", 1.0f,
                              "easetype", iTween.EaseType.linear));



            }
            // 1.5 s here instead of the 1.3 s in the other modes, then a further 0.6 s before
            // judging.
            yield return new WaitForSeconds(1.5f);//两个动画间隔时间
            for (int i = 1; i < gameobj.transform.parent.childCount; i++)
            {
                gameobj.transform.parent.GetChild(i).gameObject.SetActive(false);

            }
            gameobj.transform.parent.GetChild(0).gameObject.SetActive(true);
            yield return new WaitForSeconds(0.6f);
            // Compares the displayed sum with the clicked polygon's sum, so any polygon whose sum
            // matches counts as correct, even if it is not the one in the answer slot.
            if (z == m_currAngle)
            {
                for (int i = 0; i < m_listsector.Count; i++)
                {
                    m_listsector[i].GetComponent<PolygonCollider2D>().enabled = false;
                }
                for (int i = 0; i < m_listcircle.Count; i++)
                {
                    iTween.MoveTo(m_listcircle[i].gameObject, iTween.Hash(
                        "y", -2.79f,
                        "time", 0.4f,
                        "easetype", iTween.EaseType.linear));
                }
                yield return new WaitForSeconds(0.5f);
                for (int i = 0; i < m_listsector.Count; i++)
                {
                    m_listsector[i].GetComponent<PolygonCollider2D>().enabled = false;
                }
                PassTrouble();
            }
            else
            {
                // Wrong: marks the displayed sum's pieces red. Sums up to 360 use circle 0; in
                // this branch larger sums mark only the second circle's share, so 540 marks 4
                // pieces on circle 1.
                q = z / 45;
                if (q < 9)
                {
                    for (int i = 0; i < q; i++)
                    {
                        m_listcircle[0].transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color32(238, 83, 83, 255);
                      
                    }
                }
                else
                {
                    
                    for (int i = 8; i < q; i++)
                    {
                        m_listcircle[1].transform.GetChild(i-8).GetComponent<SpriteRenderer>().color = new Color32(238, 83, 83, 255);
                    }
                }
                yield return new WaitForSeconds(0.5f);
                p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);
                p_beaconMiddle.transform.position = new Vector2(-3.61f, 0f);
                for (int i = 0; i < m_listsector.Count; i++)
                {
                    m_listsector[i].GetComponent<PolygonCollider2D>().enabled = false;
                }
                Failing();
            }
                
        }
        else
        {

            for (int i = 1; i < gameobj.transform.parent.parent.childCount; i++)
            {
                for (int j = 1; j < gameobj.transform.parent.parent.GetChild(i).childCount; j++)
                {
                    iTween.MoveTo(gameobj.transform.parent.parent.GetChild(i).GetChild(j).gameObject, iTween.Hash(
                      "x", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.position.x,
                      "y", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.position.y,
                      "time", 1.0f,
                      "easetype", iTween.EaseType.linear));
                    iTween.RotateTo(gameobj.transform.parent.parent.GetChild(i).GetChild(j).gameObject, iTween.Hash(
                       "x", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.localEulerAngles.x,
                       "y", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.localEulerAngles.y,
                       "z", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.localEulerAngles.z,
                       "time", 1.0f,
                       "easetype", iTween.EaseType.linear));
                    iTween.ScaleTo(gameobj.transform.parent.parent.GetChild(i).GetChild(j).gameObject, iTween.Hash(
                                  "x", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.localScale.x,
                                  "y", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.localScale.y,
                                  "z", m_listangle[0].transform.GetChild(i - 1).GetChild(j - 1).transform.localScale.z,
                                  "time", 1.0f,
                                  "easetype", iTween.EaseType.linear));
                }
                yield return new WaitForSeconds(0.7f);



            }
            // The wait length comes from the child count of m_listgraph[0], the first polygon laid
            // out.
            yield return new WaitForSeconds((m_listgraph[0].transform.childCount - 1) * 0.5f + 1.1f);//两个动画间隔时间
            for (int i = 1; i < gameobj.transform.parent.parent.childCount; i++)
            {
                gameobj.transform.parent.parent.GetChild(i).gameObject.SetActive(false);

            }
            gameobj.transform.parent.parent.GetChild(0).gameObject.SetActive(true);
            if (z == m_currAngle)
            {
                for (int i = 0; i < m_listsector.Count; i++)
                {
                    m_listsector[i].GetComponent<PolygonCollider2D>().enabled = false;
                }
                for (int i = 0; i < m_listcircle.Count; i++)
                {
                    iTween.MoveTo(m_listcircle[i].gameObject, iTween.Hash(
                        "y", -2.79f,
                        "time", 0.4f,
                        "easetype", iTween.EaseType.linear));
                }
                yield return new WaitForSeconds(0.5f);
                for (int i = 0; i < m_listsector.Count; i++)
                {
                    m_listsector[i].GetComponent<PolygonCollider2D>().enabled = false;
                }
                PassTrouble();
            }
            else
            {
                // In this branch larger sums mark all 8 pieces of circle 0 as well as the
                // remainder on circle 1; 720 gives 8 + 8.
                q = z / 45;
                if (q < 9)
                {
                    for (int i = 0; i < q; i++)
                    {
                        m_listcircle[0].transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color32(238, 83, 83, 255);

                    }
                }
                else
                {
                    for (int i = 0; i < 8; i++)
                    {
                        m_listcircle[0].transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color32(238, 83, 83, 255);
                    }
                    for (int i = 8; i < q; i++)
                    {
                        m_listcircle[1].transform.GetChild(i - 8).GetComponent<SpriteRenderer>().color = new Color32(238, 83, 83, 255);
                    }
                }
                yield return new WaitForSeconds(0.5f);
                p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);
                p_beaconMiddle.transform.position = new Vector2(-3.61f, 0f);
                for (int i = 0; i < m_listsector.Count; i++)
                {
                    m_listsector[i].GetComponent<PolygonCollider2D>().enabled = false;
                }
                Failing();
            }
        }



    }
    /// <summary>
    /// Started from MoveAngle1 alongside PassTrouble. It parks p_beaconRight, waits 5.5 s, clears
    /// the play area and shows the formula at the origin. Its children then pop in one by one from
    /// zero scale, 0.5 s apart, and the beacon returns to one unit right of the player.
    /// </summary>
    IEnumerator Moveformula()//显示公式小火箭动画
    {
        p_beaconRight.transform.position = new Vector2(100f, 0f);
        yield return new WaitForSeconds(5.5f);
        m_pendant.transform.position = new Vector2(100f, 100f);
        for (int i = 0; i < m_listcircle.Count; i++)
        {
            m_listcircle[i].transform.position = new Vector2(100f, 100f);
        }

        for (int i = 0; i < m_listgraph.Count; i++)
        {
            m_listgraph[i].transform.position = new Vector2(100f, 100f);
        }
        m_formula.transform.position = new Vector2(0f, 0f);

        m_tree.transform.position = new Vector2(100f, 100f);
        for (int i = 0; i < m_formula.transform.childCount; i++)
        {
            m_formula.transform.GetChild(i).transform.localScale = new Vector3(0, 0, 0);
           
        }
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < m_formula.transform.childCount; i++)
        {

            iTween.ScaleTo(m_formula.transform.GetChild(i).gameObject, iTween.Hash(
             "x", 1,
                  "y",1,
                  "z", 1,
                  "time", 0.7f,
                  "easetype", iTween.EaseType.easeOutBack));
            
            yield return new WaitForSeconds(0.5f);
               
            
        }
        // With four children this waits 4 × 0.5 + 0.6 = 2.6 s after the last pop has started.
        yield return new WaitForSeconds(m_formula.transform.childCount * 0.5f+0.6f);
        p_beaconRight.transform.position = new Vector2(p_player.transform.position.x + 1f, p_player.transform.position.y);
    }
    /// <summary>
    /// Records a correct answer and finishes. m_duringAnimation stays true, so input stays blocked
    /// until NewTest resets it.
    /// </summary>
    void PassTrouble()
    {
        m_duringAnimation = true;
        m_currentTestIsCorrect = true;
        Finish();
    }

    /// <summary>
    /// Records a wrong answer. Finish does not advance m_currentTest, so the next rebuild repeats
    /// this question.
    /// </summary>
    void Failing()
    {
        m_duringAnimation = true;
        m_currentTestIsCorrect = false;
        Finish();
    }
    /// <summary>
    /// Sets the Chinese default font and its material on the text prefab loaded from the bundle, so
    /// clones made from it afterwards use them.
    /// </summary>
    void InitAllfont()
    {
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }
    /// <summary>
    /// Destroys every clone and instance of the previous build, clears the per-question flags and
    /// rebuilds for m_currentTest. The pre-drawn question lists are not touched.
    /// </summary>
    protected override void NewTest()
    {
        DesstroyList(m_listsemicircle);
        DesstroyList(m_listcircle);
        DesstroyList(m_listgraph);
        DesstroyList(m_listangle);
        DesstroyList(m_listsector);
        Destroy(m_bj);
        Destroy(m_pendant);
        Destroy(m_number);
        Destroy(m_tree);
        Destroy(m_graph);
        Destroy(m_angle);
        Destroy(m_semicircle);
        Destroy(m_circle);
        Destroy(m_empty);
        Destroy(m_text);
        Destroy(m_bjbd);
        Destroy(m_formula);

        m_currAngle = 0;
        m_enter = false;
        m_enter1 = false;
        m_enter2 = false;
        // Re-enables input that a committed choice, PassTrouble or Failing had blocked.
        m_duringAnimation = false;
        BuildSectionUI();

        ChangeiOSConfirmButton(false);       
    }

    /// <summary>
    /// Destroys each object and empties the list. Clearing matters because InitGraph2's positions
    /// and indices such as m_listangle[0] and m_listcircle[0] assume each list starts empty.
    /// </summary>
    void DesstroyList(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i]);
        }
        list.Clear();
    }
    /// <summary>
    /// Forwards to the base class; Finish calls it on a wrong answer.
    /// </summary>
    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }
    void StartAnimation()
    {
       
    }
    /// <summary>
    /// On success, advances the counter before computing progress, so the third correct answer
    /// reports 3 / 6 = 0.5. On failure, only the failure hooks run.
    /// </summary>
    void Finish()
    {        
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float ratio = (float)m_currentTest / (float)m_maxTest;

            UpdatePlayerOnSuccess();            
            UpdateStatusBarOnSuccess(ratio);
            
        }
        else
        {
            UpdatePlayerOnFailure();            
            UpdateStatusBarOnFailure();
        }
    }    

    /// <summary>
    /// Waits one second, then calls the inherited OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }
}
