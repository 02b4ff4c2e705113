using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Cars wait with wheels missing, and round shapes (GG1, GG2, GG3) lie among other shapes (GC1,
/// GC2). The player picks as many shapes as wheels are missing; MoveGraph and TwoCar then drop
/// them, in the order picked, onto the wheel slots and pass or fail the test.
/// </summary>
public partial class FindCircleManager : SectionManager
{
    // The cars of the current test: one car for one or two missing wheels, two cars for three.
    private List<GameObject> m_listcar = new List<GameObject>();
    // The shapes picked, in the order picked.
    private List<GameObject> m_listObjDown = new List<GameObject>();
    // The number of missing wheels of each test.
    private List<int> m_listwheelCount = new List<int>();
    // Every shape of the current test, the round ones (GG) and the others (GC).
    private List<GameObject> m_listGraph = new List<GameObject>();
    private List<GameObject> m_listRoundGraph = new List<GameObject>();
    private List<GameObject> m_listOtherGraph = new List<GameObject>();

    private int m_currentTest;
    private int m_maxTest = 5;
    private bool m_currentTestIsCorrect;
    private bool m_duringAnimation;

    private GameObject m_bj;
    private GameObject m_car;
    private GameObject m_graph;
    // Shapes picked in this test, and round ones among them.
    private int m_click;
    private int m_clicle;
    // True once all the shapes of the test are picked.
    private bool m_enter;
    private int m_a;
    private int m_b;

    private GameObject m_bjPrefabs;
    private GameObject m_carPrefab;
    private GameObject m_GG1Prefab;
    private GameObject m_GG2Prefab;
    private GameObject m_GG3Prefab;
    private GameObject m_GC1Prefab;
    private GameObject m_GC2Prefab;

    private void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();

        m_currentTest = 0;
        BuildSectionUI();
    }

    protected override void LoadAssetBundle()
    {
        m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("bj");
        m_carPrefab = p_assetBundle.LoadAsset<GameObject>("Car");
        m_GG1Prefab = p_assetBundle.LoadAsset<GameObject>("GG1");
        m_GG2Prefab = p_assetBundle.LoadAsset<GameObject>("GG2");
        m_GG3Prefab = p_assetBundle.LoadAsset<GameObject>("GG3");
        m_GC1Prefab = p_assetBundle.LoadAsset<GameObject>("GC1");
        m_GC2Prefab = p_assetBundle.LoadAsset<GameObject>("GC2");
    }

    protected override void InitGameVariables()
    {
        // Level 0 misses one or two wheels, level 1 two or three, level 2 always three (two cars).
        for (int i = 0; i < m_maxTest; i++)
        {
            if (GameController.Instance.currentLevel == 0)
            {
                m_listwheelCount.Add(Random.Range(1, 3));
            }
            if (GameController.Instance.currentLevel == 1)
            {
                m_listwheelCount.Add(Random.Range(2, 4));
            }
            if (GameController.Instance.currentLevel == 2)
            {
                m_listwheelCount.Add(3);
            }
        }
    }

    protected override void BuildSectionUI()
    {
        // The player waits on the left, before the cars.
        p_player.transform.position = new Vector2(-8.44f, -3.8f);
        m_bj = Instantiate(m_bjPrefabs, new Vector2(0f, 5.68f), Quaternion.Euler(0f, 0f, 0f));

        // The first car sits left of x -1.15 when there are two (Failing reads it).
        if (m_listwheelCount[m_currentTest] < 3)
        {
            m_car = Instantiate(m_carPrefab, new Vector2(0f, -2.5f), Quaternion.Euler(0f, 0f, 0f));
            m_listcar.Add(m_car);
        }
        else
        {
            m_car = Instantiate(m_carPrefab, new Vector2(-2.1f, -2.5f), Quaternion.Euler(0f, 0f, 0f));
            m_listcar.Add(m_car);
            m_car = Instantiate(m_carPrefab, new Vector2(2.4f, -2.5f), Quaternion.Euler(0f, 0f, 0f));
            m_listcar.Add(m_car);
        }
        // Children 1 and 3 are the wheels, 0 and 2 their empty places, 4 is shown once the car is
        // whole. Wheel 3 is missing on every car, wheel 1 only on the first car of a test with two
        // or more missing wheels.
        for (int i = 0; i < m_listcar.Count; i++)
        {
            bool missing = (i == 0 && m_listwheelCount[m_currentTest] >= 2);
            m_listcar[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = missing;
            m_listcar[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = !missing;
            m_listcar[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
            m_listcar[i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
            m_listcar[i].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = false;
        }

        // One round shape per missing wheel, and two other shapes.
        InitPermanentGraph(m_GG1Prefab, "GG1", m_listRoundGraph);
        if (m_listwheelCount[m_currentTest] >= 2)
        {
            InitPermanentGraph(m_GG2Prefab, "GG2", m_listRoundGraph);
        }
        if (m_listwheelCount[m_currentTest] >= 3)
        {
            InitPermanentGraph(m_GG3Prefab, "GG3", m_listRoundGraph);
        }
        InitPermanentGraph(m_GC1Prefab, "GC1", m_listOtherGraph);
        InitPermanentGraph(m_GC2Prefab, "GC2", m_listOtherGraph);
        m_listGraph.AddRange(m_listRoundGraph);
        m_listGraph.AddRange(m_listOtherGraph);

        // The shapes lie in a row above the cars, in random places and turned at random.
        List<float> places = new List<float>();
        for (int i = 0; i < m_listGraph.Count; i++)
        {
            places.Add(-6f + 12f * i / (m_listGraph.Count - 1));
        }
        for (int i = 0; i < m_listGraph.Count; i++)
        {
            int index = Random.Range(0, places.Count);
            m_listGraph[i].transform.position = new Vector2(places[index], 1.5f);
            m_listGraph[i].transform.rotation = Quaternion.Euler(0f, 0f, Random.Range(0f, 360f));
            places.RemoveAt(index);
        }
    }

    private void InitPermanentGraph(GameObject objPrefabs, string name, List<GameObject> m_list)
    {
        m_graph = Instantiate(objPrefabs, new Vector2(100, 100), Quaternion.Euler(0f, 0f, 0f));
        m_graph.name = name;
        m_list.Add(m_graph);
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);
        if (p_blocked || m_enter)
        {
            return;
        }

        // A shape is picked once; when as many are picked as wheels are missing, they drop.
        if (eventString == "down" && m_listGraph.Contains(sender) && !m_listObjDown.Contains(sender))
        {
            m_listObjDown.Add(sender);
            m_click++;
            if (m_listRoundGraph.Contains(sender))
            {
                m_clicle++;
            }
            if (m_click == m_listwheelCount[m_currentTest])
            {
                m_enter = true;
                StartCoroutine(MoveGraph());
            }
        }
    }
}
