/*
 * Runs a seven-question perimeter quiz. Each question shows a rectangle or square from a prefab
 * with one side hidden as a red "?", states the shape's perimeter and offers four numbered
 * choices. Start loads the prefabs, patches their fonts, rolls every question in advance in
 * InitGameVariables, then builds the first one in BuildSectionUI. Picking a choice in MouseActions
 * starts the CalcCicumference coroutine, which animates the worked formula, compares the pick with
 * the correct value and reports to Finish. NewTest destroys the instances and rebuilds from
 * m_currentTest, which advances only on a correct answer.
 */
using UnityEngine;


using System.Collections;
using System.Collections.Generic;

public class FindTheWidthAccordingToThePerimeterManager : SectionManager
{
	/// <summary>
	/// Live instances of the prefabs below for the current question; NewTest destroys and
	/// re-creates all four of m_square, m_choice, m_description and m_expression.
	/// </summary>
	GameObject m_square = null;
	GameObject m_choice = null;
	GameObject m_description = null;
	GameObject m_expression = null;
	/// <summary>
	/// On tablets, the choice currently pressed down; a later "up" on a choice selects only while
	/// this is set, and an "exit" from that choice or a selection clears it.
	/// </summary>
	GameObject m_iosObj = null;

	/// <summary>
	/// Loaded from p_assetBundle in LoadAssetBundle; LoadFont edits these prefabs in place so every
	/// instance inherits the font.
	/// </summary>
	Sprite m_BGPrefab;
	GameObject m_squarePrefab;
	GameObject m_choicePrefab;
	GameObject m_descriptionPrefab;
	GameObject m_expressionPrefab;
	GameObject m_expression0Prefab;

	int m_currentTest = 0;
	bool m_currentTestIsCorrect = false;
	/// <summary>
	/// Set when a choice is picked and cleared only by NewTest; while it is set, MouseActions
	/// ignores all input.
	/// </summary>
	bool m_duringAnimation = false;
	int m_currentLevel = 0;    // 0.长 1.宽 2.边长
	/// <summary>
	/// Set together with m_duringAnimation; while it is set, the return, info and gold buttons and
	/// redo are ignored.
	/// </summary>
	bool m_controlRedo = false;
	/// <summary>
	/// Per-question data rolled in InitGameVariables and indexed by m_currentTest: the square
	/// variant to show, the four choice values (index 0 is always the right answer) and a shuffled
	/// position for each choice.
	/// </summary>
	int[] m_randomSquareNum = null;
	List<float>[] m_choiceNum = null;
	List<Vector3>[] m_pos = null;
	/// <summary>
	/// Choice objects of the current question in choice-index order, so entry 0 holds the correct
	/// value; cleared in NewTest.
	/// </summary>
	List<GameObject> m_choiceList = new List<GameObject>();
	/// <summary>
	/// Perimeter of the current question, (top + left) * 2, set in BuildSectionUI and written into
	/// the formula.
	/// </summary>
	float m_cicumference = 0;
	int m_maxTest = 7;

	void Start()
	{
		// Order matters: LoadFont and InitGameVariables read the prefabs that LoadAssetBundle
		// loads, and BuildSectionUI reads the per-question arrays that InitGameVariables fills.
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update()
	{

	}

	protected override void LoadAssetBundle()
	{
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section4");
		m_squarePrefab = p_assetBundle.LoadAsset<GameObject>("Section4_Square");
		m_choicePrefab = p_assetBundle.LoadAsset<GameObject>("Section4_Choice");
		m_descriptionPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_Description");
		m_expressionPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_Expression1");
		m_expression0Prefab = p_assetBundle.LoadAsset<GameObject>("Section4_Expression2");
	}

	/// <summary>
	/// Assigns the default Chinese font to every TextMesh the section shows, and sets each
	/// MeshRenderer material to the font's material, which a TextMesh needs to draw that font's
	/// glyphs. Children are found by index names such as "0" and "1", so the prefabs must name
	/// their children that way.
	/// </summary>
	protected void LoadFont()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
		for (int i = 0; i < m_squarePrefab.transform.childCount; i++)
		{
			// Only the first three children of each square variant carry Num and Unit labels.
			for (int j = 0; j < 3; j++)
			{
				m_squarePrefab.transform.Find(i.ToString()).GetChild(j).Find("Num").GetComponent<TextMesh>().font = font;
				m_squarePrefab.transform.Find(i.ToString()).GetChild(j).Find("Num").GetComponent<MeshRenderer>().material = font.material;
				m_squarePrefab.transform.Find(i.ToString()).GetChild(j).Find("Unit").GetComponent<TextMesh>().font = font;
				m_squarePrefab.transform.Find(i.ToString()).GetChild(j).Find("Unit").GetComponent<MeshRenderer>().material = font.material;
			}
		}
		for (int i = 0; i < m_choicePrefab.transform.childCount; i++)
		{
			m_choicePrefab.transform.Find(i.ToString() + "/" + "Num").GetComponent<TextMesh>().font = font;
			m_choicePrefab.transform.Find(i.ToString() + "/" + "Num").GetComponent<MeshRenderer>().material = font.material;
			m_choicePrefab.transform.Find(i.ToString() + "/" + "Unit").GetComponent<TextMesh>().font = font;
			m_choicePrefab.transform.Find(i.ToString() + "/" + "Unit").GetComponent<MeshRenderer>().material = font.material;
		}
		m_descriptionPrefab.GetComponent<TextMesh>().font = font;
		m_descriptionPrefab.GetComponent<MeshRenderer>().material = font.material;
		for (int i = 0; i < 3; i++)
		{
			m_descriptionPrefab.transform.GetChild(i).GetComponent<TextMesh>().font = font;
			m_descriptionPrefab.transform.GetChild(i).GetComponent<MeshRenderer>().material = font.material;
		}
		for (int i = 0; i < m_expressionPrefab.transform.childCount; i++)
		{
			for (int j = 0; j < m_expressionPrefab.transform.Find(i.ToString()).childCount; j++)
			{
				m_expressionPrefab.transform.Find(i.ToString() + "/" + j.ToString()).GetComponent<TextMesh>().font = font;
				m_expressionPrefab.transform.Find(i.ToString() + "/" + j.ToString()).GetComponent<MeshRenderer>().material = font.material;
			}
		}
		for (int i = 0; i < m_expression0Prefab.transform.childCount; i++)
		{
			for (int j = 0; j < m_expression0Prefab.transform.Find(i.ToString()).childCount; j++)
			{
				m_expression0Prefab.transform.Find(i.ToString() + "/" + j.ToString()).GetComponent<TextMesh>().font = font;
				m_expression0Prefab.transform.Find(i.ToString() + "/" + j.ToString()).GetComponent<MeshRenderer>().material = font.material;
			}
		}
	}

	/// <summary>
	/// Rolls all m_maxTest questions at once, so redoing or failing a question shows the same shape
	/// and options again.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_randomSquareNum = new int[m_maxTest];
		m_pos = new List<Vector3>[m_maxTest];
		m_choiceNum = new List<float>[m_maxTest];
		float tmp = 0f;
		float stc = 0f;
		for (int i = 0; i < m_maxTest; i++)
		{
			m_pos[i] = new List<Vector3>();
			m_choiceNum[i] = new List<float>();
			// Picks a random shape variant; its side lengths are parsed from the prefab's Top and
			// Left labels.
			m_randomSquareNum[i] = Random.Range(0, m_squarePrefab.transform.childCount);
			float top = float.Parse(m_squarePrefab.transform.Find(m_randomSquareNum[i].ToString() + "/Top/Num").GetComponent<TextMesh>().text);
			float left = float.Parse(m_squarePrefab.transform.Find(m_randomSquareNum[i].ToString() + "/Left/Num").GetComponent<TextMesh>().text);
			// The length and width levels redraw until top differs from left, giving a non-square
			// rectangle; level 2 redraws until they are equal. Each loop ends only if the prefab
			// has at least one variant of the needed kind.
			if (m_currentLevel == 0 || m_currentLevel == 1)
			{
				while (top == left)
				{
					m_randomSquareNum[i] = Random.Range(0, m_squarePrefab.transform.childCount);
					top = float.Parse(m_squarePrefab.transform.Find(m_randomSquareNum[i].ToString() + "/Top/Num").GetComponent<TextMesh>().text);
					left = float.Parse(m_squarePrefab.transform.Find(m_randomSquareNum[i].ToString() + "/Left/Num").GetComponent<TextMesh>().text);
				}
				// The answer stc is the hidden side: top for length, left for width.
				if (m_currentLevel == 0)
				{
					stc = top;
				}
				else
				{
					stc = left;
				}
			}
			else if (m_currentLevel == 2)
			{
				while (top != left)
				{
					m_randomSquareNum[i] = Random.Range(0, m_squarePrefab.transform.childCount);
					top = float.Parse(m_squarePrefab.transform.Find(m_randomSquareNum[i].ToString() + "/Top/Num").GetComponent<TextMesh>().text);
					left = float.Parse(m_squarePrefab.transform.Find(m_randomSquareNum[i].ToString() + "/Left/Num").GetComponent<TextMesh>().text);
				}
				stc = top;
			}
			// Choice 0 is always the correct value and the other three are distractors; for
			// example stc = 6 gives 6, 5, 4 and 7. The four values are always distinct.
			m_choiceNum[i].Add(stc);
			m_choiceNum[i].Add(stc - 1);
			m_choiceNum[i].Add(stc - 2);
			m_choiceNum[i].Add(stc + 1);
			// Shuffles where the choices appear by drawing a random slot index until its position
			// is not taken yet, so each question gets a permutation of the slot positions. tmp
			// holds an integer from the int overload, so its ToString matches the slot names.
			for (int j = 0; j < m_choicePrefab.transform.childCount; j++)
			{
				tmp = Random.Range(0, m_choicePrefab.transform.childCount);
				while (m_pos[i].Contains(m_choicePrefab.transform.Find(tmp.ToString()).position))
				{
					tmp = Random.Range(0, m_choicePrefab.transform.childCount);
				}
				m_pos[i].Add(m_choicePrefab.transform.Find(tmp.ToString()).position);
			}
		}
	}

	/// <summary>
	/// Builds the question that m_currentTest selects from the pre-rolled data; Start calls it once
	/// and NewTest calls it again after destroying the previous objects.
	/// </summary>
	protected override void BuildSectionUI()
	{
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		p_player.transform.position = new Vector3(p_player.transform.position.x, -3.68f, 0f);
		m_square = Instantiate(m_squarePrefab);
		m_square.name = "Square";
		// Shows only the chosen variant inside the instantiated square.
		m_square.transform.Find(m_randomSquareNum[m_currentTest].ToString()).gameObject.SetActive(true);
		m_choice = Instantiate(m_choicePrefab);
		m_choice.name = "Choice";
		for (int i = 0; i < m_choiceNum[m_currentTest].Count; i++)
		{
			m_choice.transform.Find(i.ToString() + "/" + "Num").GetComponent<TextMesh>().text = m_choiceNum[m_currentTest][i].ToString();
			m_choice.transform.Find(i.ToString()).position = m_pos[m_currentTest][i];
			m_choiceList.Add(m_choice.transform.Find(i.ToString()).gameObject);
			// Whole values get a tighter Num/Unit layout: 6 gives 60 % 10 == 0, while 6.5 gives 65
			// % 10 == 5 and keeps the prefab layout.
			if ((m_choiceNum[m_currentTest][i] * 10 % 10) == 0)
			{
				m_choice.transform.Find(i.ToString() + "/" + "Num").localPosition = new Vector3(-0.25f, 0f, 0f);
				m_choice.transform.Find(i.ToString() + "/" + "Unit").localPosition = new Vector3(0.25f, 0f, 0f);
			}
		}
		string top = m_square.transform.Find(m_randomSquareNum[m_currentTest].ToString() + "/Top/Num").GetComponent<TextMesh>().text;
		string left = m_square.transform.Find(m_randomSquareNum[m_currentTest].ToString() + "/Left/Num").GetComponent<TextMesh>().text;
		m_description = Instantiate(m_descriptionPrefab);
		m_description.name = "Description";
		// Fills in the perimeter; with top 8 and left 5 the text states 26 cm followed by the
		// length or width prompt. Level 2 also replaces the root text with the word for square.
		if (m_currentLevel == 0)
		{
			m_description.transform.Find("0").GetComponent<TextMesh>().text = "的周长是" + ((float.Parse(top) + float.Parse(left)) * 2).ToString() + "cm,长是";
		}
		else if (m_currentLevel == 1)
		{
			m_description.transform.Find("0").GetComponent<TextMesh>().text = "的周长是" + ((float.Parse(top) + float.Parse(left)) * 2).ToString() + "cm,宽是";
		}
		else if (m_currentLevel == 2)
		{
			m_description.GetComponent<TextMesh>().text = "正方形";
			m_description.transform.Find("0").GetComponent<TextMesh>().text = "的周长是" + ((float.Parse(top) + float.Parse(left)) * 2).ToString() + "cm,长是";
		}
		m_description.transform.Find("0").position = new Vector3(-1.04f, 3.5f, 0f);
		m_description.transform.Find("Line").position = new Vector3(1.8f, 3.3f, 0f);
		m_description.transform.Find("Num").position = new Vector3(1.5f, 3.5f, 0f);
		m_description.transform.Find("Unit").position = new Vector3(2f, 3.5f, 0f);
		m_cicumference = (float.Parse(top) + float.Parse(left)) * 2;
		m_square.transform.position = new Vector3(m_square.transform.position.x, -2f, 0f);
		m_square.transform.Find(m_randomSquareNum[m_currentTest].ToString() + "/Bottom").gameObject.SetActive(false);
		m_choice.transform.position = new Vector3(m_choice.transform.position.x, 1.5f, 0f);
		// Hides the answer side: levels 0 and 2 replace the Top number with a red "?", level 1
		// replaces the Left number. The unit is hidden and the "?" is centred horizontally. Level
		// 0 also shows the Left side, the known width the formula uses.
		if (m_currentLevel == 0 || m_currentLevel == 2)
		{
			if (m_currentLevel == 0)
			{
				m_square.transform.Find(m_randomSquareNum[m_currentTest].ToString() + "/Left").gameObject.SetActive(true);
			}
			m_square.transform.Find(m_randomSquareNum[m_currentTest].ToString() + "/Top/Num").GetComponent<TextMesh>().text = "?";
			m_square.transform.Find(m_randomSquareNum[m_currentTest].ToString() + "/Top/Num").GetComponent<TextMesh>().color = Color.red;
			m_square.transform.Find(m_randomSquareNum[m_currentTest].ToString() + "/Top/Unit").gameObject.SetActive(false);
			m_square.transform.Find(m_randomSquareNum[m_currentTest].ToString() + "/Top/Num").position = new Vector3(0, m_square.transform.Find(m_randomSquareNum[m_currentTest].ToString() + "/Top/Num").position.y, 0f);
		}
		else
		{
			m_square.transform.Find(m_randomSquareNum[m_currentTest].ToString() + "/Left").gameObject.SetActive(true);
			m_square.transform.Find(m_randomSquareNum[m_currentTest].ToString() + "/Left/Num").GetComponent<TextMesh>().text = "?";
			m_square.transform.Find(m_randomSquareNum[m_currentTest].ToString() + "/Left/Num").GetComponent<TextMesh>().color = Color.red;
			m_square.transform.Find(m_randomSquareNum[m_currentTest].ToString() + "/Left/Unit").gameObject.SetActive(false);
			m_square.transform.Find(m_randomSquareNum[m_currentTest].ToString() + "/Left/Num").localPosition = new Vector3(0, m_square.transform.Find(m_randomSquareNum[m_currentTest].ToString() + "/Left/Num").localPosition.y, 0f);
		}
		// The first expression prefab serves both length and width. For square variant 11 its
		// "2/2" unit moves 0.1 to the right, the same offset CalcCicumference applies for that
		// variant.
		if (m_currentLevel < 2)
		{
			m_expression = Instantiate(m_expressionPrefab);
			if (m_randomSquareNum[m_currentTest] == 11)
			{
				m_expression.transform.Find("2/2").position = new Vector3(m_expression.transform.Find("2/2").position.x + 0.1f, m_expression.transform.Find("2/2").position.y, 0f);
			}
		}
		else
		{
			m_expression = Instantiate(m_expression0Prefab);
		}
		m_expression.name = "Expression";
		// Starts every row hidden: each row's first label becomes fully transparent and the rest
		// are deactivated, so CalcCicumference can reveal them in order.
		for (int i = 0; i < m_expression.transform.childCount; i++)
		{
			for (int j = 0; j < m_expression.transform.Find(i.ToString()).childCount; j++)
			{
				if (j == 0)
				{
					m_expression.transform.Find(i.ToString() + "/" + j.ToString()).GetComponent<MeshRenderer>().material.color = new Color32(255, 255, 255, 0);
				}
				else
				{
					m_expression.transform.Find(i.ToString() + "/" + j.ToString()).gameObject.SetActive(false);
				}
			}
		}
		// The width level reuses the length formula prefab and swaps its labels to width and
		// length.
		if (m_currentLevel == 1)
		{
			m_expression.transform.Find("0/0").GetComponent<TextMesh>().text = "宽 =";
			m_expression.transform.Find("0/5").GetComponent<TextMesh>().text = "长";
		}
	}

	/// <summary>
	/// Filters input before passing it to the base handler, then handles redo and the choices. On
	/// desktop a hover highlights a choice and a press selects it; on tablets a press highlights it
	/// and records m_iosObj, and the release selects.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation)
		{
			return;
		}
		// After a pick, the navigation buttons are swallowed until NewTest clears m_controlRedo.
		if (m_controlRedo)
		{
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
		if (sender == p_redo && eventString == "down" && m_controlRedo == false)
		{
			RedoCurrentTest();
		}
		for (int i = 0; i < m_choiceList.Count; i++)
		{
			if (sender == m_choiceList[i] && eventString == "enter" && ResourceManager.Instance.isTablet == false)
			{
				m_choiceList[i].transform.Find("Enter").gameObject.SetActive(true);
			}
			if (sender == m_choiceList[i] && eventString == "exit")
			{
				m_choiceList[i].transform.Find("Enter").gameObject.SetActive(false);
				if (ResourceManager.Instance.isTablet == true && sender == m_iosObj)
				{
					m_iosObj = null;
				}
			}
			if (ResourceManager.Instance.isTablet == true && sender == m_choiceList[i] && eventString == "down")
			{
				m_choiceList[i].transform.Find("Enter").gameObject.SetActive(true);
				m_iosObj = sender;
			}
			// Selecting locks input, hides every other choice and starts the answer animation with
			// the picked index.
			if ((ResourceManager.Instance.isTablet == false && sender == m_choiceList[i] && eventString == "down")
			    || (ResourceManager.Instance.isTablet == true && sender == m_choiceList[i] && eventString == "up" && m_iosObj))
			{
				m_duringAnimation = true;
				m_controlRedo = true;
				if (ResourceManager.Instance.isTablet == true)
				{
					m_iosObj = null;
				}
				for (int j = 0; j < m_choiceList.Count; j++)
				{
					if (j != i)
					{
						m_choiceList[j].SetActive(false);
					}
				}
				StartCoroutine(CalcCicumference(i));
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the same question, because m_currentTest is not advanced.
	/// </summary>
	void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Destroys the current instances, rebuilds from m_currentTest and then unlocks input. The
	/// choice list must be cleared first, or it would keep references to destroyed choices
	/// alongside the new ones.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_choice);
		Destroy(m_square);
		Destroy(m_description);
		Destroy(m_expression);
		m_choiceList.Clear();
		BuildSectionUI();
		m_duringAnimation = false;
		m_controlRedo = false;
	}

	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// On success, advances to the next question and reports progress; after the third correct
	/// answer, 3 / 7 is about 0.43. On failure m_currentTest stays the same, so the next build
	/// repeats the question.
	/// </summary>
	void Finish()
	{
		if (m_currentTestIsCorrect == true)
		{
			m_currentTest++;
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

	/// <summary>
	/// Waits one second, then tells the base class the test has finished.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		base.OnTestFinished();
	}

	/// <summary>
	/// Plays the answer sequence for the picked choice index m_para and decides whether it is
	/// correct. Each wait matches or slightly exceeds the tween before it (0.81 s after 0.8 s
	/// moves), so the next step starts from the final positions.
	/// </summary>
	private IEnumerator CalcCicumference(int m_para)
	{
		yield return new WaitForSeconds(0.5f);
		// Leaves only the picked number and unit visible, and these fly into the blank in the
		// description.
		m_choiceList[m_para].GetComponent<SpriteRenderer>().enabled = false;
		m_choiceList[m_para].transform.Find("Enter").gameObject.SetActive(false);
		iTween.MoveTo(m_choiceList[m_para].transform.Find("Num").gameObject, iTween.Hash("position", m_description.transform.Find("Num").position, "time", 0.8f, "EaseType", "linear"));
		if (m_randomSquareNum[m_currentTest] == 11)
		{
			iTween.MoveTo(m_choiceList[m_para].transform.Find("Unit").gameObject, iTween.Hash("position", m_description.transform.Find("Unit").position + new Vector3(0.1f, 0f, 0f), "time", 0.8f, "EaseType", "linear"));
		}
		else
		{
			iTween.MoveTo(m_choiceList[m_para].transform.Find("Unit").gameObject, iTween.Hash("position", m_description.transform.Find("Unit").position, "time", 0.8f, "EaseType", "linear"));
		}
		yield return new WaitForSeconds(0.81f);
		// Slides the shape 2.5 to the left to make room for the formula.
		iTween.MoveTo(m_square, iTween.Hash("x", m_square.transform.position.x - 2.5f, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds(0.5f);
		// Fills the formula with the perimeter, then the known side: Left for length, Top for
		// width. Level 2 keeps the prefab text.
		m_expression.transform.Find("1/1").GetComponent<TextMesh>().text = m_cicumference.ToString();
		if (m_currentLevel == 0)
		{
			m_expression.transform.Find("1/5").GetComponent<TextMesh>().text = m_square.transform.Find(m_randomSquareNum[m_currentTest].ToString() + "/Left/Num").GetComponent<TextMesh>().text;
		}
		else if (m_currentLevel == 1)
		{
			m_expression.transform.Find("1/5").GetComponent<TextMesh>().text = m_square.transform.Find(m_randomSquareNum[m_currentTest].ToString() + "/Top/Num").GetComponent<TextMesh>().text;
		}
		// Row 2 shows the correct result, read from choice 0, which always holds the answer
		// whatever slot it was shuffled into; its Move copy is the label that flies up.
		m_expression.transform.Find("2/1").GetComponent<TextMesh>().text = m_choiceList[0].transform.Find("Num").GetComponent<TextMesh>().text;
		m_expression.transform.Find("2/1/Move").GetComponent<TextMesh>().text = m_choiceList[0].transform.Find("Num").GetComponent<TextMesh>().text;
		// Reveals the formula row by row: each first label fades in over 0.3 s and the others
		// appear 0.2 s apart.
		for (int i = 0; i < m_expression.transform.childCount; i++)
		{
			for (int j = 0; j < m_expression.transform.Find(i.ToString()).childCount; j++)
			{
				if (j == 0)
				{
					iTween.ColorTo(m_expression.transform.Find(i.ToString() + "/" + j.ToString()).gameObject, iTween.Hash("a", 1, "time", 0.3f));
					yield return new WaitForSeconds(0.3f);
				}
				else
				{
					m_expression.transform.Find(i.ToString() + "/" + j.ToString()).gameObject.SetActive(true);
					yield return new WaitForSeconds(0.2f);
				}
			}
		}
		// Parks the correct value and unit 0.5 below the blank, keeping variant 11's 0.1 unit
		// offset.
		if (m_randomSquareNum[m_currentTest] == 11)
		{
			iTween.MoveTo(m_expression.transform.Find("2/1/Move").gameObject, iTween.Hash("position", m_description.transform.Find("Num").position - new Vector3(0, 0.5f, 0f), "time", 0.8f, "EaseType", "linear"));
			iTween.MoveTo(m_expression.transform.Find("2/2/Move").gameObject, iTween.Hash("position", m_description.transform.Find("Unit").position - new Vector3(-0.1f, 0.5f, 0f), "time", 0.8f, "EaseType", "linear"));
		}
		else
		{
			iTween.MoveTo(m_expression.transform.Find("2/1/Move").gameObject, iTween.Hash("position", m_description.transform.Find("Num").position - new Vector3(0, 0.5f, 0f), "time", 0.8f, "EaseType", "linear"));
			iTween.MoveTo(m_expression.transform.Find("2/2/Move").gameObject, iTween.Hash("position", m_description.transform.Find("Unit").position - new Vector3(0, 0.5f, 0f), "time", 0.8f, "EaseType", "linear"));
		}
		yield return new WaitForSeconds(0.81f);
		// Compares the texts; because the four values are distinct, they match exactly when the
		// picked index is 0.
		string str0 = m_expression.transform.Find("2/1/Move").GetComponent<TextMesh>().text;
		string str1 = m_choiceList[m_para].transform.Find("Num").GetComponent<TextMesh>().text;
		if (str0 == str1)
		{
			// Correct: the copies rise into the blank over the picked answer before Finish.
			iTween.MoveTo(m_expression.transform.Find("2/1/Move").gameObject, iTween.Hash("position", m_description.transform.Find("Num").position, "time", 0.5f, "EaseType", "linear"));
			if (m_randomSquareNum[m_currentTest] == 11)
			{
				iTween.MoveTo(m_expression.transform.Find("2/2/Move").gameObject, iTween.Hash("position", m_description.transform.Find("Unit").position + new Vector3(0.1f, 0f, 0f), "time", 0.5f, "EaseType", "linear"));
			}
			else
			{
				iTween.MoveTo(m_expression.transform.Find("2/2/Move").gameObject, iTween.Hash("position", m_description.transform.Find("Unit").position, "time", 0.5f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds(0.5f);
			m_currentTestIsCorrect = true;
			Finish();
		}
		else
		{
			// Wrong: the copies stop 0.25 below the blank, turn red and drop to y = -5.2. The
			// beacon is then placed at the copy's x plus 0.25 before Finish.
			iTween.MoveTo(m_expression.transform.Find("2/1/Move").gameObject, iTween.Hash("position", m_description.transform.Find("Num").position - new Vector3(0, 0.25f, 0f), "time", 0.5f, "EaseType", "linear"));
			if (m_randomSquareNum[m_currentTest] == 11)
			{
				iTween.MoveTo(m_expression.transform.Find("2/2/Move").gameObject, iTween.Hash("position", m_description.transform.Find("Unit").position - new Vector3(-0.1f, 0.25f, 0f), "time", 0.5f, "EaseType", "linear"));
			}
			else
			{
				iTween.MoveTo(m_expression.transform.Find("2/2/Move").gameObject, iTween.Hash("position", m_description.transform.Find("Unit").position - new Vector3(0, 0.25f, 0f), "time", 0.5f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds(0.5f);
			m_expression.transform.Find("2/1/Move").GetComponent<TextMesh>().color = Color.red;
			m_expression.transform.Find("2/2/Move").GetComponent<TextMesh>().color = Color.red;
			iTween.MoveTo(m_expression.transform.Find("2/1/Move").gameObject, iTween.Hash("y", -5.2f, "time", 0.8f, "EaseType", "linear"));
			iTween.MoveTo(m_expression.transform.Find("2/2/Move").gameObject, iTween.Hash("y", -5.2f, "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.8f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3(m_expression.transform.Find("2/1/Move").position.x + 0.25f, 0f, 0f);
			Finish();
		}
	}
}
