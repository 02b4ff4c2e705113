/*
 * Runs a counting-by-tens exercise on a 10×10 chart of numbered cells: the player sees a start
 * value plus one to four tens and clicks the cell holding the sum. Start loads the prefabs, draws
 * six questions into m_listtopic as (start, 10) pairs, then BuildSectionUI builds the scene, the
 * 100 cells and the equation for question m_currentTest. Clicks come through MouseActions, or
 * iOSMouseActions on tablets, and start the SubmitAnswer coroutine. SubmitAnswer animates the
 * count across the chart, compares the clicked number with the sum and reports through PassTrouble
 * or Failing to Finish. NewTest destroys every instance and rebuilds for the current question, and
 * m_duringAnimation blocks input from a submit until that rebuild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CountingByTensOnTheHundredsChartManager : SectionManager {

	private GameObject m_bj;		// 背景
	private GameObject m_cube;		// 方块		
	private GameObject m_wire;		// 电线	
	private GameObject m_flag;		// flag
	private GameObject m_thunder;	// 雷electric
	private GameObject m_border;	// 线框	
	private GameObject m_table;		// 桌子
	private GameObject m_text;		// 文字 

	private float m_cubeW;		//方块宽
	private float m_cubeH;		//方块高
	/// <summary>
	/// m_obj is the last cell the pointer touched; on tablets it is any sender except the confirm
	/// button. m_obj2 is the highlighted cell, and on tablets a later up or exit only acts when it
	/// comes from this same cell.
	/// </summary>
	private GameObject m_obj;	//存储鼠标点击对象
	private GameObject m_obj2;	//存储鼠标选择对象 

	private GameObject m_enter;	//保存当前方块 

	/// <summary>
	/// Each level's pair holds the newest draw and the one before it. InitTopicnumber retries until
	/// they differ, so two consecutive questions never share a start value; only the current
	/// level's pair is used.
	/// </summary>
	private int m_level0Tens;	//10位数范围 
	private int m_lastLevel0Tens;	//当前随机10位数 
	private int m_level1Tens;	//10位数范围 
	private int m_lastLevel1Tens;	//当前随机10位数 
	private int m_level3Tens;	//10位数范围 
	private int m_lastLevel3Tens;	//当前随机10位数 
	private int m_level2Tens;	//10位数范围 
	private int m_lastLevel2Tens;	//当前随机10位数 
	
	/// <summary>
	/// Cells in chart order, so the cell labelled n sits at index n - 1; SubmitAnswer relies on
	/// this when it indexes by start value and by sum.
	/// </summary>
	private List<GameObject> m_listcube = new List<GameObject>();		//方格list	 
	private List<GameObject> m_listtext = new List<GameObject>();		//数字list	 
	/// <summary>
	/// Number copies made by SubmitAnswer animations, kept only so NewTest can destroy them.
	/// </summary>
	private List<GameObject> m_listtext1 = new List<GameObject>();		//保存动画文本list	 
	/// <summary>
	/// Two entries per question: index 2k is the start value (a multiple of 10) and index 2k + 1 is
	/// always 10. It is filled once in InitGameVariables and never cleared, so a rebuilt test shows
	/// the same question.
	/// </summary>
	private List<int> m_listtopic = new List<int>();					//题目数组	 
	private int m_maxTest = 6;		//题目数量 
	private int m_currentTest;		//当前题数 
	private bool m_currentTestIsCorrect;	//当前答题对错 

	/// <summary>
	/// Set when an answer is submitted and cleared only by NewTest; while it is true, MouseActions
	/// returns before doing anything.
	/// </summary>
	private bool m_duringAnimation;//是否执行动画 
	private int m_currentLevel;	//当前关卡 

	
	private GameObject m_bjPrefabs;			// 背景预制 
	private GameObject m_cubePrefabs;		// 强方预制 
	private GameObject m_wirePrefabs;		// 电线预制 
	private GameObject m_flagPrefabs;		// flag预制 
	private GameObject m_thunderPrefabs;	// 闪电预制 
	private GameObject m_borderPrefabs;	// 线框预制 
	private GameObject m_tablePrefabs;		// 桌子预制 
	private GameObject m_textPrefabs;	// 文字预制 
	//初始化全局变量 
	void Start () {
		
		BuildCommonUI();// 创建头部和脚部
		// Fills the prefab fields that InitAllfont and BuildSectionUI use, so it must come first.
		LoadAssetBundle();
		// Must run before BuildSectionUI, because InitTopic reads the pairs for m_currentTest from
		// m_listtopic.
		InitGameVariables();
		m_currentTest = 0;      //从第0次测试开始
		InitAllfont ();
		BuildSectionUI();


	}

	// Update is called once per frame
	void Update () {

	}

	protected override void LoadAssetBundle () {
		m_bjPrefabs			= p_assetBundle.LoadAsset<GameObject>("BG_section3_bj");
		m_cubePrefabs		= p_assetBundle.LoadAsset<GameObject>("section3_cube");
		m_wirePrefabs		= p_assetBundle.LoadAsset<GameObject>("section3_wire");
		m_flagPrefabs		= p_assetBundle.LoadAsset<GameObject>("section3_flag");
		m_thunderPrefabs	= p_assetBundle.LoadAsset<GameObject>("section3_thunder");
		m_borderPrefabs		= p_assetBundle.LoadAsset<GameObject>("section3_border");
		m_tablePrefabs		= p_assetBundle.LoadAsset<GameObject>("section3_table");
		m_textPrefabs		= p_assetBundle.LoadAsset<GameObject>("section3_text");
	}

	protected override void InitGameVariables () {
		//给m_currentLevel赋值 
		m_currentLevel = GameController.Instance.currentLevel;
		// Six calls give twelve entries, two per question.
		for( int i=0 ; i<m_maxTest ; i++){
			InitTopicnumber ();
		}
	}
	
	/// 初始化 题目数字数组 
	void InitTopicnumber(){
		//每次产生两个数，一个10倍数，一个10 
		if (m_currentLevel == 0) {
			// The last value starts at 0, so the first draw is always accepted; after that a
			// repeat of the previous start is drawn again.
			do {//产生数字 
				// Random.Range with int bounds excludes the upper bound, so this gives 1–9. Each
				// level lowers the bound by one so the sum stays on the chart: level 0 peaks at 90
				// + 10 = 100, and level 3 at 60 + 4 × 10 = 100.
				m_level0Tens = Random.Range (1, 10);
			} while(m_level0Tens == m_lastLevel0Tens);
			m_lastLevel0Tens = m_level0Tens;
			m_listtopic.Add (m_lastLevel0Tens * 10);
			m_listtopic.Add (10);
		}
		//数量2 
		if (m_currentLevel == 1) {
			do {
				// Gives 1–8, so the start is at most 80 and 80 + 2 × 10 = 100.
				m_level1Tens = Random.Range (1, 9);
			} while(m_level1Tens == m_lastLevel1Tens);
			m_lastLevel1Tens = m_level1Tens;
			m_listtopic.Add (m_lastLevel1Tens * 10);
			m_listtopic.Add (10);
		}
		//数量3 
		if (m_currentLevel == 2) {
			do {
				m_level2Tens = Random.Range (1, 8);
			} while(m_level2Tens == m_lastLevel2Tens);
			m_lastLevel2Tens = m_level2Tens;
			m_listtopic.Add (m_lastLevel2Tens * 10);
			m_listtopic.Add (10);
		}
		//数量4 
		if (m_currentLevel == 3) {
			do {
				m_level3Tens = Random.Range (1, 7);
			} while(m_level3Tens == m_lastLevel3Tens);
			m_lastLevel3Tens = m_level3Tens;
			m_listtopic.Add (m_lastLevel3Tens * 10);
			m_listtopic.Add (10);
		}
	}

	/// 初始化方格 
	void InitCube () {

		// Row-major layout: column i % 10 steps right one cell width and row i / 10 steps down one
		// cell height from the border's corner, inset by 0.2. Example: i = 23 gives column 3, row
		// 2, the name CC24 and the label 24. The "CC" prefix is what the mouse handlers test for,
		// and child 6 holds the label that SubmitAnswer parses.
		for (int i = 0; i < 100; i++) {
			GameObject cube = Instantiate (m_cube);
			cube.transform.position = new Vector2 (m_border.transform.position.x + m_cubeW / 2 + 0.2f + m_cubeW * (i % 10), m_border.transform.position.y - 0.2f - m_cubeH / 2 - m_cubeH * (i / 10));
			//命名CC为辨识当前点击的方格 
			cube.name = "CC" + (i + 1) + "";
			//设置方格上显示的数字，从1开始
			cube.transform.GetChild (6).GetComponent<TextMesh>().text = "" + (i + 1) + "";
			// Cells are parented to the border, so destroying the border in NewTest takes them
			// with it, besides the m_listcube cleanup.
			cube.transform.parent = m_border.transform;
			m_listcube.Add (cube);
		}

	}

	/// 初始化题目 
	void InitTopic () {
		// One text per token: the start, then level + 1 pairs of "+" and "10", then "=". Level 0
		// gives 4 items and level 3 gives 10. The x position steps one unit per item and starts
		// further left as the equation grows. The "=" lands at index 3 + 2 × level, which
		// SubmitAnswer uses to place the result.
		for (int i = 0; i < 4+m_currentLevel*2; i++) {
			GameObject text = Instantiate (m_text);
			text.transform.position = new Vector2 (-2-m_currentLevel + i, 4.8f);
			m_listtext.Add (text);
		}
		switch( m_currentLevel ){
		case 0:
			//依次是 数字 + 10 =
			m_listtext [0].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2] + "";
			m_listtext [1].GetComponent<TextMesh> ().text = "+";
			m_listtext [2].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2 + 1] + "";
			m_listtext [3].GetComponent<TextMesh> ().text = "=";
			//先让等号（用来显示最终结果）隐藏起来。然后在后面判断确认时设定true
			m_listtext [3].GetComponent<MeshRenderer>().enabled = false;
			break;
		case 1:
			m_listtext [0].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2] + "";
			m_listtext [1].GetComponent<TextMesh> ().text = "+";
			m_listtext [2].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2 + 1] + "";
			m_listtext [3].GetComponent<TextMesh> ().text = "+";
			m_listtext [4].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2 + 1] + "";
			m_listtext [5].GetComponent<TextMesh> ().text = "=";
			m_listtext [5].GetComponent<MeshRenderer>().enabled = false;
			break;
		case 2:
			m_listtext [0].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2] + "";
			m_listtext [1].GetComponent<TextMesh> ().text = "+";
			m_listtext [2].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2 + 1] + "";
			m_listtext [3].GetComponent<TextMesh> ().text = "+";
			m_listtext [4].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2 + 1] + "";
			m_listtext [5].GetComponent<TextMesh> ().text = "+";
			m_listtext [6].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2 + 1] + "";
			m_listtext [7].GetComponent<TextMesh> ().text = "=";
			m_listtext [7].GetComponent<MeshRenderer>().enabled = false;
			break;
		case 3:
			m_listtext [0].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2] + "";
			m_listtext [1].GetComponent<TextMesh> ().text = "+";
			m_listtext [2].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2 + 1] + "";
			m_listtext [3].GetComponent<TextMesh> ().text = "+";
			m_listtext [4].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2 + 1] + "";
			m_listtext [5].GetComponent<TextMesh> ().text = "+";
			m_listtext [6].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2 + 1] + "";
			m_listtext [7].GetComponent<TextMesh> ().text = "+";
			m_listtext [8].GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2 + 1] + "";
			m_listtext [9].GetComponent<TextMesh> ().text = "=";
			m_listtext [9].GetComponent<MeshRenderer>().enabled = false;
			break;
		}
	}

	protected override void BuildSectionUI () {
		//第三关小人的初始位置 
		p_player.transform.position = new Vector2 (-9.0f, -3.8f);
		//初始化
		m_bj = Instantiate (m_bjPrefabs, new Vector2 (100, 100), Quaternion.identity);
		// Only the sprite is handed to the scene's Background; the instance itself stays parked at
		// (100, 100).
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
		// m_cube, m_thunder and m_text are templates kept at (100, 100). Cells and labels are
		// cloned from them, and the thunder is moved in only on a wrong answer.
		m_cube	 		= Instantiate (m_cubePrefabs, 		new Vector2 (100, 100), Quaternion.identity);
		m_wire 			= Instantiate (m_wirePrefabs, 		new Vector2 (-4.94f, 2.83f), Quaternion.identity);
		m_flag 			= Instantiate (m_flagPrefabs, 		new Vector2 (-3.97f, 2.23f), Quaternion.identity);
		m_thunder 		= Instantiate (m_thunderPrefabs, 	new Vector2 (100, 100), Quaternion.identity);
		m_border 		= Instantiate (m_borderPrefabs, 	new Vector2 ( 0.22f, 3.86f), Quaternion.identity);
		m_table 		= Instantiate (m_tablePrefabs, 		new Vector2 (-4.65f, -2.48f) , Quaternion.identity);
		m_text			= Instantiate (m_textPrefabs, 		new Vector2 (100, 100), Quaternion.identity);
		//取出方格的宽高
		m_cubeW = m_cube.transform.GetChild (0).GetComponent<SpriteRenderer>().bounds.size.x;
		m_cubeH	= m_cube.transform.GetChild (0).GetComponent<SpriteRenderer>().bounds.size.y;
		//初始化方格
		InitCube ();
		//初始化题目
		InitTopic ();
	}

	//重新开启test（回复初始状态） 
	void RedoCurrentTest(){
		// m_currentTest is left unchanged, so the rebuild shows the same question.
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	/// <summary>
	/// Tablet flow: "down" on a cell highlights it and stores it in m_obj2, "up" submits only if it
	/// comes from that same cell, and "exit" from it clears every highlight. Child 0 is the plain
	/// background and child currentLevel + 1 is that level's highlight sprite.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString){
		if (sender != p_iOSConfirmButton) {
			m_obj = sender;
		}
		string str = sender.name.Substring (0 , 2);
		if (str == "CC") {
			if( eventString == "down"){
				m_enter=sender;
				m_obj = sender;
				
				//设置鼠标进入显示粉色背景
				m_obj.transform.GetChild (0).GetComponent<SpriteRenderer>().enabled = false;
				m_obj.transform.GetChild (m_currentLevel + 1).GetComponent<SpriteRenderer>().enabled = true;
				m_obj2 = m_obj;
			}
			if (eventString == "up" && sender == m_obj2) {
				m_duringAnimation = true;	//设置动画进行中 
				m_obj2 = sender;
				//切换方格背景颜色
				m_obj2.transform.GetChild (0).GetComponent<SpriteRenderer>().enabled = false;
				m_obj2.transform.GetChild (m_currentLevel + 1).GetComponent<SpriteRenderer>().enabled = true;
				StartCoroutine (SubmitAnswer (m_obj2));
			}
			if( eventString == "exit" && sender == m_obj2){
				m_enter = null;
				for (int i = 0; i < m_listcube.Count; i++) {
					// Turns off the sprite on every child except the last, then turns child 0 back
					// on, which returns each cell to its plain look.
					for (int j = 0; j < m_listcube[i].transform.childCount-1; j++) {
						m_listcube [i].transform.GetChild (j).GetComponent<SpriteRenderer>().enabled = false;
					}
					//让初始颜色的背景设置为白色
					m_listcube [i].transform.GetChild (0).GetComponent<SpriteRenderer>().enabled = true;
				}
				m_obj2 = null;
			}
		}

	}
	/// 动作方法 
	protected override void MouseActions (GameObject sender, string eventString) {
		//条件判定：上次动作未结束不能进行下一次 
		if (m_duringAnimation == true) {
			return;
		}
		//调用父类的MouseActions方法
		base.MouseActions (sender, eventString);

		// base.MouseActions may set p_blocked, so this check has to follow the call.
		if (p_blocked == true) {
			return;
		}

		// Handled before the status-bar check below, so redo works even if its button sits under
		// the status bar.
		if (sender == p_redo && eventString == "down") {
			//重新开启test
			RedoCurrentTest ();
			ChangeiOSConfirmButton(false);
		}
		
		//关闭头部和脚部按钮功能  
		if( sender.transform.parent == p_statusBar.transform){
			return;
		}
		
		if (ResourceManager.Instance.isTablet == true) {
			//ipad端鼠标事件 
			iOSMouseActions (sender, eventString);
			
		} else {
			string str = sender.name.Substring (0 , 2);
			if (str == "CC") {
				// Desktop flow: hovering highlights a cell, a single "down" submits at once, and
				// "exit" clears highlights on all cells, whichever cell was left.
				if(eventString == "enter"){
				//鼠标进入方格更改方格背景
					m_obj = sender;
					//设置鼠标进入显示粉色背景
					m_obj.transform.GetChild (0).GetComponent<SpriteRenderer>().enabled = false;
					m_obj.transform.GetChild (m_currentLevel + 1).GetComponent<SpriteRenderer>().enabled = true;
					m_obj2 = m_obj;
				}
					
				if( eventString == "down"){
						
					m_duringAnimation = true;	//设置动画进行中 
					m_obj2 = sender;
					//切换方格背景颜色
					m_obj2.transform.GetChild (0).GetComponent<SpriteRenderer>().enabled = false;
					m_obj2.transform.GetChild (m_currentLevel + 1).GetComponent<SpriteRenderer>().enabled = true;
					StartCoroutine (SubmitAnswer (m_obj2));
				}
					
				if (eventString == "exit") {
						
					//检测所有方格将所有孩子物体对应的图片放到不可见（用结果List中对象的ChildCount） 
					for (int i = 0; i < m_listcube.Count; i++) {
						for (int j = 0; j < m_listcube[i].transform.childCount-1; j++) {
							m_listcube [i].transform.GetChild (j).GetComponent<SpriteRenderer>().enabled = false;
						}
						//让初始颜色的背景设置为白色
						m_listcube [i].transform.GetChild (0).GetComponent<SpriteRenderer>().enabled = true;
					}
				}
			}
		}
	}

	/// 答案确认 
	IEnumerator SubmitAnswer (GameObject gameobj) {
		//取出所点方格上的数字
		int num = int.Parse(gameobj.transform.GetChild (6).GetComponent<TextMesh>().text);
		//正确答案
		int num2 = m_listtopic [m_currentTest * 2]+10*(m_currentLevel+1);
		yield return new WaitForSeconds(0.1f);
		//做一个动画文本（数字）从上往下落
		GameObject animationText = Instantiate (m_text);
		animationText.GetComponent<TextMesh> ().text = "" + m_listtopic [m_currentTest * 2] + "";
		animationText.transform.position = m_listtext [0].transform.position;
		m_listtext1.Add (animationText);	//把落下的数字放进list保存并销毁避免影响之后操作
		//数字动画
		iTween.MoveTo (animationText, iTween.Hash ("y", animationText.transform.position.y - 1, "time", 0.3f,   "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.3f);
		//动画执行完后移动到起始数字所在的方块处
		iTween.MoveTo (animationText, iTween.Hash ("x", m_listcube[m_listtopic [m_currentTest * 2]-1].transform.GetChild (6).position.x, "y", m_listcube[m_listtopic [m_currentTest * 2]-1].transform.GetChild (6).position.y, "time", 1.0f,   "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (1.05f);
		animationText.transform.position = new Vector2 (100, 100);	//将数字移动到远处看不见
		m_listcube[m_listtopic [m_currentTest * 2]-1].transform.GetChild (m_currentLevel + 1).GetComponent<SpriteRenderer>().enabled = true;
		//延迟改变下颜色
		yield return new WaitForSeconds (0.1f);
		//循环方格各种变化（level得到列表格子数）
		for (int i = 0; i < m_currentLevel+2; i++) {
			//点击对应颜色变化，还原成最开始初始状态
			m_listcube[m_listtopic [m_currentTest * 2]-1].transform.GetChild (m_currentLevel + 1).GetComponent<SpriteRenderer>().enabled = false;
			// From the second pass on, this returns the start cell to plain. After the loop, only
			// the cells from start + 10 up to the sum, plus the clicked cell, stay highlighted.
			m_listcube[m_listtopic [m_currentTest * 2]-1].transform.GetChild (0).GetComponent<SpriteRenderer>().enabled = true;
			//依次点亮每隔10的方格
			m_listcube [m_listtopic [m_currentTest * 2]+ i*10 - 1].transform.GetChild (m_currentLevel + 1).GetComponent<SpriteRenderer>().enabled = true;
			m_listcube [m_listtopic [m_currentTest * 2]+ i*10 - 1].transform.GetChild (0).GetComponent<SpriteRenderer>().enabled = false;
			yield return new WaitForSeconds(0.2f);
			m_listcube [m_listtopic [m_currentTest * 2]+ i*10 - 1].transform.GetChild (m_currentLevel + 1).GetComponent<SpriteRenderer>().enabled = false;
			//再将该方格和所点方格设为选中颜色
			m_listcube [m_listtopic [m_currentTest * 2]+ i*10 - 1].transform.GetChild (m_currentLevel + 1).GetComponent<SpriteRenderer>().enabled = true;
			gameobj.transform.GetChild (m_currentLevel + 1).GetComponent<SpriteRenderer>().enabled = true;
			yield return new WaitForSeconds(0.2f);
		}
		yield return new WaitForSeconds((m_currentLevel+1)*0.2f + 0.1f);
		//把等号显示出来
		m_listtext [3 + m_currentLevel*2].GetComponent<MeshRenderer>().enabled = true;
		//后面方块选择失效
		for (int i = 0; i < m_listcube.Count; i++) {
			// With every cell's collider off, the chart takes no further clicks until NewTest
			// rebuilds it.
			m_listcube[i].GetComponent<BoxCollider2D>().enabled = false;
		}
		//关键判定，这两个数值在动画开始前计算过，将num(方格上显示的数字)和num2进行对比
		if (num == num2) {
			//成功:做一个动画文本（数字）从点击的方块上面飘到等号之后
			GameObject animationText2 = Instantiate (m_text);
			// A copy of the clicked label floats to one unit right of the "=", then the flag
			// travels to the clicked cell.
			animationText2.transform.position = gameobj.transform.GetChild (6).transform.position;
			animationText2.GetComponent<TextMesh> ().text = gameobj.transform.GetChild (6).GetComponent<TextMesh> ().text;
			m_listtext1.Add (animationText2);	//将飘走的数字放进list并销毁
			//飘走动画
			iTween.MoveTo (animationText2, iTween.Hash ("x", m_listtext[3 + m_currentLevel*2].transform.position.x+1, "y", m_listtext[3 + m_currentLevel*2].transform.position.y, "time", 1.0f,   "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (1.05f);
			//小旗子移动到所点方块处
			iTween.MoveTo (m_flag, iTween.Hash ("x", gameobj.transform.position.x, "y", gameobj.transform.position.y, "time", 1.2f,   "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (1.25f);
			//执行成功函数
			PassTrouble ();
		} else {
			//失败做切换
			m_thunder.transform.position = gameobj.transform.position;		//闪电移动到所点方块处
			yield return new WaitForSeconds (0.2f);
			// Swaps the thunder's first sprite for its second.
			m_thunder.transform.GetChild (0).GetComponent<SpriteRenderer>().enabled = false;
			m_thunder.transform.GetChild (1).GetComponent<SpriteRenderer>().enabled = true;
			yield return new WaitForSeconds (0.25f);
			//闪电的父物体设为所点方块
			m_thunder.transform.parent = gameobj.transform;
			// The thunder was parented to the cell just before this, so it falls with the cell and
			// is among the children visited here. Raising each sprite's sortingOrder by 6 and
			// fixing SetSortingOrder children at 12 raises the cell's drawing order for the fall.
			for (int i = 0; i < gameobj.transform.childCount; i++) {
				//将所点方块子物体的renderer组件的排列层级+6
				if( gameobj.transform.GetChild (i).GetComponent<SpriteRenderer> () != null ){
					gameobj.transform.GetChild (i).GetComponent<SpriteRenderer> ().sortingOrder = gameobj.transform.GetChild (i).GetComponent<SpriteRenderer> ().sortingOrder + 6;
				}
				//移除SetSortingOrder组件并将排序设为12
				if( gameobj.transform.GetChild (i).GetComponent<SetSortingOrder> () != null ){
					Destroy(gameobj.transform.GetChild (i).GetComponent<SetSortingOrder> ());
					gameobj.transform.GetChild (i).GetComponent<Renderer> ().sortingOrder = 12;
				}
			}
			//然后最后将方块上的electric层级放到最上面
			m_thunder.transform.GetChild (1).GetComponent<SpriteRenderer>().sortingOrder = m_thunder.transform.GetChild (1).GetComponent<SpriteRenderer>().sortingOrder + 6;
			yield return new WaitForSeconds (0.1f);
			//被提交的方格下坠
			iTween.MoveTo (gameobj, iTween.Hash ("y", -4.9f + 0.12f, "time", 1.0f,   "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds (1.00f);
			//光标移动到下坠后的终点处
			p_beaconMiddle.transform.position = new Vector2 (gameobj.transform.position.x - m_cubeW/2, 0f);
			//在等号后显示正确结果
			GameObject animationText2 = Instantiate (m_text);
			// The sum num2 is written one unit right of the "=", the same spot a correct answer
			// floats to.
			animationText2.transform.position = new Vector2 (m_listtext[3 + m_currentLevel*2].transform.position.x+1,
			                                                 m_listtext[3 + m_currentLevel*2].transform.position.y);
			animationText2.GetComponent<TextMesh> ().text = "" + num2 + "";
			m_listtext1.Add (animationText2);		//   将放进list中并销毁
			yield return new WaitForSeconds (0.3f);	//	 执行失败函数

			Failing();
		}
	}

	/// 成功函数 
	void PassTrouble () {
		// Set again here, so input stays blocked after the result until NewTest clears it.
		m_duringAnimation = true;
		m_currentTestIsCorrect = true;
		Finish ();
	}

	/// 失败函数 
	void Failing () {
		m_duringAnimation = true;
		m_currentTestIsCorrect = false;
		Finish ();
	}

	/// 给文字设置字体 
	void InitAllfont () {
		// Changes the prefab asset itself, so copies made after this use the font; this runs before
		// BuildSectionUI, so the first m_text copy has it too.
		m_textPrefabs.GetComponent<TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	
	/// 重新开启test 
	protected override void NewTest () {
		//所有保存的物体摧毁
		DesstroyList (m_listcube);
		DesstroyList (m_listtext);
		DesstroyList (m_listtext1);
		Destroy (m_bj);
		Destroy (m_cube);
		Destroy (m_wire);
		Destroy (m_flag);
		Destroy (m_thunder);
		// The cells parented to the border go with it; m_listcube was already cleared, so no
		// destroyed cell stays listed.
		Destroy (m_border);
		Destroy (m_table);
		Destroy (m_text);
		//摧毁对象初始化
		m_cubeW = 0;
		m_cubeH = 0;

		m_enter = null;
		// This is the only place in this class that lets input through again after a submit.
		m_duringAnimation = false;
		//重新初始化
		BuildSectionUI ();
		ChangeiOSConfirmButton(false);
	}
	
	/// 摧毁动态创建的List对象 
	void DesstroyList (List<GameObject> list) {
		// Unity defers Destroy to the end of the frame, but Clear empties the list at once, so
		// BuildSectionUI can refill it in the same call.
		for (int i = 0; i < list.Count; i++) {
			Destroy (list [i]);
		}
		list.Clear ();
	}

	/// 失败 
	void UpdatePlayerOnFailure () {
		//调用父类的UpdatePlayerOnFailure方法
		base.UpdatePlayerOnFailure ();
	}

	void StartAnimation () {
	}

	void Finish () {
		if (m_currentTestIsCorrect == true) {
			// Only a correct answer advances the question, so after a failure the rebuilt test
			// repeats the same pair. percent is the share done: the third correct answer gives 3 /
			// 6 = 0.5.
			m_currentTest++;
			float percent = (float)m_currentTest / (float)m_maxTest;
			//调用父类的成功方法
			base.UpdatePlayerOnSuccess ();
			base.UpdateStatusBarOnSuccess (percent);
		} else {
			// Forwards to the base class's failure handling.
			UpdatePlayerOnFailure ();
			base.UpdateStatusBarOnFailure ();
		}

	}

	IEnumerator WaitOnFailure () {
		// Waits one second, then lets the base class finish the test.
		yield return new WaitForSeconds (1.0f);
		base.OnTestFinished ();
	}
	
}
