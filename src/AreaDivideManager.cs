/*
 * Runs a division exercise of seven questions, each built from a random quotient, divisor and
 * remainder whose product-plus-remainder gives the number of sugars shown. The player picks how
 * many bottom bottles the sugars fill and, when there is a remainder, how many remainder cups to
 * keep. The StartTest coroutine then sorts the sugars into columns of divisor size, checks the
 * remainder, and hands over to a chain of LoopMoveCap, MoveCapToLeftPos and MoveCapToDownPos that
 * drops one capped column into each chosen bottle. Finish then scores the question. NewTest
 * destroys the per-question objects under m_parent and rebuilds them. m_loop, m_sugar, Cap and
 * m_MouseDownButtle carry state between these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class AreaDivideManager : SectionManager
{
	//prefab assets

	GameObject m_BK;
	GameObject m_rightBottlePrefab;
	GameObject m_leftBottlePrefab;
	GameObject m_bottlePrefab;
	GameObject m_qiPaoPrefab;
	GameObject m_linePrefab;
	GameObject m_upTextPrefab;
	GameObject m_capPrefab;

	/// <summary>
	/// Sugar objects for the current question, in creation order; StartTest and MoveCapToLeftPos
	/// consume them from the end.
	/// </summary>
	List<GameObject> m_sugar = new List<GameObject> ();
	List<GameObject> m_buttle = new List<GameObject> ();
	/// <summary>
	/// Bottles from index 0 up to the one clicked; the count is the player's chosen quotient.
	/// </summary>
	List<GameObject> m_MouseDownButtle = new List<GameObject> ();
	//存储点击杯子的列表
	List<GameObject> m_leftNum = new List<GameObject> ();
	List<GameObject> Cap = new List<GameObject> ();
	List<GameObject> Error = new List<GameObject> ();

	VectorLine line;

	GameObject m_parent;
	GameObject m_lines;
	GameObject m_rightTip;
	GameObject m_leftTip;
	GameObject m_upText;
	/// <summary>
	/// Number of questions; it sizes every per-question array and is the denominator of the
	/// progress value.
	/// </summary>
	int m_maxTest = 7;
	int m_currentTest;
	//当前是第几道题
	bool m_currentTestIsCorrect;
	//当前这轮题目是否正确
	float m_rectSc = 5;
	/// <summary>
	/// While true, MouseActions ignores all input, including redo.
	/// </summary>
	bool m_duringAnimation;
	int m_currentLevel;
	//当前关卡序号

	int[] m_Num;
	/// <summary>
	/// Per question, m_Num is the quotient, m_Num1 the divisor and m_Num2 the remainder; the
	/// dividend is m_Num*m_Num1+m_Num2.
	/// </summary>
	int[] m_Num1;
	int[] m_Num2;

	/// <summary>
	/// Random sugar positions per question, filled only on level 0 and read only by BuildSectionUI
	/// on level 0.
	/// </summary>
	Vector3[][] m_pos;

	/// <summary>
	/// Index of the cap being delivered; it also indexes m_MouseDownButtle and m_buttle in the same
	/// step.
	/// </summary>
	int m_loop;
	/// <summary>
	/// Picks the failure path in UpdatePlayerOnFailure: the base behaviour when true, or a 2 s wait
	/// and OnTestFinished when false. BuildSectionUI resets it to true.
	/// </summary>
	bool m_isPlayerGo = true;
	bool m_setPlayerPos = false;

	/// <summary>
	/// On tablets, the object previewed by the last tap, waiting for the confirm button to turn it
	/// into a MouseDown.
	/// </summary>
	GameObject m_iosClickObj = null;

	/// <summary>
	/// The lines drawn by drawBundleLines, kept so they can be destroyed as a group.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine> ();
	Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };


	/// <summary>
	/// LoadAssetBundle must run before InitGameVariables, which reads the bubble prefab's size, and
	/// both must run before BuildSectionUI uses the prefabs and the question arrays.
	/// </summary>
	void Start ()
	{
		BuildCommonUI ();
		//创建通用组件
		LoadAssetBundle ();
		//根据资源包创建需要的prefab
		InitGameVariables ();
		//初始化关卡变量
		m_currentTest = 0;
		//指定第一道题的序号为0
		BuildSectionUI ();
		//创建关卡所需的prefab
	}

	void Update ()
	{
	}

	protected override void LoadAssetBundle ()
	{
		//获取指定的字体资源
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;

		m_BK = p_assetBundle.LoadAsset <GameObject> ("Section1_BK");

		m_rightBottlePrefab = p_assetBundle.LoadAsset <GameObject> ("Section1_right");
		//将字体资源赋予预创建的除数杯子上的文字
		m_rightBottlePrefab.transform.Find ("text").GetComponent <TextMesh> ().font = chineseFont;
		m_rightBottlePrefab.transform.Find ("text").GetComponent <MeshRenderer> ().material = chineseFont.material;

		m_leftBottlePrefab = p_assetBundle.LoadAsset <GameObject> ("Section1_left");
		//将字体资源赋予预创建的余数杯子上的文字
		m_leftBottlePrefab.transform.Find ("text").GetComponent <TextMesh> ().font = chineseFont;
		m_leftBottlePrefab.transform.Find ("text").GetComponent <MeshRenderer> ().material = chineseFont.material;

		m_bottlePrefab = p_assetBundle.LoadAsset <GameObject> ("Section1_bottle");
		m_qiPaoPrefab = p_assetBundle.LoadAsset <GameObject> ("Section1_QiPao");
		m_linePrefab = p_assetBundle.LoadAsset <GameObject> ("Section1_line");
		//将字体资源赋予预创建的线段上的文字
		m_linePrefab.transform.Find ("text").GetComponent <TextMesh> ().font = chineseFont;
		m_linePrefab.transform.Find ("text").GetComponent <MeshRenderer> ().material = chineseFont.material;

		m_upTextPrefab = p_assetBundle.LoadAsset <GameObject> ("Section1_upText");
		//将字体资源赋予预创建的被除数的文字
		m_upTextPrefab.GetComponent <TextMesh> ().font = chineseFont;
		m_upTextPrefab.GetComponent <MeshRenderer> ().material = chineseFont.material;
		m_capPrefab = p_assetBundle.LoadAsset <GameObject> ("Section1_cap");
	}

	/// <summary>
	/// Generates all questions up front so that later steps only index the arrays by m_currentTest.
	/// </summary>
	protected override void InitGameVariables ()
	{
		//记录玩家当前位于第几关
		m_currentLevel =GameController.Instance.currentLevel; 

		m_Num = new int[m_maxTest];
		m_Num1 = new int[m_maxTest];
		m_Num2 = new int[m_maxTest];

		m_pos = new Vector3[m_maxTest][];
		for (int i = 0; i < m_maxTest; i++) {
			//关卡1的除法
			if (m_currentLevel == 0) {
				//商的范围为1到9
				m_Num [i] = UnityEngine.Random.Range (1, 10);
				//除数的范围为2到9
				m_Num1 [i] = UnityEngine.Random.Range (2, 10);
				//关卡1中余数为0
				m_Num2 [i] = 0;

				// Dividend, which is also the sugar count on level 0.
				int t = m_Num [i] * m_Num1 [i] + m_Num2 [i];

				// Level 0 has only 20 bottles of sugar, so a draw such as 3 x 7 = 21 decrements i
				// and the for loop redraws that question.
				if (t > 20) {
					//被除数不能大于20，因为糖罐只有20个
					i--;
				} else {
					m_pos [i] = new Vector3[t];
					for (int j = 0; j < t; j++) {
						float xpos = UnityEngine.Random.Range (-5f, 5f);
						//糖的X坐标
						float ypos = UnityEngine.Random.Range (0.5f, 4f);
						//糖的Y坐标
						m_pos [i] [j] = new Vector3 (xpos, ypos, 0);
						//第一颗糖无需检测
						if (j > 0) {
							//遍历判断糖果是否重叠，糖果之间的距离=糖果直径+0.02Unity单位
							for (int k = 0; k < j; k++) {
								//计算距离>=糖果直径+0.02Unity单位，则无需重新生成
								float dis = Vector3.Distance (m_pos [i] [k], m_pos [i] [j]);
								// A candidate closer to an earlier sugar than one bubble width
								// plus 0.02 decrements j, so the outer loop draws that slot again.
								if (dis < m_qiPaoPrefab.GetComponent <Renderer> ().bounds.size.x + 0.02f) {
									//小于则重新生成
									j--;
								}
							}
						}
					}
				}
			} else if (m_currentLevel == 1) {
				//商的范围为1到9
				m_Num [i] = UnityEngine.Random.Range (1, 10);
				//除数的范围为2到9
				m_Num1 [i] = UnityEngine.Random.Range (2, 10);
				//关卡2中余数为0
				m_Num2 [i] = 0;

				int t = m_Num [i] * m_Num1 [i] + m_Num2 [i];
			} else {
				//商的范围为1到9
				m_Num [i] = UnityEngine.Random.Range (1, 10);
				//除数的范围为2到9
				m_Num1 [i] = UnityEngine.Random.Range (2, 10);
				//关卡3中余数范围为0到除数-1
				m_Num2 [i] = UnityEngine.Random.Range (0, m_Num1 [i]);

				int t = m_Num [i] * m_Num1 [i] + m_Num2 [i];
			}
		}

		//初始化当前题目正确与否的结果
		m_currentTestIsCorrect = true;
		//将背景替换
		GameObject.Find ("Background").GetComponent <SpriteRenderer> ().sprite = m_BK.GetComponent <SpriteRenderer> ().sprite;
	}


	/// <summary>
	/// Builds the objects for question m_currentTest. Everything created under m_parent is
	/// destroyed as a unit by NewTest, while m_rightTip and m_lines live outside it and are reused.
	/// </summary>
	protected override void BuildSectionUI ()
	{
		//设定3个变量的初始值
		m_parent = new GameObject ("Parent");
		m_loop = 0;
		m_isPlayerGo = true;
		//创建20个糖罐，放置在Parent下
		for (int i = 0; i < 20; i++) {
			// The bottle's name is its index; MouseDown and MouseEnter parse it back with
			// Int32.Parse.
			m_buttle.Add (Instantiate (m_bottlePrefab));
			m_buttle [i].transform.SetParent (m_parent.transform);
			m_buttle [i].name = i.ToString ();
			// With x = -7 + i, the bottles sit one unit apart from x = -7 to x = 12.
			m_buttle [i].transform.position = new Vector3 (-7f + i, -4.5f, 0f);

		}
		//糖的数量为被除数
		int sugarNumber = m_Num [m_currentTest] * m_Num1 [m_currentTest] + m_Num2 [m_currentTest];
		// Level 0 shows the sugars at once inside bubbles; other levels show only the count and
		// reveal the sugars in StartTest.
		if (m_currentLevel == 0) {
			for (int i = 0; i < sugarNumber; i++) {
				m_sugar.Add (Instantiate (m_qiPaoPrefab));
				m_sugar [i].transform.SetParent (m_parent.transform);
				m_sugar [i].transform.position = m_pos [m_currentTest] [i];
				//记录气泡里的糖
				m_sugar [i] = m_sugar [i].transform.Find ("tang").gameObject;
			}
		} else {
			//创建上方糖数量的文字
			m_upText = Instantiate (m_upTextPrefab);
			m_upText.transform.SetParent (m_parent.transform);
			m_upText.transform.position = new Vector3 (0f, 4f, 0f);
			m_upText.GetComponent <TextMesh> ().text = (sugarNumber.ToString ());
			//创建糖
			for (int i = 0; i < sugarNumber; i++) {
				m_sugar.Add (Instantiate (m_qiPaoPrefab.transform.Find ("tang").gameObject));
				//将糖的缩放比例设为1:1
				m_sugar [i].transform.localScale = new Vector3 (1f, 1f, 1f);
				m_sugar [i].transform.SetParent (m_parent.transform);
				// Rows hold ten sugars. Fewer than ten are centred by starting half their total
				// width left of zero. For 14 sugars, ten go in the row at y = 2.5 and four go one
				// bubble width lower.
				float posX = sugarNumber < 10 ? -sugarNumber * m_qiPaoPrefab.GetComponent <Renderer> ().bounds.size.x / 2 : -10 * m_qiPaoPrefab.GetComponent <Renderer> ().bounds.size.x / 2;
				m_sugar [i].transform.position = new Vector3 (posX + (i % 10) * m_qiPaoPrefab.GetComponent <Renderer> ().bounds.size.x,
					2.5f - (i / 10) * m_qiPaoPrefab.GetComponent <Renderer> ().bounds.size.x);
				// Kept hidden until StartTest draws the bundle lines.
				m_sugar [i].SetActive (false);
			}

		}
		//将右侧文字更换为参考杯子上的文字
		if (!m_rightTip) {
			// The right-hand cup is created once and only its label changes per question.
			m_rightTip = Instantiate (m_rightBottlePrefab);
			m_rightTip.transform.position = new Vector3 (3.5f, -3f, 0f);
		}
		m_rightTip.transform.Find ("text").GetComponent <TextMesh> ().text = ("÷" + m_Num1 [m_currentTest]).ToString ();
		if (m_lines) {
			m_lines.SetActive (false);
		}
		//初始化当前题目正确与否的结果
		m_currentTestIsCorrect = true;
		// Resets the player sprite to the bottom-left corner at 0.6 scale for each new question.
		p_player.transform.localScale = new Vector3 (0.6f, 0.6f, 0f);
		p_player.transform.position = new Vector3 (-9, -5, 0f);
		p_player.GetComponent <SpriteRenderer> ().sortingOrder = 100;
	}

	//鼠标交互功能
	protected override void MouseActions (GameObject sender, string eventString)
	{
		// Checked before the base class handles the event, so nothing responds during animations.
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		}
		if (sender == p_redo && eventString == "down" && !m_duringAnimation) {
			RedoCurrentTest ();
		}
		//选中的为状态栏则返回
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		
		// On tablets, a tap only previews the target, as a hover would. The confirm button then
		// performs the click on the remembered object and clears it.
		if (ResourceManager.Instance.isTablet) {
			if (sender != p_iOSConfirmButton) {
				if (eventString == "enter" || eventString == "down") {  
					if (m_iosClickObj) {
						MouseExit (m_iosClickObj);
					}
					MouseEnter (sender);
					m_iosClickObj = sender;
					ChangeiOSConfirmButton (true);
				}
			}
			if (sender == p_iOSConfirmButton && eventString == "down") {
				MouseDown (m_iosClickObj);
				ChangeiOSConfirmButton (false);
				m_iosClickObj = null;
			}

		} else {
			//鼠标进入，响应enter动作
			if (eventString == "enter") {
				MouseEnter (sender);                  
			}
			//鼠标退出，响应exit动作
			if (eventString == "exit") {
				MouseExit (sender);
			}   
			//鼠标左键点击，响应down动作
			if (eventString == "down") {
				MouseDown (sender);
			}    
		}
	}
	//鼠标点击动作的响应
	void MouseDown (GameObject sender)
	{
		// The index comes from the object's name: bottles are named by BuildSectionUI, remainder
		// cups by their child name or by the loop below.
		int buttleNum = Int32.Parse (sender.name);
		//如果点击的是底部的杯子
		if (sender.transform.parent == m_parent.transform) {

			// Clicking bottle k selects bottles 0 to k, so the chosen quotient is k + 1.
			for (int i = 0; i < buttleNum + 1; i++) {
				m_MouseDownButtle.Add (m_buttle [i]);
			}
				
			m_duringAnimation = true;

			// Colliders and click handlers are removed from every bottle so the choice cannot be
			// changed.
			for (int i = 0; i < m_buttle.Count; i++) {
				Destroy (m_buttle [i].GetComponent <BoxCollider2D> ());
				Destroy (m_buttle [i].GetComponent <OnMouseAction> ());
			}

			// Only a question with a remainder waits for a second click, which is why the
			// animation flag is cleared again in that branch.
			if (m_Num2 [m_currentTest] > 0) {
				//如果题目余数大于0，则创建余数杯
				m_duringAnimation = false;
				m_leftTip = Instantiate (m_leftBottlePrefab);
				m_leftTip.transform.parent = m_parent.transform;
				m_leftTip.transform.position = new Vector3 (-3.5f, -3f, 0f);

				m_leftNum.Add (m_leftTip.transform.Find ("0").gameObject);
				//以第一个杯子为基底，向上叠放共（除数-1）个余数杯
				for (int i = 0; i < (m_Num1 [m_currentTest] - 2); i++) {
					// The base cup plus divisor - 2 clones gives divisor - 1 cups, one per
					// possible non-zero remainder. A divisor of 4 gives cups named 0, 1 and 2,
					// each stacked one cup height above the last.
					m_leftNum.Add (Instantiate (m_leftNum [0]));
					m_leftNum [i + 1].name = (i + 1).ToString ();
					//将每个杯子设定名字以作记录
					m_leftNum [i + 1].transform.position = new Vector3 (m_leftNum [0].transform.position.x,
						m_leftNum [m_leftNum.Count - 2].transform.position.y + m_leftNum [0].GetComponent <Renderer> ().bounds.size.y, 0f);
					m_leftNum [m_leftNum.Count - 1].transform.SetParent (m_leftNum [0].transform.parent);
				}
			} else {
				//如果为0则不需要点击，直接触发新的动画步骤
				StartCoroutine (StartTest ());
			}
		} else {
			//点击了余数杯子
			m_duringAnimation = true;
			for (int i = 0; i < m_leftNum.Count; i++) {
				Destroy (m_leftNum [i].GetComponent <BoxCollider2D> ());
				Destroy (m_leftNum [i].GetComponent <OnMouseAction> ());
			}
			// Clicking cup k keeps cups 0 to k, so the list count becomes the chosen remainder.
			while (m_leftNum.Count > buttleNum + 1) {
				//根据点击的是第几个杯子，摧毁后续的杯子
				Destroy (m_leftNum [m_leftNum.Count - 1]);
				m_leftNum.Remove (m_leftNum [m_leftNum.Count - 1]);
			}
			//将余数杯的数字改为所选的余数
			m_leftTip.transform.Find ("text").GetComponent <TextMesh> ().text = "余数:" + m_leftNum.Count.ToString ();
			//开始执行分组动画
			StartCoroutine (StartTest ());
		}
	}
	//鼠标移动进入碰撞盒子所执行的方法
	void MouseEnter (GameObject sender)
	{
		int buttleNum = Int32.Parse (sender.name);
		//判断是底部的杯子还是余数杯子
		if (sender.transform.parent == m_parent.transform) {
			//线段图不存在则创建一次，之后只需重新显示
			if (!m_lines) {
				//创建线段图，与杯子左端对齐
				m_lines = Instantiate (m_linePrefab);
				// Left end of the measuring line, placed at the left edge of bottle 0, offset by
				// the line graphic's width.
				m_lines.transform.position = new Vector3 (m_buttle [0].transform.position.x - m_buttle [0].GetComponent <Renderer> ().bounds.size.x / 2 + m_lines.GetComponent <Renderer> ().bounds.size.x, -5.45f, 0f);
			} else {
				m_lines.SetActive (true);
			}
			//线段图右端对齐到当前杯子的右边
			GameObject lineRButtle = m_lines.transform.Find ("R").gameObject;
			lineRButtle.transform.position = new Vector3 (sender.transform.position.x + sender.GetComponent <Renderer> ().bounds.size.x / 2 - m_lines.GetComponent <Renderer> ().bounds.size.x, -5.45f, 0f);
			//按左右两端的距离缩放线段
			float qty2 = (lineRButtle.transform.position.x - m_lines.transform.position.x - 0.26f) / m_lines.transform.Find ("line").GetComponent <Renderer> ().bounds.size.x;
			m_lines.transform.Find ("line").localScale = new Vector3 (qty2 * m_lines.transform.Find ("line").localScale.x, 1, 1);
			//添加线上的数字
			m_lines.transform.Find ("text").position = new Vector3 (m_lines.transform.Find ("line").position.x + m_lines.transform.Find ("line").GetComponent <Renderer> ().bounds.size.x / 2, m_lines.transform.Find ("text").position.y, 0f);
			// Shows how many bottles the click would select, counting the hovered one.
			m_lines.transform.Find ("text").GetComponent <TextMesh> ().text = (buttleNum + 1).ToString ();
			//显示杯子的enter图片
			for (int i = 0; i < buttleNum + 1; i++) {
				m_buttle [i].transform.Find ("enter").gameObject.SetActive (true);
			}

		} else {
			for (int i = 0; i < buttleNum + 1; i++) {
				m_leftNum [i].transform.Find ("enter").gameObject.SetActive (true);
			}
			//进入余数杯，则余数文字跟随修改。
			m_leftTip.transform.Find ("text").GetComponent <TextMesh> ().text = "余数:" + (buttleNum + 1).ToString ();
		}

	}
	//鼠标退出碰撞盒子所执行的方法
	void MouseExit (GameObject sender)
	{
		// Bottom bottles are children of m_parent, while remainder cups are children of m_leftTip,
		// which tells the two kinds apart.
		if (sender.transform.parent == m_parent.transform) {
			//退出底部杯子则隐藏线段图
			m_lines.SetActive (false);
			for (int i = 0; i < m_buttle.Count; i++) {
				m_buttle [i].transform.Find ("enter").gameObject.SetActive (false);
			}
		} else {
			for (int i = 0; i < m_leftNum.Count; i++) {
				m_leftNum [i].transform.Find ("enter").gameObject.SetActive (false);
			}
			m_leftTip.transform.Find ("text").GetComponent <TextMesh> ().text = "余数:0";
		}
	}
	protected override void NewTest ()
	{
		// Destroying m_parent removes bottles, sugars, caps and the remainder cup. The lists are
		// cleared so no destroyed objects stay referenced.
		Destroy (m_parent);
		m_sugar.Clear ();
		m_buttle.Clear ();
		m_leftNum.Clear ();
		Cap.Clear ();
		Error.Clear ();
		m_MouseDownButtle.Clear ();
		BuildSectionUI ();
		m_duringAnimation = false;
	}
	//重做题目
	void RedoCurrentTest ()
	{
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton (false);
		}

		// A redo counts the current question as answered wrongly. The flag is cleared after
		// NewTest, because BuildSectionUI sets it to true.
		NewTest ();
		m_currentTestIsCorrect = false;
	}

	/// <summary>
	/// Declared in this class and called from Finish, this version chooses between the base failure
	/// handling and a delayed OnTestFinished.
	/// </summary>
	void UpdatePlayerOnFailure ()
	{
		if (m_isPlayerGo) {
			base.UpdatePlayerOnFailure ();
		} else {
			StartCoroutine (WaitOnFailure ());
		}
	}

	IEnumerator WaitOnFailure ()
	{
		yield return new WaitForSeconds (2);
		OnTestFinished ();
	}

	void Finish ()
	{
		p_player.SetActive (true);
		if (m_currentTestIsCorrect) {
			m_currentTest++; 
			// Progress after the question is counted, e.g. the third correct answer gives 3 / 7,
			// about 0.43.
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (progress);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}
	//糖果分组装杯动画
	IEnumerator StartTest ()
	{
		// Only levels above 0 create m_upText, so only they show the lines from the total down to
		// each sugar before sorting.
		if (m_upText) {
			//将糖果总数读取到num
			int num = Int32.Parse (m_upText.GetComponent <TextMesh> ().text);
			//画线
			drawBundleLines (m_sugar, m_upText);
			//显示所有糖果
			for (int i = 0; i < m_sugar.Count; i++) {
				m_sugar [i].SetActive (true);
			}
			yield return new WaitForSeconds (1f);
			Destroy (m_upText);
			VectorLine.Destroy (ListLines);
			ListLines.Clear ();
		}
		//获取第一个杯子的XY坐标
		float posX = m_rightTip.transform.Find ("0").position.x;
		float posY = m_rightTip.transform.Find ("0").position.y;
		//获得的杯子大小加0.1个unity单位间隔
		float sizeX = m_rightTip.transform.Find ("0").GetComponent <Renderer> ().bounds.size.x + 0.1f;
		float sizeY = m_rightTip.transform.Find ("0").GetComponent <Renderer> ().bounds.size.y + 0.1f;
		//按除数将糖果排成列
		for (int i = 0; i < m_sugar.Count; i++) {
			//糖果i除以除数决定第几列，取余决定第几行
			iTween.MoveTo (m_sugar [i], iTween.Hash ("x", posX - ((i) / m_Num1 [m_currentTest]) * sizeX,
				"y", posY + (i % m_Num1 [m_currentTest]) * sizeY, "easeType", "linear", "time", 1.0f));
		}
		// Waits slightly longer than the 1 s moves. The moves place sugar i in column i / divisor,
		// going left from the right cup, and row i % divisor, going up.
		yield return new WaitForSeconds (1.05f);
		// A cap goes on every full column, so the cap count equals the quotient. With 7 sugars and
		// divisor 3, caps sit on sugars 2 and 5, and sugar 6 is the remainder.
		for (int i = 0; i < m_sugar.Count; i++) {
			//每一列的最后一颗糖上方放一个盖子
			if (i % m_Num1 [m_currentTest] == m_Num1 [m_currentTest] - 1) {
				Cap.Add (Instantiate (m_capPrefab));
				//定Cap为最后一个糖所在的位置的X坐标，同时Y坐标加上gap大小。
				Cap [Cap.Count - 1].transform.position = new Vector3 (m_sugar [i].transform.position.x, m_sugar [i].transform.position.y + sizeY, 0f);
				//将所有的cap放置在parent中。
				Cap [Cap.Count - 1].transform.SetParent (m_parent.transform);
			}
		}
		//处理余数
		if (m_Num2 [m_currentTest] > 0) {
			// Compares the true remainder with the number of cups the player kept; with no
			// remainder the cup list is empty and this block is skipped.
			if (m_Num2 [m_currentTest] < m_leftNum.Count) {
				//如果余数小于选择的余数杯数，则答案错误
				m_currentTestIsCorrect = false;
				m_isPlayerGo = false;

				// Remainder sugars are the last ones in the list, sent to cups from the bottom up;
				// cups beyond the true remainder go into Error.
				for (int i = 0; i < m_leftNum.Count; i++) {
					//让糖果放到余数杯上
					if (i < m_Num2 [m_currentTest]) {
						iTween.MoveTo (m_sugar [m_sugar.Count - 1 - i], iTween.Hash ("x", m_leftNum [i].transform.position.x,
							"y", m_leftNum [i].transform.position.y, "easeType", "linear", "time", 1));
					} else {
						//多选的余数杯记入错误集合
						Error.Add (m_leftNum [i]);
					}
				}
				yield return new WaitForSeconds (1.05f);
				//让多选的余数杯闪烁
				for (int r = 0; r < 5; r++) {
					for (int i = 0; i < Error.Count; i++) {
						Error [i].transform.Find ("red").gameObject.SetActive (false);
					}
					yield return new WaitForSeconds (0.1f);
					for (int i = 0; i < Error.Count; i++) {
						Error [i].transform.Find ("red").gameObject.SetActive (true);
					}
					yield return new WaitForSeconds (0.1f);
				}
			} else if (m_Num2 [m_currentTest] > m_leftNum.Count) {
				//如果余数大于杯子数
				m_currentTestIsCorrect = false;
				m_isPlayerGo = true;
				// Sugars beyond the kept cups are stacked above the top cup, one cup height per
				// extra sugar, and then dropped to the ground.
				for (int i = 0; i < m_Num2 [m_currentTest]; i++) {

					if (i < m_leftNum.Count) {
						iTween.MoveTo (m_sugar [m_sugar.Count - 1 - i], iTween.Hash ("x", m_leftNum [i].transform.position.x,
							"y", m_leftNum [i].transform.position.y, "easeType", "linear", "time", 1));
					} else {
						//多余的糖果记入错误集合
						Error.Add (m_sugar [m_sugar.Count - 1 - i]);
						//多余的糖果叠放在余数杯上方
						iTween.MoveTo (m_sugar [m_sugar.Count - 1 - i], iTween.Hash ("x", m_leftNum [0].transform.position.x,
							"y", m_leftNum [m_leftNum.Count - 1].transform.position.y + (i - m_leftNum.Count + 1) * sizeY, "easeType", "linear", "time", 1));
					}
				}
				yield return new WaitForSeconds (1.05f);
				// Moves p_beaconMiddle to the cup column before the extra sugars fall.
				p_beaconMiddle.transform.position = new Vector3 (m_leftNum [0].transform.position.x, 0f, 0f);
				for (int i = 0; i < Error.Count; i++) {
					//让错误糖果落到地上
					iTween.MoveTo (Error [i], iTween.Hash ("y", -5.5f, "easeType", "linear", "time", 1));
				}
				yield return new WaitForSeconds (1.05f);
			} else {
				//余数等于杯子数量，糖果放到余数杯上
				for (int i = 0; i < m_Num2 [m_currentTest]; i++) {
					iTween.MoveTo (m_sugar [m_sugar.Count - 1 - i], iTween.Hash ("x", m_leftNum [i].transform.position.x,
						"y", m_leftNum [i].transform.position.y, "easeType", "linear", "time", 1));
				}
				yield return new WaitForSeconds (1.05f);
			}
		}

		// A wrong remainder ends the question here; only a correct one goes on to the cap
		// delivery.
		yield return new WaitForSeconds (0.5f);
		if (!m_currentTestIsCorrect) {
			//余数答错
			Finish ();
		} else {
			//余数正确，从糖果列表中去掉余数糖果
			for (int i = 0; i < m_Num2 [m_currentTest]; i++) {
				// The remainder sugars stay in the scene but leave the list, so the list end is
				// the last full column, matching the last cap.
				m_sugar.Remove (m_sugar [m_sugar.Count - 1]);
			}
			//执行杯子动画
			LoopMoveCap ();
		}
	}

	void LoopMoveCap ()
	{
		// Delivers caps while any remain. After that, success needs exactly as many selected
		// bottles as caps; extra selected bottles lead to SetErrorButtleRed.
		if (m_loop < Cap.Count) {
			MoveCapToLeftPos ();

		} else if (Cap.Count == m_MouseDownButtle.Count) {
			Finish ();

		} else {
			StartCoroutine (SetErrorButtleRed ());
		}
	}

	IEnumerator SetErrorButtleRed ()
	{
		// Blinks only the selected bottles from m_loop on, which are the ones that received no
		// cap.
		for (int i = 0; i < 5; i++) {
			for (int j = m_loop; j < m_MouseDownButtle.Count; j++) {
				m_MouseDownButtle [j].transform.Find ("red").gameObject.SetActive (false);
			}
			yield return new WaitForSeconds (0.1f);
			for (int j = m_loop; j < m_MouseDownButtle.Count; j++) {
				m_MouseDownButtle [j].transform.Find ("red").gameObject.SetActive (true);
			}
			yield return new WaitForSeconds (0.1f);
		}
		m_currentTestIsCorrect = false;
		m_isPlayerGo = false;
		Finish ();
	}

	/// <summary>
	/// Caps are taken from the end of Cap, the leftmost column, paired with bottles from the left.
	/// The iTween.MoveTo call on this component serves as a 0.8 s timer whose oncomplete calls
	/// MoveCapToDownPos.
	/// </summary>
	void MoveCapToLeftPos ()
	{
		//将除数个糖果挂到当前的cap下
		for (int i = 0; i < m_Num1 [m_currentTest]; i++) {
			// Parenting the last divisor sugars to the cap lets them travel with it sideways.
			m_sugar [m_sugar.Count - 1].transform.SetParent (Cap [Cap.Count - 1 - m_loop].transform);
			m_sugar.Remove (m_sugar [m_sugar.Count - 1]);
		}
		//将cap移动到对应杯子的上方
		if (m_loop < m_MouseDownButtle.Count) {
			// With too few bottles chosen, the cap is sent over the next unselected bottle and the
			// answer is marked wrong.
			iTween.MoveTo (Cap [Cap.Count - 1 - m_loop], iTween.Hash ("x", m_MouseDownButtle [m_loop].transform.position.x, "easeType", "linear", "time", 0.75f));
		} else {
			//点击的杯子不够，移动到未选中的杯子上方
			iTween.MoveTo (Cap [Cap.Count - 1 - m_loop], iTween.Hash ("x", m_buttle [m_loop].transform.position.x, "easeType", "linear", "time", 0.75f));
			m_currentTestIsCorrect = false;
		}
		//移动完成后执行下落动作
		iTween.MoveTo (gameObject, iTween.Hash ("time", 0.8f, "oncomplete", "MoveCapToDownPos", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Releases the sugars from the current cap and drops them into the bottle, or onto the ground
	/// when the answer is already wrong. It then chains either to LoopMoveCap or to Finish.
	/// </summary>
	void MoveCapToDownPos ()
	{
		//取出cap下的糖果，记录到列表中
		List<GameObject> childCapItem = new List<GameObject> ();
		// Each SetParent takes the child away from the cap, so GetChild(0) is always the next
		// sugar; the count is read once before the loop.
		for (int i = 0, l = Cap [Cap.Count - 1 - m_loop].transform.GetChildCount (); i < l; i++) {
			childCapItem.Add (Cap [Cap.Count - 1 - m_loop].transform.GetChild (0).gameObject);
			//将糖果移动到parent中
			childCapItem [i].transform.SetParent (m_parent.transform);
		}

		for (int i = 0; i < childCapItem.Count; i++) {
			if (m_currentTestIsCorrect) {
				iTween.MoveTo (childCapItem [i], iTween.Hash ("y", m_MouseDownButtle [m_loop].transform.position.y, "easeType", "linear", "time", 0.75f));
			} else {
				iTween.MoveTo (childCapItem [i], iTween.Hash ("y", -5.6f, "easeType", "linear", "time", 0.75f));
			}
		}
		// Only a correct step advances m_loop and calls LoopMoveCap again after 0.75 s; a wrong
		// step points the beacon at the fallen sugars and finishes.
		if (m_currentTestIsCorrect) {
			iTween.MoveTo (Cap [Cap.Count - 1 - m_loop], iTween.Hash ("y", m_MouseDownButtle [m_loop].transform.position.y + 0.55f, "easeType", "linear", "time", 0.75f));
			m_loop++;
			iTween.MoveTo (gameObject, iTween.Hash ("time", 0.75f, "oncomplete", "LoopMoveCap", "onCompleteTarget", gameObject));
		} else {
			//失败时将p_beaconMiddle移动到落下糖果的X坐标
			p_beaconMiddle.transform.position = new Vector3 (childCapItem [0].transform.position.x, 0f, 0f);
			iTween.MoveTo (gameObject, iTween.Hash ("time", 0.75f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
		}
	}

	/// <summary>
	/// Redraws one blue VectorLine from just below t2 to the top of each object in t1, replacing
	/// any lines from an earlier call.
	/// </summary>
	void drawBundleLines (List<GameObject> t1, GameObject t2)
	{
		VectorLine.Destroy (ListLines);
		ListLines.Clear ();
		for (int i = 0; i < t1.Count; i++) {
			linePoints [0] = new Vector2 (t2.transform.position.x, t2.transform.position.y - 0.5f);
			// The line ends half the sprite's width above its centre, which serves as the top edge
			// for these sugar sprites.
			linePoints [1] = new Vector2 (t1 [i].transform.position.x, t1 [i].transform.position.y + t1 [i].GetComponent <SpriteRenderer> ().bounds.size.x / 2);
			line = new VectorLine ("Line", linePoints, p_defaultMaterial, 0.025f);
			line.SetColor (Color.blue);
			line.Draw ();
			ListLines.Add (line);
		}
		// Switches the VectorCanvas, if present, to world space with sorting order 6 so the lines
		// use the same coordinates as the sprites.
		if (GameObject.Find ("VectorCanvas")) {
			GameObject VectorCanvas = GameObject.Find ("VectorCanvas");
			VectorCanvas.GetComponent <Canvas> ().renderMode = RenderMode.WorldSpace;
			VectorCanvas.GetComponent <Canvas> ().sortingOrder = 6;
		}
	}
}
