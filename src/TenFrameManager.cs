/*
 * Runs a counting exercise with ten-frames over seven tests whose numbers depend on the level.
 * Each test lays out one frame per number, with the first frame's first cells already filled. The
 * player picks a count, by clicking bees at level 0 or a cell in the second frame at higher
 * levels. A pick sets m_duringAnimation and starts MoveRect, which gathers the filled cells into
 * the first frame, flies bees onto them, flashes any surplus bees or cells, and calls Finish to
 * score the test. BuildSectionUI fills the shared list fields and NewTest clears and rebuilds them
 * under a fresh parent object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TenFrameManager : SectionManager {
	#region Data Members    
    /// <summary>
    /// Root object for everything a test creates; destroying it in NewTest removes all frames,
    /// signs, bees and the tips label at once.
    /// </summary>
    private GameObject m_parent;
    /// <summary>
    /// Label above the last bee showing the total; it is only created when the level is above 0.
    /// </summary>
    private GameObject m_tips;
    /// <summary>
    /// On tablets, the object last tapped, held until the confirm button is pressed.
    /// </summary>
    private GameObject m_iosClickObj;

    /// <summary>
    /// Bees of the current test, left to right. At level 0 these are the ten clickable bees; later
    /// they are the row to be counted. MoveRect pairs them with filled cells by index.
    /// </summary>
    List<GameObject> m_bee = new List<GameObject>();
    /// <summary>
    /// The ten cells of the first frame in name order 1..10; MoveRect uses them as landing slots
    /// indexed by how many cells are already filled.
    /// </summary>
    List<GameObject> m_rect = new List<GameObject>();
    //可点击的rect
    List<GameObject> m_clickRect = new List<GameObject>();
    //等级1
    List<GameObject> m_button = new List<GameObject>();
    /// <summary>
    /// Filled overlays of the second-frame cells the player selected, in order; MoveRect drains
    /// them from the end into the first frame.
    /// </summary>
    List<GameObject> m_clickRect1 = new List<GameObject>();
    List<GameObject> m_textTip = new List<GameObject>();
    List<GameObject> m_hidRect = new List<GameObject>();


    /// <summary>
    /// Plus signs, one per frame; all are hidden once the result animation starts.
    /// </summary>
    List<GameObject> m_signList = new List<GameObject>();

    /// <summary>
    /// Frame objects in layout order; MoveRect re-centres the first ones and hides the rest.
    /// </summary>
    List<GameObject> m_rectList = new List<GameObject>();

    /// <summary>
    /// Index into m_Num of the test being shown; only Finish advances it, so a redo rebuilds the
    /// same numbers.
    /// </summary>
    int m_currentTest;
    /// <summary>
    /// Set true on each build and cleared by RedoCurrentTest or by MoveRect on a mismatch; Finish
    /// reads it to choose success or failure.
    /// </summary>
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Set on a pick and cleared by NewTest, so clicks are ignored while MoveRect runs.
    /// </summary>
    bool m_duringAnimation;
    int m_currentLevel;
    /// <summary>
    /// Number of tests; it sizes m_Num and is the divisor for progress in Finish.
    /// </summary>
    int m_maxTest = 7;
    #endregion

    // Use this for initialization
    void Start() {
        // Order matters: LoadAssetBundle sets m_BK, which InitGameVariables reads, and
        // BuildSectionUI reads the m_Num rows that InitGameVariables draws.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update() {
        // Flapping only runs while m_paly is set: from the build at levels above 0, and during
        // MoveRect.
        if (!p_blocked&&m_paly) {
            PalyBee();
        }
    }

    protected override void LoadAssetBundle() {
        Font UsedFont = ResourceManager.Instance.defaultChineseFont;
        //加载预制资源
        m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_BG");
        m_beePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_bee");
        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_rect");
        m_addPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_add");
        // The add sign's TextMesh gets the Chinese font together with that font's material so its
        // glyphs render from the right atlas.
        m_addPrefab.GetComponent<TextMesh>().font = UsedFont;
        m_addPrefab.GetComponent<MeshRenderer>().material = UsedFont.material;

        m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_tips");
        m_tipsPrefab.transform.Find("text").GetComponent<TextMesh>().font = UsedFont;
        m_tipsPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = UsedFont.material;


        // Each frame prefab has ten children named "1".."10"; the filled overlay draws above the
        // cell and the error mark above that.
        for (int i = 1; i <= 10; i++) {
            m_rectPrefab.transform.Find(i.ToString()).Find("enter1").GetComponent<SpriteRenderer>().sortingOrder = 3;
            m_rectPrefab.transform.Find(i.ToString()).Find("error").GetComponent<SpriteRenderer>().sortingOrder = 4;
        }
     
    }

    protected override void InitGameVariables() {
        //获得当前关卡
        m_currentLevel = GameController.Instance.currentLevel;

        // One row per test; each row holds the parts of that test's number.
        m_Num = new int[m_maxTest][];

        for (int i=0;i<m_maxTest; i++) {
      
            // Level 0 draws one number 1..9, since the upper bound is exclusive. Level 1 draws a
            // in 5..9 paired with 10-a, e.g. 7 and 3. Level 2 splits 5, e.g. 2 and 3. Later levels
            // use a 5 split on even tests and a 10 split on odd ones.
            if (m_currentLevel == 0) {
                int Num_count = 1;
                m_Num[i] = new int[Num_count];
                m_Num[i][0] = Random.Range(1, 10);
            } else if (m_currentLevel == 1) {
                int Num_count = 2;
                m_Num[i] = new int[Num_count];
                m_Num[i][0] = Random.Range(5, 10);
                m_Num[i][1] = 10 - m_Num[i][0];        
            } else if (m_currentLevel == 2) {
                int Num_count = 2;
                m_Num[i] = new int[Num_count];
                m_Num[i][0] = Random.Range(0, 5);
                m_Num[i][1] = 5 - m_Num[i][0];
            } else {
                int Num_count = 2;
                m_Num[i] = new int[Num_count];
                if (i%2 == 0) {
                    m_Num[i][0] = Random.Range(0, 5);
                    m_Num[i][1] = 5 - m_Num[i][0];
                } else {
                    m_Num[i][0] = Random.Range(5, 10);
                    m_Num[i][1] = 10 - m_Num[i][0];
                }
            }

            int m_Num_Sum = 0;
            for (int j = 0; j < m_Num[i].Length; j++) {
                m_Num_Sum += m_Num[i][j];
            }

            // A row whose parts sum past 10 is drawn again by stepping the index back.
            if (m_Num_Sum > 10) {
                i--;
            }
        }
        // The background prefab only supplies a sprite for the scene's existing Background object.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;

    }

    protected override void BuildSectionUI() {
        m_parent = new GameObject("Parent");
        //开始标记
        m_paly = false;
        m_isEnd = true;
        m_time = 2;
        float scale = 1;
        // Frames shrink to three quarters when a test has more than two parts.
        if (m_Num[m_currentTest].Length>2) {
            scale = 0.75f;
        }

        GameObject rectObj = null;
        GameObject addObj = null;
        for (int i = 0; i < m_Num[m_currentTest].Length; i++) {
            rectObj = Instantiate(m_rectPrefab);
            rectObj.transform.SetParent(m_parent.transform);
            rectObj.transform.localScale = new Vector3(scale, scale);
            addObj = Instantiate(m_addPrefab);
            addObj.GetComponent<SetSortingOrder>().sortingOrder = 1;
            addObj.transform.localScale = new Vector3(scale, scale);
            addObj.transform.SetParent(m_parent.transform);
            // The x layout depends on the part count: two frames sit at -4 and 4 with the plus at
            // 0; three sit at -5, 0 and 5; more step by 4 from -6.
            if (m_Num[m_currentTest].Length == 1) {
                rectObj.transform.position = new Vector3(0, 1.75f);               
            }else if(m_Num[m_currentTest].Length == 2) {
                rectObj.transform.position = new Vector3(-4 + (i * 8), 1.75f);
                addObj.transform.position = new Vector3(-4 + (i * 8) +4, 1.75f);
            }else if (m_Num[m_currentTest].Length == 3) {
                rectObj.transform.position = new Vector3(-5 + (i * 5), 1.75f);
                addObj.transform.position = new Vector3(-5 + (i * 5) + 2.5f, 1.75f);
            } else {
                rectObj.transform.position = new Vector3(-6 + (i * 4), 1.75f);
                addObj.transform.position = new Vector3(-6 + (i * 4) + 2, 1.75f);
            }
         

            for (int j = 1; j <= 10; j++) {
                // The first frame shows the first part as already filled cells and only records
                // them. Cells of later frames get a collider and OnMouseAction, so clicking cell k
                // picks the count k.
                if (i==0) {
                    m_rect.Add(rectObj.transform.Find(j.ToString()).gameObject);
                    if (j <= m_Num[m_currentTest][i]) {
                        m_rect[m_rect.Count - 1].transform.Find("enter1").gameObject.SetActive(true);
                        m_clickRect.Add(m_rect[m_rect.Count - 1].transform.Find("enter1").gameObject);
                    }
                }else{
                    m_button.Add(rectObj.transform.Find(j.ToString()).gameObject);
                    m_button[m_button.Count - 1].transform.Find("enter").gameObject.SetActive(true);
                    m_button[m_button.Count - 1].AddComponent<PolygonCollider2D>();
                    m_button[m_button.Count - 1].AddComponent<OnMouseAction>();
                }
            }
            m_rectList.Add(rectObj);
            m_signList.Add(addObj);
        }
        // The plus after the last frame has nothing to join, so it is hidden; with one part the
        // only sign is hidden.
        addObj.SetActive(false);

        // Level 0 offers ten clickable bees in two rows of five, named "1".."10" so the clicked
        // name is the count.
        if (m_currentLevel == 0) {
            for (int i = 0; i < 10; i++) {
                m_bee.Add(Instantiate(m_beePrefab));
                m_bee[i].name = (i + 1).ToString();
                m_bee[i].transform.position = new Vector3(-2.2f + (i % 5) * 1.1f, -2.8f - (i / 5) * 1.3f);
                m_bee[i].transform.SetParent(m_parent.transform);
                m_bee[i].AddComponent<BoxCollider2D>().size = new Vector2(1.1f, 1.3f);
                m_bee[i].AddComponent<OnMouseAction>();
            }
        } else {
            // Higher levels show as many bees as the two parts add up to, centred on x 0 at 1.2
            // spacing; for 10 bees the first sits at -5.4 and the last at 5.4.
            for (int i = 0; i < m_Num[m_currentTest][0] + m_Num[m_currentTest][1]; i++) {
                m_bee.Add(Instantiate(m_beePrefab));
                m_bee[i].name = (i + 1).ToString();
                m_bee[i].transform.position = new Vector3(-(m_Num[m_currentTest][0] + m_Num[m_currentTest][1] - 1) * 1.2f / 2 + (i * 1.2f), -3.5f);
                m_bee[i].transform.SetParent(m_parent.transform);
            }
            m_tips = Instantiate(m_tipsPrefab);
            m_tips.transform.SetParent(m_parent.transform);
            m_tips.transform.Find("text").GetComponent<TextMesh>().text = (m_Num[m_currentTest][0] + m_Num[m_currentTest][1]).ToString();
            // The total label sits 0.2 above the top edge of the last bee.
            m_tips.transform.position = new Vector3(m_bee[m_bee.Count - 1].transform.position.x, m_bee[m_bee.Count - 1].transform.position.y + (m_bee[m_bee.Count - 1].GetComponent<Renderer>().bounds.size.y / 2) + 0.2f);
            m_paly = true;
        }



        // On tablets the confirm button starts disabled until something is tapped.
        if (ResourceManager.Instance.isTablet) {
            ChangeiOSConfirmButton(false);
        }

        m_currentTestIsCorrect = true;
        p_player.transform.position = new Vector3(-9f, -3.55f, 0f);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }

    /// <summary>
    /// Input is dropped during the result animation and when blocked, and status bar children are
    /// left to the base class. On tablets a tap only highlights and remembers the target, and the
    /// confirm button commits it. Elsewhere hovering highlights and a click commits.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString) {

        if (m_duringAnimation) {
            return;
        }
        base.MouseActions(sender, eventString);

        if (p_blocked) {
            return;
        }

        // After the redo rebuild, handling continues, so the remaining checks still see the same
        // sender.
        if (sender == p_redo && eventString == "down") {
            RedoCurrentTest();
        }

        if (sender.transform.parent == p_statusBar.transform) {
            return;
        }

        if (ResourceManager.Instance.isTablet) {

            if (sender != p_iOSConfirmButton) {

                if (eventString == "enter" || eventString == "down") {
                    // Only one highlight shows at a time, because the previous target is cleared
                    // before the new one.
                    if (m_iosClickObj) {
                        MouseExit(m_iosClickObj);
                    }
                    MouseEnter(sender);
                    m_iosClickObj = sender;
                    ChangeiOSConfirmButton(true);
                }

            }

            if (sender == p_iOSConfirmButton && eventString == "down") {
                MouseDown(m_iosClickObj);
                m_iosClickObj = null;
                ChangeiOSConfirmButton(false);
            }

        } else {

            if (eventString == "enter") {
                MouseEnter(sender);
            }

            if (eventString == "exit") {
                MouseExit(sender);
            }

            if (eventString == "down") {
                MouseDown(sender);
            }
        }
    }

    void MouseEnter(GameObject sender) {
       
        // Sender names are "1".."10", so hovering item n lights the first n bees at level 0 or the
        // first n entries of m_button otherwise.
        int times = int.Parse(sender.name);
        for (int j = 0; j < times; j++) {

            if (m_currentLevel>0) {
                m_button[j].transform.Find("enter1").gameObject.SetActive(true);
            }else{
                m_bee[j].transform.Find("enter").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Clears every highlight, not only the sender's.
    /// </summary>
    void MouseExit(GameObject sender) {

        if (m_currentLevel == 0) {
            for (int j = 0; j < m_bee.Count; j++) {
                m_bee[j].transform.Find("enter").gameObject.SetActive(false);
            }
        } else {
            for (int j = 0; j < m_button.Count; j++) {
                m_button[j].transform.Find("enter1").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Commits the count in the sender's name. At level 0 the first n bees stay with clicking
    /// removed and the rest are destroyed; decrementing j after Remove keeps the next bee from
    /// being skipped. At higher levels every second-frame cell stops taking clicks, and the first n
    /// show their overlay and join m_clickRect1.
    /// </summary>
    void MouseDown(GameObject sender) {
        
        m_duringAnimation = true;
        int times = int.Parse(sender.name);

        if (m_currentLevel == 0) {
            for (int j = 0; j < m_bee.Count; j++) {
                if (j < times) {
                    Destroy(m_bee[j].GetComponent<BoxCollider2D>());
                    Destroy(m_bee[j].GetComponent<OnMouseAction>());
                    m_bee[j].transform.Find("enter").gameObject.SetActive(false);

                } else {
                    Destroy(m_bee[j]);
                    m_bee.Remove(m_bee[j]);
                    j--;
                }
            }
        } else {
            for (int j = 0; j < m_button.Count; j++) {
                Destroy(m_button[j].GetComponent<PolygonCollider2D>());
                Destroy(m_button[j].GetComponent<OnMouseAction>());
                m_button[j].transform.Find("enter").gameObject.SetActive(false);
                if (j < times) {
                    m_clickRect1.Add(m_button[j].transform.Find("enter1").gameObject);
                    m_clickRect1[j].SetActive(true);
                }

            }
        }


        // The result plays as a coroutine; m_duringAnimation stays set until NewTest.
        StartCoroutine(MoveRect());
    }

    /// <summary>
    /// Destroying m_parent removes every object the lists point to, so each list is cleared before
    /// BuildSectionUI refills it.
    /// </summary>
    protected override void NewTest() {
        Destroy(m_parent);
        m_bee.Clear();
        m_rect.Clear();
        m_clickRect.Clear();
        m_textTip.Clear();
        m_hidRect.Clear();
        m_button.Clear();
        m_clickRect1.Clear();
        m_rectList.Clear();
        m_signList.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
    }

    /// <summary>
    /// The same m_currentTest is rebuilt, and the test is marked as not correct.
    /// </summary>
    void RedoCurrentTest() {
        if (ResourceManager.Instance.isTablet) {
            ChangeiOSConfirmButton(false);
        }
        m_currentTestIsCorrect = false;

        NewTest();
    }

    void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure();
        /* Update player prefab when the current test result is failed. */
    }

    /// <summary>
    /// On success, progress is the share of tests done, e.g. 3 of 7 gives about 0.43. On failure
    /// m_currentTest stays, so the same numbers come back.
    /// </summary>
    void Finish() {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect) {
            m_currentTest++;
            float testScale = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(testScale);
            /* Update player and status bar prefab when the current test result is correct . */
        } else {
            // Something is wrong.
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
            /* Update player and status bar prefab when the current test result is failed. */
        }
    }



    //----------------------------------设置Global Game Var



    //长度
    int[][] m_Num;

    //开始标记
    bool m_paly;
    //循环标记
    bool m_isEnd = true;
    /// <summary>
    /// Flap phase, moved by 10 per second between about 0 and 3.
    /// </summary>
    float m_time = 2;
    //背景
    GameObject m_BK;
    //蜜蜂预制
    GameObject m_beePrefab;
    //框预制
    GameObject m_rectPrefab;
    //加号
    GameObject m_addPrefab;
    GameObject m_tipsPrefab;



    /// <summary>
    /// m_time runs down while m_isEnd is set and up otherwise, turning below 0 and above 3. Its
    /// integer part mod 3 picks which child is shown: 0 gives "1", 1 gives "2" and 2 gives "3". One
    /// sweep of 3 units takes about 0.3 seconds.
    /// </summary>
    void PalyBee() {
        if (m_paly) {
            if (m_isEnd) {
                m_time -= Time.deltaTime * 10;
            } else {
                m_time += Time.deltaTime * 10;
            }
            for (int i = 0; i < m_bee.Count; i++) {
                if ((int)m_time % 3 == 2) {
                    m_bee[i].transform.Find("3").gameObject.SetActive(true);
                    m_bee[i].transform.Find("2").gameObject.SetActive(false);
                    m_bee[i].transform.Find("1").gameObject.SetActive(false);
                } else if ((int)m_time % 3 == 1) {
                    m_bee[i].transform.Find("3").gameObject.SetActive(false);
                    m_bee[i].transform.Find("2").gameObject.SetActive(true);
                    m_bee[i].transform.Find("1").gameObject.SetActive(false);
                } else {
                    m_bee[i].transform.Find("3").gameObject.SetActive(false);
                    m_bee[i].transform.Find("2").gameObject.SetActive(false);
                    m_bee[i].transform.Find("1").gameObject.SetActive(true);
                }

            }

            if (m_time > 3) {
                m_isEnd = true;
            }
            if (m_time < 0) {
                m_isEnd = false;
            }
        }
    }

    /// <summary>
    /// Plays out the chosen count and decides correctness. Filled cells are first gathered into the
    /// first frame, and frames are re-laid out by how many cells are filled. Bees are then paired
    /// with filled cells in order, and whichever side has extras flashes as errors and sets
    /// m_currentTestIsCorrect false. Finish is called at the end.
    /// </summary>
    IEnumerator MoveRect() {

        if (m_currentLevel>0) {
            
            // Selected cells move from the end of m_clickRect1 into the next empty slot of the
            // first frame until it holds 10. For example, with a first part of 7 and five picked,
            // three fill slots 8 to 10 and two stay behind.
            while (m_clickRect.Count<10 && m_clickRect1.Count > 0) {
                m_clickRect.Add(m_clickRect1[m_clickRect1.Count - 1]);
                m_clickRect1.Remove(m_clickRect1[m_clickRect1.Count - 1]);

                m_clickRect[m_clickRect.Count - 1].transform.SetParent(m_rect[m_clickRect.Count - 1].transform);
                m_clickRect[m_clickRect.Count - 1].transform.localScale = new Vector3(1, 1, 1);
                iTween.MoveTo(m_clickRect[m_clickRect.Count - 1], iTween.Hash("x", m_rect[m_clickRect.Count - 1].transform.position.x, "y", m_rect[m_clickRect.Count - 1].transform.position.y, "easeType", "linear", "time", 1));

            }

            yield return new WaitForSeconds(1.1f);

            // Leftover cells stay in the second frame but are counted, so 7 plus 5 gives 12 filled
            // cells.
            for (int i = 0; i < m_clickRect1.Count; i++) {
                m_clickRect.Add(m_clickRect1[i]);
            }

            m_tips.SetActive(false);
        }else{
            // At level 0 the filled cells already belong to the first frame, so they are only
            // re-anchored and tweened onto their own cells.
            for (int i = 0; i < m_clickRect.Count; i++) {
                m_clickRect[i].transform.SetParent(m_rect[i].transform);
                m_clickRect[i].transform.localScale = new Vector3(1, 1, 1);
                iTween.MoveTo(m_clickRect[i], iTween.Hash("x", m_rect[i].transform.position.x, "y", m_rect[i].transform.position.y, "easeType", "linear", "time", 1));
            }
            yield return new WaitForSeconds(1.1f);
        }

        m_paly = true;
        for (int i = 0; i < m_signList.Count; i++) {
            m_signList[i].SetActive(false);
        }

        //矩形框的移动
        if (m_clickRect.Count <= 10) {
            for (int i = 0; i < m_rectList.Count; i++) {
                if (i == 0) {
                    iTween.MoveTo(m_rectList[i], iTween.Hash("x", 0, "easeType", "linear", "time", 0.5f));
                } else {
                    m_rectList[i].SetActive(false);
                }
            }
            yield return new WaitForSeconds(0.55f);
        } else if (m_clickRect.Count <= 20) {

            for (int i = 0; i < m_rectList.Count; i++) {
                if (i < 2) {
                    iTween.MoveTo(m_rectList[i], iTween.Hash("x", -3 * m_rectList[i].transform.localScale.x + (i * 6 * m_rectList[i].transform.localScale.x), "easeType", "linear", "time", 0.5f));
                } else {
                    m_rectList[i].SetActive(false);
                }
            }
            yield return new WaitForSeconds(0.55f);
        } else {
            for (int i = 0; i < m_rectList.Count; i++) {
                if (i < 3) {
                    iTween.MoveTo(m_rectList[i], iTween.Hash("x", -3 * m_rectList[i].transform.localScale.x + (i * 3), "easeType", "linear", "time", 0.5f));
                } else {
                    m_rectList[i].SetActive(false);
                }
            }
            yield return new WaitForSeconds(0.55f);

        }
    ////bee的移动
        if (m_clickRect.Count > 10 && m_bee.Count > 10) {
            for (int i = 0; i < 10; i++) {
                iTween.ScaleTo(m_bee[i], iTween.Hash("x", m_clickRect[i].transform.parent.parent.localScale.x * 0.6f, "y", m_clickRect[i].transform.parent.parent.localScale.y * 0.6f, "easeType", "linear", "time", 1));
                iTween.MoveTo(m_bee[i], iTween.Hash("x", m_clickRect[i].transform.position.x, "y", m_clickRect[i].transform.position.y, "easeType", "linear", "time", 1));
            }
        }

        yield return new WaitForSeconds(1.1f);

        List<GameObject> error = new List<GameObject>();
        // Bees match cells by index, each scaled to 0.6 of its cell's frame scale and moved onto
        // the cell. At level 0 with target 6, picking bee 8 leaves two surplus bees here. Picking
        // bee 4 goes to the branch below with cells 5 and 6 as errors.
        if (m_bee.Count >= m_clickRect.Count) {
            for (int i = 0; i < m_bee.Count; i++) {
                if (i < m_clickRect.Count) {
                    iTween.ScaleTo(m_bee[i], iTween.Hash("x", m_clickRect[i].transform.parent.parent.localScale.x * 0.6f, "y", m_clickRect[i].transform.parent.parent.localScale.y * 0.6f, "easeType", "linear", "time", 1));
                    iTween.MoveTo(m_bee[i], iTween.Hash("x", m_clickRect[i].transform.position.x, "y", m_clickRect[i].transform.position.y, "easeType", "linear", "time", 1));
                } else {
                    error.Add(m_bee[i]);
                }
            }
            yield return new WaitForSeconds(1.1f);

            if (error.Count > 0) {
                m_currentTestIsCorrect = false;
                // Errors blink three times, 0.1 s on and 0.1 s off.
                for (int j = 0; j <3; j++){
                    for (int i = 0; i < error.Count; i++) {
                        error[i].transform.Find("error").gameObject.SetActive(true);
                    }
                    yield return new WaitForSeconds(0.1f);
                    for (int i = 0; i < error.Count; i++) {
                        error[i].transform.Find("error").gameObject.SetActive(false);
                    }
                    yield return new WaitForSeconds(0.1f);
                }

            // The beacon goes to the leftmost surplus item's x.
            float TempX = error[0].transform.position.x;

            for (int i = 0; i < error.Count; i++) {
                if (TempX > error[i].transform.position.x) {
                    TempX = error[i].transform.position.x;
                }
            }

            p_beaconMiddle.transform.position = new Vector3(TempX, 0, 0);

            } else {
                m_currentTestIsCorrect = true;
            }

        } else {
            // Here there are fewer bees than filled cells, so the unmatched cells are the errors,
            // and their blink uses the cell's own error mark.
            for (int i = 0; i < m_clickRect.Count; i++) {
                if (i < m_bee.Count) {
                    iTween.ScaleTo(m_bee[i], iTween.Hash("x", m_clickRect[i].transform.parent.parent.localScale.x*0.6f, "y", m_clickRect[i].transform.parent.parent.localScale.y*0.6f, "easeType", "linear", "time", 1));
                    iTween.MoveTo(m_bee[i], iTween.Hash("x", m_clickRect[i].transform.position.x, "y", m_clickRect[i].transform.position.y, "easeType", "linear", "time", 1));
                } else {
                    error.Add(m_clickRect[i]);
                }
            }

            yield return new WaitForSeconds(1.1f);

            List<GameObject> errorList = new List<GameObject>();
            List<float> TempY = new List<float>();
            
        
            if (error.Count > 0) {
                m_currentTestIsCorrect = false;
           
                for (int j = 0; j < 3; j++) {
                    for (int i = 0; i < error.Count; i++) {
                        error[i].transform.parent.Find("error").gameObject.SetActive(true);
                    }
                    yield return new WaitForSeconds(0.1f);
                    for (int i = 0; i < error.Count; i++) {
                        error[i].transform.parent.Find("error").gameObject.SetActive(false);
                    }
                    yield return new WaitForSeconds(0.1f);
                }

                float TempX = error[0].transform.position.x;

                // Error cells within 1 in x of the previous one are grouped under the first of
                // their run. TempY keeps the lowest y in each group, so the group drops as one.
                for (int i = 0; i < error.Count; i++) {


                    if (TempX > error[i].transform.position.x) {
                        TempX = error[i].transform.position.x;
                    }
                    if (i>0){
                        if (Mathf.Abs(error[i].transform.position.x - error[i-1].transform.position.x) < 1) {
                            error[i].transform.SetParent(errorList[errorList.Count-1].transform);
                            error[i].transform.localScale = new Vector3(1, 1, 1);
                            if (TempY[TempY.Count-1] > error[i].transform.position.y) {
                                TempY[TempY.Count - 1] = error[i].transform.position.y;
                            }
                        } else {
                            errorList.Add(error[i]);
                            TempY.Add(error[i].transform.position.y);
                        }
                    }else{
                        errorList.Add(error[i]);
                        TempY.Add(error[i].transform.position.y);      
                    }
                }                          
                // Each group moves down so its lowest member's centre lands half a rendered height
                // above y -5.1, with the height taken from m_clickRect[j]. For example, a lowest y
                // of -1 with half height 0.4 moves by -3.7.
                for (int j = 0; j < errorList.Count; j++) {
                    iTween.MoveBy(errorList[j], iTween.Hash("y", -5.1f+ m_clickRect[j].GetComponent<Renderer>().bounds.size.y / 2 - TempY[j], "easeType", "linear", "time", 1));
                }
                
                yield return new WaitForSeconds(1.1f);

                p_beaconMiddle.transform.position = new Vector3(TempX, 0, 0);


            } else {
                m_currentTestIsCorrect = true;
            }

        }
        // Flapping stops before the result is scored.
        m_paly = false;



        Finish();

   
    }
}
