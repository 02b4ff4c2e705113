/*
 * Runs one find-the-primes page. A row of numbers is shown, and each clicked number n becomes a
 * column of n squares that a coroutine reshapes into columns of equal height. A single row of
 * squares marks a prime, and taller columns mark a composite shown as columns × height. Start
 * loads the prefabs, fills m_Num with four pages of numbers for the current level, and then
 * BuildSectionUI lays out page m_currentTest, counting its primes into m_clickNum and sizing the
 * number line to their sum. MouseActions locks input and calls SetRect, which starts MoveRect;
 * MoveRect either unlocks input for the next prime or calls Finish, and NewTest destroys the page
 * objects and rebuilds for the current m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 寻找质数...section启动与结束脚本
/// </summary>
/// 
public class FindThePrimesManager : SectionManager {
	private GameObject m_parent;									//装数字的父对象
	private GameObject m_rectParent;								//方格的父对象
	private GameObject m_BK;										//背景图
	private GameObject  m_downRects;								//下面方格部分+数轴
	private GameObject m_hand;										//手指
	/// <summary>
	/// Holds the number object that is selected or being animated, not a value; MoveRect reads its
	/// name and text, and it is cleared after a prime when more primes remain.
	/// </summary>
	private GameObject m_button;									//数字
	private GameObject  m_iosClickObj;								//ios显示触摸层				
	/// <summary>
	/// Collects the bottom square of each column of every confirmed prime, so its count is the sum
	/// of the primes found so far and sets where the next number's column starts.
	/// </summary>
	private List<GameObject> m_rect = 								//存放移动到一行的方格
		new List<GameObject>();
	/// <summary>
	/// Buttons still in play; a number confirmed as prime is removed so it is not shown again when
	/// the others are re-enabled.
	/// </summary>
	private List<GameObject>  m_buttons = 							//存放数字
		new List<GameObject>();

	private int m_currentTest;										//当前Section页数
	private bool m_currentTestIsCorrect;							//正确性
	private bool m_duringAnimation;									//动画过程禁止点击
	private int m_currentLevel;										//当前关卡
	private int[][] m_Num;											//数字数组
	private int m_rectNum;											//要该上面出现的方格数
	/// <summary>
	/// BuildSectionUI sets this to the count of primes on the page, and each click lowers it, so
	/// reaching zero after a prime ends the page.
	/// </summary>
	private int m_clickNum;											//点击次数
	/// <summary>
	/// InitGameVariables resets this to 4; it sizes m_Num and is the divisor for progress in
	/// Finish.
	/// </summary>
	private int m_maxTest = 7;										//每关最大页数
	/// <summary>
	/// Re-read from the prefab width in each BuildSectionUI before being multiplied by m_rectScale,
	/// so the scale never compounds across pages.
	/// </summary>
	private float m_rectSize;										//方格大小*系数
	private float m_rectPrefabSize;									//方格大小
	/// <summary>
	/// Unscaled minus scaled square width, zero at scale 1; the number line and the squares' base y
	/// are lowered by it when squares are scaled down.
	/// </summary>
	private float m_value;											//方格差值
	private float m_rectScale;										//方格系数

	//资源包中的资源
	private GameObject m_BKPrefab;				
	private GameObject m_buttonPrefab;
	private GameObject m_downPrefab;			
	private GameObject m_handPrefab;				
	private GameObject m_rectPrefab;	
	private GameObject m_lLinePrefab;
	private GameObject m_UpLinePrefab;	

	/// <summary>
	/// section启动函数
	/// </summary>
	void Start () {
		BuildCommonUI();												//搭建Section通用界面
		LoadAssetBundle(); 												//资源包中资源

		// Must follow LoadAssetBundle because it reads m_rectPrefab and m_BKPrefab.
		InitGameVariables();											//初始化游戏变量
		m_currentTest = 0;												//当前及页数为0
		// Comes after m_currentTest is zeroed because it builds from m_Num[m_currentTest].
		BuildSectionUI();												//搭建Section界面
	}

	/// <summary>
	/// 每帧执行函数
	/// </summary>
	void Update () {}

	/// <summary>
	/// 获取资源包中的资源对象
	/// </summary>
	protected override void LoadAssetBundle(){
		//字体
		Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
		//获取预置
		m_BKPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_bj");
		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_button");
		//字体设置
		m_buttonPrefab.transform.Find("text").GetComponent<TextMesh>().font = defaultChineseFont;
		// Setting the font on the prefab itself means every button instantiated later, and every
		// text clone copied from one in MoveRect, inherits it.
		m_buttonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
		//获取预置
		m_downPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_Down");
		m_handPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_hand");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_Rect");
		m_UpLinePrefab = p_assetBundle.LoadAsset<GameObject>("Section4_UpLine");
		m_lLinePrefab = p_assetBundle.LoadAsset<GameObject>("Section4_LLine");
	}

	/// <summary>
	/// 初始化搜索游戏变量
	/// </summary>
	protected override void InitGameVariables(){
		//当前关卡
		m_currentLevel = GameController.Instance.currentLevel;
		//本关卡最大题数
		m_maxTest = 4;
		//创建数组
		m_Num = new int[m_maxTest][];
		//根据题目索引赋值
		for (int i = 0; i < m_maxTest; i++) {
			//第一题，自然数
			if(i == 0){
				// Level 0, page 1: 2, 3, 4, 5.
				if(m_currentLevel == 0){
					m_Num[i] = new int[4];
					for (int j = 0; j < 4; j++) {
						m_Num[i][j] = j+2;
					}
				}else if(m_currentLevel == 1){
					m_Num[i] = new int[5];
					for (int j = 0; j < 5; j++) {
						// Level 1, page 1: 16 to 20.
						m_Num[i][j] = j+16;
					}
				}
			}
			//第二题，连续有序
			else if(i == 1){
				if(m_currentLevel == 0){
					m_Num[i] = new int[6];
					for (int j = 0; j < 6; j++) {
						// Level 0, page 2: 5 to 10.
						m_Num[i][j] = j + 5;
					}
				}else if(m_currentLevel == 1){
					m_Num[i] = new int[10];
					for (int j = 0; j < 10; j++) {
						// Level 1, page 2: 10 to 19.
						m_Num[i][j] = j + 10;
					}
				}
			}
			//第三题，离散无序
			else if(i == 2){
				if(m_currentLevel == 0){
					m_Num[i] = new int[9];
					for (int j = 0; j < 9; j++) {
						// Level 0, page 3: 2 to 10.
						m_Num[i][j] = j + 2;
					}
				}else if(m_currentLevel == 1){
					m_Num[i] = new int[7];
					for (int j = 0; j < 7; j++){
						// Random.Range with int arguments excludes the upper bound, so values are
						// 10 to 20.
						m_Num[i][j] = Random.Range(10,21);
						for (int k = 0; k < j; k++){
							if(m_Num[i][j] == m_Num[i][k]){
								// A duplicate of an earlier entry steps j back so the same slot is
								// drawn again, giving seven distinct values out of the eleven
								// possible.
								j--;
								break;
							}
						}
					}
				}
			}
			//第四题，连续有序
			else if(i == 3){
				if(m_currentLevel == 0){
					m_Num[i] = new int[6];
					for (int j = 0; j < 6; j++) {
						// Level 0, page 4: 10 to 15.
						m_Num[i][j] = j + 10;
					}
				}else if(m_currentLevel == 1){
					m_Num[i] = new int[10];
					for (int j = 0; j < 10; j++) {
						// Level 1, page 4: 20 to 29.
						m_Num[i][j] = j + 20;
					}
				}
			}
		} 
		//正确性
		m_currentTestIsCorrect = true;
		//方格预置大小
		m_rectPrefabSize = m_rectPrefab.GetComponent<Renderer>().bounds.size.x;
		//背景
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
	}


	/// <summary>
	/// 搭建Section界面
	/// </summary>
	protected override void BuildSectionUI(){
		//对象初始化
		m_parent = new GameObject("Parent");
		m_rectParent = new GameObject("Rect");
		m_BK = Instantiate(m_BKPrefab);
		// The lower strip is parented to the background, so destroying m_BK in NewTest removes it
		// too, and scrolling m_BK in MoveRect carries it along.
		m_downRects = Instantiate(m_downPrefab);
		//挂父对象
		m_downRects.transform.SetParent(m_BK.transform);
		//移动位置
		m_BK.transform.position = new Vector3(8.0f, 0, 0);
		m_downRects.transform.position = new Vector3(0, -5.05f, 0);
		//方格大小
		m_rectSize = m_rectPrefab.GetComponent<Renderer>().bounds.size.x;
		//方格系数
		m_rectScale = 1;
		//最大值
		int max = 0;
		//点击次数
		m_clickNum = 0;
		//要生成的方格数
		int rectNum = 0;
		//根据数组摆放
		for (int i = 0; i < m_Num[m_currentTest].Length; i++) {
			//数组摆放位置
			GameObject rect = Instantiate(m_buttonPrefab);
			rect.name = m_Num[m_currentTest][i].ToString();
			rect.transform.Find("text").GetComponent<TextMesh>().text = rect.name;
			rect.transform.SetParent(m_parent.transform);
			//P0坐标点为左上角最开始的数字，依从左往右，从上往下摆放
			rect.transform.position = new Vector3(-6.4f + i*1.6f - 0.8f, 4f, 0);
			rect.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			//添加点击事件
			rect.AddComponent<BoxCollider2D>();
			// The collider and OnMouseAction make the number clickable; MouseActions destroys both
			// once it is chosen, so it cannot be chosen twice.
			rect.AddComponent<OnMouseAction>();
			m_buttons.Add(rect);
			//取最大数
			if(m_Num[m_currentTest][i] > max){
				max = m_Num[m_currentTest][i];
			}
			//寻找质数
			bool a = true;
			// Trial division from 2 to n − 1: 9 hits 3 and is composite, while 7 has no divisor
			// and stays prime.
			for (int j = 2; j < m_Num[m_currentTest][i]; j++) {
				//任何能被2到它本身前的数整除都不会是质数
				if(m_Num[m_currentTest][i] % j == 0)
					a = false;
			}
			// Each prime adds its value to the axis length in squares and one needed click; for
			// level 0 page 1 (2, 3, 4, 5) that gives rectNum 10 and m_clickNum 3.
			if(a){
				//点击次数决定方格上升次数
				rectNum += m_Num[m_currentTest][i];
				m_clickNum++;
			}
		}
		//根据最大数得到方格系数			
		//这里(12,20)是人为确定的方格数约束
		if(max > 20){
			// The largest number picks the square scale: level 1 page 4 (max 29) uses 0.5, level 0
			// page 4 (max 15) uses 0.75, and level 0 page 1 (max 5) uses 1.
			m_rectScale = 0.5f;
		}else if(max > 12){
			m_rectScale = 0.75f;
		}else{
			m_rectScale = 1;
		}
		//算出方块大小
		m_rectSize *= m_rectScale;
		//得到大方块与拼接的方块差值
		m_value = m_rectPrefabSize - m_rectSize;
		//数轴移动位置
		float posX = m_downRects.transform.Find("L").position.x + m_downRects.transform.Find("L").GetComponent<Renderer>().bounds.size.x;
		// R's x is set rectNum square widths past L's right edge, so 10 squares of width w put R
		// 10w past it; L, R and bk then drop by m_value.
		posX = posX + m_rectSize * rectNum;
		//右边移动
		m_downRects.transform.Find("R").position = new Vector3(posX,
		                                                       m_downRects.transform.Find("R").position.y - m_value, 0);
		//左边移动
		m_downRects.transform.Find("L").position = new Vector3(m_downRects.transform.Find("L").position.x,
			                                                   m_downRects.transform.Find("L").position.y - m_value, 0);
		//背景移动
		m_downRects.transform.Find("bk").position = new Vector3(m_downRects.transform.Find("bk").position.x,
		                                                       m_downRects.transform.Find("bk").position.y - m_value, 0);
		//正确性判断
		m_currentTestIsCorrect = true;
		p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0);
		// The player's y is L's y plus half of L's height plus half of the player's height.
		p_player.transform.position = new Vector3(-8.6f, m_downRects.transform.Find("L").position.y + 
		                                         (m_downRects.transform.Find("L").GetComponent<Renderer>().bounds.size.y + 
		                                          p_player.GetComponent<Renderer>().bounds.size.y)/2, 0);
		// Sort order 100 draws the player above sprites with a lower order in its sorting layer.
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}

	
	/// <summary>
	/// 鼠标点击函数
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString){
		//动画过程禁止点击
		if(m_duringAnimation)
			return; 

		// Input during an animation never reaches the base handler; p_blocked, read after it, can
		// end handling here.
		base.MouseActions(sender, eventString);	//鼠标点击操作
		if(p_blocked)
			return;
		//重玩
		if (sender == p_redo && eventString == "down")
			RedoCurrentTest();
		//防止误操作状态栏
		if (sender.transform.parent == p_statusBar.transform)
			return;
		//平板端处理，按下后放大，再点击另一个则原来的恢复大小，抬起后执行
		if(ResourceManager.Instance.isTablet)
		{
			// On tablets a press only selects: the previous choice shrinks back to 0.8 and the
			// pressed number grows to 1.
			if (eventString == "down")
			{
				if(m_button)
					m_button.transform.localScale = new Vector3(0.8f, 0.8f);
				sender.transform.localScale = new Vector3(1f, 1f, 1);
				m_button = sender;
			}
			// Leaving the selected number cancels the selection, so a later release does nothing.
			if (eventString == "exit" && m_button   && sender == m_button)
			{
				sender.transform.localScale = new Vector3(0.8f, 0.8f, 1);
				m_button = null;
			}
			// Release commits the selection; the steps mirror the desktop down branch, but the
			// components are removed from m_button.
			if (eventString == "up" && m_button)
			{
				m_duringAnimation = true;
				sender.transform.localScale = new Vector3(0.8f, 0.8f, 1);
				sender.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
				Destroy(m_button.GetComponent<BoxCollider2D>());
				Destroy(m_button.GetComponent<OnMouseAction>());
				for (int i = 0; i < m_buttons.Count; i++) {
					// Every button sprite is hidden during the animation, not only the chosen one;
					// MoveRect shows the others again if primes remain.
					m_buttons[i].GetComponent<SpriteRenderer>().enabled = false;
				}
				// Counts down remaining primes; a composite click also lowers it, but that path
				// ends the page through Finish.
				m_clickNum--;
				SetRect();
			}
		}
		//非平板端处理，按下后直接执行，鼠标移入放大，移出恢复
		else{
			// On desktop a press commits at once; enter and exit only give hover feedback.
			if (eventString == "down")
			{
				m_duringAnimation = true;
				sender.transform.localScale = new Vector3(0.8f, 0.8f, 1);
				sender.transform.Find("text").GetComponent<TextMesh>().color = Color.gray;
				m_button = sender;
				Destroy(m_button.GetComponent<BoxCollider2D>());
				Destroy(m_button.GetComponent<OnMouseAction>());
				for (int i = 0; i < m_buttons.Count; i++) {
					m_buttons[i].GetComponent<SpriteRenderer>().enabled = false;
				}
				m_clickNum--;
				SetRect();
			}
			if (eventString == "enter")
			{
				sender.transform.localScale = new Vector3(1f, 1f, 1);
			}
			if (eventString == "exit")
			{
				sender.transform.localScale = new Vector3(0.8f, 0.8f, 1);
			}
		}
	}

	/// <summary>
	/// 开始新题
	/// </summary>
	protected override void NewTest(){
		//毁掉父节点
		Destroy(m_parent);
		// m_rectParent holds all squares and m_BK holds the number line, so these destroys clear
		// the page; the lists are cleared because they refer to destroyed objects.
		Destroy(m_rectParent);
		Destroy(m_BK);
		m_rect.Clear();
		m_buttons.Clear();
		BuildSectionUI();
		// Cleared after the rebuild, re-enabling clicks that were locked during the last
		// animation.
		m_duringAnimation = false;
	}

	/// <summary>
	/// 重玩
	/// </summary>
	private void RedoCurrentTest(){
		if(ResourceManager.Instance.isTablet){
			ChangeiOSConfirmButton(false);
		}
		// A redo counts as a failure for the current test after rebuilding it (BuildSectionUI
		// resets the flag).
		//移除上一个并重新开始游戏
		NewTest();
		m_currentTestIsCorrect = false;
	}

	/// <summary>
	/// Forwards to the SectionManager implementation; Finish calls this one on failure.
	/// </summary>
	void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure();
	}
	void Finish(){
		//展示结果
		p_player.SetActive(true);
		//通过
		if (m_currentTestIsCorrect){
			// Only a correct page advances m_currentTest; the float casts keep the division
			// fractional, so after the second page x is 2/4 = 0.5 instead of integer 0.
			m_currentTest++;
			float x = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(x);
		}
		else{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// 移动方格函数
	/// </summary>
	private void SetRect(){
		List<List<GameObject>> rects = new List<List<GameObject>>();
		rects.Add(new List<GameObject>());
		//方格产出
		for (int i = 0; i < int.Parse(m_button.name); i++) {
			// Builds a single column of n squares for the chosen number n, kept in the first inner
			// list.
			rects[rects.Count-1].Add( Instantiate(m_rectPrefab));
			rects[rects.Count-1][rects[rects.Count-1].Count-1].transform.SetParent(m_rectParent.transform);
			// The column starts right of L, offset by m_rect.Count squares, past the squares of
			// primes already confirmed: after 2 and 3 it starts 5 squares in.
			float x = m_downRects.transform.Find("L").position.x + 
				m_downRects.transform.Find("L").GetComponent<Renderer>().bounds.size.x +
					m_rect.Count * m_rectSize;
			// Square i sits i widths above the base y; the m_value/2 term lowers the base for
			// scaled squares.
			rects[rects.Count-1][rects[rects.Count-1].Count-1].transform.position = new Vector3(
				x,-4.585f + m_rectSize*i-m_value/2, 0);
			rects[rects.Count-1][rects[rects.Count-1].Count-1].transform.localScale = new Vector3(m_rectScale, m_rectScale, 0);
			// Squares stay hidden until MoveRect shows them after the number text lands.
			rects[rects.Count-1][rects[rects.Count-1].Count-1].SetActive(false);
		}
		//复制该数字，对该数字进行处理
		GameObject MoveText = Instantiate(m_button.transform.Find("text").gameObject);
		MoveText.transform.position = m_button.transform.Find("text").position;
		MoveText.GetComponent<TextMesh>().color = Color.blue;
		//移动该数字到指定位置
		iTween.MoveTo(MoveText,iTween.Hash("x",rects[rects.Count-1][rects[rects.Count-1].Count-1].transform.position.x + m_rectSize/2,
		                                   "y",rects[rects.Count-1][rects[rects.Count-1].Count-1].transform.position.y + m_rectSize,
		                                   "easeType", "Linear",
		                                   "time", 0.5f));

		// Layout and the prime or composite verdict continue in the coroutine; m_duringAnimation
		// stays set until it ends.
		StartCoroutine(MoveRect(rects,MoveText));
	}
	/// <summary>
	/// 方格排列动画
	/// </summary>
	IEnumerator MoveRect(List<List<GameObject>> Rects , GameObject MoveText){
		// 0.55 s lets the 0.5 s text flight finish before the squares appear.
		yield return new WaitForSeconds(0.55f);
		//显示方格
		for (int i = 0; i < Rects[0].Count; i++) {
			Rects[0][i].SetActive(true);
		}
		//复制手指响应
		m_hand = Instantiate(m_handPrefab);
		m_hand.transform.position = Rects[0][Rects[0].Count-1].transform.position;
		m_hand.transform.SetParent(m_parent.transform);
		yield return new WaitForSeconds(0.25f);
		//移除该数字
		Destroy(MoveText);
		bool TempBool = false;
		Rects.Add(new List<GameObject>());
		//循环次数
		int loop = Rects[0].Count;
		//移动速度
		float speed = 0.3f;
		// Columns over 15, level 2 and scaled-down squares animate at 0.15 s per step instead of
		// 0.3 s.
		if(loop > 15 || m_currentLevel == 2 || m_value != 0)
			speed = 0.15f;
		else
			speed = 0.3f;
		//前n/2次的循环
		for (int i = 0;i < loop/2;i++){
			//手指和方格移动
			m_hand.transform.position = Rects[0][Rects[0].Count-1].transform.position;
			// First phase: n/2 times (integer division) the top square of column 0 steps right and
			// drops to height i in column 1, so 7 becomes columns of 4 and 3, and 6 becomes 3 and
			// 3.
			iTween.MoveTo(Rects[0][Rects[0].Count-1],iTween.Hash("x",Rects[0][Rects[0].Count-1].transform.position.x+m_rectSize,
			                                                     "easeType", "Linear",
			                                                      "time", speed));
			iTween.MoveTo(m_hand,iTween.Hash("x",Rects[0][Rects[0].Count-1].transform.position.x+m_rectSize,
			                                                     "easeType", "Linear",
			                                                     "time", speed));
			yield return new WaitForSeconds(speed+0.05f);
			iTween.MoveTo(Rects[0][Rects[0].Count-1],iTween.Hash("y",Rects[0][0].transform.position.y + m_rectSize*i,
			                                                     "easeType", "Linear",
			                                                     "time", speed));
			yield return new WaitForSeconds(speed+0.05f);
			//移除方格至轴线
			Rects[1].Add(Rects[0][Rects[0].Count-1]);
			Rects[0].Remove(Rects[0][Rects[0].Count-1]);
		}
		//根据结果对轴线上方格上升判断
		//偶数最下面轴线数量 == 最上面轴线数量 时 动画停止
		//奇数最下面轴线数量 == + 1 最上面轴线数量 时 动画停止 继续下一步
		if(Rects[0].Count > Rects[1].Count){
			// Odd n leaves column 0 one square higher; its top square starts a third column at
			// height 0, so 7 gives 3, 3, 1 and 5 gives 2, 2, 1.
			Rects.Add(new List<GameObject>());
			//方格和手指移动
			m_hand.transform.position = Rects[0][Rects[0].Count-1].transform.position;
			iTween.MoveTo(Rects[0][Rects[0].Count-1],iTween.Hash("x",Rects[0][Rects[0].Count-1].transform.position.x+m_rectSize*(Rects.Count-1),
			                                                     "easeType", "Linear",
			                                                     "time", speed));
			iTween.MoveTo(m_hand,iTween.Hash("x",Rects[0][Rects[0].Count-1].transform.position.x+m_rectSize*(Rects.Count-1),
			                                 "easeType", "Linear",
			                                 "time", speed));
			yield return new WaitForSeconds(speed+0.05f);
			iTween.MoveTo(Rects[0][Rects[0].Count-1],iTween.Hash("y",Rects[0][0].transform.position.y + m_rectSize*Rects[2].Count,
			                                                     "easeType", "Linear",
			                                                     "time", speed));
			yield return new WaitForSeconds(speed+0.05f);
			//半数的方格移到上行
			Rects[2].Add(Rects[0][Rects[0].Count-1]);
			Rects[0].Remove(Rects[0][Rects[0].Count-1]);
		}
		//j移动次数
		int j = 0;
		//判断用数
		bool Bool = true;
		//根据奇偶性进行判断
		//如果小于5个或偶数，则不判断，动画停止
		if(loop < 5 || loop%2 == 0){
			// Even n already gives two equal columns, and n under 5 (3 gives 1, 1, 1) is already
			// level, so balancing is skipped.
			TempBool = true;
		}
		// Balancing keeps n squares in total and reshapes them until all columns are equal. For 5
		// the counts run [2,2,1] → [1,2,2], then a new column → [1,1,2,1] → [1,1,1,2], then a new
		// column → [1,1,1,1,1].
		while(!TempBool){
			//最后一列方格数量 <= 第一列方格数量 且各列数量不等时 重复
			while(Rects[Rects.Count-1].Count <= Rects[0].Count && Bool){
				//手指和方格移动
				m_hand.transform.position = Rects[j][Rects[j].Count-1].transform.position;
				// Starting at column j, the top square of each column up to the second-to-last
				// shifts one width right, a cascade that passes one square from each column into
				// its right neighbour.
				for (int i = j; i < Rects.Count-1; i++) {
					iTween.MoveTo(Rects[i][Rects[i].Count-1],iTween.Hash("x",Rects[i][Rects[i].Count-1].transform.position.x+m_rectSize,
					                                                     "easeType", "Linear",
					                                                     "time", speed));
					iTween.MoveTo(m_hand,iTween.Hash("x",m_hand.transform.position.x+m_rectSize,
					                                 "easeType", "Linear",
					                                 "time", speed));
				}
				yield return new WaitForSeconds(speed+0.05f);
				// If that shift reaches past x = 7, the background, hand and squares scroll 8
				// units left over 0.5 s.
				if(Rects[Rects.Count-2][Rects[Rects.Count-2].Count-1].transform.position.x +
				   m_rectSize > 7f){
					iTween.MoveBy(m_BK,iTween.Hash("x",-8f,
					                                     "easeType", "Linear",
					                                     "time", 0.5f));
					iTween.MoveBy(m_hand,iTween.Hash("x",-8f,
					                                 "easeType", "Linear",
					                                 "time", 0.5f));
					iTween.MoveBy(m_rectParent,iTween.Hash("x",-8f,
					                                 "easeType", "Linear",
					                                 "time", 0.5f));
					yield return new WaitForSeconds(0.75f);
				}
				//方格上升
				iTween.MoveTo(Rects[Rects.Count-2][Rects[Rects.Count-2].Count-1],
				              iTween.Hash("y",Rects[0][0].transform.position.y+
				              m_rectSize*Rects[Rects.Count-1].Count,
				                         "easeType", "Linear",
				                         "time", speed));
				// Meanwhile the second-to-last column's top square has been lifted to the height
				// given by the last column's count, landing on top of it.
				yield return new WaitForSeconds(speed+0.05f);
				//最后一根轴线的方格顺移
				for (int i = Rects.Count-1; i > j; i--) {
					// Lists are updated right to left so each column hands its top square on
					// before receiving one from its left, matching the cascade on screen.
					Rects[i].Add(Rects[i-1][Rects[i-1].Count-1]);
					Rects[i-1].Remove(Rects[i-1][Rects[i-1].Count-1]);
				}
				// j walks the starting column rightward and wraps to 0 at the last column.
				j++;
				if(j == Rects.Count-1){
					j = 0;
				}
				// Bool stays true while any two neighbouring columns differ; the inner loop also
				// stops once the last column is taller than column 0.
				Bool = false;
				//各列数量都相等时跳出
				for (int i = 1; i < Rects.Count; i++) {
					if(Rects[i].Count != Rects[i-1].Count)
						Bool = true;
				}
			}
			Bool = false;
			for (int i = 1; i < Rects.Count; i++) {
				if(Rects[i].Count != Rects[i-1].Count){
					Bool = true;
					// When the inner loop stops with columns still unequal, the next pass starts
					// at the first column that differs from its left neighbour, and a new empty
					// column is appended.
					j = i;
					break;
				}
			}
			if(!Bool){
				// All columns equal ends balancing.
				TempBool = true;
			}else{
				Rects.Add(new List<GameObject>());
			}
		}
		//删除手指
		Destroy(m_hand);
		//对方格动画后的ui做判断
		//如果不为0或不为1 则为合数
		if(Rects[0].Count > 1){
			// More than one square per column means n = columns × height with height above 1, so
			// the choice was composite and the page is marked wrong.
			m_currentTestIsCorrect = false;
			// p_beaconMiddle is moved to just right of the x of the rectangle's first column, with
			// y and z set to 0.
			p_beaconMiddle.transform.position = new Vector3(Rects[0][0].transform.position.x + 0.5f,0 , 0);
			// UpLine is a brace above the rectangle: its ends L and R snap to the left edge of the
			// first column and the right edge of the last, and its line child is scaled by that
			// span over its own width.
			GameObject UpLine = Instantiate(m_UpLinePrefab);
			UpLine.transform.SetParent(m_parent.transform);
			float PosX = Rects[0][0].transform.position.x + 
				(Rects[Rects.Count-1][0].transform.position.x - Rects[0][0].transform.position.x + m_rectSize) / 2;
			float PosY = Rects[0][Rects[0].Count-1].transform.position.y + 
				UpLine.transform.Find("L").GetComponent<Renderer>().bounds.size.y + m_rectSize/2;
			UpLine.transform.position = new Vector3(PosX,PosY);
			UpLine.transform.Find("L").position = new Vector3(Rects[0][0].transform.position.x,
			                                                  UpLine.transform.Find("L").position.y
			                                                  , 0);
			UpLine.transform.Find("R").position = new Vector3(Rects[Rects.Count-1][0].transform.position.x + m_rectSize,
			                                                  UpLine.transform.Find("R").position.y
			                                                  , 0);
			float scX = (UpLine.transform.Find("R").position.x - UpLine.transform.Find("L").position.x)/
				UpLine.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
			UpLine.transform.Find("line").localScale = new Vector3(scX,1,1);

			// LLine is a vertical bracket right of the last column; its up and down ends sit half
			// a square beyond the top and bottom squares, and its line is scaled to fit.
			GameObject LLine = Instantiate(m_lLinePrefab);
			LLine.transform.SetParent(m_parent.transform);
			PosX = Rects[Rects.Count-1][0].transform.position.x + 
				LLine.transform.Find("up").GetComponent<Renderer>().bounds.size.x + m_rectSize;
			PosY = Rects[Rects.Count-1][0].transform.position.y + 
				(Rects[Rects.Count-1][Rects[Rects.Count-1].Count-1].transform.position.y - 
				 Rects[Rects.Count-1][0].transform.position.y)/2;
			LLine.transform.position = new Vector3(PosX,PosY);
			LLine.transform.Find("up").position = new Vector3(LLine.transform.Find("up").position.x,
			                                                  Rects[Rects.Count-1][Rects[Rects.Count-1].Count-1].transform.position.y 
			                                                  + m_rectSize/2, 0);
			LLine.transform.Find("down").position = new Vector3(LLine.transform.Find("down").position.x,
			                                                   Rects[Rects.Count-1][0].transform.position.y - m_rectSize/2,0);
			scX = (LLine.transform.Find("up").position.y - LLine.transform.Find("down").position.y)/
				LLine.transform.Find("line").GetComponent<Renderer>().bounds.size.y;
			LLine.transform.Find("line").localScale = new Vector3(1,scX,1);

			GameObject CS = Instantiate(m_button.transform.Find("text").gameObject);
			CS.transform.SetParent(m_parent.transform);
			// CS shows the column count above the brace and BCS the height beside the bracket; BCS
			// then flies to 1.5 units right of CS to build the equation.
			CS.GetComponent<TextMesh>().text = Rects.Count.ToString();
			CS.GetComponent<TextMesh>().color = Color.black;
			CS.transform.position = new Vector3(UpLine.transform.position.x,UpLine.transform.position.y+0.5f);
			
			GameObject BCS = Instantiate(m_button.transform.Find("text").gameObject);
			BCS.transform.SetParent(m_parent.transform);
			BCS.GetComponent<TextMesh>().text = Rects[Rects.Count-1].Count.ToString();
			BCS.GetComponent<TextMesh>().color = Color.black;
			BCS.transform.position = new Vector3(LLine.transform.position.x+0.5f,LLine.transform.position.y);
			yield return new WaitForSeconds(0.55f);
			iTween.MoveTo(BCS,iTween.Hash("x",CS.transform.position.x + 1.5f,
			                              "y",CS.transform.position.y,
			                              "easeType", "Linear",
			                              "time",0.5f));
			yield return new WaitForSeconds(0.55f);

			// × sits at +0.75, the height at +1.5, = at +2.25 and the product at +3 from CS, so 6
			// reads 2 × 3 = 6.
			GameObject CH = Instantiate(m_button.transform.Find("text").gameObject);
			CH.transform.SetParent(m_parent.transform);
			CH.GetComponent<TextMesh>().text = "×";
			CH.GetComponent<TextMesh>().color = Color.black;
			CH.transform.position = new Vector3(CS.transform.position.x + 0.75f,CS.transform.position.y);

			GameObject DH = Instantiate(m_button.transform.Find("text").gameObject);
			DH.transform.SetParent(m_parent.transform);
			DH.GetComponent<TextMesh>().text = "=";
			DH.GetComponent<TextMesh>().color = Color.black;
			DH.transform.position = new Vector3(CS.transform.position.x + 2.25f,CS.transform.position.y);

			GameObject Z = Instantiate(m_button.transform.Find("text").gameObject);
			Z.transform.SetParent(m_parent.transform);
			// The product is columns × height, which equals n because balancing never adds or
			// drops a square.
			Z.GetComponent<TextMesh>().text = (Rects.Count * Rects[0].Count).ToString();
			Z.GetComponent<TextMesh>().color = Color.black;
			Z.transform.position = new Vector3(CS.transform.position.x + 3,CS.transform.position.y);

			GameObject HS = Instantiate(m_button.transform.Find("text").gameObject);
			HS.transform.SetParent(m_parent.transform);
			// The red label starts at double size, shrinks to 1 in 0.5 s, then moves to 0.75 below
			// the chosen number.
			HS.GetComponent<TextMesh>().text = "合数";
			HS.GetComponent<TextMesh>().color = Color.red;
			HS.transform.position = new Vector3(BCS.transform.position.x,BCS.transform.position.y + 0.75f);
			HS.transform.localScale = new Vector3(2,2,1);
			iTween.ScaleTo(HS,iTween.Hash("x",1f,
			                              "y",1f,
			                              "easeType", "Linear",
			                              "time",0.5f));
			yield return new WaitForSeconds(0.75f);

			iTween.MoveTo(HS,iTween.Hash("x",m_button.transform.position.x,
			                              "y",m_button.transform.position.y - 0.75f,
			                              "easeType", "Linear",
			                              "time",0.5f));
			yield return new WaitForSeconds(0.75f);
			// The number's own text turns red before Finish reports the failure.
			m_button.transform.Find("text").GetComponent<TextMesh>().color = Color.red;
			//展示数值并返回
			Finish();
		}
		//如果为质数
		if(Rects[0].Count == 1){
			//添加方格数组
			for (int i = 0; i < Rects.Count; i++) {
				// Every column holds one square here; their bottoms join m_rect, so later columns
				// start after them.
				m_rect.Add(Rects[i][0]);
			}
			//放置表示数
			MoveText = Instantiate(m_button.transform.Find("text").gameObject);
			// The green label is parented to the button, shrinks from double size above the row's
			// centre, then settles 0.75 above the number.
			MoveText.GetComponent<TextMesh>().text = "质数";
			MoveText.GetComponent<TextMesh>().color = new Color(0,0.5f,0,1);
			MoveText.transform.SetParent(m_button.transform);
			MoveText.transform.localScale = new Vector3(2,2,1);
			float Tpx = (Rects[Rects.Count-1][0].transform.position.x + m_rectSize - Rects[0][0].transform.position.x)/2;
			Tpx += Rects[0][0].transform.position.x;
			MoveText.transform.position = new Vector3(Tpx,Rects[0][0].transform.position.y+m_rectSize+0.5f);
			iTween.ScaleTo(MoveText,iTween.Hash("x",1f,
			                              "y",1f,
			                              "easeType", "Linear",
			                              "time",0.5f));
			yield return new WaitForSeconds(0.75f);
			//回归点击位置
			iTween.MoveTo(MoveText,iTween.Hash("x",m_button.transform.position.x,
			                              "y",m_button.transform.position.y + 0.75f,
			                              "easeType", "Linear",
			                              "time",0.5f));
			yield return new WaitForSeconds(0.75f);
			m_button.transform.Find("text").GetComponent<TextMesh>().color = new Color(0,0.5f,0,1);
			//显示方格标记
			for (int i = 0; i < m_rect.Count; i++) {
				// The enter child is switched on for the squares of every prime confirmed so far,
				// not only this one.
				m_rect[i].transform.Find("enter").gameObject.SetActive(true);
			}

			// If primes remain, the other buttons reappear and clicks unlock; otherwise the page
			// is done and Finish runs, counting it correct unless a redo cleared the flag.
			if(m_clickNum > 0){
				for (int i = 0; i < m_buttons.Count; i++) {
					if(m_buttons[i] != m_button)
						m_buttons[i].GetComponent<SpriteRenderer>().enabled = true;
					else{
						// The confirmed button leaves m_buttons, and i steps back so the element
						// shifted into its slot is still checked.
						m_buttons.Remove(m_buttons[i]);
						i--;
					}
				}
				// Clearing m_button makes the tablet release branch ignore releases until a new
				// number is pressed.
				m_button = null;
				m_duringAnimation = false;
			}else{
			//展示数值并返回
				Finish();
			}
		}
	}
}
