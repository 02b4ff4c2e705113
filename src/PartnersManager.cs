/*
 * Runs a number-pairs exercise. Each test shows a target number on a ground strip and scatters
 * number tiles whose values come in pairs that add up to that target. The player picks two tiles,
 * which turn into pink and yellow bars sized to their share of the ground's width.
 * InitGameVariables draws every test's target, tile values and positions once. BuildSectionUI then
 * lays out the test at m_currentTest from that data, so a redo rebuilds the same layout. Clicks go
 * from MouseActions to MouseDown, whose iTween moves call back into ChangeToLeftSquare and
 * ChangeToRightSquare; the latter checks the sum and hands off to CorrectAnimation (stacks a
 * finished row) or ErrorAnimation (shows an overshoot or a red gap), with m_index,
 * m_duringAnimation and m_controlRodo gating input throughout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Manager class for section 2: How many seats are empty? What's the sum?
/// </summary>
public class PartnersManager : SectionManager
{
	#region Private variables

	// UI object references.
	private GameObject m_ground;

	private GameObject m_line;
	private GameObject m_SquareToPlus;
	private GameObject m_numSquare;
	private GameObject m_arrow;
	private GameObject m_pinkSquare;
	private GameObject m_yellowSquare;
	private GameObject m_redSquare;
	private GameObject m_parent;
	private GameObject m_pos;
	private GameObject m_topWood;

	// Prefab object references.
	private GameObject m_groundPrefab;

	private GameObject m_numSquarePrefab;
	private GameObject m_arrowPrefab;
	private GameObject m_pinkSquarePrefab;
	private GameObject m_yellowSquarePrefab;
	private GameObject m_squarePosPrefab;
	private Sprite m_BGPrefab;
	private GameObject m_topWoodPrefab;

	/// <summary>
	/// Candidate tile positions, refilled from m_squarePosPrefab's children for each test in
	/// InitGameVariables and emptied again at the end of that pass.
	/// </summary>
	private List<Vector3> m_squarePosList = new List<Vector3>();
	private List<GameObject> m_squareList = new List<GameObject>();
	/// <summary>
	/// Scratch list of accepted pair values while one test is being generated.
	/// </summary>
	private List<int> m_tempList = new List<int>();
	/// <summary>
	/// Tiles picked in the current pair: index 0 is the left (pink) pick and index 1 the right
	/// (yellow) pick; cleared after each correct pair.
	/// </summary>
	private List<GameObject> m_clickSquareList = new List<GameObject>();
	/// <summary>
	/// Bars of the current pair, at most one each; ChangeToLeftSquare and ChangeToRightSquare read
	/// index 0.
	/// </summary>
	private List<GameObject> m_pinkList = new List<GameObject>();
	private List<GameObject> m_yellowList = new List<GameObject>();


	// Custom variables for game managment.
	private int m_currentTest;

	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set by the second pick; while true, MouseActions drops every event until CorrectAnimation
	/// resets it or NewTest runs.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Starts at 7 so InitGameVariables can size its arrays, then is lowered for some levels.
	/// </summary>
	private int m_maxTest = 7;
	private int m_currentLevel;
	/// <summary>
	/// Target sum for each test.
	/// </summary>
	private int[] m_randomNum;
	/// <summary>
	/// Per test, tile values in pair order; each two consecutive entries sum to that test's target.
	/// </summary>
	private List<int>[] m_randomSquareNum;
	/// <summary>
	/// Per test, tile positions at the same indices as m_randomSquareNum.
	/// </summary>
	private List<Vector3>[] m_randomPos;
	private float m_squareHeight;
	/// <summary>
	/// Picks made in the current pair: 1 after the first, 2 after the second, and back to 0 on
	/// reset.
	/// </summary>
	private int m_index;
	/// <summary>
	/// Rows completed in the current test; it also sets the height at which the next row is drawn.
	/// </summary>
	private int m_correctIndex;
	/// <summary>
	/// True from a tile pick until its move ends; blocks redo and the return, info and gold
	/// buttons.
	/// </summary>
	private bool m_controlRodo;

	// iOS devices special variable
	private GameObject m_iosObj;

	private GameObject m_confirmedResult;

	#endregion Private variables

	#region MonoBehaviour functions

	// Use this for initialization
	private void Start()
	{
		BuildCommonUI();

		// Prefabs must load before InitGameVariables, which measures the pink prefab and reads the
		// position prefab's children. InitGameVariables in turn must run before BuildSectionUI,
		// which indexes the arrays it fills.
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();

		m_currentTest = 0;
		BuildSectionUI();
	}

	// Update is called once per frame
	private void Update()
	{
	}

	#endregion MonoBehaviour functions

	#region Initialization functions

	/// <summary>
	/// Load prefabs.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		// Each name must exist in p_assetBundle, and later code finds children of these prefabs by
		// name, such as "Middle", "Num", "Left" and "Top".
		m_groundPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Car");
		m_numSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Number");
		m_arrowPrefab = p_assetBundle.LoadAsset<GameObject>("Arrow");
		m_pinkSquarePrefab = p_assetBundle.LoadAsset<GameObject>("PinkSquare");
		m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject>("YellowSquare");
		m_squarePosPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Pos");
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG");
		m_topWoodPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_TopWood");
	}

	protected void LoadFont()
	{
		Font temp;
		temp = ResourceManager.Instance.defaultChineseFont;
	}

	/// <summary>
	/// Initialize game variables.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		// The arrays are sized while m_maxTest is still 7, before the level lowers it, so they
		// have room for seven tests while only the first m_maxTest entries get filled.
		m_randomNum = new int[m_maxTest];
		m_randomPos = new List<Vector3>[m_maxTest];
		m_randomSquareNum = new List<int>[m_maxTest];

		// Row height used to stack bars; it is read from the prefab so it is known before any bar
		// exists.
		m_squareHeight = m_pinkSquarePrefab.transform.Find("Middle").GetComponent<Renderer>().bounds.size.y;

		int i = 0, i1 = 0, i2 = 0;

		//toddler
		if (m_currentLevel == 1)
		{
			// Tests per level: level 1 gets three, levels 2 and 4 get two, level 5 gets one, and
			// levels 0 and 3 keep seven.
			m_maxTest = 3;
		}
		//level 2 and 4
		else if (m_currentLevel == 2 || m_currentLevel == 4)
		{
			m_maxTest = 2;
		}
		//level 5
		else if (m_currentLevel == 5)
		{
			m_maxTest = 1;
		}

		for (int j = 0; j < m_maxTest; j++)
		{
			// num = 3-5
			if (m_currentLevel == 0)
			{
				// Random.Range with int arguments excludes the upper bound, so (3, 6) yields 3, 4
				// or 5; the same holds for each branch below.
				m_randomNum[j] = Random.Range(3, 6);
			}
			// num = 6-7
			else if (m_currentLevel == 1)
			{
				m_randomNum[j] = Random.Range(6, 8);
			}
			// num = 8-9
			else if (m_currentLevel == 2)
			{
				m_randomNum[j] = Random.Range(8, 10);
			}
			// num = 3-10
			else if (m_currentLevel == 3)
			{
				m_randomNum[j] = Random.Range(3, 10);
			}
			// num = 10
			else
			{
				// Levels 4 and 5 land here with a fixed target of 10.
				m_randomNum[j] = 10;
			}

			// Fresh lists on each pass, so when the duplicate check below steps j back, the
			// redrawn test replaces the discarded one instead of adding to it.
			m_randomPos[j] = new List<Vector3>();
			m_randomSquareNum[j] = new List<int>();

			// 先把位置存进一个list里
			for (int q = 0; q < m_squarePosPrefab.transform.childCount; q++)
			{
				// Children named "0", "1" and so on supply the candidate world positions.
				m_squarePosList.Add(m_squarePosPrefab.transform.Find((q).ToString()).position);
			}

			//3-5
			if (m_currentLevel == 0 || ((m_currentLevel == 3 && m_randomNum[j] < 6) || m_currentLevel == 4))
			{
				// Six tiles (three pairs) for a target of 5 or 10, four (two pairs) otherwise.
				// BuildSectionUI, the ground child it activates and the finish check in
				// CorrectAnimation repeat this choice and must stay in step with it, or tile
				// indexing runs past the stored lists.
				if (m_randomNum[j] == 5 || m_randomNum[j] == 10)
				{
					//随机出6个Pos和3个num
					for (int n = 0; n < 6; n++)
					{
						// Each picked position is removed from the pool, so no two tiles of a test
						// share a slot.
						i = Random.Range(0, m_squarePosList.Count - 1);
						m_randomPos[j].Add(m_squarePosList[i]);
						m_squarePosList.Remove(m_squarePosList[i]);
					}

					for (int m = 0; m < 3; m++)
					{
						// i1 spans 0 to the target inclusive and i2 is its complement, so every
						// pair sums to the target.
						i1 = Random.Range(0, m_randomNum[j] + 1);
						i2 = m_randomNum[j] - i1;

						// A pair is redrawn only when both of its numbers are already used; one
						// new number is enough. Example with target 5: after (2,3), the draw (3,2)
						// is redrawn, while (1,4) is accepted.
						while (m_tempList.Contains(i1) && m_tempList.Contains(i2))
						{
							i1 = Random.Range(0, m_randomNum[j] + 1);
							i2 = m_randomNum[j] - i1;
						}

						// Values are stored as i1, i2, i1, i2 and so on, and tile k takes position
						// k, so the partners of each pair land in random slots.
						m_tempList.Add(i1);
						m_tempList.Add(i2);
					}
				}
				else
				{
					for (int n = 0; n < 4; n++)
					{
						i = Random.Range(0, m_squarePosList.Count - 1);
						m_randomPos[j].Add(m_squarePosList[i]);
						m_squarePosList.Remove(m_squarePosList[i]);
					}

					for (int m = 0; m < 2; m++)
					{
						i1 = Random.Range(0, m_randomNum[j] + 1);
						i2 = m_randomNum[j] - i1;

						while (m_tempList.Contains(i1) && m_tempList.Contains(i2))
						{
							i1 = Random.Range(0, m_randomNum[j] + 1);
							i2 = m_randomNum[j] - i1;
						}

						m_tempList.Add(i1);
						m_tempList.Add(i2);
					}
				}
			}
			//6-9 or 3-9
			else if (m_currentLevel == 1 || m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum[j] < 10))
			{
				// In this branch a target of 6 gets two pairs, and 7, 8 or 9 get four.
				if (m_randomNum[j] == 6)
				{
					//生成4个Pos和2个numlist
					for (int n = 0; n < 4; n++)
					{
						i = Random.Range(0, m_squarePosList.Count - 1);
						m_randomPos[j].Add(m_squarePosList[i]);
						m_squarePosList.Remove(m_squarePosList[i]);
					}

					for (int m = 0; m < 2; m++)
					{
						i1 = Random.Range(0, m_randomNum[j] + 1);
						i2 = m_randomNum[j] - i1;

						while (m_tempList.Contains(i1) && m_tempList.Contains(i2))
						{
							i1 = Random.Range(0, m_randomNum[j] + 1);
							i2 = m_randomNum[j] - i1;
						}

						m_tempList.Add(i1);
						m_tempList.Add(i2);
					}
				}
				else
				{
					//生成8个Pos和4个numlist
					for (int n = 0; n < 8; n++)
					{
						i = Random.Range(0, m_squarePosList.Count - 1);
						m_randomPos[j].Add(m_squarePosList[i]);
						m_squarePosList.Remove(m_squarePosList[i]);
					}

					for (int m = 0; m < 4; m++)
					{
						i1 = Random.Range(0, m_randomNum[j] + 1);
						i2 = m_randomNum[j] - i1;

						while (m_tempList.Contains(i1) && m_tempList.Contains(i2))
						{
							i1 = Random.Range(0, m_randomNum[j] + 1);
							i2 = m_randomNum[j] - i1;
						}

						m_tempList.Add(i1);
						m_tempList.Add(i2);
					}
				}
			}
			//10
			else if (m_currentLevel == 5)
			{
				//生成10个Pos和5个numlist
				for (int n = 0; n < 10; n++)
				{
					i = Random.Range(0, m_squarePosList.Count - 1);
					m_randomPos[j].Add(m_squarePosList[i]);
					m_squarePosList.Remove(m_squarePosList[i]);
				}

				for (int m = 0; m < 5; m++)
				{
					i1 = Random.Range(0, m_randomNum[j] + 1);
					i2 = m_randomNum[j] - i1;

					while (m_tempList.Contains(i1) && m_tempList.Contains(i2))
					{
						i1 = Random.Range(0, m_randomNum[j] + 1);
						i2 = m_randomNum[j] - i1;
					}

					m_tempList.Add(i1);
					m_tempList.Add(i2);
				}
			}

			// The accepted values are copied out before m_tempList is cleared for the next test.
			for (int r = 0; r < m_tempList.Count; r++)
			{
				m_randomSquareNum[j].Add(m_tempList[r]);
			}

			m_tempList.Clear();
			m_squarePosList.Clear();

			if (j != 0)
			{
				// A target equal to the previous test's sends j back one step to redraw it, so
				// consecutive tests differ; level 1, with only 6 and 7 available, therefore
				// alternates, for example 6, 7, 6. Level 4 is exempt because its target is always
				// 10 and could never pass.
				if (m_randomNum[j] == m_randomNum[j - 1] && m_currentLevel != 4)
				{
					j--;
				}
			}
		}
	}

	/// <summary>
	/// Create game objects.
	/// </summary>
	protected override void BuildSectionUI()
	{
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		p_player.transform.position = new Vector3(p_player.transform.position.x, -3.35f, 0);

		//ground
		m_ground = Instantiate(m_groundPrefab);
		m_ground.name = "Ground";
		// The ground drops 3.5 units from its prefab height; bar rows in the animations are
		// measured from this y.
		m_ground.transform.position = new Vector3(m_ground.transform.position.x, m_ground.transform.position.y - 3.5f, 0);
		m_ground.GetComponent<SpriteRenderer>().sortingOrder = 3;

		// Activates the ground child whose name matches the pair count: "3" for a target of 5 or
		// level 4's 10, "5" for level 5's 10, "4" for 7 to 9, and "2" for the rest (3, 4 and 6).
		if (m_randomNum[m_currentTest] == 5 || (m_randomNum[m_currentTest] == 10 && m_currentLevel == 4))
		{
			m_ground.transform.Find("3").gameObject.SetActive(true);
		}
		else if (m_randomNum[m_currentTest] == 10 && m_currentLevel == 5)
		{
			m_ground.transform.Find("5").gameObject.SetActive(true);
		}
		else if (m_randomNum[m_currentTest] > 6 && m_randomNum[m_currentTest] < 10)
		{
			m_ground.transform.Find("4").gameObject.SetActive(true);
		}
		else
		{
			m_ground.transform.Find("2").gameObject.SetActive(true);
		}

		//arrow
		m_arrow = Instantiate(m_arrowPrefab);
		m_arrow.name = "Arrow";
		m_arrow.transform.position = new Vector3(m_arrow.transform.position.x, m_ground.transform.position.y - 0.5f, 0);
		// The arrow shows the target and is parented to the ground, so it leaves with it when the
		// ground slides away at the end of a test.
		m_arrow.transform.Find("Num").GetComponent<TextMesh>().text = m_randomNum[m_currentTest].ToString();
		m_arrow.transform.SetParent(m_ground.transform);

		//topWood
		m_topWood = Instantiate(m_topWoodPrefab);
		m_topWood.name = "TopWood";

		//父物体
		m_parent = new GameObject("Parent");

		//3-5
		if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomNum[m_currentTest] < 6) || m_currentLevel == 4)
		{
			// Every tile is a child of m_parent. MouseActions recognises tile clicks by that
			// parentage, and destroying m_parent in NewTest removes all of them.
			if (m_randomNum[m_currentTest] == 5 || m_randomNum[m_currentTest] == 10)
			{
				for (int i = 0; i < 6; i++)
				{
					m_numSquare = Instantiate(m_numSquarePrefab);
					m_numSquare.name = (i).ToString();
					// The tile prefab holds one child per number; enabling the child named by the
					// value shows it. That child is what receives clicks, so its name is read back
					// as the tile's value, while the tile's own name is just its index.
					m_numSquare.transform.Find(m_randomSquareNum[m_currentTest][i].ToString()).gameObject.SetActive(true);
					m_numSquare.transform.SetParent(m_parent.transform);
					m_numSquare.transform.position = m_randomPos[m_currentTest][i];
				}
			}
			else
			{
				for (int i = 0; i < 4; i++)
				{
					m_numSquare = Instantiate(m_numSquarePrefab);
					m_numSquare.name = (i).ToString();
					m_squareList.Add(m_numSquare);
					m_numSquare.transform.Find(m_randomSquareNum[m_currentTest][i].ToString()).gameObject.SetActive(true);
					m_numSquare.transform.SetParent(m_parent.transform);
					m_numSquare.transform.position = m_randomPos[m_currentTest][i];
				}
			}
		}
		//6-9
		else if (m_currentLevel == 1 || m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum[m_currentTest] < 10))
		{
			if (m_randomNum[m_currentTest] == 6)
			{
				for (int i = 0; i < 4; i++)
				{
					m_numSquare = Instantiate(m_numSquarePrefab);
					m_numSquare.name = (i).ToString();
					m_numSquare.transform.Find(m_randomSquareNum[m_currentTest][i].ToString()).gameObject.SetActive(true);
					m_numSquare.transform.SetParent(m_parent.transform);
					m_numSquare.transform.position = m_randomPos[m_currentTest][i];
				}
			}
			else
			{
				for (int i = 0; i < 8; i++)
				{
					m_numSquare = Instantiate(m_numSquarePrefab);
					m_numSquare.name = (i).ToString();
					m_squareList.Add(m_numSquare);
					m_numSquare.transform.Find(m_randomSquareNum[m_currentTest][i].ToString()).gameObject.SetActive(true);
					m_numSquare.transform.SetParent(m_parent.transform);
					m_numSquare.transform.position = m_randomPos[m_currentTest][i];
				}
			}
		}
		//10
		else if (m_currentLevel == 5)
		{
			for (int i = 0; i < 10; i++)
			{
				m_numSquare = Instantiate(m_numSquarePrefab);
				m_numSquare.name = (i).ToString();
				m_squareList.Add(m_numSquare);
				m_numSquare.transform.Find(m_randomSquareNum[m_currentTest][i].ToString()).gameObject.SetActive(true);
				m_numSquare.transform.SetParent(m_parent.transform);
				m_numSquare.transform.position = m_randomPos[m_currentTest][i];
			}
		}
	}

	#endregion Initialization functions

	#region Interactive functions

	/// <summary>
	/// Special mouse actions for this section.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="eventString"></param>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Ignore every other mouse action when animation is playing.
		if (m_duringAnimation)
		{
			return;
		}

		//在最后三个square的动画过程中防止点击
		if (m_controlRodo)
		{
			// While a tile is moving, the return, info and gold buttons are ignored before they
			// reach the base class.
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
			{
				return;
			}
		}

		base.MouseActions(sender, eventString);

		if (p_blocked)
		{
			return;
		}

		// Redo is refused while a tile move is pending, so a move's callback does not run after
		// NewTest has cleared m_clickSquareList.
		if (sender == p_redo && eventString == "down" && !m_controlRodo)
		{
			RedoCurrentTest();
		}

		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}

		// Only the number tiles sit two levels under m_parent, so this check picks out tile
		// clicks. A sender with no parent is passed over.
		if (sender.transform.parent != null && sender.transform.parent.parent == m_parent.transform)
		{
			// On desktop, hovering highlights a tile; tablets skip hover and highlight on press
			// instead.
			if (eventString == "enter" && !ResourceManager.Instance.isTablet)
			{
				MouseEnter(sender);
			}

			if (eventString == "exit")
			{
				MouseExit(sender);

				// On a tablet, dragging off the pressed tile forgets it, so the later up event
				// does not select it.
				if (ResourceManager.Instance.isTablet && sender == m_iosObj)
				{
					m_iosObj = null;
				}
			}

			if (ResourceManager.Instance.isTablet)
			{
				if (eventString == "down")
				{
					MouseEnter(sender);
					m_iosObj = sender;
				}
				// A tablet pick happens on release, and only while m_iosObj still holds a pressed
				// tile that has not been exited; Unity's object-to-bool conversion treats null as
				// false.
				if (eventString == "up" && m_iosObj)
				{
					// Raised before MouseDown starts the move; lowered by ChangeToLeftSquare, by
					// CorrectAnimation's reset or by NewTest.
					m_controlRodo = true;
					MouseExit(sender);

					MouseDown(sender);
					m_iosObj = null;
				}
			}
			else
			{
				if (eventString == "down")
				{
					m_controlRodo = true;
					MouseDown(sender);
				}
			}
		}
	}

	/// <summary>
	/// Mouse down event.
	/// </summary>
	private void MouseDown(GameObject sender)
	{
		//点击的次数
		m_index++;
		// The callbacks and animations later read the picked values back from these objects'
		// names.
		m_clickSquareList.Add(sender);
		sender.transform.Find("Blue").gameObject.SetActive(false);

		//如果点击的是第一个square
		if (m_index == 1)
		{
			// Disabling the collider stops the first pick from being clicked again as the second.
			sender.GetComponent<BoxCollider2D>().enabled = false;
			sender.transform.Find("Point").gameObject.SetActive(false);
			sender.GetComponent<SpriteRenderer>().enabled = false;

			//num/所有num * ground长度 = 粉色Middle长度
			float leftScale = m_groundPrefab.transform.Find("2").Find("Top").GetComponent<Renderer>().bounds.size.x * int.Parse(sender.name) / m_randomNum[m_currentTest];
			float pinkSize = m_pinkSquarePrefab.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x;
			float pinkScale = leftScale / pinkSize;

			// A value of 0 gets no bar; later steps compare the name with "0" to avoid touching a
			// pink bar that was never made.
			if (sender.name != 0.ToString())
			{
				m_pinkSquare = Instantiate(m_pinkSquarePrefab);
				m_pinkSquare.name = "PinkSquare";

				//初始 x=左墙x
				m_pinkSquare.transform.position = new Vector3(m_ground.transform.Find("2").Find("Left").position.x, 0, 0);
				//缩放值=计算出来值。
				m_pinkSquare.transform.Find("Middle").localScale = new Vector3(m_pinkSquare.transform.Find("Middle").localScale.x * pinkScale, 1, 1);

				//更换numText的num
				m_pinkSquare.transform.Find("Num").GetComponent<TextMesh>().text = m_clickSquareList[0].name;
				//更换num位置，在pinkSquare之上
				m_pinkSquare.transform.Find("Num").position = new Vector3(m_pinkSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x / 2 + m_ground.transform.Find("2").Find("Left").position.x, 0, 0);

				// The bar is kept hidden until the tile arrives; ChangeToLeftSquare shows it
				// through m_pinkList[0].
				m_pinkSquare.SetActive(false);
				m_pinkList.Add(m_pinkSquare);
			}

			//如果square的值是0
			if (sender.name == 0.ToString())
			{
				//num跟随Pin移动到墙的左边
				iTween.MoveTo(sender, iTween.Hash("x", m_ground.transform.Find("2").Find("Left").position.x, "y", 0, "time",
																0.5f, "EaseType", iTween.EaseType.linear, "oncomplete", "ChangeToLeftSquare", "oncompletetarget", gameObject));
			}
			//如果square的值大于0
			else
			{
				//num移动到pinkSquare的Num上
				iTween.MoveTo(sender, iTween.Hash("x", m_pinkSquare.transform.Find("Num").position.x, "y", m_pinkSquare.transform.Find("Num").position.y, "time",
																0.5f, "EaseType", iTween.EaseType.linear, "oncomplete", "ChangeToLeftSquare", "oncompletetarget", gameObject));
			}
		}
		//如果点击的是第二个square
		else if (m_index == 2)
		{
			// Blocks all input until CorrectAnimation's reset or NewTest.
			m_duringAnimation = true;
			sender.transform.Find("Point").gameObject.SetActive(false);
			sender.GetComponent<SpriteRenderer>().enabled = false;

			//num/所有num * ground长度 = 粉色Middle长度
			float rightScale = m_groundPrefab.transform.Find("2").Find("Top").GetComponent<Renderer>().bounds.size.x * int.Parse(sender.name) / m_randomNum[m_currentTest];
			// Both bars are sized against the pink prefab's width, so equal values give bars of
			// equal width.
			float yellowSize = m_pinkSquarePrefab.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x;
			float yellowScale = rightScale / yellowSize;

			if (sender.name != 0.ToString())
			{
				m_yellowSquare = Instantiate(m_yellowSquarePrefab);
				m_yellowSquare.name = "YellowSquare";

				//如果左边的square值不为0
				if (m_clickSquareList[0].name != 0.ToString())
				{
					//初始 x=左墙x+pink宽度
					m_yellowSquare.transform.position = new Vector3(m_ground.transform.Find("2").Find("Left").position.x + m_pinkSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x, 0, 0);
					//缩放值=计算出来值。
					m_yellowSquare.transform.Find("Middle").localScale = new Vector3(m_yellowSquare.transform.Find("Middle").localScale.x * yellowScale, 1, 1);

					//更换numText的num
					m_yellowSquare.transform.Find("Num").GetComponent<TextMesh>().text = m_clickSquareList[1].name;
					//更换num位置，在pinkSquare和yellowSquare之上
					m_yellowSquare.transform.Find("Num").position = new Vector3(m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x / 2 + m_ground.transform.Find("2").Find("Left").position.x + m_pinkSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x, 0, 0);
				}
				else
				{
					// With a zero left pick there is no pink bar, so the yellow bar starts right
					// at the wall.
					m_yellowSquare.transform.position = new Vector3(m_ground.transform.Find("2").Find("Left").position.x, 0, 0);
					m_yellowSquare.transform.Find("Middle").localScale = new Vector3(m_yellowSquare.transform.Find("Middle").localScale.x * yellowScale, 1, 1);

					m_yellowSquare.transform.Find("Num").GetComponent<TextMesh>().text = m_clickSquareList[1].name;

					m_yellowSquare.transform.Find("Num").position = new Vector3(m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x / 2 + m_ground.transform.Find("2").Find("Left").position.x, 0, 0);
				}

				m_yellowSquare.SetActive(false);
				m_yellowList.Add(m_yellowSquare);
			}

			//square的值是0
			if (sender.name == 0.ToString())
			{
				//如果左边的square值不为0
				if (m_clickSquareList[0].name != 0.ToString())
				{
					//num跟随Pin移动到墙的左边 + pink
					iTween.MoveTo(sender, iTween.Hash("x", m_ground.transform.Find("2").Find("Left").position.x + m_pinkSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x, "y", 0, "time",
					                                  0.5f, "EaseType", iTween.EaseType.linear, "oncomplete", "ChangeToRightSquare", "oncompletetarget", gameObject));
				}
				else
				{
					iTween.MoveTo(sender, iTween.Hash("x", m_ground.transform.Find("2").Find("Left").position.x, "y", 0, "time",
					                                  0.5f, "EaseType", iTween.EaseType.linear, "oncomplete", "ChangeToRightSquare", "oncompletetarget", gameObject));
				}
			}
			//square的值大于0
			else
			{
				//num移动到yellowSquare的Num上
				iTween.MoveTo(sender, iTween.Hash("x", m_yellowSquare.transform.Find("Num").position.x, "y", m_yellowSquare.transform.Find("Num").position.y, "time",
				                                  0.5f, "EaseType", iTween.EaseType.linear, "oncomplete", "ChangeToRightSquare", "oncompletetarget", gameObject));
			}
		}
	}

	/// <summary>
	/// Mouse over event.
	/// </summary>
	private void MouseEnter(GameObject sender)
	{
		// The "Blue" child is the highlight; MouseDown also hides it when a tile is picked.
		sender.transform.Find("Blue").gameObject.SetActive(true);
	}

	/// <summary>
	/// Mouse exit event.
	/// </summary>
	private void MouseExit(GameObject sender)
	{
		sender.transform.Find("Blue").gameObject.SetActive(false);
	}

	#endregion Interactive functions

	/// <summary>
	/// 结束播放控制模式
	/// </summary>
	private void ControlRodo()
	{
		m_controlRodo = false;
	}

	/// <summary>
	/// Reset game and create new test for user.
	/// </summary>
	protected override void NewTest()
	{
		//删除老ui
		Destroy(m_ground);
		// Destroying the ground also removes bars that CorrectAnimation parented to it, and
		// destroying m_parent removes every tile. The loops below handle objects still tracked in
		// the lists.
		Destroy(m_parent);
		Destroy(m_line);
		Destroy(m_SquareToPlus);
		Destroy(m_arrow);
		Destroy(m_topWood);

		for (int i = 0; i < m_squareList.Count; i++)
		{
			Destroy(m_squareList[i]);
		}

		for (int i = 0; i < m_clickSquareList.Count; i++)
		{
			Destroy(m_clickSquareList[i]);
		}

		for (int i = 0; i < m_pinkList.Count; i++)
		{
			Destroy(m_pinkList[i]);
		}

		for (int i = 0; i < m_yellowList.Count; i++)
		{
			Destroy(m_yellowList[i]);
		}

		m_squareList.Clear();
		m_clickSquareList.Clear();
		m_tempList.Clear();
		m_pinkList.Clear();
		m_yellowList.Clear();

		// Rebuilds from the stored data for m_currentTest, so the next test appears after a
		// success and the same one after a redo. The flags are reset afterwards so the new layout
		// accepts input.
		BuildSectionUI();
		m_duringAnimation = false;
		m_index = 0;
		m_correctIndex = 0;
		m_controlRodo = false;
	}

	/// <summary>
	/// Generate a new test for the player
	/// </summary>
	private void RedoCurrentTest()
	{
		// A redo counts as not solved; the tiles, values and positions come back unchanged because
		// they were drawn once in InitGameVariables.
		m_currentTestIsCorrect = false;
		NewTest();
	}

	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Actions after a test is finished.
	/// </summary>
	private void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Fraction of tests done: with m_maxTest 3, the first success gives 1/3, about 0.33.
			float progressValue = (float)m_currentTest / m_maxTest; // Dummy for the progress bar at the left.

			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(progressValue);
		}
		else
		{
			//Show that the answer is wrong  and then generate a new test for the player
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Finish the current test after one second.
	/// </summary>
	/// <returns></returns>
	private IEnumerator WaitOnFailure()
	{
		// Waits one second before the base class's OnTestFinished runs.
		yield return new WaitForSeconds(1f);
		base.OnTestFinished();
	}

	/// <summary>
	/// 1个square移动动画完成，开始准备移动第2个square
	/// </summary>
	private void ChangeToLeftSquare()
	{
		// Runs when the first tile's move ends. The tile is hidden and, unless its value is 0, its
		// pink bar appears in its place; clearing m_controlRodo re-enables redo and the status-bar
		// buttons.
		if (m_clickSquareList[0].name != 0.ToString())
		{
			m_clickSquareList[0].SetActive(false);
			m_pinkList[0].SetActive(true);
		}
		else
		{
			m_clickSquareList[0].SetActive(false);
		}

		m_controlRodo = false;
	}

	/// <summary>
	/// 2个square移动动画完成，开始判断对错
	/// </summary>
	private void ChangeToRightSquare()
	{
		// Runs when the second tile's move ends: the tile is swapped for its yellow bar in the
		// same way, then the pair is judged.
		if (m_clickSquareList[1].name != 0.ToString())
		{
			m_clickSquareList[1].SetActive(false);
			m_yellowList[0].SetActive(true);
		}
		else
		{
			m_clickSquareList[1].SetActive(false);
		}

		// Sum check: with target 7, picks 3 and 4 go to CorrectAnimation, 5 and 4 to
		// ErrorAnimation's overshoot path, and 2 and 3 to its gap path.
		if (int.Parse(m_clickSquareList[0].name) + int.Parse(m_clickSquareList[1].name) == m_randomNum[m_currentTest])
		{
			// This MoveTo on the manager itself is used for its 0.5 s duration and its oncomplete
			// callback, which starts the chosen animation.
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "CorrectAnimation", "oncompletetarget", gameObject));
		}
		else
		{
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "ErrorAnimation", "oncompletetarget", gameObject));
		}
	}

	// 正确动画
	private IEnumerator CorrectAnimation()
	{
		// The count is bumped first because it sets the height of the row being filled.
		m_correctIndex++;

		if (m_clickSquareList[0].name != 0.ToString())
		{
			// Row k sits at ground y + h/2 + h*(k-1) - 0.31, where h is m_squareHeight. With h
			// 0.8, the first row is 0.09 above the ground's y and the second 0.89.
			iTween.MoveTo(m_pinkSquare, iTween.Hash("y", m_ground.transform.position.y + m_squareHeight * 0.5f + (m_squareHeight * (m_correctIndex - 1)) - 0.31f, "time", 0.6f, "EaseType", iTween.EaseType.linear));
		}

		if (m_clickSquareList[1].name != 0.ToString())
		{
			iTween.MoveTo(m_yellowSquare, iTween.Hash("y", m_ground.transform.position.y + m_squareHeight * 0.5f + (m_squareHeight * (m_correctIndex - 1)) - 0.31f, "time", 0.6f, "EaseType", iTween.EaseType.linear));
		}

		yield return new WaitForSeconds(0.7f);

		if (m_clickSquareList[0].name != 0.ToString())
		{
			// Parenting to the ground makes finished rows ride along when the ground slides away,
			// and they are destroyed with it.
			m_pinkSquare.transform.SetParent(m_ground.transform);
		}

		if (m_clickSquareList[1].name != 0.ToString())
		{
			m_yellowSquare.transform.SetParent(m_ground.transform);
		}

		//到完成点赛事
		if (((m_randomNum[m_currentTest] == 5 || (m_randomNum[m_currentTest] == 10 && m_currentLevel == 4)) && m_correctIndex != 3)
		    || (((m_randomNum[m_currentTest] < 5) || m_randomNum[m_currentTest] == 6) && m_correctIndex != 2)
		    || ((m_randomNum[m_currentTest] > 6 && m_randomNum[m_currentTest] < 10) && m_correctIndex != 4)
		    || (m_currentLevel == 5 && m_correctIndex != 5))
		{
			// Rows are still missing (three for 5 or level 4's 10, two for 3, 4 and 6, four for 7
			// to 9, five on level 5), so the pair state is reset for the next pick. Lists are
			// cleared rather than destroyed, since the bars now belong to the ground and the used
			// tiles sit inactive under m_parent.
			m_duringAnimation = false;
			m_index = 0;
			m_controlRodo = false;
			m_clickSquareList.Clear();
			m_pinkList.Clear();
			m_yellowList.Clear();
		}
		else
		{
			// All rows are filled, so the ground slides to x 13.5 at speed 5, and the test is
			// marked solved after 0.8 s.
			iTween.MoveTo(m_ground, iTween.Hash("x", 13.5f, "speed", 5, "EaseType", iTween.EaseType.linear));
			yield return new WaitForSeconds(0.8f);
			m_currentTestIsCorrect = true;
			Finish();
		}
	}

	// 错误动画
	private IEnumerator ErrorAnimation()
	{
		//num比要求的大
		if (int.Parse(m_clickSquareList[0].name) + int.Parse(m_clickSquareList[1].name) > m_randomNum[m_currentTest])
		{
			// Overshoot: the bars rise to ground y + h/2 + 2.08, above the stacked rows, before
			// the test fails.
			if (m_clickSquareList[0].name != 0.ToString())
			{
				iTween.MoveTo(m_pinkSquare, iTween.Hash("y", m_ground.transform.position.y + m_squareHeight * 0.5f + 2.08f, "time", 0.6f, "EaseType", iTween.EaseType.linear));
			}

			if (m_clickSquareList[1].name != 0.ToString())
			{
				iTween.MoveTo(m_yellowSquare, iTween.Hash("y", m_ground.transform.position.y + m_squareHeight * 0.5f + 2.08f, "time", 0.6f, "EaseType", iTween.EaseType.linear));
			}

			yield return new WaitForSeconds(0.6f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3(-4.3999996f, 0, 0);
			Finish();
		}
		//num比要求的小
		else
		{
			//求红色square的Width
			float m_redHoleWidht = 0;

			// Shortfall: the red gap's width is the ground Top width minus the widths of the bars
			// present. With Top 6 and a single 2.4-wide pink bar, the gap is 3.6.
			if (m_clickSquareList[0].name != 0.ToString() && m_clickSquareList[1].name == 0.ToString())
			{
				m_redHoleWidht = m_groundPrefab.transform.Find("2").Find("Top").GetComponent<Renderer>().bounds.size.x - m_pinkSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x;
				//粉色方块回到约定位置
				iTween.MoveTo(m_pinkSquare, iTween.Hash("y", m_ground.transform.position.y + m_squareHeight * 0.5f + (m_squareHeight * m_correctIndex) - 0.31f, "time", 0.6f, "EaseType", iTween.EaseType.linear));
			}
			else if (m_clickSquareList[1].name != 0.ToString() && m_clickSquareList[0].name == 0.ToString())
			{
				m_redHoleWidht = m_groundPrefab.transform.Find("2").Find("Top").GetComponent<Renderer>().bounds.size.x - m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x;
				//黄色方块回到约定位置
				iTween.MoveTo(m_yellowSquare, iTween.Hash("y", m_ground.transform.position.y + m_squareHeight * 0.5f + (m_squareHeight * m_correctIndex) - 0.31f, "time", 0.6f, "EaseType", iTween.EaseType.linear));
			}
			else
			{
				m_redHoleWidht = m_groundPrefab.transform.Find("2").Find("Top").GetComponent<Renderer>().bounds.size.x - m_pinkSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x - m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x;
				//2个方块回到约定位置
				iTween.MoveTo(m_pinkSquare, iTween.Hash("y", m_ground.transform.position.y + m_squareHeight * 0.5f + (m_squareHeight * m_correctIndex) - 0.31f, "time", 0.6f, "EaseType", iTween.EaseType.linear));
				iTween.MoveTo(m_yellowSquare, iTween.Hash("y", m_ground.transform.position.y + m_squareHeight * 0.5f + (m_squareHeight * m_correctIndex) - 0.31f, "time", 0.6f, "EaseType", iTween.EaseType.linear));
			}

			// The bars now sit in row m_correctIndex + 1, the row this pair was meant to fill,
			// because only CorrectAnimation increments m_correctIndex.
			yield return new WaitForSeconds(0.6f);
			//红色方块大小
			float m_squareWidth = m_pinkSquarePrefab.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x;
			// Scale is the gap divided by the prefab Middle width, for example 3.6 / 1.2 = 3. It
			// is set directly as the red bar's Middle scale.
			float m_RedScale = m_redHoleWidht / m_squareWidth;

			// The red bar reuses the pink prefab, recoloured and with its label hidden.
			m_redSquare = Instantiate(m_pinkSquarePrefab);

			//粉色方块
			m_redSquare.transform.Find("Middle").GetComponent<SpriteRenderer>().color = Color.red;
			m_redSquare.transform.Find("Num").gameObject.SetActive(false);

			//缩放为红色
			m_redSquare.transform.Find("Middle").localScale = new Vector3(m_RedScale, 1, 1);

			//如果左边不为0，右边为0
			if (m_clickSquareList[0].name != "0" && m_clickSquareList[1].name == "0")
			{
				// The red bar starts where the placed bars end, at the wall x plus their widths,
				// in the same row.
				m_redSquare.transform.position = new Vector3(m_ground.transform.Find("2").Find("Left").position.x + m_pinkSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x, m_ground.transform.position.y + m_squareHeight * 0.5f + (m_squareHeight * m_correctIndex) - 0.31f, 0);
			}
			else if (m_clickSquareList[0].name == "0" && m_clickSquareList[1].name != "0")
			{
				m_redSquare.transform.position = new Vector3(m_ground.transform.Find("2").Find("Left").position.x + m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x, m_ground.transform.position.y + m_squareHeight * 0.5f + (m_squareHeight * m_correctIndex) - 0.31f, 0);
			}
			else
			{
				m_redSquare.transform.position = new Vector3(m_ground.transform.Find("2").Find("Left").position.x + m_yellowSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x + m_pinkSquare.transform.Find("Middle").GetComponent<Renderer>().bounds.size.x, m_ground.transform.position.y + m_squareHeight * 0.5f + (m_squareHeight * m_correctIndex) - 0.31f, 0);
			}

			// The gap blinks off and on in 0.3 s steps and is then removed before the test is
			// reported as failed.
			yield return new WaitForSeconds(0.3f);
			m_redSquare.SetActive(false);
			yield return new WaitForSeconds(0.3f);
			m_redSquare.SetActive(true);
			yield return new WaitForSeconds(0.3f);
			Destroy(m_redSquare);

			m_currentTestIsCorrect = false;

			p_beaconMiddle.transform.position = new Vector3(-4.3999996f, 0, 0);
			Finish();
		}
	}

	public PartnersManager()
	{
	}
}
