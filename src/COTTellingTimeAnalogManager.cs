/*
 * Runs an analog clock-reading exercise: the player clicks the clock's twelve collider boxes to
 * set first the hour hand and then the minute hand, matching a target time shown as digits or as a
 * text label. Start builds the common UI, loads prefabs, draws seven random targets and builds the
 * first scene. Every per-question object hangs under one root, rect, so destroying that root
 * clears a question. The first commit fixes the hour and spawns the minute hand. The second commit
 * locks input and checks the answer, then MoveTime overlays a correctly set copy of the hands,
 * marks wrong hands and reports through Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 public class COTTellingTimeAnalogManager : SectionManager
{
	//实例化对象
	GameObject Colliderboxs;
	/// <summary>
	/// Root object of the current question. The clock, hands, colliders and labels are parented
	/// under it, so NewTest can remove them all by destroying it.
	/// </summary>
	GameObject rect;
	GameObject Player;
	GameObject Time2;
	GameObject InputTime;
	GameObject hours;
	GameObject minutes;
	GameObject m_dot;
	GameObject m_hours;
	GameObject m_minutes;
	GameObject InputBoxD;
	GameObject InputBoxX;
	GameObject FButton;
	GameObject HButton;
	GameObject moveNumH;
	GameObject moveNumM;
	GameObject RLabel;
	GameObject m_iosClickObj;
	/// <summary>
	/// Digit objects built by ReplaceTheDigital. These lists are cleared but their objects are not
	/// destroyed there; the objects go away with rect because they are children of InputTime.
	/// </summary>
	List<GameObject> hourArray = new List<GameObject>();
	List<GameObject> minuteArray = new List<GameObject>();
	/// <summary>
	/// Index of the current question into hour, minute and m_lv. It only advances in Finish after a
	/// correct answer, so a wrong answer leaves the same target in place.
	/// </summary>
	int m_currentTest;
	/// <summary>
	/// Number of questions. It sizes the target arrays, and Finish divides by it to get progress.
	/// </summary>
	int m_maxTest = 7;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// Set on the second commit and cleared only in NewTest. While it is true, MouseActions ignores
	/// all input, including the redo button.
	/// </summary>
	bool m_duringAnimation;
	int m_currentLevel;
	//数字数组
	int[] hour;
	/// <summary>
	/// Target minutes per question, compared against clicksNum2, which is always a multiple of 5.
	/// </summary>
	int[] minute;
	//记录点击次数的变量
	int clicks;
	/// <summary>
	/// Minutes chosen on the second commit: (box number - 1) * 5, so box "7" gives 30.
	/// </summary>
	int clicksNum2;
	/// <summary>
	/// Hour chosen on the first commit: box number - 1, with 0 mapped to 12. Box "1" gives 12 and
	/// box "4" gives 3.
	/// </summary>
	int clicksNum1;
	//难度数组
	private int[] m_lv;//记录难度
	/// <summary>
	/// Selects the text suffix that CreateScene appends to the hour in label mode.
	/// </summary>
	private enum Pointer {
		clock,
		half,
		past,
		till
	}
	/// <summary>
	/// Set to clock in InitGameVariables, and the shown code never changes it, so label mode shows
	/// the plain " 点" suffix.
	/// </summary>
	Pointer pointer;
	//Prefab
	GameObject Time2Perfab;
	GameObject InputTimePrefab;
	GameObject hoursPrefab;
	GameObject minutesPrefab;
	GameObject ColliderboxsPrefab;
	/// <summary>
	/// Indexes 0–9 hold the digit children "0"–"9" of Num2, and index 10 holds its "f" child. Digit
	/// values can therefore be used directly as indexes.
	/// </summary>
	List<GameObject> NumPrefab = new List<GameObject>();
	GameObject m_BK;
	GameObject RLabelPrefab;

	// Use this for initialization
	void Start () {
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();

		// Test Number
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Pulls every prefab this section needs from p_assetBundle. It also applies the shared Chinese
    /// font and its material to the clock's twelve numeral meshes and to the label prefab, because
    /// a TextMesh needs both set to render.
    /// </summary>
    protected override void LoadAssetBundle() {
		//定义字体
		Font tempChineseFont = ResourceManager.Instance.defaultChineseFont;
		//实例化对象

		Time2Perfab = p_assetBundle.LoadAsset<GameObject>("time2");
		for (int i = 1; i <= 12; i++) {
			Time2Perfab.transform.Find (i.ToString ()).GetComponent<TextMesh> ().font = tempChineseFont;
			Time2Perfab.transform.Find (i.ToString ()).GetComponent<MeshRenderer> ().material = tempChineseFont.material;
		}

		InputTimePrefab = p_assetBundle.LoadAsset<GameObject> ("InputTime");
		hoursPrefab = p_assetBundle.LoadAsset<GameObject> ("hours");
		minutesPrefab = p_assetBundle.LoadAsset<GameObject> ("minutes");
		ColliderboxsPrefab = p_assetBundle.LoadAsset<GameObject> ("Colliderboxs");
		for (int i = 0; i < 10; i++) {
			NumPrefab.Add(p_assetBundle.LoadAsset<GameObject> ("Num2").transform.Find(i.ToString()).gameObject);
		}
		NumPrefab.Add(p_assetBundle.LoadAsset<GameObject> ("Num2").transform.Find("f").gameObject);

		m_BK = p_assetBundle.LoadAsset<GameObject> ("1_2bj");

		RLabelPrefab = p_assetBundle.LoadAsset<GameObject> ("Rlabel");
		RLabelPrefab.GetComponent<TextMesh> ().font = tempChineseFont;
		RLabelPrefab.GetComponent<MeshRenderer> ().material = tempChineseFont.material;

	}


    /// <summary>
    /// Draws the targets for all m_maxTest questions up front, so each question's target is fixed
    /// before any scene is built.
    /// </summary>
    protected override void InitGameVariables() {
		//定义当前关卡
		m_currentLevel = GameController.Instance.currentLevel;

		//切换为新的测试关卡
		m_currentTestIsCorrect = true;
		//数组长度
		hour= new int[ m_maxTest];
		minute = new int[m_maxTest];
		m_lv = new int[m_maxTest];
		pointer = Pointer.clock;
		//随机数赋值
		for (int i = 0; i < m_maxTest; i++)
		{ 
			// Random.Range with ints excludes the upper bound, so hours fall in 1..12.
			hour[i] =  Random.Range(1, 13);

			//生成难度数组
			if (this.m_currentLevel == 0)
			{
				m_lv[i] = 0;			
			}
			else if (this.m_currentLevel == 1)
			{
				m_lv[i] = 1;			
			}
			else
			{
				// Levels other than 0 and 1 mix the two display modes at random, 0 or 1 per
				// question.
				m_lv[i] = Random.Range(0, 2);
			}
			//与上一题相同则重新生成
			if (i > 0 && hour[i] == hour[i - 1] && minute[i] == minute[i - 1])
			{
				i--;
			}
		}

		//背景
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
	}
	//初始化模块
    protected override void BuildSectionUI() {


		
			// The tablet confirm button starts hidden and only appears once a box has been
			// previewed in MouseActions.
			ChangeiOSConfirmButton(false);
		//创建预制体
		CreateScene ();
		//移动小虫子
		p_player.transform.position = new Vector3(-9, -4, 0);



	}
	//鼠标事件
    protected override void MouseActions(GameObject sender, string eventString) {
		// Input is dropped while the answer animation runs, before even the base class sees it.
		if (this.m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender, eventString);

		if (p_blocked)
			return;

		if (sender == p_redo && eventString == "down")
			RedoCurrentTest();

		// Status bar children are not clock boxes. Returning here keeps int.Parse below from being
		// run on their names.
		if (sender.transform.parent == p_statusBar.transform)
			return;

		if (p_blocked) {
			return;
		}

		// On tablets a touch only previews a box and remembers it; the separate confirm button
		// commits it. On desktop, hovering previews and a click commits directly.
		if (ResourceManager.Instance.isTablet)
		{
			if (sender != p_iOSConfirmButton)
			{
				if (eventString == "enter" || eventString == "down")
				{
					// Collider box names must parse as integers, otherwise int.Parse throws.
					int j = int.Parse(sender.name);
					if (clicks == 0)
					{
						//时针跟随鼠标
						hours.transform.eulerAngles = new Vector3(0.0f, 0.0f, -(j - 1) * 30);
					}
					else
					{
						// Minute preview. The hour hand also advances 2.5 degrees per 5-minute
						// step (30 degrees over 12 steps), so with hour 3 and box "7" it sits at
						// -90 - 15 = -105, halfway to 4.
						minutes.transform.eulerAngles = new Vector3(0.0f, 0.0f, -(j - 1) * 30);
						hours.transform.eulerAngles = new Vector3(0.0f, 0.0f, -clicksNum1 * 30 - (j - 1) * 2.5f);
					}
					m_iosClickObj = sender;
					ChangeiOSConfirmButton(true);
				}
			}
			// Commits only if a box was previewed since the last confirm. Clearing m_iosClickObj
			// afterwards stops a second confirm from committing twice.
			if (sender == p_iOSConfirmButton && eventString == "down" && m_iosClickObj)
			{
				MouseDown(m_iosClickObj);
				ChangeiOSConfirmButton(false);
				m_iosClickObj = null;
			}
		}
		else
		{
			// The name is parsed before the event type is checked, so every desktop sender
			// reaching here, including "exit" events, needs an integer name.
			int i = int.Parse(sender.name);
			if (eventString == "enter")
			{
				if (clicks == 0)
				{
					//时针跟随鼠标
					hours.transform.eulerAngles = new Vector3(0.0f, 0.0f, -(i - 1) * 30);
				}
				else
				{
					minutes.transform.eulerAngles = new Vector3(0.0f, 0.0f, -(i - 1) * 30);
					hours.transform.eulerAngles = new Vector3(0.0f, 0.0f, -clicksNum1 * 30 - (i - 1) * 2.5f);
				}

			}
			if (eventString == "exit")
			{
				return;
			}
			if (eventString == "down")
			{
				MouseDown(sender);
			}
		}
	}
    /// <summary>
    /// Rebuilds the scene for m_currentTest, which is unchanged here. Destroying rect first removes
    /// the old clock and labels so they do not stack up.
    /// </summary>
    protected override void NewTest() {
		//删除预制体
		if (rect)
		{
			Destroy(rect);
		}
		m_duringAnimation = false;

		//重启测试
		BuildSectionUI();
	}
	private void RedoCurrentTest()
	{
		// MouseDown sets this flag again on the next second commit.
		m_currentTestIsCorrect = false;
		NewTest();
	}
    /// <summary>
    /// Reports the question's result. Only a correct answer advances m_currentTest; the progress
    /// ratio after the third correct answer, for example, is 3/7 ≈ 0.43.
    /// </summary>
    private void Finish() {
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			//计算进度
			float progressRatio = (float)m_currentTest / (float)m_maxTest;

			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progressRatio);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Counts commits per question; clicks is reset to 0 by CreateScene. The first commit fixes the
	/// hour and creates the minute hand, and the second locks input and grades the answer.
	/// </summary>
	private void MouseDown(GameObject sender)
	{
		int i = int.Parse(sender.name);
		clicks++;
		if (this.clicks == 1)
		{
			this.clicksNum1 = i - 1;
			//0=12
			if (clicksNum1 == 0)
			{
				// Box "1" is the 12 o'clock position, and i - 1 gives 0 there, so it is mapped to
				// 12 to match the 1..12 targets.
				this.clicksNum1 = 12;
			}
			//生成分针
			this.minutes = GameObject.Instantiate(this.minutesPrefab);
			this.minutes.transform.position = this.Time2.transform.position;
			this.minutes.transform.SetParent(rect.transform);
			this.minutes.transform.eulerAngles = new Vector3(0.0f, 0.0f, -(i - 1) * 30);
		}
		if (this.clicks == 2)
		{
			this.m_duringAnimation = true;
			this.clicksNum2 = (i - 1) * 5;
			// Removing the boxes ends input for this question, so no third commit can occur.
			Destroy(Colliderboxs);

			if (this.clicksNum1 == this.hour[m_currentTest] && this.clicksNum2 == this.minute[m_currentTest])
			{
				m_currentTestIsCorrect = true;
			}
			else
			{
				m_currentTestIsCorrect = false;
			}
			// Both chosen values go on to the animation, which compares them with the target again
			// to decide which hands to mark.
			this.SetTime(this.clicksNum1, this.clicksNum2);
		}
	}
	/// <summary>
	/// Builds one question's scene under a fresh rect. The hour hand starts at 0 degrees (12), and
	/// the collider boxes are placed at the clock centre.
	/// </summary>
	private void CreateScene()
	{
		this.clicks = 0;
		rect = new GameObject("rect");

		this.Time2 = GameObject.Instantiate(this.Time2Perfab);
		this.Time2.transform.position = new Vector3(-2.9999998f, 1.65f, 0f);
		this.Time2.transform.SetParent(rect.transform);

		//时针
		this.hours = GameObject.Instantiate(this.hoursPrefab);
		this.hours.transform.position = this.Time2.transform.position;
		this.hours.transform.SetParent(rect.transform);
		this.hours.transform.eulerAngles = new Vector3(0.0f, 0.0f, 0f);

		//12个碰撞框
		this.Colliderboxs = GameObject.Instantiate(this.ColliderboxsPrefab);
		// Colliderboxs is parented to Time2, which is under rect, so it is removed with rect even
		// if MouseDown never destroyed it.
		this.Colliderboxs.transform.SetParent(Time2.transform);
		this.Colliderboxs.transform.localPosition = Vector3.zero;

		//输入框
		if (m_lv[m_currentTest] == 0)
		{
			this.InputTime = GameObject.Instantiate(this.InputTimePrefab);
			this.InputTime.transform.position = new Vector3(4.3f, 3.75f, 0f);
			// Digit mode hides the placeholder children of the two input boxes, so only the digits
			// added by ReplaceTheDigital show.
			this.InputTime.transform.Find("FRect").Find("FRect1").gameObject.SetActive(false);
			this.InputTime.transform.Find("FRect").Find("FRect2").gameObject.SetActive(false);
			this.InputTime.transform.Find("FRect").Find("FRect3").gameObject.SetActive(false);

			this.InputTime.transform.Find("Rect").gameObject.SetActive(false);
			this.InputTime.transform.Find("HRect").gameObject.SetActive(true);
			this.InputTime.transform.Find("HRect").Find("HRect1").gameObject.SetActive(false);
			this.InputTime.transform.Find("HRect").Find("HRect2").gameObject.SetActive(false);

			this.InputTime.transform.SetParent(rect.transform);
			this.ReplaceTheDigital();
		}
		//提示框
		else
		{   
			//"时"
			this.RLabel = GameObject.Instantiate(RLabelPrefab);
			this.RLabel.GetComponent<MeshRenderer>().enabled = true;
			this.RLabel.transform.Find("H").gameObject.SetActive(false);
			this.RLabel.transform.Find("M").gameObject.SetActive(false);

			this.RLabel.transform.position = new Vector3(4.3f, 3.5f, 0f);
			this.RLabel.transform.SetParent(rect.transform);
			this.RLabel.GetComponent<TextMesh>().color = new Color32(123, 216, 236, 255);
			//"点四十五"
			if (pointer == Pointer .till) {
				this.RLabel.GetComponent<TextMesh> ().text = " 点四十五";
			}
			//"点三十"
			if (pointer == Pointer .past) {
				this.RLabel.GetComponent<TextMesh> ().text = " 点三十";
			}
			//"点"
			if (pointer == Pointer .clock) {
				this.RLabel.GetComponent<TextMesh> ().text = " 点";
			}
			//"点半"
			if (pointer == Pointer .half) {
				this.RLabel.GetComponent<TextMesh> ().text = " 点半";
			}

			//几点 
			this.moveNumH = GameObject.Instantiate(this.RLabelPrefab);
			this.moveNumH.GetComponent<MeshRenderer>().enabled = true;
			this.moveNumH.transform.Find("H").gameObject.SetActive(false);
			this.moveNumH.transform.Find("M").gameObject.SetActive(false);

			this.moveNumH.transform.SetParent(rect.transform);
			this.moveNumH.GetComponent<TextMesh>().color = new Color32(123, 216, 236, 255);
			this.moveNumH.GetComponent<TextMesh>().text = hour[m_currentTest].ToString();
			//"点"
			if (pointer == Pointer .clock) {
				//移动"几点"所在的位置
				RLabel.transform.position = new Vector3 (4.7000003f, 3.5f, 0f);
				//移动数字所在的位置
				moveNumH.transform.position = new Vector3(RLabel.transform.position.x - .8f,RLabel.transform.position.y,0f);
			}   else {
				//移动"几点"所在的位置
				RLabel.transform.position = new Vector3 (5.1000004f, 3.5f, 0f);
				//移动数字所在的位置
				moveNumH.transform.position = new Vector3(RLabel.transform.position.x - 1.5f,RLabel.transform.position.y,0f);
			}
		}
	}
	//刷新数字
	private void ReplaceTheDigital()
	{
		// Writes the target time as digits into FRect (hour) and HRect (minute), using NumPrefab
		// indexes equal to digit values.
		this.hourArray.Clear();
		this.minuteArray.Clear();
		//小时
		GameObject gameObject;
		// A one-digit hour takes only the right slot at local x 0.6. Hour 11 uses NumPrefab[1] at
		// -0.35 and again NumPrefab[1] at 0.6.
		if (hour[m_currentTest] < 10)
		{
			gameObject = GameObject.Instantiate(this.NumPrefab[hour[m_currentTest]]);
			gameObject.transform.SetParent(this.InputTime.transform.Find("FRect"));
			gameObject.transform.localPosition = new Vector3(0.6f, 0f, 0f);
			SpriteRenderer spriteRenderer = gameObject.transform.Find("t").GetComponent<SpriteRenderer>();
			// Each digit's "t" sprite is pushed one sorting step back.
			spriteRenderer.sortingOrder--;
			this.hourArray.Add(gameObject);
		}
		else
		{
			gameObject = GameObject.Instantiate(this.NumPrefab[hour[m_currentTest] / 10]);
			gameObject.transform.SetParent(this.InputTime.transform.Find("FRect"));
			gameObject.transform.localPosition = new Vector3(-0.35f, 0f, 0f);
			SpriteRenderer tmpSpriteRender = gameObject.transform.Find("t").GetComponent<SpriteRenderer>();
			tmpSpriteRender.sortingOrder--;
			this.hourArray.Add(gameObject);
			gameObject = GameObject.Instantiate(this.NumPrefab[hour[m_currentTest] % 10]);
			gameObject.transform.SetParent(this.InputTime.transform.Find("FRect"));
			gameObject.transform.localPosition = new Vector3(0.6f, 0f, 0f);
			SpriteRenderer spriteRenderer2 = gameObject.transform.Find("t").GetComponent<SpriteRenderer>();
			spriteRenderer2.sortingOrder--;
			this.hourArray.Add(gameObject);
		}
		//分钟
		if (minute[m_currentTest] < 10)
		{
			//'0'
			gameObject = GameObject.Instantiate(this.NumPrefab[0]);
			gameObject.transform.SetParent(this.InputTime.transform.Find("HRect"));
			gameObject.transform.localPosition = new Vector3(-0.6f, 0f, 0f);
			SpriteRenderer spriteRenderer3 = gameObject.transform.Find("t").GetComponent<SpriteRenderer>();
			spriteRenderer3.sortingOrder--;
			this.minuteArray.Add(gameObject);

			gameObject = GameObject.Instantiate(this.NumPrefab[minute[m_currentTest]]);
			gameObject.transform.SetParent(this.InputTime.transform.Find("HRect"));
			gameObject.transform.localPosition = new Vector3(0.45f, 0f, 0f);
			SpriteRenderer spriteRenderer4 = gameObject.transform.Find("t").GetComponent<SpriteRenderer>();
			spriteRenderer4.sortingOrder--;
			this.minuteArray.Add(gameObject);
		}
		else
		{
			gameObject = GameObject.Instantiate(this.NumPrefab[minute[m_currentTest] / 10]);
			gameObject.transform.SetParent(this.InputTime.transform.Find("HRect"));
			gameObject.transform.localPosition = new Vector3(-0.6f, 0f, 0f);
			SpriteRenderer spriteRenderer5 = gameObject.transform.Find("t").GetComponent<SpriteRenderer>();
			spriteRenderer5.sortingOrder--;
			this.minuteArray.Add(gameObject);

			gameObject = GameObject.Instantiate(this.NumPrefab[minute[m_currentTest] % 10]);
			gameObject.transform.SetParent(this.InputTime.transform.Find("HRect"));
			gameObject.transform.localPosition = new Vector3(0.45f, 0f, 0f);
			SpriteRenderer spriteRenderer6 = gameObject.transform.Find("t").GetComponent<SpriteRenderer>();
			spriteRenderer6.sortingOrder--;
			this.minuteArray.Add(gameObject);
		}
	}
	//刷新数字
	private void ReplaceTheDigital(Vector3 tepH, Vector3 tepM)
	{
		// Variant that places half-scale digits in world space around the two given points, with
		// NumPrefab[10] inserted as a separator 0.6 left of tepM.
		this.hourArray.Clear();
		this.minuteArray.Clear();
		//小时
		GameObject gameObject;
		if (hour[m_currentTest]  < 10)
		{
			gameObject = GameObject.Instantiate(this.NumPrefab[hour[m_currentTest]]);
			gameObject.transform.SetParent(this.InputTime.transform.Find("FRect"));
			gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
			gameObject.transform.position = new Vector3(tepH.x, tepH.y, 0f);
			SpriteRenderer spriteRenderer = gameObject.transform.Find("t").GetComponent<SpriteRenderer>();
			spriteRenderer.sortingOrder--;
			this.hourArray.Add(gameObject);
		}
		else
		{
			gameObject = GameObject.Instantiate(this.NumPrefab[hour[m_currentTest] / 10]);
			gameObject.transform.SetParent(this.InputTime.transform.Find("FRect"));
			gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
			// Two hour digits straddle tepH at ±0.25. A single digit sits on tepH itself.
			gameObject.transform.position = new Vector3(tepH.x - 0.25f, tepH.y, 0f);
			SpriteRenderer tmpSpriteRender = gameObject.transform.Find("t").GetComponent<SpriteRenderer>();
			tmpSpriteRender.sortingOrder--;
			this.hourArray.Add(gameObject);
			gameObject = GameObject.Instantiate(this.NumPrefab[hour[m_currentTest] % 10]);
			gameObject.transform.SetParent(this.InputTime.transform.Find("FRect"));
			gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
			gameObject.transform.position = new Vector3(tepH.x + 0.25f, tepH.y, 0f);
			SpriteRenderer spriteRenderer2 = gameObject.transform.Find("t").GetComponent<SpriteRenderer>();
			spriteRenderer2.sortingOrder--;
			this.hourArray.Add(gameObject);
		}
		//":"
		gameObject = GameObject.Instantiate(this.NumPrefab[10]);
		gameObject.transform.SetParent(this.InputTime.transform.Find("HRect"));
		gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		gameObject.transform.position = new Vector3(tepM.x - 0.6f, tepM.y, 0f);
		SpriteRenderer theDot = gameObject.transform.Find("t").GetComponent<SpriteRenderer>();
		theDot.sortingOrder--;
		this.minuteArray.Add(gameObject);
		//分钟
		if (minute[m_currentTest] < 10)
		{
			//'0'
			gameObject = GameObject.Instantiate(this.NumPrefab[0]);
			gameObject.transform.SetParent(this.InputTime.transform.Find("HRect"));
			gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
			gameObject.transform.position = new Vector3(tepM.x - 0.2f, tepM.y, 0f);
			SpriteRenderer spriteRendererMin1 = gameObject.transform.Find("t").GetComponent<SpriteRenderer>();
			spriteRendererMin1.sortingOrder--;
			this.minuteArray.Add(gameObject);

			gameObject = GameObject.Instantiate(this.NumPrefab[minute[m_currentTest]]);
			gameObject.transform.SetParent(this.InputTime.transform.Find("HRect"));
			gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
			gameObject.transform.position = new Vector3(tepM.x + 0.3f, tepM.y, 0f);
			SpriteRenderer spriteRendererMin2 = gameObject.transform.Find("t").GetComponent<SpriteRenderer>();
			spriteRendererMin2.sortingOrder--;
			this.minuteArray.Add(gameObject);
		}
		else
		{
			gameObject = GameObject.Instantiate(this.NumPrefab[minute[m_currentTest] / 10]);
			gameObject.transform.SetParent(this.InputTime.transform.Find("HRect"));
			gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
			gameObject.transform.position = new Vector3(tepM.x - 0.2f, tepM.y, 0f);
			SpriteRenderer spriteRendererMin3 = gameObject.transform.Find("t").GetComponent<SpriteRenderer>();
			spriteRendererMin3.sortingOrder--;
			this.minuteArray.Add(gameObject);

			gameObject = GameObject.Instantiate(this.NumPrefab[minute[m_currentTest] % 10]);
			gameObject.transform.SetParent(this.InputTime.transform.Find("HRect"));
			gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
			gameObject.transform.position = new Vector3(tepM.x + 0.3f, tepM.y, 0f);
			SpriteRenderer spriteRendererMin4 = gameObject.transform.Find("t").GetComponent<SpriteRenderer>();
			spriteRendererMin4.sortingOrder--;
			this.minuteArray.Add(gameObject);
		}
	}
	//指针转动
	private void SetTime(int H, int M)
	{

		// Builds the correct answer as clones of the player's hands and dot at (4.3, 1). The
		// clones are made before MoveTime tints any hand red, so they keep the original colour.
		this.m_hours = GameObject.Instantiate(this.hours);
		this.m_hours.transform.SetParent(rect.transform);
		this.m_hours.transform.position = new Vector3(4.3f, 1f);
		// Hour angle is 360 - hour*30 - minute*0.5, so 3:30 gives 360 - 90 - 15 = 255 degrees, the
		// same direction as -105.
		this.m_hours.transform.eulerAngles = new Vector3(0f, 0f, 360f - this.hour[m_currentTest] * 30 - this.minute[m_currentTest] * 0.5f);
		this.m_minutes = GameObject.Instantiate(this.minutes);
		this.m_minutes.transform.SetParent(rect.transform);
		this.m_minutes.transform.position = new Vector3(4.3f, 1f);
		// Minute angle is 360 - minute*6, so 30 minutes gives 180, pointing down.
		this.m_minutes.transform.eulerAngles = new Vector3(0f, 0f, 360f - this.minute[m_currentTest] * 6.0f);
		this.m_dot = GameObject.Instantiate(this.Time2.transform.Find("dot").gameObject);
		this.m_dot.transform.SetParent(rect.transform);
		this.m_dot.transform.position = new Vector3(4.3f, 1f);
		StartCoroutine(MoveTime(H, M));
	}
	/// <summary>
	/// Plays the grading sequence. The correct hands slide over the player's clock, wrong hands are
	/// tinted and dropped, and Finish runs once at the end.
	/// </summary>
	IEnumerator MoveTime(int H, int M)
	{
		yield return new WaitForSeconds(0.5f);
		//指针动画
		iTween.MoveTo(this.m_hours, iTween.Hash(new object[]
			{
				"x",
				this.hours.transform.position.x,
				"y",
				this.hours.transform.position.y,
				"easeType",
				"linear",
				"time",
				1f
			}));
		iTween.MoveTo(this.m_minutes, iTween.Hash(new object[]
			{
				"x",
				this.minutes.transform.position.x,
				"y",
				this.minutes.transform.position.y,
				"easeType",
				"linear",
				"time",
				1f
			}));

		iTween.MoveTo(this.m_dot, iTween.Hash(new object[]
			{
				"x",
				this.minutes.transform.position.x,
				"y",
				this.minutes.transform.position.y,
				"easeType",
				"linear",
				"time",
				1f
			}));

		//输入框的数字 
		yield return new WaitForSeconds(1.1f);
		//输入错误，标出错误的指针
		if (H != this.hour[m_currentTest] || M != this.minute[m_currentTest])
		{
			m_currentTestIsCorrect = false;
			//提示哪些不对
			if (H != this.hour[m_currentTest])
			{
				// Colours the "enter" child of each wrong hand, so a correct hand keeps its colour
				// even when the other one is wrong.
				this.hours.transform.Find("enter").GetComponent<SpriteRenderer>().color = Color.red;
			}
			if (M != this.minute[m_currentTest])
			{
				this.minutes.transform.Find("enter").GetComponent<SpriteRenderer>().color = Color.red;
			}
			yield return new WaitForSeconds(0.5f);

			//小虫子提示
			this.p_beaconMiddle.transform.position = new Vector3(this.hours.transform.position.x - 0.5f, 0, 0);

			if (H != this.hour[m_currentTest])
			{
				// Each wrong hand falls to y -5.2 and turns to -90 degrees over 1 second.
				iTween.MoveTo(this.hours, iTween.Hash(new object[]
					{
						"y",
						-5.2f,
						"easeType",
						"linear",
						"time",
						1
					}));
				iTween.RotateTo(this.hours, iTween.Hash(new object[]
					{
						"z",
						-90f,
						"easeType",
						"linear",
						"time",
						1
					}));
			}
			if (M != this.minute[m_currentTest])
			{
				iTween.MoveTo(this.minutes, iTween.Hash(new object[]
					{
						"y",
						-5.2f,
						"easeType",
						"linear",
						"time",
						1
					}));
				iTween.RotateTo(this.minutes, iTween.Hash(new object[]
					{
						"z",
						-90f,
						"easeType",
						"linear",
						"time",
						1
					}));
			}
		}
		//绘制对则显示正确，调用下一题
		if (m_currentTestIsCorrect)
		{
			Finish();
		}
		else
		{
			// A wrong answer waits 1 second before reporting, which gives the falling hands time
			// to finish. A correct answer reports at once.
			yield return new WaitForSeconds(1.0f);
			Finish();
		}
	}


}
