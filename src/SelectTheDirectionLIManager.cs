/*
 * Runs a compass-direction exercise of seven randomly generated questions, each naming east or
 * west, a turn of some degrees toward north or south, and on the higher level a distance in 100 m
 * steps. Start loads and re-fonts the prefabs, generates every question up front, then builds the
 * first question's scene. Hovering an angle marker rotates the player's input line, and on the
 * higher level Update stretches it with the mouse. A click runs the judge coroutine, which
 * animates the correct answer, compares the two line tips and reports to the status bar.
 * m_duringAnimation blocks input until NewTest rebuilds the scene under a fresh m_parent.
 */
using UnityEngine;
using System.Collections;

public class SelectTheDirectionLIManager : SectionManager {

	//Global variables here:
	private GameObject m_parent;
	/// <summary>
	/// Copy of a tip label that judge flies onto the compass, reused for each step and destroyed
	/// after it.
	/// </summary>
	private GameObject m_moveObj;
	/// <summary>
	/// Child of m_parent, so each NewTest destroys it, and MouseEnter recreates it on the next
	/// hover because a destroyed Unity object tests false.
	/// </summary>
	private GameObject m_inputLine;
	private GameObject m_tips;
	/// <summary>
	/// Created once and not parented to m_parent, so it survives every NewTest.
	/// </summary>
	private GameObject m_kuang;
	/// <summary>
	/// On tablets, the item previewed by a tap but not yet confirmed.
	/// </summary>
	private GameObject m_iosClickObj;
	private int m_maxTest = 7; //This value has to be the the num of dim0 of m_direction;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set by MouseDown and cleared only by NewTest, so all input is ignored while a judgement
	/// plays.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel; //save the level : 0 for lv1, 1 for lv2;
	/// <summary>
	/// Per-question arrays indexed by m_currentTest: segment count 1 to 6, direction codes (east 0
	/// or west 2, then south 1 or north 3), and angle 5 to 85 in steps of 5.
	/// </summary>
	private int[] m_Num;
	private int[][] m_direction;
	private int[] m_angle;
	/// <summary>
	/// True while an angle marker is hovered; gates the line stretching in Update.
	/// </summary>
	private bool m_isEnder;
	//Loaded elements here:
	private GameObject m_BK;
	private GameObject m_BK_1;
	private GameObject m_tipsPrefab, m_tips2Prefab;
	private GameObject m_KuangPrefab, m_linePrefab;


	/// <summary>
	/// Order matters: InitGameVariables reads m_BK from LoadAssetBundle, and BuildSectionUI needs
	/// the question arrays and m_currentLevel.
	/// </summary>
	void Start () {
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}
		
	void Update () {
		// Only on the higher level, while hovering and not blocked, does the input line's length
		// follow the mouse.
		if (m_isEnder && m_currentLevel > 0 && m_inputLine && !p_blocked)
		{
			Vector3 T = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,10));
			// Each segment is 0.53 units long, so a distance of 1.2 gives 2.26, truncated to 2,
			// then 3 segments after the increment.
			int temp = (int)(Vector3.Distance(T,m_inputLine.transform.position)/0.53f);

			temp++;

			// The distance is never negative, so temp is at least 1; the cap keeps it within the
			// six segment children.
			if (temp > 6)
				temp = 6;

			for (int i = 1; i <= 6; i++)
			{
				if (i <= temp)
					m_inputLine.transform.Find(i.ToString()).gameObject.SetActive(true);
				else
					m_inputLine.transform.Find(i.ToString()).gameObject.SetActive(false);
			}

			// The dot marks the tip of the last visible segment; judge later compares this
			// position.
			m_inputLine.transform.Find("dot").position = m_inputLine.transform.Find(temp.ToString()).Find("enter").position;
		}
	}

	//Creates the game elements out of pre-loaded assets
	protected override void LoadAssetBundle(){
		// Fonts are set on the prefabs themselves, so every instance made later inherits them.
		Font T = ResourceManager.Instance.defaultChineseFont;
		//BK
		m_BK = p_assetBundle.LoadAsset<GameObject> ("Section_BG_0");
		m_BK_1 = p_assetBundle.LoadAsset<GameObject> ("Section_BG_1");
		//Tips
		m_tipsPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_tips1");
		m_KuangPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_kuang");
		for (int i = 1; i <= 4; i ++)
			SetFont(m_tipsPrefab.transform.Find (i.ToString ()),T);
		SetFont (m_KuangPrefab.transform.Find ("text"), T);
		SetFont (m_KuangPrefab.transform.Find ("text1"), T);
		SetFont (m_KuangPrefab.transform.Find ("DB").Find("text"), T);
		SetFont (m_KuangPrefab.transform.Find ("DN").Find("text"), T);
		SetFont (m_KuangPrefab.transform.Find ("XB").Find("text"), T);
		SetFont (m_KuangPrefab.transform.Find ("XN").Find("text"), T);
		m_linePrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_line");
		m_tips2Prefab = p_assetBundle.LoadAsset<GameObject> ("Section3_tips2");
		for (int i = 1; i <= 5; i ++)
			SetFont(m_tips2Prefab.transform.Find (i.ToString ()),T);
	}

	private void SetFont(Transform obj,Font font)
	{
		// The renderer's material must match the font, or the text draws with the wrong glyph
		// texture.
		obj.GetComponent<TextMesh> ().font = font;
		obj.GetComponent<MeshRenderer> ().material = font.material;
	}

	//Starts this exercise's variables (if any) with the correct initial value
	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest];
		m_direction = new int[m_maxTest][];
		m_angle = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i ++)
		{
			// Random.Range with ints excludes the upper bound, so this yields 1 to 6.
			m_Num[i] = Random.Range(1,7);
			m_direction[i] = new int[2];
			// Integer division snaps to multiples of 5: 5..89 becomes 1..17, then 5..85.
			m_angle[i] = (Random.Range(5,90) / 5) * 5;
			if (Random.Range(0,10) < 5)
				m_direction[i][0] = 0;
			else
				m_direction[i][0] = 2;
			if (Random.Range(0,10) < 5)
				m_direction[i][1] = 1;
			else
				m_direction[i][1] = 3;
		}
		// Swaps the scene background sprite and adds the second backdrop once, outside m_parent,
		// so neither is cleared between tests.
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite;
		GameObject T = GameObject.Instantiate (m_BK_1);
		T.transform.position = new Vector3 (0, 5.6f,0);
	}

	//Creates the game objects and computes any variables as needed by each new test
	protected override void BuildSectionUI(){
		// Every per-test object is parented here so NewTest can clear them with one Destroy.
		m_parent = new GameObject ("Parent");
		m_isEnder = false;

		if (!m_kuang) {
			m_kuang = Instantiate (m_KuangPrefab);
			m_kuang.transform.position = new Vector3 (0, 0);
			if (m_currentLevel > 0)
			{
				m_kuang.transform.Find ("T").gameObject.SetActive (true);
				// Guarded by the m_kuang check, so the suffix is appended only once.
				m_kuang.transform.Find("text1").GetComponent<TextMesh>().text = m_kuang.transform.Find("text1").GetComponent<TextMesh>().text + "100m";
			}
		}

		//BUild lv
		if (m_currentLevel == 0) 
		{
			SetSceneLv1 ();
		}
		else
		{
			SetSceneLv2 ();
		}

		m_currentTestIsCorrect = true;
		// The player sprite is reset on every rebuild.
		p_player.transform.localScale = new Vector3 (0.6f, 0.6f, 0);
		p_player.transform.position = new Vector3 (-9, -4.7f, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}

	//Handles mouse events
	//	- sender is a reference to the sender GameObject
	//	- eventString can be "up", "down", "enter", "exit" or "drag"
	protected override void MouseActions(GameObject sender, string eventString){
		// Returns before the base handler too, so even the redo button is dead during a judgement.
		if (m_duringAnimation)
			return;

		base.MouseActions (sender, eventString);
		
		if (p_blocked)
			return;

		if (sender == p_redo && eventString == "down" && !m_duringAnimation){ 
			RedoCurrentTest ();
		}

		// Status bar items are handled by the base call only and must not reach the hover logic
		// below.
		if(sender.transform.parent == p_statusBar.transform)
			return;


		// Tablets have no hover, so a tap previews the choice and only the confirm button commits
		// it.
		if (ResourceManager.Instance.isTablet) {
			if (sender != p_iOSConfirmButton) {
				if(eventString == "enter" || eventString == "down")
				{
					//MouseExit first item if any was selected
					if( m_iosClickObj )
						MouseExit( m_iosClickObj );
					
					//MouseEnter new item and add it to iosClickObj variable
					m_iosClickObj = sender;
					MouseEnter(m_iosClickObj);
					
					//prompt "click or tap the button correct?"
					ChangeiOSConfirmButton(true);
				}
			}
			
			// Commits the stored choice and clears it, so a second confirm does nothing.
			if( eventString == "down" && sender == p_iOSConfirmButton && m_iosClickObj ){
				MouseDown( m_iosClickObj );
				m_iosClickObj = null;
				ChangeiOSConfirmButton(false);
			}
		}
		else {
			if(eventString == "enter")
				MouseEnter(sender);
			if(eventString == "exit")
				MouseExit(sender);
			if(eventString == "down"){
				// Clears the hover state before judging so Update stops moving the line.
				MouseExit(sender);
				MouseDown(sender);
			}
		}
	}


	//竖 左东右西
	//横 上北下南
	//Action on mouse hovering
	private void MouseEnter(GameObject sender){
		// Built lazily on the first hover of each test; on the higher level its base sprite is
		// hidden so only segments show.
		if (!m_inputLine) {
			m_inputLine = Instantiate (m_linePrefab);
			m_inputLine.transform.SetParent(m_parent.transform);
			m_inputLine.transform.position = new Vector3 (0,0,0);
			m_inputLine.transform.Find ("dot").GetComponent<SpriteRenderer> ().color = m_kuang.transform.Find ("xuanzhe").GetComponent<SpriteRenderer> ().color;
			if (m_currentLevel > 0)
				m_inputLine.GetComponent<SpriteRenderer>().enabled = false;
		}

		m_isEnder = true;

		// The marker's name must be a number, its angle in degrees, or float.Parse throws.
		float angle = float.Parse(sender.name);

		m_kuang.transform.Find ("DB").Find ("text").gameObject.SetActive(false);
		m_kuang.transform.Find ("DN").Find ("text").gameObject.SetActive(false);
		m_kuang.transform.Find ("XB").Find ("text").gameObject.SetActive(false);
		m_kuang.transform.Find ("XN").Find ("text").gameObject.SetActive(false);
		// The parent's quadrant maps the angle to a rotation where 0 points east: angle 30 gives
		// 30 for DB, -30 for DN, -150 for XN and -210 for XB; only that quadrant's label stays
		// visible.
		if (sender.transform.parent.name == "DB")
		{
			m_kuang.transform.Find ("DB").Find ("text").gameObject.SetActive(true);
			m_kuang.transform.Find ("DB").Find ("text").GetComponent<TextMesh>().text = angle.ToString () + "°";
		}
		else if (sender.transform.parent.name == "DN")
		{
			m_kuang.transform.Find ("DN").Find ("text").gameObject.SetActive(true);
			m_kuang.transform.Find ("DN").Find ("text").GetComponent<TextMesh>().text = angle.ToString () + "°";
			angle = -angle;
		}
		else if (sender.transform.parent.name == "XN")
		{
			m_kuang.transform.Find ("XN").Find ("text").gameObject.SetActive(true);
			m_kuang.transform.Find ("XN").Find ("text").GetComponent<TextMesh>().text = angle.ToString () + "°";
			angle = -180 + angle;
		}
		else if (sender.transform.parent.name == "XB")
		{
			m_kuang.transform.Find ("XB").Find ("text").gameObject.SetActive(true);
			m_kuang.transform.Find ("XB").Find ("text").GetComponent<TextMesh>().text = angle.ToString () + "°";
			angle = -180 - angle;
		}

		m_inputLine.transform.eulerAngles = new Vector3 (0, 0, angle);
	}

	//Action on mouse exiting
	private void MouseExit(GameObject sender){
		m_isEnder = false;
	}

	//Action on mouse down
	private void MouseDown(GameObject sender){
		m_isEnder = false;
		m_duringAnimation = true;
		StartCoroutine(judge ());
	}


	//Once a direction is selected, it is scored 
	//and a brief animation shows the evaluation
	private IEnumerator judge(){
		// Each step waits slightly longer than its one-second tween, so every move or rotation
		// finishes before the next begins.
		float PosX = 0, PosY = 0;

		//1. 选中东西南北分别性的移动
		m_moveObj = Instantiate ((m_tips.transform.Find ("2")).gameObject);
		m_moveObj.transform.position = m_tips.transform.Find ("2").position;
		m_tips.transform.Find ("2").GetComponent<TextMesh> ().color = Color.gray;
		m_moveObj.transform.SetParent (m_parent.transform);

		// East sends the label right of the compass centre, west sends it left.
		if (m_direction [m_currentTest] [0] == 0)
			PosX = 0.53f;
		else
			PosX = -0.53f;

		// North offsets the second label upward, south downward.
		if (m_direction [m_currentTest] [1] == 3)
			PosY = 0.53f;
		else
			PosY = -0.53f;

		iTween.MoveTo (m_moveObj, iTween.Hash ("x", m_kuang.transform.position.x + PosX, "y",m_kuang.transform.position.y , "easeType", "linear", "time", 1));
		yield return new WaitForSeconds (1.1f);

		//2.1 在学校画正确的方向线段
		GameObject TempLine = Instantiate (m_linePrefab);
		TempLine.transform.position = m_inputLine.transform.position;
		TempLine.transform.parent = m_parent.transform;
		// The correct line starts pointing due east (0) or due west (-180).
		if (m_direction [m_currentTest] [0] == 0)
			TempLine.transform.eulerAngles = new Vector3 (0, 0, 0);
		else
			TempLine.transform.eulerAngles = new Vector3 (0, 0, -180);
		TempLine.transform.Find ("dot").GetComponent<SpriteRenderer> ().color = m_kuang.transform.Find ("xuexiao").GetComponent<SpriteRenderer> ().color;
		if (m_currentLevel > 0)
		{
			TempLine.GetComponent<SpriteRenderer>().enabled = false;
			TempLine.transform.Find ("1").gameObject.SetActive (true);
			TempLine.transform.Find ("dot").position = TempLine.transform.Find ("1").Find ("enter").position;
		}
		yield return new WaitForSeconds (0.25f);

		//2.2 销毁东西南北的提示线,生成一条偏离角度的提示线
		Destroy (m_moveObj);
		m_moveObj = Instantiate ((m_tips.transform.Find ("3")).gameObject);
		m_moveObj.transform.SetParent (m_parent.transform);
		m_moveObj.transform.position = m_tips.transform.Find ("3").position;
		m_tips.transform.Find ("3").GetComponent<TextMesh> ().color = Color.gray;
		m_tips.transform.Find ("3").Find("text").GetComponent<TextMesh> ().color = Color.gray;
		m_moveObj.transform.Find ("text").GetComponent<TextMesh> ().text = m_angle [m_currentTest].ToString () + "°";
		iTween.MoveTo (m_moveObj, iTween.Hash ("x", m_kuang.transform.position.x + PosX, "y",m_kuang.transform.position.y + PosY, "easeType", "linear", "time", 1));
		yield return new WaitForSeconds (1.1f);

		//旋转
		float angle = m_angle [m_currentTest];
		// The sign is chosen so the result matches MouseEnter's quadrants: east, south, 30 gives
		// -30; west, north, 30 gives -180 - 30 = -210.
		if (m_direction [m_currentTest] [0] == 0 && m_direction [m_currentTest] [1] == 1 
			|| m_direction [m_currentTest] [0] == 2 && m_direction [m_currentTest] [1] == 3)
			angle = -angle;
		iTween.RotateTo (TempLine, iTween.Hash ("z", TempLine.transform.eulerAngles.z + angle, "easeType", "linear", "time", 1));
		yield return new WaitForSeconds (1.1f);

		Destroy (m_moveObj);


		//3. 画出对应长度的箭头
		if(m_currentLevel > 0)
		{
			// Only the higher level animates distance; on the lower level the dot stays at the
			// prefab's default tip.
			m_moveObj = Instantiate (m_tips.transform.Find ("4").gameObject);
			m_moveObj.transform.position = m_tips.transform.position;
			m_moveObj.transform.SetParent(m_parent.transform);
			m_tips.transform.Find ("4").GetComponent<TextMesh> ().color = Color.gray;
			PosX = TempLine.transform.Find (m_Num[m_currentTest].ToString()).Find("enter").position.x;
			PosY = TempLine.transform.Find (m_Num[m_currentTest].ToString()).Find("enter").position.y;
			iTween.MoveTo (m_moveObj, iTween.Hash ("x", PosX, "y",PosY, "easeType", "linear", "time", 1));
			yield return new WaitForSeconds (1.1f);
			// m_Num of 4 shows segments 1 to 4 and puts the dot at the end of segment 4.
			for (int i = 1; i <= m_Num[m_currentTest]; i ++)
				TempLine.transform.Find(i.ToString()).gameObject.SetActive(true);
			TempLine.transform.Find ("dot").position = TempLine.transform.Find (m_Num[m_currentTest].ToString()).Find("enter").position;
			yield return new WaitForSeconds (0.25f);
			Destroy (m_moveObj);
		}



		//4. 画出原点
		GameObject T = TempLine.transform.Find("xuexiao").gameObject;
		T.SetActive (true);
		T.transform.SetParent (m_parent.transform);
		T.transform.position = new Vector3 (TempLine.transform.Find ("dot").position.x + 0.4f , TempLine.transform.Find ("dot").position.y + 0.4f);
		if (TempLine.transform.Find ("dot").position.x < 0)
			T.transform.position = new Vector3 (T.transform.position.x - 0.8f , T.transform.position.y);
		T.transform.eulerAngles = new Vector3 (0, 0, 0);

		//5. 计算正确率
		if (m_inputLine.transform.Find ("dot").position == TempLine.transform.Find ("dot").position) {
			m_currentTestIsCorrect = true;
			// Only success advances; on failure m_currentTest is unchanged, so a rebuild shows the
			// same question.
			m_currentTest++;
			float percentage = (float)m_currentTest / (float)m_maxTest;
			base.UpdateStatusBarOnSuccess (percentage);
		} else {
			m_currentTestIsCorrect = false;
			// Blinks the player's dot three times, ending red.
			for (int i = 0; i < 3; i++) {
				m_inputLine.transform.Find ("dot").GetComponent<SpriteRenderer> ().color = m_kuang.transform.Find ("xuanzhe").GetComponent<SpriteRenderer> ().color;
				yield return new WaitForSeconds (0.1f);
				m_inputLine.transform.Find ("dot").GetComponent<SpriteRenderer> ().color = Color.red;
				yield return new WaitForSeconds (0.1f);
			}
			base.UpdateStatusBarOnFailure ();
		}

		yield return new WaitForSeconds(2.5f);
		Finish();
	}

	//Generates a new test
	protected override void NewTest(){
		// Destroying m_parent removes the tips, both lines and the moved marker; m_kuang and the
		// backgrounds persist.
		Destroy (m_parent);
		m_duringAnimation = false;
		BuildSectionUI ();
	}

	
	private void RedoCurrentTest(){
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton(false);
		}
		// m_currentTest is not changed and the questions are generated only at Start, so the same
		// question is rebuilt.
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	private void Finish(){
		OnTestFinished ();
	}

	/// <summary>
	/// Lower-level prompt: direction, then the turn toward north or south with its angle.
	/// </summary>
	private void SetSceneLv1()
	{
		m_tips = Instantiate (m_tipsPrefab);
		m_tips.transform.position = new Vector3 (0.65f, 4.25f);
		m_tips.transform.SetParent (m_parent.transform);
		
		m_tips.transform.Find ("2").GetComponent<TextMesh> ().text = GetDirection (m_direction[m_currentTest][0]);
		m_tips.transform.Find ("3").GetComponent<TextMesh> ().text = "偏" + GetDirection (m_direction[m_currentTest][1]);
		m_tips.transform.Find ("3").Find("text").GetComponent<TextMesh> ().text = m_angle [m_currentTest].ToString () + "°";
	}

	private void SetSceneLv2()
	{
		m_tips = Instantiate (m_tips2Prefab);
		m_tips.transform.position = new Vector3 (-0.1f, 4.25f);
		m_tips.transform.SetParent (m_parent.transform);
		
		m_tips.transform.Find ("2").GetComponent<TextMesh> ().text = GetDirection (m_direction[m_currentTest][0]);
		m_tips.transform.Find ("3").GetComponent<TextMesh> ().text = "偏" + GetDirection (m_direction[m_currentTest][1]);
		m_tips.transform.Find ("3").Find("text").GetComponent<TextMesh> ().text = m_angle [m_currentTest].ToString () + "°,";
		// Adds the distance, e.g. 4 segments shows 400m.
		m_tips.transform.Find ("4").GetComponent<TextMesh> ().text = (m_Num[m_currentTest] * 100).ToString () + "m";
	}

	/// <summary>
	/// Maps direction codes 0 to 3 to east, south, west and north; any other value yields "error".
	/// </summary>
	private string GetDirection(int T)
	{
		string str = string.Empty;
		switch (T) {
		case 0:
			str = "东";
			break;
		case 1:
			str = "南";
			break;
		case 2:
			str = "西";
			break;
		case 3:
			str = "北";
			break;
		default:
			str = "error";
			break;
		}
		
		return str;
	}
}
