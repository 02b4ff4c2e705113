/*
 * Runs a number-line multiplication exercise with six random problems a × b. For each problem the
 * player picks a marker so that jumps of a reach the product. On level 0 that choice alone decides
 * the test; level 1 then asks for the product on an on-screen keypad; level 2 adds a second round
 * with the factors swapped. Start loads the prefabs, draws the problems and builds the scene.
 * Pointer events reach MouseActions, which hands tablets to iOSMouseActions. Choices start the
 * Answer, Answer2 or MoveNumber coroutines, which end in PassTrouble or Failing and so in Finish,
 * while m_duringAnimation blocks input and NewTest rebuilds the scene for whatever m_currentTest
 * holds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class NumberLineMultiplicationManager : SectionManager
{
	// Prefabs
	private GameObject m_bj;
	/// <summary>
	/// Despite the heading, these hold scene copies of the loaded prefabs, created by
	/// BuildSectionUI. Most are placed at (100, 100), where this class parks objects it hides, and
	/// serve as templates for Instantiate; m_road, m_bjbd and m_circle are used directly.
	/// </summary>
	private GameObject m_road;
	private GameObject m_yellow;
	private GameObject m_light;
	private GameObject m_bd;
	private GameObject m_number;
	private GameObject m_return;
	private GameObject m_keyboard;
	private GameObject m_text;
	private GameObject m_bjbd;
	private GameObject m_circle;
	/// <summary>
	/// Object currently pressed or hovered; on tablets it is the previewed marker that the confirm
	/// button later commits.
	/// </summary>
	private GameObject m_obj;
	/// <summary>
	/// Last marker or key acted on; the tablet confirm handler reads its two-letter prefix to see
	/// whether a number-line choice is pending.
	/// </summary>
	private GameObject m_obj2;
	private bool m_enter;
	private bool m_enter1;
	/// <summary>
	/// Digits entered on the keypad for the current answer: each key press adds one and the return
	/// key takes one away. Update enables the return key only at 1, and a two-digit answer is
	/// submitted when this reaches 2.
	/// </summary>
	private int m_click;
	/// <summary>
	/// Number-line submissions in this test; on level 2 the value 2 routes the choice to the
	/// second, swapped-factor round (Answer2).
	/// </summary>
	private int m_click1;
	/// <summary>
	/// Index into the three problem lists; Finish advances it only after a correct answer.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// True while a coroutine is animating; MouseActions drops every event while it is set.
	/// </summary>
	private bool m_duringAnimation;

	// Game Variable
	private int m_currentLevel;

	// System variable
	private List<GameObject> m_listEmpty = new List<GameObject>();
	/// <summary>
	/// m_listEmpty collects the empty grouping parents so NewTest can destroy them in one pass;
	/// these lists hold the nine segments, ten markers, ten keys, answer boxes, the five equation
	/// texts and the short-lived texts built by Answer and Answer2.
	/// </summary>
	private List<GameObject> m_listYellow = new List<GameObject>();
	private List<GameObject> m_listLight = new List<GameObject>();
	private List<GameObject> m_listNumber = new List<GameObject>();
	private List<GameObject> m_listBd = new List<GameObject>();
	private List<GameObject> m_listtext = new List<GameObject>();
	private List<GameObject> m_listtext1 = new List<GameObject>();
	/// <summary>
	/// Parallel per-test lists filled by InitGameVariables: entry i of m_listresult is the product
	/// of entry i of the two factor lists.
	/// </summary>
	private List<int> m_listmultiplier1 = new List<int>();
	private List<int> m_listmultiplier2 = new List<int>();
	private List<int> m_listresult = new List<int>();
	/// <summary>
	/// Number of problems per section; also the divisor for progress in Finish.
	/// </summary>
	private int m_maxTest = 6;

	private GameObject m_bjPrefabs;
	private GameObject m_roadPrefabs;
	private GameObject m_yellowPrefabs;
	private GameObject m_lightPrefabs;
	private GameObject m_bdPrefabs;
	private GameObject m_numberPrefabs;
	private GameObject m_returnPrefabs;
	private GameObject m_keyboardPrefabs;
	private GameObject m_textPrefabs;
	private GameObject m_bjbdPrefabs;
	private GameObject m_circlePrfabs;

	/// <summary>
	/// Endpoints for drawBundleLines, which indexes both lists together, so they must stay the same
	/// length.
	/// </summary>
	List<Vector2> m_listvecStop = new List<Vector2>();
	List<Vector2> m_listvecStart = new List<Vector2>();
	private VectorLine line;
	List<VectorLine> ListLines = new List<VectorLine>();
	List<VectorLine> ListParatline = new List<VectorLine>();
	/// <summary>
	/// Two-point buffer reused for every VectorLine built by drawBundleLines.
	/// </summary>
	Vector2[] linePoints = { Vector2.zero, Vector2.zero };
	/// <summary>
	/// False while the VectorCanvas still needs switching to world space; drawBundleLines sets it
	/// back to true once it has done so.
	/// </summary>
	bool draw;

	/// <summary>
	/// LoadAssetBundle must run before InitAllfont and BuildSectionUI, which use the loaded
	/// prefabs, and InitGameVariables before BuildSectionUI, because InitTopic reads the problem
	/// lists at m_currentTest.
	/// </summary>
	void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		InitAllfont();
		BuildSectionUI();
	}

	/// <summary>
	/// Unless the base class has blocked input, lets the return key be clicked only while exactly
	/// one digit is entered, so only the first digit of a two-digit answer can be taken back.
	/// </summary>
	void Update()
	{
		if (p_blocked == false)
		{
			if (m_click == 1)
			{
				m_return.GetComponent<BoxCollider2D>().enabled = true;
			}
			else
			{
				m_return.GetComponent<BoxCollider2D>().enabled = false;
			}
		}
	}

	/// <summary>
	/// Looks up each prefab by name in the bundle supplied by the base class; every name must exist
	/// there or later Instantiate calls receive nothing.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section04_bj");
		m_roadPrefabs = p_assetBundle.LoadAsset<GameObject>("section04_road");
		m_yellowPrefabs = p_assetBundle.LoadAsset<GameObject>("section04_yellow");
		m_lightPrefabs = p_assetBundle.LoadAsset<GameObject>("section04_light");
		m_bdPrefabs = p_assetBundle.LoadAsset<GameObject>("section04_bd");
		m_numberPrefabs = p_assetBundle.LoadAsset<GameObject>("section04_number");
		m_returnPrefabs = p_assetBundle.LoadAsset<GameObject>("section04_return");
		m_keyboardPrefabs = p_assetBundle.LoadAsset<GameObject>("section04_keyboard");
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section04_text");
		m_bjbdPrefabs = p_assetBundle.LoadAsset<GameObject>("section04_bjbd");
		m_circlePrfabs = p_assetBundle.LoadAsset<GameObject>("section04_circle");
	}

	/// <summary>
	/// Draws every problem up front. Random.Range with int arguments excludes the upper bound, so
	/// each factor is 1 to 9 and each product 1 to 81; drawing 7 and 8 stores 56, which later needs
	/// the two-digit keypad.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		for (int i = 0; i < m_maxTest; i++)
		{
			int randomnumber1 = Random.Range(1, 10);
			int randomnumber2 = Random.Range(1, 10);
			m_listmultiplier1.Add(randomnumber1);
			m_listmultiplier2.Add(randomnumber2);
			m_listresult.Add(randomnumber1 * randomnumber2);
		}
	}

	/// <summary>
	/// Builds markers LL0 to LL9 spaced 1.5111111 apart from x -6.8, so LL9 sits near x 6.8. The
	/// handlers parse the digits after the LL prefix back into the marker index, so these names
	/// must keep that form.
	/// </summary>
	private void InitLight()
	{
		GameObject emp1 = new GameObject();
		emp1.name = "light";
		m_listEmpty.Add(emp1);
		float fl = 1.5111111f;
		for (int i = 0; i < 10; i++)
		{
			GameObject obj = Instantiate(m_light);
			m_listLight.Add(obj);
			obj.name = "LL" + i + "";
			obj.transform.parent = emp1.transform;
			obj.transform.position = new Vector2(-6.8f + fl * i, -0.28f);
			// Child 1 is the highlight shown while a choice is previewed; all start hidden.
			obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
		}
		// Marker 0 is the fixed start: always lit, labelled 0 and not clickable, so any choice is
		// at least one jump.
		m_listLight[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
		m_listLight[0].transform.GetChild(2).GetComponent<TextMesh>().text = "0";
		m_listLight[0].GetComponent<BoxCollider2D>().enabled = false;
	}

	/// <summary>
	/// Builds nine segments, one between each pair of neighbouring markers. Segment i is centred
	/// (0.5 + i) sprite widths right of -6.8, so it spans markers i and i + 1 when that width
	/// matches the 1.5111111 marker spacing.
	/// </summary>
	private void InitYellow()
	{
		GameObject emp2 = new GameObject();
		emp2.name = "yellow";
		m_listEmpty.Add(emp2);
		for (int i = 0; i < 9; i++)
		{
			GameObject obj = Instantiate(m_yellow);
			obj.transform.parent = emp2.transform;
			m_listYellow.Add(obj);
			obj.transform.position = new Vector2(-6.8f + obj.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x * (0.5f + i), -0.934f);
			obj.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	/// <summary>
	/// Builds the equation a × b = product from five texts one unit apart, centred on x 0 at y 4.5;
	/// the = and the product stay hidden until the answer is revealed.
	/// </summary>
	private void InitTopic()
	{
		GameObject emp = new GameObject();
		emp.name = "topic";
		m_listEmpty.Add(emp);
		for (int i = 0; i < 5; i++)
		{
			GameObject obj = Instantiate(m_text);
			obj.transform.position = new Vector2(-2 + i, 4.5f);
			m_listtext.Add(obj);
			obj.transform.parent = emp.transform;
		}
		m_listtext[0].GetComponent<TextMesh>().text = "" + m_listmultiplier1[m_currentTest] + "";
		m_listtext[1].GetComponent<TextMesh>().text = "×";
		m_listtext[2].GetComponent<TextMesh>().text = "" + m_listmultiplier2[m_currentTest] + "";
		m_listtext[3].GetComponent<TextMesh>().text = "=";
		m_listtext[4].GetComponent<TextMesh>().text = "" + m_listresult[m_currentTest] + "";
		for (int i = 3; i < 5; i++)
		{
			m_listtext[i].GetComponent<MeshRenderer>().enabled = false;
		}
	}

	private void InitKryboard(bool bl)
	{
		// A two-digit product needs a wider layout, so the keypad sits further left.
		if (m_listresult[m_currentTest] < 10)
		{
			m_keyboard.transform.position = new Vector2(-0.80999994f, -2.97f);
		}
		else
		{
			m_keyboard.transform.position = new Vector2(-1.16f, -2.97f);
		}
		GameObject emp3 = new GameObject();
		emp3.name = "bd";
		m_listEmpty.Add(emp3);
		for (int i = 0; i < 10; i++)
		{
			GameObject obj = Instantiate(m_number);
			obj.name = "NN" + i + "";
			obj.transform.GetChild(3).GetComponent<TextMesh>().text = "" + i + "";
			// Keys sit 0.84666663 apart, starting 3.81 left of the keypad and 0.35 above it, and
			// are parented to it so later keypad moves carry every key.
			obj.transform.position = new Vector2((m_keyboard.transform.position.x - 3.81f) + 0.84666663f * i, m_keyboard.transform.position.y + 0.35f);
			obj.transform.parent = m_keyboard.transform;
			m_listNumber.Add(obj);
		}
		// bl is true for a two-digit product: it adds a second answer box and the return key,
		// named RE so the handlers can recognise it.
		if (bl)
		{
			for (int i = 0; i < 2; i++)
			{
				GameObject obj = Instantiate(m_bd);
				obj.transform.parent = emp3.transform;
				m_listBd.Add(obj);
			}
			m_listBd[0].transform.position = new Vector2(1, -4.6f);
			m_listBd[1].transform.position = new Vector2(1.8f, -4.6f);
			m_return.transform.position = new Vector2(m_keyboard.transform.position.x - 3.83f, m_keyboard.transform.position.y - 0.41f);
			m_return.name = "RE";
			m_return.transform.parent = m_keyboard.transform;
		}
		else
		{
			for (int i = 0; i < 1; i++)
			{
				GameObject obj = Instantiate(m_bd);
				obj.transform.parent = emp3.transform;
				m_listBd.Add(obj);
			}
			m_listBd[0].transform.position = new Vector2(1.4f, -4.6f);
		}
		// Gives box 0 the look used for the box being filled, with children 0 and 1 off and 2 and
		// 3 on; child 4 is the digit text.
		for (int i = 0; i < 4; i++)
		{
			if (i < 2)
			{
				m_listBd[0].transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
			}
			else
			{
				m_listBd[0].transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
			}
		}
		// Update re-enables this collider once exactly one digit has been typed.
		m_return.GetComponent<BoxCollider2D>().enabled = false;
	}

	/// <summary>
	/// Places the player, builds the working copies of each prefab and then the number line and
	/// equation; the keypad is only laid out later, by InitKryboard on level 1.
	/// </summary>
	protected override void BuildSectionUI()
	{
		//Create player
		p_player.transform.position = new Vector2(-9f, -4.15f);

		m_bj = Instantiate(m_bjPrefabs, new Vector2(100f, 100f), Quaternion.identity);
		// Only the sprite of the background copy is used, copied onto the scene's existing
		// Background object.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;

		m_road = Instantiate(m_roadPrefabs, new Vector2(0, -7), Quaternion.identity);
		m_yellow = Instantiate(m_yellowPrefabs, new Vector2(100f, 100f), Quaternion.identity);
		m_light = Instantiate(m_lightPrefabs, new Vector2(100f, 100f), Quaternion.identity);
		m_bd = Instantiate(m_bdPrefabs, new Vector2(100f, 100f), Quaternion.identity);
		m_number = Instantiate(m_numberPrefabs, new Vector2(100f, 100f), Quaternion.identity);
		m_return = Instantiate(m_returnPrefabs, new Vector2(100f, 100f), Quaternion.identity);
		m_keyboard = Instantiate(m_keyboardPrefabs, new Vector2(100f, 100f), Quaternion.identity);
		m_text = Instantiate(m_textPrefabs, new Vector2(100f, 100f), Quaternion.identity);
		m_bjbd = Instantiate(m_bjbdPrefabs, new Vector2(0f, 5.6f), Quaternion.identity);
		m_circle = Instantiate(m_circlePrfabs, new Vector2(0, 5.68f), Quaternion.identity);

		InitLight();
		InitTopic();
		InitYellow();
	}

	/// <summary>
	/// Rebuilds the current problem from scratch without advancing m_currentTest, marking it as not
	/// yet solved.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Handles tablet input. Touching a marker (enter) only previews it and enables the confirm
	/// button, whose down event commits the previewed marker. Keys and the return key commit on an
	/// up that follows a down on the same object.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		// The first two letters of a name give the kind of object: LL marker, NN key or RE return
		// key.
		string str1 = sender.name.Substring(0, 2);
		if (!(sender == p_iOSConfirmButton) && str1 == "LL" && eventString == "enter")
		{
			ChangeiOSConfirmButton(true);
			// Clears any earlier preview before showing the new one, keeping marker 0 lit.
			for (int i = 0; i < m_listLight.Count; i++)
			{
				m_listLight[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			}
			m_listLight[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			for (int i = 0; i < m_listYellow.Count; i++)
			{
				m_listYellow[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			}
			m_obj = sender;
			// Marker LLk gives temp = k + 1 markers to light and k segments between them; LL4
			// lights markers 0 to 4 and segments 0 to 3.
			int temp = int.Parse(m_obj.name.Substring(2, m_obj.name.Length - 2)) + 1;
			for (int i = 0; i < temp; i++)
			{
				m_listLight[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			}
			for (int i = 0; i < (temp - 1); i++)
			{
				m_listYellow[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			}
			m_obj2 = m_obj;
		}
		if (sender == p_iOSConfirmButton)
		{
			// str1 now reflects the pending choice, so a confirm with a marker pending never falls
			// into the key branches below.
			str1 = m_obj2.name.Substring(0, 2);
			if (str1 == "LL" && eventString == "down")
			{
				ChangeiOSConfirmButton(false);
				m_duringAnimation = true;
				m_click1++;
				// The count comes from m_obj, the marker previewed by the last enter.
				int temp = int.Parse(m_obj.name.Substring(2, m_obj.name.Length - 2)) + 1;
				for (int i = 0; i < temp; i++)
				{
					m_listLight[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					m_listLight[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				}
				for (int i = 0; i < (temp - 1); i++)
				{
					m_listYellow[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					m_listYellow[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					// On level 2 the second submission labels each jump +b; every other case
					// labels it +a.
					if (m_currentLevel == 2 && m_click1 == 2)
					{
						m_listYellow[i].transform.GetChild(2).GetComponent<TextMesh>().text = "+" + m_listmultiplier2[m_currentTest] + "";
					}
					else
					{
						m_listYellow[i].transform.GetChild(2).GetComponent<TextMesh>().text = "+" + m_listmultiplier1[m_currentTest] + "";
					}
				}
				// The endpoint shows the running total a × k; level 1 then hides it so the player
				// has to type the product.
				if (m_currentLevel == 0 || (m_currentLevel == 2 && m_click1 == 1) || m_currentLevel == 1)
				{
					m_listLight[temp - 1].transform.GetChild(2).GetComponent<TextMesh>().text = "" + (m_listmultiplier1[m_currentTest] * (temp - 1)) + "";
				}
				if (m_currentLevel == 2 && m_click1 == 2)
				{
					m_listLight[temp - 1].transform.GetChild(2).GetComponent<TextMesh>().text = "" + (m_listmultiplier2[m_currentTest] * (temp - 1)) + "";
				}
				if (m_currentLevel == 1)
				{
					m_listLight[temp - 1].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = false;
				}
				// The circle goes under the chosen marker, half a marker height below its centre.
				m_circle.transform.position = new Vector2(m_listLight[temp - 1].transform.position.x, m_listLight[temp - 1].transform.position.y - 0.5f * m_listLight[0].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y);
				for (int i = 0; i < m_listLight.Count; i++)
				{
					m_listLight[i].GetComponent<BoxCollider2D>().enabled = false;
				}
				if (m_currentLevel == 2 && m_click1 == 2)
				{
					// Level 2's second submission checks jumps of b; every other submission checks
					// jumps of a.
					StartCoroutine(Answer2(m_obj));
				}
				else
				{
					StartCoroutine(Answer(m_obj));
				}
			}
		}
		if (str1 == "NN")
		{
			if (eventString == "down")
			{
				m_enter = true;
				m_obj = sender;
				m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			}
			// Only an up on the key that received the down counts as a press.
			if (eventString == "up" && sender == m_obj)
			{
				m_click++;
				m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				DownKeyBoard(m_obj);
			}
			if (eventString == "exit" && sender == m_obj)
			{
				for (int i = 0; i < m_listNumber.Count; i++)
				{
					m_listNumber[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				}
				m_enter = false;
				m_obj = null;
			}
		}
		if (str1 == "RE")
		{
			if (eventString == "down")
			{
				m_obj = sender;
				m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				m_enter1 = true;
			}
			if (eventString == "up" && sender == m_obj)
			{
				// Takes back the first digit: clears box 0, moves the keypad 0.8 left to undo
				// DownKeyBoard's shift, and gives box 1 its waiting look and box 0 the
				// being-filled look again.
				m_click--;
				m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
				m_listBd[0].transform.GetChild(4).GetComponent<TextMesh>().text = "";
				m_keyboard.transform.position = new Vector2(m_keyboard.transform.position.x - 0.8f, m_keyboard.transform.position.y);
				for (int i = 0; i < 4; i++)
				{
					if (i < 2)
					{
						m_listBd[1].transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
					}
					else
					{
						m_listBd[1].transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
					}
				}
				for (int i = 0; i < 4; i++)
				{
					if (i < 2)
					{
						m_listBd[0].transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
					}
					else
					{
						m_listBd[0].transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
					}
				}
			}
			if (eventString == "exit" && sender == m_obj)
			{
				m_return.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				m_enter1 = false;
				m_obj = null;
			}
		}
	}

	/// <summary>
	/// Entry point for pointer events. Events are dropped during animations before the base class
	/// sees them. The base runs next, then blocked input, the redo button and status-bar items are
	/// handled before the board.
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
			ChangeiOSConfirmButton(false);
		}

		// Items on the status bar are left entirely to the base class.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			string str1 = sender.name.Substring(0, 2);
			if (str1 == "LL")
			{
				// Desktop hover previews the choice: markers 0 to k and segments 0 to k - 1 light
				// up.
				if (eventString == "enter")
				{
					m_obj = sender;
					int temp = int.Parse(m_obj.name.Substring(2, m_obj.name.Length - 2)) + 1;
					for (int i = 0; i < temp; i++)
					{
						m_listLight[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					}
					for (int i = 0; i < (temp - 1); i++)
					{
						m_listYellow[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					}
					m_obj2 = m_obj;
				}
				// A click commits the hovered marker; m_obj still holds it from the enter event.
				if (eventString == "down")
				{
					m_duringAnimation = true;
					m_click1++;
					m_obj2 = m_obj;
					int temp = int.Parse(m_obj2.name.Substring(2, m_obj2.name.Length - 2)) + 1;
					for (int i = 0; i < temp; i++)
					{
						m_listLight[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						m_listLight[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					}
					for (int i = 0; i < (temp - 1); i++)
					{
						m_listYellow[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
						m_listYellow[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
						if (m_currentLevel == 2 && m_click1 == 2)
						{
							m_listYellow[i].transform.GetChild(2).GetComponent<TextMesh>().text = "+" + m_listmultiplier2[m_currentTest] + "";
						}
						else
						{
							m_listYellow[i].transform.GetChild(2).GetComponent<TextMesh>().text = "+" + m_listmultiplier1[m_currentTest] + "";
						}
					}
					// With a = 3 and LL4 clicked, temp is 5, segments 0 to 3 read +3 and marker 4
					// reads 12.
					if (m_currentLevel == 0 || (m_currentLevel == 2 && m_click1 == 1) || m_currentLevel == 1)
					{
						m_listLight[temp - 1].transform.GetChild(2).GetComponent<TextMesh>().text = "" + (m_listmultiplier1[m_currentTest] * (temp - 1)) + "";
					}
					if (m_currentLevel == 2 && m_click1 == 2)
					{
						m_listLight[temp - 1].transform.GetChild(2).GetComponent<TextMesh>().text = "" + (m_listmultiplier2[m_currentTest] * (temp - 1)) + "";
					}
					if (m_currentLevel == 1)
					{
						m_listLight[temp - 1].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = false;
					}
					m_circle.transform.position = new Vector2(m_listLight[temp - 1].transform.position.x, m_listLight[temp - 1].transform.position.y - 0.5f * m_listLight[0].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y);
					// Disabling every marker stops further choices until Answer re-enables them
					// for level 2's second round or NewTest rebuilds the line.
					for (int i = 0; i < m_listLight.Count; i++)
					{
						m_listLight[i].GetComponent<BoxCollider2D>().enabled = false;
					}
					if (m_currentLevel == 2 && m_click1 == 2)
					{
						StartCoroutine(Answer2(m_obj2));
					}
					else
					{
						StartCoroutine(Answer(m_obj2));
					}
				}
				// Leaving a marker restores the resting look, with only marker 0 lit.
				if (eventString == "exit")
				{
					for (int i = 0; i < m_listLight.Count; i++)
					{
						m_listLight[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					}
					m_listLight[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
					for (int i = 0; i < m_listYellow.Count; i++)
					{
						m_listYellow[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					}
				}
			}
			// On desktop a key press counts on down; there is no matching-up check.
			if (str1 == "NN")
			{
				if (eventString == "enter")
				{
					m_obj = sender;
					m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_obj2 = m_obj;
				}
				if (eventString == "down")
				{
					m_obj2 = sender;
					m_click++;
					m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					DownKeyBoard(m_obj2);
				}
				if (eventString == "exit")
				{
					for (int i = 0; i < m_listNumber.Count; i++)
					{
						m_listNumber[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					}
				}
			}
			// The return key here also acts on down, with the same effect as the tablet handler.
			if (str1 == "RE")
			{
				if (eventString == "enter")
				{
					m_obj = sender;
					m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_obj2 = m_obj;
				}
				if (eventString == "down")
				{
					m_obj2 = sender;
					m_click--;
					m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					m_listBd[0].transform.GetChild(4).GetComponent<TextMesh>().text = "";
					m_keyboard.transform.position = new Vector2(m_keyboard.transform.position.x - 0.8f, m_keyboard.transform.position.y);
					for (int i = 0; i < 4; i++)
					{
						if (i < 2)
						{
							m_listBd[1].transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
						}
						else
						{
							m_listBd[1].transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
						}
					}
					for (int i = 0; i < 4; i++)
					{
						if (i < 2)
						{
							m_listBd[0].transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
						}
						else
						{
							m_listBd[0].transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
						}
					}
				}
				if (eventString == "exit")
				{
					m_return.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Writes the digit from the key name NNd into an answer box. A one-digit product submits at
	/// once. A two-digit product writes box m_click - 1, so the first press fills box 0 and the
	/// second fills box 1 and submits.
	/// </summary>
	private void DownKeyBoard(GameObject gameobj)
	{
		string str1 = gameobj.name.Substring(2, gameobj.name.Length - 2);
		if (m_listresult[m_currentTest] < 10)
		{
			m_listBd[0].transform.GetChild(4).GetComponent<TextMesh>().text = str1;
			for (int i = 0; i < m_listNumber.Count; i++)
			{
				m_listNumber[i].GetComponent<BoxCollider2D>().enabled = false;
			}
			m_duringAnimation = true;
			StartCoroutine(MoveNumber());
		}
		else
		{
			m_listBd[m_click - 1].transform.GetChild(4).GetComponent<TextMesh>().text = str1;
			if (m_click == 1)
			{
				// After the first digit the keypad shifts 0.8 right; the return key shifts it
				// back.
				m_keyboard.transform.position = new Vector2(m_keyboard.transform.position.x + 0.8f, m_keyboard.transform.position.y);
			}
			// Gives box 1 the being-filled look now that box 0 holds a digit.
			for (int i = 0; i < 4; i++)
			{
				if (i < 2)
				{
					m_listBd[1].transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
				}
				else
				{
					m_listBd[1].transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
				}
			}
			// Both digits are in: keys are disabled so no third press can index a missing box.
			if (m_click == 2)
			{
				m_duringAnimation = true;
				for (int i = 0; i < m_listNumber.Count; i++)
				{
					m_listNumber[i].GetComponent<BoxCollider2D>().enabled = false;
				}
				StartCoroutine(MoveNumber());
			}
		}
	}

	/// <summary>
	/// Shows every marker label (level 1 hid the endpoint), hides the keypad and reveals = and the
	/// product. It then flies the typed digits toward the product's place and compares their value
	/// with the product.
	/// </summary>
	IEnumerator MoveNumber()
	{
		for (int i = 0; i < m_listLight.Count; i++)
		{
			m_listLight[i].transform.GetChild(2).GetComponent<MeshRenderer>().enabled = true;
		}
		int temp = 0;
		yield return new WaitForSeconds(.1f);
		m_keyboard.transform.position = new Vector2(100f, 100f);
		for (int i = 3; i < 5; i++)
		{
			m_listtext[i].GetComponent<MeshRenderer>().enabled = true;
			yield return new WaitForSeconds(.15f);
		}
		yield return new WaitForSeconds(.3f);
		// Hides the box frames so only the digit texts remain visible as they move.
		for (int j = 0; j < m_listBd.Count; j++)
		{
			for (int i = 0; i < 4; i++)
			{
				m_listBd[j].transform.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
			}
		}
		if (m_listresult[m_currentTest] < 10)
		{
			iTween.MoveTo(m_listBd[0].transform.GetChild(4).gameObject, iTween.Hash("x", 1.999f, "y", 3.9f, "time", 1.5f, "easetype", iTween.EaseType.linear));
			temp = int.Parse(m_listBd[0].transform.GetChild(4).GetComponent<TextMesh>().text);
		}
		else
		{
			iTween.MoveTo(m_listBd[0].transform.GetChild(4).gameObject, iTween.Hash("x", 1.779f, "y", 3.9f, "time", 1.5f, "easetype", iTween.EaseType.linear));
			iTween.MoveTo(m_listBd[1].transform.GetChild(4).gameObject, iTween.Hash("x", 2.219f, "y", 3.9f, "time", 1.51f, "easetype", iTween.EaseType.linear));
			// The two boxes read as tens and units: typing 5 then 6 gives 5 * 10 + 6 = 56.
			temp = int.Parse(m_listBd[0].transform.GetChild(4).GetComponent<TextMesh>().text) * 10 + int.Parse(m_listBd[1].transform.GetChild(4).GetComponent<TextMesh>().text);
		}
		// Waits past the 1.5 s tweens so the digits arrive before the verdict.
		yield return new WaitForSeconds(1.7f);
		if (temp == m_listresult[m_currentTest])
		{
			if (m_listresult[m_currentTest] < 10)
			{
				// A correct answer rises onto the revealed product at y 4.5.
				iTween.MoveTo(m_listBd[0].transform.GetChild(4).gameObject, iTween.Hash("y", 4.5f, "time", 0.3f, "easetype", iTween.EaseType.linear));
			}
			else
			{
				iTween.MoveTo(m_listBd[0].transform.GetChild(4).gameObject, iTween.Hash("y", 4.5f, "time", 0.3f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(m_listBd[1].transform.GetChild(4).gameObject, iTween.Hash("y", 4.5f, "time", 0.3f, "easetype", iTween.EaseType.linear));
			}
			yield return new WaitForSeconds(.3f);
			for (int i = 0; i < m_listBd.Count; i++)
			{
				m_listBd[i].transform.position = new Vector2(100f, 100f);
			}
			iTween.MoveTo(m_road, iTween.Hash("y", -5.04f, "time", 0.6f, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(.6f);
			PassTrouble();
		}
		else
		{
			if (m_listresult[m_currentTest] < 10)
			{
				// A wrong answer turns red and falls to y -5.04.
				m_listBd[0].transform.GetChild(4).GetComponent<TextMesh>().color = Color.red;
				iTween.MoveTo(m_listBd[0].transform.GetChild(4).gameObject, iTween.Hash("y", -5.04f, "time", 1.5f, "easetype", iTween.EaseType.linear));
			}
			else
			{
				m_listBd[0].transform.GetChild(4).GetComponent<TextMesh>().color = Color.red;
				m_listBd[1].transform.GetChild(4).GetComponent<TextMesh>().color = Color.red;
				iTween.MoveTo(m_listBd[0].transform.GetChild(4).gameObject, iTween.Hash("y", -5.04f, "time", 1.5f, "easetype", iTween.EaseType.linear));
				iTween.MoveTo(m_listBd[1].transform.GetChild(4).gameObject, iTween.Hash("y", -5.04f, "time", 1.5f, "easetype", iTween.EaseType.linear));
			}
			// The beacon becomes a tall thin bar 0.3 left of where the digits were sent: 1.999 -
			// 0.3 for one digit, 1.779 - 0.3 for two.
			p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);
			if (m_listresult[m_currentTest] < 10)
			{
				p_beaconMiddle.transform.position = new Vector2(1.6989999f, 0f);
			}
			else
			{
				p_beaconMiddle.transform.position = new Vector2(1.4790001f, 0f);
			}
			iTween.MoveTo(m_road, iTween.Hash("y", -5.04f, "time", 0.6f, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(.6f);
			Failing();
		}
	}

	/// <summary>
	/// Checks a choice of k jumps of a. Lines run from the top of each selected segment to one
	/// point above the middle of the covered span. A × k label appears there and slides under the
	/// equation's × b. The choice is correct when a × k equals the product, which holds only when k
	/// equals b.
	/// </summary>
	IEnumerator Answer(GameObject gameobj)
	{
		yield return new WaitForSeconds(.1f);
		int temp = int.Parse(gameobj.name.Substring(2, gameobj.name.Length - 2)) + 1;
		m_listvecStop.Clear();
		m_listvecStart.Clear();
		for (int i = 0; i < (temp - 1); i++)
		{
			m_listvecStart.Add(new Vector2(m_listYellow[i].transform.GetChild(0).transform.position.x, m_listYellow[i].transform.GetChild(0).transform.position.y + 0.5f * m_listYellow[i].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y));
		}
		// Half the covered span: with segment width w and k = 4 the distance is 2w, so the lines
		// meet at (-6.8 + 2w, 2), above the midpoint of markers 0 to 4.
		float distance = (m_listYellow[0].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x) * (temp - 1) / 2;
		for (int i = 0; i < (temp - 1); i++)
		{
			m_listvecStop.Add(new Vector2(-6.8f + distance, 2f));
		}
		yield return new WaitForSeconds(.1f);
		draw = false;
		drawBundleLines();
		yield return new WaitForSeconds(.2f);
		GameObject emp = new GameObject();
		emp.name = "mul";
		m_listEmpty.Add(emp);
		for (int i = 0; i < 2; i++)
		{
			GameObject obj = Instantiate(m_text);
			obj.transform.parent = emp.transform;
			// × sits 0.5 left and k 0.5 right of the meeting point, 0.8 above it.
			obj.transform.position = new Vector2(m_listvecStop[0].x - 0.5f + i, m_listvecStop[0].y + 0.8f);
			m_listtext1.Add(obj);
		}
		m_listtext1[0].GetComponent<TextMesh>().text = "×";
		m_listtext1[1].GetComponent<TextMesh>().text = "" + (temp - 1) + "";
		yield return new WaitForSeconds(.2f);
		// Destroying the canvas removes the lines just drawn.
		if (GameObject.Find("VectorCanvas") != null)
		{
			Destroy(GameObject.Find("VectorCanvas"));
		}
		draw = true;
		m_listvecStop.Clear();
		m_listvecStart.Clear();
		for (int i = 0; i < m_listtext1.Count; i++)
		{
			// Texts 1 and 2 of the equation are × and b, so × k lands 0.5 below × b for
			// comparison.
			iTween.MoveTo(m_listtext1[i], iTween.Hash("x", m_listtext[i + 1].transform.position.x, "y", m_listtext[i + 1].transform.position.y - 0.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
		}
		yield return new WaitForSeconds(.85f);
		int result = m_listmultiplier1[m_currentTest] * (temp - 1);
		if (result == m_listresult[m_currentTest])
		{
			for (int i = 0; i < m_listtext1.Count; i++)
			{
				iTween.MoveTo(m_listtext1[i], iTween.Hash("y", m_listtext[i + 1].transform.position.y, "time", 0.3f, "easetype", iTween.EaseType.linear));
			}
			yield return new WaitForSeconds(.3f);
			for (int i = 0; i < m_listtext1.Count; i++)
			{
				m_listtext1[i].transform.position = new Vector2(100f, 100f);
			}
			// Level 0 ends here: the = and product appear and the test passes.
			if (m_currentLevel == 0)
			{
				for (int i = 3; i < 5; i++)
				{
					m_listtext[i].GetComponent<MeshRenderer>().enabled = true;
					yield return new WaitForSeconds(.15f);
				}
				yield return new WaitForSeconds(.3f);
				iTween.MoveTo(m_road, iTween.Hash("y", -5.04f, "time", 0.6f, "easetype", iTween.EaseType.linear));
				yield return new WaitForSeconds(.6f);
				for (int i = 0; i < m_listLight.Count; i++)
				{
					m_listLight[i].GetComponent<BoxCollider2D>().enabled = false;
				}
				PassTrouble();
			}
			if (m_currentLevel == 1)
			{
				// Level 1 continues on the keypad, with two answer boxes when the product is 10 or
				// more.
				bool bl = false;
				if (m_listresult[m_currentTest] < 10)
				{
					bl = false;
				}
				else
				{
					bl = true;
				}
				InitKryboard(bl);
				m_duringAnimation = false;
			}
			// Level 2 swaps the factors on screen and resets the line for a second round; m_click1
			// is now 1, so the next submission makes it 2 and goes to Answer2.
			if (m_currentLevel == 2)
			{
				DesstroyList(m_listtext1);
				yield return new WaitForSeconds(.1f);
				for (int i = 3; i < 5; i++)
				{
					m_listtext[i].GetComponent<MeshRenderer>().enabled = true;
					yield return new WaitForSeconds(.15f);
				}
				yield return new WaitForSeconds(.3f);
				for (int i = 0; i < m_listtext.Count; i++)
				{
					iTween.MoveTo(m_listtext[i], iTween.Hash("y", 6.8f, "time", 0.8f, "easetype", iTween.EaseType.linear));
				}
				yield return new WaitForSeconds(.5f);
				m_listtext[0].GetComponent<TextMesh>().text = "" + m_listmultiplier2[m_currentTest] + "";
				m_listtext[2].GetComponent<TextMesh>().text = "" + m_listmultiplier1[m_currentTest] + "";
				for (int i = 3; i < 5; i++)
				{
					m_listtext[i].GetComponent<MeshRenderer>().enabled = false;
				}
				for (int i = 0; i < m_listtext.Count; i++)
				{
					iTween.MoveTo(m_listtext[i], iTween.Hash("y", 4.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
				}
				yield return new WaitForSeconds(.52f);
				// Returns markers and segments to their starting state, with marker 0 lit,
				// labelled 0 and not clickable.
				for (int i = 0; i < m_listLight.Count; i++)
				{
					m_listLight[i].GetComponent<BoxCollider2D>().enabled = true;
					m_listLight[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					m_listLight[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					m_listLight[i].transform.GetChild(2).GetComponent<TextMesh>().text = "";
				}
				m_listLight[0].transform.GetChild(2).GetComponent<TextMesh>().text = "0";
				m_listLight[0].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				m_listLight[0].GetComponent<BoxCollider2D>().enabled = false;
				for (int i = 0; i < m_listYellow.Count; i++)
				{
					m_listYellow[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					m_listYellow[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
					m_listYellow[i].transform.GetChild(2).GetComponent<TextMesh>().text = "";
				}
				m_duringAnimation = false;
				m_circle.transform.position = new Vector2(100f, 100f);
			}
		}
		else
		{
			// Wrong count: the × k texts fall, turn red and the beacon marks where they landed.
			yield return new WaitForSeconds(.2f);
			for (int i = 0; i < m_listtext1.Count; i++)
			{
				iTween.MoveTo(m_listtext1[i], iTween.Hash("y", -4.5f, "time", 1.5f, "easetype", iTween.EaseType.linear));
			}
			iTween.MoveTo(m_road, iTween.Hash("y", -5.04f, "time", 1f, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(1.55f);
			for (int i = 0; i < m_listtext1.Count; i++)
			{
				m_listtext1[i].GetComponent<TextMesh>().color = Color.red;
			}
			p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);
			p_beaconMiddle.transform.position = new Vector2(m_listtext1[0].transform.position.x - 0.3f, 0f);
			iTween.MoveTo(m_road, iTween.Hash("y", -5.04f, "time", 0.6f, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(.6f);
			Failing();
		}
	}

	/// <summary>
	/// Runs level 2's second round with the same bundle animation, but each jump is b, so a choice
	/// of k is correct when b × k equals the product, that is when k equals a. On success a new a ×
	/// b = product equation slides in above the swapped one.
	/// </summary>
	IEnumerator Answer2(GameObject gameobj)
	{
		yield return new WaitForSeconds(.1f);
		int temp = int.Parse(gameobj.name.Substring(2, gameobj.name.Length - 2)) + 1;
		m_listvecStop.Clear();
		m_listvecStart.Clear();
		for (int i = 0; i < (temp - 1); i++)
		{
			m_listvecStart.Add(new Vector2(m_listYellow[i].transform.GetChild(0).transform.position.x, m_listYellow[i].transform.GetChild(0).transform.position.y + 0.5f * m_listYellow[i].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y));
		}
		float distance = (m_listYellow[0].transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x) * (temp - 1) / 2;
		for (int i = 0; i < (temp - 1); i++)
		{
			m_listvecStop.Add(new Vector2(-6.8f + distance, 2f));
		}
		yield return new WaitForSeconds(.1f);
		draw = false;
		drawBundleLines();
		yield return new WaitForSeconds(.2f);
		GameObject emp = new GameObject();
		emp.name = "mul";
		m_listEmpty.Add(emp);
		for (int i = 0; i < 2; i++)
		{
			GameObject obj = Instantiate(m_text);
			obj.transform.parent = emp.transform;
			obj.transform.position = new Vector2(m_listvecStop[0].x - 0.5f + i, m_listvecStop[0].y + 0.8f);
			m_listtext1.Add(obj);
		}
		m_listtext1[0].GetComponent<TextMesh>().text = "×";
		m_listtext1[1].GetComponent<TextMesh>().text = "" + (temp - 1) + "";
		yield return new WaitForSeconds(.2f);
		if (GameObject.Find("VectorCanvas") != null)
		{
			Destroy(GameObject.Find("VectorCanvas"));
		}
		draw = true;
		m_listvecStop.Clear();
		m_listvecStart.Clear();
		for (int i = 0; i < m_listtext1.Count; i++)
		{
			iTween.MoveTo(m_listtext1[i], iTween.Hash("x", m_listtext[i + 1].transform.position.x, "y", m_listtext[i + 1].transform.position.y - 0.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
		}
		yield return new WaitForSeconds(.85f);
		int result = m_listmultiplier2[m_currentTest] * (temp - 1);
		if (result == m_listresult[m_currentTest])
		{
			for (int i = 0; i < m_listtext1.Count; i++)
			{
				iTween.MoveTo(m_listtext1[i], iTween.Hash("y", m_listtext[i + 1].transform.position.y, "time", 0.3f, "easetype", iTween.EaseType.linear));
			}
			yield return new WaitForSeconds(.3f);
			for (int i = 0; i < m_listtext1.Count; i++)
			{
				m_listtext1[i].transform.position = new Vector2(100f, 100f);
			}
			for (int i = 3; i < 5; i++)
			{
				m_listtext[i].GetComponent<MeshRenderer>().enabled = true;
				yield return new WaitForSeconds(.15f);
			}
			yield return new WaitForSeconds(.3f);
			for (int i = 0; i < m_listLight.Count; i++)
			{
				m_listLight[i].GetComponent<BoxCollider2D>().enabled = false;
			}
			DesstroyList(m_listtext1);
			// This unnamed parent is still added to m_listEmpty so NewTest destroys it.
			GameObject emp2 = new GameObject();
			m_listEmpty.Add(emp2);
			for (int i = 0; i < 5; i++)
			{
				GameObject obj = Instantiate(m_text);
				obj.transform.position = new Vector2(-2 + i, 6.8f);
				m_listtext1.Add(obj);
				obj.transform.parent = emp2.transform;
			}
			m_listtext1[0].GetComponent<TextMesh>().text = "" + m_listmultiplier1[m_currentTest] + "";
			m_listtext1[1].GetComponent<TextMesh>().text = "×";
			m_listtext1[2].GetComponent<TextMesh>().text = "" + m_listmultiplier2[m_currentTest] + "";
			m_listtext1[3].GetComponent<TextMesh>().text = "=";
			m_listtext1[4].GetComponent<TextMesh>().text = "" + m_listresult[m_currentTest] + "";
			for (int i = 0; i < m_listtext1.Count; i++)
			{
				// The restored equation slides from y 6.8 down to 5.2, just above the swapped one
				// at 4.5.
				iTween.MoveTo(m_listtext1[i], iTween.Hash("y", 5.2f, "time", 0.8f, "easetype", iTween.EaseType.linear));
			}
			yield return new WaitForSeconds(1.2f);
			iTween.MoveTo(m_road, iTween.Hash("y", -5.04f, "time", 0.6f, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(.6f);
			PassTrouble();
		}
		else
		{
			// The same failure sequence as Answer, except Failing runs right after the beacon is
			// placed, without the second road move.
			yield return new WaitForSeconds(.2f);
			for (int i = 0; i < m_listtext1.Count; i++)
			{
				iTween.MoveTo(m_listtext1[i], iTween.Hash("y", -4.5f, "time", 1.5f, "easetype", iTween.EaseType.linear));
			}
			iTween.MoveTo(m_road, iTween.Hash("y", -5.04f, "time", 1f, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(1.55f);
			for (int i = 0; i < m_listtext1.Count; i++)
			{
				m_listtext1[i].GetComponent<TextMesh>().color = Color.red;
			}
			p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12f);
			p_beaconMiddle.transform.position = new Vector2(m_listtext1[0].transform.position.x - 0.3f, 0f);
			Failing();
		}
	}

	IEnumerator Again()
	{
		yield return new WaitForSeconds(.1f);
	}

	/// <summary>
	/// Both outcomes keep input blocked and report through Finish; only m_currentTestIsCorrect
	/// differs.
	/// </summary>
	private void PassTrouble()
	{
		m_duringAnimation = true;
		m_currentTestIsCorrect = true;
		Finish();
	}

	private void Failing()
	{
		m_duringAnimation = true;
		m_currentTestIsCorrect = false;
		Finish();
	}

	/// <summary>
	/// Changes the text template asset itself, before BuildSectionUI copies it, so every equation
	/// text gets the shared Chinese font and its material.
	/// </summary>
	private void InitAllfont()
	{
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}

	/// <summary>
	/// Destroys every object this class created, clears the input counters and any VectorCanvas,
	/// and rebuilds the scene for m_currentTest. The lists must be emptied first, because the Init
	/// methods index their new entries from 0.
	/// </summary>
	protected override void NewTest()
	{
		DesstroyList(m_listEmpty);
		DesstroyList(m_listYellow);
		DesstroyList(m_listLight);
		DesstroyList(m_listNumber);
		DesstroyList(m_listBd);
		DesstroyList(m_listtext);
		DesstroyList(m_listtext1);
		Destroy(m_bj);
		Destroy(m_road);
		Destroy(m_yellow);
		Destroy(m_light);
		Destroy(m_bd);
		Destroy(m_number);
		Destroy(m_return);
		Destroy(m_keyboard);
		Destroy(m_text);
		Destroy(m_bjbd);
		Destroy(m_circle);
		m_enter = false;
		m_enter1 = false;
		m_click = 0;
		m_click1 = 0;
		m_duringAnimation = false;
		if (GameObject.Find("VectorCanvas") != null)
		{
			Destroy(GameObject.Find("VectorCanvas"));
		}
		draw = true;
		BuildSectionUI();
		ChangeiOSConfirmButton(false);
	}

	/// <summary>
	/// Destroys each object, then empties the list so later Adds start again at index 0.
	/// </summary>
	private void DesstroyList(List<GameObject> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			Destroy(list[i]);
		}
		list.Clear();
	}

	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	private void StartAnimation()
	{
	}

	/// <summary>
	/// On success advances to the next problem and reports progress as a fraction, so the third
	/// correct answer gives 3 / 6 = 0.5. On failure the index stays, so a rebuild by NewTest shows
	/// the same factors again.
	/// </summary>
	private void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			float percentageComplete = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentageComplete);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}

	/// <summary>
	/// Replaces the bundle lines with one dark grey, 0.05-wide VectorLine per start and stop pair,
	/// reusing the linePoints buffer.
	/// </summary>
	void drawBundleLines()
	{
		for (int i = 0; i < ListLines.Count; i++)
		{
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
		for (int i = 0; i < m_listvecStop.Count; i++)
		{
			linePoints[0] = m_listvecStart[i];
			linePoints[1] = m_listvecStop[i];
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(new Color32(43, 42, 42, 255));
			line.Draw();

			ListLines.Add(line);
		}

		// While draw is false, the canvas named VectorCanvas is switched to world space with
		// sorting order 3, so the lines sit in world units among the sprites; draw then stays true
		// until Answer or Answer2 clears it again.
		if (GameObject.Find("VectorCanvas") && !draw)
		{
			draw = true;
			GameObject Canvas = GameObject.Find("VectorCanvas");
			Canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			Canvas.GetComponent<Canvas>().sortingOrder = 3;
		}
	}
}
