/*
 * Runs a hundreds-chart addition exercise: each test shows a number from 1 to 90 plus a number
 * from 1 to 10, and the player picks the cube on a 10×10 chart that holds the total. Start loads
 * the prefabs, draws six number pairs into one flat list, and builds the chart and the sum text.
 * MouseActions takes all input, passing tablet events to iOSMouseActions and handling hover and
 * click itself otherwise; a pick starts the SubmitAnswer coroutine, which animates counting on
 * from the first number and then shows a flag or a falling cube before reporting through Finish.
 * NewTest destroys every built object and rebuilds the scene for the current test index, which
 * advances only after a correct answer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SCCountingByOnesOnTheHundredsChartManager : SectionManager 
{
	// Gameobjects
	GameObject m_bj;
	GameObject m_cube;
	GameObject m_wire;
	GameObject m_flag;
	GameObject m_thunder;
	GameObject m_border;
	GameObject m_table;
	GameObject m_text;
	
	// Variables
	List<GameObject> m_listcube = new List<GameObject>();
	/// <summary>
	/// The four sum texts from InitTopic, in order: first number, "+", second number and the hidden
	/// "=". SubmitAnswer uses their positions as animation anchors.
	/// </summary>
	List<GameObject> m_listtext = new List<GameObject>();
	/// <summary>
	/// Texts spawned while SubmitAnswer runs; they are kept here so NewTest can destroy them.
	/// </summary>
	List<GameObject> m_listtext1 = new List<GameObject>();
	/// <summary>
	/// Flat pairs: test k uses [2k] as the starting number and [2k+1] as the amount to add, so six
	/// tests fill twelve entries.
	/// </summary>
	List<int> m_listtopic = new List<int>();
	
	/// <summary>
	/// Measured from the cube sprite in BuildSectionUI; this sets the grid spacing in InitCube.
	/// </summary>
	float m_cubeW;
	float m_cubeH;
	
	GameObject m_obj;
	/// <summary>
	/// The cube currently highlighted. On tablets a release or exit only counts when it lands on
	/// this same cube.
	/// </summary>
	GameObject m_obj2;
	GameObject m_enter;
	
	int m_currentTest;
	int m_maxTest = 6;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions drops every event before it even calls the base handler. It is set
	/// on submit and cleared only by NewTest.
	/// </summary>
	bool m_duringAnimation = false;
	
	/// <summary>
	/// Child m_currentLevel+1 of each cube is the marker sprite shown for this level.
	/// </summary>
	int m_currentLevel;

	// Prefabs
	GameObject m_bjPrefabs;
	GameObject m_cubePrefabs;
	GameObject m_wirePrefabs;
	GameObject m_flagPrefabs;
	GameObject m_thunderPrefabs;
	GameObject m_borderPrefabs;
	GameObject m_tablePrefabs;
	GameObject m_textPrefabs;

	// Use this for initialization
	void Start () 
	{	
		BuildCommonUI();
		
		LoadAssetBundle();
		
		InitGameVariables();
		
		m_currentTest = 0;

		// The font is assigned to the text prefab before BuildSectionUI clones it into m_text, so
		// the texts cloned from m_text get it too.
		InitAllfont();//加载动态字体
		
		BuildSectionUI ();
	}
	
	void Update () 
	{	
		
	}
	
	protected override void LoadAssetBundle()
	{
		m_bjPrefabs = p_assetBundle.LoadAsset<GameObject> ( "BG_section3_bj" );//背景
		m_cubePrefabs = p_assetBundle.LoadAsset<GameObject> ( "section3_cube" );//cube方块
		m_wirePrefabs = p_assetBundle.LoadAsset<GameObject> ( "section3_wire" );
		m_flagPrefabs = p_assetBundle.LoadAsset<GameObject> ( "section3_flag" );//旗子
		m_thunderPrefabs = p_assetBundle.LoadAsset<GameObject> ( "section3_thunder" );//闪电
		m_borderPrefabs = p_assetBundle.LoadAsset<GameObject> ( "section3_border" );//边界
		m_tablePrefabs = p_assetBundle.LoadAsset<GameObject>("section3_table");//表格
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section3_text");//文本
	}
	
	protected override void InitGameVariables()
	{	
		m_currentLevel = GameController.Instance.currentLevel;

		for (int i = 0; i < m_maxTest; i++) 
		{
			InitTopicnumber();
		}
		
	}
	
	//随机生成要加的数
	void InitTopicnumber()
	{
		// With int arguments Random.Range excludes the upper bound, so the sum is at most 100.
		// That keeps every cube index SubmitAnswer uses inside the 100-cube chart.
		int frontNum = Random.Range (1, 91);//第一个数：在1-90范围内
		int backNum = Random.Range (1, 11);//第二个数：在1-10范围内
		m_listtopic.Add (frontNum);
		m_listtopic.Add (backNum);
	}
	
	//实例化表格
	void InitCube()
	{
		for ( int i = 0; i < 100; i++ ) 
		{
			GameObject tempobj = Instantiate(m_cube);
			// Cells fill row by row from the border's top-left corner with a 0.2 inset; for
			// example, i = 23 gives column 3, row 2.
			tempobj.transform.position = new Vector2 ( m_border.transform.position.x + m_cubeW/2+0.2f + m_cubeW*(i%10) , m_border.transform.position.y - 0.2f - m_cubeH/2 - m_cubeH*(i/10) );
			// The "CC" prefix is what both mouse handlers test to recognise chart cubes, and the
			// number is i+1, so cube CCn sits at list index n-1.
			tempobj.name = "CC"+(i+1).ToString();
			// Child 6 holds the visible number, which SubmitAnswer parses as the player's pick.
			tempobj.transform.GetChild(6).GetComponent<TextMesh>().text = (i + 1) + "";
			
			tempobj.transform.parent = m_border.transform;
			m_listcube.Add (tempobj);
		}
	}
	
	//实例化文本
	void InitTopic()
	{
		for ( int i = 0; i < 4; i++ ) 
		{
			GameObject tempobj = Instantiate(m_text);
			
			// The texts sit one unit apart, from x = -2 to x = 1.
			tempobj.transform.position = new Vector2 ( -2 + i , 4.8f);
			
			m_listtext.Add(tempobj);
		}
		
		m_listtext[0].GetComponent<TextMesh>().text = m_listtopic[m_currentTest*2] + "";
		m_listtext[1].GetComponent<TextMesh>().text = "+";
		m_listtext[2].GetComponent<TextMesh>().text = m_listtopic[m_currentTest*2+1] + "";
		m_listtext[3].GetComponent<TextMesh>().text = "=";
		
		//隐藏文本“=”
		m_listtext [3].GetComponent <MeshRenderer> ().enabled = false;
	}

	protected override void BuildSectionUI()
	{
		//player
		p_player.transform.position = new Vector2 ( -9, -3.8f );
		
		//实例化背景gameobject
		m_bj = Instantiate(m_bjPrefabs, new Vector2(100,100), Quaternion.identity);
		// Only the sprite is copied onto the scene's Background object; the clone itself stays
		// parked at (100,100).
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
		
		//实例化section3物体
		m_cube = Instantiate(m_cubePrefabs, new Vector2(100,100), Quaternion.identity);
		m_wire = Instantiate(m_wirePrefabs, new Vector2(-4.94f,2.83f), Quaternion.identity);
		m_flag = Instantiate(m_flagPrefabs, new Vector2(-3.97f,2.23f), Quaternion.identity);
		m_thunder = Instantiate(m_thunderPrefabs, new Vector2(100,100), Quaternion.identity);
		m_border = Instantiate(m_borderPrefabs, new Vector2(0.22f,3.86f), Quaternion.identity);
		m_table = Instantiate(m_tablePrefabs, new Vector2(-4.65f,-2.48f), Quaternion.identity);
		m_text = Instantiate(m_textPrefabs, new Vector2(100,100), Quaternion.identity);

		//cube图片实际长宽
		m_cubeW = m_cube.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x;
		m_cubeH = m_cube.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y;

		//实例化表格
		InitCube ();
		
		//实例化文本
		InitTopic ();
	}
	
	//重做
	void RedoCurrentTest()
	{
		// NewTest rebuilds with m_currentTest unchanged, so the same sum comes back.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	//ISO交互事件
	void iOSMouseActions( GameObject sender, string eventString )
	{
		//头顶ConfirmButton，不播放拖拽动画
		if((sender!=p_iOSConfirmButton))
		{
			// Any sender except the confirm button becomes the current object.
			m_obj = sender;//当前选中方块gameobj
		}

		//不是ConfirmButton按钮
		string tempStr = sender.name.Substring(0,2);
		if(tempStr=="CC")
		{
			//鼠标进入table上方块
			if (eventString == "down") 
			{
				// On tablets a press only highlights: the plain image (child 0) is hidden and the
				// level marker is shown.
				m_enter = sender;
				
				m_obj = sender;
				//当前方块上面没有topic图片
				m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				
				//展示当前鼠标所在方块cube图片
				m_obj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
				
				m_obj2 = m_obj;
			}
			
			//鼠标松开
			if (eventString == "up" && sender == m_obj2) 
			{
				// Releasing on the same cube that was pressed submits it and locks input until
				// NewTest.
				m_duringAnimation = true;
				m_obj2 = sender;
				//展示topic cube图片
				m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				m_obj2.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
				
				StartCoroutine(SubmitAnswer(m_obj2));
			}
			
			//鼠标离开
			if (eventString=="exit" && sender == m_obj2) 
			{
				// Sliding off the pressed cube cancels the pick and clears the highlight on every
				// cube.
				m_obj2 = null;
				for (int i = 0; i < m_listcube.Count; i++) 
				{
					// All children except the last are hidden, then child 0 is shown again, which
					// restores each cube's plain look.
					for (int j = 0; j < m_listcube[i].transform.childCount-1; j++) 
					{
						m_listcube [i].transform.GetChild (j).GetComponent <SpriteRenderer> ().enabled = false;
					}
					m_listcube [i].transform.GetChild (0).GetComponent <SpriteRenderer> ().enabled = true;
				}
			}
		}
	}

	// We use this for mouse actions (you should always call this first to add default mouse actions)
	protected override void MouseActions( GameObject sender, string eventString )
	{
		if(m_duringAnimation)
		{
			return;
		}
		
		// do not remove this line
		base.MouseActions(sender, eventString);
		
		if ( p_blocked ) 
		{
			return;
		}
		
		//mouse action for redo button
		if( sender == p_redo && eventString=="down" )
		{
			// Redo rebuilds the current test and disables the tablet confirm button.
			RedoCurrentTest();
			ChangeiOSConfirmButton(false);
		}
		
		// do not check status bar
		if ( sender.transform.parent == p_statusBar.transform ) 
		{
			return;
		}
		
		//判定ipad
		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			//非ipad交互事件
			string tempStr = sender.name.Substring(0,2);
			if(tempStr=="CC")
			{
				//鼠标进入table上方块
				if (eventString == "enter") 
				{
					// On desktop, hovering highlights a cube and clicking submits it at once.
					m_obj = sender;
					//当前方块上面没有topic图片
					m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					
					//展示当前鼠标所在方块cube图片
					m_obj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					
					m_obj2 = m_obj;
				}
				
				//鼠标按下
				if (eventString == "down") 
				{
					m_duringAnimation = true;
					m_obj2 = sender;
					//展示topic cube图片
					m_obj2.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					m_obj2.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
					
					StartCoroutine(SubmitAnswer(m_obj2));
				}
				
				//鼠标离开
				if (eventString=="exit") 
				{
					// Leaving a cube resets the highlight on all 100 cubes, not only on the one
					// that was left.
					for (int i = 0; i < m_listcube.Count; i++) 
					{
						for (int j = 0; j < m_listcube[i].transform.childCount-1; j++) 
						{
							m_listcube [i].transform.GetChild (j).GetComponent <SpriteRenderer> ().enabled = false;
						}
						m_listcube [i].transform.GetChild (0).GetComponent <SpriteRenderer> ().enabled = true;
					}
				}
			}
		}
	}
	
	private IEnumerator SubmitAnswer(GameObject gameobj)
	{
		// The pick is read back from the cube's label, not from its name.
		int num = int.Parse(gameobj.transform.GetChild(6).GetComponent<TextMesh>().text);
		//测试答案
		int answer = m_listtopic[m_currentTest*2] + m_listtopic[m_currentTest*2 + 1];//两个随机数的和
		
		yield return new WaitForSeconds(0.1f);
		
			
		//在选中方块上添加第一个topic文本
		GameObject tempobj = Instantiate(m_text);
		// A copy of the first number drops one unit, then flies to that number's cube on the
		// chart.
		tempobj.transform.GetComponent<TextMesh>().text = m_listtopic[m_currentTest*2] + "";
		tempobj.transform.position = m_listtext[0].transform.position;
		m_listtext1.Add(tempobj);
		//动画
		iTween.MoveTo(tempobj, iTween.Hash("y", tempobj.transform.position.y-1 , "time", 0.3f, "easetype", iTween.EaseType.linear )  );
		
		yield return new WaitForSeconds(0.3f);

		// The cube for number n is at index n-1.
		iTween.MoveTo( tempobj, iTween.Hash( "x", m_listcube[m_listtopic[m_currentTest*2]-1].transform.GetChild(6).position.x , "y", m_listcube[m_listtopic[m_currentTest*2]-1].transform.GetChild(6).position.y, "time", 1f, "easetype", iTween.EaseType.linear )  );
		// Each wait runs 0.05 s longer than its tween, so the move has finished before the next
		// step.
		yield return new WaitForSeconds(1.05f);
		// The flying copy is parked off-screen instead of being destroyed; it stays in m_listtext1
		// for NewTest.
		tempobj.transform.position = new Vector2(100,100);
		
		//在交互方块的基础上添加cube图片
		m_listcube[m_listtopic[m_currentTest*2]-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
		
		//暂停0.1s
		yield return new WaitForSeconds(0.1f);
		
		//开始滚动方块
		for (int i = 0; i < m_listtopic[m_currentTest*2+1]; i++) 
		{
			//交互方块上隐藏cube图片显示topic图片
			m_listcube[m_listtopic[m_currentTest*2]-1].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
			// Each of the [2k+1] steps moves the marker from the start cube to index front+i,
			// which is cube front+i+1. For 37 + 3 the steps visit cubes 38, 39 and 40, and 40 is
			// the answer.
			m_listcube[m_listtopic[m_currentTest*2]-1].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			
			//新方块上展示cube图片
			m_listcube[m_listtopic[m_currentTest*2]+i].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
			//新方块上隐藏topic图片
			m_listcube[m_listtopic[m_currentTest*2]+i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			
			yield return new WaitForSeconds(0.2f);
			//隐藏新方块的cube图片
			m_listcube[m_listtopic[m_currentTest*2]+i].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = false;
			//交互方块上再次展示cube图片，显示topic图片
			m_listcube[m_listtopic[m_currentTest*2]+i].transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
			gameobj.transform.GetChild(m_currentLevel+1).GetComponent<SpriteRenderer>().enabled = true;
			// After the loop comes a further wait of (count−1)×0.2+0.1 s; a count of 3 gives 0.5
			// s.
			yield return new WaitForSeconds(0.2f);
		}
		
		//暂停 与最后一个加数相乘 0.2f
		yield return new WaitForSeconds( (m_listtopic[m_currentTest*2+1] - 1) * 0.2f + 0.1f);
		
		//显示等号
		m_listtext [3].GetComponent <MeshRenderer> ().enabled = true;
		
		//禁用方块碰撞
		for (int i = 0; i < m_listcube.Count; i++) 
		{
			// Disabling every cube collider stops the grid from taking another pick until NewTest
			// rebuilds it.
			m_listcube[i].GetComponent <BoxCollider2D> ().enabled = false;
		}
		
		//答案判定
		if ( num == answer )
		{
			//实例化文本
			GameObject tempobj2 = Instantiate(m_text);
			// On a correct pick, a copy of the cube's label slides to one unit right of "=" to
			// complete the sum, and then the flag moves onto the cube.
			tempobj2.transform.position = gameobj.transform.GetChild(6).transform.position;
			tempobj2.GetComponent<TextMesh>().text = gameobj.transform.GetChild(6).GetComponent<TextMesh>().text;
			m_listtext1.Add(tempobj2);
			//tempobj2移动到当前所选定方块上面
			iTween.MoveTo( tempobj2, iTween.Hash( "x", m_listtext[3].transform.position.x + 1f, "y", m_listtext[3].transform.position.y, "time", 1f, "easetype", iTween.EaseType.linear )  );
			//等待
			yield return new WaitForSeconds(1.05f);
			//旗子移动到当前所选定方块上面
			iTween.MoveTo( m_flag, iTween.Hash( "x", gameobj.transform.position.x,  "y", gameobj.transform.position.y, "time", 1.2f, "easetype", iTween.EaseType.linear )  );
			//等待
			yield return new WaitForSeconds(1.25f);
			//通过
			PassTrouble();
		}
		else
		{
			//实例化雷
			m_thunder.transform.position = gameobj.transform.position;
			//等待
			yield return new WaitForSeconds(0.2f);
			
			//切图
			m_thunder.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			// Swapping thunder child 0 for child 1 switches to the strike image.
			m_thunder.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			//等待
			yield return new WaitForSeconds(0.25f);
			
			//修改父物体和sortinglayer
			m_thunder.transform.parent = gameobj.transform;
			// The thunder is reparented first so it falls with the cube. Sprite children get +6
			// sorting order, and any SetSortingOrder component is removed with its renderer pinned
			// at 12, which raises the cube in draw order.
			for (int i = 0; i < gameobj.transform.childCount; i++) 
			{
				if(gameobj.transform.GetChild(i).GetComponent<SpriteRenderer>()!=null)
				{
					gameobj.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = gameobj.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder + 6;
				}
				if(gameobj.transform.GetChild(i).GetComponent <SetSortingOrder>() != null)
				{
					Destroy (gameobj.transform.GetChild (i).GetComponent <SetSortingOrder>());
					gameobj.transform.GetChild (i).GetComponent <Renderer> ().sortingOrder = 12;
				}
			}
			
			m_thunder.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = m_thunder.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder + 6;
			
			yield return new WaitForSeconds(0.1f);
			
			//方块落地
			iTween.MoveTo( gameobj, iTween.Hash( "y", -4.78f, "time", 1f, "easetype", iTween.EaseType.linear )  );
			
			//等待
			yield return new WaitForSeconds(1f);
			//实例化毛毛虫
			p_beaconMiddle.transform.position = new Vector2(gameobj.transform.position.x - m_cubeW/2 , 0);
			
			//实例化文本
			GameObject tempobj2 = Instantiate(m_text);
			// After a wrong pick the correct sum is written one unit right of "=".
			tempobj2.transform.position = new Vector2( m_listtext[3].transform.position.x + 1f, m_listtext[3].transform.position.y );
			tempobj2.GetComponent<TextMesh> ().text = answer + "";
			
			m_listtext1.Add(tempobj2);
			
			//等待
			yield return new WaitForSeconds(0.3f);
			//不通过
			Failing();
		}
		
	}
	
	//通过
	void PassTrouble()
	{
		// m_duringAnimation stays true, so input remains blocked until NewTest resets it.
		m_duringAnimation = true;
		m_currentTestIsCorrect = true;
		Finish();
	}
	//没通过
	void Failing()
	{
		//播放动画
		m_duringAnimation = true;
		
		m_currentTestIsCorrect = false;
		
		Finish();
	}
	
	//动态加载字体
	private void InitAllfont()
	{
		//动态加载字体
		m_textPrefabs.GetComponent <TextMesh> ().font = ResourceManager.Instance.defaultChineseFont;
		//动态加载字体材质
		m_textPrefabs.GetComponent <MeshRenderer> ().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	
	/// <summary>
	/// Destroys everything that BuildSectionUI and SubmitAnswer created, then rebuilds it. The pair
	/// shown comes from m_currentTest, so after a failure or redo the same sum reappears, and after
	/// a success the next one does.
	/// </summary>
	protected override void NewTest()
	{
		//destroy all objects
		DesstroyList(m_listcube);
		DesstroyList(m_listtext);
		DesstroyList(m_listtext1);
		
		Destroy(m_bj);
		Destroy(m_cube);
		Destroy(m_wire);
		Destroy(m_flag);
		Destroy(m_thunder);
		Destroy(m_border);
		Destroy(m_table);
		Destroy(m_text);
		
		//release variables
		m_cubeW = 0;
		m_cubeH = 0;
		m_enter = null;
		// Clearing this flag is what lets MouseActions accept input again.
		m_duringAnimation = false;
		
		//rebuild UI
		BuildSectionUI();
		//禁用iOS确定按钮
		ChangeiOSConfirmButton(false);
	}
	
	//destroy list
	private void DesstroyList(List<GameObject> list)
	{
		// Unity's Destroy removes each object at the end of the frame.
		for (int i = 0; i < list.Count; i++) 
		{
			Destroy(list[i]);
		}
		// Clearing the list lets InitCube and InitTopic append from index 0 again, which matters
		// because cubes and texts are looked up by position.
		list.Clear();
	}
	
	/// <summary>
	/// Declared without override, so it hides the base method. Finish calls this version, which
	/// just forwards to the base.
	/// </summary>
	void UpdatePlayerOnFailure()
	{
		//-1 mark
		base.UpdatePlayerOnFailure();
	}
	
	// Player moves done outside of the section manager cannot change to 3D position (due depth issues) so every player related animation must be called inside
	void StartAnimation()
	{

	}
	
	void Finish()
	{
		if(m_currentTestIsCorrect)
		{
			m_currentTest +=1;
			// For example, after the third correct answer the progress is 3 / 6 = 0.5.
			float progressPercentage = (float) m_currentTest / (float) m_maxTest ;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progressPercentage);
		}
		else
		{
			// m_currentTest is not advanced here, so the failed sum is the one rebuilt next.
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Waits one second, then calls OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}
		
}
