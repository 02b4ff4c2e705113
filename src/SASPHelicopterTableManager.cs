/*
 * Runs a multiplication-table exercise: a column of left factors beside right products (factor
 * times m_Num for the current test), with some products blanked for the player to type.
 * InitGameVariables fixes the per-level factors, stack heights and hidden rows. BuildSectionUI
 * builds the rows and 50 block stacks under m_parent and slides them in, then ContinueClick walks
 * the hidden rows with a digit pad driven by MouseDown. After the last box, SetRect and the iTween
 * completion chain from MoveButtonToRectX to MoveButton carry one stack per unit of the left
 * factor, and the delivered block count is compared with the row's right-hand text. m_loop is
 * shared: it indexes input boxes during entry and table rows during the check, while
 * m_duringAnimation gates all mouse input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class SASPHelicopterTableManager : SectionManager
{
	/// <summary>
	/// Holds most objects built for one test (stacks, rows, digit pad, ghost blocks), so NewTest
	/// can remove them with one Destroy.
	/// </summary>
	GameObject m_parent;

	/// <summary>
	/// Tablet only: the object currently highlighted, whose action fires on the next "up" event.
	/// </summary>
	GameObject m_clickObj;
	/// <summary>
	/// Right-hand cell being typed into, m_R[m_hideNum[test][m_loop] + 1].
	/// </summary>
	GameObject m_hideObj;

	/// <summary>
	/// Digit pad for the current box; destroyed as soon as the answer is complete.
	/// </summary>
	GameObject m_digitButton;
	/// <summary>
	/// Blue copy of a row's number that is animated and serves as the origin of the guide lines.
	/// </summary>
	GameObject m_moveText;

	int m_maxTest = 7;

	int m_currentTest;
  
	/// <summary>
	/// Cleared by RedoCurrentTest; while false, MoveButtonToRectX skips carrying blocks and goes
	/// straight to the count check.
	/// </summary>
	bool m_currentTestIsCorrect;
    	
	bool m_duringAnimation;

	float m_scale = 1.0f;

	int m_currentLevel;
	/// <summary>
	/// Per test, the stack height, which is also the multiplier.
	/// </summary>
	int [] m_Num;
	/// <summary>
	/// Per test, the left factors for rows 1 onward; row 0 is the header.
	/// </summary>
	int [][] m_indexNum;
	/// <summary>
	/// Zero-based indexes into m_indexNum of the hidden products. They must be ascending, because
	/// input boxes are created in row order and ContinueClick pairs m_inputBox[k] with
	/// m_hideNum[test][k].
	/// </summary>
	int [][] m_hideNum;

	float m_rectSizeX;
	float m_rectSizeY;
	/// <summary>
	/// Index of the current input box during entry, then of the current table row (from 1) during
	/// the check.
	/// </summary>
	int m_loop;
	/// <summary>
	/// Stacks already carried for the current row; it selects the ghost slot each new stack is
	/// lowered into.
	/// </summary>
	int m_helicopterNum;

	/// <summary>
	/// Carrier copies made in SetRect; the last one in the list does the next carry.
	/// </summary>
	List<GameObject> m_button = new List<GameObject>();
	/// <summary>
	/// Stacks still waiting; index 0 is the front one picked up next.
	/// </summary>
	List<GameObject> m_rectR = new List<GameObject>();
	List<GameObject> m_R = new List<GameObject>();
	List<GameObject> m_L = new List<GameObject>();
	List<GameObject> m_inputBox = new List<GameObject>();
	List<GameObject> m_hideRect = new List<GameObject>();
	List<GameObject> m_moveRect = new List<GameObject>();
	/// <summary>
	/// Every block delivered for the current row; its count is the number checked against the row.
	/// </summary>
	List<GameObject> m_RemoveRect = new List<GameObject>();

	/// <summary>
	/// Lines currently drawn; drawBundleLines destroys and rebuilds the whole set on each call.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine>();

	Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero};

	/// <summary>
	/// These two flags drive both the per-frame redraw in Update and the endpoint offsets in
	/// drawBundleLines.
	/// </summary>
	bool m_isDrawLine = false;
	bool m_isDrawLine1 = false;
	/// <summary>
	/// Digits entered into the current two-digit box: 0 means tens pending, 1 means ones pending, 2
	/// means done.
	/// </summary>
	int m_clicNum;

	Vectrosity.VectorLine line;

	GameObject m_BKPrefab;
	GameObject m_BK1Prefab;
	GameObject m_rectPrefab;
	GameObject m_digitButtonXPrefab;
	GameObject m_digitButtonDPrefab;
	GameObject m_LRectPrefab;
	GameObject m_RRectPrefab;
	GameObject m_rectBoxPrefab;
	GameObject m_numPrefab;

	// Use this for initialization
	void Start() 
	{
		// Order matters: InitGameVariables reads bounds and sprites from prefabs that
		// LoadAssetBundle fetches.
		BuildCommonUI();

		LoadAssetBundle();

		InitGameVariables();
		
		// Must be set before BuildSectionUI, which indexes every per-test array with it.
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update()
	{
		// Redrawn every frame while endpoints are tweening, so the lines follow the motion;
		// drawing pauses while p_blocked is set.
		if (m_isDrawLine && !p_blocked)
		{
			drawBundleLines(m_moveRect, m_moveText);
		}

		if (m_isDrawLine1 && !p_blocked)
		{
			drawBundleLines(m_button, m_moveText);
		}
	}

	protected override void LoadAssetBundle () 
	{
		// TextMesh draws with its renderer's material, so each text gets both the font and the
		// font's material. Editing the loaded prefabs means every later Instantiate inherits them.
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;

		m_BKPrefab = p_assetBundle.LoadAsset("Section4_BG") as GameObject;
		m_BK1Prefab = p_assetBundle.LoadAsset("Section4_BG_1") as GameObject;

		m_rectPrefab = p_assetBundle.LoadAsset("Section4_rect") as GameObject;		

		m_LRectPrefab = p_assetBundle.LoadAsset("Section5_LRect") as GameObject;
		m_RRectPrefab = p_assetBundle.LoadAsset("Section5_RRect") as GameObject;
		m_rectBoxPrefab = p_assetBundle.LoadAsset("Section5_Rect") as GameObject;
		m_numPrefab = p_assetBundle.LoadAsset("Section5_num") as GameObject;

		m_digitButtonXPrefab = p_assetBundle.LoadAsset("Section5_inputBoxX") as GameObject;
		m_digitButtonXPrefab.transform.Find("inputBox").Find("text").GetComponent<TextMesh>().font = chineseFont;
		m_digitButtonXPrefab.transform.Find("inputBox").Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;

		// The pad's keys are children named "0" to "9".
		for (int i = 0; i < 10; i++)
		{
			m_digitButtonXPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = chineseFont;
			m_digitButtonXPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;
		}

		m_digitButtonDPrefab = p_assetBundle.LoadAsset("Section5_inputBoxD") as GameObject;
		m_digitButtonDPrefab.transform.Find("inputBox").Find("ten").Find("text").GetComponent<TextMesh>().font = chineseFont;
		m_digitButtonDPrefab.transform.Find("inputBox").Find("ten").Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;
		m_digitButtonDPrefab.transform.Find("inputBox").Find("one").Find("text").GetComponent<TextMesh>().font = chineseFont;
		m_digitButtonDPrefab.transform.Find("inputBox").Find("one").Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;

		for (int i = 0; i < 10; i++)
		{
			m_digitButtonDPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = chineseFont;
			m_digitButtonDPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = chineseFont.material;
		}
	}

	protected override void InitGameVariables()
	{
		// Levels 0, 1 and 2 have their own branches; any other level uses the last one.
		m_currentLevel = GameController.Instance.currentLevel;
		m_duringAnimation = false;

		if (m_currentLevel < 2)
			m_maxTest = 3;
		else
			m_maxTest = 4;

		m_Num = new int[m_maxTest];
		m_indexNum = new int[m_maxTest][];
		m_hideNum = new int[m_maxTest][];

		for (int i = 0; i < m_maxTest; i++)
		{
			// Level 0: multiplier 2, factors i+1 to i+3, only the third product hidden; test 1
			// shows 2×2=4 and 3×2=6 and hides 4×2=8.
			if (m_currentLevel == 0)
			{
				m_Num[i] = 2;
				m_indexNum[i] = new int[3];
				m_hideNum[i] = new int[1];

				for (int j = 0; j < 3; j++)
				{
					m_indexNum[i][j] = i + 1 + j;

					if (j == 2)
						m_hideNum[i][0] = j;
				}
			}
			else if (m_currentLevel == 1)
			{
				// Level 1: the same factors with every product hidden; test 2 covers 6, 8 and 10,
				// and 10 needs the two-digit pad.
				m_Num[i] = 2;
				m_indexNum[i] = new int[3];
				m_hideNum[i] = new int[3];

				for (int j = 0; j < 3; j++)
				{
					m_indexNum[i][j] = i + 1 + j;
					m_hideNum[i][j] = j;
				}
			}
			else if (m_currentLevel == 2)
			{
				// Level 2: multiplier 2 for tests 0 and 3, 3 otherwise. Tests 0–1 use factors 1–4
				// and hide 3 and 4; tests 2–3 use 1–5 and hide 2 and 5 (for example 2×3=6 and
				// 5×3=15).
				if (i == 0 || i == 3)
					m_Num[i] = 2;
				else
					m_Num[i] = 3;

				if (i < 2)
					m_indexNum[i] = new int[4];
				else
					m_indexNum[i] = new int[5];

				m_hideNum[i] = new int[2];

				for (int j = 0; j < (i < 2 ? 4 : 5); j++)
				{
					m_indexNum[i][j] = j + 1;

					if (i < 2)
					{
						if (j == 2)
							m_hideNum[i][0] = j;
						if (j == 3)
							m_hideNum[i][1] = j;
					}
					else
					{
						if (j == 1)
							m_hideNum[i][0] = j;
						if (j == 4)
							m_hideNum[i][1] = j;
					}
				}
			}
			else
			{
				// Other levels: multiplier 1 in test 0, 2 afterwards; factors 1, 2, 3 plus a last
				// factor of 5 or 6 (the integer Random.Range excludes 7), which is the hidden one.
				if (i == 0)
					m_Num[i] = 1;
				else
					m_Num[i] = 2;

				m_indexNum[i] = new int[4];
				m_hideNum[i] = new int[1];

				for (int j = 0; j < 4; j++)
				{
					if (j < 3)
					{
						m_indexNum[i][j] = j + 1;
					}
					else
						m_indexNum[i][j] = Random.Range(5, 7);

					if (j == 3)
						m_hideNum[i][0] = j;
				}
			}
		}

		// Block size from the prefab's bounds; all stack, ghost and carry positions are multiples
		// of it.
		m_rectSizeX = m_rectPrefab.GetComponent<Renderer>().bounds.size.x;
		m_rectSizeY = m_rectPrefab.GetComponent<Renderer>().bounds.size.y;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
		GameObject BK1 = Instantiate(m_BK1Prefab);
		BK1.transform.position = new Vector3(0, 5.6f, 0);
	}

	protected override void BuildSectionUI()
	{
		m_parent = new GameObject("Parent");

		m_duringAnimation = true;
		m_loop = 0;

		m_isDrawLine = false;

		// Builds 50 stacks 2 units apart, starting at x 4.75. Inside a stack i counts down, so the
		// first block made (i == m_Num) is the top one and becomes the root, and later blocks are
		// parented to it and named by height. The m_rectR[j] indexing relies on the list being
		// empty on entry.
		for (int j = 0; j < 50; j++)
			for (int i = m_Num[m_currentTest]; i > 0; i--)
			{
				GameObject rect = Instantiate(m_rectPrefab);
				rect.transform.position = new Vector3(4.75f + j * 2, -0.2f + (i - 1) * m_rectSizeY, 0);
			
				if (i == m_Num[m_currentTest])
				{
					m_rectR.Add(rect);
					m_rectR[j].name = j.ToString();
					m_rectR[j].transform.SetParent(m_parent.transform);
				}
				else
				{
					rect.transform.SetParent(m_rectR[j].transform);
					rect.name = i.ToString();
				}				
			}

		// One header row plus one row per factor; level 2 test 2 has 5 factors, so 6 rows.
		int BoxLength = 4;

		if (m_currentLevel == 2)
		{
			if (m_currentTest < 2)
				BoxLength = 5;
			else
				BoxLength = 6;
		}
		if (m_currentLevel == 3)
		{
			BoxLength = 5;
		}

		for (int i = 0; i < BoxLength; i++)
		{
			// Header row from its own prefabs, with the right cell placed flush right of the left
			// one and overlapping it by 0.07.
			if (i == 0)
			{
				m_L.Add(Instantiate(m_LRectPrefab));
				m_L[i].transform.position = new Vector3(-7, 2, 0);
				m_L[i].transform.SetParent(m_parent.transform);

				m_R.Add(Instantiate(m_RRectPrefab));
				m_R[i].transform.position = new Vector3(m_L[i].transform.position.x + m_L[i].transform.GetComponent<Renderer>().bounds.size.x - 0.07f, m_L[i].transform.position.y, 0);
				m_R[i].transform.SetParent(m_parent.transform);
				continue;
			}

			m_L.Add(Instantiate(m_rectBoxPrefab));
			// Each row sits under the previous one: its y is the previous y minus the mean of the
			// two heights, plus a 0.07 overlap.
			m_L[i].transform.position = new Vector3(-7, m_L[i - 1].transform.position.y - (m_L[i - 1].GetComponent<Renderer>().bounds.size.y + m_L[i].GetComponent<Renderer>().bounds.size.y) / 2 + 0.07f, 0);
			m_L[i].transform.SetParent(m_parent.transform);
			// Each number lives twice, as TextMesh text that later code parses and compares, and
			// as digit sprites named by their digit that later code recolours.
			m_L[i].transform.Find("text").GetComponent<TextMesh>().text = m_indexNum[m_currentTest][i - 1].ToString();
			GameObject inset = Instantiate(m_numPrefab.transform.Find(m_indexNum[m_currentTest][i - 1].ToString()).gameObject);
			inset.transform.SetParent(m_L[i].transform.Find("text"));
			inset.transform.localPosition = Vector3.zero;
			inset.name = m_indexNum[m_currentTest][i - 1].ToString();

			m_R.Add(Instantiate(m_rectBoxPrefab));
			m_R[i].transform.position = new Vector3(m_L[i].transform.position.x + m_L[i].transform.GetComponent<Renderer>().bounds.size.x - 0.07f, m_L[i].transform.position.y, 0);
			m_R[i].transform.SetParent(m_parent.transform);
			// Product sprites: for 4×3=12 the ones sprite "2" shifts to +0.225 and a tens sprite
			// "1" goes to −0.225.
			int RectNum = m_indexNum[m_currentTest][i - 1] * m_Num[m_currentTest];
			m_R[i].transform.Find("text").GetComponent<TextMesh>().text = RectNum.ToString();
			inset = Instantiate(m_numPrefab.transform.Find((RectNum % 10).ToString()).gameObject);
			inset.transform.SetParent(m_R[i].transform.Find("text"));
			inset.transform.localPosition = Vector3.zero;
			inset.name = (RectNum % 10).ToString();
			if (RectNum >= 10)
			{
				inset.transform.localPosition = new Vector3(0.225f, 0, 0);
				inset = Instantiate(m_numPrefab.transform.Find((RectNum / 10).ToString()).gameObject);
				inset.transform.SetParent(m_R[i].transform.Find("text"));
				inset.transform.localPosition = new Vector3(-0.225f, 0, 0);
				inset.name = (RectNum / 10).ToString();
			}

			// A hidden product has its text switched off and gets an input box by digit count: "X"
			// for one digit, "D" for two. The name is what ContinueClick and MouseDown branch on.
			for (int j = 0; j < m_hideNum[m_currentTest].Length; j++)
			{
				if (i == m_hideNum[m_currentTest][j] + 1)
				{
					m_R[i].transform.Find("text").gameObject.SetActive(false);

					if (RectNum < 10)
					{
						m_inputBox.Add(Instantiate(m_digitButtonXPrefab.transform.Find("inputBox").gameObject));
						m_inputBox[m_inputBox.Count - 1].name = "X";
					}
					else
					{
						m_inputBox.Add(Instantiate(m_digitButtonDPrefab.transform.Find("inputBox").gameObject));
						m_inputBox[m_inputBox.Count - 1].name = "D";
					}
					m_inputBox[m_inputBox.Count - 1].transform.position = m_R[i].transform.Find("text").position;
					m_inputBox[m_inputBox.Count - 1].transform.SetParent(m_R[i].transform);
				}
			}
		}

		m_currentTestIsCorrect = true;

		ChangeiOSConfirmButton(false);

		p_player.SetActive(false);
		// Starts off to the right at x 16 and slides to 0 in 1 s; ContinueClick runs when the
		// slide ends.
		m_parent.transform.position = new Vector3(16, 0, 0);

		if (m_currentLevel < 3)
			p_player.transform.position = new Vector3(-7.2f, -0.4f, 0);
		else
			p_player.transform.position = new Vector3(-9, 0.6f, 0);

		iTween.MoveTo(m_parent, iTween.Hash("x", 0f, "easeType", "linear", "time", 1.0f, "oncomplete", "ContinueClick", "onCompleteTarget", gameObject));

    }

	void ContinueClick()
	{
		// The two-digit counter restarts for every box.
		m_clicNum = 0;

		// While boxes remain, input is unblocked and the pad opens beside box m_loop. After the
		// last box, m_loop restarts at row 1, skipping the header, and the check runs with input
		// still blocked.
		if (m_loop < m_inputBox.Count)
		{
			m_duringAnimation = false;		

			if (m_inputBox[m_loop].name == "X")
			{
				m_inputBox[m_loop].transform.Find("line").gameObject.SetActive(true);
				m_inputBox[m_loop].transform.Find("down").gameObject.SetActive(false);

				m_digitButton = Instantiate(m_digitButtonXPrefab);
			}
			else
			{
				m_digitButton = Instantiate(m_digitButtonDPrefab);

				m_inputBox[m_loop].transform.Find("line").gameObject.SetActive(true);
				m_inputBox[m_loop].transform.Find("ten").Find("enter").gameObject.SetActive(true);
				m_inputBox[m_loop].transform.Find("ten").Find("down").gameObject.SetActive(false);
			}

			// The pad sits at the box's height, centred; its own template input box is hidden.
			m_digitButton.transform.position = new Vector3(0, m_inputBox[m_loop].transform.position.y, 0);
			m_digitButton.transform.SetParent(m_parent.transform);
			m_digitButton.transform.Find("inputBox").gameObject.SetActive(false);

			// The correct text and sprites are cleared, so the row ends up holding the player's
			// answer, which the block count is later checked against.
			m_hideObj = m_R[m_hideNum[m_currentTest][m_loop] + 1];
			m_hideObj.transform.Find("text").GetComponent<TextMesh>().text = string.Empty;

			foreach (Transform child in m_hideObj.transform.Find("text"))
			{
				Destroy(child.gameObject);
			}
		}
		else
		{
			m_loop = 1;
			StartCoroutine(SetRect());
		}
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		// All input is ignored while an animation or check runs.
		if (m_duringAnimation)
			return;

		base.MouseActions(sender, eventString);

		if (p_blocked)
			return;

		// Redo fires on press and does not return, so the checks below still run for that event.
		if (sender == p_redo && eventString == "down")
			RedoCurrentTest();

		if (sender.transform.parent == p_statusBar.transform)
			return;

		// On tablets, "enter" and "down" only highlight. The action fires on "up" for whatever
		// object was last highlighted, which need not be the sender of the "up".
		if (ResourceManager.Instance.isTablet)
		{			
			if (sender == p_iOSConfirmButton)
				return;

			if (eventString == "enter" || eventString == "down")
			{
				if (m_clickObj)
					MouseExit(m_clickObj);

				m_clickObj = sender;
				MouseEnetr(sender);
			}
			if (eventString == "exit" && m_clickObj && sender == m_clickObj)
			{
				MouseExit(m_clickObj);
				m_clickObj = null;
			}

			if (eventString == "up" && m_clickObj)
			{
				MouseExit(m_clickObj);
				MouseDown(m_clickObj);

				m_clickObj = null;
			}

			return;
		}

		// On desktop, hover highlights and a press commits at once.
		if (eventString == "enter")
			MouseEnetr(sender);

		if (eventString == "exit")
			MouseExit(sender);

		if (eventString == "down")
			MouseDown(sender);		
	}

	void MouseDown(GameObject sender)
	{
		// An "X" child means a one-digit box, so any key completes it; pressing "6" sets the text
		// and adds sprite "6".
		if (m_hideObj.transform.Find("X"))
		{
			m_duringAnimation = true;

			m_hideObj.transform.Find("X").Find("text").GetComponent<TextMesh>().text = sender.name;
			GameObject inset = Instantiate(m_numPrefab.transform.Find(sender.name).gameObject);
			inset.name = sender.name;
			inset.transform.position = m_hideObj.transform.position;
			inset.transform.SetParent(m_hideObj.transform.Find("text"));

			m_hideObj.transform.Find("text").GetComponent<TextMesh>().text = sender.name;
			m_hideObj.transform.Find("text").gameObject.SetActive(true);

			// Removes the pad and the box, then advances to the next box or starts the check.
			Destroy(m_digitButton);
			Destroy(m_hideObj.transform.Find("X").gameObject);

			m_loop++;
			ContinueClick();
			return;
		}

		// Back (visible only after a tens digit) returns to the tens place: it clears both digits,
		// re-enables the 0 key, restores the index scale of 4 and the tens label, and takes
		// m_clicNum from 1 to 0.
		if (sender.name == "back")
		{
			m_inputBox[m_loop].transform.Find("ten").Find("enter").gameObject.SetActive(true);
			m_inputBox[m_loop].transform.Find("ten").Find("down").gameObject.SetActive(false);
			m_inputBox[m_loop].transform.Find("one").Find("enter").gameObject.SetActive(false);
			m_inputBox[m_loop].transform.Find("one").Find("down").gameObject.SetActive(true);

			m_inputBox[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().text = string.Empty;
			m_inputBox[m_loop].transform.Find("one").Find("text").GetComponent<TextMesh>().text = string.Empty;

			m_digitButton.transform.Find("index").localScale = new Vector3(4, 1, 1);
			m_digitButton.transform.Find("back").gameObject.SetActive(false);
			m_digitButton.transform.Find("0").Find("down").gameObject.SetActive(false);
			m_digitButton.transform.Find("0").GetComponent<BoxCollider2D>().enabled = true;
			m_digitButton.transform.Find("0").GetComponent<OnMouseAction>().enabled = true;
			m_digitButton.transform.Find("text").GetComponent<TextMesh>().text = "十位";

			m_clicNum--;

			return;
		}

		// The first key is the tens digit. Choosing 0 disables the 0 key, so the ones digit cannot
		// also be 0.
		if (m_clicNum == 0)
		{
			m_inputBox[m_loop].transform.Find("ten").Find("enter").gameObject.SetActive(false);
			m_inputBox[m_loop].transform.Find("ten").Find("down").gameObject.SetActive(false);
			m_inputBox[m_loop].transform.Find("one").Find("enter").gameObject.SetActive(true);
			m_inputBox[m_loop].transform.Find("one").Find("down").gameObject.SetActive(false);

			m_inputBox[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().text = sender.name;

			if (sender.name == "0")
			{
				sender.transform.Find("down").gameObject.SetActive(true);
				sender.GetComponent<BoxCollider2D>().enabled = false;
				sender.GetComponent<OnMouseAction>().enabled = false;
			}

			m_inputBox[m_loop].transform.Find("one").Find("text").GetComponent<TextMesh>().text = string.Empty;

			m_digitButton.transform.Find("index").localScale = new Vector3(2, 1, 1);
			m_digitButton.transform.Find("back").gameObject.SetActive(true);
			m_digitButton.transform.Find("back").Find("enter").gameObject.SetActive(false);
			m_digitButton.transform.Find("text").GetComponent<TextMesh>().text = "个位";

			m_clicNum++;
		}
		else if (m_clicNum == 1)
		{
			m_inputBox[m_loop].transform.Find("one").Find("enter").gameObject.SetActive(false);
			m_inputBox[m_loop].transform.Find("one").Find("down").gameObject.SetActive(false);

			m_inputBox[m_loop].transform.Find("one").Find("text").GetComponent<TextMesh>().text = sender.name;
			m_clicNum++;
		}

		// Builds the answer sprites: the ones digit sits centred, unless the tens digit is not 0,
		// in which case it moves to +0.225 and the tens digit goes to −0.225.
		if (m_clicNum > 1)
		{
			m_duringAnimation = true;

			GameObject inset = Instantiate(m_numPrefab.transform.Find(sender.name).gameObject);
			inset.name = sender.name;
			inset.transform.SetParent(m_hideObj.transform.Find("text"));
			inset.transform.localPosition = Vector3.zero;

			if (m_inputBox[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().text !="0")
			{
				inset.transform.localPosition = new Vector3(0.225f, 0, 0);
				inset = Instantiate(m_numPrefab.transform.Find(m_inputBox[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().text).gameObject);
				inset.name = m_inputBox[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().text;
				inset.transform.SetParent(m_hideObj.transform.Find("text"));
				inset.transform.localPosition = new Vector3(-0.225f, 0, 0);
			}

			// The row text becomes the tens and ones text joined.
			m_hideObj.transform.Find("text").GetComponent<TextMesh>().text = m_inputBox[m_loop].transform.Find("ten").Find("text").GetComponent<TextMesh>().text + m_inputBox[m_loop].transform.Find("one").Find("text").GetComponent<TextMesh>().text;
			m_hideObj.transform.Find("text").gameObject.SetActive(true);

			Destroy(m_digitButton);
			Destroy(m_hideObj.transform.Find("D").gameObject);

			m_loop++;
			ContinueClick();
		}
	}
	/// <summary>
	/// Hover highlight: switches on the object's "enter" child.
	/// </summary>
	void MouseEnetr(GameObject sender)
	{
		sender.transform.Find("enter").gameObject.SetActive(true);
	}

	void MouseExit(GameObject sender)
	{
		sender.transform.Find("enter").gameObject.SetActive(false);
	}
  
	protected override void NewTest()
	{
		// Objects under m_parent go with it. The lists are then emptied so BuildSectionUI can
		// refill them from index 0.
		Destroy(m_parent);
       
        m_button.Clear();
        m_rectR.Clear();
        m_R.Clear();
        m_L.Clear();
        m_inputBox.Clear();
		m_hideRect.Clear();
		m_moveRect.Clear();
		m_RemoveRect.Clear();

        m_duringAnimation = false;

		BuildSectionUI();
	}

	void RedoCurrentTest()
    {
		// NewTest rebuilds the UI, which sets the flag to true, so the false assignment has to
		// come after it.
		NewTest();
        m_currentTestIsCorrect = false;
    }

    /// <summary>
    /// Called by name from an iTween oncomplete and from Error.
    /// </summary>
    void Finish()
    {
        OnTestFinished();
    }

	IEnumerator SetRect()
	{
		// Highlights both cells of row m_loop.
		m_L[m_loop].transform.Find("enter").gameObject.SetActive(true);
		m_R[m_loop].transform.Find("enter").gameObject.SetActive(true);

		m_moveText = Instantiate(m_R[m_loop].transform.Find("text").gameObject);
		m_moveText.transform.position = m_R[m_loop].transform.Find("text").position;
		
		// The number of ghost blocks is the right-hand value, which may be the player's typed
		// answer.
		int RectNum = int.Parse(m_R[m_loop].transform.Find("text").GetComponent<TextMesh>().text);

		// Shows each digit through its same-named inner child and hides the outer sprite.
		foreach (Transform child in m_R[m_loop].transform.Find("text"))
		{
			child.Find((child.gameObject.name)).gameObject.SetActive(true);
			child.GetComponent<SpriteRenderer>().enabled = false;
		}

		foreach (Transform child in m_moveText.transform)
		{
			child.GetComponent<SpriteRenderer>().color = Color.blue;
		}

		GameObject go = m_moveText;
		iTween.MoveTo(go, iTween.Hash("x", m_moveText.transform.position.x+1.5f,  "easeType", "linear", "time", 0.5f));

		// Each wait runs slightly longer than its 0.5 s tween so the motion finishes before the
		// next step.
		yield return new WaitForSeconds(0.55f);
		
		// Column height is the largest multiple of the multiplier up to 10 (9 for 3, 10 for 2 or
		// 1), so a stack never splits across two columns.
		int maxNum = 10 / m_Num[m_currentTest] * m_Num[m_currentTest];
		// Centres the column on the text: for RectNum 6 and multiplier 2, the bottom is 3 block
		// heights below it.
		float PosY = m_moveText.transform.position.y - (maxNum > RectNum ? m_rectSizeY * RectNum / 2 : maxNum * m_rectSizeY / 2);

		// The top is held at or below 2.5; the −4 floor is applied last, so it wins.
		if (maxNum >= RectNum && PosY + RectNum * m_rectSizeY > 2.5f)
			PosY -= (PosY + RectNum * m_rectSizeY - 2.5f);

		if (maxNum < RectNum && PosY + maxNum * m_rectSizeY > 2.5f)
			PosY -= (PosY + maxNum * m_rectSizeY - 2.5f);

		if (PosY < -4)
			PosY = -4;

		for (int i = 0; i < RectNum; i++)
		{
			m_hideRect.Add(Instantiate(m_rectPrefab));
			m_hideRect[i].transform.SetParent(m_parent.transform);
			// With maxNum 9 and RectNum 15, blocks 0–8 fill column 0 and blocks 9–14 fill rows 0–5
			// of a column 1.5 further right.
			m_hideRect[i].transform.position = new Vector3(m_moveText.transform.position.x + 1.5f + 1.5f * (i / maxNum), PosY + m_rectSizeY * (i % (maxNum > RectNum ? RectNum : maxNum)), 0);
			// Translucent ghosts stay hidden until the lines reach them.
			m_hideRect[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
			foreach (Transform child in m_hideRect[i].transform)
			{
				child.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.25f);
			}

			m_hideRect[i].SetActive(false);

			// Empty endpoints start beside the text and tween to each ghost's top-left corner
			// while Update draws lines to them.
			m_moveRect.Add(new GameObject("line"));
			m_moveRect[i].transform.position = new Vector3(m_moveText.transform.position.x + 0.5f, m_moveText.transform.position.y, 0);
		}

		m_isDrawLine = true;

		for (int i = 0; i < m_moveRect.Count; i++)
		{
			GameObject go1 = m_moveRect[i];
			iTween.MoveTo(go1, iTween.Hash("x", m_hideRect[i].transform.position.x - m_rectSizeX / 2, "y", m_hideRect[i].transform.position.y + m_rectSizeY / 2, "easeType", "linear", "time", 0.5f));
		}		

		yield return new WaitForSeconds(0.55f);

		m_isDrawLine = false;

		for (int i = 0; i < m_hideRect.Count; i++)
		{
			m_hideRect[i].SetActive(true);

			Destroy(m_moveRect[i]);
		}

		m_moveRect.Clear();

		yield return new WaitForSeconds(0.25f);

		VectorLine.Destroy(ListLines);
		ListLines.Clear();

		Destroy(m_moveText);

		// The left factor gives the number of carriers.
		m_moveText = Instantiate(m_L[m_loop].transform.Find("text").gameObject);
		m_moveText.transform.position = m_L[m_loop].transform.Find("text").position;

		RectNum = int.Parse(m_L[m_loop].transform.Find("text").GetComponent<TextMesh>().text);

		foreach (Transform child in m_L[m_loop].transform.Find("text"))
		{
			child.GetComponent<SpriteRenderer>().color = Color.gray;
		}

		foreach (Transform child in m_moveText.transform)
		{
			child.GetComponent<SpriteRenderer>().color = Color.blue;
		}
		iTween.MoveTo(m_moveText, iTween.Hash("x", 0, "y", 3.2f, "easeType", "linear", "time", 0.5f)); 

		yield return new WaitForSeconds(0.55f);

		for (int i = 0; i < RectNum; i++)
		{
			// Each carrier is a copy of the header's "enter" child, whose "line" and "down"
			// children the carry steps animate.
			m_button.Add(Instantiate(m_L[0].transform.Find("enter").gameObject));
			m_button[i].transform.position = new Vector3(0, 5.05f, 0);
		}

		m_isDrawLine1 = true;

		// Spreads carriers evenly about x 0 with spacing 1.5555556; three carriers land at −1.556,
		// 0 and 1.556.
		float PosX = 1.5555556f * (m_button.Count - 1) / 2;
		for (int i = 0; i < m_button.Count; i++)
		{
			iTween.MoveTo(m_button[i], iTween.Hash("x", -PosX + i * 1.5555556f, "easeType", "linear", "time", 0.5f));
		}

		yield return new WaitForSeconds(0.55f);

		m_isDrawLine1 = false;

		Destroy(m_moveText);

		VectorLine.Destroy(ListLines);
		ListLines.Clear();

		m_helicopterNum = 0;

		yield return new WaitForSeconds(0.5f);

		StartCoroutine(MoveButtonToRectX());
	}

	IEnumerator MoveButtonToRectX()
	{
		// Carries with the last carrier. Every completion chain ends in MoveButton, which removes
		// that carrier and comes back here, so this runs once per carrier and then falls to the
		// count step.
		if (m_button.Count > 0 && m_currentTestIsCorrect)
		{
			GameObject go = m_button[m_button.Count - 1];
			iTween.MoveTo(go, iTween.Hash("x", m_rectR[0].transform.position.x, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectY", "onCompleteTarget", gameObject));
		}
		else
		{
			m_moveText = Instantiate(m_R[m_loop].transform.Find("text").gameObject);
			m_moveText.transform.position = new Vector3(m_R[m_loop].transform.Find("text").position.x + 1.5f, m_R[m_loop].transform.Find("text").position.y, 0);

			// Each carried stack adds its root plus its non-U/R children to this count.
			int RectNum = m_RemoveRect.Count;
			m_moveText.GetComponent<TextMesh>().text = RectNum.ToString();
			// Destroy is deferred, so this loop sees only the copied digit sprites, not the ones
			// added below.
			foreach (Transform child in m_moveText.transform)
			{
				Destroy(child.gameObject);
			}
			
			m_moveText.transform.SetParent(m_parent.transform);

			// A one-shot bundle from the count to each delivered block's corner, with both flags
			// false.
			drawBundleLines(m_RemoveRect, m_moveText);
			GameObject inset = Instantiate(m_numPrefab.transform.Find((RectNum % 10).ToString()).gameObject);
			inset.transform.SetParent(m_moveText.transform);
			inset.GetComponent<SpriteRenderer>().color = Color.blue;
			inset.transform.position = m_moveText.transform.position;
			if (RectNum > 9)
			{			
				inset.transform.localPosition = new Vector3(0.225f, 0, 0);
				inset = Instantiate(m_numPrefab.transform.Find((RectNum/10).ToString()).gameObject);
				inset.transform.SetParent(m_moveText.transform);
				inset.GetComponent<SpriteRenderer>().color = Color.blue;
				inset.transform.localPosition = new Vector3(-0.225f, 0, 0);
			}

			yield return new WaitForSeconds(0.5f);

			VectorLine.Destroy(ListLines);
			ListLines.Clear();

			GameObject go = m_moveText;
			iTween.MoveTo(go, iTween.Hash("x", m_R[m_loop].transform.Find("text").position.x + 0.5f, "easeType", "linear", "time", 0.5f));
	
			yield return new WaitForSeconds(0.5f);

			// A plain string comparison of the row text with the count.
			if (m_R[m_loop].transform.Find("text").GetComponent<TextMesh>().text == m_moveText.GetComponent<TextMesh>().text)
			{
				GameObject go1 = m_moveText;
				iTween.MoveTo(go1, iTween.Hash("x", m_R[m_loop].transform.Find("text").position.x, "easeType", "linear", "time", 0.1f)); 

				yield return new WaitForSeconds(0.15f);

				foreach (Transform child in m_R[m_loop].transform.Find("text"))
				{
					Destroy(child.gameObject);
				}

				foreach (Transform child in m_moveText.transform)
				{
					child.GetComponent<SpriteRenderer>().color = Color.green;
				}

				// The count copy replaces the row's digits and turns green.
				m_moveText.transform.SetParent(m_R[m_loop].transform.Find("text"));

				for (int i = 0; i < m_hideRect.Count; i++)
				{
					Destroy(m_hideRect[i]);
				}
				m_hideRect.Clear();

				for (int i = 0; i < m_RemoveRect.Count; i++)
				{
					Destroy(m_RemoveRect[i]);
				}
				m_RemoveRect.Clear();


				m_L[m_loop].transform.Find("enter").gameObject.SetActive(false);
				m_R[m_loop].transform.Find("enter").gameObject.SetActive(false);

				yield return new WaitForSeconds(0.5f);

				m_loop++;

				// Moves to the next row, or finishes the test; after the second of 4 tests, the
				// percentage is 0.5.
				if (m_loop < m_L.Count)
					StartCoroutine(SetRect());
				else
				{
					m_currentTest++;
					float percentage = (float)m_currentTest / (float)m_maxTest;
					UpdateStatusBarOnSuccess(percentage);

					// A tween with only a time serves as a 1.5 s delay before Finish.
					iTween.MoveTo(gameObject, iTween.Hash("time", 1.5f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
				}
			}
			else
			{
				StartCoroutine(Error());
			}
		}
	}

	IEnumerator Error()
	{
		// Flashes three times, 0.5 s per cycle, then calls Finish without advancing m_currentTest.
		UpdateStatusBarOnFailure();		

		for (int i = 0; i < 3; i++)
		{
			foreach (Transform child in m_R[m_loop].transform.Find("text"))
			{
				child.Find((child.gameObject.name)).GetComponent<SpriteRenderer>().color = Color.black;
			}

			foreach (Transform child in m_moveText.transform)
			{
				child.GetComponent<SpriteRenderer>().color = Color.red;
			}
			yield return new WaitForSeconds(0.25f);
			foreach (Transform child in m_R[m_loop].transform.Find("text"))
			{
				child.Find((child.gameObject.name)).GetComponent<SpriteRenderer>().color = Color.red;
			}

			foreach (Transform child in m_moveText.transform)
			{
				child.GetComponent<SpriteRenderer>().color = Color.blue;
			}
			yield return new WaitForSeconds(0.25f);
		}
		yield return new WaitForSeconds(0.5f);
		Finish();
	}

	void MoveButtonToRectY()
	{
		// Stretches the line down so the "down" part ends 1.48 above the front stack. The target
		// scale is distance / bounds.y × localScale.y; a distance of 3 with bounds 1 at scale 0.5
		// gives 1.5.
		float move = m_button[m_button.Count - 1].transform.Find("line").position.y - (m_rectR[0].transform.position.y  + 1.48f);

		move = move / m_button[m_button.Count - 1].transform.Find("line").GetComponent<Renderer>().bounds.size.y * m_button[m_button.Count - 1].transform.Find("line").localScale.y;
		iTween.ScaleTo(m_button[m_button.Count - 1].transform.Find("line").gameObject, iTween.Hash("y", move, "easeType", "linear", "time", 0.5f));

		iTween.MoveTo(m_button[m_button.Count - 1].transform.Find("down").gameObject, iTween.Hash("y", m_rectR[0].transform.position.y  + 1.48f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectY1", "onCompleteTarget", gameObject));
	}

	void MoveButtonToRectY1()
	{
		// Attaching the stack to "down" lifts it with the part to 4.0 above its rest height.
		m_rectR[0].transform.SetParent(m_button[m_button.Count-1].transform.Find("down"));

		float move = m_button[m_button.Count - 1].transform.Find("line").position.y - (m_rectR[0].transform.position.y  + 4.0f);

		move = move / m_button[m_button.Count - 1].transform.Find("line").GetComponent<Renderer>().bounds.size.y * m_button[m_button.Count - 1].transform.Find("line").localScale.y;
		iTween.ScaleTo(m_button[m_button.Count - 1].transform.Find("line").gameObject, iTween.Hash("y", move, "easeType", "linear", "time", 0.5f));

		iTween.MoveTo(m_button[m_button.Count - 1].transform.Find("down").gameObject, iTween.Hash("y", m_rectR[0].transform.position.y  + 4.0f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDX", "onCompleteTarget", gameObject));
	}

	void MoveButtonToRectDX()
	{
		// The stack now follows the carrier root sideways.
		m_rectR[0].transform.SetParent(m_button[m_button.Count - 1].transform);

		// Stack k's top block belongs at ghost index k*m_Num + m_Num − 1; with multiplier 2 the
		// second stack uses index 3. The fallback runs when the ghosts run out, that is, when the
		// right-hand value is below carriers × multiplier.
		if (m_helicopterNum * m_Num[m_currentTest] + m_Num[m_currentTest] - 1 < m_hideRect.Count)
			iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_hideRect[m_helicopterNum * m_Num[m_currentTest] + m_Num[m_currentTest] - 1].transform.position.x, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", gameObject));
		else
		{
			int maxNum = 10 / m_Num[m_currentTest] * m_Num[m_currentTest];

			// Fallback column: with multiplier 3 and maxNum 9, stack 3 gives 9/9 = 1, one column
			// to the right.
			float PosX = ExtraRectBase().x + 1.5f * (m_helicopterNum * m_Num[m_currentTest]/maxNum);
			iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", PosX, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", gameObject));
		}
	}

	void MoveButtonToRectDY()
	{
		// Detached so only the stack drops, not the carrier.
		m_rectR[0].transform.SetParent(m_parent.transform);

		if (m_helicopterNum * m_Num[m_currentTest] + m_Num[m_currentTest] - 1 < m_hideRect.Count)
			iTween.MoveTo(m_rectR[0], iTween.Hash("y", m_hideRect[m_helicopterNum * m_Num[m_currentTest] + m_Num[m_currentTest] - 1].transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", gameObject));
		else
		{
			int maxNum = 10 / m_Num[m_currentTest] * m_Num[m_currentTest];

			// Fallback height: with multiplier 3 and stack 4, 12 % 9 = 3 and Remain is 6, so the
			// top lands 5 block heights above the base, covering rows 3–5.
			int Remain = m_helicopterNum * m_Num[m_currentTest] % maxNum;
			Remain += m_Num[m_currentTest];
			float PosY = ExtraRectBase().y + m_rectSizeY * Remain - m_rectSizeY;
		
			iTween.MoveTo(m_rectR[0], iTween.Hash("y", PosY, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", gameObject));
		}			
	}

	// Position of the first target block, or where SetRect would have placed it when there are
	// no target blocks.
	private Vector3 ExtraRectBase()
	{
		if(m_hideRect.Count > 0)
		{
			return m_hideRect[0].transform.position;
		}
		// The x offset equals SetRect's two 1.5 shifts; y is only clamped to SetRect's −4 and 2.5
		// limits.
		Vector3 p = m_R[m_loop].transform.Find("text").position;
		return new Vector3(p.x + 3f, Mathf.Clamp(p.y, -4f, 2.5f), 0f);
	}
	
	void RemoveButton()
	{
		// Records the delivered blocks; children named U or R are not counted.
		m_RemoveRect.Add(m_rectR[0]);
		foreach (Transform child in m_rectR[0].transform)
		{
			if (child.gameObject.name != "U" && child.gameObject.name != "R")
				m_RemoveRect.Add(child.gameObject);
		}
		m_rectR.Remove(m_rectR[0]);

		// Shifts the remaining stacks left by their 2-unit spacing, so the next stack takes the
		// front position.
		for (int i = 0; i < m_rectR.Count; i++)
		{
			iTween.MoveBy(m_rectR[i], iTween.Hash("x", -2.0f, "easeType", "linear", "time", 0.5f));
		}

		// The carrier leaves to x −10, and MoveButton then removes it.
		iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", -10.0f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButton", "onCompleteTarget", gameObject));
	}

	void MoveButton()
	{
		Destroy(m_button[m_button.Count - 1]);
		m_button.Remove(m_button[m_button.Count - 1]);

		// Advances the slot for the next carried stack before the loop re-enters
		// MoveButtonToRectX.
		m_helicopterNum++;

		StartCoroutine(MoveButtonToRectX());
	}

	void drawBundleLines(List<GameObject> t1, GameObject t2)
	{
		// Only one bundle of lines exists at a time.
		VectorLine.Destroy(ListLines);
		ListLines.Clear();

		for (int j = 0; j < t1.Count; j++)
		{
			// The endpoints depend on the flag: from the right of t2 to each target's position;
			// from above t2 to 1 below each carrier; or, with neither flag, to each block's
			// top-left corner.
			if (m_isDrawLine)
			{
				linePoints[0] = new Vector2(t2.transform.position.x + 0.5f, t2.transform.position.y);
				linePoints[1] = new Vector2(t1[j].transform.position.x, t1[j].transform.position.y);
			}
			else
			if (m_isDrawLine1)
			{
				linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y + 0.25f);
				linePoints[1] = new Vector2(t1[j].transform.position.x, t1[j].transform.position.y - 1.0f);
			}
			else
			{
				linePoints[0] = new Vector2(t2.transform.position.x + 0.5f, t2.transform.position.y);
				linePoints[1] = new Vector2(t1[j].transform.position.x - m_rectSizeX/2, t1[j].transform.position.y + m_rectSizeY/2);
			}

			line = new Vectrosity.VectorLine ("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(Color.blue);
			line.Draw();

			ListLines.Add(line);
		}

		// Sets the Vectrosity canvas to world space at sorting order 4 so the lines draw among the
		// sprites.
		if (GameObject.Find("VectorCanvas"))
		{
			GameObject go = GameObject.Find("VectorCanvas");
			go.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			go.GetComponent<Canvas>().sortingOrder = 4;
		}			
	}
}
