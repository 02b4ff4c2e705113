/*
 * Runs a graphing exercise. Each round shows six random values on the left and a grid of dots on
 * the right, with one column per value, and the player clicks one dot per column and then
 * confirms. The picks are joined by line segments and compared with the dots the values call for.
 * Start loads prefabs, sets fonts, rolls m_maxTest rounds of values and builds the scene.
 * MouseActions collects picks and the confirm press, then DrawBrokeLine (level 0) or TwiceSure
 * (level 1, two series confirmed in turn) draws lines, moves the numbers onto the correct dots and
 * calls Finish. NewTest rebuilds the scene from m_currentTest, which Finish advances only on
 * success, and m_duringAnimation and m_controlRedo block input while a coroutine runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BrokeLineManager : SectionManager {
	
	/// <summary>
	/// Level 0 instance of m_leftPrefab; it stays null on level 1, where m_left0 is built instead.
	/// </summary>
	GameObject m_left;//全部拆开
	
	GameObject m_right;//选择题
	
	GameObject m_sure;//确定按钮
	
	GameObject m_line;//连线
	
	GameObject m_bgForMenu;//模仿level的游戏界面
	
	GameObject m_description;//描述
	
	GameObject m_left0;//一部分全部拆开
	
	/// <summary>
	/// On tablets this holds the object that last received "down"; a later "up" counts as a click
	/// only while it is set, and "exit" from that same object clears it.
	/// </summary>
	GameObject m_iosObj;//解决ios触摸事件在脚本里冲入
	
	Sprite m_BGPrefab;
	
	GameObject m_leftPrefab;
	GameObject m_rightPrefab;
	GameObject m_surePrefab;
	GameObject m_linePrefab;
	GameObject m_bgForMenuPrefab;
	GameObject m_descriptionPrefab;
	GameObject m_left0Prefab;
	
	/// <summary>
	/// Dots the player picked for the first series (the only series on level 0). DrawBrokeLine and
	/// TwiceSure reorder this list by column before use.
	/// </summary>
	List<GameObject> m_pointList = new List<GameObject>();
	/// <summary>
	/// Correct dots for the first series, built in column order by BuildSectionUI from
	/// m_randomChoice.
	/// </summary>
	List<GameObject> m_point0List = new List<GameObject>();
	
	/// <summary>
	/// Correct dots for the second series on level 1, taken from m_randomChoice0.
	/// </summary>
	List<GameObject> m_point1List = new List<GameObject>();
	/// <summary>
	/// Dots the player picked for the second series, filled only while m_sureIndex is 1.
	/// </summary>
	List<GameObject> m_point2List = new List<GameObject>();
	
	/// <summary>
	/// Segments drawn through the player's first-series picks; the failure flash recolours them.
	/// </summary>
	List<GameObject> m_line0List = new List<GameObject>();
	/// <summary>
	/// Blue segments drawn through the player's second-series picks on level 1.
	/// </summary>
	List<GameObject> m_line1List = new List<GameObject>();

	/// <summary>
	/// Number of rounds. It sizes both value arrays and is the denominator of the progress fraction
	/// in Finish.
	/// </summary>
	int m_maxTest = 7;
	/// <summary>
	/// Index of the round whose values BuildSectionUI displays; only a correct Finish increments
	/// it.
	/// </summary>
	int m_currentTest = 0;
	
	/// <summary>
	/// Verdict read by Finish; the coroutines set it just before calling Finish, and
	/// RedoCurrentTest resets it.
	/// </summary>
	bool m_currentTestIsCorrect = false;
	
	bool m_duringAnimation = false;//防止重复执行的阀值
	
	int m_currentLevel;//难度
	
	bool m_controlRedo = false;//控制redo没有播完前，不能按任何按钮

	List<int>[] m_randomChoice;//随机选中的
	List<int>[] m_randomChoice0;//随机选中的
	
	/// <summary>
	/// Counts picks in the current pass. Each pick disables its whole column, so 6 means one dot in
	/// each of six columns, and only then does the confirm press go through; TwiceSure resets it
	/// for the second pass.
	/// </summary>
	int m_index = 0;//防止钩和点不对应
	
	/// <summary>
	/// Level 1 phase: 0 while picking the first series, 1 after the first confirm (picks go to
	/// m_point2List and hover colours differ), 2 once the second confirm starts the check.
	/// </summary>
	int m_sureIndex = 0;

	/// <summary>
	/// The order matters: LoadFont edits prefabs that LoadAssetBundle must load first, and
	/// BuildSectionUI reads m_randomChoice, which InitGameVariables fills.
	/// </summary>
	void Start () {
		BuildCommonUI();
		
		LoadAssetBundle();
		
		LoadFont();
		
		InitGameVariables();
		
		m_currentTest = 0;
		
		BuildSectionUI();
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Loads the background sprite and all prefabs by name from p_assetBundle into fields that
	/// LoadFont, BuildSectionUI and the coroutines use.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section3");
		
		m_leftPrefab = p_assetBundle.LoadAsset<GameObject>("BrokeLineManager_Left");
		
		m_rightPrefab = p_assetBundle.LoadAsset<GameObject>("BrokeLineManager_Right");
		
		m_surePrefab = p_assetBundle.LoadAsset<GameObject>("BrokeLineManager_Sure");
		
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("BrokeLineManager_Line");
		
		m_bgForMenuPrefab = p_assetBundle.LoadAsset<GameObject>("BrokeLineManager_bgForMenu");
		
		m_descriptionPrefab = p_assetBundle.LoadAsset<GameObject>("BrokeLineManager_Description");

		m_left0Prefab = p_assetBundle.LoadAsset<GameObject>("BrokeLineManager_Left0");
	}
	
	/// <summary>
	/// Gives every TextMesh in the loaded prefabs the default Chinese font and also assigns the
	/// font's material to its MeshRenderer, because a TextMesh draws with its renderer's material.
	/// Since the prefabs are edited, each later Instantiate inherits the font.
	/// </summary>
	protected void LoadFont()
	{
		Font f = ResourceManager.Instance.defaultChineseFont;
		
		m_leftPrefab.transform.Find("Text").GetComponent<TextMesh>().font = f;
		m_leftPrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = f.material;
		
		m_leftPrefab.transform.Find("Num").GetComponent<TextMesh>().font = f;
		m_leftPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = f.material;
		
		// Each numbered child under Text and Num gets the font too; a Num child also has a "Blue"
		// child, which the coroutines later move onto the grid.
		for (int i = 0; i < m_leftPrefab.transform.Find("Text").childCount; i++)
		{
			m_leftPrefab.transform.Find("Text/" + i.ToString()).GetComponent<TextMesh>().font = f;
			m_leftPrefab.transform.Find("Text/" + i.ToString()).GetComponent<MeshRenderer>().material = f.material;
		}
		
		for (int i = 0; i < m_leftPrefab.transform.Find("Num").childCount; i++)
		{
			m_leftPrefab.transform.Find("Num/" + i.ToString()).GetComponent<TextMesh>().font = f;
			m_leftPrefab.transform.Find("Num/" + i.ToString()).GetComponent<MeshRenderer>().material = f.material;
			
			m_leftPrefab.transform.Find("Num/" + i.ToString() + "/Blue").GetComponent<TextMesh>().font = f;
			m_leftPrefab.transform.Find("Num/" + i.ToString() + "/Blue").GetComponent<MeshRenderer>().material = f.material;
		}
		
		// The right-hand prefab's arrow labels, grade labels and Num axis labels are set the same
		// way.
		m_rightPrefab.transform.Find("Arrow/0/Text").GetComponent<TextMesh>().font = f;
		m_rightPrefab.transform.Find("Arrow/0/Text").GetComponent<MeshRenderer>().material = f.material;
		
		m_rightPrefab.transform.Find("Arrow/1/Text").GetComponent<TextMesh>().font = f;
		m_rightPrefab.transform.Find("Arrow/1/Text").GetComponent<MeshRenderer>().material = f.material;
		
		for (int i = 0; i < m_rightPrefab.transform.Find("Grade").childCount; i++)
		{
			m_rightPrefab.transform.Find("Grade/" + i.ToString()).GetComponent<TextMesh>().font = f;
			m_rightPrefab.transform.Find("Grade/" + i.ToString()).GetComponent<MeshRenderer>().material = f.material;
		}
		
		for (int i = 0; i < m_rightPrefab.transform.Find("Num").childCount; i++)
		{
			m_rightPrefab.transform.Find("Num/" + i.ToString()).GetComponent<TextMesh>().font = f;
			m_rightPrefab.transform.Find("Num/" + i.ToString()).GetComponent<MeshRenderer>().material = f.material;
		}
		
		m_surePrefab.transform.Find("Text").GetComponent<TextMesh>().font = f;
		m_surePrefab.transform.Find("Text").GetComponent<MeshRenderer>().material = f.material;
		
		m_descriptionPrefab.transform.Find("0/Girl").GetComponent<TextMesh>().font = f;
		m_descriptionPrefab.transform.Find("0/Girl").GetComponent<MeshRenderer>().material = f.material;
		
		m_descriptionPrefab.transform.Find("1/Boy").GetComponent<TextMesh>().font = f;
		m_descriptionPrefab.transform.Find("1/Boy").GetComponent<MeshRenderer>().material = f.material;
		
		m_left0Prefab.transform.Find("Desc").GetComponent<TextMesh>().font = f;
		m_left0Prefab.transform.Find("Desc").GetComponent<MeshRenderer>().material = f.material;
		
		m_left0Prefab.transform.Find("Num").GetComponent<TextMesh>().font = f;
		m_left0Prefab.transform.Find("Num").GetComponent<MeshRenderer>().material = f.material;
		
		m_left0Prefab.transform.Find("Num0").GetComponent<TextMesh>().font = f;
		m_left0Prefab.transform.Find("Num0").GetComponent<MeshRenderer>().material = f.material;
		
		for (int i = 0; i < m_left0Prefab.transform.Find("Text").childCount; i++)
		{
			m_left0Prefab.transform.Find("Text/" + i.ToString()).GetComponent<TextMesh>().font = f;
			m_left0Prefab.transform.Find("Text/" + i.ToString()).GetComponent<MeshRenderer>().material = f.material;
		}
		
		// The level 1 layout has two numbered value rows, Num and Num0, each child with its own
		// Blue copy.
		for (int i = 0; i < m_leftPrefab.transform.Find("Num").childCount; i++)
		{
			m_left0Prefab.transform.Find("Num/" + i.ToString()).GetComponent<TextMesh>().font = f;
			m_left0Prefab.transform.Find("Num/" + i.ToString()).GetComponent<MeshRenderer>().material = f.material;
			
			m_left0Prefab.transform.Find("Num/" + i.ToString() + "/Blue").GetComponent<TextMesh>().font = f;
			m_left0Prefab.transform.Find("Num/" + i.ToString() + "/Blue").GetComponent<MeshRenderer>().material = f.material;
			
			m_left0Prefab.transform.Find("Num0/" + i.ToString()).GetComponent<TextMesh>().font = f;
			m_left0Prefab.transform.Find("Num0/" + i.ToString()).GetComponent<MeshRenderer>().material = f.material;
			
			m_left0Prefab.transform.Find("Num0/" + i.ToString() + "/Blue").GetComponent<TextMesh>().font = f;
			m_left0Prefab.transform.Find("Num0/" + i.ToString() + "/Blue").GetComponent<MeshRenderer>().material = f.material;
		}
	}
	
	/// <summary>
	/// Rolls six values for each of m_maxTest rounds. On level 0, Random.Range(1, 11) excludes 11,
	/// so each value is a multiple of ten from 10 to 100 (a roll of 7 gives 70). On level 1, two
	/// independent series of 1 to 10 go into m_randomChoice and m_randomChoice0. On any other level
	/// m_random stays 0, so every entry is 0 and m_randomChoice0 stays empty.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_randomChoice = new List<int>[m_maxTest];
		
		m_randomChoice0 = new List<int>[m_maxTest];
		
		int m_random = 0;
		
		int m_random0 = 0;
		
		for (int i = 0; i < m_maxTest; i++)
		{
			m_randomChoice[i] = new List<int>();
			
			m_randomChoice0[i] = new List<int>();
			
			for (int j = 0; j < 6; j++)
			{
				if (m_currentLevel == 0)
				{
					m_random = Random.Range(1, 11) * 10;
				}
				else if (m_currentLevel == 1)
				{
					m_random = Random.Range(1, 11);
					
					m_random0 = Random.Range(1, 11);
					
					m_randomChoice0[i].Add(m_random0);
				}
				
				m_randomChoice[i].Add(m_random);
			}
		}
	}
	
	/// <summary>
	/// Builds the scene for round m_currentTest and records the correct target dots, so it must run
	/// after InitGameVariables. NewTest calls it again for each redo or new round.
	/// </summary>
	protected override void BuildSectionUI()
	{
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		
		m_bgForMenu = Instantiate(m_bgForMenuPrefab);
		
		// Moves the shared player object to a fixed spot for this section.
		p_player.transform.position = new Vector3(-5.65f, -3.55f, 0f);
		
		m_right = Instantiate(m_rightPrefab);
		
		m_right.name = "Right";
		
		// Level 1 values run from 1 to 10, so the right-hand axis labels Num/0 to Num/10 are
		// overwritten with 0 to 10.
		if (m_currentLevel == 1)
		{
			for (int i = 0; i < 11; i++)
			{
				m_right.transform.Find("Num/" + i.ToString()).GetComponent<TextMesh>().text = i.ToString();
			}
		}
		
		if (m_currentLevel == 0)
		{
			m_left = Instantiate(m_leftPrefab);
			
			m_left.name = "Left";
			
			for (int i = 0; i < m_left.transform.Find("Num").childCount; i++)
			{
				m_left.transform.Find("Num/" + i.ToString()).GetComponent<TextMesh>().text = 
					m_randomChoice[m_currentTest][i].ToString();
				
				m_left.transform.Find("Num/" + i.ToString() + "/Blue").GetComponent<TextMesh>().text = 
					m_randomChoice[m_currentTest][i].ToString();
				
				// The correct dot in column i is the child whose name is the value divided by ten;
				// for example, a value of 70 targets Choice/i/7.
				m_point0List.Add(m_right.transform.Find("Choice/" + i.ToString() + "/" + 
					(m_randomChoice[m_currentTest][i] / 10).ToString()).gameObject);
			}
		}
		else if (m_currentLevel == 1)
		{
			m_left0 = Instantiate(m_left0Prefab);
			
			m_left0.name = "Left";
			
			for (int i = 0; i < m_left0.transform.Find("Num").childCount; i++)
			{
				m_left0.transform.Find("Num/" + i.ToString()).GetComponent<TextMesh>().text = 
					m_randomChoice[m_currentTest][i].ToString();
				
				m_left0.transform.Find("Num/" + i.ToString() + "/Blue").GetComponent<TextMesh>().text = 
					m_randomChoice[m_currentTest][i].ToString();
				
				m_left0.transform.Find("Num0/" + i.ToString()).GetComponent<TextMesh>().text = 
					m_randomChoice0[m_currentTest][i].ToString();
				
				m_left0.transform.Find("Num0/" + i.ToString() + "/Blue").GetComponent<TextMesh>().text = 
					m_randomChoice0[m_currentTest][i].ToString();	
				
				// On level 1 the values are used directly as child names, so a value of 4 in
				// column 2 targets Choice/2/4 for the first series. Num0 gives the second-series
				// target in the same column.
				m_point0List.Add(m_right.transform.Find("Choice/" + i.ToString() + "/" + 
					m_randomChoice[m_currentTest][i].ToString()).gameObject);
				
				m_point1List.Add(m_right.transform.Find("Choice/" + i.ToString() + "/" + 
					m_randomChoice0[m_currentTest][i].ToString()).gameObject);
			}
		}
		
		m_sure = Instantiate(m_surePrefab);
		
		m_sure.name = "Sure";
		
		// The collider and OnMouseAction let the confirm button report enter, exit, down and up
		// events to MouseActions.
		m_sure.AddComponent<BoxCollider2D>();
		
		m_sure.AddComponent<OnMouseAction>();
		
		//只有大难度才有的描述
		if (m_currentLevel == 1)
		{
			m_description = Instantiate(m_descriptionPrefab);
			
			m_description.name = "Description";
			
			m_description.transform.SetParent(m_right.transform);
		}
	}
	
	/// <summary>
	/// Central input handler for every object that carries OnMouseAction. While m_duringAnimation
	/// is set all input is dropped; while m_controlRedo is set the return, info and gold buttons
	/// are ignored and redo is refused.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		
		if (m_duringAnimation) return;
		
		if (m_controlRedo)
		{
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold) return;
		}
		
		base.MouseActions(sender, eventString);
		
		// Input stops here if the base handler blocked it.
		if (p_blocked) return;
		
		if (sender == p_redo && eventString == "down" && !m_controlRedo)
		{
			RedoCurrentTest();
		}
		
		// Scans every dot Choice/i/j to find the sender. Column i matches value index i, and j is
		// the dot's value row.
		for (int i = 0; i < m_right.transform.Find("Choice").childCount; i++)
		{
			for (int j = 0; j < m_right.transform.Find("Choice/" + i.ToString()).childCount; j++)
			{
				// Mouse hover (non-tablet only) shows the dot. On level 1's second pass, a dot
				// that is already visible, such as a first-series pick, is tinted blue instead.
				if (sender == m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).gameObject && eventString == "enter" && !ResourceManager.Instance.isTablet)
				{
					if (m_currentLevel == 0)
					{
						m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).GetComponent<SpriteRenderer>().enabled = true;
					}
					else if (m_currentLevel == 1)
					{
						if (m_sureIndex == 0)
						{
							m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).GetComponent<SpriteRenderer>().enabled = true;
						}
						else if (m_sureIndex == 1)
						{
							if (m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).GetComponent<SpriteRenderer>().enabled)
							{
								m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).GetComponent<SpriteRenderer>().color = Color.blue;
							}
							else
							{
								m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).GetComponent<SpriteRenderer>().enabled = true;
							}
						}
					}
				}
				
				// On exit during the second pass, a dot that is visible with its Point child
				// hidden was picked earlier and gets its tan colour back; any other dot is hidden
				// again.
				if (sender == m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).gameObject && eventString == "exit")
				{
					if (m_currentLevel == 0)
					{
						m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).GetComponent<SpriteRenderer>().enabled = false;
					}
					else if (m_currentLevel == 1)
					{
						if (m_sureIndex == 0)
						{
							m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).GetComponent<SpriteRenderer>().enabled = false;
						}
						else if (m_sureIndex == 1)
						{
							if (m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).GetComponent<SpriteRenderer>().enabled && 
								!m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString() + "/Point").gameObject.activeSelf)
							{
								m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).GetComponent<SpriteRenderer>().color = new Color32(224, 197, 147, 255);
							}
							else
							{
								m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).GetComponent<SpriteRenderer>().enabled = false;
							}
							
						}
					}
					
					//针对ios，防止up两次数据，强制约束滑动过程的feedback
					if (ResourceManager.Instance.isTablet && m_iosObj == sender)
					{
						m_iosObj = null;
					}
				}
				
				// On tablets there is no hover, so "down" gives the same highlight and remembers
				// the sender in m_iosObj; the pick itself only happens on the matching "up".
				if (ResourceManager.Instance.isTablet && sender == m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).gameObject && eventString == "down")
				{
					if (m_currentLevel == 0)
					{
						m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).GetComponent<SpriteRenderer>().enabled = true;
					}
					else if (m_currentLevel == 1)
					{
						if (m_sureIndex == 0)
						{
							m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).GetComponent<SpriteRenderer>().enabled = true;
						}
						else if (m_sureIndex == 1)
						{
							if (m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).GetComponent<SpriteRenderer>().enabled)
							{
								m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).GetComponent<SpriteRenderer>().color = Color.blue;
							}
							else
							{
								m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).GetComponent<SpriteRenderer>().enabled = true;
							}
						}
					}
					
					m_iosObj = sender;
				}
				
				//点击选择题
				if ((!ResourceManager.Instance.isTablet && sender == m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).gameObject 
					&& eventString == "down") || (ResourceManager.Instance.isTablet && sender == m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).gameObject && eventString == "up" && m_iosObj))
				{
					m_duringAnimation = true;
					
					if (ResourceManager.Instance.isTablet)
					{
						m_iosObj = null;
					}
					
					m_index ++;
					
					if (m_currentLevel == 0)
					{
						m_pointList.Add(sender);
					}
					else if (m_currentLevel == 1)
					{
						if (m_sureIndex == 0)
						{
							m_pointList.Add(sender);
						}
						else if (m_sureIndex == 1)
						{
							m_point2List.Add(sender);
						}
					}

					// Hiding the Point child marks the dot as picked, which the exit handling
					// above checks.
					m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString() + "/Point").gameObject.SetActive(false);
					
					// Every dot in this column loses its collider and event script, so each column
					// takes one pick per pass; TwiceSure turns them back on for the second pass.
					for (int n = 0; n < m_right.transform.Find("Choice/" + i.ToString()).childCount; n++)
					{
						m_right.transform.Find("Choice/" + i.ToString() + "/" + n.ToString()).GetComponent<CircleCollider2D>().enabled = false;
						
						m_right.transform.Find("Choice/" + i.ToString() + "/" + n.ToString()).GetComponent<OnMouseAction>().enabled = false;
					}
					
					StartCoroutine(Sleep());
				}
			}
		}
		
		if (sender == m_sure)
		{
			if (eventString == "enter" && !ResourceManager.Instance.isTablet)
			{
				m_sure.transform.Find("Enter").gameObject.SetActive(true);
			}
			
			// On tablets, lifting off the button before all six picks are made only clears the
			// highlight and m_iosObj.
			if (eventString == "exit" || (ResourceManager.Instance.isTablet && eventString == "up" && m_index < 6))
			{
				m_sure.transform.Find("Enter").gameObject.SetActive(false);
				
				if (ResourceManager.Instance.isTablet && sender == m_iosObj)
				{
					m_iosObj = null;
				}
			}
			
			if (ResourceManager.Instance.isTablet && eventString == "down")
			{
				m_sure.transform.Find("Enter").gameObject.SetActive(true);
				
				m_iosObj = sender;
			}
			
			//按下sure
			if ((!ResourceManager.Instance.isTablet && eventString == "down" && m_index == 6) || 
				(ResourceManager.Instance.isTablet && eventString == "up" && m_index == 6 && m_iosObj))
			{
				m_duringAnimation = true;
				
				m_controlRedo = true;
				
				if (ResourceManager.Instance.isTablet)
				{
					m_iosObj = null;
				}
				
				//不同难度有不同的效果
				if (m_currentLevel == 0)
				{
					m_sure.SetActive(false);
					
					StartCoroutine(DrawBrokeLine());
				}
				else if (m_currentLevel == 1)
				{
					// Level 1 counts confirms: the first makes TwiceSure draw the first series and
					// reopen the grid, and the second starts the full check.
					m_sureIndex ++;
					
					StartCoroutine(TwiceSure());
				}
			}
		}
	}
	
	/// <summary>
	/// 再来一次
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		
		NewTest();
	}
	
	/// <summary>
	/// Destroys the scene roots and rebuilds them. Lines, the description and the moved Blue
	/// numbers were parented to m_right, so they go with it. The lists and counters are cleared so
	/// the new round starts with no picks and m_sureIndex at 0.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_right);
				
		Destroy(m_left);

		Destroy(m_sure);
		
		Destroy(m_bgForMenu);
		
		Destroy(m_left0);
		
		m_line0List.Clear();
		m_point0List.Clear();
		
		m_pointList.Clear();
		
		m_line1List.Clear();
		
		m_point1List.Clear();
		m_point2List.Clear();
				
		BuildSectionUI();
				
		m_duringAnimation = false;
				
		m_controlRedo = false;

		m_index = 0;
		
		m_sureIndex = 0;
	}
	
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// On success it advances the round and reports progress m_currentTest / m_maxTest; the third
	/// correct round of 7 reports 3/7 ≈ 0.43. On failure m_currentTest stays put, so the rebuilt
	/// scene repeats the same values.
	/// </summary>
	private void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			
			float percentage = ((float)m_currentTest) / ((float)m_maxTest);

			base.UpdatePlayerOnSuccess();
			
			base.UpdateStatusBarOnSuccess(percentage);
		}
		else
		{
			UpdatePlayerOnFailure();

			base.UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// failure动画
	/// </summary>
	/// <returns>The on failure.</returns>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1);
		
		base.OnTestFinished();
	}
	
	/// <summary>
	/// 只对大难度起作用
	/// </summary>
	/// <returns>The sure.</returns>
	IEnumerator TwiceSure()
	{
		float m_distance = 0;
		
		// Width of the line sprite at scale 1, used to stretch each segment to the gap between two
		// dots.
		float m_lineLength = m_linePrefab.GetComponent<Renderer>().bounds.size.x;
		
		float m_x = 0f;
		
		float m_y = 0f;
		
		float m_angle = 0f;
	
		bool m_flag = true;
		
		bool m_flag0 = true;

		List<GameObject> m_sortList = new List<GameObject>();
		
		List<GameObject> m_sortList0 = new List<GameObject>();

		if (m_sureIndex == 1)
		{
			m_sure.transform.Find("Enter").gameObject.SetActive(false);
			
			// Sorting order 13 keeps picked dots above the segments drawn next.
			for (int i = 0; i < m_pointList.Count; i++)
			{
				m_pointList[i].GetComponent<SpriteRenderer>().sortingOrder = 13;
				
				m_sortList.Add(m_pointList[i]);
			}
			
			for (int i = 0; i < m_point0List.Count; i++)
			{
				m_sortList0.Add(m_point0List[i]);
			}
			
			m_pointList.Clear();

			// Rebuilds the list in column order: each scan appends the pick whose parent column
			// name equals the current count (0, then 1, and so on). If picks came from columns 3,
			// 0, 5, 1, 4, 2, the result is columns 0 to 5. The loop only ends if the columns are
			// named 0 to Count−1 with one pick each, which the one-pick-per-column rule and the
			// m_index check provide.
			while (m_pointList.Count != m_sortList.Count)
			{
				for (int i = 0; i < m_sortList.Count; i++)
				{
					if (m_sortList[i].transform.parent.name == m_pointList.Count.ToString())
					{
						m_pointList.Add(m_sortList[i]);
					}
				}
			}
			
			m_sortList.Clear();
			
			m_point0List.Clear();
			
			// m_point0List was already built in column order, so this pass returns it unchanged.
			while (m_point0List.Count != m_sortList0.Count)
			{
				for (int i = 0; i < m_sortList0.Count; i++)
				{
					if (m_sortList0[i].transform.parent.name == m_point0List.Count.ToString())
					{
						m_point0List.Add(m_sortList0[i]);
					}
				}
			}
			
			m_sortList0.Clear();
			
			// Draws one segment between each pair of neighbouring picks, so six dots give five
			// segments. The segment is placed at dot i, turned by atan(dy/dx) in degrees and
			// stretched along x to distance / width. For example, dots at (0,0) and (1,1) with a
			// width of 0.5 give 45° and a scale of about 2.83. Atan returns −90° to 90°, which
			// points the segment at dot i+1 when dx is positive.
			for ( int i = 0; i < m_pointList.Count - 1; i++)
			{
				m_x = m_pointList[i + 1].transform.position.x - m_pointList[i].transform.position.x;
				
				m_y = m_pointList[i + 1].transform.position.y - m_pointList[i].transform.position.y;
				
				m_angle = Mathf.Atan(m_y / m_x) * Mathf.Rad2Deg; 
				
				m_distance = Vector3.Distance(m_pointList[i].transform.position, m_pointList[i + 1].transform.position);
				
				m_line = Instantiate(m_linePrefab);
				
				m_line.name = "Line" + i.ToString();
				
				m_line.transform.position = m_pointList[i].transform.position; 
						
				m_line.transform.eulerAngles = new Vector3(0, 0, m_angle);
						
				m_line.transform.localScale = new Vector3((m_distance) / (m_lineLength), 1, 1);
						
				m_line.transform.SetParent(m_right.transform);
				
				m_line0List.Add(m_line);
			}
			
			// After a short pause, every dot becomes clickable again for the second series.
			// Unpicked dots are pre-coloured blue while their renderers stay off, so hover and
			// pick show them in the second-series colour.
			yield return new WaitForSeconds(0.5f);
			
			for (int i = 0; i < m_right.transform.Find("Choice").childCount; i++)
			{
				for (int j = 0; j < m_right.transform.Find("Choice/" + i.ToString()).childCount; j++)
				{
					m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).GetComponent<CircleCollider2D>().enabled = true;
					
					m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).GetComponent<OnMouseAction>().enabled = true;
					
					if (!m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).GetComponent<SpriteRenderer>().enabled)
					{
						m_right.transform.Find("Choice/" + i.ToString() + "/" + j.ToString()).GetComponent<SpriteRenderer>().color = Color.blue;
					}
				}
			}
			
			m_duringAnimation = false;
				
			m_controlRedo = false;
			
			m_sortList.Clear();
			
			m_sortList0.Clear();

			// Resetting the count means the second confirm again needs six new picks.
			m_index = 0;
		}
		else if (m_sureIndex == 2)
		{
			// Second confirm: the button is removed and the picks are read for the verdict.
			m_sure.SetActive(false);
			
			for (int i = 0; i < m_point2List.Count; i++)
			{
				m_point2List[i].GetComponent<SpriteRenderer>().sortingOrder = 13;
				
				m_sortList.Add(m_point2List[i]);
			}
			
			for (int i = 0; i < m_point1List.Count; i++)
			{
				m_sortList0.Add(m_point1List[i]);
			}
			
			m_point2List.Clear();

			while (m_point2List.Count != m_sortList.Count)
			{
				for (int i = 0; i < m_sortList.Count; i++)
				{
					if (m_sortList[i].transform.parent.name == m_point2List.Count.ToString())
					{
						m_point2List.Add(m_sortList[i]);
					}
				}
			}
			
			m_sortList.Clear();
			
			m_point1List.Clear();
			
			while (m_point1List.Count != m_sortList0.Count)
			{
				for (int i = 0; i < m_sortList0.Count; i++)
				{
					if (m_sortList0[i].transform.parent.name == m_point1List.Count.ToString())
					{
						m_point1List.Add(m_sortList0[i]);
					}
				}
			}
			
			m_sortList0.Clear();
			
			// Second-series segments are coloured blue and kept in m_line1List for the failure
			// flash.
			for ( int i = 0; i < m_point2List.Count - 1; i++)
			{
				m_x = m_point2List[i + 1].transform.position.x - m_point2List[i].transform.position.x;
				
				m_y = m_point2List[i + 1].transform.position.y - m_point2List[i].transform.position.y;
				
				m_angle = Mathf.Atan(m_y / m_x) * Mathf.Rad2Deg; 
				
				m_distance = Vector3.Distance(m_point2List[i].transform.position, m_point2List[i + 1].transform.position);
				
				m_line = Instantiate(m_linePrefab);
				
				m_line.name = "Line" + i.ToString();
				
				m_line.GetComponent<SpriteRenderer>().color = Color.blue;
				
				m_line.transform.position = m_point2List[i].transform.position; 
						
				m_line.transform.eulerAngles = new Vector3(0, 0, m_angle);
						
				m_line.transform.localScale = new Vector3((m_distance) / (m_lineLength), 1, 1);
						
				m_line.transform.SetParent(m_right.transform);
				
				m_line1List.Add(m_line);
			}
			
			yield return new WaitForSeconds(0.5f);
			
			// Each first-series Blue number moves over one second to just above-left of its
			// correct dot (position minus (0.2, −0.2, 0)) and shrinks to 0.8.
			for (int i = 0; i < m_point0List.Count; i++)
			{
				m_left0.transform.Find("Num/" + i.ToString() + "/Blue").GetComponent<TextMesh>().color = Color.black;
				
				iTween.MoveTo(m_left0.transform.Find("Num/" + i.ToString() + "/Blue").gameObject,
					iTween.Hash("position", m_point0List[i].transform.position - new Vector3(0.2f, -0.2f, 0), "time", 1f, "EaseType", "linear"));
				
				iTween.ScaleTo(m_left0.transform.Find("Num/" + i.ToString() + "/Blue").gameObject,
					iTween.Hash("x", 0.8f, "y", 0.8f, "time", 1f, "EaseType", "linear"));
			}
			
			yield return new WaitForSeconds(1);
			
			// Once the move finishes, the correct dots are shown in tan, and the numbers are
			// reparented to m_right so they travel with it and are destroyed by NewTest.
			for (int i = 0; i < m_point0List.Count; i++)
			{
				m_point0List[i].GetComponent<SpriteRenderer>().enabled = true;
				
				m_point0List[i].GetComponent<SpriteRenderer>().color = new Color32(224, 197, 147, 255);
				
				m_left0.transform.Find("Num/" + i.ToString() + "/Blue").SetParent(m_right.transform);
			}
			
			// Series 1 is correct only if every correct dot sits at the same position as the pick
			// in the same column. Both lists are in column order, and Vector3 == compares
			// positions with a small tolerance.
			for (int i = 0; i < m_point0List.Count; i++)
			{
				if (m_point0List[i].transform.position == m_pointList[i].transform.position) 
				{
					continue;
				}
				else
				{
					m_flag = false;
						
					break;
				}
			}
			
			// The correct broken line is drawn over the player's line, but these segments are not
			// kept in a list.
			for ( int i = 0; i < m_point0List.Count - 1; i++)
			{
				m_x = m_point0List[i + 1].transform.position.x - m_point0List[i].transform.position.x;
				
				m_y = m_point0List[i + 1].transform.position.y - m_point0List[i].transform.position.y;
				
				m_angle = Mathf.Atan(m_y / m_x) * Mathf.Rad2Deg; 
				
				m_distance = Vector3.Distance(m_point0List[i].transform.position, m_point0List[i + 1].transform.position);
				
				m_line = Instantiate(m_linePrefab);
				
				m_line.name = "Line" + i.ToString();
				
				m_line.transform.position = m_point0List[i].transform.position;
				
				m_line.transform.eulerAngles = new Vector3(0, 0, m_angle);
				
				m_line.transform.localScale = new Vector3((m_distance) / (m_lineLength), 1, 1);
				
				m_line.transform.SetParent(m_right.transform);
			}
			
			// The second series is revealed and checked only if the first series matched.
			if (m_flag)
			{
				for (int i = 0; i < m_point1List.Count; i++)
				{
					m_left0.transform.Find("Num0/" + i.ToString() + "/Blue").GetComponent<TextMesh>().color = Color.black;
					
					iTween.MoveTo(m_left0.transform.Find("Num0/" + i.ToString() + "/Blue").gameObject
						,iTween.Hash("position",m_point1List[i].transform.position - new Vector3(0.2f, -0.2f, 0), "time", 1f, "EaseType", "linear")
						);
					
					iTween.ScaleTo(m_left0.transform.Find("Num0/" + i.ToString() + "/Blue").gameObject,
						iTween.Hash("x", 0.8f, "y", 0.8f, "time", 1f, "EaseType", "linear"));
				}
				
				yield return new WaitForSeconds(1);
				
				for (int i = 0; i < m_point1List.Count; i++)
				{
					m_point1List[i].GetComponent<SpriteRenderer>().enabled = true;
					
					m_point1List[i].GetComponent<SpriteRenderer>().color = Color.blue;
						
					m_left0.transform.Find("Num0/" + i.ToString() + "/Blue").SetParent(m_right.transform);
				}
				
				// Compares the second series the same way, against the player's second picks.
				for (int i = 0; i < m_point1List.Count; i++)
				{
					if (m_point1List[i].transform.position == m_point2List[i].transform.position) 
					{
						continue;
					}
					else
					{
						m_flag0 = false;
							
						break;
					}
				}
				
				for ( int i = 0; i < m_point1List.Count - 1; i++)
				{
					m_x = m_point1List[i + 1].transform.position.x - m_point1List[i].transform.position.x;
					
					m_y = m_point1List[i + 1].transform.position.y - m_point1List[i].transform.position.y;
					
					m_angle = Mathf.Atan(m_y / m_x) * Mathf.Rad2Deg; 
					
					m_distance = Vector3.Distance(m_point1List[i].transform.position, m_point1List[i + 1].transform.position);
					
					m_line = Instantiate(m_linePrefab);
					
					m_line.name = "Line" + i.ToString();
					
					m_line.GetComponent<SpriteRenderer>().color = Color.blue;
					
					m_line.transform.position = m_point1List[i].transform.position; 
							
					m_line.transform.eulerAngles = new Vector3(0, 0, m_angle);
							
					m_line.transform.localScale = new Vector3((m_distance) / (m_lineLength), 1, 1);
							
					m_line.transform.SetParent(m_right.transform);
				}
				
				// On a full match the right panel rises 1.5 units and the round is reported as
				// correct.
				if (m_flag0)
				{
					yield return new WaitForSeconds(0.5f);
					
					iTween.MoveTo(m_right, iTween.Hash("y", m_right.transform.position.y + 1.5f, "time", 0.5f, "EaseType", "linear"));
					
					yield return new WaitForSeconds(0.5f);
					
					m_currentTestIsCorrect = true;
					
					Finish();
				}
				else
				{
					// On a mismatch the second-series picks and segments flash red, blue, red,
					// then the panel slides to y = −2.2 and the round fails. Both line lists hold
					// one segment fewer than the six dots, so the counts agree.
					for (int i = 0; i < m_line0List.Count; i++)
					{
						m_line1List[i].GetComponent<SpriteRenderer>().color = Color.red;
					}
					
					for (int i = 0; i < m_point2List.Count; i++)
					{
						m_point2List[i].GetComponent<SpriteRenderer>().color = Color.red;	
					}
					
					yield return new WaitForSeconds(0.3f);
					
					for (int i = 0; i < m_line0List.Count; i++)
					{
						m_line1List[i].GetComponent<SpriteRenderer>().color = Color.blue;
					}
					
					for (int i = 0; i < m_point2List.Count; i++)
					{
						m_point2List[i].GetComponent<SpriteRenderer>().color = Color.blue;	
					}
					
					yield return new WaitForSeconds(0.3f);
					
					for (int i = 0; i < m_line0List.Count; i++)
					{
						m_line1List[i].GetComponent<SpriteRenderer>().color = Color.red;
					}
					
					for (int i = 0; i < m_point2List.Count; i++)
					{
						m_point2List[i].GetComponent<SpriteRenderer>().color = Color.red;	
					}
					
					yield return new WaitForSeconds(0.5f);
					
					iTween.MoveTo(m_right, iTween.Hash("y", -2.2f, "time", 1f, "EaseType", "linear"));
					
					yield return new WaitForSeconds(1f);
					
					m_currentTestIsCorrect = false;
					
					// The left beacon is moved to a fixed spot before the failure is reported.
					p_beaconLeft.transform.position = new Vector3(-7.5f, 0, 0);
		
					Finish();
				}
				
			}
			else
			{
				for (int i = 0; i < m_line0List.Count; i++)
				{
					m_line0List[i].GetComponent<SpriteRenderer>().color = Color.red;
				}
				
				for (int i = 0; i < m_pointList.Count; i++)
				{
					m_pointList[i].GetComponent<SpriteRenderer>().color = Color.red;
				}
				
				yield return new WaitForSeconds(0.3f);
				
				for (int i = 0; i < m_line0List.Count; i++)
				{
					m_line0List[i].GetComponent<SpriteRenderer>().color = new Color32(224, 197, 147, 255);;
				}
				
				for (int i = 0; i < m_pointList.Count; i++)
				{
					m_pointList[i].GetComponent<SpriteRenderer>().color = new Color32(224, 197, 147, 255);
				}
				
				yield return new WaitForSeconds(0.3f);
				
				for (int i = 0; i < m_line0List.Count; i++)
				{
					m_line0List[i].GetComponent<SpriteRenderer>().color = Color.red;
				}
				
				for (int i = 0; i < m_pointList.Count; i++)
				{
					m_pointList[i].GetComponent<SpriteRenderer>().color = Color.red;
				}
				
				yield return new WaitForSeconds(0.5f);
					
				iTween.MoveTo(m_right, iTween.Hash("y", -2.2f, "time", 1f, "EaseType", "linear"));
				
				yield return new WaitForSeconds(1f);
				
				m_currentTestIsCorrect = false;
				
				p_beaconLeft.transform.position = new Vector3(-7.5f, 0, 0);
	
				Finish();
			}
		}
	}
	
	/// <summary>
	/// 解决ios防止事件投射过快
	/// </summary>
	/// <returns>The sleep.</returns>
	IEnumerator Sleep()
	{
		yield return new WaitForSeconds(0.05f);
		
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// 点击sure之后的连线和对象
	/// </summary>
	/// <returns>The broke line.</returns>
	IEnumerator DrawBrokeLine()
	{
		float m_distance = 0;
		
		float m_lineLength = m_linePrefab.GetComponent<Renderer>().bounds.size.x;
		
		float m_x = 0f;
		
		float m_y = 0f;
		
		float m_angle = 0f;
	
		bool m_flag = true;
		
		List<GameObject> m_sortList = new List<GameObject>();
		
		List<GameObject> m_sortList0 = new List<GameObject>();
		
		for (int i = 0; i < m_pointList.Count; i++)
		{
			m_pointList[i].GetComponent<SpriteRenderer>().sortingOrder = 13;
			
			m_sortList.Add(m_pointList[i]);
		}
		
		for (int i = 0; i < m_point0List.Count; i++)
		{
			m_sortList0.Add(m_point0List[i]);
		}
		
		// Same column-order rebuild as in TwiceSure; it relies on one pick per column named 0 to
		// Count−1.
		m_pointList.Clear();

		while (m_pointList.Count != m_sortList.Count)
		{
			for (int i = 0; i < m_sortList.Count; i++)
			{
				if (m_sortList[i].transform.parent.name == m_pointList.Count.ToString())
				{
					m_pointList.Add(m_sortList[i]);
				}
			}
		}
		
		m_sortList.Clear();
		
		m_point0List.Clear();

		while (m_point0List.Count != m_sortList0.Count)
		{
			for (int i = 0; i < m_sortList0.Count; i++)
			{
				if (m_sortList0[i].transform.parent.name == m_point0List.Count.ToString())
				{
					m_point0List.Add(m_sortList0[i]);
				}
			}
		}
		
		m_sortList0.Clear();
		
		// Segment placement follows the same atan and distance-over-width rule as in TwiceSure,
		// and the segments are kept in m_line0List for the failure flash.
		for ( int i = 0; i < m_pointList.Count - 1; i++)
		{
			m_x = m_pointList[i + 1].transform.position.x - m_pointList[i].transform.position.x;
			
			m_y = m_pointList[i + 1].transform.position.y - m_pointList[i].transform.position.y;
			
			m_angle = Mathf.Atan(m_y / m_x) * Mathf.Rad2Deg; 
			
			m_distance = Vector3.Distance(m_pointList[i].transform.position, m_pointList[i + 1].transform.position);
			
			m_line = Instantiate(m_linePrefab);
			
			m_line.name = "Line" + i.ToString();
			
			m_line.transform.position = m_pointList[i].transform.position; 
					
			m_line.transform.eulerAngles = new Vector3(0, 0, m_angle);
					
			m_line.transform.localScale = new Vector3((m_distance) / (m_lineLength), 1, 1);
					
			m_line.transform.SetParent(m_right.transform);
			
			m_line0List.Add(m_line);
		}
		
		yield return new WaitForSeconds(0.5f);
		
		// The Blue copies of the values move to just above-left of their correct dots over one
		// second while shrinking to 0.8.
		for (int i = 0; i < m_point0List.Count; i++)
		{
			iTween.MoveTo(m_left.transform.Find("Num/" + i.ToString() + "/Blue").gameObject,
				iTween.Hash("position", m_point0List[i].transform.position - new Vector3(0.2f, -0.2f, 0), "time", 1f, "EaseType", "linear"));
			
			iTween.ScaleTo(m_left.transform.Find("Num/" + i.ToString() + "/Blue").gameObject,
				iTween.Hash("x", 0.8f, "y", 0.8f, "time", 1f, "EaseType", "linear"));
		}
		
		yield return new WaitForSeconds(1);
		
		// Correct dots are shown, and the numbers move under m_right so the end animation and
		// NewTest take them along.
		for (int i = 0; i < m_point0List.Count; i++)
		{
			m_point0List[i].GetComponent<SpriteRenderer>().enabled = true;
			
			m_left.transform.Find("Num/" + i.ToString() + "/Blue").SetParent(m_right.transform);
		}
		
		// Draws the correct broken line through the answer dots; these segments are not stored.
		for (int i = 0; i < m_point0List.Count - 1; i++)
		{
			m_x = m_point0List[i + 1].transform.position.x - m_point0List[i].transform.position.x;
			
			m_y = m_point0List[i + 1].transform.position.y - m_point0List[i].transform.position.y;
			
			m_angle = Mathf.Atan(m_y / m_x) * Mathf.Rad2Deg; 
			
			m_distance = Vector3.Distance(m_point0List[i].transform.position, m_point0List[i + 1].transform.position);
			
			m_line = Instantiate(m_linePrefab);
			
			m_line.name = "Line" + i.ToString();
			
			m_line.transform.position = m_point0List[i].transform.position;
			
			m_line.transform.eulerAngles = new Vector3(0, 0, m_angle);
			
			m_line.transform.localScale = new Vector3((m_distance) / (m_lineLength), 1, 1);

			m_line.transform.SetParent(m_right.transform);
		}
		
		// The round is correct only if every column's pick shares its position with that column's
		// correct dot; the first mismatch ends the scan.
		for (int i = 0; i < m_point0List.Count; i++)
		{
			if (m_point0List[i].transform.position == m_pointList[i].transform.position) 
			{
				continue;
			}
			else
			{
				m_flag = false;
				
				break;
			}
		}
		
		if (m_flag)
		{
			yield return new WaitForSeconds(0.5f);
			
			iTween.MoveTo(m_right, iTween.Hash("y", m_right.transform.position.y + 1.5f, "time", 0.5f, "EaseType", "linear"));
			
			yield return new WaitForSeconds(0.5f);
			
			m_currentTestIsCorrect = true;
			
			Finish();
		}
		else
		{
			// Failure flashes the player's segments and dots red, tan, red, then slides the panel
			// to y = −2.2, moves the left beacon and reports the failure.
			for (int i = 0; i < m_line0List.Count; i++)
			{
				m_line0List[i].GetComponent<SpriteRenderer>().color = Color.red;
			}
			
			for (int i = 0; i < m_pointList.Count; i++)
			{
				m_pointList[i].GetComponent<SpriteRenderer>().color = Color.red;
			}
			
			yield return new WaitForSeconds(0.3f);
			
			for (int i = 0; i < m_line0List.Count; i++)
			{
				m_line0List[i].GetComponent<SpriteRenderer>().color = new Color32(224, 197, 147, 255); ;
			}
			
			for (int i = 0; i < m_pointList.Count; i++)
			{
				m_pointList[i].GetComponent<SpriteRenderer>().color = new Color32(224, 197, 147, 255);
			}
			
			yield return new WaitForSeconds(0.3f);
			
			for (int i = 0; i < m_line0List.Count; i++)
			{
				m_line0List[i].GetComponent<SpriteRenderer>().color = Color.red;
			}
			
			for (int i = 0; i < m_pointList.Count; i++)
			{
				m_pointList[i].GetComponent<SpriteRenderer>().color = Color.red;
			}
			
			yield return new WaitForSeconds(0.5f);
				
			iTween.MoveTo(m_right, iTween.Hash("y", -2.2f, "time", 1f, "EaseType", "linear"));
			
			yield return new WaitForSeconds(1f);
			
			m_currentTestIsCorrect = false;
			
			p_beaconLeft.transform.position = new Vector3(-7.5f, 0, 0);

			Finish();
		}
	}
}
