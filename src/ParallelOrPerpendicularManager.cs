/*
 * Runs one geometry exercise: three or four straight lines are drawn inside a white area, and the
 * player picks two of them to answer a prompt about perpendicular, intersecting, parallel or
 * non-intersecting lines. InitGameVariables draws random angles and offsets for every test up
 * front. BuildSectionUI turns the current test's numbers into clipped line segments, clickable
 * labels and, in levels 3 to 5, pair buttons. The mouse handlers pass each pick to StartPlaneMove
 * and StartAnimation, which animate it, judge the pair and call Finish. The slopes k1–k4 and
 * intercepts z1–z4 are shared by building and judging, and all per-test objects hang under
 * parentGo so NewTest can destroy and rebuild them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
public class ParallelOrPerpendicularManager : SectionManager
{
    /// <summary>
    /// Each full line is a prefab whose children named 0 to 25 are segments; only the segments
    /// between the line's start and its exit from the white area are turned on.
    /// </summary>
    GameObject fullLineGo1, fullLineGo2, fullLineGo3, fullLineGo4;
    /// <summary>
    /// planeGo1 to planeGo4 are the clickable labels, named 1 to 4 after their lines; colorLineGo
    /// is the most recent colored trace created by StartPlaneMove.
    /// </summary>
    GameObject whiteBgGo,planeGo1, planeGo2, planeGo3, planeGo4, colorLineGo, chineseGo;
    GameObject barBgGo, parentGo, rightOptionsGo;//所有物体的父物体//提示
    /// <summary>
    /// Each line satisfies y = k·x + z in world space, where k is the tangent of its rotation angle
    /// in degrees and z is its intercept; BuildSectionUI sets them and StartPlaneMove and
    /// StartAnimation reuse them for exits and intersections.
    /// </summary>
    float k1, k2, k3, k4,z1, z2, z3, z4;//函数变量
    /// <summary>
    /// World-space edges of the white area, taken from its renderer bounds; lines start on these
    /// edges and are clipped to them.
    /// </summary>
    float x_min, x_max, y_min, y_max;//区域边界
    /// <summary>
    /// Number of labels picked in the current test; BuildSectionUI resets it to zero, and the
    /// second pick triggers judging.
    /// </summary>
    int clickNum;
    /// <summary>
    /// Names (1 to 4) of the first and second picked labels, compared in StartAnimation to decide
    /// the answer.
    /// </summary>
    string clickName1, clickName2;
    /// <summary>
    /// Question type per test: 1 perpendicular, 2 intersecting, 3 parallel, 4 non-intersecting.
    /// Random.Range(1, 5) over ints yields 1 to 4 because its upper bound is exclusive.
    /// </summary>
    int[] typeNum;
    List<float[]> randomNum = new List<float[]>();
    int m_currentTest = 0;
    /// <summary>
    /// Tests per section: the length of typeNum, the number of arrays pushed into randomNum, and
    /// the divisor of the progress fraction.
    /// </summary>
    int m_maxTest = 7;
    /// <summary>
    /// Set by StartAnimation when the pair is judged and read by Finish; RedoCurrentTest clears it.
    /// </summary>
    bool m_currentTestIsCorrect;
    /// <summary>
    /// While true, MouseActions drops all input and RedoCurrentTest does nothing. StartPlaneMove
    /// clears it only in levels 0 to 2, so in levels 3 to 5 it stays set until BuildSectionUI
    /// resets it.
    /// </summary>
    bool m_duringAnimation;
    /// <summary>
    /// Copied from GameController in InitGameVariables; levels 0 to 5 select how questions are
    /// generated, how many lines appear, and whether answers go through pair buttons.
    /// </summary>
    int m_currentLevel;
    bool m_isDown;
    /// <summary>
    /// Object pressed last on the tablet path; a release or exit counts only on this same object.
    /// </summary>
    GameObject m_obj;
    //Section specific prefabs
    GameObject WhiteBgPrefab;
    /// <summary>
    /// Prefabs loaded from p_assetBundle in LoadAssetBundle. Instances are cloned from them, so the
    /// font edits InitAllfont makes to the prefabs carry into every later instance.
    /// </summary>
    GameObject FullLinePrefab;
    /// <summary>
    /// Besides the four labels as children 1 to 4, this prefab supplies the colored traces Line1 to
    /// Line4, the FalseLine sprite and the Point, ZJ and PX objects used in the animations.
    /// </summary>
    GameObject PlanePrefab;
    GameObject ChinesePrefab;
    GameObject BarBgPrefab;
    /// <summary>
    /// Holds six pair buttons named 0 to 5, each with a Chinese text child.
    /// </summary>
    GameObject RightOptionsPrefab;
    //Special iOS buttons
    GameObject m_iOSConfirmButton;
    GameObject m_confirmedResult;
    // Use this for initialization
    void Start()
    {
        BuildCommonUI();
        // Order matters: prefabs must be loaded before InitAllfont edits them, and
        // InitGameVariables must fill typeNum and randomNum before BuildSectionUI reads entry
        // m_currentTest.
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }
    // Update is called once per frame
    void Update()
    {
    }
    #region Game Logic
    /// <summary>
    /// Fetches the six section prefabs from p_assetBundle by name; every later Instantiate call
    /// depends on these fields.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        WhiteBgPrefab = p_assetBundle.LoadAsset<GameObject>("section1_WhiteBg");
        FullLinePrefab = p_assetBundle.LoadAsset<GameObject>("section1_FullLine");
        PlanePrefab = p_assetBundle.LoadAsset<GameObject>("section1_Plane");
        ChinesePrefab = p_assetBundle.LoadAsset<GameObject>("section1_ChineseText");
        BarBgPrefab = p_assetBundle.LoadAsset<GameObject>("section1_BarBg");
        RightOptionsPrefab = p_assetBundle.LoadAsset<GameObject>("section1_RightOptions");
    }
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        //随机出题
        typeNum = new int[m_maxTest];
        // Each of the three level branches appends exactly one array per iteration, so
        // randomNum[i] belongs to test i; a level outside 0 to 5 appends nothing.
        for (int l = 0; l < m_maxTest; l++)
        {
            if (m_currentLevel == 0 || m_currentLevel == 3)
            {
                int type = Random.Range(1, 5);
                typeNum[l] = type;
                float[] num = new float[9];
                // judge picks which mirror image of the layout this test uses.
                int judge = Random.Range(0, 2);
                if (judge == 0)
                {
                    num[0] = Random.Range(0.7f, 3.0f);
                    num[1] = Random.Range(-45.0f, 0);
                    num[2] = Random.Range(-2.5f, -0.7f);
                    if (type == 1)
                    {
                        judge = Random.Range(0, 2);
                        if (judge == 0)
                        {
                            num[3] = Random.Range(-80.0f, num[1] - 10);
                        }
                        else
                        {
                            num[3] = Random.Range(num[1] + 9, 0);
                        }
                        num[4] = num[1] + 90;
                    }
                    else
                    {
                        num[3] = num[1];
                        num[4] = Random.Range(30.0f, 60.0f);
                    }
                    num[8] = Random.Range(0.5f, 5.0f);
                }
                else
                {
                    num[0] = Random.Range(-3.0f, -0.7f);
                    num[1] = Random.Range(0, 45.0f);
                    num[2] = Random.Range(0.7f, 2.5f);
                    if (type == 1)
                    {
                        judge = Random.Range(0, 2);
                        if (judge == 0)
                        {
                            num[3] = Random.Range(num[1] + 10, 80.0f);
                        }
                        else
                        {
                            num[3] = Random.Range(0, num[1] - 9);
                        }
                        num[4] = num[1] - 90;
                    }
                    else
                    {
                        num[3] = num[1];
                        num[4] = Random.Range(-60f, -30.0f);
                    }
                    num[8] = Random.Range(0.5f, 5.0f);
                }
                randomNum.Add(num);
            }
            else if (m_currentLevel == 1 || m_currentLevel == 4)
            {
                int type = Random.Range(1, 5);
                typeNum[l] = type;
                float[] num = new float[9];
                int judge = Random.Range(0, 2);
                if (judge == 0)
                {
                    num[0] = Random.Range(0.7f, 3.0f);
                    num[1] = Random.Range(-45.0f, 0);
                    num[2] = Random.Range(-2.5f, -0.7f);
                    if (type == 1)
                    {
                        judge = Random.Range(0, 2);
                        if (judge == 0)
                        {
                            num[3] = Random.Range(-80.0f, num[1] - 10);
                        }
                        else
                        {
                            num[3] = Random.Range(num[1] + 9, 0);
                        }
                        num[4] = num[1] + 90;
                    }
                    else
                    {
                        num[3] = num[1];
                        num[4] = Random.Range(-80.0f, num[1] - 5);
                    }
                    num[8] = Random.Range(0.5f, 5.0f);
                }
                else
                {
                    num[0] = Random.Range(-3.0f, -0.7f);
                    num[1] = Random.Range(0, 45.0f);
                    num[2] = Random.Range(0.7f, 2.5f);
                    if (type == 1)
                    {
                        judge = Random.Range(0, 2);
                        if (judge == 0)
                        {
                            num[3] = Random.Range(num[1] + 10, 80.0f);
                        }
                        else
                        {
                            num[3] = Random.Range(0, num[1] - 9);
                        }
                        num[4] = num[1] - 90;
                    }
                    else
                    {
                        num[3] = num[1];
                        num[4] = Random.Range(num[1] + 5, 80.0f);
                    }
                    num[8] = Random.Range(0.5f, 5.0f);
                }
                randomNum.Add(num);
            }
            else if (m_currentLevel == 2 || m_currentLevel == 5)
            {
                // Levels 2 and 5 branch on type before the mirror flip, because types 1, 3 and 4
                // also need a fourth line.
                float[] num = new float[9];
                int type = Random.Range(1, 5);
                typeNum[l] = type;
                int judge = Random.Range(0, 2);
                if (type == 1)
                {
                    if (judge == 0)
                    {
                        num[0] = Random.Range(0.7f, 3.0f);
                        num[1] = Random.Range(-45.0f, -10);
                        num[2] = Random.Range(-2.5f, -0.7f);
                        judge = Random.Range(0, 2);
                        if (judge == 0)
                        {
                            num[3] = Random.Range(-80.0f, num[1] - 10);
                        }
                        else
                        {
                            num[3] = Random.Range(num[1] + 9, 0);
                        }
                        num[4] = 90 + num[1];
                        num[5] = Random.Range(-4.0f,0);
                        num[6] = Random.Range(0, num[4] - 5);
                        num[7] = Random.Range(0, 4.0f);
                    }
                    else
                    {
                        num[0] = Random.Range(-3.0f, -0.7f);
                        num[1] = Random.Range(10, 45.0f);
                        num[2] = Random.Range(0.7f, 2.5f);
                        judge = Random.Range(0, 2);
                        if (judge == 0)
                        {
                            num[3] = Random.Range(num[1] + 10, 80.0f);
                        }
                        else
                        {
                            num[3] = Random.Range(0, num[1] - 9);
                        }
                        num[4] = -90 + num[1];
                        num[5] = Random.Range(-4.0f, 0);
                        num[6] = Random.Range(num[4] + 5, 0);
                        num[7] = Random.Range(0, 4.0f);
                    }
                }
                else if (type == 2)
                {
                    if (judge == 0)
                    {
                        num[0] = Random.Range(0.7f, 3.0f);
                        num[1] = Random.Range(-45.0f, 0);
                        num[2] = Random.Range(-2.5f, -0.7f);
                        num[3] = num[1];
                        num[4] = Random.Range(-80.0f, num[1] - 5);
                        num[8] = Random.Range(0.5f, 5.0f);
                    }
                    else
                    {
                        num[0] = Random.Range(-3.0f, -0.7f);
                        num[1] = Random.Range(0, 45.0f);
                        num[2] = Random.Range(0.7f, 2.5f);
                        num[3] = num[1];
                        num[4] = Random.Range(num[1] + 5, 80.0f);
                        num[8] = Random.Range(0.5f, 5.0f);
                    }
                }
                else if (type == 3 || type == 4)
                {
                    if (judge == 0)
                    {
                        num[0] = Random.Range(0.7f, 3.0f);
                        num[1] = Random.Range(-60, -20.0f);
                        num[2] = Random.Range(-2.5f, -0.7f);
                        num[3] = num[1];
                        num[4] = num[1] - Random.Range(10, 20.0f);
                        num[5] = Random.Range(-4.0f, 0);
                        num[6] = num[4];
                    }
                    else
                    {
                        num[0] = Random.Range(-3.0f, -0.7f);
                        num[1] = Random.Range(20, 60.0f);
                        num[2] = Random.Range(0.7f, 2.5f);
                        num[3] = num[1];
                        num[4] = num[1] + Random.Range(10, 20.0f);
                        num[5] = Random.Range(-4.0f, 0);
                        num[6] = num[4];
                    }
                }
                randomNum.Add(num);
            }
        }
    }
    /// <summary>
    /// Sets the default Chinese font, and its material so the glyphs render, on the prompt prefab,
    /// the six pair buttons and the four labels inside PlanePrefab. Because it edits the prefabs
    /// themselves, it must run after LoadAssetBundle and before any Instantiate.
    /// </summary>
    void InitAllfont()
    {
        ChinesePrefab.transform.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        ChinesePrefab.transform.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        foreach (Transform t in RightOptionsPrefab.transform)
        {
            t.Find("Chinese").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            t.Find("Chinese").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
        for (int i = 1; i < 5; i++)
        {
            PlanePrefab.transform.Find(i.ToString() + "/Chinese").GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
            PlanePrefab.transform.Find(i.ToString() + "/Chinese").GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
        }
    }
    void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }
    //生成章节
    protected override void BuildSectionUI()
    {
        //初始化
        clickNum = 0;
        // Places the right beacon, background sprite and player for this section; the beacon is
        // where the player appears after a correct answer.
        p_beaconRight.transform.localPosition = new Vector3(10f, 0f, 0f);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section1_BG");
        p_player.transform.localPosition = new Vector3(-9f, -0.12f, 0f);
        p_player.transform.GetComponent<SpriteRenderer>().sortingOrder = 5;
        // Cleared here because StartAnimation never clears it; in levels 3 to 5 input stays
        // blocked from the first pick until the next build.
        m_duringAnimation = false;
        //父物体位置
        parentGo = new GameObject("Parent");
        parentGo.transform.position = new Vector3(0f, 0f, 0f);
        //提示
        barBgGo = Instantiate(BarBgPrefab);
        chineseGo = Instantiate(ChinesePrefab);
        chineseGo.transform.parent = parentGo.transform;
        //生成白环
        whiteBgGo = Instantiate(WhiteBgPrefab);
        //白圆边界
        x_min = whiteBgGo.transform.position.x - whiteBgGo.transform.GetComponent<Renderer>().bounds.size.x / 2;
        // Renderer bounds are a world-space box; position plus or minus half its size gives the
        // edges. Example: an area 12 wide and 8 tall at the origin gives x in [-6, 6] and y in
        // [-4, 4], the figures used in the examples below.
        x_max = whiteBgGo.transform.position.x + whiteBgGo.transform.GetComponent<Renderer>().bounds.size.x / 2;
        y_min = whiteBgGo.transform.position.y - whiteBgGo.transform.GetComponent<Renderer>().bounds.size.y / 2;
        y_max = whiteBgGo.transform.position.y + whiteBgGo.transform.GetComponent<Renderer>().bounds.size.y / 2;
        //左上角直线
        fullLineGo1 = Instantiate(FullLinePrefab);
        fullLineGo1.transform.position = new Vector3(x_min, randomNum[m_currentTest][0], 0f);
        float rotate_z = randomNum[m_currentTest][1];
        fullLineGo1.transform.eulerAngles = new Vector3(0, 0, rotate_z);
        k1 = Mathf.Tan(rotate_z * Mathf.PI / 180);
        // Example: a start at (-6, 2) and an angle of -30 degrees give k1 ≈ -0.577 and z1 = 2 -
        // (-6)(-0.577) ≈ -1.46.
        z1 = fullLineGo1.transform.position.y - fullLineGo1.transform.position.x * k1;
        Vector3 point;
        float x;
        // Finds where the line leaves the area: the top edge if that crossing lies within the x
        // range, otherwise the bottom edge, otherwise the right edge. In the example, the top
        // crossing is x ≈ -9.47 (outside) and the bottom crossing is x ≈ 4.39 (inside), so the
        // exit is (4.39, -4).
        x = (y_max - z1) / k1;
        if (x >= x_min && x <= x_max)
        {
            point = new Vector3(x, y_max, 0);
        }
        else
        {
            x = (y_min - z1) / k1;
            if (x >= x_min && x <= x_max)
            {
                point = new Vector3(x, y_min);
            }
            else
            {
                point = new Vector3(x_max, x_max * k1 + z1);
            }
        }
        // Turns on segment children 0, 1, 2 and so on while each lies farther from the start than
        // the exit does not, stopping at the first one at or beyond the exit distance, so the
        // visible line ends at the area boundary.
        for (int n = 0; n < 26; n++)
        {
            if (Vector3.Distance(fullLineGo1.transform.position,point) <= Vector3.Distance(fullLineGo1.transform.position,fullLineGo1.transform.Find(n.ToString()).position))
            {
                break;
            }else
            {
                fullLineGo1.transform.Find(n.ToString()).gameObject.SetActive(true);
            }
        }
        //左下角直线
        fullLineGo2 = Instantiate(FullLinePrefab);
        fullLineGo2.transform.position = new Vector3(x_min, randomNum[m_currentTest][2], 0f);
        float rotate_z2 = randomNum[m_currentTest][3];
        fullLineGo2.transform.eulerAngles = new Vector3(0, 0, rotate_z2);
        k2 = Mathf.Tan(rotate_z2 * Mathf.PI / 180);
        z2 = fullLineGo2.transform.position.y - fullLineGo2.transform.position.x * k2;
        x = (y_max - z2) / k2;
        if (x >= x_min && x <= x_max)
        {
            point = new Vector3(x, y_max, 0);
        }
        else
        {
            x = (y_min - z2) / k2;
            if (x >= x_min && x <= x_max)
            {
                point = new Vector3(x, y_min);
            }
            else
            {
                point = new Vector3(x_max, x_max * k2 + z2);
            }
        }
        for (int n = 0; n < 26; n++)
        {
            if (Vector3.Distance(fullLineGo2.transform.position, point) <= Vector3.Distance(fullLineGo2.transform.position, fullLineGo2.transform.Find(n.ToString()).position))
            {
                break;
            }
            else
            {
                fullLineGo2.transform.Find(n.ToString()).gameObject.SetActive(true);
            }
        }
        //交点
        point = new Vector3((z2 - z1) / (k1 - k2), 0f, 0f);
        point = new Vector3(point.x, point.x * k1 + z1, 0);
        //确定倾斜直线
        fullLineGo3 = Instantiate(FullLinePrefab);
        float rotate_z3 = randomNum[m_currentTest][4];
        fullLineGo3.transform.eulerAngles = new Vector3(0, 0, rotate_z3);
        k3 = Mathf.Tan(rotate_z3 * Mathf.PI / 180);
        if (m_currentLevel == 0 || m_currentLevel == 1 || m_currentLevel == 3 || m_currentLevel == 4 || typeNum[m_currentTest] == 2)//直线与两条直线所成有交点，与右边界无角点
        {
            if (k3 >= 0)
            {
                point = new Vector3(0, y_min, 0);
                if ((y_min - z2) / k2 >= x_min && (y_min - z2) / k2 <= x_max)
                {
                    point = new Vector3(((y_min - z2) / k2 + x_min) / 2, y_min, 0);

                }
                else
                {
                    // point.y still holds the edge height from the assignment above.
                    point = new Vector3(x_min + randomNum[m_currentTest][8], point.y, 0);
                }

            }
            else
            {
                point = new Vector3(0, y_max, 0);
                if ((y_max - z2) / k2 >= x_min && (y_max - z2) / k2 <= x_max)
                {
                    point = new Vector3(((y_max - z2) / k2 + x_min) / 2, y_max, 0);

                }
                else
                {
                    point = new Vector3(x_min + randomNum[m_currentTest][8], point.y, 0);
                }
            }
            fullLineGo3.transform.position = point;
            //倾斜直线与右上角距离太近，提示标签换位置
            if (fullLineGo3.transform.position.y > 0)
            {
                chineseGo.transform.position = new Vector3(0, -3.98f, 0);
            }
            z3 = point.y - k3 * point.x;
            if (k3 >= 0)
            {
                x = (y_max - z3) / k3;
                if (x >= x_min && x <= x_max)
                {
                    point = new Vector3(x, y_max, 0);
                }
                else
                {
                    point = new Vector3(x_max, k3 * x_max + z3);
                }
            }
            else
            {
                x = (y_min - z3) / k3;
                if (x >= x_min && x <= x_max)
                {
                    point = new Vector3(x, y_min, 0);
                }
                else
                {
                    point = new Vector3(x_max, k3 * x_max + z3);
                }
            }
            for (int n = 0; n < 26; n++)
            {
                if (Vector3.Distance(fullLineGo3.transform.position, point) <= Vector3.Distance(fullLineGo3.transform.position, fullLineGo3.transform.Find(n.ToString()).position))
                {
                    break;
                }
                else
                {
                    fullLineGo3.transform.Find(n.ToString()).gameObject.SetActive(true);
                }
            }
        }
        else if (m_currentLevel == 2 || m_currentLevel == 5)//直线与右方有夹角
        {
            if (k3 >= 0)
            {
                point = new Vector3(randomNum[m_currentTest][5], y_min, 0f);
            }
            else
            {
                point = new Vector3(randomNum[m_currentTest][5], y_max, 0f);
            }
            fullLineGo3.transform.position = point;
            //倾斜直线与边界距离太近，提示标签换位置
            if (fullLineGo3.transform.position.y > 0)
            {
                chineseGo.transform.position = new Vector3(0, -3.98f, 0);
            }
            z3 = point.y-k3*point.x;
            if (k3 >= 0)
            {
                x = (y_max - z3) / k3;
                if (x >= x_min && x <= x_max)
                {
                    point = new Vector3(x, y_max, 0);
                }
                else
                {
                    point = new Vector3(x_max, k3 * x_max + z3);
                }
            }
            else
            {
                x = (y_min - z3) / k3;
                if (x >= x_min && x <= x_max)
                {
                    point = new Vector3(x, y_min, 0);
                }
                else
                {
                    point = new Vector3(x_max, k3 * x_max + z3);
                }
            }
            for (int n = 0; n < 26; n++)
            {
                if (Vector3.Distance(fullLineGo3.transform.position, point) <= Vector3.Distance(fullLineGo3.transform.position, fullLineGo3.transform.Find(n.ToString()).position))
                {
                    break;
                }
                else
                {
                    fullLineGo3.transform.Find(n.ToString()).gameObject.SetActive(true);
                }
            }
        }
        //旋转角标
        planeGo1 = Instantiate(PlanePrefab.transform.Find("1").gameObject);
        // Labels 1 and 2 sit just left of their lines' starts, offset by half their own width and
        // turned 180 degrees. Names 1 to 4 tie each label to its line in MouseDown and
        // StartPlaneMove.
        planeGo1.transform.position = new Vector3(fullLineGo1.transform.position.x - planeGo1.transform.GetComponent<Renderer>().bounds.size.x / 2, fullLineGo1.transform.position.y, 0); ;
        planeGo1.transform.eulerAngles = new Vector3(0, 0, 180);
        planeGo1.name = "1";
        planeGo2 = Instantiate(PlanePrefab.transform.Find("2").gameObject);
        planeGo2.transform.position = new Vector3(fullLineGo2.transform.position.x - planeGo2.transform.GetComponent<Renderer>().bounds.size.x / 2, fullLineGo2.transform.position.y, 0); ;
        planeGo2.transform.eulerAngles = new Vector3(0, 0, 180);
        planeGo2.name = "2";
        planeGo3 = Instantiate(PlanePrefab.transform.Find("3").gameObject);
        if (fullLineGo3.transform.position.x == x_min)
        {
            planeGo3.transform.position = new Vector3(fullLineGo3.transform.position.x - planeGo3.transform.GetComponent<Renderer>().bounds.size.x / 2, fullLineGo3.transform.position.y, 0); ;
            planeGo3.transform.eulerAngles = new Vector3(0, 0, 180);
        }
        else if ((int)fullLineGo3.transform.position.y == (int)y_max)
        {
            planeGo3.transform.position = new Vector3(fullLineGo3.transform.position.x, fullLineGo3.transform.position.y + planeGo3.transform.GetComponent<Renderer>().bounds.size.x / 2, 0); ;
            planeGo3.transform.eulerAngles = new Vector3(0, 0, 90);
        }
        else
        {
            planeGo3.transform.position = new Vector3(fullLineGo3.transform.position.x, fullLineGo3.transform.position.y - planeGo3.transform.GetComponent<Renderer>().bounds.size.x / 2, 0); ;
            planeGo3.transform.eulerAngles = new Vector3(0, 0, -90);
        }
        planeGo3.name = "3";
        if (m_currentLevel == 2||m_currentLevel==5)//有第四条直线
        {
            // A fourth line exists only in levels 2 and 5, for types other than 2.
            if (typeNum[m_currentTest] != 2)
            {
                fullLineGo4 = Instantiate(FullLinePrefab);
                float rotate_z4 = randomNum[m_currentTest][6];
                fullLineGo4.transform.eulerAngles = new Vector3(0, 0, rotate_z4);
                k4 = Mathf.Tan(rotate_z4 * Mathf.PI / 180);
                if (k4 > 0)
                {
                    point = new Vector3((fullLineGo3.transform.position.x + x_max) / 2, y_min, 0);
                }
                else
                {
                    point = new Vector3((fullLineGo3.transform.position.x + x_max) / 2, y_max, 0);
                }
                if (typeNum[m_currentTest] == 1)
                {
                    point.x = randomNum[m_currentTest][7];
                }
                z4 = point.y - k4 * point.x;
                fullLineGo4.transform.position = point;
                if (k4 >= 0)
                {
                    x = (y_max - z4) / k4;
                    if (x >= x_min && x <= x_max)
                    {
                        point = new Vector3(x, y_max, 0);
                    }
                    else
                    {
                        point = new Vector3(x_max, k4 * x_max + z4);
                    }
                }
                else
                {
                    x = (y_min - z4) / k4;
                    if (x >= x_min && x <= x_max)
                    {
                        point = new Vector3(x, y_min, 0);
                    }
                    else
                    {
                        point = new Vector3(x_max, k4 * x_max + z4);
                    }
                }
                for (int n = 0; n < 26; n++)
                {
                    if (Vector3.Distance(fullLineGo4.transform.position, point) <= Vector3.Distance(fullLineGo4.transform.position, fullLineGo4.transform.Find(n.ToString()).position))
                    {
                        break;
                    }
                    else
                    {
                        fullLineGo4.transform.Find(n.ToString()).gameObject.SetActive(true);
                    }
                }
                fullLineGo4.transform.parent = parentGo.transform;
                planeGo4 = Instantiate(PlanePrefab.transform.Find("4").gameObject);
                //标牌与直线距离太近，换标牌
                if (k4 < 0)
                {
                    // Label 4 goes above a top-edge start, turned 90, when the line falls, and
                    // below a bottom-edge start, turned -90, when it rises, matching how the start
                    // edge was chosen.
                    planeGo4.transform.position = new Vector3(fullLineGo4.transform.position.x, fullLineGo4.transform.position.y + planeGo4.transform.GetComponent<Renderer>().bounds.size.x / 2, 0); ;
                    planeGo4.transform.eulerAngles = new Vector3(0, 0, 90);
                }
                else
                {
                    planeGo4.transform.position = new Vector3(fullLineGo4.transform.position.x, fullLineGo4.transform.position.y - planeGo4.transform.GetComponent<Renderer>().bounds.size.x / 2, 0); ;
                    planeGo4.transform.eulerAngles = new Vector3(0, 0, -90);
                }
                planeGo4.name = "4";
                planeGo4.transform.parent = parentGo.transform;
            }
        }
        //生成提示
        if (typeNum[m_currentTest] == 1)
        {
            // Prompt text by type: perpendicular, intersecting, parallel and non-intersecting
            // pairs. Types 3 and 4 share the same geometry and scoring and differ only in this
            // wording.
            chineseGo.transform.GetComponent<TextMesh>().text = "找到两条正交的直线";
        }
        else if (typeNum[m_currentTest] == 2)
        {
            chineseGo.transform.GetComponent<TextMesh>().text = "找到两条相交的直线";
        }
        else if (typeNum[m_currentTest] == 3)
        {
            chineseGo.transform.GetComponent<TextMesh>().text = "找到两条平行的直线";
        }
        else
        {
            chineseGo.transform.GetComponent<TextMesh>().text = "找到两条不相交的直线";
        }
        //直线与白圆负责人
        fullLineGo1.transform.parent = parentGo.transform;
        fullLineGo2.transform.parent = parentGo.transform;
        fullLineGo3.transform.parent = parentGo.transform;
        whiteBgGo.transform.parent = parentGo.transform;
        //标牌
        planeGo1.transform.parent = parentGo.transform;
        planeGo2.transform.parent = parentGo.transform;
        planeGo3.transform.parent = parentGo.transform;
        // Level 5 with four labels uses a Fisher–Yates shuffle (Random.Range(i, 4) over ints picks
        // from i to 3) to give labels 1 to 4 a random order of the four characters. Levels 3 and
        // 4, and level 5 with type 2, shuffle three characters instead; levels 0 to 2 keep the
        // prefab text.
        if (m_currentLevel == 5 && typeNum[m_currentTest]!=2)//甲乙丙丁
        {
            string[] label = { "甲", "乙", "丙", "丁" };
            for (int i = 0; i < 3; i++)
            {
                int num = Random.Range(i, 4);
                string temp = label[i];
                label[i] = label[num];
                label[num] = temp;
            }
            planeGo1.transform.Find("Chinese").GetComponent<TextMesh>().text = label[0];
            planeGo2.transform.Find("Chinese").GetComponent<TextMesh>().text = label[1];
            planeGo3.transform.Find("Chinese").GetComponent<TextMesh>().text = label[2];
            planeGo4.transform.Find("Chinese").GetComponent<TextMesh>().text = label[3];
        }
        else if(m_currentLevel==3||m_currentLevel==4||m_currentLevel==5)//甲乙丙
        {
            string[] label = { "甲", "乙", "丙"};
            for (int i = 0; i < 2; i++)
            {
                int num = Random.Range(i, 3);
                string temp = label[i];
                label[i] = label[num];
                label[num] = temp;
            }
            planeGo1.transform.Find("Chinese").GetComponent<TextMesh>().text = label[0];
            planeGo2.transform.Find("Chinese").GetComponent<TextMesh>().text = label[1];
            planeGo3.transform.Find("Chinese").GetComponent<TextMesh>().text = label[2];
        }
        chineseGo.transform.parent = parentGo.transform;
        // The pair buttons shuffle the characters separately. Then one of three fixed orderings
        // lists every unordered pair of the four labels exactly once across buttons 0 to 5, so the
        // correct pair is always offered. Example with order A, B, C, D and num2 = 0: AB, AC, AD,
        // BC, BD, CD.
        if (m_currentLevel == 5 && typeNum[m_currentTest] != 2)
        {
            rightOptionsGo = Instantiate(RightOptionsPrefab);
            string[] label = { "甲", "乙", "丙", "丁" };
            for (int i = 0; i < 3; i++)
            {
                int num = Random.Range(i, 4);
                string temp = label[i];
                label[i] = label[num];
                label[num] = temp;
            }
            int num2 = Random.Range(0, 3);
            if (num2 == 0)
            {
                rightOptionsGo.transform.Find("0/Chinese").GetComponent<TextMesh>().text = label[0] + "和" + label[1];
                rightOptionsGo.transform.Find("1/Chinese").GetComponent<TextMesh>().text = label[0] + "和" + label[2];
                rightOptionsGo.transform.Find("2/Chinese").GetComponent<TextMesh>().text = label[0] + "和" + label[3];
                rightOptionsGo.transform.Find("3/Chinese").GetComponent<TextMesh>().text = label[1] + "和" + label[2];
                rightOptionsGo.transform.Find("4/Chinese").GetComponent<TextMesh>().text = label[1] + "和" + label[3];
                rightOptionsGo.transform.Find("5/Chinese").GetComponent<TextMesh>().text = label[2] + "和" + label[3];
            }
            else if (num2 == 1)
            {
                rightOptionsGo.transform.Find("0/Chinese").GetComponent<TextMesh>().text = label[1] + "和" + label[2];
                rightOptionsGo.transform.Find("1/Chinese").GetComponent<TextMesh>().text = label[1] + "和" + label[3];
                rightOptionsGo.transform.Find("2/Chinese").GetComponent<TextMesh>().text = label[1] + "和" + label[0];
                rightOptionsGo.transform.Find("3/Chinese").GetComponent<TextMesh>().text = label[2] + "和" + label[0];
                rightOptionsGo.transform.Find("4/Chinese").GetComponent<TextMesh>().text = label[2] + "和" + label[3];
                rightOptionsGo.transform.Find("5/Chinese").GetComponent<TextMesh>().text = label[3] + "和" + label[0];
            }
            else if (num2 == 2)
            {
                rightOptionsGo.transform.Find("0/Chinese").GetComponent<TextMesh>().text = label[2] + "和" + label[3];
                rightOptionsGo.transform.Find("1/Chinese").GetComponent<TextMesh>().text = label[2] + "和" + label[0];
                rightOptionsGo.transform.Find("2/Chinese").GetComponent<TextMesh>().text = label[2] + "和" + label[1];
                rightOptionsGo.transform.Find("3/Chinese").GetComponent<TextMesh>().text = label[3] + "和" + label[0];
                rightOptionsGo.transform.Find("4/Chinese").GetComponent<TextMesh>().text = label[3] + "和" + label[1];
                rightOptionsGo.transform.Find("5/Chinese").GetComponent<TextMesh>().text = label[0] + "和" + label[1];
            }
            // Label colliders are disabled so the answer can only be given through the pair
            // buttons; StartAnimation then clicks the labels itself.
            planeGo1.transform.GetComponent<BoxCollider2D>().enabled = false;
            planeGo2.transform.GetComponent<BoxCollider2D>().enabled = false;
            planeGo3.transform.GetComponent<BoxCollider2D>().enabled = false;
            planeGo4.transform.GetComponent<BoxCollider2D>().enabled = false;
        }
        else if (m_currentLevel == 3 || m_currentLevel == 4 || m_currentLevel == 5)
        {
            // Three-label levels hide buttons 3 to 5 and fill buttons 0 to 2 with the three pairs
            // in one of three orders.
            rightOptionsGo = Instantiate(RightOptionsPrefab);
            rightOptionsGo.transform.Find("3").gameObject.SetActive(false);
            rightOptionsGo.transform.Find("4").gameObject.SetActive(false);
            rightOptionsGo.transform.Find("5").gameObject.SetActive(false);
            string[] label = { "甲", "乙", "丙"};
            for (int i = 0; i < 2; i++)
            {
                int num = Random.Range(i, 3);
                string temp = label[i];
                label[i] = label[num];
                label[num] = temp;
            }
            int num2 = Random.Range(0, 3);
            if (num2 == 0)
            {
                rightOptionsGo.transform.Find("0/Chinese").GetComponent<TextMesh>().text = label[0] + "和" + label[1];
                rightOptionsGo.transform.Find("1/Chinese").GetComponent<TextMesh>().text = label[0] + "和" + label[2];
                rightOptionsGo.transform.Find("2/Chinese").GetComponent<TextMesh>().text = label[1] + "和" + label[2];
            }
            else if (num2 == 1)
            {
                rightOptionsGo.transform.Find("0/Chinese").GetComponent<TextMesh>().text = label[1] + "和" + label[2];
                rightOptionsGo.transform.Find("1/Chinese").GetComponent<TextMesh>().text = label[1] + "和" + label[0];
                rightOptionsGo.transform.Find("2/Chinese").GetComponent<TextMesh>().text = label[2] + "和" + label[0];
            }
            else if (num2 == 2)
            {
                rightOptionsGo.transform.Find("0/Chinese").GetComponent<TextMesh>().text = label[2] + "和" + label[0];
                rightOptionsGo.transform.Find("1/Chinese").GetComponent<TextMesh>().text = label[2] + "和" + label[1];
                rightOptionsGo.transform.Find("2/Chinese").GetComponent<TextMesh>().text = label[0] + "和" + label[1];
            }
            planeGo1.transform.GetComponent<BoxCollider2D>().enabled = false;
            planeGo2.transform.GetComponent<BoxCollider2D>().enabled = false;
            planeGo3.transform.GetComponent<BoxCollider2D>().enabled = false;
        }
    }
    /// <summary>
    /// Tablet input: a press highlights the object and remembers it in m_obj. Only a release on
    /// that same object counts as a click, and an exit from it just clears the highlight.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        if (eventString == "down")
        {
            MouseEnter(sender);
        }
        if (eventString == "up")
        {
            if (m_obj == sender)
            {
                MouseDown(sender);
            }
        }
        if (eventString == "exit")
        {
            if (m_obj == sender)
                MouseExit(sender);
        }
    }
    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Guards run in order: animations block everything, the base class may set p_blocked, the
        // redo button rebuilds the test, status-bar children get no further handling, and only
        // then is input routed to tablet or desktop handling. On desktop, any event other than
        // enter or down clears the highlight.
        if (m_duringAnimation)
            return;
        base.MouseActions(sender, eventString);
        if (p_blocked)
            return;
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }
        if (sender.transform.parent == p_statusBar.transform)
            return;
        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
            return;
        }
        if (eventString == "enter")
        {
            MouseEnter(sender);
        }
        else if (eventString == "down")
        {
            MouseDown(sender);
        }
        else
        {
            MouseExit(sender);
        }
    }
    /// <summary>
    /// A label (a child of parentGo) is disabled so it cannot be picked twice, then counted,
    /// recorded as the first or second pick and animated. Anything else reaching here is treated as
    /// a pair button and starts StartAnimation. StartAnimation also calls this directly for labels
    /// whose colliders are already off; that works because colliders only gate input.
    /// </summary>
    void MouseDown(GameObject sender)
    {
        if(sender.transform.parent==parentGo.transform)
        {
            sender.transform.GetComponent<BoxCollider2D>().enabled = false;
            clickNum++;
            if(clickNum==1)//第一个点击标牌
            {
                clickName1 = sender.name;
            }else if(clickNum==2)//第二个点击标牌
            {
                clickName2 = sender.name;
            }
            StartCoroutine(StartPlaneMove(sender));
        }
        else
        {
            StartCoroutine(StartAnimation(sender));
        }
    }
    void MouseExit(GameObject sender)
    {
        // Clears the hover state and hides the Enter child highlight; StartPlaneMove and
        // StartAnimation also call it to drop the highlight once a pick is taken.
        m_isDown = false;
        m_obj = null;
        sender.transform.Find("Enter").gameObject.SetActive(false);
    }
    void MouseEnter(GameObject sender)
    {
        m_isDown = true;
        m_obj = sender;
        sender.transform.Find("Enter").gameObject.SetActive(true);
    }
    IEnumerator StartPlaneMove(GameObject sender)
    {
        // Animates one pick. The label slides to its line's start, turns along the line, then
        // travels to the edge of a fixed 16 by 12 box while a colored trace stretches behind it;
        // afterwards the gray line and the label are hidden. The trace is renamed Line1 or Line2
        // by pick order, which is how StartAnimation finds the two chosen traces.
        m_duringAnimation = true;
        MouseExit(sender);
        float rotate_z = 0, k = 0 ,z=0;
        colorLineGo = Instantiate(PlanePrefab.transform.Find("Line" + sender.name).gameObject);
        colorLineGo.name="Line" + clickNum.ToString();
        colorLineGo.transform.parent = parentGo.transform;
        //正交沿着选择直线
        if (sender.name == "1")
        {
            iTween.MoveTo(sender, iTween.Hash("position", fullLineGo1.transform.position, "time", 0.5f));
            colorLineGo.transform.position = fullLineGo1.transform.position;
            colorLineGo.transform.rotation = fullLineGo1.transform.rotation;
            rotate_z = randomNum[m_currentTest][1];
            k = k1;
            z = z1;
        }else if(sender.name=="2")
        {
            iTween.MoveTo(sender, iTween.Hash("position", fullLineGo2.transform.position, "time", 0.5f));
            colorLineGo.transform.position = fullLineGo2.transform.position;
            colorLineGo.transform.rotation = fullLineGo2.transform.rotation;
            rotate_z = randomNum[m_currentTest][3];
            k = k2;
            z = z2;
        }else if(sender.name=="3")
        {
            iTween.MoveTo(sender, iTween.Hash("position", fullLineGo3.transform.position, "time", 0.5f));
            colorLineGo.transform.position = fullLineGo3.transform.position;
            colorLineGo.transform.rotation = fullLineGo3.transform.rotation;
            rotate_z = randomNum[m_currentTest][4];
            k = k3;
            z = z3;
        }else
        {
            iTween.MoveTo(sender, iTween.Hash("position", fullLineGo4.transform.position, "time", 0.5f));
            colorLineGo.transform.position = fullLineGo4.transform.position;
            colorLineGo.transform.rotation = fullLineGo4.transform.rotation;
            rotate_z = randomNum[m_currentTest][6];
            k = k4;
            z = z4;
        }
        // Zero x scale hides the trace until ScaleTo stretches it.
        colorLineGo.transform.localScale = new Vector3(0f, 1f, 0f);
        yield return new WaitForSeconds(0.5f);
        sender.transform.eulerAngles = new Vector3(0, 0, rotate_z+180);
        Vector3 point=new Vector3(0, 0, 0);
        // The target lies on the fixed box x ∈ [-8, 8], y ∈ [-6, 6], not on the white area. Angles
        // 0 to 90 try the right edge then the top; 90 to 180 the left then the top; 0 to -90 the
        // right then the bottom; the rest the left then the bottom. If neither candidate fits,
        // point stays at the origin. Example: k = 0.5 and z = 1 give y = 5 at x = 8, so the target
        // is (8, 5).
        if (rotate_z >= 0 && rotate_z <= 90)
        {
            if (k * 8f + z >= -6f && k * 8f + z <= 6f)
            {
                point = new Vector3(8, k * 8 + z, 0);
            }
            else if ((6 - z) / k >= -8 && (6 - z) / k <= 8)
            {
                point = new Vector3((6 - z) / k, 6, 0);
            }
        }
        else if (rotate_z > 90 && rotate_z <= 180)
        {
            if (k * (-8) + z >= -6 && k * (-8) + z <= 6)
            {
                point = new Vector3(-8, k * (-8) + z, 0);
            }
            else if ((6 - z) / k >= -8 && (6 - z) / k <= 8)
            {
                point = new Vector3((6 - z) / k, 6, 0);
            }
        }
        else if (rotate_z < 0 && rotate_z >= -90)
        {
            if (k * 8 + z >= -6 && k * 8 + z <= 6)
            {
                point = new Vector3(8, k * 8 + z, 0);
            }
            else if ((-6 - z) / k >= -8 && (-6 - z) / k <= 8)
            {
                point = new Vector3((-6 - z) / k, -6, 0);
            }
        }
        else
        {
            if (k * (-8) + z >= -6 && k * (-8) + z <= 6)
            {
                point = new Vector3(-8, k * (-8) + z, 0);
            }
            else if ((-6 - z) / k >= -8 && (-6 - z) / k <= 8)
            {
                point = new Vector3((-6 - z) / k, -6, 0);
            }
        }
        // Both tweens last distance / 6 seconds, a speed of 6 units per second. The trace's x
        // scale is the distance divided by the Line1 sprite width, so its length matches the
        // distance travelled. Example: 12 units take 2 s, and with a 0.5-wide sprite the scale
        // reaches 24.
        float distance = Vector3.Distance(sender.transform.position, point);
        iTween.MoveTo(sender, iTween.Hash("position", point, "easeType", "Linear", "time", distance / 6));
        iTween.ScaleTo(colorLineGo, iTween.Hash("x", distance / PlanePrefab.transform.Find("Line1/GameObject").GetComponent<Renderer>().bounds.size.x, "easeType", "Linear", "time", distance / 6));
        yield return new WaitForSeconds(distance / 6);
        sender.SetActive(false);
        if(sender.name=="1")
        {
            fullLineGo1.SetActive(false);
        }
        else if(sender.name=="2")
        {
            fullLineGo2.SetActive(false);
        }else if(sender.name=="3")
        {
            fullLineGo3.SetActive(false);
        }
        else
        {
            fullLineGo4.SetActive(false);
        }
        // In levels 0 to 2 each pick unlocks input again; in levels 3 to 5 input stays locked for
        // the scripted answer in StartAnimation.
        if(m_currentLevel < 3)
        {
            m_duringAnimation = false;
        }
        //点击两个平面后开始无输入
        if(clickNum==2)
        {
            // After the second pick the remaining labels are disabled. In levels 0 to 2 judging
            // starts here; in levels 3 to 5 the StartAnimation coroutine that made the picks is
            // still running and judges after its waits.
            planeGo1.transform.GetComponent<BoxCollider2D>().enabled = false;
            planeGo2.transform.GetComponent<BoxCollider2D>().enabled = false;
            planeGo3.transform.GetComponent<BoxCollider2D>().enabled = false;
            if(m_currentLevel==2)
            {
                if(typeNum[m_currentTest]==3||typeNum[m_currentTest]==4)
                {
                    planeGo4.transform.GetComponent<BoxCollider2D>().enabled = false;
                }
            }
            if(m_currentLevel < 3)
            {
                StartCoroutine(StartAnimation(sender));
            }
        }
    }
    IEnumerator StartAnimation(GameObject sender)
    {
        // Judges the current pair. In levels 3 to 5 it first plays the chosen button's answer: it
        // splits the text on the joining character into two label characters, finds the label
        // showing each (falling back to the last label) and calls MouseDown on it, with the two
        // picks 2.5 seconds apart. It then checks clickName1 and clickName2 against the type,
        // plays the success or failure animation and calls Finish.
        m_duringAnimation = true;
        if(m_currentLevel==3||m_currentLevel==4)
        {
            MouseExit(sender);
            string[] name = sender.transform.Find("Chinese").GetComponent<TextMesh>().text.Split('和');
            if(planeGo1.transform.Find("Chinese").GetComponent<TextMesh>().text== name[0])
            {
                MouseDown(planeGo1);
            }
            else if(planeGo2.transform.Find("Chinese").GetComponent<TextMesh>().text == name[0])
            {
                MouseDown(planeGo2);
            }else
            {
                MouseDown(planeGo3);
            }
            yield return new WaitForSeconds(2.5f);
            if (planeGo1.transform.Find("Chinese").GetComponent<TextMesh>().text == name[1])
            {
                MouseDown(planeGo1);
            }
            else if (planeGo2.transform.Find("Chinese").GetComponent<TextMesh>().text == name[1])
            {
                MouseDown(planeGo2);
            }
            else
            {
                MouseDown(planeGo3);
            }
            yield return new WaitForSeconds(2.5f);
        }
        else if(m_currentLevel==5)
        {
            MouseExit(sender);
            string[] name = sender.transform.Find("Chinese").GetComponent<TextMesh>().text.Split('和');
            if (planeGo1.transform.Find("Chinese").GetComponent<TextMesh>().text == name[0])
            {
                MouseDown(planeGo1);
            }
            else if (planeGo2.transform.Find("Chinese").GetComponent<TextMesh>().text == name[0])
            {
                MouseDown(planeGo2);
            }else if(planeGo3.transform.Find("Chinese").GetComponent<TextMesh>().text == name[0])
            {
                MouseDown(planeGo3);
            }
            else
            {
                MouseDown(planeGo4);
            }
            yield return new WaitForSeconds(2.5f);
            if (planeGo1.transform.Find("Chinese").GetComponent<TextMesh>().text == name[1])
            {
                MouseDown(planeGo1);
            }
            else if (planeGo2.transform.Find("Chinese").GetComponent<TextMesh>().text == name[1])
            {
                MouseDown(planeGo2);
            }else if (planeGo3.transform.Find("Chinese").GetComponent<TextMesh>().text == name[1])
            {
                MouseDown(planeGo3);
            }
            else
            {
                MouseDown(planeGo4);
            }
            yield return new WaitForSeconds(2.5f);
        }
        Vector3 point = new Vector3(0,0,0);
        //直线相交
        if (typeNum[m_currentTest ]== 2)
        {
            //失败
            if ((clickName1 == "1" && clickName2 == "2") || (clickName1 == "2" && clickName2 == "1"))
            {
                // Failure display: after 0.5 s both traces switch to the FalseLine sprite, then
                // their alpha goes 0, 1, 0, 1 in 0.2 s steps, a double blink.
                m_currentTestIsCorrect = false;
                GameObject go1 = parentGo.transform.Find("Line1").gameObject;
                GameObject go2 = parentGo.transform.Find("Line2").gameObject;
                yield return new WaitForSeconds(0.5f);
                go1.transform.Find("GameObject").GetComponent<SpriteRenderer>().sprite = PlanePrefab.transform.Find("FalseLine/GameObject").GetComponent<SpriteRenderer>().sprite;
                go2.transform.Find("GameObject").GetComponent<SpriteRenderer>().sprite = PlanePrefab.transform.Find("FalseLine/GameObject").GetComponent<SpriteRenderer>().sprite;
                yield return new WaitForSeconds(0.2f);
                iTween.ColorTo(go1, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.2f));
                iTween.ColorTo(go2, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.2f));
                yield return new WaitForSeconds(0.2f);
                iTween.ColorTo(go1, iTween.Hash("a", 1, "easeType", "Linear", "time", 0.2f));
                iTween.ColorTo(go2, iTween.Hash("a", 1, "easeType", "Linear", "time", 0.2f));
                yield return new WaitForSeconds(0.2f);
                iTween.ColorTo(go1, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.2f));
                iTween.ColorTo(go2, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.2f));
                yield return new WaitForSeconds(0.2f);
                iTween.ColorTo(go1, iTween.Hash("a", 1, "easeType", "Linear", "time", 0.2f));
                iTween.ColorTo(go2, iTween.Hash("a", 1, "easeType", "Linear", "time", 0.2f));
                yield return new WaitForSeconds(0.2f);
            }
            else
            {
                m_currentTestIsCorrect = true;
                //点击2和3，交点-组合1
                if (clickName1 != "1" && clickName2 != "1")
                {
                    // Intersection of y = k2·x + z2 and y = k3·x + z3 is at x = (z2 - z3)/(k3 -
                    // k2). Example: k2 = 0, z2 = 1, k3 = 1, z3 = -1 give x = 2 and y = 1.
                    point = new Vector3((z2 - z3) / (k3 - k2), 0f, 0f);
                    point = new Vector3(point.x, k2 * point.x + z2, 0);
                }//1和3-组合2
                else if (clickName1 != "2" && clickName2 != "2")
                {
                    point = new Vector3((z1 - z3) / (k3 - k1), 0f, 0f);
                    point = new Vector3(point.x, k1 * point.x + z1, 0);
                }
                //产生交点
                GameObject go = Instantiate(PlanePrefab.transform.Find("Point").gameObject);
                go.transform.parent = parentGo.transform;
                go.transform.position = point;
                //图像（直线与交点）超出界限则缩小
                if(point.x<-5 || point.x > 5 || point.y < -4f || point.y > 4f)
                {
                    // If the point falls outside x ∈ [-5, 5], y ∈ [-4, 4], both traces are
                    // stretched to x scale 30 and parentGo moves to minus the point, which carries
                    // the point to the world origin. Example: a point at (7, 1) ends at (0, 0)
                    // after parentGo moves to (-7, -1).
                    iTween.ScaleTo(parentGo.transform.Find("Line1").gameObject, iTween.Hash("x", 30, "time", 0.1f));
                    iTween.ScaleTo(parentGo.transform.Find("Line2").gameObject, iTween.Hash("x", 30, "time", 0.1f));
                    iTween.MoveTo(parentGo, iTween.Hash("x", -point.x, "y", -point.y, "easeType", "Linear", "time", 1));
                    yield return new WaitForSeconds(1f);
                }
                yield return new WaitForSeconds(0.2f);
                // Pulses the point marker twice between scale 1.3 and 1.0.
                iTween.ScaleTo(go, iTween.Hash("x", 1.3f, "y", 1.3f, "easeType", "Linear", "time", 0.2f));
                yield return new WaitForSeconds(0.2f);
                iTween.ScaleTo(go, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", "Linear", "time", 0.2f));
                yield return new WaitForSeconds(0.2f);
                iTween.ScaleTo(go, iTween.Hash("x", 1.3f, "y", 1.3f, "easeType", "Linear", "time", 0.2f));
                yield return new WaitForSeconds(0.2f);
                iTween.ScaleTo(go, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", "Linear", "time", 0.2f));
                yield return new WaitForSeconds(0.2f);
            }
        }
        //直线正交
        if(typeNum[m_currentTest]==1)
        {
            //点击第一和第三个物体为正交
            if(m_currentLevel < 6 && ((clickName1=="1"&&clickName2=="3")||(clickName1=="3"&&clickName2=="1")))
            {
                m_currentTestIsCorrect = true;
                GameObject ZJ = Instantiate(PlanePrefab.transform.Find("ZJ").gameObject);
                //计算交点
                point= new Vector3((z1 - z3) / (k3 - k1), 0f, 0f);
                point = new Vector3(point.x, k1 * point.x + z1, 0);
                ZJ.transform.position = Vector3.zero;
                iTween.MoveTo(ZJ, iTween.Hash("position", point, "easeType", "Linear", "time", 0.5f));
                iTween.RotateTo(ZJ, iTween.Hash("z",randomNum[m_currentTest][1], "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                ZJ.transform.parent = parentGo.transform;
                //提示
                GameObject text = Instantiate(ChinesePrefab);
                text.transform.GetComponent<TextMesh>().text = "正交";
                text.transform.position = new Vector3(point.x, point.y - 1.5f, 0);
                text.transform.parent = parentGo.transform;
                text.transform.GetComponent<SetSortingOrder>().sortingOrder = 10;
                yield return new WaitForSeconds(1f);
            }
            //点击错误位置
            else
            {
                m_currentTestIsCorrect = false;
                GameObject go1 = parentGo.transform.Find("Line1").gameObject;
                GameObject go2 = parentGo.transform.Find("Line2").gameObject;
                yield return new WaitForSeconds(0.5f);
                go1.transform.Find("GameObject").GetComponent<SpriteRenderer>().sprite = PlanePrefab.transform.Find("FalseLine/GameObject").GetComponent<SpriteRenderer>().sprite;
                go2.transform.Find("GameObject").GetComponent<SpriteRenderer>().sprite = PlanePrefab.transform.Find("FalseLine/GameObject").GetComponent<SpriteRenderer>().sprite;
                yield return new WaitForSeconds(0.2f);
                iTween.ColorTo(go1, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.2f));
                iTween.ColorTo(go2, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.2f));
                yield return new WaitForSeconds(0.2f);
                iTween.ColorTo(go1, iTween.Hash("a", 1, "easeType", "Linear", "time", 0.2f));
                iTween.ColorTo(go2, iTween.Hash("a", 1, "easeType", "Linear", "time", 0.2f));
                yield return new WaitForSeconds(0.2f);
                iTween.ColorTo(go1, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.2f));
                iTween.ColorTo(go2, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.2f));
                yield return new WaitForSeconds(0.2f);
                iTween.ColorTo(go1, iTween.Hash("a", 1, "easeType", "Linear", "time", 0.2f));
                iTween.ColorTo(go2, iTween.Hash("a", 1, "easeType", "Linear", "time", 0.2f));
                yield return new WaitForSeconds(0.2f);
            }
        }
        //第1，和2，或者3和4点中
        if(typeNum[m_currentTest]==3|| typeNum[m_currentTest] == 4)
        {
            if(clickName1=="1"&&clickName2=="2"||clickName1=="2"&&clickName2=="1")
            {
                m_currentTestIsCorrect = true;
                //生成平行四边形
                GameObject PX = Instantiate(PlanePrefab.transform.Find("PX").gameObject);
                PX.transform.parent = parentGo.transform;
                float length = PX.transform.Find("PX").GetComponent<Renderer>().bounds.size.x;
                float rotate_z = randomNum[m_currentTest][1];
                if(rotate_z > 0)
                {
                    PX.transform.position = fullLineGo1.transform.position;
                    PX.transform.eulerAngles = new Vector3(0, 0, rotate_z + 90);
                    if(k1*x_max+z1>=y_min && k1 * x_max + z1 <=y_max)
                    {
                        point = new Vector3(x_max, k1 * x_max + z1,0);
                    }else
                    {
                        point = new Vector3((y_max - z1) / k1, y_max,0);
                    }
                }else
                {
                    PX.transform.position = fullLineGo1.transform.position;
                    PX.transform.eulerAngles = new Vector3(0, 0, -90 + rotate_z);
                    if (k1 * x_max + z1 >= y_min && k1 * x_max + z1 <= y_max)
                    {
                        point = new Vector3(x_max, k1 * x_max + z1, 0);
                    }
                    else
                    {
                        point = new Vector3((y_min - z1) / k1, y_min, 0);
                    }
                }
                PX.transform.Find("PX").localScale = new Vector3(Mathf.Abs(z1 - z2) / Mathf.Sqrt(k1 * k1 + 1) / length, PX.transform.localScale.y, 0);
                PX.transform.Find("PX").localPosition = new Vector3(0.845f * PX.transform.Find("PX").localScale.x, 0, 0);
                iTween.MoveTo(PX, iTween.Hash("x", point.x, "y", point.y, "easeType", "Linear", "time", 1f));
                yield return new WaitForSeconds(1f);
                //生成提示
                GameObject text = Instantiate(chineseGo);
                text.transform.parent = parentGo.transform;
                text.transform.GetComponent<TextMesh>().text = "平行";
                text.transform.GetComponent<SetSortingOrder>().sortingOrder = 10;
                // The text sits 1 unit left of the end point and 1 unit toward the middle
                // vertically: below a point above y = 0 and above a point below it.
                if(point.y >0)
                {
                    text.transform.position = new Vector3(point.x - 1, point.y - 1, 0);
                }else
                {
                    text.transform.position = new Vector3(point.x - 1, point.y + 1, 0);
                }
                yield return new WaitForSeconds(1f);
            }else if(clickName1 == "3" && clickName2 == "4" || clickName1 == "4" && clickName2 == "3")
            {
                m_currentTestIsCorrect = true;
                //生成平行四边形
                GameObject PX = Instantiate(PlanePrefab.transform.Find("PX").gameObject);
                PX.transform.parent = parentGo.transform;
                float length = PX.transform.Find("PX").GetComponent<Renderer>().bounds.size.x;
                float rotate_z = randomNum[m_currentTest][4];
                if (rotate_z > 0)
                {
                    PX.transform.position = fullLineGo3.transform.position;
                    PX.transform.eulerAngles = new Vector3(0, 0, rotate_z - 90);
                    if (k3 * x_max + z3 >= y_min && k3 * x_max + z3 <= y_max)
                    {
                        point = new Vector3(x_max, k3 * x_max + z3, 0);
                    }
                    else
                    {
                        point = new Vector3((y_max - z3) / k3, y_max, 0);
                    }
                }
                else
                {
                    PX.transform.position = fullLineGo3.transform.position;
                    PX.transform.eulerAngles = new Vector3(0, 0, 90 + rotate_z);
                    if (k3 * x_max + z3 >= y_min && k3 * x_max + z3 <= y_max)
                    {
                        point = new Vector3(x_max, k3 * x_max + z3, 0);
                    }
                    else
                    {
                        point = new Vector3((y_min - z3) / k3, y_min, 0);
                    }
                }
                PX.transform.Find("PX").localScale = new Vector3(Mathf.Abs(z3 - z4) / Mathf.Sqrt(k3 * k3 + 1) / length, PX.transform.localScale.y, 0);
                PX.transform.Find("PX").localPosition = new Vector3(0.845f * PX.transform.Find("PX").localScale.x, 0, 0);
                iTween.MoveTo(PX, iTween.Hash("x", point.x, "y", point.y, "easeType", "Linear", "time", 1f));
                yield return new WaitForSeconds(1f);
                //生成提示
                GameObject text = Instantiate(chineseGo);
                text.transform.parent = parentGo.transform;
                text.transform.GetComponent<TextMesh>().text = "平行";
                text.transform.GetComponent<SetSortingOrder>().sortingOrder = 10;
                if (point.y > 0)
                {
                    text.transform.position = new Vector3(point.x - 1, point.y - 1, 0);
                }
                else
                {
                    text.transform.position = new Vector3(point.x - 1, point.y + 1, 0);
                }
                yield return new WaitForSeconds(1f);
            }
            else
            {
                // Any other pair, such as 1 and 3, gets the same blink as the other failures.
                m_currentTestIsCorrect = false;
                GameObject go1 = parentGo.transform.Find("Line1").gameObject;
                GameObject go2 = parentGo.transform.Find("Line2").gameObject;
                yield return new WaitForSeconds(0.5f);
                go1.transform.Find("GameObject").GetComponent<SpriteRenderer>().sprite = PlanePrefab.transform.Find("FalseLine/GameObject").GetComponent<SpriteRenderer>().sprite;
                go2.transform.Find("GameObject").GetComponent<SpriteRenderer>().sprite = PlanePrefab.transform.Find("FalseLine/GameObject").GetComponent<SpriteRenderer>().sprite;
                yield return new WaitForSeconds(0.2f);
                iTween.ColorTo(go1, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.2f));
                iTween.ColorTo(go2, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.2f));
                yield return new WaitForSeconds(0.2f);
                iTween.ColorTo(go1, iTween.Hash("a", 1, "easeType", "Linear", "time", 0.2f));
                iTween.ColorTo(go2, iTween.Hash("a", 1, "easeType", "Linear", "time", 0.2f));
                yield return new WaitForSeconds(0.2f);
                iTween.ColorTo(go1, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.2f));
                iTween.ColorTo(go2, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.2f));
                yield return new WaitForSeconds(0.2f);
                iTween.ColorTo(go1, iTween.Hash("a", 1, "easeType", "Linear", "time", 0.2f));
                iTween.ColorTo(go2, iTween.Hash("a", 1, "easeType", "Linear", "time", 0.2f));
                yield return new WaitForSeconds(0.2f);
            }
        }
        // Finish records the result first; on success the player is then hidden off-screen at x =
        // -100 for 0.5 s and reappears at the right beacon.
        Finish();
        if (m_currentTestIsCorrect)
        {
            p_player.transform.position = new Vector3(-100f, 0f, 0f);
            yield return new WaitForSeconds(0.5f);
            p_player.transform.position = p_beaconRight.transform.position;
        }
    }
    /// <summary>
    /// Success advances m_currentTest, so the next build reads the next pre-generated test, and
    /// reports progress as tests passed over m_maxTest, for example 3 / 7 ≈ 0.43. Failure keeps the
    /// index, so any rebuild reads the same test's numbers again, and moves the player to the left
    /// beacon.
    /// </summary>
    void Finish()
    {
        {
            if (m_currentTestIsCorrect)
            {
                m_currentTest++;
                float updatedProgress = (float)m_currentTest / (float)m_maxTest;
                UpdatePlayerOnSuccess();
                UpdateStatusBarOnSuccess(updatedProgress);
            }
            else
            {
                p_player.transform.position = p_beaconLeft.transform.position;
                UpdatePlayerOnFailure();
                UpdateStatusBarOnFailure();
            }
        }
    }
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }
    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }
    protected override void NewTest()
    {
        // Tears down the current test's objects (parentGo with its lines, labels and prompt, plus
        // the bar and the pair buttons, which are not under it) and builds test m_currentTest
        // again from its stored numbers.
        Destroy(parentGo);
        Destroy(barBgGo);
        Destroy(rightOptionsGo);
        BuildSectionUI();
    }
    void RedoCurrentTest()
    {
        // Ignored while an animation runs. Otherwise it marks the test incorrect and rebuilds it
        // with the same stored angles and offsets, while the label characters and button order are
        // shuffled again.
        if (m_duringAnimation)
            return;
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }
    void InitBarrier()
    {
    }
    #endregion
}
