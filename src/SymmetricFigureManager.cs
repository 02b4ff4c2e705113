/*
 * Runs a symmetry exercise: each round puts level + 1 clouds on the board, each carrying a copy of
 * a figure chosen by index from a container, and the player must clear them all. A figure whose
 * name carries a number above 19 is cleared by tapping its cloud. Any other figure is cleared by
 * the knife whose direction suits its cloud's rotation (horizontal near 90 degrees, vertical
 * otherwise), and tapping such a figure fails the round. Input reaches MouseActions, which hands
 * it to iOSMouseActions on tablets; each action starts a coroutine while m_duringAnimation blocks
 * further events. Knife coroutines chain from cloud to cloud along a row or column and stop at the
 * first cloud they cannot cut, so the order of clearing matters. Cleared clouds are moved to
 * (100,100), Examize passes the round once all are there, and NewTest rebuilds every scene object
 * for the slot in m_currentTest, using figure indices drawn once at start for all m_maxTest
 * rounds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// The p_ fields and the UpdatePlayer, UpdateStatusBar and OnTestFinished calls used here come from
/// SectionManager; this class supplies the board, the input routing and the round outcome.
/// </summary>
public class SymmetricFigureManager : SectionManager
{   
    #region other variables
    /// <summary>
    /// Off-screen instance of m_bjPrefabs. BuildSectionUI copies only its sprite onto the scene
    /// object named Background, and NewTest destroys it each round.
    /// </summary>
    GameObject m_bj;
    /// <summary>
    /// Instance of the border prefab, placed in view at the top (y 5.73) by BuildSectionUI.
    /// </summary>
    GameObject m_bj_border;
    /// <summary>
    /// Template cloud kept at (100,100). InitGraphPos clones it once per figure; the template
    /// itself never takes part in play.
    /// </summary>
    GameObject m_cloud;
    /// <summary>
    /// Parked instance of the figure container. Its children, addressed by the indices 0 to 26
    /// stored in m_listgraphnumber, are the templates that InitGraph copies.
    /// </summary>
    GameObject m_graphsymmetry;
    /// <summary>
    /// Horizontal knife used at every level. At level 3 it serves the top row and m_knifeH2 the
    /// bottom row; m_knifeH2 is placed on the board only at level 3.
    /// </summary>
    GameObject m_knifeH1;
    GameObject m_knifeH2;
    /// <summary>
    /// Vertical knives, one below each column. V1 is used at every level, V2 from level 1 up, and
    /// V3 only at level 2; an unused knife stays at (100,100).
    /// </summary>
    GameObject m_knifeV1;
    GameObject m_knifeV2;
    GameObject m_knifeV3;
    /// <summary>
    /// Object of the latest input event. MouseGraph reads it as the tapped cloud, and the knife
    /// coroutines read its position or name to choose a row, column or cloud.
    /// </summary>
    GameObject m_obj;
    /// <summary>
    /// Clouds of the current round in layout order, index-matched with m_listGraph. A removed cloud
    /// stays in the list but is moved to (100,100), and every later check uses that position to
    /// tell it is gone.
    /// </summary>
    List<GameObject> m_listCloud = new List<GameObject>();
    List<GameObject> m_listGraph = new List<GameObject>();
    /// <summary>
    /// Half the cloud sprite's width and height, and below, half the knife sizes; all are measured
    /// in BuildSectionUI and zeroed by NewTest.
    /// </summary>
    float m_cloudwidth;
    float m_cloudheight;
    float m_knifeH;
    float m_knifeV;
    /// <summary>
    /// Figure indices for every round, level + 1 per round, drawn once in InitGameVariables.
    /// NewTest keeps the list, so a rebuilt round shows the same figures as before.
    /// </summary>
    List<int> m_listgraphnumber = new List<int>();
    /// <summary>
    /// Scratch flag of Examize: true while at least one cloud is still on the board.
    /// </summary>
    bool m_enteronce;
    /// <summary>
    /// Set by PassTrouble and cleared only by NewTest, so a round can pass only once.
    /// </summary>
    bool m_pass;
    /// <summary>
    /// Tablet press flags for a cloud, a horizontal knife and a vertical knife. A "down" sets one,
    /// an "exit" clears it, and "up" acts only while it is set.
    /// </summary>
    bool m_click;
    bool m_click1;
    bool m_click2;
    /// <summary>
    /// Rounds per section. It also divides the figure list length in InitGraph and the progress
    /// fill in Finish, so changing it changes both.
    /// </summary>
    int m_maxTest = 6;
    /// <summary>
    /// Slot of the current round in m_listgraphnumber, counted from 0. Only a success in Finish
    /// advances it.
    /// </summary>
    int m_currentTest;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Input lock. It is set when a coroutine starts and by PassTrouble and Failing, and cleared on
    /// the coroutines' ending paths and by NewTest.
    /// </summary>
    bool m_duringAnimation;
    /// <summary>
    /// Level read from GameController. The figure count, layout, rotation and knife code handle
    /// only the values 0 to 3.
    /// </summary>
    int m_currentLevel;
    /// <summary>
    /// Prefabs loaded from p_assetBundle by LoadAssetBundle and instantiated again in
    /// BuildSectionUI for every round.
    /// </summary>
    GameObject m_bjPrefabs;
    GameObject m_bj_borderPrefabs;
    GameObject m_cloudPrefabs;
    GameObject m_graphsymmetryPrefabs;
    GameObject m_knifeHPrefabs;
    GameObject m_KnifeVPrefabs;
    #endregion

    // MonoBehaviour

	#region MonoBehaviour
    void Start()
    {
        // Order matters. Prefabs must be loaded before BuildSectionUI creates them. The figure
        // list and m_currentTest must be set before BuildSectionUI, because it calls InitGraph.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        // InitRotation reads the parity of this round number, and InitGraph uses it to find the
        // round's first entry in m_listgraphnumber.
        m_currentTest = 0;
        //BuildUI
        BuildSectionUI();
        InitAllfont();
    }


    /// <summary>
    /// Nothing runs per frame; the section is driven entirely by input events and coroutines.
    /// </summary>
    void Update()
    {

    }
    protected override void LoadAssetBundle()
    {
        // Each asset is looked up by name. AssetBundle.LoadAsset returns null for a missing name,
        // and the Instantiate calls in BuildSectionUI would then throw.
        m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section0_bj");
        m_cloudPrefabs = p_assetBundle.LoadAsset<GameObject>("section0_cloud");
        m_graphsymmetryPrefabs = p_assetBundle.LoadAsset<GameObject>("section0_graphsymmetry");
        m_knifeHPrefabs = p_assetBundle.LoadAsset<GameObject>("section0_knifeH");
        m_KnifeVPrefabs = p_assetBundle.LoadAsset<GameObject>("section0_knifeV");
        m_bj_borderPrefabs = p_assetBundle.LoadAsset<GameObject>("section0_bj_border");
    }
    #endregion
    // SectionManager
    #region SectionManager

    protected override void InitGameVariables()
    {
        // For a level outside 0 to 3, InitGraphcount adds nothing, so InitGraph and InitGraphPos
        // create no figures or clouds.
        m_currentLevel = GameController.Instance.currentLevel;
        // All m_maxTest rounds are drawn here, before any round is built. Example at level 1: six
        // calls add two indices each, 12 entries in total.
        for (int i = 0; i < m_maxTest; i++)
        {
            InitGraphcount();
        }
    }
    /// <summary>
    /// Sets which way each cloud's axis lies. A cloud at 90 degrees needs the horizontal knife, and
    /// a cloud at 0 degrees needs the vertical knife. The pattern swaps between even and odd
    /// rounds. This only covers levels 0 to 3, and m_listCloud must already contain level + 1
    /// clouds.
    /// </summary>
    void InitRotation()
    {
        // Even round numbers use this table. Example: level 2, round 0 gives 90, 0 and 90 degrees,
        // so clouds 0 and 2 take the horizontal knife and cloud 1 its vertical knife. Because the
        // horizontal sweep halts at the first cloud it cannot cut, cloud 1 has to be cleared
        // before that sweep.
        if (m_currentTest % 2 == 0)
        {
            switch (m_currentLevel)
            {
                case 0:
                    m_listCloud[0].transform.rotation = Quaternion.Euler(0, 0, 90);
                    break;
                case 1:
                    m_listCloud[0].transform.rotation = Quaternion.Euler(0, 0, 90);
                    m_listCloud[1].transform.rotation = Quaternion.Euler(0, 0, 0);
                    break;
                case 2:
                    m_listCloud[0].transform.rotation = Quaternion.Euler(0, 0, 90);
                    m_listCloud[1].transform.rotation = Quaternion.Euler(0, 0, 0);
                    m_listCloud[2].transform.rotation = Quaternion.Euler(0, 0, 90);
                    break;
                case 3:
                    m_listCloud[0].transform.rotation = Quaternion.Euler(0, 0, 90);
                    m_listCloud[1].transform.rotation = Quaternion.Euler(0, 0, 90);
                    m_listCloud[2].transform.rotation = Quaternion.Euler(0, 0, 0);
                    m_listCloud[3].transform.rotation = Quaternion.Euler(0, 0, 0);
                    break;
            }
        }
        else
        {
            // Odd round numbers use this table. Example: level 1, round 3 gives cloud 0 at 0
            // degrees and cloud 1 at 90, the reverse of the even pattern.
            switch (m_currentLevel)
            {
                case 0:
                    m_listCloud[0].transform.rotation = Quaternion.Euler(0, 0, 0);
                    break;
                case 1:
                    m_listCloud[0].transform.rotation = Quaternion.Euler(0, 0, 0);
                    m_listCloud[1].transform.rotation = Quaternion.Euler(0, 0, 90);
                    break;
                case 2:
                    m_listCloud[0].transform.rotation = Quaternion.Euler(0, 0, 0);
                    m_listCloud[1].transform.rotation = Quaternion.Euler(0, 0, 0);
                    m_listCloud[2].transform.rotation = Quaternion.Euler(0, 0, 90);
                    break;
                case 3:
                    m_listCloud[0].transform.rotation = Quaternion.Euler(0, 0, 0);
                    m_listCloud[1].transform.rotation = Quaternion.Euler(0, 0, 90);
                    m_listCloud[2].transform.rotation = Quaternion.Euler(0, 0, 0);
                    m_listCloud[3].transform.rotation = Quaternion.Euler(0, 0, 90);
                    break;
            }
        }
    }
    /// <summary>
    /// Adds one round's worth of figure indices: level + 1 distinct values in 0 to 26, to match the
    /// number of clouds at that level. It is called m_maxTest times, so the list ends up holding
    /// m_maxTest * (level + 1) entries, grouped by round.
    /// </summary>
    void InitGraphcount()
    {
        // At level 0 bb stays 0 inside the loop, so the loop repeats only when aa is 0 and the
        // single index lands in 1 to 26.
        if (m_currentLevel == 0)
        {
            int aa = 0;
            int bb = 0;
            do
            {
                // With int arguments Random.Range excludes the upper bound, so draws fall in 0 to
                // 26.
                aa = Random.Range(0, 27);
            }
            while (bb == aa);
            bb = aa;
            m_listgraphnumber.Add(aa);
        }
        else if (m_currentLevel == 1)
        {
            int aa = 0;
            int bb = 0;
            // Both values are redrawn together until they differ; a try collides with probability
            // 1/27.
            do
            {
                aa = Random.Range(0, 27);
                bb = Random.Range(0, 27);
            }
            while (aa == bb);
            m_listgraphnumber.Add(aa);
            m_listgraphnumber.Add(bb);
        }
        else if (m_currentLevel == 2)
        {
            int aa = 0;
            int bb = 0;
            int cc = 0;
            do
            {
                aa = Random.Range(0, 27);
                bb = Random.Range(0, 27);
                cc = Random.Range(0, 27);
            }
            while (aa == bb || aa == cc || bb == cc);
            m_listgraphnumber.Add(aa);
            m_listgraphnumber.Add(bb);
            m_listgraphnumber.Add(cc);
        }
        else if (m_currentLevel == 3)
        {
            int aa = 0;
            int bb = 0;
            int cc = 0;
            int dd = 0;
            do
            {
                aa = Random.Range(0, 27);
                bb = Random.Range(0, 27);
                cc = Random.Range(0, 27);
                dd = Random.Range(0, 27);
            }
            while (aa == bb || aa == cc || bb == cc || aa == dd || bb == dd || cc == dd);
            m_listgraphnumber.Add(aa);
            m_listgraphnumber.Add(bb);
            m_listgraphnumber.Add(cc);
            m_listgraphnumber.Add(dd);
        }
    }
    /// <summary>
    /// The number of figures for this round comes from list length / m_maxTest. For example, at
    /// level 2 the list has 18 entries, 18 / 6 = 3, and round 4 reads indices 12, 13 and 14, which
    /// is m_currentTest * (level + 1) + k. Each entry selects a child of the figure container by
    /// its position.
    /// </summary>
    void InitGraph()
    {
        switch (m_listgraphnumber.Count / m_maxTest)
        {
            case 1:
                // Instantiate without a parent makes a free-standing copy of the template child.
                // Its name gains "(Clone)" at the end, which leaves characters 1 and 2, later read
                // as the figure number, unchanged.
                GameObject go0 = Instantiate(m_graphsymmetry.transform.GetChild(m_listgraphnumber[m_currentTest * (m_currentLevel + 1)]).gameObject);
                m_listGraph.Add(go0);
                break;
            case 2:
                GameObject go00 = Instantiate(m_graphsymmetry.transform.GetChild(m_listgraphnumber[m_currentTest * (m_currentLevel + 1)]).gameObject);
                m_listGraph.Add(go00);
                GameObject go01 = Instantiate(m_graphsymmetry.transform.GetChild(m_listgraphnumber[m_currentTest * (m_currentLevel + 1) + 1]).gameObject);
                m_listGraph.Add(go01);
                break;
            case 3:
                GameObject go20 = Instantiate(m_graphsymmetry.transform.GetChild(m_listgraphnumber[m_currentTest * (m_currentLevel + 1)]).gameObject);
                m_listGraph.Add(go20);
                GameObject go21 = Instantiate(m_graphsymmetry.transform.GetChild(m_listgraphnumber[m_currentTest * (m_currentLevel + 1) + 1]).gameObject);
                m_listGraph.Add(go21);
                GameObject go22 = Instantiate(m_graphsymmetry.transform.GetChild(m_listgraphnumber[m_currentTest * (m_currentLevel + 1) + 2]).gameObject);
                m_listGraph.Add(go22);
                break;
            case 4:
                GameObject go30 = Instantiate(m_graphsymmetry.transform.GetChild(m_listgraphnumber[m_currentTest * (m_currentLevel + 1)]).gameObject);
                m_listGraph.Add(go30);
                GameObject go31 = Instantiate(m_graphsymmetry.transform.GetChild(m_listgraphnumber[m_currentTest * (m_currentLevel + 1) + 1]).gameObject);
                m_listGraph.Add(go31);
                GameObject go32 = Instantiate(m_graphsymmetry.transform.GetChild(m_listgraphnumber[m_currentTest * (m_currentLevel + 1) + 2]).gameObject);
                m_listGraph.Add(go32);
                GameObject go33 = Instantiate(m_graphsymmetry.transform.GetChild(m_listgraphnumber[m_currentTest * (m_currentLevel + 1) + 3]).gameObject);
                m_listGraph.Add(go33);
                break;
        }
        // Clouds are created afterwards and sized by how many figures were made, so these two
        // lists always stay the same length and in the same order.
        InitGraphPos();
    }
    /// <summary>
    /// Lays out one cloud per figure and places the knives next to them. Each figure is moved onto
    /// its cloud and then parented to it. That makes the figure child 3 of the cloud, which the
    /// click and cut code relies on.
    /// </summary>
    void InitGraphPos()
    {
        switch (m_listGraph.Count)
        {
            case 1:
                GameObject go = Instantiate(m_cloud);
                m_listCloud.Add(go);
                // Level 0: a single cloud at the origin.
                m_listCloud[0].transform.position = new Vector2(0, 0);
                m_listGraph[0].transform.position = m_listCloud[0].transform.position;
                // The figure is moved onto the cloud before parenting. The Transform.parent setter
                // keeps world position, so the figure stays centred on its cloud and turns with it
                // when InitRotation rotates the cloud.
                m_listGraph[0].transform.parent = m_listCloud[0].transform;
                // At levels 0 and 1 H1 stands right of the clouds at x 5.12 and is mirrored with a
                // negative x scale; the hover code keeps that sign at these levels.
                m_knifeH1.transform.position = new Vector2(5.12f, 0);
                m_knifeH1.transform.localScale = new Vector2(-0.8f, 0.8f);
                // Each vertical knife starts 3.84 units below its cloud, in the same column.
                m_knifeV1.transform.position = new Vector2(0, -3.84f);
                break;
            case 2:
                GameObject go0 = Instantiate(m_cloud);
                m_listCloud.Add(go0);
                GameObject go1 = Instantiate(m_cloud);
                m_listCloud.Add(go1);
                // Level 1: two clouds at x ±2.24, so the sign of a vertical knife's x tells
                // MouseKnifeV which cloud it serves.
                m_listCloud[0].transform.position = new Vector2(-2.24f, 0);
                m_listCloud[1].transform.position = new Vector2(2.24f, 0);
                m_listGraph[0].transform.position = m_listCloud[0].transform.position;
                m_listGraph[1].transform.position = m_listCloud[1].transform.position;
                m_listGraph[0].transform.parent = m_listCloud[0].transform;
                m_listGraph[1].transform.parent = m_listCloud[1].transform;
                m_knifeH1.transform.position = new Vector2(5.12f, 0);
                m_knifeH1.transform.localScale = new Vector2(-0.8f, 0.8f);
                m_knifeV1.transform.position = new Vector2(-2.24f, -3.84f);
                m_knifeV2.transform.position = new Vector2(2.24f, -3.84f);
                break;
            case 3:
                GameObject go00 = Instantiate(m_cloud);
                m_listCloud.Add(go00);
                GameObject go11 = Instantiate(m_cloud);
                m_listCloud.Add(go11);
                GameObject go22 = Instantiate(m_cloud);
                m_listCloud.Add(go22);
                // Level 2: three clouds in a row at x -2.24, 1.86 and 5.73. H1 moves to the left
                // end at -6.08, and its scale is not set here; from level 2 up the hover code uses
                // positive x scales.
                m_listCloud[0].transform.position = new Vector2(-2.24f, 0);
                m_listCloud[1].transform.position = new Vector2(1.86f, 0);
                m_listCloud[2].transform.position = new Vector2(5.73f, 0);
                m_listGraph[0].transform.position = m_listCloud[0].transform.position;
                m_listGraph[1].transform.position = m_listCloud[1].transform.position;
                m_listGraph[2].transform.position = m_listCloud[2].transform.position;
                m_listGraph[0].transform.parent = m_listCloud[0].transform;
                m_listGraph[1].transform.parent = m_listCloud[1].transform;
                m_listGraph[2].transform.parent = m_listCloud[2].transform;
                m_knifeH1.transform.position = new Vector2(-6.08f, 0);
                m_knifeV1.transform.position = new Vector2(-2.24f, -3.84f);
                m_knifeV2.transform.position = new Vector2(1.86f, -3.84f);
                m_knifeV3.transform.position = new Vector2(5.73f, -3.84f);
                break;
            // Level 3 uses a 2 × 2 grid: clouds 0 and 1 are the top row, and clouds 2 and 3 are
            // the bottom row. Each horizontal knife sits at the left end of one row. Each vertical
            // knife sits below one column.
            case 4:
                GameObject go000 = Instantiate(m_cloud);
                m_listCloud.Add(go000);
                GameObject go111 = Instantiate(m_cloud);
                m_listCloud.Add(go111);
                GameObject go222 = Instantiate(m_cloud);
                m_listCloud.Add(go222);
                GameObject go333 = Instantiate(m_cloud);
                m_listCloud.Add(go333);
                m_listCloud[0].transform.position = new Vector2(-2.32f, 2.3f);
                m_listCloud[1].transform.position = new Vector2(2.19f, 2.3f);
                m_listCloud[2].transform.position = new Vector2(-2.32f, -1.21f);
                m_listCloud[3].transform.position = new Vector2(2.19f, -1.21f);
                m_listGraph[0].transform.position = m_listCloud[0].transform.position;
                m_listGraph[1].transform.position = m_listCloud[1].transform.position;
                m_listGraph[2].transform.position = m_listCloud[2].transform.position;
                m_listGraph[3].transform.position = m_listCloud[3].transform.position;
                m_listGraph[0].transform.parent = m_listCloud[0].transform;
                m_listGraph[1].transform.parent = m_listCloud[1].transform;
                m_listGraph[2].transform.parent = m_listCloud[2].transform;
                m_listGraph[3].transform.parent = m_listCloud[3].transform;
                m_knifeH1.transform.position = new Vector2(-6.38f, 2.3f);
                m_knifeH2.transform.position = new Vector2(-6.38f, -1.21f);
                m_knifeV1.transform.position = new Vector2(-2.32f, -4.3f);
                m_knifeV2.transform.position = new Vector2(2.19f, -4.3f);
                break;
        }
        // A negative x scale mirrors the vertical knife sprites. The hover and exit handlers
        // switch them between -1 and -0.8, so this starting value must match the exit value.
        m_knifeV1.transform.localScale = new Vector2(-0.8f, 0.8f);
        m_knifeV2.transform.localScale = new Vector2(-0.8f, 0.8f);
        m_knifeV3.transform.localScale = new Vector2(-0.8f, 0.8f);
        // Rotation has to come last, because it indexes clouds that were only created in the
        // switch above.
        InitRotation();
    }
    /// <summary>
    /// Builds a fresh set of scene objects for each round. Templates are created at (100,100) so
    /// they stay out of view. The name "C" on the cloud template is copied into every clone name
    /// ("C(Clone)"), and the first letter of that name is how the click handlers tell clouds apart.
    /// Knife names start with H or V for the same reason, and at level 2 their second character
    /// chooses which cloud the knife cuts.
    /// </summary>
    protected override void BuildSectionUI()
    {
        // Shared objects from SectionManager are placed for this section: the left beacon off to
        // the left, the player at the lower left, and the middle beacon scaled to 0.1 by 12.
        p_beaconLeft.transform.position = new Vector2(-12, 0);
        p_player.transform.position = new Vector2(-9f, -3.47f);
        p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12);
        // Created off-screen only to supply its sprite to the scene's Background object.
        m_bj = GameObject.Instantiate(m_bjPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        // GameObject.Find returns null when no object named Background exists, and the
        // GetComponent call would then throw.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;

        // The border is placed in view at once, unlike the parked templates below.
        m_bj_border = GameObject.Instantiate(m_bj_borderPrefabs, new Vector2(0, 5.73f), Quaternion.Euler(0, 0, 0));

        m_cloud = GameObject.Instantiate(m_cloudPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_cloud.name = "C";

        // The container stays parked; InitGraph copies single children out of it.
        m_graphsymmetry = GameObject.Instantiate(m_graphsymmetryPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        // Half of the cloud sprite's bounds. This is calculated again for every round because
        // NewTest sets it to zero.
        m_cloudheight = m_cloud.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y / 2;
        m_cloudwidth = m_cloud.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x / 2;

        // Both horizontal knives start parked; InitGraphPos moves only the ones this level uses.
        m_knifeH1 = GameObject.Instantiate(m_knifeHPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_knifeH2 = GameObject.Instantiate(m_knifeHPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_knifeH1.name = "H1";
        m_knifeH2.name = "H2";

        m_knifeV1 = GameObject.Instantiate(m_KnifeVPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_knifeV2 = GameObject.Instantiate(m_KnifeVPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_knifeV3 = GameObject.Instantiate(m_KnifeVPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_knifeV1.name = "V1";
        m_knifeV2.name = "V2";
        m_knifeV3.name = "V3";
        // Half the horizontal knife's width and half the vertical knife's height.
        m_knifeH = m_knifeH1.GetComponent<SpriteRenderer>().bounds.size.x / 2;
        m_knifeV = m_knifeV1.GetComponent<SpriteRenderer>().bounds.size.y / 2;
        // Must come last, because the figures and clouds are placed relative to the knives and
        // templates created above.
        InitGraph();
    }


    void RedoCurrentTest()
    {
        // m_currentTest is not changed, so NewTest rebuilds this round with the same figures and,
        // by the same round parity, the same rotations.
        m_currentTestIsCorrect = false;

        NewTest();
       
    }
    /// <summary>
    /// On a tablet, a tap needs "down" followed by "up" on the same kind of object. "Down" sets the
    /// matching m_click flag. "Exit" clears it, so a finger that slides off cancels the action
    /// instead of starting a coroutine.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        // The confirm button does not replace m_obj, so pressing it leaves the last touched object
        // in place.
        if (sender != p_iOSConfirmButton)
        {
            m_obj = sender;
        }
        // Routing uses the first character of the name: C for clouds, H and V for knives. Any
        // other sender only updates m_obj.
        string YPZ = sender.name.Substring(0, 1);
        if (YPZ == "C")
        {
            m_obj = sender;
            if (eventString == "down")
            {
                m_click = true;
                // Child 0 of a cloud is its resting sprite and child 1 the sprite shown while
                // pressed; child 2 is the third sprite used by the flash and failure animations.
                m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            }
            if (eventString == "up")
            {
                if (m_click == true)
                {
                    m_duringAnimation = true;
                    // The lock is set before the coroutine starts, and MouseActions drops every
                    // event until a coroutine releases it.
                    StartCoroutine(MouseGraph());
                }
            }
            if (eventString == "exit")
            {
                m_click = false;
                // Exit restores every cloud, not only the sender, so no cloud is left showing its
                // pressed sprite.
                for (int i = 0; i < m_listCloud.Count; i++)
                {
                    m_listCloud[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                }
            }
        }
        else if (YPZ == "H")
        {
            m_obj = sender;
            if (eventString == "down")
            {
                m_click1 = true;
                // Levels 0 and 1 keep the knife mirrored (negative x), matching the scale
                // InitGraphPos gave H1 there; higher levels use a positive scale.
                if (m_currentLevel == 0 || m_currentLevel == 1)
                {
                    m_obj.transform.localScale = new Vector2(-1f, 1f);
                }
                else
                {
                    m_obj.transform.localScale = new Vector2(1f, 1f);
                }
            }
            if (eventString == "up")
            {
                if (m_click1 == true)
                {
                    m_duringAnimation = true;
                    // The horizontal coroutine reads m_obj to pick the row at level 3, so m_obj
                    // must still be this knife.
                    StartCoroutine(MouseKnifeH());
                }
            }
            if (eventString == "exit")
            {
                m_click1 = false;
                if (m_currentLevel == 0 || m_currentLevel == 1)
                {
                    m_obj.transform.localScale = new Vector2(-0.8f, 0.8f);
                }
                else
                {
                    m_obj.transform.localScale = new Vector2(0.8f, 0.8f);
                }
            }
        }
        else if (YPZ == "V")
        {
            m_obj = sender;
            if (eventString == "down")
            {
                m_click2 = true;
                // Vertical knives are always mirrored, as set in InitGraphPos, so only the size
                // changes between 0.8 and 1.
                m_obj.transform.localScale = new Vector2(-1f, 1f);
            }
            if (eventString == "up")
            {
                if (m_click2 == true)
                {
                    m_duringAnimation = true;
                    StartCoroutine(MouseKnifeV());
                }
            }
            if (eventString == "exit")
            {
                m_click2 = false;
                m_obj.transform.localScale = new Vector2(-0.8f, 0.8f);
            }
        }
    }
    /// <summary>
    /// While a cut or removal is animating, all input is dropped. Each coroutine clears
    /// m_duringAnimation on every ending path that allows the player to continue.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Returning before base.MouseActions means the base class also receives no events while a
        // coroutine runs.
        if (m_duringAnimation) return;
        base.MouseActions(sender, eventString);
        // p_blocked is tested after the base call, so the base still handles the event even when
        // this class ignores it.
        if (p_blocked == true)
        {
            return;
        }
        // Redo rebuilds the round on press, and the event then carries on through the checks
        // below.
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
            ChangeiOSConfirmButton(false);
        }
        // Clicks on the status bar are not treated as game objects.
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
            // Desktop input: hovering enlarges the object, and a click acts right away.
            string YPZ = sender.name.Substring(0, 1);
            // Same routing by first character as on tablets.
            if (YPZ == "C")
            {
                m_obj = sender;
                if (eventString == "enter")
                {
                    m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                }
                // On desktop a press acts at once, so no m_click flag is needed.
                if (eventString == "down")
                {
                    m_duringAnimation = true;
                    StartCoroutine(MouseGraph());
                }
                if (eventString == "exit")
                {
                    for (int i = 0; i < m_listCloud.Count; i++)
                    {
                        m_listCloud[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                        m_listCloud[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
                    }
                }
            }
            else if (YPZ == "H")
            {
                m_obj = sender;
                if (eventString == "enter")
                {
                    // Same scale rule as the tablet press: mirrored at levels 0 and 1, positive
                    // above.
                    if (m_currentLevel == 0 || m_currentLevel == 1)
                    {
                        m_obj.transform.localScale = new Vector2(-1f, 1f);
                    }
                    else
                    {
                        m_obj.transform.localScale = new Vector2(1f, 1f);
                    }
                }
                if (eventString == "down")
                {
                    m_duringAnimation = true;
                    StartCoroutine(MouseKnifeH());
                }
                if (eventString == "exit")
                {
                    if (m_currentLevel == 0 || m_currentLevel == 1)
                    {
                        m_obj.transform.localScale = new Vector2(-0.8f, 0.8f);
                    }
                    else
                    {
                        m_obj.transform.localScale = new Vector2(0.8f, 0.8f);
                    }
                }
            }
            else if (YPZ == "V")
            {
                m_obj = sender;
                if (eventString == "enter")
                {
                    m_obj.transform.localScale = new Vector2(-1f, 1f);
                }
                if (eventString == "down")
                {
                    m_duringAnimation = true;
                    // MouseKnifeV waits 0.1 s before dispatching, so the hover scale is visible
                    // before the knife moves.
                    StartCoroutine(MouseKnifeV());
                }
                if (eventString == "exit")
                {
                    m_obj.transform.localScale = new Vector2(-0.8f, 0.8f);
                }
            }
        }
    }
    /// <summary>
    /// Decides the outcome of tapping a cloud. The figure is child 3 of the cloud, and characters 1
    /// and 2 of its name are parsed as a two-digit number. Numbers above 19 are the figures that
    /// should be removed, so tapping one of those counts as progress. Tapping any other figure
    /// plays the split animation and then fails the round. The name must be at least three
    /// characters long with digits in those positions, or Substring or int.Parse will throw.
    /// </summary>
    IEnumerator MouseGraph()
    {
        // Example: characters 1 and 2 reading "07" parse to 7, which is 19 or below, so the tap
        // fails the round; "23" parses to 23 and the cloud is removed.
        string a = m_obj.transform.GetChild(3).name.Substring(1, 2);
        int b = int.Parse(a);
        // Correct removal: the figure shrinks to nothing, and the cloud is parked at (100,100) so
        // that Examize no longer counts it. The 0.81 s wait is just longer than the 0.8 s tween,
        // so the cloud moves only after the shrink has finished.
        if (b > 19)
        {
            // Only the figure shrinks; the cloud stays visible until it is moved away.
            iTween.ScaleTo(m_obj.transform.GetChild(3).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.8f, "easetype", iTween.EaseType.easeInOutCirc));
            yield return new WaitForSeconds(0.81f);
            m_obj.transform.position = new Vector2(100, 100);
            // The lock is released before Examize, so play resumes when clouds remain; PassTrouble
            // sets it again when the round is complete. The knife coroutines follow the same
            // order.
            m_duringAnimation = false;
            Examize();
        }
        else
        {
            // The whole figure is hidden and its two halves, children 0 and 1 of the figure, are
            // shown in its place.
            m_obj.transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().enabled = false;
            m_obj.transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
            m_obj.transform.GetChild(3).GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled = true;
            // The cast to int truncates the angle, so this test accepts 89 to 91 degrees. That
            // covers a cloud set to 90 by InitRotation even with float error. A rotated cloud has
            // its axis running the other way, so the halves split along y instead of x.
            if ((int)m_obj.transform.localEulerAngles.z > 88 && (int)m_obj.transform.localEulerAngles.z < 92)
            {
                // The halves part by 0.5 each in world y over 0.4 s, then tween back by the same
                // amount.
                iTween.MoveTo(m_obj.transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y", m_obj.transform.GetChild(3).GetChild(0).gameObject.transform.position.y - 0.5f, "time", 0.4f, "easetype", iTween.EaseType.easeInOutCirc));
                iTween.MoveTo(m_obj.transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y", m_obj.transform.GetChild(3).GetChild(1).gameObject.transform.position.y + 0.5f, "time", 0.4f, "easetype", iTween.EaseType.easeInOutCirc));
                yield return new WaitForSeconds(0.4f);
                iTween.MoveTo(m_obj.transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y", m_obj.transform.GetChild(3).GetChild(0).gameObject.transform.position.y + 0.5f, "time", 0.4f, "easetype", iTween.EaseType.easeInOutCirc));
                iTween.MoveTo(m_obj.transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y", m_obj.transform.GetChild(3).GetChild(1).gameObject.transform.position.y - 0.5f, "time", 0.4f, "easetype", iTween.EaseType.easeInOutCirc));

                p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12);
                // The middle beacon is placed at the left edge of the figure's bounds, which marks
                // where the wrong cut was made.
                p_beaconMiddle.transform.position = new Vector2(m_obj.transform.position.x - m_obj.transform.GetChild(3).GetComponent<SpriteRenderer>().bounds.size.x / 2, 0f);
            }
            else
            {
                // A cloud not near 90 degrees splits its figure along x instead.
                iTween.MoveTo(m_obj.transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", m_obj.transform.GetChild(3).GetChild(0).gameObject.transform.position.x - 0.5f, "time", 0.4f, "easetype", iTween.EaseType.easeInOutCirc));
                iTween.MoveTo(m_obj.transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", m_obj.transform.GetChild(3).GetChild(1).gameObject.transform.position.x + 0.5f, "time", 0.4f, "easetype", iTween.EaseType.easeInOutCirc));
                yield return new WaitForSeconds(0.4f);
                iTween.MoveTo(m_obj.transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", m_obj.transform.GetChild(3).GetChild(0).gameObject.transform.position.x + 0.5f, "time", 0.4f, "easetype", iTween.EaseType.easeInOutCirc));
                iTween.MoveTo(m_obj.transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", m_obj.transform.GetChild(3).GetChild(1).gameObject.transform.position.x - 0.5f, "time", 0.4f, "easetype", iTween.EaseType.easeInOutCirc));

                p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12);
                // Example: a cloud at x 2.24 holding a figure 1.6 wide puts the beacon at 2.24 -
                // 0.8 = 1.44.
                p_beaconMiddle.transform.position = new Vector2(m_obj.transform.position.x-m_obj.transform.GetChild(3).GetComponent<SpriteRenderer>().bounds.size.x/2,0f);
            }
            m_obj.transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().enabled = true;
            m_obj.transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
            m_obj.transform.GetChild(3).GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled = false;
            // The figure is whole again. After 0.8 s the cloud switches to its third sprite and
            // the figure drops 4.5 units below the cloud's height before the round fails.
            yield return new WaitForSeconds(0.8f);
            // Only the third cloud sprite stays visible while the figure falls.
            m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            m_obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            m_obj.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
            // Example: a cloud at y 0 with its figure at y 0 gives a target of -4.5; a level 3 top
            // cloud at y 2.3 gives 2.3 - 2.3 - 4.5 = -4.5. Either way a centred figure ends at
            // world y -4.5.
            iTween.MoveTo(m_obj.transform.GetChild(3).gameObject, iTween.Hash("y", m_obj.transform.GetChild(3).gameObject.transform.position.y - m_obj.transform.position.y - 4.5f, "time", 1f, "easetype", iTween.EaseType.easeInOutCirc));
            yield return new WaitForSeconds(1f);
            // All cloud colliders are switched off so that no further clicks reach a failed round
            // before Finish takes over.
            for (int i = 0; i < m_listCloud.Count; i++)
            {
                m_listCloud[i].GetComponent<BoxCollider2D>().enabled = false;
            }
            // Failing locks input and reports the result; it leaves m_currentTest as it is.
            Failing();
        }
    }
    /// <summary>
    /// The horizontal knife sweeps across its row. At level 0 there is one cloud. Cutting a figure
    /// above 19 only flashes the cloud's third sprite. Cutting a cloud not at 90 degrees also only
    /// flashes it. Only a correct cut splits the figure and parks the cloud. Higher levels pass the
    /// work to chained coroutines that visit the clouds in order.
    /// </summary>
    IEnumerator MouseKnifeH()
    {
        // Level 0 handles its single cloud here; the other levels hand off to the chained
        // coroutines below.
        if (m_currentLevel == 0)
        {
            string a = m_listCloud[0].transform.GetChild(3).name.Substring(1, 2);
            int b = int.Parse(a);
            // A figure above 19 is one to remove by tapping. The knife stops at x 1.03, short of
            // the cloud centre at 0, flashes the cloud's third sprite for 0.2 s and is parked. No
            // Examize runs, so the round goes on.
            if (b > 19)
            {
                // Every sweep first lifts the knife by half its height so the blade lines up with
                // the cloud's centre line.
                m_knifeH1.transform.position = new Vector2(m_knifeH1.transform.position.x, m_knifeH1.transform.position.y + m_knifeH1.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                iTween.MoveTo(m_knifeH1, iTween.Hash("x", 1.03f, "time", 0.6f, "easetype", iTween.EaseType.easeInOutCirc));
                yield return new WaitForSeconds(0.6f);
                m_listCloud[0].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                m_listCloud[0].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                yield return new WaitForSeconds(0.2f);
                // Every ending path of the knife coroutines parks the knife at (100,100), and only
                // BuildSectionUI places knives again, so a used knife stays out of view for the
                // rest of the round.
                m_knifeH1.transform.position = new Vector2(100, 100);
                m_listCloud[0].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                m_listCloud[0].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                m_duringAnimation = false;
                m_knifeH1.transform.position = new Vector2(100, 100);
            }
            else
            {
                // Casting truncates: a stored 89.99 gives 89 and passes, while 0 stored as 359.99
                // gives 359 and fails, which leaves that cloud to the vertical knife.
                int a1 = (int)m_listCloud[0].transform.localEulerAngles.z;
                if (a1 < 92 && a1 > 88)
                {
                    m_knifeH1.transform.position = new Vector2(m_knifeH1.transform.position.x, m_knifeH1.transform.position.y + m_knifeH1.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                    // The sweep lasts 1.5 s, but the split starts after 0.9 s, while the knife is
                    // still travelling past the cloud. The waits add up to 0.9 + 0.55 + 0.55 = 2.0
                    // s, so the sweep has ended before the knife is parked.
                    iTween.MoveTo(m_knifeH1, iTween.Hash("x", -5.18f, "time", 1.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.9f);
                    m_listCloud[0].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[0].transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[0].transform.GetChild(3).GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled = true;

                    iTween.MoveTo(m_listCloud[0].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y", m_listCloud[0].transform.GetChild(3).GetChild(0).gameObject.transform.position.y - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.MoveTo(m_listCloud[0].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y", m_listCloud[0].transform.GetChild(3).GetChild(1).gameObject.transform.position.y + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.55f);
                    iTween.ScaleTo(m_listCloud[0].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.ScaleTo(m_listCloud[0].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0f, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.55f);
                    // Moving the cloud to (100,100) takes it out of Examize's count.
                    m_listCloud[0].transform.position = new Vector2(100, 100);
                    m_knifeH1.transform.position = new Vector2(100, 100);
                    m_duringAnimation = false;
                    Examize();
                }
                else
                {
                    // Wrong orientation: the same short stop and flash as for a figure to remove,
                    // with a 0.4 s approach.
                    m_knifeH1.transform.position = new Vector2(m_knifeH1.transform.position.x, m_knifeH1.transform.position.y + m_knifeH1.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                    iTween.MoveTo(m_knifeH1, iTween.Hash("x", 1.03f, "time", 0.4f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.4f);
                    m_listCloud[0].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[0].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    yield return new WaitForSeconds(0.2f);
                    m_knifeH1.transform.position = new Vector2(100, 100);
                    m_listCloud[0].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[0].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_duringAnimation = false;
                }
            }
        }
        if (m_currentLevel == 1)
        {
            // Level 1 runs H13 and then H14. Each step halts at the first cloud it cannot cut, so
            // a cloud in the knife's path has to be removed or cut first.
            StartCoroutine(MouseKnifeH13());
        }
        if (m_currentLevel == 2)
        {
            // Level 2 runs H4, H3 and H2 in turn, with the same halting rule for each cloud along
            // the row.
            StartCoroutine(MouseKnifeH4());
        }
        if (m_currentLevel == 3)
        {
            // Level 3: the row is chosen by the clicked knife's y position. Clouds 0 and 1 are the
            // top row, and clouds 2 and 3 the bottom. H23 cuts the left cloud, then H24 cuts index
            // + 1.
            if (m_obj.transform.position.y > 0)
            {
                StartCoroutine(MouseKnifeH23(0, m_knifeH1));
            }
            else if (m_obj.transform.position.y < 0)
            {
                StartCoroutine(MouseKnifeH23(2, m_knifeH2));
            }
        }
    }
    /// <summary>
    /// Sweeps the knife over the left cloud of a row. A cloud whose x is 10 or more has already
    /// been removed, so the knife just travels on to the next cloud. A wrong cloud stops the sweep,
    /// and the knife returns to its parking spot.
    /// </summary>
    IEnumerator MouseKnifeH23(int a, GameObject obj)
    {
        // The figure number and truncated angle of the row's left cloud, read in the same way as
        // in the level 0 code.
        string a1 = m_listCloud[a].transform.GetChild(3).name.Substring(1, 2);
        int a2 = int.Parse(a1);
        int b1 = (int)m_listCloud[a].transform.localEulerAngles.z;
        // x below 10 means the cloud is still on the board; parked clouds sit at x 100.
        if (m_listCloud[a].transform.position.x < 10)
        {
            // A figure to remove stops the knife at x -3.38, short of the left cloud at -2.32, and
            // ends the sweep without Examize.
            if (a2 > 19)
            {
                obj.transform.position = new Vector2(obj.transform.position.x, obj.transform.position.y + obj.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                iTween.MoveTo(obj, iTween.Hash("x", -3.38f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                yield return new WaitForSeconds(0.5f);
                m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                yield return new WaitForSeconds(0.2f);
                obj.transform.position = new Vector2(100, 100);
                m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                m_duringAnimation = false;
            }
            else
            {
                if (b1 < 92 && b1 > 88)
                {
                    obj.transform.position = new Vector2(obj.transform.position.x, obj.transform.position.y + obj.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                    // The 1 s tween carries the knife to x 1.18, between the row's clouds at -2.32
                    // and 2.19; the split starts 0.7 s in.
                    iTween.MoveTo(obj, iTween.Hash("x", 1.18f, "time", 1f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.7f);
                    m_listCloud[a].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled = true;

                    iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y", m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject.transform.position.y - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y", m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject.transform.position.y + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.3f);
                    // The next cloud's coroutine starts while this cloud's halves are still
                    // shrinking, so the knife keeps moving without a pause.
                    StartCoroutine(MouseKnifeH24(a + 1, obj));
                    iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.33f);
                    // Cloud a is parked 0.33 s after H24 starts. H24 reaches Examize no sooner
                    // than 0.53 s after it starts, so Examize never counts this cloud as still on
                    // the board.
                    m_listCloud[a].transform.position = new Vector2(100, 100);
                }
                else
                {
                    // Wrong orientation: the same stop and flash as for a figure to remove, and
                    // the sweep ends here.
                    obj.transform.position = new Vector2(obj.transform.position.x, obj.transform.position.y + obj.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                    iTween.MoveTo(obj, iTween.Hash("x", -3.38f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.53f);
                    m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    yield return new WaitForSeconds(0.2f);
                    obj.transform.position = new Vector2(100, 100);
                    m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_duringAnimation = false;
                }
            }
        }
        else
        {
            // The left cloud is already gone, so the knife is lifted and sweeps on to x 1.18
            // before H24 checks the right cloud.
            obj.transform.position = new Vector2(obj.transform.position.x, obj.transform.position.y + obj.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            iTween.MoveTo(obj, iTween.Hash("x", 1.18f, "time", 1f, "easetype", iTween.EaseType.easeInOutCirc));
            yield return new WaitForSeconds(1f);
            StartCoroutine(MouseKnifeH24(a + 1, obj));
        }

    }
    /// <summary>
    /// Second half of a level 3 row sweep, for the right cloud at index b. H23 has already lifted
    /// the knife, so no lift happens here.
    /// </summary>
    IEnumerator MouseKnifeH24(int b, GameObject obj)
    {
        string a1 = m_listCloud[b].transform.GetChild(3).name.Substring(1, 2);
        int a2 = int.Parse(a1);
        int b2 = (int)m_listCloud[b].transform.localEulerAngles.z;
        if (m_listCloud[b].transform.position.x < 10)
        {
            // On both routes from H23 the knife has just reached x 1.18 (1.0 s into its 1 s
            // tween), between the two clouds. A figure to remove is flashed with the knife left
            // there, and then the knife is parked.
            if (a2 > 19)
            {
                m_listCloud[b].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                m_listCloud[b].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                yield return new WaitForSeconds(0.2f);
                obj.transform.position = new Vector2(100, 100);
                m_listCloud[b].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                m_listCloud[b].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                m_duringAnimation = false;
            }
            else
            {
                if (b2 < 92 && b2 > 88)
                {
                    // The knife crosses the right cloud at 2.19 and ends at x 5; the split begins
                    // 0.3 s in.
                    iTween.MoveTo(obj, iTween.Hash("x", 5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.3f);
                    m_listCloud[b].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[b].transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[b].transform.GetChild(3).GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled = true;

                    iTween.MoveTo(m_listCloud[b].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y", m_listCloud[b].transform.GetChild(3).GetChild(0).gameObject.transform.position.y - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.MoveTo(m_listCloud[b].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y", m_listCloud[b].transform.GetChild(3).GetChild(1).gameObject.transform.position.y + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.53f);
                    iTween.ScaleTo(m_listCloud[b].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.ScaleTo(m_listCloud[b].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCirc));
                    // The knife is parked as the halves start shrinking, and the cloud 0.33 s
                    // later, just after the 0.3 s shrink.
                    obj.transform.position = new Vector2(100, 100);
                    yield return new WaitForSeconds(0.33f);
                    m_listCloud[b].transform.position = new Vector2(100, 100);
                    m_duringAnimation = false;
                    Examize();
                }
                else
                {
                    m_listCloud[b].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[b].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    yield return new WaitForSeconds(0.2f);
                    obj.transform.position = new Vector2(100, 100);
                    m_listCloud[b].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[b].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_duringAnimation = false;
                }
            }
        }
        else
        {
            // The right cloud is already gone, so the sweep finishes at x 5 and the round is
            // checked.
            iTween.MoveTo(obj, iTween.Hash("x", 5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
            yield return new WaitForSeconds(0.53f);
            obj.transform.position = new Vector2(100, 100);
            m_duringAnimation = false;
            Examize();
        }
    }
    /// <summary>
    /// Level 1 sweeps from right to left: cloud 1 first, then cloud 0 in H14. This matches the
    /// knife's position at x 5.12.
    /// </summary>
    IEnumerator MouseKnifeH13()
    {
        // Cloud 1 (x 2.24) is nearest the knife at x 5.12, so it is checked first.
        string a1 = m_listCloud[1].transform.GetChild(3).name.Substring(1, 2);
        int a2 = int.Parse(a1);
        int b1 = (int)m_listCloud[1].transform.localEulerAngles.z;
        if (m_listCloud[1].transform.position.x < 10)
        {
            // A figure to remove stops the knife at x 3.26, short of cloud 1 at 2.24, and ends the
            // sweep, so cloud 0 is not reached.
            if (a2 > 19)
            {
                m_knifeH1.transform.position = new Vector2(m_knifeH1.transform.position.x, m_knifeH1.transform.position.y + m_knifeH1.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                iTween.MoveTo(m_knifeH1, iTween.Hash("x", 3.26f, "time", 0.4f, "easetype", iTween.EaseType.easeInOutCirc));
                yield return new WaitForSeconds(0.4f);
                m_listCloud[1].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                m_listCloud[1].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                yield return new WaitForSeconds(0.2f);
                m_knifeH1.transform.position = new Vector2(100, 100);
                m_listCloud[1].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                m_listCloud[1].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                m_duringAnimation = false;
            }
            else
            {
                if (b1 < 92 && b1 > 88)
                {
                    m_knifeH1.transform.position = new Vector2(m_knifeH1.transform.position.x, m_knifeH1.transform.position.y + m_knifeH1.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                    // The 0.8 s tween heads for x -1.19, between the clouds at 2.24 and -2.24; the
                    // split starts 0.5 s in.
                    iTween.MoveTo(m_knifeH1, iTween.Hash("x", -1.19f, "time", 0.8f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.5f);
                    m_listCloud[1].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[1].transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[1].transform.GetChild(3).GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled = true;

                    iTween.MoveTo(m_listCloud[1].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y", m_listCloud[1].transform.GetChild(3).GetChild(0).gameObject.transform.position.y - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.MoveTo(m_listCloud[1].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y", m_listCloud[1].transform.GetChild(3).GetChild(1).gameObject.transform.position.y + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.3f);
                    m_knifeH1.transform.position = new Vector2(100, 100);
                    // Cloud 1 is parked 0.35 s after H14 starts. H14 calls Examize no sooner than
                    // 0.85 s after it starts, so cloud 1 is gone by then.
                    StartCoroutine(MouseKnifeH14());
                    iTween.ScaleTo(m_listCloud[1].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.ScaleTo(m_listCloud[1].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.35f);
                    m_listCloud[1].transform.position = new Vector2(100, 100);
                }
                else
                {
                    // Wrong orientation: the same short stop and flash, and cloud 0 is not
                    // reached.
                    m_knifeH1.transform.position = new Vector2(m_knifeH1.transform.position.x, m_knifeH1.transform.position.y + m_knifeH1.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                    iTween.MoveTo(m_knifeH1, iTween.Hash("x", 3.26f, "time", 0.4f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.4f);
                    m_listCloud[1].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[1].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    yield return new WaitForSeconds(0.2f);
                    m_knifeH1.transform.position = new Vector2(100, 100);
                    m_listCloud[1].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[1].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_duringAnimation = false;
                }
            }
        }
        else
        {
            // Cloud 1 is already gone, so the knife is lifted and passes on to x -1.19 before H14
            // checks cloud 0.
            m_knifeH1.transform.position = new Vector2(m_knifeH1.transform.position.x, m_knifeH1.transform.position.y + m_knifeH1.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            iTween.MoveTo(m_knifeH1, iTween.Hash("x", -1.19f, "time", 0.8f, "easetype", iTween.EaseType.easeInOutCirc));
            yield return new WaitForSeconds(0.8f);
            StartCoroutine(MouseKnifeH14());
        }

    }
    /// <summary>
    /// The last step of the level 1 sweep. Only this step calls Examize after a successful cut.
    /// </summary>
    IEnumerator MouseKnifeH14()
    {
        string a1 = m_listCloud[0].transform.GetChild(3).name.Substring(1, 2);
        int a2 = int.Parse(a1);
        int b1 = (int)m_listCloud[0].transform.localEulerAngles.z;
        if (m_listCloud[0].transform.position.x < 10)
        {
            if (a2 > 19)
            {
                // A figure to remove is flashed where the knife stopped, and the knife is not
                // moved any further.
                m_listCloud[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                m_listCloud[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                yield return new WaitForSeconds(0.2f);
                m_knifeH1.transform.position = new Vector2(100, 100);
                m_listCloud[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                m_listCloud[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                m_duringAnimation = false;
            }
            else
            {
                if (b1 < 92 && b1 > 88)
                {
                    // The knife continues to x -5.6, past cloud 0 at -2.24; the split starts 0.5 s
                    // in.
                    iTween.MoveTo(m_knifeH1, iTween.Hash("x", -5.6f, "time", 0.8f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.5f);
                    m_listCloud[0].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[0].transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[0].transform.GetChild(3).GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled = true;

                    iTween.MoveTo(m_listCloud[0].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y", m_listCloud[0].transform.GetChild(3).GetChild(0).gameObject.transform.position.y - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.MoveTo(m_listCloud[0].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y", m_listCloud[0].transform.GetChild(3).GetChild(1).gameObject.transform.position.y + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.55f);
                    iTween.ScaleTo(m_listCloud[0].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.ScaleTo(m_listCloud[0].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCirc));
                    m_knifeH1.transform.position = new Vector2(100, 100);
                    yield return new WaitForSeconds(0.35f);
                    m_listCloud[0].transform.position = new Vector2(100, 100);
                    m_duringAnimation = false;
                    Examize();
                }
                else
                {
                    m_listCloud[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
                    yield return new WaitForSeconds(0.2f);
                    m_knifeH1.transform.position = new Vector2(100, 100);
                    m_listCloud[0].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[0].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_duringAnimation = false;
                }
            }
        }
        else
        {
            // Cloud 0 is already gone, so the sweep ends at x -5.6 and the round is checked.
            iTween.MoveTo(m_knifeH1, iTween.Hash("x", -5.6f, "time", 0.8f, "easetype", iTween.EaseType.easeInOutCirc));
            yield return new WaitForSeconds(0.85f);
            m_knifeH1.transform.position = new Vector2(100, 100);
            m_duringAnimation = false;
            Examize();
        }
    }

    /// <summary>
    /// Last step of the level 2 row sweep, for cloud 2 at x 5.73. H3 starts it, and the knife is
    /// already lifted.
    /// </summary>
    IEnumerator MouseKnifeH2()
    {
        string a1 = m_listCloud[2].transform.GetChild(3).name.Substring(1, 2);
        int a2 = int.Parse(a1);
        int b1 = (int)m_listCloud[2].transform.localEulerAngles.z;
        if (m_listCloud[2].transform.position.x < 10)
        {
            if (a2 > 19)
            {
                // A figure to remove is flashed with the knife left where H3 brought it, at x
                // 4.73.
                m_listCloud[2].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                m_listCloud[2].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                yield return new WaitForSeconds(0.2f);
                m_knifeH1.transform.position = new Vector2(100, 100);
                m_listCloud[2].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                m_listCloud[2].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                m_duringAnimation = false;
            }
            else
            {
                if (b1 < 92 && b1 > 88)
                {
                    // The knife ends at x 7.77, past cloud 2; the split starts 0.4 s in.
                    iTween.MoveTo(m_knifeH1, iTween.Hash("x", 7.77f, "time", 0.7f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.4f);
                    m_listCloud[2].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[2].transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[2].transform.GetChild(3).GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled = true;

                    iTween.MoveTo(m_listCloud[2].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y", m_listCloud[2].transform.GetChild(3).GetChild(0).gameObject.transform.position.y - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.MoveTo(m_listCloud[2].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y", m_listCloud[2].transform.GetChild(3).GetChild(1).gameObject.transform.position.y + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.51f);
                    m_knifeH1.transform.position = new Vector2(100, 100);
                    iTween.ScaleTo(m_listCloud[2].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.ScaleTo(m_listCloud[2].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.31f);
                    m_listCloud[2].transform.position = new Vector2(100, 100);
                    m_duringAnimation = false;
                    Examize();
                }
                else
                {
                    m_listCloud[2].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[2].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    yield return new WaitForSeconds(0.2f);
                    m_knifeH1.transform.position = new Vector2(100, 100);
                    m_listCloud[2].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[2].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
                    m_duringAnimation = false;
                }
            }
        }
        else
        {
            // Cloud 2 is already gone, so the sweep finishes at x 7.77 and the round is checked.
            iTween.MoveTo(m_knifeH1, iTween.Hash("x", 7.77f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
            yield return new WaitForSeconds(0.55f);
            m_knifeH1.transform.position = new Vector2(100, 100);
            m_duringAnimation = false;
            Examize();
        }

    }
    /// <summary>
    /// Middle step of the level 2 row sweep, for cloud 1 at x 1.86, started by H4.
    /// </summary>
    IEnumerator MouseKnifeH3()
    {
        string a1 = m_listCloud[1].transform.GetChild(3).name.Substring(1, 2);
        int a2 = int.Parse(a1);
        int b1 = (int)m_listCloud[1].transform.localEulerAngles.z;
        if (m_listCloud[1].transform.position.x < 10)
        {
            // On both routes from H4 the knife has just reached x 0.81, and a figure to remove is
            // flashed with the knife left there.
            if (a2 > 19)
            {
                m_listCloud[1].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                m_listCloud[1].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                yield return new WaitForSeconds(0.2f);
                m_knifeH1.transform.position = new Vector2(100, 100);
                m_listCloud[1].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                m_listCloud[1].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                m_duringAnimation = false;
            }
            else
            {
                if (b1 < 92 && b1 > 88)
                {
                    // The knife moves to x 4.73, between cloud 1 (1.86) and cloud 2 (5.73); the
                    // split starts 0.4 s in.
                    iTween.MoveTo(m_knifeH1, iTween.Hash("x", 4.73f, "time", 0.7f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.4f);
                    m_listCloud[1].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[1].transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[1].transform.GetChild(3).GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled = true;

                    iTween.MoveTo(m_listCloud[1].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y", m_listCloud[1].transform.GetChild(3).GetChild(0).gameObject.transform.position.y - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.MoveTo(m_listCloud[1].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y", m_listCloud[1].transform.GetChild(3).GetChild(1).gameObject.transform.position.y + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.3f);
                    // Cloud 1 is parked 0.33 s after H2 starts. H2 reaches Examize no sooner than
                    // 0.55 s after it starts, so cloud 1 is gone by then.
                    StartCoroutine(MouseKnifeH2());
                    iTween.ScaleTo(m_listCloud[1].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.ScaleTo(m_listCloud[1].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.33f);
                    m_listCloud[1].transform.position = new Vector2(100, 100);
                }
                else
                {
                    m_listCloud[1].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[1].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    yield return new WaitForSeconds(0.2f);
                    m_knifeH1.transform.position = new Vector2(100, 100);
                    m_listCloud[1].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[1].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_duringAnimation = false;
                }
            }
        }
        else
        {
            // Cloud 1 is already gone, so the knife passes on to x 4.73 and H2 takes over.
            iTween.MoveTo(m_knifeH1, iTween.Hash("x", 4.73f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(MouseKnifeH2());
        }
    }
    /// <summary>
    /// Level 2 sweeps from left to right. H4 handles cloud 0, H3 cloud 1, and H2 cloud 2, each
    /// starting the next one. The knife begins at x -6.08.
    /// </summary>
    IEnumerator MouseKnifeH4()
    {
        string a1 = m_listCloud[0].transform.GetChild(3).name.Substring(1, 2);
        int a2 = int.Parse(a1);
        int b1 = (int)m_listCloud[0].transform.localEulerAngles.z;
        if (m_listCloud[0].transform.position.x < 10)
        {
            if (a2 > 19)
            {
                // A figure to remove stops the knife at x -3.26, short of cloud 0 at -2.24, and
                // ends the sweep.
                m_knifeH1.transform.position = new Vector2(m_knifeH1.transform.position.x, m_knifeH1.transform.position.y + m_knifeH1.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                iTween.MoveTo(m_knifeH1, iTween.Hash("x", -3.26f, "time", 0.2f, "easetype", iTween.EaseType.easeInOutCirc));
                yield return new WaitForSeconds(0.2f);
                m_listCloud[0].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                m_listCloud[0].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                yield return new WaitForSeconds(0.2f);
                m_knifeH1.transform.position = new Vector2(100, 100);
                m_listCloud[0].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                m_listCloud[0].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                m_duringAnimation = false;
            }
            else
            {
                if (b1 < 92 && b1 > 88)
                {
                    m_knifeH1.transform.position = new Vector2(m_knifeH1.transform.position.x, m_knifeH1.transform.position.y + m_knifeH1.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                    // The knife heads for x 0.81, between cloud 0 (-2.24) and cloud 1 (1.86); the
                    // split starts 0.5 s in.
                    iTween.MoveTo(m_knifeH1, iTween.Hash("x", 0.81f, "time", 0.8f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.5f);
                    m_listCloud[0].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[0].transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[0].transform.GetChild(3).GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled = true;

                    iTween.MoveTo(m_listCloud[0].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("y", m_listCloud[0].transform.GetChild(3).GetChild(0).gameObject.transform.position.y - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.MoveTo(m_listCloud[0].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("y", m_listCloud[0].transform.GetChild(3).GetChild(1).gameObject.transform.position.y + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.3f);
                    StartCoroutine(MouseKnifeH3());
                    iTween.ScaleTo(m_listCloud[0].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.ScaleTo(m_listCloud[0].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.33f);
                    m_listCloud[0].transform.position = new Vector2(100, 100);
                }
                else
                {
                    // Wrong orientation: the knife is neither lifted nor moved. After a 0.2 s
                    // pause cloud 0 flashes and the knife is parked.
                    yield return new WaitForSeconds(0.2f);
                    m_listCloud[0].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[0].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    yield return new WaitForSeconds(0.2f);
                    m_knifeH1.transform.position = new Vector2(100, 100);
                    m_listCloud[0].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[0].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_duringAnimation = false;
                }
            }
        }
        else
        {
            // Cloud 0 is already gone, so the knife is lifted and passes to x 0.81 before H3
            // checks cloud 1.
            m_knifeH1.transform.position = new Vector2(m_knifeH1.transform.position.x, m_knifeH1.transform.position.y + m_knifeH1.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            iTween.MoveTo(m_knifeH1, iTween.Hash("x", 0.81f, "time", 0.7f, "easetype", iTween.EaseType.easeInOutCirc));
            yield return new WaitForSeconds(0.7f);
            StartCoroutine(MouseKnifeH3());
        }
    }

    /// <summary>
    /// The short delay lets the press-scale effect show before the knife moves. At levels 1 and 3,
    /// the clicked knife's x position picks the column. At level 2, the digit in the knife's name
    /// picks the cloud.
    /// </summary>
    IEnumerator MouseKnifeV()
    {
        yield return new WaitForSeconds(0.1f);
        if (m_currentLevel == 0)
        {
            // Level 0 has one cloud and one vertical knife.
            StartCoroutine(MouseKnifeV1(0, m_knifeV1));
        }
        else if (m_currentLevel == 1)
        {
            // Level 1 vertical knives sit at x -2.24 and 2.24, under clouds 0 and 1.
            if (m_obj.transform.position.x < 0)
            {
                StartCoroutine(MouseKnifeV1(0, m_knifeV1));
            }
            else if (m_obj.transform.position.x > 0)
            {
                StartCoroutine(MouseKnifeV1(1, m_knifeV2));
            }
        }
        else if (m_currentLevel == 2)
        {
            // At level 2, V2 (x 1.86) and V3 (x 5.73) are both right of 0, so the second name
            // character is used instead of position.
            if (m_obj.name.Substring(1, 1) == "1")
            {
                StartCoroutine(MouseKnifeV1(0, m_knifeV1));
            }
            else if (m_obj.name.Substring(1, 1) == "2")
            {
                StartCoroutine(MouseKnifeV1(1, m_knifeV2));
            }
            else if (m_obj.name.Substring(1, 1) == "3")
            {
                StartCoroutine(MouseKnifeV1(2, m_knifeV3));
            }
        }
        else if (m_currentLevel == 3)
        {
            // Level 3 columns are cut from bottom to top. V41 handles the bottom cloud (2 or 3),
            // then V42 handles index - 2, which is the top cloud in the same column.
            if (m_obj.transform.position.x < 0)
            {
                StartCoroutine(MouseKnifeV41(2, m_knifeV1));
            }
            else if (m_obj.transform.position.x > 0)
            {
                StartCoroutine(MouseKnifeV41(3, m_knifeV2));
            }

        }
    }
    /// <summary>
    /// Lower half of a level 3 column cut, for bottom cloud a (2 or 3). It uses the same
    /// figure-number test as the horizontal steps, with the angle test reversed.
    /// </summary>
    IEnumerator MouseKnifeV41(int a, GameObject obj)
    {
        string a1 = m_listCloud[a].transform.GetChild(3).name.Substring(1, 2);
        int a2 = int.Parse(a1);
        int b1 = (int)m_listCloud[a].transform.localEulerAngles.z;
        if (m_listCloud[a].transform.position.x < 10)
        {
            if (a2 > 19)
            {
                // A figure to remove stops the knife at y -1.95, below the bottom cloud at -1.21,
                // and ends the cut.
                iTween.MoveTo(obj, iTween.Hash("y", -1.95f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                yield return new WaitForSeconds(0.5f);
                m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                yield return new WaitForSeconds(0.2f);
                obj.transform.position = new Vector2(100, 100);
                m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                m_duringAnimation = false;
            }
            else
            {
                // The vertical knife is the correct cut for clouds that are not near 90 degrees.
                // This is the reverse of the horizontal-knife test.
                if (b1 > 92 || b1 < 88)
                {
                    // The 1 s tween lifts the knife to y 1.6, between the bottom row (-1.21) and
                    // the top row (2.3); the halves part along x 0.7 s in.
                    iTween.MoveTo(obj, iTween.Hash("y", 1.6f, "time", 1f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.7f);
                    m_listCloud[a].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled = true;

                    iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject.transform.position.x - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject.transform.position.x + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.3f);
                    // Cloud a is parked 0.35 s after V42 starts. V42 reaches Examize no sooner
                    // than 0.55 s after it starts, so cloud a is gone by then.
                    StartCoroutine(MouseKnifeV42(a - 2, obj));
                    iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.35f);
                    m_listCloud[a].transform.position = new Vector2(100, 100);
                }
                else
                {
                    // A cloud near 90 degrees needs the horizontal knife, so this knife stops
                    // short and flashes the cloud.
                    iTween.MoveTo(obj, iTween.Hash("y", -1.95f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.5f);
                    m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    yield return new WaitForSeconds(0.2f);
                    obj.transform.position = new Vector2(100, 100);
                    m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_duringAnimation = false;
                }
            }
        }
        else
        {
            // The bottom cloud is already gone, so the knife rises to y 1.6 and V42 checks the top
            // cloud.
            iTween.MoveTo(obj, iTween.Hash("y", 1.6f, "time", 1f, "easetype", iTween.EaseType.easeInOutCirc));
            yield return new WaitForSeconds(1f);
            StartCoroutine(MouseKnifeV42(a - 2, obj));
        }
    }
    /// <summary>
    /// Upper half of a level 3 column cut, for top cloud a (0 or 1), with the knife arriving from
    /// V41.
    /// </summary>
    IEnumerator MouseKnifeV42(int a, GameObject obj)
    {
        string a1 = m_listCloud[a].transform.GetChild(3).name.Substring(1, 2);
        int a2 = int.Parse(a1);
        int b1 = (int)m_listCloud[a].transform.localEulerAngles.z;
        if (m_listCloud[a].transform.position.x < 10)
        {
            // On both routes from V41 the knife has just reached y 1.6 (1.0 s into its 1 s tween),
            // so a figure to remove is flashed with the knife left between the rows.
            if (a2 > 19)
            {
                m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                yield return new WaitForSeconds(0.2f);
                obj.transform.position = new Vector2(100, 100);
                m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                m_duringAnimation = false;
            }
            else
            {
                if (b1 > 92 || b1 < 88)
                {
                    // The knife rises to y 4.88, past the top cloud at 2.3; the split starts 0.3 s
                    // in.
                    iTween.MoveTo(obj, iTween.Hash("y", 4.88f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.3f);
                    m_listCloud[a].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled = true;

                    iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject.transform.position.x - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject.transform.position.x + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.55f);
                    iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.3f, "easetype", iTween.EaseType.easeInOutCirc));
                    obj.transform.position = new Vector2(100, 100);
                    yield return new WaitForSeconds(0.35f);
                    m_listCloud[a].transform.position = new Vector2(100, 100);
                    m_duringAnimation = false;
                    Examize();
                }
                else
                {
                    m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    yield return new WaitForSeconds(0.2f);
                    obj.transform.position = new Vector2(100, 100);
                    m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_duringAnimation = false;
                }
            }
        }
        else
        {
            // The top cloud is already gone, so the cut finishes and the round is checked.
            iTween.MoveTo(obj, iTween.Hash("y", 4.88f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
            yield return new WaitForSeconds(0.55f);
            obj.transform.position = new Vector2(100, 100);
            m_duringAnimation = false;
            Examize();
        }
    }

    /// <summary>
    /// Used for single-cloud columns at levels 0 to 2. Only one cloud is checked, so it calls
    /// Examize after a correct cut or when that cloud has already been removed.
    /// </summary>
    IEnumerator MouseKnifeV1(int a, GameObject obj)
    {
        string a1 = m_listCloud[a].transform.GetChild(3).name.Substring(1, 2);
        int a2 = int.Parse(a1);
        int b1 = (int)m_listCloud[a].transform.localEulerAngles.z;
        if (m_listCloud[a].transform.position.x < 10)
        {
            if (a2 > 19)
            {
                // A figure to remove stops the knife at y -0.92, below the cloud row at y 0,
                // having started at -3.84.
                iTween.MoveTo(obj, iTween.Hash("y", -0.92f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                yield return new WaitForSeconds(0.5f);
                m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                yield return new WaitForSeconds(0.2f);
                obj.transform.position = new Vector2(100, 100);
                m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                m_duringAnimation = false;
            }
            else
            {
                // Truncated angles from 88 to 92 go to the else branch. A cloud at 0 degrees, read
                // as 0 or 359, passes.
                if (b1 > 92 || b1 < 88)
                {
                    // The 1 s tween lifts the knife through the cloud to y 3.03, and the halves
                    // part along x 0.7 s in. The knife is parked after 0.7 + 0.55 = 1.25 s, once
                    // the tween has ended.
                    iTween.MoveTo(obj, iTween.Hash("y", 3.03f, "time", 1f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.7f);
                    m_listCloud[a].transform.GetChild(3).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject.GetComponent<SpriteRenderer>().enabled = true;

                    iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject.transform.position.x - 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.MoveTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject.transform.position.x + 0.5f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.55f);
                    obj.transform.position = new Vector2(100, 100);
                    iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(0).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.4f, "easetype", iTween.EaseType.easeInOutCirc));
                    iTween.ScaleTo(m_listCloud[a].transform.GetChild(3).GetChild(1).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.4f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.4f);
                    m_listCloud[a].transform.position = new Vector2(100, 100);
                    m_duringAnimation = false;
                    Examize();
                }
                else
                {
                    // Near 90 degrees: the knife stops at y -0.92 and flashes the cloud, as for a
                    // figure to remove.
                    iTween.MoveTo(obj, iTween.Hash("y", -0.92f, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc));
                    yield return new WaitForSeconds(0.5f);
                    m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    yield return new WaitForSeconds(0.2f);
                    obj.transform.position = new Vector2(100, 100);
                    m_listCloud[a].transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
                    m_listCloud[a].transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                    m_duringAnimation = false;
                }
            }
        }
        else
        {
            // The cloud is already gone, so the knife finishes its rise and the round is checked.
            iTween.MoveTo(obj, iTween.Hash("y", 3.03f, "time", 1f, "easetype", iTween.EaseType.easeInOutCirc));
            yield return new WaitForSeconds(1.1f);
            obj.transform.position = new Vector2(100, 100);
            m_duringAnimation = false;
            Examize();
        }
    }

    /// <summary>
    /// Called when a cut or removal finishes. A cloud still counts as on the board when its x is
    /// not exactly 100, the parking spot used everywhere in this class. The round passes only when
    /// every cloud has been parked. The m_pass flag makes sure PassTrouble runs once, even if
    /// several chained coroutines call this method.
    /// </summary>
    void Examize()
    {
        m_enteronce = false;
        // Example at level 2: clouds at x 100, 1.86 and 100 leave m_enteronce true, so nothing
        // happens. Once the middle cloud is parked too, the round passes.
        for (int i = 0; i < m_listCloud.Count; i++)
        {
            // Exact float comparison works here only because parked clouds are always assigned the
            // literal value 100.
            if (m_listCloud[i].transform.position.x != 100)
            {
                m_enteronce = true;
            }
        }
        if (!m_enteronce&&!m_pass)
        {
            m_enteronce = true;
            PassTrouble();
        }
    }
    /// <summary>
    /// Success path. It locks input with m_duringAnimation and parks all five knives before
    /// reporting. Finish then advances m_currentTest. Input stays locked until NewTest clears the
    /// flag.
    /// </summary>
    void PassTrouble()
    {
        // m_pass is set first, so an Examize called from another coroutine in this round cannot
        // start a second pass.
        m_pass = true;
        m_duringAnimation = true;
        // All five knives are parked, whether or not this level used them.
        m_knifeH1.transform.position = new Vector2(100, 100);
        m_knifeH2.transform.position = new Vector2(100, 100);
        m_knifeV1.transform.position = new Vector2(100, 100);
        m_knifeV2.transform.position = new Vector2(100, 100);
        m_knifeV3.transform.position = new Vector2(100, 100);
        // Finish reads m_currentTestIsCorrect, so it has to be set before the call.
        m_currentTestIsCorrect = true;
        Finish();
    }
    /// <summary>
    /// Failure path. It also locks input and parks the knives, but m_currentTest is left unchanged,
    /// so the next round reuses the same slice of m_listgraphnumber.
    /// </summary>
    void Failing()
    {

        // m_pass is not set here; NewTest clears all round flags before the next round anyway.
        m_duringAnimation = true;
        m_knifeH1.transform.position = new Vector2(100, 100);
        m_knifeH2.transform.position = new Vector2(100, 100);
        m_knifeV1.transform.position = new Vector2(100, 100);
        m_knifeV2.transform.position = new Vector2(100, 100);
        m_knifeV3.transform.position = new Vector2(100, 100);
        m_currentTestIsCorrect = false;
        Finish();
    }
    #endregion
    // G.Std
    #region G.Std
    void InitAllfont()
    {
    }
    #endregion
    // Section
    #region Section


    protected override void NewTest()
    {
        // Everything from the last round is destroyed and rebuilt. The round state flags are
        // reset. m_listgraphnumber and m_currentTest are kept, so BuildSectionUI picks up the
        // figures for the current slot.
        DesstroyList(m_listCloud);
        // The figures are also children of the clouds. This call mainly empties m_listGraph so
        // that InitGraph fills it from index 0.
        DesstroyList(m_listGraph);
        Destroy(m_bj);
        Destroy(m_bj_border);
        // The templates are rebuilt from the prefabs in BuildSectionUI; the clones made from them
        // are destroyed by the list calls above.
        Destroy(m_cloud);
        Destroy(m_graphsymmetry);
        Destroy(m_knifeH1);
        Destroy(m_knifeH2);
        Destroy(m_knifeV1);
        Destroy(m_knifeV2);
        Destroy(m_knifeV3);
        m_cloudwidth = 0;
        m_cloudheight = 0;
        m_knifeH = 0;
        m_knifeV = 0;
        m_enteronce = false;
        m_pass = false;
        m_click = false;
        m_click1 = false;
        m_click2 = false;
        // The input lock set by PassTrouble or Failing is released here, as the next round is
        // built.
        m_duringAnimation = false;
        // BuildSectionUI reads m_currentTest, so after a success the next slot is shown, and after
        // a failure or redo the same one.
        BuildSectionUI();//BuildUI
        ChangeiOSConfirmButton(false);
    }

    /// <summary>
    /// Clearing the list after destroying its objects matters. InitGraphPos adds clouds and expects
    /// index 0 to be the first new cloud.
    /// </summary>
    void DesstroyList(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // Destroy takes effect at the end of the frame, so clearing the list straight away
            // only drops the references.
            Destroy(list[i]);
        }
        list.Clear();
    }
    /// <summary>
    /// Forwards to the SectionManager version; Finish calls this one on failure.
    /// </summary>
    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();

    }
    /// <summary>
    /// Empty; this section has no start animation.
    /// </summary>
    void StartAnimation()
    {
    }
    /// <summary>
    /// Only a success moves to the next slot. The status bar fill is the fraction of slots done:
    /// with m_maxTest 6, the third success gives 3/6 = 0.5.
    /// </summary>
    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            // Example: the third success raises m_currentTest from 2 to 3, which is also the next
            // slot BuildSectionUI will read.
            m_currentTest++;
            // The casts to float are needed; integer division would give 0 for every step before
            // the last one.
            float fillAmount = (float)(m_currentTest) / (float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(fillAmount);

        }
        else
        {
            // m_currentTest stays where it is, so the failed slot is played again when NewTest
            // next builds a round.
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();

        }
    }

    /// <summary>
    /// Waits one second and then calls OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1);
        OnTestFinished();
    }
    #endregion
}
