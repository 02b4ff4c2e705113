/*
 * Runs an exercise in which the player picks a count, and that many button objects each carry one
 * block group into one slot of a box. InitGameVariables rolls four numbers for each of seven
 * tests. BuildSectionUI then lays out ten buttons, twelve source groups in m_rectR and a box whose
 * slot roots fill m_rectD, and slides them in. MouseActions turns a chosen digit into MouseDown,
 * which starts a chain of iTween callbacks. The chain runs MoveButtonToRectX, MoveButtonToRectY,
 * MoveButtonToRectDX, MoveButtonToRectDY, RemoveButton and MoveButton, delivering one group per
 * button, with m_loop counting filled slots and m_duringAnimation blocking input. When the buttons
 * run out or a group overflows the box, MoveButtonToRectX judges the test, blinks wrong objects
 * through Error, and ends through Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Vectrosity;

public class HelicopterLiManager : SectionManager {
	
	/// <summary>
	/// Root of every object built for one test; NewTest destroys it to drop the whole test at once,
	/// and BuildSectionUI slides it in from x = 16.
	/// </summary>
	GameObject m_parent;														//父对象

	/// <summary>
	/// Buttons that each carry one group to a slot; MouseDown trims the list to the chosen count
	/// and the delivery chain always uses and then removes its last entry.
	/// </summary>
	List<GameObject> m_button = new List<GameObject>();					//串对象列表
	/// <summary>
	/// Twelve source groups; element 0 is always the next group to pick up, and RemoveButton drops
	/// it from the list once it is delivered correctly.
	/// </summary>
	List<GameObject> m_rectR = new List<GameObject>();						//注射器列表
	List<GameObject> m_rectRText = new List<GameObject>();						//注射器上字体
	/// <summary>
	/// Roots of the ghost groups inside the box, one per slot; its count is the number of
	/// deliveries a correct answer needs.
	/// </summary>
	List<GameObject> m_rectD = new List<GameObject>();						//盒子列表

	/// <summary>
	/// Objects Error blinks red; each entry must have its own R and U children.
	/// </summary>
	List<GameObject> m_error = new List<GameObject>();					//错误对象
	List<GameObject> m_moveRect = new List<GameObject>();					//移动盒子列表
	GameObject m_clickObj;														//点击对象
	GameObject m_hezi;														//盛方块的盒子
	GameObject m_text;
	GameObject m_inputText;													//拖拽的字
	GameObject m_digitButton;
	/// <summary>
	/// Tests per section; also the denominator of the progress value given to
	/// UpdateStatusBarOnSuccess.
	/// </summary>
	int m_maxTest = 7;														//最大关数
	int m_currentTest;														//当前关数
	/// <summary>
	/// Cleared when a group overflows the box, when slots stay empty, and by RedoCurrentTest; once
	/// false, MoveButtonToRectX stops delivering and reports failure.
	/// </summary>
	bool m_currentTestIsCorrect;											//当前小关是否正确
	bool m_duringAnimation;													//是否在动画过程中
	int m_currentLevel;														//当前级别
	/// <summary>
	/// One row of four numbers per test: [0] is the number of slots in the box, and [1], [2] and
	/// [3] are the width, height and depth of a group in cubes.
	/// </summary>
	int[][] m_Num;															//随机数
	float m_rectSizeX;														//正方体宽度
	float m_rectSizeY;														//正方体高度
	/// <summary>
	/// Groups delivered so far in the current test, which is also the index of the next slot in
	/// m_rectD.
	/// </summary>
	int m_loop;																//移动六个串
	/// <summary>
	/// While set, Update redraws lines from m_moveRect to m_text every frame (mode 4);
	/// m_isDrawLine1 does the same from m_button to m_inputText (mode 5).
	/// </summary>
	bool m_isDrawLine = false;												//绘制线条
	bool m_isDrawLine1 = false;
	GameObject m_BKPrefab;													//背景预制体
	GameObject m_BK1Prefab;													//背景预制体
	GameObject m_rectPrefab;												//方块预制体
	GameObject m_buttonPrefab;												//串珠子预制体
	GameObject m_heziPrefab;
	GameObject m_textPrefab;
	GameObject m_digitButtonsPrefab;
	GameObject m_inputTextPrefab;
	VectorLine line;														//绘制的线条
	List<VectorLine> ListLines = new List<VectorLine>();					//获取绘线列表
	/// <summary>
	/// Two-point buffer refilled for every line drawBundleLines creates.
	/// </summary>
	Vector2[] linePoints = new Vector2[2]{ Vector2.zero, Vector2.zero };


	
	void Start() {
		// The order matters: prefabs must be loaded before InitGameVariables measures the cube
		// prefab, and m_Num must exist before BuildSectionUI reads the first test.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	
	void Update() {
		if (!p_blocked) {
			// The lines are rebuilt each frame so they follow objects that iTween is moving;
			// drawBundleLines destroys the previous frame's lines first.
			if (m_isDrawLine) drawBundleLines(m_moveRect, m_text, 4);
			if (m_isDrawLine1) drawBundleLines(m_button, m_inputText, 5);
		}
	}




	/*=============================================================================================================*/

	protected override void LoadAssetBundle() {

		Font defaultFont = ResourceManager.Instance.defaultChineseFont;
		m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_BG");
		m_BK1Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_BG_1");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_rect");
		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_button");
		m_heziPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_hezi");
		m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_Text");
		// The font is set on the loaded prefab assets themselves, so every later instance of these
		// prefabs already carries the default Chinese font.
		m_textPrefab.transform.GetComponent<TextMesh>().font = defaultFont;
		m_textPrefab.transform.GetComponent<MeshRenderer>().material = defaultFont.material;
		m_digitButtonsPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_digitButton");
		m_digitButtonsPrefab.transform.Find("inputRect").Find("text").GetComponent<TextMesh>().font = defaultFont;
		m_digitButtonsPrefab.transform.Find("inputRect").Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;
		// The digit panel has children named 0 to 10, each with a text child that needs the font.
		for(int i=0; i<11;++i)
		{
			m_digitButtonsPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = defaultFont;
			m_digitButtonsPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;
		}
		m_inputTextPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_InputText");
		m_inputTextPrefab.transform.Find("1").Find("text").GetComponent<TextMesh>().font = defaultFont;
		m_inputTextPrefab.transform.Find("1").Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;
		m_inputTextPrefab.transform.Find("2").Find("text").GetComponent<TextMesh>().font = defaultFont;
		m_inputTextPrefab.transform.Find("2").Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;
		m_inputTextPrefab.transform.Find("3").Find("text").GetComponent<TextMesh>().font = defaultFont;
		m_inputTextPrefab.transform.Find("3").Find("text").GetComponent<MeshRenderer>().material = defaultFont.material;
		m_inputTextPrefab.transform.Find("sign1").GetComponent<TextMesh>().font = defaultFont;
		m_inputTextPrefab.transform.Find("sign1").GetComponent<MeshRenderer>().material = defaultFont.material;
		m_inputTextPrefab.transform.Find("sign2").GetComponent<TextMesh>().font = defaultFont;
		m_inputTextPrefab.transform.Find("sign2").GetComponent<MeshRenderer>().material = defaultFont.material;
	}


	/*=============================================================================================================*/

	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_duringAnimation = false;

		m_Num= new int[m_maxTest][];
		for (int i = 0; i < m_maxTest; i++)
		{
			//生成操纵小球的个数
			m_Num[i] = new int[4];
			// Random.Range with int bounds excludes the upper bound, so the slot count is 1 to 9
			// and the varying dimension below is 1 to 4.
			m_Num[i][0] = Random.Range(1, 10);
			// Level 0 varies only the group height; other levels vary only the depth, so each
			// group is 1×h×1 or 1×1×d cubes.
			if (m_currentLevel == 0)
			{
				m_Num[i][1] = 1;
				m_Num[i][2] = Random.Range(1, 5);
				m_Num[i][3] = 1;
			}
			else
			{
				m_Num[i][1] = 1;
				m_Num[i][2] = 1;
				m_Num[i][3] = Random.Range(1, 5);
			}
			// A roll that repeats the previous test's group shape is thrown away and redone (i--
			// then continue). Example: shapes 1×3×1 and then 1×3×1 make the second test roll
			// again.
			if (m_Num[i][0] * m_Num[i][1] > 20 || (i > 0 && m_Num[i][2] == m_Num[i - 1][2] && m_Num[i][3] == m_Num[i - 1][3]))
			{
				i--;
				continue;
			}
		}


		// The cube prefab's rendered size is the grid step for every group and box layout below.
		m_rectSizeX = m_rectPrefab.GetComponent<Renderer>().bounds.size.x;
		m_rectSizeY = m_rectPrefab.GetComponent<Renderer>().bounds.size.y;

		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
		GameObject BG1 = Instantiate(m_BK1Prefab);
		BG1.transform.position = new Vector3(0.0f, 5.6f, 0);
	}


	/*=============================================================================================================*/

	//点和线
	protected override void BuildSectionUI()
	{
		//创建父对象
		m_parent = new GameObject("Parent");

		//记录动画状态
		m_duringAnimation = true;
		// Per-test state is reset here; m_duringAnimation stays true until the slide-in tween
		// calls ContinueClick.
		m_loop = 0;
		m_isDrawLine = false;
		m_isDrawLine1 = false;
		GameObject buttonTemp;

		//创建按钮
		for (int i = 0; i < 10; i++)
		{
			//初始化管子
			m_button.Add(Instantiate(m_buttonPrefab));
			m_button[i].name = (i + 1).ToString();
			// Ten buttons spread evenly from x = -7 to x = 7, 14/9 apart; their names 1 to 10
			// follow that order.
			m_button[i].transform.position = new Vector3(-7 + i * 14.0f / 9.0f, 5.05f, 0);
			m_button[i].transform.SetParent(m_parent.transform);
			m_button[i].AddComponent<OnMouseAction>();
		}
		for (int i = 0; i < 12; i++)
		{
			// Each group has width × height × depth cubes. Index j runs along the width first,
			// then the height, then the depth: column j % w, row j / w % h, layer j / w / h.
			for (int j = 0; j < m_Num[m_currentTest][1] * m_Num[m_currentTest][2] * m_Num[m_currentTest][3]; j++)
			{
				buttonTemp = Instantiate(m_rectPrefab);
				// Groups sit 3 units apart from x = 3.5, and each depth layer is offset by (0.25,
				// 0.15). Example with shape 1×1×3: the cubes sit at offsets (0, 0), (0.25, 0.15)
				// and (0.5, 0.3), with sorting orders lowered by 0, 3 and 6.
				float X = 3.5f + i * 3 + j % m_Num[m_currentTest][1] * m_rectSizeX + j / (m_Num[m_currentTest][1] * m_Num[m_currentTest][2]) * 0.25f;
				float Y = -0.35f + j / m_Num[m_currentTest][1] % m_Num[m_currentTest][2] * m_rectSizeY + j / m_Num[m_currentTest][1] / m_Num[m_currentTest][2] * 0.15f;

				// Deeper layers get lower sorting orders on the cube and its U and R faces, so
				// nearer layers draw over them.
				if (j / m_Num[m_currentTest][1] / m_Num[m_currentTest][2] > 0)
				{
					SpriteRenderer vec;
					vec = buttonTemp.GetComponent<SpriteRenderer>();
					vec.sortingOrder = vec.sortingOrder - j / m_Num[m_currentTest][1] / m_Num[m_currentTest][2] * 3;
					vec = buttonTemp.transform.Find("U").GetComponent<SpriteRenderer>();
					vec.sortingOrder = vec.sortingOrder - j / m_Num[m_currentTest][1] / m_Num[m_currentTest][2] * 3;
					vec = buttonTemp.transform.Find("R").GetComponent<SpriteRenderer>();
					vec.sortingOrder = vec.sortingOrder - j / m_Num[m_currentTest][1] / m_Num[m_currentTest][2] * 3;
				}

				buttonTemp.transform.position = new Vector3(X, Y, 0);
				// Cube 0 becomes the group root in m_rectR; the other cubes are its children,
				// named by index, the same scheme SetHezi uses and ToSetHezi's Find calls rely on.
				if (j == 0)
				{
					m_rectR.Add(buttonTemp);
					m_rectR[i].name = i.ToString();
					m_rectR[i].transform.SetParent(m_parent.transform);
				}
				else
				{
					buttonTemp.transform.SetParent(m_rectR[i].transform);
					buttonTemp.name = j.ToString();
				}
			}
		}

		//生成盒子
		SetHezi(m_Num[m_currentTest][0], m_Num[m_currentTest][1], m_Num[m_currentTest][2], m_Num[m_currentTest][3]);


		//创建数字键
		m_digitButton = Instantiate(m_digitButtonsPrefab);
		m_digitButton.transform.position = new Vector3(-3.25f, 4.5f, 0);
		m_digitButton.transform.SetParent(m_parent.transform);
		// Each button is swapped for its enter child, which is moved under m_parent before the
		// original is destroyed, so it is not destroyed along with it; all of them end up stacked
		// at (-2.25, 3.5).
		for (int i = 0; i < m_button.Count; i++)
		{
			buttonTemp = m_button[i];
			m_button[i] = m_button[i].transform.Find("enter").gameObject;
			m_button[i].SetActive(true);
			m_button[i].transform.position = new Vector3(-2.25f, 3.5f, 0);
			m_button[i].transform.SetParent(m_parent.transform);
			Destroy(buttonTemp);
		}
		
		m_currentTestIsCorrect = true;
		
		//刷新右上角的确认按钮（IOS需要）
		ChangeiOSConfirmButton(false);
		p_player.SetActive(false);
		// Children were placed at world coordinates while m_parent sat at the origin; moving it to
		// x = 16 and tweening it back to 0 slides the whole layout in.
		m_parent.transform.position = new Vector3(16.0f, 0, 0);
		if (m_currentLevel < 3)
			p_player.transform.position = new Vector3(-7.2f, -0.4f, 0.0f);
		else
			p_player.transform.position = new Vector3(-8.65f, 0.5999999f, 0.0f);
		iTween.MoveTo(m_parent, iTween.Hash("x", 0.0f, "easeType", "linear", "time", 1.0f, "oncomplete", "ContinueClick", "onCompleteTarget", this.gameObject));
	}

	//继续点击
	void ContinueClick() {
		// Called by iTween when the slide-in ends; from here MouseActions accepts input.
		m_duringAnimation = false;
	}

	/*============================================================================================================*/

	//重写鼠标点击事件
	protected override void MouseActions(GameObject sender, string eventString) {
		
		// All input, including redo, is ignored while an animation runs.
		if (m_duringAnimation) return;
		base.MouseActions(sender, eventString);
		if (p_blocked) return;

		if (sender == p_redo && eventString == "down") RedoCurrentTest();
		if (sender.transform.parent == p_statusBar.transform) return;
		// On tablets a press only highlights its object, release commits the highlighted object,
		// and sliding off it cancels the choice; the iOS confirm button is left out of this
		// handling.
		if (ResourceManager.Instance.isTablet)
		{
			if (sender != p_iOSConfirmButton)
			{
				//1.1按下
				if (eventString == "down")
				{
					if (m_clickObj) MouseExit(m_clickObj);
					m_clickObj = sender;
					MouseEnetr(sender);
				}
				//1.2划过
				if (eventString == "exit" && m_clickObj && sender == m_clickObj)
				{
					MouseExit(m_clickObj);
					m_clickObj = null;
				}
				//1.3抬起
				if (eventString == "up" && m_clickObj)
				{
					MouseDown(m_clickObj);
					m_clickObj = null;
				}
			}
		}
		else
		{
			// Without a tablet, hover highlights and a press commits at once.
			if (eventString == "enter") MouseEnetr(sender);

			if (eventString == "exit") MouseExit(sender);

			if (eventString == "down") MouseDown(sender);
		}
	}

	/**  @brief 按下鼠标
	 * @param sender
	 * @return void
	 */
	private void MouseDown(GameObject sender)
	{
		// Input stays locked for the rest of the test, until NewTest or ContinueClick clears the
		// flag.
		m_duringAnimation = true;

		// The sender's name must parse as an integer and is the chosen number of buttons; a name
		// above 9 has two digits, so the text is shrunk.
		int T = int.Parse(sender.name);

		m_digitButton.transform.Find("inputRect").Find("text").GetComponent<TextMesh>().text = sender.name;
		if (T > 9) m_digitButton.transform.Find("inputRect").Find("text").GetComponent<TextMesh>().characterSize = 0.04f;

		// The text is moved under m_parent before its panel is destroyed, so it survives and can
		// fly to the buttons.
		m_inputText = m_digitButton.transform.Find("inputRect").Find("text").gameObject;
		m_inputText.transform.SetParent(m_parent.transform);
		Destroy(m_digitButton);

		m_inputText.GetComponent<TextMesh>().color = Color.blue;
		// Only the first T buttons are kept; i-- makes up for the shift after each removal.
		// Example: with 10 buttons and T = 4, indexes 4 to 9 go.
		for (int i = 0; i < m_button.Count; i++)
		{
			if (i >= T)
			{
				Destroy(m_button[i]);
				m_button.Remove(m_button[i]);
				i--;
			}
		}

		//动画过程
		if (m_button.Count <= 0) {
			Destroy(m_inputText);
			MoveButtonToRectX();
		}
		else iTween.MoveTo(m_inputText, iTween.Hash("x", m_button[0].transform.position.x, "y", m_button[0].transform.position.y + 1, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveText", "onCompleteTarget", this.gameObject));
	}
	
	/**  @brief 浮动
	 * @param sender
	 * @return void
	 */
	private void MouseEnetr(GameObject sender)
	{
		// Shows the hover highlight; the sender must have a child named enter.
		sender.transform.Find("enter").gameObject.SetActive(true);
	}

	/**  @brief 鼠标退出
	 * @param sender
	 * @return void
	 */
	private void MouseExit(GameObject sender) 
	{
		// Hides the highlight that MouseEnetr showed.
		sender.transform.Find("enter").gameObject.SetActive(false);
	}

	/*=============================================================================================================*/

	//清除上一个Test
	protected override void NewTest() {
		// Destroying m_parent removes every object of the test, so the lists, which only hold
		// references, are cleared to match.
		Destroy(m_parent);
		m_button.Clear();
		m_rectR.Clear();
		m_rectD.Clear();
		m_error.Clear();
		m_moveRect.Clear();
		m_rectRText.Clear();
		m_duringAnimation = false;
		BuildSectionUI();
	}

	void RedoCurrentTest() {
		
		// The flag is cleared after the rebuild, because BuildSectionUI sets it to true.
		NewTest();
		
		// With the flag false, the next answer goes straight to the failure branch of
		// MoveButtonToRectX, so a redone test is reported as failed.
		m_currentTestIsCorrect = false;
	}
	
	
	void Finish() {
		// Hands control to the base class once the test has been judged and its feedback has
		// played.
		OnTestFinished();
	}
	
	/*===========================================================================================*/

	/**  @brief 按输入的数生成盒子并逐步显示
	 * @return IEnumerator
	 */
	IEnumerator ToSetHezi() {

		// Reads the three dimensions shown in the input text's slots 1, 2 and 3; each must parse
		// as an integer.
		int T1 = int.Parse(m_inputText.transform.Find("1").Find("text").GetComponent<TextMesh>().text);
		int T2 = int.Parse(m_inputText.transform.Find("2").Find("text").GetComponent<TextMesh>().text);
		int T3 = int.Parse(m_inputText.transform.Find("3").Find("text").GetComponent<TextMesh>().text);
		// SetHezi appends slot roots to m_rectD, and the code below treats m_rectD[0] as the root
		// of this shape.
		SetHezi(1, T1, T2, T3);
		m_hezi.SetActive(false);

		GameObject MoveText;
		List<GameObject> W = new List<GameObject>();
		List<GameObject> H = new List<GameObject>();
		List<GameObject> S = new List<GameObject>();

		// H takes one cube per row from the right-hand column, index (i + 1) × T1 - 1; with T1 = 1
		// that index is just i, and index 0 is the root itself. Example: T1 = 3 and T2 = 2 give
		// cubes 2 and 5.
		for (int i = 0; i < T2; i++)
		{
			if (T1 == 1)
			{
				if (i == 0) H.Add(m_rectD[0]);
				else H.Add(m_rectD[0].transform.Find(i.ToString()).gameObject);
			}
			else H.Add(m_rectD[0].transform.Find(((i + 1) * T1 - 1).ToString()).gameObject);
		}
		// W takes the bottom row of the front layer (cubes 0 to T1 - 1), S the top right cube of
		// every layer (the root only for a 1×1×1 shape), and every other cube is appended to
		// m_rectD for the final reveal.
		for (int i = 0; i < T1; i++)
		{
			if (i == 0)	W.Add(m_rectD[0]);
			else W.Add(m_rectD[0].transform.Find(i.ToString()).gameObject);
			for (int j = 0; j < T2; j++)
			{
				for (int k = 0; k < T3; k++)
				{
					// Finds follows SetHezi's layout: column i, row j and layer k map to j × T1 +
					// k × T1 × T2 + i. Example: T1 = 2 and T2 = 3 put column 1, row 2, layer 1 at
					// 4 + 6 + 1 = 11.
					int Finds = j * T1 + T1 * T2 * k + i;
					if (i == 0 && j == 0 && k == 0)
					{
						if (T1 == 1 && T2 == 1 && T3 == 1) S.Add(m_rectD[0]);
					}
					else
					{
						m_rectD.Add(m_rectD[0].transform.Find(Finds.ToString()).gameObject);
						if (i == T1 - 1 && j == T2 - 1) S.Add(m_rectD[0].transform.Find(Finds.ToString()).gameObject);
					}
				}
			}
		}
		for (int i = 0; i < m_rectD.Count; i++)
		{
			m_rectD[i].SetActive(false);
		}

		m_inputText.transform.Find("1").Find("text").GetComponent<TextMesh>().color = Color.blue;
		MoveText = Instantiate(m_inputText.transform.Find("1").Find("text").gameObject);
		// Each stage puts a copy of the active number beside the cubes it counts, joins them with
		// lines, reveals those cubes, then clears the copy and the lines; this first stage handles
		// the width along W.
		float X = W[0].transform.position.x + (W[W.Count - 1].transform.position.x - W[0].transform.position.x) / 2;
		MoveText.transform.position = new Vector3(X, W[0].transform.position.y - 1.2f);
		drawBundleLines(W, MoveText, 1);
		for (int i = 0; i < W.Count; i++)
		{
			W[i].SetActive(true);
		}
		yield return new WaitForSeconds(0.5f);
		Destroy(MoveText);
		
		VectorLine.Destroy(ListLines);
		ListLines.Clear();

		yield return new WaitForSeconds(0.25f);
		m_inputText.transform.Find("1").Find("text").GetComponent<TextMesh>().color = Color.gray;
		m_inputText.transform.Find("2").Find("text").GetComponent<TextMesh>().color = Color.blue;
		m_inputText.transform.Find("sign1").GetComponent<TextMesh>().color = Color.blue;
		MoveText = Instantiate(m_inputText.transform.Find("2").Find("text").gameObject);
		// X holds a y value here: the label is centred vertically on column H, 2 units to its
		// right.
		X = H[0].transform.position.y + (H[H.Count - 1].transform.position.y - H[0].transform.position.y) / 2;
		MoveText.transform.position = new Vector3(H[0].transform.position.x + 2, X);
		drawBundleLines(H, MoveText, 2);
		// Reveals children 1 to T1 × T2 - 1, the rest of the front layer, since layer 0's indexes
		// end at T1 × T2 - 1.
		for (int i = 1; i < W.Count * H.Count; i++)
			m_rectD[0].transform.Find(i.ToString()).gameObject.SetActive(true);

		yield return new WaitForSeconds(0.5f);
		Destroy(MoveText);
		
		VectorLine.Destroy(ListLines);
		ListLines.Clear();

		yield return new WaitForSeconds(0.25f);
		m_inputText.transform.Find("2").Find("text").GetComponent<TextMesh>().color = Color.gray;
		m_inputText.transform.Find("sign1").GetComponent<TextMesh>().color = Color.gray;
		m_inputText.transform.Find("3").Find("text").GetComponent<TextMesh>().color = Color.blue;
		m_inputText.transform.Find("sign2").GetComponent<TextMesh>().color = Color.blue;
		MoveText = Instantiate(m_inputText.transform.Find("3").Find("text").gameObject);
		// Third stage: the depth along S, after which every cube in m_rectD is visible.
		X = S[0].transform.position.y + (S[S.Count - 1].transform.position.y - S[0].transform.position.y) / 2;
		MoveText.transform.position = new Vector3(S[0].transform.position.x + 2, X);
		drawBundleLines(S, MoveText, 3);
		for (int i = 1; i < m_rectD.Count; i++)
			m_rectD[i].SetActive(true);

		yield return new WaitForSeconds(0.5f);
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		Destroy(MoveText);
		Destroy(m_inputText);
		// The box frame is shown again, and control joins the delivery chain.
		m_hezi.SetActive(true);
		
		MoveButtonToRectX();
	}

	/**  @brief 移动Button
	 * @param 
	 * @return IEnumerator
	 */
	IEnumerator MoveText() {

		// Update now draws lines from each button to the chosen number while the buttons spread
		// out.
		m_isDrawLine1 = true;
		// Centres the kept buttons on x = 0 with BuildSectionUI's 14/9 spacing. Example: 3 buttons
		// give PosX = 14/9 and targets of about -1.56, 0 and 1.56.
		float PosX = 14.0f / 9.0f * (m_button.Count - 1) / 2;
		for (int i = 0; i < m_button.Count; i++)
			iTween.MoveTo(m_button[i], iTween.Hash("x", -PosX + i * 14.0f / 9.0f, "easeType", "linear", "time", 0.5f));
		// Waits a little longer than the 0.5 s tweens, so the buttons have arrived before the
		// lines are removed.
		yield return new WaitForSeconds(0.55f);

		m_isDrawLine1 = false;
		Destroy(m_inputText);
		VectorLine.Destroy(ListLines);
		ListLines.Clear();

		for (int i = 0; i < m_button.Count; i++)
			iTween.MoveTo(m_button[i], iTween.Hash("y", 5.05f, "easeType", "linear", "time", 0.5f));
		yield return new WaitForSeconds(0.55f);

		MoveButtonToRectX();
	}

	/**  @brief 生成注射器
	 * @param 
	 * @return IEnumerator
	 */
	IEnumerator SetRect() {
		
		List<GameObject> tempRect = new List<GameObject>();
		m_text.GetComponent<TextMesh>().color = Color.blue;

		// Spawns as many cubes as m_text shows, ten per row at 0.8 spacing, hidden until the lines
		// from the number reach them.
		for (int i = 0; i < int.Parse(m_text.GetComponent<TextMesh>().text); i++)
		{
			tempRect.Add(Instantiate(m_rectPrefab));
			tempRect[i].transform.position = new Vector3(-7.0f + i % 10 * 0.8f, 1.5f - i / 10 * 0.9f, 0);
			tempRect[i].SetActive(false);
			// Each empty temp object starts just above the number and is tweened to its cube, so
			// the mode 4 lines in Update seem to grow out of the number.
			m_moveRect.Add(new GameObject("temp"));
			m_moveRect[i].transform.position = new Vector3(m_text.transform.position.x, m_text.transform.position.y + 0.5f, 0);
		}
		m_isDrawLine = true;
		for (int i = 0; i < m_moveRect.Count; i++)
		{
			iTween.MoveTo(m_moveRect[i], iTween.Hash("x", tempRect[i].transform.position.x, "y", tempRect[i].transform.position.y, "easeType", "linear", "time", 0.5f));
		}
		yield return new WaitForSeconds(0.5f);
		m_isDrawLine = false;
		for (int i = 0; i < m_moveRect.Count; i++)
		{
			Destroy(m_moveRect[i]);
			tempRect[i].SetActive(true);
		}
		m_moveRect.Clear();
		yield return new WaitForSeconds(0.25f);
		
		VectorLine.Destroy(ListLines);
		ListLines.Clear();

		Destroy(m_text);
		// Moves the spawned cubes into the box group by group, with the layout SetHezi gives its
		// ghost cubes; cube j of group i is tempRect[j + i × group size], so the count in m_text
		// must reach m_Num[0] × group size.
		for (int i = 0; i < m_Num[m_currentTest][0]; i++)
		{
			for (int j = 0; j < m_Num[m_currentTest][1] * m_Num[m_currentTest][2] * m_Num[m_currentTest][3]; j++)
			{
				float X = i * m_Num[m_currentTest][1] * m_rectSizeX + m_hezi.transform.Find("down").Find("L").position.x - m_hezi.transform.Find("down").Find("L").GetComponent<Renderer>().bounds.size.x
					+ m_rectSizeX / 2 + j % m_Num[m_currentTest][1] * m_rectSizeX + j / (m_Num[m_currentTest][1] * m_Num[m_currentTest][2]) * 0.25f;
				float Y = -4.15f + j / m_Num[m_currentTest][1] % m_Num[m_currentTest][2] * m_rectSizeY + j / m_Num[m_currentTest][1] / m_Num[m_currentTest][2] * 0.15f;
				iTween.MoveTo(tempRect[j + i * m_Num[m_currentTest][1] * m_Num[m_currentTest][2] * m_Num[m_currentTest][3]], iTween.Hash("x", X, "y", Y, "easeType", "linear", "time", 0.5f));
			}
		}
		yield return new WaitForSeconds(0.55f);

		// Once the cubes land, the box and its ghost cubes are shown and the temporary cubes are
		// destroyed.
		m_hezi.SetActive(true);
		for (int i = 0; i < m_rectD.Count; i++)
		{
			m_rectD[i].SetActive(true);
		}
		for (int i = 0; i < tempRect.Count; i++)
			Destroy(tempRect[i]);
		tempRect.Clear();
		MoveButtonToRectX();
	}


	/***************************************************************************************************************/

	/**  @brief 胶囊套进盒子中
	 * @param 
	 * @return void
	 */
	void MoveButtonToRectX() {

		// Delivers the next group while buttons remain and nothing has failed; the last button in
		// the list always makes the trip.
		if (m_button.Count > 0 && m_currentTestIsCorrect)
			iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_rectR[0].transform.position.x, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectY", "onCompleteTarget", this.gameObject));
		else
		{
			float X;

			if (!m_currentTestIsCorrect)
			{
				// Overflow failure: the group carried past the box is still m_rectR[0], because
				// RemoveButton keeps it when the flag is false.
				m_error.Add(m_rectR[0]);
				// The R and U faces are skipped because Error looks up R and U under every entry,
				// and only cubes have them.
				foreach (Transform child in m_rectR[0].transform)
				{
					if (child.gameObject.name != "R" && child.gameObject.name != "U")
						m_error.Add(child.gameObject);
				}
				UpdateStatusBarOnFailure();

			}
			else if (m_loop != m_rectD.Count)
			{
				for (int i = 0; i < m_rectD.Count; i++)
				{
					if (i >= m_loop)
					{
						m_error.Add(m_rectD[i]);
						foreach (Transform child in m_rectD[i].transform)
						{
							if (child.gameObject.name != "R" && child.gameObject.name != "U")
								m_error.Add(child.gameObject);
						}
					}
				}
				UpdateStatusBarOnFailure();
				m_currentTestIsCorrect = false;
			}
			else
			{
				// Success: the test count rises and the progress fraction is passed on; after the
				// third test it is 3 / 7 ≈ 0.43.
				m_currentTest++;
				X = (float)m_currentTest / m_maxTest;
				UpdateStatusBarOnSuccess(X);
			}
			// A MoveTo with only a time serves as a 1.5 s timer that ends in Finish; the error
			// path instead ends after Error's 2 s of blinking.
			if (m_error.Count > 0) StartCoroutine(Error());
			else iTween.MoveTo(this.gameObject, iTween.Hash("time", 1.5f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
		}
	}

	/**  @brief 错误判断
	 * @param 
	 * @return IEnumerator
	 */
	IEnumerator Error() {
		// Three blinks of 0.25 s white and 0.25 s red; the objects stay red afterward.
		for (int j = 0; j < 3; j++)
		{
			for (int i = 0; i < m_error.Count; i++)
			{
				m_error[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
				m_error[i].transform.Find("R").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
				m_error[i].transform.Find("U").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
			}
			yield return new WaitForSeconds(0.25f);
			for (int i = 0; i < m_error.Count; i++)
			{
				m_error[i].GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
				m_error[i].transform.Find("R").GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
				m_error[i].transform.Find("U").GetComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
			}
			yield return new WaitForSeconds(0.25f);
		}
		yield return new WaitForSeconds(0.5f);
		Finish();
	}

	/**  @brief 胶囊套进装胶囊的盒子
	 * @param 
	 * @return void
	 */
	void MoveButtonToRectY() {
		
		// The target height is the top of the group to pick up: 1.48 above its root plus (height -
		// 1) cube heights. The gap from the line to it becomes a local y scale as gap ÷ current
		// world height × current scale; a gap of 3 over a height of 2 at scale 1 gives 1.5.
		float PosY = m_button[m_button.Count - 1].transform.Find("line").position.y - (m_rectR[0].transform.position.y + 1.48f + (m_Num[m_currentTest][2] - 1) * m_rectSizeY);
		PosY = (PosY / m_button[m_button.Count - 1].transform.Find("line").GetComponent<Renderer>().bounds.size.y) * m_button[m_button.Count - 1].transform.Find("line").localScale.y;
		iTween.ScaleTo(m_button[m_button.Count - 1].transform.Find("line").gameObject, iTween.Hash("y", PosY, "easeType", "linear", "time", 0.5f));
		iTween.MoveTo(m_button[m_button.Count - 1].transform.Find("down").gameObject, iTween.Hash("y", m_rectR[0].transform.position.y + 1.48f + (m_Num[m_currentTest][2] - 1) * m_rectSizeY, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDX", "onCompleteTarget", this.gameObject));
	}

	/**  @brief 将胶囊序列移到相应的盒子
	 * @param 
	 * @return void
	 */
	void MoveButtonToRectDX() {

		// Parenting the group to the button makes it travel with the button's horizontal move.
		m_rectR[0].transform.SetParent(m_button[m_button.Count - 1].transform);

		// The group goes to slot m_loop; once every slot is filled, the group is marked wrong and
		// carried past the last slot by two cube widths plus one group width.
		if(m_loop < m_rectD.Count)
			iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_rectD[m_loop].transform.position.x, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", this.gameObject));
		else
		{
			m_currentTestIsCorrect = false;
			iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", m_rectD[m_rectD.Count - 1].transform.position.x + m_rectSizeX * 2 + m_Num[m_currentTest][1] * m_rectSizeX, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", this.gameObject));
		}
	}

	/**  @brief 将胶囊序列移到相应的盒子
	 * @param 
	 * @return void
	 */
	void MoveButtonToRectDY() {

		// The group is detached before it drops, so the button's later exit leaves it behind.
		m_rectR[0].transform.SetParent(m_parent.transform);
		if (m_loop < m_rectD.Count)
			iTween.MoveTo(m_rectR[0], iTween.Hash("y", m_rectD[m_loop].transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", this.gameObject));
		else
			iTween.MoveTo(m_rectR[0], iTween.Hash("y", m_rectD[m_rectD.Count - 1].transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", this.gameObject));
	}

	/**  @brief 移除串对象
	 * @param 
	 * @return void
	 */
	void RemoveButton() {
		if (m_currentTestIsCorrect)
		{
			// The delivered group stays in the scene under m_parent; only its list entry goes, and
			// the rest shift left by the 3-unit group spacing, so the next one waits where this
			// one was picked up.
			m_rectR.Remove(m_rectR[0]);
			for (int i = 0; i < m_rectR.Count; i++)
			{
				iTween.MoveBy(m_rectR[i], iTween.Hash("x", -3.0f, "easeType", "linear", "time", 0.5f));
			}
		}
		iTween.MoveTo(m_button[m_button.Count - 1], iTween.Hash("x", -10.0f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButton", "onCompleteTarget", this.gameObject));
	}

	/**  @brief 移动胶囊套
	 * @param 
	 * @return void
	 */
	void MoveButton()
	{
		// Each finished delivery advances the slot index and consumes the last button before
		// looping; with at most ten buttons against twelve groups, m_rectR[0] exists on every
		// pass.
		m_loop++;
		Destroy(m_button[m_button.Count - 1]);
		m_button.Remove(m_button[m_button.Count - 1]);
		MoveButtonToRectX();
	}


	/**  @brief 生产对应的盒子
	 * @param T
	 * @return void
	 */
	void SetHezi(int T, int T1, int T2, int T3) {

		// m_hezi is replaced on every call, placed at (-5.4, -4.1) and stretched to the requested
		// size below.
		m_hezi = Instantiate(m_heziPrefab);
		m_hezi.transform.SetParent(m_parent.transform);
		m_hezi.transform.position = new Vector3(-5.4f, -4.1f);

		GameObject templeHezi;
		float scaleX = 1.0f;
		float scaleY = 1.0f;
		templeHezi = m_hezi.transform.Find("down").gameObject;
		// Bottom piece: the middle M is scaled so L plus M spans T × T1 cube widths, then R is
		// moved to the end of M.
		scaleX = (m_rectSizeX * T * T1 - templeHezi.transform.Find("L").GetComponent<Renderer>().bounds.size.x) / templeHezi.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
		templeHezi.transform.Find("M").localScale = new Vector3(scaleX, 1, 1);
		templeHezi.transform.Find("R").position = new Vector3(templeHezi.transform.Find("M").position.x + templeHezi.transform.Find("M").GetComponent<Renderer>().bounds.size.x, templeHezi.transform.Find("R").transform.position.y, 0);
		// The back panel M is sized to T × T1 cubes wide and T2 cubes high; PosY holds the
		// prefab's M width minus the new width, so R moves right by the width gained, plus 0.034.
		scaleX = m_rectSizeX * T1 * T / m_hezi.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
		scaleY = m_rectSizeY * T2 / m_hezi.transform.Find("M").GetComponent<Renderer>().bounds.size.y;
		m_hezi.transform.Find("M").localScale = new Vector3(scaleX, scaleY, 1);
		float PosY = m_heziPrefab.transform.Find("M").GetComponent<Renderer>().bounds.size.x - m_hezi.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
		m_hezi.transform.Find("R").transform.position = new Vector3(m_hezi.transform.Find("R").position.x - PosY + 0.034f, m_hezi.transform.Find("R").position.y, 0);
		// Both side walls use one height factor, measured on R's middle, so each wall plus its U
		// cap reaches T2 cube heights; the caps are then moved to the top of their middles.
		scaleY = (m_rectSizeY * T2 - m_hezi.transform.Find("R").Find("U").GetComponent<Renderer>().bounds.size.y) / m_hezi.transform.Find("R").Find("M").GetComponent<Renderer>().bounds.size.y;
		m_hezi.transform.Find("L").Find("M").localScale = new Vector3(1, scaleY);
		m_hezi.transform.Find("L").Find("U").position = new Vector3(m_hezi.transform.Find("L").Find("U").position.x, m_hezi.transform.Find("L").Find("M").position.y + m_hezi.transform.Find("L").Find("M").GetComponent<Renderer>().bounds.size.y);
		m_hezi.transform.Find("R").Find("M").localScale = new Vector3(1, scaleY);
		m_hezi.transform.Find("R").Find("U").position = new Vector3(m_hezi.transform.Find("R").Find("U").position.x, m_hezi.transform.Find("R").Find("M").position.y + m_hezi.transform.Find("R").Find("M").GetComponent<Renderer>().bounds.size.y);

		templeHezi = null;
		// Adds one copy of the box per extra depth layer, offset by (0.24, 0.14) per layer; each
		// copy is cloned from the previous one, so the right wall's lowered sorting orders add up,
		// and layer i sits i below the front box.
		for (int i = 1; i < T3; i++)
		{
			if (templeHezi == false) templeHezi = Instantiate(m_hezi);
			else templeHezi = Instantiate(templeHezi);
			templeHezi.transform.SetParent(m_hezi.transform);
			templeHezi.transform.position = new Vector3(m_hezi.transform.position.x + i * 0.24f, m_hezi.transform.position.y + i * 0.14f);
			SpriteRenderer vec;
			vec = templeHezi.transform.Find("R").Find("U").Find("R").GetComponent<SpriteRenderer>();
			vec.sortingOrder = vec.sortingOrder - 1;
			vec = templeHezi.transform.Find("R").Find("U").GetComponent<SpriteRenderer>();
			vec.sortingOrder = vec.sortingOrder - 1;
			vec = templeHezi.transform.Find("R").Find("M").GetComponent<SpriteRenderer>();
			vec.sortingOrder = vec.sortingOrder - 1;
			vec = templeHezi.transform.Find("R").Find("D").GetComponent<SpriteRenderer>();
			vec.sortingOrder = vec.sortingOrder - 1;
		}
		// Ghost cubes mark the slots in translucent grey, with the index layout of BuildSectionUI;
		// orders drop by layer × 3 + 1, one more than movable cubes of the same layer, so
		// delivered cubes draw over them.
		for (int i = 0; i < T; i++)
		{
			for (int j = 0; j < T1 * T2 * T3; j++)
			{
				templeHezi = Instantiate(m_rectPrefab);
				templeHezi.GetComponent<SpriteRenderer>().color = new Color(0.75f, 0.75f, 0.75f, 0.75f);
				templeHezi.transform.Find("R").GetComponent<SpriteRenderer>().color = new Color(0.75f, 0.75f, 0.75f, 0.75f);
				templeHezi.transform.Find("U").GetComponent<SpriteRenderer>().color = new Color(0.75f, 0.75f, 0.75f, 0.75f);
				// x starts at the left edge of the bottom L piece plus half a cube, and each slot
				// is T1 cubes wide.
				float X = i * T1 * m_rectSizeX + m_hezi.transform.Find("down").Find("L").position.x - m_hezi.transform.Find("down").Find("L").GetComponent<Renderer>().bounds.size.x
					+ m_rectSizeX / 2 + j % T1 * m_rectSizeX + j / (T1 * T2) * 0.25f;
				float Y = -4.15f + j / T1 % T2 * m_rectSizeY + j / T1 / T2 * 0.15f;
				SpriteRenderer vec;
				vec = templeHezi.GetComponent<SpriteRenderer>();
				vec.sortingOrder = vec.sortingOrder - (j / T1 / T2 * 3 + 1);
				vec = templeHezi.transform.Find("U").GetComponent<SpriteRenderer>();
				vec.sortingOrder = vec.sortingOrder - (j / T1 / T2 * 3 + 1);
				vec = templeHezi.transform.Find("R").GetComponent<SpriteRenderer>();
				vec.sortingOrder = vec.sortingOrder - (j / T1 / T2 * 3 + 1);
				templeHezi.transform.position = new Vector3(X, Y, 0);
				// The root of slot i is stored in m_rectD, so m_rectD grows by T on each call.
				if (j == 0)
				{
					m_rectD.Add(templeHezi);
					m_rectR[i].name = i.ToString();
					m_rectD[i].transform.SetParent(m_parent.transform);
				}
				else
				{
					templeHezi.transform.SetParent(m_rectD[i].transform);
					templeHezi.name = j.ToString();
				}
			}
		}
	}
	//绘制线段
	private void drawBundleLines(List<GameObject> t1, GameObject t2, int T) {

		// Lines from the previous call are destroyed first, so each call leaves one line per
		// object in t1.
		VectorLine.Destroy(ListLines);
		ListLines.Clear();

		
		for (int i = 0; i < t1.Count; i++)
		{
			// T picks the start point: 1 starts 0.4 above the label, 2 and 3 start 0.4 to its
			// left, 4 starts 0.5 above, and any other value starts 0.5 below; modes 2 and 3 end on
			// offset points of each cube rather than at its position.
			if (T == 1)
			{
				linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y + 0.4f);
				linePoints[1] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y);
			}
			else if (T == 2)
			{
				linePoints[0] = new Vector2(t2.transform.position.x - 0.4f, t2.transform.position.y);
				linePoints[1] = new Vector2(t1[i].transform.position.x + t1[i].GetComponent<Renderer>().bounds.size.x / 2, t1[i].transform.position.y + t1[i].GetComponent<Renderer>().bounds.size.y / 2);
			}
			else if (T == 3)
			{
				linePoints[0] = new Vector2(t2.transform.position.x - 0.4f, t2.transform.position.y);
				linePoints[1] = new Vector2(t1[i].transform.Find("U").position.x + 0.415f, t1[i].transform.Find("U").position.y + 0.07f);
			}
			else if (T == 4)
			{
				linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y + 0.5f);
				linePoints[1] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y);
			}
			else 
			{
				linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y - 0.5f);
				linePoints[1] = new Vector2(t1[i].transform.position.x, t1[i].transform.position.y);
			}
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
			line.SetColor(Color.blue);
			line.Draw();
			ListLines.Add(line);
		}

		// The canvas is switched to world space with sorting order 100, so the lines are placed in
		// world coordinates and sort above sprites with lower orders.
		if (GameObject.Find("VectorCanvas"))
		{
			GameObject VectorCanvas = GameObject.Find("VectorCanvas");
			VectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			VectorCanvas.GetComponent<Canvas>().sortingOrder = 100;
		}
	}
}
