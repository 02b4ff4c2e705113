/*
 * Runs a number comparison round in Unity. Each test shows a left and a right number with a circle
 * between them, plus three sign buttons (greater, less, equal) in random order, and the sign the
 * player picks flies into the circle. A check then walks the place values from the highest digit
 * down. It turns each pair of digits into stacks of rectangles, derives the true sign from the
 * stack heights, and stops at the first unequal digit or at the ones place. The steps chain
 * through iTween oncomplete callbacks: MouseDown, StartJudge, MoveNum, SetRect, SetSign, Judge,
 * then either ResetData back to MoveNum or ToFinish and Finish. They share the m_state place
 * value, the rectangle lists and the chosen sign, and everything built for a test hangs under
 * m_parent so NewTest can drop it with one Destroy and rebuild.
 */
using System.Collections.Generic;
using UnityEngine;

public class CTDNNumberComparisonManager : SectionManager
{
    #region variable
    /// <summary>
    /// Root of every object built for one test; destroying it in NewTest removes buttons, numbers,
    /// circle, signs and rectangle stacks together.
    /// </summary>
    private GameObject m_parent;
    /// <summary>
    /// Instances of the text prefab whose children named 1, 10, 100 and so on each show one digit
    /// of the left or right number.
    /// </summary>
    private GameObject m_LText;
    private GameObject m_RText;
    private GameObject m_quan;
    private GameObject m_moveLtext;
    private GameObject m_moveRtext;
    /// <summary>
    /// Blue sign computed from the rectangle stacks, compared by name with the chosen sign.
    /// </summary>
    private GameObject m_moveSign;
    /// <summary>
    /// The sign the player picked, detached from its button; its name (dayu, xiaoyu or dengyu) is
    /// the player's answer.
    /// </summary>
    private GameObject m_sign;
    /// <summary>
    /// Tablet only: the object currently highlighted by a touch, committed on the next up event.
    /// </summary>
    private GameObject m_iosClickObj;

    private int m_currentTest;
    /// <summary>
    /// Holds the last test's result, and also tells BuildSectionUI whether to reshuffle the button
    /// order; a redo sets it false so the same order is kept.
    /// </summary>
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set while a chosen sign is being animated and judged; MouseActions ignores all input until
    /// NewTest clears it.
    /// </summary>
    private bool m_duringAnimation;

    private int m_currentLevel;

    // for game logic
    private int m_maxTest = 7;
    /// <summary>
    /// Pregenerated pairs, one per test, indexed by m_currentTest.
    /// </summary>
    private int[] m_LNum;
    private int[] m_RNum;
    /// <summary>
    /// Rectangle stacks for the digit now compared; SetRect indexes them from 0, so they must be
    /// empty before each fill.
    /// </summary>
    private List<GameObject> m_LRecet = new List<GameObject>();
    private List<GameObject> m_RRecet = new List<GameObject>();
    /// <summary>
    /// Button order for the three slots, where 0 is greater, 1 is less and 2 is equal.
    /// </summary>
    private List<int> IntTemp = new List<int>();
    /// <summary>
    /// Place value of the digit being compared (1000, 100, 10 or 1), which is also the child name
    /// looked up in the text objects.
    /// </summary>
    private int m_state;
    private float m_rectSizeY;

    // prefabs
    private GameObject m_textPrefab;
    private GameObject m_quanPrefab;
    private GameObject m_buttonPrefab;
    private GameObject m_daYuPrefab;
    private GameObject m_xuYuPrefab;
    private GameObject m_dengYuPrefab;
    private GameObject m_rectPrefab;
    private GameObject m_BK;
    #endregion

    #region Functions inheriting from SectionManager
    // Use this for initialization
    void Start()
    {
        base.BuildCommonUI();                       // required, should not be moved
        // Prefabs must be loaded before InitGameVariables uses m_BK and before BuildSectionUI
        // instantiates them.
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }
	
	// Update is called once per frame
	void Update ()
    {

	}

    protected override void LoadAssetBundle()
    {
        Font chinesefont = ResourceManager.Instance.defaultChineseFont;

        m_BK = p_assetBundle.LoadAsset<GameObject>("Section7_BJ");
        m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Section7_text");
        // Walks the prefab's place children 1, 10, 100 and so on until a name is not found, giving
        // each digit and its nested text child the Chinese font and that font's material.
        for (int i=1; m_textPrefab.transform.Find(i.ToString());i*=10)
        {
            m_textPrefab.transform.Find(i.ToString()).GetComponent<TextMesh>().font = chinesefont;
            m_textPrefab.transform.Find(i.ToString()).GetComponent<MeshRenderer>().material = chinesefont.material;
            m_textPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = chinesefont;
            m_textPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = chinesefont.material;
        }
        m_quanPrefab = p_assetBundle.LoadAsset<GameObject>("Section7_quan");
        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section7_button");
        m_daYuPrefab = p_assetBundle.LoadAsset<GameObject>("Section7_dayu");
        m_xuYuPrefab = p_assetBundle.LoadAsset<GameObject>("Section7_xiaoyu");
        m_dengYuPrefab = p_assetBundle.LoadAsset<GameObject>("Section7_dengyu");
        m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section7_rect");

        // World height of one rectangle, measured once from its renderer bounds and used as the
        // stacking step.
        m_rectSizeY = m_rectPrefab.GetComponent<Renderer>().bounds.size.y;
    }

    protected override void InitGameVariables()
    {
        // required, should not be moved, otherwise the game will stuck
        m_currentLevel = GameController.Instance.currentLevel;

        m_LNum = new int[m_maxTest];
        m_RNum = new int[m_maxTest];
        for (int i = 0; i < m_maxTest; i ++)
        {
            // Level 0 pairs are always two digits and mostly differ in one place only.
            if (m_currentLevel == 0)
            {
                int tempA = Random.Range(10, 100);
                int tempB = Random.Range(10, 100);

                // Case 0 gives equal numbers. Case 1 shares a random tens digit and takes the ones
                // digits from the tens of tempA and tempB, so tempC 4, tempA 73 and tempB 28 give
                // 47 and 42. Case 2 shares the ones digit and varies the tens.
                switch (Random.Range(0, 3))
                {
                    case 0:
                        m_LNum[i] = tempA;
                        m_RNum[i] = tempA;
                        break;
                    case 1:
                        int tempC = Random.Range(1, 10);
                        m_LNum[i] = tempC * 10 + tempA / 10;
                        m_RNum[i] = tempC * 10 + tempB / 10;
                        break;
                    case 2:
                        tempC = Random.Range(1, 10);
                        m_LNum[i] = tempA / 10 * 10 + tempC;
                        m_RNum[i] = tempB / 10 * 10 + tempC;
                        break;
                    default:
                        m_LNum[i] = tempA;
                        m_RNum[i] = tempB;
                        break;
                }
            }
            else if (m_currentLevel == 1)
            {
                // Two independent numbers from 10 to 99, since Random.Range with ints excludes the
                // upper bound.
                m_LNum[i] = Random.Range(10, 100);
                m_RNum[i] = Random.Range(10, 100);
            }
            else if (m_currentLevel == 2)
            {
                // Same three patterns as level 0 but drawn from 1 to 99, so a zero ones digit such
                // as 40 or a single-digit number can appear.
                int tempA = Random.Range(1, 100);
                int tempB = Random.Range(1, 100);

                switch (Random.Range(0, 3))
                {
                    case 0:
                        m_LNum[i] = tempA;
                        m_RNum[i] = tempA;
                        break;
                    case 1:
                        int tempC = Random.Range(1, 10);
                        m_LNum[i] = tempC * 10 + tempA / 10;
                        m_RNum[i] = tempC * 10 + tempB / 10;
                        break;
                    case 2:
                        tempC = Random.Range(1, 10);
                        m_LNum[i] = tempA / 10 * 10 + tempC;
                        m_RNum[i] = tempB / 10 * 10 + tempC;
                        break;
                    default:
                        m_LNum[i] = tempA;
                        m_RNum[i] = tempB;
                        break;
                }
            }
            else
            {
                m_LNum[i] = Random.Range(10, 100);
                m_RNum[i] = Random.Range(10, 100);
            }

            // A pair equal to the one before is regenerated by repeating the same index; only
            // adjacent repeats are caught.
            if (i > 0)
                if (m_LNum[i] == m_LNum[i - 1] && m_RNum[i] == m_RNum[i - 1])
                    i--;
        }
        // True so that the first BuildSectionUI shuffles the buttons.
        m_currentTestIsCorrect = true;
		// Swaps the scene's Background sprite for this section's backdrop.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
    }

    protected override void BuildSectionUI()
    {
        m_parent = new GameObject("Parent");
        // Reshuffle only at start or after a correct answer; a redo keeps the previous IntTemp
        // order.
        if (m_currentTestIsCorrect)
        {
            IntTemp.Clear();
            // Draws 0 to 2 repeatedly, keeping only unseen values, until all three are in, which
            // yields a random order of the three signs.
            while (IntTemp.Count < 3)
            {
                // Random a num between 0-2
                // 0：“大于(>)”的按钮； 1：“小于(<)”的按钮； 2：“等于( = )的按钮。
                int temp_num = UnityEngine.Random.Range(0, 3);
                bool isexit = false;
                for (int i = 0; i < IntTemp.Count; i++)
                {
                    if (temp_num == IntTemp[i])
                    {
                        isexit = true;
                    }
                }
                if (!isexit)
                {
                    IntTemp.Add(temp_num);
                }
            }
        }
        for (int i=0;i<3;i++)
        {
            GameObject temp = Instantiate(m_buttonPrefab);
            // Slots at x -4.5, 0 and 4.5 along y -2.
            temp.transform.position = new Vector3(-4.5f + i * 4.5f, -2, 0);
            
            if (IntTemp[i] == 0)
            {
                GameObject sign = Instantiate(m_daYuPrefab);
                sign.name = "dayu";
                sign.transform.position = temp.transform.position;
                sign.transform.SetParent(temp.transform);
                // The button takes its sign's name so MouseDown can find the sign by sender.name
                // and remove the buttons by name.
                temp.name = sign.name;
            }
            else if (IntTemp[i] == 1)
            {
                GameObject sign = Instantiate(m_xuYuPrefab);
                sign.name = "xiaoyu";
                sign.transform.position = temp.transform.position;
                sign.transform.SetParent(temp.transform);
                temp.name = sign.name;
            }
            else
            {
                GameObject sign = Instantiate(m_dengYuPrefab);
                sign.name = "dengyu";
                sign.transform.position = temp.transform.position;
                sign.transform.SetParent(temp.transform);
                temp.name = sign.name;
            }
            temp.transform.SetParent(m_parent.transform);
            // Collider and OnMouseAction make the button send the events handled by MouseActions.
            temp.AddComponent<BoxCollider2D>();
            temp.AddComponent<OnMouseAction>();
        }
        m_LText = Instantiate(m_textPrefab);
        m_LText.transform.position = new Vector3(-3, 3.5f, 0);
        m_LText.transform.SetParent(m_parent.transform);
        // m_length steps through 1, 10, 100 and names the child for that place, and digit = number
        // % (m_length * 10) / m_length, so 57 puts 7 in child 1 and 5 in child 10. The thousands
        // place, whose name has four characters, gets a trailing comma.
        int m_length = 1;
        for (int i = 0; i < m_LNum[m_currentTest].ToString().Length; i ++)
        {
            if (i == 0)
            {
                m_length = 1;
            }
            else
            {
                m_length *= 10;
            }
            m_LText.transform.Find(m_length.ToString()).gameObject.SetActive(true);
            m_LText.transform.Find(m_length.ToString()).GetComponent<TextMesh>().text = (m_LNum[m_currentTest] % (m_length * 10) / m_length).ToString() + (m_length.ToString().Length % 4 == 0 ? "," : string.Empty);
        }
        m_RText = Instantiate(m_textPrefab);
        // The right number is placed by the length of the larger value, x = length * 0.5 - 0.5,
        // giving 0.5 for two digits and 1.0 for three.
        string temp_String = m_RNum[m_currentTest] > m_LNum[m_currentTest] ? m_RNum[m_currentTest].ToString() : m_LNum[m_currentTest].ToString();
        m_RText.transform.position = new Vector3(temp_String.Length * 0.5f - 0.5f, 3.5f, 0);
        m_RText.transform.SetParent(m_parent.transform);
        // Same digit fill as the left number; m_length is reset when i is 0.
        for (int i = 0; i < m_RNum[m_currentTest].ToString().Length; i++)
        {
            if (i == 0)
            {
                m_length = 1;
            }
            else
            {
                m_length *= 10;
            }
            m_RText.transform.Find(m_length.ToString()).gameObject.SetActive(true);
            m_RText.transform.Find(m_length.ToString()).GetComponent<TextMesh>().text = (m_RNum[m_currentTest] % (m_length * 10) / m_length).ToString() + (m_length.ToString().Length % 4 == 0 ? "," : string.Empty);
        }
        m_quan = Instantiate(m_quanPrefab);
        // The circle between the numbers, where the chosen sign lands.
        m_quan.transform.position = new Vector3(0, 3.5f, 0);
        m_quan.transform.parent = m_parent.transform;

        // note: should call this right before the [p_player] was used at the end of all BuildSectionUI()
        p_player.transform.localScale = new Vector3(1f, 1f, 1f);
        p_player.transform.position = new Vector3(-9f, -3.8f, 0f);
        p_player.SetActive(false);
		// Reset to true after use so the next NewTest reshuffles unless RedoCurrentTest clears it
		// again.
		m_currentTestIsCorrect = true;

        // change the position of the confirm button for different aspect
        if (ResourceManager.Instance.isTablet)
        {
            ChangeiOSConfirmButton(false);
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Input is dropped entirely while a pick is animating.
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
        // Status bar buttons are handled by the base class and must not reach the sign logic.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // On tablets a touch highlights on down and commits on up, so sliding off cancels; the
        // confirm button is left out.
        if (ResourceManager.Instance.isTablet)
        {
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "down")
                {
                    if (m_iosClickObj)
                    {
                        MouseExit(m_iosClickObj);
                    }

                    m_iosClickObj = sender;
                    MouseEnter(sender);
                }
                if (eventString == "exit" && m_iosClickObj == sender)
                {
                    MouseExit(m_iosClickObj);
                    m_iosClickObj = null;
                }
                // Commits the remembered object, not necessarily the sender of the up event.
                if (eventString == "up" && m_iosClickObj != null)
                {
                    MouseDown(m_iosClickObj);
                    m_iosClickObj = null;
                }
            }
        }
        else
        {
            // With a mouse, hover toggles the highlight and a press commits at once.
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }
            if (eventString == "exit")
            {
                MouseExit(sender);
            }
            if (eventString == "down")
            {
                MouseDown(sender);
            }
        }
    }

    private void MouseDown(GameObject sender)
    {
		m_duringAnimation = true;
        // The sign child shares the button's name; detaching it first keeps it alive when the
        // buttons are destroyed.
        m_sign = sender.transform.Find(sender.name).gameObject;
        m_sign.transform.parent = null;

        Destroy(m_parent.transform.Find("dayu").gameObject);
        Destroy(m_parent.transform.Find("xiaoyu").gameObject);
        Destroy(m_parent.transform.Find("dengyu").gameObject);

        // Reparenting comes after the three lookups, so each name under m_parent matched only a
        // button, and it puts the sign under m_parent so NewTest removes it.
        m_sign.transform.SetParent(m_parent.transform);

        // Flies the sign to the circle at (0, 3.5) in 0.75 s, after which StartJudge receives the
        // sign as its argument.
        iTween.MoveTo(m_sign, iTween.Hash("x", 0f, "y", 3.5f, "easeType", "linear", "time", 0.75f, "oncomplete", "StartJudge", "onCompleteTarget", this.gameObject, "oncompleteparams", m_sign));
    }

    private void MouseEnter(GameObject sender)
    {
        // Toggles the button's enter child, its highlight.
        sender.transform.Find("enter").gameObject.SetActive(true);
    }

    private void MouseExit(GameObject sender)
    {
        sender.transform.Find("enter").gameObject.SetActive(false);
    }

    protected override void NewTest()
    {
        // Tears down the whole test hierarchy and rebuilds from m_currentTest, which Finish only
        // advances after a correct answer.
        Destroy(m_parent);
        BuildSectionUI();
		m_duringAnimation = false;
    }

    private void RedoCurrentTest()
    {
		// False keeps the current button order in the rebuild.
		m_currentTestIsCorrect = false;
		NewTest();
    }

    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    private void Finish()
    {
        // The player character hidden in BuildSectionUI is shown for the result.
        p_player.SetActive(true);
        if (m_currentTestIsCorrect)
        {
            m_currentTest += 1;
            // Progress is tests passed over m_maxTest, so after the third correct test it is 3 /
            // 7, about 0.43.
            float progress = (float)m_currentTest / (float)m_maxTest;
            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnFailure();
            base.UpdateStatusBarOnFailure();
        }
        
    }
    #endregion

    #region Function Related to Game Logic
    /// <summary>
    /// Fills both numbers up to the length of the larger one, so a shorter number shows leading
    /// zeros, as in 45 against 7 showing 07. m_state ends at the highest place, 10 for two digits,
    /// where the comparison starts.
    /// </summary>
    private void StartJudge(GameObject T)
    {
        // 得到最大的数
        string temp_String = m_RNum[m_currentTest] > m_LNum[m_currentTest] ? m_RNum[m_currentTest].ToString() : m_LNum[m_currentTest].ToString();
        int m_length = 0;
        for (int i = 0; i < temp_String.Length; i++)
        {
            if (i == 0)
            {
                m_length = 1;
            }
            else
            {
                m_length *= 10;
            }
            m_RText.transform.Find(m_length.ToString()).gameObject.SetActive(true);
            m_RText.transform.Find(m_length.ToString()).GetComponent<TextMesh>().text = (m_RNum[m_currentTest] % (m_length * 10) / m_length).ToString() + (m_length.ToString().Length % 4 == 0 ? "," : string.Empty);
            m_LText.transform.Find(m_length.ToString()).gameObject.SetActive(true);
            m_LText.transform.Find(m_length.ToString()).GetComponent<TextMesh>().text = (m_LNum[m_currentTest] % (m_length * 10) / m_length).ToString() + (m_length.ToString().Length % 4 == 0 ? "," : string.Empty);
        }
        m_state = m_length;
        MoveNum(T);
    }

    /// <summary>
    /// Handles one place: points both index markers at the m_state digit, copies each digit, colors
    /// the current digit blue and the previous higher one black again, and slides the copies to
    /// (-2, -1) and (2, -1).
    /// </summary>
    private void MoveNum(GameObject T)
    {
        m_LText.transform.Find("index").gameObject.SetActive(true);
        // A digit with a trailing comma is wider, so the marker shifts 0.15 to the left.
        float X = m_LText.transform.Find(m_state.ToString()).position.x + (m_LText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().text.Length > 1 ? -0.15f : 0);
        float Y = m_LText.transform.Find("index").transform.position.y;
        m_LText.transform.Find("index").transform.position = new Vector3(X, Y, 0);
        m_RText.transform.Find("index").gameObject.SetActive(true);
        X = m_RText.transform.Find(m_state.ToString()).position.x + (m_RText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().text.Length > 1 ? -0.15f : 0);
        Y = m_RText.transform.Find("index").transform.position.y;
        m_RText.transform.Find("index").transform.position = new Vector3(X, Y, 0);
        m_moveLtext = Instantiate(m_LText.transform.Find(m_state.ToString()).gameObject);
        m_moveLtext.transform.position = m_LText.transform.Find(m_state.ToString()).position;
        if (m_LText.transform.Find((m_state * 10).ToString()))
        {
            m_LText.transform.Find((m_state * 10).ToString()).GetComponent<TextMesh>().color = Color.black;
            m_LText.transform.Find((m_state * 10).ToString()).Find("text").GetComponent<TextMesh>().color = Color.black;
        }
        m_LText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().color = Color.blue;
        m_LText.transform.Find(m_state.ToString()).Find("text").GetComponent<TextMesh>().color = Color.blue;
        // The copy keeps only the digit itself; its nested text child is removed and a thousands
        // comma is cut off so SetRect can parse it.
        Destroy(m_moveLtext.transform.Find("text").gameObject);
        if (m_moveLtext.GetComponent<TextMesh>().text.Length > 1)
        {
            m_moveLtext.GetComponent<TextMesh>().text = m_moveLtext.GetComponent<TextMesh>().text.Split(',')[0];
        }
        m_moveRtext = Instantiate(m_RText.transform.Find(m_state.ToString()).gameObject);
        m_moveRtext.transform.position = m_RText.transform.Find(m_state.ToString()).position;
        if (m_RText.transform.Find((m_state * 10).ToString()))
        {
            m_RText.transform.Find((m_state * 10).ToString()).GetComponent<TextMesh>().color = Color.black;
            m_RText.transform.Find((m_state * 10).ToString()).Find("text").GetComponent<TextMesh>().color = Color.black;
        }
        m_RText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().color = Color.blue;
        m_RText.transform.Find(m_state.ToString()).Find("text").GetComponent<TextMesh>().color = Color.blue;
        Destroy(m_moveRtext.transform.Find("text").gameObject);
        if (m_moveRtext.GetComponent<TextMesh>().text.Length > 1)
        {
            m_moveRtext.GetComponent<TextMesh>().text = m_moveRtext.GetComponent<TextMesh>().text.Split(',')[0];
        }
        iTween.MoveTo(m_moveLtext, iTween.Hash("x", -2, "y", -1f, "easeType", "linear", "time", 0.75f));
        iTween.MoveTo(m_moveRtext, iTween.Hash("x", 2, "y", -1f, "easeType", "linear", "time", 0.75f));
        // This tween on the manager has no target position and works as a one-second timer that
        // calls SetRect with the chosen sign.
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 1f, "oncomplete", "SetRect", "onCompleteTarget", this.gameObject, "oncompleteparams", T));
    }
    private void SetRect(GameObject T)
    {
        // Builds one rectangle per unit of the digit, stacked around y -1 with y = -1 + (i - n/2 +
        // 1/2) * height, so n = 3 gives -1 - h, -1 and -1 + h; a zero digit gives no rectangles.
        for (int i = 0; i < int.Parse(m_moveLtext.GetComponent<TextMesh>().text); i++)
        {
            m_LRecet.Add(Instantiate(m_rectPrefab));
            m_LRecet[i].transform.position = new Vector3(m_moveLtext.transform.position.x, -1 + i * m_rectSizeY - int.Parse(m_moveLtext.GetComponent<TextMesh>().text) * m_rectSizeY / 2 + m_rectSizeY / 2, 0);
            m_LRecet[i].transform.SetParent(m_parent.transform);
        }
        for (int i = 0; i < int.Parse(m_moveRtext.GetComponent<TextMesh>().text); i++)
        {
            m_RRecet.Add(Instantiate(m_rectPrefab));
            m_RRecet[i].transform.position = new Vector3(m_moveRtext.transform.position.x, -1 + i * m_rectSizeY - int.Parse(m_moveRtext.GetComponent<TextMesh>().text) * m_rectSizeY / 2 + m_rectSizeY / 2, 0);
            m_RRecet[i].transform.SetParent(m_parent.transform);
        }
        // Fades the digit copies out while the stacks stand in for them, then SetSign runs after
        // 0.5 s.
        iTween.ColorTo(m_moveLtext, iTween.Hash("a", 0, "easeType", "linear", "time", 0.5f));
        iTween.ColorTo(m_moveRtext, iTween.Hash("a", 0, "easeType", "linear", "time", 0.5f));
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "SetSign", "onCompleteTarget", this.gameObject, "oncompleteparams", T));
    }
    private void SetSign(GameObject T)
    {
        float Y = m_moveLtext.transform.position.y;
        Destroy(m_moveLtext);
        Destroy(m_moveRtext);
        // The true sign for this place comes from the stack sizes, which equal the two digits.
        if (m_LRecet.Count > m_RRecet.Count)
        {
            m_moveSign = Instantiate(m_daYuPrefab);
            m_moveSign.name = "dayu";
        }
        else if (m_LRecet.Count < m_RRecet.Count)
        {
            m_moveSign = Instantiate(m_xuYuPrefab);
            m_moveSign.name = "xiaoyu";
        }
        else if (m_LRecet.Count == m_RRecet.Count)
        {
            m_moveSign = Instantiate(m_dengYuPrefab);
            m_moveSign.name = "dengyu";
        }
        // Placed between the stacks at the copies' height and tinted blue to tell it apart from
        // the chosen sign.
        m_moveSign.transform.position = new Vector3(0, Y, 0);
        m_moveSign.GetComponent<SpriteRenderer>().color = Color.blue;
        m_moveSign.transform.SetParent(m_parent.transform);
        iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "Judge", "onCompleteTarget", this.gameObject, "oncompleteparams", T));
    }
    private void Judge(GameObject T)
    {
        // With equal digits above the ones place, it steps down one place and slides the stacks
        // and sign 11 units left, then ResetData clears them and reruns MoveNum. Unequal digits,
        // or any result at the ones place, end the check with the current sign as the answer.
        if (m_moveSign.name == "dengyu" && m_state != 1)
        {
            m_state /= 10;
            iTween.MoveBy(m_moveSign, iTween.Hash("x", -11f, "easeType", "linear", "time", 1.1f));

            for (int i = 0; i < m_LRecet.Count; i++)
            {
                iTween.MoveBy(m_LRecet[i]
                    , iTween.Hash("x", -11f, "easeType", "linear", "time", 1.1f));
            }
            for (int i = 0; i < m_RRecet.Count; i++)
            {
                iTween.MoveBy(m_RRecet[i]
                    , iTween.Hash("x", -11f, "easeType", "linear", "time", 1.1f));
            }
            iTween.MoveTo(this.gameObject, iTween.Hash("time", 1.2f, "oncomplete", "ResetData", "onCompleteTarget", this.gameObject, "oncompleteparams", T));
        }
        else
        {
            // T is the chosen sign; the names match only when the player picked the true relation.
            if (m_moveSign.name == T.name)
            {
				m_currentTestIsCorrect = true;
            }
            else
            {
				m_currentTestIsCorrect = false;
            }
			
			for (int i = 0; i < m_LRecet.Count; i++)
			{
				Destroy(m_LRecet[i]);
			}
			for (int i = 0; i < m_RRecet.Count; i++)
			{
				Destroy(m_RRecet[i]);
			}
			m_LRecet.Clear();
			m_RRecet.Clear();
			// The blue sign lands on the chosen sign when right, or 1 unit below it when wrong.
			if (m_currentTestIsCorrect)
			{
				iTween.MoveTo(m_moveSign, 
					iTween.Hash("x", m_sign.transform.position.x,
					"y", m_sign.transform.position.y,
					"easeType", "linear",
					"time", 0.5f));
			}
			else
			{
				iTween.MoveTo(m_moveSign, 
					iTween.Hash("x", m_sign.transform.position.x,
					"y", m_sign.transform.position.y - 1,
					"easeType", "linear",
					"time", 0.5f));
			}
            // Timer that calls ToFinish once the 0.5 s move is done.
            iTween.MoveTo(this.gameObject, 
				iTween.Hash("time", 0.55f,
				"oncomplete", "ToFinish", 
				"onCompleteTarget", this.gameObject,
				"oncompleteparams", T));
        }
    }
	private void ToFinish()
	{
		// When right, the chosen sign turns dark green and the blue one goes. When wrong, the
		// chosen sign turns red and drops to y -4.5 while the blue sign takes its place in the
		// circle, then Finish runs.
		if (m_currentTestIsCorrect)
		{
			m_sign.GetComponent<SpriteRenderer>().color = new Color(0f,0.5f,0f,1f);
			Destroy(m_moveSign);
			Finish();
		}
		else
		{
			m_sign.GetComponent<SpriteRenderer>().color = Color.red;
			iTween.MoveTo(m_moveSign, 
					iTween.Hash("x", m_sign.transform.position.x,
					"y", m_sign.transform.position.y,
					"easeType", "linear",
					"time", 0.25f));
			iTween.MoveTo(m_sign, 
					iTween.Hash("y", -4.5f,
					"easeType", "linear",
					"time", 1.25f, 
					"oncomplete", "Finish",
					"onCompleteTarget", this.gameObject));
		}
	}
    /// <summary>
    /// Clearing both lists is required because SetRect indexes them from 0 for the next place.
    /// </summary>
    private void ResetData(GameObject T)
    {
        Destroy(m_moveSign);
        for (int i = 0; i < m_LRecet.Count; i++)
        {
            Destroy(m_LRecet[i]);
        }
        for (int i = 0; i < m_RRecet.Count; i++)
        {
            Destroy(m_RRecet[i]);
        }
        m_LRecet.Clear();
        m_RRecet.Clear();
        MoveNum(T);
    }
    /// <summary>
    /// Formats values of 1000 and up with a comma after the thousands, so 12345 gives 12,345;
    /// smaller values are returned plain.
    /// </summary>
    private string IntToString(int T)
    {
        if (T >= 1000)
        {
            return ((T / 1000)).ToString() + "," + (T % 1000 / 100).ToString() + (T % 100 / 10).ToString() + (T % 10).ToString();
        }
        return T.ToString();
    }
    /// <summary>
    /// Reverses the comma format, so 1,234 splits into 1 and 234 and gives 1 * 1000 + 234; strings
    /// of up to three characters parse directly.
    /// </summary>
    private int StringToInt(string T)
    {
        if (T.Length > 3)
        {
            string[] temp = T.Split(',');
            return int.Parse(temp[0]) * 1000 + int.Parse(temp[1]);
        }
        return int.Parse(T);
    }
    #endregion
}
