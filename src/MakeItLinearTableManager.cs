/*
 * Runs a seven-question table exercise: each row pairs a number of animals with a total of tails
 * or ears, some totals are hidden, and the child types them in on a two-digit keypad. Start loads
 * prefabs, InitGameVariables generates every question's numbers up front, and BuildSectionUI lays
 * out the current table. MouseActions routes clicks to MouseDown, which fills the input boxes one
 * at a time. When the last box is filled, MoveTextR, SetLantern and MoveLantern call each other
 * through iTween completion callbacks, one row at a time. judge then compares each lantern stack
 * with its generated total, and Finish reports the result; NewTest destroys everything under
 * m_parent and rebuilds from the shared lists and arrays.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class MakeItLinearTableManager : SectionManager
{
	/// <summary>
	/// Root object for everything built per question; destroying it in NewTest removes the table,
	/// the lanterns and the line together.
	/// </summary>
	GameObject m_parent;
	/// <summary>
	/// On tablets, the object pressed last; its action fires only on release, and only if the press
	/// was not cancelled by an exit.
	/// </summary>
	GameObject m_clickObj;

	/// <summary>
	/// Target slots on the background board, one per table row, where each row's lantern stack ends
	/// up.
	/// </summary>
	List<GameObject> m_lanternUp = new List<GameObject>();
	/// <summary>
	/// One list of lantern pieces per row, added in row order by SetLantern, so index i belongs to
	/// table row i+1.
	/// </summary>
	List<List<GameObject>> m_lantern = new List<List<GameObject>>();
	/// <summary>
	/// Bottom piece of each wrong stack; judge reparents the rest of that stack under it so the
	/// stack falls as one.
	/// </summary>
	List<GameObject> m_error = new List<GameObject>();
	/// <summary>
	/// Left and right cells share indexes: index 0 is the header row, and indexes 1 to n hold the
	/// numbers.
	/// </summary>
	List<GameObject> m_rectL = new List<GameObject>();
	List<GameObject> m_rectR = new List<GameObject>();
	/// <summary>
	/// Input boxes still to fill, in top-to-bottom row order; index 0 is always the active one.
	/// </summary>
	List<GameObject> m_input = new List<GameObject>();
	GameObject m_BK;
	GameObject m_moveText;
	GameObject m_lineW;
	/// <summary>
	/// Questions per session, also the denominator of the status bar progress.
	/// </summary>
	int m_maxTest = 7;
	int m_currentTest;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// Set while the check animation runs; MouseActions ignores every event until NewTest clears
	/// it.
	/// </summary>
	bool m_duringAnimation;
	int m_currentLevel;

	/// <summary>
	/// Per question, the column totals: m_rectNum times a starting count, rising by m_rectNum per
	/// row.
	/// </summary>
	int[][] m_Num;
	/// <summary>
	/// Per question, the 1-based row numbers whose totals are hidden and must be typed.
	/// </summary>
	int[][] m_hide;
	/// <summary>
	/// Per question, 1 for the tail version or 2 for the ear version; it is both the step between
	/// totals and the divisor for the left column.
	/// </summary>
	int[] m_rectNum;
	/// <summary>
	/// Digits entered in the active box: 0 while waiting for the tens digit, 1 while waiting for
	/// the ones digit.
	/// </summary>
	int m_clickNum;
	float m_lanternSizeY;
	/// <summary>
	/// Row being animated during the check; it starts at 0 so the first MoveTextR call moves to row
	/// 1.
	/// </summary>
	int m_loop;

	GameObject m_BKPrefab;
	GameObject m_lanternPrefab;
	GameObject m_linePrefab;
	GameObject m_textPrefab;
	GameObject m_inputBoxPrefab;
	GameObject m_rectLPrefab;
	GameObject m_rectRPrefab;
	GameObject m_rectPrefab;
	GameObject m_RBKPrefab;

	// Use this for initialization
	void Start ()
	{

		// Prefabs must be loaded before InitGameVariables, which measures the lantern prefab and
		// copies the background sprite.
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();

		m_currentTest = 0;
		BuildSectionUI ();

	}

	// Update is called once per frame
	void Update ()
	{


	}

	protected override void LoadAssetBundle ()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
		
		m_BKPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_bg_0");
		m_lanternPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_rect1");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_line");
		// Set on the prefab so every line instantiated from it uses this sorting order.
		m_linePrefab.GetComponent<SpriteRenderer>().sortingOrder = 13;
		m_textPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_text");
        // Fonts are set on the prefabs, so every instance made from them later inherits them.
        SetFont(m_textPrefab.transform, font);
		m_inputBoxPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_input");
		SetFont(m_inputBoxPrefab.transform.Find("ten").Find("text"), font);
		SetFont(m_inputBoxPrefab.transform.Find("one").Find("text"), font);
		GameObject temp = m_inputBoxPrefab.transform.Find("input1").gameObject;
		// The keypad has ten keys named "0" to "9", each with its own text child.
		for(int i = 0; i < 10; i++)
		{
			SetFont(temp.transform.Find(i.ToString()).Find("text"), font);
		}
		SetFont(temp.transform.Find("text"), font);
		m_rectLPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_rectL");
		m_rectRPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_rectR");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_rect");
        SetFont(m_rectLPrefab.transform.Find("text"), font);
        SetFont(m_rectRPrefab.transform.Find("text"), font);
        SetFont(m_rectPrefab.transform.Find("text"), font);
        m_RBKPrefab = p_assetBundle.LoadAsset<GameObject> ("Section4_RBK");
        SetFont(m_RBKPrefab.transform.Find("text"), font);
	}

    /// <summary>
    /// Sets both the font and its material, because the MeshRenderer must use the font's material
    /// for the TextMesh glyphs to show.
    /// </summary>
    void SetFont(Transform T, Font font)
    {
        T.GetComponent<TextMesh>().font = font;
        T.GetComponent<MeshRenderer>().material = font.material;
    }

	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;

		m_duringAnimation = false;
		m_Num = new int[m_maxTest][];
		m_hide = new int[m_maxTest][];
		m_rectNum = new int[m_maxTest];
		// Questions 0-1 hide one total among 4 rows (level 0) or 3 rows; questions 2-3 hide 2 of 5
		// or 3 of 4; questions 4-6 pick 3 to 5 rows and hide from 1 to rows-1 totals.
		for(int i = 0; i < m_maxTest; i++)
		{
			if(i < 2)
			{
				if(m_currentLevel == 0)
				{
					m_Num[i] = new int[4];
				}
				else
				{
					m_Num[i] = new int[3];
				}
				m_hide[i] = new int[1];
			}
			else if(i < 4)
			{
				if(m_currentLevel == 0)
				{
					m_Num[i] = new int[5];
					m_hide[i] = new int[2];
				}
				else
				{
					m_Num[i] = new int[4];
					m_hide[i] = new int[3];
				}
			}
			else
			{
				// Integer Random.Range excludes its upper bound, so this gives 3, 4 or 5 rows.
				m_Num[i] = new int[UnityEngine.Random.Range(3,6)];
				m_hide[i] = new int[UnityEngine.Random.Range(1, m_Num[i].Length)];
			}
			// Draws 0-4 give the tail version and draws 5-9 the ear version, an even split.
			int random = UnityEngine.Random.Range(0,10);
			if(random < 5)
			{
				m_rectNum[i] = 1;
			}
			else
			{
				m_rectNum[i] = 2;
			}
			// The first four questions start at one animal; later ones start at 1 to 9 animals.
			if(i < 4)
			{
				random = 1;
			}
			else
			{
				random = UnityEngine.Random.Range(1,10);
			}

			for(int j = 0; j < m_Num[i].Length; j++)
			{
				// Example: ears (2), starting at 3, with four rows gives 6, 8, 10, 12; tails
				// starting at 1 gives 1, 2, 3 and so on.
				m_Num[i][j] = m_rectNum[i] * random + j * m_rectNum[i];
			}

			for(int j = 0; j < m_hide[i].Length; j++)
			{
				// Row numbers run from 1 to the row count, because row 0 of the table is the
				// header.
				m_hide[i][j] = UnityEngine.Random.Range(1, m_Num[i].Length + 1);
				for(int k = 0; k < j; k++)
				{
					if(m_hide[i][j] == m_hide[i][k])
					{
						// On a repeat the same slot is drawn again; earlier values are distinct,
						// so at most one of them can match.
						j--;
					}
				}
			}
			// Reorders the hidden rows; BuildSectionUI only checks whether a row is listed, so the
			// inputs follow row order whatever this order is.
			for(int j = 0; j < m_hide[i].Length; j++)
			{
				for(int k = 0; k < m_hide[i].Length; k++)
				{
					if(m_hide[i][j] > m_hide[i][k])
					{
						int temp = m_hide[i][j];
						m_hide[i][j] = m_hide[i][k];
						m_hide[i][k] = temp;
					}
				}
			}
		}

		// Height of one lantern piece, used as the vertical step for every stack.
		m_lanternSizeY = m_lanternPrefab.transform.Find("1").GetComponent<Renderer> ().bounds.size.y;
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BKPrefab.GetComponent<SpriteRenderer> ().sprite;
	}

	protected override void BuildSectionUI ()
	{
		m_parent = new GameObject ("Parent");
		m_clickNum = 0;

		m_BK = Instantiate(m_RBKPrefab);
		m_BK.transform.SetParent(m_parent.transform);

		// The header sentence says one dog has one tail, or one rabbit has two ears.
		if(m_rectNum[m_currentTest] == 1)
		{
			m_BK.transform.Find("text").GetComponent<TextMesh>().text = "一只小狗有1条尾巴";
		}
		else
		{
			m_BK.transform.Find("text").GetComponent<TextMesh>().text = "一只兔子有2只耳朵";
		}

		for(int i = 0; i < m_Num[m_currentTest].Length; i++)
		{
			m_lanternUp.Add (m_BK.transform.Find ((i + 1).ToString()).gameObject);
            m_lanternUp[i].SetActive(true);
		}
		// One more pass than there are totals, for the header row at index 0.
		for(int i = 0; i < m_Num[m_currentTest].Length + 1; i++)
		{
			if(i == 0)
			{
                m_rectL.Add(Instantiate(m_rectLPrefab));
				m_rectL[i].transform.SetParent(m_parent.transform);
				m_rectL[i].transform.position = new Vector3(-7f, 2.5f, 0f);

                m_rectR.Add(Instantiate(m_rectRPrefab));
				m_rectR[i].transform.SetParent (m_parent.transform);
				// The right cell starts at the left cell's right edge less 0.07, so the two cells
				// overlap slightly.
				m_rectR[i].transform.position = new Vector3 (m_rectL[i].transform.position.x + m_rectL[i].GetComponent<Renderer> ().bounds.size.x - 0.07f, m_rectL[i].transform.position.y, 0f);
								
				if(m_rectNum[m_currentTest] == 1)
				{
					m_rectR[i].transform.Find ("text").GetComponent<TextMesh> ().text = "尾巴";
					m_rectL[i].transform.Find ("text").GetComponent<TextMesh> ().text = "小狗";
				}
				else if(m_rectNum[m_currentTest] == 2)
				{
					m_rectR[i].transform.Find ("text").GetComponent<TextMesh> ().text = "耳朵";
					m_rectL[i].transform.Find ("text").GetComponent<TextMesh> ().text = "兔子";
				}
			}
			else
			{
                m_rectL.Add(Instantiate(m_rectPrefab));
				m_rectL[i].transform.SetParent(m_parent.transform);
				// Each row steps down from the one above by half the cell's width plus 0.105; the
				// width, not the height, sets this spacing.
				m_rectL[i].transform.position = new Vector3(-7f, m_rectL[i-1].transform.position.y - m_rectL[i].GetComponent<Renderer>().bounds.size.x/2f - 0.105f, 0f);
                // The left cell shows the number of animals: a total of 8 with 2 ears per rabbit
                // gives 4.
                m_rectL[i].transform.Find("text").GetComponent<TextMesh>().text = (m_Num[m_currentTest][i - 1] / m_rectNum[m_currentTest]).ToString();

                m_rectR.Add(Instantiate(m_rectPrefab));
				m_rectR[i].transform.SetParent (m_parent.transform);
				m_rectR[i].transform.position = new Vector3 (m_rectL[i].transform.position.x + m_rectL[i].GetComponent<Renderer> ().bounds.size.x - 0.07f, m_rectL[i].transform.position.y, 0f);
				
				m_rectR[i].transform.Find ("text").GetComponent<TextMesh> ().text = m_Num [m_currentTest] [i-1].ToString();

				for(int j = 0; j < m_hide[m_currentTest].Length; j++)
				{
					if(i == m_hide[m_currentTest][j])
					{
						// The answer text is hidden, not cleared; MouseDown later writes the typed
						// value into it and shows it again.
						m_rectR[i].transform.Find ("text").gameObject.SetActive(false);
						
						m_input.Add(Instantiate(m_inputBoxPrefab));
						// The box is a child of the right cell, and MouseDown relies on this to
						// reach the cell's text through the box's parent.
						m_input[m_input.Count - 1].transform.SetParent(m_rectR[i].transform);
						m_input[m_input.Count - 1].transform.localPosition = Vector3.zero;
						m_input[m_input.Count - 1].transform.Find("enter").localScale = new Vector3(1,0.9f);
					}
				}
			}
		}
		// Every question hides at least one row, so m_input holds at least one box when SetButton
		// uses index 0.
		SetButton();
		m_currentTestIsCorrect = true;
		ChangeiOSConfirmButton (false);
		
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 99;
		p_player.transform.position = new Vector3 (-9f, -4.3f, 0f);
	}

	/// <summary>
	/// Activates the keypad on the first remaining box and marks its tens slot as the one being
	/// filled.
	/// </summary>
	private void SetButton()
	{
		m_clickNum = 0;
		m_input[0].transform.Find("ten").Find("white").gameObject.SetActive(true);
		m_input[0].transform.Find("ten").Find("gray").gameObject.SetActive(false);
		m_input[0].transform.Find("input1").gameObject.SetActive(true);
		m_input[0].transform.Find("enter").gameObject.SetActive(true);
	}
	protected override void MouseActions (GameObject sender, string eventString)
	{

		if(m_duringAnimation)
		{
			return;
		}
		base.MouseActions (sender, eventString);
		
		if (p_blocked)
			return;
		
		// Redo is handled before the status bar check below, which would otherwise return first.
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}
		
		// Other status bar buttons are handled only by the base class.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		
		// Tablet: a press highlights and remembers the object, sliding off cancels, and release
		// fires the click on the remembered object.
		if (ResourceManager.Instance.isTablet) {
			if (eventString == "down") {
				if (m_clickObj) {
					MouseExit (m_clickObj);
				}
				m_clickObj = sender;
				MouseEnetr (sender);
			}
			if (eventString == "exit") {
				if (m_clickObj) {
					sender = m_clickObj;
					MouseExit (m_clickObj);
					m_clickObj = null;
				}
			}
			if (eventString == "up") {
				if (m_clickObj) {
					MouseExit (m_clickObj);
					MouseDown (m_clickObj);
					m_clickObj = null;
				}
			}
			
		} else {
			// Desktop: hovering highlights and a press acts at once.
			if (eventString == "enter") 
			{
				MouseEnetr (sender);
			}
			if (eventString == "exit") 
			{
				MouseExit (sender);
			}
			if (eventString == "down") 
			{
				MouseDown (sender);
			}
		}
	}

	private void MouseDown(GameObject sender)
	{
		// Back returns the box to the tens step: the ones slot turns gray, the keypad shows its
		// tens label, and the zero key is enabled again.
		if(sender.name == "back")
		{
			m_clickNum--;
			m_input[0].transform.Find("one").Find("white").gameObject.SetActive(false);
			m_input[0].transform.Find("one").Find("gray").gameObject.SetActive(true);

			m_input[0].transform.Find("input1").Find("back").gameObject.SetActive(false);
			m_input[0].transform.Find("input1").Find("index").localScale = new Vector3(9, 1);

			m_input[0].transform.Find("ten").Find("text").GetComponent<TextMesh>().color = Color.black;
			m_input[0].transform.Find("input1/0/text").GetComponent<TextMesh>().color = Color.black;
			// Re-enables the zero key, which is disabled when the tens digit was 0.
			m_input[0].transform.Find("input1").Find("0").GetComponent<OnMouseAction>().enabled = true;
			m_input[0].transform.Find("input1").Find("0").GetComponent<BoxCollider2D>().enabled = true;
			m_input[0].transform.Find("input1").Find("0").Find("text").GetComponent<TextMesh>().color = Color.black;

			m_input[0].transform.Find("input1").Find("text").GetComponent<TextMesh>().text = "十位";
		}
		else
		{
			m_clickNum++;
			if(m_clickNum == 1)
			{
				m_input[0].transform.Find("one").Find("white").gameObject.SetActive(true);
				m_input[0].transform.Find("one").Find("gray").gameObject.SetActive(false);
				m_input[0].transform.Find("ten").Find("text").GetComponent<TextMesh>().text = sender.name;
				// With a 0 tens digit the zero key is disabled, so the answer cannot be 00.
				if(sender.name == "0")
				{
					m_input[0].transform.Find("ten").Find("text").GetComponent<TextMesh>().color = Color.gray;
					m_input[0].transform.Find("input1").Find("0").GetComponent<OnMouseAction>().enabled = false;
					m_input[0].transform.Find("input1").Find("0").GetComponent<BoxCollider2D>().enabled = false;
					m_input[0].transform.Find("input1").Find("0").Find("text").GetComponent<TextMesh>().color = Color.gray;
				}
				else
				{
					m_input[0].transform.Find("ten").Find("text").GetComponent<TextMesh>().color = Color.black;
				}
				m_input[0].transform.Find("input1").Find("index").localScale = new Vector3(7, 1);
				
				m_input[0].transform.Find("input1").Find("back").gameObject.SetActive(true);
				m_input[0].transform.Find("input1").Find("back").Find("enter").gameObject.SetActive(false);

				m_input[0].transform.Find("input1").Find("text").GetComponent<TextMesh>().text = "个位";
			}
			else
			{
				// A leading 0 is dropped: tens 0 and ones 7 gives "7", while tens 1 and ones 2
				// gives "12".
				string tempText = m_input[0].transform.Find("ten").Find("text").GetComponent<TextMesh>().text;
				if(tempText == "0")
				{
					tempText = sender.name;
				}
				else
				{
					tempText = tempText + sender.name;
				}
				m_input[0].transform.parent.Find("text").GetComponent<TextMesh>().text = tempText;
				m_input[0].transform.parent.Find("text").gameObject.SetActive(true);
				
				// Removing the filled box makes the next row's box index 0.
				Destroy(m_input[0]);
				m_input.Remove(m_input[0]);

				if(m_input.Count > 0)
				{
					SetButton();
				}
				else
				{
					// The last answer is in, so input is locked and the row-by-row check starts.
					m_duringAnimation = true;
					m_loop = 0;
					MoveTextR();
				}
			}
		}
	}

	/// <summary>
	/// Highlights by showing the object's "enter" child, so every object that takes hover or press
	/// needs one.
	/// </summary>
	private void MouseEnetr(GameObject sender)
	{
		sender.transform.Find("enter").gameObject.SetActive(true);
	}

	private void MouseExit(GameObject sender)
	{
		sender.transform.Find("enter").gameObject.SetActive(false);
	}

	protected override void NewTest ()
	{
		// Destroying m_parent removes every object built for the question, including the board
		// that holds the target slots, so the lists are cleared before rebuilding.
		Destroy(m_parent);
		m_lanternUp.Clear();
		m_lantern.Clear();
		m_error.Clear();
		m_rectL.Clear();
		m_rectR.Clear();
		m_input.Clear();

		BuildSectionUI ();
		m_duringAnimation = false;
	}

	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	private void Finish()
	{
		p_player.SetActive(true);

		// Only a correct answer advances m_currentTest; after the third correct answer, for
		// example, progress is 3/7.
		if (m_currentTestIsCorrect) 
		{
			m_currentTest++;
			
			float statusProgress = (float)m_currentTest / (float)m_maxTest;
			
			base.UpdatePlayerOnSuccess ();
			base.UpdateStatusBarOnSuccess (statusProgress);
		} 
		else 
		{

			base.UpdatePlayerOnFailure ();
			base.UpdateStatusBarOnFailure ();
		}

	}

	private void MoveTextR()
	{
		m_loop++;
		// Row 1 has no earlier highlighted row; from row 2 on, the previous row's highlight is
		// turned off.
		if(m_loop > 1)
		{
			m_rectR[m_loop - 1].transform.Find("enter").gameObject.SetActive(false);
			m_rectL[m_loop - 1].transform.Find("enter").gameObject.SetActive(false);
		}
		// Count includes the header, so rows run from 1 to Count-1; once past the last row, the
		// check starts.
		if(m_rectR.Count > m_loop)
		{
			m_rectR[m_loop].transform.Find("enter").gameObject.SetActive(true);
			m_rectL[m_loop].transform.Find("enter").gameObject.SetActive(true);

			// A blue copy of the total slides 1.7 units right, and SetLantern then turns it into a
			// stack.
			m_moveText = Instantiate(m_rectR[m_loop].transform.Find("text").gameObject);
			m_moveText.transform.position = m_rectR[m_loop].transform.Find("text").position;
			m_moveText.GetComponent<TextMesh>().color = Color.blue;
			iTween.MoveBy(m_moveText, iTween.Hash("x", 1.7f, "easeType", "linear", "time", 0.5f, "oncomplete", "SetLantern", "onCompleteTarget", gameObject));
		}
		else
		{
			StartCoroutine(judge());
		}
	}
	
	private void SetLantern()
	{
		m_lantern.Add(new List<GameObject>());
		// The total is read back from the cell text, so a typed answer sets the stack height in
		// the same way as a shown total.
		int num = int.Parse(m_moveText.GetComponent<TextMesh>().text);
		for(int i = 0; i < num; i++)
		{
			GameObject temp;
			if(i % 2 == 0)
			{
                temp = Instantiate(m_lanternPrefab.transform.Find("1").gameObject);
			}
			else
			{
                temp = Instantiate(m_lanternPrefab.transform.Find("2").gameObject);
			}
			temp.transform.SetParent(m_parent.transform);
			// Pieces are placed downward from above the text: with num 4, piece 0 sits three piece
			// heights above it and piece 3 is level with it.
			temp.transform.position = new Vector3(m_moveText.transform.position.x, m_moveText.transform.position.y + m_lanternSizeY * num / 2f - i * m_lanternSizeY + m_lanternSizeY, 0f);
			m_lantern[m_lantern.Count - 1].Add(temp);

			// Only the bottom piece shows the count label.
			if(i == num - 1)
			{
				temp.transform.Find("down").Find("num").GetComponent<TextMesh>().text = (i + 1).ToString();
				temp.transform.Find("down").gameObject.SetActive(true);
			}
		}

		Destroy(m_moveText);

		// The animal count from the left cell moves to one unit below the bottom piece and is
		// parented to it, so it travels with the stack.
		m_moveText = Instantiate(m_rectL[m_loop].transform.Find("text").gameObject);
		m_moveText.transform.position = m_rectL[m_loop].transform.Find("text").position;
		m_moveText.GetComponent<TextMesh>().color = Color.blue;
		m_moveText.transform.SetParent(m_lantern[m_lantern.Count - 1][m_lantern[m_lantern.Count - 1].Count - 1].transform);
		m_moveText.name = "text";
		iTween.MoveTo(m_moveText, iTween.Hash("x", m_lantern[m_lantern.Count - 1][m_lantern[m_lantern.Count - 1].Count - 1].transform.position.x, 
		                                      "y", m_lantern[m_lantern.Count - 1][m_lantern[m_lantern.Count - 1].Count - 1].transform.position.y - 1,
		                                      "easeType", "linear", "time", 0.75f, "oncomplete", "MoveLantern", "onCompleteTarget", this.gameObject));
	}

	private void MoveLantern()
	{
		for(int i = 0; i < m_lantern[m_lantern.Count - 1].Count; i++)
		{
			// Row m_loop uses slot m_loop-1 because the slots are 0-based; the pieces stack
			// downward from the slot's y.
			iTween.MoveTo(m_lantern[m_lantern.Count - 1][i], iTween.Hash("x", m_lanternUp[m_loop - 1].transform.position.x, 
			                                                             "y", m_lanternUp[m_loop - 1].transform.position.y - i * m_lanternSizeY,
			                                                             "easeType", "linear", "time", 0.75f));
		}
		// Tweens this object with no target values, only to wait one second before MoveTextR
		// handles the next row.
		iTween.MoveTo(this.gameObject, iTween.Hash("time", 1f, "oncomplete", "MoveTextR", "onCompleteTarget", this.gameObject));
	}

	IEnumerator judge()
	{
		for(int i = 0; i < m_Num[m_currentTest].Length; i++)
		{
			// A stack is wrong when its piece count differs from the generated total.
			if(m_lantern[i].Count != m_Num[m_currentTest][i])
			{
				for(int j = m_lantern[i].Count - 1; j >= 0; j--)
				{
					if(j == m_lantern[i].Count - 1)
					{
						m_error.Add(m_lantern[i][j]);
						m_lanternUp[i].transform.SetParent(m_error[m_error.Count - 1].transform);
					}
					else
					{
						m_lantern[i][j].transform.SetParent(m_error[m_error.Count - 1].transform);
					}
				}
			}
		}
		
		m_lineW = Instantiate(m_linePrefab);
		m_lineW.transform.SetParent(m_parent.transform);
		// The line starts where the bottom of column 0 should be, m_Num[0] piece heights below its
		// top piece.
		m_lineW.transform.position = new Vector3(m_lantern[0][0].transform.position.x, m_lantern[0][0].transform.position.y - m_Num[m_currentTest][0] * m_lanternSizeY, 0f);
		
		Vector3 point1 = new Vector3(m_lantern[0][0].transform.position.x, m_lantern[0][0].transform.position.y - m_Num[m_currentTest][0] * m_lanternSizeY, 0f);
		// The end point is at the last column's x, at the expected depth of the last total
		// measured from column 0's top.
		Vector3 point2 = new Vector3(m_lantern[m_Num[m_currentTest].Length - 1][0].transform.position.x, m_lantern[0][0].transform.position.y - m_Num[m_currentTest][m_Num[m_currentTest].Length - 1] * m_lanternSizeY, 0f);
		// Scale factor that stretches the sprite's width to the distance between the two points.
		float ScX = Vector3.Distance(point2, point1) / m_lineW.GetComponent<SpriteRenderer>().bounds.size.x;

		Vector3 normalizeV3 = point2 - point1;
		normalizeV3.Normalize();
		// 57.29578 converts radians to degrees for the Z rotation.
		float rotZ = Mathf.Atan2(normalizeV3.y, normalizeV3.x) * 57.29578f;
		m_lineW.transform.rotation = Quaternion.Euler(0, 0, rotZ);
		
		// The line starts nearly flat and grows to full length over one second; the 1.1 second
		// wait lets the scale tween finish.
		m_lineW.transform.localScale = new Vector3(0.01f, 1f, 1f);
		iTween.ScaleTo(m_lineW, iTween.Hash("x", ScX, "easeType", "linear", "time", 1f));
		yield return new WaitForSeconds(1.1f);
		
		if(m_error.Count > 0)
		{
			m_currentTestIsCorrect = false;
			for(int i = 0; i < m_error.Count; i++)
			{
				iTween.MoveTo(m_error[i], iTween.Hash("y", -4.7f, "easeType", "linear", "time", 1f));
			}
			yield return new WaitForSeconds(1f);
			// Places the beacon 0.5 units inside the left edge of the first fallen stack.
			p_beaconMiddle.transform.position = new Vector3(m_error[0].transform.position.x - m_error[0].GetComponent<Renderer>().bounds.size.x/2f + 0.5f, 0f, 0f);
		}
		else
		{
			m_currentTestIsCorrect = true;
		}
		
		Finish();
	}
}
