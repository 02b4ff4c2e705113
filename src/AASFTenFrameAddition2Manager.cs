/*
 * Runs one addition exercise on ten-frames. Each test shows two or three addends as partly filled
 * ten-frames, or as numerals from level 2 up, plus a grid of 20 bees. Clicking bee k keeps the
 * first k bees and starts MoveRect. MoveRect packs the filled cells into as few frames as
 * possible, flies each kept bee onto a cell, flashes any surplus bees or empty cells, and calls
 * Finish. m_Num is generated once in InitGameVariables and read per test through m_currentTest.
 * NewTest must rebuild under a fresh m_parent, because all per-test objects and lists are
 * discarded together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AASFTenFrameAddition2Manager : SectionManager
{
    private GameObject m_parent;
    /// <summary>
    /// Tablet flow only: the bee chosen by the last enter or down event, committed when the confirm
    /// button is pressed.
    /// </summary>
    private GameObject m_iosClickObj;
    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// True from MouseDown until NewTest finishes rebuilding, so MouseActions ignores all input
    /// while the bees are moving.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Bees in grid order, named "1" to "20". MouseDown trims this list to the chosen count, so
    /// afterwards m_bee.Count is the player's answer.
    /// </summary>
    private List<GameObject> m_bee = new List<GameObject> ();
    /// <summary>
    /// Holds every cell of every frame in order, so index i is cell (i % 10) + 1 of frame i / 10.
    /// </summary>
    private List<GameObject> m_rect = new List<GameObject> ();//画框
    /// <summary>
    /// Holds the "enter1" markers of the filled cells in frame order, so its count equals the sum
    /// of the current addends.
    /// </summary>
    private List<GameObject> m_clickRect = new List<GameObject> ();//点击画框
    /// <summary>
    /// Numeral labels used in place of frames when the level is above 1. They are indexed like
    /// m_hidRect.
    /// </summary>
    private List<GameObject> m_textTip = new List<GameObject> ();
    private List<GameObject> m_hidRect = new List<GameObject> ();
    private List<GameObject> m_signList = new List<GameObject> ();
    private List<GameObject> m_rectList = new List<GameObject> ();//沉底底板

    /// <summary>
    /// Number of tests in a run. InitGameVariables raises it to 8 for levels 0 and 2.
    /// </summary>
    private int m_maxTest = 7;
    private int m_currentLevel;

    /// <summary>
    /// One addend array per test: three addends or two. The sum of each array is at least 11.
    /// </summary>
    private int[][] m_Num;
    /// <summary>
    /// Direction flag for PalyBee: true counts m_time down and false counts it up.
    /// </summary>
    private bool m_isEnd = true;
    private bool m_paly = false;
    /// <summary>
    /// Animation phase that PalyBee bounces between 0 and 3.
    /// </summary>
    private float m_time = 2;
    private GameObject m_BK;
    private GameObject m_beePrefab;
    private GameObject m_rectPrefab;
    private GameObject m_addPrefab;

    //Start function
    private void Start ()
    {
        // Shared UI comes first, then assets, then the numbers. BuildSectionUI reads the prefabs
        // and m_Num, so it must run last.
        BuildCommonUI ();
        LoadAssetBundle ();
        InitGameVariables ();
        m_currentTest = 0;
        BuildSectionUI ();

    }

    //Update function
    private void Update ()
    {
        // PalyBee only runs while MoveRect has set m_paly and the base class isn't blocking.
        if (!p_blocked && m_paly) {
            PalyBee ();
        }
    }

    //loads AssetBundle
    protected override void LoadAssetBundle ()
    {
        
        Font m_chinese = ResourceManager.Instance.defaultChineseFont;
        m_BK = p_assetBundle.LoadAsset<GameObject> ("Section4_BG");
        m_beePrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_bee");
        m_rectPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_rect");
        m_addPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_add");
        // The "+" prefab is given the Chinese font and its material before any instance is made,
        // so every copy inherits them.
        m_addPrefab.GetComponent<TextMesh> ().font = m_chinese;
        m_addPrefab.GetComponent<MeshRenderer> ().material = m_chinese.material;
        //设置显示层级 保证蜜蜂在白框的上方
        for (int i = 1; i <= 10; i++) {
            // The prefab itself is edited here, so every frame instantiated later gets these
            // sorting orders.
            m_rectPrefab.transform.Find (i.ToString ()).Find ("enter1").GetComponent<SpriteRenderer> ().sortingOrder = 3;
            m_rectPrefab.transform.Find (i.ToString ()).Find ("error").GetComponent<SpriteRenderer> ().sortingOrder = 4;
        }
    }

    //initialize game variables
    protected override void InitGameVariables ()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        if (m_currentLevel == 0 || m_currentLevel == 2) {
            m_maxTest = 8;
        }
        // Jagged array: each row's length is chosen per test below.
        m_Num = new int[m_maxTest][];
        for (int i = 0; i < m_maxTest; i++) {
            int num = 2;
            if (m_currentLevel == 0 || m_currentLevel == 2) {
                // Even tests take three random addends: 6–9, then 1–4 and 1–4 (the upper bound of
                // Random.Range is exclusive). The following odd test keeps the first addend and
                // merges the other two, e.g. [7, 3, 2] becomes [7, 5]. The same sum is then asked
                // as two addends.
                if (i % 2 == 0) {
                    num = 3;
                    m_Num [i] = new int[num];
                    m_Num [i] [0] = Random.Range (6, 10);
                    m_Num [i] [1] = Random.Range (1, 5);
                    m_Num [i] [2] = Random.Range (1, 5);
                } else {
                    num = 2;
                    m_Num [i] = new int[num];
                    m_Num [i] [0] = m_Num [i - 1] [0];
                    m_Num [i] [1] = m_Num [i - 1] [1] + m_Num [i - 1] [2];
                }
            } else {
                num = 2;
                m_Num [i] = new int[num];
                // Other levels use two addends, 6–9 and 2–5, so accepted sums run from 11 to 14.
                m_Num [i] [0] = Random.Range (6, 10);
                m_Num [i] [1] = Random.Range (2, 6);
            }
            int temp = 0;
            for (int j = 0; j < m_Num[i].Length; j++) {
                temp += m_Num [i] [j];
            }
            // Rejects a row by redoing index i. It does this when the sum is under 11, so that
            // every total spills past one ten-frame. It also does this when the first two addends
            // repeat the previous test's, checked only from test 2 on. An odd row copies a row
            // that already passed, so its sum never fails.
            if (temp < 11 || (i > 1 && m_Num[i][0] == m_Num[i-1][0] && m_Num[i][1] == m_Num[i-1][1])) {
                i--;
            }
        }
        // Replaces the scene's Background sprite with the sprite from the bundle's background
        // asset.
        GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite;
    }

    //builds section UI
    protected override void BuildSectionUI ()
    {
        // Every object built below is parented here, so NewTest can remove the whole test with one
        // Destroy.
        m_parent = new GameObject ("Parent");
        m_paly = false;
        m_isEnd = true;
        m_time = 2;
        float scleNumber = 1;
        // Three frames are drawn at 75% scale so they fit across the screen.
        if (m_Num [m_currentTest].Length > 2) {
            scleNumber = 0.75f;
        }
        GameObject temp = null;
        GameObject sign = null;
        for (int i = 0; i < m_Num[m_currentTest].Length; i++) {
            temp = Instantiate (m_rectPrefab);
            temp.transform.SetParent (m_parent.transform);
            temp.transform.localScale = new Vector3 (scleNumber, scleNumber);
            sign = Instantiate (m_addPrefab);
            sign.GetComponent<SetSortingOrder> ().sortingOrder = 1;
            sign.transform.localScale = new Vector3 (scleNumber, scleNumber);
            sign.transform.SetParent (m_parent.transform);
            // Two addends put frames at x = -4 and 4, with signs at 0 and 8. Three addends put
            // frames at -5, 0 and 5, with signs at -2.5, 2.5 and 7.5. Each sign sits to the right
            // of its frame, so the last one is hidden after the loop.
            if (m_Num [m_currentTest].Length == 2) {
                temp.transform.position = new Vector3 (-4 + i * 8, 1.75f);
                sign.transform.position = new Vector3 (-4 + i * 8 + 4, 1.75f);
            } else if (m_Num [m_currentTest].Length == 3) {
                temp.transform.position = new Vector3 (-5 + i * 5, 1.75f);
                sign.transform.position = new Vector3 (-5 + i * 5 + 2.5f, 1.75f);
            } else {
                temp.transform.position = new Vector3 (-6 + i * 4, 1.75f);
                sign.transform.position = new Vector3 (-6 + i * 4 + 2, 1.75f);
            }
            for (int j = 1; j <= 10; j++) {
                m_rect.Add (temp.transform.Find (j.ToString ()).gameObject);
                // Only the first n cells of a frame show their marker, where n is that frame's
                // addend.
                if (j <= m_Num [m_currentTest] [i]) {
                    m_rect [m_rect.Count - 1].transform.Find ("enter1").gameObject.SetActive (true);
                    m_clickRect.Add (m_rect [m_rect.Count - 1].transform.Find ("enter1").gameObject);
                }
            }
            // From level 2 up, the frame is hidden and a numeral showing the addend is drawn at
            // its position. MoveRect swaps them back.
            if (m_currentLevel > 1) {
                m_textTip.Add (Instantiate (m_addPrefab));
                m_textTip [i].transform.position = temp.transform.position;
                m_textTip [i].transform.localScale = new Vector3 (scleNumber, scleNumber);
                m_textTip [i].transform.SetParent (m_parent.transform);
                m_textTip [i].GetComponent<TextMesh> ().text = m_Num [m_currentTest] [i].ToString ();
                temp.SetActive (false);
                m_hidRect.Add (temp);
            }
            m_rectList.Add (temp);
            m_signList.Add (sign);
        }
        // Hides the sign after the last frame, so "+" only appears between addends.
        sign.SetActive (false);

        for (int i = 0; i < 20; i++) {
            m_bee.Add (Instantiate (m_beePrefab));
            m_bee [i].name = (i + 1).ToString ();
            // Two rows of ten bees, 1.3 units apart. For example, index 13 is column 3, row 1: x =
            // -5.85 + 3.9 = -1.95, y = -4.1.
            m_bee [i].transform.position = new Vector3 (-5.85f + (i % 10) * 1.3f, -2.8f - (i / 10) * 1.3f);
            m_bee [i].transform.SetParent (m_parent.transform);
            // The collider matches the 1.3-unit grid spacing, so neighbouring bees' hit areas
            // touch without overlapping.
            m_bee [i].AddComponent<BoxCollider2D> ().size = new Vector2 (1.3f, 1.3f);
            m_bee [i].AddComponent<OnMouseAction> ();
        }
        if (ResourceManager.Instance.isTablet) {
            // On tablets the confirm button stays hidden until a bee has been chosen.
            ChangeiOSConfirmButton (false);
        }
        m_currentTestIsCorrect = true;
        p_player.transform.position = new Vector3 (-9f, -3.55f, 0f);
        p_player.GetComponent<SpriteRenderer> ().sortingOrder = 100;
    }

    //mouse actions
    protected override void MouseActions (GameObject sender, string eventString)
    {
        // Checked before the base call, so no input at all is processed while bees are moving.
        if (m_duringAnimation) {
            return;
        }
        base.MouseActions (sender, eventString);
        if (p_blocked) {
            return;
        }
        //Pressed redo 
        if (sender == p_redo && eventString == "down") {
            RedoCurrentTest ();
        }

		// Status-bar children are left to the base handler.
		if (sender.transform.parent == p_statusBar.transform) {return;}
		
		// Tablets have no hover: the first tap previews a bee's count and shows confirm, and the
		// confirm tap submits that bee.
		if (ResourceManager.Instance.isTablet) {
            if (sender != p_iOSConfirmButton) {
                //mouse enter or exit
                if (eventString == "enter" || eventString == "down") {
                    if (m_iosClickObj) {
                        MouseExit (m_iosClickObj);
                    }
                    MouseEnter (sender);
                    m_iosClickObj = sender;
                    ChangeiOSConfirmButton (true);
                }
            }

            if (sender == p_iOSConfirmButton && eventString == "down") {
                MouseDown (m_iosClickObj);
                m_iosClickObj = null;
                ChangeiOSConfirmButton (false);
            }
        } else {
            //mouse enter or exit
            if (eventString == "enter") {
                MouseEnter (sender);
            }
            if (eventString == "exit") {
                MouseExit (sender);
            }
            if (eventString == "down") {
                MouseDown (sender);
            }
        }
    }

    private void MouseEnter (GameObject sender)
    {
        // Relies on bees being named by their 1-based position. Hovering bee 12 lights the first
        // 12 bees across both rows.
        int num = int.Parse (sender.name);
        for (int i = 0; i < num; i++) {
            m_bee [i].transform.Find ("enter").gameObject.SetActive (true);
        }
    }

    private void MouseExit (GameObject sender)
    {
        for (int i = 0; i < m_bee.Count; i++) {
            m_bee [i].transform.Find ("enter").gameObject.SetActive (false);
        }
    }

    private void MouseDown (GameObject sender)
    {
        // Set at once so that further events are ignored until NewTest resets it.
        m_duringAnimation = true;
        int num = int.Parse (sender.name);
        // The first num bees lose their collider and input component and stay in the list. The
        // rest are destroyed and removed. The i-- keeps the index on the element that shifted into
        // the removed slot. With num = 12, bees 0–11 remain and m_bee.Count becomes 12.
        for (int i = 0; i < m_bee.Count; i++) {
            if (i < num) {
                Destroy (m_bee [i].GetComponent<BoxCollider2D> ());
                Destroy (m_bee [i].GetComponent<OnMouseAction> ());
                m_bee [i].transform.Find ("enter").gameObject.SetActive (false);
            } else {
                Destroy (m_bee [i]);
                m_bee.Remove (m_bee [i]);
                i--;
            }
        }
        StartCoroutine (MoveRect ());
    }

    //new test
    protected override void NewTest ()
    {

        // The lists still refer to the destroyed children, so they are cleared before
        // BuildSectionUI fills them again.
        Destroy (m_parent);
        m_bee.Clear ();
        m_rect.Clear ();
        m_clickRect.Clear ();
        m_textTip.Clear ();
        m_hidRect.Clear ();
        m_rectList.Clear ();
        m_signList.Clear ();
        BuildSectionUI ();
        // Reset only after the new layout exists, so input stays blocked during the rebuild.
        m_duringAnimation = false;
    }

    //redo current test
    private void RedoCurrentTest ()
    {
        if (ResourceManager.Instance.isTablet) {
            ChangeiOSConfirmButton (false);
        }
        m_currentTestIsCorrect = false;
        NewTest ();
    }

    //updates player on failure
    private void UpdatePlayerOnFailure ()
    {
        base.UpdatePlayerOnFailure ();
    }

    //finish
    private  void Finish ()
    {
        p_player.SetActive (true);
        if (m_currentTestIsCorrect) {
            m_currentTest ++;
            // Progress is the fraction of tests passed. For example, after the third pass of 8 the
            // bar gets 3 / 8 = 0.375.
            float statusNumber = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess ();
            UpdateStatusBarOnSuccess (statusNumber);
        } else {

            UpdatePlayerOnFailure ();
            UpdateStatusBarOnFailure ();  
        }
    }

    //添加蜜蜂特效
    private void PalyBee ()
    {
        if (m_paly) {
            if (m_isEnd) {
                // The phase moves at 10 units per second and reverses past 3 or below 0. The cast
                // truncates toward zero, so (int)m_time % 3 picks child "3" for 2, "2" for 1, and
                // "1" for 0 or 3. This cycles the three bee frames.
                m_time -= Time.deltaTime * 10;
            } else {
                m_time += Time.deltaTime * 10;
            }
            for (int i = 0; i < m_bee.Count; i++) {
                if ((int)m_time % 3 == 2) {
                    m_bee [i].transform.Find ("3").gameObject.SetActive (true);
                    m_bee [i].transform.Find ("2").gameObject.SetActive (false);
                    m_bee [i].transform.Find ("1").gameObject.SetActive (false);
                } else if ((int)m_time % 3 == 1) {
                    m_bee [i].transform.Find ("3").gameObject.SetActive (false);
                    m_bee [i].transform.Find ("2").gameObject.SetActive (true);
                    m_bee [i].transform.Find ("1").gameObject.SetActive (false);
                } else {
                    m_bee [i].transform.Find ("3").gameObject.SetActive (false);
                    m_bee [i].transform.Find ("2").gameObject.SetActive (false);
                    m_bee [i].transform.Find ("1").gameObject.SetActive (true);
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

    //使格子至底部
    IEnumerator MoveRect ()
    {
        // From level 2 up, the numerals are replaced by the real frames before the cells move.
        if (m_currentLevel > 1) {
            for (int i = 0; i < m_hidRect.Count; i++) {
                m_hidRect [i].gameObject.SetActive (true);
                m_textTip [i].SetActive (false);
            }
            yield return new WaitForSeconds (0.5f);
        }
        // Marker i moves to cell i of m_rect. This packs the filled cells into consecutive cells.
        // For [7, 3, 2], marker 7 (cell 1 of frame 1) goes to cell 8 of frame 0, and marker 10
        // (cell 1 of frame 2) goes to cell 1 of frame 1. The result is 10 + 2. The reparenting
        // keeps the marker under the target cell's frame when frames are later hidden. Its scale
        // is reset to 1 to match its new parent.
        for (int i = 0; i < m_clickRect.Count; i++) {
            m_clickRect [i].transform.SetParent (m_rect [i].transform);
            m_clickRect [i].transform.localScale = new Vector3 (1f, 1f, 1f);
            iTween.MoveTo (m_clickRect [i], iTween.Hash ("x", m_rect [i].transform.position.x,
                                                         "y", m_rect [i].transform.position.y,
                                                         "easeType", "linear",
                                                         "time", 1));

        }
        yield return new WaitForSeconds (1.1f);

        // Starts the wing animation in Update.
        m_paly = true;

        for (int i = 0; i < m_signList.Count; i++) {
            m_signList [i].gameObject.SetActive (false);
        }

        // Keeps as many frames as the packed total needs, restored to full scale. With the totals
        // of 11 to 17 that InitGameVariables produces, the middle branch applies: frames 0 and 1
        // move to x = -2.5 and 2.5.
        if (m_clickRect.Count <= 10) {
            for (int i = 0; i < m_rectList.Count; i++) {
                if (i == 0) {
                    iTween.ScaleTo (m_rectList [i], iTween.Hash ("x", 1f,
                                                                 "y", 1f,
                                                                 "easeType", "linear",
                                                                 "time", 0.5f));
                    iTween.MoveTo (m_rectList [i], iTween.Hash ("x", 0,
                                                                "easeType", "linear",
                                                                "time", 0.5f));
                        
                } else {
                    m_rectList [i].SetActive (false);
                }
            }
            yield return new WaitForSeconds (0.55f);
        } else if (m_clickRect.Count <= 20) {
            for (int i = 0; i < m_rectList.Count; i++) {
                if (i < 2) {
                    iTween.ScaleTo (m_rectList [i], iTween.Hash ("x", 1f,
                                                                 "y", 1f,
                                                                 "easeType", "linear",
                                                                 "time", 0.5f));
                    iTween.MoveTo (m_rectList [i], iTween.Hash ("x", -2.5f + i * 10 * 0.5f,
                                                                "easeType", "linear",
                                                                "time", 0.5f));
                } else {
                    m_rectList [i].SetActive (false);
                }
            }
            yield return new WaitForSeconds (0.55f);
        } else {
            for (int i = 0; i < m_rectList.Count; i++) {
                if (i < 3) {
                    iTween.ScaleTo (m_rectList [i], iTween.Hash ("x", 1f,
                                                                 "y", 1f,
                                                                 "easeType", "linear",
                                                                 "time", 0.5f));
                } else {
                    m_rectList [i].SetActive (false);
                }
            }
            yield return new WaitForSeconds (0.55f);
        }
        //过多蜜蜂处理
        if (m_bee.Count > 10 && m_clickRect.Count > 10) {
            for (int i = 0; i < 10; i++) {
                // Bee scale is 0.6 of the owning frame's scale, reached through cell then frame.
                // The wait of 0.55 s above lets the frames' 0.5 s scale tween finish first.
                iTween.ScaleTo (m_bee [i], iTween.Hash ("x", m_clickRect [i].transform.parent.parent.localScale.x * 0.6f,
                                                        "y", m_clickRect [i].transform.parent.parent.localScale.y * 0.6f,
                                                        "easeType", "linear",
                                                        "time", 1));

                iTween.MoveTo (m_bee [i], iTween.Hash ("x", m_clickRect [i].transform.position.x,
                                                       "y", m_clickRect [i].transform.position.y,
                                                       "easeType", "linear",
                                                       "time", 1));
            }
            yield return new WaitForSeconds (1.1f);
        }

        List<GameObject> error = new List<GameObject> ();
        // If there are at least as many bees as filled cells, surplus bees are the errors.
        // Otherwise, cells without a bee are.
        if (m_bee.Count >= m_clickRect.Count) {
            for (int i = 0; i < m_bee.Count; i++) {

                if (i < m_clickRect.Count) {
                    iTween.ScaleTo (m_bee [i], iTween.Hash ("x", m_clickRect [i].transform.parent.parent.localScale.x * 0.6f,
                                                            "y", m_clickRect [i].transform.parent.parent.localScale.y * 0.6f,
                                                            "easeType", "linear",
                                                            "time", 1));
                    iTween.MoveTo (m_bee [i], iTween.Hash ("x", m_clickRect [i].transform.position.x,
                                                           "y", m_clickRect [i].transform.position.y,
                                                           "easeType", "linear",
                                                           "time", 1));

                } else {
                    error.Add (m_bee [i]);
                }


            }

            yield return new WaitForSeconds (1.1f);	
            if (error.Count > 0) {
                m_currentTestIsCorrect = false;
                for (int j = 0; j < 3; j++) {
                    for (int i = 0; i < error.Count; i++) {
                        error [i].transform.Find ("error").gameObject.SetActive (true);
                    }
                    yield return new WaitForSeconds (0.1f);
                    for (int i = 0; i < error.Count; i++) {
                        error [i].transform.Find ("error").gameObject.SetActive (false);
                    }
                    yield return new WaitForSeconds (0.1f);
                }
                // The beacon is placed at the leftmost surplus bee.
                float tempX = error [0].transform.position.x;
                for (int i = 0; i < error.Count; i++) {
                    if (tempX > error [i].transform.position.x) {
                        tempX = error [i].transform.position.x;
                    }
                }
                p_beaconMiddle.transform.position = new Vector3 (tempX, 0f, 0f);
            } else {
                // Only an exact match of bees to filled cells marks the test correct.
                m_currentTestIsCorrect = true;
            }
        } else {
            for (int i = 0; i < m_clickRect.Count; i++) {
                if (i < m_bee.Count) {
                    iTween.ScaleTo (m_bee [i], iTween.Hash ("x", m_clickRect [i].transform.parent.parent.localScale.x * 0.6f,
                                                            "y", m_clickRect [i].transform.parent.parent.localScale.y * 0.6f,
                                                            "easeType", "linear",
                                                            "time", 1));
                    iTween.MoveTo (m_bee [i], iTween.Hash ("x", m_clickRect [i].transform.position.x,
                                                           "y", m_clickRect [i].transform.position.y,
                                                           "easeType", "linear",
                                                           "time", 1));

                } else {
                    error.Add (m_clickRect [i]);
                }


            }
            yield return new WaitForSeconds (1.1f);	
            if (error.Count > 0) {
                m_currentTestIsCorrect = false;
                for (int j = 0; j < 3; j++) {
                    for (int i = 0; i < error.Count; i++) {
                        // Here the errors are cell markers, so the flash uses each marker's parent
                        // cell's "error" sprite.
                        error [i].transform.parent.Find ("error").gameObject.SetActive (true);
                    }
                    yield return new WaitForSeconds (0.1f);
                    for (int i = 0; i < error.Count; i++) {
                        error [i].transform.parent.Find ("error").gameObject.SetActive (false);
                    }
                    yield return new WaitForSeconds (0.1f);
                }
                float tempX = error [0].transform.position.x;
                List<float> tempY = new List<float> ();
                List<GameObject> errorLiset = new List<GameObject> ();
                // Groups consecutive empty cells whose x differ by less than 1 into one column.
                // Later members are parented under the first, and tempY keeps the column's lowest
                // y. Each column then drops as one piece.
                for (int i = 0; i < error.Count; i++) {
                    if (tempX > error [i].transform.position.x) {
                        tempX = error [i].transform.position.x;
                    }
                    if (i > 0) {
                        if (Mathf.Abs (error [i].transform.position.x - error [i - 1].transform.position.x) < 1) {
                            error [i].transform.SetParent (errorLiset [errorLiset.Count - 1].transform);
                            error [i].transform.localScale = new Vector3 (1, 1, 1);
                            if (tempY [tempY.Count - 1] > error [i].transform.position.y) {
                                tempY [tempY.Count - 1] = error [i].transform.position.y;
                            }
                            continue;
                        }
                    }
                    errorLiset.Add (error [i]);
                    tempY.Add (error [i].transform.position.y);
                }
                for (int i = 0; i < errorLiset.Count; i++) {
                    // The move size is chosen so that the column's lowest marker ends with its
                    // centre at -5.1 plus half the height of m_clickRect[i]'s renderer. The height
                    // is read from the same index as the column.
                    iTween.MoveBy (errorLiset [i], iTween.Hash ("y",
                                                                -5.1f +
                                                                m_clickRect [i].GetComponent<Renderer> ().bounds.size.y / 2 - tempY [i],
                                                                "easeType", "linear",
                                                                "time", 1));
                }
                yield return new WaitForSeconds (1.1f);
                p_beaconMiddle.transform.position = new Vector3 (tempX, 0f, 0f);
            } else {
                m_currentTestIsCorrect = true;
            }
        }
        // Stops the wing animation before Finish reports the result.
        m_paly = false;
        Finish ();
    }


}
