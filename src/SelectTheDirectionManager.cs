/*
 * Runs a seven-round direction game. At start it loads prefabs from the section's asset bundle and
 * pre-rolls every round: three animal keys and an answer direction from 0 to 7, where each step
 * turns 45° clockwise from east. It then builds the current round's objects under one parent.
 * Level 0 places four buttons east, south, west and north of a home, and the player picks the one
 * holding the named animal. Other levels show four direction-labelled buttons and fly an arrow
 * from the chosen one toward the home. MouseActions starts an answer coroutine, m_duringAnimation
 * locks input until NewTest, and each coroutine ends in Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SelectTheDirectionManager : SectionManager
{
	/// <summary>
	/// Every per-round object is parented here, so NewTest can remove a whole round with one
	/// Destroy. The background clone and m_kuang are not under it and outlive rounds.
	/// </summary>
	GameObject m_parent;

	// Dynamically set in game
	GameObject m_moveObj;

	GameObject m_tips;
    GameObject m_rootTips;
    GameObject m_kuang;

	GameObject m_tipsButton;
	GameObject m_tipsButton1;
	/// <summary>
	/// On tablets the object touched by "down" is stored here and enlarged. It is activated only
	/// when an "up" arrives while it is still set, and an "exit" from that same object clears it
	/// first.
	/// </summary>
	GameObject m_iosClickObj;

	/// <summary>
	/// Index into m_Num, m_tipsNum and m_RootNum for the round being shown. Finish advances it only
	/// after a correct answer, so a wrong answer leaves it unchanged.
	/// </summary>
	int m_currentTest;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// Set by MouseDown and cleared only by NewTest. While it is true, MouseActions drops every
	/// event before the base class sees it.
	/// </summary>
	bool m_duringAnimation;
	/// <summary>
	/// Round count. It sizes the per-round arrays and is the divisor of the progress value in
	/// Finish.
	/// </summary>
	int m_maxTest = 7;
    int m_currentLevel;
    /// <summary>
    /// Answer direction per round as a code from 0 to 7, the same codes GetDirection turns into
    /// text.
    /// </summary>
    int[] m_Num;
    /// <summary>
    /// Four distinct choice directions per round for levels above 0, always drawn from the answer's
    /// own half (0–3 or 4–7).
    /// </summary>
    int[][] m_tipsNum;
    /// <summary>
    /// Three different animal keys per round: [0] is the home, [1] the animal to place, and [2] the
    /// remaining one, which level 0 shows on the wrong buttons.
    /// </summary>
    string[][] m_RootNum;

	/// <summary>
	/// The round's choice buttons in creation order. SetSceneLv1/2 index it 0..3, so it must be
	/// empty before each build.
	/// </summary>
	List<GameObject> m_button = new List<GameObject>();

	void Start ()
	{
		// This function builds common UI
		BuildCommonUI();
        
		// Must run before InitGameVariables, which reads m_BK and m_BK_1 loaded here.
		LoadAssetBundle();

		InitGameVariables();

		// BuildSectionUI indexes the round data with this value, so it is set before building.
		m_currentTest = 0;

		BuildSectionUI();
	}
    enum BackgroundType { }
    BackgroundType m_backgorundType;

    GameObject m_BK;
    GameObject m_BK_1;

    void Update()
    {
    }

    GameObject m_buttonPrefab;
    GameObject m_tipsPrefab;

    GameObject m_tips2Prefab;
    GameObject m_button2Prefab;

    GameObject m_KuangPrefab;
	/// <summary>
	/// Loads the two backgrounds and five prefabs and assigns the default font to their text
	/// children. The font is set on the prefab, so each instance made later carries it.
	/// </summary>
	protected override void LoadAssetBundle()
	{
        // Load default font embed from ResourceManager
        Font defaultFont = ResourceManager.Instance.defaultChineseFont;
        m_BK = p_assetBundle.LoadAsset<GameObject>("Section_BG_0");
        m_BK_1 = p_assetBundle.LoadAsset<GameObject>("Section_BG_1");
		// Section prefab

        m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_button");
        SetFont(m_buttonPrefab.transform.Find("text"), defaultFont);

        m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_tips");
        // Set font for text
        SetFont(m_tipsPrefab.transform.Find("text1"), defaultFont);
        SetFont(m_tipsPrefab.transform.Find("text2"), defaultFont);
        SetFont(m_tipsPrefab.transform.Find("text3"), defaultFont);

        m_tips2Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_tips2");
        SetFont(m_tips2Prefab.transform.Find("text"), defaultFont);

        m_button2Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_button2");
        SetFont(m_button2Prefab.transform.Find("text"), defaultFont);

        m_KuangPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_kuang");
        SetFont(m_KuangPrefab.transform.Find("text"), defaultFont);
	}

    /// <summary>
    /// Sets both the font and the renderer material, because a TextMesh draws through its
    /// MeshRenderer's material, which has to be the font's own.
    /// </summary>
    void SetFont(Transform obj, Font font)
    {
        obj.GetComponent<TextMesh>().font = font;
        obj.GetComponent<MeshRenderer>().material = font.material;
    }

	// 初始化遊戲相關變數
	protected override void InitGameVariables ()
	{
        // reder backgorund
        m_currentLevel = GameController.Instance.currentLevel;
        // One slot per round, filled by the loop below.
        m_Num = new int[m_maxTest];

        m_RootNum = new string[m_maxTest][];
        m_tipsNum = new int[m_maxTest][];
        for (int i = 0; i < m_maxTest; i++)
        {
            m_RootNum[i] = new string[3];
            m_tipsNum[i] = new int[4];
            int n1, n2;
            // Integer Random.Range excludes its maximum, so both values lie in 1..3. Redrawing n2
            // until it differs gives two distinct animals.
            n1 = Random.Range(1, 4);
            n2 = Random.Range(1, 4);

            while (n1 == n2)
                n2 = Random.Range(1, 4);

            // n1 chooses the home and n2 the animal to place, and slot [2] gets the one left over.
            // For example, n1 = 2 and n2 = 3 give simian, bear, lion.
            switch (n1)
            {
                case 1:
                    m_RootNum[i][0] = "lion";
                    switch (n2)
                    {
                        case 2:
                            m_RootNum[i][1] = "simian";
                            m_RootNum[i][2] = "bear";
                            break;
                        case 3:
                            m_RootNum[i][1] = "bear";
                            m_RootNum[i][2] = "simian";
                            break;
                    }
                    break;
                case 2:
                    m_RootNum[i][0] = "simian";
                    switch (n2)
                    {
                        case 1:
                            m_RootNum[i][1] = "lion";
                            m_RootNum[i][2] = "bear";
                            break;
                        case 3:
                            m_RootNum[i][1] = "bear";
                            m_RootNum[i][2] = "lion";
                            break;
                    }
                    break;
                case 3:
                    m_RootNum[i][0] = "bear";
                    switch (n2)
                    {
                        case 1:
                            m_RootNum[i][1] = "lion";
                            m_RootNum[i][2] = "simian";
                            break;
                        case 2:
                            m_RootNum[i][1] = "simian";
                            m_RootNum[i][2] = "lion";
                            break;
                    }
                    break;
            }

            // Integer draw in 0..7. On level 0 the step below halves and doubles it, keeping only
            // even codes: 5 becomes 4 and 1 becomes 0.
            m_Num[i] = Random.Range(0, 8);

            // 透過 2 以下的除法與 2 以上的整除來做各個關卡的分類（先除在乘是因為隨機所以不列出來而已）
            if (m_currentLevel == 0)
            {
                // 0 1 -> 0 2 4 6
                m_Num[i] = (m_Num[i] / 2) * 2;
            }

            // Four draws from the answer's half. A duplicate steps j back so that slot is drawn
            // again, so each row ends as the four codes of that half in random order. For example,
            // m_Num 5 yields a shuffle of 4, 5, 6, 7, and the answer is always among the choices.
            for (int j = 0; j < 4; j++)
            {
                if (m_Num[i] < 4)
                    m_tipsNum[i][j] = Random.Range(0, 4);
                else
                    m_tipsNum[i][j] = Random.Range(4, 8);
                for (int k = 0; k < j; k++)
                {
                    if (m_tipsNum[i][k] == m_tipsNum[i][j])
                        j--;
                }
            }

            // If this round's direction equals the previous round's, i is stepped back. The whole
            // round, animals and choices included, is then rolled again, so neighbouring rounds
            // never share a direction.
            if (i > 0)
            {
                if (m_Num[i - 1] == m_Num[i])
                    i--;
            }
        }

        // Swaps the scene background sprite for the one from the bundle.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
        // This clone sits at y 5.6 and is not parented to m_parent, so NewTest never removes it.
        GameObject moveObj = GameObject.Instantiate(m_BK_1);
        moveObj.transform.position = new Vector3(0, 5.6f, 0);
    }

	/// <summary>
	/// Called from Start and from NewTest. A fresh parent is made each time because NewTest
	/// destroyed the previous one.
	/// </summary>
	protected override void BuildSectionUI ()
	{
		// Create parent game object
		m_parent = new GameObject("Parent");   

        if (m_currentLevel == 0)
        {
            SetSceneLv1();
        }

        else
        {
            SetSceneLv2();
        }

		// #############
		// Player setting
		// #############
		m_currentTestIsCorrect = true;
		// Shrinks the player and moves it to the lower left. The high sorting order draws it over
		// the round's sprites.
		p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
		p_player.transform.position = new Vector3(-9f, -4.7f, 0f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}

	/*************************************************************/
	/********************** User Action **************************/
	/*************************************************************/
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Checked before the base call, so no part of the input handling runs while an answer
		// animates.
		if (m_duringAnimation == true)
			return;

		base.MouseActions(sender, eventString);

		if (p_blocked == true)
			return;

		// 當event是發生在再來一局按鈕時
		if (sender == p_redo && eventString == "down" &&  m_duringAnimation == false)
		{
			// Rebuilds the current round with the same round data.
			RedoCurrentTest();
		}

		// 當event是發生在estatus bar時，不執行下列的事件管理
		if (sender.transform.parent == p_statusBar.transform)
			return;

		// ios event
		if (ResourceManager.Instance.isTablet) 
		{
			// Tablet flow: "down" enlarges the touched object, and "up" answers with the stored
			// object rather than the sender. A release after a down therefore still answers unless
			// that object's "exit" came first.
			if (eventString == "down") 
			{
				if (m_iosClickObj)
					MouseExit (m_iosClickObj);

				m_iosClickObj = sender;
				MouseEnter (m_iosClickObj);
			}
			if (eventString == "exit" && m_iosClickObj && sender == m_iosClickObj) 
			{
				MouseExit (m_iosClickObj);
				m_iosClickObj = null;
			}
			if (eventString == "up" && m_iosClickObj) 
			{
				MouseExit (m_iosClickObj);
				MouseDown (m_iosClickObj);
				m_iosClickObj = null;
			}
		}
			
		//　非ios event
		else 
		{
			// Desktop flow: hover enlarges and leaving restores. On "down", the scale is reset
			// before the answer starts.
			if (eventString == "enter") 
			{
				MouseEnter (sender);
			}
			if (eventString == "exit") 
			{
				MouseExit (sender);
			}
			if (eventString == "down") 
			{	
				MouseExit (sender);
				MouseDown (sender);
			}
		}
	}

	void MouseEnter(GameObject sender)
	{
		// Scales to 1.2 as hover feedback. MouseExit puts it back to 1.
		sender.transform.localScale = new Vector3 (1.2f, 1.2f);
	}
	void MouseExit(GameObject sender)
	{
		sender.transform.localScale = new Vector3 (1f, 1f);
	}
	void MouseDown(GameObject sender)
	{
		// Set before the coroutine starts, so events arriving before it finishes are ignored.
		m_duringAnimation = true;
        // 判斷是哪個章節

        if (m_currentLevel == 0)
        {
           StartCoroutine(Lv0MoveObj(sender));
        }

        else
        {
          StartCoroutine(Lv1MoveObj(sender));
        }
	}

	/// <summary>
	/// Destroy(m_parent) removes the objects but not the list entries. m_button is cleared so the
	/// rebuild starts indexing at 0 again, and input is reopened only after the new round exists.
	/// </summary>
	protected override void NewTest()
	{
		// Remove all children of parent
		Destroy(m_parent);
		m_button.Clear();

		// Build game object and test
		BuildSectionUI();

		m_duringAnimation = false;
	}

	// 再作一關
	void RedoCurrentTest()
	{
		if (ResourceManager.Instance.isTablet)
			this.ChangeiOSConfirmButton (false);

		m_currentTestIsCorrect = false;

		NewTest();
	}

	// 一局結束時的動作
	void Finish()
	{
        p_player.SetActive(true);

        // Progress is the share of rounds passed. For example, after the third correct round it is
        // 3 / 7 ≈ 0.43.
        if (m_currentTestIsCorrect)
        {
			m_currentTest++;
			float n_statusProgress = (float)m_currentTest / (float)m_maxTest;

			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess (n_statusProgress);
        }
        else
        {
			// A wrong answer keeps m_currentTest and hands over to OnTestFinished.
			OnTestFinished();
        }
	}

    /// <summary>
    /// Level-0 layout: a tips panel at the top, the home in the centre, and four hidden choices
    /// around it.
    /// </summary>
    void SetSceneLv1()
    {
        m_tips = Object.Instantiate(m_tipsPrefab);
        m_tips.transform.position = new Vector3(0,4);
        m_tips.transform.SetParent(m_parent.transform);
        // Children "1" and "3" show the animal to place, and "2" shows the home. Lv0MoveObj later
        // copies "1" as the flying icon.
        m_tips.transform.Find("1").Find(m_RootNum[m_currentTest][1]).gameObject.SetActive(true);
        m_tips.transform.Find("3").Find(m_RootNum[m_currentTest][1]).gameObject.SetActive(true);
        m_tips.transform.Find("2").Find(m_RootNum[m_currentTest][0]).gameObject.SetActive(true);

        m_rootTips = Object.Instantiate(m_buttonPrefab);
        m_rootTips.transform.SetParent(m_parent.transform);
        m_rootTips.transform.position = new Vector3(0,0);
        m_rootTips.transform.Find("w").gameObject.SetActive(false);
        m_rootTips.transform.Find("root").gameObject.SetActive(true);
        m_rootTips.transform.Find("root").Find(m_RootNum[m_currentTest][0]).gameObject.SetActive(true);

        // Same key-to-label mapping as SetRootName.
        switch (m_RootNum[m_currentTest][0])
        {
            case "lion":
                m_rootTips.transform.Find("text").GetComponent<TextMesh>().text = "狮子家";
                break;

            case "simian":
                m_rootTips.transform.Find("text").GetComponent<TextMesh>().text = "猴子家";
                break;

            case "bear":
                m_rootTips.transform.Find("text").GetComponent<TextMesh>().text = "熊猫家";
                break;
        }

        // Buttons are named "0", "2", "4", "6", the direction codes of the positions set below
        // (east, south, west, north). Lv0MoveObj can then compare a name with m_Num directly.
        for (int i = 0; i < 4; i++)
        {
            m_button.Add(Object.Instantiate(m_buttonPrefab));
            m_button[i].transform.SetParent(m_parent.transform);
            m_button[i].transform.Find("text").gameObject.SetActive(false);
            m_button[i].AddComponent(typeof(BoxCollider2D));
            (m_button[i].GetComponent(typeof(BoxCollider2D)) as BoxCollider2D).size = new Vector2(2.68f, 1.54f);
            m_button[i].AddComponent(typeof(OnMouseAction));
            m_button[i].name = (i * 2).ToString();
        }
        m_button[0].transform.position = new Vector3(4, 0);
        // Level-0 answers are even, so exactly one of the four checks matches. That button holds
        // animal [1] and sets the sentence in text2, while the other three hold animal [2]. For
        // example, m_Num 4 puts the target on the west button at (-4, 0).
        if (m_Num[m_currentTest] == 0)
        {
            m_tips.transform.Find("text2").GetComponent<TextMesh>().text = "家的正东方,";
            m_button[0].transform.Find("root").Find(m_RootNum[m_currentTest][1]).gameObject.SetActive(true);
        }
        else
            m_button[0].transform.Find("root").Find(m_RootNum[m_currentTest][2]).gameObject.SetActive(true);

        m_button[1].transform.position = new Vector3(0, -2.5f);
        if (m_Num[m_currentTest] == 2)
        {
            m_tips.transform.Find("text2").GetComponent<TextMesh>().text = "家的正南方,";
            m_button[1].transform.Find("root").Find(m_RootNum[m_currentTest][1]).gameObject.SetActive(true);
        }
        else
            m_button[1].transform.Find("root").Find(m_RootNum[m_currentTest][2]).gameObject.SetActive(true);

        m_button[2].transform.position = new Vector3(-4, 0);
        if (m_Num[m_currentTest] == 4)
        {
            m_tips.transform.Find("text2").GetComponent<TextMesh>().text = "家的正西方,";
            m_button[2].transform.Find("root").Find(m_RootNum[m_currentTest][1]).gameObject.SetActive(true);
        }
        else
            m_button[2].transform.Find("root").Find(m_RootNum[m_currentTest][2]).gameObject.SetActive(true);

        m_button[3].transform.position = new Vector3(0, 2.5f);
        if (m_Num[m_currentTest] == 6)
        {
            m_tips.transform.Find("text2").GetComponent<TextMesh>().text = "家的正北方,";
            m_button[3].transform.Find("root").Find(m_RootNum[m_currentTest][1]).gameObject.SetActive(true);
        }
        else
            m_button[3].transform.Find("root").Find(m_RootNum[m_currentTest][2]).gameObject.SetActive(true);
    }


	// 設置第一個章節第一關的動畫，並且等待小動畫結束
	IEnumerator Lv0MoveObj(GameObject sender)
	{
        // reder root
        sender.transform.Find("root").gameObject.SetActive(true);
        // Reveals what the picked button was hiding.
        sender.transform.Find("w").gameObject.SetActive(false);

        // Correctness is decided here, before any animation, by comparing the button name with the
        // answer code.
        if (sender.name == m_Num[m_currentTest].ToString())
            m_currentTestIsCorrect = true;
        else
            m_currentTestIsCorrect = false;

        // Works on a copy so the tips panel keeps its icon.
        m_moveObj = Object.Instantiate(m_tips.transform.Find("1").gameObject);
        m_moveObj.transform.position = m_tips.transform.Find("1").position;
        m_moveObj.transform.SetParent(m_parent.transform);

        yield return new WaitForSeconds(0.5f);

	    // Takes every button's collider away. The correct button is revealed even after a wrong
	    // pick, and the icon flies to 0.4 above it, growing to that button's root scale over 1 s.
	    for (int i = 0; i < m_button.Count; i++)
        {
            Destroy(m_button[i].GetComponent(typeof(BoxCollider2D)));
            if (m_Num[m_currentTest].ToString() == m_button[i].name)
            {
                m_button[i].transform.Find("w").gameObject.SetActive(false);
                m_button[i].transform.Find("root").gameObject.SetActive(true);
                iTween.MoveTo(m_moveObj, iTween.Hash("x", m_button[i].transform.position.x, "y", m_button[i].transform.position.y + 0.4f, "easeType", "linear", "time", 1));
                iTween.ScaleTo(m_moveObj, iTween.Hash("x", m_button[i].transform.Find("root").localScale.x, "y", m_button[i].transform.Find("root").localScale.y, "easeType", "linear", "time", 1));
            }
        }

        // Waits 1.1 s, slightly longer than the 1 s tween, so Finish runs after the icon has
        // landed.
        yield return new WaitForSeconds(1.1f);

        if (m_currentTestIsCorrect)
        {
            Finish();
        }else
        {
			// 答錯的時候按鈕會閃爍，當作答錯的意象
			// 統覽的話可以看看Finish函式
			UpdateStatusBarOnFailure ();

			// Three red/white cycles of 0.3 s each, then the button stays red for 1 s before
			// Finish.
			for (int i = 0; i < 3; i++)
			{
				sender.GetComponent<SpriteRenderer>().color = Color.red;
				sender.transform.Find("down").GetComponent<SpriteRenderer>().color = Color.red;
				yield return new WaitForSeconds(0.15f);
				sender.GetComponent<SpriteRenderer>().color = Color.white;
				sender.transform.Find("down").GetComponent<SpriteRenderer>().color = Color.white;
				yield return new WaitForSeconds(0.15f);
			}

			sender.GetComponent<SpriteRenderer>().color = Color.red;
			sender.transform.Find("down").GetComponent<SpriteRenderer>().color = Color.red;

			yield return new WaitForSeconds(1.0f);

			Finish();
		}
    }

    void SetSceneLv2()
    {
        // Created only once and kept outside m_parent, so later rounds reuse it.
        if (!m_kuang)
            m_kuang = Object.Instantiate(m_KuangPrefab);

        m_tips = Object.Instantiate(m_tips2Prefab);
        m_tips.transform.position = new Vector3(0, 4);
        m_tips.transform.SetParent(m_parent.transform);
        m_tips.transform.Find("1").Find(m_RootNum[m_currentTest][0]).gameObject.SetActive(true);
        m_tips.transform.Find("2").Find(m_RootNum[m_currentTest][1]).gameObject.SetActive(true);
        // The answer's direction text is written but the object stays hidden.
        m_tips.transform.Find("text").GetComponent<TextMesh>().text = GetDirection(m_Num[m_currentTest]);
        m_tips.transform.Find("text").gameObject.SetActive(false);

        for (int i = 0; i < 4; i++)
        {
            m_button.Add(Object.Instantiate(m_button2Prefab));
            // Places the buttons in a row at x = -3.6, -1.2, 1.2, 3.6 and y 2.6.
            m_button[i].transform.position = new Vector3(-3.6f + i * 2.4f, 2.6f);
            m_button[i].transform.SetParent(m_parent.transform);
            // The name carries the direction code, which Lv1MoveObj compares with the answer and
            // parses for the arrow angle.
            m_button[i].name = m_tipsNum[m_currentTest][i].ToString();
            // set text
            m_button[i].transform.Find("text").GetComponent<TextMesh>().text = GetDirection(m_tipsNum[m_currentTest][i]);
        }

        m_tipsButton = Object.Instantiate(m_buttonPrefab);
        m_tipsButton.transform.localScale = new Vector3(0.6f, 0.6f);
        m_tipsButton.transform.Find("w").gameObject.SetActive(false);
        m_tipsButton.transform.Find("root").gameObject.SetActive(true);
        m_tipsButton.transform.Find("root").Find(m_RootNum[m_currentTest][0]).gameObject.SetActive(true);
        m_tipsButton.transform.Find("text").GetComponent<TextMesh>().text = SetRootName(m_RootNum[m_currentTest][0]);
        // SetTipsPos returns the position in x, y and the line length in z. The line is stretched
        // to that length, with a height scale of 600 / 360 ≈ 1.67, and rotated by 360 − n·45. For
        // example, n = 3 gives 225°.
        Vector3 togo = SetTipsPos(m_Num[m_currentTest], 0);
        m_tipsButton.transform.position = new Vector3(togo.x, togo.y);
        m_tipsButton.transform.Find("line").localScale = new Vector3(togo.z, 600 / 360f);
        m_tipsButton.transform.Find("line").eulerAngles = new Vector3(0, 0, 360 - m_Num[m_currentTest] * 45);
        m_tipsButton.transform.Find("line").GetComponent<SpriteRenderer>().color = Color.black;
        m_tipsButton.transform.SetParent(m_parent.transform);

        // Second icon for the animal to place, at the point SetTipsPos(…, 1) puts in the answer
        // direction from the home.
        m_tipsButton1 = Object.Instantiate(m_buttonPrefab);
        m_tipsButton1.transform.localScale = new Vector3(0.6f, 0.6f);
        m_tipsButton1.transform.Find("w").gameObject.SetActive(false);
        m_tipsButton1.transform.Find("root").gameObject.SetActive(true);
        m_tipsButton1.transform.Find("root").Find(m_RootNum[m_currentTest][1]).gameObject.SetActive(true);
        m_tipsButton1.transform.Find("text").GetComponent<TextMesh>().text = SetRootName(m_RootNum[m_currentTest][1]);
        togo = SetTipsPos(m_Num[m_currentTest], 1);
        m_tipsButton1.transform.position = new Vector3(togo.x, togo.y);
        m_tipsButton1.transform.SetParent(m_parent.transform);
    }

    IEnumerator Lv1MoveObj(GameObject sender)
    {
        // Removing entry i shifts later entries down, and i-- keeps the next one from being
        // skipped. Afterwards m_button holds only the sender.
        for (int i = 0; i < m_button.Count; i++)
        {
            if (sender != m_button[i])
            {
                Destroy(m_button[i]);
                m_button.Remove(m_button[i]);
                i--;
            }
        }
        if (sender.name == m_Num[m_currentTest].ToString())
            m_currentTestIsCorrect = true;
        else
            m_currentTestIsCorrect = false;

		// The black line is switched on first, so the copy made from it is active as well.
		m_tipsButton.transform.Find("line").gameObject.SetActive(true);
        m_moveObj = Object.Instantiate(m_tipsButton.transform.Find("line").gameObject);
        m_moveObj.transform.SetParent(m_parent.transform);
        SpriteRenderer sr = m_moveObj.GetComponent<SpriteRenderer>();
        // One order higher, so the blue copy draws over the black original.
        sr.sortingOrder += 1;

        // Shortens the copy to 0.6 of the original length and sets its height scale to 1.
        m_moveObj.transform.localScale = new Vector3(m_moveObj.transform.localScale.x * 0.6f, 1);
        // The angle comes from the picked code, so a wrong pick points differently from the black
        // line.
        m_moveObj.transform.eulerAngles = new Vector3(0, 0, 360 - int.Parse(sender.name) * 45);
        m_moveObj.transform.position = sender.transform.position;
        m_moveObj.transform.GetComponent<SpriteRenderer>().color = Color.blue;
        float X = 0;
		float Y = 0;
		// Shifts the copy by half its bounds away from the side where its "dot" child lies. For
		// example, with the dot to the right, sender x 1.2 and width 2, the centre moves to 0.2.
		if (m_moveObj.transform.Find ("dot").position.x > sender.transform.position.x)
			X = sender.transform.position.x - m_moveObj.GetComponent<SpriteRenderer> ().bounds.size.x / 2f;
		else
			X = sender.transform.position.x + m_moveObj.GetComponent<SpriteRenderer> ().bounds.size.x / 2f;

		if (m_moveObj.transform.Find ("dot").position.y > sender.transform.position.y)
			Y = sender.transform.position.y - m_moveObj.GetComponent<SpriteRenderer> ().bounds.size.y / 2f;
		else
			Y = sender.transform.position.y + m_moveObj.GetComponent<SpriteRenderer> ().bounds.size.y / 2f;

        m_moveObj.transform.position = new Vector3(X, Y);
        yield return new WaitForSeconds(0.5f);

        // Slides the arrow to the home icon over 1 s, then waits the same time.
        iTween.MoveTo(m_moveObj, iTween.Hash("x", m_tipsButton.transform.position.x, "y", m_tipsButton.transform.position.y, "easeType", "linear", "time", 1));
        yield return new WaitForSeconds(1.0f);
        if (m_currentTestIsCorrect)
        {
            // Hides the button's sprite and slides it up to the tips panel in 0.5 s before
            // finishing.
            sender.GetComponent<SpriteRenderer>().enabled = false;
            iTween.MoveTo(sender, iTween.Hash("x", m_tips.transform.position.x, "y", m_tips.transform.position.y, "easeType", "linear", "time", 0.5));
            yield return new WaitForSeconds(0.5f);

            Finish();
        }
        else
        {
            // 答錯的時候箭頭會閃爍，當作答錯的意象
            // 統覽的話可以看看Finish函式
			UpdateStatusBarOnFailure ();

			// Three red/blue cycles of 0.3 s, then the arrow stays red for 1 s before Finish.
			for (int i = 0; i < 3; i++)
			{
				m_moveObj.GetComponent<SpriteRenderer>().color = Color.red;
				yield return new WaitForSeconds(0.15f);
				m_moveObj.GetComponent<SpriteRenderer>().color = Color.blue;
				yield return new WaitForSeconds(0.15f);
			}

			m_moveObj.GetComponent<SpriteRenderer>().color = Color.red;

			yield return new WaitForSeconds(1.0f);

			Finish();
        }
    }

    /// <summary>
    /// Codes start at east (0) and turn 45° clockwise per step: 2 south, 4 west, 6 north, with the
    /// odd codes giving the diagonals. Any other value yields "error".
    /// </summary>
    string GetDirection(int T)
    {
        string output = string.Empty;

        switch (T)
        {
            case 0:
                output = "东";
                break;

            case 1:
                output = "东南";
                break;

            case 2:
                output = "南";
                break;

            case 3:
                output = "西南";
                break;

            case 4:
                output = "西";
                break;

            case 5:
                output = "西北";
                break;

            case 6:
                output = "北";
                break;

            case 7:
                output = "东北";
                break;

            default:
                output = "error";
                break;
        }

        return output;
    }

    /// <summary>
    /// Maps an animal key to its home label, and any other key to "error". SetSceneLv2 uses it for
    /// both icon labels.
    /// </summary>
    string SetRootName(string T)
    {
        string output = string.Empty;

        switch (T)
        {
            case "lion":
                output = "狮子家";
                break;

            case "simian":
                output = "猴子家";
                break;

            case "bear":
                output = "熊猫家";
                break;

            default:
                output = "error";
                break;
        }

        return output;
    }

    /// <summary>
    /// Index 0 returns the home's position and index 1 the other animal's, so the second lies in
    /// direction T from the first. For example, T = 0 gives (-2.5, -1) and (1.7, -1), which is
    /// east. T and T + 4 swap the two points. z is the line length: 2.6 for north and south, 3.65
    /// otherwise. A code outside 0..7 returns the zero vector.
    /// </summary>
    Vector3 SetTipsPos(int T, int index)
    {
        Vector3 output = new Vector3();
        switch (T)
        {
            case 0:
                if (index == 0)
                    output = new Vector3(-2.5f, -1, 3.65f);
                else
                    output = new Vector3(1.7f, -1, 3.65f);
                break;
            case 1:
                if (index == 0)
                    output = new Vector3(-2.5f, 0.5f, 3.65f);
                else 
                    output = new Vector3(0.5f, -2.5f, 3.65f);
                break;
            case 2:
                if (index == 0)
                    output = new Vector3(0, 0.5f, 2.6f);
                else
                    output = new Vector3(0, -2.5f, 2.6f);
                break;
            case 3:
                if (index == 0)
                    output = new Vector3(0.5f, 0.5f, 3.65f);
                else
                    output = new Vector3(-2.5f, -2.5f, 3.65f);
                break;
            case 4:
                if (index == 0)
                    output = new Vector3(1.7f, -1, 3.65f);
                else
                    output = new Vector3(-2.5f, -1, 3.65f);
                break;
            case 5:
                if (index == 0)
                    output = new Vector3(0.5f, -2.5f, 3.65f);
                else
                    output = new Vector3(-2.5f, 0.5f, 3.65f);
                break;
            case 6:
                if (index == 0)
                    output = new Vector3(0, -2.5f, 2.6f);
                else
                    output = new Vector3(0, 0.5f, 2.6f);
                break;
            case 7:
                if (index == 0)
                    output = new Vector3(-2.5f, -2.5f, 3.65f);
                else
                    output = new Vector3(0.5f, 0.5f, 3.65f);
                break;
        }

        return output;
    }
}
