/*
 * Runs a decimal place-value exercise of seven numbers. The level sets whether each number is a
 * single digit, has one decimal digit or has two, and the board gets one column of ten stacked
 * clickable sprites per place: ones, tenths and hundredths. Hovering a sprite highlights it and
 * the items below it and shows a label beside the stack; clicking fixes that column's digit and
 * locks the column. On tablets a hover only marks a candidate, which the confirm button then
 * commits. Once every column has a pick, StartAnimation splits the target number into digits,
 * checks each column in turn, animates the result and calls Finish, which advances the test index
 * only on success. All per-test objects hang under parentGo, so NewTest can rebuild the board by
 * destroying that one root.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class DPVDecimalGreeniesManager : SectionManager
{
	private GameObject parentGo;
	private GameObject hundredsGo, tensGo, onesGo, tens_decimalGo, hundreds_decimalGo;
	private GameObject numGo;
	private GameObject h_BorderGo, t_BorderGo, o_BorderGo, keyboardGo, k_BorderGo;
	/// <summary>
	/// o_Num, td_Num and hd_Num hold -2 when their column is not built for this level, -1 while it
	/// is shown but unpicked, and 0 to 9 once a digit is picked. clickNum counts the picks made on
	/// the current board.
	/// </summary>
	private int clickNum, h_Num, t_Num, o_Num, td_Num, hd_Num, _num1, _num2, _num3, _num4;
	/// <summary>
	/// Holds one target number per test, indexed by m_currentTest and filled once in
	/// InitGameVariables.
	/// </summary>
	private float[] numArr;
	private int m_currentTest;
	/// <summary>
	/// Number of tests in the section. It sizes numArr and is the denominator of the progress
	/// fraction passed to the status bar.
	/// </summary>
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions and RedoCurrentTest ignore input. It is set by StartAnimation and
	/// DestroyLines and cleared only by BuildSectionUI.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;

	//Prefabs
	private GameObject Section1_Prefab; // Section 1 assets

	private GameObject m_iOSConfirmButton; // iOS confirm button
	/// <summary>
	/// On tablets, the sprite most recently hovered, which the confirm button commits through
	/// MouseDown.
	/// </summary>
	private GameObject m_confirmedResult; // result from 1st choice

	//畫線	 
	private VectorLine line;
	/// <summary>
	/// Lines drawn by drawBundleLines. They are replaced on each call and destroyed by
	/// DestroyLines.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Two-point buffer reused for every line drawn by drawBundleLines.
	/// </summary>
	private Vector2[] linePoints = new Vector2[]{Vector2.zero,Vector2.zero};
	/// <summary>
	/// Set once the VectorCanvas settings have been applied, and cleared again by DestroyLines.
	/// </summary>
	private bool draw = false;

	/// <summary>
	/// Items of the cloned column currently being animated for one place.
	/// </summary>
	private List<GameObject> tensList = new List<GameObject>();

	/// <summary>
	/// The order matters: InitAllfont reads Section1_Prefab, which LoadAssetBundle must load first,
	/// and BuildSectionUI indexes numArr with m_currentTest, so both must be set before it runs.
	/// </summary>
	private void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	private void Update()
	{
	}

	//Load prefabs from bundle
	protected override void LoadAssetBundle()
	{
		Section1_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
	}

	/// <summary>
	/// Draws every target number up front from the current level, so a retry after failure reuses
	/// the same number.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		numArr = new float[m_maxTest];
		for (int i = 0; i < m_maxTest; i++)
		{
			if (m_currentLevel == 0)
			{
				numArr[i] = Random.Range(0, 10);
			}
			else if (m_currentLevel == 1)
			{
				// The tenths term comes from Random.Range(1, 10) / 10f, so it is 0.1 to 0.9 and
				// level 1 never has a zero tenths digit. For example, 3 and 4 give 3.4.
				numArr[i] = Random.Range(0, 10) + Random.Range(1, 10) / 10f;
			}
			else
			{
				// The fraction comes from Random.Range(1, 100) / 100f and lies between 0.01 and
				// 0.99. A draw of 5 gives 0.05, so the tenths digit can be zero, but the two
				// fraction digits are never both zero.
				numArr[i] = Random.Range(0, 10) + Random.Range(1, 100) / 100f;
			}
		}
	}

	private void InitAllfont()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;

		// Changes the loaded prefab asset itself, so copies instantiated from it afterwards carry
		// the default Chinese font.
		Section1_Prefab.transform.Find("TensKeyboard/Chinese").GetComponent<TextMesh>().font = font;
		// A TextMesh renders with its font's material, so the material is switched along with the
		// font.
		Section1_Prefab.transform.Find("TensKeyboard/Chinese").GetComponent<MeshRenderer>().material = font.material;
	}

	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}

	protected override void BuildSectionUI()
	{
		p_player.transform.position = new Vector3(-9.0f, -3.5f, 0.0f);
		p_player.transform.GetComponent<SpriteRenderer>().sortingOrder = 60;

		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section1_Bg");

		// Resets the per-test state. Every place starts as absent (-2), and the levels below mark
		// only the columns they build as unpicked (-1).
		m_duringAnimation = false;
		clickNum = 0;
		o_Num = -2;
		td_Num = -2;
		hd_Num = -2;
		parentGo = new GameObject("Parent");
		GameObject whiteBg_1 = Instantiate(Section1_Prefab.transform.Find("WhiteBg").gameObject);
		whiteBg_1.transform.parent = parentGo.transform;

		numGo = Instantiate(Section1_Prefab.transform.Find("Num").gameObject);
		if (m_currentLevel > 0)
		{
			// Splits the number's text at the decimal point. For example, 3.47 shows "3" in
			// LeftNum and "  .47" in RightNum.
			string[] _numArr = numArr[m_currentTest].ToString().Split(new char[]{ '.' });
			numGo.transform.Find("LeftNum").GetComponent<TextMesh>().text = _numArr[0];
			numGo.transform.Find("RightNum").GetComponent<TextMesh>().text = "  ." + _numArr[1];
			numGo.transform.parent = parentGo.transform;
		}
		else
		{
			numGo.transform.Find("LeftNum").GetComponent<TextMesh>().text = numArr[m_currentTest].ToString();
			numGo.transform.parent = parentGo.transform;
		}
		// Level 0 builds only the ones column, at x -1.7.
		if (m_currentLevel == 0)
		{
			o_Num = -1;
			onesGo = new GameObject("One");
			onesGo.transform.parent = parentGo.transform;
			CreateGameObject(onesGo, new Vector2(-1.7f, -4.5f), 1f);
			onesGo.transform.Find("0/Enter").GetComponent<SpriteRenderer>().sortingOrder = 60;
		}
		else if (m_currentLevel > 0)
		{
			o_Num = -1;
			td_Num = -1;

			onesGo = new GameObject("One");
			onesGo.transform.parent = parentGo.transform;
			// With decimals, the columns sit 1.5 apart at x -3.2, -1.7 and -0.2 for ones, tenths
			// and hundredths.
			CreateGameObject(onesGo, new Vector2(-3.2f, -4.5f), 1f);
			onesGo.transform.Find("0/Enter").GetComponent<SpriteRenderer>().sortingOrder = 60;
			tens_decimalGo = new GameObject("Ten_Decimal");
			tens_decimalGo.transform.parent = parentGo.transform;
			CreateGameObject(tens_decimalGo, new Vector2(-1.7f, -4.55f), 1f);
			// The separator sits halfway between the two columns' zero sprites. A FullLine
			// separates ones from tenths, and a Line separates tenths from hundredths.
			CreateLineGo(onesGo, tens_decimalGo, -5.45f, "FullLine");
			// Item sorting orders reach only 20, so order 60 puts each zero's highlight above the
			// whole stack.
			onesGo.transform.Find("0/Enter").GetComponent<SpriteRenderer>().sortingOrder = 60;
			tens_decimalGo.transform.Find("0/Enter").GetComponent<SpriteRenderer>().sortingOrder = 60;
			if (m_currentLevel > 1)
			{
				hd_Num = -1;
				hundreds_decimalGo = new GameObject("Hundred_Decimal");
				hundreds_decimalGo.transform.parent = parentGo.transform;
				CreateGameObject(hundreds_decimalGo, new Vector2(-0.2f, -4.57f), 1f);
				CreateLineGo(tens_decimalGo, hundreds_decimalGo, -5.47f, "Line");
				hundreds_decimalGo.transform.Find("0/Enter").GetComponent<SpriteRenderer>().sortingOrder = 60;
			}
		}
		// The three hover labels start hidden and are shown and placed by MouseEnter.
		h_BorderGo = Instantiate(Section1_Prefab.transform.Find("NumBorder/Hundreds").gameObject);
		h_BorderGo.transform.parent = parentGo.transform;
		h_BorderGo.SetActive(false);
		t_BorderGo = Instantiate(Section1_Prefab.transform.Find("NumBorder/Tens").gameObject);
		t_BorderGo.transform.parent = parentGo.transform;
		t_BorderGo.SetActive(false);
		o_BorderGo = Instantiate(Section1_Prefab.transform.Find("NumBorder/Ones").gameObject);
		o_BorderGo.transform.parent = parentGo.transform;
		o_BorderGo.SetActive(false);
	}

	private void CreateLineGo(GameObject go1, GameObject go2, float y, string name)
	{
		GameObject lineGo = Instantiate(Section1_Prefab.transform.Find(name).gameObject);
		// Centres the separator horizontally between the "0" children of the two columns, at the
		// given y.
		lineGo.transform.position = new Vector3((go1.transform.Find("0").position.x + go2.transform.Find("0").position.x) / 2, y, 0);
		lineGo.transform.parent = parentGo.transform;
	}

	/// <summary>
	/// Fills a column with ten children named "0" to "9". The parentGo parameter is the column
	/// object and shadows the field. Child 0 uses the Money/Zero sprite, and children 1 to 9 use
	/// the Money sprite that matches the column's own name.
	/// </summary>
	private void CreateGameObject(GameObject parentGo, Vector2 p, float a)
	{
		for (int i = 0; i < 10; i++)
		{
			GameObject _go;
			if (i == 0)
			{
				_go = Instantiate(Section1_Prefab.transform.Find("Money/" + "Zero").gameObject);
				// The zero sprite has a fixed y of -5.3, apart from the stack, which starts at
				// p.y.
				_go.transform.position = new Vector3(p.x, -5.3f, 0);
			}
			else
			{
				_go = Instantiate(Section1_Prefab.transform.Find("Money/" + parentGo.transform.name).gameObject);
				// Children 1 to 9 stack upward one sprite height (times a) apart. With p.y = -4.5
				// and a height of 0.4, child 3 sits at -3.7.
				_go.transform.position = new Vector3(p.x, p.y + (i - 1) * _go.transform.GetComponent<SpriteRenderer>().bounds.size.y * a, 0);
			}
			_go.name = i.ToString();
			// Lower items get higher orders so they draw over the items above them. Child 1 gets
			// 17 for its sprite and 18 for its Enter, child 9 gets 1 and 2, and child 0 gets 19
			// and 20.
			_go.transform.GetComponent<SpriteRenderer>().sortingOrder = (10 - i) * 2 - 1;
			_go.transform.Find("Enter").transform.GetComponent<SpriteRenderer>().sortingOrder = (10 - i) * 2;
			_go.AddComponent<BoxCollider2D>();
			_go.AddComponent<OnMouseAction>();
			// From child 2 up, the collider height is set to height times a and shifted by height
			// times 0.5(1 - a). With a = 1, as every call here passes, this gives the full height
			// and zero offset.
			if (i > 1)
			{
				_go.transform.GetComponent<BoxCollider2D>().size = new Vector2(_go.transform.GetComponent<BoxCollider2D>().size.x, _go.transform.GetComponent<SpriteRenderer>().bounds.size.y * a);
				_go.transform.GetComponent<BoxCollider2D>().offset = new Vector2(0, _go.transform.GetComponent<SpriteRenderer>().bounds.size.y * (0.5f * (1 - a)));
			}
			_go.transform.parent = parentGo.transform;
		}
	}

	/// <summary>
	/// On tablets, a hover moves the highlight to the new candidate and shows the confirm button,
	/// and a press only records the candidate. Pressing the confirm button then runs MouseDown on
	/// that candidate and hides the button again.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		if (sender != p_iOSConfirmButton)
		{
			if (eventString == "enter")
			{
				if (m_confirmedResult)
				{
					MouseExit(m_confirmedResult);
				}
				MouseEnter(sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);
			}
			if (eventString == "down")
			{
				m_confirmedResult = sender;
			}
		}
		if (sender == p_iOSConfirmButton)
		{
			if (eventString == "down")
			{
				MouseDown(m_confirmedResult);
				ChangeiOSConfirmButton(false);
			}
		}
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Input is dropped entirely while an animation runs, so no button effect plays either.
		if (m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender, eventString); // Play effect clip for buttons
		if (p_blocked)
		{
			return;
		}

		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}

		// Status-bar buttons such as exit and reset stop here, after redo has been handled, so
		// they never reach the board handlers.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return; // Do nothing else if selecting exit or reset
		}
		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			if (eventString == "enter")
			{
				MouseEnter(sender);
			}
			else if (eventString == "down")
			{
				MouseDown(sender);
			}
			else
			{
				// Any event other than enter or down is treated as an exit.
				MouseExit(sender);
			}
		}
	}

	/// <summary>
	/// Acts only on a column's children, whose grandparent is parentGo. It records the picked digit
	/// from the sprite's name, locks the column and starts the check once every column has a pick.
	/// </summary>
	private void MouseDown(GameObject sender)
	{
		if (sender.transform.parent.parent == parentGo.transform)
		{
			clickNum++;
			if (sender.transform.parent.name == "One")
			{
				o_BorderGo.SetActive(false);
				// int.Parse relies on the "0" to "9" names given in CreateGameObject.
				o_Num = int.Parse(sender.name);
			}
			else if (sender.transform.parent.name == "Ten_Decimal")
			{
				t_BorderGo.SetActive(false);
				td_Num = int.Parse(sender.name);
			}
			else if (sender.transform.parent.name == "Hundred_Decimal")
			{
				h_BorderGo.SetActive(false);
				hd_Num = int.Parse(sender.name);
			}
			// Disables every collider in the column, so each column accepts only one pick and
			// clickNum can reach at most the number of columns. Items above the pick are hidden,
			// and the Enter highlights of the rest are turned off.
			for (int i = 0; i < 10; i++)
			{
				sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
				if (i > int.Parse(sender.name))
				{
					sender.transform.parent.Find(i.ToString()).gameObject.SetActive(false);
				}
				else
				{
					sender.transform.parent.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
				}
				// A nonzero pick hides the zero sprite. A zero pick keeps the zero sprite and
				// re-shows its highlight.
				if (sender.name != "0")
				{
					sender.transform.parent.Find("0").gameObject.SetActive(false);
				}
				else
				{
					sender.transform.parent.Find("0/Enter").gameObject.SetActive(true);
				}
			}
			// Starts the check when the pick count equals the column count for the level: 3 for
			// level 2 and above, 2 for level 1, and 1 for level 0.
			if (clickNum == 3 && m_currentLevel > 1)
			{
				StartCoroutine(StartAnimation());
			}
			else if (clickNum == 2 && m_currentLevel == 1)
			{
				StartCoroutine(StartAnimation());
			}
			else if (clickNum == 1 && m_currentLevel == 0)
			{
				StartCoroutine(StartAnimation());
			}
		}
	}

	private void MouseExit(GameObject sender)
	{
		// Only objects three levels below parentGo pass this check and lose their highlight here.
		if (sender.transform.parent.parent.parent == parentGo.transform)
		{
			sender.transform.Find("Enter").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Clears the hover highlights of columns that are still unpicked, then highlights the hovered
	/// item and everything below it. It also places the matching label just to the right of the
	/// hovered sprite.
	/// </summary>
	private void MouseEnter(GameObject sender)
	{
		if (sender.transform.parent.parent == parentGo.transform)
		{
			if (o_Num == -1)
			{
				GoEnterOrExit(onesGo, 10, false);
			}
			if (td_Num == -1)
			{
				GoEnterOrExit(tens_decimalGo, 10, false);
			}
			if (hd_Num == -1)
			{
				GoEnterOrExit(hundreds_decimalGo, 10, false);
			}
			// Hovering "3" lights children 0 to 3, and GoEnterOrExit then turns 0 off, leaving 1,
			// 2 and 3 lit. Hovering "0" lights only the zero sprite.
			GoEnterOrExit(sender.transform.parent.gameObject, int.Parse(sender.name) + 1, true);
		}

		if (sender.transform.parent.name == "One")
		{
			h_BorderGo.SetActive(false);
			t_BorderGo.SetActive(false);
			o_BorderGo.SetActive(true);
			o_BorderGo.transform.Find("Num").GetComponent<TextMesh>().text = sender.name;
			// The label's x is the sprite's centre plus half the sprite's width plus half the
			// label's width, so the two edges touch at the hovered item's height.
			o_BorderGo.transform.position = new Vector3(sender.transform.position.x + sender.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2 + o_BorderGo.GetComponent<SpriteRenderer>().bounds.size.x / 2, sender.transform.position.y, 0);
		}
		else if (sender.transform.parent.name == "Ten_Decimal")
		{
			h_BorderGo.SetActive(false);
			t_BorderGo.SetActive(true);
			o_BorderGo.SetActive(false);
			// The decimal columns show the digit in the label's DecimalNum/UpNum text and hide its
			// plain Num text.
			t_BorderGo.transform.Find("DecimalNum").gameObject.SetActive(true);
			t_BorderGo.transform.Find("Num").gameObject.SetActive(false);
			t_BorderGo.transform.Find("DecimalNum/UpNum").GetComponent<TextMesh>().text = sender.name;
			t_BorderGo.transform.position = new Vector3(sender.transform.position.x + sender.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2 + t_BorderGo.GetComponent<SpriteRenderer>().bounds.size.x / 2, sender.transform.position.y, 0);
		}
		else if (sender.transform.parent.name == "Hundred_Decimal")
		{
			h_BorderGo.SetActive(true);
			t_BorderGo.SetActive(false);
			o_BorderGo.SetActive(false);
			h_BorderGo.transform.Find("DecimalNum").gameObject.SetActive(true);
			h_BorderGo.transform.Find("Num").gameObject.SetActive(false);
			h_BorderGo.transform.Find("DecimalNum/UpNum").GetComponent<TextMesh>().text = sender.name;
			h_BorderGo.transform.position = new Vector3(sender.transform.position.x + sender.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2 + h_BorderGo.GetComponent<SpriteRenderer>().bounds.size.x / 2, sender.transform.position.y, 0);
		}

		if (sender.transform.parent.parent.parent == parentGo.transform)
		{
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Sets the Enter highlight of children 0 to num-1. When highlighting more than one, the zero's
	/// highlight is turned off, so zero is lit only when it is the sole item.
	/// </summary>
	private void GoEnterOrExit(GameObject _parentGo, int num, bool isEnter)
	{
		for (int i = 0; i < num; i++)
		{
			_parentGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(isEnter);
		}
		if (isEnter && num > 1)
		{
			_parentGo.transform.Find("0/Enter").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Checks the picked digits column by column, from ones to hundredths, and animates each one.
	/// It stops at the first wrong column, moving the beacon there, and then calls Finish.
	/// </summary>
	private IEnumerator StartAnimation()
	{
		m_duringAnimation = true;
		// The number is rounded to hundredths first, so float error such as 346.99997 cannot shift
		// a digit. For example, 3.47 gives 347, which splits into num_O 3, num_TD 4 and num_HD 7.
		int num_O = Mathf.RoundToInt(numArr[m_currentTest] * 100) % 1000 / 100;
		int num_TD = Mathf.RoundToInt(numArr[m_currentTest] * 100) % 100 / 10;
		int num_HD = Mathf.RoundToInt(numArr[m_currentTest] * 100) % 10;

		GameObject go = Instantiate(numGo.transform.Find("LeftNum").gameObject);
		go.transform.position = numGo.transform.Find("LeftNum").position;
		go.transform.parent = parentGo.transform;
		int k;
		if (m_currentLevel == 0)
		{
			k = 1;
		}
		else if (m_currentLevel == 1)
		{
			k = 2;
		}
		else
		{
			k = 3;
		}
		// k is the column count for the level: 1, 2 or 3.
		for (int i = 0; i < k; i++)
		{
			GameObject _Go;
			int n_Num;
			int num_N;
			if (i == 0)
			{
				_Go = onesGo;
				n_Num = o_Num;
				num_N = num_O;
				go = Instantiate(numGo.transform.Find("LeftNum").gameObject);
				go.transform.position = numGo.transform.Find("LeftNum").position;
			}
			else if (i == 1)
			{
				_Go = tens_decimalGo;
				n_Num = td_Num;
				num_N = num_TD;
				go = Instantiate(numGo.transform.Find("RightNum").gameObject);
				go.transform.position = numGo.transform.Find("RightNum").position;
			}
			else
			{
				_Go = hundreds_decimalGo;
				n_Num = hd_Num;
				num_N = num_HD;
				go = Instantiate(numGo.transform.Find("RightNum").gameObject);
				go.transform.position = numGo.transform.Find("RightNum").position;
			}
			if (num_N != 0)
			{
				// Shows the digit at its place value. A tenths digit of 4 shows 0.4, and a
				// hundredths digit of 7 shows 0.07.
				go.transform.GetComponent<TextMesh>().text = (num_N * Mathf.Pow(10, -i)).ToString();
			}
			else
			{
				if (i == 0)
				{
					go.transform.GetComponent<TextMesh>().text = "0";
				}
				else if (i == 1)
				{
					go.transform.GetComponent<TextMesh>().text = "0.0";
				}
				else
				{
					go.transform.GetComponent<TextMesh>().text = "0.00";
				}
			}
			go.transform.GetComponent<TextMesh>().color = new Vector4(0.28235295f, 0.48235294f, 0.8352941f, 1);
			go.transform.parent = parentGo.transform;
			iTween.MoveTo(go, iTween.Hash("y", go.transform.position.y - 1, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds(0.7f);
			// When the target digit is zero, the label flies to the column's zero sprite and is
			// removed. The answer is correct only if zero was picked.
			if (num_N == 0)
			{
				if (i == 0)
				{
					iTween.MoveTo(go, iTween.Hash("y", _Go.transform.Find("0").position.y, "x", _Go.transform.Find("0").position.x + 0.2f, "easeType", "Linear", "time", 1.0f));
				}
				else if (i == 1)
				{
					iTween.MoveTo(go, iTween.Hash("y", _Go.transform.Find("0").position.y, "x", _Go.transform.Find("0").position.x - 0.5f, "easeType", "Linear", "time", 1.0f));
				}
				else
				{
					iTween.MoveTo(go, iTween.Hash("y", _Go.transform.Find("0").position.y, "x", _Go.transform.Find("0").position.x - 0.7f, "easeType", "Linear", "time", 1.0f));
				}
				yield return new WaitForSeconds(1.0f);
				Destroy(go);
				if (num_N != n_Num)
				{
					m_currentTestIsCorrect = false;
					// Puts the beacon about 0.5 right of the left edge of the column's item 1.
					p_beaconMiddle.transform.position = new Vector3(_Go.transform.Find("1").position.x - _Go.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.x / 2 + 0.5f, 0, 0);
					break;
				}
				else
				{
					m_currentTestIsCorrect = true;
				}
			}
			else
			{
				iTween.MoveTo(go, iTween.Hash("x", 6.3f, "y", 0.7f, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				tensList = new List<GameObject>();
				// Clones the whole column to the right of the board, at x 6.5 for level 0 ones and
				// otherwise at 7.8 - 1.5i: 7.8, 6.3 and 4.8. All of its children are hidden first.
				GameObject gg = Instantiate(_Go);
				gg.transform.parent = parentGo.transform;
				if (i == 0)
				{
					if (m_currentLevel == 0)
					{
						gg.transform.position = new Vector3(6.5f, 0.05f, 0);
					}
					else
					{
						gg.transform.position = new Vector3(7.8f, 0.05f, 0);
					}
				}
				else
				{
					gg.transform.position = new Vector3(7.8f - i * 1.5f, 0.05f, 0);
				}
				foreach (Transform child in gg.transform)
				{
					child.gameObject.SetActive(false);
				}
				// Shows the top num_N items of the clone, counting down from 9. For example, num_N
				// 4 shows 9, 8, 7 and 6 and adds them to tensList in that order.
				for (int j = 9; j > 9 - num_N; j--)
				{
					gg.transform.Find(j.ToString()).gameObject.SetActive(true);
					tensList.Add(gg.transform.Find(j.ToString()).gameObject);
					gg.transform.Find(j.ToString() + "/Enter").gameObject.SetActive(true);
					gg.transform.Find(j.ToString() + "/Enter").GetComponent<SpriteRenderer>().sortingOrder = 30;
					gg.transform.Find(j.ToString()).GetComponent<BoxCollider2D>().enabled = false;
				}
				if (i == 0)
				{
					// Draws one line from the flying label to each shown item. For the ones column
					// the start point is nudged 0.4 to the left.
					drawBundleLines(tensList, go, tensList.Count, -0.4f);
				}
				else if (i == 1)
				{
					drawBundleLines(tensList, go, tensList.Count, 0f);
				}
				else
				{
					drawBundleLines(tensList, go, tensList.Count, 0f);
				}
				yield return new WaitForSeconds(1f);	
				int _k = 0;
				// Pairs tensList[0] with the picked child n_Num, tensList[1] with n_Num-1 and so
				// on, reparenting each into the board column. _k ends as the smaller of n_Num and
				// num_N: picks of 5 against a target of 4 move 4 items.
				for (int j = n_Num; j > 0; j--)
				{
					if (n_Num - j < tensList.Count)
					{
						_k++;
						tensList[n_Num - j].transform.parent = _Go.transform.Find(j.ToString());
						iTween.MoveTo(tensList[n_Num - j], iTween.Hash("position", _Go.transform.Find(j.ToString()).position, "easeType", "Linear", "time", 0.2f));
					}
				}
				yield return new WaitForSeconds(0.5f);
				// One full column height, measured in the prefab's Tens column from item 0 to item
				// 9 plus one sprite height.
				float distnce1 = Vector3.Distance(Section1_Prefab.transform.Find("Tens/0").position, Section1_Prefab.transform.Find("Tens/9").position) + Section1_Prefab.transform.Find("Tens/9").GetComponent<SpriteRenderer>().bounds.size.y;
				// Lifts each of the _k matched board items, carrying the clone item now parented
				// to it, by one column height plus one item height for every target unit left
				// unmatched.
				for (int j = n_Num; j > n_Num - _k; j--)
				{
					float _num1 = num_N - n_Num;
					if (_num1 < 0)
					{
						_num1 = 0;
					}
					iTween.MoveTo(_Go.transform.Find(j.ToString()).gameObject, iTween.Hash("y", _Go.transform.Find(j.ToString()).position.y + _Go.transform.Find(j.ToString()).GetComponent<SpriteRenderer>().bounds.size.y * _num1 + distnce1, "easeType", "Linear", "time", 0.5f));
				}
				yield return new WaitForSeconds(0.5f);
				// An exact match turns the label black and drops it beside the column's item 1 at
				// y -4.
				if (n_Num == num_N)
				{
					m_currentTestIsCorrect = true;
					go.transform.GetComponent<TextMesh>().color = Color.black;
					if (i == 0)
					{
						iTween.MoveTo(go, iTween.Hash("x", _Go.transform.Find("1").position.x + 0.2f, "y", -4, "easeType", "Linear", "time", 0.5f));
					}
					else if (i == 1)
					{
						iTween.MoveTo(go, iTween.Hash("x", _Go.transform.Find("1").position.x - 0.5f, "y", -4, "easeType", "Linear", "time", 0.5f));
					}
					else
					{
						iTween.MoveTo(go, iTween.Hash("x", _Go.transform.Find("1").position.x - 0.3f, "y", -4, "easeType", "Linear", "time", 0.5f));
					}
					yield return new WaitForSeconds(0.5f);
				}
				else if (num_N > n_Num)
				{
					// Too few picked: the _k matched items are dropped from tensList, and the
					// leftover num_N - n_Num items are stacked beside the column. The beacon is
					// placed at the first leftover.
					m_currentTestIsCorrect = false;
					for (int j = 0; j < _k; j++)
					{
						tensList.Remove(tensList[0]);
					}
					for (int j = 0; j < tensList.Count; j++)
					{
						// Leftovers stack upward from y -4.88 at half-item steps. The first sits
						// at -4.88 + 0.5 times its height.
						iTween.MoveTo(tensList[j], iTween.Hash("x", _Go.transform.Find("1").position.x, "y", -4.49f - 0.39f + (j + 0.5f) * tensList[j].transform.GetComponent<SpriteRenderer>().bounds.size.y, "easeType", "Linear", "time", 0.5f));
					}
					yield return new WaitForSeconds(0.5f);
					p_beaconMiddle.transform.position = new Vector3(tensList[0].transform.position.x, 0, 0);
				}
				else if (num_N < n_Num)
				{
					// Too many picked: the beacon goes to the column's item 1, as in the zero
					// case.
					m_currentTestIsCorrect = false;
					p_beaconMiddle.transform.position = new Vector3(_Go.transform.Find("1").position.x - _Go.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.x / 2 + 0.5f, 0, 0);
				}
			}
			// A wrong column ends the loop, so later columns are not checked.
			if (m_currentTestIsCorrect == false)
			{
				break;
			}
		}
		// After a full success, levels 1 and up build a "+ ... = number" row at y -4, the height
		// where the correct-branch labels land.
		if (m_currentTestIsCorrect)
		{
			if (m_currentLevel > 1)
			{
				GameObject add1 = Instantiate(Section1_Prefab.transform.Find("Num/LeftNum").gameObject);
				add1.transform.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
				add1.transform.GetComponent<TextMesh>().text = "+";
				add1.transform.position = new Vector3(-2.65f, -4f, 0);
				add1.transform.parent = parentGo.transform;
				GameObject add2 = Instantiate(add1);
				add2.transform.position = new Vector3(-0.75f, -4f, 0);
				add2.transform.parent = parentGo.transform;
				GameObject equal1 = Instantiate(add1);
				equal1.SetActive(true);
				equal1.transform.position = new Vector3(1.35f, -4f, 0);
				equal1.transform.GetComponent<TextMesh>().text = "=";
				equal1.transform.parent = parentGo.transform;
				GameObject num1 = Instantiate(equal1);
				num1.transform.position = new Vector3(2.5f, -4f, 0);
				num1.transform.GetComponent<TextMesh>().text = numArr[m_currentTest].ToString();
				num1.transform.parent = parentGo.transform;
				// The signs shown depend on which digits are nonzero. For 3.47 all signs show. For
				// 3.07 the first "+" hides and the second moves to x -1.75. For 0.47 only the
				// first "+" hides. For 3.40 only the second "+" hides. Any number with two or more
				// zero digits hides the whole row.
				if (num_O != 0 && num_TD == 0 && num_HD != 0)
				{
					add1.SetActive(false);
					add2.transform.position = new Vector3(-1.75f, -4f, 0);
				}
				else if (num_O == 0 && num_TD != 0 && num_HD != 0)
				{
					add1.SetActive(false);
				}
				else if (num_O != 0 && num_TD != 0 && num_HD == 0)
				{
					add2.SetActive(false);
				}
				else if (num_O != 0 && num_TD != 0 && num_HD != 0)
				{
				}
				else
				{
					add1.SetActive(false);
					add2.SetActive(false);
					equal1.SetActive(false);
					num1.SetActive(false);
				}
				yield return new WaitForSeconds(0.5f);
				Finish();
			}
			else if (m_currentLevel == 1)
			{
				GameObject add1 = Instantiate(Section1_Prefab.transform.Find("Num/LeftNum").gameObject);
				add1.transform.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
				add1.transform.GetComponent<TextMesh>().text = "+";
				add1.transform.position = new Vector3(-2.5f, -4f, 0);
				add1.transform.parent = parentGo.transform;
				GameObject equal1 = Instantiate(add1);
				equal1.SetActive(true);
				equal1.transform.position = new Vector3(-0.6f, -4f, 0);
				equal1.transform.GetComponent<TextMesh>().text = "=";
				equal1.transform.parent = parentGo.transform;
				GameObject num1 = Instantiate(equal1);
				num1.transform.position = new Vector3(0.6f, -4f, 0);
				num1.transform.GetComponent<TextMesh>().text = numArr[m_currentTest].ToString();
				num1.transform.parent = parentGo.transform;
				// At level 1 the row hides when either digit is zero. For example, 0.4 shows no
				// row.
				if (num_O == 0 || num_TD == 0)
				{
					add1.SetActive(false);
					equal1.SetActive(false);
					num1.SetActive(false);
				}
				yield return new WaitForSeconds(0.5f);
				Finish();
			}
			else if (m_currentLevel == 0)
			{
				yield return new WaitForSeconds(0.5f);
				Finish();
			}
		}
		else
		{
			// A failure skips the expression row and reports at once.
			Finish();
		}
	}

	/// <summary>
	/// Replaces any lines already drawn with one line per item. Each runs from the label, shifted
	/// by num1 in x, to the right edge of the item. It then schedules their removal through
	/// DestroyLines.
	/// </summary>
	private void drawBundleLines(List<GameObject> array, GameObject go, int num, float num1)
	{
		for (int i = 0; i < ListLines.Count; i++)
		{
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
		for (int i = 0; i < num; i++)
		{
			linePoints[0] = new Vector2(go.transform.position.x + num1, go.transform.position.y);
			linePoints[1] = new Vector2(array[i].transform.position.x + array[i].transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, array[i].transform.position.y);
			line = new VectorLine("Line", linePoints, (Material)null, 0.05f);
			line.SetColor(new Vector4(0.28235295f, 0.48235294f, 0.8352941f, 1));
			line.Draw();
			ListLines.Add(line);
		}
		// Puts the VectorCanvas in world space at sorting order 2 the first time lines are drawn
		// after each DestroyLines.
		if (GameObject.Find("VectorCanvas") && !draw)
		{
			draw = true;
			GameObject _go = GameObject.Find("VectorCanvas");
			_go.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			_go.GetComponent<Canvas>().sortingOrder = 2;
		}
		StartCoroutine(DestroyLines());
	}

	/// <summary>
	/// Keeps input blocked and removes the bundle lines after 0.5 seconds, while StartAnimation is
	/// still waiting its 1 second.
	/// </summary>
	private IEnumerator DestroyLines()
	{
		m_duringAnimation = true;
		yield return new WaitForSeconds(0.5f);
		draw = false;
		VectorLine.Destroy(ListLines);
	}

	/// <summary>
	/// Reports the outcome of the current test. On failure m_currentTest is not advanced, so the
	/// same number is built again on retry.
	/// </summary>
	private void Finish()
	{
		// Advance to the next test on success
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;

			// Progress is the fraction of tests passed. For example, after the third success it is
			// 3 / 7, about 0.43.
			float next = (float)m_currentTest / (float)m_maxTest;

			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(next);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits 1 second, then calls OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}

	/// <summary>
	/// Forwards to the base implementation with no extra behaviour.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Destroying parentGo removes every per-test object beneath it: columns, labels, clones and
	/// hover labels. BuildSectionUI then rebuilds the board for the current m_currentTest and
	/// clears the pick state.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(parentGo);
		tensList = new List<GameObject>();
		BuildSectionUI();
	}
	
	/// <summary>
	/// Restarts the current test from scratch, clearing any tablet candidate and the confirm button
	/// first. It does nothing while an animation runs.
	/// </summary>
	private void RedoCurrentTest()
	{
		if (m_duringAnimation)
		{
			return;
		}
		// Unity's implicit bool is false for destroyed objects, so a candidate destroyed with an
		// earlier board is skipped.
		if (m_confirmedResult)
		{
			MouseExit(m_confirmedResult);
		}
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest();
	}

	private void InitBarrier(){
	}
}
