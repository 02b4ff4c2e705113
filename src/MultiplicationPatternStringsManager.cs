/*
 * Runs a multiplication-table exercise. The player builds each product of one random factor times
 * 0 through 9 by linking a tens battery in the top row to a ones battery in the bottom row.
 * BuildSectionUI creates ten expressions, twenty batteries and an empty number parent.
 * MouseActions records a top pick, then a bottom pick, while Update redraws the connecting line
 * every frame through drawBundleLines. MyAnimaion then adds the two labels, checks the sum against
 * the current expression's answer, and either moves on to the next expression or ends the test
 * through Finish. NewTest destroys everything and rebuilds it with the same factor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

///<summary>
///乘法规律弦
///</summary>
public class MultiplicationPatternStringsManager : SectionManager
{

	private GameObject m_expressionBg;
	private GameObject m_expression;
	private GameObject m_hollow;
	private GameObject m_ground;
	private GameObject m_menuBg;
	private GameObject m_battery;
	private GameObject m_parent;
	private GameObject m_num;
	private GameObject m_numBtm;
	private GameObject m_numParent;

	private Sprite m_BGPrefab;
	private GameObject m_expressionBgPrefab;
	private GameObject m_expressionPrefab;
	private GameObject m_hollowPrefab;
	private GameObject m_groundPrefab;
	private GameObject m_menuBgPrefab;
	private GameObject m_batteryPrefab;
	private GameObject m_numPrefab;

	/// <summary>
	/// Count of finished successful tests; Finish divides it by m_maxTest to get the status bar
	/// fill.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;

	private List<GameObject> m_expressionList = new List<GameObject>();
	private List<GameObject> m_topBatteryList = new List<GameObject>();
	private List<GameObject> m_bottomBatteryList = new List<GameObject>();

	private bool m_duringAnimation;

	private int m_currentLevel;

	/// <summary>
	/// InitGameVariables overwrites this with 1, so a single success fills the bar.
	/// </summary>
	private int m_maxTest = 7;

	/// <summary>
	/// Number of picks made on the current expression: 1 after a top battery, 2 after a bottom
	/// battery, and reset to 0 when the next expression starts or in NewTest.
	/// </summary>
	private int m_index;
	/// <summary>
	/// Index into m_expressionList of the expression being answered, from 0 to 9.
	/// </summary>
	private int m_expressionIndex;

	/// <summary>
	/// Holds the picked top battery at [0] and the picked bottom battery at [1]; MyAnimaion reads
	/// both.
	/// </summary>
	private List<GameObject> m_tempList = new List<GameObject>();

	/// <summary>
	/// One list per top battery index, holding the lines kept after each completed pair. They stay
	/// on screen, are recoloured grey or cyan, and are destroyed only in NewTest.
	/// </summary>
	private List<VectorLine>[] m_lineList = new List<VectorLine>[10];
	private bool m_isDrawLine;
	/// <summary>
	/// Paired by index with m_lineEndPos in drawBundleLines; in practice each holds a single
	/// battery while a line is being dragged.
	/// </summary>
	private List<GameObject> m_lineStartPos = new List<GameObject>();
	private List<GameObject> m_lineEndPos = new List<GameObject>();

	/// <summary>
	/// The fixed left factor of all ten expressions, chosen per level in InitGameVariables.
	/// </summary>
	private int m_randomNum;

	/// <summary>
	/// Lines drawn in the current frame, destroyed and rebuilt on the next drawBundleLines call.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };

	/// <summary>
	/// On tablets, the battery under the current press; "exit" clears it so that lifting the finger
	/// off a battery does not count as a pick.
	/// </summary>
	private GameObject m_iosObj;

	/// <summary>
	/// Set after the second pick so that redo and the return, info and gold buttons are ignored
	/// while the sum is being shown.
	/// </summary>
	private bool m_controlRodo;

	private VectorLine line;
	/// <summary>
	/// The order matters: prefabs must be loaded before LoadFont edits them, and m_randomNum must
	/// be set by InitGameVariables before BuildSectionUI writes it into the expressions.
	/// </summary>
	private void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();

		InitGameVariables();

		m_currentTest = 0;
		BuildSectionUI();
	}

	/// <summary>
	/// Each frame, while a top battery is picked and no bottom battery is yet chosen, the line is
	/// rebuilt so that it follows the current end target.
	/// </summary>
	private void Update()
	{
		if (p_blocked)
		{
			return;
		}
		if (m_isDrawLine)
		{
			drawBundleLines(m_lineStartPos, m_lineEndPos);
		}
	}

	protected override void LoadAssetBundle()
	{
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section7_3");
		m_expressionBgPrefab = p_assetBundle.LoadAsset<GameObject>("Section7_3_Bg");
		m_expressionPrefab = p_assetBundle.LoadAsset<GameObject>("Section7_3_Expression");
		m_hollowPrefab = p_assetBundle.LoadAsset<GameObject>("Section7_3_Hollow");
		m_groundPrefab = p_assetBundle.LoadAsset<GameObject>("Section7_3_Ground");
		m_menuBgPrefab = p_assetBundle.LoadAsset<GameObject>("BG_section7_3_ForMenu");
		m_batteryPrefab = p_assetBundle.LoadAsset<GameObject>("Section7_3_Battery");
		m_numPrefab = p_assetBundle.LoadAsset<GameObject>("Section7_3_Num");
	}

	/// <summary>
	/// Assigns the default Chinese font, together with its material, to every TextMesh on the three
	/// prefabs, so every instance made later inherits it. The renderer material must match the font
	/// for the glyphs to render.
	/// </summary>
	protected void LoadFont()
	{
		Font m_defaultFont = ResourceManager.Instance.defaultChineseFont;
		// 电池UI
		m_batteryPrefab.transform.Find("TopNum").GetComponent<TextMesh>().font = m_defaultFont;
		m_batteryPrefab.transform.Find("TopNum").GetComponent<MeshRenderer>().material = m_defaultFont.material;

		m_batteryPrefab.transform.Find("TopNum").Find("BlueNum").GetComponent<TextMesh>().font = m_defaultFont;
		m_batteryPrefab.transform.Find("TopNum").Find("BlueNum").GetComponent<MeshRenderer>().material = m_defaultFont.material;

		m_batteryPrefab.transform.Find("BottomNum").GetComponent<TextMesh>().font = m_defaultFont;
		m_batteryPrefab.transform.Find("BottomNum").GetComponent<MeshRenderer>().material = m_defaultFont.material;

		m_batteryPrefab.transform.Find("BottomNum").Find("BlueNum").GetComponent<TextMesh>().font = m_defaultFont;
		m_batteryPrefab.transform.Find("BottomNum").Find("BlueNum").GetComponent<MeshRenderer>().material = m_defaultFont.material;

		m_expressionPrefab.transform.Find("Left").GetComponent<TextMesh>().font = m_defaultFont;
		m_expressionPrefab.transform.Find("Left").GetComponent<MeshRenderer>().material = m_defaultFont.material;

		m_expressionPrefab.transform.Find("Middle").GetComponent<TextMesh>().font = m_defaultFont;
		m_expressionPrefab.transform.Find("Middle").GetComponent<MeshRenderer>().material = m_defaultFont.material;

		m_expressionPrefab.transform.Find("Right").GetComponent<TextMesh>().font = m_defaultFont;
		m_expressionPrefab.transform.Find("Right").GetComponent<MeshRenderer>().material = m_defaultFont.material;

		m_expressionPrefab.transform.Find("Equal").GetComponent<TextMesh>().font = m_defaultFont;
		m_expressionPrefab.transform.Find("Equal").GetComponent<MeshRenderer>().material = m_defaultFont.material;

		m_expressionPrefab.transform.Find("Answer").GetComponent<TextMesh>().font = m_defaultFont;
		m_expressionPrefab.transform.Find("Answer").GetComponent<MeshRenderer>().material = m_defaultFont.material;

		m_numPrefab.GetComponent<TextMesh>().font = m_defaultFont;
		m_numPrefab.GetComponent<MeshRenderer>().material = m_defaultFont.material;


	}

	/// <summary>
	/// Level sets the factor range; Random.Range with ints excludes the upper bound. Level 0 gives
	/// 2 to 4, level 1 gives 5 to 7, level 2 always gives 8 and level 3 gives 9. Any other level
	/// leaves m_randomNum at 0.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		for (int j = 0; j < 10; j++)
		{
			m_lineList[j] = new List<VectorLine>();
		}
		m_maxTest = 1;
		if (m_currentLevel == 0)
		{
			m_randomNum = UnityEngine.Random.Range(2, 5);
		}
		else if (m_currentLevel == 1)
		{
			m_randomNum = UnityEngine.Random.Range(5, 8);
		}
		else if (m_currentLevel == 2)
		{
			m_randomNum = UnityEngine.Random.Range(8, 9);
		}
		else if (m_currentLevel == 3)
		{
			m_randomNum = 9;
		}
	}

	/// <summary>
	/// Also called again from NewTest after the old objects are destroyed. It therefore recreates
	/// every object and list that NewTest cleared.
	/// </summary>
	protected override void BuildSectionUI()
	{
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;

		// 设置主角位置
		p_player.transform.position = new Vector3(p_player.transform.position.x, -3.55f, 0);

		//菜单界面
		m_menuBg = Instantiate(m_menuBgPrefab);
		m_menuBg.name = "MenuBg";

		//表达式界面
		m_expressionBg = Instantiate(m_expressionBgPrefab);
		m_expressionBg.name = "ExpressionBg";
		m_expressionBg.transform.position = new Vector3(-6.5f, 1.0f, 0);
		int left = 0;
		int right = 0;
		// Expression i shows m_randomNum × i at y = 4.5 - i. Only the first one starts visible;
		// the others are shown one at a time as answers succeed.
		for (int i = 0; i < 10; ++i)
		{
			// 表达式
			m_expression = Instantiate(m_expressionPrefab);
			m_expression.name = "Expression";
			m_expression.transform.Find("Left").GetComponent<TextMesh>().text = m_randomNum.ToString();
			m_expression.transform.Find("Right").GetComponent<TextMesh>().text = i.ToString();
			m_expression.transform.position = new Vector3(m_expression.transform.position.x, 4.5f - i, 0);
			m_expression.transform.SetParent(m_expressionBg.transform);
			m_expressionList.Add(m_expression);

			// These read the factors back from the labels just written, so left is m_randomNum and
			// right is i.
			left = int.Parse(m_expression.transform.Find("Left").GetComponent<TextMesh>().text);
			right = int.Parse(m_expression.transform.Find("Right").GetComponent<TextMesh>().text);

			// 镂空数
			m_hollow = Instantiate(m_hollowPrefab);
			m_hollow.name = "HollowNum";
			m_hollow.transform.position = m_expression.transform.Find("Answer").position;
			// The hollow prefab has digit children named "0" to "9" under Ten and One. For 7 × 8 =
			// 56, Ten/5 and One/6 are shown; for 3 × 2 = 6, Ten/0 and One/6 are shown.
			m_hollow.transform.Find("Ten").Find((left * right / 10).ToString()).gameObject.SetActive(true);
			m_hollow.transform.Find("One").Find((left * right % 10).ToString()).gameObject.SetActive(true);
			m_hollow.transform.SetParent(m_expression.transform);
			// The Answer text holds the product; MyAnimaion compares the player's sum against this
			// value.
			m_expression.transform.Find("Answer").GetComponent<TextMesh>().text = (left * right).ToString();


			if (i != 0)
			{
				m_expression.SetActive(false);
			}
		}
		//草地
		m_ground = Instantiate(m_groundPrefab);
		m_ground.name = "Ground";

		//电池
		m_parent = new GameObject("Parent");
		// Batteries are named T0 to T9 and B0 to B9, and MouseActions parses the digit after the
		// first character to get the column index. Column i sits at x = -3.5 + i × (battery width
		// + 0.2).
		for (int i = 0; i < 10; ++i)
		{
			m_battery = Instantiate(m_batteryPrefab);
			m_battery.name = "T" + i.ToString();
			m_battery.transform.position = new Vector3(-3.5f + i * (m_battery.GetComponent<Renderer>().bounds.size.x + 0.2f), 4, 0);
			m_battery.transform.Find("TopNum").gameObject.SetActive(true);
			m_battery.transform.Find("TopNum").GetComponent<TextMesh>().color = Color.grey;
			// Top labels are tens values, for example column 3 reads "30".
			m_battery.transform.Find("TopNum").GetComponent<TextMesh>().text = i.ToString() + 0.ToString();
			m_battery.transform.SetParent(m_parent.transform);
			m_topBatteryList.Add(m_battery);

			m_battery = Instantiate(m_batteryPrefab);
			m_battery.name = "B" + i.ToString();
			m_battery.transform.position = new Vector3(-3.5f + i * (m_battery.GetComponent<Renderer>().bounds.size.x + 0.2f), 0, 0);
			m_battery.transform.Find("BottomNum").gameObject.SetActive(true);
			m_battery.transform.Find("BottomNum").GetComponent<TextMesh>().color = Color.grey;
			m_battery.transform.Find("BottomNum").GetComponent<TextMesh>().text = i.ToString();
			// Bottom batteries start half transparent with input disabled; they become clickable
			// only after a top battery is picked.
			m_battery.GetComponent<SpriteRenderer>().color = new Vector4(1.0f, 1.0f, 1.0f, 0.5f);
			m_battery.GetComponent<BoxCollider2D>().enabled = false;
			m_battery.GetComponent<OnMouseAction>().enabled = false;
			m_battery.transform.SetParent(m_parent.transform);
			m_bottomBatteryList.Add(m_battery);
		}

		//数字的UI
		m_numParent = new GameObject("NumParent");
	}

	/// <summary>
	/// Handles the two-step pick. Desktop picks on "down" and previews the line end on "enter".
	/// Tablet previews on "down" and picks on "up", but only if the press was not dragged off the
	/// battery.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation)
		{
			return;
		}
		// While a pair is being evaluated, these buttons return before the base handler can act on
		// them.
		if (m_controlRodo)
		{
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
			{
				return;
			}
		}

		base.MouseActions(sender, eventString);

		// The base handler may set p_blocked, so this check has to come after it.
		if (p_blocked)
		{
			return;
		}

		if (sender == p_redo)
		{
			if (eventString == "down" && !m_controlRodo)
			{
				this.RedoCurrentTest();
			}
		}

		// Top and bottom batteries share m_parent, so this branch handles both rows.
		if (sender.transform.parent == m_parent.transform)
		{
			if (eventString == "enter" && !ResourceManager.Instance.isTablet)
			{

				sender.transform.Find("Enter").gameObject.SetActive(true);

				// After a top pick only the bottom batteries accept input, so hovering one moves
				// the line end to that column.
				if (m_index == 1)
				{
					m_lineEndPos.Clear();
					m_lineEndPos.Add(m_bottomBatteryList[int.Parse(sender.name.Substring(1))]);
				}
			}

			if (eventString == "exit")
			{
				sender.transform.Find("Enter").gameObject.SetActive(false);
				if (ResourceManager.Instance.isTablet)
				{
					m_iosObj = null;
				}
			}

			if (eventString == "down" && ResourceManager.Instance.isTablet)
			{
				sender.transform.Find("Enter").gameObject.SetActive(true);
				if (m_index == 1)
				{
					m_lineEndPos.Clear();
					m_lineEndPos.Add(m_bottomBatteryList[int.Parse(sender.name.Substring(1))]);
				}
				m_iosObj = sender;
			}

			// && binds tighter than ||, so this is (desktop "down") or (tablet "up" with a
			// recorded press).
			if (eventString == "down" && !ResourceManager.Instance.isTablet || eventString == "up" && ResourceManager.Instance.isTablet && m_iosObj != null)
			{
				m_index++;
				int num = 0;

				// First pick: the top battery is highlighted and the other top batteries are
				// dimmed and locked. The bottom row is enabled, and a line starts toward the
				// bottom battery in the same column until hover retargets it.
				if (m_index == 1)
				{
					num = int.Parse(sender.name.Substring(1));
					sender.transform.Find("Top").gameObject.SetActive(true);
					for (int i = 0; i < m_topBatteryList.Count; i++)
					{
						if (i != num)
						{
							m_topBatteryList[i].GetComponent<SpriteRenderer>().color = new Vector4(1.0f, 1.0f, 1.0f, 0.5f);

						}
						else
						{
							m_topBatteryList[i].transform.Find("TopNum").GetComponent<TextMesh>().color = Color.black;
						}
						m_topBatteryList[i].GetComponent<BoxCollider2D>().enabled = false;
						m_topBatteryList[i].GetComponent<OnMouseAction>().enabled = false;
					}

					for (int a = 0; a < m_bottomBatteryList.Count; a++)
					{
						m_bottomBatteryList[a].GetComponent<SpriteRenderer>().color = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
						m_bottomBatteryList[a].GetComponent<BoxCollider2D>().enabled = true;
						m_bottomBatteryList[a].GetComponent<OnMouseAction>().enabled = true;
					}

					m_tempList.Add(m_topBatteryList[num]);
					m_lineStartPos.Add(m_topBatteryList[num]);
					m_lineEndPos.Add(m_bottomBatteryList[num]);
					m_isDrawLine = true;

					// From the second expression on, the lines kept from earlier answers that
					// started at this top battery are tinted cyan.
					if (m_expressionIndex != 0)
					{
						for (int a = 0; a < m_lineList[num].Count; a++)
						{
							m_lineList[num][a].SetColor(new Color(0.0f, 0.8f, 1.0f, 1.0f));
						}

					}
				}
				else if (m_index == 2)
				{
					m_controlRodo = true;
					num = int.Parse(sender.name.Substring(1));
					sender.transform.Find("Bottom").gameObject.SetActive(true);
					m_isDrawLine = false;
					// Stores the current line under the picked top battery's column. For example,
					// picking T3 adds ListLines[0] to m_lineList[3].
					for (int a = 0; a < 10; a++)
					{
						if (a == int.Parse(m_tempList[0].name.Substring(1)))
						{
							m_lineList[a].Add(ListLines[0]);
						}
					}
					// Clearing the list without destroying its lines keeps the stored line alive;
					// otherwise the next drawBundleLines call would destroy it.
					ListLines.Clear();

					for (int a = 0; a < m_bottomBatteryList.Count; a++)
					{
						if (a != num)
						{
							m_bottomBatteryList[a].GetComponent<SpriteRenderer>().color = new Vector4(1.0f, 1.0f, 1.0f, 0.5f);
						}
						else
						{
							m_bottomBatteryList[a].transform.Find("BottomNum").GetComponent<TextMesh>().color = Color.black;
						}
						m_bottomBatteryList[a].GetComponent<BoxCollider2D>().enabled = false;
						m_bottomBatteryList[a].GetComponent<OnMouseAction>().enabled = false;
					}

					m_tempList.Add(m_bottomBatteryList[num]);
					StartCoroutine(MyAnimaion());
				}
			}
		}
	}

	/// <summary>
	/// Marks the test as not correct and rebuilds it from scratch.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Destroying the five roots also removes their children, including sum labels parented under
	/// m_expressionBg or m_numParent. The stored lines are destroyed separately because they are
	/// not part of that hierarchy.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_parent);
		Destroy(m_ground);
		Destroy(m_expressionBg);
		Destroy(m_numParent);
		Destroy(m_menuBg);
		for (int i = 0; i < 10; i++)
		{
			VectorLine.Destroy(m_lineList[i]);
			m_lineList[i].Clear();
		}
		m_tempList.Clear();
		m_bottomBatteryList.Clear();
		m_expressionList.Clear();
		m_topBatteryList.Clear();
		m_isDrawLine = false;
		m_lineStartPos.Clear();
		m_lineEndPos.Clear();
		BuildSectionUI();
		m_duringAnimation = false;
		m_controlRodo = false;
		m_index = 0;
		m_expressionIndex = 0;
	}

	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// With m_maxTest at 1, one success gives a fill of 1 / 1 = 1.0.
	/// </summary>
	private void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			float fillAmount = (float)m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(fillAmount);
		}
		else
		{
			this.UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}

	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		base.OnTestFinished();
	}

	/// <summary>
	/// Shows the sum of the two picked labels, checks it against the current expression, and then
	/// advances to the next expression, ends the test, or fails it.
	/// </summary>
	private IEnumerator MyAnimaion()
	{
		//生成用于显示的数字
		m_num = Instantiate(m_numPrefab);
		m_num.name = "TB";
		// 记录存储信息
		m_num.GetComponent<TextMesh>().text = m_tempList[0].transform.Find("TopNum").GetComponent<TextMesh>().text;
		m_num.GetComponent<TextMesh>().color = Color.blue;
		m_num.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
		m_num.transform.position = m_tempList[0].transform.Find("TopNum").Find("BlueNum").position;
		// Parenting under the expression background makes the number move with it when the panel
		// slides up at the end.
		m_num.transform.SetParent(m_expressionBg.transform);

		// 记录存储信息
		m_numBtm = Instantiate(m_numPrefab);
		m_numBtm.name = "BB";
		m_numBtm.GetComponent<TextMesh>().text = m_tempList[1].transform.Find("BottomNum").GetComponent<TextMesh>().text;
		m_numBtm.GetComponent<TextMesh>().color = Color.blue;

		m_numBtm.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
		m_numBtm.transform.position = m_tempList[1].transform.Find("BottomNum").Find("BlueNum").position;

		//两个数字相加的动画
		if (m_tempList[0].transform.position.x < m_tempList[1].transform.position.x)
		{
			iTween.MoveTo(m_num, iTween.Hash(
				"x",
				m_tempList[0].transform.position.x + Mathf.Abs(m_tempList[0].transform.position.x - m_tempList[1].transform.position.x) * 0.5f,
				"y",
				(m_tempList[0].transform.position.y - m_tempList[1].transform.position.y) * 0.5f,
				"time", 0.8f, "EaseType", "linear"));
			iTween.MoveTo(m_numBtm, iTween.Hash(
				"x",
				m_tempList[0].transform.position.x + Mathf.Abs(m_tempList[0].transform.position.x - m_tempList[1].transform.position.x) * 0.5f,
				"y",
				(m_tempList[0].transform.position.y - m_tempList[1].transform.position.y) * 0.5f,
				"time", 0.8f, "EaseType", "linear"));
		}
		else
		{
			iTween.MoveTo(m_num, iTween.Hash(
				"x",
				m_tempList[0].transform.position.x - Mathf.Abs(m_tempList[0].transform.position.x - m_tempList[1].transform.position.x) * 0.5f,
				"y",
				(m_tempList[0].transform.position.y - m_tempList[1].transform.position.y) * 0.5f,
				"time", 0.8f, "EaseType", "linear"));
			iTween.MoveTo(m_numBtm, iTween.Hash(
				"x",
				m_tempList[0].transform.position.x - Mathf.Abs(m_tempList[0].transform.position.x - m_tempList[1].transform.position.x) * 0.5f,
				"y",
				(m_tempList[0].transform.position.y - m_tempList[1].transform.position.y) * 0.5f,
				"time", 0.8f, "EaseType", "linear"));
		}

		iTween.ScaleTo(m_num, iTween.Hash("x", 1, "y", 1, "time", 0.8f, "EaseType", "linear"));
		iTween.ScaleTo(m_numBtm, iTween.Hash("x", 1, "y", 1, "time", 0.8f, "EaseType", "linear"));
		yield return new WaitForSeconds(0.8f);
		//数字相加
		if (int.Parse(m_num.GetComponent<TextMesh>().text) == 0)
		{
			m_num.GetComponent<TextMesh>().text = m_numBtm.GetComponent<TextMesh>().text;
		}
		else
		{
			m_num.GetComponent<TextMesh>().text = (int.Parse(m_num.GetComponent<TextMesh>().text) + int.Parse(m_numBtm.GetComponent<TextMesh>().text)).ToString();

		}
		Destroy(m_numBtm);

		yield return new WaitForSeconds(0.1f);
		//显示最终数字的动画
		Destroy(m_num.GetComponent<SetSortingOrder>());
		// The existing SetSortingOrder component is replaced so that the number draws at order 10
		// while it flies to the answer slot.
		m_num.AddComponent<SetSortingOrder>().sortingOrder = 10;
		iTween.MoveTo(m_num, iTween.Hash(
			"x",
			m_expressionList[m_expressionIndex].transform.Find("Answer").position.x + 0.6f,
			"y",
			m_expressionList[m_expressionIndex].transform.Find("Answer").position.y,
			"time", 0.8f, "EaseType", "linear"));

		yield return new WaitForSeconds(0.85f);

		//乘法对错
		if (int.Parse(m_num.GetComponent<TextMesh>().text) == int.Parse(m_expressionList[m_expressionIndex].transform.Find("Answer").GetComponent<TextMesh>().text))
		{

			// Single-digit results sit 0.15 to the right so they line up with the ones place.
			if (int.Parse(m_num.GetComponent<TextMesh>().text) < 10)
			{
				iTween.MoveTo(m_num, iTween.Hash(
					"x", m_expressionList[m_expressionIndex].transform.Find("Answer").position.x + 0.15f,
					"time", 0.5f, "EaseType", "linear"));
			}
			else
			{
				iTween.MoveTo(m_num, iTween.Hash(
					"x", m_expressionList[m_expressionIndex].transform.Find("Answer").position.x,
					"time", 0.5f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds(0.55f);
			m_expressionList[m_expressionIndex].transform.Find("HollowNum").gameObject.SetActive(false);
			m_num.GetComponent<TextMesh>().color = Color.green;
			// If more expressions remain, the pick state is reset, the next expression is shown,
			// both rows are restored, and kept lines turn grey so that a new pair can be chosen.
			if (m_expressionIndex < m_expressionList.Count - 1)
			{
				m_controlRodo = false;
				m_expressionIndex++;
				m_index = 0;
				m_expressionList[m_expressionIndex].SetActive(true);
				m_lineStartPos.Clear();
				m_lineEndPos.Clear();
				m_tempList.Clear();

				for (int a = 0; a < m_bottomBatteryList.Count; a++)
				{
					m_bottomBatteryList[a].GetComponent<SpriteRenderer>().color = new Vector4(1.0f, 1.0f, 1.0f, 0.5f);
					m_bottomBatteryList[a].transform.Find("BottomNum").GetComponent<TextMesh>().color = Color.grey;
					m_bottomBatteryList[a].transform.Find("Bottom").gameObject.SetActive(false);
				}

				for (int a = 0; a < m_topBatteryList.Count; a++)
				{
					m_topBatteryList[a].GetComponent<SpriteRenderer>().color = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
					m_topBatteryList[a].transform.Find("TopNum").GetComponent<TextMesh>().color = Color.grey;
					m_topBatteryList[a].transform.Find("Top").gameObject.SetActive(false);
					m_topBatteryList[a].GetComponent<BoxCollider2D>().enabled = true;
					m_topBatteryList[a].GetComponent<OnMouseAction>().enabled = true;
				}

				for (int i = 0; i < 10; i++)
				{
					for (int j = 0; j < m_lineList[i].Count; j++)
					{
						m_lineList[i][j].SetColor(Color.grey);
					}
				}

			}
			else
			{
				m_expressionList[m_expressionIndex].SetActive(true);
				m_lineStartPos.Clear();
				m_lineEndPos.Clear();
				m_tempList.Clear();
				for (int a = 0; a < m_bottomBatteryList.Count; a++)
				{
					m_bottomBatteryList[a].GetComponent<SpriteRenderer>().color = new Vector4(1.0f, 1.0f, 1.0f, 0.5f);
					m_bottomBatteryList[a].transform.Find("BottomNum").GetComponent<TextMesh>().color = Color.grey;
					m_bottomBatteryList[a].transform.Find("Bottom").gameObject.SetActive(false);
				}

				for (int a = 0; a < m_topBatteryList.Count; a++)
				{
					m_topBatteryList[a].GetComponent<SpriteRenderer>().color = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
					m_topBatteryList[a].transform.Find("TopNum").GetComponent<TextMesh>().color = Color.grey;
					m_topBatteryList[a].transform.Find("Top").gameObject.SetActive(false);
					m_topBatteryList[a].GetComponent<BoxCollider2D>().enabled = true;
					m_topBatteryList[a].GetComponent<OnMouseAction>().enabled = true;
				}

				for (int i = 0; i < 10; i++)
				{
					for (int j = 0; j < m_lineList[i].Count; j++)
					{
						m_lineList[i][j].SetColor(Color.grey);
					}
				}

				//移动图片表达式框和数字框
				iTween.MoveTo(m_expressionBg, iTween.Hash(
					"y", m_expressionBg.transform.position.y + 4.0f,
					"time", 0.8f, "EaseType", "linear"));
				// iTween "y" is a world target, so the number parent goes to the expression
				// background's y plus 4.
				iTween.MoveTo(m_numParent, iTween.Hash(
					"y", m_expressionBg.transform.position.y + 4.0f,
					"time", 0.8f, "EaseType", "linear"));

				yield return new WaitForSeconds(0.8f);

				m_currentTestIsCorrect = true;
				Finish();
			}
		}
		else
		{
			// Wrong sum: the number is moved under m_numParent so it does not rise with the panel.
			// It shakes twice, turns red and drops to y = -4.76.
			m_lineStartPos.Clear();
			m_lineEndPos.Clear();
			m_num.transform.SetParent(m_numParent.transform);

			iTween.MoveTo(m_num, iTween.Hash(
				"x", m_expressionList[m_expressionIndex].transform.Find("Answer").position.x + 0.3f,
				"time", 0.3f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.3f);
			iTween.MoveTo(m_num, iTween.Hash(
				"x", m_expressionList[m_expressionIndex].transform.Find("Answer").position.x + 0.6f,
				"time", 0.3f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.3f);
			iTween.MoveTo(m_num, iTween.Hash(
				"x", m_expressionList[m_expressionIndex].transform.Find("Answer").position.x + 0.3f,
				"time", 0.3f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.3f);
			iTween.MoveTo(m_num, iTween.Hash(
				"x", m_expressionList[m_expressionIndex].transform.Find("Answer").position.x + 0.6f,
				"time", 0.3f, "EaseType", "linear"));

			yield return new WaitForSeconds(0.35f);
			float m_tempPos = m_num.transform.position.y;
			m_num.GetComponent<TextMesh>().color = Color.red;
			iTween.MoveTo(m_num, iTween.Hash(
				"y", -4.76f,
				"speed", 8.0f, "EaseType", "linear"));
			iTween.MoveTo(m_expressionBg, iTween.Hash(
				"y", m_expressionBg.transform.position.y + 4.0f,
				"speed", 8.0f, "EaseType", "linear"));

			// Waits for the distance divided by the speed. Starting from y = 4.5, that is (4.5 +
			// 4.76) / 8 ≈ 1.16 s.
			yield return new WaitForSeconds((m_tempPos + 4.76f) / 8.0f);

			m_currentTestIsCorrect = false;
			// The beacon is placed just right of where the wrong number landed, before the failure
			// is scored.
			p_beaconMiddle.transform.position = new Vector3(m_num.transform.position.x + 0.5f, 0, 0);
			Finish();
		}
	}

	/// <summary>
	/// Rebuilds one line per start and end pair, running from the bottom edge of the start battery
	/// to the top edge of the end battery. All batteries share a prefab, so the last instantiated
	/// battery's height serves for every one.
	/// </summary>
	private void drawBundleLines(List<GameObject> tempStart, List<GameObject> tempEnd)
	{
		VectorLine.Destroy(ListLines);

		ListLines.Clear();
		for (int i = 0; i < tempStart.Count; i++)
		{
			linePoints[0] = new Vector2(tempStart[i].transform.position.x,
			tempStart[i].transform.position.y - m_battery.GetComponent<Renderer>().bounds.size.y * 0.5f);
			linePoints[1] = new Vector2(tempEnd[i].transform.position.x,
			tempEnd[i].transform.position.y + m_battery.GetComponent<Renderer>().bounds.size.y * 0.5f);
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(Color.blue);
			line.Draw();
			ListLines.Add(line);
		}

		// The VectorLine canvas is switched to world space at sorting order 1 and parented under
		// m_parent. Destroying m_parent in NewTest therefore removes it along with the batteries.
		if (GameObject.Find("VectorCanvas") && GameObject.Find("VectorCanvas").GetComponent<Canvas>().sortingOrder < 15)
		{
			GameObject go = GameObject.Find("VectorCanvas");
			go.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			go.GetComponent<Canvas>().sortingOrder = 1;
			go.transform.SetParent(m_parent.transform);
		}

	}
}
