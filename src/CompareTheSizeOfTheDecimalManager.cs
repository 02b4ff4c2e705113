/*
 * Runs a decimal comparison exercise. For each of seven tests it shows two decimals, each built as
 * "0." plus a random integer, and three sign buttons whose order is shuffled per test. Choosing a
 * button hides the other two and starts Judge. Judge plots both values on a 0 to 1 number line,
 * works out the right sign from their x positions, and flies the chosen sign to the centre to
 * compare names. Finish reports success or failure through the base class. NewTest rebuilds the
 * per-test objects under m_parent, while the judge and number line persist and are reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CompareTheSizeOfTheDecimalManager : SectionManager
{
    GameObject                  m_parent;
    GameObject                  m_judge;
    GameObject                  m_line;

    /// <summary>
    /// On a tablet, this is the object that was pressed and is still waiting for release;
    /// MouseActions commits it on "up".
    /// </summary>
    GameObject                  m_iosClickObj;

    /// <summary>
    /// Indexes m_buttonPos and m_Num. Only Finish advances it, and only on a correct answer, so a
    /// wrong or redone test is rebuilt with the same numbers and button order.
    /// </summary>
    int                         m_currentTest;
    bool                        m_currentTestIsCorrect;
    /// <summary>
    /// Set when a button is chosen. MouseActions ignores every event while it is true, and only
    /// NewTest clears it.
    /// </summary>
    bool                        m_duringAnimation;
    int                         m_currentLevel;
    /// <summary>
    /// For each test, a permutation of 0, 1 and 2 giving which sign each of the three button slots
    /// holds: 0 is DaYu, 1 is DengYu and 2 is XiaoYu.
    /// </summary>
    int[][]                     m_buttonPos;
    /// <summary>
    /// For each test, the two integers shown after "0." on the left and right of the judge.
    /// </summary>
    int[][]                     m_Num;

    /// <summary>
    /// Holds the three buttons while a test waits for input. After MouseDown it holds the chosen
    /// button at index 0 and that button's sign child at index 1, and Judge relies on this layout.
    /// </summary>
    List<GameObject>            m_button = new List<GameObject>();
    int                         m_maxTest = 7;

    GameObject                  m_BK;
    GameObject                  m_BK_Up;
    GameObject                  m_buttonPrefab;
    GameObject                  m_judgePrefab;
    GameObject                  m_linePrefab;
    GameObject                  m_DaYuPrefab;
    GameObject                  m_XiaoYuPrefab;
    GameObject                  m_DengYuPrefab;

    /// <summary>
    /// The order matters: InitGameVariables uses m_BK from LoadAssetBundle, and BuildSectionUI
    /// reads m_buttonPos and m_Num for m_currentTest.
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

    }

    /// <summary>
    /// Loads the prefabs and points the TextMesh children of the judge and line prefabs at the
    /// default Chinese font and its material, so instances made later inherit them.
    /// </summary>
    protected override void LoadAssetBundle()
    {
        // Get the default Chinese font
        Font defaultFont = ResourceManager.Instance.defaultChineseFont;
        
        // LOADING FROM ASSETBUNDLE
        // Resources
        m_BK                            = p_assetBundle.LoadAsset<GameObject>("Section3_BK_0");
        m_BK_Up                         = p_assetBundle.LoadAsset<GameObject>("Section3_BK_1");
        m_buttonPrefab                  = p_assetBundle.LoadAsset<GameObject>("Section3_button");

        m_judgePrefab                   = p_assetBundle.LoadAsset<GameObject>("Section3_judge");
        m_judgePrefab.transform.Find("textL").GetComponent<TextMesh>().font = defaultFont;
        m_judgePrefab.transform.Find("textL").GetComponent<MeshRenderer>().material = defaultFont.material;
        m_judgePrefab.transform.Find("textR").GetComponent<TextMesh>().font = defaultFont;
        m_judgePrefab.transform.Find("textR").GetComponent<MeshRenderer>().material = defaultFont.material;

        m_linePrefab                    = p_assetBundle.LoadAsset<GameObject>("Section3_line");
        // Only child "0" of the line prefab is set up here. BuildSectionUI clones that tick for
        // the other hundred, so the font carries over to them.
        m_linePrefab.transform.Find("0").Find("text").GetComponent<TextMesh>().font = defaultFont;
        m_linePrefab.transform.Find("0").Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;

        m_DaYuPrefab                    = p_assetBundle.LoadAsset<GameObject>("Section3_DaYu");
        m_DengYuPrefab                  = p_assetBundle.LoadAsset<GameObject>("Section3_DengYu");
        m_XiaoYuPrefab                  = p_assetBundle.LoadAsset<GameObject>("Section3_XiaoYu");
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        m_Num = new int[m_maxTest][];
        m_buttonPos = new int[m_maxTest][];
        for (int i = 0; i < m_maxTest; i++)
        {
            m_buttonPos[i] = new int[3];
            // Fills the row with a random permutation. A draw that repeats an earlier slot
            // decrements j so the slot is drawn again, and because earlier slots are distinct, at
            // most one match is found per draw. For example, draws 2, 2, 0, 1 give [2, 0, 1].
            for (int j = 0; j < 3; j++)
            {
                m_buttonPos[i][j] = Random.Range(0, 3);
                for (int k = 0; k < j; k++)
                {
                    if (m_buttonPos[i][k] == m_buttonPos[i][j])
                        j--;
                }
            }
            m_Num[i] = new int[2];
            // Random.Range with ints excludes the upper bound. Level 0 therefore gives 1 to 9,
            // shown as 0.1 to 0.9, and other levels give 10 to 99, shown as 0.10 to 0.99.
            if (m_currentLevel == 0)
            {
                m_Num[i][0] = Random.Range(1, 10);
                m_Num[i][1] = Random.Range(1, 10);
            }
            else
            {
                m_Num[i][0] = Random.Range(10, 100);
                m_Num[i][1] = Random.Range(10, 100);
            }
        }

        // Swaps in the section background sprite and adds the top overlay at y 5.6. Neither is
        // under m_parent, so both survive NewTest.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
        GameObject tempCloud = Instantiate(m_BK_Up);
        tempCloud.transform.position = new Vector3(0, 5.6f, 0);
    }

    protected override void BuildSectionUI()
    {
        // Every per-test object hangs under this parent so NewTest can remove them all with one
        // Destroy. The judge and line are kept outside it and reused.
        m_parent = new GameObject("Parent");

        // Build the buttons
        GameObject move;
        for (int i = 0; i < 3; i++)
        {
            m_button.Add( Instantiate(m_buttonPrefab));
            // Slots sit at x -4, 0 and 4. Each gets a collider and OnMouseAction so MouseActions
            // receives its events, and each is named after its sign so Judge can compare names.
            m_button[i].transform.position = new Vector3(-4 + i * 4, 3.5f);
            m_button[i].transform.SetParent(m_parent.transform);
            m_button[i].AddComponent<BoxCollider2D>();
            m_button[i].AddComponent<OnMouseAction>();
            if (m_buttonPos[m_currentTest][i] == 0)
            {
                m_button[i].name = "DaYu";
                move = Instantiate(m_DaYuPrefab);
            }
            else if (m_buttonPos[m_currentTest][i] == 1)
            {
                m_button[i].name = "DengYu";
                move = Instantiate(m_DengYuPrefab);
            }
            else
            {
                m_button[i].name = "XiaoYu";
                move = Instantiate(m_XiaoYuPrefab);
            }
            // The sign child gets the same name as its button, which is how MouseDown finds it
            // with Find(sender.name).
            move.transform.SetParent(m_button[i].transform);
            move.transform.Find("enter").gameObject.SetActive(true);
            move.name = m_button[i].name;
            move.transform.localPosition = new Vector3(0, 0);
        }

        // Prepare the judge
        if (m_judge == null)
        {
            m_judge = Instantiate(m_judgePrefab);
            m_judge.transform.position = new Vector3(0, 0);
        }
        string getText;
        // The text is "0." followed by the integer, so 7 gives "0.7" and 45 gives "0.45". The
        // float.Parse round trip in Judge must reproduce one of the tick labels.
        getText = "0." + m_Num[m_currentTest][0].ToString();
        // Above level 0, a text of only three characters gets a trailing zero so it shows two
        // decimal places.
        if (m_currentLevel > 0 && getText.Length < 4)
        {
            getText = getText + "0";
        }
        m_judge.transform.Find("textL").GetComponent<TextMesh>().text = getText;
        m_judge.transform.Find("textL").localPosition = new Vector3(-2, m_judge.transform.Find("textL").localPosition.y);
        getText = "0." + m_Num[m_currentTest][1].ToString();
        if (m_currentLevel > 0 && getText.Length < 4)
        {
            getText = getText + "0";
        }
        m_judge.transform.Find("textR").GetComponent<TextMesh>().text = getText;
        m_judge.transform.Find("textR").localPosition = new Vector3(2, m_judge.transform.Find("textR").localPosition.y);

        // Prepare the line
        if (m_line == null)
        {
            // The line is created only once. Tick 0 is placed at x -7.5 and cloned for i from 1 to
            // 100 in steps of 0.15, so tick 100 lands at x 7.5. Each label is i / 100 as text; for
            // example, tick 45 reads "0.45" and tick 50 reads "0.5".
            m_line = Instantiate(m_linePrefab);
            m_line.transform.position = new Vector3(0, -2);
            for (int i = 0; i < 101; i++)
            {
                if (i == 0)
                {
                    m_line.transform.Find("0").GetComponent<SpriteRenderer>().sortingOrder = 2;
                    m_line.transform.Find("0").position = new Vector3(-7.5f, -2);
                }
                else
                {
                    move = Instantiate(m_line.transform.Find("0").gameObject);
                    move.transform.position = new Vector3(-7.5f + 0.15f * i, -2);
                    move.transform.SetParent(m_line.transform);
                    move.name = i.ToString();
                }
                m_line.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text = (i / 100f).ToString();
                // Only every tenth tick stays visible; Judge reactivates any other tick it needs.
                if (i % 10 != 0)
                {
                    m_line.transform.Find(i.ToString()).gameObject.SetActive(false);
                    m_line.transform.Find(i.ToString()).Find("text").gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // On later tests, this hides the ticks Judge revealed and turns the tens ticks from
            // black back to white, since Judge colours a matched tick black.
            for (int i = 0; i < 101; i++)
            {
                if (i % 10 != 0)
                {
                    m_line.transform.Find(i.ToString()).gameObject.SetActive(false);
                }
                else
                {
                    m_line.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = Color.white;
                }
            }
        }
        // The line stays hidden until a choice is made; MouseDown shows it.
        m_line.SetActive(false);

        m_currentTestIsCorrect = true;
        p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0.0f);
        p_player.transform.position = new Vector3(-9, -4.1f, 0);
        p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
    }

    void MouseDown(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(false);
        m_duringAnimation = true;
        // Removing entries while iterating is offset by i-- so no entry is skipped. The loop
        // leaves only sender in the list.
        for (int i = 0; i < m_button.Count; ++i)
        {
            if (m_button[i] == sender)
                continue;
            else
            {
                Destroy(m_button[i]);
                m_button.Remove(m_button[i]);
                i--;
            }
        }
        // Appending the sign child puts it at index 1, which is the entry Judge animates and
        // compares.
        m_button.Add(sender.transform.Find(sender.name).gameObject);
        m_line.SetActive(true);
        StartCoroutine(Judge());
    }

    void MouseEnter(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(true);
    }

    void MouseExit(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(false);
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // All input, including the status bar, is ignored while a choice is animating.
        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // A tablet has no hover. A press highlights the touched object and remembers it, an "exit"
        // from that object clears it, and the release commits whatever is still remembered. The
        // bool cast uses Unity's object test, so a destroyed object counts as absent.
        if (ResourceManager.Instance.isTablet)
        {
            if (eventString == "down")
            {
                if ((bool)m_iosClickObj)
                {
                    MouseExit(sender);
                }
                m_iosClickObj = sender;
                MouseEnter(sender);
            }

            if (eventString == "exit" && (bool)m_iosClickObj && sender == m_iosClickObj)
            {
                MouseExit(sender);
                m_iosClickObj = null;
            }

            if (eventString == "up" && (bool)m_iosClickObj)
            {
                MouseDown(m_iosClickObj);
                m_iosClickObj = null;
            }
        }
        else
        {
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }
            if (eventString == "exit")
            {
                MouseExit(sender);
            }
            // Mouse action when the mouse is pressed
            if (eventString == "down")
            {
                MouseDown(sender);
            }
        }
    }

    protected override void NewTest()
    {
        // Destroying m_parent removes the buttons, the cloned texts and the sign from the last
        // judgement. Clearing m_button drops their references before BuildSectionUI adds three new
        // buttons for m_currentTest.
        Destroy(m_parent);
        m_button.Clear();
        BuildSectionUI();
        m_duringAnimation = false;
    }

    void RedoCurrentTest()
    {
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }
        m_currentTestIsCorrect = false;
        NewTest();
    }

    void Finish()
    {
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // For example, after the third correct test percent is 3 / 7, about 0.43. The casts
            // avoid integer division, which would give 0.
            float percent = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percent);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
    }

    IEnumerator Judge()
    {
        // The judge texts are cloned so the originals stay in place. The clones go under m_parent,
        // so NewTest removes any that are left.
        GameObject MoveTextL = Instantiate(m_judge.transform.Find("textL").gameObject);
        MoveTextL.transform.position = m_judge.transform.Find("textL").transform.position;
        MoveTextL.transform.SetParent(m_parent.transform);
        GameObject MoveTextR = Instantiate(m_judge.transform.Find("textR").gameObject);
        MoveTextR.transform.position = m_judge.transform.Find("textR").transform.position;
        MoveTextR.transform.SetParent(m_parent.transform);

        // Each text is matched to a tick by parsing and reprinting it, so "0.50" becomes "0.5" and
        // matches tick 50's label. A matched tick is shown in black, and the text flies to 1.8
        // below it over one second while shrinking to 0.65.
        for (int i = 0; i < 101; i++)
        {
            // MoveL
            if (m_line.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text == float.Parse(MoveTextL.GetComponent<TextMesh>().text).ToString())
            {
                m_line.transform.Find(i.ToString()).gameObject.SetActive(true);
                m_line.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = Color.black;
                iTween.MoveTo(MoveTextL, iTween.Hash("x", m_line.transform.Find(i.ToString()).position.x, "y", m_line.transform.Find(i.ToString()).position.y - 1.8f,
                    "easeType", "linear", "time", 1f));
                iTween.ScaleTo( MoveTextL, iTween.Hash("x", 0.65f, "y", 0.65f, "easeType", "linear", "time", 1f));
            }
            // MoveR
            if (m_line.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text == float.Parse(MoveTextR.GetComponent<TextMesh>().text).ToString())
            {
                m_line.transform.Find(i.ToString()).gameObject.SetActive(true);
                m_line.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = Color.black;
                float Y = -1.8f;
                // Equal values share a tick, so the right text drops to 2.3 below it to avoid
                // covering the left one.
                if (MoveTextL.GetComponent<TextMesh>().text == MoveTextR.GetComponent<TextMesh>().text)
                {
                    Y = -2.3f;
                }
                iTween.MoveTo(MoveTextR, iTween.Hash("x", m_line.transform.Find(i.ToString()).position.x, "y", m_line.transform.Find(i.ToString()).position.y + Y,
                    "easeType", "linear", "time", 1f));
                iTween.ScaleTo(MoveTextR, iTween.Hash("x", 0.65f, "y", 0.65f, "easeType", "linear", "time", 1f));
            }
        }
        // Waiting 1.2 seconds lets the one-second tweens finish, so the positions compared below
        // are the tick positions.
        yield return new WaitForSeconds(1.2f);

        GameObject MoveSign;
        // Ticks rise from left to right, so comparing x positions compares the values. For
        // example, 0.3 and 0.45 land at x -3 and -0.75, so the left value is smaller and XiaoYu is
        // picked. Equal values share exactly the same tick x, which gives DengYu.
        if (MoveTextL.transform.position.x < MoveTextR.transform.position.x)
        {
            MoveSign = Instantiate(m_XiaoYuPrefab);
            MoveSign.name = "XiaoYu";
        }
        else if (MoveTextL.transform.position.x == MoveTextR.transform.position.x)
        {
            MoveSign = Instantiate(m_DengYuPrefab);
            MoveSign.name = "DengYu";
        }
        else
        {
            MoveSign = Instantiate(m_DaYuPrefab);
            // DaYu is flipped about y while it sits between the two texts on the line; RotateTo
            // brings it back to 0 as it returns to the judge.
            MoveSign.transform.eulerAngles = new Vector3(0, 180, 0);
            MoveSign.name = "DaYu";
        }
        MoveSign.transform.SetParent(m_parent.transform);
        // The sign is centred between the two texts at their height and shown at double size.
        if (MoveTextL.transform.position.x > MoveTextR.transform.position.x)
        {
            MoveSign.transform.position = new Vector3(MoveTextR.transform.position.x + (MoveTextL.transform.position.x - MoveTextR.transform.position.x) / 2, MoveTextL.transform.position.y);
        }
        else
        {
            MoveSign.transform.position = new Vector3(MoveTextL.transform.position.x + (MoveTextR.transform.position.x - MoveTextL.transform.position.x) / 2, MoveTextL.transform.position.y);
        }
        MoveSign.transform.localScale = new Vector3(2, 2, 1);
        yield return new WaitForSeconds(1f);

        // Everything returns to the judge: the texts go back to their original places at full
        // size, and the sign goes to the judge centre unrotated.
        iTween.MoveTo(MoveTextL, iTween.Hash("x", m_judge.transform.Find("textL").transform.position.x, "y", m_judge.transform.position.y, "easeType", "linear", "time", 1f));
        iTween.ScaleTo(MoveTextL, iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 1f));
        iTween.MoveTo(MoveTextR, iTween.Hash("x", m_judge.transform.Find("textR").transform.position.x, "y", m_judge.transform.position.y, "easeType", "linear", "time", 1f));
        iTween.ScaleTo(MoveTextR, iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 1f));
        iTween.MoveTo(MoveSign, iTween.Hash("x", m_judge.transform.position.x, "y", m_judge.transform.position.y, "easeType", "linear", "time", 1f));
        iTween.RotateTo(MoveSign, iTween.Hash("y", 0, "easeType", "linear", "time", 1f));
        iTween.ScaleTo(MoveSign, iTween.Hash("x", 1f, "y", 1f, "easeType", "linear", "time", 1f));
        yield return new WaitForSeconds(1f);

        Destroy(MoveTextL);
        Destroy(MoveTextR);

        // Index 1 is the chosen sign. It is detached from its button so that hiding the button at
        // index 0 leaves it visible, and it then flies to the judge centre where the computed sign
        // already sits.
        m_button[1].transform.SetParent(m_parent.transform);
        m_button[0].SetActive(false);

        iTween.MoveTo(m_button[1], iTween.Hash("x", m_judge.transform.position.x, "y", m_judge.transform.position.y, "easeType", "linear", "time", 1f));
        yield return new WaitForSeconds(1f);

        // The names match only when the chosen sign is the computed one, since both take their
        // names from the same three strings.
        if (m_button[1].name == MoveSign.name)
        {
            m_currentTestIsCorrect = true;
            Finish();
        }
        else
        {
            m_currentTestIsCorrect = false;
            yield return new WaitForSeconds(0.5f);

            // A wrong sign drops until its bottom edge rests at y -5, and the beacon is placed
            // half a unit inside its left edge before the failure is reported.
            iTween.MoveTo(m_button[1], iTween.Hash("y", -5 + m_button[1].GetComponent<Renderer>().bounds.size.y / 2,
                "easeType", "linear", "time", 1f));

            float X = m_button[1].transform.position.x - m_button[1].GetComponent<Renderer>().bounds.size.x / 2 + 0.5f;
            p_beaconMiddle.transform.position = new Vector3(X, 0, 0);
            yield return new WaitForSeconds(1f);
            Finish();
        }
    }
}
