/*
 * Runs one section of a bar-graph reading game. It generates data for seven questions, shows each
 * one as a left set of numbered values and a right grid of choice rows, and animates a check of
 * the player's picks. Start loads prefabs from the shared asset bundle, sets their font, generates
 * every question up front and then builds the scene for m_currentTest. MouseActions records one
 * pick per row and counts the picks in m_index; once m_index reaches m_commonNum, pressing the
 * Sure object starts MyAnimation, which compares each left value with the label of the option
 * picked in the matching row and then calls Finish. Input is gated by m_duringAnimation and
 * m_controlRedo, and NewTest resets both after rebuilding the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Learn the Bar Graph游戏管理类
/// 主要负责改变视图
/// </summary>
public class LearnTheBarGraphManager : SectionManager
{
    /// <summary>
    /// BuildSectionUI creates these instances and NewTest destroys them, so they are only valid for
    /// the question currently on screen.
    /// </summary>
    private GameObject					m_bgForMenu;
	private GameObject					m_left;
	private GameObject					m_right;
	private GameObject					m_sure;
	/// <summary>
	/// On tablets, holds the Sure object between its down and up events; the up event starts the
	/// check only while this is set.
	/// </summary>
	private GameObject					m_iosObj;

	// 当前点击的对象
	private GameObject					m_clickObj;
	/// <summary>
	/// Assets read in LoadAssetBundle. BuildSectionUI uses the unsuffixed left/right prefabs for
	/// level 0, the 0-suffixed ones for level 1 and the 1-suffixed ones for level 2.
	/// </summary>
	private Sprite						m_BGPrefab;
	private GameObject					m_bgForMenuPrefab;
	private GameObject					m_leftPrefab;
	private GameObject					m_rightPrefab;
	private GameObject					m_surePrefab;
	private GameObject					m_left0Prefab;
	private GameObject					m_right0Prefab;
	private GameObject					m_left1Prefab;
	private GameObject					m_right1Prefab;
    
    // 当前题的编号
	private int							m_currentTest;
	
	// 当前题是否正确
	private bool						m_currentTestIsCorrect;
	
	// 动画时，设置开关使玩家不能点击
	private bool						m_duringAnimation;
	
	// 当前小节的游戏难度:
	// 0（数据单一、共通性最高的表格图，题目有5份数据）、
	// 1（数据单一、共通性最高的表格图，题目有4份数据，三种类型2、5、10进阶）、
	// 2（相对复杂的表格图，题目有8份数据，并排位置双柱图）
	private int							m_currentLevel;
	
	// 动画时用来控制重做键失效
	private bool						m_controlRedo;
	
	// 控制数据的变量，0--9
	private int[]						m_randomNum;
	
	// 存储左边的数据
	private List<int>[]					m_randomChoice;
	
	// 只有在2级中才存在，存储右边的数据
	private List<int>[]					m_randomChoice0;

	// 用来检测动画中层级
	private int							m_index;
	
	// 验证玩家选择正确与否
	private int							m_commonNum;
	
	// 存储玩家点击的数据
	private List<int>					m_clickNumList = new List<int>();
	/// <summary>
	/// Row index of each pick, stored at the same position as the option index in m_clickNumList;
	/// MyAnimation uses it to put the option indices in row order.
	/// </summary>
	private List<int>					m_clickNum0List = new List<int>();
	
	// 存储点击的对象在当前层级的标号
	private int							m_mouseNum;
	/// <summary>
	/// Row (m_mouseNum) and option (m_mouseNum0) of the option chosen by a tablet tap. They are set
	/// together with m_clickObj, so a later tap can clear that row's highlight and the confirm
	/// button can commit the choice.
	/// </summary>
	private int							m_mouseNum0;
	
	// 题目的总个数--7题
	private int							m_maxTest = 7;

    /// <summary>
    /// The order matters: LoadFont edits the prefabs that LoadAssetBundle has just loaded, and
    /// BuildSectionUI needs both the data from InitGameVariables and m_currentTest.
    /// </summary>
    void Start()
    {
		// Defined in SectionManager.cs
        BuildCommonUI();
		
		LoadAssetBundle();
		
		LoadFont();
		
		InitGameVariables();
		
		// 从第0题开始
        m_currentTest = 0;
		
        BuildSectionUI();
    }

    // Update is called once per frame
    void Update()
    {
	}
	
	/// <summary>
	/// 加载AssetBundle资源
	/// </summary>
	protected override void LoadAssetBundle()
	{
		// 从SectionManager.cs类中获取AssetBundle资源
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section1");
		
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_BgForMenu");
		m_leftPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Left");
		m_rightPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Right");
		m_surePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Sure");
		
		// The bundle names are one higher than the field suffixes: Right1 and Left1 fill the
		// level-1 fields, and Left2 and Right2 fill the level-2 fields.
		m_right0Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Right1");
		m_left0Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Left1");
		
		m_left1Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Left2");
		m_right1Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Right2");
	}
	
	/// <summary>
	/// Sets the font on the prefabs themselves, so each Instantiate in BuildSectionUI copies it.
	/// Children are found by names equal to their index, so every child from 0 to childCount - 1
	/// must exist under that name; otherwise Find returns null and the GetComponent call throws.
	/// </summary>
	protected void LoadFont()
	{
		// The font's material goes on each MeshRenderer as well, because a TextMesh draws with its
		// renderer's material.
		Font myFont = ResourceManager.Instance.defaultChineseFont;
		
		// 0
		m_leftPrefab.transform.Find("Text").GetComponent<TextMesh>().font = myFont;
        m_leftPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = myFont.material;
		m_leftPrefab.transform.Find("Day").GetComponent<TextMesh>().font = myFont;
        m_leftPrefab.transform.Find("Day").GetComponent<MeshRenderer>().material = myFont.material;
		
		for(int i = 0; i < m_leftPrefab.transform.Find("Text").childCount; i++)
		{
			m_leftPrefab.transform.Find("Text/" + i).GetComponent<TextMesh>().font = myFont;
			m_leftPrefab.transform.Find("Text/" + i).GetComponent<MeshRenderer>().material = myFont.material;
		}
		
		for(int i = 0; i < m_leftPrefab.transform.Find("Day").childCount; i++)
		{
			m_leftPrefab.transform.Find("Day/" + i).GetComponent<TextMesh>().font = myFont;
			m_leftPrefab.transform.Find("Day/" + i).GetComponent<MeshRenderer>().material = myFont.material;
			
			// Each value label has a Blue copy, which MyAnimation later moves, parses and
			// compares.
			m_leftPrefab.transform.Find("Day/" + i + "/Blue").GetComponent<TextMesh>().font = myFont;
			m_leftPrefab.transform.Find("Day/" + i + "/Blue").GetComponent<MeshRenderer>().material = myFont.material;
		}
		
		m_rightPrefab.transform.Find("Table/Weather").GetComponent<TextMesh>().font = myFont;
		m_rightPrefab.transform.Find("Table/Weather").GetComponent<MeshRenderer>().material = myFont.material;
        m_rightPrefab.transform.Find("Table/Num").GetComponent<TextMesh>().font = myFont;
		m_rightPrefab.transform.Find("Table/Num").GetComponent<MeshRenderer>().material = myFont.material;
		
		for(int i = 0; i < m_rightPrefab.transform.Find("Table/Weather").childCount; i++)
		{
			m_rightPrefab.transform.Find("Table/Weather/" + i).GetComponent<TextMesh>().font = myFont;
			m_rightPrefab.transform.Find("Table/Weather/" + i).GetComponent<MeshRenderer>().material = myFont.material;
		}
		
		for(int i = 0; i < m_rightPrefab.transform.Find("Table/Num").childCount; i++)
		{
			m_rightPrefab.transform.Find("Table/Num/" + i).GetComponent<TextMesh>().font = myFont;
			m_rightPrefab.transform.Find("Table/Num/" + i).GetComponent<MeshRenderer>().material = myFont.material;
		}
		
		for(int i = 0; i < m_rightPrefab.transform.Find("Choice").childCount; i++)
		{
			// Choice holds one row per question row, and each row holds numbered options with a
			// Text child; all three right prefabs are walked with this same two-level layout.
			for(int j = 0; j < m_rightPrefab.transform.Find("Choice/" + i).childCount; j++)
			{
				m_rightPrefab.transform.Find("Choice/" + i + "/" + j + "/Text").GetComponent<TextMesh>().font = myFont;
				m_rightPrefab.transform.Find("Choice/" + i + "/" + j + "/Text").GetComponent<MeshRenderer>().material = myFont.material;
			}
		}
		
		m_surePrefab.transform.Find("Text").GetComponent<TextMesh>().font = myFont;
        m_surePrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = myFont.material;
		
		// 1
		m_left0Prefab.transform.Find("Text").GetComponent<TextMesh>().font = myFont;
        m_left0Prefab.transform.Find("Text").GetComponent<MeshRenderer>().material = myFont.material;
		m_left0Prefab.transform.Find("Day").GetComponent<TextMesh>().font = myFont;
        m_left0Prefab.transform.Find("Day").GetComponent<MeshRenderer>().material = myFont.material;
		
		for(int i = 0; i < m_left0Prefab.transform.Find("Text").childCount; i++)
		{
			m_left0Prefab.transform.Find("Text/" + i).GetComponent<TextMesh>().font = myFont;
			m_left0Prefab.transform.Find("Text/" + i).GetComponent<MeshRenderer>().material = myFont.material;
		}
		
		for(int i = 0; i < m_left0Prefab.transform.Find("Day").childCount; i++)
		{
			m_left0Prefab.transform.Find("Day/" + i).GetComponent<TextMesh>().font = myFont;
			m_left0Prefab.transform.Find("Day/" + i).GetComponent<MeshRenderer>().material = myFont.material;
			
			m_left0Prefab.transform.Find("Day/" + i + "/Blue").GetComponent<TextMesh>().font = myFont;
			m_left0Prefab.transform.Find("Day/" + i + "/Blue").GetComponent<MeshRenderer>().material = myFont.material;
		}
		
		m_right0Prefab.transform.Find("Table/Weather").GetComponent<TextMesh>().font = myFont;
		m_right0Prefab.transform.Find("Table/Weather").GetComponent<MeshRenderer>().material = myFont.material;
        m_right0Prefab.transform.Find("Table/Num").GetComponent<TextMesh>().font = myFont;
		m_right0Prefab.transform.Find("Table/Num").GetComponent<MeshRenderer>().material = myFont.material;
		
		for(int i = 0; i < m_right0Prefab.transform.Find("Table/Weather").childCount; i++)
		{
			m_right0Prefab.transform.Find("Table/Weather/" + i).GetComponent<TextMesh>().font = myFont;
			m_right0Prefab.transform.Find("Table/Weather/" + i).GetComponent<MeshRenderer>().material = myFont.material;
		}
		
		for(int i = 0; i < m_right0Prefab.transform.Find("Table/Num").childCount; i++)
		{
			m_right0Prefab.transform.Find("Table/Num/" + i).GetComponent<TextMesh>().font = myFont;
			m_right0Prefab.transform.Find("Table/Num/" + i).GetComponent<MeshRenderer>().material = myFont.material;
		}
		
		for(int i = 0; i < m_right0Prefab.transform.Find("Choice").childCount; i++)
		{
			for(int j = 0; j < m_right0Prefab.transform.Find("Choice/" + i).childCount; j++)
			{
				m_right0Prefab.transform.Find("Choice/" + i + "/" + j + "/Text").GetComponent<TextMesh>().font = myFont;
				m_right0Prefab.transform.Find("Choice/" + i + "/" + j + "/Text").GetComponent<MeshRenderer>().material = myFont.material;
			}
		}
		
		// 2
		m_left1Prefab.transform.Find("Day").GetComponent<TextMesh>().font = myFont;
        m_left1Prefab.transform.Find("Day").GetComponent<MeshRenderer>().material = myFont.material;
		
		for(int i = 0; i < m_left1Prefab.transform.Find("Text").childCount; i++)
		{
			m_left1Prefab.transform.Find("Text/" + i).GetComponent<TextMesh>().font = myFont;
			m_left1Prefab.transform.Find("Text/" + i).GetComponent<MeshRenderer>().material = myFont.material;
		}
		
		for(int i = 0; i < m_left1Prefab.transform.Find("Day").childCount; i++)
		{
			m_left1Prefab.transform.Find("Day/" + i).GetComponent<TextMesh>().font = myFont;
			m_left1Prefab.transform.Find("Day/" + i).GetComponent<MeshRenderer>().material = myFont.material;
			
			m_left1Prefab.transform.Find("Day/" + i + "/Blue").GetComponent<TextMesh>().font = myFont;
			m_left1Prefab.transform.Find("Day/" + i + "/Blue").GetComponent<MeshRenderer>().material = myFont.material;
			
			// Day0 is walked with Day's child count, so the level-2 prefab needs at least as many
			// Day0 children as Day children.
			m_left1Prefab.transform.Find("Day0/" + i).GetComponent<TextMesh>().font = myFont;
			m_left1Prefab.transform.Find("Day0/" + i).GetComponent<MeshRenderer>().material = myFont.material;
			
			m_left1Prefab.transform.Find("Day0/" + i + "/Blue").GetComponent<TextMesh>().font = myFont;
			m_left1Prefab.transform.Find("Day0/" + i + "/Blue").GetComponent<MeshRenderer>().material = myFont.material;
		}
		
		
		m_right1Prefab.transform.Find("Table/Weather").GetComponent<TextMesh>().font = myFont;
		m_right1Prefab.transform.Find("Table/Weather").GetComponent<MeshRenderer>().material = myFont.material;
        m_right1Prefab.transform.Find("Table/Num").GetComponent<TextMesh>().font = myFont;
		m_right1Prefab.transform.Find("Table/Num").GetComponent<MeshRenderer>().material = myFont.material;
		m_right1Prefab.transform.Find("Desc/0/Text").GetComponent<TextMesh>().font = myFont;
		m_right1Prefab.transform.Find("Desc/0/Text").GetComponent<MeshRenderer>().material = myFont.material;
		m_right1Prefab.transform.Find("Desc/1/Text").GetComponent<TextMesh>().font = myFont;
		m_right1Prefab.transform.Find("Desc/1/Text").GetComponent<MeshRenderer>().material = myFont.material;
		
		for(int i = 0; i < m_right1Prefab.transform.Find("Table/Weather").childCount; i++)
		{
			m_right1Prefab.transform.Find("Table/Weather/" + i).GetComponent<TextMesh>().font = myFont;
			m_right1Prefab.transform.Find("Table/Weather/" + i).GetComponent<MeshRenderer>().material = myFont.material;
		}
		
		for(int i = 0; i < m_right1Prefab.transform.Find("Table/Num").childCount; i++)
		{
			m_right1Prefab.transform.Find("Table/Num/" + i).GetComponent<TextMesh>().font = myFont;
			m_right1Prefab.transform.Find("Table/Num/" + i).GetComponent<MeshRenderer>().material = myFont.material;
		}
		
		for(int i = 0; i < m_right1Prefab.transform.Find("Choice").childCount; i++)
		{
			for(int j = 0; j < m_right1Prefab.transform.Find("Choice/" + i).childCount; j++)
			{
				m_right1Prefab.transform.Find("Choice/" + i + "/" + j + "/Text").GetComponent<TextMesh>().font = myFont;
				m_right1Prefab.transform.Find("Choice/" + i + "/" + j + "/Text").GetComponent<MeshRenderer>().material = myFont.material;
			}
		}
		
		
	}
	
	/// <summary>
	/// 游戏变量
	/// </summary>
	protected override void InitGameVariables()
	{
		// 根据每次游戏难度的不同，设置游戏变量
		m_currentLevel = GameController.Instance.currentLevel;
		
		// All seven questions are generated here at once. Each gets an m_randomNum from 0 to 9 and
		// a left list of five values; at level 2 it also gets a second list of five values for
		// Day0.
		m_randomChoice = new List<int>[m_maxTest];
		m_randomChoice0 = new List<int>[m_maxTest];
		m_randomNum = new int[m_maxTest];
		
		int a = 0;
		int b = 0;
		
		// 依靠循环控制m_commonNum、m_randomChoice、m_randomChoice0的值
		for(int i = 0; i < m_maxTest; i++)
		{
			m_randomNum[i] = Random.Range(0, 10);
			
			m_randomChoice[i] = new List<int>();
			
			m_randomChoice0[i] = new List<int>();
			
			// 每种形式包含5个数据
			for(int j = 0; j < 5; j++)
			{
				
				if(m_currentLevel == 0)
				{
					a = Random.Range(1, 10);
					// m_commonNum is the number of committed picks that MouseActions needs before
					// Sure starts the check: 5, 4 or 8 depending on the level. It is reassigned on
					// every pass, but its value depends only on the level.
					m_commonNum = 5;
				}
				else if(m_currentLevel == 1)
				{
					m_commonNum = 4;
					// Level 1 picks the step from m_randomNum mod 3. A remainder of 0 gives
					// multiples of 2 from 2 to 20, 1 gives multiples of 5 up to 50, and 2 gives
					// multiples of 10 up to 100, since Random.Range(1, 11) returns 1 to 10.
					// BuildSectionUI labels the options with the same step, so 35 with step 5
					// matches option 6 (6 * 5 + 5).
					if(m_randomNum[i] % 3 == 0)
					{
						a = Random.Range(1, 11) * 2;
					}
					else if(m_randomNum[i] % 3 == 1)
					{
						a = Random.Range(1, 11) * 5;
					}
					else if(m_randomNum[i] % 3 == 2)
					{
						a = Random.Range(1, 11) * 10;
					}
				}
				else if(m_currentLevel == 2)
				{
					m_commonNum = 8;
					// Level 2 values are even numbers from 2 to 20, matching the option labels j *
					// 2 + 2; each b goes into the Day0 list.
					a = Random.Range(1, 11) * 2;
					b = Random.Range(1, 11) * 2;
					m_randomChoice0[i].Add(b);
				}

				m_randomChoice[i].Add(a);

			}
			
			// a清零
			a = 0;
			
			
			// a is reset and reused to add up the list just built.
			for(int j = 0; j < m_randomChoice[i].Count; j++)
			{
				a += m_randomChoice[i][j];
			}
			
			//控制0级的值
			if(m_currentLevel == 0 && ( a != 31 && a != 30 && a != 28))
			{
				// Level 0 rejects any question whose five values do not sum to 28, 30 or 31.
				// Decrementing i makes the loop rebuild the same slot with new lists until an
				// accepted sum comes up: 9, 8, 7, 4, 3 sums to 31 and is kept, while 1, 1, 1, 1, 1
				// sums to 5 and is redrawn.
				i--;
			}

		}
		
		
	}
    

    /// <summary>
    /// Builds the scene for m_currentTest only, which must stay below m_maxTest because the data
    /// arrays have seven entries. The data was generated once, so rebuilding a question shows the
    /// same values.
    /// </summary>
    protected override void BuildSectionUI()
    {
		//iOS
		ChangeiOSConfirmButton(false);
		
		// 设置背景
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		
		// 背景遮罩
		m_bgForMenu = Instantiate(m_bgForMenuPrefab);
		
		// 人物的位置
		p_player.transform.position = new Vector3(-5.2f, -3.6f, 0.0f);

		// 放置material
		// 左物体
		if(m_currentLevel == 0)
		{
			m_left = Instantiate(m_leftPrefab);
		}
		else if(m_currentLevel == 1)
		{
			m_left = Instantiate(m_left0Prefab);
		}
		else if(m_currentLevel == 2)
		{
			m_left = Instantiate(m_left1Prefab);
		}
		
		m_left.name = "Left";
		
		// Each Day label and its Blue copy get the same value. Day must have no more than five
		// children, because each list holds five values.
		for(int i = 0; i < m_left.transform.Find("Day").childCount; i++)
		{
			m_left.transform.Find("Day/" + i).GetComponent<TextMesh>().text = m_randomChoice[m_currentTest][i].ToString();
			m_left.transform.Find("Day/" + i + "/Blue").GetComponent<TextMesh>().text = m_randomChoice[m_currentTest][i].ToString();
			
			if(m_currentLevel == 2)
			{
				m_left.transform.Find("Day0/" + i).GetComponent<TextMesh>().text = m_randomChoice0[m_currentTest][i].ToString();
				m_left.transform.Find("Day0/" + i + "/Blue").GetComponent<TextMesh>().text = m_randomChoice0[m_currentTest][i].ToString();
			}
		}
		
		// 右物体
		if(m_currentLevel == 0)
		{
			// At level 0 the right prefab keeps the labels it already has in the prefab.
			m_right = Instantiate(m_rightPrefab);
		}
		else if(m_currentLevel == 1)
		{
			m_right = Instantiate(m_right0Prefab);
			
			// The step chosen here from m_randomNum matches the one InitGameVariables used for
			// this question. Option j shows (j + 1) * step and axis mark i shows i * step; with
			// step 2 the options read 2, 4, 6 and the marks read 0, 2, 4.
			if(m_randomNum[m_currentTest] % 3 == 0)
			{
				for(int i = 0; i < m_right.transform.Find("Choice").childCount; i++)
				{
					for(int j = 0; j < m_right.transform.Find("Choice/" + i).childCount; j++)
					{
						m_right.transform.Find("Choice/" + i + "/" + j + "/Text").GetComponent<TextMesh>().text = (j * 2 + 2).ToString();
					}
				}
				
				for(int i = 0; i < m_right.transform.Find("Table/Num").childCount; i++)
				{
					m_right.transform.Find("Table/Num/" + i).GetComponent<TextMesh>().text = (i * 2).ToString();
				}
			}
			else if(m_randomNum[m_currentTest] % 3 == 1)
			{
				for(int i = 0; i < m_right.transform.Find("Choice").childCount; i++)
				{
					for(int j = 0; j < m_right.transform.Find("Choice/" + i).childCount; j++)
					{
						m_right.transform.Find("Choice/" + i + "/" + j + "/Text").GetComponent<TextMesh>().text = (j * 5 + 5).ToString();
					}
				}
				
				for(int i = 0; i < m_right.transform.Find("Table/Num").childCount; i++)
				{
					m_right.transform.Find("Table/Num/" + i).GetComponent<TextMesh>().text = (i * 5).ToString();
				}
			}
			else if(m_randomNum[m_currentTest] % 3 == 2)
			{
				for(int i = 0; i < m_right.transform.Find("Choice").childCount; i++)
				{
					for(int j = 0; j < m_right.transform.Find("Choice/" + i).childCount; j++)
					{
						m_right.transform.Find("Choice/" + i + "/" + j + "/Text").GetComponent<TextMesh>().text = (j * 10 + 10).ToString();
					}
				}
				
				for(int i = 0; i < m_right.transform.Find("Table/Num").childCount; i++)
				{
					m_right.transform.Find("Table/Num/" + i).GetComponent<TextMesh>().text = (i * 10).ToString();
				}
			}
		}
		else if(m_currentLevel == 2)
		{
			// Level 2 options use step 2, and the axis labels stay as they are in the prefab.
			m_right = Instantiate(m_right1Prefab);
			
			for(int i = 0; i < m_right.transform.Find("Choice").childCount; i++)
			{
				for(int j = 0; j < m_right.transform.Find("Choice/" + i).childCount; j++)
				{
					m_right.transform.Find("Choice/" + i + "/" + j + "/Text").GetComponent<TextMesh>().text = (j * 2 + 2).ToString();
				}
			}
		}
		
		m_right.name = "Right";

		// 确认
		m_sure = Instantiate(m_surePrefab);
		
		m_sure.name = "Sure";
		
    }

    // Method that handles mouse events
    protected override void MouseActions(GameObject sender, string eventString)
    {
		// While a pick or the check is animating, every event is dropped before it reaches the
		// base class.
		if(m_duringAnimation == true)
		{
			// 当动画当中，不能点击其他按键
			return;
		}
		
		// m_controlRedo stays true from the start of the check until NewTest, so returning to
		// levels, info and gold are blocked during that time; other events still reach
		// base.MouseActions.
		if(m_controlRedo == true)
		{		
			// 动画时，不能点击其他任务按键
			if( sender == p_returnToLevels || sender == p_info || sender == p_gold)
			{
				return;
			}
		}
		
		base.MouseActions(sender, eventString);

        // 被阻塞时直接返回
        if (p_blocked)
		{
            return;
        }

        // Redo rebuilds the same question, and it is ignored once the check has started.
        if (sender == p_redo && eventString == "down" && m_controlRedo == false)
        {
            RedoCurrentTest();
        }
		
		    // Rows and options are found by index names, so an option's name parsed as an integer
		    // is its height. Highlighting options 0 through that number draws a bar up to the
		    // hovered value.
		    for(int i = 0; i < m_right.transform.Find("Choice").childCount; i++)
		    {
				for(int j = 0; j < m_right.transform.Find("Choice/" + i).childCount; j++)
				{
					if(sender == m_right.transform.Find("Choice/" + i + "/" + j).gameObject && eventString == "enter")
					{
						// 点击当前层级的其他对象重新开始
						if(m_clickObj != false)
						{
							// Clears the bar of the previous tablet selection first. m_clickObj is
							// only assigned in the tablet branches, so this does not run on
							// desktop.
							for(int k = 0; k <= int.Parse(m_right.transform.Find("Choice/" + m_mouseNum + "/" + m_mouseNum0).name); k++)
							{
								m_right.transform.Find("Choice/" + m_mouseNum + "/" + k + "/Enter").gameObject.SetActive(false);
							}
						}
						
						for(int k = 0; k <= int.Parse(m_right.transform.Find("Choice/" + i + "/" + j).name); k++)
						{
							m_right.transform.Find("Choice/" + i + "/" + k + "/Enter").gameObject.SetActive(true);
						}
						
						// iOS
						if(ResourceManager.Instance.isTablet == true)
						{
							// On tablets, entering or tapping an option only selects it; the
							// commit waits for the iOS confirm button.
							ChangeiOSConfirmButton(true);
							
							m_clickObj = sender;
							m_mouseNum = i;
							m_mouseNum0 = j;
						}
					}
					
					// On desktop the bar follows the pointer and is removed when the pointer
					// exits.
					if(sender == m_right.transform.Find("Choice/" + i + "/" + j).gameObject && eventString == "exit" && ResourceManager.Instance.isTablet == false)
					{
						for(int k = 0; k <= int.Parse(m_right.transform.Find("Choice/" + i + "/" + j).name); k++)
						{
							m_right.transform.Find("Choice/" + i + "/" + k + "/Enter").gameObject.SetActive(false);
						}
					}
					
					// A tablet tap does the same as enter: it moves the selection and the bar to
					// this option.
					if(ResourceManager.Instance.isTablet == true && sender == m_right.transform.Find("Choice/" + i + "/" + j).gameObject && eventString == "down")
					{
						// 点击当前层级的其他对象重新开始
						if(m_clickObj != false)
						{
							for(int k = 0; k <= int.Parse(m_right.transform.Find("Choice/" + m_mouseNum + "/" + m_mouseNum0).name); k++)
							{
								m_right.transform.Find("Choice/" + m_mouseNum + "/" + k + "/Enter").gameObject.SetActive(false);
							}
						}
						
						for(int k = 0; k <= int.Parse(m_right.transform.Find("Choice/" + i + "/" + j).name); k++)
						{
							m_right.transform.Find("Choice/" + i + "/" + k + "/Enter").gameObject.SetActive(true);
						}
						
						// iOS
						if(ResourceManager.Instance.isTablet == true)
						{
							ChangeiOSConfirmButton(true);
							
							m_clickObj = sender;
							m_mouseNum = i;
							m_mouseNum0 = j;
						}
					}
					
					
					// A pick is committed either by a desktop press on the option, or on a tablet
					// by the confirm button while this option is the stored selection. Because &&
					// binds tighter than ||, the two cases are tested separately.
					if(ResourceManager.Instance.isTablet == false && sender == m_right.transform.Find("Choice/" + i + "/" + j).gameObject && eventString == "down" || ResourceManager.Instance.isTablet == true && m_clickObj == m_right.transform.Find("Choice/" + i + "/" + j).gameObject && eventString == "down" && sender == p_iOSConfirmButton)
					{
						// 动画中，控制点击事件
						m_duringAnimation = true;
						
						// iOS
						if(ResourceManager.Instance.isTablet == true)
						{
							ChangeiOSConfirmButton(false);
							
							// sender is replaced with the selected option, so the Sure check
							// further down cannot match this event.
							sender = m_clickObj;
							m_clickObj = null;
						}
						
						
						// m_index counts committed rows and must reach m_commonNum before Sure
						// starts the check.
						m_index++;
						
						// 存储点击的数据
						m_clickNumList.Add(j);
						m_clickNum0List.Add(i);
						
						// 点击后不能操作其他的选择			
						for(int k = 0; k < m_right.transform.Find("Choice/" + i).childCount; k++)
						{
							// Turning off the collider and mouse handler of every option in the
							// row allows only one pick per row, which the row sort in MyAnimation
							// depends on.
							m_right.transform.Find("Choice/" + i + "/" + k).GetComponent<BoxCollider2D>().enabled = false;
							m_right.transform.Find("Choice/" + i + "/" + k).GetComponent<OnMouseAction>().enabled = false;
						}
						
						// Sleep clears m_duringAnimation after 0.05 s, and it leaves m_controlRedo
						// unchanged.
						StartCoroutine(Sleep());
					}
					
				}

		    }

		
		
		// The Sure object acts as the check button, with an Enter child as its highlight.
		if(sender == m_sure)
		{
			if(eventString == "enter" && ResourceManager.Instance.isTablet == false)
			{
				m_sure.transform.Find("Enter").gameObject.SetActive(true);
			}
			// On a tablet, releasing Sure before every row is picked only clears the highlight and
			// forgets the press, so a later release will not start the check.
			if(eventString == "exit" || (ResourceManager.Instance.isTablet == true && eventString == "up" && m_index < m_commonNum))
			{
				m_sure.transform.Find("Enter").gameObject.SetActive(false);
				
				// iOS
				if(ResourceManager.Instance.isTablet == true && sender == m_iosObj)
				{
					m_iosObj = null;
				}
			}
			
			// iOS
			if(ResourceManager.Instance.isTablet == true && eventString == "down")
			{
				m_sure.transform.Find("Enter").gameObject.SetActive(true);
				
				// The press is remembered so the matching up event can start the check.
				m_iosObj = sender;
			}
			
			// 确认是否重做
			if(ResourceManager.Instance.isTablet == false && eventString == "down" && m_index == m_commonNum || ResourceManager.Instance.isTablet == true && eventString == "up" && m_index == m_commonNum && m_iosObj != false)
			{
				// 控制动画开始
				m_duringAnimation = true;
				
				// 开启重做功能
				m_controlRedo = true;
				
				// iOS
				if(ResourceManager.Instance.isTablet == true)
				{
					// Clearing the stored press means any further up event needs a new down first.
					m_iosObj = null;
				}
				
				// Nothing in MyAnimation or Finish clears m_duringAnimation or m_controlRedo; in
				// this class only NewTest resets them.
				StartCoroutine(MyAnimation());
			}
		}
    }
	
	// 进入此方法说明该局游戏已经失败
	void RedoCurrentTest()
	{
		// NewTest does not read this flag. The question is rebuilt with the same data, because
		// m_currentTest is unchanged.
		m_currentTestIsCorrect = false;
		
		NewTest();
	}
	

    // Setup a new test. Do not re-initialize the test counter
    protected override void NewTest()
    {
		// 销毁遮罩
		Destroy(m_bgForMenu);
		
		// 销毁预制体
		Destroy(m_left);
		Destroy(m_right);
		Destroy(m_sure);
		
		
		// 清空玩家点击的测试
		m_clickNumList.Clear();
		// Both pick lists are emptied together, because MyAnimation pairs them by position.
		m_clickNum0List.Clear();
		
        // BuildSectionUI also hides the iOS confirm button before the new scene objects are
        // created.
        BuildSectionUI();
		
		// 动画结束
		m_duringAnimation = false;
		m_controlRedo = false;
		
		// 动画循环开始
		m_index = 0;
    }

    // 玩家答案错误时的处理
    void UpdatePlayerOnFailure()
    {	
		// 不改变玩家任何状态
		base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// 动画结束以后（玩家已经通过了当前小节）调用此方法
    /// </summary>
    void Finish()
    {
		// m_currentTest only advances on success. For example, after the third correct answer it
		// is 3, and the progress bar gets 3 / 7, about 0.43.
		if(m_currentTestIsCorrect == true)
		{
			m_currentTest++;

	        float fCompletePercentage = (float)m_currentTest / (float)m_maxTest;
			
			// Update the player
	        UpdatePlayerOnSuccess();
			
	        // Update the progress bar
	        UpdateStatusBarOnSuccess(fCompletePercentage);
		}
		else
		{
			// Update the player
			UpdatePlayerOnFailure();
			
			UpdateStatusBarOnFailure();
		}

    }
	
    // 玩家失败后会调用此方法
    IEnumerator WaitOnFailure()
    {
        // Waits one second before handing control to base.OnTestFinished.
        yield return new WaitForSeconds(1);

        // Give the player a new problem, end if the current one won't be
        // complete even if the player is right for the next question
        base.OnTestFinished();
    }
	
	/// <summary>
	/// Keeps input blocked for 0.05 s after each pick, then unblocks it.
	/// </summary>
	IEnumerator Sleep()
	{
        yield return new WaitForSeconds(0.05f);
		
		m_duringAnimation = false;

	}
	
	//判断左右两边数据的动画显示
	IEnumerator MyAnimation()
	{
		// 在动画中使用，m_num0代表左侧柱状图的数据，m_num1代表玩家点击的右侧的柱状图的数据
		int m_num0 = 0;
		// m_num0 and m_num1 keep their last values after the loop, so the success test afterwards
		// can tell whether the final comparison matched.
		int m_num1 = 0;
		
		// m_index0存储当前正在移动的第多少根左侧柱状图
		int m_index0 = 0;
		
		// 辅助转移数据的变量
		List<int> m_tempList = new List<int>();
		
		// 动画开始，隐藏确认按键
		m_sure.SetActive(false);
		
		
		// 如果玩家点击数据和当前层级的数据不对应，那么做调整
		for(int i = 0; i < m_clickNumList.Count; i++)
		{
			// The picks arrive in the order the rows were clicked, so they are copied out and
			// m_clickNumList is rebuilt in row order.
			m_tempList.Add(m_clickNumList[i]);
		}
		
		m_clickNumList.Clear();
		
		// Each pass appends the pick whose row name equals the current list length. For example,
		// rows [2, 0, 1] with options [4, 7, 1] give [7, 1] after the first pass and [7, 1, 4]
		// after the second. The loop needs the picked rows to be exactly 0 to n - 1, one each, in
		// order to end.
		while(m_clickNumList.Count != m_tempList.Count)
		{
			// 移动点击物体的顺序
			for(int i = 0; i < m_tempList.Count; i++)
			{
				if(m_right.transform.Find("Choice/" + m_clickNum0List[i].ToString() + "/" + m_tempList[i].ToString()).parent.name == m_clickNumList.Count.ToString())
				{
					m_clickNumList.Add(m_tempList[i]);
				}
			}
		}
		
		// m_tempList清空，便于下次使用
		m_tempList.Clear();
		
		
		// 显示玩家点击对应的数据
		for(int i = 0; i < m_right.transform.Find("Choice").childCount; i++)
		{
			// Reads one pick per Choice row, so m_clickNumList needs at least as many entries as
			// there are rows.
			m_right.transform.Find("Choice/" + i + "/" + m_clickNumList[i].ToString() + "/Text").gameObject.SetActive(true);
		}
		

		// 等0.5s，使儿童可以看到哪个是自己需要的数据
		yield return new WaitForSeconds(0.5f);

		// 大于3个数据的情况
		if(m_currentLevel < 2)
		{
			// Levels 0 and 1 walk the Day values in order and stop at the first mismatch, so
			// m_index0 ends on either the failing row or the last row.
			for(int i = 0; i < m_left.transform.Find("Day").childCount; i++)
			{
				
				// m_index0每次递增
				m_index0 = i;
				
				// 增加当前i个蓝色Day
				iTween.MoveTo(m_left.transform.Find("Day/" + i + "/Blue").gameObject, iTween.Hash("x", (m_left.transform.Find("Day/" + i + "/Blue").position.x + 1), "time", 0.5f, "EaseType", "linear"));
				// Each wait is slightly longer than its tween, so the next move starts only after
				// the previous one has ended.
				yield return new WaitForSeconds(0.5f + 0.01f);
				
				// 移动当前蓝色物体至右边
				iTween.MoveTo(m_left.transform.Find("Day/" + i + "/Blue").gameObject, iTween.Hash("x", m_right.transform.Find("Choice/" + i + "/" + m_clickNumList[i].ToString() + "/Text").position.x - 0.5f, "y", m_right.transform.Find("Choice/" + i + "/" + m_clickNumList[i].ToString() + "/Text").position.y, "time", 1f, "EaseType", "linear"));
				
				yield return new WaitForSeconds(1f + 0.01f);
				
				// The check compares the Blue text, which holds the question data, with the chosen
				// option's label, both parsed back from their TextMesh.
				m_num0 = int.Parse(m_left.transform.Find("Day/" + i + "/Blue").GetComponent<TextMesh>().text);
				m_num1 = int.Parse(m_right.transform.Find("Choice/" + i + "/" + m_clickNumList[i].ToString() + "/Text").GetComponent<TextMesh>().text);
				
				// 如果相等，则消失掉
				if(m_num0 == m_num1)
				{
					// A matching value slides onto the label and is destroyed. Only the Blue child
					// is removed, so the Day child count used in the success test stays the same.
					iTween.MoveTo(m_left.transform.Find("Day/" + i + "/Blue").gameObject, iTween.Hash("x", m_right.transform.Find("Choice/" + i + "/" + m_clickNumList[i].ToString() + "/Text").position.x, "time", 0.5f, "EaseType", "linear"));
					
					yield return new WaitForSeconds(0.5f + 0.01f);
					
					// 移动到对应的地方以后，在所有的物体中消失
					Destroy(m_left.transform.Find("Day/" + i + "/Blue").gameObject);
					
				}
				else // 如果不同，则退出循环
				{
					// Breaking leaves m_index0 on this row with m_num0 unequal to m_num1, which
					// sends control to the failure branch even when this is the last row.
					break;
				}
				
			}
			
			// 如果m_index0是最后一个，并且满足m_num0 = m_num1,说明正确，动画结束
			if(m_index0 == m_left.transform.Find("Day").childCount - 1 && m_num0 == m_num1)
			{
				// 右侧物体移动，暗示动画结束
				iTween.MoveTo(m_right, iTween.Hash("y", m_right.transform.position.y + 1, "time", 0.5f, "EaseType", "linear"));
				yield return new WaitForSeconds(0.5f);
				
				// 动画正确结束
				m_currentTestIsCorrect = true;
			
				// Finish advances the question counter and reports progress; nothing here rebuilds
				// the scene.
				Finish();
			}
			else // 如果没有满足条件，则显示玩家没有处理正确
			{
				// 左侧边移动，向下移动，显示红色，红色下落，右侧物体向上移动
				iTween.MoveTo(m_left.transform.Find("Day/" + m_index0 + "/Blue").gameObject, iTween.Hash("x", m_right.transform.Find("Choice/" + m_index0 + "/" + m_clickNumList[m_index0].ToString() + "/Text").position.x, "time", 0.5f, "EaseType", "linear"));
				// The wrong value nudges onto the label and back, turns red and falls to y = -5,
				// while the right grid rises by one unit.
				yield return new WaitForSeconds(0.5f);
				
				iTween.MoveTo(m_left.transform.Find("Day/" + m_index0 + "/Blue").gameObject, iTween.Hash("x", m_right.transform.Find("Choice/" + m_index0 + "/" + m_clickNumList[m_index0].ToString() + "/Text").position.x - 0.5f, "time", 0.5f, "EaseType", "linear"));
				yield return new WaitForSeconds(0.5f + 0.01f);
				
				m_left.transform.Find("Day/" + m_index0 + "/Blue").GetComponent<TextMesh>().color = Color.red;
				
				iTween.MoveTo(m_left.transform.Find("Day/" + m_index0 + "/Blue").gameObject, iTween.Hash("y", -5f, "time", 1, "EaseType", "linear"));
				iTween.MoveTo(m_right, iTween.Hash("y", m_right.transform.position.y + 1, "time", 0.5f, "EaseType", "linear"));
				
				yield return new WaitForSeconds(1);
				
				
				// 动画结束，没有进入动画，说明当前失败
				m_currentTestIsCorrect = false;
				// The beacons are placed after the fall: beaconMiddle at the red value's x plus
				// 0.25, and beaconLeft at a fixed x of -8.6.
				p_beaconMiddle.transform.position = new Vector3(m_left.transform.Find("Day/" + m_index0 + "/Blue").position.x + 0.25f, 0f, 0f);
				p_beaconLeft.transform.position = new Vector3(-8.6f, 0, 0f);
				
				Finish();
			}
		}
		else // 4组数据的比较
		{
			// Level 2 runs eight steps that alternate between the two left groups. Even i uses
			// Day/(i / 2) and odd i uses Day0/(i / 2), and both are compared with Choice row i;
			// for example, i = 5 checks Day0/2 against row 5.
			for(int i = 0; i < 8; i++)
			{
				// m_index0每次递增
				m_index0 = i;
			
				// 增加当前i个蓝色Day
				if(i % 2 == 0)
				{
					// Day values slide two units and Day0 values slide one unit before heading to
					// the right.
					iTween.MoveTo(m_left.transform.Find("Day/" + (i / 2) + "/Blue").gameObject, iTween.Hash("x", (m_left.transform.Find("Day/" + (i / 2) + "/Blue").position.x + 2), "time", 0.5f, "EaseType", "linear"));
				}
				else
				{
					iTween.MoveTo(m_left.transform.Find("Day0/" + (i / 2) + "/Blue").gameObject, iTween.Hash("x", (m_left.transform.Find("Day0/" + (i / 2) + "/Blue").position.x + 1), "time", 0.5f, "EaseType", "linear"));
				}
				
				yield return new WaitForSeconds(0.5f + 0.01f);
				
				// 移动当前蓝色物体至右边
				if(i % 2 == 0)
				{
					iTween.MoveTo(m_left.transform.Find("Day/" + (i / 2) + "/Blue").gameObject, iTween.Hash("x", m_right.transform.Find("Choice/" + i + "/" + m_clickNumList[i].ToString() + "/Text").position.x - 0.5f, "y", m_right.transform.Find("Choice/" + i + "/" + m_clickNumList[i].ToString() + "/Text").position.y, "time", 1f, "EaseType", "linear"));
				}
				else
				{
					iTween.MoveTo(m_left.transform.Find("Day0/" + (i / 2) + "/Blue").gameObject, iTween.Hash("x", m_right.transform.Find("Choice/" + i + "/" + m_clickNumList[i].ToString() + "/Text").position.x - 0.5f, "y", m_right.transform.Find("Choice/" + i + "/" + m_clickNumList[i].ToString() + "/Text").position.y, "time", 1f, "EaseType", "linear"));
				}
				
				yield return new WaitForSeconds(1f + 0.01f);
				
				if(i % 2 == 0)
				{
					m_num0 = int.Parse(m_left.transform.Find("Day/" + (i / 2) + "/Blue").GetComponent<TextMesh>().text);
				}
				else
				{
					m_num0 = int.Parse(m_left.transform.Find("Day0/" + (i / 2) + "/Blue").GetComponent<TextMesh>().text);
				}
				
				
				// The option label always comes from row i, which matches the row-sorted
				// m_clickNumList.
				m_num1 = int.Parse(m_right.transform.Find("Choice/" + i + "/" + m_clickNumList[i].ToString() + "/Text").GetComponent<TextMesh>().text);
				
				
				// 如果相等，则消失掉
				if(m_num0 == m_num1)
				{
					// 移动到对应的地方以后，在所有的物体中消失
				if(i % 2 == 0)
				{
					iTween.MoveTo(m_left.transform.Find("Day/" + (i / 2) + "/Blue").gameObject, iTween.Hash("x", m_right.transform.Find("Choice/" + i + "/" + m_clickNumList[i].ToString() + "/Text").position.x, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f + 0.01f);
					
					Destroy(m_left.transform.Find("Day/" + (i / 2) + "/Blue").gameObject);
				}
				else
				{
					iTween.MoveTo(m_left.transform.Find("Day0/" + (i / 2) + "/Blue").gameObject, iTween.Hash("x", m_right.transform.Find("Choice/" + i + "/" + m_clickNumList[i].ToString() + "/Text").position.x, "time", 0.5f, "EaseType", "linear"));
					yield return new WaitForSeconds(0.5f + 0.01f);
					
					Destroy(m_left.transform.Find("Day0/" + (i / 2) + "/Blue").gameObject);
				}
				
				}
				else // 如果不同，则退出循环
				{
					// As at the lower levels, breaking keeps m_index0 and the unequal pair for the
					// failure branch.
					break;
				}
				
			}
			
			// 如果m_index0是最后一个，并且满足m_num0 = m_num1,说明正确，动画结束
			if(m_index0 == m_left.transform.Find("Day").childCount + m_left.transform.Find("Day0").childCount - 1 && m_num0 == m_num1)
			{
				// 右侧物体移动，暗示动画结束
				iTween.MoveTo(m_right, iTween.Hash("y", m_right.transform.position.y + 1, "time", 0.5f, "EaseType", "linear"));
				// Success requires m_index0 to equal the Day and Day0 child counts added together
				// minus one. With the fixed eight steps, the two groups must hold eight children
				// together; with four each, the last index is 7.
				yield return new WaitForSeconds(0.5f);
				
				// 动画正确结束
				m_currentTestIsCorrect = true;
			
				Finish();
			}
			else // 如果没有满足条件，则显示玩家没有处理正确
			{
				// 左侧边移动，向下移动，显示红色，红色下落，右侧物体向上移动
				if(m_index0 % 2 == 0)
				{
					// The failure path repeats the lower-level sequence and picks Day or Day0 by
					// whether the failing step is even or odd.
					iTween.MoveTo(m_left.transform.Find("Day/" + (m_index0 / 2) + "/Blue").gameObject, iTween.Hash("x", m_right.transform.Find("Choice/" + m_index0 + "/" + m_clickNumList[m_index0].ToString() + "/Text").position.x, "time", 0.5f, "EaseType", "linear"));
				}
				else
				{
					iTween.MoveTo(m_left.transform.Find("Day0/" + (m_index0 / 2) + "/Blue").gameObject, iTween.Hash("x", m_right.transform.Find("Choice/" + m_index0 + "/" + m_clickNumList[m_index0].ToString() + "/Text").position.x, "time", 0.5f, "EaseType", "linear"));
				}
				
				yield return new WaitForSeconds(0.5f);
				
				if(m_index0 % 2 == 0)
				{
					iTween.MoveTo(m_left.transform.Find("Day/" + (m_index0 / 2) + "/Blue").gameObject, iTween.Hash("x", m_right.transform.Find("Choice/" + m_index0 + "/" + m_clickNumList[m_index0].ToString() + "/Text").position.x - 0.5f, "time", 0.5f, "EaseType", "linear"));
				}
				else
				{
					iTween.MoveTo(m_left.transform.Find("Day0/" + (m_index0 / 2) + "/Blue").gameObject, iTween.Hash("x", m_right.transform.Find("Choice/" + m_index0 + "/" + m_clickNumList[m_index0].ToString() + "/Text").position.x - 0.5f, "time", 0.5f, "EaseType", "linear"));
				}
				
				yield return new WaitForSeconds(0.5f + 0.01f);
				
				if(m_index0 % 2 == 0)
				{
					m_left.transform.Find("Day/" + (m_index0 / 2) + "/Blue").GetComponent<TextMesh>().color = Color.red;
					
					iTween.MoveTo(m_left.transform.Find("Day/" + (m_index0 / 2) + "/Blue").gameObject, iTween.Hash("y", -5f, "time", 1, "EaseType", "linear"));
				}
				else
				{
					m_left.transform.Find("Day0/" + (m_index0 / 2) + "/Blue").GetComponent<TextMesh>().color = Color.red;
					
					iTween.MoveTo(m_left.transform.Find("Day0/" + (m_index0 / 2) + "/Blue").gameObject, iTween.Hash("y", -5f, "time", 1, "EaseType", "linear"));
				}
				
				
				
				iTween.MoveTo(m_right, iTween.Hash("y", m_right.transform.position.y + 1, "time", 0.5f, "EaseType", "linear"));
				
				yield return new WaitForSeconds(1);
				
				
				// 动画结束，没有进入动画，说明当前失败
				m_currentTestIsCorrect = false;
				
				if(m_index0 % 2 == 0)
				{
					// The beacon follows whichever value fell, found by the same even/odd rule.
					p_beaconMiddle.transform.position = new Vector3(m_left.transform.Find("Day/" + (m_index0 / 2) + "/Blue").position.x + 0.25f, 0f, 0f);
				}
				else
				{
					p_beaconMiddle.transform.position = new Vector3(m_left.transform.Find("Day0/" + (m_index0 / 2) + "/Blue").position.x + 0.25f, 0f, 0f);
				}
				p_beaconLeft.transform.position = new Vector3(-8.6f, 0, 0f);
				
				
				// Both outcomes end in Finish, the only place this coroutine reports its result.
				Finish();
			}
			
		}
		

	}


}
