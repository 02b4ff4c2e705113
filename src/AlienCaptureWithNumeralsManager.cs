/*
 * Runs a counting exercise in Unity: each of seven tests scatters a random number of balls in the
 * lower area under a row of numbered buttons, and the player picks the button that matches the
 * ball count. Start loads the prefab, fills numArr and builds the scene. MouseActions routes mouse
 * or tablet input to MouseEnter, MouseDown and MouseExit, and a button press starts the
 * StartAnimation coroutine. That coroutine builds tubes of ten slots for the chosen number and
 * flies the balls into them. It then plays a too-many or too-few effect, records whether the
 * choice equalled the count and calls Finish, while m_duringAnimation blocks all input; NewTest
 * and RedoCurrentTest destroy the parentGo tree and rebuild it for the test at m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Relies on SectionManager members such as p_assetBundle, p_player, p_redo, p_statusBar and the
/// beacons, and overrides its load, build, input and NewTest hooks.
/// </summary>
public class AlienCaptureWithNumeralsManager : SectionManager
{
	private GameObject parentGo;        // 用于存放所有生成物体的父物体
	private GameObject buttonGo;        // 用于存放所有按钮的父物体
	private GameObject allBallGo;        // 用于存放当前的所有球体的父物体
	private bool isMove;        // 用来标志如果选择的数大于右边的数，向左移动，反之则向右移动

	private int m_maxTest = 7;        // 该Section题目的最大个数，该Section写死为7个
	private int[] numArr;        // 用来存放每一关的每次题目右边球体的数目的全局数组，长度为m_maxTest
	/// <summary>
	/// Index of the current test in numArr; it advances only in Finish after a correct answer, so a
	/// failure or redo keeps the same ball count.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Set at the end of StartAnimation, true only when the chosen number equals the ball count;
	/// Finish reads it.
	/// </summary>
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;        // 标志当前选择的数的动画依然在执行
	private int m_currentLevel;                // 标志当前的Level为0或者为1(0：level0,1:level1)

	private GameObject m_obj;        // 用来保存记录当前选择的物体，用于IOS平台重操作
	/// <summary>
	/// Template object whose children BarBg, NumButton, Ball, Tube and Sprite_Ball are cloned or
	/// read for their sprites; set by LoadAssetBundle.
	/// </summary>
	private GameObject Section_Prefab;

	// IOS
	private GameObject m_iOSConfirmButton;        // IOS端的确认按钮（IOS不支持鼠标移动到物体确定按钮激活，所以需要增加IOS确认按钮）
	private GameObject m_confirmedResult;        // 用于接收IOS点击确认按钮后点击之前选择的物体，相当于鼠标点击物体的确认按钮


	// Use this for initialization
	private void Start()
	{
		BuildCommonUI();        // 加载各个Section可能需要的公共物体
		LoadAssetBundle();      // 加载Section的Prefab
		InitAllfont();          // 初始化Section中需要的字体
		InitGameVariables();    // 初始化每个Section中关键的变量
		m_currentTest = 0;
		// BuildSectionUI needs Section_Prefab from LoadAssetBundle, numArr from InitGameVariables
		// and the zeroed m_currentTest, so it must run last.
		BuildSectionUI();       // 建造Section界面的主要物体
	}
	
	// Update is called once per frame
	private void Update()
	{
		
	}
	

	/// <summary>
	/// 加载Section需要的预加载文件
	/// </summary>
	protected override void LoadAssetBundle()
	{
		Section_Prefab = p_assetBundle.LoadAsset("Section1_Prefab") as GameObject;
	}

	
	/// <summary>
	/// 用来初始化Section中一些关键性变量
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		numArr = new int[m_maxTest];

		// Random.Range with int arguments excludes the upper bound, so level 0 gives 1 to 10
		// balls, level 1 gives 11 to 20 and any other level 1 to 20, which fits the 10 or 20
		// buttons built in BuildSectionUI.
		for (int i=0;i<m_maxTest;i++)
		{
			if (m_currentLevel == 0)
			{
				numArr[i] = Random.Range(1,11);
			}
			else if (m_currentLevel == 1)
			{
				numArr[i] = Random.Range(11,21);
			}
			else
			{
				numArr[i] = Random.Range(1,21);
			}
		}
	}

	/// <summary>
	/// 初始化Section中需要的字体
	/// </summary>
	private void InitAllfont()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
	}

	/// <summary>
	/// 实例化IOS界面用到的Confirm按钮
	/// </summary>
	/// <param name="pos">Position.</param>
	/// <param name="scale">Scale.</param>
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}

	/// <summary>
	/// 构造Section界面的主要物体
	/// </summary>
	protected override void BuildSectionUI()
	{
		// Resets the player on every rebuild, since a failed test may have moved it beside the
		// leftmost ball or onto a beacon.
		p_player.transform.position = new Vector3(-9f,-3.04f,0);
		
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset("Section1_Bg") as Sprite;
		// Rebuilding clears the animation lock, the remembered object and isMove, so a redo or the
		// next test starts from a fresh input state.
		m_duringAnimation = false;
		m_obj = null;
		isMove = true;

		// Every object built below hangs under parentGo, so NewTest can remove the whole test with
		// one Destroy.
		parentGo = new GameObject("Parent");
		
		GameObject barBg = GameObject.Instantiate((Section_Prefab.transform.Find("BarBg")).gameObject);
		barBg.transform.position = new Vector3(0, 5.625f, 0);
		barBg.name = "BarBg";
		barBg.transform.parent = parentGo.transform;

		buttonGo = new GameObject("NumButton");        // 初始化存放所有按键的父物体
		buttonGo.transform.parent = parentGo.transform;
		float half = 8f;                // 3/4高度的宽度计算
		int rows = 10;                    // 每行存放按键的个数
		float distance = half * 2 / rows;        // 每个按键相当于的空间
		// Level 0 gets buttons 1 to 10, other levels 1 to 20, matching the ball ranges in
		// InitGameVariables.
		int num = 20;
		if (m_currentLevel == 0)
		{
			num = 10;
		}
		for(int i = 1; i <= num; i++)
		{
			GameObject gg = GameObject.Instantiate((Section_Prefab.transform.Find("NumButton")).gameObject);
			gg.AddComponent<BoxCollider2D>();        // 按键需要BoxCollider2D来检测鼠标的Event Position
			gg.AddComponent<OnMouseAction>();
			gg.transform.Find("Num").GetComponent<TextMesh>().text = i.ToString();
			// The name is the number itself; StartAnimation parses it back with int.Parse.
			gg.name = i.ToString();
			// Ten buttons per row, 1.6 units apart and centred in 16 units, each further row one
			// unit lower; button 13 sits in row 1, column 2, at x = -8 + 0.8 + 2*1.6 = -4.0 and y
			// = 3.7.
			gg.transform.position = new Vector3(-half + distance / 2 + ((i - 1) % rows) * distance, 4.7f + ((i - 1) / rows) * (-1), 0);
			gg.transform.parent = buttonGo.transform;
		}

		allBallGo = new GameObject("AllBall");        // 初始化存放在界面中小球的父物体
		allBallGo.transform.parent = parentGo.transform;

		List<GameObject> ballHaveAdded = new List<GameObject>();
		for (int i = 0; i < numArr[m_currentTest]; i++)
		{
			GameObject gg = GameObject.Instantiate((Section_Prefab.transform.Find("Ball")).gameObject);
			gg.transform.parent = allBallGo.transform;
			// Balls are named 1 to R so StartAnimation can find each one by its number.
			gg.name = (i+1).ToString();
			ballHaveAdded.Add(gg);
		}
		// Scatters the balls over x from -5 to 7 and y from -5 to -1.5 without overlap.
		RandomTarget(ballHaveAdded, new Vector2(-5f,7f), new Vector2(-5f,-1.5f));
	}

	/// <summary>
	/// 随机生成物体的Position
	/// </summary>
	/// <param name="Ist">Ist.</param>
	/// <param name="Pos_x">Position x.</param>
	/// <param name="Pos_y">Position y.</param>
	private void RandomTarget(List<GameObject> Ist, Vector2 Pos_x, Vector2 Pos_y)
	{
		float[] getX = new float[Ist.Count];
		float[] getY = new float[Ist.Count];
		bool add = false;
		for (int i = 0; i < Ist.Count; i++)
		{
			add = true;
			while(add)
			{
				bool insert = true;
				bool changeX = true;
				bool changeY = true;
				float _x = Random.Range(Pos_x.x, Pos_x.y);
				float _y = Random.Range(Pos_y.x, Pos_y.y);
				
				// The first object cannot clash with anything, so its first draw is kept.
				if (i == 0)
				{
					getX[i] = _x;
					getY[i] = _y;
					add = false;
				}
				else if ( i > 0)
				{
					for (int j = 0; j < i; j++)
					{
						// The candidate clashes on x when it lies within the object's width plus
						// 0.2 of an earlier point on either side; the nested ifs test the two
						// sides.
						if( !(getX[j] + Ist[i].GetComponent<Renderer>().bounds.size.x +0.2f < _x ))
						{
							if( !(getX[j] - Ist[i].GetComponent<Renderer>().bounds.size.x - 0.2f> _x) )
							{
								changeX = false;
							}
						}
						if( !(getY[j] + Ist[i].GetComponent<Renderer>().bounds.size.y + 0.2f< _y))
						{
							if( !(getY[j] - Ist[i].GetComponent<Renderer>().bounds.size.y - 0.2f> _y))
							{
								changeY = false;
							}
						}
						// A candidate is rejected only if it clashes on both axes with the same
						// earlier point; with width 1, x = 2.0 against an earlier 1.0 clashes
						// because 1.0 + 1.2 is not below 2.0. The while loop then draws again with
						// no cap on attempts.
						if( ! changeX && ! changeY)
						{
							insert= false;
							break;
						}
						// Flags are reset so each earlier point is judged on its own.
						changeX = true;
						changeY = true;
					}
				}
				
				if (insert)
				{
					getX[i] = _x;
					getY[i] = _y;
					add = false;
				}
			}
		}
		
		for (int i = 0; i < Ist.Count; i++)
		{
			Ist[i].transform.position = new Vector3(getX[i], getY[i], 0);
		}
	}
	
	// 当平板被点击的时候有需要重操作的时候调用的方法
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		// On a tablet a touch down stands in for hover: it highlights the object and records it in
		// m_obj.
		if (eventString == "down")
		{   // 由于平板是手指点击物体和电脑鼠标点击物体的状态是一致的，所以如果是点击则直接调用MouseEnter
			MouseEnter(sender);
		}
		// A release counts as a click only on the object touched down, so lifting the finger over
		// another object does nothing.
		if (eventString == "up" && sender == m_obj)        // IOS 赋值 m_obj = sender 是在 MouseEnter中
		{
			MouseDown(sender);
		}
		if (eventString == "exit" && sender == m_obj)
		{
			MouseExit(sender);
		}
	}
	
	/// <summary>
	/// 平台中设置按钮的鼠标或者手指的状态
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="eventString">Event string.</param>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		
		if (m_duringAnimation)        // 如果这里不return，小球退回时去操作，会出bug
		{
			return;        // 如果动画还在执行，则直接返回
		}
		
		base.MouseActions(sender, eventString);        // 首先调用父类的MouseAction,判断基本的问号::、beacon相关的操作
		// p_blocked is read after the base call; while it is set, all further input is ignored.
		if (p_blocked)
		{
			return;
		}
		// Redo fires on the down event for both tablet and mouse input.
		if ( sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		// Status bar children get only the base handling.
		if ( sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		if(ResourceManager.Instance.isTablet)
		{	            
			iOSMouseActions(sender, eventString);
		}
		else
		{
			// Mouse input: enter highlights, down selects, up is ignored and any other event
			// string is treated as exit.
			if (eventString == "enter")
			{
				MouseEnter(sender);
			}
			else if (eventString == "down")
			{
				MouseDown(sender);
			}
			else if (eventString == "up")
			{

			}
			else
			{
				MouseExit(sender);
			}
		}
	}

	private void MouseDown(GameObject sender)
	{
		// A number button starts the answer animation; a ball gets its Enter marker shown and its
		// collider disabled, so it no longer receives input.
		if(sender.transform.parent == buttonGo.transform)
		{
			StartCoroutine(StartAnimation(sender));
		}
		else if (sender.transform.parent == allBallGo.transform)
		{
			sender.transform.Find("Enter").gameObject.SetActive(true);
			sender.transform.GetComponent<BoxCollider2D>().enabled = false;
		}
	}

	private void MouseExit(GameObject sender)
	{
		// Clearing m_obj means a later tablet release over this object no longer counts as a
		// click.
		m_obj = null;
		if(sender.transform.parent == buttonGo.transform)
		{
			sender.transform.Find("Enter").gameObject.SetActive(false);
		}
		else if (sender.transform.parent == allBallGo.transform)
		{
			
		}
	}

	private void MouseEnter(GameObject sender)
	{
		// m_obj remembers the hovered or touched object for the tablet release check.
		m_obj = sender;
		if(sender.transform.parent == buttonGo.transform)
		{
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}
		else if (sender.transform.parent == allBallGo.transform)
		{
			
		}
	}

	/// <summary>
	/// 选数部分动画的设计
	/// </summary>
	/// <returns>The animation.</returns>
	/// <param name="sender">Sender.</param>
	private IEnumerator StartAnimation(GameObject sender)
	{
		// Locks input in MouseActions; only BuildSectionUI, reached through NewTest, clears the
		// flag again.
		m_duringAnimation = true;
		
		int s_num = int.Parse(sender.name);                // 将选中的数传入，记为S
		int right_num = numArr[m_currentTest];        // 右边的数记为R
		for (int i = 1; i <= right_num; i ++)
		{
			allBallGo.transform.Find((i.ToString())+"/Enter").gameObject.SetActive(false);                // 选择了一个数后将小球的背景去掉
			allBallGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;        // 选择了一个数，碰撞体该物体的碰撞体会消失
		}
		
		sender.transform.parent = parentGo.transform;        // 把选择后的物体的父物体修改为parent,使选中物体不受buttonGo设置状态的影响
		buttonGo.SetActive(false);                        // 将存放默认按钮的父物体设置为禁用状态
		
		GameObject tubeGo = new GameObject("AllTube");        // 初始化存放所有试管的父物体
		tubeGo.transform.parent = parentGo.transform;

		float half = 8;                // 3/4高度的宽度计算
		
		// h_num is the tube count, one per started ten: S=13 gives 2, S=10 gives 1, S=20 gives 2.
		// Tubes are spaced evenly over 16 units, so two tubes sit 16/3 apart at about x = -2.67
		// and 2.67.
		int h_num = (s_num - 1) / 10 + 1;        // 计算S所对应的竖着的进度，即该数是几位数
		float distance = half * 2 / (h_num + 1);        // 计算进度条在该界面中显示的位置距离
		
		for (int i = 1; i <= h_num; i ++)
		{
			GameObject gg = GameObject.Instantiate((Section_Prefab.transform.Find("Tube")).gameObject);


			// 选中H所对应的竖着的进度，修改试管的Body的高度和试管头部的位置
			if (i != h_num)
			{
				// DO NOTHING
			}
			else if ((s_num % 10) != 0)
			{
				// Only the last tube of a number with a remainder is shortened: for S=13 the body
				// is scaled to 0.3, the Up cap moves to the top of Body/Left and balls 4 to 10 of
				// that tube are hidden.
				gg.transform.Find("Body").localScale = new Vector3(1, (s_num % 10) * 0.1f, 0);
				gg.transform.Find("Up").position = new Vector3(gg.transform.Find("Up").position.x, gg.transform.Find("Body/Left").position.y + gg.transform.Find("Body/Left").GetComponent<SpriteRenderer>().bounds.size.y /2, 0);

				for (int j = (s_num % 10 + 1); j <= 10; j ++)
				{
					(gg.transform.Find("Ball/" + j.ToString())).gameObject.SetActive(false);
				}

			}
			
			// All tube slots are made non-interactive and show their Enter marker; each tube stays
			// hidden until a digit reaches it.
			foreach (Transform child in gg.transform.Find("Ball"))
			{
				child.GetComponent<BoxCollider2D>().enabled = false;
				child.Find("Enter").gameObject.SetActive(true);
			}
			
			gg.name = i.ToString();
			gg.transform.position = new Vector3(-half + distance * i, 2.2f, 0);
			gg.transform.parent = tubeGo.transform;
			gg.SetActive(false);
		}
		
		// The button loses its sprite and highlight, leaving only its Num text to animate.
		sender.transform.Find("Enter").gameObject.SetActive(false);
		sender.GetComponent<SpriteRenderer>().enabled = false;

		// Numbers of 10 and more are lifted to y 4.7, the first button row, before the digit
		// split, and 14 is also shifted 0.5 to the right; numbers below 10 already sit on that
		// row.
		if ((s_num / 10 != 0) && (s_num != 14))
		{
			iTween.MoveTo(sender,iTween.Hash("y" , 4.7f,"easeType","Linear","time" , 0.5f)); 

		}
		// 用来对ShowTheNumberOnSky这个Section中不能整除的数做下蹲处理
		else if(s_num == 14)
		{
			iTween.MoveTo(sender,iTween.Hash("y" , 4.7f, "x", sender.transform.position.x + 0.5f,"easeType","Linear","time" , 0.5f)); 
		}

		yield return new WaitForSeconds(0.5f);
		// 如果不能整除最底下的数进度条 相关的动画
		if (s_num >= 10)
		{
			GameObject ten_g = Object.Instantiate(sender.transform.Find("Num").gameObject);
			ten_g.transform.position = sender.transform.Find("Num").position;
			ten_g.transform.parent = parentGo.transform;
			ten_g.transform.GetComponent<TextMesh>().text = (s_num / 10) + "  ";

			GameObject one_g = Object.Instantiate(sender.transform.Find("Num").gameObject);
			one_g.transform.position = sender.transform.Find("Num").position;
			one_g.transform.parent = parentGo.transform;
			one_g.transform.GetComponent<TextMesh>().text = "  " + (s_num % 10);

			sender.SetActive(false);


			GameObject tens = GameObject.Instantiate(sender.transform.Find("Num").gameObject);
			tens.transform.position = sender.transform.Find("Num").position;
			tens.transform.GetComponent<TextMesh>().text = (s_num/10 *10).ToString();
			tens.transform.GetComponent<TextMesh>().color = new Vector4(54f/255f, 180f/255f, 187f/255f, 1);
			ten_g.transform.GetComponent<TextMesh>().color = Color.gray;

			iTween.MoveTo(tens, iTween.Hash("x",tubeGo.transform.Find("1").transform.position.x, "y", tubeGo.transform.Find("1").transform.position.y, "easeType","Linear" , "time" , 0.8f));
			yield return new WaitForSeconds(0.8f);
			GameObject.Destroy(tens);
			// Shows tubes 1 to S/10, the full tens; for S=20 that is both tubes.
			for (int i = 1; i <= s_num/10; i ++)
			{
				tubeGo.transform.Find("" + i).gameObject.SetActive(true);
			}

			GameObject ones = GameObject.Instantiate(sender.transform.Find("Num").gameObject);
			ones.transform.position = sender.transform.Find("Num").position;
			ones.transform.GetComponent<TextMesh>().text = "  " + (s_num % 10).ToString();
			ones.transform.GetComponent<TextMesh>().color = new Vector4(54f/255f, 180f/255f, 187f/255f, 1);
			one_g.transform.GetComponent<TextMesh>().color = Color.gray;




			// With no remainder there is no partial tube, so the ones copy fades out while moving
			// onto the last full tube.
			if((s_num % 10) != 0)
			{

				iTween.MoveTo(ones, iTween.Hash("x",tubeGo.transform.Find(((s_num / 10) + 1).ToString()).transform.position.x, "y",tubeGo.transform.Find(((s_num / 10) + 1).ToString()).transform.position.y,  "easeType","Linear" , "time" , 0.8f));
			}
			else
			{
				iTween.ColorTo(ones , iTween.Hash ("a" ,0 , "easeType" , "Linear" , "time" , 0.5f));
				iTween.MoveTo(ones, iTween.Hash("x",tubeGo.transform.Find((s_num / 10).ToString()).transform.position.x, "y",tubeGo.transform.Find((s_num / 10).ToString()).transform.position.y, "easeType","Linear" , "time" , 0.8f));
			}
			yield return new WaitForSeconds(0.8f);

			// Hides the gray digit copies and reveals the partial tube once the ones copy has
			// arrived.
			sender.SetActive(false);
			ten_g.SetActive(false);
			one_g.SetActive(false);
			GameObject.Destroy(ones);
			if ((s_num % 10) != 0)
			{
				tubeGo.transform.Find(((s_num / 10) + 1).ToString()).gameObject.SetActive(true);
			}

		}
		else
		{
			// A one-digit number flies its own text to the only tube.
			iTween.MoveTo(sender, iTween.Hash("x", tubeGo.transform.Find("1").transform.position.x, "y", tubeGo.transform.Find("1").transform.position.y, "easeType","Linear" , "time" , 0.8f));
			yield return new WaitForSeconds(0.8f);

			sender.SetActive(false);
			tubeGo.transform.Find("1").gameObject.SetActive(true);
		}
				
		int move_num = 0;        // 一次性移动R的数目，如果选择的数大于右边的数只移动R个
		// move_num balls fly into tubes: all R when S covers them, else S+1, so one ball beyond
		// the choice spills over; for S=7 and R=12 that is 8 balls.
		if (s_num >= right_num)
		{
			move_num = right_num;                                        // 一次性移动R的数目
		}
		else
		{
			move_num = s_num + 1;
		}
		// 两种情况都执行该部分的动画，判断是否移动完后底部进度条到达R,如果会则执行偏离的动画
		for(int i = 1; i <= move_num; i ++)
		{
			GameObject gg = allBallGo.transform.Find(i.ToString()).gameObject;
			gg.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;        // 设置选择后右边的球体背景的颜色

			// The raised sorting order keeps the ball drawn above the tubes while it flies to the
			// opening; it is lowered again once it gets there.
			gg.GetComponent<SpriteRenderer>().sortingOrder += 5;

			// Ball i goes to tube (i-1)/10+1 at slot i%10, with 0 meaning slot 10: ball 13 goes to
			// tube 2 slot 3, ball 20 to tube 2 slot 10.
			int tubeNum = (i - 1) / 10 + 1;
			int ballNum = i % 10;
			if (ballNum == 0)
			{
				ballNum = 10;
			}

			// When S is a multiple of ten and below R, the spill ball S+1 would belong to tube
			// S/10+1, which was never built, so it goes to the last tube and rests 0.455 above
			// slot 10; for S=10 and R=15, ball 11 lands on top of tube 1.
			if (s_num % 10 == 0 && s_num < right_num && i == move_num)
			{
				iTween.MoveTo(gg,iTween.Hash("x",tubeGo.transform.Find(((tubeNum - 1) + "/Up")).transform.position.x, "y", tubeGo.transform.Find(((tubeNum - 1) + "/Up")).transform.position.y + 0.3f , "easeType","Linear" , "time" , 0.5f));
				
				yield return new WaitForSeconds(0.5f);

				gg.transform.position = new Vector3(tubeGo.transform.Find((tubeNum - 1) + "/Up").position.x, tubeGo.transform.Find((tubeNum - 1) + "/Up").position.y + 0.455f, 0);
				gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
				iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find((tubeNum - 1) + "/"+ "Ball/10").position.x, "y", tubeGo.transform.Find((tubeNum - 1) + "/"+ "Ball/10").position.y + 0.455f, "easeType", "Linear", "speed", 5f));

			}
			else
			{
				// Other balls enter through the tube's Up cap and drop to their slot; the spill
				// ball of a partial tube lands in its first hidden slot, such as slot 4 of tube 2
				// for S=13.
				iTween.MoveTo(gg,iTween.Hash("x",tubeGo.transform.Find(tubeNum + "/Up").position.x, "y", tubeGo.transform.Find(tubeNum + "/Up").position.y + 0.3f , "easeType","Linear" , "time" , 0.5f));
				
				yield return new WaitForSeconds(0.5f);
				
				gg.transform.position = new Vector3(tubeGo.transform.Find(tubeNum + "/Up").position.x, tubeGo.transform.Find(tubeNum + "/Up").position.y + 0.3f, 0);
				gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
				iTween.MoveTo(gg, iTween.Hash("position",
				                              tubeGo.transform.Find(tubeNum + "/"+ "Ball/"+ ballNum).position, "easeType", "Linear", "speed", 5f));
			}
		}
		yield return new WaitForSeconds(1f);

		// 如果是选择的数大于右边的数则把右边的物体左右摆动几次
		if ( s_num > right_num )
		{
			// Too many chosen: the empty slots move_num+1 to S blink their False marker on and off
			// twice, ending hidden; for S=15 and R=12 these are slots 3 to 5 of tube 2.
			isMove = false;
			m_currentTestIsCorrect = false;

			for (int i = 0; i < 4; i ++)
			{
				bool appearFalse = true;
				if (i % 2 == 0)
				{
					appearFalse = true;
				}
				else
				{
					appearFalse = false;
				}
				
				for (int j = move_num + 1; j <= s_num; j ++)
				{
					int tubeNum = (j - 1)/ 10 + 1;
					int ballNum = j % 10;
					if (ballNum == 0)
					{
						ballNum = 10;
					}
					tubeGo.transform.Find(tubeNum + "/Ball/" + ballNum + "/False").gameObject.SetActive(appearFalse);
				}
				yield return new WaitForSeconds(0.2f);

			}
		}
		// 如果是选择的数小于右边的数，则超出的数的背景开始颜色的变化、移动到指向Baeacon两个Animatin
		else if (s_num < right_num)
		{
			// Too few chosen: the spill ball flashes red twice, tips over, falls to y -3 and then
			// gets the plain ball sprite and zero rotation back.
			isMove = true;
			m_currentTestIsCorrect = false;

			GameObject change_ball = allBallGo.transform.Find(move_num.ToString()).gameObject;
			for (int i = 0; i < 4; i ++)
			{
				if (i % 2 == 0)
				{
					change_ball.GetComponent<SpriteRenderer>().color = Color.red;
				}
				else
				{
					change_ball.GetComponent<SpriteRenderer>().color = Color.white;
				}
				yield return new WaitForSeconds(0.2f);
			}

			iTween.RotateTo(change_ball, iTween.Hash("z", 90 , "easeType","Linear" , "time" , 0.5f));
			iTween.MoveTo(change_ball, iTween.Hash("x",change_ball.transform.position.x - 0.37f, "y",change_ball.transform.position.y - 0.1f,"easeType","Linear" , "time" , 0.5f));

			yield return new WaitForSeconds(0.5f);

			iTween.MoveTo(change_ball, iTween.Hash("x",change_ball.transform.position.x - 0.5f, "y", -3f, "easeType","Linear" , "time" , 0.5f));

			yield return new WaitForSeconds(0.5f);
			change_ball.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Ball").GetComponent<SpriteRenderer>().sprite;
			change_ball.transform.eulerAngles = new Vector3(0,0,0);
			
			// Finds the leftmost of balls S+1 to R, the ones left uncounted, starting from the
			// spill ball's own position.
			Vector3 mostLeft_p = change_ball.transform.position;
			// 寻找最左边的小球
			for (int i = s_num + 1; i <= right_num; i ++)
			{
				if (mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x)
				{
					mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
				}
			}
			p_player.transform.position = new Vector3(-9f, mostLeft_p.y - Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y / 2 +
			                                          p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);        // 把Player的Position设置为设置为左边小球的Position
			
			// The middle beacon goes to that ball's x; because isMove is true on this path, Finish
			// does not move the player again.
			p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x, 0, 0);
		}
		else
		{
			// Equal counts are the only correct answer.
			m_currentTestIsCorrect = true;
		}
		yield return new WaitForSeconds(0.5f);
		Finish();												// 进行判断`回答的对不对`等

	}

	/// <summary>
	/// 最后进行判断是否回答正确，绘制状态条
	/// </summary>
	private void Finish()
	{
		if (m_currentTestIsCorrect) {
			m_currentTest ++;
			// Progress is the share of the seven tests solved: after the third correct answer it
			// is 3/7, about 0.43.
			float percentage = (float) m_currentTest / (float) m_maxTest;

			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentage);
		} else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
			// isMove is false only after the too-many path; the player then ends at p_beaconLeft's
			// position.
			if(!isMove)
			{
				p_player.transform.position = p_beaconMiddle.transform.position;
				p_player.transform.position = p_beaconLeft.transform.position;
			}
		}
	}

	/// <summary>
	/// Waits one second, then reports the test as finished through OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}
	
	private void UpdatePlayerOnFailure()
	{
		// Forwards to the base implementation with no extra work.
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// 重新构建下一个Section中的小怪物和球的界面
	/// </summary>
	protected override void NewTest()
    {
        // Destroying parentGo removes buttons, balls, tubes and digit copies together;
        // BuildSectionUI then reads m_currentTest, which Finish advances only on a correct answer.
        Destroy(parentGo);
        BuildSectionUI();        // 重新构建下一个Section的界面
    }
    /// <summary>
    /// 点击redo按钮重做当前的section
    /// </summary>
    private void RedoCurrentTest()
    {
		// Ignored while the answer animation runs.
		if (m_duringAnimation)
		{
			return;
		}
		// A remembered confirmed object is un-highlighted before the rebuild.
		if(m_confirmedResult)
		{
			MouseExit(m_confirmedResult);
		}
		// 这一句是平板上我们自己加的那个confirm按钮
		ChangeiOSConfirmButton(false);
		// Redo rebuilds the same test index, so the ball count repeats at new random positions.
		m_currentTestIsCorrect = false;
		NewTest();
    }

    private void InitBarrier()
    {
    }
}
