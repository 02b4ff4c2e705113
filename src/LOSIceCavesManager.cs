using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drives one section of the game: four clouds each hold a picture, and the pupil clears them by
/// clicking a cloud or by launching one of four knives. A cloud counts as removed once it has been
/// moved to x = 100. When all four are removed the round passes; any picture sent falling ends the
/// round as a failure.
/// </summary>
public class LOSIceCavesManager : SectionManager
{
    // GAME MANAGEMENT VARIABLES //

    //Prefabs of game objects
    private GameObject m_bj;
    /// <summary>
    /// The border is placed at (0, 5.73) and is the only one of these instances that is put on
    /// screen directly.
    /// </summary>
    private GameObject m_bj_border;
    /// <summary>
    /// Template cloud parked at (100, 100); InitPosition copies it four times.
    /// </summary>
    private GameObject m_cloud;
    /// <summary>
    /// Container whose children are the non-symmetric pictures; Extract flattens them into
    /// m_listNotGraphSymmetry by child order.
    /// </summary>
    private GameObject m_graphnotsymmetry;
    /// <summary>
    /// Container whose children are the symmetric pictures; Extract flattens them into
    /// m_listGraphSymmetry by child order.
    /// </summary>
    private GameObject m_graphsymmetry;
    /// <summary>
    /// H1 serves the top row (y = 3) and H2 the bottom row (y = -1). Their names, set at the end of
    /// InitGraphPostion, are what ClickKnife dispatches on.
    /// </summary>
    private GameObject m_knifeH1;
    private GameObject m_knifeH2;
    /// <summary>
    /// V1 sits under the bottom-left cloud and V2 under the bottom-right cloud. Each cuts up its
    /// own column.
    /// </summary>
    private GameObject m_knifeV1;
    private GameObject m_knifeV2;
    /// <summary>
    /// The four clouds are also kept in m_listCloud, in this order: 1 top-left, 2 top-right, 3
    /// bottom-left, 4 bottom-right.
    /// </summary>
    private GameObject m_position1;
    private GameObject m_position2;
    private GameObject m_position3;
    private GameObject m_position4;
    /// <summary>
    /// The cloud or knife most recently touched by the pointer. The later "up" and "exit" events
    /// act on this object, not on whatever the pointer is over at that moment.
    /// </summary>
    private GameObject m_obj;

    //Variables used for randomization
    private int m_notSymmetryGraph0;
    private int m_notSymmetryGraph1;
    private int m_symmetryGraph0, m_symmetryGraph1, m_symmetryGraph2, m_symmetryGraph3, m_cloudIndex0, m_cloudIndex1, m_cloudIndex2, m_cloudIndex3;
    private int m_d;
    /// <summary>
    /// Latches PassTrouble so it runs once per round. Update sees all four clouds off screen on
    /// every frame after the last one is cleared. NewTest resets the latch.
    /// </summary>
    private bool m_enteroncee;

    //Mouse action variables
    private bool m_leave;
    /// <summary>
    /// The same rule as m_leave, but for knives.
    /// </summary>
    private bool m_leave1;

    //Game manager variables
    private int m_currentTest;
    /// <summary>
    /// Read only by Finish. Every round ends through PassTrouble, Failing or RedoCurrentTest, and
    /// each of these sets this flag first.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions ignores all input. It is set when a knife starts or a picture
    /// falls. A successful cut coroutine clears it, as does NewTest; after Failing it stays set
    /// until NewTest.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// GameController level: 0 to 3. Any other value builds no clouds, and Update then indexes an
    /// empty m_listCloud.
    /// </summary>
    private int m_currentLevel;

    //Load object prefabs from the asset bundle
    private GameObject m_bjPrefabs;
    private GameObject m_bj_borderPrefabs;
    private GameObject m_cloudPrefabs;
    private GameObject m_graphnotsymmetryPrefabs;
    private GameObject m_graphsymmetryPrefabs;
    private GameObject m_knifeHPrefabs;
    private GameObject m_KnifeVPrefabs;




    //Lists
    private List<GameObject> m_listCloud = new List<GameObject> ();
    /// <summary>
    /// Index space for m_listgraphsymmetry values: they are drawn from 0..18, so the symmetric
    /// container needs at least 19 children.
    /// </summary>
    private List<GameObject> m_listGraphSymmetry = new List<GameObject>();
    /// <summary>
    /// Index space for m_listnotgraphsymmetry values: they are drawn from 0..8, so the
    /// non-symmetric container needs at least 9 children.
    /// </summary>
    private List<GameObject> m_listNotGraphSymmetry = new List<GameObject>();

    //List variables for randomization
    private List<int> m_listnotgraphsymmetry = new List<int> ();
    /// <summary>
    /// Four entries per round. Round t uses slots 4t to 4t+3. Within a round the values are
    /// distinct, but repeats across rounds are allowed.
    /// </summary>
    private List<int> m_listgraphsymmetry = new List<int> ();
    /// <summary>
    /// Four entries per round, each a permutation of 0..3. Round t uses slots 4t to 4t+3. It maps
    /// the k-th picture of the round onto a cloud position.
    /// </summary>
    private List<int> m_listcloud = new List<int> ();
    
    //Max test parameter (max=6)
    private int m_maxTest = 6;

    //Unity functions

    //When start the game
	void Start ()
    {
        //Build the hud
        BuildCommonUI ();
        //Load all object prefabs from the asset bundle
        LoadAssetBundle ();
        //Init game variables
        InitGameVariables ();
        //Set current test variable to 0
        m_currentTest = 0;
        //Build the ui for this section manager class
        BuildSectionUI ();
        //Init all fonts for this game
        InitAllfont ();
    }

    //Check during the game
    void Update()
    {
        //Check game is blocked or not
        if (!p_blocked)
        {
            //Check if 4 after clouds is already destroyed
	        if (m_listCloud[0].transform.position.x == 100f)
            {
                // The round is complete only when every cloud has been moved to the x = 100
                // removal spot. The exact float compare works because the removal code always
                // writes 100f.
                if (m_listCloud[1].transform.position.x == 100f)
                {
                    if (m_listCloud[2].transform.position.x == 100f)
                    {
                        if (m_listCloud[3].transform.position.x == 100f)
                        {
                            // Guard against repeated calls: these conditions stay true on every
                            // later frame until NewTest rebuilds the clouds.
                            if (!m_enteroncee)
                            {
                                //Loop passing
                                m_enteroncee = true;
                                //Call the function
                                PassTrouble();
                            }
                        }
                    }
                }
            }
            //Call the function
            HiddenKnife();
        }
    }

    //Based on 4 after clouds to clear knives (condition when clicking 2 clouds at the same durection: left or right)
    private void HiddenKnife()
    {
        //Clear horizon knife when click left or right
        if (m_listCloud[0].transform.position.x == 100f)
        {
            // Top row (clouds 0 and 1) emptied: H1 has nothing left to cut.
            if (m_listCloud[1].transform.position.x == 100f)
            {
                m_knifeH1.transform.position = new Vector2(100f, 100f);
            }
        }
        // Bottom row (clouds 2 and 3) emptied: H2 goes.
        if (m_listCloud[2].transform.position.x == 100f)
        {
            if (m_listCloud[3].transform.position.x == 100f)
            {
                m_knifeH2.transform.position = new Vector2(100f, 100f);
            }
        }
        //Clear vertical knife when click left or right
        if (m_listCloud[0].transform.position.x == 100f)
        {
            // Left column (clouds 0 and 2) emptied: V1 goes.
            if (m_listCloud[2].transform.position.x == 100f)
            {
                m_knifeV1.transform.position = new Vector2(100f, 100f);
            }
        }
        // Right column (clouds 1 and 3) emptied: V2 goes.
        if (m_listCloud[1].transform.position.x == 100f)
        {
            if (m_listCloud[3].transform.position.x == 100f)
            {
                m_knifeV2.transform.position = new Vector2(100f, 100f);
            }
        }
    }

    //Load all prefabs from the asset bundle
    protected override void LoadAssetBundle()
    {
        //Load object prefabs
        m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section3_bj");
        m_cloudPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_cloud");
        m_graphnotsymmetryPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_graphnotsymmetry");
        m_graphsymmetryPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_graphsymmetry");
        m_knifeHPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_knifeH");
        m_KnifeVPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_knifeV");
        m_bj_borderPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_bj_border");
    }

    //This function is called when starting game
    protected override void InitGameVariables()
    {
        //Init game current level
        m_currentLevel = GameController.Instance.currentLevel;
        
        //Randomization system (m_maxTest is test number)
        for(int i = 0; i < m_maxTest; i++)
        {
            // Random.Range with ints excludes the upper bound, so this draws 0..8. The retry loop
            // keeps the two non-symmetric pictures of one round different.
            do
            {
                //Random L or R clouds
                m_notSymmetryGraph0 = UnityEngine.Random.Range(0, 9);
                m_notSymmetryGraph1 = UnityEngine.Random.Range(0, 9);
            }
            while (m_notSymmetryGraph0 == m_notSymmetryGraph1);

            //Add this result in a random list
            m_listnotgraphsymmetry.Add(m_notSymmetryGraph0);
            m_listnotgraphsymmetry.Add(m_notSymmetryGraph1);

            // Four distinct values from 0..18, by rejection. The six pairwise tests cover every
            // pair.
            do
            {
                //Random Graph Symmetry image (4 value)
                m_symmetryGraph0 = UnityEngine.Random.Range(0, 19);
                m_symmetryGraph1 = UnityEngine.Random.Range(0, 19);
                m_symmetryGraph2 = UnityEngine.Random.Range(0, 19);
                m_symmetryGraph3 = UnityEngine.Random.Range(0, 19);
            }
            while (m_symmetryGraph0 == m_symmetryGraph1 || m_symmetryGraph0 == m_symmetryGraph2 || m_symmetryGraph1 == m_symmetryGraph2 || m_symmetryGraph0 == m_symmetryGraph3 || m_symmetryGraph1 == m_symmetryGraph3 || m_symmetryGraph2 == m_symmetryGraph3);

            //Add this result in a random list
            m_listgraphsymmetry.Add(m_symmetryGraph0);
            m_listgraphsymmetry.Add(m_symmetryGraph1);
            m_listgraphsymmetry.Add(m_symmetryGraph2);
            m_listgraphsymmetry.Add(m_symmetryGraph3);

            // Four distinct values from 0..3, i.e. a random permutation of the four cloud slots.
            // Rejection retries about 10 times on average (256 / 24).
            do
            {
                //Random clouds (4 value)
                m_cloudIndex0 = UnityEngine.Random.Range(0, 4);
                m_cloudIndex1 = UnityEngine.Random.Range(0, 4);
                m_cloudIndex2 = UnityEngine.Random.Range(0, 4);
                m_cloudIndex3 = UnityEngine.Random.Range(0, 4);
            }
            while (m_cloudIndex0 == m_cloudIndex1 || m_cloudIndex0 == m_cloudIndex2 || m_cloudIndex0 == m_cloudIndex3 || m_cloudIndex1 == m_cloudIndex2 || m_cloudIndex1 == m_cloudIndex3 || m_cloudIndex2 == m_cloudIndex3);

            //Add this result in a random list
            m_listcloud.Add(m_cloudIndex0);
            m_listcloud.Add(m_cloudIndex1);
            m_listcloud.Add(m_cloudIndex2);
            m_listcloud.Add(m_cloudIndex3);
        }
    }

    //This function is to extract all images graph from a game object to a list
    private void Extract(GameObject obj, List<GameObject> list)
    {
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            list.Add(obj.transform.GetChild(i).gameObject);
        }
    }

    //This function is to init a graph (symmetry or not) (for the exercises with clouds)
    private void InitSymmetryGraph(List<GameObject> list, List<int> list1, int a, string str, GameObject obj)
    {
        //Instantiate the graph with exact index and add a name to the game object
        GameObject graph = Instantiate(list[list1[a]].gameObject, obj.transform.position, Quaternion.Euler(0, 0, 0));
        // The first letter of the name, Y or N, is the only thing the game uses to judge
        // correctness (ClickCloud and the coroutines read Substring(0, 1)).
        graph.name = str + string.Empty;

        //Change parent
        graph.transform.parent = obj.transform;
    }

    //Init 4 position in the screen
    private void InitPosition(int a, int b)
    {
        //Instantiate 4 clouds
        m_position1 = Instantiate(m_cloud, new Vector2(-3f, a), Quaternion.Euler(0, 0, 0));
        m_position2 = Instantiate(m_cloud, new Vector2(3f, a), Quaternion.Euler(0, 0, 0));
        m_position3 = Instantiate(m_cloud, new Vector2(-3f, b), Quaternion.Euler(0, 0, 0));
        m_position4 = Instantiate(m_cloud, new Vector2(3f, b), Quaternion.Euler(0, 0, 0));

        //Add clouds in a list
        m_listCloud.Add(m_position1);
        m_listCloud.Add(m_position2);
        m_listCloud.Add(m_position3);
        m_listCloud.Add(m_position4);
    }

    //This function is to init the graphs and the clouds position 
    private void InitGraphPostion()
    {
        //Check game level 1
		if (m_currentLevel == 0)
        {
            //Change setup every new text
            //First new text
            if (m_currentTest % 2 == 0)
            {
                //Init clouds transform
                InitPosition(3, -1);

                //Init knifes transform
                //Knifle for graphs on the left
                m_knifeH1.transform.position = new Vector2(m_listCloud[0].transform.position.x - 3f, m_listCloud[0].transform.position.y);
                m_knifeH2.transform.position = new Vector2(m_listCloud[2].transform.position.x - 3f, m_listCloud[2].transform.position.y);

                //Knifle for graphs on the right
                m_knifeV1.transform.position = new Vector2(m_listCloud[2].transform.position.x, m_listCloud[2].transform.position.y - 2.5f);
                m_knifeV2.transform.position = new Vector2(m_listCloud[3].transform.position.x, m_listCloud[3].transform.position.y - 2.5f);
            }
            //Second new text
            else
            {
                //Init clouds transform
                InitPosition(3, -1);

                //Init knifes transform
                //Change knifes rotation
                m_knifeH1.transform.localScale = new Vector2(-0.8f, 0.8f);
                m_knifeH2.transform.localScale = new Vector2(-0.8f, 0.8f);
                m_knifeV1.transform.localScale = new Vector2(-0.8f, 0.8f);
                m_knifeV2.transform.localScale = new Vector2(-0.8f, 0.8f);

                //Knifle for graphs on the left
                m_knifeH1.transform.position = new Vector2(m_listCloud[1].transform.position.x + 3f, m_listCloud[1].transform.position.y);
                m_knifeH2.transform.position = new Vector2(m_listCloud[3].transform.position.x + 3f, m_listCloud[3].transform.position.y);

                //Knifle for graphs on the right
                m_knifeV1.transform.position = new Vector2(m_listCloud[2].transform.position.x, m_listCloud[2].transform.position.y - 2.5f);
                m_knifeV2.transform.position = new Vector2(m_listCloud[3].transform.position.x, m_listCloud[3].transform.position.y - 2.5f);
            }
            
            //Init graph transform
            //Init 2 graphs a normal and a symmetry graphs
            InitSymmetryGraph(m_listNotGraphSymmetry, m_listnotgraphsymmetry, m_currentTest * 2, "N0", m_listCloud[m_listcloud[m_currentTest * 4]]);
            InitSymmetryGraph(m_listGraphSymmetry, m_listgraphsymmetry, m_currentTest * 4, "Y0", m_listCloud[m_listcloud[m_currentTest * 4 + 1]]);
            InitSymmetryGraph(m_listGraphSymmetry, m_listgraphsymmetry, m_currentTest * 4 + 1, "Y1", m_listCloud[m_listcloud[m_currentTest * 4 + 2]]);
            InitSymmetryGraph(m_listGraphSymmetry, m_listgraphsymmetry, m_currentTest * 4 + 2, "Y2", m_listCloud[m_listcloud[m_currentTest * 4 + 3]]);
            
            //Init clouds transform
            //Change cloud rotation
            m_listCloud[0].transform.rotation = Quaternion.Euler(0, 0, 90);
            m_listCloud[2].transform.rotation = Quaternion.Euler(0, 0, 90);

            //Add clouds names to check the correctness of graphs in game
            m_listCloud[0].name = "Pos90";
            m_listCloud[1].name = "Pos00";
            m_listCloud[2].name = "Pos91";
            m_listCloud[3].name = "Pos01";
        }

        //Check game level 2
		else if (m_currentLevel == 1)
        {
            //Change setup every new text
            //First new text
            if (m_currentTest % 2 == 0)
            {
                //Init clouds transform
                InitPosition(3, -1);

                //Init knifes transform
                //Knifle for graphs on the left
                m_knifeH1.transform.position = new Vector2(m_listCloud[0].transform.position.x - 3f, m_listCloud[0].transform.position.y);
                m_knifeH2.transform.position = new Vector2(m_listCloud[2].transform.position.x - 3f, m_listCloud[2].transform.position.y);

                //Knifle for graphs on the right
                m_knifeV1.transform.position = new Vector2(m_listCloud[2].transform.position.x, m_listCloud[2].transform.position.y - 2.5f);
                m_knifeV2.transform.position = new Vector2(m_listCloud[3].transform.position.x, m_listCloud[3].transform.position.y - 2.5f);
            }
            //Second new text
            else
            {
                //Init clouds transform
                InitPosition(3, -1);

                //Init knifes transform
                //Change knifes rotation
                m_knifeH1.transform.localScale = new Vector2(-0.8f, 0.8f);
                m_knifeH2.transform.localScale = new Vector2(-0.8f, 0.8f);
                m_knifeV1.transform.localScale = new Vector2(-0.8f, 0.8f);
                m_knifeV2.transform.localScale = new Vector2(-0.8f, 0.8f);

                //Knifle for graphs on the left
                m_knifeH1.transform.position = new Vector2(m_listCloud[1].transform.position.x + 3f, m_listCloud[1].transform.position.y);
                m_knifeH2.transform.position = new Vector2(m_listCloud[3].transform.position.x + 3f, m_listCloud[3].transform.position.y);

                //Knifle for graphs on the right
                m_knifeV1.transform.position = new Vector2(m_listCloud[2].transform.position.x, m_listCloud[2].transform.position.y - 2.5f);
                m_knifeV2.transform.position = new Vector2(m_listCloud[3].transform.position.x, m_listCloud[3].transform.position.y - 2.5f);
            }
         
            //Init graph transform
            //Init 4 graphs 4 symmetry graphs
            InitSymmetryGraph(m_listGraphSymmetry, m_listgraphsymmetry, m_currentTest * 4, "Y0", m_listCloud[m_listcloud[m_currentTest * 4]]);
            InitSymmetryGraph(m_listGraphSymmetry, m_listgraphsymmetry, m_currentTest * 4 + 1, "Y1", m_listCloud[m_listcloud[m_currentTest * 4 + 1]]);
            InitSymmetryGraph(m_listGraphSymmetry, m_listgraphsymmetry, m_currentTest * 4 + 2, "Y2", m_listCloud[m_listcloud[m_currentTest * 4 + 2]]);
            InitSymmetryGraph(m_listGraphSymmetry, m_listgraphsymmetry, m_currentTest * 4 + 3, "Y3", m_listCloud[m_listcloud[m_currentTest * 4 + 3]]);

            //Init clouds transform
            //Change cloud rotation
            m_listCloud[2].transform.rotation = Quaternion.Euler(0, 0, 90);
            m_listCloud[3].transform.rotation = Quaternion.Euler(0, 0, 90);

            //Add clouds names to check the correctness of graphs in game
            m_listCloud[0].name = "Pos00";
            m_listCloud[1].name = "Pos01";
            m_listCloud[2].name = "Pos90";
            m_listCloud[3].name = "Pos91";

            // This replaces both the rotations and the names set just above, so the two must
            // change together.
            if (m_currentTest % 2 == 1)
            {
                m_listCloud[0].transform.rotation = Quaternion.Euler(0, 0, 90);
                m_listCloud[1].transform.rotation = Quaternion.Euler(0, 0, 90);
                m_listCloud[2].transform.rotation = Quaternion.Euler(0, 0, 0);
                m_listCloud[3].transform.rotation = Quaternion.Euler(0, 0, 0);

                //Add clouds names to check the correctness of graphs in game
                m_listCloud[0].name = "Pos90";
                m_listCloud[1].name = "Pos91";
                m_listCloud[2].name = "Pos00";
                m_listCloud[3].name = "Pos01";
            }
        }

        //Check game level 3
		else if (m_currentLevel == 2)
        {
            //Change setup every new text
            //First new text
            if (m_currentTest % 2 == 0)
            {
                //Init clouds transform
                InitPosition(3, -1);

                //Init knifes transform
                //Change knifes rotation
                m_knifeH1.transform.localScale = new Vector2(-0.8f, 0.8f);
                m_knifeH2.transform.localScale = new Vector2(-0.8f, 0.8f);
                m_knifeV1.transform.localScale = new Vector2(-0.8f, 0.8f);
                m_knifeV2.transform.localScale = new Vector2(-0.8f, 0.8f);

                //Knifle for graphs on the left
                m_knifeH1.transform.position = new Vector2(m_listCloud[1].transform.position.x + 3f, m_listCloud[1].transform.position.y);
                m_knifeH2.transform.position = new Vector2(m_listCloud[3].transform.position.x + 3f, m_listCloud[3].transform.position.y);

                //Knifle for graphs on the right
                m_knifeV1.transform.position = new Vector2(m_listCloud[2].transform.position.x, m_listCloud[2].transform.position.y - 2.5f);
                m_knifeV2.transform.position = new Vector2(m_listCloud[3].transform.position.x, m_listCloud[3].transform.position.y - 2.5f);
            }
            //Second new text
            else
            {
                //Init clouds transform
                InitPosition(3, -1);

                //Init knifes transform
                //Knifle for graphs on the left
                m_knifeH1.transform.position = new Vector2(m_listCloud[0].transform.position.x - 3f, m_listCloud[0].transform.position.y);
                m_knifeH2.transform.position = new Vector2(m_listCloud[2].transform.position.x - 3f, m_listCloud[2].transform.position.y);

                //Knifle for graphs on the right
                m_knifeV1.transform.position = new Vector2(m_listCloud[2].transform.position.x, m_listCloud[2].transform.position.y - 2.5f);
                m_knifeV2.transform.position = new Vector2(m_listCloud[3].transform.position.x, m_listCloud[3].transform.position.y - 2.5f);
            }
          
            //Init graph transform
            //Init 2 graphs a normal and 2 symmetry graphs
            InitSymmetryGraph(m_listNotGraphSymmetry, m_listnotgraphsymmetry, m_currentTest * 2, "N0", m_listCloud[m_listcloud[m_currentTest * 4]]);
            InitSymmetryGraph(m_listNotGraphSymmetry, m_listnotgraphsymmetry, m_currentTest * 2 + 1, "N1", m_listCloud[m_listcloud[m_currentTest * 4 + 1]]);
            InitSymmetryGraph(m_listGraphSymmetry, m_listgraphsymmetry, m_currentTest * 4, "Y0", m_listCloud[m_listcloud[m_currentTest * 4 + 2]]);
            InitSymmetryGraph(m_listGraphSymmetry, m_listgraphsymmetry, m_currentTest * 4 + 1, "Y1", m_listCloud[m_listcloud[m_currentTest * 4 + 3]]);

            // The rotated clouds lie on a diagonal (top-right and bottom-left). Each row and each
            // column therefore holds one "9" and one "0".
            m_listCloud[1].transform.rotation = Quaternion.Euler(0, 0, 90);
            m_listCloud[2].transform.rotation = Quaternion.Euler(0, 0, 90);

            //Add clouds names to check the correctness of graphs in game
            m_listCloud[0].name = "Pos00";
            m_listCloud[1].name = "Pos90";
            m_listCloud[2].name = "Pos91";
            m_listCloud[3].name = "Pos01";
        }

        //Check game level 4
		else if (m_currentLevel == 3)
        {
            //Change setup every new text
            //First new text
            if (m_currentTest % 2 == 0)
            {
                //Init clouds transform
                InitPosition(3, -1);

                //Init knifes transform
                //Change knifes rotation
                m_knifeH1.transform.localScale = new Vector2(-0.8f, 0.8f);
                m_knifeH2.transform.localScale = new Vector2(-0.8f, 0.8f);
                m_knifeV1.transform.localScale = new Vector2(-0.8f, 0.8f);
                m_knifeV2.transform.localScale = new Vector2(-0.8f, 0.8f);

                //Knifle for graphs on the left
                m_knifeH1.transform.position = new Vector2(m_listCloud[1].transform.position.x + 3f, m_listCloud[1].transform.position.y);
                m_knifeH2.transform.position = new Vector2(m_listCloud[3].transform.position.x + 3f, m_listCloud[3].transform.position.y);

                //Knifle for graphs on the right
                m_knifeV1.transform.position = new Vector2(m_listCloud[2].transform.position.x, m_listCloud[2].transform.position.y - 2.5f);
                m_knifeV2.transform.position = new Vector2(m_listCloud[3].transform.position.x, m_listCloud[3].transform.position.y - 2.5f);
            }
            //Second new text
            else
            {
                //Init clouds transform
                InitPosition(3, -1);

                //Init knifes transform
                //Knifle for graphs on the left
                m_knifeH1.transform.position = new Vector2(m_listCloud[0].transform.position.x - 3f, m_listCloud[0].transform.position.y);
                m_knifeH2.transform.position = new Vector2(m_listCloud[2].transform.position.x - 3f, m_listCloud[2].transform.position.y);

                //Knifle for graphs on the right
                m_knifeV1.transform.position = new Vector2(m_listCloud[2].transform.position.x, m_listCloud[2].transform.position.y - 2.5f);
                m_knifeV2.transform.position = new Vector2(m_listCloud[3].transform.position.x, m_listCloud[3].transform.position.y - 2.5f);
            }
            
            //Init graph transform
            //Init 2 graphs a normal and 2 symmetry graphs
            InitSymmetryGraph(m_listNotGraphSymmetry, m_listnotgraphsymmetry, m_currentTest * 2, "N0", m_listCloud[m_listcloud[m_currentTest * 4]]);
            InitSymmetryGraph(m_listNotGraphSymmetry, m_listnotgraphsymmetry, m_currentTest * 2 + 1, "N1", m_listCloud[m_listcloud[m_currentTest * 4 + 1]]);
            InitSymmetryGraph(m_listGraphSymmetry, m_listgraphsymmetry, m_currentTest * 4, "Y0", m_listCloud[m_listcloud[m_currentTest * 4 + 2]]);
            InitSymmetryGraph(m_listGraphSymmetry, m_listgraphsymmetry, m_currentTest * 4 + 1, "Y1", m_listCloud[m_listcloud[m_currentTest * 4 + 3]]);

            //Init clouds transform
            //Change cloud rotation
            m_listCloud[2].transform.rotation = Quaternion.Euler(0, 0, 90);
            m_listCloud[3].transform.rotation = Quaternion.Euler(0, 0, 90);

            //Add clouds names to check the correctness of graphs in game
            m_listCloud[0].name = "Pos00";
            m_listCloud[1].name = "Pos01";
            m_listCloud[2].name = "Pos90";
            m_listCloud[3].name = "Pos91";
        }

        //Add knifes names to check the correctness of the clicks in game
        m_knifeH1.name = "KNFH1";
        m_knifeH2.name = "KNFH2";
        m_knifeV1.name = "KNFV1";
        m_knifeV2.name = "KNFV2";
    }

    //Build the ui
    protected override void BuildSectionUI()
    {
        //Init the lighting beam position
        p_beaconLeft.transform.position = new Vector2(-12f, 0f);

        //Init player position
        p_player.transform.position = new Vector2(-9f, -3.47f);

        //Init beacon middle
        p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);

        //Init backgound
        m_bj = Instantiate (m_bjPrefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));
        GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
        m_bj_border = Instantiate(m_bj_borderPrefabs, new Vector2(0, 5.73f), Quaternion.Euler(0, 0, 0));

        //Init clouds, graphs, knifes
        m_cloud = Instantiate(m_cloudPrefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));
        m_graphnotsymmetry = Instantiate(m_graphnotsymmetryPrefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));
        m_graphsymmetry = Instantiate(m_graphsymmetryPrefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));
        m_knifeH1 = Instantiate(m_knifeHPrefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));
        m_knifeH2 = Instantiate(m_knifeHPrefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));
        m_knifeV1 = Instantiate(m_KnifeVPrefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));
        m_knifeV2 = Instantiate(m_KnifeVPrefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));

        //Extract all graphs in 2 game object to a list which is easier to work with
        Extract(m_graphnotsymmetry, m_listNotGraphSymmetry);
        Extract(m_graphsymmetry, m_listGraphSymmetry);

        //Init graphs transform
        InitGraphPostion();
    }

    //To redo the current test (restart test)
    private void RedoCurrentTest()
    {
        //This is wrong 
        m_currentTestIsCorrect = false;

        //Restart game
        NewTest();
    }

    //This function is mouse action, used in iOS devices
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Events from the confirm button must not replace the selected object.
        if(sender != p_iOSConfirmButton)
        {
            m_obj = sender;
        }

        //Get the object name to find what the object is (cloud or knife)
        string a = sender.name.Substring(0, 3);

        if (sender != p_iOSConfirmButton)
        {
            //If the object is cloud
            if (a == "Pos")
            {
                //Save object
                m_obj = sender;

                if (eventString == "down")
                {
                    //Turn off the condition of cursor exits outside the object
                    m_leave = false;

                    //Change the object to show on or off based on cursor down or up on it
                    for (int i = 0; i < m_listCloud.Count; i++)
                    {
                        m_listCloud[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCloud[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

                    // The same level and parity split as in InitGraphPostion: this set of rounds
                    // has the knives pointing right (positive scale) and uses the HL coroutine.
                    if ((m_currentLevel == 0 && m_currentTest % 2 == 0) || (m_currentLevel == 1 && m_currentTest % 2 == 0) || (m_currentLevel == 2 && m_currentTest % 2 == 1) || (m_currentLevel == 3 && m_currentTest % 2 == 1))
                    {
                        //Init and change the scale of knifes
                        m_knifeH1.transform.localScale = new Vector2(0.8f, 0.8f);
                        m_knifeH2.transform.localScale = new Vector2(0.8f, 0.8f);
                        m_knifeV1.transform.localScale = new Vector2(0.8f, 0.8f);
                        m_knifeV2.transform.localScale = new Vector2(0.8f, 0.8f);
                    }
                    else if ((m_currentLevel == 0 && m_currentTest % 2 == 1) || (m_currentLevel == 1 && m_currentTest % 2 == 1) || (m_currentLevel == 2 && m_currentTest % 2 == 0) || (m_currentLevel == 3 && m_currentTest % 2 == 0))
                    {
                        //Init and change the scale of knifes
                        m_knifeH1.transform.localScale = new Vector2(-0.8f, 0.8f);
                        m_knifeH2.transform.localScale = new Vector2(-0.8f, 0.8f);
                        m_knifeV1.transform.localScale = new Vector2(-0.8f, 0.8f);
                        m_knifeV2.transform.localScale = new Vector2(-0.8f, 0.8f);
                    }
                }

                // A release counts only if the pointer did not leave the cloud after the press.
                if (eventString == "up" && !m_leave)
                {
                    //Turn on/off the cloud
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;

                    //Call the function
                    ClickCloud(m_obj);
                }

                if (eventString == "exit")
                {
                    //If the cursor exit outside the cloud
                    m_leave = true;

                    //Turn on/off the cloud
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                }
            }

            //If the object is clicked
            if (a == "KNF")
            {
                //Save object
                m_obj = sender;

                if (eventString == "down")
                {
                    //Turn off the condition of cursor exits outside the object
                    m_leave1 = false;

                    // Enlarges the pressed knife to 1 as feedback while the others stay at 0.8.
                    // The sign still follows the round's facing.
                    if ((m_currentLevel == 0 && m_currentTest % 2 == 0) || (m_currentLevel == 1 && m_currentTest % 2 == 0) || (m_currentLevel == 2 && m_currentTest % 2 == 1) || (m_currentLevel == 3 && m_currentTest % 2 == 1))
                    {
                        //Init and change the scale of knifes
                        m_knifeH1.transform.localScale = new Vector2(0.8f, 0.8f);
                        m_knifeH2.transform.localScale = new Vector2(0.8f, 0.8f);
                        m_knifeV1.transform.localScale = new Vector2(0.8f, 0.8f);
                        m_knifeV2.transform.localScale = new Vector2(0.8f, 0.8f);
                        m_obj.transform.localScale = new Vector2(1, 1);
                    }
                    else if ((m_currentLevel == 0 && m_currentTest % 2 == 1) || (m_currentLevel == 1 && m_currentTest % 2 == 1) || (m_currentLevel == 2 && m_currentTest % 2 == 0) || (m_currentLevel == 3 && m_currentTest % 2 == 0))
                    {
                        //Init and change the scale of knifes
                        m_knifeH1.transform.localScale = new Vector2(-0.8f, 0.8f);
                        m_knifeH2.transform.localScale = new Vector2(-0.8f, 0.8f);
                        m_knifeV1.transform.localScale = new Vector2(-0.8f, 0.8f);
                        m_knifeV2.transform.localScale = new Vector2(-0.8f, 0.8f);
                        m_obj.transform.localScale = new Vector2(-1, 1);
                    }

                    //Turn on/off the cloud
                    for (int i = 0; i < m_listCloud.Count; i++)
                    {
                        m_listCloud[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCloud[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                        // Child 2 is the cloud's wrong-answer sprite; pressing a knife hides it on
                        // every cloud.
                        m_listCloud[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    }
                }

                // The knife fires only if the pointer stayed on it after the press.
                if (eventString == "up" && !m_leave1)
                {
                    //If it is during animation (animation runtime)
                    m_duringAnimation = true;

                    //Turn off cloud colliders
                    for (int i = 0; i < m_listCloud.Count; i++)
                    {
                        // Clouds stop taking clicks while a knife flies. Only BuildSectionUI,
                        // through fresh copies, gives colliders back, so once a knife is used the
                        // rest of the round is played with knives.
                        m_listCloud[i].GetComponent<BoxCollider2D>().enabled = false;
                    }

                    if ((m_currentLevel == 0 && m_currentTest % 2 == 0) || (m_currentLevel == 1 && m_currentTest % 2 == 0) || (m_currentLevel == 2 && m_currentTest % 2 == 1) || (m_currentLevel == 3 && m_currentTest % 2 == 1))
                    {
                        //Change the scale of knifes
                        m_obj.transform.localScale = new Vector2(0.8f, 0.8f);
                    }
                    else if ((m_currentLevel == 0 && m_currentTest % 2 == 1) || (m_currentLevel == 1 && m_currentTest % 2 == 1) || (m_currentLevel == 2 && m_currentTest % 2 == 0) || (m_currentLevel == 3 && m_currentTest % 2 == 0))
                    {
                        //Change the scale of knifes
                        m_obj.transform.localScale = new Vector2(-0.8f, 0.8f);
                    }

                    //Call the function
                    ClickKnife(m_obj);
                }

                if (eventString == "exit")
                {
                    //If the cursor exit outside the cloud
                    m_leave1 = true;

                    // Leaving a knife resets all four to their normal 0.8 size with the round's
                    // facing.
                    if ((m_currentLevel == 0 && m_currentTest % 2 == 0) || (m_currentLevel == 1 && m_currentTest % 2 == 0) || (m_currentLevel == 2 && m_currentTest % 2 == 1) || (m_currentLevel == 3 && m_currentTest % 2 == 1))
                    {
                        //Change the scale of knifes
                        m_knifeH1.transform.localScale = new Vector2(0.8f, 0.8f);
                        m_knifeH2.transform.localScale = new Vector2(0.8f, 0.8f);
                        m_knifeV1.transform.localScale = new Vector2(0.8f, 0.8f);
                        m_knifeV2.transform.localScale = new Vector2(0.8f, 0.8f);
                    }
                    else if ((m_currentLevel == 0 && m_currentTest % 2 == 1) || (m_currentLevel == 1 && m_currentTest % 2 == 1) || (m_currentLevel == 2 && m_currentTest % 2 == 0) || (m_currentLevel == 3 && m_currentTest % 2 == 0))
                    {
                        //Change the scale of knifes
                        m_knifeH1.transform.localScale = new Vector2(-0.8f, 0.8f);
                        m_knifeH2.transform.localScale = new Vector2(-0.8f, 0.8f);
                        m_knifeV1.transform.localScale = new Vector2(-0.8f, 0.8f);
                        m_knifeV2.transform.localScale = new Vector2(-0.8f, 0.8f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Entry point for pointer events on this section.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        //If it is during animation (animation runtime)
        if (m_duringAnimation)
        {
            // This check comes before the base handler, so the redo and status bar controls are
            // also ignored while an animation runs.
            return;
        }

        //Base mouse action (mouse click to redo and base from sectionmanager class
        base.MouseActions(sender, eventString);

        //If the game is blocked
        if (p_blocked)
        {
            // The base handler may set p_blocked, so this check has to come after that call.
            return;
        }

        //Condition if the cursor redo the text
        if (sender == p_redo && eventString == "down")
        {
            //Redo current text
            RedoCurrentTest();

            //Turn off iOS confirm button if it is turned on
            base.ChangeiOSConfirmButton(false);
        }

        //If the object is child of status bar, not the object in game => Break without do any function
        if (sender.transform.parent == p_statusBar.transform)
        {
            // Status bar children are handled by the base class; they would otherwise fall through
            // to the name test below.
            return;
        }

        // Tablets need a separate press-then-release flow, since hover events ("enter") are not
        // used there.
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }

        else
        {
            //Get the object name to find what the object is (cloud or knife)
            string a = sender.name.Substring(0, 3);

            //If the object is cloud
            if (a == "Pos")
            {
                //Save object
                m_obj = sender;

                if (eventString == "enter")
                {
                    //Change the object to show on or off based on cursor enter or duck to toggle
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                }

                // On desktop the press itself performs the action; there is no release step.
                if (eventString == "down")
                {
                    //Turn on/off the cloud
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;

                    //Call the function
                    ClickCloud(m_obj);
                }

                if (eventString == "exit")
                {
                    //Turn on/off the cloud
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                }
            }

            //If the object is clicked
            if (a == "KNF")
            {
                //Save object
                m_obj = sender;

                // Hover enlarges the knife to full size, keeping the round's facing.
                if (eventString == "enter")
                {
                    if ((m_currentLevel == 0 && m_currentTest % 2 == 0) || (m_currentLevel == 1 && m_currentTest % 2 == 0) || (m_currentLevel == 2 && m_currentTest % 2 == 1) || (m_currentLevel == 3 && m_currentTest % 2 == 1))
                    {
                        //Init and Change the scale of knifes
                        m_obj.transform.localScale = new Vector2(1, 1);
                    }
                    else if ((m_currentLevel == 0 && m_currentTest % 2 == 1) || (m_currentLevel == 1 && m_currentTest % 2 == 1) || (m_currentLevel == 2 && m_currentTest % 2 == 0) || (m_currentLevel == 3 && m_currentTest % 2 == 0))
                    {
                        //Init and Change the scale of knifes
                        m_obj.transform.localScale = new Vector2(-1, 1);
                    }
                }

                // Pressing fires at once: input is locked until the coroutine clears
                // m_duringAnimation.
                if (eventString == "down")
                {
                    //If it is during animation (animation runtime)
                    m_duringAnimation = true;

                    //Turn off cloud colliders
                    for (int i = 0; i < m_listCloud.Count; i++)
                    {
                        m_listCloud[i].GetComponent<BoxCollider2D>().enabled = false;
                    }

                    if ((m_currentLevel == 0 && m_currentTest % 2 == 0) || (m_currentLevel == 1 && m_currentTest % 2 == 0) || (m_currentLevel == 2 && m_currentTest % 2 == 1) || (m_currentLevel == 3 && m_currentTest % 2 == 1))
                    {
                        //Change the scale of knifes
                        m_obj.transform.localScale = new Vector2(0.8f, 0.8f);
                    }
                    else if ((m_currentLevel == 0 && m_currentTest % 2 == 1) || (m_currentLevel == 1 && m_currentTest % 2 == 1) || (m_currentLevel == 2 && m_currentTest % 2 == 0) || (m_currentLevel == 3 && m_currentTest % 2 == 0))
                    {
                        //Change the scale of knifes
                        m_obj.transform.localScale = new Vector2(-0.8f, 0.8f);
                    }
                    //Call the function
                    ClickKnife(m_obj);
                }

                if (eventString == "exit")
                {
                    if ((m_currentLevel == 0 && m_currentTest % 2 == 0) || (m_currentLevel == 1 && m_currentTest % 2 == 0) || (m_currentLevel == 2 && m_currentTest % 2 == 1) || (m_currentLevel == 3 && m_currentTest % 2 == 1))
                    {
                        //Change the scale of knifes
                        m_obj.transform.localScale = new Vector2(0.8f, 0.8f);
                    }
                    else if ((m_currentLevel == 0 && m_currentTest % 2 == 1) || (m_currentLevel == 1 && m_currentTest % 2 == 1) || (m_currentLevel == 2 && m_currentTest % 2 == 0) || (m_currentLevel == 3 && m_currentTest % 2 == 0))
                    {
                        //Change the scale of knifes
                        m_obj.transform.localScale = new Vector2(-0.8f, 0.8f);
                    }
                }
            }
        }
    }

    //This function is when the clouds get hit by knifes
    private void ClickCloud(GameObject obj)
    {
        //Check the cloud is correct or not
        if (obj.transform.GetChild(3).name.Substring(0, 1) == "Y")
        {
            //If it is during animation (animation runtime)
            m_duringAnimation = true;

            //Turn off cloud colliders
            for (int i = 0; i < m_listCloud.Count; i++)
            {
                m_listCloud[i].GetComponent<BoxCollider2D>().enabled = false;
            }

            //Change the object to show on or off
            obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            // Shows child 2, the wrong-answer look, in place of the normal and hover sprites.
            obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;

            //Start animation (make the cloud drop to the bottom)
            iTween.MoveTo(obj.transform.GetChild(3).gameObject, iTween.Hash("y", -4.5f, "speed", 3, "easetype", iTween.EaseType.linear, "oncomplete", "Failing", "oncompletetarget", gameObject));

            //Init beacon middle transform
            p_beaconMiddle.transform.position = new Vector2(obj.transform.GetChild(3).gameObject.transform.position.x - obj.transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().bounds.size.x / 2, 0);

            //Clear all knifes
            m_knifeH1.transform.position = new Vector2(100f, 100f);
            m_knifeH2.transform.position = new Vector2(100f, 100f);
            m_knifeV1.transform.position = new Vector2(100f, 100f);
            m_knifeV2.transform.position = new Vector2(100f, 100f);
        }

        //Check the cloud is correct or not
        else if (obj.transform.GetChild(3).name.Substring(0, 1) == "N")
        {
            //Delete the cloud
            obj.transform.position = new Vector2(100f, 100f);
            obj.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    //This function is used to turn off the light beam (graph interval)
    private void TurnOffLight(GameObject obj)
    {
        for (int i = 0; i < obj.transform.childCount - 1; i++)
        {
            obj.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    //This function is used to check the horizontal clouds position and the game object position (knifes) (condition: the clouds go to the same direction: left or right)
    IEnumerator CloudChildGraphHL(int a, GameObject obj, int b)
    {
        //Check the position of the first cloud game object child based on the position of the parent game object
        if (m_listCloud[a].transform.position.y == b)
        {
            //Check the first cloud is the symmtery graph
            if (m_listCloud[a].transform.GetChild(3).name.Substring(0, 1) == "Y" && m_listCloud[a].name.Substring(3, 1) == "9")
            {
                //Check the position of the second cloud game object child based on the position of the parent game object
                if (m_listCloud[a + 1].transform.position.y == b)
                {
                    //Check the second cloud is the symmtery graph
                    if (m_listCloud[a + 1].transform.GetChild(3).name.Substring(0, 1) == "Y" && m_listCloud[a + 1].name.Substring(3, 1) == "9")
                    {
                        //Turn off the light beam (graph interval)
                        TurnOffLight(m_listCloud[a].gameObject);
                        TurnOffLight(m_listCloud[a + 1].gameObject);

                        //Init the knife transform, go to the first cloud
                        obj.transform.position = new Vector2(obj.transform.position.x, obj.transform.position.y + obj.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                        iTween.MoveTo(obj, iTween.Hash("x", m_listCloud[a + 1].transform.position.x + 3f, "time", 2, "easetype", iTween.EaseType.linear));
                        // The wait matches the tween time; the blade is removed only after it
                        // finishes crossing.
                        yield return new WaitForSeconds(2);

                        //When the knife hit the cloud (sent to the second cloud)
                        obj.transform.position = new Vector2(100f, 100f);

                        //Change the object to show on or off
                        m_listCloud[a].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
                        // The picture's own sprite is hidden and its two halves (children 0 and 1)
                        // are shown, then moved 0.5 apart and shrunk.
                        m_listCloud[a].transform.GetChild(3).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCloud[a].transform.GetChild(3).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCloud[a + 1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
                        m_listCloud[a + 1].transform.GetChild(3).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCloud[a + 1].transform.GetChild(3).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

                        //Animation for the cloud
                        iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y", m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject.transform.position.y - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y", m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject.transform.position.y + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.2f);

                        //Animation for the cloud
                        iTween.MoveTo(m_listCloud[a + 1].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y", m_listCloud[a + 1].transform.GetChild(3).GetChild(0).gameObject.transform.position.y - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(m_listCloud[a + 1].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y", m_listCloud[a + 1].transform.GetChild(3).GetChild(1).gameObject.transform.position.y + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.5f);

                        //Shrink the cut graphs
                        iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.2f);
                        // Keeps the lock set while the second pair of halves is still
                        // shrinking. The clouds are only moved away afterwards, so Update cannot
                        // see the row as cleared before that happens.
                        m_duringAnimation = true;
                        iTween.ScaleTo(m_listCloud[a + 1].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.ScaleTo(m_listCloud[a + 1].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.5f);

                        //Animation for clouds
                        m_duringAnimation = false;

                        //Destroy clouds
                        m_listCloud[a].transform.position = new Vector2(100f, 100f);
                        m_listCloud[a + 1].transform.position = new Vector2(100f, 100f);
                    }

                    //Check the second cloud is not the symmtery graph
                    else if (m_listCloud[a + 1].transform.GetChild(3).name.Substring(0, 1) == "N" || m_listCloud[a + 1].name.Substring(3, 1) != "9")
                    {
                        //Turn off the light beam (graph interval)
                        TurnOffLight(m_listCloud[a].gameObject);
                        TurnOffLight(m_listCloud[a + 1].gameObject);

                        //Change the object to show on or off
                        m_listCloud[a + 1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;

                        //Init the knife transform, go to the first cloud
                        obj.transform.position = new Vector2(obj.transform.position.x, obj.transform.position.y + obj.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                        iTween.MoveTo(obj, iTween.Hash("x", m_listCloud[a + 1].transform.position.x - 1.15f, "time", 1, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(1);

                        //When the knife hit the cloud

                        //Change the object to show on or off
                        m_listCloud[a].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
                        m_listCloud[a].transform.GetChild(3).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCloud[a].transform.GetChild(3).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

                        //Destroy game object
                        obj.transform.position = new Vector2(100f, 100f);

                        //Animation for the cloud
                        iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y", m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject.transform.position.y - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y", m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject.transform.position.y + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.5f);

                        //Scale the state: 0.5 second
                        iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));

                        //Move transform
                        iTween.MoveTo(m_listCloud[a + 1].transform.GetChild(3).gameObject, iTween.Hash("y", -4.5f, "speed", 3f, "easetype", iTween.EaseType.linear, "oncomplete", "Failing", "oncompletetarget", gameObject));
                        p_beaconMiddle.transform.position = new Vector2(m_listCloud[a + 1].transform.GetChild(3).gameObject.transform.position.x - m_listCloud[a + 1].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().bounds.size.x / 2, 0);
                    }
                }

                //If the second cloud is not correct
                else
                {
                    //Turn off the light beam (graph interval)
                    TurnOffLight(m_listCloud[a].gameObject);

                    //Init the knife transform, go to the first cloud
                    obj.transform.position = new Vector2(obj.transform.position.x, obj.transform.position.y + obj.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                    iTween.MoveTo(obj, iTween.Hash("x", m_listCloud[a].transform.position.x + 3f, "time", 2, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(2);

                    //When the knife hit the cloud (destroy knife and cloud)
                    m_listCloud[a].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[a].transform.GetChild(3).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[a].transform.GetChild(3).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    obj.transform.position = new Vector2(100f, 100f);

                    //Animation for the cloud
                    iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y", m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject.transform.position.y - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y", m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject.transform.position.y + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.5f);

                    //Animation for the cloud
                    iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.5f);

                    //Animation for the cloud
                    m_duringAnimation = false;

                    //Destroy cloud
                    m_listCloud[a].transform.position = new Vector2(100f, 100f);
                }
            }

            //If the first cloud is not correct
            else if (m_listCloud[a].transform.GetChild(3).name.Substring(0, 1) == "N" || m_listCloud[a].name.Substring(3, 1) != "9")
            {
                //Turn off the light beam (graph interval)
                for (int i = 0; i < m_listCloud[a].transform.childCount - 2; i++)
                {
                    m_listCloud[a].transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
                }
                m_listCloud[a].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;

                //Init the knife transform, go to the first cloud
                obj.transform.position = new Vector2(obj.transform.position.x, obj.transform.position.y + obj.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                iTween.MoveTo(obj, iTween.Hash("x", m_listCloud[a].transform.position.x - 1.15f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.5f);
                obj.transform.position = new Vector2(100, 100);

                //Move transform
                iTween.MoveTo(m_listCloud[a].transform.GetChild(3).gameObject, iTween.Hash("y", -4.5f, "speed", 3f, "easetype", iTween.EaseType.linear, "oncomplete", "Failing", "oncompletetarget", gameObject));
                p_beaconMiddle.transform.position = new Vector2(m_listCloud[a].transform.GetChild(3).gameObject.transform.position.x - m_listCloud[a].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().bounds.size.x / 2, 0);
            }
        }

        //If the position of the first cloud game object child based on the position of the parent game object is wrong, but the second cloud position is correct
        else if (m_listCloud[a + 1].transform.position.y == b)
        {
            //Check the second cloud is the symmtery graph
            if (m_listCloud[a + 1].transform.GetChild(3).name.Substring(0, 1) == "Y" && m_listCloud[a + 1].name.Substring(3, 1) == "9")
            {
                //Turn off the light beam (graph interval)
                TurnOffLight(m_listCloud[a + 1].gameObject);

                //Init the knife transform, go to the first cloud
                obj.transform.position = new Vector2(obj.transform.position.x, obj.transform.position.y + obj.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                iTween.MoveTo(obj, iTween.Hash("x", m_listCloud[a + 1].transform.position.x + 3f, "time", 2, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(2);
                obj.transform.position = new Vector2(100, 100);

                //When the knife hit the cloud

                //Change the object to show on or off
                m_listCloud[a + 1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
                m_listCloud[a + 1].transform.GetChild(3).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                m_listCloud[a + 1].transform.GetChild(3).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

                //Animation for the cloud
                iTween.MoveTo(m_listCloud[a + 1].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y", m_listCloud[a + 1].transform.GetChild(3).GetChild(0).gameObject.transform.position.y - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_listCloud[a + 1].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y", m_listCloud[a + 1].transform.GetChild(3).GetChild(1).gameObject.transform.position.y + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.5f);

                //Animation for the cloud
                iTween.ScaleTo(m_listCloud[a + 1].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.ScaleTo(m_listCloud[a + 1].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.5f);

                //Animation for the cloud
                m_duringAnimation = false;

                //Destroy objects
                m_listCloud[a + 1].transform.position = new Vector2(100f, 100f);
            }

            //Check the second cloud is not the symmtery graph
            else if (m_listCloud[a + 1].transform.GetChild(3).name.Substring(0, 1) == "N" || m_listCloud[a + 1].name.Substring(3, 1) != "9")
            {
                //Turn off the light beam (graph interval)
                TurnOffLight(m_listCloud[a + 1].gameObject);
                m_listCloud[a + 1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;

                //Init the knife transform, go to the first cloud
                obj.transform.position = new Vector2(obj.transform.position.x, obj.transform.position.y + obj.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                iTween.MoveTo(obj, iTween.Hash("x", m_listCloud[a + 1].transform.position.x - 1.15f, "time", 2, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(2);
                obj.transform.position = new Vector2(100, 100);

                //When the knife hit the cloud

                //Move transform
                iTween.MoveTo(m_listCloud[a + 1].transform.GetChild(3).gameObject, iTween.Hash("y", -4.5f, "speed", 3f, "easetype", iTween.EaseType.linear, "oncomplete", "Failing", "oncompletetarget", gameObject));
                p_beaconMiddle.transform.position = new Vector2(m_listCloud[a + 1].transform.GetChild(3).gameObject.transform.position.x - m_listCloud[a + 1].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().bounds.size.x / 2, 0);
            }
        }
    }

    //This function is used to check the horizontal clouds position and the game object position (knifes) (condition: move the clouds to completely opposite directions)
    //This is the same with the one in the above
    IEnumerator CloudChildGraphHR(int a, GameObject obj, int b)
    {
        // The right cloud is still in place in this row.
        if (m_listCloud[a].transform.position.y == b)
        {
            if (m_listCloud[a].transform.GetChild(3).name.Substring(0, 1) == "Y" && m_listCloud[a].name.Substring(3, 1) == "9")
            {
                // The right cloud is a valid cut; now the left cloud is checked.
                if (m_listCloud[a - 1].transform.position.y == b)
                {
                    // Both are valid cuts: both pictures split and both clouds are removed.
                    if (m_listCloud[a - 1].transform.GetChild(3).name.Substring(0, 1) == "Y" && m_listCloud[a - 1].name.Substring(3, 1) == "9")
                    {
                        TurnOffLight(m_listCloud[a].gameObject);
                        TurnOffLight(m_listCloud[a - 1].gameObject);
                        obj.transform.position = new Vector2(obj.transform.position.x, obj.transform.position.y + obj.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                        iTween.MoveTo(obj, iTween.Hash("x", m_listCloud[a - 1].transform.position.x - 3f, "time", 2, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(2);
                        obj.transform.position = new Vector2(100f, 100f);

                        m_listCloud[a].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
                        m_listCloud[a].transform.GetChild(3).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCloud[a].transform.GetChild(3).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCloud[a - 1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
                        m_listCloud[a - 1].transform.GetChild(3).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCloud[a - 1].transform.GetChild(3).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

                        iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y", m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject.transform.position.y - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y", m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject.transform.position.y + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.2f);
                        iTween.MoveTo(m_listCloud[a - 1].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y", m_listCloud[a - 1].transform.GetChild(3).GetChild(0).gameObject.transform.position.y - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(m_listCloud[a - 1].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y", m_listCloud[a - 1].transform.GetChild(3).GetChild(1).gameObject.transform.position.y + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.5f);

                        iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.2f);
                        iTween.ScaleTo(m_listCloud[a - 1].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.ScaleTo(m_listCloud[a - 1].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.5f);

                        // The lock is cleared only after both clouds are removed.
                        m_listCloud[a].transform.position = new Vector2(100f, 100f);
                        m_listCloud[a - 1].transform.position = new Vector2(100f, 100f);
                        m_duringAnimation = false;
                    }
                    else if (m_listCloud[a - 1].transform.GetChild(3).name.Substring(0, 1) == "N" || m_listCloud[a - 1].name.Substring(3, 1) != "9")
                    {
                        TurnOffLight(m_listCloud[a].gameObject);
                        TurnOffLight(m_listCloud[a - 1].gameObject);
                        m_listCloud[a - 1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;

                        obj.transform.position = new Vector2(obj.transform.position.x, obj.transform.position.y + obj.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                        iTween.MoveTo(obj, iTween.Hash("x", m_listCloud[a - 1].transform.position.x + 0.93f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.8f);
                        m_listCloud[a].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
                        m_listCloud[a].transform.GetChild(3).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCloud[a].transform.GetChild(3).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

                        iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y", m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject.transform.position.y - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y", m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject.transform.position.y + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.5f);

                        iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        obj.transform.position = new Vector2(100f, 100f);
                        iTween.MoveTo(m_listCloud[a - 1].transform.GetChild(3).gameObject, iTween.Hash("y", -4.5f, "speed", 3f, "easetype", iTween.EaseType.linear, "oncomplete", "Failing", "oncompletetarget", gameObject));
                        p_beaconMiddle.transform.position = new Vector2(m_listCloud[a - 1].transform.GetChild(3).gameObject.transform.position.x - m_listCloud[a - 1].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().bounds.size.x / 2, 0);
                    }
                }
                else
                {
                    TurnOffLight(m_listCloud[a].gameObject);
                    obj.transform.position = new Vector2(obj.transform.position.x, obj.transform.position.y + obj.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                    iTween.MoveTo(obj, iTween.Hash("x", m_listCloud[a].transform.position.x - 3f, "time", 2, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(2);

                    m_listCloud[a].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[a].transform.GetChild(3).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[a].transform.GetChild(3).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    obj.transform.position = new Vector2(100f, 100f);

                    iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y", m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject.transform.position.y - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y", m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject.transform.position.y + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.5f);

                    iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.5f);

                    m_duringAnimation = false;
                    m_listCloud[a].transform.position = new Vector2(100f, 100f);
                }
            }
            else if (m_listCloud[a].transform.GetChild(3).name.Substring(0, 1) == "N" || m_listCloud[a].name.Substring(3, 1) != "9")
            {
                for (int i = 0; i < m_listCloud[a].transform.childCount - 2; i++)
                {
                    m_listCloud[a].transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
                }
                m_listCloud[a].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;

                obj.transform.position = new Vector2(obj.transform.position.x, obj.transform.position.y + obj.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                iTween.MoveTo(obj, iTween.Hash("x", m_listCloud[a].transform.position.x + 0.93f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.8f);
                obj.transform.position = new Vector2(100, 100);
                iTween.MoveTo(m_listCloud[a].transform.GetChild(3).gameObject, iTween.Hash("y", -4.5f, "speed", 3f, "easetype", iTween.EaseType.linear, "oncomplete", "Failing", "oncompletetarget", gameObject));
                p_beaconMiddle.transform.position = new Vector2(m_listCloud[a].transform.GetChild(3).gameObject.transform.position.x - m_listCloud[a].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().bounds.size.x / 2, 0);
            }
        }
        else if (m_listCloud[a - 1].transform.position.y == b)
        {
            if (m_listCloud[a - 1].transform.GetChild(3).name.Substring(0, 1) == "Y" && m_listCloud[a - 1].name.Substring(3, 1) == "9")
            {
                TurnOffLight(m_listCloud[a - 1].gameObject);
                obj.transform.position = new Vector2(obj.transform.position.x, obj.transform.position.y + obj.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                iTween.MoveTo(obj, iTween.Hash("x", m_listCloud[a - 1].transform.position.x - 3f, "time", 2, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(2);
                obj.transform.position = new Vector2(100, 100);

                m_listCloud[a - 1].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
                m_listCloud[a - 1].transform.GetChild(3).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                m_listCloud[a - 1].transform.GetChild(3).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;

                iTween.MoveTo(m_listCloud[a - 1].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y", m_listCloud[a - 1].transform.GetChild(3).GetChild(0).gameObject.transform.position.y - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_listCloud[a - 1].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y", m_listCloud[a - 1].transform.GetChild(3).GetChild(1).gameObject.transform.position.y + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.5f);

                iTween.ScaleTo(m_listCloud[a - 1].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.ScaleTo(m_listCloud[a - 1].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.5f);

                m_duringAnimation = false;
                m_listCloud[a - 1].transform.position = new Vector2(100f, 100f);
            }
            else if (m_listCloud[a - 1].transform.GetChild(3).name.Substring(0, 1) == "N" || m_listCloud[a - 1].name.Substring(3, 1) != "9")
            {
                TurnOffLight(m_listCloud[a - 1].gameObject);
                m_listCloud[a - 1].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                obj.transform.position = new Vector2(obj.transform.position.x, obj.transform.position.y + obj.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                iTween.MoveTo(obj, iTween.Hash("x", m_listCloud[a - 1].transform.position.x + 0.93f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.8f);
                obj.transform.position = new Vector2(100, 100);
                iTween.MoveTo(m_listCloud[a - 1].transform.GetChild(3).gameObject, iTween.Hash("y", -4.5f, "speed", 3f, "easetype", iTween.EaseType.linear, "oncomplete", "Failing", "oncompletetarget", gameObject));
                p_beaconMiddle.transform.position = new Vector2(m_listCloud[a - 1].transform.GetChild(3).gameObject.transform.position.x - m_listCloud[a - 1].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().bounds.size.x / 2, 0);
            }
        }
    }

    //This function is used to check the vertical clouds position and the game object position (knifes)
    IEnumerator CloudChildGraphV(int a, GameObject obj, int b, int c)
    {
        if (m_listCloud[a].transform.position.y == b)
        {
            // The bottom cloud is a valid cut; the top one decides how far the blade goes.
            if (m_listCloud[a].transform.GetChild(3).name.Substring(0, 1) == "Y" && m_listCloud[a].name.Substring(3, 1) == "0")
            {
                if (m_listCloud[a - 2].transform.position.y == c)
                {
                    if (m_listCloud[a - 2].transform.GetChild(3).name.Substring(0, 1) == "Y" && m_listCloud[a - 2].name.Substring(3, 1) == "0")
                    {
                        TurnOffLight(m_listCloud[a].gameObject);
                        TurnOffLight(m_listCloud[a - 2].gameObject);
                        obj.transform.position = new Vector2(obj.transform.position.x + obj.GetComponent<SpriteRenderer>().bounds.size.x / 2, obj.transform.position.y);
                        // On a full cut the blade rises to 1.5 above the top cloud: 3 + 1.5 = 4.5.
                        iTween.MoveTo(obj, iTween.Hash("y", m_listCloud[a - 2].transform.position.y + 1.5f, "time", 1, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(1);
                        m_listCloud[a].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;

                        m_listCloud[a].transform.GetChild(3).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCloud[a].transform.GetChild(3).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCloud[a - 2].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
                        m_listCloud[a - 2].transform.GetChild(3).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCloud[a - 2].transform.GetChild(3).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        obj.transform.position = new Vector2(100f, 100f);

                        iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject.transform.position.x - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject.transform.position.x + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.2f);
                        iTween.MoveTo(m_listCloud[a - 2].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", m_listCloud[a - 2].transform.GetChild(3).GetChild(0).gameObject.transform.position.x - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(m_listCloud[a - 2].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", m_listCloud[a - 2].transform.GetChild(3).GetChild(1).gameObject.transform.position.x + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.5f);

                        iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.2f);
                        iTween.ScaleTo(m_listCloud[a - 2].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.ScaleTo(m_listCloud[a - 2].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.5f);

                        // Both clouds are removed before the lock is cleared.
                        m_listCloud[a].transform.position = new Vector2(100f, 100f);
                        m_listCloud[a - 2].transform.position = new Vector2(100f, 100f);
                        m_duringAnimation = false;
                    }
                    else if (m_listCloud[a - 2].transform.GetChild(3).name.Substring(0, 1) == "N" || m_listCloud[a - 2].name.Substring(3, 1) != "0")
                    {
                        TurnOffLight(m_listCloud[a].gameObject);
                        TurnOffLight(m_listCloud[a - 2].gameObject);
                        m_listCloud[a - 2].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                        obj.transform.position = new Vector2(obj.transform.position.x + obj.GetComponent<SpriteRenderer>().bounds.size.x / 2, obj.transform.position.y);
                        iTween.MoveTo(obj, iTween.Hash("y", m_listCloud[a - 2].transform.position.x - 0.71f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.8f);
                        m_listCloud[a].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
                        m_listCloud[a].transform.GetChild(3).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCloud[a].transform.GetChild(3).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                        obj.transform.position = new Vector2(100f, 100f);

                        iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject.transform.position.x - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject.transform.position.x + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        yield return new WaitForSeconds(0.5f);

                        iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                        obj.transform.position = new Vector2(100f, 100f);
                        iTween.MoveTo(m_listCloud[a - 2].transform.GetChild(3).gameObject, iTween.Hash("y", -4.5f, "speed", 3f, "easetype", iTween.EaseType.linear, "oncomplete", "Failing", "oncompletetarget", gameObject));
                        p_beaconMiddle.transform.position = new Vector2(m_listCloud[a - 2].transform.GetChild(3).gameObject.transform.position.x - m_listCloud[a - 2].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().bounds.size.x / 2, 0);
                    }
                }
                else
                {
                    TurnOffLight(m_listCloud[a].gameObject);
                    obj.transform.position = new Vector2(obj.transform.position.x + obj.GetComponent<SpriteRenderer>().bounds.size.x / 2, obj.transform.position.y);
                    iTween.MoveTo(obj, iTween.Hash("y", m_listCloud[a].transform.position.y + 1.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.8f);

                    m_listCloud[a].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[a].transform.GetChild(3).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[a].transform.GetChild(3).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                    obj.transform.position = new Vector2(100f, 100f);

                    iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject.transform.position.x - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject.transform.position.x + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.5f);

                    iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                    yield return new WaitForSeconds(0.5f);

                    m_duringAnimation = false;
                    m_listCloud[a].transform.position = new Vector2(100f, 100f);
                }
            }
            else if (m_listCloud[a].transform.GetChild(3).name.Substring(0, 1) == "N" || m_listCloud[a].name.Substring(3, 1) != "0")
            {
                for (int i = 0; i < m_listCloud[a].transform.childCount - 2; i++)
                {
                    m_listCloud[a].transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
                }
                m_listCloud[a].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                obj.transform.position = new Vector2(obj.transform.position.x + obj.GetComponent<SpriteRenderer>().bounds.size.x / 2, obj.transform.position.y);
                iTween.MoveTo(obj, iTween.Hash("y", m_listCloud[a].transform.position.y - 0.71f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.6f);
                obj.transform.position = new Vector2(100, 100);
                iTween.MoveTo(m_listCloud[a].transform.GetChild(3).gameObject, iTween.Hash("y", -4.5f, "speed", 3f, "easetype", iTween.EaseType.linear, "oncomplete", "Failing", "oncompletetarget", gameObject));
                p_beaconMiddle.transform.position = new Vector2(m_listCloud[a].transform.GetChild(3).gameObject.transform.position.x - m_listCloud[a].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().bounds.size.x / 2, 0);
            }
        }
        else if (m_listCloud[a - 2].transform.position.y == c)
        {
            if (m_listCloud[a - 2].transform.GetChild(3).name.Substring(0, 1) == "Y" && m_listCloud[a - 2].name.Substring(3, 1) == "0")
            {
                TurnOffLight(m_listCloud[a - 2].gameObject);
                obj.transform.position = new Vector2(obj.transform.position.x + obj.GetComponent<SpriteRenderer>().bounds.size.x / 2, obj.transform.position.y);
                iTween.MoveTo(obj, iTween.Hash("y", m_listCloud[a - 2].transform.position.y + 1.5f, "time", 1, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(1);
                m_listCloud[a - 2].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
                m_listCloud[a - 2].transform.GetChild(3).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                m_listCloud[a - 2].transform.GetChild(3).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                obj.transform.position = new Vector2(100f, 100f);
                iTween.MoveTo(m_listCloud[a - 2].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", m_listCloud[a - 2].transform.GetChild(3).GetChild(0).gameObject.transform.position.x - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.MoveTo(m_listCloud[a - 2].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", m_listCloud[a - 2].transform.GetChild(3).GetChild(1).gameObject.transform.position.x + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.5f);
                iTween.ScaleTo(m_listCloud[a - 2].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                iTween.ScaleTo(m_listCloud[a - 2].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.5f);

                m_listCloud[a - 2].transform.position = new Vector2(100f, 100f);
                m_duringAnimation = false;
            }
            else if (m_listCloud[a - 2].transform.GetChild(3).name.Substring(0, 1) == "N" || m_listCloud[a - 2].name.Substring(3, 1) != "0")
            {
                TurnOffLight(m_listCloud[a - 2].gameObject);
                m_listCloud[a - 2].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                obj.transform.position = new Vector2(obj.transform.position.x + obj.GetComponent<SpriteRenderer>().bounds.size.x / 2, obj.transform.position.y);
                iTween.MoveTo(obj, iTween.Hash("y", m_listCloud[a - 2].transform.position.x - 0.71f, "time", 0.8f, "easetype", iTween.EaseType.linear));
                yield return new WaitForSeconds(0.8f);
                obj.transform.position = new Vector2(100, 100);
                iTween.MoveTo(m_listCloud[a - 2].transform.GetChild(3).gameObject, iTween.Hash("y", -4.5f, "speed", 3f, "easetype", iTween.EaseType.linear, "oncomplete", "Failing", "oncompletetarget", gameObject));
                p_beaconMiddle.transform.position = new Vector2(m_listCloud[a - 2].transform.GetChild(3).gameObject.transform.position.x - m_listCloud[a - 2].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().bounds.size.x / 2, 0);
            }
        }
    }

    //This function is used to check when the knife hit the cloud
    private void ClickKnife(GameObject obj)
    {
        if (obj.name.Substring(3, 2) == "H1")
        {
            if ((m_currentLevel == 0 && m_currentTest % 2 == 0) || (m_currentLevel == 1 && m_currentTest % 2 == 0) || (m_currentLevel == 2 && m_currentTest % 2 == 1) || (m_currentLevel == 3 && m_currentTest % 2 == 1))
            {
                // Left-start H1: row y = 3, with cloud 0 on the left.
                StartCoroutine(CloudChildGraphHL(0, obj, 3));
            }
            else if ((m_currentLevel == 0 && m_currentTest % 2 == 1) || (m_currentLevel == 1 && m_currentTest % 2 == 1) || (m_currentLevel == 2 && m_currentTest % 2 == 0) || (m_currentLevel == 3 && m_currentTest % 2 == 0))
            {
                // Right-start H1: row y = 3, with cloud 1 on the right.
                StartCoroutine(CloudChildGraphHR(1, obj, 3));
            }
        }
        else if (obj.name.Substring(3, 2) == "H2")
        {
            if ((m_currentLevel == 0 && m_currentTest % 2 == 0) || (m_currentLevel == 1 && m_currentTest % 2 == 0) || (m_currentLevel == 2 && m_currentTest % 2 == 1) || (m_currentLevel == 3 && m_currentTest % 2 == 1))
            {
                // Left-start H2: row y = -1, with cloud 2 on the left.
                StartCoroutine(CloudChildGraphHL(2, obj, -1));
            }
            else if ((m_currentLevel == 0 && m_currentTest % 2 == 1) || (m_currentLevel == 1 && m_currentTest % 2 == 1) || (m_currentLevel == 2 && m_currentTest % 2 == 0) || (m_currentLevel == 3 && m_currentTest % 2 == 0))
            {
                // Right-start H2: row y = -1, with cloud 3 on the right.
                StartCoroutine(CloudChildGraphHR(3, obj, -1));
            }

        }
        else if (obj.name.Substring(3, 2) == "V1")
        {
            // V1: the left column, cloud 2 below cloud 0.
            StartCoroutine(CloudChildGraphV(2, obj, -1, 3));
        }
        else if (obj.name.Substring(3, 2) == "V2")
        {
            // V2: the right column, cloud 3 below cloud 1.
            StartCoroutine(CloudChildGraphV(3, obj, -1, 3));
        }
    }

    //This function is used when the player clears all the clouds
    private void PassTrouble()
    {
        //Start animation
        m_duringAnimation = true;
        //Clear all knifes
        m_knifeH1.transform.position = new Vector2(100f, 100f);
        m_knifeH2.transform.position = new Vector2(100f, 100f);
        m_knifeV1.transform.position = new Vector2(100f, 100f);
        m_knifeV2.transform.position = new Vector2(100f, 100f);

        //Exercices is correct
        m_currentTestIsCorrect = true;
        //Call function to finish current text
        Finish();
    }

    //This function is used when player wrongly answer
    private void Failing()
    {
        //Block input during the animation
        m_duringAnimation = true;
        //Clear all knifes
        m_knifeH1.transform.position = new Vector2(100f, 100f);
        m_knifeH2.transform.position = new Vector2(100f, 100f);
        m_knifeV1.transform.position = new Vector2(100f, 100f);
        m_knifeV2.transform.position = new Vector2(100f, 100f);

        //Exercices is wrong
        m_currentTestIsCorrect = false;
        //Call function to finish current text
        Finish();
    }

    //Init all the fonts
    private void InitAllfont()
    {
    }

    //This function is to start new test
    protected override void NewTest()
    {
        //Destroy the clouds
        DesstroyList(m_listCloud);

        //Destroy the graphs
        DesstroyList(m_listGraphSymmetry);
        DesstroyList(m_listNotGraphSymmetry);

        //Destroy background and cloud 
        Destroy(m_bj);
        Destroy(m_bj_border);
        Destroy(m_cloud);

        //Destroy the graphs
        Destroy(m_graphnotsymmetry);
        Destroy(m_graphsymmetry);

        //Destroy the knifes
        Destroy(m_knifeH1);
        Destroy(m_knifeH2);
        Destroy(m_knifeV1);
        Destroy(m_knifeV2);

        //Destroy the positions of the knife check
        Destroy(m_position1);
        Destroy(m_position2);
        Destroy(m_position3);
        Destroy(m_position4);

        //Finish animation
        m_duringAnimation = false;
        //Turn off the condition
        m_enteroncee = false;
        //Build the ui for this section manager class
        BuildSectionUI();
        //Change the iOS confirm buttons
        ChangeiOSConfirmButton(false);
    }

    //This function is to destroy a list
    private void DesstroyList(List<GameObject> list)
    {
        // Destroy is deferred to the end of the frame, so the list can be cleared right away
        // without the objects disappearing mid-loop.
        for(int i = 0; i < list.Count; i++)
        {
            Destroy(list[i]);
        }
        list.Clear();
    }

    //This function updates the player on failure
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    private void StartAnimation()
    {

    }

    //Based on the condition (right or wrong) to finish the test
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            //Passed
            m_currentTest++;
            float progress = (float)m_currentTest / (float)m_maxTest;
            //Call the function to update the player image
            UpdatePlayerOnSuccess();
            //Call the function to update the status bar
            UpdateStatusBarOnSuccess(progress);
        }

        else
        {
            //Failed
            //Call the function to update the player image
            UpdatePlayerOnFailure();
            //Call the function to update the status bar
            UpdateStatusBarOnFailure();
        }
    }

    //This function is to wait on failing
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1);
        OnTestFinished();
    }
}
