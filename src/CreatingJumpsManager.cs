/*
 * Runs a number-line addition exercise in which a rabbit on a 0–10 or 0–20 axis must reach a
 * target by picking one of five numbered buttons. Start loads prefabs and fonts, reads the
 * difficulty level, then BuildSectionUI creates the background and ladder and calls newPuzzle,
 * which draws the numbers and hands off to CreateScene to lay out the buttons, axis, jump segments
 * and answer placeholder. A click passes through MouseActions to MouseDown, whose label tween
 * chains through iTween completion callbacks to moveNum, ShowLadder and MoveRect, ending in
 * Finish. The m_duringAnimation flag blocks input while those steps run. m_currentTestIsCorrect
 * records the last answer and also decides whether newPuzzle draws fresh numbers or rebuilds the
 * same puzzle.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CreatingJumpsManager : SectionManager 
{
	//Prefabs
	private GameObject m_line10Prefab;
	/// <summary>
	/// Both line prefabs hold child segments named "1" upward, and BuildSectionUI copies child k
	/// into index k-1 of Lines10 or Lines20, so a segment n units long is fetched as Lines10[n-1]
	/// or Lines20[n-1].
	/// </summary>
	private GameObject m_line20Prefab;
	private GameObject Line4Prefab;//灰线
	private GameObject NumLabelPrefab;//数字label
	private GameObject NumXLabelPrefab;//x数字轴
	private GameObject m_bgPrefab;//背景树
	private GameObject m_qiEPrefab;//气儿
	private GameObject m_ladder;//梯子
	private GameObject m_ladderPrefab;
	private GameObject m_bg;
	private GameObject APrefab;//加数预制
	private GameObject AddAPrefab;//加add
	private GameObject ButtonPrefab;//兔子按键
	private GameObject circlePrefab;
	private GameObject rocketPrefab;//引擎
	
	
	
	//Objects
	private GameObject circle;
	/// <summary>
	/// Parent of the five answer buttons and of every AddA placeholder, so destroying it in moveNum
	/// removes all of them at once.
	/// </summary>
	private GameObject A;//加数
	private GameObject AddA;
	private GameObject Button;//兔子按键
	private GameObject LineSegmentLe;//灰线

	
	
	private GameObject Line4;
	private GameObject line;
	private GameObject Num;
	private GameObject MoveNum;
	private List<GameObject> Lines10 = new List<GameObject>();
	private List<GameObject> Lines20 = new List<GameObject>();
	/// <summary>
	/// Bottom-row jump segments come first, then the one or two upper-row segments; moveNum relies
	/// on the last entry being the upper segment that holds the answer.
	/// </summary>
	private List<GameObject> lineArray = new List<GameObject>();
	private List<GameObject> NumArray = new List<GameObject>();
	private List<GameObject> MoveNumArray = new List<GameObject>();
	private List<GameObject> calibrationNumArray = new List<GameObject>();
	/// <summary>
	/// Cleared in NewTest before each build, so the label created by the first click of a test is
	/// always index 0, which moveNum moves on a wrong answer.
	/// </summary>
	private List<GameObject> m_numList = new List<GameObject>();
	private List<GameObject> m_buttonList = new List<GameObject>();
	
	/// <summary>
	/// Number of jumps drawn in the bottom row, 3 to 5; the first jump has length addend and the
	/// others have length 1, so the jumps end at sum.
	/// </summary>
	private int number;
	private int addend;
	private int sum;
	/// <summary>
	/// Value of the clicked button, parsed from its name.
	/// </summary>
	private int clicks;
	/// <summary>
	/// tp is a random offset of 0 to 2, and js is the value shown on the first of the five
	/// consecutive answer buttons.
	/// </summary>
	private int tp;
	private int js;
	
	private GameObject NumRect;
	private GameObject calibrationNumRect;
	private GameObject LinesRect;
	/// <summary>
	/// On a tablet, the object pressed by the last "down" event; a later "up" acts as the click
	/// only while this is set.
	/// </summary>
	private GameObject m_iosObj;
	
	//test variables
	private int m_currentTest = 0;//current test index
	/// <summary>
	/// Denominator of the status-bar progress computed in Finish.
	/// </summary>
	private int m_maxTest = 7;//max test in this level
	private bool m_currentTestIsCorrect;//current test is correct because of generating puzzle procedure
	private bool m_duringAnimation = false;//are we showing correct or incorrect anim? if yes, the answerbox is non accessible
	
	private int m_currentLevel;//current difficulty level

	/// <summary>
	/// The asset bundle must be loaded before LoadFont edits the prefabs, and the level must be
	/// read before BuildSectionUI branches on it.
	/// </summary>
	void Start ()//подгружем графические ресурсы
	{
		//build UI
		BuildCommonUI();//!!Order is significant!!
		LoadAssetBundle();
		LoadFont ();
		InitGameVariables();//!!Order is significant!!
		m_currentTest = 0;
		BuildSectionUI();//!!Order is significant!!
	}
	
	void Update ()
	{
	}
	
	#region AssetBundle System
	/// <summary>
	/// Asset names must match the bundle contents; a missing name leaves the field null and breaks
	/// LoadFont and scene building.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		//подгружаем графические элементы.
		Line4Prefab = p_assetBundle.LoadAsset<GameObject> ("LineSegmentLv2");//引导灰线
		NumLabelPrefab = p_assetBundle.LoadAsset<GameObject> ("Num");//算式数字
		NumXLabelPrefab=p_assetBundle.LoadAsset<GameObject>("NumX");//线段图下方的轴
		m_line10Prefab = p_assetBundle.LoadAsset<GameObject> ("Lines");//10以内线段图
		m_line20Prefab = p_assetBundle.LoadAsset<GameObject> ("Lines1");//20以内线段图
		m_bgPrefab=p_assetBundle.LoadAsset<GameObject>("lvyiao");//背景树
		APrefab=p_assetBundle.LoadAsset<GameObject>("a");
		AddAPrefab=p_assetBundle.LoadAsset<GameObject>("AddA");
		ButtonPrefab=p_assetBundle.LoadAsset<GameObject>("button");
		circlePrefab=p_assetBundle.LoadAsset<GameObject>("circle");
		rocketPrefab=p_assetBundle.LoadAsset<GameObject>("rocket");
		m_qiEPrefab=p_assetBundle.LoadAsset<GameObject>("QiE");
		m_ladderPrefab=p_assetBundle.LoadAsset<GameObject>("Ladder");
	}

	/// <summary>
	/// Edits the prefabs themselves so every instance created later inherits the font; the renderer
	/// material is switched to the font's material so glyphs draw from that font's texture.
	/// </summary>
	protected void LoadFont()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
		
		NumLabelPrefab.GetComponent<TextMesh> ().font = font;
		NumLabelPrefab.GetComponent<MeshRenderer>().material = font.material;
		
		NumXLabelPrefab.GetComponent<TextMesh> ().font = font;
		NumXLabelPrefab.GetComponent<MeshRenderer>().material = font.material;
		
		APrefab.transform.Find ("Num").GetComponent<TextMesh> ().font = font;
		APrefab.transform.Find ("Num").GetComponent<MeshRenderer>().material = font.material;
		
		ButtonPrefab.transform.Find ("Num").GetComponent<TextMesh> ().font = font;
		ButtonPrefab.transform.Find ("Num").GetComponent<MeshRenderer>().material = font.material;
	}
	#endregion
	
	#region Basic Delegate Functions
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;//4个难度
		m_currentTestIsCorrect = true;
	}

	/// <summary>
	/// Runs once from Start and again from every NewTest, so it resets the player's position and
	/// scale and recreates the background and ladder each time.
	/// </summary>
	protected override void BuildSectionUI()
	{ 
		ChangeiOSConfirmButton(false);
		
		this.p_player.transform.position = new Vector3(-7.1f, 0.115f, 0f);//s=40 langle  
		p_player.transform.localScale=new Vector3(0.7f,0.7f,1f);
		
		m_bg=GameObject.Instantiate(m_bgPrefab);//背景树
		
		for(int i=0;i<10;i++)
		{
			Lines10.Add(m_line10Prefab.transform.Find((i+1).ToString()).gameObject);//线段图
		}
		for(int i=0;i<20;i++)
		{
			Lines20.Add(m_line20Prefab.transform.Find((i+1).ToString()).gameObject);//线段图
		}

		//梯子
		m_ladder=Instantiate(m_ladderPrefab);
		m_ladder.name="Ladder";
		// The ladder starts fully transparent and stays hidden until ShowLadder fades its alpha to
		// 1.
		m_ladder.GetComponent<SpriteRenderer>().material.color=new Color(1,1,1,0);

		// newPuzzle reuses the previous numbers when the last answer was wrong.
		newPuzzle();//подбираем условия задачи и отстраиваем сцену
	}
	
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Ignores all input, including redo, while a tween sequence is running.
		if(m_duringAnimation){return;}
		
		base.MouseActions(sender, eventString);//call base for the best experience
		if(p_blocked)
			return;
		
		#region Buttons Clicking
		// Redo marks the test as failed, which makes NewTest rebuild the same puzzle.
		if(sender==p_redo && eventString=="down") {//redo 按键
			RedoCurrentTest();
		}
		#endregion
		
		#region StatusBar OR Buttons Mouse Hovering
		// Status-bar children get no hover or click handling here.
		if(sender.transform.parent == p_statusBar.transform)
			return;
		#endregion
		
		//tablet mouse actions handling (click means up AND down)
		
		if(eventString=="enter" && !ResourceManager.Instance.isTablet)
		{
			// On desktop, hovering turns on the button's "button2" highlight child.
			MouseEnter(sender);
		}
		
		if(eventString == "exit")
		{
			MouseExit(sender);
			// Leaving the pressed object on a tablet cancels the pending press, so the following
			// "up" does nothing.
			if(ResourceManager.Instance.isTablet && sender == m_iosObj)
			{
				m_iosObj = null;
			}
		}
		
		// On a tablet, a press only highlights the object and remembers it; the answer is taken on
		// release.
		if(ResourceManager.Instance.isTablet && eventString=="down" && !m_duringAnimation)
		{
			MouseEnter(sender);
			m_iosObj = sender;
		}
		
		// Desktop answers on "down"; tablet answers on "up" while a pressed object is remembered.
		if(!ResourceManager.Instance.isTablet && eventString=="down" && !m_duringAnimation || ResourceManager.Instance.isTablet && 
           eventString=="up" && !m_duringAnimation && m_iosObj)
		{
			if(ResourceManager.Instance.isTablet)
				m_iosObj = null;
			
			MouseDown(sender);
		}
	}
	#endregion

	/// <summary>
	/// Locks input, shows a "+ n" label at the clicked button, scores the choice, then tweens the
	/// label over the placeholder; when the tween completes, it calls moveNum.
	/// </summary>
	private void MouseDown(GameObject sender)
	{
		m_duringAnimation=true;
		// Buttons are named with their value in CreateScene, so parsing the name gives the chosen
		// number.
		clicks=int.Parse(sender.name);//获得被点击按键的数值
		//开始续数画面
		Num=GameObject.Instantiate(NumLabelPrefab);
		Num.transform.position=sender.transform.position;
		Num.GetComponent<TextMesh>().text="+ "+clicks;
		Num.GetComponent<TextMesh>().color=Color.black;
		Num.transform.SetParent(NumRect.transform);

		MoveNumArray.Add(Num);
		m_numList.Add(Num);
		
		//判断正确与否
		if(m_currentLevel==0 || m_currentLevel==1)
		{
			// At levels 0 and 1 the placeholder spans the whole distance from 0, so the answer is
			// sum itself.
			if(sum==int.Parse(sender.name))
			{
				m_currentTestIsCorrect=true;
			}
			else{m_currentTestIsCorrect=false;}
		}
		else
		{
			// At higher levels the known first jump is shown, so the answer is the remaining
			// distance, sum minus addend.
			if(sum-addend==int.Parse(sender.name))
			{
				m_currentTestIsCorrect=true;
			}
			else{m_currentTestIsCorrect=false;}	
		}
		
		Destroy(sender);//动画中消失的兔子按键
		
		
		
		if(m_currentLevel==2)
		{
			// At level 2 the target is the last upper segment, the unknown part after addend.
			iTween.ScaleTo(Num, iTween.Hash("x", 0.65f, "y", 0.65f, "easeType", "linear", "time",1));//被选的根号符大小
			iTween.MoveTo(Num,iTween.Hash("x",lineArray[lineArray.Count-1].transform.position.x,"y",1.6f,"easeType","linear","time",1,  "oncomplete", "moveNum", "onCompleteTarget", gameObject));//根号符移动
		}
		else if(m_currentLevel==0)
		{
			iTween.ScaleTo(Num, iTween.Hash("x", 0.65f, "y", 0.65f, "easeType", "linear", "time",1));//被选的根号符大小
			// Centre of the segment from 0 to sum at 1.44 per unit; for example, sum 4 gives
			// 0.72+2.16-7.2 = -4.32, halfway between 0 at -7.2 and 4 at -1.44.
			iTween.MoveTo(Num,iTween.Hash("x",0.72f+0.72f*(sum-1)-7.2f,"y",1.6f,"easeType","linear","time",1,  "oncomplete", "moveNum", "onCompleteTarget", gameObject));//根号符移动
		}
		else
		{
			iTween.ScaleTo(Num, iTween.Hash("x", 0.65f, "y", 0.65f, "easeType", "linear", "time",1));//被选的根号符大小
			// Same centring at 0.72 per unit on the 0–20 axis.
			iTween.MoveTo(Num,iTween.Hash("x",0.36f+0.36f*(sum-1)-7.2f,"y",1.6f,"easeType","linear","time",1,  "oncomplete", "moveNum", "onCompleteTarget", gameObject));//根号符移动
		}
	}
	
	private void MouseEnter(GameObject sender)
	{
		// Requires the sender to have a child named "button2".
		sender.transform.Find("button2").gameObject.SetActive(true);
	}
	private void MouseExit(GameObject sender)
	{
		sender.transform.Find("button2").gameObject.SetActive(false);
	}

	#region NewTest,RedoTest and CheckTest
	/// <summary>
	/// Tears down this test's objects, clears the per-test lists and unlocks input before
	/// rebuilding through BuildSectionUI.
	/// </summary>
	protected override void NewTest()
	{
		p_player.transform.parent=null;
		if(NumRect){
		
	
		Destroy(NumRect);
		}
		if(calibrationNumRect)
		{
		Destroy(calibrationNumRect);
		}
		if(LinesRect)
		{
		Destroy(LinesRect);
		}
		if(LineSegmentLe)
		{
		Destroy(LineSegmentLe);
		}
		if(m_bg)
		{
		Destroy(m_bg);
		}
		if(A)
		{
		Destroy(A);
		}
		// Destroyed without a check because BuildSectionUI always recreates it.
		Destroy(m_ladder);
		m_numList.Clear ();
		m_buttonList.Clear ();
		m_duringAnimation = false;
		BuildSectionUI();
	}
	
	
	/// <summary>
	/// Setting the flag to false before NewTest makes newPuzzle and CreateScene keep number, sum,
	/// addend and js, so the same buttons reappear.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect=false;
		NewTest();
	}

	/// <summary>
	/// Plays the failure animation, then ends the test after a one-second wait.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		p_playerAnimator.SetInteger("walkstatus", 7);
		StartCoroutine(WaitOnFailure());
	}

	/// <summary>
	/// On success the index rises and progress is index over m_maxTest; for example, a third
	/// correct test gives 3/7, about 0.43.
	/// </summary>
	private void Finish()//проверка правильности ответа
	{
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			float statusBarProgress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(statusBarProgress);			
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();//stabilization of the status bar
		}
	}

	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}
	#endregion

	#region Helping Functions
	/// <summary>
	/// New numbers are drawn only after a correct test or at the first build, where
	/// InitGameVariables set the flag to true.
	/// </summary>
	private void newPuzzle()//动态生成题目
	{
		//congrats! you have successfully created a set of numbers we need!
		if(m_currentTestIsCorrect)
		{
			// Random.Range with ints excludes the upper bound, so number is 3, 4 or 5.
			number=UnityEngine.Random.Range(3,6);//
			if(m_currentLevel==0)
			{
				sum=number;
				// Level 0 gives addend = 1, so every jump is one unit and sum equals number.
				addend=sum-number+1;
			}
			else if(m_currentLevel==1)
			{
				// sum is 3 to 19 and the jumps add up to it; for example, number 4 and sum 12 give
				// addend 9, and 9+1+1+1 = 12. Draws are repeated until addend is at most 15.
				sum=UnityEngine.Random.Range(number,20);addend=sum-number+1;
				while(addend>15)
				{
					sum=UnityEngine.Random.Range(number,20);addend=sum-number+1;
				}
			}
			else
			{
				sum=UnityEngine.Random.Range(number,20);addend=sum-number+1;
				// Level 2 keeps addend between 5 and 15.
				while(addend>15||addend<5)
				{
					sum=UnityEngine.Random.Range(number,20);addend=sum-number+1;
				}
			}
		}
		CreateScene();//动态生成场景
	}
	
	/// <summary>
	/// Builds the answer buttons, the axis, the bottom row of jumps with their labels, and the
	/// upper row with the AddA placeholder, then at level 2 walks the rabbit to addend.
	/// </summary>
	private void CreateScene()//создание сцены//动态生成场景
	{
		A=GameObject.Instantiate(APrefab);
		A.transform.position=new Vector3(0,4.5f,0);

		if(m_currentTestIsCorrect)
		{
			// Offsets the first button by up to 2 below the answer, so five consecutive values
			// still include it.
			tp=UnityEngine.Random.Range(0,3);
			js=sum-tp;
			if(js<=0)
			{
				js=sum+tp;
			}
			if(m_currentLevel==2)
			{
				// Level 2 buttons are centred on the answer sum-addend instead of sum.
				js=sum-addend-tp;
				if(js<=0)
				{
					js=sum-addend;
				}	
			}
			if(m_currentLevel==0)
			{
				if(sum+2>10)
				{
					js=6;
				}	
			}
			else
			{
				if(m_currentLevel==1)
				{
					// Caps the level-1 buttons at 16 to 20; this only happens when js is 17 or
					// more, so sum stays among them.
					if(js+4>20)
					{
						js=16;
					}	
				}
				else
				{
					if(sum-addend+2>20)
					{
						js=16;
					}
					// Pulls the buttons down until js+4 plus addend stays within 20; for example,
					// addend 12 and js 6 give 23, so js drops to 3. The next loop keeps js at 1 or
					// more.
					while(js+5+addend>20)
					{
						js--;
					}
					while(js<1)
					{
						js++;
					}
				}
			}
		}
		
		for(int i=0;i<5;i++)
		{
			Button=GameObject.Instantiate(ButtonPrefab);
			// Buttons are laid out left to right from x 1.5 while A is still at x 0.
			Button.transform.position=new Vector3(1.5f+i*(ButtonPrefab.GetComponent<Renderer>().bounds.size.x+0.5f),4.5f,0);
			Button.transform.Find("Num").GetComponent<TextMesh> ().text=(js+i).ToString();
			Button.name=(js+i).ToString();
			Button.transform.SetParent(A.transform);
			m_buttonList.Add(Button);
		}
		// Moving the parent after the buttons were attached shifts all five of them 4.5 units
		// left.
		A.transform.position=new Vector3(-4.5f,A.transform.position.y,0);
	
		calibrationNumRect=new GameObject("calibrationNumRect");//线段图下方的轴//校准 轴
		calibrationNumArray.Clear();
		
		LineSegmentLe= Instantiate(Line4Prefab);//устанавливаем灰线
		LineSegmentLe.transform.position=new Vector3(0,-0.8f,0);
		
		if(m_currentLevel==0)
		{
			// Labels sit 1.44 apart from -7.2, so value 0 lies at -7.2 and 10 at 7.2;
			// calibrationNumArray[v] then gives the x position of value v.
			for(int i=0;i<=10;i++)
			{	  
				Num=GameObject.Instantiate(NumXLabelPrefab);//создаем轴
				Num.transform.position=new Vector3(i*1.44f-7.2f,-1.4f,0);
				Num.name=i.ToString();
				Num.GetComponent<TextMesh>().text=i.ToString();
				Num.transform.SetParent(calibrationNumRect.transform);
				Destroy(Num.GetComponent<BoxCollider2D>());
				
				calibrationNumArray.Add(Num);
				// Only the two end labels are shown.
				Num.SetActive(false);
				if(i==0||i==10)
				{
					Num.SetActive(true);
				}
			}
		}
		else
		{
			for(int i=0;i<=20;i++)
			{	  
				Num=GameObject.Instantiate(NumXLabelPrefab);//создаем轴
				// On the 0–20 axis the spacing is 0.72 with the same end points.
				Num.transform.position=new Vector3(i*0.72f-7.2f,-1.4f,0);
				Num.name=i.ToString();
				Num.GetComponent<TextMesh>().text=i.ToString();
				Num.transform.SetParent(calibrationNumRect.transform);
				Destroy(Num.GetComponent<BoxCollider2D>());
				
				calibrationNumArray.Add(Num);
				Num.SetActive(false);
				if(i==0||i==20)
				{
					Num.SetActive(true);
				}
			}
		}
		
		
		circle=GameObject.Instantiate(circlePrefab);
		// The circle marks the target sum on the axis.
		circle.transform.position=new Vector3(calibrationNumArray[sum].transform.position.x,-0.95f,0);
		circle.transform.SetParent(calibrationNumRect.transform);
		
		// Placing the ladder's centre half its height below the circle puts its top edge at the
		// target.
		m_ladder.transform.position=new Vector3(circle.transform.position.x,circle.transform.position.y-m_ladderPrefab.GetComponent<Renderer>().bounds.size.y*0.5f,0);
		
		NumRect=new GameObject("NumRect");//обьект грея or 做动画 线段1中的数字
		NumArray.Clear();//模拟回跳控制器
		
		LinesRect=new GameObject("LineSRect");//обьект грея
		MoveNumArray.Clear();
		lineArray.Clear();
		
		

		// Draws the jumps that reach sum: one of length addend, then number-1 unit jumps, each
		// with a label below it.
		for(int i=0;i<number;i++)//фор для线段图 上方
		{
			if(i==0)
			{
				if(m_currentLevel==0)
				{
					// Centres a segment of length addend over [0, addend]; for example, addend 3
					// gives 0.72+1.44-7.2 = -5.04.
					line=GameObject.Instantiate(Lines10[addend-1]);//устанавливаем первое яблоку на 5//瓜1
					line.transform.position=new Vector3(0.72f+0.72f*(addend-1) -7.2f,-1.9f,0);		
				}
				else
				{
					line=GameObject.Instantiate(Lines20[addend-1]);//устанавливаем第一瓜
					line.transform.position=new Vector3(0.36f+0.36f*(addend-1) -7.2f,-1.9f,0);	
				}
			}
			else if(i==1)
			{
				if(m_currentLevel==0)
				{
					line=GameObject.Instantiate(Lines10[0]);//устанавливаем復验後的家第二瓜
					// Twice the previous centre plus 7.2 is that segment's right end, and half a
					// unit more centres the next unit jump; continuing the example, 2*(-5.04)+7.2
					// = -2.88, plus 0.72 gives -2.16.
					line.transform.position=new Vector3(lineArray[lineArray.Count-1].transform.position.x*2+0.72f +7.2f,-1.9f,0);
				}
				else
				{
					line=GameObject.Instantiate(Lines20[0]);//устанавливаем復验後的家第二瓜
					line.transform.position=new Vector3(lineArray[lineArray.Count-1].transform.position.x*2+0.36f +7.2f,-1.9f,0);
				}
			}
			else
			{
				if(m_currentLevel==0)
				{
					line=GameObject.Instantiate(Lines10[0]);//устанавливаем后面的瓜
					// Every later unit jump shifts one unit to the right.
					line.transform.position=new Vector3(lineArray[lineArray.Count-1].transform.position.x+1.44f,-1.9f,0);
				}
				else
				{
					line=GameObject.Instantiate(Lines20[0]);//устанавливаем后面的瓜
					line.transform.position=new Vector3(lineArray[lineArray.Count-1].transform.position.x+0.72f,-1.9f,0);
				}
			}
			line.transform.GetComponent<SpriteRenderer>().color=Color.black;
			// Flips the bottom-row segment upside down.
			line.transform.localEulerAngles=new Vector3(180,0,0);
			line.transform.SetParent(LinesRect.transform);
			lineArray.Add(line);
			
			Num=GameObject.Instantiate(NumLabelPrefab);
			if(m_currentLevel==0)
			{
				Num.transform.position=new Vector3(line.transform.position.x,line.transform.position.y-1.5f,0);	
			}
			else
			{
				Num.transform.position=new Vector3(line.transform.position.x,line.transform.position.y-1.5f,0);
			}
			
			if(i==0)
			{
				Num.GetComponent<TextMesh>().text="+ "+addend;		//标出速度
			}
			else
			{
				Num.GetComponent<TextMesh>().text="+1";		//标出速度
			}
		Num.transform.localScale=new Vector3(0.65f,0.65f,1);
	
			Num.GetComponent<TextMesh>().color=Color.black;		//标出速度
			Num.transform.SetParent(NumRect.transform);
			MoveNumArray.Add(Num);
		}

		// Levels above 1 draw two upper segments, the known addend and the unknown remainder;
		// otherwise a single segment spans the whole sum.
		int ln=1;
		
		if(m_currentLevel>1)
		{
			ln=2;
		}

		for(int i=0;i<ln;i++)//线段图下边上那一解2
		{
			if(i==0)
			{
				if(m_currentLevel==0)
				{
					line=GameObject.Instantiate(Lines10[sum-1]);//устанавливаем第二解1
					line.transform.position=new Vector3(0.72f+0.72f*(sum-1) -7.2f,0.05f,0);	
				}
				else if(m_currentLevel==1)
				{
					line=GameObject.Instantiate(Lines20[sum-1]);//устанавливаем第二解1
					line.transform.position=new Vector3(0.36f+0.36f*(sum-1) -7.2f,0.05f,0);	
				}
				else
				{
					line=GameObject.Instantiate(Lines20[addend-1]);//第二解1
					line.transform.position=new Vector3(0.36f+0.36f*(addend-1) -7.2f,0.00f,0);	
				}
			}
			if(i==1)
			{
			// Placed right after the addend segment; for example, addend 6 and sum 10 give
			// 2*(-5.04)+0.36+1.08+7.2 = -1.44, midway between 6 at -2.88 and 10 at 0.
			line=GameObject.Instantiate(Lines20[sum-addend-1]);//устанавливаем復验後的家第二瓜
			line.transform.position=new Vector3(lineArray[lineArray.Count-1].transform.position.x*2f+ 0.36f+0.36f*(sum-addend-1) +7.2f,0f,0);
			}
			// The known level-2 segment gets a visible "+ addend" label; any other upper segment
			// gets the AddA placeholder above it, at the same y the clicked label tweens to.
			if(i==0&&ln>1)
			{
				line.transform.GetComponent<SpriteRenderer>().color=Color.black;
				
				Num=GameObject.Instantiate(NumLabelPrefab);
				Num.transform.position=new Vector3(line.transform.position.x,line.transform.position.y+line.GetComponent<Renderer>().bounds.size.y*0.5f+0.55f,0);
				Num.GetComponent<TextMesh>().text="+ "+addend;		//标出速度
				Num.transform.localScale=new Vector3(0.65f,0.65f,1);
				Num.GetComponent<TextMesh>().color=Color.black;		//标出速度
				Num.transform.SetParent(NumRect.transform);
				MoveNumArray.Add(Num);
			}
			else
			{
				AddA=GameObject.Instantiate(AddAPrefab);
				if(m_currentLevel==0)
				{
					AddA.transform.position=new Vector3(line.transform.position.x,1.6f,0);	
				}
				else
				{
					AddA.transform.position=new Vector3(line.transform.position.x,1.6f,0);	
				}
				
				// Parented to A so moveNum removes it along with the buttons.
				AddA.transform.SetParent(A.transform);
			}
			line.transform.SetParent(LinesRect.transform);
			lineArray.Add(line);
			
		
		}


		if(m_currentLevel==2)
		{
			// Input stays locked until the rabbit has walked to addend and ChangeRabbit clears the
			// flag.
			m_duringAnimation=true;
			p_playerAnimator.SetInteger("walkstatus",1);
			
			iTween.MoveTo(p_player,iTween.Hash("x",calibrationNumArray[addend].transform.position.x,"easeType","linear","speed",5f,"oncomplete","ChangeRabbit","onCompleteTarget",gameObject));
		}
	}
	
	/// <summary>
	/// Completion callback of the level-2 walk to addend.
	/// </summary>
	private void ChangeRabbit()
	{
		m_duringAnimation=false;
		p_playerAnimator.SetInteger("walkstatus",2);
	}
	
	
	/// <summary>
	/// Completion callback of the label tween: removes the buttons, replaces the placeholder
	/// segment with one as long as the chosen number, then walks the rabbit to where that choice
	/// lands and continues with ShowLadder.
	/// </summary>
	private void moveNum()//回跳到指定数字上
	{
		
		Destroy(A);
		
		if(m_currentLevel==2)
		{
			Destroy(lineArray[lineArray.Count-1]);
			// The last entry is the upper answer segment; after removal, the last entry at level 2
			// is the addend segment, which the new segment is placed after.
			lineArray.Remove(lineArray[lineArray.Count-1]);
			line=GameObject.Instantiate(Lines20[clicks-1]);
			line.transform.position=new Vector3(lineArray[lineArray.Count-1].transform.position.x*2+0.36f+0.36f*(clicks-1) +7.2f,0.05f,0);
			if(!m_currentTestIsCorrect)
			{
				// On a wrong answer, the label sits above the new segment and a second circle
				// marks where the rabbit will actually land, addend+clicks on the axis.
				m_numList[0].transform.position=new Vector3(line.transform.position.x,line.transform.position.y+line.GetComponent<Renderer>().bounds.size.y*0.5f+0.55f,0);
				circle=GameObject.Instantiate(circlePrefab);
				circle.transform.position=new Vector3(calibrationNumArray[addend+clicks].transform.position.x,-0.95f,0);
				circle.transform.SetParent(calibrationNumRect.transform);
			}
		}
		else if(m_currentLevel==0)
		{
			Destroy(lineArray[lineArray.Count-1]);
			lineArray.Remove(lineArray[lineArray.Count-1]);
			line=GameObject.Instantiate(Lines10[clicks-1]);
			line.transform.position=new Vector3(0.72f+0.72f*(clicks-1) -7.2f,0.05f,0);
			if(!m_currentTestIsCorrect)
			{
				m_numList[0].transform.position=new Vector3(line.transform.position.x,line.transform.position.y+line.GetComponent<Renderer>().bounds.size.y*0.5f+0.55f,0);
				circle=GameObject.Instantiate(circlePrefab);
				circle.transform.position=new Vector3(calibrationNumArray[clicks].transform.position.x,-0.95f,0);
				circle.transform.SetParent(calibrationNumRect.transform);
			}
		}
		else
		{
			Destroy(lineArray[lineArray.Count-1]);
			lineArray.Remove(lineArray[lineArray.Count-1]);
			line=GameObject.Instantiate(Lines20[clicks-1]);
			line.transform.position=new Vector3(0.36f+0.36f*(clicks-1) -7.2f,0.05f,0);
			if(!m_currentTestIsCorrect)
			{
				m_numList[0].transform.position=new Vector3(line.transform.position.x,line.transform.position.y+line.GetComponent<Renderer>().bounds.size.y*0.5f+0.55f,0);
				circle=GameObject.Instantiate(circlePrefab);
				circle.transform.position=new Vector3(calibrationNumArray[clicks].transform.position.x,-0.95f,0);
				circle.transform.SetParent(calibrationNumRect.transform);
			}
		}
		
		line.transform.GetComponent<SpriteRenderer>().color=Color.black;
		line.transform.SetParent(LinesRect.transform);
		lineArray.Add(line);
		
		p_playerAnimator.SetInteger("walkstatus",1);
		if(m_currentLevel==2)
		{
			// At level 2 the rabbit already stands at addend, so it goes on to addend+clicks.
			iTween.MoveTo(p_player,iTween.Hash("x",calibrationNumArray[addend+clicks].transform.position.x,"easeType","linear","speed",5f,"oncomplete","ShowLadder","onCompleteTarget",gameObject));
		}
		else
		{
			iTween.MoveTo(p_player,iTween.Hash("x",calibrationNumArray[clicks].transform.position.x,"easeType","linear","speed",5f,"oncomplete","ShowLadder","onCompleteTarget",gameObject));
		}
	}

	/// <summary>
	/// Fades the ladder in over half a second and then calls MoveRect.
	/// </summary>
	private void ShowLadder()
	{
		p_playerAnimator.SetInteger("walkstatus",2);
		iTween.ColorTo(m_ladder,iTween.Hash("a",1,"time",0.5f,"easeType","linear","oncomplete","MoveRect","onCompleteTarget",gameObject));
	}
	
	/// <summary>
	/// Only a correct answer puts the rabbit over the ladder, so only then does it climb down and
	/// run off before Finish.
	/// </summary>
	private IEnumerator MoveRect()
	{
		if(m_currentTestIsCorrect)
		{	
			p_playerAnimator.SetInteger("walkstatus",27);	
			iTween.MoveTo(p_player,iTween.Hash("y",p_player.transform.position.y-m_ladderPrefab.GetComponent<Renderer>().bounds.size.y,"speed",5f,"easeType","linear"));
			// The wait uses the player's y from before the tween moves it; for example, y 0.115
			// and ladder height 2 give 1.885/5+0.1, about 0.48 seconds.
			yield return new WaitForSeconds((-(p_player.transform.position.y-m_ladderPrefab.GetComponent<Renderer>().bounds.size.y))/5f+0.1f);
			p_playerAnimator.SetInteger("walkstatus",4);
			
			yield return new WaitForSeconds(0.1f);
			
			// Gives the rabbit a rightward velocity of 5 so it runs off as the test ends.
			p_player.GetComponent<Rigidbody2D>().velocity=new Vector3(5,0,0);
			Finish();
		}
		// A wrong answer ends the test with no climb.
		if(!m_currentTestIsCorrect)
		{
			Finish();
		}
	}
	#endregion
}
