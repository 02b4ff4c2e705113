/*
 * Runs one section of a shape exercise: the player sees a target shape and either picks how many
 * side or angle pieces it needs from a row of numbered buttons (levels 0 and 1), or picks which of
 * three shapes matches a fixed row of pieces (level 2). Start loads the prefabs, sets their fonts,
 * builds the background, draws all seven tests up front and builds the first one. NewTest clears
 * the stage and rebuilds it for m_currentTest. A submitted choice starts a chain of iTween
 * callbacks, Invoke calls and coroutines: pieces fly to the shape's TargetDot points and then to
 * its CloseDot points, and TargetJudge and ErrorJudge decide the result. Finish reports success or
 * failure to the base class, and m_duringAnimation shuts out input while the chain runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PickGeometricShapes2DLIManager : SectionManager
{
	#region 需要提前赋值的变量
	/// <summary>
	/// Holds the last sender passed to MouseActions other than the iOS confirm button. Its parent's
	/// name tells which group it came from, and for select buttons its own name is parsed as a
	/// number.
	/// </summary>
	GameObject        m_buttonName;						      				      //当前按下物体的名称

	GameObject        m_CurrentClickTarget;                                         //当前点击按钮的目标对象
	/// <summary>
	/// Count chosen on the select row, parsed from the button's name ("0" for the cancel button,
	/// "1" to "N" otherwise). It drives the number panel, decides which buttons stay, and sets how
	/// many pieces are judged.
	/// </summary>
	int               m_buttonNumber;							                      //当前Button按钮的编号
	int               m_CurrentClickTargetNumber;                                   //当前点击按钮目标对象的编号
	/// <summary>
	/// Tablet only: the target button pressed in "down". It is kept so that "up" can start HideBtn
	/// and "exit" can cancel the press.
	/// </summary>
	GameObject        m_IsSelectButtonClick;                                        //用来判断当前按下是否是SectionButton

	int m_currentLevel;
	int m_currentTest;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// While this is true, MouseActions returns before it even calls the base class, and
	/// RedoCurrentTest does nothing. NewTest clears it.
	/// </summary>
	bool m_duringAnimation;                                                         //用来判断是否处于动画播放阶段

	//用来刷新NumPanel的布尔值
	bool              m_IsRefurbish;													//用来判断是否刷新NumPanel

	//用来存测试题的信息
	List<int>[]       m_TargetIndex;												    //一维表示测试题，二维表示目标的下标
	/// <summary>
	/// For each test, a position inside m_TargetIndex[test]. It is set only when that list has more
	/// than one entry, and it always differs from the previous test's value.
	/// </summary>
	int[]             m_CurrentIndex;												    //用来定位真的要显示在舞台上的
	/// <summary>
	/// For each test, 0 builds side pieces from SideDot points and 1 builds angle pieces from
	/// AngleDot points.
	/// </summary>
	int[]             m_CurrentType;                                                //是Side还是Angle的问题

	#endregion

	int               m_TempTargetIndex;                                            //用来暂时存储选取随机生成的某个课题目标下标 (select target index)
	int               m_TempCurrentIndex;                                           //用来暂时存储随机由target中选取真正的target的下标 (correct target index)
	/// <summary>
	/// Indexed by m_FinalTarget and used as the y scale given to each side piece's Enter child in
	/// ShowRelativelyTargetSide.
	/// </summary>
	float[]           m_SideLong=new float[]{3.83f,3.31f,2.34f,2.1f,1.79f,1.66f,1.5f,1.42f};      //长边的长度 (hypotenuse length)
	int               TempTargetNum;
	/// <summary>
	/// Dot count minus this offset gives m_FinalTarget. In level 2, target-button names and the
	/// length of the fixed select row are the shape index plus this offset.
	/// </summary>
	int               m_IndexOffset=3;                                              //加3对应的下标查找AnglrTarget中的AngleList，为什么会产生这种现象，因为多了triangle,rectangle',circle组合,是可选项
	int               m_maxResult=10;
	/// <summary>
	/// Length of the per-test arrays and the denominator of the progress value passed to the status
	/// bar.
	/// </summary>
	int               m_maxTest=7;                                                  //测试的次数
	/// <summary>
	/// Number of the shape's TargetDot points minus m_IndexOffset; it picks the angle prefab and
	/// the side length. Example: 4 target dots give 1, so m_ELASAngleIst[1] and m_SideLong[1]
	/// (3.31) are used.
	/// </summary>
	int               m_FinalTarget;                                                //最终test时的目标物体

	/// <summary>
	/// Alternated with m_TargetErrorColor by ErrorFlicker on pieces that are wrong.
	/// </summary>
	Color32           m_TargetChangeColor=new Color32(137,62,27,255);    		    //目标颜色改变
	Color32           m_TargetErrorColor=new Color32(255,90,90,255);                //题目有错的提示

	#region  声明预制体和实例化对象等
	GameObject        m_ELASAnglePackagePrefab;
	GameObject        m_ELASTargetObjectPackagePrefab;
	GameObject        m_ELASNumberPanelPrefab;

	//Prefab 从Bundle中获得
	GameObject        m_ELASCancelButtonPrefab;
	GameObject        m_ELASAngleButtonPrefab;
	GameObject        m_ELASSideButtonPrefab;
	GameObject        m_ELASTargetButtonPrefab;
	GameObject        m_ELASelectTargetPanelPrefab;
	GameObject        m_ELASGroundPrefab;
	GameObject        m_ELASFunctionGotPrefab;
	GameObject        m_ELASNumberButtonTextPackagePrefab;
	
	//Instantiate 实例化对象
	GameObject        m_ELASTargetObject;
	GameObject        m_ELASTargetButton;
	GameObject        m_SelectTarget;
	GameObject        m_AngleTarget;
	GameObject        m_ELASCancelButton;
	GameObject        m_ELASGround;
	GameObject        m_ELASNumberPanel;
	GameObject        m_ELASNumberPanelText;
	GameObject        m_ELASelectTargetPanel;
	GameObject        m_ELASFunctionGot;
	GameObject        m_TargetText;
	
	/// <summary>
	/// InitGroup recreates both groups for each test, and ClearALLTarget destroys them, which also
	/// removes every button parented to them.
	/// </summary>
	GameObject        m_SelectTargetGroup;                                          //SelectTarget的父物体
	GameObject        m_TargetButtonGroup;                                          //TargetButton的父物体
	
	//FunctionGot目标点
	GameObject        m_TargetGoalDot;                                             
	/// <summary>
	/// Found once under the ELASFunctionGot instance and repositioned each test. That instance sits
	/// at the origin, so their local positions are also their world positions.
	/// </summary>
	GameObject        m_SelectTargetGoalDot;
	GameObject        m_NumberButtonGoalDot;
	GameObject        m_TargetButtonGoalDot;
	GameObject        m_PanelGoalDot;
	GameObject        m_NumberPanelGoalDot;
	GameObject        m_ErrorGoalDot;

	//BackGround
	GameObject        m_BackGroundPrefab;											   //背景图对象
	GameObject        m_BackGround;                                                //背景图
	GameObject        m_BackGroundTop;                                             //背景顶工具栏
	
	//List部分
	List<GameObject>  m_SelectTargetIst=new List<GameObject>();                    //生成的物体list
	List<GameObject>  m_TargetButtonIst=new List<GameObject>();                    //展示物体Button的List
	/// <summary>
	/// Filled by ErgodicTargetDot from the shape's TargetDot and CloseDot children. Piece i goes
	/// first to target dot i, then to close dot i.
	/// </summary>
	List<GameObject>  m_AllTargetDotIst=new List<GameObject>();						   //目标点的list
	List<GameObject>  m_AllCloseDotIst=new List<GameObject>();                     //闭合最终位置点的list
	/// <summary>
	/// The split made by Distinguish_Right_Error_Dot. Both lists only grow within a test, and
	/// ClearALLTarget empties them.
	/// </summary>
	List<GameObject>  m_RightTargetIst=new List<GameObject>();                     //目标列表List中，目标物体列表大于点的list
	List<GameObject>  m_ErrorTargetIst=new List<GameObject>();                     //目标列表List中，目标物体不需要的多余部分的list
	/// <summary>
	/// Children of the prefab packages in hierarchy order, so one shape index picks the matching
	/// shape and text, and m_FinalTarget picks the matching angle prefab.
	/// </summary>
	List<GameObject>  m_ELASAngleIst=new List<GameObject>();                       //所有角度对象的list
	List<GameObject>  m_ELASTargetObjectIst=new List<GameObject>();               //目标对象的list
	List<GameObject>  m_m_ELASNumberButtonTextIst=new List<GameObject>();           //NumberButton的不同对象
	#endregion

	#region 字典存储部分
	static Dictionary<string, int> ckb=new Dictionary<string,int>() 
	{
		{"NumberSide_1",0},{"NumberSide_2",1},{"NumberSide_3",2},{"NumberSide_4",3},
		{"NumberSide_5",4},{"NumberSide_6",5},{"NumberSide_7",6},{"NumberSide_8",7},
		{"NumberAngle_1",0},{"NumberAngle_2",1},{"NumberAngle_3",2},{"NumberAngle_4",3},
		{"NumberAngle_5",4},{"NumberAngle_6",5},{"NumberAngle_7",6},{"NumberAngle_8",7} 
	};
	#endregion

	#region 字典存储部分
	static Dictionary<string, int> ckc=new Dictionary<string,int>() 
	{
		{"NumberSide",0},{"NumberAngle",0}
	};
	#endregion


	#region EnumArrangeType
	/// <summary>
	/// ArrangeTarget handles only the two OneRow values and CentreArrangeTarget only the two Centre
	/// values. Any other value passes through their switch and leaves positions unchanged.
	/// </summary>
	enum ArrangeType
	{
		OneRowRandomNumHorizontal,
		OneRowRandomNumVertical,
		CentreArrangeHorizontal,
		CentreArrangeVertical,
		MoreRowFixedNumHorizontal,
		MoreRowFixedNumVertical
	}
	#endregion


	/// <summary>
	/// The order matters. Prefabs must be loaded before fonts are set on them and before
	/// InitBackGround reads their children. BuildSectionUI needs the ground and ELASFunctionGot
	/// created in InitBackGround, and the tests drawn by InitGameVariables.
	/// </summary>
	void Start () 
	{

		BuildCommonUI ();                                                                //引用父类SectionManager.cs中的方法

		m_currentTest = 0;

		LoadAssetBundle ();																  //LoadAsset
		InitAllfont();                                                                  //初始化字体
		InitBackGround();																 //完成背景的初始化

		InitGameVariables ();                                                           //完成关卡中重要参数的初始化
		BuildSectionUI ();															  	 //完成制定关卡四周框架/实例化对象的移动/删除等策略
	}

	/// <summary>
	/// Every frame, while the base has not blocked input and a select button is hovered, the number
	/// panel follows that button and shows its count.
	/// </summary>
	void Update()
	{
		if (p_blocked == false) 
		{
			if (m_IsRefurbish == true) 
			{
				RefurbishNumPanel (m_buttonNumber);
			}
		}
	}
	
	#region RefurbishNumPanel方法
	/// <summary>
	/// 一直刷新NumberPanel里面的数字,来确定当前用户选择的目标个数
	/// </summary>
	/// <param name="Int">Int.</param>
	void RefurbishNumPanel(int Int)
	{
		// Buttons named 1..N sit at list index 0..N-1, so index Int-1 is the hovered button; for
		// example, Int 3 puts the panel 0.5 above the third button. Zero means the cancel button,
		// which has no list entry.
		if(Int > 0)
		{
			m_ELASNumberPanel.transform.position=new Vector3(m_SelectTargetIst[Int-1].transform.position.x,m_SelectTargetIst[Int-1].transform.position.y+0.5f,0);
			m_ELASNumberPanelText.GetComponent<TextMesh>().text=Int.ToString();
		}
		else
		{
			m_ELASNumberPanel.transform.position=new Vector3(m_ELASCancelButton.transform.position.x,m_ELASCancelButton.transform.position.y+0.5f,0);
			m_ELASNumberPanelText.GetComponent<TextMesh>().text=Int.ToString();
		}
	}
	#endregion

	#region   LoadAssetBundle方法  /AssetBundle中获取prefab对象
	/// <summary>
	/// 加载AssetBundle资源,完成各种不同的Prefab的实例化
	/// </summary>
	protected override void LoadAssetBundle()
	{
		// Each prefab is looked up by asset name in p_assetBundle, which comes from the base
		// class. These assets are only templates and are instantiated later.
		m_ELASGroundPrefab=p_assetBundle.LoadAsset<GameObject>("ELASGround");
		m_ELASAnglePackagePrefab=p_assetBundle.LoadAsset<GameObject>("ELASAnglePackage");
		m_ELASTargetObjectPackagePrefab=p_assetBundle.LoadAsset<GameObject>("ELASTargetObjectPackage");
		m_ELASNumberPanelPrefab=p_assetBundle.LoadAsset<GameObject>("ELASNumberPanel");
		m_ELASSideButtonPrefab=p_assetBundle.LoadAsset<GameObject>("ELASSideButton");
		m_ELASTargetButtonPrefab=p_assetBundle.LoadAsset<GameObject>("ELASTargetButton");
		m_ELASCancelButtonPrefab=p_assetBundle.LoadAsset<GameObject>("ELASCancelButton");
		m_ELASAngleButtonPrefab=p_assetBundle.LoadAsset<GameObject>("ELASAngleButton");
		m_ELASFunctionGotPrefab=p_assetBundle.LoadAsset<GameObject>("ELASFunctionGot");
		m_ELASelectTargetPanelPrefab=p_assetBundle.LoadAsset<GameObject>("ELASelectTargetPanel");
		m_ELASNumberButtonTextPackagePrefab=p_assetBundle.LoadAsset<GameObject>("ELASNumberButtonTextPackage");
		m_BackGroundPrefab=p_assetBundle.LoadAsset<GameObject>("BG_Huang");
	}
	#endregion 


	#region  InitAllfont方法
	/// <summary>
	/// 初始化动态物体中的字体
	/// </summary>
	void InitAllfont()
	{
		// The font and its material are set on the prefab assets themselves, so every instance
		// made afterwards inherits them. Each child of the text package must have NumberText,
		// TypeText and BGText children.
		m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<TextMesh>().font=ResourceManager.Instance.defaultChineseFont;
		m_ELASNumberPanelPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material=ResourceManager.Instance.defaultChineseFont.material;
		for(int i=0;i<m_ELASNumberButtonTextPackagePrefab.transform.childCount;i++)
		{
			m_ELASNumberButtonTextPackagePrefab.transform.GetChild(i).transform.Find("NumberText").GetComponent<TextMesh>().font=ResourceManager.Instance.defaultChineseFont;
			m_ELASNumberButtonTextPackagePrefab.transform.GetChild(i).transform.Find("TypeText").GetComponent<TextMesh>().font=ResourceManager.Instance.defaultChineseFont;
			m_ELASNumberButtonTextPackagePrefab.transform.GetChild(i).transform.Find("BGText").GetComponent<TextMesh>().font=ResourceManager.Instance.defaultChineseFont;
			m_ELASNumberButtonTextPackagePrefab.transform.GetChild(i).transform.Find("NumberText").GetComponent<MeshRenderer>().material=ResourceManager.Instance.defaultChineseFont.material;
			m_ELASNumberButtonTextPackagePrefab.transform.GetChild(i).transform.Find("TypeText").GetComponent<MeshRenderer>().material=ResourceManager.Instance.defaultChineseFont.material;
			m_ELASNumberButtonTextPackagePrefab.transform.GetChild(i).transform.Find("BGText").GetComponent<MeshRenderer>().material=ResourceManager.Instance.defaultChineseFont.material;
		}
	}
	#endregion
	

	/// <summary>
	/// Copies the sprite onto the scene object named Background at sorting order 0. If the source
	/// has a Top child, it adds a BackgroundTop sprite at order 90, with its centre placed at 6
	/// minus its half height, so its top edge sits at local y 6.
	/// </summary>
	void ChangeBackGround(GameObject BG)
	{
		float h=6.0f;
		m_BackGround=GameObject.Find("Background");
		m_BackGround.GetComponent<SpriteRenderer>().sprite=BG.GetComponent<SpriteRenderer>().sprite;
		m_BackGround.GetComponent<SpriteRenderer>().sortingOrder=0;
		
		if(BG.transform.Find("Top")!=null)
		{
			m_BackGroundTop=new GameObject("BackgroundTop");
			m_BackGroundTop.AddComponent<SpriteRenderer>();
			m_BackGroundTop.GetComponent<SpriteRenderer>().sprite=BG.transform.Find("Top").GetComponent<SpriteRenderer>().sprite;
			m_BackGroundTop.GetComponent<SpriteRenderer>().sortingOrder=90;
			m_BackGroundTop.transform.parent=m_BackGround.transform;
			m_BackGroundTop.transform.localPosition=new Vector3(0,h-m_BackGroundTop.GetComponent<Renderer>().bounds.extents.y,0);
		}
		else
		{
			Debug.Log("当前没有顶工具栏遮挡，如果需要加上");
		}
	}
	#region  InitBackGround方法   /初始化背景,指定背景的位置
	/// <summary>
	/// 背景的初始化
	/// </summary>
	void InitBackGround()
	{
		float h=6.0f;
		ChangeBackGround(m_BackGroundPrefab);
		
		//添加当前可以选择的目标  (适当添加几个对象,每次加载顺序一致,需要对应一致)
		for (int i = 0; i < m_ELASAnglePackagePrefab.transform.childCount; i++) 
		{
			// These lists keep hierarchy order. The shape indices 0 to 3 drawn in
			// InitGameVariables select from them, so the children of the packages must stay in
			// matching order.
			m_ELASAngleIst.Add(m_ELASAnglePackagePrefab.transform.GetChild(i).gameObject);
		}
		
		for (int i = 0; i < m_ELASTargetObjectPackagePrefab.transform.childCount; i++) 
		{
			m_ELASTargetObjectIst.Add(m_ELASTargetObjectPackagePrefab.transform.GetChild(i).gameObject);
		}
		
		for (int i = 0; i < m_ELASNumberButtonTextPackagePrefab.transform.childCount; i++) 
		{
			m_m_ELASNumberButtonTextIst.Add(m_ELASNumberButtonTextPackagePrefab.transform.GetChild(i).gameObject);
		}
		
		m_ELASGround=Instantiate(m_ELASGroundPrefab);
		m_ELASGround.name="Ground";
		// The ground's centre is set at -h plus its half height, so its bottom edge rests at y -6,
		// facing the top bar placed against +6.
		m_ELASGround.transform.position=new Vector3(0,-h+m_ELASGround.GetComponent<SpriteRenderer>().bounds.extents.y,0);
		
		// ELASFunctionGot holds the goal-dot children that InitPritAndAllDot finds. ClearALLTarget
		// does not destroy it, and it stays at the origin.
		m_ELASFunctionGot=Instantiate(m_ELASFunctionGotPrefab);
		m_ELASFunctionGot.name="ELASFunctionGot";
		m_ELASFunctionGot.transform.position=Vector3.zero;
		
	}
	#endregion

	#region   InitGameVariables方法   /初始化游戏中重要的参数数据
	/// <summary>
	/// Inits the game variables.
	/// </summary>
	protected override void InitGameVariables () 
	{
		// Draws all seven tests at once for the current level. Later code only reads these arrays,
		// indexed by m_currentTest.
		m_currentLevel = GameController.Instance.currentLevel;
		m_TargetIndex=new List<int>[m_maxTest];
		m_CurrentIndex=new int[m_maxTest];
		m_CurrentType=new int[m_maxTest];
		bool Assemble=false;
		bool RandomIndex=false;

		for(int i=0;i<m_maxTest;i++)
		{
			// Levels 0 and 1 use one shape per test, and level 2 uses three.
			if(m_currentLevel==0||m_currentLevel==1)    
			{
				//在关卡1和2这种只有数字，无底部按钮的，每次题目数量只有1
				TempTargetNum=1;
			}
			else if(m_currentLevel==2)
			{
				//在关卡3中,每次题目数量有3个
				TempTargetNum=3;
			}
			
			
			m_TargetIndex[i]=new List<int>();
			// Draws distinct shape indices from 0 to 3 (int Random.Range excludes 4) and rejects
			// repeats. For example, draws of 2, 2, 0, 3 give [2, 0, 3] for level 2.
			while(m_TargetIndex[i].Count<TempTargetNum)
			{
				m_TempTargetIndex=Random.Range(0,4);          //4个是需要选取的目标（三角形，矩形，圆形，三角形组合）
				if(m_TargetIndex[i].Count==0)
				{
					m_TargetIndex[i].Add(m_TempTargetIndex);
				}
				else
				{   
					//将获得随机数与List中存储进行比对,如果一样,不放进List, 如果List中一个都没有,放进List
					Assemble=false;
					for(int x=0;x<m_TargetIndex[i].Count;x++)
					{
						if(m_TempTargetIndex==m_TargetIndex[i][x])
						{
							Assemble=true;
							break;
						}
					}
					if(Assemble==false)
					{
						m_TargetIndex[i].Add(m_TempTargetIndex);
					}
				}
			}
			
			
			// With several shapes, picks which list position is the answer, and redraws until it
			// differs from the previous test's position. Single-shape tests keep position 0 from
			// array initialisation.
			if(m_TargetIndex[i].Count>1)
			{
				RandomIndex=true;
				while(RandomIndex==true)
				{
					m_TempCurrentIndex=Random.Range(0,m_TargetIndex[i].Count);
					if(i==0)
					{
						m_CurrentIndex[i]=m_TempCurrentIndex;
						RandomIndex=false;
					}
					else
					{
						if(m_CurrentIndex[i-1]!=m_TempCurrentIndex)
						{
							m_CurrentIndex[i]=m_TempCurrentIndex;
							RandomIndex=false;
						}
					}
				}
			}
			
			//关卡1类型为Angle，关卡2类型为Side，关卡3类型是随机的
			if(m_currentLevel==0)
			{
				// Level 0 gives type 1 (angle pieces), level 1 gives type 0 (side pieces), and
				// level 2 draws 0 or 1 for each test.
				m_CurrentType[i]=1;
			}
			else if(m_currentLevel==1)
			{
				m_CurrentType[i]=0;
			}
			else
			{
				m_CurrentType[i]=Random.Range(0,2);
			}
		}
	}
	#endregion

	#region InitPritAndAllDot方法   /初始化目标点
	/// <summary>
	/// 初始化打印的点和所有点
	/// </summary>
	void InitPritAndAllDot()
	{
		// The goal dots are looked up only on the first test. Later tests reuse the cached
		// references, because ClearALLTarget leaves ELASFunctionGot in place.
		if(m_currentTest==0)
		{
			m_TargetGoalDot=m_ELASFunctionGot.transform.Find("TargetGoalDot").gameObject;
			m_SelectTargetGoalDot=m_ELASFunctionGot.transform.Find("SelectTargetGoalDot").gameObject;
			m_TargetButtonGoalDot=m_ELASFunctionGot.transform.Find("TargetButtonGoalDot").gameObject;
			m_PanelGoalDot=m_ELASFunctionGot.transform.Find("PanelGoalDot").gameObject;
			m_NumberPanelGoalDot=m_ELASFunctionGot.transform.Find("NumberPanelGoalDot").gameObject;
			m_ErrorGoalDot=m_ELASFunctionGot.transform.Find("ErrorGoalDot").gameObject;
		}
		
		m_TargetGoalDot.transform.localPosition=new Vector3(0,2.0f,0);                                        //目标对象的位置
		m_PanelGoalDot.transform.localPosition=new Vector3(0,-3.0f,0);                                      //选择面板上选择目标的按钮的位置
		// Reads the panel dot's world y, so the panel dot must be placed first. With
		// ELASFunctionGot at the origin, this puts the start of the row at (-5, -3).
		m_SelectTargetGoalDot.transform.localPosition=new Vector3(-5.0f,m_PanelGoalDot.transform.position.y,0); //选择面板上选择目标的第一个目标按钮的位置
		m_TargetButtonGoalDot.transform.localPosition=new Vector3(0,2.0f,0);                                  //底部目标按钮放置的位置
		// Derived from the start of the row, which gives (-5, -2.7).
		m_NumberPanelGoalDot.transform.localPosition=new Vector3(m_SelectTargetGoalDot.transform.position.x,m_SelectTargetGoalDot.transform.position.y+0.3f,0);   //选择数字的面板的位置
		m_ErrorGoalDot.transform.localPosition=Vector3.zero; //错误时（目标掉下去时的位置）
	}
	#endregion

	#region  重要的BuildSectionUI方法
	/// <summary>
	///  关卡中主要的实例化对象和启动对象放置步骤和策略
	/// </summary>
	protected override void BuildSectionUI()
	{
		// Rebuilds the whole stage for m_currentTest; Start calls it, and so does NewTest after
		// ClearALLTarget. The player sprite stays hidden until Finish and is placed at x -8,
		// standing on the ground.
		p_player.GetComponent<Rigidbody2D>().freezeRotation=true;
		p_player.gameObject.SetActive(false);
		p_player.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
		p_player.transform.position=new Vector3(-8.0f,m_ELASGround.transform.position.y+p_player.GetComponent<Renderer>().bounds.extents.y,0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder=20;    //保证小人永远处于最前方
		InitPritAndAllDot();                              //放置让目标依据自己的位置定位
		
		// The groups must exist before InitSelectTarget and InitTargetButton parent their buttons
		// to them.
		InitGroup();
		InitSelectTargetPanel();
		// Levels 0 and 1 get one hidden, tilted shape with its label and its dots collected, then
		// ten clickable select buttons plus cancel, and a hidden number panel.
		if(m_currentLevel==0||m_currentLevel==1)
		{
			InitTarget(m_TargetIndex[m_currentTest][0],true);             //初始化目标对象
			m_ELASTargetObject.SetActive(false);                        //将目标对象暂时关闭
			InitButtonText(m_TargetIndex[m_currentTest][0]);              //初始化点击目标对象的Text
			ErgodicTargetDot(m_ELASTargetObject,m_CurrentType[m_currentTest]);   //对目标对象目标点存储进同一个list中
			InitSelectTarget(10,m_SelectTargetGoalDot,true);              //放置选择目标的对象
			InitNumberPanel();                                            //初始化NumberPanel
			m_ELASNumberPanel.SetActive(false);                         //将NumberPanel暂时关闭
		}
		else if(m_currentLevel==2)
		{
			InitTargetButton();                                           //初始化Button按钮件过程中的选择目标按键
			// Level 2 gets three shape buttons and a fixed, non-clickable row whose length is the
			// answer shape's index plus 3. For example, m_TargetIndex [2, 0, 3] with position 1
			// gives 0 + 3 = 3 pieces.
			InitSelectTarget(m_TargetIndex[m_currentTest][m_CurrentIndex[m_currentTest]]+m_IndexOffset,m_SelectTargetGoalDot,false);     //当点击Button按钮时，由Button跳出的移动目标
		}
	}
	#endregion


	#region  放置合适的对象到Group父物体上
	/// <summary>
	/// 放置选择目标的父物体模式对象
	/// </summary>
	void InitGroup()
	{
		// Fresh groups at the origin for each test, so the local and world positions of their
		// children match.
		m_SelectTargetGroup=new GameObject("SelectButtonGroup");
		m_SelectTargetGroup.transform.position=Vector3.zero;
		
		m_TargetButtonGroup=new GameObject("TargetButtonGroup");
		m_TargetButtonGroup.transform.position=Vector3.zero;
		
	}
	#endregion
	
	#region  InitTarget方法
	
	/// <summary>
	/// 初始化目标对象以供点击目标的移动
	/// </summary>
	/// <param name="Index">Index.</param>
	void InitTarget(int Index,bool IsRotation)
	{
		// Sets m_ELASTargetObject to the new instance. In level 2 this runs three times, and the
		// field ends on the last one until HideSelectTargetPanelAndMoveTarget takes the clicked
		// button's shape. With int arguments, the tilt ranges from -50 to 49 degrees.
		m_ELASTargetObject=Instantiate(m_ELASTargetObjectIst[Index]);
		m_ELASTargetObject.name="CurrentTarget";
		m_ELASTargetObject.transform.position=m_TargetGoalDot.transform.position;
		//使目标转到随机的角度，来便于玩家游戏体验
		if(IsRotation==true)
		{
			m_ELASTargetObject.transform.localEulerAngles=new Vector3(0,0,Random.Range(-50,50));
		}
	}
	#endregion
	
	#region ErgodicTargetDot方法
	/// <summary>
	/// 查找目标所存储的点,用于添加在两个list中
	/// </summary>
	void ErgodicTargetDot(GameObject InitTarget,int StateType)
	{
		// Clears both lists first so dots from an earlier shape never mix in. StateType 0 reads
		// the SideDot children and 1 reads the AngleDot children, in hierarchy order.
		m_AllTargetDotIst.Clear();
		m_AllCloseDotIst.Clear();
		if(StateType==0)
		{
			for (int i = 0; i < InitTarget.transform.Find("SideDot/TargetDot").childCount; i++) 
			{
				m_AllTargetDotIst.Add(InitTarget.transform.Find("SideDot/TargetDot").GetChild(i).gameObject);
			}
			
			for (int i = 0; i < InitTarget.transform.Find("SideDot/CloseDot").childCount; i++) 
			{
				m_AllCloseDotIst.Add(InitTarget.transform.Find("SideDot/CloseDot").GetChild(i).gameObject);
			}
		}
		else if(StateType==1)
		{
			for (int i = 0; i < InitTarget.transform.Find("AngleDot/TargetDot").childCount; i++) 
			{
				m_AllTargetDotIst.Add(InitTarget.transform.Find("AngleDot/TargetDot").GetChild(i).gameObject);
			}
			
			for (int i = 0; i < InitTarget.transform.Find("AngleDot/CloseDot").childCount; i++) 
			{
				m_AllCloseDotIst.Add(InitTarget.transform.Find("AngleDot/CloseDot").GetChild(i).gameObject);
			}
		}
	}
	#endregion
	
	#region   InitSelectTargetPanel方法
	/// <summary>
	/// Controls the select target panel.
	/// </summary>
	void InitSelectTargetPanel()
	{
		// Placed at (0, -3) through the panel dot. It fades out and is hidden once a choice is
		// submitted.
		m_ELASelectTargetPanel=Instantiate(m_ELASelectTargetPanelPrefab);
		m_ELASelectTargetPanel.name="ELASelectTargetPanel";
		m_ELASelectTargetPanel.transform.position=m_PanelGoalDot.transform.position;
	}
	#endregion
	
	#region   InitSelectTarget方法
	/// <summary>
	/// 初始化用来选择个数的按钮
	/// </summary>
	void InitSelectTarget(int TargetNum,GameObject Pos,bool IsSelect)
	{
		// The cancel button is named "0", so int.Parse on its name gives a count of zero. It sits
		// at Pos, and the numbered buttons start one unit to its right.
		m_ELASCancelButton=Instantiate(m_ELASCancelButtonPrefab);
		m_ELASCancelButton.name="0";
		m_ELASCancelButton.transform.parent=m_SelectTargetGroup.transform;
		m_ELASCancelButton.transform.localPosition=Pos.transform.position;
		m_ELASCancelButton.AddComponent<OnMouseAction>();
		
		float Extent=0.0f;
		// Creates TargetNum buttons named "1" to TargetNum, using side or angle prefabs according
		// to the current test's type.
		for(int i=0;i<TargetNum;i++)
		{
			if(m_CurrentType[m_currentTest]==0)
			{
				m_SelectTarget=Instantiate(m_ELASSideButtonPrefab);
			}
			else if(m_CurrentType[m_currentTest]==1)
			{
				m_SelectTarget=Instantiate(m_ELASAngleButtonPrefab);
			}
			m_SelectTarget.name=(i+1).ToString();
			m_SelectTarget.transform.parent=m_SelectTargetGroup.transform;
			m_SelectTarget.transform.localPosition=new Vector3(Pos.transform.position.x+1.0f,Pos.transform.position.y,Pos.transform.position.z);
			// Clickable rows get OnMouseAction. A fixed row (level 2) hides the cancel button and
			// shows each piece's Enter look instead of Idle.
			if(IsSelect==true)
			{
				m_SelectTarget.AddComponent<OnMouseAction>();
			}
			else
			{
				m_ELASCancelButton.SetActive(false);
				m_SelectTarget.transform.Find("Enter").gameObject.SetActive(true);
				m_SelectTarget.transform.Find("Idle").gameObject.SetActive(false);
			}
			m_SelectTargetIst.Add(m_SelectTarget);
		}
		// Chains the buttons one unit apart, starting from the first. For example, with Pos at x
		// -5, cancel sits at -5 and buttons 1 to 10 at -4 to 5.
		ArrangeTarget(m_SelectTargetIst,1.0f,0.0f,ArrangeType.OneRowRandomNumHorizontal);
		
		// Angle buttons are raised by half the height of the last button's Idle sprite, and that
		// single value is applied to every button.
		if(m_CurrentType[m_currentTest]==1)
		{
			Extent=m_SelectTarget.transform.Find("Idle").GetComponent<SpriteRenderer>().bounds.extents.y;
			for(int i=0;i<m_SelectTargetIst.Count;i++)
			{
				m_SelectTargetIst[i].transform.position=new Vector3(m_SelectTargetIst[i].transform.position.x,m_SelectTargetIst[i].transform.position.y+Extent,0);
			}
		}
	}
	#endregion
	
	#region  InitAngle方法
	/// <summary>
	/// 当Select中点击了对象，将选择目标对象添加到所选对象中
	/// </summary>
	void InitAngle(int Index,int Num,List<GameObject> Parent)
	{
		// Puts one copy of angle prefab Index under the Target child of each of the first Num
		// entries, so Parent must hold at least Num entries.
		for(int i=0;i<Num;i++)
		{
			m_AngleTarget=Instantiate(m_ELASAngleIst[Index]);
			m_AngleTarget.name="AngleTarget";
			m_AngleTarget.transform.parent=Parent[i].transform.Find("Target").transform;
			m_AngleTarget.transform.localPosition=Vector3.zero;
		}
	}
	#endregion
	

	#region  InitTargetButton方法
	/// <summary>
	/// 初始化底部的目标按钮
	/// </summary>
	void InitTargetButton()
	{
		// Builds one button for each of the three shapes of a level 2 test. Each holds its hidden
		// shape under Target and its label under Text, and is named shape index plus 3 so HideBtn
		// can parse it.
		for(int i=0;i<3;i++)
		{
			m_ELASTargetButton=Instantiate(m_ELASTargetButtonPrefab);
			InitTarget(m_TargetIndex[m_currentTest][i],false);
			m_ELASTargetObject.transform.parent=m_ELASTargetButton.transform.Find("Target");
			m_ELASTargetObject.transform.localPosition=Vector3.zero;
			m_ELASTargetObject.SetActive(false);
			
			InitButtonText(m_TargetIndex[m_currentTest][i]);
			m_TargetText.transform.parent=m_ELASTargetButton.transform.Find("Text");
			m_TargetText.transform.localPosition=Vector3.zero;
			
			m_ELASTargetButton.name=(m_TargetIndex[m_currentTest][i]+m_IndexOffset).ToString();
			m_ELASTargetButton.transform.parent=m_TargetButtonGroup.transform;
			m_ELASTargetButton.transform.localPosition=m_TargetButtonGoalDot.transform.position;
			m_ELASTargetButton.AddComponent<OnMouseAction>();
			m_TargetButtonIst.Add(m_ELASTargetButton);
		}
		// All three buttons start on the same dot at x 0. The odd-count branch with spacing 5
		// leaves the middle button in place and moves the others to x -5 and 5.
		CentreArrangeTarget(m_TargetButtonIst,5.0f,false,ArrangeType.CentreArrangeHorizontal);
	}
	#endregion
	
	#region InitButtonText方法
	/// <summary>
	/// 初始化点击目标在Target的Text
	/// </summary>
	/// <param name="Index">Index.</param>
	void InitButtonText(int Index)
	{
		// Overwrites m_TargetText on each call; in level 2 the caller reparents it under a button
		// right away.
		m_TargetText=Instantiate(m_m_ELASNumberButtonTextIst[Index]);
		m_TargetText.name="TargetText";
		m_TargetText.transform.position=m_TargetGoalDot.transform.position;
	}
	#endregion

	#region  InitNumberPanel方法
	/// <summary>
	/// Initializes the number panel.
	/// </summary>
	void InitNumberPanel()
	{
		// Caches the Text child that RefurbishNumPanel writes to.
		m_ELASNumberPanel=Instantiate(m_ELASNumberPanelPrefab);
		m_ELASNumberPanel.transform.position=m_NumberPanelGoalDot.transform.position;
		m_ELASNumberPanelText=m_ELASNumberPanel.transform.Find("Text").gameObject;
	}
	#endregion 
	

	#region  ArrangeTarget方法
	/// <summary>
	/// Arranges the target.挨个去添加并且具有一定相隔距离
	/// </summary>
	/// <param name="Ist">Ist.</param>
	/// <param name="ObjdistanceX">Objdistance x.</param>
	/// <param name="ObjdistanceY">Objdistance y.</param>
	/// <param name="arrangeType">Arrange type.</param>
	void ArrangeTarget(List<GameObject> Ist,float ObjdistanceX,float ObjdistanceY, ArrangeType arrangeType)
	{
		// Leaves the first item in place and sets each next item to the previous one plus the
		// spacing, so list order is screen order. An empty list only logs an error.
		if(Ist.Count>0)
		{
			switch (arrangeType)
			{
			case ArrangeType.OneRowRandomNumHorizontal:
				for(int i=1;i<Ist.Count;i++)
				{
					Ist[i].transform.position=Ist[i-1].transform.position+ObjdistanceX*new Vector3(1,0,0);
				}
				break;
				
			case ArrangeType.OneRowRandomNumVertical:
				for(int i=1;i<Ist.Count;i++)
				{
					Ist[i].transform.position=Ist[i-1].transform.position+ObjdistanceY*new Vector3(0,1,0);
				}
				break;
			}
		}
		else
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
			
		}
	}
	#endregion
	
	
	#region  CentreArrangeTarget方法 
	/// <summary>
	/// 从中心像两边散开排列.
	/// </summary>
	/// <param name="Ist">Ist.</param>
	/// <param name="Objdistance">Objdistance.</param>
	/// <param name="arrangeType">Arrange type.</param>
	void CentreArrangeTarget(List<GameObject> Ist,float Objdistance,bool IsTween,ArrangeType arrangeType)
	{
		// Spreads items out around their shared starting point. With an even count n, items n/2-1
		// down to 0 shift by -d/2, -3d/2, and so on, and items n/2 upward shift by d/2, 3d/2, and
		// so on; four items at x 0 with d 2 end at -3, -1, 1, 3. With an odd count, the middle
		// item stays and the others shift by multiples of d. A single item is left alone.
		if(Ist.Count>0)
		{
			switch (arrangeType) 
			{
			case ArrangeType.CentreArrangeHorizontal:
				if(Ist.Count==1)
				{
					return;
				}
				if(Ist.Count%2==0)
				{
					float MoveDistance=Objdistance/2;
					for(int i=Ist.Count/2-1;i>=0;i--)
					{
						if(i==(Ist.Count/2-1))
						{
							// With IsTween, the move takes one second with linear easing.
							// Otherwise the world-based value is written at once as localPosition,
							// which matches only while the parent sits at the origin.
							if(IsTween==true)
							{
								iTween.MoveTo(Ist[Ist.Count/2-1],iTween.Hash("x",Ist[Ist.Count/2-1].transform.position.x-MoveDistance,"time",1.0f,"easeType",iTween.EaseType.linear));
								
							}
							else
							{
								Ist[Ist.Count/2-1].transform.localPosition=new Vector3(Ist[Ist.Count/2-1].transform.position.x-MoveDistance,Ist[Ist.Count/2-1].transform.position.y,Ist[Ist.Count/2-1].transform.position.z);
							}

							MoveDistance+=Objdistance;
						}
						else
						{
							if(IsTween==true)
							{
								iTween.MoveTo(Ist[i],iTween.Hash("x",Ist[i].transform.position.x-MoveDistance,"easeType",iTween.EaseType.linear,"time",1.0f));

							}
							else
							{
								Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x-MoveDistance,Ist[i].transform.position.y,Ist[i].transform.position.z);
							}
							MoveDistance+=Objdistance;
						}
					}
					
					float Extent=Objdistance/2;
					for(int i=Ist.Count/2;i<Ist.Count;i++)
					{
						if(i==(Ist.Count/2))
						{
							if(IsTween==true)
							{
								iTween.MoveTo(Ist[Ist.Count/2],iTween.Hash("x",Ist[Ist.Count/2].transform.position.x+Extent,"easeType",iTween.EaseType.linear,"time",1.0f));

							}
							else
							{
								Ist[Ist.Count/2].transform.localPosition=new Vector3(Ist[Ist.Count/2].transform.position.x+Extent,Ist[Ist.Count/2].transform.position.y,Ist[Ist.Count/2].transform.position.z);
							}
							Extent+=Objdistance;
						}
						else
						{
							if(IsTween==true)
							{
								iTween.MoveTo(Ist[i],iTween.Hash("x",Ist[i].transform.position.x+Extent,"easeType",iTween.EaseType.linear,"time",1.0f));

							}
							else
							{
								Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x+Extent,Ist[i].transform.position.y,Ist[i].transform.position.z);
							}
							Extent+=Objdistance;
						}
					}
				}
				
				else
				{
					float MoveDistance=Objdistance;
					for(int i=Ist.Count/2-1;i>=0;i--)
					{
						if(IsTween==true)
						{
							iTween.MoveTo(Ist[i],iTween.Hash("x",transform.position.x-MoveDistance,"easeType",iTween.EaseType.linear,"time",1.0f));

						}
						else
						{
							Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x-MoveDistance,Ist[i].transform.position.y,Ist[i].transform.position.z);
						}
						MoveDistance+=Objdistance;
					}
					
					float Extent=Objdistance;
					for(int i=Ist.Count/2+1;i<Ist.Count;i++)
					{
						if(IsTween==true)
						{
							iTween.MoveTo(Ist[i],iTween.Hash("x",transform.position.x+Extent,"easeType",iTween.EaseType.linear,"time",1.0f));

						}
						else
						{
							Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x+Extent,Ist[i].transform.position.y,Ist[i].transform.position.z);
						}
						Extent+=Objdistance;
					}
				}
				break;
			// Uses the same scheme as the horizontal case, along y.
			case ArrangeType.CentreArrangeVertical:
				if(Ist.Count==1)
				{
					return;
				}
				if(Ist.Count%2==0)
				{
					float MoveDistance=Objdistance/2;
					for(int i=Ist.Count/2-1;i>=0;i--)
					{
						if(i==(Ist.Count/2-1))
						{
							if(IsTween==true)
							{
								iTween.MoveTo(Ist[Ist.Count/2-1],iTween.Hash("y",Ist[Ist.Count/2-1].transform.position.y-MoveDistance,"time",1.0f,"easeType",iTween.EaseType.linear));
								
							}
							else
							{
								Ist[Ist.Count/2-1].transform.localPosition=new Vector3(Ist[Ist.Count/2-1].transform.position.x,Ist[Ist.Count/2-1].transform.position.y-MoveDistance,Ist[Ist.Count/2-1].transform.position.z);
							}
							MoveDistance+=Objdistance;
						}
						else
						{
							if(IsTween==true)
							{
								iTween.MoveTo(Ist[i],iTween.Hash("y",Ist[i].transform.position.y-MoveDistance,"easeType",iTween.EaseType.linear,"time",1.0f));

							}
							else
							{
								Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y-MoveDistance,Ist[i].transform.position.z);
							}
							MoveDistance+=Objdistance;
						}
					}
					
					float Extent=Objdistance/2;
					for(int i=Ist.Count/2;i<Ist.Count;i++)
					{
						if(i==(Ist.Count/2))
						{
							if(IsTween==true)
							{
								iTween.MoveTo(Ist[Ist.Count/2],iTween.Hash("y",Ist[Ist.Count/2].transform.position.y+Extent,"easeType",iTween.EaseType.linear,"time",1.0f));
							}
							else
							{
								Ist[Ist.Count/2].transform.localPosition=new Vector3(Ist[Ist.Count/2].transform.position.x,Ist[Ist.Count/2].transform.position.y+Extent,Ist[Ist.Count/2].transform.position.z);
							}
							Extent+=Objdistance;
						}
						else
						{
							if(IsTween==true)
							{
								iTween.MoveTo(Ist[i],iTween.Hash("y",Ist[i].transform.position.y+Extent,"easeType",iTween.EaseType.linear,"time",1.0f));
							}
							else
							{
								Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y+Extent,Ist[i].transform.position.z);
							}
							Extent+=Objdistance;
						}
					}
				}
				
				else
				{
					float MoveDistance=Objdistance;
					for(int i=Ist.Count/2-1;i>=0;i--)
					{
						if(IsTween==true)
						{
							iTween.MoveTo(Ist[i],iTween.Hash("y",transform.position.y-MoveDistance,"easeType",iTween.EaseType.linear,"time",1.0f));
						}
						else
						{
							Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y-MoveDistance,Ist[i].transform.position.z);
						}
						MoveDistance+=Objdistance;
					}
					
					float Extent=Objdistance;
					for(int i=Ist.Count/2+1;i<Ist.Count;i++)
					{
						if(IsTween==true)
						{
							iTween.MoveTo(Ist[i],iTween.Hash("y",transform.position.y+Extent,"easeType",iTween.EaseType.linear,"time",1.0f));
						}
						else
						{
							Ist[i].transform.localPosition=new Vector3(Ist[i].transform.position.x,Ist[i].transform.position.y+Extent,Ist[i].transform.position.z);
						}
						Extent+=Objdistance;
					}
				}
				break;
			}
		}
		
		else
		{
			Debug.LogError("传入操作列表不是有效的！！！长度为"+Ist.Count);
			
		}
	}
	#endregion

	#region   RedoCurrentTest方法
	/// <summary>
	/// 如果当前动画没有播放完毕,不得重新开始任务
	/// </summary>
	void RedoCurrentTest()
	{
		// Ignored while m_duringAnimation is set. Otherwise it turns off the iOS confirm button,
		// marks the test as not correct, and rebuilds it through NewTest.
		if(m_duringAnimation==false)
		{
			ChangeiOSConfirmButton(false);
			m_currentTestIsCorrect = false;
			NewTest ();
		}
	}
	#endregion
	
	#region  iOS设备上鼠标动画
	/// <summary>
	/// 针对iOS上的鼠标动画
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="eventString">Event string.</param>
	void iOSMouseActions(GameObject sender,string eventString)
	{
		// Tablet flow: "enter" on a select button only previews the choice and enables the confirm
		// button, and pressing confirm submits it. Target buttons act on a press followed by a
		// release.
		switch(eventString)
		{
		case "enter":
			if(sender!=p_iOSConfirmButton)
			{
				// Clears every highlight first, then lights the sender and the first
				// m_buttonNumber buttons, since a tap can move to a smaller count. For example,
				// going from 5 to 2 leaves only buttons 1 and 2 lit.
				if(m_buttonName.transform.parent.name=="SelectButtonGroup")
				{
					m_buttonNumber=int.Parse(m_buttonName.name);
					m_IsRefurbish=false;
					m_ELASNumberPanel.SetActive(false);
					m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
					for(int i=0;i<m_SelectTargetIst.Count;i++)
					{
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
					}
					
					m_IsRefurbish=true;
					m_ELASNumberPanel.SetActive(true);
					m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
					for(int i=0;i<m_buttonNumber;i++)
					{
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
					}

					ChangeiOSConfirmButton(true);
				}
			}
			break;
		case "exit":
			// Leaving the pressed target button drops the pending press and clears every Rim, so a
			// later "up" does nothing.
			if(sender!=p_iOSConfirmButton)
			{
				if(m_buttonName.transform.parent.name=="TargetButtonGroup")
				{
					if(m_IsSelectButtonClick==m_buttonName)
					{
						m_IsSelectButtonClick=null;
						for(int i=0;i<m_TargetButtonIst.Count;i++)
						{
							m_TargetButtonIst[i].transform.Find("Rim").gameObject.SetActive(false);
						}
					}
				}
			}
			break;
		case "down":
			// Confirm submits the count from the last "enter". m_buttonName is not updated for the
			// confirm button, so it still refers to the chosen select button. The steps match the
			// desktop "down" on a select button.
			if(sender==p_iOSConfirmButton)
			{
				//点击确认进行提交时
				RefurbishNumPanel(m_buttonNumber);                                          //确认变为0时（此时Panel上面的数字是0）
				m_ELASNumberPanel.SetActive(true);
				iTween.ColorTo(m_ELASNumberPanel,iTween.Hash("a",0,"time",0.5f));
				
				m_ELASTargetObject.SetActive(true);
				iTween.ColorTo(m_TargetText,iTween.Hash("a",0,"time",0.5f,"oncomplete","Hide","oncompleteparams",m_TargetText,"oncompletetarget",gameObject));
				
				
				
				//当用户在Panel上面选择好要选择个数时,选中的个数显示在Panel上面,让没有选择的部分消失
				m_ELASCancelButton.SetActive(false);
				for(int i=0;i<m_buttonNumber;i++)
				{
					m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
					m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
				}
				
				m_duringAnimation=true;
				HideUnnecessaryTarget();
				if(m_buttonNumber==0)
				{
					iTween.ColorTo(m_ELASelectTargetPanel,iTween.Hash("a",0,"time",0.5f,"oncomplete","Hide","oncompleteparams",m_ELASelectTargetPanel,"oncompletetarget",gameObject));
					ErrorDropOut(m_CurrentType[m_currentTest]);
				}
				else
				{
					HideSelectTargetPanelAndMoveTarget();
				}
				ChangeiOSConfirmButton(false);
			}
			else
			{
				if(m_buttonName.transform.parent.name=="TargetButtonGroup")
				{
					m_IsSelectButtonClick=m_buttonName;
					m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
				}
			}
			break;
		case "up":
			if(sender!=p_iOSConfirmButton)
			{
				if(m_buttonName.transform.parent.name=="TargetButtonGroup")
				{
					// HideBtn starts 0.3 s later only for a press recorded in "down" and not
					// cancelled by "exit". m_duringAnimation is set first, so no further input
					// gets through.
					if(m_IsSelectButtonClick!=null)
					{
						m_IsSelectButtonClick=null;
						m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
						m_duringAnimation=true;
						Invoke ("HideBtn",0.3f);
					}
				}
			}
			break;
		}
	}
	#endregion


	#region  MouseActions方法
	/// <summary>
	/// Override that receives mouse events. All input is dropped during animations; then the base
	/// handler runs and may block. Redo is handled before status-bar senders are filtered out, and
	/// every other sender except the confirm button becomes m_buttonName before routing to the
	/// tablet or desktop flow.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{

		if(m_duringAnimation==true)
		{
			return;
		}

		base.MouseActions(sender,eventString);
		if(p_blocked==true)
		{
			return;
		}
		
		
		if(sender==p_redo&&eventString=="down")
		{
			RedoCurrentTest();							
		}
		
		if(sender.transform.parent==p_statusBar.transform)
		{
			return ;
		}
		
		if(sender!=p_iOSConfirmButton)
		{
			m_buttonName=sender;
		}
		
		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender,eventString);
		}
		else
		{
			switch(eventString)
			{
			// On desktop, hovering a target button shows its Rim. Hovering a select button lights
			// it and every lower-numbered button, and turns on the per-frame panel refresh in
			// Update.
			case "enter":
				if(m_buttonName.transform.parent.name=="TargetButtonGroup")
				{
					m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
				}
				
				if(m_buttonName.transform.parent.name=="SelectButtonGroup")
				{
					m_buttonNumber=int.Parse(m_buttonName.name);
					m_IsRefurbish=true;
					m_ELASNumberPanel.SetActive(true);
					
					m_buttonName.transform.Find("Enter").gameObject.SetActive(true);
					for(int i=0;i<m_buttonNumber;i++)
					{
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
					}
				}
				
				break;
			// Leaving a select button stops the refresh, hides the panel and clears every
			// highlight, not just the ones lit on enter.
			case "exit":
				if(m_buttonName.transform.parent.name=="TargetButtonGroup")
				{
					m_buttonName.transform.Find("Rim").gameObject.SetActive(false);
				}
				
				if(m_buttonName.transform.parent.name=="SelectButtonGroup")
				{
					m_buttonNumber=int.Parse(m_buttonName.name);
					m_IsRefurbish=false;
					m_ELASNumberPanel.SetActive(false);
					
					m_buttonName.transform.Find("Enter").gameObject.SetActive(false);
					for(int i=0;i<m_SelectTargetIst.Count;i++)
					{
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(false);
					}
				}
				break;
			case "down":
				// A click on a target button starts the level 2 chain 0.3 s later, after the Rim
				// has been switched on.
				if(m_buttonName.transform.parent.name=="TargetButtonGroup")
				{
					m_buttonName.transform.Find("Rim").gameObject.SetActive(true);
					m_duringAnimation=true;
					Invoke ("HideBtn",0.3f);
				}
				
				// A click on a select button submits its count. The panel makes one last move and
				// fades, the shape appears, and its label fades and is hidden. Unchosen buttons
				// shrink away, and chosen ones switch to their Enter look.
				if(m_buttonName.transform.parent.name=="SelectButtonGroup")
				{
					m_buttonNumber=int.Parse(m_buttonName.name);
					RefurbishNumPanel(m_buttonNumber);                                          //确认变为0时（此时Panel上面的数字是0）
					m_ELASNumberPanel.SetActive(true);
					iTween.ColorTo(m_ELASNumberPanel,iTween.Hash("a",0,"time",0.5f));
					
					m_ELASTargetObject.SetActive(true);
					iTween.ColorTo(m_TargetText,iTween.Hash("a",0,"time",0.5f,"oncomplete","Hide","oncompleteparams",m_TargetText,"oncompletetarget",gameObject));
					
					
					
					//当用户在Panel上面选择好要选择个数时,选中的个数显示在Panel上面,让没有选择的部分消失
					m_ELASCancelButton.SetActive(false);
					for(int i=0;i<m_buttonNumber;i++)
					{
						m_SelectTargetIst[i].transform.Find("Enter").gameObject.SetActive(true);
						m_SelectTargetIst[i].transform.Find("Idle").gameObject.SetActive(false);
					}
					
					m_duringAnimation=true;
					HideUnnecessaryTarget();
					// Choosing zero (the cancel button) skips the piece animation and goes
					// straight to ErrorDropOut. There, zero right pieces is fewer than the close
					// dots, so the shape falls.
					if(m_buttonNumber==0)
					{
						iTween.ColorTo(m_ELASelectTargetPanel,iTween.Hash("a",0,"time",0.5f,"oncomplete","Hide","oncompleteparams",m_ELASelectTargetPanel,"oncompletetarget",gameObject));
						ErrorDropOut(m_CurrentType[m_currentTest]);
					}
					else
					{
						HideSelectTargetPanelAndMoveTarget();
					}
				}
				break;
			}
		}
	}
	#endregion

	#region HideUnnecessaryTarget方法
	
	/// <summary>
	/// 隐藏所有无效的目标对象
	/// </summary>
	void HideUnnecessaryTarget()
	{
		// Buttons at index m_buttonNumber and above are the unchosen ones. Each shrinks to zero
		// with easeInBack over 0.5 s, then Hide deactivates it. With 0 chosen, every numbered
		// button goes.
		for(int i=m_buttonNumber;i<m_SelectTargetIst.Count;i++)
		{
			iTween.ScaleTo(m_SelectTargetIst[i],iTween.Hash("scale",Vector3.zero,"time",0.5f,"easeType",iTween.EaseType.easeInBack,"oncomplete","Hide","oncompleteparams",m_SelectTargetIst[i],"oncompletetarget",gameObject));
		}
	}
	#endregion
	

	#region HideBtn方法
	
	/// <summary>
	/// 当点击下方目标按钮时,由下方按钮跳出一个选择的对象,跳转到指定位置,并且这期间隐藏其他的按钮
	/// </summary>
	void HideBtn()
	{
		// Shrinks away every target button except the clicked one. The clicked one reveals its
		// shape, fades its label, records its number from its name and drops its Rim. It then
		// moves to x 0 at speed 6 after a 1 s delay before MoveCurrentNumberButton; a button
		// already at x 0 skips the move.
		for(int i=0;i<m_TargetButtonIst.Count;i++)
		{
			if(m_TargetButtonIst[i]!=m_buttonName)
			{
				iTween.ScaleTo(m_TargetButtonIst[i],iTween.Hash("scale",Vector3.zero,"time",0.5f,"easeType",iTween.EaseType.easeInBack,"oncomplete","Hide","oncompleteparams",m_TargetButtonIst[i],"oncompletetarget",gameObject));
			}
			else
			{
				m_CurrentClickTarget=m_TargetButtonIst[i];
				m_CurrentClickTarget.transform.Find("Target/CurrentTarget").gameObject.SetActive(true);
				
				iTween.ColorTo(m_CurrentClickTarget.transform.Find("Text/TargetText").gameObject,iTween.Hash("a",0,"time",0.5f,"oncomplete","Hide","oncompleteparams",m_TargetText,"oncompletetarget",gameObject));
				m_CurrentClickTargetNumber=int.Parse(m_CurrentClickTarget.name);
				m_CurrentClickTarget.transform.Find("Rim").gameObject.SetActive(false);
				if(m_CurrentClickTarget.transform.position.x!=0)
				{
					iTween.MoveTo(m_CurrentClickTarget,iTween.Hash("x",0,"speed",6,"delay",1,"easeType",iTween.EaseType.linear,"oncomplete","MoveCurrentNumberButton","oncompleteparams",m_CurrentClickTarget,"oncompletetarget",gameObject));
				}
				else
				{
					MoveCurrentNumberButton(m_CurrentClickTarget);
				}
			}
		}
	}
	#endregion 

	#region ShowTarget方法
	/// <summary>
	/// Shows the target.
	/// </summary>
	void ShowTarget()
	{
		m_ELASTargetObject.SetActive(true);
	}
	#endregion
	
	#region  Hide方法

	/// <summary>
	///  对象的隐藏
	/// </summary>
	/// <param name="I">要隐藏的对象</param>
	void Hide(GameObject I)
	{
		// Called by the iTween "oncomplete" callbacks throughout, which pass the object to hide as
		// "oncompleteparams".
		I.SetActive(false);
	}
	#endregion

	#region  MoveCurrentNumberButton方法
	/// <summary>
	/// 隐藏当前Button的Idle图片,随后隐藏选择面板并移动目标
	/// </summary>
	/// <param name="I">当前点击的Button</param>
	void MoveCurrentNumberButton(GameObject I)
	{
		// Fades the button's Idle image over 0.5 s after a 0.5 s delay, then hides it. One second
		// after the call, HideSelectTargetPanelAndMoveTarget runs.
		iTween.ColorTo(I.transform.Find("Idle").gameObject,iTween.Hash("a",0,"time",0.5f,"delay",0.5f,"oncomplete","Hide","oncompleteparams",I.transform.Find("Idle").gameObject,"oncompletetarget",gameObject));
		Invoke ("HideSelectTargetPanelAndMoveTarget",1.0f);
	}
	#endregion
	
	
	
	#region HideSelectTargetPanelAndMoveTarget方法
	/// <summary>
	/// Shared step for both flows once a choice is made. In level 2, the clicked button's shape
	/// becomes m_ELASTargetObject, its dots are collected now, and the count is the length of the
	/// fixed row. Then angle pieces are added to the chosen buttons, pieces are split into right
	/// and extra, and the move to the target dots begins.
	/// </summary>
	void HideSelectTargetPanelAndMoveTarget()
	{
		iTween.ColorTo(m_ELASelectTargetPanel,iTween.Hash("a",0,"time",0.5f,"oncomplete","Hide","oncompleteparams",m_ELASelectTargetPanel,"oncompletetarget",gameObject));
		
		if(m_currentLevel==2)
		{
			m_ELASTargetObject=m_CurrentClickTarget.transform.Find("Target/CurrentTarget").gameObject;
			ErgodicTargetDot(m_ELASTargetObject,m_CurrentType[m_currentTest]);
			m_buttonNumber=m_SelectTargetIst.Count;
		}
		
		// Example: a shape with 5 target dots gives m_FinalTarget 2, so angle prefab 2 and
		// m_SideLong[2] (2.34) are used.
		m_FinalTarget=m_AllTargetDotIst.Count-m_IndexOffset;
		InitAngle(m_FinalTarget,m_buttonNumber,m_SelectTargetIst);
		Distinguish_Right_Error_Dot();
		StartCoroutine(MoveToTargetRelativelyTargetDot());
	}
	#endregion
	
	
	#region Distinguish_Right_Error_Dot方法   /Select选择过多时,区分正确与多余的目标
	/// <summary>
	/// The first min(m_buttonNumber, dot count) chosen buttons are right, and the rest of the
	/// chosen ones are extra. For example, 5 chosen for 3 dots makes buttons 1 to 3 right and 4 to
	/// 5 extra. The lists are appended to, so they depend on ClearALLTarget between tests.
	/// </summary>
	void Distinguish_Right_Error_Dot()
	{
		if(m_buttonNumber<=m_AllTargetDotIst.Count)
		{
			for(int i=0;i<m_buttonNumber;i++)
			{
				m_RightTargetIst.Add(m_SelectTargetIst[i]);
			}
		}
		else
		{
			for(int i=0;i<m_AllTargetDotIst.Count;i++)
			{
				m_RightTargetIst.Add(m_SelectTargetIst[i]);
			}
			
			for(int i=m_AllTargetDotIst.Count;i<m_buttonNumber;i++)
			{
				m_ErrorTargetIst.Add(m_SelectTargetIst[i]);
			}
		}

	}
	#endregion
	
	#region MoveToTargetRelativelyTargetDot方法
	/// <summary>
	/// 将选择的目标移动到目标对应的动态Dot点上
	/// </summary>
	/// <returns>The to target relatively target dot.</returns>
	IEnumerator MoveToTargetRelativelyTargetDot()
	{
		// The 1 s wait outlasts the 0.5 s fade of the select panel that was started just before.
		yield return new WaitForSeconds(1.0f);
		MoveRightTargetList(m_RightTargetIst,m_AllTargetDotIst,m_CurrentType[m_currentTest]);
	}
	#endregion
	
	#region   MoveRightTargetList方法
	/// <summary>
	/// Moves the right target list.
	/// </summary>
	/// <param name="Ist">Ist.</param>
	/// <param name="targetIst">Target ist.</param>
	/// <param name="StateType">State type.</param>
	void MoveRightTargetList(List<GameObject> Ist,List<GameObject> targetIst,int StateType)
	{
		// Piece i moves and turns to target dot i over 1 s, starting 0.5 + 0.1·i s later, so the
		// pieces leave one after another. Only the last piece's move carries the oncomplete, which
		// picks the side or angle step by StateType. targetIst must hold at least Ist.Count dots,
		// which the right/extra split ensures.
		for(int i=0;i<Ist.Count;i++)
		{
			if(i==Ist.Count-1)
			{
				if(StateType==0)
				{
					iTween.MoveTo(Ist[i],iTween.Hash("position",targetIst[i].transform.position,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.linear,"oncomplete","ShowRelativelyTargetSide","oncompletetarget",gameObject));
				}
				else if(StateType==1)
				{
					iTween.MoveTo(Ist[i],iTween.Hash("position",targetIst[i].transform.position,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.linear,"oncomplete","ShowRelativelyTargetAngle","oncompletetarget",gameObject));
				}
			}
			else
			{
				iTween.MoveTo(Ist[i],iTween.Hash("position",targetIst[i].transform.position,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.linear));
			}
			
			iTween.RotateTo(Ist[i],iTween.Hash("rotation",targetIst[i].transform.eulerAngles,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.linear));
		}
	}
	#endregion
	
	#region  ShowRelywSide方法
	
	/// <summary>
	/// 显示正确的Side选择方式的目标
	/// </summary>
	void ShowRelativelyTargetSide()
	{
		// Stretches each side piece's Enter child in y to m_SideLong[m_FinalTarget] over 1 s after
		// 0.5 s. All pieces stretch together, and the last piece's tween starts the move to the
		// close dots.
		for(int i=0;i<m_RightTargetIst.Count;i++)
		{
			if(i==m_RightTargetIst.Count-1)
			{
				iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject,iTween.Hash("y",m_SideLong[m_FinalTarget],"time",1.0f,"delay",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","MoveToTargetRelativelyCloseDot","oncompletetarget",gameObject));
			}
			else
			{
				iTween.ScaleTo(m_RightTargetIst[i].transform.Find("Enter").gameObject,iTween.Hash("y",m_SideLong[m_FinalTarget],"time",1.0f,"delay",0.5f,"easetype",iTween.EaseType.linear));
			}
		}
	}
	#endregion

	#region  ShowRelaywAngle方法
	/// <summary>
	/// 当选择的是角度目标时,进行的操作
	/// </summary>
	void ShowRelativelyTargetAngle()
	{
		// Fades each piece's Enter look out while its Target child, which holds the angle added by
		// InitAngle, fades in from alpha 0. The last piece's fade starts the move to the close
		// dots.
		for(int i=0;i<m_RightTargetIst.Count;i++)
		{
			iTween.ColorTo(m_RightTargetIst[i].transform.Find("Enter").gameObject,iTween.Hash("a",0,"time",1f,"delay",0.5f,"easetype",iTween.EaseType.linear));
			m_RightTargetIst[i].transform.Find("Target").gameObject.SetActive(true);
			if(i==m_RightTargetIst.Count-1)
			{
				iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject,iTween.Hash("a",0,"time",1f,"delay",0.5f,"easetype",iTween.EaseType.linear,"oncomplete","MoveToTargetRelativelyCloseDot","oncompletetarget",gameObject));
			}
			else
			{
				iTween.ColorFrom(m_RightTargetIst[i].transform.Find("Target").gameObject,iTween.Hash("a",0,"time",1f,"delay",0.5f,"easetype",iTween.EaseType.linear));
			}
		}
	}
	#endregion

	#region MoveToTargetRelativelyCloseDot方法
	/// <summary>
	/// 到最终应该显示在的Dot点
	/// </summary>
	void MoveToTargetRelativelyCloseDot()
	{
		// Moves and turns piece i onto close dot i over 0.5 s after 0.5 s. The last one calls
		// TargetJudge with the test type, passed through oncompleteparams.
		for(int i=0;i<m_RightTargetIst.Count;i++)
		{
			if(i==m_RightTargetIst.Count-1)
			{
				iTween.MoveTo(m_RightTargetIst[i],iTween.Hash("position",m_AllCloseDotIst[i].transform.position,"time",0.5f,"delay",0.5f,"easeType",iTween.EaseType.linear,"oncomplete","TargetJudge","oncompleteparams",m_CurrentType[m_currentTest],"oncompletetarget",gameObject));
			}
			else
			{
				iTween.MoveTo(m_RightTargetIst[i],iTween.Hash("position",m_AllCloseDotIst[i].transform.position,"time",0.5f,"delay",0.5f,"easeType",iTween.EaseType.linear));
			}
			iTween.RotateTo(m_RightTargetIst[i],iTween.Hash("rotation",m_AllCloseDotIst[i].transform.eulerAngles,"time",0.5f,"delay",0.5f,"easeType",iTween.EaseType.linear));
		}
	}
	#endregion

	#region TargetJudge方法

	/// <summary>
	/// 进行目标正误的判断
	/// </summary>
	void TargetJudge(int StateType)
	{
		// Equal counts mean every close dot is filled. The shape's Target and Fill children fade
		// in from transparent, its Rim and the pieces fade out, and ErrorJudge runs 3.5 s later to
		// check for extras. Fewer pieces than close dots make the placed pieces flicker (side
		// pieces on Enter, angle pieces on AngleTarget) before ErrorDropOut.
		if(m_RightTargetIst.Count==m_AllCloseDotIst.Count)
		{
			m_ELASTargetObject.transform.Find("Target").gameObject.SetActive(true);
			iTween.ColorFrom(m_ELASTargetObject.transform.Find("Target").gameObject,iTween.Hash("a",0,"time",0.5f,"delay",0.5f));
			m_ELASTargetObject.transform.Find("Fill").gameObject.SetActive(true);
			iTween.ColorFrom(m_ELASTargetObject.transform.Find("Fill").gameObject,iTween.Hash("a",0,"time",1f,"delay",2,"easeType",iTween.EaseType.linear));
			iTween.ColorTo(m_ELASTargetObject.transform.Find("Rim").gameObject,iTween.Hash("a",0,"time",0.5f,"delay",1,"oncompete","Hide","oncompleteparams",m_ELASTargetObject.transform.Find("Rim").gameObject,"oncompletetarget",gameObject));
			
			for(int i=0;i<m_RightTargetIst.Count;i++)
			{
				iTween.ColorTo(m_RightTargetIst[i],iTween.Hash("a",0,"time",0.5f,"delay",1,"oncompete","Hide","oncompleteparams",m_RightTargetIst[i],"oncompletetarget",gameObject));
			}
			Invoke("ErrorJudge",3.5f);
		}
		else if(m_RightTargetIst.Count<m_AllCloseDotIst.Count)
		{
			if(StateType==0)
			{
				StartCoroutine(ErrorFlicker(m_RightTargetIst,"Enter",0.25f));
			}
			else if(StateType==1)
			{
				StartCoroutine(ErrorFlicker(m_RightTargetIst,"Target/AngleTarget",0.25f));
			}
		}
	}
	#endregion

	#region  ErrorJudge方法
	/// <summary>
	/// 看是否存在多余选项
	/// </summary>
	void ErrorJudge()
	{
		// Runs only after a complete build. Extra pieces flicker and then drop; with no extras,
		// the test is marked correct and finishes.
		if(m_ErrorTargetIst.Count>0)
		{
			StartCoroutine(ErrorFlicker(m_ErrorTargetIst,"Enter",0.25f));
		}
		else
		{
			m_currentTestIsCorrect=true;
			InvokeFinish();
		}
	}
	#endregion

	#region ErrorFlicker方法
	/// <summary>
	/// 最后不对时的闪烁
	/// </summary>
	/// <returns>The flicker.</returns>
	/// <param name="Ist">Ist.</param>
	IEnumerator ErrorFlicker(List<GameObject> Ist,string Path,float FlickerTime)
	{
		// Waits 1.5 s, then sets the error, change and error colours on each item's Path sprite,
		// FlickerTime apart, and finally calls ErrorDropOut. With 0.25 that makes 2.25 s in all.
		// Every item needs a SpriteRenderer at Path.
		yield return new WaitForSeconds(1.5f);
		for(int i=0;i<Ist.Count;i++)
		{
			Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color=m_TargetErrorColor;
		}
		yield return new WaitForSeconds(FlickerTime);
		for(int i=0;i<Ist.Count;i++)
		{
			Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color=m_TargetChangeColor;
		}
		yield return new WaitForSeconds(FlickerTime);
		for(int i=0;i<Ist.Count;i++)
		{
			Ist[i].transform.Find(Path).GetComponent<SpriteRenderer>().color=m_TargetErrorColor;
		}
		yield return new WaitForSeconds(FlickerTime);
		ErrorDropOut(m_CurrentType[m_currentTest]);
	}
	#endregion
	
	#region ErrorDropOut方法
	/// <summary>
	///   题目错误后，会掉落问题
	/// </summary>
	void ErrorDropOut(int type)
	{
		// Marks the test wrong and sets the error dot, where FailedEffect later puts the failure
		// marker.
		m_currentTestIsCorrect=false;
		if(m_RightTargetIst.Count<m_AllCloseDotIst.Count)
		{
			// With too few pieces, the marker goes at the left edge of the shape's Target sprite,
			// at y 0, and the shape drops until that sprite's centre is half its height above the
			// ground's centre. The select group starts at the origin and the shape at the target
			// dot, so moving the group to Extent minus that dot's y drops the pieces by the same
			// amount.
			m_ErrorGoalDot.transform.position=new Vector3(m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.min.x,0,0);
			float Extent=m_ELASGround.transform.position.y+m_ELASTargetObject.transform.Find("Target").GetComponent<SpriteRenderer>().bounds.extents.y;
			iTween.MoveTo(m_ELASTargetObject,iTween.Hash("y",Extent,"time",1,"delay",0.5f,"easeType",iTween.EaseType.easeInBack));
			iTween.MoveTo(m_SelectTargetGroup,iTween.Hash("y",Extent-m_TargetGoalDot.transform.position.y,"time",1,"delay",0.5f,"easeType",iTween.EaseType.easeInBack,"oncomplete","InvokeFinish","oncompletetarget",gameObject));
		}
		
		else if(type==0)
		{
			// Extra side pieces: the marker goes at the first extra piece, and each extra piece
			// drops 0.1 s after the previous one to the ground's y plus half its Enter height. The
			// last landing calls InvokeFinish.
			m_ErrorGoalDot.transform.position=m_ErrorTargetIst[0].transform.position;
			float Extent=m_ELASGround.transform.position.y+m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.extents.y;
			for(int i=0;i<m_ErrorTargetIst.Count;i++)
			{
				if(i==0)
				{
					if(i==m_ErrorTargetIst.Count-1)
					{
						iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y",Extent,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack,"oncomplete","InvokeFinish","oncompletetarget",gameObject));
					}
					else
					{
						iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y",Extent,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack));
					}
				}
				else
				{
					if(i==m_ErrorTargetIst.Count-1)
					{
						iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y",Extent,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack,"oncomplete","InvokeFinish","oncompletetarget",gameObject));
					}
					else
					{
						iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y",Extent,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack));
					}
				}
			}
		}
		
		else if(type==1)
		{
			// Extra angle pieces drop the same way, but to the ground's y plus the full Enter
			// height.
			m_ErrorGoalDot.transform.position=m_ErrorTargetIst[0].transform.position;
			float Extent=m_ELASGround.transform.position.y+m_ErrorTargetIst[0].transform.Find("Enter").GetComponent<SpriteRenderer>().bounds.size.y;
			for(int i=0;i<m_ErrorTargetIst.Count;i++)
			{
				if(i==0)
				{
					if(i==m_ErrorTargetIst.Count-1)
					{
						iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y",Extent,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack,"oncomplete","InvokeFinish","oncompletetarget",gameObject));
					}
					else
					{
						iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y",Extent,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack));
					}
				}
				else
				{
					if(i==m_ErrorTargetIst.Count-1)
					{
						iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y",Extent,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack,"oncomplete","InvokeFinish","oncompletetarget",gameObject));
					}
					else
					{
						iTween.MoveTo(m_ErrorTargetIst[i],iTween.Hash("y",Extent,"time",1,"delay",0.5f+i*0.1f,"easeType",iTween.EaseType.easeInBack));
					}
				}
			}
		}
	}
	#endregion
	
	#region InvokeFinish方法
	
	/// <summary>
	/// Invokes the finish.
	/// </summary>
	void InvokeFinish()
	{
		// Half-second pause before Finish, reached at the end of both the success path and the
		// failure paths.
		Invoke("Finish",0.5f);
	}
	#endregion
		
	#region   Finish方法
	/// <summary>
	/// 当题目做完时，判断是对是有继续做题目还是失败重新做此题
	/// </summary>
	void Finish()
	{
		// The player sprite is shown in both cases. On success the test count advances and the
		// progress fraction goes to the status bar; after the third correct test that is 3/7 ≈
		// 0.43. On failure m_currentTest is unchanged, so a later BuildSectionUI uses the same
		// drawn test, and the failure marker is shown.
		p_player.SetActive(true);
		if (m_currentTestIsCorrect) 
		{
			m_currentTest++;
			float goalProgress = (float)m_currentTest / (float) m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(goalProgress);	
		}
		else
		{
			UpdatePlayerOnSuccess();
			//create failed effect on top of correct answer
			p_beaconMiddle.SetActive(true);
			FailedEffect();
			
			UpdateStatusBarOnFailure();
		}	
	}
	#endregion
	
	#region FailedEffect方法
	
	/// <summary>
	/// 当点击的答案为错误答案时, 将错误标记放到错误的位置
	/// </summary>
	void FailedEffect()
	{
		// Reads the position ErrorDropOut set, so it must run after it.
		p_beaconMiddle.transform.position = m_ErrorGoalDot.transform.position;	
	}
	#endregion
	
	
	#region ClearALLTarget方法
	/// <summary>
	/// 清除所有实例化对象,便于之后重新加载新的题目信息
	/// </summary>
	void ClearALLTarget()
	{
		// Destroying the two groups also removes every button under them, including level 2 shapes
		// and labels parented to target buttons. ELASFunctionGot, the ground and the background
		// are kept. The lists are emptied so the next test's dots and right/extra split start from
		// nothing.
		if(m_ELASTargetObject!=null)
		{
			Destroy(m_ELASTargetObject);
		}
		if(m_SelectTargetGroup!=null)
		{
			Destroy(m_SelectTargetGroup);
		}
		if(m_TargetButtonGroup!=null)
		{
			Destroy(m_TargetButtonGroup);
		}
		if(m_ELASNumberPanel!=null)
		{
			Destroy(m_ELASNumberPanel);
		}
		if(m_ELASelectTargetPanel!=null)
		{
			Destroy(m_ELASelectTargetPanel);
		}
		if(m_TargetText!=null)
		{
			Destroy(m_TargetText);
		}
		m_SelectTargetIst.Clear();
		m_AllTargetDotIst.Clear();
		m_AllCloseDotIst.Clear();
		m_RightTargetIst.Clear();
		m_ErrorTargetIst.Clear();
		m_TargetButtonIst.Clear();
	}
	#endregion
	
	#region NewTest方法
	/// <summary>
	/// 开始一个新的关于本关卡的题目
	/// </summary>
	protected override void NewTest()
	{
		// Clears the stage, reopens input and rebuilds for m_currentTest; RedoCurrentTest calls
		// it, and it overrides the base's NewTest.
		ClearALLTarget();
		m_duringAnimation=false;
		m_IsSelectButtonClick=null;
		BuildSectionUI();
	}
	#endregion
}
