/*
 * Runs a long-division exercise: a two-digit divisor and a three-digit dividend are drawn for each
 * of seven tests, and the player picks quotient digits from ten floating number buttons. Clicking
 * a button flies a copy of its digit to the current quotient slot, where ContinueClick compares it
 * with the hidden correct digit. click1 and click2 then draw the product, the difference and a
 * comparison against the divisor for the first and second step. At level 0 a wrong digit only
 * costs a retry; above that, three clouds act as attempts, and when the last one is gone NewScene
 * ends the test as a failure. iTween completion callbacks chain the button sink, rise and bobbing
 * animations, and m_duringAnimation gates input between them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class ColumnVerticalSolutionOfDoubleDigitDivisionManager : SectionManager
{
	private GameObject m_parent;
	private GameObject m_buttonParent;
	private GameObject m_kuang;
	private GameObject m_moveText;
	private GameObject m_sizi;
	private GameObject m_iosClickObj;


	/// <summary>
	/// Index into the per-test arrays; it only advances in NewScene after a correct test, so a
	/// failed or redone test reuses the same numbers.
	/// </summary>
	private int m_currentTest;

	/// <summary>
	/// Reset to true after each allowed retry, so it ends false only when the redo button is used
	/// or the last attempt fails.
	/// </summary>
	private bool m_currentTestIsCorrect;

	/// <summary>
	/// While true, MouseActions ignores all input, including the redo button.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;

	/// <summary>
	/// Divisors, drawn in 10..99 (Random.Range with int arguments excludes the upper bound).
	/// </summary>
	private int[] m_Num;
	/// <summary>
	/// Dividends, drawn in 100..999, so each quotient has one or two digits (100/99 = 1, 999/10 =
	/// 99).
	/// </summary>
	private int[] m_Num1;
	/// <summary>
	/// Ten resting positions per test, one for each digit button.
	/// </summary>
	private Vector3[][] m_buttonPos;
	private int[] m_hide;
	/// <summary>
	/// Index into m_inputButton of the quotient digit now being answered.
	/// </summary>
	private int m_clickNum;
	/// <summary>
	/// Running partial dividend for the second step: click1 stores the first difference and
	/// ContinueClick appends the dividend's ones digit.
	/// </summary>
	private string m_inputStr;
	private GameObject m_BK;
	private GameObject m_BK_1;
	private GameObject m_numPrefab;
	private GameObject m_KuangPrefab;
	private GameObject m_siziPrefab;
	private GameObject m_yunPrefab;
	private Assembly assembly;
	/// <summary>
	/// Digit buttons named "0".."9"; each name doubles as the index into m_struct.
	/// </summary>
	private List<GameObject> m_buttonNum = new List<GameObject>();
	/// <summary>
	/// Quotient slots ordered from the highest digit down, so index 0 is the first digit the player
	/// answers.
	/// </summary>
	private List<GameObject> m_inputButton = new List<GameObject>();
	private List<GameObject> m_moveTexts = new List<GameObject>();
	/// <summary>
	/// Wrong digit copies stacked at the right side; cleared once a digit is answered correctly.
	/// </summary>
	private List<GameObject> m_error = new List<GameObject>();
	/// <summary>
	/// Remaining attempts when level &gt; 0; ContinueClick removes one per wrong digit.
	/// </summary>
	private List<GameObject> m_yun = new List<GameObject>();

	private int m_maxTest = 7;

	/// <summary>
	/// Per-button bobbing state: _isPos is the centre of the horizontal swing, _isDis its
	/// half-width, _dise true moves left, _speed is units per second, and _endPos is where the rise
	/// tween stops.
	/// </summary>
	struct _struc
	{
		public Vector3 _isPos;
		public Vector3 _endPos;
		public bool _dise;
		public bool _isMove;
		public float _speed;
		public float _isDis;
	}

	/// <summary>
	/// Parallel to m_buttonNum; since _struc is a value type, every change copies a whole element
	/// and writes it back.
	/// </summary>
	private List<_struc> m_struct = new List<_struc>();

	/// <summary>
	/// LoadAssetBundle must run before InitGameVariables, which reads the background prefabs it
	/// loads.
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
		if (!p_blocked)
		{
			// The lists are filled together in BuildSectionUI and cleared in NewTest; matching
			// counts keep the indexing below in range.
			if (m_struct.Count == m_buttonNum.Count)
			{
				for (int i = 0; i < m_buttonNum.Count; i++)
				{
					if (m_struct[i]._isMove)
					{
						if (m_buttonNum[i])
						{
							if (m_struct[i]._dise)
							{
								m_buttonNum[i].transform.Translate(Vector3.left * Time.deltaTime * m_struct[i]._speed);
							}
							else
							{
								m_buttonNum[i].transform.Translate(Vector3.right * Time.deltaTime * m_struct[i]._speed);
							}

							// Reverses direction once the button passes either bound; with
							// _isPos.x = -5 and _isDis = 0.2 it turns at x < -5.2 or x > -4.8.
							if (m_buttonNum[i].transform.position.x < m_struct[i]._isPos.x - m_struct[i]._isDis)
							{
								// A List element of struct type can't be edited in place, so a
								// modified copy replaces it.
								_struc s;
								s._dise = !m_struct[i]._dise;
								s._endPos = m_struct[i]._endPos;
								s._isDis = m_struct[i]._isDis;
								s._isMove = m_struct[i]._isMove;
								s._isPos = m_struct[i]._isPos;
								s._speed = m_struct[i]._speed;
								m_struct[i] = s;
							}
							if (m_buttonNum[i].transform.position.x > m_struct[i]._isPos.x + m_struct[i]._isDis)
							{
								_struc s;
								s._dise = !m_struct[i]._dise;
								s._endPos = m_struct[i]._endPos;
								s._isDis = m_struct[i]._isDis;
								s._isMove = m_struct[i]._isMove;
								s._isPos = m_struct[i]._isPos;
								s._speed = m_struct[i]._speed;
								m_struct[i] = s;
							}

						}
					}
				
				}
			}
		}
	}

	protected override void LoadAssetBundle()
	{

		Font f = ResourceManager.Instance.defaultChineseFont;


		m_BK = p_assetBundle.LoadAsset("Section3_bg_0") as GameObject;
		m_BK_1 = p_assetBundle.LoadAsset("Section3_bg_1") as GameObject;

		m_numPrefab = p_assetBundle.LoadAsset("Section3_Num") as GameObject;
		// Gives the prefab's label the Chinese font and its matching material so every instance
		// renders with it.
		m_numPrefab.transform.FindChild("text").GetComponent<TextMesh>().font = f;
		m_numPrefab.transform.FindChild("text").GetComponent<MeshRenderer>().material = f.material;

		m_KuangPrefab = p_assetBundle.LoadAsset("Section3_Kuang") as GameObject;
		SetFont(m_KuangPrefab.transform.FindChild("X"), f);
		// Covers the row cells h0_0..h3_2 and the text0/text1 families; the extra h0_00 and
		// text1_2 children are set after the loop.
		for (int i = 0; i < 4; i++)
		{
			if (i < 3)
			{
				SetFont(m_KuangPrefab.transform.FindChild("h0_" + i), f);
				SetFont(m_KuangPrefab.transform.FindChild("h1_" + i), f);
				SetFont(m_KuangPrefab.transform.FindChild("h2_" + i), f);
				SetFont(m_KuangPrefab.transform.FindChild("h3_" + i), f);
			}
			if (i < 2)
			{
				SetFont(m_KuangPrefab.transform.FindChild("text" + i), f);
				SetFont(m_KuangPrefab.transform.FindChild("text" + i + "_0"), f);
				SetFont(m_KuangPrefab.transform.FindChild("text" + i + "_1"), f);
			}
		}
		SetFont(m_KuangPrefab.transform.FindChild("h0_00"), f);
		SetFont(m_KuangPrefab.transform.FindChild("text1_2"), f);


		m_siziPrefab = p_assetBundle.LoadAsset("Section3_sizi") as GameObject;
		m_yunPrefab = p_assetBundle.LoadAsset("Section3_yun") as GameObject;

	}

	private void SetFont(Transform T, Font font)
	{
		T.GetComponent<TextMesh>().font = font;
		T.GetComponent<MeshRenderer>().material = font.material;
	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;

		m_Num = new int[m_maxTest];
		m_Num1 = new int[m_maxTest];
		m_buttonPos = new Vector3[m_maxTest][];
		for (int i = 0; i < m_maxTest; i++)
		{
			m_Num[i] = Random.Range(10, 100);
			m_Num1[i] = Random.Range(100, 1000);
			if (i > 0)
			{
				// Stepping i back redraws a test whose pair equals the test just before it;
				// earlier tests aren't checked.
				if (m_Num[i] == m_Num[i - 1] && m_Num1[i] == m_Num1[i - 1])
				{
					i--;
				}
			}
		}
		for (int i = 0; i < m_maxTest; i++)
		{
			m_buttonPos[i] = new Vector3[10];
			for (int j = 0; j < 10; j++)
			{
				// x falls in [-7.2, -2.2] and y in [-4, 2], the left side of the screen.
				m_buttonPos[i][j] = new Vector3(-7.2f + Random.Range(0f, 5f), -4f + Random.Range(0f, 6f), 0f);
				for (int k = 0; k < j; k++)
				{
					// A position closer than 1.5 units to an earlier one steps j back so the slot
					// gets drawn again.
					if (Vector3.Distance(m_buttonPos[i][j], m_buttonPos[i][k]) < 1.5f)
					{
						j--;
					}
				}
			}
		}
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
		GameObject BK = Instantiate(m_BK_1);
		// The second background layer sits at y = 5.6.
		BK.transform.position = new Vector3(0f, 7f - 1.4f);
	}

	protected override void BuildSectionUI()
	{
		m_parent = new GameObject("Parent");
		m_buttonParent = new GameObject("button");
		m_sizi = Instantiate(m_siziPrefab);
		m_sizi.transform.position = new Vector3(6.6f, 0.45f);
		m_sizi.transform.SetParent(m_parent.transform);
		for (int i = 0; i < 10; i++)
		{
			m_buttonNum.Add(Instantiate(m_numPrefab));
			m_buttonNum[i].transform.position = m_buttonPos[m_currentTest][i];
			m_buttonNum[i].transform.SetParent(m_buttonParent.transform);
			// The name is both the label shown and the key used to look up this button's m_struct
			// entry.
			m_buttonNum[i].name = i.ToString();
			m_buttonNum[i].transform.FindChild("text").GetComponent<TextMesh>().text = m_buttonNum[i].name;
			_struc s;
			s = new _struc();
			s._isPos = m_buttonNum[i].transform.position;
			s._endPos = m_buttonNum[i].transform.position;
			if (Random.Range(0, 10) < 5)
			{
				s._dise = false;
			}
			else
			{
				s._dise = true;
			}
			s._isMove = false;
			s._speed = Random.Range(0.05f, 0.1f);
			s._isDis = Random.Range(0.1f, 0.3f);
			// Each button starts below the screen and rises to _endPos through MoveDown, MoveUp
			// and IsMove.
			m_buttonNum[i].transform.position = new Vector3(s._isPos.x, -7f);
			// The entry has to exist before MoveDown, which indexes m_struct by the button's name.
			m_struct.Add(s);
			MoveDown(m_buttonNum[i]);
			m_buttonNum[i].AddComponent<BoxCollider2D>();
			m_buttonNum[i].AddComponent<OnMouseAction>();
		}
		m_kuang = Instantiate(m_KuangPrefab);
		m_kuang.transform.position = new Vector3(2.5f, -1f);
		m_kuang.transform.SetParent(m_parent.transform);
		// Divisor digits: text0_0 holds the ones digit and text0_1 the tens.
		m_kuang.transform.FindChild("text0_0").GetComponent<TextMesh>().text = (m_Num[m_currentTest] % 10).ToString();
		if (m_Num[m_currentTest] >= 10)
		{
			m_kuang.transform.FindChild("text0_1").GetComponent<TextMesh>().text = (m_Num[m_currentTest] / 10).ToString();
		}
		else
		{
			m_kuang.transform.FindChild("text0_1").gameObject.SetActive(false);
		}
		// Dividend digits: text1_0 ones, text1_1 tens, text1_2 hundreds.
		m_kuang.transform.FindChild("text1_0").GetComponent<TextMesh>().text = (m_Num1[m_currentTest] % 10).ToString();
		m_kuang.transform.FindChild("text1_1").GetComponent<TextMesh>().text = (m_Num1[m_currentTest] % 100 / 10).ToString();
		m_kuang.transform.FindChild("text1_2").GetComponent<TextMesh>().text = (m_Num1[m_currentTest] / 100).ToString();
		// Integer quotient, e.g. 756 / 36 gives "21".
		string h = (m_Num1[m_currentTest] / m_Num[m_currentTest]).ToString();
		// Slot 0_i holds quotient digit i counted from the ones place. For "21", slot 0_2 is
		// hidden, slot 0_1 stores '2' and slot 0_0 stores '1'. The digit text stays hidden and is
		// read back later as the answer key.
		for (int i = 2; i >= 0; i--)
		{
			GameObject h0_i = Instantiate(m_numPrefab.transform.FindChild("text").gameObject);
			h0_i.name = "text";
			GameObject h0 = m_kuang.transform.FindChild("0_" + i).gameObject;
			h0_i.transform.SetParent(h0.transform);
			h0_i.transform.position = h0.transform.position;
			if (i > (m_Num1[m_currentTest] / m_Num[m_currentTest]).ToString().Length - 1)
			{
				m_kuang.transform.FindChild("0_" + i).gameObject.SetActive(false);
			}
			else
			{
				h0_i.GetComponent<TextMesh>().text = h[h.Length - 1 - i].ToString();
				// Slots are added from the highest place down, which makes m_inputButton[0] the
				// first digit answered.
				m_inputButton.Add(m_kuang.transform.FindChild("0_" + i).gameObject);
			}
			h0_i.SetActive(false);
		}

		// Above level 0, three clouds are placed at x = 6.5, 4.0 and 1.5, one per allowed wrong
		// digit.
		if (m_currentLevel > 0)
		{
			for (int i = 0; i < 3; i++)
			{
				m_yun.Add(Instantiate(m_yunPrefab));
				m_yun[i].transform.position = new Vector3(6.5f - i * 2.5f, 1.4f + 2.9f);
				m_yun[i].transform.SetParent(m_parent.transform);
			}
		}

		m_clickNum = 0;
		// The "enter" child marks the slot waiting for input; ContinueClick hides it on a correct
		// digit and shows it on the next slot.
		m_inputButton[0].transform.FindChild("enter").gameObject.SetActive(true);

		if (ResourceManager.Instance.isTablet){
			ChangeiOSConfirmButton(false);	
		}

		m_currentTestIsCorrect = true;

		p_player.SetActive(false);
		p_player.transform.localScale = new Vector3(0.6f,0.6f,0);
		p_player.transform.position = new Vector3(-9f,-1.7f,0f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;

		m_duringAnimation = true;

		m_parent.transform.position = new Vector3(8.5f, 0f, 0f);
		// The board slides in from x = 8.5 over 1.5 s, and Click clears the input lock when the
		// tween completes; the button root isn't moved.
		iTween.MoveTo(m_parent, iTween.Hash("x", 0, "easeType", "linear", "time", 1.5f, "oncomplete", "Click", "onCompleteTarget", gameObject));

	}

	private void Click()
	{
		m_duringAnimation = false;
	}

	/// <summary>
	/// Sends press events to the digit handlers; status bar children are filtered out after the
	/// base class and the redo check have seen them.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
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

		// On tablets a press only highlights a button, and releasing while it is still highlighted
		// commits it; sliding off cancels it.
		if (ResourceManager.Instance.isTablet){
			if (eventString == "down"){
				if (m_iosClickObj){
					MouseExit(m_iosClickObj);
				}
				m_iosClickObj = sender;
				MouseEnter(sender);
			}
			if (eventString == "exit" && m_iosClickObj && sender == m_iosClickObj){
				MouseExit(m_iosClickObj);
				m_iosClickObj = null;

			}
			if (eventString == "up" && m_iosClickObj){
				MouseDown(m_iosClickObj);
				m_iosClickObj = null;
			}
		}else{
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

	/// <summary>
	/// Pauses the hovered button's bobbing and enlarges it by 10%.
	/// </summary>
	private void MouseEnter(GameObject sender)
	{
		_struc a;
		a._dise = m_struct[int.Parse(sender.name)]._dise;
		a._endPos = m_struct[int.Parse(sender.name)]._endPos;
		a._isDis = m_struct[int.Parse(sender.name)]._isDis;
		a._isMove = false;
		a._isPos = m_struct[int.Parse(sender.name)]._isPos;
		a._speed = m_struct[int.Parse(sender.name)]._speed;
		m_struct[int.Parse(sender.name)] = a;

		sender.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
	}

	/// <summary>
	/// Resumes bobbing and restores the normal scale.
	/// </summary>
	private void MouseExit(GameObject sender)
	{
		_struc a;
		a._dise = m_struct[int.Parse(sender.name)]._dise;
		a._endPos = m_struct[int.Parse(sender.name)]._endPos;
		a._isDis = m_struct[int.Parse(sender.name)]._isDis;
		a._isMove = true;
		a._isPos = m_struct[int.Parse(sender.name)]._isPos;
		a._speed = m_struct[int.Parse(sender.name)]._speed;
		m_struct[int.Parse(sender.name)] = a;

		sender.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// Locks input until ContinueClick finishes; the clicked button's label is hidden while its
	/// copy flies to the slot.
	/// </summary>
	private void MouseDown(GameObject sender)
	{
		m_duringAnimation = true;

		m_moveText = Instantiate(sender.transform.FindChild("text").gameObject);
		m_moveTexts.Add(m_moveText);
		m_moveText.transform.localScale = new Vector3(1f, 1f, 1f);
		m_moveText.transform.position = sender.transform.position;
		// Parenting the copy to the slot makes it part of the board, so it slides out with it and
		// is destroyed with it in NewTest.
		m_moveText.transform.SetParent(m_inputButton[m_clickNum].transform);
		sender.transform.FindChild("text").gameObject.SetActive(false);

		// Replays the sink and rise; MoveUp shows the label again.
		MoveDown(sender);
		StartCoroutine(ContinueClick());

	}

	/// <summary>
	/// Destroys both roots with every child under them, empties all lists and rebuilds the board
	/// for m_currentTest.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_parent);
		if (m_buttonParent)
		{
			Destroy(m_buttonParent);
		}
		m_buttonNum.Clear();
		m_inputButton.Clear();
		m_moveTexts.Clear();
		m_error.Clear();
		m_yun.Clear();
		m_struct.Clear();
		m_duringAnimation = false;
		BuildSectionUI();
	}

	/// <summary>
	/// Rebuilds the same test; because the flag is set false first, finishing it still counts as a
	/// failure.
	/// </summary>
	private void RedoCurrentTest()
	{
		if (ResourceManager.Instance.isTablet){
			ChangeiOSConfirmButton(false);
		}
		
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Puts the middle beacon at x = -1.1 before the base failure handling runs.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		p_beaconMiddle.transform.position = new Vector3(-1.1f, 0f, 0f);
		base.UpdatePlayerOnFailure();
	}

	private void Finish()
	{
		OnTestFinished();
	}

	/// <summary>
	/// Flies the digit copy into the slot, grades it, draws the work for this step, then moves to
	/// the next slot, allows a retry, or ends the test.
	/// </summary>
	private IEnumerator ContinueClick()
	{
		iTween.MoveTo(m_moveText, iTween.Hash("position", m_inputButton[m_clickNum].transform.position, "easeType", "linear", "time", 1f));
		yield return new WaitForSeconds(1.1f);
		// The hidden text under the slot, set in BuildSectionUI, is the correct digit.
		if (m_moveText.GetComponent<TextMesh>().text != m_inputButton[m_clickNum].transform.FindChild("text").GetComponent<TextMesh>().text)
		{
			m_currentTestIsCorrect = false;
		}
		else
		{
			m_inputButton[m_clickNum].transform.FindChild("enter").gameObject.SetActive(false);
		}
		// click1 handles the first quotient digit, click2 the second; they draw the work even for
		// a wrong digit.
		if (m_clickNum == 0)
		{
			click1();
		}
		else
		{
			click2();
		}
		// if right
		if (m_currentTestIsCorrect)
		{
			// A correct digit moves on to the next slot and removes the wrong digits stacked for
			// the slot just answered.
			m_clickNum++;
			for (int i = 0; i < m_error.Count; i++)
			{
				Destroy(m_error[i]);
			}
			m_error.Clear();
			// Brings down the dividend's ones digit. For 756 / 36 with first digit 2, m_inputStr
			// is "3" after click1 and becomes "36" here.
			if (m_clickNum < m_inputButton.Count)
			{
				yield return new WaitForSeconds(1f);
				m_kuang.transform.FindChild("text0").gameObject.SetActive(false);
				m_kuang.transform.FindChild("h1_0").GetComponent<TextMesh>().text = (m_Num1[m_currentTest] % 10).ToString();
				m_kuang.transform.FindChild("h1_0").gameObject.SetActive(true);
				m_inputButton[m_clickNum].transform.FindChild("enter").gameObject.SetActive(true);
				m_inputStr = m_inputStr + m_kuang.transform.FindChild("h1_0").GetComponent<TextMesh>().text;
				m_duringAnimation = false;
			}
			else
			{
				StartCoroutine(NewScene());
			}
		}
		// it's wrong
		else
		{
			m_moveText.GetComponent<TextMesh>().color = Color.red;
			// The first cloud fades and is destroyed, using up one attempt.
			if (m_yun.Count > 0)
			{
				iTween.ColorTo(m_yun[0], iTween.Hash("a", 0f, "easeType", "linear", "time", 1f));
			}
			yield return new WaitForSeconds(1.1f);
			if (m_yun.Count > 0)
			{
				Destroy(m_yun[0]);
				m_yun.Remove(m_yun[0]);
			}
			// Level 0 allows unlimited retries. Above it, with three clouds, the first two wrong
			// digits allow a retry and the third ends the test through NewScene.
			if (m_yun.Count > 0 || m_currentLevel < 1)
			{
				m_error.Add(m_moveText);
				bool noError = false;
				// A digit already in the wrong list isn't stacked twice: the new copy flies onto
				// the earlier one and is destroyed afterwards.
				for (int i = 0; i < m_error.Count - 1; i++)
				{
					if (m_moveText.GetComponent<TextMesh>().text == m_error[i].GetComponent<TextMesh>().text)
					{
						noError = true;
						iTween.MoveTo(m_moveText, iTween.Hash("x", m_error[i].transform.position.x, "y", m_error[i].transform.position.y, "easeType", "linear", "time", 1f));
					}
				}
				if (noError == false)
				{
					// Stacks downward from y = 0.92 in 0.65 steps; the third distinct wrong digit
					// lands at y = -0.38.
					iTween.MoveTo(m_moveText, iTween.Hash("x", 7.5f, "y", 0.92f - (m_error.Count - 1) * 0.65f, "easeType", "linear", "time", 1f));
				}
				yield return new WaitForSeconds(1.1f);
				if (noError)
				{
					Destroy(m_error[m_error.Count - 1]);
					m_error.Remove(m_error[m_error.Count - 1]);
				}
				// Clears the drawn work of the failed step; a failed first step also hides the
				// first product and difference rows.
				m_kuang.transform.FindChild("text0").gameObject.SetActive(false);
				m_kuang.transform.FindChild("text1").gameObject.SetActive(false);
				if (m_clickNum == 0)
				{
					m_kuang.transform.FindChild("line2").gameObject.SetActive(false);
					m_kuang.transform.FindChild("line3").gameObject.SetActive(false);
					m_kuang.transform.FindChild("h0_00").gameObject.SetActive(false);
				}
				else
				{
					m_kuang.transform.FindChild("line3").gameObject.SetActive(false);
				}
				// h0 and h1 are the first step's rows and h2 and h3 the second's; only the current
				// step's rows are hidden.
				for (int i = 0; i < 4; i++)
				{
					for (int j = 0; j < 3; j++)
					{
						if ((m_clickNum == 0 && i < 2) || i > 1)
						{
							m_kuang.transform.FindChild("h" + i + "_" + j).gameObject.SetActive(false);
						}
					}
				}
				// Lets a later correct digit still count as a correct test.
				m_currentTestIsCorrect = true;
				m_duringAnimation = false;
			}
			else
			{
				StartCoroutine(NewScene());
			}
		}
	}

	/// <summary>
	/// Draws the first step: the divisor times the chosen digit, the dividend part minus that
	/// product, and how the difference compares with the divisor.
	/// </summary>
	private void click1()
	{
		string h = (m_Num[m_currentTest] * int.Parse(m_moveText.GetComponent<TextMesh>().text)).ToString();
		// With a one-digit quotient the product is aligned with the whole dividend, so its ones
		// digit goes to h0_00 and its higher digits to h0_0 and h0_1. For 150 / 75 with digit 2,
		// 150 is drawn as h0_00 '0', h0_0 '5', h0_1 '1'.
		if (m_inputButton.Count == 1)
		{
			for (int i = 0; i < h.Length; i++)
			{
				if (i == 0)
				{
					m_kuang.transform.FindChild("h0_00").GetComponent<TextMesh>().text = h[h.Length - 1 - i].ToString();
					m_kuang.transform.FindChild("h0_00").gameObject.SetActive(true);
				}
				else
				{
					m_kuang.transform.FindChild("h0_" + (i - 1)).GetComponent<TextMesh>().text = h[h.Length - 1 - i].ToString();
					m_kuang.transform.FindChild("h0_" + (i - 1)).gameObject.SetActive(true);
				}
			}
			m_kuang.transform.FindChild("line2").gameObject.SetActive(true);

			int h_int = int.Parse(h);
			// A negative difference means the digit was too large, and the fixed Chinese message
			// replaces the comparison.
			if (m_Num1[m_currentTest] - h_int >= 0)
			{
				h = (m_Num1[m_currentTest] - h_int).ToString();
				for (int i = h.Length - 1; i >= 0; i--)
				{
					m_kuang.transform.FindChild("h1_" + i).GetComponent<TextMesh>().text = h[h.Length - 1 - i].ToString();
					m_kuang.transform.FindChild("h1_" + i).gameObject.SetActive(true);
				}
				// A difference equal to or above the divisor shows that the digit could have been
				// larger; "<" appears when it is in range.
				if (m_Num1[m_currentTest] - h_int > m_Num[m_currentTest])
				{
					m_kuang.transform.FindChild("text0").GetComponent<TextMesh>().text = ">" + m_Num[m_currentTest].ToString();
				}
				else if (m_Num1[m_currentTest] - h_int == m_Num[m_currentTest])
				{
					m_kuang.transform.FindChild("text0").GetComponent<TextMesh>().text = "=" + m_Num[m_currentTest].ToString();
				}
				else
				{
					m_kuang.transform.FindChild("text0").GetComponent<TextMesh>().text = "<" + m_Num[m_currentTest].ToString();
				}
				m_kuang.transform.FindChild("text0").localPosition = new Vector3(1.5f, m_kuang.transform.FindChild("text0").localPosition.y, 0f);
			}
			else
			{
				m_kuang.transform.FindChild("text0").GetComponent<TextMesh>().text = "不够减";
				m_kuang.transform.FindChild("text0").localPosition = new Vector3(0f, m_kuang.transform.FindChild("text0").localPosition.y, 0f);
			}
			// Dark blue for a correct digit, red for a wrong one.
			m_kuang.transform.FindChild("text0").GetComponent<TextMesh>().color = new Color32(0, 60, 100, 255);
			if (m_currentTestIsCorrect == false)
			{
				m_kuang.transform.FindChild("text0").GetComponent<TextMesh>().color = Color.red;
			}
		}
		else
		{
			// With a two-digit quotient the first step uses only the first two dividend digits:
			// for 756 / 36 and digit 2, 72 is drawn in h0_0 and h0_1 and 75 - 72 = 3 goes in h1_1.
			for (int i = 0; i < h.Length; i++)
			{
				m_kuang.transform.FindChild("h0_" + i).GetComponent<TextMesh>().text = h[h.Length - 1 - i].ToString();
				m_kuang.transform.FindChild("h0_" + i).gameObject.SetActive(true);
			}
			m_kuang.transform.FindChild("line2").gameObject.SetActive(true);

			int h_int = int.Parse(h);
			// Stored even when negative; it is only extended and used by click2 after a correct
			// first digit.
			m_inputStr = (m_Num1[m_currentTest] / 10 - h_int).ToString();
			if (m_Num1[m_currentTest] / 10 - h_int >= 0)
			{
				h = (m_Num1[m_currentTest] / 10 - h_int).ToString();
				for (int i = h.Length - 1; i >= 0; i--)
				{
					// The difference sits one column left, h1_(i+1), leaving h1_0 free for the
					// brought-down digit.
					m_kuang.transform.FindChild("h1_" + (i + 1)).GetComponent<TextMesh>().text = h[h.Length - i - 1].ToString();
					m_kuang.transform.FindChild("h1_" + (i + 1)).gameObject.SetActive(true);
				}
				if (m_Num1[m_currentTest] / 10 - h_int > m_Num[m_currentTest])
				{
					m_kuang.transform.FindChild("text0").GetComponent<TextMesh>().text = ">" + m_Num[m_currentTest].ToString();
				}
				else if (m_Num1[m_currentTest] / 10 - h_int == m_Num[m_currentTest])
				{
					m_kuang.transform.FindChild("text0").GetComponent<TextMesh>().text = "=" + m_Num[m_currentTest].ToString();
				}
				else
				{
					m_kuang.transform.FindChild("text0").GetComponent<TextMesh>().text = "<" + m_Num[m_currentTest].ToString();
				}
				m_kuang.transform.FindChild("text0").localPosition = new Vector3(0.7f, m_kuang.transform.FindChild("text0").localPosition.y, 0f);
			}
			else
			{
				m_kuang.transform.FindChild("text0").GetComponent<TextMesh>().text = "不够减";
				m_kuang.transform.FindChild("text0").localPosition = new Vector3(0f, m_kuang.transform.FindChild("text0").localPosition.y, 0f);
			}
			m_kuang.transform.FindChild("text0").GetComponent<TextMesh>().color = new Color32(0, 60, 100, 255);
			if (m_currentTestIsCorrect == false)
			{
				m_kuang.transform.FindChild("text0").GetComponent<TextMesh>().color = Color.red;
			}
		}
		m_kuang.transform.FindChild("text0").gameObject.SetActive(true);
	}

	/// <summary>
	/// Draws the second step against m_inputStr: for "36" and digit 1, 36 goes in the h2 row, 0 in
	/// the h3 row, and text1 reads "&lt;36".
	/// </summary>
	private void click2()
	{
		string h = (m_Num[m_currentTest] * int.Parse(m_moveText.GetComponent<TextMesh>().text)).ToString();

		for (int i = 0; i < h.Length; i++)
		{
			m_kuang.transform.FindChild("h2_" + i).GetComponent<TextMesh>().text = h[h.Length - 1 - i].ToString();
			m_kuang.transform.FindChild("h2_" + i).gameObject.SetActive(true);
		}
		m_kuang.transform.FindChild("line3").gameObject.SetActive(true);

		int a = int.Parse(m_inputStr);
		int h_int = int.Parse(h);
		if (a - h_int >= 0)
		{
			h = (a - h_int).ToString();
			for (int i = h.Length - 1; i >= 0; i--)
			{
				m_kuang.transform.FindChild("h3_" + i).GetComponent<TextMesh>().text = h[h.Length - 1 - i].ToString();
				m_kuang.transform.FindChild("h3_" + i).gameObject.SetActive(true);
			}
			if (a - h_int > m_Num[m_currentTest])
			{
				m_kuang.transform.FindChild("text1").GetComponent<TextMesh>().text = ">" + m_Num[m_currentTest].ToString();
			}
			else if (a - h_int == m_Num[m_currentTest])
			{
				m_kuang.transform.FindChild("text1").GetComponent<TextMesh>().text = "=" + m_Num[m_currentTest].ToString();
			}
			else
			{
				m_kuang.transform.FindChild("text1").GetComponent<TextMesh>().text = "<" + m_Num[m_currentTest].ToString();
			}
			m_kuang.transform.FindChild("text1").localPosition = new Vector3(1.5f, m_kuang.transform.FindChild("text1").localPosition.y, 0f);
		}
		else
		{
			m_kuang.transform.FindChild("text1").GetComponent<TextMesh>().text = "不够减";
			m_kuang.transform.FindChild("text1").localPosition = new Vector3(0f, m_kuang.transform.FindChild("text1").localPosition.y, 0f);
		}
		m_kuang.transform.FindChild("text1").GetComponent<TextMesh>().color = new Color32(0, 60, 100, 255);
		if (m_currentTestIsCorrect == false)
		{
			m_kuang.transform.FindChild("text1").GetComponent<TextMesh>().color = Color.red;
		}
		m_kuang.transform.FindChild("text1").gameObject.SetActive(true);
	}

	/// <summary>
	/// Reports the result, waits 3 s, slides the board and buttons off to the left, then finishes
	/// the test.
	/// </summary>
	private IEnumerator NewScene()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Progress is the share of tests passed, e.g. 3 / 7 ≈ 0.43 after the third correct
			// test.
			float percentage = m_currentTest / (float)m_maxTest;
			UpdateStatusBarOnSuccess(percentage);
		}
		else
		{
			UpdateStatusBarOnFailure();
		}
		yield return new WaitForSeconds(3.0f);

		iTween.MoveTo(m_parent, iTween.Hash("x", -24f, "easeType", "linear", "time", 1f));
		if (m_buttonParent)
		{
			iTween.MoveTo(m_buttonParent, iTween.Hash("x", -14f, "easeType", "linear", "time", 1f));
		}
		yield return new WaitForSeconds(1.1f);
		Finish();
	}

	/// <summary>
	/// Stops bobbing and shrinks the button to zero over 0.5 s; iTween then calls MoveUp with the
	/// button.
	/// </summary>
	private void MoveDown(GameObject button)
	{
		_struc s;
		s._dise = m_struct[int.Parse(button.name)]._dise;
		s._endPos = m_struct[int.Parse(button.name)]._endPos;
		s._isDis = m_struct[int.Parse(button.name)]._isDis;
		s._isMove = false;
		s._isPos = m_struct[int.Parse(button.name)]._isPos;
		s._speed = m_struct[int.Parse(button.name)]._speed;
		m_struct[int.Parse(button.name)] = s;
		iTween.ScaleTo(button, iTween.Hash("x", 0, "y", 0, "easeType", "linear", "time", 0.5, "oncomplete", "MoveUp", "onCompleteTarget", gameObject, "oncompleteparams", button));
	}

	/// <summary>
	/// Starts the button at y = -7 below its rest x, grows it back and raises it to _endPos in 1 s,
	/// then calls IsMove.
	/// </summary>
	private void MoveUp(GameObject button)
	{
		button.transform.position = new Vector3(m_struct[int.Parse(button.name)]._endPos.x, -7f, 0f);
		button.transform.FindChild("text").gameObject.SetActive(true);
		iTween.ScaleTo(button, iTween.Hash("x", 1, "y", 1, "easeType", "linear", "time", 0.5));
		iTween.MoveTo(button, iTween.Hash("x", m_struct[int.Parse(button.name)]._endPos.x, "y", m_struct[int.Parse(button.name)]._endPos.y, "easeType", "linear", "time", 1, "oncomplete", "IsMove", "onCompleteTarget", gameObject, "oncompleteparams", button));
	}

	/// <summary>
	/// Re-enables bobbing once the button has reached its rest position.
	/// </summary>
	private void IsMove(GameObject button)
	{
		_struc s;
		s._dise = m_struct[int.Parse(button.name)]._dise;
		s._endPos = m_struct[int.Parse(button.name)]._endPos;
		s._isDis = m_struct[int.Parse(button.name)]._isDis;
		s._isMove = true;
		s._isPos = m_struct[int.Parse(button.name)]._isPos;
		s._speed = m_struct[int.Parse(button.name)]._speed;
		m_struct[int.Parse(button.name)] = s;
	}
}
