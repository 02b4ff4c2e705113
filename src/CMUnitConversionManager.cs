/*
 * Runs a unit-conversion drag puzzle: each of seven tests shows an amount in a smaller unit and a
 * number line marked 0 to 8 in the larger unit, and the player drags the tree along the line to
 * the converted value. Start loads prefabs, sets the font, rolls the random question lists, then
 * builds the scene. Update moves the tree while a press is held, and MouseActions/iOSMouseActions
 * start the MovePlayer coroutine on release. That coroutine shows the answer with cubes, animates
 * success or a fall into the water, and calls Finish plus Pass or PassN1. NewTest destroys
 * everything and rebuilds the current test from the stored lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CMUnitConversionManager : SectionManager
{
    private GameObject m_bj, m_down, m_symmetry, m_text, m_click, m_tree, m_water, m_sea, m_down2, m_cube, m_obj;
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    private bool m_duringAnimation;
    private List<GameObject> m_listdown = new List<GameObject>();
    private List<GameObject> m_listCube = new List<GameObject>();
    private List<GameObject> m_listText = new List<GameObject>();
    /// <summary>
    /// Per test, a unit pair index from 0 to 9 that selects the conversion case in InitTopic.
    /// </summary>
    private List<int> m_listmonadNumber = new List<int>();
    /// <summary>
    /// Answer values in larger units: 0.5, then 0.5 to 3.5 in halves, then 7.5, nine entries in
    /// all.
    /// </summary>
    private List<float> m_listsymbolCount = new List<float>();
    /// <summary>
    /// Per test, an index into m_listsymbolCount; it also gives the number of half-unit cubes drawn
    /// for the answer.
    /// </summary>
    private List<int> m_listsymbolNumber = new List<int>();

    private int m_currentLevel;
    private int m_maxTest = 7;
    private int m_downcount;

    private GameObject m_bjPrefabs, m_downPrefabs, m_symmetryPrefabs, m_textPrefabs, m_clickPrefabs, m_treePrefabs, m_waterPrefabs, m_seaPrefabs, m_down2Prefabs, m_cubePrefabs;

    private bool m_drawline;
    private bool m_shield;
    private float m_cubeW;

    /// <summary>
    /// LoadAssetBundle must run before InitAllfont, which edits the text prefab. InitGameVariables
    /// must fill the question lists before BuildSectionUI reads them.
    /// </summary>
    void Start()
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
        // m_shield is set by a press on the tree and cleared on release or exit. While it is set,
        // the tree follows the pointer horizontally.
        if (m_shield && !p_blocked)
        {
            if (m_obj == null)
                return;
            Vector3 obj = Camera.main.WorldToScreenPoint(m_obj.transform.position);
            // A depth of 10 is supplied so ScreenToWorldPoint returns a point in front of the
            // camera; only x and y are used.
            Vector3 mouse = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f);
            Vector3 objPos = Camera.main.ScreenToWorldPoint(mouse);
            // Positions outside this rectangle are ignored, so the tree stays where it was instead
            // of being clamped to the edge.
            if (objPos.x < 6.9f && objPos.x > -6.9f && objPos.y > -5.7f && objPos.y < 4.5f)
            {
                m_obj.transform.position = new Vector3(objPos.x, m_obj.transform.position.y, 0f);
            }
            // The click marker keeps its own y and only follows the tree's x.
            m_click.transform.position = new Vector2(m_obj.transform.position.x, m_click.transform.position.y);
        }
    }

    protected override void LoadAssetBundle()
    {
        m_bjPrefabs = (GameObject)p_assetBundle.LoadAsset("BG_section7_bj", typeof(GameObject));
        m_downPrefabs = (GameObject)p_assetBundle.LoadAsset("section7_down", typeof(GameObject));
        m_symmetryPrefabs = (GameObject)p_assetBundle.LoadAsset("section7_symmetry", typeof(GameObject));
        m_textPrefabs = (GameObject)p_assetBundle.LoadAsset("section7_text", typeof(GameObject));
        m_clickPrefabs = (GameObject)p_assetBundle.LoadAsset("section7_click", typeof(GameObject));
        m_treePrefabs = (GameObject)p_assetBundle.LoadAsset("section7_tree", typeof(GameObject));
        m_waterPrefabs = (GameObject)p_assetBundle.LoadAsset("section7_water", typeof(GameObject));
        m_seaPrefabs = (GameObject)p_assetBundle.LoadAsset("section7_sea", typeof(GameObject));
        m_down2Prefabs = (GameObject)p_assetBundle.LoadAsset("section7_down2", typeof(GameObject));
        m_cubePrefabs = (GameObject)p_assetBundle.LoadAsset("section7_cube", typeof(GameObject));
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        p_player.transform.position = new Vector2(-3.72f, 7.99f);
        m_listsymbolCount.Add(0.5f);
        // For i = 1 to 7 this adds i / 2, so index i holds i / 2 for every index from 1 to 7.
        // Index 3, for example, holds 1.5.
        for (int i = 1; i < 8; i++)
        {
            var a = (float)i / 2f;
            m_listsymbolCount.Add(a);
        }
        m_listsymbolCount.Add(7.5f);
        for (int i = 0; i < m_maxTest; i++)
        {
            // Random.Range with int arguments excludes the maximum, so unit cases are 0 to 9.
            int a = UnityEngine.Random.Range(0, 10);
            m_listmonadNumber.Add(a);
            // The bound is Count - 1, which is 8, so indices run from 0 to 7 and the trailing 7.5
            // is never picked.
            int b = UnityEngine.Random.Range(0, m_listsymbolCount.Count - 1);
            m_listsymbolNumber.Add(b);
        }
    }

    protected override void BuildSectionUI()
    {
        // The side beacons are parked far away and the middle one is shrunk to nothing. They only
        // come back when Pass or PassN1 moves a beacon onto the player.
        p_beaconRight.transform.position = new Vector2(50f, 0f);
        p_beaconLeft.transform.position = new Vector2(-50f, 0f);
        p_beaconMiddle.transform.localScale = new Vector2(0, 0);

        // Only the sprite of this object is used; it is copied onto the scene's "Background"
        // renderer.
        m_bj = Instantiate(m_bjPrefabs, Vector2.zero, Quaternion.identity);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
        // Objects placed at (100, 100) are off-screen templates that later code copies, or moves
        // into view when needed.
        m_down = Instantiate(m_downPrefabs, new Vector2(100f, 100f), Quaternion.identity);
        m_down2 = Instantiate(m_down2Prefabs, new Vector2(100f, 100f), Quaternion.identity);
        m_symmetry = Instantiate(m_symmetryPrefabs, new Vector2(0f, -1.5f), Quaternion.identity);
        m_text = Instantiate(m_textPrefabs, new Vector2(100f, 100f), Quaternion.identity);
        m_click = Instantiate(m_clickPrefabs, new Vector2(100f, 100f), Quaternion.identity);
        m_tree = Instantiate(m_treePrefabs, new Vector2(0f, -5.09f), Quaternion.identity);

        // Instantiate names the copy with a "(Clone)" suffix. Renaming it makes the four-character
        // "tree" check in the mouse handlers match it.
        m_tree.name = "tree";

        m_water = Instantiate(m_waterPrefabs, new Vector2(100, 100), Quaternion.identity);
        m_cube = Instantiate(m_cubePrefabs, new Vector2(100, 100), Quaternion.identity);
        m_sea = Instantiate(m_seaPrefabs, new Vector2(0f, -5.78f), Quaternion.identity);

        m_click.transform.position = new Vector2(m_tree.transform.position.x, m_symmetry.transform.position.y);
        // The cube width comes from the template's rendered bounds. It sets both the cube spacing
        // and the end of the cube row used as the correct drop point.
        m_cubeW = m_cube.GetComponent<SpriteRenderer>().bounds.size.x;

        InitInterface();
        InitTopic();
        // Index 0 holds 0.5, which is one half-unit cube, so it is raised to 1. Every other index
        // i holds i / 2 and already equals its cube count; index 5 holds 2.5 and draws 5 cubes.
        int number = m_listsymbolNumber[m_currentTest];
        if (number == 0)
            number = 1;
        InitCube(number);
    }

    private void InitTopic()
    {
        // Both labels are copies of the off-screen text template, so they inherit the font set in
        // InitAllfont.
        GameObject topic = Object.Instantiate(m_text);
        topic.transform.position = new Vector2(0f, 3.92f);
        topic.GetComponent<TextMesh>().fontSize = 100;
        GameObject yuanlai = Object.Instantiate(m_text);
        yuanlai.GetComponent<TextMesh>().fontSize = 40;
        yuanlai.transform.position = new Vector2(-6.95f, -2.7f);
        // Each case multiplies the answer by the conversion factor for its unit pair to build the
        // prompt. For example, case 4 with index 3 gives 1.5 * 24 = 36 hours, with days as the
        // answer unit.
        switch (m_listmonadNumber[m_currentTest])
        {
            case 0:
                topic.GetComponent<TextMesh>().text = m_listsymbolCount[m_listsymbolNumber[m_currentTest]] * 7 + "天";
                yuanlai.GetComponent<TextMesh>().text = "单位：周";
                break;
            case 1:
                topic.GetComponent<TextMesh>().text = m_listsymbolCount[m_listsymbolNumber[m_currentTest]] * 10 + "分米";
                yuanlai.GetComponent<TextMesh>().text = "单位：米";
                break;
            case 2:
                topic.GetComponent<TextMesh>().text = m_listsymbolCount[m_listsymbolNumber[m_currentTest]] * 10 + "厘米";
                yuanlai.GetComponent<TextMesh>().text = "单位：分米";
                break;
            case 3:
                topic.GetComponent<TextMesh>().text = m_listsymbolCount[m_listsymbolNumber[m_currentTest]] * 10 + "毫米";
                yuanlai.GetComponent<TextMesh>().text = "单位：厘米";
                break;
            case 4:
                topic.GetComponent<TextMesh>().text = m_listsymbolCount[m_listsymbolNumber[m_currentTest]] * 24 + "小时";
                yuanlai.GetComponent<TextMesh>().text = "单位：天";
                break;
            case 5:
                topic.GetComponent<TextMesh>().text = m_listsymbolCount[m_listsymbolNumber[m_currentTest]] * 12 + "月";
                yuanlai.GetComponent<TextMesh>().text = "单位：年";
                break;
            case 6:
                topic.GetComponent<TextMesh>().text = m_listsymbolCount[m_listsymbolNumber[m_currentTest]] * 10 + "角";
                yuanlai.GetComponent<TextMesh>().text = "单位：元";
                break;
            case 7:
                topic.GetComponent<TextMesh>().text = m_listsymbolCount[m_listsymbolNumber[m_currentTest]] * 10 + "分";
                yuanlai.GetComponent<TextMesh>().text = "单位：角";
                break;
            case 8:
                topic.GetComponent<TextMesh>().text = m_listsymbolCount[m_listsymbolNumber[m_currentTest]] * 60 + "分钟";
                yuanlai.GetComponent<TextMesh>().text = "单位：小时";
                break;
            case 9:
                topic.GetComponent<TextMesh>().text = m_listsymbolCount[m_listsymbolNumber[m_currentTest]] * 60 + "秒";
                yuanlai.GetComponent<TextMesh>().text = "单位：分钟";
                break;

        }
        // Both labels are stored so NewTest can destroy them.
        m_listText.Add(topic);
        m_listText.Add(yuanlai);
    }

    private void InitCube(int a)
    {
        for (int i = 0; i < a; i++)
        {
            GameObject cube = Object.Instantiate(m_cube);
            // Cubes are laid edge to edge from the line's left end and hidden until MovePlayer
            // reveals them one by one.
            cube.transform.position = new Vector2(-7.74f + m_cubeW * i, -1.088f);
            m_listCube.Add(cube);
            cube.GetComponent<SpriteRenderer>().enabled = false;

        }
    }

    private void InitInterface()
    {
        // The line has 17 ticks spaced 31/32 apart. Even ticks are whole units and odd ticks are
        // halves, so tick i = 6 sits at -7.75 + 5.8125 and is labelled "3 ".
        float a = 31f / 32f;
        for (int i = 0; i < 17; i++)
        {
            GameObject downo = Instantiate(m_down, new Vector2(-7.75f + a * i, -1.31f), Quaternion.identity);
            downo.name = "DD" + i;
            if (i % 2 == 0) { downo.transform.GetChild(0).GetComponent<TextMesh>().text = (i / 2).ToString() + " "; }
            m_listdown.Add(downo);
        }
    }

    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Tablet path. "up" only acts on the tree that started the drag, and "exit" cancels a drag
    /// without answering.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        // Substring(0, 4) throws for any sender name shorter than four characters.
        string n = sender.name.Substring(0, 4);
        if (n == "tree")
        {
            if (eventString == "down")
            {
                m_shield = true;
                m_obj = sender;
            }
            if (eventString == "up" && sender == m_obj)
            {
                m_duringAnimation = true;
                m_shield = false;
                GameObject obj = m_obj;
                StartCoroutine(MovePlayer(obj));
                // The collider is disabled so the tree cannot be grabbed again during the
                // animation; NewTest rebuilds it.
                m_tree.GetComponent<BoxCollider2D>().enabled = false;
                m_obj = null;
            }

            if (eventString == "exit" && sender == m_obj)
            {
                m_shield = false;
                m_obj = null;
            }

            StartAnimation();
        }
    }


    protected override void MouseActions(GameObject sender, string eventString)
    {
        // All input, including redo, is ignored while the answer animation runs; NewTest clears
        // this flag.
        if (m_duringAnimation) return;
        base.MouseActions(sender, eventString);
        if (p_blocked)
            return;

        if (sender == p_redo && eventString == "down" && !m_duringAnimation)
        {
            RedoCurrentTest(); ChangeiOSConfirmButton(false);
        }




        // Status bar children are handled only by the base class.
        if (sender.transform.parent == p_statusBar.transform)
            return;

        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);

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
                // Unlike the tablet path, "up" here does not check that the sender is the dragged
                // object.
                if (eventString == "up")
                {
                    m_duringAnimation = true;
                    m_shield = false;
                    GameObject obj = m_obj;
                    StartCoroutine(MovePlayer(obj));
                    m_tree.GetComponent<BoxCollider2D>().enabled = false;
                    m_obj = null;
                }

                StartAnimation();
            }
        }
    }
    IEnumerator MovePlayer(GameObject gameobj)
    {
        yield return new WaitForSeconds(0.1f);
        // The correct drop point is the right edge of the last cube, which equals the answer's
        // position on the number line. A drop within 0.15 of it counts as correct.
        Vector2 vec = new Vector2(m_listCube[m_listCube.Count - 1].transform.position.x + m_cubeW, m_listCube[m_listCube.Count - 1].transform.position.y);
        if (gameobj.transform.position.x > vec.x + 0.15f || gameobj.transform.position.x < vec.x - 0.15f)
        {

            // Wrong answer: the tree slides off to x = 12, the cubes show the real length, and the
            // player walks to its end and falls.
            iTween.MoveTo(m_tree, iTween.Hash("x", 12f, "time", 3, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(2f);
            m_cube.transform.position = new Vector2(-8.6f, -1.091f);
            for (int i = 0; i < m_listCube.Count; i++)
            {
                m_listCube[i].GetComponent<SpriteRenderer>().enabled = true;
                yield return new WaitForSeconds(0.1f);
            }
            // This waits another 0.1 s per cube after the reveal loop, so the total pause is
            // doubled.
            yield return new WaitForSeconds(0.1f * m_listCube.Count);
            p_player.transform.position = new Vector2(-8.59f, m_listCube[0].transform.position.y + m_listCube[0].GetComponent<SpriteRenderer>().bounds.size.y / 2 + p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2 - 0.1f);
            yield return new WaitForSeconds(0.2f);
            p_playerAnimator.SetInteger("walkstatus", 1);
            // Walk time uses integer division. With 3 cubes it is (1 + 1) * 0.8 = 1.6 s, and 4
            // cubes take 2.4 s.
            iTween.MoveTo(p_player, iTween.Hash("x", m_listCube[m_listCube.Count - 1].transform.position.x + m_cubeW, "time", (((m_listCube.Count / 2) + 1f) * 0.8f), "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(((m_listCube.Count / 2) + 1f) * 0.8f);
            p_playerAnimator.SetInteger("walkstatus", 5);
            yield return new WaitForSeconds(0.3f);
            iTween.MoveTo(p_player, iTween.Hash("y", -3.63f, "time", 0.6f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.6f);
            // The splash is placed at the player's feet before the second drop so it appears at
            // the surface.
            MovePlay2();
            iTween.MoveTo(p_player, iTween.Hash("y", -7f, "time", 0.7f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.75f);
            m_duringAnimation = true;
            // The failure path always reports incorrect, and the left beacon is moved to the
            // player.
            m_currentTestIsCorrect = false;
            Finish();
            yield return new WaitForSeconds(0.1f);
            PassN1();

        }
        else
        {
            m_cube.transform.position = new Vector2(-8.6f, -1.091f);
            for (int i = 0; i < m_listCube.Count; i++)
            {
                m_listCube[i].GetComponent<SpriteRenderer>().enabled = true;
                yield return new WaitForSeconds(0.1f);
            }
            yield return new WaitForSeconds(0.1f * m_listCube.Count);
            p_player.transform.position = new Vector2(-8.59f, m_listCube[0].transform.position.y + m_listCube[0].GetComponent<SpriteRenderer>().bounds.size.y / 2 + p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2 - 0.1f);
            yield return new WaitForSeconds(0.2f);
            p_playerAnimator.SetInteger("walkstatus", 1);
            // Correct answer: the player walks to the tree's x rather than the computed point, so
            // a drop up to 0.15 off is still met exactly.
            iTween.MoveTo(p_player, iTween.Hash("x", gameobj.transform.position.x, "time", (((m_listCube.Count / 2) + 1f) * 0.8f), "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(((m_listCube.Count / 2) + 1f) * 0.8f);
            p_playerAnimator.SetInteger("walkstatus", 5);
            yield return new WaitForSeconds(0.3f);
            iTween.MoveTo(p_player, iTween.Hash("y", -2.96f, "time", 0.8f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.85f);
            // Parenting the tree to the player makes it travel with the player to x = 13.
            m_tree.transform.parent = p_player.transform;
            iTween.MoveTo(p_player, iTween.Hash("x", 13f, "time", 4, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(4f);
            m_duringAnimation = true;
            m_currentTestIsCorrect = true;
            Finish();
            yield return new WaitForSeconds(0.1f);
            Pass();
        }

    }

    private void MovePlay2()
    {
        m_water.transform.position = new Vector2(p_player.transform.position.x, p_player.transform.position.y - 0.62f);
        m_water.transform.localScale = new Vector2(1f, 1f);
        // m_water is destroyed half a second later.
        Destroy(m_water, 0.5f);
        // Raising the sorting order changes the player's draw layer for the fall.
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 2;
    }

    private void Pass()
    {
        p_beaconRight.transform.position = p_player.transform.position;
    }

    private void PassN1()
    {
        p_beaconLeft.transform.position = p_player.transform.position;
    }

    private void InitAllfont()
    {
        // This changes the loaded prefab itself, so every later copy, including the topic labels,
        // uses the Chinese font.
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
    }

    /// <summary>
    /// m_currentTest is not changed here, so the same question is rebuilt from the stored lists.
    /// Only Finish advances it, after a correct answer.
    /// </summary>
    protected override void NewTest()
    {
        m_shield = false;
        DesstroyList(m_listdown);
        DesstroyList(m_listCube);
        DesstroyList(m_listText);
        Destroy(m_bj);
        Destroy(m_down);
        Destroy(m_symmetry);
        Destroy(m_cube);
        Destroy(m_text);
        Destroy(m_click);
        Destroy(m_tree);
        Destroy(m_water);
        Destroy(m_sea);
        Destroy(m_down2);
        m_duringAnimation = false;
        BuildSectionUI();
        ChangeiOSConfirmButton(false);
    }

    private void DesstroyList(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i]);
        }
        // The list is cleared so BuildSectionUI can fill it again without holding destroyed
        // objects.
        list.Clear();
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    private void StartAnimation()
    {

    }


    /// <summary>
    /// On success, progress is the count of passed tests over seven; after the third pass it is 3 /
    /// 7, about 0.43.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float currentPercentage = (float)m_currentTest / (float)m_maxTest;
            UpdateStatusBarOnSuccess(currentPercentage);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// This waits one second, then calls OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }

}
