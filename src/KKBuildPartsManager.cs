/*
 * Runs a drag-and-drop assembly round: the pieces of a composite figure (children of m_rabbit or
 * m_rabbit1) arrive on sliding planes, and the player drags each piece onto its slot on the
 * figure. Start loads the prefabs, and InitGameVariables fills the per-level part order.
 * BuildSectionUI then places the figure, hides the pieces to be found (ConcealRabbit), clones them
 * onto planes (UploadRabbit) and slides the first plane in. Update moves the held piece with the
 * pointer. On release, ComparePosition snaps it to a slot, and JudgePositon (level 0, one part per
 * round) or JudgePositon2 (level 1, all eight parts in sequence) decides the outcome. PassY or
 * PassN records the result through Finish, and NewTest tears the scene down and rebuilds it, with
 * m_duringAnimation and m_isUp gating input while tweens run.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Inherits the common UI, player, beacon, status bar, asset bundle and input dispatch from
/// SectionManager; the overrides here supply this section's content.
/// </summary>
public class KKBuildPartsManager : SectionManager
{
    /// <summary>
    /// Scene instances built by BuildSectionUI and destroyed by NewTest; only one of the
    /// m_rabbit/m_rabbit1 pairs is instantiated per build, chosen by m_rbcolor.
    /// </summary>
    GameObject m_back;
    GameObject m_plane;
    GameObject m_rabbit;
    GameObject m_rabbit1;
    GameObject m_drawing;
    GameObject m_whiterabbit;
    GameObject m_whiterabbit1;
    GameObject m_back1;

    /// <summary>
    /// Part indices (children of the figure) to ask for: one random index per round in level 0, or
    /// 0..7 in order in level 1.
    /// </summary>
    List<int> m_listRabbitBodyNumber = new List<int>();
    /// <summary>
    /// Both start at 100, outside the 0..7 draw range, so the first random pick is never rejected
    /// as a repeat.
    /// </summary>
    int m_rabbitPartIndex = 100;
    int m_lastRabbitPartIndex = 100;

    /// <summary>
    /// Draggable clones of the parts, at the same index as the plane in m_listplane that carries
    /// them; level 1 reads the last entry's collider to tell whether all eight have been placed.
    /// </summary>
    List<GameObject> m_listRabbitBody = new List<GameObject>();
    List<GameObject> m_listWRabbitBody = new List<GameObject>();
    List<GameObject> m_listplane = new List<GameObject>();

    /// <summary>
    /// Set once the finished figure starts rising; MouseActions then ignores input until NewTest
    /// clears it.
    /// </summary>
    bool m_isUp;
    /// <summary>
    /// Part currently held by the pointer; Update moves it while m_enter is true.
    /// </summary>
    GameObject m_obj;
    GameObject m_obj2;
    List<Vector2> m_listRabbitVec2 = new List<Vector2>();
    /// <summary>
    /// Count of drops that snapped onto a slot in this build, raised in ComparePosition and lowered
    /// again when JudgePositon2 rejects a drop; it is used 1-based to index the current plane and
    /// the expected part.
    /// </summary>
    int m_click;
    bool m_enter;
    GameObject m_enter1;
    /// <summary>
    /// Set by ComparePosition when the drop landed inside a slot's box, cleared at the start of
    /// each judge coroutine.
    /// </summary>
    bool m_isPass;

    /// <summary>
    /// True when ResourceManager reports p_isMale; selects the m_rabbit1/m_whiterabbit1 prefab
    /// pair, which later methods copy into m_rabbit/m_whiterabbit.
    /// </summary>
    bool m_rbcolor;
    /// <summary>
    /// Return point for a piece dropped off-slot, dragged off-screen or rejected.
    /// </summary>
    Vector2 m_vec = new Vector2(3.852f, 0.188f);

    /// <summary>
    /// Number of rounds in level 0; Finish divides the completed-round count by it for the status
    /// bar.
    /// </summary>
    int m_maxTest = 6;
    int m_currentTest;
    bool m_currentTestIsCorrect;

    /// <summary>
    /// While true, MouseActions drops every event, so no drag can start during a tween or a
    /// judgement.
    /// </summary>
    bool m_duringAnimation;

    int m_currentLevel;

    GameObject m_backPrefabs;
    GameObject m_planePrefabs;
    GameObject m_rabbitPrefabs;
    GameObject m_rabbit1Prefabs;
    GameObject m_drawingPrefabs;
    GameObject m_whiterabbitPrefabs;
    GameObject m_whiterabbit1Prefabs;
    GameObject m_back1Prefabs;

    /// <summary>
    /// LoadAssetBundle must run before BuildSectionUI, which instantiates the loaded prefabs, and
    /// InitGameVariables must fill m_listRabbitBodyNumber before ConcealRabbit and UploadRabbit
    /// index it.
    /// </summary>
    void Start()
    {
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }
    void Update()
    {
        // Drags only while a piece is held and the base class is not blocking input; the mouse
        // position is converted at screen depth 10 so the piece follows the pointer in world
        // space.
        if (m_enter && !p_blocked)
        {
            Vector3 unitPos = Camera.main.WorldToScreenPoint(m_obj.transform.position);
            Vector3 mousePos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);
            Vector3 NewPos = Camera.main.ScreenToWorldPoint(mousePos);
            m_obj.transform.position = NewPos;
            //限制在屏幕范围内
            if (m_obj.transform.position.x > 7)
            {
                // Leaving the area sends the piece back to m_vec rather than clamping it; for
                // example, a drag to x 7.3 puts it at (3.852, 0.188).
                m_obj.transform.position = m_vec;
            }
            if (m_obj.transform.position.x < -7)
            {
                m_obj.transform.position = m_vec;
            }
            if (m_obj.transform.position.y > 4)
            {
                m_obj.transform.position = m_vec;
            }
            if (m_obj.transform.position.y < -4.8f)
            {
                m_obj.transform.position = m_vec;
            }
        }

    }
    /// <summary>
    /// Snaps the dragged part to any rabbit child within ±0.25 in x and ±0.2 in y of it, setting
    /// m_isPass and counting the drop in m_click. If several children fall inside the box, the drop
    /// is still counted once and the part ends on the last one matched.
    /// </summary>
    void ComparePosition()
    {
        // With m_rbcolor set, m_rabbit and m_whiterabbit are repointed at the m_rabbit1 pair, so
        // later uses of m_rabbit reach the instance that was actually built; the else branch
        // leaves the fields as they are.
        if (m_rbcolor)
        {
            m_rabbit = m_rabbit1;
            m_whiterabbit = m_whiterabbit1;
        }
        else
        {
            m_rabbit = m_rabbit;
            m_whiterabbit = m_whiterabbit;
        }
        for (int i = 0; i < m_rabbit.transform.childCount; i++)
        {
            if (m_obj.transform.position.x < m_rabbit.transform.GetChild(i).transform.position.x + 0.25f)
            {
                if (m_obj.transform.position.x > m_rabbit.transform.GetChild(i).transform.position.x - 0.25f)
                {
                    if (m_obj.transform.position.y < m_rabbit.transform.GetChild(i).transform.position.y + 0.2f)
                    {
                        if (m_obj.transform.position.y > m_rabbit.transform.GetChild(i).transform.position.y - 0.2f)
                        {
                            if (!m_isPass)
                            {
                                m_click++;
                            }
                            m_isPass = true;
                            m_obj.transform.position = m_rabbit.transform.GetChild(i).transform.position;
                        }
                    }
                }
            }
        }
        // A miss hands control back: input is re-enabled, the piece returns to m_vec, and its
        // collider, turned off on release, is restored so it can be picked up again.
        if (!m_isPass)
        {
            m_duringAnimation = false;
            m_obj.transform.position = m_vec;
            m_obj.GetComponent<BoxCollider2D>().enabled = true;
        }
    }
    /// <summary>
    /// Loads each prefab once; BuildSectionUI instantiates them on every rebuild, using only the
    /// figure pair that m_rbcolor selects.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        m_backPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section1_bj");
        m_planePrefabs = p_assetBundle.LoadAsset<GameObject>("plane");
        m_rabbitPrefabs = p_assetBundle.LoadAsset<GameObject>("rabbit");
        m_rabbit1Prefabs = p_assetBundle.LoadAsset<GameObject>("rabbit1");
        m_whiterabbitPrefabs = p_assetBundle.LoadAsset<GameObject>("whiterabbit");
        m_whiterabbit1Prefabs = p_assetBundle.LoadAsset<GameObject>("whiterabbit1");
        m_drawingPrefabs = p_assetBundle.LoadAsset<GameObject>("drawing");
        m_back1Prefabs = p_assetBundle.LoadAsset<GameObject>("section_bj1");
    }
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        // BuildSectionUI, called after this in Start, moves the player again to (-20, -20).
        p_player.transform.position = new Vector2(-9f, -3.8f);
        // Level 0 gets m_maxTest random part indices, one per round; any other level adds nothing
        // in this loop.
        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0)
            {
                do
                {
                    // Range(0, 8) yields 0..7, one index per rabbit part. Comparing with m_lastRabbitPartIndex (the
                    // previous pick, starting at 100) keeps two consecutive rounds from asking for
                    // the same part; parts may still repeat across the round list.
                    m_rabbitPartIndex = UnityEngine.Random.Range(0, 8);
                } while (m_rabbitPartIndex == m_lastRabbitPartIndex);
                m_lastRabbitPartIndex = m_rabbitPartIndex;
                m_listRabbitBodyNumber.Add(m_rabbitPartIndex);
            }
        }

        // Level 1 asks for all eight parts in fixed order 0..7, so JudgePositon2 expects the k-th
        // accepted drop to be part k-1.
        if (m_currentLevel == 1)
        {
            for (int i = 0; i < 8; i++)
            {
                m_listRabbitBodyNumber.Add(i);
            }
        }
    }
    /// <summary>
    /// In level 0, every child of m_whiterabbit is hidden except the one for this round's part,
    /// which is shown while the same child of m_rabbit is hidden; with list entry 3, only child 3
    /// of m_whiterabbit shows and child 3 of m_rabbit is blank. In level 1, all children of
    /// m_rabbit are hidden and m_whiterabbit keeps its prefab state.
    /// </summary>
    void ConcealRabbit()
    {
        if (m_rbcolor)
        {
            m_rabbit = m_rabbit1;
            m_whiterabbit = m_whiterabbit1;
        }
        else
        {
            m_rabbit = m_rabbit;
            m_whiterabbit = m_whiterabbit;
        }
        if (m_currentLevel == 0)
        {
            for (int i = 0; i < m_whiterabbit.transform.childCount; i++)
            {
                m_whiterabbit.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
            }
            m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest]).GetComponent<SpriteRenderer>().enabled = false;
            m_whiterabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest]).GetComponent<SpriteRenderer>().enabled = true;
        }
        else
            for (int i = 0; i < m_rabbit.transform.childCount; i++)
            {
                m_rabbit.transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
            }
    }
    /// <summary>
    /// Spawns the planes at (11, 2), one in level 0 and eight in level 1, then clones the part or
    /// parts onto them; it must follow ConcealRabbit, whose hidden renderers the clones copy.
    /// </summary>
    void UploadRabbit()
    {
        if (m_rbcolor)
        {
            m_rabbit = m_rabbit1;
        }
        else
        {
            m_rabbit = m_rabbit;
        }
        int a = 0;

        if (m_currentLevel == 0)
        {
            a = 1;
        }
        else
        {
            a = 8;
        }
        for (int i = 0; i < a; i++)
        {
            GameObject obj = Instantiate(m_plane);
            obj.transform.position = new Vector2(11f, 2f);
            m_listplane.Add(obj);
        }
        if (m_currentLevel == 0)
        {
            for (int i = 0; i < 1; i++)
            {
                // With i always 0, m_currentTest + i picks this round's part.
                GameObject obj1 = Instantiate(m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest + i]).gameObject);
                // Clones are renamed RR plus the first character of the source name; MouseActions
                // treats only senders whose name begins with RR as draggable parts.
                obj1.name = "RR" + obj1.name.Substring(0, 1);
                // The copied renderer was hidden by ConcealRabbit, so it is switched back on, and
                // the collider is enabled so the clone can be picked.
                obj1.GetComponent<BoxCollider2D>().enabled = true;
                obj1.GetComponent<SpriteRenderer>().enabled = true;
                // Parenting to the plane makes the piece travel with MovePlane and with the upward
                // tween; it is then placed on the plane's first child.
                obj1.transform.parent = m_listplane[i].transform;
                m_listRabbitBody.Add(obj1);
                obj1.transform.position = m_listplane[i].transform.GetChild(0).transform.position;
            }
        }
        else
        {
            for (int i = 0; i < 8; i++)
            {
                GameObject obj1 = Instantiate(m_rabbit.transform.GetChild(i).gameObject);
                obj1.name = "RR" + obj1.name.Substring(0, 1);
                obj1.GetComponent<BoxCollider2D>().enabled = true;
                obj1.GetComponent<SpriteRenderer>().enabled = true;
                obj1.transform.parent = m_listplane[i].transform;
                m_listRabbitBody.Add(obj1);
                obj1.transform.position = m_listplane[i].transform.GetChild(0).transform.position;
            }
        }
    }

    /// <summary>
    /// Slides a plane in to x 4.8 over one second; the 1.05 s wait outlasts the tween, so
    /// m_duringAnimation clears only after it settles.
    /// </summary>
    IEnumerator MovePlane(GameObject obj)
    {
        m_duringAnimation = true;
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(obj, iTween.Hash("x", 4.8f, "time", 1.0f, "easetype", iTween.EaseType.easeOutBack));
        yield return new WaitForSeconds(1.05f);
        m_duringAnimation = false;
    }
    /// <summary>
    /// Called again by NewTest on each rebuild; ConcealRabbit, UploadRabbit and MovePlane run in
    /// this order because each uses what the previous one set up.
    /// </summary>
    protected override void BuildSectionUI()
    {
        if (ResourceManager.Instance.p_isMale)
        {
            m_rbcolor = true;
        }
        else m_rbcolor = false;
        // Blocks input until MovePlane finishes bringing the first plane in.
        m_duringAnimation = true;
        p_player.transform.position = new Vector2(-20f, -20f);
        p_beaconLeft.transform.position = new Vector2(-15f, 0f);
        // The background instance is parked at (100, 100); only its sprite is copied onto the
        // scene's Background object.
        m_back = Instantiate(m_backPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        (GameObject.Find("Background")).GetComponent<SpriteRenderer>().sprite = m_back.GetComponent<SpriteRenderer>().sprite;
        m_back1 = Instantiate(m_back1Prefabs, new Vector2(4.06f, 5.615f), Quaternion.Euler(0, 0, 0));
        m_plane = Instantiate(m_planePrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_drawing = Instantiate(m_drawingPrefabs, new Vector2(-4.75f, -1.5f), Quaternion.Euler(0, 0, 0));
        if (m_rbcolor)
        {
            m_rabbit1 = Instantiate(m_rabbit1Prefabs, new Vector2(m_drawing.transform.position.x - 0.25f, m_drawing.transform.position.y + (0.66f)), Quaternion.Euler(0, 0, 0));
            m_whiterabbit1 = Instantiate(m_whiterabbit1Prefabs, new Vector2(m_drawing.transform.position.x + 0.08f, m_drawing.transform.position.y + (0.15f) + 0.16f), Quaternion.Euler(0, 0, 0));
        }
        else
        {
            m_rabbit = Instantiate(m_rabbitPrefabs, new Vector2(m_drawing.transform.position.x - 0.25f, m_drawing.transform.position.y + (0.66f)), Quaternion.Euler(0, 0, 0));
            m_whiterabbit = Instantiate(m_whiterabbitPrefabs, new Vector2(m_drawing.transform.position.x + 0.08f, m_drawing.transform.position.y + (0.15f)), Quaternion.Euler(0, 0, 0));
        }
        ConcealRabbit();
        UploadRabbit();
        StartCoroutine(MovePlane(m_listplane[0].gameObject));
    }
    /// <summary>
    /// Rebuilds the round without touching m_currentTest, so level 0 asks for the same part again.
    /// </summary>
    void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        NewTest();
    }

    /// <summary>
    /// Tablet path of the drag handling; unlike the desktop branch, it sets m_duringAnimation
    /// before ComparePosition on every release, and a miss clears it again inside ComparePosition.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        if (sender == p_iOSConfirmButton)
        {
            return;
        }
        string a = sender.name.Substring(0, 2);
        if (a == "RR")
        {
            if (eventString == "enter")
            {
            }
            if (eventString == "down")
            {
                m_obj = sender;
                m_enter = true;
                m_enter1 = sender;
                // Raises the held piece's sorting order to 9 so it draws over lower-ordered
                // sprites.
                m_obj.GetComponent<SpriteRenderer>().sortingOrder = 9;
            }
            // m_enter1 converts to true only for a live object, so a release without a prior press
            // on a piece does nothing.
            if (eventString == "up" && m_enter1)
            {
                m_duringAnimation = true;
                m_enter = false;
                // Turning the collider off keeps the piece from being grabbed again while it is
                // judged.
                m_obj.GetComponent<BoxCollider2D>().enabled = false;
                ComparePosition();
                if (m_isPass)
                {
                    if (m_currentLevel == 0)
                    {
                        StartCoroutine(JudgePositon(m_obj));
                    }
                    else
                        StartCoroutine(JudgePositon2(m_obj));

                }
            }
            if (eventString == "exit")
            {
            }
        }
    }
    /// <summary>
    /// Filters in order: everything is ignored during animations, base handling runs next, then a
    /// blocked state or a rising figure stops further handling.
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
        if (m_isUp)
        {
            return;
        }
        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
            ChangeiOSConfirmButton(false);
        }
        // Status-bar children are left to the base handling.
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
            // Desktop path: it matches the tablet handler but blocks input only once a drop has
            // snapped to a slot.
            string a = sender.name.Substring(0, 2);
            if (a == "RR")
            {
                if (eventString == "enter")
                {
                }
                if (eventString == "down")
                {
                    m_obj = sender;
                    m_enter = true;
                    m_enter1 = sender;
                    m_obj.GetComponent<SpriteRenderer>().sortingOrder = 9;
                }
                if (eventString == "up" && m_enter1)
                {
                    m_enter = false;
                    m_obj.GetComponent<BoxCollider2D>().enabled = false;
                    ComparePosition();
                    if (m_isPass)
                    {
                        if (m_currentLevel == 0)
                        {
                            m_duringAnimation = true;
                            StartCoroutine(JudgePositon(m_obj));
                        }
                        else
                        {
                            m_duringAnimation = true;
                            StartCoroutine(JudgePositon2(m_obj));
                        }

                    }
                }
                if (eventString == "exit")
                {
                }
            }
        }
    }

    /// <summary>
    /// Because ComparePosition copied a slot's exact position, comparing one-decimal strings tells
    /// whether that slot is the expected one. With m_click at 1 after the round's single snap,
    /// m_currentTest + m_click - 1 is just m_currentTest; round 2 expects
    /// m_listRabbitBodyNumber[2].
    /// </summary>
    IEnumerator JudgePositon(GameObject gameobj)
    {
        m_isPass = false;
        if (m_rbcolor)
        {
            m_rabbit = m_rabbit1;
            m_whiterabbit = m_whiterabbit1;
        }
        else
        {
            m_rabbit = m_rabbit;
            m_whiterabbit = m_whiterabbit;
        }
        if (gameobj.transform.position.x.ToString("f1") == m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest + m_click - 1]).transform.position.x.ToString("f1"))
        {
            if (gameobj.transform.position.y.ToString("f1") == m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest + m_click - 1]).transform.position.y.ToString("f1"))
            {

                // On success, the dragged clone is parked off-scene, the real part is revealed in
                // its place, and its white counterpart is hidden.
                gameobj.transform.position = new Vector2(100, 100);
                m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest]).GetComponent<SpriteRenderer>().enabled = true;
                m_whiterabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest]).GetComponent<SpriteRenderer>().enabled = false;
                m_obj = null;
                iTween.MoveTo(m_listplane[m_click - 1].gameObject, iTween.Hash("y", 10, "time", 1.0f, "easetype", iTween.EaseType.easeOutBack));
                yield return new WaitForSeconds(1.05f);
                // m_isUp blocks input until NewTest; the white figure is moved away and the
                // completed figure tweens to y -2.7 before PassY.
                m_duringAnimation = true;
                m_isUp = true;
                m_whiterabbit.transform.position = new Vector2(100, 100);
                iTween.MoveTo(m_rabbit, iTween.Hash("y", -2.7f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                yield return new WaitForSeconds(0.5f);
                PassY();
                yield break;
            }
        }
        // On a wrong slot, the first child of the expected white part flashes for about 1.2 s, and
        // after 2 s the round is scored as failed; the piece stays where it snapped.
        StartCoroutine(StarFlash(m_whiterabbit.transform.GetChild(m_listRabbitBodyNumber[m_currentTest + m_click - 1]).GetChild(0).gameObject));
        yield return new WaitForSeconds(2.0f);
        PassN();
    }
    /// <summary>
    /// Since the list holds 0..7 in order, the expected part for the k-th accepted drop is k-1, the
    /// same index as the plane that carried it.
    /// </summary>
    IEnumerator JudgePositon2(GameObject gameobj)
    {
        m_isPass = false;
        if (m_rbcolor)
        {
            m_rabbit = m_rabbit1;
            m_whiterabbit = m_whiterabbit1;
        }
        else
        {
            m_rabbit = m_rabbit;
            m_whiterabbit = m_whiterabbit;
        }
        if (gameobj.transform.position.x.ToString("f1") == m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_click - 1]).transform.position.x.ToString("f1"))
        {
            if (gameobj.transform.position.y.ToString("f1") == m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_click - 1]).transform.position.y.ToString("f1"))
            {
                gameobj.transform.position = new Vector2(100, 100);
                m_rabbit.transform.GetChild(m_listRabbitBodyNumber[m_click - 1]).GetComponent<SpriteRenderer>().enabled = true;
                m_whiterabbit.transform.GetChild(m_listRabbitBodyNumber[m_click - 1]).GetComponent<SpriteRenderer>().enabled = false;
                m_obj = null;
                iTween.MoveTo(m_listplane[m_click - 1].gameObject, iTween.Hash("y", 10, "time", 1.0f, "easetype", iTween.EaseType.easeOutBack));
                yield return new WaitForSeconds(1.05f);
                // The last clone's collider stays on until that clone is released, so while it is
                // on, the next plane m_listplane[m_click] is brought in; otherwise all eight are
                // placed and the figure rises as in level 0.
                if (m_listRabbitBody[7].GetComponent<BoxCollider2D>().enabled)
                {
                    StartCoroutine(MovePlane(m_listplane[m_click]));
                }
                else
                {
                    m_duringAnimation = true;
                    m_isUp = true;
                    m_whiterabbit.transform.position = new Vector2(100, 100);
                    iTween.MoveTo(m_rabbit, iTween.Hash("y", -2.7f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
                    yield return new WaitForSeconds(0.5f);
                    PassY();
                }
                yield break;
            }
        }
        // A wrong slot is not scored: the drop count is undone, the piece returns to m_vec with
        // its collider back on, and input resumes.
        m_click--;
        gameobj.transform.position = m_vec;
        gameobj.GetComponent<BoxCollider2D>().enabled = true;
        m_obj = null;
        m_duringAnimation = false;
    }
    void InitAllfont() { }
    /// <summary>
    /// Destroys everything BuildSectionUI and UploadRabbit created, resets the per-build drag state
    /// and rebuilds; the figure pair destroyed follows the current m_rbcolor, which BuildSectionUI
    /// then sets again.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(m_back);
        Destroy(m_drawing);
        DesstroyList(m_listplane);
        if (m_rbcolor)
        {
            Destroy(m_rabbit1);
            Destroy(m_whiterabbit1);
        }
        else
        {
            Destroy(m_rabbit);
            Destroy(m_whiterabbit);
        }
        Destroy(m_plane);
        Destroy(m_back1);
        DesstroyList(m_listRabbitBody);
        DesstroyList(m_listWRabbitBody);
        m_listRabbitVec2.Clear();
        m_isUp = false;
        m_click = 0;
        m_enter = false;
        m_enter1 = null;
        m_isPass = false;
        m_vec = new Vector2(3.852f, 0.188f);
        BuildSectionUI();
        ChangeiOSConfirmButton(false);
    }
    /// <summary>
    /// Destroys each entry and then empties the list, so the next build fills it from index 0.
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
    /// Calls within this class resolve to this method, which forwards to the base implementation.
    /// </summary>
    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }
    void StartAnimation()
    {
    }
    /// <summary>
    /// On success, the round counter advances before the progress ratio is computed; finishing the
    /// third round of six gives 3 / 6 = 0.5.
    /// </summary>
    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest += 1;
            float progress = ((float)m_currentTest / (float)m_maxTest);
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    /// <summary>
    /// Waits one second, then reports the test finished to the base class.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }
    /// <summary>
    /// Toggles the renderer seven times at 0.2 s steps, ending visible.
    /// </summary>
    IEnumerator StarFlash(GameObject obj)
    {
        obj.transform.GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSeconds(0.2f);
        obj.transform.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSeconds(0.2f);
        obj.transform.GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSeconds(0.2f);
        obj.transform.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSeconds(0.2f);
        obj.transform.GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSeconds(0.2f);
        obj.transform.GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSeconds(0.2f);
        obj.transform.GetComponent<SpriteRenderer>().enabled = true;

    }
    /// <summary>
    /// Marks the round failed and moves the left beacon to the player's current spot before Finish
    /// updates the player and status bar.
    /// </summary>
    void PassN()
    {
        m_duringAnimation = true;
        m_currentTestIsCorrect = false;
        p_beaconLeft.transform.position = p_player.transform.position;
        Finish();
    }

    void PassY()
    {
        m_duringAnimation = true;
        if (m_currentLevel == 0)
        {
            // The player is placed under the figure's x at y -3.4, and the figure is deactivated.
            p_player.transform.position = new Vector2(m_rabbit.transform.position.x, -3.4f);
            m_rabbit.SetActive(false);
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            m_duringAnimation = true;
            p_player.transform.position = new Vector2(m_rabbit.transform.position.x, -3.4f);
            m_rabbit.SetActive(false);
            m_currentTestIsCorrect = true;
            // Setting m_currentTest to m_maxTest - 1 makes Finish reach 6 / 6, so one completed
            // level-1 assembly fills the progress to 1.0.
            m_currentTest = m_maxTest - 1;
            Finish();
        }
    }
}
