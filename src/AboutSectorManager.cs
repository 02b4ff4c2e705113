/*
 * Runs a two-level geometry exercise in Unity, made of seven tests of identifying the parts of a
 * circle. At level 0 a sector, its arc band and its center angle are animated in from radii drawn
 * by Vectrosity, and the player clicks the part that matches a randomly shown label. At level 1
 * three candidate center angles are offered, and the player picks the one marked correct.
 * InitGameVariables fixes every test's random choices up front, BuildSectionUI builds the scene
 * for m_currentTest, and coroutines then run the timed animations and call Finish. While a
 * coroutine sets m_isDrawLine, Update redraws lines each frame between the paired objects in
 * m_lineStartPos and m_lineEndPos.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class AboutSectorManager : SectionManager {
    /// <summary>
    /// Scene instances for the current test; NewTest destroys them and BuildSectionUI recreates
    /// them.
    /// </summary>
    GameObject m_circle;
    GameObject m_radius;
    GameObject m_drawSector;
    GameObject m_drawSector0;
    GameObject m_drawCenterAngle;
    GameObject m_drawBow;
    GameObject m_show;
    GameObject m_random;
    GameObject m_choiceCenterAngle;
    GameObject m_centerAngle;
    GameObject m_showDescription;
    /// <summary>
    /// Object pressed on a tablet; a release only counts as a choice while this is still set, and
    /// leaving the object clears it.
    /// </summary>
    GameObject m_iosObj;

    /// <summary>
    /// Holds the two radius sprites, named "0" and "1". The second is rotated to the random circle
    /// point.
    /// </summary>
    List<GameObject> m_radiusList = new List<GameObject>();
    /// <summary>
    /// Level 1 only: the three choice slots, named "0" to "2", so a slot's name is also its index
    /// into this list and into the test's m_randomCenterAngle entry.
    /// </summary>
    List<GameObject> m_choiceList = new List<GameObject>();
    /// <summary>
    /// Parallel lists: line i runs from m_lineStartPos[i] to m_lineEndPos[i]. The start objects are
    /// temporary and get moved; the end objects belong to the scene.
    /// </summary>
    List<GameObject> m_lineStartPos = new List<GameObject>();
    List<GameObject> m_lineEndPos = new List<GameObject>();

    Sprite m_BGPrefab;
    GameObject m_circlePrefab;
    GameObject m_radiusPrefab;
    GameObject m_drawSectorPrefab;
    GameObject m_showPrefab;
    GameObject m_randomPrefab;
    GameObject m_choiceCenterAnglePrefab;
    GameObject m_centerAnglePrefab;
    GameObject m_showDescriptionPrefab;
    GameObject m_radiusPrefab0;

    /// <summary>
    /// Index into the per-test arrays. It only advances on a correct answer, so a failed test is
    /// rebuilt with the same random data.
    /// </summary>
    int m_currentTest;
    int m_maxTest = 7;
    bool m_currentTestIsCorrect;
    /// <summary>
    /// Set when a choice is committed; MouseActions ignores all input until NewTest clears it.
    /// </summary>
    bool m_duringAnimation;
    /// <summary>
    /// Picked from GameController at start; only 0 and 1 have their own branches here.
    /// </summary>
    int m_currentLevel;
    /// <summary>
    /// Per test: for level 0, the CirclePoint child index that ends the second radius, which is
    /// also used as a multiple of 45 degrees.
    /// </summary>
    int[] m_randomPoint;
    /// <summary>
    /// Per test, level 0: the name index of the m_random child shown as the label to place.
    /// </summary>
    int[] m_randomNum;
    /// <summary>
    /// Per test, level 1: three distinct child indices of the center-angle prefab, shown in choice
    /// slots 0 to 2.
    /// </summary>
    List<int>[] m_randomCenterAngle;

    private bool m_isDrawLine;
    /// <summary>
    /// Blocks the redo button and the return, info and gold buttons while an intro or answer
    /// animation runs.
    /// </summary>
    private bool m_controlRedo;
    /// <summary>
    /// Lines drawn in the current frame; they are destroyed and rebuilt on every drawBundleLines
    /// call.
    /// </summary>
    private List<VectorLine> ListLines = new List<VectorLine>();
    /// <summary>
    /// Reused two-point buffer handed to each new VectorLine.
    /// </summary>
    private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
    CircleMesh m_circleMesh;
    VectorLine line;

    void Start() {
        BuildCommonUI();
        // Must run before LoadFont and InitGameVariables, which read the prefabs loaded here: the
        // font goes onto a prefab, and the random ranges come from prefab child counts.
        LoadAssetBundle();
        LoadFont();
        // The random data for all seven tests is generated before the first scene is built,
        // because BuildSectionUI indexes it by m_currentTest.
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update() {
        // While lines are animating they are rebuilt every frame. Otherwise the Vectrosity canvas
        // is removed so no stale line stays on screen.
        if (!p_blocked) {
            if (m_isDrawLine) {
                drawBundleLines(m_lineStartPos, m_lineEndPos);
            } else {
                if (GameObject.Find("VectorCanvas")) {
                    Destroy(GameObject.Find("VectorCanvas"));
                }
            }
        }
    }

    protected override void LoadAssetBundle() {
        m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section2");
        m_circlePrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Circle");
        m_radiusPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Radius");
        m_drawSectorPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_DrawSector");
        m_showPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Show");
        m_randomPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Random");
        m_choiceCenterAnglePrefab = p_assetBundle.LoadAsset<GameObject>("Section3_ChoiceCenterAngle");
        m_centerAnglePrefab = p_assetBundle.LoadAsset<GameObject>("Section3_CenterAngle");
        m_showDescriptionPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_ShowDescription");
        m_radiusPrefab0 = p_assetBundle.LoadAsset<GameObject>("Section3_Radius0");
    }
    protected void LoadFont() {
        Font tempfont = ResourceManager.Instance.defaultChineseFont;
        m_showDescriptionPrefab.GetComponent<TextMesh>().font = tempfont;
        m_showDescriptionPrefab.GetComponent<MeshRenderer>().material = tempfont.material;
    }
    protected override void InitGameVariables() {
        // Random.Range with int arguments excludes its upper bound, which sets the ranges below. A
        // slot that breaks a rule is redone by i-- before the loop's i++, so the same index is
        // drawn again.
        m_currentLevel = GameController.Instance.currentLevel;
        m_randomPoint = new int[m_maxTest];
        m_randomNum = new int[m_maxTest];
        m_randomCenterAngle = new List<int>[m_maxTest];
        int index = 0;
        int count = 0;
        for (int i = 0; i < m_maxTest; i++) {
            if (m_currentLevel == 0) {
                // The point is in 1..childCount-1, so it never equals point 0, where the first
                // radius ends, and the sector is never empty.
                m_randomPoint[i] = Random.Range(1, m_circlePrefab.transform.Find("CirclePoint").childCount);
                m_randomNum[i] = Random.Range(0, m_randomPrefab.transform.childCount);
                if (i != 0) {
                    // Each test must differ from the previous one in both circle point and label.
                    // For example, point 3 with label 1 after point 5 with label 1 is redrawn.
                    if (m_randomPoint[i] == m_randomPoint[i - 1] || m_randomNum[i] == m_randomNum[i - 1]) {
                        i--;
                    }
                }
            } else if (m_currentLevel == 1) {
                m_randomCenterAngle[i] = new List<int>();
                count = 0;
                for (int j = 0; j < 3; j++) {
                    // Indices come from 0..childCount-2. The while loop rejects repeats, so the
                    // three are distinct.
                    index = Random.Range(0, m_centerAnglePrefab.transform.childCount - 1);
                    while (m_randomCenterAngle[i].Contains(index)) {
                        index = Random.Range(0, m_centerAnglePrefab.transform.childCount - 1);
                    }
                    m_randomCenterAngle[i].Add(index);
                }
                for (int j = 0; j < m_randomCenterAngle[i].Count; j++) {
                    // Indices above 14 count as one group. A test is kept only when exactly one of
                    // its three picks falls there: {3, 17, 9} gives a count of 1 and is kept,
                    // while {16, 20, 2} gives 2 and is redrawn.
                    if (m_randomCenterAngle[i][j] > 14) {
                        count++;
                    }
                }
                if (count > 1 || count == 0) {
                    i--;
                }
            }
        }
    }

    protected override void BuildSectionUI() {
        // Builds the scene for m_currentTest. Level 0 ends by starting the CreateSector intro;
        // level 1 lays the three candidate angles into their choice slots.
        GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
        p_player.transform.position = new Vector3(p_player.transform.position.x, -4f, 0f);
        for (int index = 0; index < 2; index++) {
            if (m_currentLevel == 0) {
                m_radius = Instantiate(m_radiusPrefab);
            } else if (m_currentLevel == 1) {
                m_radius = Instantiate(m_radiusPrefab0);
            }
            m_radius.name = index.ToString();
            m_radius.SetActive(false);
            if (index == 1) {
                // Rotates the second radius by 45 degrees per point step, so point 3 gives 135
                // degrees. The same angle is passed to each mesh below.
                m_radius.transform.eulerAngles = new Vector3(0, 0, m_randomPoint[m_currentTest] * 45);
            }
            m_radiusList.Add(m_radius);
            if (m_currentLevel == 1) {
                m_radius.SetActive(false);
            }
        }

        if (m_currentLevel == 0) {
            // Locks redo and the navigation buttons until CreateSector finishes the intro.
            m_controlRedo = true;
            m_circle = Instantiate(m_circlePrefab);
            m_circle.name = "Circle";

            m_show = Instantiate(m_showPrefab);
            m_show.name = "Show";

            m_random = Instantiate(m_randomPrefab);
            m_random.name = "Random";
            m_random.transform.Find(m_randomNum[m_currentTest].ToString()).gameObject.SetActive(true);
            // The label starts fully transparent, and CreateSector fades it in at the end of the
            // intro.
            m_random.GetComponent<SpriteRenderer>().material.color = new Vector4(1f, 1f, 1f, 0f);
            m_random.transform.Find(m_randomNum[m_currentTest].ToString()).GetComponent<SpriteRenderer>().material.color = new Vector4(1f, 1f, 1f, 0f);

            m_circleMesh = new CircleMesh();
            m_drawSector = Instantiate(m_drawSectorPrefab);
            m_drawSector.name = "Sector";
            m_drawSector.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
            m_drawSector.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
            m_drawSector.GetComponent<Renderer>().sortingOrder = 4;
            // Each mesh starts with alpha 0 and its collider and mouse handler disabled, so it is
            // invisible and unclickable until CreateSector reveals it.
            m_drawSector.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(3.55f, 50, 0.35f, m_randomPoint[m_currentTest] * 45, 0f);
            m_drawSector.AddComponent<MeshCollider>().enabled = false;
            m_drawSector.AddComponent<OnMouseAction>().enabled = false;
            m_drawSector.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 255, 0));

            m_circleMesh = new CircleMesh();
            m_drawSector0 = Instantiate(m_drawSectorPrefab);
            m_drawSector0.name = "Sector0";
            m_drawSector0.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
            m_drawSector0.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
            m_drawSector0.GetComponent<Renderer>().sortingOrder = 4;
            m_drawSector0.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(3.55f, 50, 0, m_randomPoint[m_currentTest] * 45, 0f);
            m_drawSector0.AddComponent<MeshCollider>().enabled = false;
            m_drawSector0.AddComponent<OnMouseAction>().enabled = false;
            m_drawSector0.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 255, 0));
            // Sector0 is parented to Sector, so destroying Sector in NewTest also destroys it.
            // MouseActions recolours both together as one shape.
            m_drawSector0.transform.SetParent(m_drawSector.transform);

            m_circleMesh = new CircleMesh();
            m_drawBow = Instantiate(m_drawSectorPrefab);
            m_drawBow.name = "Bow";
            m_drawBow.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
            m_drawBow.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
            m_drawBow.GetComponent<Renderer>().sortingOrder = 5;
            m_drawBow.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(3.65f, 50, 3.45f, m_randomPoint[m_currentTest] * 45, 0f);
            m_drawBow.AddComponent<MeshCollider>().enabled = false;
            m_drawBow.AddComponent<OnMouseAction>().enabled = false;
            m_drawBow.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(110, 0, 110, 0));

            m_circleMesh = new CircleMesh();
            m_drawCenterAngle = Instantiate(m_drawSectorPrefab);
            m_drawCenterAngle.name = "CenterAngle";
            m_drawCenterAngle.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
            m_drawCenterAngle.GetComponent<MeshRenderer>().material.renderQueue = 1000001;
            m_drawCenterAngle.GetComponent<Renderer>().sortingOrder = 5;
            m_drawCenterAngle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(0.35f, 50, 0.15f, m_randomPoint[m_currentTest] * 45, 0f);
            m_drawCenterAngle.AddComponent<MeshCollider>().enabled = false;
            m_drawCenterAngle.AddComponent<OnMouseAction>().enabled = false;
            m_drawCenterAngle.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(110, 0, 110, 0));

            StartCoroutine(CreateSector());
        } else if (m_currentLevel == 1) {
            m_showDescription = Instantiate(m_showDescriptionPrefab);
            m_showDescription.name = "ShowDescription";

            m_choiceCenterAngle = Instantiate(m_choiceCenterAnglePrefab);
            m_choiceCenterAngle.name = "ChoiceCenterAngle";
            for (int i = 0; i < 3; i++) {
                // Choice slots are found by the names "0" to "2", which ScaleCircle later parses
                // back into indices.
                m_choiceList.Add(m_choiceCenterAngle.transform.Find(i.ToString()).gameObject);
            }

            m_centerAngle = Instantiate(m_centerAnglePrefab);
            m_centerAngle.name = "CenterAngle";
            for (int i = 0; i < m_randomCenterAngle[m_currentTest].Count; i++) {
                m_centerAngle.transform.Find(m_randomCenterAngle[m_currentTest][i].ToString()).gameObject.SetActive(true);
                m_centerAngle.transform.Find(m_randomCenterAngle[m_currentTest][i].ToString()).position = m_choiceList[i].transform.position;
                // Candidate i is moved onto slot i and made its child, so ScaleCircle can find it
                // under the slot by its index name.
                m_centerAngle.transform.Find(m_randomCenterAngle[m_currentTest][i].ToString()).SetParent(m_choiceList[i].transform);
            }
        }
    }

    protected override void MouseActions(GameObject sender, string eventString) {
        // The order of the checks matters. The animation lock comes first, navigation is blocked
        // while redo is locked, the base class handles shared buttons, and then nothing more runs
        // if the base has blocked input.
        if (m_duringAnimation)
            return;
        if (m_controlRedo && (sender == p_returnToLevels || sender == p_info || sender == p_gold))
            return;
        base.MouseActions(sender, eventString);
        if (p_blocked)
            return;
        if (sender == p_redo && eventString == "down" && !m_controlRedo) {
            RedoCurrentTest();
        }

        if (sender.name == "Sector" || sender.name == "Bow" || sender.name == "CenterAngle") {
            if (eventString == "enter") {
                // On desktop, hovering tints the shape blue. Sector also tints Sector0, since the
                // two meshes show one sector.
                if (!ResourceManager.Instance.isTablet) {
                    sender.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(0, 0, 255, 255));
                    if (sender.name == "Sector") {
                        m_drawSector0.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(0, 0, 255, 255));
                    }
                }
            }
            if (eventString == "exit") {
                if (sender.name == "Sector") {
                    // Leaving a shape restores its revealed colour: magenta for the sector, dark
                    // purple for the arc and center angle.
                    sender.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 255, 255));
                    m_drawSector0.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 255, 255));
                } else if (sender.name == "Bow") {
                    sender.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(110, 0, 110, 255));
                } else if (sender.name == "CenterAngle") {
                    sender.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(110, 0, 110, 255));
                }
                // On a tablet, leaving the pressed object cancels the press, so a later release
                // there does not count.
                if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
                    m_iosObj = null;
                }
            }
            // A tablet press only highlights and records the object; the answer is taken on
            // release.
            if (ResourceManager.Instance.isTablet && eventString == "down") {
                    sender.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(0, 0, 255, 255));
                    if (sender.name == "Sector") {
                        m_drawSector0.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(0, 0, 255, 255));
                    }
                m_iosObj = sender;
            }
            // An answer is committed on desktop press, or on tablet release of a press that was
            // not cancelled. Setting both locks stops further input until NewTest.
            if ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)) {
                m_duringAnimation = true;
                m_controlRedo = true;
                if (ResourceManager.Instance.isTablet) {
                    m_iosObj = null;
                }
                if (sender.name == "Sector") {
                    sender.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 255, 255));
                    m_drawSector0.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 255, 255));
                } else if (sender.name == "Bow") {
                    sender.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(110, 0, 110, 255));
                } else if (sender.name == "CenterAngle") {
                    sender.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(110, 0, 110, 255));
                }
                StartCoroutine(ShowDescription(sender));
            }
        }

        // Handles level 1 choice slots, using the same hover, press and release rules as the
        // shapes above.
        for (int i = 0; i < m_choiceList.Count; i++) {
            if (sender == m_choiceList[i] && eventString == "enter" && !ResourceManager.Instance.isTablet) {
                sender.transform.Find("Enter").gameObject.SetActive(true);
            }
            if (sender == m_choiceList[i] && eventString == "exit") {
                sender.transform.Find("Enter").gameObject.SetActive(false);
                if (ResourceManager.Instance.isTablet && sender == m_iosObj) {
                    m_iosObj = null;
                }
            }
            if (sender == m_choiceList[i] && eventString == "down") {
                sender.transform.Find("Enter").gameObject.SetActive(true);
                m_iosObj = sender;
            }
            if (sender == m_choiceList[i] && ((!ResourceManager.Instance.isTablet && eventString == "down") || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj))) {
                m_duringAnimation = true;
                m_controlRedo = true;
                sender.transform.Find("Enter").gameObject.SetActive(false);
                for (int j = 0; j < m_choiceList.Count; j++) {
                    if (j != i) {
                        m_choiceList[j].SetActive(false);
                    }
                }
                // The chosen slot glides to the origin over 0.8 s, and iTween then calls
                // ScaleCircle on this component with the slot as its argument.
                iTween.MoveTo(sender, iTween.Hash("x", 0, "y", 0, "time", 0.8f, "EaseType", "linear", "oncomplete", "ScaleCircle","oncompletetarget",gameObject,"oncompleteparams",sender));
            }
        }
    }
    void RedoCurrentTest() {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Tears down every scene object of the current test, clears the per-test lists and both locks,
    /// and rebuilds the scene for m_currentTest. The rebuilt test is the next one only if Finish
    /// advanced the index.
    /// </summary>
    protected override void NewTest() {
        Destroy(m_drawSector);
        Destroy(m_drawBow);
        Destroy(m_drawCenterAngle);
        Destroy(m_circle);
        Destroy(m_show);
        Destroy(m_random);
        Destroy(m_choiceCenterAngle);
        Destroy(m_centerAngle);
        Destroy(m_showDescription);
        
        // The radius sprites are created fresh by BuildSectionUI, so the old ones must go and the
        // list must be emptied, or it would grow past two.
        for (int index = 0; index < m_radiusList.Count; index++) {
            Destroy(m_radiusList[index]);
        }
        m_radiusList.Clear();
        m_choiceList.Clear();
        m_duringAnimation = false;
        m_controlRedo = false;
        BuildSectionUI();
    }

    void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure();
    }

    void Finish() {
        // A correct answer advances the test and reports progress as a fraction of seven tests.
        // After the third correct answer this is 3/7, about 0.43.
        if (m_currentTestIsCorrect) {
            m_currentTest++;
            float successPercentage = (float)m_currentTest / m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(successPercentage);
        }
        else {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
    }

    IEnumerator WaitOnFailure() {
        // Waits one second before telling the base class that the test is over.
        yield return new WaitForSeconds(1f);
        base.OnTestFinished();
    }

    /// <summary>
    /// Level 1 answer sequence: hide the slot's frame, scale up the chosen angle, draw its two rays
    /// from the center, place the radius sprites on them, then check the answer.
    /// </summary>
    private IEnumerator ScaleCircle(GameObject m_sender) {
        m_sender.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSeconds(0.3f);
        // int.Parse(m_sender.name) is the slot index, which picks both the slot and the candidate
        // index that BuildSectionUI placed in it.
        iTween.ScaleTo(m_choiceList[int.Parse(m_sender.name)].transform.Find(m_randomCenterAngle[m_currentTest][int.Parse(m_sender.name)].ToString()).gameObject, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "EaseType", "linear"));
        yield return new WaitForSeconds(0.55f);
        for (int i = 0; i < 2; i++) {
            // Two temporary start points sit on the center, with the center itself as both end
            // points. Moving the starts outward makes Update draw two rays growing from the
            // center.
            GameObject temp = new GameObject(i.ToString());
            temp.transform.position = m_centerAngle.transform.Find("CentePoint").position;
            m_lineStartPos.Add(temp);
        }
        for (int i = 0; i < m_lineStartPos.Count; i++) {
            m_lineEndPos.Add(m_centerAngle.transform.Find("CentePoint").gameObject);
        }
        m_isDrawLine = true;
        for (int i = 0; i < m_lineStartPos.Count; i++) {
            iTween.MoveTo(m_lineStartPos[i], iTween.Hash("position", m_choiceList[int.Parse(m_sender.name)].transform.Find(m_randomCenterAngle[m_currentTest][int.Parse(m_sender.name)].ToString()).Find(i.ToString()).position, "time", 0.8f, "EaseType", "linear"));
        }
        // The wait is slightly longer than the 0.8 s move, so the last frames drawn show the rays
        // at full length before drawing stops.
        yield return new WaitForSeconds(0.85f);
        // Clearing the flag lets Update remove the line canvas. The temporary objects are then
        // destroyed and both lists emptied for the next animation.
        m_isDrawLine = false;
        for (int i = 0; i < m_lineStartPos.Count; i++) {
            Destroy(m_lineStartPos[i]);
        }
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();

       
        for (int i = 0; i < m_radiusList.Count; i++) {
            m_radiusList[i].SetActive(true);
            m_radiusList[i].GetComponent<SpriteRenderer>().sortingOrder = 7;
            m_radiusList[i].GetComponent<SpriteRenderer>().color = Color.green;
            m_radiusList[i].transform.localScale = new Vector3(0.75f, 1, 1);
            // Each radius sprite is laid over the candidate's child "Radius0" or "Radius1", taking
            // its position and rotation, so the drawn rays are replaced by green sprites.
            m_radiusList[i].transform.position = m_choiceList[int.Parse(m_sender.name)].transform.Find(m_randomCenterAngle[m_currentTest][int.Parse(m_sender.name)].ToString()).Find("Radius" + i).position;
            m_radiusList[i].transform.eulerAngles = m_choiceList[int.Parse(m_sender.name)].transform.Find(m_randomCenterAngle[m_currentTest][int.Parse(m_sender.name)].ToString()).Find("Radius" + i).eulerAngles;
        }
        // A candidate counts as correct when its first child is named "C".
        if (m_choiceList[int.Parse(m_sender.name)].transform.Find(m_randomCenterAngle[m_currentTest][int.Parse(m_sender.name)].ToString()).GetChild(0).name == "C") {
            m_currentTestIsCorrect = true;
            Finish();
        } else {
            // On a wrong answer the radii slide down, to -5.5 if the center lies below the
            // candidate's first ray end and to -4 otherwise.
            if (m_centerAngle.transform.Find("CentePoint").position.y < (m_choiceList[int.Parse(m_sender.name)].transform.Find(m_randomCenterAngle[m_currentTest][int.Parse(m_sender.name)].ToString()).Find(0.ToString()).position.y)) {
                for (int i = 0; i < m_radiusList.Count; i++) {
                    iTween.MoveTo(m_radiusList[i], iTween.Hash("y", -5.5f, "time", 1, "EaseType", "linear"));
                }
            } else {
                for (int i = 0; i < m_radiusList.Count; i++) {
                    iTween.MoveTo(m_radiusList[i], iTween.Hash("y", -4f, "time", 1, "EaseType", "linear"));
                }
            }
            yield return new WaitForSeconds(1f);
            m_currentTestIsCorrect = false;
            // The beacon goes just right of the first radius when the center is left of the first
            // ray end, and 1 unit left of it otherwise.
            if (m_centerAngle.transform.Find("CentePoint").position.x < (m_choiceList[int.Parse(m_sender.name)].transform.Find(m_randomCenterAngle[m_currentTest][int.Parse(m_sender.name)].ToString()).Find(0.ToString()).position.x)) {
                p_beaconMiddle.transform.position = new Vector3(m_radiusList[0].transform.position.x + 0.25f, 0, 0);
            } else {
                p_beaconMiddle.transform.position = new Vector3(m_radiusList[0].transform.position.x - 1.0f, 0, 0);
            }
            Finish();
        }
    }

    /// <summary>
    /// Level 0 intro: two rays grow from the circle center to point 0 and to the random point. The
    /// sector, center angle and arc then appear in turn, each with its label, and afterwards the
    /// shapes become clickable. Its waits add up to about 2.65 s.
    /// </summary>
    private IEnumerator CreateSector() {
        for (int i = 0; i < 2; i++) {
            GameObject temp = new GameObject(i.ToString());
            temp.transform.position = m_circle.transform.Find("CenterCircle").position;
            m_lineStartPos.Add(temp);
        }
        for (int i = 0; i < m_lineStartPos.Count; i++) {
            m_lineEndPos.Add(m_circle.transform.Find("CenterCircle").gameObject);
        }
        m_isDrawLine = true;
        iTween.MoveTo(m_lineStartPos[0], iTween.Hash("position", m_circle.transform.Find("CirclePoint/0").position, "time", 0.8f, "EaseType", "linear"));
        iTween.MoveTo(m_lineStartPos[1], iTween.Hash("position", m_circle.transform.Find("CirclePoint/" + m_randomPoint[m_currentTest]).position, "time", 0.8f, "EaseType", "linear"));
        // The 0.85 s wait outlasts the 0.8 s moves so the rays are drawn at full length before
        // drawing stops.
        yield return new WaitForSeconds(0.85f);
        m_isDrawLine = false;
        for (int i = 0; i < m_lineStartPos.Count; i++) {
            Destroy(m_lineStartPos[i]);
        }
        m_lineStartPos.Clear();
        m_lineEndPos.Clear();
        for (int i = 0; i < m_radiusList.Count; i++) {
            m_radiusList[i].SetActive(true);
            // The radius sprites take over from the drawn rays once these are removed.
            m_radiusList[i].GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 1f);
        }

        m_drawSector.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 255, 255));
        m_drawSector0.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 0, 255, 255));
        yield return new WaitForSeconds(0.3f);
        // Label children map to shapes: "2" is the sector, "0" the center angle and "1" the arc.
        // ShowDescription uses the same mapping.
        m_show.transform.Find("2").gameObject.SetActive(true);

        yield return new WaitForSeconds(0.2f);
        m_drawCenterAngle.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(110, 0, 110, 255));
        yield return new WaitForSeconds(0.3f);
        m_show.transform.Find("0").gameObject.SetActive(true);

        yield return new WaitForSeconds(0.2f);
        m_drawBow.GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(110, 0, 110, 255));
        yield return new WaitForSeconds(0.3f);
        m_show.transform.Find("1").gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < 3; i++) {
            m_show.transform.Find(i.ToString()).gameObject.SetActive(false);
        }
        // Only now can the shapes receive clicks, and redo and navigation are unlocked.
        m_drawSector.GetComponent<MeshCollider>().enabled = true;
        m_drawSector.GetComponent<OnMouseAction>().enabled = true;
        m_drawBow.GetComponent<MeshCollider>().enabled = true;
        m_drawBow.GetComponent<OnMouseAction>().enabled = true;
        m_drawCenterAngle.GetComponent<MeshCollider>().enabled = true;
        m_drawCenterAngle.GetComponent<OnMouseAction>().enabled = true;
        m_controlRedo = false;
        iTween.ColorTo(m_random, iTween.Hash("a", 1, "time", 0.5f));
    }

    /// <summary>
    /// Level 0 answer: the clicked shape's label slot opens, and the random label flies to it. The
    /// answer is correct when the label's name equals the slot number.
    /// </summary>
    IEnumerator ShowDescription(GameObject m_sender) {
        int temp = 0;
        if (m_sender.name == "Sector") {
            m_show.transform.Find("2").gameObject.SetActive(true);
            // The slot's "0" sprite is hidden, and the label lands in its place on a correct
            // answer.
            m_show.transform.Find("2/0").GetComponent<SpriteRenderer>().enabled = false;
            temp = 2;
        } else if (m_sender.name == "Bow") {
            m_show.transform.Find("1").gameObject.SetActive(true);
            m_show.transform.Find("1/0").GetComponent<SpriteRenderer>().enabled = false;
            temp = 1;
        } else if (m_sender.name == "CenterAngle") {
            m_show.transform.Find("0").gameObject.SetActive(true);
            m_show.transform.Find("0/0").GetComponent<SpriteRenderer>().enabled = false;
            temp = 0;
        }
        
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(m_random.transform.Find(m_randomNum[m_currentTest].ToString()).gameObject, iTween.Hash("x", m_show.transform.Find(temp + "/0").position.x, "y", m_show.transform.Find(temp + "/0").position.y + 0.5f, "time", 1, "EaseType", "linear"));
        yield return new WaitForSeconds(1.05f);
        // Find returns the child with the given name, so this compares m_randomNum with temp. For
        // example, label 1 against a click on the arc (temp 1) is a match, while the same label on
        // the sector (temp 2) is not.
        if (m_random.transform.Find(m_randomNum[m_currentTest].ToString()).gameObject.name == m_show.transform.Find(temp.ToString()).gameObject.name) {
            // On a match the label drops the last 0.5 units into the slot.
            iTween.MoveTo(m_random.transform.Find(m_randomNum[m_currentTest].ToString()).gameObject, iTween.Hash("y", m_show.transform.Find(temp + "/0").position.y, "time", 0.5f, "EaseType", "linear"));
            yield return new WaitForSeconds(0.55f);
            m_currentTestIsCorrect = true;
            Finish();
        } else {
            iTween.MoveTo(m_random.transform.Find(m_randomNum[m_currentTest].ToString()).gameObject, iTween.Hash("y", -5.5f, "time", 1, "EaseType", "linear"));
            yield return new WaitForSeconds(1f);
            m_currentTestIsCorrect = false;
            // On a miss the label falls to y -5.5, and the beacon is moved to its x position.
            p_beaconMiddle.transform.position = new Vector3(m_random.transform.Find(m_randomNum[m_currentTest].ToString()).position.x, 0, 0);
            Finish();
        }
    }

    /// <summary>
    /// Rebuilds every line from scratch for the current positions of the paired objects. The lists
    /// are expected to be the same length, since the loop indexes both by the end list's count.
    /// </summary>
    void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd) {
       Vectrosity.VectorLine.Destroy(ListLines);
       ListLines.Clear();
       Color lineColor = new Color();
       // 0.431 is 110/255, matching the Color32(110, 0, 110) used for the arc and center-angle
       // meshes.
       lineColor = new Vector4(0.43137254901960784313725490196078f, 0, 0.43137254901960784313725490196078f, 1f);
       float m_width = 0.079f;
       if (m_currentLevel == 0) {
           m_width = 0.2f;
       }
       for (int i = 0; i < tempEnd.Count; i++) {
            linePoints[0] = new Vector2(tempStart[i].transform.position.x, tempStart[i].transform.position.y);
            linePoints[1] = new Vector2(tempEnd[i].transform.position.x, tempEnd[i].transform.position.y);
            line = new VectorLine("Line", linePoints, null, m_width);
            if (m_currentLevel == 0) {
                line.SetColor(lineColor);
            } else {
                line.SetColor(Color.green);
            }
            line.Draw();
            ListLines.Add(line);
       }
       // Puts the Vectrosity canvas into world space at sorting order 10. Since 10 is below 15,
       // this check passes again and is reapplied on every call.
       if (GameObject.Find("VectorCanvas")&&GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15) {
           GameObject tempObj = GameObject.Find("VectorCanvas");
           tempObj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
           tempObj.GetComponent<Canvas>().sortingOrder = 10;
       }
   }
}
