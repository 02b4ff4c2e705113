/*
 * Runs a number-line exercise: each of seven generated tests has a starting number and two signed
 * moves, and the player places a snail on the tick where the result lands. Start loads and patches
 * the prefabs, generates every test in InitGameVariables, then BuildSectionUI lays out an
 * eleven-tick line centred on the start. The L and R buttons scroll that line through MoveLine in
 * blocks of eleven. Pressing a tick chains the coroutines Judge, MoveLaef and MoveLaef1, which
 * walk a leaf from the start through both moves, sliding in a fresh line whenever a target label
 * is off screen, and finally compare the snail's value with the sum. m_line, m_snail, m_leaf and
 * m_clickNum are shared by all of these, and m_duringAnimation blocks input while a coroutine is
 * using them.
 */
using UnityEngine;
using System.Collections;
using Vectrosity;

public class WhatIsANegativeNumberManager : SectionManager
{
	/// <summary>
	/// m_line is the visible eleven-tick line; m_moveLine exists only while a replacement line
	/// slides in, after which it becomes m_line and is set back to null. Everything built per test
	/// hangs under m_parent, so one Destroy clears it.
	/// </summary>
	private GameObject m_parent, m_tipsText, m_line, m_moveLine, m_buttonLR,m_snail,m_leaf;
    /// <summary>
    /// Tablet input state: m_iosClickObj holds an L or R button pressed but not yet released, and
    /// m_iosClickObj1 holds a tick chosen but not yet confirmed.
    /// </summary>
    private GameObject m_iosClickObj, m_iosClickObj1;
	private int m_maxTest = 7;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;

    private int m_currentLevel;
    /// <summary>
    /// One row per test: [0] is the start, [1] the first move and [2] the second move. All three
    /// are nonzero, and both start+[1] and the full sum stay within ±10 on level 0 or ±100 on other
    /// levels.
    /// </summary>
    private int[][] m_Num;

	/// <summary>
	/// The tick value the snail currently marks. Hovering sets it as well as clicking, and it keeps
	/// its value while the snail is hidden because its tick has scrolled away, so it is the answer
	/// MoveLaef1 checks.
	/// </summary>
	private int m_clickNum;

    //Prefab
    private GameObject m_BK,m_BK_Up;
    private GameObject m_linePrefab, m_tipsTextPrefab, m_leafPrefab,m_buttonLRPrefab,m_snailPrefab,m_judgeLinePrefab;
	/// <summary>
	/// Order matters: InitGameVariables reads m_BK, which LoadAssetBundle assigns, and
	/// BuildSectionUI reads m_Num and m_currentTest.
	/// </summary>
	private void Start ()
	{
        BuildCommonUI();
        LoadAssetBundle();

		InitGameVariables();

		m_currentTest = 0;
        BuildSectionUI();

    }

	private void Update ()
	{
	}

    /// <summary>
    /// The edits here change the loaded prefab assets themselves, so every later Instantiate of
    /// them in this class inherits the font, material and tick spacing.
    /// </summary>
    protected override void LoadAssetBundle()
    {
		Font font = ResourceManager.Instance.defaultChineseFont;

        //背景    
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section4_BK_0");
		m_BK_Up = p_assetBundle.LoadAsset<GameObject>("Section4_BK_1");

		//数列prefal
		m_linePrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_line");

		// Spaces the eleven ticks 1.455 apart starting at 0.7275, so tick 0 sits at local x 0.7275
		// and tick 10 at 15.2775. With the line root at x -8 and no scaling, the ticks span about
		// -7.27 to 7.28 in world space.
		for (int i = 0; i < 11; i++) {
			m_linePrefab.transform.Find (i.ToString ()).Find ("text").GetComponent<TextMesh> ().font = font;
			m_linePrefab.transform.Find (i.ToString ()).Find ("text").GetComponent<MeshRenderer> ().material = font.material;
			m_linePrefab.transform.Find (i.ToString ()).localPosition = new Vector3 (0.7275f + i * 1.455f, 0f, 0f);
		}

		//提示文字
		m_tipsTextPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_tipsText");
		// The tips-text children are named "1" to "5"; each gets the shared font and its material
		// so the text renders.
		for (int i = 1; i < 6; i++) {
			m_tipsTextPrefab.transform.Find (i.ToString ()).GetComponent<TextMesh> ().font = font;
			m_tipsTextPrefab.transform.Find (i.ToString ()).GetComponent<MeshRenderer> ().material = font.material;
		}

		m_leafPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_laef");

		//按钮左右切换
		m_buttonLRPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_LR");

		//蜗牛绿叶
		m_snailPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_snail");

		//判断output问题
		m_judgeLinePrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_judgeLine");
		m_judgeLinePrefab.transform.Find ("text").GetComponent<TextMesh> ().font = font;
		m_judgeLinePrefab.transform.Find ("text").GetComponent<MeshRenderer>().material = font.material;

    }

    protected override void InitGameVariables()
    {
        //level
        m_currentLevel = GameController.Instance.currentLevel;

        //初始化m_Num
        m_Num = new int[m_maxTest][];
		// Each value is drawn from 1 to 9 on level 0 or 1 to 49 on other levels, because
		// Random.Range with ints excludes the upper bound. It is then negated when a draw from
		// 0..9 is below 5, which is a one-in-two chance.
		for (int i = 0; i < m_maxTest; i++) {
			m_Num [i] = new int[3];

            //第一关 10以内
            if (m_currentLevel == 0)
            {
                m_Num[i][0] = Random.Range(1, 10);
                if (Random.Range(0, 10) < 5)
                {
                    m_Num[i][0] = -m_Num[i][0];
                }
                m_Num[i][1] = Random.Range(1, 10);
                if (Random.Range(0, 10) < 5)
                {
                    m_Num[i][1] = -m_Num[i][1];
                }

                // Only the first move is re-drawn and the start stays fixed. For example, start 7
                // and move 6 give 13 > 10, so new moves are drawn until the sum falls within
                // -10..10.
                while (m_Num[i][0] + m_Num[i][1] > 10 || m_Num[i][0] + m_Num[i][1] < -10)
                {
                    m_Num[i][1] = Random.Range(1, 10);
                    if (Random.Range(0, 10) < 5)
                    {
                        m_Num[i][1] = -m_Num[i][1];
                    }
                }

                m_Num[i][2] = Random.Range(1, 10);
				//结果
				int tmp=m_Num [i] [0] + m_Num [i] [1];
				if (Random.Range(0, 10) < 5)
				{
					m_Num[i][2] = -m_Num[i][2];
				}

				// The second move is bounded against the running total tmp, not the start, so the
				// final landing value also stays within -10..10.
				while (tmp + m_Num[i][2] > 10 || tmp + m_Num[i][2] < -10)
				{
					m_Num[i][2] = Random.Range(1, 10);
					if (Random.Range(0, 10) < 5)
					{
						m_Num[i][2] = -m_Num[i][2];
					}
				}
                Debug.Log(m_Num[i][2]);

            }
            else
            {
                //100以内
                m_Num[i][0] = Random.Range(1, 50);
                if (Random.Range(0, 10) < 5)
                {
                    m_Num[i][0] = -m_Num[i][0];
                }
                m_Num[i][1] = Random.Range(1,50);
                if (Random.Range(0, 10) < 5)
                {
                    m_Num[i][1] = -m_Num[i][1];
                }

                //总数是否超过100
                while (m_Num[i][0] + m_Num[i][1] > 100 || m_Num[i][0] + m_Num[i][1] < -100)
                {
                    m_Num[i][1] = Random.Range(1, 50);
                    if (Random.Range(0, 10) < 5)
                    {
                        m_Num[i][1] = -m_Num[i][1];
                    }
                }

                // Same scheme as level 0 with values up to 49 and a ±100 bound. Two values below
                // 50 sum to at most 98, so the first loop's condition never holds here. The second
                // loop can repeat, since tmp 98 plus 49 exceeds 100.
                m_Num[i][2] = Random.Range(1, 50);
				//结果
				int tmp=m_Num [i] [0] + m_Num [i] [1];
				if (Random.Range(0, 10) < 5)
				{
					m_Num[i][2] = -m_Num[i][2];
				}

				while (tmp + m_Num[i][2] > 100 || tmp + m_Num[i][2] < -100)
				{
					m_Num[i][2] = Random.Range(1, 50);
					if (Random.Range(0, 10) < 5)
					{
						m_Num[i][2] = -m_Num[i][2];
					}
				}
			}
        }

        //背景
        //底部背景图
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
        //顶部背景图
        GameObject m_BK_uaaaa = GameObject.Instantiate(m_BK_Up);
        // The top background copy is not placed under m_parent, so NewTest's rebuilds leave it in
        // place.
        m_BK_uaaaa.transform.position = new Vector3(0f, 5.6f, 0f);

    }

    protected override void BuildSectionUI()
    {
		// Builds the per-test objects under a fresh root so that NewTest can remove them all with
		// one Destroy.
		m_parent = new GameObject ("Parent");
		//数列初始化
		m_line=GameObject.Instantiate(m_linePrefab);
		m_line.transform.SetParent(m_parent.transform);
		m_line.transform.position=new Vector3(-8, -4.3f);

        for (int i = 0; i < 11; i++)
        {
            // Labels run from start-5 to start+5, so the start always lands on tick "5"; for
            // example, start -3 gives labels -8..2.
            m_line.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().text = (m_Num[m_currentTest][0] - 5 + i).ToString();

			// The condition holds only for i == 5, so the snail starts on the start tick and
			// m_clickNum starts equal to the start. The +0.67 x offset and y -3.6 form the snail's
			// resting spot beside a tick, used every time it is placed.
			if (m_Num [m_currentTest] [0] == m_Num [m_currentTest] [0] - 5 + i) {
				m_snail = GameObject.Instantiate (m_snailPrefab);
				m_snail.transform.position = new Vector3 (m_line.transform.Find (i.ToString ()).position.x+0.67f, -3.6f);
				// Parenting the snail to the tick makes it ride along when the line slides, and
				// means it is destroyed with the line unless it is detached first.
				m_snail.transform.SetParent (m_line.transform.Find (i.ToString ()));
				m_clickNum = m_Num [m_currentTest] [0];
			} 

        }

		//按钮左右切换
		m_buttonLR = GameObject.Instantiate (m_buttonLRPrefab);
		m_buttonLR.transform.position = new Vector3 (0f, -5.3f);
		m_buttonLR.transform.SetParent (m_parent.transform);

		//提示文字
		//初始化文字
		m_tipsText=GameObject.Instantiate(m_tipsTextPrefab);
		m_tipsText.transform.SetParent (m_parent.transform);
		m_tipsText.transform.position = new Vector3(0f,4.25f);
		// Child "2" shows the start, "3" the first move and "4" the second move. Each move is
		// written as a distance followed by its signed value in brackets, with a "+" added for
		// forward moves; for example, -4 gives 4cm(-4) after the backward wording.
		m_tipsText.transform.Find ("2").GetComponent<TextMesh> ().text = m_Num [m_currentTest] [0].ToString () + "开始";
		if (m_Num [m_currentTest] [1] > 0) {
			m_tipsText.transform.Find ("3").GetComponent<TextMesh> ().text = "向前走了" + m_Num [m_currentTest] [1].ToString () + "cm(+" + m_Num [m_currentTest] [1].ToString () + ")";
		} else {
			m_tipsText.transform.Find ("3").GetComponent<TextMesh> ().text = "向后走了" + (-m_Num [m_currentTest] [1]).ToString () + "cm(" + m_Num [m_currentTest] [1].ToString () + ")";
		}

		if (m_Num [m_currentTest] [2] > 0) {
			m_tipsText.transform.Find ("4").GetComponent<TextMesh> ().text = "又向前走了" + m_Num [m_currentTest] [2].ToString () + "cm(+" + m_Num [m_currentTest] [2].ToString () + ")";
		} else {
			m_tipsText.transform.Find ("4").GetComponent<TextMesh> ().text = "又向后走了" + (-m_Num [m_currentTest] [2]).ToString () + "cm(" + m_Num [m_currentTest] [2].ToString () + ")";
		}

		// Shifts child "4" right by 0.2 for every character "3" has beyond 11, and child "1" left
		// by 0.2 for every character "2" has beyond 3. For example, start -3 makes "2" four
		// characters long and moves "1" to x -4.6.
		m_tipsText.transform.Find ("4").localPosition = new Vector3 (0.6f + (m_tipsText.transform.Find ("3").GetComponent<TextMesh> ().text.Length - 11) * 0.2f, 0f);
		m_tipsText.transform.Find ("1").localPosition = new Vector3(-4.4f - (m_tipsText.transform.Find ("2").GetComponent<TextMesh> ().text.Length - 3) * 0.2f, 0f);

        // Every rebuild resets this to true; MoveLaef1 replaces it with the result of the
        // comparison.
        m_currentTestIsCorrect = true;
		// The player sprite is prepared here but stays hidden until Finish shows it.
		p_player.transform.localScale=new Vector3(0.6f,0.6f,0f);
		p_player.transform.position = new Vector3(-9, -3f, 0f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
		p_player.SetActive (false);
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // All input is dropped while a coroutine is moving lines or the leaf. This also holds
        // after judging: MoveLaef1 never clears the flag, and only NewTest and MoveLine do.
        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo)
        {
            if (eventString == "down" && !m_duringAnimation)
            {
                RedoCurrentTest();
            }
        }

        // Status-bar buttons are handled by the base call, so handling stops here.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        // Tablets have no hover, so L and R act on release: "down" highlights and remembers the
        // button, "exit" from it cancels, and "up" with a remembered button triggers it. Ticks use
        // two steps instead: touching or entering one moves the snail preview there and shows the
        // confirm button, and pressing the confirm button commits the remembered tick through
        // MouseDown.
        if (ResourceManager.Instance.isTablet)
        {
            if (sender.name == "L" || sender.name == "R")
            {
                if (eventString == "down")
                {
                    if (m_iosClickObj)
                    {
                        MouseExit(sender);
                    }
                    m_iosClickObj = sender;
                    MouseEnter(sender);
                }
                if (eventString == "exit" && m_iosClickObj && sender == m_iosClickObj)
                {
                    MouseExit(sender);
                    m_iosClickObj = null;
                }
                if (eventString == "up" && m_iosClickObj)
                {
                    MouseDown(m_iosClickObj);
                    m_iosClickObj = null;
                }
                // An L or R event while no tick is pending hides the confirm button.
                if (!m_iosClickObj1)
                {
                    ChangeiOSConfirmButton(false);
                }
            }
            else
            {
                if (sender != p_iOSConfirmButton)
                {
                    if (eventString == "down" || eventString == "enter")
                    {
                        m_iosClickObj1 = sender;
                        MouseEnter(m_iosClickObj1);
                        ChangeiOSConfirmButton(true);
                    }
                }
                if (eventString == "down" && sender == p_iOSConfirmButton)
                {
                    MouseDown(m_iosClickObj1);
                    ChangeiOSConfirmButton(false);
                    m_iosClickObj1 = null;
                }
            }
        }
        else
        {
            // On desktop, hovering previews the snail or highlights a button, and a press acts at
            // once.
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
		
		// L or R scroll the line through MoveLine; any other sender is treated as a tick. Both
		// branches hide the buttons and set m_duringAnimation, so no second action can start
		// mid-animation.
		if (sender.name == "L" || sender.name == "R") {
			MouseExit (sender);
			m_duringAnimation = true;
			m_buttonLR.SetActive (false);
			StartCoroutine (MoveLine(sender.name));

		} else {
			m_duringAnimation = true;
			m_snail.transform.SetParent (sender.transform);
			m_snail.transform.position = new Vector3 (sender.transform.position.x + 0.67f, -3.6f);
			// The answer is read from the tick's label text rather than its name, so it stays
			// correct after the line has been scrolled and relabelled.
			m_clickNum = int.Parse (sender.transform.Find ("text").GetComponent<TextMesh> ().text);
			m_buttonLR.SetActive (false);
			StartCoroutine (Judge());
		}

	}
		
	private void MouseEnter(GameObject sender)
	{
		// Hovering a tick moves the snail and updates m_clickNum without judging; a later press on
		// a different tick overwrites it.
		if (sender.name == "L" || sender.name == "R") {
			sender.transform.Find ("enter").gameObject.SetActive (true);
		} else {
			// A scroll may have hidden the snail when its tick was left behind, so it is shown
			// again here.
			m_snail.SetActive (true);
			m_snail.transform.SetParent (sender.transform);
			m_snail.transform.position = new Vector3 (sender.transform.position.x + 0.67f, -3.6f);
			m_clickNum = int.Parse (sender.transform.Find ("text").GetComponent<TextMesh> ().text);
		}

	}

	private void MouseExit(GameObject sender)
	{
		if (sender.name == "L" || sender.name == "R") {
			sender.transform.Find ("enter").gameObject.SetActive (false);
		}

	}

	protected override void NewTest()
	{
		// Removes everything under m_parent and rebuilds for m_currentTest. The next test appears
		// only if Finish has advanced the index; otherwise the same numbers are shown again.
		Destroy (m_parent);
        BuildSectionUI();
        m_duringAnimation = false;
    }

	private void RedoCurrentTest()
	{
		if (ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		// m_currentTest is left unchanged, so the same three numbers are rebuilt with the snail
		// back on the start tick.
		m_currentTestIsCorrect = false;
		NewTest();                    
	}

	private void Finish()
	{
		p_player.SetActive (true);
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// Progress is the share of tests passed; for example, after the third success it is
			// 3/7 ≈ 0.43.
			float percent = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (percent);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	private IEnumerator Judge()
	{
		// The leaf is created hidden and is shown only once the tick for the start has been found.
		m_leaf = GameObject.Instantiate (m_leafPrefab);
		m_leaf.transform.SetParent (m_parent.transform);
		m_leaf.SetActive (false);

		//闪烁
		m_tipsText.transform.Find ("2").GetComponent<TextMesh> ().color = Color.blue;
		bool isTrue = false;
		for (int i = 0; i < 11; i++) {
			// Finds the start by comparing label text, because the player may have scrolled the
			// line so the start is no longer on tick "5".
			if (m_line.transform.Find (i.ToString ()).Find ("text").GetComponent<TextMesh> ().text == m_Num [m_currentTest] [0].ToString ()) {
				isTrue = true;
				m_leaf.transform.position = new Vector3 (m_line.transform.Find (i.ToString ()).position.x, -3.6f);
				m_leaf.SetActive (true);
				m_leaf.transform.SetParent (m_line.transform.Find (i.ToString ()));
			}
		}
		//若需要移动
		if (!isTrue) {
			// In this branch isTrue has a reversed meaning: it stays true unless m_clickNum
			// appears on the new line. True then means the snail must be detached and hidden
			// before the old line is destroyed.
			isTrue = true;
			m_moveLine = GameObject.Instantiate (m_linePrefab);
			m_moveLine.transform.SetParent (m_parent.transform);
			for (int i = 0; i < 11; i++) {
				// The replacement line is centred on the start, so the leaf always lands on its
				// tick "5".
				m_moveLine.transform.Find (i.ToString()).Find("text").GetComponent<TextMesh>().text =
					(m_Num[m_currentTest][0]-5+i).ToString();
				if(m_clickNum==(m_Num[m_currentTest][0]-5+i))
				{
					isTrue=false;
					m_snail.SetActive(true);
					m_snail.transform.position=new Vector3(m_moveLine.transform.Find(i.ToString()).position.x+0.67f,-3.6f);
					m_snail.transform.SetParent(m_moveLine.transform.Find(i.ToString()));
				}
				if (m_moveLine.transform.Find (i.ToString()).Find("text").GetComponent<TextMesh>().text == m_Num[m_currentTest][0].ToString()) {
					m_leaf.transform.position = new Vector3 (m_moveLine.transform.Find (i.ToString ()).position.x, -3.6f);
					m_leaf.SetActive (true);
					m_leaf.transform.SetParent (m_moveLine.transform.Find (i.ToString ()));
				}

			}
			//线的方向
			if (m_Num [m_currentTest] [0] < int.Parse (m_line.transform.Find ("0").Find ("text").GetComponent<TextMesh> ().text)) {
				// If the start is below the leftmost visible label, the new line enters from the
				// left at x -24; otherwise it enters from the right at x 8. That is 16 units from
				// x -8, so its edge tick sits one 1.455 spacing from the visible line's edge tick.
				m_moveLine.transform.position = new Vector3 (-24, m_line.transform.position.y);
			} else {
				m_moveLine.transform.position = new Vector3 (8, m_line.transform.position.y);
			}

			// Parenting the old line to the moving one makes both slide as one strip, and the
			// tween ends with the new line at x -8, where the old one was.
			m_line.transform.SetParent (m_moveLine.transform);
			//移动
			iTween.MoveTo (m_moveLine, iTween.Hash ("x", -8f, "easeType", "linear", "time", 1f));
			// Waits 1.1 s, a little longer than the 1 s tween, before changing the moved objects.
			yield return new WaitForSeconds (1.1f);
			//删除多出的蜗牛
			if (isTrue) {
				m_snail.transform.SetParent (m_parent.transform);
				m_snail.SetActive (false);
			}

			// The old line is destroyed only after the snail has been taken off it; the leaf
			// already sits on the new line.
			Destroy (m_line);
			m_line = m_moveLine;
			m_moveLine = null;
		} else {
			yield return new WaitForSeconds (1f);
		}

		//还原文字颜色
		m_tipsText.transform.Find ("2").GetComponent<TextMesh> ().color = Color.black;
		yield return new WaitForSeconds (0.1f);

		// Starting MoveLaef as a new coroutine as Judge's last step means Judge, MoveLaef and
		// MoveLaef1 run one after another.
		StartCoroutine (MoveLaef ());
	}

	//leaf移动一次
	private IEnumerator MoveLaef()
	{
		// Animates the first move: the leaf goes from the start to first = start + move1 under a
		// JudgeLine arrow labelled with the signed move. For example, start 3 and move -5 give
		// first -2 and the label "-5".
		int first = m_Num [m_currentTest][0] + m_Num [m_currentTest][1];
		m_tipsText.transform.Find ("3").GetComponent<TextMesh> ().color = Color.blue;
		yield return new WaitForSeconds (0.1f);

		GameObject JudgeLine = GameObject.Instantiate (m_judgeLinePrefab);
		JudgeLine.transform.SetParent (m_parent.transform);
		// For a leftward move, both the shaft and the sign are turned 180° about z.
		if (m_Num [m_currentTest][0] > first) {
			JudgeLine.transform.Find ("line").eulerAngles = new Vector3 (0, 0, 180);
			JudgeLine.transform.Find ("sign").eulerAngles = new Vector3 (0, 0, 180);
		}
		//judgeLine起始点
		bool isTrue = false;
		// Judge has made sure the start is on m_line, so this loop finds the tick for the arrow's
		// root.
		for (int i = 0; i < 11; i++) {
			if (m_line.transform.Find (i.ToString ()).Find ("text").GetComponent<TextMesh> ().text == m_Num [m_currentTest] [0].ToString ()) {
				JudgeLine.transform.position = new Vector3 (m_line.transform.Find (i.ToString ()).position.x, -4.15f);
			}
		}
		for (int i = 0; i < 11; i++) {
			if (m_line.transform.Find (i.ToString ()).Find ("text").GetComponent<TextMesh> ().text == first.ToString ()) {
				JudgeLine.transform.Find ("R").position = new Vector3 (m_line.transform.Find (i.ToString ()).position.x, -4.15f);
				JudgeLine.transform.Find ("sign").position = new Vector3 (m_line.transform.Find (i.ToString ()).position.x,JudgeLine.transform.Find ("sign").position.y);
				// Stretches the shaft from the root to the end marker R by dividing R's local
				// distance by the sprite's current world width; for example, a 4-tick gap of 5.82
				// units with a 1-unit-wide shaft gives scale 5.82. This works only while the shaft
				// is at scale 1.
				float X = Mathf.Abs (JudgeLine.transform.Find ("R").localPosition.x) / JudgeLine.transform.Find ("line").GetComponent<SpriteRenderer> ().bounds.size.x;
				JudgeLine.transform.Find ("line").localScale = new Vector3 (X, 1, 1);
				JudgeLine.transform.Find ("text").GetComponent<TextMesh> ().text = (m_Num [m_currentTest] [1] >= 0 ? "+" : string.Empty) + m_Num [m_currentTest] [1].ToString ();
				// The label sits halfway along the arrow; "+" is added for non-negative moves,
				// since ToString writes only the minus sign.
				JudgeLine.transform.Find ("text").localPosition = new Vector3 (JudgeLine.transform.Find ("R").localPosition.x / 2f, JudgeLine.transform.Find ("text").localPosition.y);
				isTrue = true;

			}
		}

		//是否移动line
		//若需要移动
		if (!isTrue) {
			m_moveLine = GameObject.Instantiate (m_linePrefab);
			m_moveLine.transform.parent = m_parent.transform;
			for (int i = 0; i < 11; i++) {
				m_moveLine.transform.Find (i.ToString()).Find("text").GetComponent<TextMesh>().text =(first-5+i).ToString();
				// Here isTrue becomes true only when m_clickNum is on the incoming line, the
				// opposite of its meaning in Judge.
				if(m_clickNum==(first-5+i))
				{
					isTrue=true;
					m_snail.SetActive(true);
					m_snail.transform.position=new Vector3(m_moveLine.transform.Find(i.ToString()).position.x+0.67f,-3.6f);
					m_snail.transform.SetParent(m_moveLine.transform.Find(i.ToString()));
				}
			}
			//judgeLine
			if (m_Num [m_currentTest][0] > first) {
				// Going left, the new line enters at x -24 and R is its tick "10", the tick
				// nearest the visible line. Going right, it enters at x 8 and R is its tick "0".
				m_moveLine.transform.position = new Vector3 (-24, -4.32f);
				JudgeLine.transform.Find ("R").position = new Vector3 (m_moveLine.transform.Find ("10").position.x, -4.15f);
			} else {
				m_moveLine.transform.position = new Vector3 (8, -4.32f);
				JudgeLine.transform.Find ("R").position = new Vector3 (m_moveLine.transform.Find ("0").position.x, -4.15f);
			}

			//verticalLine以及text 确定位置及大小
			JudgeLine.transform.Find ("sign").position = new Vector3 (JudgeLine.transform.Find ("R").position.x,JudgeLine.transform.Find ("sign").position.y);
			float X = Mathf.Abs (JudgeLine.transform.Find ("R").localPosition.x) / JudgeLine.transform.Find ("line").GetComponent<SpriteRenderer> ().bounds.size.x;
			JudgeLine.transform.Find ("line").localScale = new Vector3 (X, 1, 1);
			JudgeLine.transform.Find ("text").GetComponent<TextMesh> ().text = (m_Num [m_currentTest][1] >= 0 ? "+" : string.Empty) + m_Num [m_currentTest][1].ToString ();
			JudgeLine.transform.Find ("text").localPosition = new Vector3 (JudgeLine.transform.Find ("R").localPosition.x / 2f, JudgeLine.transform.Find ("text").localPosition.y);

			iTween.MoveTo (m_leaf, iTween.Hash ("x", JudgeLine.transform.Find ("R").position.x, "easeType", "linear", "time", 1f));
			yield return new WaitForSeconds (1.1f);
			// Parenting the leaf and the old line to the incoming line lets one tween carry them
			// all. The arrow is hidden meanwhile because it hangs under m_parent and would not
			// move.
			m_leaf.transform.SetParent (m_moveLine.transform);
			m_line.transform.SetParent (m_moveLine.transform);
			JudgeLine.SetActive (false);

			//移动
			iTween.MoveTo (m_moveLine, iTween.Hash ("x", -8f, "easeType", "linear", "time", 1f));
			yield return new WaitForSeconds (1.1f);

			//删除多出的蜗牛
			if (!isTrue) {
				m_snail.transform.SetParent (m_parent.transform);
				m_snail.SetActive (false);
			}

			Destroy (m_line);
			m_line = m_moveLine;
			m_moveLine = null;

			//确定leaf落点位置
			isTrue = false;
			JudgeLine.SetActive (true);
			for (int i = 0; i < 11; i++) {
				if (m_line.transform.Find (i.ToString ()).Find ("text").GetComponent<TextMesh> ().text == m_Num [m_currentTest] [0].ToString ()) {
					JudgeLine.transform.position = new Vector3 (m_line.transform.Find (i.ToString ()).position.x, -4.15f);
					isTrue = true;
				} 
			}
			// If the start has scrolled out of view, the arrow's root is placed just past the
			// screen edge: at x 9 for a leftward move, where the start went off to the right, or
			// at -9 otherwise, so the shaft still runs in from that side.
			if (!isTrue) {
				if (m_Num [m_currentTest][0] > first) {
					JudgeLine.transform.position = new Vector3 (9f, -4.15f);
				} else {
					JudgeLine.transform.position = new Vector3 (-9, -4.15f);
				}
			}

			for (int i = 0; i < 11; i++) {
				if (m_line.transform.Find (i.ToString ()).Find ("text").GetComponent<TextMesh> ().text == first.ToString ()) {
					JudgeLine.transform.Find ("R").position = new Vector3 (m_line.transform.Find (i.ToString ()).position.x, -4.15f);
					JudgeLine.transform.Find ("sign").position = new Vector3 (m_line.transform.Find (i.ToString ()).position.x,JudgeLine.transform.Find ("sign").position.y);
					// The shaft is reset to scale 1 before bounds are measured again, because
					// bounds.size.x already includes the stretch applied for the edge tick.
					JudgeLine.transform.Find ("line").localScale = new Vector3 (1, 1, 1);
					X = Mathf.Abs (JudgeLine.transform.Find ("R").localPosition.x) / JudgeLine.transform.Find ("line").GetComponent<SpriteRenderer> ().bounds.size.x;
					JudgeLine.transform.Find ("line").localScale = new Vector3 (X, 1, 1);
					JudgeLine.transform.Find ("text").GetComponent<TextMesh> ().text = (m_Num [m_currentTest] [1] >= 0 ? "+" : string.Empty) + m_Num [m_currentTest] [1].ToString ();
					JudgeLine.transform.Find ("text").localPosition = new Vector3 (JudgeLine.transform.Find ("R").localPosition.x / 2f, JudgeLine.transform.Find ("text").localPosition.y);
					isTrue = true;
				}
			}

		}
			
		//移动
		iTween.MoveTo (m_leaf, iTween.Hash ("x", JudgeLine.transform.Find ("R").position.x, "easeType", "linear", "time", 1f));
		yield return new WaitForSeconds (1.1f);
		m_tipsText.transform.Find ("3").GetComponent<TextMesh> ().color = Color.black;
		Destroy (JudgeLine);
		StartCoroutine (MoveLaef1 ());
	}

	//leaf再次移动
	private IEnumerator MoveLaef1()
	{
		// Repeats MoveLaef for the second move, from second = start + move1 to first = the full
		// sum; here first names the end point. After the leaf lands, it locks the ticks and judges
		// m_clickNum against the sum.
		int first = m_Num [m_currentTest][0] + m_Num [m_currentTest][1]+m_Num [m_currentTest][2];
		int second = m_Num [m_currentTest][0] + m_Num [m_currentTest][1];
		m_tipsText.transform.Find ("4").GetComponent<TextMesh> ().color = Color.blue;
		yield return new WaitForSeconds (1f);

		GameObject JudgeLine = GameObject.Instantiate (m_judgeLinePrefab);
		JudgeLine.transform.SetParent (m_parent.transform);
		if (second > first) {
			JudgeLine.transform.Find ("line").eulerAngles = new Vector3 (0, 0, 180);
			JudgeLine.transform.Find ("sign").eulerAngles = new Vector3 (0, 0, 180);
		}
		//judgeLine起始点
		bool isTrue = false;
		for (int i = 0; i < 11; i++) {
			// MoveLaef left the leaf on second's tick of m_line, so this loop finds the arrow's
			// root.
			if (m_line.transform.Find (i.ToString ()).Find ("text").GetComponent<TextMesh> ().text == second.ToString ()) {
				JudgeLine.transform.position = new Vector3 (m_line.transform.Find (i.ToString ()).position.x, -4.15f);
			}
		}
		for (int i = 0; i < 11; i++) {
			if (m_line.transform.Find (i.ToString ()).Find ("text").GetComponent<TextMesh> ().text == first.ToString ()) {
				JudgeLine.transform.Find ("R").position = new Vector3 (m_line.transform.Find (i.ToString ()).position.x, -4.15f);
				JudgeLine.transform.Find ("sign").position = new Vector3 (m_line.transform.Find (i.ToString ()).position.x, JudgeLine.transform.Find ("sign").position.y);
				float X = Mathf.Abs (JudgeLine.transform.Find ("R").localPosition.x) / JudgeLine.transform.Find ("line").GetComponent<SpriteRenderer> ().bounds.size.x;
				JudgeLine.transform.Find ("line").localScale = new Vector3 (X, 1, 1);
				JudgeLine.transform.Find ("text").GetComponent<TextMesh> ().text = (m_Num [m_currentTest] [2] >= 0 ? "+" : string.Empty) + m_Num [m_currentTest] [2].ToString ();
				JudgeLine.transform.Find ("text").localPosition = new Vector3 (JudgeLine.transform.Find ("R").localPosition.x / 2f, JudgeLine.transform.Find ("text").localPosition.y);
				isTrue = true;

			}
		}

		//是否移动line
		//若需要移动
		if (!isTrue) {
			m_moveLine = GameObject.Instantiate (m_linePrefab);
			m_moveLine.transform.parent = m_parent.transform;
			for (int i = 0; i < 11; i++) {
				m_moveLine.transform.Find (i.ToString()).Find("text").GetComponent<TextMesh>().text =
					(first-5+i).ToString();
				if(m_clickNum==(first-5+i))
				{
					isTrue=true;
					m_snail.SetActive(true);
					m_snail.transform.position=new Vector3(m_moveLine.transform.Find(i.ToString()).position.x+0.67f,-3.6f);
					m_snail.transform.SetParent(m_moveLine.transform.Find(i.ToString()));
				}
			}
			//judgeLine
			if (second > first) {
				m_moveLine.transform.position = new Vector3 (-24, -4.32f);
				JudgeLine.transform.Find ("R").position = new Vector3 (m_moveLine.transform.Find ("10").position.x, -4.15f);
			} else {
				m_moveLine.transform.position = new Vector3 (8, -4.32f);
				JudgeLine.transform.Find ("R").position = new Vector3 (m_moveLine.transform.Find ("0").position.x, -4.15f);
			}

			//verticalLine以及text 确定位置及大小
			JudgeLine.transform.Find ("sign").position = new Vector3 (JudgeLine.transform.Find ("R").position.x, JudgeLine.transform.Find ("sign").position.y);
			float X = Mathf.Abs (JudgeLine.transform.Find ("R").localPosition.x) / JudgeLine.transform.Find ("line").GetComponent<SpriteRenderer> ().bounds.size.x;
			JudgeLine.transform.Find ("line").localScale = new Vector3 (X, 1, 1);
			JudgeLine.transform.Find ("text").GetComponent<TextMesh> ().text = (m_Num [m_currentTest][2] >= 0 ? "+" : string.Empty) + m_Num [m_currentTest][2].ToString ();
			JudgeLine.transform.Find ("text").localPosition = new Vector3 (JudgeLine.transform.Find ("R").localPosition.x / 2f, JudgeLine.transform.Find ("text").localPosition.y);

			iTween.MoveTo (m_leaf, iTween.Hash ("x", JudgeLine.transform.Find ("R").position.x, "easeType", "linear", "time", 1f));
			yield return new WaitForSeconds (1.1f);
			m_leaf.transform.SetParent (m_moveLine.transform);
			m_line.transform.SetParent (m_moveLine.transform);
			JudgeLine.SetActive (false);
			//移动
			iTween.MoveTo (m_moveLine, iTween.Hash ("x", -8f, "easeType", "linear", "time", 1f));
			yield return new WaitForSeconds (1.1f);
			//删除多出的蜗牛
			if (!isTrue) {
				m_snail.transform.SetParent (m_parent.transform);
				m_snail.SetActive (false);
			}

			Destroy (m_line);
			m_line = m_moveLine;
			m_moveLine = null;

			//确定leaf落点位置
			isTrue = false;
			JudgeLine.SetActive (true);
			for (int i = 0; i < 11; i++) {
				if (m_line.transform.Find (i.ToString ()).Find ("text").GetComponent<TextMesh> ().text == second.ToString ()) {
					JudgeLine.transform.position = new Vector3 (m_line.transform.Find (i.ToString ()).position.x, -4.15f);
					isTrue = true;
				} 
			}
			if (!isTrue) {
				if (second > first) {
					JudgeLine.transform.position = new Vector3 (9f, -4.15f);
				} else {
					JudgeLine.transform.position = new Vector3 (-9, -4.15f);
				}
			}

			for (int i = 0; i < 11; i++) {
				if (m_line.transform.Find (i.ToString ()).Find ("text").GetComponent<TextMesh> ().text == first.ToString ()) {
					JudgeLine.transform.Find ("R").position = new Vector3 (m_line.transform.Find (i.ToString ()).position.x, -4.15f);
					JudgeLine.transform.Find ("sign").position = new Vector3 (m_line.transform.Find (i.ToString ()).position.x, JudgeLine.transform.Find ("sign").position.y);
					JudgeLine.transform.Find ("line").localScale = new Vector3 (1, 1, 1);
					X = Mathf.Abs (JudgeLine.transform.Find ("R").localPosition.x) / JudgeLine.transform.Find ("line").GetComponent<SpriteRenderer> ().bounds.size.x;
					JudgeLine.transform.Find ("line").localScale = new Vector3 (X, 1, 1);
					JudgeLine.transform.Find ("text").GetComponent<TextMesh> ().text = (m_Num [m_currentTest] [2] >= 0 ? "+" : string.Empty) + m_Num [m_currentTest] [2].ToString ();
					JudgeLine.transform.Find ("text").localPosition = new Vector3 (JudgeLine.transform.Find ("R").localPosition.x / 2f, JudgeLine.transform.Find ("text").localPosition.y);
					isTrue = true;
				}
			}

		}

		//移动
		iTween.MoveTo (m_leaf, iTween.Hash ("x", JudgeLine.transform.Find ("R").position.x, "easeType", "linear", "time", 1f));
		yield return new WaitForSeconds (1.1f);
		m_tipsText.transform.Find ("4").GetComponent<TextMesh> ().color = Color.black;
		Destroy (JudgeLine);

		//改变数列为非触发器
		for (int i = 0; i < 11; i++) {
			// Removing each tick's BoxCollider2D makes the judged line unclickable; lines built
			// later come fresh from the prefab with their colliders.
			Destroy(m_line.transform.Find (i.ToString()).GetComponent<BoxCollider2D>());
		}

		//判断是否正确
		if (m_clickNum == first) {
			m_currentTestIsCorrect = true;
			//蜗牛右移
			iTween.ColorTo (m_leaf, iTween.Hash ("a", 0, "easeType", "linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			iTween.MoveTo (m_snail, iTween.Hash ("x", 10f, "easeType", "linear", "time", 3f));
			StartCoroutine (snail ());
			Finish ();
		} else {
			m_currentTestIsCorrect = false;
			// On failure a marker is placed. If the snail sits on a tick of the visible line (its
			// parent's parent is m_line) and is left of the leaf, the marker goes at the snail's x
			// minus its width plus 0.5; otherwise it goes over the leaf.
			if (m_snail.transform.parent.parent == m_line.transform) {
				if (m_snail.transform.position.x < m_leaf.transform.position.x) {
					p_beaconMiddle.transform.position = new Vector3 (m_snail.transform.position.x-m_snail.GetComponent<Renderer>().bounds.size.x+0.5f, 0);
				}
				else {
					p_beaconMiddle.transform.position = new Vector3 (m_leaf.transform.position.x, 0);
				}
			} else {
				p_beaconMiddle.transform.position = new Vector3 (m_leaf.transform.position.x, 0);
			}
			Finish ();
		}

	}

	private IEnumerator snail()
	{
		// Swaps between the snail's own sprite and its "enter" child every 0.25 s while it crawls.
		// The loop ends once the snail passes x 9 or the snail object is destroyed, since a
		// destroyed Unity object tests as false.
		m_snail.transform.Find ("enter").GetComponent<SpriteRenderer> ().enabled = true;
		while (m_snail&&m_snail.transform.position.x < 9) {
			m_snail.GetComponent<SpriteRenderer> ().enabled = false;
			m_snail.transform.Find ("enter").gameObject.SetActive (true);
			yield return new WaitForSeconds (0.25f);
			m_snail.GetComponent<SpriteRenderer> ().enabled = true;
			m_snail.transform.Find ("enter").gameObject.SetActive (false);
			yield return new WaitForSeconds (0.25f);
		}
	}

	private IEnumerator MoveLine(string direction)
	{
		//若需要移动
		m_moveLine = GameObject.Instantiate(m_linePrefab);
		m_moveLine.transform.SetParent (m_parent.transform);
		int index=0;
		bool isTrue = false;
		// Scrolls by one full line: L brings in the eleven numbers above the rightmost label from
		// the right, and R brings in the eleven below the leftmost label from the left. For
		// example, a line showing -5..5 becomes 6..16 after L or -16..-6 after R.
		if (direction == "L") {
			index = int.Parse (m_line.transform.Find ("10").Find ("text").GetComponent<TextMesh> ().text)+1;
			m_moveLine.transform.position = new Vector3 (8, m_line.transform.position.y);
			for (int i = 0; i < 11; i++) {
				m_moveLine.transform.Find (i.ToString()).Find("text").GetComponent<TextMesh>().text = (index+i).ToString();
				// If the chosen value scrolls back into view, the snail is shown on the new line
				// again, so a value picked earlier is restored.
				if (m_clickNum == (index + i)) {
					m_snail.SetActive (true);					
					m_snail.transform.position = new Vector3 (m_moveLine.transform.Find (i.ToString ()).position.x+0.67f, -3.6f);
					m_snail.transform.SetParent (m_moveLine.transform.Find (i.ToString ()));
					isTrue = true;
				}
			}
		} else {
			index = int.Parse(m_line.transform.Find ("0").Find ("text").GetComponent<TextMesh> ().text)-11;
			m_moveLine.transform.position = new Vector3 (-24, m_line.transform.position.y);
			for (int i = 0; i < 11; i++) {
				m_moveLine.transform.Find (i.ToString()).Find("text").GetComponent<TextMesh>().text = (index+i).ToString();
				if (m_clickNum == (index + i)) {
					m_snail.SetActive (true);					
					m_snail.transform.position = new Vector3 (m_moveLine.transform.Find (i.ToString ()).position.x+0.67f, -3.6f);
					m_snail.transform.SetParent (m_moveLine.transform.Find (i.ToString ()));
					isTrue = true;
				}
			}
		}

		m_line.transform.SetParent (m_moveLine.transform);

		//移动
		iTween.MoveTo (m_moveLine, iTween.Hash ("x", -8f, "easeType", "linear", "time", 1f));
		yield return new WaitForSeconds (1.1f);
		//最左端
        index=int.Parse(m_moveLine.transform.Find("10").Find("text").GetComponent<TextMesh>().text);
        // After the scroll, L is hidden once the rightmost label is above both 100 and the sum,
        // and R is hidden once the leftmost label is below both -100 and the sum; for example, a
        // line showing 95..105 hides L. These ±100 limits apply on every level.
        if(index>100 && index > m_Num[m_currentTest][0] + m_Num[m_currentTest][1] + m_Num[m_currentTest][2])
        {
            m_buttonLR.transform.Find("L").gameObject.SetActive(false);
        }
        else
        {
            m_buttonLR.transform.Find("L").gameObject.SetActive(true);
        }
        //最右端
        index = int.Parse(m_moveLine.transform.Find("0").Find("text").GetComponent<TextMesh>().text);
        if(index < -100 && index < m_Num[m_currentTest][0] + m_Num[m_currentTest][1]+m_Num[m_currentTest][2])
        {
            m_buttonLR.transform.Find("R").gameObject.SetActive(false);
        }
        else
        {
            m_buttonLR.transform.Find("R").gameObject.SetActive(true);
        }

		//删除多出的蜗牛
		if (!isTrue) {
			m_snail.SetActive (false);
			m_snail.transform.SetParent (m_parent.transform);
		}

		Destroy (m_line);
		m_line = m_moveLine;
		m_moveLine = null;

		// The buttons return and input resumes only after the old line is gone and m_line points
		// at the new one.
		m_buttonLR.SetActive (true);
		m_duringAnimation = false;
	}

}
