/*
 * Runs a fixed number (m_maxTest) of questions on a two-row table of numbers in which the two
 * values in each of the five number columns multiply to the same product. InitGameVariables
 * generates all questions once. BuildSectionUI then draws the current question and replaces
 * randomly chosen cells with one- or two-digit input boxes. MouseActions passes digit clicks
 * through MouseDown into those boxes from left to right. After the last box is filled,
 * NextInputBox locks input and starts Judge, which shows the first column's product and hands off
 * to MoveText. MoveText checks the boxes one by one, and Finish and NewTest report the result and
 * rebuild everything under m_parent.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
	
	/// <summary>
	/// Relies on the SectionManager base for p_assetBundle, p_player, p_redo, p_statusBar,
	/// p_beaconMiddle, p_blocked and the player and status-bar update calls used in Finish.
	/// </summary>
	public class DiscoveryRatioRelationLIManager : SectionManager
	{
		/// <summary>
		/// Destroying it in NewTest removes the table, path, input boxes, the Li example and
		/// MoveText's expression in one call.
		/// </summary>
		private GameObject m_parent;					//存放所有东西的放生器
		/// <summary>
		/// Instance of the table prefab; its cells are named "row_column", with row 1 or 2 and
		/// column 1 to 6.
		/// </summary>
		private GameObject m_inputBK;
		private GameObject m_Li;
		private GameObject m_path;
		/// <summary>
		/// Holds the button pressed on a tablet until the touch is released or leaves it; MouseDown
		/// only runs on release.
		/// </summary>
		private GameObject m_iosClickObj;				//ios特有的触屏按钮

		private int m_currentTest = 0;						//当前测试题序号
		private bool m_currentTestIsCorrect = false;    	//当前测试题是否回答正确
		/// <summary>
		/// Set when the last box is filled and cleared only in NewTest; while it is true,
		/// MouseActions ignores all input.
		/// </summary>
		private bool m_duringAnimation = false;				//正在播放动画或拖拽的bool
		private int m_currentLevel=0;	
		/// <summary>
		/// Per question, five values for row 1, columns 2 to 6; m_Num[i][j] * m_Num1[i][j] is the
		/// same for every j of question i.
		/// </summary>
		private int[][] m_Num;
		/// <summary>
		/// Per question, the row-2 partners of m_Num, each being the shared product divided by the
		/// row-1 value.
		/// </summary>
		private int[][] m_Num1;
		/// <summary>
		/// Per question, the cells to hide, each encoded as row * 10 + column; for example, 24
		/// means row 2, column 4.
		/// </summary>
		private int[][] m_hide;
		/// <summary>
		/// Digits still to enter in the active box: it starts at 2 for a D box and 1 for an X box,
		/// and reaching 0 completes a D box.
		/// </summary>
		private int m_clickNum=0;
		/// <summary>
		/// Index into m_inputBox of the box currently taking digits.
		/// </summary>
		private int m_inputNum=0;
		private GameObject m_BK;
		private GameObject m_BK_1;
		/// <summary>
		/// Templates whose sprites and text colour restyle input boxes in the upper row (BoxU) or
		/// the lower row (BoxD).
		/// </summary>
		private GameObject m_BoxDSprite;
		private GameObject m_BoxUSprite;
		private int m_maxTest = 7;							//最多测试题数，可改，数值必须大于等于1
		/// <summary>
		/// Input boxes for the hidden cells of the current question, sorted left to right by
		/// BuildSectionUI; MoveText checks and removes element 0 on each round.
		/// </summary>
		private List<GameObject> m_inputBox= new List<GameObject>();
		private GameObject m_inputBKPrefab;
		private GameObject m_inputBoxDPrefab;
		private GameObject m_inputBoxXPrefab;
		private GameObject m_LiPrefab;
		private GameObject m_pathPrefab;

	    // Use this for initialization
	    private void Start()
	    {
	        // Order matters: InitGameVariables swaps the background using m_BK from
	        // LoadAssetBundle, and BuildSectionUI reads the arrays that InitGameVariables fills.
	        BuildCommonUI();
	        LoadAssetBundle();
	        InitGameVariables();
	        m_currentTest = 0;
	        BuildSectionUI();
	    }

	    // Update is called once per frame
	    private void Update()
	    {

	    }

	    //读取assetbundle，获得prefab,加载字体
	    protected override void LoadAssetBundle()
	    {
	        var font =ResourceManager.Instance.defaultChineseFont;

	        m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_BK_0");
	        m_BK_1 = p_assetBundle.LoadAsset<GameObject>("Section1_BK_1");
			m_BoxDSprite = p_assetBundle.LoadAsset<GameObject>("Section1_BoxD");
			m_BoxUSprite = p_assetBundle.LoadAsset<GameObject>("Section1_BoxU");

			m_inputBKPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_inputBK");
			// Fonts are set on the prefab assets themselves, so every later Instantiate starts
			// with the right font; each row has six cells, and only the first cell of each row has
			// a nested text child.
			for (int i = 1; i <= 6; i++) {
				SetTextFont (m_inputBKPrefab.transform.Find ("1_" + i).gameObject, font);
				SetTextFont (m_inputBKPrefab.transform.Find ("2_" + i).gameObject, font);
				if (i == 1) {	
					SetTextFont (m_inputBKPrefab.transform.Find ("1_" + i).Find("1_1").gameObject, font);
					SetTextFont (m_inputBKPrefab.transform.Find ("2_" + i).Find("2_1").gameObject, font);
				}
			}
		
			m_inputBoxDPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_inputBoxD");
			m_inputBoxXPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_inputBoxX");
		SetTextFont (m_inputBoxXPrefab.transform.Find ("text").gameObject, font);
			SetTextFont (m_inputBoxDPrefab.transform.Find ("text").gameObject, font);
			SetTextFont (m_inputBoxDPrefab.transform.Find ("text1").gameObject, font);
			SetTextFont (m_inputBoxDPrefab.transform.Find ("input").Find ("text").gameObject, font);
			// Both box prefabs carry ten digit buttons named "0" to "9"; only the D prefab has a
			// text1 field for a second digit.
			for (int i = 0; i < 10; i++) {
				SetTextFont (m_inputBoxDPrefab.transform.Find ("input").Find ("" + i).Find ("text").gameObject, font);
				SetTextFont (m_inputBoxXPrefab.transform.Find ("input").Find ("" + i).Find ("text").gameObject, font);
			}
			m_LiPrefab = p_assetBundle.LoadAsset<GameObject> ("Section3_Li");
			SetTextFont (m_LiPrefab.transform.Find ("line").Find ("=").gameObject, font);
			SetTextFont (m_LiPrefab.transform.Find ("line").Find ("=").Find ("=").gameObject, font);
			SetTextFont (m_LiPrefab.transform.Find ("line1").Find ("=").gameObject, font);
			SetTextFont (m_LiPrefab.transform.Find ("x").gameObject, font);
			for (int i = 1; i <= 3; i++) {
				SetTextFont (m_LiPrefab.transform.Find ("line").Find ("" + i).gameObject, font);
				SetTextFont (m_LiPrefab.transform.Find ("line").Find ("" + i).Find ("" + i).gameObject, font);
				SetTextFont (m_LiPrefab.transform.Find ("line1").Find ("" + i).gameObject, font);
			}
			m_pathPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_path");
	    }

		/// <summary>
		/// TextMesh draws with its renderer's material, so that material is switched to the font's
		/// own material along with the font; otherwise the glyphs would not match the new font's
		/// texture.
		/// </summary>
		private void SetTextFont(GameObject Obj,Font font){
			Obj.GetComponent<TextMesh> ().font = font;
			Obj.GetComponent<MeshRenderer> ().material = font.material;
		}


// ============================================================ Override Methods ============================================================
	    //初始化变量及生成题目
	    protected override void InitGameVariables() {

			// The level decides how many cells each question hides: level + 1.
			m_currentLevel = GameController.Instance.currentLevel;

			m_Num = new int[m_maxTest][];		// 分母
			m_Num1 = new int[m_maxTest][];	// 分子
			m_hide = new int[m_maxTest][];
		    for (int i = 0; i < m_maxTest; i++)
		    {
				m_hide [i] = new int[m_currentLevel+1];
				for (int j = 0; j < m_currentLevel + 1; j++) {
					// Row is 1 or 2 and column is 3 to 6, because Random.Range with int bounds
					// excludes the upper bound; column 2 is never hidden and stays visible as the
					// column whose product Judge shows.
					m_hide [i] [j] = Random.Range (1, 3) * 10 + Random.Range (3, 7);
					// If an earlier entry already uses this column, j steps back and the entry is
					// redrawn, so each hidden cell sits in a different column.
					for (int k = 0; k < j; k++) {
						if(m_hide [i] [j]%10==m_hide [i] [k]%10){
							j--;
						}
					}
				}
				m_Num [i] = new int[5];
				m_Num1 [i] = new int[5];

				// The loop draws column 2's two values, 2 to 9 each, until their product has at
				// least six divisors, which leaves room for the five distinct row-1 values chosen
				// below. Example: 3 and 4 give 12, with divisors 1, 2, 3, 4, 6 and 12, so they are
				// kept; 2 and 3 give 6, with only four divisors, so they are redrawn.
				float time = 0;
				int nums=0;
				do
		        {
				nums = 0;
				m_Num [i] [0] = Random.Range (2, 10);
				m_Num1 [i] [0] = Random.Range (2, 10);
				for (int j = 1; j <= m_Num [i] [0] * m_Num1 [i] [0]; j++) {
					if (m_Num [i] [0] * m_Num1 [i] [0] % j == 0) {
						nums++;
					}
				}
		            // time adds Time.deltaTime once per attempt; once the sum passes 100, the pair
		            // falls back to 11 and 8, and nums is forced to 6 to end the loop.
		            time+=1*Time.deltaTime;
		            if(time>100f)
		            {
						m_Num [i] [0] = 11;
						m_Num1 [i] [0] = 8;
						nums = 6;

		            }
				} while(nums<6);

			time = 0;
			// For columns 3 to 6, each row-1 value is a divisor of the product P and row 2 gets P
			// divided by it, so every column multiplies to P. Example with P = 12: drawing 6 gives
			// row 2 the value 2.
			for (int j = 1; j < 5; j++) {
				do {
					time += 1 * Time.deltaTime;
					m_Num [i] [j] = Random.Range (1, m_Num [i] [0] * m_Num1 [i] [0]+1);
				} while(m_Num [i] [0] * m_Num1 [i] [0] % m_Num [i] [j] != 0&&time<100);
				if (time < 100) {
					m_Num1 [i] [j] = m_Num [i] [0] * m_Num1 [i] [0] / m_Num [i] [j];
					// A value equal to any earlier row-1 value in this question, including column
					// 2's, makes j step back so that column is redrawn.
					for (int k = 0; k < j; k++) {
						if (m_Num [i] [k] == m_Num [i] [j]) {
							j--;
						}
					}
				} else {
					// When the time budget runs out, i steps back and break leaves the column
					// loop, so the outer loop regenerates this whole question from scratch.
					i--;
					break;
				}
			}
			}
			// Runs once from Start, not per question: it replaces the scene Background's sprite
			// and adds the second background piece at y 5.6, outside m_parent.
			GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
			GameObject BK1 = Instantiate (m_BK_1);
			BK1.transform.position = new Vector3 (0, 5.6f, 0);
	    }

	    //根据题目生成UI
	    protected override void BuildSectionUI() {
			//新建一个放置所有生成物体的放生器，方便后期的删除
			m_parent = new GameObject("Parent");
			m_path = Instantiate(m_pathPrefab);

			m_path.transform.position = new Vector3 (-8, -7.6f);
			m_path.transform.SetParent (m_parent.transform);
			m_inputBK = Instantiate (m_inputBKPrefab);
			m_inputBK.transform.SetParent (m_parent.transform);
			m_inputBK.transform.position = new Vector3 (0, 0, 0);
			// 生成数值
			for (int i = 1; i < 6; i++) {
				// Column i + 1 shows index i - 1, so column c holds m_Num[c - 2] and m_Num1[c -
				// 2]; MoveText relies on this mapping when it reads W - 2.
				m_inputBK.transform.Find ("1_" + (i + 1)).GetComponent<TextMesh> ().text =""+ m_Num [m_currentTest] [i - 1];
				m_inputBK.transform.Find ("2_" + (i + 1)).GetComponent<TextMesh> ().text =""+ m_Num1[m_currentTest] [i - 1];
			}

			// 隐藏数值
			int num = 0;
			GameObject child;
			for (int i = 0; i < m_hide [m_currentTest].Length; i++) {						// 先定位框的次数，然后在范围内赋值，关闭范围，新建对应物体
				// Decodes the tens digit as the row and the units digit as the column, so 15 gives
				// "1_5". The cell's number stays in its TextMesh but is hidden until MoveText
				// shows it again.
				child = m_inputBK.transform.Find (m_hide [m_currentTest] [i] / 10 + "_" + m_hide [m_currentTest] [i] % 10).gameObject;
				child.GetComponent<MeshRenderer>().enabled=false;
				num = int.Parse(child.GetComponent<TextMesh>().text);
				// One-digit answers get an X box and two-digit answers get a D box. Every value
				// divides P, and P is at most 88, so no answer has more than two digits.
				if (num < 10) {	// 新建X型框
					m_inputBox.Add (Instantiate (m_inputBoxXPrefab));
					m_inputBox [m_inputBox.Count - 1].name = "X";
					m_inputBox [m_inputBox.Count - 1].transform.position = child.transform.position;
					// Parenting the box to its cell is what lets MoveText recover the row and
					// column from transform.parent.name.
					m_inputBox [m_inputBox.Count - 1].transform.SetParent (child.transform);

				// In the upper row, the X box is restyled from the U template, and its input panel
				// and index marker are mirrored vertically; the lower row keeps the prefab's
				// layout apart from the sprites.
				if (m_hide [m_currentTest] [i] / 10 == 1) {	//若为上排数值
					m_inputBox [m_inputBox.Count - 1].GetComponent<SpriteRenderer> ().sprite = m_BoxUSprite.GetComponent<SpriteRenderer> ().sprite;
					m_inputBox [m_inputBox.Count - 1].transform.Find ("line").GetComponent<SpriteRenderer> ().sprite = m_BoxUSprite.transform.Find ("line").GetComponent<SpriteRenderer> ().sprite;
					m_inputBox [m_inputBox.Count - 1].transform.Find ("BK").GetComponent<SpriteRenderer> ().sprite = m_BoxUSprite.transform.Find ("BK").GetComponent<SpriteRenderer> ().sprite;
					m_inputBox [m_inputBox.Count - 1].transform.Find ("text").GetComponent<TextMesh> ().color = m_BoxUSprite.transform.Find ("text").GetComponent<TextMesh> ().color;
					m_inputBox [m_inputBox.Count - 1].transform.Find ("input").localPosition = new Vector3 (m_inputBox [m_inputBox.Count - 1].transform.Find ("input").localPosition.x, -m_inputBox [m_inputBox.Count - 1].transform.Find ("input").localPosition.y);
					m_inputBox [m_inputBox.Count - 1].transform.Find ("input").Find ("index").eulerAngles = new Vector3 (0, 0, 0);
					m_inputBox [m_inputBox.Count - 1].transform.Find ("input").Find ("index").localPosition = new Vector3 (m_inputBox [m_inputBox.Count - 1].transform.Find ("input").Find ("index").localPosition.x, -m_inputBox [m_inputBox.Count - 1].transform.Find ("input").Find ("index").localPosition.y); 
				} else {  // 若为下排数值
					m_inputBox [m_inputBox.Count - 1].GetComponent<SpriteRenderer> ().sprite = m_BoxDSprite.GetComponent<SpriteRenderer> ().sprite;
					m_inputBox [m_inputBox.Count - 1].transform.Find ("line").GetComponent<SpriteRenderer> ().sprite = m_BoxDSprite.transform.Find ("line").GetComponent<SpriteRenderer> ().sprite;
					m_inputBox [m_inputBox.Count - 1].transform.Find ("BK").GetComponent<SpriteRenderer> ().sprite = m_BoxDSprite.transform.Find ("BK").GetComponent<SpriteRenderer> ().sprite;
					m_inputBox [m_inputBox.Count - 1].transform.Find ("text").GetComponent<TextMesh> ().color = m_BoxDSprite.transform.Find ("text").GetComponent<TextMesh> ().color;
				}
				// The button names are the digits that MouseDown writes into the box, and each
				// button gets a 2D collider and OnMouseAction.
				for (int j = 0; j < 10; j++) {
					m_inputBox [m_inputBox.Count - 1].transform.Find ("input").Find ("" + j).gameObject.AddComponent<BoxCollider2D> ();
					m_inputBox [m_inputBox.Count - 1].transform.Find ("input").Find ("" + j).gameObject.AddComponent<OnMouseAction> ();
				}
				} else {
					m_inputBox.Add (Instantiate (m_inputBoxDPrefab));
					m_inputBox [m_inputBox.Count - 1].name = "D";
					m_inputBox [m_inputBox.Count - 1].transform.position = child.transform.position;
					m_inputBox [m_inputBox.Count - 1].transform.SetParent (child.transform);
					// The D box has two digit slots, box/BK/text and box1/BK1/text1, and both are
					// restyled. For this prefab it is the lower row whose panel is mirrored and
					// whose index is turned 180 degrees.
					if (m_hide [m_currentTest] [i] / 10 == 1) {		//若分子为上排数值
						m_inputBox [m_inputBox.Count - 1].transform.Find ("box").GetComponent<SpriteRenderer>().sprite=m_BoxUSprite.GetComponent<SpriteRenderer>().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find ("line").GetComponent<SpriteRenderer>().sprite=m_BoxUSprite.transform.Find("line").GetComponent<SpriteRenderer>().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find ("BK").GetComponent<SpriteRenderer>().sprite=m_BoxUSprite.transform.Find("BK").GetComponent<SpriteRenderer>().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find ("text").GetComponent<TextMesh> ().color = m_BoxUSprite.transform.Find ("text").GetComponent<TextMesh> ().color;
						m_inputBox [m_inputBox.Count - 1].transform.Find ("box1").GetComponent<SpriteRenderer>().sprite=m_BoxUSprite.GetComponent<SpriteRenderer>().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find ("BK1").GetComponent<SpriteRenderer>().sprite=m_BoxUSprite.transform.Find("BK").GetComponent<SpriteRenderer>().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find ("text1").GetComponent<TextMesh> ().color = m_BoxUSprite.transform.Find ("text").GetComponent<TextMesh> ().color;
					} else {	// 若为下排数值
						m_inputBox [m_inputBox.Count - 1].transform.Find ("box").GetComponent<SpriteRenderer>().sprite=m_BoxDSprite.GetComponent<SpriteRenderer>().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find ("line").GetComponent<SpriteRenderer>().sprite=m_BoxDSprite.transform.Find("line").GetComponent<SpriteRenderer>().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find ("BK").GetComponent<SpriteRenderer>().sprite=m_BoxDSprite.transform.Find("BK").GetComponent<SpriteRenderer>().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find ("text").GetComponent<TextMesh> ().color = m_BoxDSprite.transform.Find ("text").GetComponent<TextMesh> ().color;
						m_inputBox [m_inputBox.Count - 1].transform.Find ("box1").GetComponent<SpriteRenderer>().sprite=m_BoxDSprite.GetComponent<SpriteRenderer>().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find ("BK1").GetComponent<SpriteRenderer>().sprite=m_BoxDSprite.transform.Find("BK").GetComponent<SpriteRenderer>().sprite;
						m_inputBox [m_inputBox.Count - 1].transform.Find ("text1").GetComponent<TextMesh> ().color = m_BoxDSprite.transform.Find ("text").GetComponent<TextMesh> ().color;
						m_inputBox [m_inputBox.Count - 1].transform.Find ("input").localPosition = new Vector3 (m_inputBox [m_inputBox.Count - 1].transform.Find ("input").localPosition.x, -m_inputBox [m_inputBox.Count - 1].transform.Find ("input").localPosition.y);
						m_inputBox [m_inputBox.Count - 1].transform.Find ("input").Find ("index").eulerAngles = new Vector3 (0, 0, 180);
						m_inputBox [m_inputBox.Count - 1].transform.Find ("input").Find ("index").localPosition = new Vector3 (m_inputBox [m_inputBox.Count - 1].transform.Find ("input").Find ("index").localPosition.x, -m_inputBox [m_inputBox.Count - 1].transform.Find ("input").Find ("index").localPosition.y);
					}
				for (int j = 0; j < 10; j++) {
					m_inputBox [m_inputBox.Count - 1].transform.Find ("input").Find ("" + j).gameObject.AddComponent<BoxCollider2D> ();
					m_inputBox [m_inputBox.Count - 1].transform.Find ("input").Find ("" + j).gameObject.AddComponent<OnMouseAction> ();
				}
				// Only D boxes get the break button, which MouseDown uses to take back the first
				// digit.
				m_inputBox [m_inputBox.Count - 1].transform.Find ("input").Find ("break").gameObject.AddComponent<BoxCollider2D> ();
				m_inputBox [m_inputBox.Count - 1].transform.Find ("input").Find ("break").gameObject.AddComponent<OnMouseAction> ();
				}
			}
			// 将input框按序排序
			for (int j = 0; j < m_inputBox.Count; j++) {
				for (int k = j + 1; k < m_inputBox.Count; k++) {
					if (m_inputBox [j].transform.position.x > m_inputBox [k].transform.position.x) {
						GameObject temp = m_inputBox [j];
						m_inputBox [j] = m_inputBox [k];
						m_inputBox [k] = temp;
					}
				}
			}
			// 只激活第一个
			m_inputNum=0;
			// Only the active box shows its input panel and line; NextInputBox hides them before
			// showing the next box's.
			m_inputBox [m_inputNum].transform.Find ("input").gameObject.SetActive (true);
			m_inputBox [m_inputNum].transform.Find ("line").gameObject.SetActive (true);
			// A panel whose world x lies beyond 2.9 is moved to local x -0.75, and its index
			// marker is realigned over the first digit slot BK.
			if (m_inputBox [m_inputNum].transform.Find ("input").position.x > 2.9f) {
				m_inputBox [m_inputNum].transform.Find ("input").localPosition = new Vector3 (-0.75f, m_inputBox [m_inputNum].transform.Find ("input").localPosition.y);
				m_inputBox [m_inputNum].transform.Find ("input").Find ("index").position = new Vector3 (m_inputBox [m_inputNum].transform.Find ("BK").position.x, m_inputBox [m_inputNum].transform.Find ("input").Find ("index").position.y);
			}
			if (m_inputBox [m_inputNum].name == "D") {
				m_clickNum = 2;
			} else {
				m_clickNum = 1;
			}
			// Starts true on every build; MoveText overwrites it with the result of each check.
			m_currentTestIsCorrect=true;
			// Places the player small at the lower left and in front of other sprites.
			p_player.transform.localScale = new Vector3 (0.6f, 0.6f,0);
			p_player.transform.position = new Vector3 (-9, -4.3f, 0);
			p_player.GetComponent<SpriteRenderer>().sortingOrder=100;
		}


	    //这是点击事件，当点击了某个物体之后执行。
	    protected override void MouseActions(GameObject sender, string eventString)
	    {
		
                        
		// Input is dropped entirely while checking runs, even before the base class sees it.
		if (m_duringAnimation)
		{
			return;
		}
		base.MouseActions(sender, eventString);
		if (p_blocked)
		{
			return;
		}
			if (sender == p_redo && eventString == "down")					// 重做
			{
				RedoCurrentTest();
			}

			// Children of the status bar stop here, so they never reach the highlight or
			// digit-entry code below.
			if (sender.transform.parent == p_statusBar.transform) return;

			// On tablets, a press only highlights the button and the release enters the digit, so
			// sliding off the button first (exit) cancels the press.
			if (ResourceManager.Instance.isTablet)  //只有在ipad和ipod上才会进入
			{
				if (eventString == "down") //如果点击到了UIbuttons上
				{
					// Only one button is highlighted at a time; the previous one is unhighlighted
					// first.
					if (m_iosClickObj) MouseExit(m_iosClickObj);     //消除之前点击到的button亮光
					m_iosClickObj = sender;
					MouseEnter(sender);
						
				}
				if (eventString == "exit") //如果鼠标移出了UIbuttons
				{
					if (m_iosClickObj && sender == m_iosClickObj)
					{
						MouseExit(m_iosClickObj);
						m_iosClickObj = null;

					}
				}

				if (eventString == "up") //如果从UIbuttons上点击起来了
				{
					if (m_iosClickObj)
					{
						MouseExit(m_iosClickObj);
						MouseDown(m_iosClickObj);
						m_iosClickObj = null;

					}
				}

			}
			else //不是ipad和ipod的设备上：
			{

				// With a mouse, hovering highlights directly and a press enters the digit at once.
				if (eventString == "enter") { //鼠标滑过
					MouseEnter(sender);
				}

				if (eventString == "exit") { //鼠标移走
				MouseExit(sender);
				}

				if (eventString == "down") { //鼠标点击
				MouseDown(sender);
				}
			}
		}
			/// <summary>
			/// Every clickable here needs a child named "enter" that serves as its highlight; Find
			/// returns null otherwise, and the call throws.
			/// </summary>
			private void MouseEnter(GameObject sender){
				sender.transform.Find ("enter").gameObject.SetActive(true);
			}

			private void MouseExit(GameObject sender){
				sender.transform.Find ("enter").gameObject.SetActive(false);
			}

			/// <summary>
			/// The clicked button's name is the digit written into the active box. An X box takes
			/// one digit and moves on. A D box counts m_clickNum down from 2: the first digit goes
			/// to text, moves the index over BK1, shows break and changes the panel label to the
			/// ones place; the second digit goes to text1 and moves on. Example: 4 then 8 leaves
			/// text "4" and text1 "8", which MoveText reads as "48".
			/// </summary>
			private void MouseDown(GameObject sender){
				if (m_inputBox [m_inputNum].name == "X") {
					m_inputBox [m_inputNum].transform.Find ("text").GetComponent<TextMesh> ().text = sender.name;
					NextInputBox ();
				} else {
					// break undoes the first digit: m_clickNum goes back to 2, text is cleared,
					// the index returns to BK, break is hidden and the tens-place label is
					// restored.
					if (sender.name == "break") {
						m_clickNum++;
						m_inputBox [m_inputNum].transform.Find ("text").GetComponent<TextMesh> ().text = "";
						m_inputBox [m_inputNum].transform.Find ("input").Find ("index").position = new Vector3 (m_inputBox [m_inputNum].transform.Find ("BK").position.x, m_inputBox [m_inputNum].transform.Find ("input").Find ("index").position.y);
						m_inputBox [m_inputNum].transform.Find ("input").Find ("break").gameObject.SetActive(false);
						m_inputBox [m_inputNum].transform.Find ("input").Find ("text").GetComponent <TextMesh>().text="十位";
					} else {
						m_clickNum--;
						if (m_clickNum == 1) {
							m_inputBox [m_inputNum].transform.Find ("text").GetComponent<TextMesh> ().text = sender.name;
							m_inputBox [m_inputNum].transform.Find ("input").Find ("index").position = new Vector3 (m_inputBox [m_inputNum].transform.Find ("BK1").position.x, m_inputBox [m_inputNum].transform.Find ("input").Find ("index").position.y);
							m_inputBox [m_inputNum].transform.Find ("input").Find ("break").gameObject.SetActive(true);
							m_inputBox [m_inputNum].transform.Find ("input").Find ("text").GetComponent <TextMesh>().text="个位";
						}
						if (m_clickNum == 0) {
							m_inputBox [m_inputNum].transform.Find ("text1").GetComponent<TextMesh> ().text = sender.name;
							NextInputBox ();
						}
					}
				}
			}

			/// <summary>
			/// Hides the finished box's panel and line, then either activates the next box with the
			/// same repositioning and m_clickNum setup as BuildSectionUI, or, after the last box,
			/// blocks input and starts checking.
			/// </summary>
			private void NextInputBox(){
				// 激活下一个box
				m_inputBox [m_inputNum].transform.Find ("input").gameObject.SetActive (false);
				m_inputBox [m_inputNum].transform.Find ("line").gameObject.SetActive (false);
				if (m_inputNum < m_inputBox.Count - 1) {
					m_inputNum++;
					m_inputBox [m_inputNum].transform.Find ("input").gameObject.SetActive (true);
					m_inputBox [m_inputNum].transform.Find ("line").gameObject.SetActive (true);
					if (m_inputBox [m_inputNum].transform.Find ("input").position.x > 2.9f) {
						m_inputBox [m_inputNum].transform.Find ("input").localPosition = new Vector3 (-0.75f, m_inputBox [m_inputNum].transform.Find ("input").localPosition.y);
						m_inputBox [m_inputNum].transform.Find ("input").Find ("index").position = new Vector3 (m_inputBox [m_inputNum].transform.Find ("BK").position.x, m_inputBox [m_inputNum].transform.Find ("input").Find ("index").position.y);
					}
					if (m_inputBox [m_inputNum].name == "D") {
						m_clickNum = 2;
					} else {
						m_clickNum = 1;
					}
				} else {
					m_duringAnimation = true;
					StartCoroutine (Judge ());
				}
			}

	    //生成一个新测试题
	    protected override void NewTest()
	    {
	        // Destroying m_parent removes every generated object, and the list is cleared so it
	        // drops its references to the destroyed boxes; the rebuild uses the current
	        // m_currentTest, which only Finish advances.
	        Destroy(m_parent);
	        m_inputBox.Clear();
	        BuildSectionUI();
	        m_duringAnimation = false;
	    }

	    /// <summary>
	    /// Rebuilds the current question from the stored arrays, so the same numbers and hidden
	    /// cells come back with empty boxes.
	    /// </summary>
	    private void RedoCurrentTest()
	    {
	        //重做的话要删掉当前测试题，再生成一个新的相同的测试题

	        if (ResourceManager.Instance.isTablet)
	        {
	            ChangeiOSConfirmButton(false);
	        }


	        m_currentTestIsCorrect = false;
	        NewTest();
	    }

	    private void Finish()
	    {
	        p_player.SetActive(true);

	        if (m_currentTestIsCorrect)
	        {
	            m_currentTest++;

	            // The cast to float comes before the division, otherwise integer division would
	            // give 0 until the last question; for example, 3 of 7 gives about 0.43.
	            var newValue = (float)m_currentTest / m_maxTest;

	            UpdatePlayerOnSuccess();
	            UpdateStatusBarOnSuccess(newValue);
	        }
	        else
	        {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
	        }
	    }

		/// <summary>
		/// Shows the Li prefab at 1.5 scale with column 2's values and their product, such as 3, 4
		/// and 12. After half a second it slides and shrinks the prefab to full scale over another
		/// half second, then starts MoveText.
		/// </summary>
		private IEnumerator Judge(){
			m_Li = Instantiate (m_LiPrefab);
			m_Li.transform.SetParent (m_parent.transform);
			m_Li.transform.position = new Vector3 (-5, 0);
			m_Li.transform.localScale = new Vector3 (1.5f, 1.5f);
			m_Li.transform.Find ("line1").Find ("1").GetComponent<TextMesh> ().text = "" + m_Num [m_currentTest] [0];
			m_Li.transform.Find ("line1").Find ("2").GetComponent<TextMesh> ().text = "" + m_Num1 [m_currentTest] [0];
			m_Li.transform.Find ("line1").Find ("3").GetComponent<TextMesh> ().text = "" + (m_Num1 [m_currentTest] [0] * m_Num [m_currentTest] [0]);
			yield return new WaitForSeconds (0.5f);
			iTween.MoveTo (m_Li, iTween.Hash("x", -4.75f,"y",-0.75f,"easeType","linear","time",0.5));
			iTween.ScaleTo (m_Li, iTween.Hash("x", 1f,"y",1f,"easeType","linear","time",0.5));
			yield return new WaitForSeconds (0.5f);
			StartCoroutine (MoveText ());
		}

		/// <summary>
		/// Checks the leftmost remaining box. The visible cell in the other row of the same column
		/// is copied and slid to (0, -3.75), and a division "P ÷ that value = expected value" is
		/// laid out around it. Example: with P = 12 and a hidden upper cell above a 2, it reads "12
		/// ÷ 2 = 6".
		/// </summary>
		private IEnumerator MoveText(){
			GameObject SiZi = new GameObject ("SiZi");
			SiZi.transform.SetParent (m_parent.transform);
			// Split puts the row in T[0] and the column in T[1]; W - 2 is that column's array
			// index.
			string[] T = m_inputBox [0].transform.parent.name.Split ('_');
			int W = int.Parse (T [1]);
			GameObject moveText;
			if (T [0] == "1") {		//若为上排数值
				moveText = Instantiate (m_inputBK.transform.Find ("2_" + T [1]).gameObject);
				// The copy is drawn in front of the table through SetSortingOrder with order 10;
				// later clones are made from it and so carry the same component.
				moveText.AddComponent<SetSortingOrder>().sortingOrder=10;
				moveText.transform.localScale = new Vector3 (1.5f, 1.5f);
				moveText.GetComponent<TextMesh> ().color = Color.black;
				moveText.transform.position = m_inputBK.transform.Find ("2_" + T [1]).position;
				moveText.transform.SetParent (SiZi.transform);
				iTween.MoveTo (moveText, iTween.Hash ("x", 0f, "y", -3.75f, "easeType", "linear", "time", 1));
				yield return new WaitForSeconds (1.1f);
				GameObject moveText1 = Instantiate (moveText);
				moveText1.transform.localScale = new Vector3 (1.5f, 1.5f);
				moveText1.GetComponent<TextMesh> ().color = Color.black;
				moveText1.transform.position = new Vector3 (-0.75f, -3.75f);
				moveText1.transform.SetParent (SiZi.transform);
				moveText1.GetComponent<TextMesh> ().text = "÷";
				moveText1 = Instantiate (moveText);
				moveText1.transform.localScale = new Vector3 (1.5f, 1.5f);
				moveText1.GetComponent<TextMesh> ().color = Color.black;
				moveText1.transform.position = new Vector3 (-1.5f, -3.75f);
				moveText1.transform.SetParent (SiZi.transform);
				moveText1.GetComponent<TextMesh> ().text = "" + (m_Num1 [m_currentTest] [0] * m_Num [m_currentTest] [0]);
				moveText1 = Instantiate (moveText);
				moveText1.transform.localScale = new Vector3 (1.5f, 1.5f);
				moveText1.GetComponent<TextMesh> ().color = Color.black;
				moveText1.transform.position = new Vector3 (0.75f, -3.75f);
				moveText1.transform.SetParent (SiZi.transform);
				moveText1.GetComponent<TextMesh> ().text = "=";
				// moveText is reassigned to the answer text, which is the object that slides to
				// the box and is compared below.
				moveText = Instantiate (moveText1);
				moveText.transform.localScale = new Vector3 (1.5f, 1.5f);
				moveText.GetComponent<TextMesh> ().color = Color.black;
				moveText.transform.position = new Vector3 (1.5f, -3.75f);
				moveText.transform.SetParent (SiZi.transform);
				moveText.GetComponent<TextMesh> ().text = "" + m_Num [m_currentTest] [W - 2];
			} else {			//若为下排数值
				moveText = Instantiate (m_inputBK.transform.Find("1_"+T[1]).gameObject);
				moveText.AddComponent<SetSortingOrder>().sortingOrder=10;
				moveText.transform.localScale = new Vector3 (1.5f, 1.5f);
				moveText.GetComponent<TextMesh> ().color = Color.black;
				moveText.transform.position = m_inputBK.transform.Find("1_"+T[1]).position;
				moveText.transform.SetParent (SiZi.transform);
				iTween.MoveTo (moveText, iTween.Hash ("x", 0f, "y", -3.75f, "easeType", "linear", "time", 1));
				yield return new WaitForSeconds (1.1f);
				GameObject moveText1 = Instantiate (moveText);
				moveText1.transform.localScale = new Vector3 (1.5f, 1.5f);
				moveText1.GetComponent<TextMesh> ().color = Color.black;
				moveText1.transform.position = new Vector3(-0.75f, -3.75f);
				moveText1.transform.SetParent (SiZi.transform);
				moveText1.GetComponent<TextMesh>().text="÷";
				moveText1 = Instantiate (moveText);
				moveText1.transform.localScale = new Vector3 (1.5f, 1.5f);
				moveText1.GetComponent<TextMesh> ().color = Color.black;
				moveText1.transform.position = new Vector3(-1.75f, -3.75f);
				moveText1.transform.SetParent (SiZi.transform);
				moveText1.GetComponent<TextMesh> ().text = "" + (m_Num1 [m_currentTest] [0] * m_Num [m_currentTest] [0]);
				moveText1 = Instantiate (moveText);
				moveText1.transform.localScale = new Vector3 (1.5f, 1.5f);
				moveText1.GetComponent<TextMesh> ().color = Color.black;
				moveText1.transform.position = new Vector3(0.75f, -3.75f);
				moveText1.transform.SetParent (SiZi.transform);
				moveText1.GetComponent<TextMesh>().text="=";
				moveText = Instantiate (moveText1);
				moveText.transform.localScale = new Vector3 (1.5f, 1.5f);
				moveText.GetComponent<TextMesh> ().color = Color.black;
				moveText.transform.position = new Vector3(1.75f, -3.75f);
				moveText.transform.SetParent (SiZi.transform);
				moveText.GetComponent<TextMesh> ().text = "" + m_Num1 [m_currentTest] [W - 2];
			}
				yield return new WaitForSeconds (0.5f);
				// The answer stops 0.75 below the box, so the entry and the answer are both
				// visible while the check runs.
				iTween.MoveTo (moveText, iTween.Hash ("x", m_inputBox [0].transform.position.x, "y", m_inputBox [0].transform.position.y - 0.75f, "easeType", "linear", "time", 1));
			yield return new WaitForSeconds (1.5f);
			if (m_inputBox [0].name == "D") {
				// A D box's two digits are joined as strings before the comparison, so "4" and "8"
				// match the answer "48".
				if (m_inputBox [0].transform.Find ("text").GetComponent<TextMesh> ().text + m_inputBox [0].transform.Find ("text1").GetComponent<TextMesh> ().text == moveText.GetComponent<TextMesh>().text ) {
					m_currentTestIsCorrect = true;
				} else {
					m_currentTestIsCorrect = false;
					m_inputBox [0].transform.Find ("text").GetComponent<TextMesh> ().color = Color.red;
					m_inputBox [0].transform.Find ("text1").GetComponent<TextMesh> ().color = Color.red;
				}
			} else {
				if (m_inputBox [0].transform.Find ("text").GetComponent<TextMesh> ().text == moveText.GetComponent<TextMesh>().text) {
					m_currentTestIsCorrect = true;
				} else {
					m_inputBox [0].transform.Find ("text").GetComponent<TextMesh> ().color = Color.red;
					m_currentTestIsCorrect = false;
				}
			}
			iTween.MoveTo (moveText, iTween.Hash ("x", m_inputBox [0].transform.position.x, "y", m_inputBox [0].transform.position.y, "easeType", "linear", "time", 0.25f));
			yield return new WaitForSeconds (0.25f);
			// 判断对错
			if (m_currentTestIsCorrect) {
				// 1. 显示正确数
				m_inputBox [0].transform.parent.gameObject.GetComponent<MeshRenderer>().enabled = true;
				Destroy (moveText);
				Destroy (m_inputBox [0]);
				// Removing index 0 makes the next box from the left the new element 0 for the
				// following MoveText round.
				m_inputBox.Remove (m_inputBox [0]);
				Destroy (SiZi);
				if (m_inputBox.Count < 1) {	// 最后一个正确
					iTween.MoveTo (m_parent, iTween.Hash ("y", 2f, "easeType", "linear", "time", 0.5f));
					yield return new WaitForSeconds (1f);
					Finish ();
				} else
				 {		// 不是最后一个
					continueDestroyBox ();
				}
			} else {		// 错误
				// The first wrong box ends the check, and the remaining boxes are not examined.
				// This box drops below the table with the true number shown in black, the beacon
				// is placed at its x, and Finish reports failure.
				iTween.MoveTo (m_inputBox [0], iTween.Hash ("y", -4.825f, "easeType", "linear", "time", 1f));
				m_inputBox [0].transform.parent.gameObject.GetComponent<MeshRenderer>().enabled = true;
				m_inputBox [0].transform.parent.gameObject.GetComponent<TextMesh>().color = Color.black;
				Destroy (moveText);
				p_beaconMiddle.transform.position = new Vector3 (m_inputBox [0].transform.position.x, 0, 0);
				iTween.MoveTo (m_parent, iTween.Hash ("y", 2f, "easeType", "linear", "time", 1f));
				yield return new WaitForSeconds (1f);
				Finish ();
			}
		}

		/// <summary>
		/// Starts the next MoveText round as a fresh coroutine for the box that is now element 0.
		/// </summary>
		private void continueDestroyBox(){
			StartCoroutine (MoveText ());
		}
	}
