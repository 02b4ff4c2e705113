/*
 * Runs a bar-graph exercise with six columns of up to ten stacked squares each, where the player
 * answers for two randomly chosen columns per test. On level 0 the player draws the two missing
 * bars square by square. On level 1 all bars are shown and the player picks the two missing
 * numbers. Start loads prefabs and fonts, pre-generates data for every test, then builds the
 * scene. MouseActions collects the answer, and a coroutine chain (ChangeCollider, KindAnimation0/1
 * or NumAnimatiom) checks it against m_kindNum and ends in Finish. The flags m_duringAnimation and
 * m_controlRodo gate input while these steps run, and NewTest tears the scene down and rebuilds it
 * for the current test index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from SectionManager, which supplies the asset bundle, the player, the common buttons
/// (p_redo, p_info, p_gold, p_returnToLevels, p_iOSConfirmButton), p_blocked, p_beaconMiddle and
/// the status-bar and player update calls used here.
/// </summary>
public class DoubleBarGraphManager :SectionManager{
	//----------------手画统计图
	//prefabs and game objects
	private GameObject m_coordinateAxis;//坐标轴
	private GameObject m_choiceSquare;//提供选择的小方块
	private GameObject m_AnimalAndKind;//显示动物名称和种类数
	private GameObject m_square;//单个方块
	private GameObject m_choiceNum;//选择的数字
	private GameObject m_parent;//挂载解析出来的数字选项
	private GameObject m_num;//分析出来的数值
	
	private Sprite m_BGPrefab;
	private GameObject m_coordinateAxisPrefab;
	private GameObject m_choiceSquarePrefab;
	private GameObject m_AnimalAndKindPrefab;
	private GameObject m_squarePrefab;
	private GameObject m_choiceNumPrefab;
	private GameObject m_numPrefab;

	//game variables
	private int m_currentTest;
	/// <summary>
	/// Number of tests in the section. It sizes the per-test data arrays and is the denominator of
	/// the progress fraction in Finish.
	/// </summary>
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;//判断当前动画是否结束，结束了才可以执行下面的操作
	
	private int m_currentLevel;
	/// <summary>
	/// Indexed as [test][column]. Each test holds six counts, one per column Kind0..Kind5, and
	/// these are the true bar heights every check compares against.
	/// </summary>
	private List<int>[] m_kindNum;//存放生成的种类数(min:1;max:9)
	/// <summary>
	/// Indexed as [test]. Each entry holds two distinct column indices in 0..5. BuildSectionUI
	/// sorts them ascending, so [0] is always the left answer column and is answered first.
	/// </summary>
	private List<int>[] m_showCol;//需要作答的两列

	/// <summary>
	/// Choice squares of the answer columns, bottom square "0" first. The animations use list index
	/// i as the slot i rows above the axis.
	/// </summary>
	private List<GameObject> m_choiceSquareList0 = new List<GameObject>();//存储提供的选择框
	private List<GameObject> m_choiceSquareList1 = new List<GameObject>();//存储提供的选择框

	/// <summary>
	/// Border objects the player committed as the drawn bar for the first answer column. Their
	/// count is the player's answer for that column.
	/// </summary>
	private List<GameObject> m_squareList0 = new List<GameObject>();//存储分析出来的方块
	private List<GameObject> m_squareList1 = new List<GameObject>();
	/// <summary>
	/// Coloured squares spawned to match the label number for the first answer column. Comparing
	/// their count with m_squareList0 decides the result.
	/// </summary>
	private List<GameObject> m_colorSquareList0 = new List<GameObject>();//存储颜色不变的方块
	private List<GameObject> m_colorSquareList1 = new List<GameObject>();
	private List<GameObject> m_choiceNumList = new List<GameObject>();//存储数字选项

	/// <summary>
	/// Counts level 1 number picks. 1 fills the first answer label and 2 fills the second and
	/// starts the check.
	/// </summary>
	private int m_index;//点击数值计数器
	/// <summary>
	/// While true, redo and the return/info/gold buttons are ignored. It is set on each commit and
	/// cleared by ChangeCollider and NewTest.
	/// </summary>
	private bool m_controlRodo;//控制点击撤销的多种情况
	//适用于iOS
	private GameObject m_iosObj;
	/// <summary>
	/// Square last previewed on a tablet. The confirm button commits up to this square, and the
	/// next preview first clears the borders up to it because tablets get no exit event to do that.
	/// </summary>
	private GameObject m_iosClick;

	private void Start()
	{
		// Order matters: LoadFont writes into prefabs that LoadAssetBundle loads, and
		// BuildSectionUI indexes m_kindNum/m_showCol by m_currentTest, so InitGameVariables and
		// the reset to test 0 must come first.
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	// Update is called once per frame
	private void Update()
	{

	}
	//获取assetbundle
	protected override void LoadAssetBundle(){
		// Every prefab used later is fetched once here from the base class bundle. Later
		// Instantiate calls copy these prefabs.
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section1");
		m_coordinateAxisPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_CoordinateAxis");
		m_choiceSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section5_ChoiceSquare");
		m_AnimalAndKindPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_AnimalAndKind");
		m_squarePrefab = p_assetBundle.LoadAsset<GameObject>("Section5_Square");
		m_choiceNumPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_ChoiceNum");
		m_numPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_Num");
	}

	//加载字体
	protected void LoadFont()
	{
		// Fonts are set on the prefabs before any instance exists, so every copy inherits them.
		// Each TextMesh also gets the font's material on its MeshRenderer, because a TextMesh
		// draws with that renderer's material and would otherwise show the wrong glyph texture.
		Font font = ResourceManager.Instance.defaultChineseFont;//默认文本样式
		//坐标轴
		m_coordinateAxisPrefab.transform.Find("Xtext").GetComponent<TextMesh>().font = font;
		m_coordinateAxisPrefab.transform.Find("Xtext").GetComponent<MeshRenderer>().material = font.material;
		m_coordinateAxisPrefab.transform.Find("Ytext").GetComponent<TextMesh>().font = font;
		m_coordinateAxisPrefab.transform.Find("Ytext").GetComponent<MeshRenderer>().material = font.material;
		// Axis tick labels are children named "0" to "10" under "Num".
		for(int i = 0; i < 11; i++){
			m_coordinateAxisPrefab.transform.Find("Num").Find(i.ToString()).GetComponent<TextMesh>().font = font;
			m_coordinateAxisPrefab.transform.Find("Num").Find(i.ToString()).GetComponent<MeshRenderer>().material = font.material;
		}
		m_coordinateAxisPrefab.transform.Find("Kind").Find("Bread").GetComponent<TextMesh>().font = font;
		m_coordinateAxisPrefab.transform.Find("Kind").Find("Bread").GetComponent<MeshRenderer>().material = font.material;
		m_coordinateAxisPrefab.transform.Find("Kind").Find("Ham").GetComponent<TextMesh>().font = font;
		m_coordinateAxisPrefab.transform.Find("Kind").Find("Ham").GetComponent<MeshRenderer>().material = font.material;
		m_coordinateAxisPrefab.transform.Find("Kind").Find("Milk").GetComponent<TextMesh>().font = font;
		m_coordinateAxisPrefab.transform.Find("Kind").Find("Milk").GetComponent<MeshRenderer>().material = font.material;
		for(int i = 0; i < 8; i++){
			m_AnimalAndKindPrefab.transform.Find("Text" + i.ToString()).GetComponent<TextMesh>().font = font;
			m_AnimalAndKindPrefab.transform.Find("Text" + i.ToString()).GetComponent<MeshRenderer>().material = font.material;
		}
		for(int i = 0; i < 6; i++){
			m_AnimalAndKindPrefab.transform.Find("Num" + i.ToString()).GetComponent<TextMesh>().font = font;
			m_AnimalAndKindPrefab.transform.Find("Num" + i.ToString()).GetComponent<MeshRenderer>().material = font.material;
			m_AnimalAndKindPrefab.transform.Find("Num" + i.ToString()).Find("Blue").GetComponent<TextMesh>().font = font;
			m_AnimalAndKindPrefab.transform.Find("Num" + i.ToString()).Find("Blue").GetComponent<MeshRenderer>().material = font.material;
		}
		m_numPrefab.GetComponent<TextMesh>().font = font;
		m_numPrefab.GetComponent<MeshRenderer>().material = font.material;
	}

	//变量初始化
	protected override void InitGameVariables(){
		// All tests are generated up front, so a redo rebuilds the same test with the same
		// numbers.
		m_currentLevel = GameController.Instance.currentLevel;
		m_kindNum = new List<int>[m_maxTest];
		m_showCol = new List<int>[m_maxTest];
		int temp = 0;
		for(int i = 0; i < m_maxTest; i++){
			m_kindNum[i] = new List<int>();
			m_showCol[i] = new List<int>();
			for(int j = 0; j < 6; j++){//控制分析的种类数
				// Unity's integer Random.Range excludes the upper bound, so each count is 1..9 and
				// a bar never fills all ten squares.
				temp = UnityEngine.Random.Range(1,10);
				m_kindNum[i].Add(temp);
	    	}
	    	//控制颜色，不会出现没有颜色的情况
			for(int j = 0; j < 2; j++){
				// Redraws until the index differs from ones already taken, giving two distinct
				// columns in 0..5.
				temp = UnityEngine.Random.Range(0,6);
				while(m_showCol[i].Contains(temp))
					temp = UnityEngine.Random.Range(0,6);
				m_showCol[i].Add(temp);
			}
		}
	}
	//创建本关ui
	protected override void BuildSectionUI(){
		// Builds one test from m_kindNum/m_showCol at m_currentTest. It is called by Start and
		// again by NewTest after the previous objects are destroyed.
		ChangeiOSConfirmButton(false);
		//背景
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		//调整player y坐标
		p_player.transform.position = new Vector3(p_player.transform.position.x,-4.3f,0f);

		m_coordinateAxis = Instantiate(m_coordinateAxisPrefab);
		m_coordinateAxis.name = "CoordinateAxis";
		
		
		m_coordinateAxis.transform.Find("Ytext").GetComponent<TextMesh>().text = "种类";
		m_coordinateAxis.transform.Find("Kind").gameObject.SetActive(true);
		
		//生成方块，控制其激活
		m_choiceSquare = Instantiate(m_choiceSquarePrefab);
		m_choiceSquare.name = "ChoiceSquare";
		// Every square's collider and mouse handler starts disabled. Level 0 then re-enables only
		// the first answer column, so clicks elsewhere cannot reach MouseActions.
		for(int i = 0; i < 6; i++){
			for(int j = 0; j < 10; j++){
				m_choiceSquare.transform.Find("Kind" + i.ToString()).Find(j.ToString()).GetComponent<BoxCollider2D>().enabled = false;
				m_choiceSquare.transform.Find("Kind" + i.ToString()).Find(j.ToString()).GetComponent<OnMouseAction>().enabled = false;
			}
			// Level 0: non-answer columns show their bars as borders up to their count. Answer
			// columns are blanked to white and feed the choice lists.
			if(m_currentLevel == 0){
				if((i != m_showCol[m_currentTest][0]) && (i != m_showCol[m_currentTest][1])){
					for(int j = 0; j < m_kindNum[m_currentTest][i]; j++){
						m_choiceSquare.transform.Find("Kind" + i.ToString()).Find(j.ToString()).Find("Border").gameObject.SetActive(true);
			    	}
				}else{
					// Sorting here runs only once the first answer column is reached, and the
					// membership test above it does not depend on order. After the sort, the
					// Cursor marks the lower-index column as the one to draw first.
					m_showCol[m_currentTest].Sort();
					m_choiceSquare.transform.Find("Kind" + m_showCol[m_currentTest][0].ToString()).Find("Cursor").gameObject.SetActive(true);
					for(int j = 0; j < 10; j++){
						m_choiceSquare.transform.Find("Kind" + m_showCol[m_currentTest][0].ToString()).Find(j.ToString()).GetComponent<BoxCollider2D>().enabled = true;
						m_choiceSquare.transform.Find("Kind" + m_showCol[m_currentTest][0].ToString()).Find(j.ToString()).GetComponent<OnMouseAction>().enabled = true;
						m_choiceSquare.transform.Find("Kind" + m_showCol[m_currentTest][0].ToString()).Find(j.ToString()).Find("Border").Find("Bg").GetComponent<SpriteRenderer>().color = Color.white;
						m_choiceSquare.transform.Find("Kind" + m_showCol[m_currentTest][1].ToString()).Find(j.ToString()).Find("Border").Find("Bg").GetComponent<SpriteRenderer>().color = Color.white;
						m_choiceSquareList0.Add(m_choiceSquare.transform.Find("Kind" + m_showCol[m_currentTest][0].ToString()).Find(j.ToString()).gameObject);
						m_choiceSquareList1.Add(m_choiceSquare.transform.Find("Kind" + m_showCol[m_currentTest][1].ToString()).Find(j.ToString()).gameObject);
					}
				}	
			}else if(m_currentLevel == 1){
				// Level 1 draws every column's bar, including the answer columns, because here the
				// player supplies the numbers rather than the bars.
				for(int j = 0; j < m_kindNum[m_currentTest][i]; j++){
					m_choiceSquare.transform.Find("Kind" + i.ToString()).Find(j.ToString()).Find("Border").gameObject.SetActive(true);
				}
				for(int j = 0; j < 10; j++){
					m_choiceSquareList0.Add(m_choiceSquare.transform.Find("Kind" + i.ToString()).Find(j.ToString()).gameObject);
					m_choiceSquareList1.Add(m_choiceSquare.transform.Find("Kind" + i.ToString()).Find(j.ToString()).gameObject);
				}
			}
    	}

    	//动物名称
    	m_AnimalAndKind = Instantiate(m_AnimalAndKindPrefab);
    	m_AnimalAndKind.name = "AnimalAndKind";
    	// On level 0 all six labels show their true counts. KindAnimation0/1 later read the answer
    	// labels back as the target heights.
    	if(m_currentLevel == 0){
			for(int i = 0; i < 6; i++){
				m_AnimalAndKind.transform.Find("Num" + i.ToString()).GetComponent<TextMesh>().text = m_kindNum[m_currentTest][i].ToString();
	    	}
	    }else if(m_currentLevel == 1){
	    	// On level 1 the two answer labels are skipped and keep the prefab's text until the
	    	// player picks a number.
	    	for(int i = 0; i < 6; i++){
				if((i != m_showCol[m_currentTest][0]) && (i != m_showCol[m_currentTest][1])){
					m_AnimalAndKind.transform.Find("Num" + i.ToString()).GetComponent<TextMesh>().text = m_kindNum[m_currentTest][i].ToString();
				}
	    	}
	    	// Sorts so that ChoiceNum0 sits on the lower-index answer label and is filled by the
	    	// first pick.
	    	m_showCol[m_currentTest].Sort();
	    	//生成选择数值
	    	m_parent = new GameObject("Parent");
	    	for(int i = 0; i < 2; i++){
	    		m_choiceNum = Instantiate(m_choiceNumPrefab);
	    		m_choiceNum.name = "ChoiceNum" + i.ToString();
	    		m_choiceNum.transform.position = m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][i].ToString()).position;
	    		// Only the first option starts highlighted. The first pick moves the highlight to
	    		// the second.
	    		if(i == 0){
	    			m_choiceNum.transform.Find("Border").gameObject.SetActive(true);
	    		}
	    		m_choiceNum.transform.SetParent(m_parent.transform);
	    		m_choiceNumList.Add(m_choiceNum);
	    	}

	    }
	}

	/// <summary>
	/// Handles every pointer event ("enter", "exit", "down", "up") from the buttons, choice squares
	/// and number options. For each level it advances the answer one step and starts the checking
	/// coroutine once both answers are in.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString){
		if(m_duringAnimation){
			return;
		}
		// The navigation buttons are filtered out before base.MouseActions, so the base class
		// never receives them while an answer is pending.
		if(m_controlRodo){
			if((sender == p_returnToLevels) || (sender == p_info) || (sender == p_gold)){
				return;
			}
		}
		// p_blocked is tested only after the base handler has run.
		base.MouseActions(sender, eventString);
		if(p_blocked){
			return;
		}
		// Redo only works while no answer step is in progress. It rebuilds the same test.
		if((sender == p_redo) && (eventString == "down")){
			if(!m_controlRodo)
				RedoCurrentTest();
		}
		if(m_currentLevel == 0){
			// Events from squares of the first answer column. A square's name is its row index, so
			// int.Parse gives how many rows the preview or commit covers, counted from 0.
			if(sender != p_iOSConfirmButton && (sender.transform.parent.name == "Kind" + m_showCol[m_currentTest][0].ToString())){
				int tempIndex = int.Parse(sender.name);
				//点击Finish之前，鼠标滑动显示选择框
				if(eventString == "enter"){
					// Clears the previous tablet preview first. Example: a preview up to row 6
					// followed by an enter on row 3 would otherwise leave rows 4 to 6 bordered.
					if(m_iosClick){
						for(int i = 0; i <= int.Parse(m_iosClick.name); i++){
							m_choiceSquareList0[i].transform.Find("Border").gameObject.SetActive(false);
						}
					}
					for(int i = 0; i <= tempIndex; i++){
						m_choiceSquareList0[i].transform.Find("Border").gameObject.SetActive(true);
					}
					// On tablets, enter acts as a selection that waits for the confirm button
					// instead of a click.
					if (ResourceManager.Instance.isTablet) {
						ChangeiOSConfirmButton(true);
						m_iosClick = sender;
					}
				}
				// On desktop the hover preview disappears when the pointer leaves. On tablet it
				// stays until replaced or confirmed.
				if(eventString == "exit"){
					if(!ResourceManager.Instance.isTablet){
						for(int i = 0; i <= tempIndex; i++){
							m_choiceSquareList0[i].transform.Find("Border").gameObject.SetActive(false);
						}
					}
				}
				if(eventString == "down"){
					// Desktop commit: input is locked, the cursor moves to the second answer
					// column, and rows 0..tempIndex become the drawn bar. Example: a click on
					// square "4" records five borders.
					if(!ResourceManager.Instance.isTablet){
						m_duringAnimation = true;
						m_controlRodo = true;
						m_choiceSquare.transform.Find("Kind" + m_showCol[m_currentTest][0].ToString()).Find("Cursor").gameObject.SetActive(false);
						m_choiceSquare.transform.Find("Kind" + m_showCol[m_currentTest][1].ToString()).Find("Cursor").gameObject.SetActive(true);
						//根据选择的框，生成方块
						for(int i = 0; i <= tempIndex; i++){
							// The committed Border objects are stored, not copied, so
							// KindAnimation0 can blink and drop these same objects.
							m_squareList0.Add(m_choiceSquareList0[i].transform.Find("Border").gameObject);
						}
						// ChangeCollider hands input over to the second column and then unlocks
						// it.
						StartCoroutine(ChangeCollider());
					}
				} 	
			}
			// Tablet confirm. Both confirm blocks run on the same event, and the parent-name test
			// on the pending square decides which column is committed.
			if(sender == p_iOSConfirmButton && ResourceManager.Instance.isTablet){
				if(eventString == "down"){
					// The pending square becomes the sender, so the rest mirrors the desktop
					// commit with its name as the top row.
					if(m_iosClick.transform.parent.name == "Kind" + m_showCol[m_currentTest][0].ToString()){
						m_duringAnimation = true;
						m_controlRodo = true;
						ChangeiOSConfirmButton(false);
						sender = m_iosClick;
						m_iosClick = null;

						m_choiceSquare.transform.Find("Kind" + m_showCol[m_currentTest][0].ToString()).Find("Cursor").gameObject.SetActive(false);
						m_choiceSquare.transform.Find("Kind" + m_showCol[m_currentTest][1].ToString()).Find("Cursor").gameObject.SetActive(true);
						//根据选择的框，生成方块
						for(int i = 0; i <= int.Parse(sender.name); i++){
							m_squareList0.Add(m_choiceSquareList0[i].transform.Find("Border").gameObject);
						}
						StartCoroutine(ChangeCollider());
					}
				}
			}
			
			// Same preview/commit flow for the second answer column, but committing ends input and
			// starts the bar check.
			if(sender != p_iOSConfirmButton && (sender.transform.parent.name == "Kind" + m_showCol[m_currentTest][1].ToString())){
				int tempIndex = int.Parse(sender.name);
				if(eventString == "enter"){
					if(m_iosClick){//解决点击的时候，前两个选择框处于显示状态而导致选择错误
						for(int i = 0; i <= int.Parse(m_iosClick.name); i++){
							m_choiceSquareList1[i].transform.Find("Border").gameObject.SetActive(false);
						}
					}
					for(int i = 0; i <= tempIndex; i++){
						m_choiceSquareList1[i].transform.Find("Border").gameObject.SetActive(true);
					}
					if (ResourceManager.Instance.isTablet) {
						ChangeiOSConfirmButton(true);
						m_iosClick = sender;
					}
				}
				if(eventString == "exit"){
					if(!ResourceManager.Instance.isTablet){
						for(int i = 0; i <= tempIndex; i++){
							m_choiceSquareList1[i].transform.Find("Border").gameObject.SetActive(false);
						}
					}
				}
				if(eventString == "down"){
					if(!ResourceManager.Instance.isTablet){
						m_duringAnimation = true;
						m_controlRodo = true;
						// The axis "Bg" child is hidden once both answers are in, on both levels.
						m_coordinateAxis.transform.Find("Bg").gameObject.SetActive(false);
						m_choiceSquare.transform.Find("Kind" + m_showCol[m_currentTest][1].ToString()).Find("Cursor").gameObject.SetActive(false);
						for(int i = 0; i <= tempIndex; i++){
							m_squareList1.Add(m_choiceSquareList1[i].transform.Find("Border").gameObject);
						}
						// Disables the second column's squares, so no further square events arrive
						// while the animations run.
						for(int i = 0; i < m_choiceSquareList1.Count; i++){
							m_choiceSquareList1[i].GetComponent<BoxCollider2D>().enabled = false;
							m_choiceSquareList1[i].GetComponent<OnMouseAction>().enabled = false;
						}
						// KindAnimation0 checks the first bar and chains into KindAnimation1 only
						// when it matches.
						StartCoroutine(KindAnimation0());
					}
				} 	
			}
			if(sender == p_iOSConfirmButton && ResourceManager.Instance.isTablet){
				if(eventString == "down"){
					if(m_iosClick.transform.parent.name == "Kind" + m_showCol[m_currentTest][1].ToString()){
						m_duringAnimation = true;
						m_controlRodo = true;
						ChangeiOSConfirmButton(false);
						sender = m_iosClick;
						m_iosClick = null;
						
						m_coordinateAxis.transform.Find("Bg").gameObject.SetActive(false);
						m_choiceSquare.transform.Find("Kind" + m_showCol[m_currentTest][1].ToString()).Find("Cursor").gameObject.SetActive(false);
						for(int i = 0; i <= int.Parse(sender.name); i++){
							m_squareList1.Add(m_choiceSquareList1[i].transform.Find("Border").gameObject);
						}
						for(int i = 0; i < m_choiceSquareList1.Count; i++){
							m_choiceSquareList1[i].GetComponent<BoxCollider2D>().enabled = false;
							m_choiceSquareList1[i].GetComponent<OnMouseAction>().enabled = false;
						}
						StartCoroutine(KindAnimation0());
					}
				}
			}
		}else if(m_currentLevel == 1){
			// Level 1: number options are children of an object named "Num", and each option's
			// name is the digit it stands for.
			if(sender.transform.parent.name == "Num"){
				if((eventString == "enter") && (!ResourceManager.Instance.isTablet)){
					sender.transform.Find("Bg").gameObject.SetActive(true);
				}
				// On tablet, leaving the option that was pressed cancels the pending pick, so
				// sliding off before release selects nothing.
				if((eventString == "exit")){
					sender.transform.Find("Bg").gameObject.SetActive(false);
					if(ResourceManager.Instance.isTablet && (m_iosObj == sender))
						m_iosObj = null;
				}
				// Tablet picks need a down and then an up on the same option, tracked through
				// m_iosObj. Desktop picks happen on down.
				if(ResourceManager.Instance.isTablet && (eventString == "down")){
						sender.transform.Find("Bg").gameObject.SetActive(true);
						m_iosObj = sender;
				}
				// m_controlRodo is set on the first pick and is only cleared by NewTest, so redo
				// stays disabled for the rest of the test.
				if(((!ResourceManager.Instance.isTablet) && (eventString == "down")) || (ResourceManager.Instance.isTablet && eventString == "up" && m_iosObj)){
						m_index++;
						m_controlRodo = true;
						// The first pick writes the option name into the lower-index answer label
						// in blue and moves the highlight to the second option.
						if(m_index == 1){
							m_choiceNumList[0].SetActive(false);
							m_choiceNumList[1].transform.Find("Border").gameObject.SetActive(true);
							m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][0].ToString()).GetComponent<TextMesh>().color = Color.blue;
							m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][0].ToString()).GetComponent<TextMesh>().text = sender.name;
						}else if(m_index == 2){
							// The second pick fills the other label. Both labels now hold
							// parseable digits, which NumAnimatiom needs for its int.Parse calls.
							m_choiceNumList[1].SetActive(false);
							m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][1].ToString()).GetComponent<TextMesh>().color = Color.blue;
							m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][1].ToString()).GetComponent<TextMesh>().text = sender.name;
							m_coordinateAxis.transform.Find("Bg").gameObject.SetActive(false);
							// NumAnimatiom runs the check. m_duringAnimation is not set here, so
							// other events can still arrive while it plays.
							StartCoroutine(NumAnimatiom());
						}
					
					
				}	
			}
		}
	}

	//换种类时控制小方块交换碰撞盒
	IEnumerator ChangeCollider(){
		// Swaps input from the first answer column to the second.
		for(int i = 0; i < m_choiceSquareList1.Count; i++){
			m_choiceSquareList0[i].GetComponent<BoxCollider2D>().enabled = false;
			m_choiceSquareList0[i].GetComponent<OnMouseAction>().enabled = false;
			m_choiceSquareList1[i].GetComponent<BoxCollider2D>().enabled = true;
			m_choiceSquareList1[i].GetComponent<OnMouseAction>().enabled = true;
		}
		// The 0.1 s wait keeps the click that committed the first bar from also being handled by
		// the newly enabled squares before input is unlocked.
		yield return new WaitForSeconds(0.1f);
		m_duringAnimation = false;
		m_controlRodo = false;
	}

	//redo按钮功能
	void RedoCurrentTest(){
	    // Marks the test as not correct and rebuilds the same test through NewTest without calling
	    // Finish.
	    m_currentTestIsCorrect = false;
	    NewTest();
	}

	//创建新关卡
	protected override void NewTest()
	{
		// Destroys every object BuildSectionUI and the animations created, empties all lists and
		// counters, rebuilds the test at the current m_currentTest, and then unlocks input.
		// Spawned coloured squares are parented to m_coordinateAxis, so they are destroyed with
		// it.
		Destroy(m_coordinateAxis);
		Destroy(m_choiceSquare);
		Destroy(m_AnimalAndKind);
		Destroy(m_parent);
		if(m_num) 
			Destroy(m_num);
		m_choiceSquareList0.Clear();
		m_choiceSquareList1.Clear();
		m_squareList0.Clear();
		m_squareList1.Clear();
		m_colorSquareList0.Clear();
		m_colorSquareList1.Clear();
		m_choiceNumList.Clear();
		m_index = 0;
		// The unlock comes after the rebuild, so no event is handled against half-built lists.
		BuildSectionUI();
		m_duringAnimation = false;
		m_controlRodo = false;
	}

	/// <summary>
	/// Forwards to the base class version.
	/// </summary>
	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	//游戏结束
	void Finish(){
		// Ends a test. Only a correct test advances m_currentTest, so after a failure the same
		// index is used again.
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// Progress fraction, for example 3 / 7 ≈ 0.43 after the third correct test.
			float percent = ((float)m_currentTest) / ((float)m_maxTest);
			UpdatePlayerOnSuccess();//change player sprite on sucess
			UpdateStatusBarOnSuccess(percent); //update bar and load new test
    	} else {
	    	UpdatePlayerOnFailure();
	    	UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second before calling the base OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds (1.0f);
		OnTestFinished ();
	}

	//主数值动画
	IEnumerator NumAnimatiom(){
		// Level 1 check. For each answer column, the true count is spawned just above its bar and
		// flown to the label, and its text is compared with the player's pick. Any mismatch fails
		// the test, and two matches pass it.
		m_num = Instantiate(m_numPrefab);
		m_num.name = "Num";
		// Placed at the column's x and at the bottom square's y plus count times square height.
		// Example: a count of 4 with a 0.5-unit square puts the number 2 units above the bottom
		// square, just above the bar.
		m_num.transform.position = new Vector3(m_choiceSquare.transform.Find("Kind" + m_showCol[m_currentTest][0].ToString()).position.x, m_choiceSquare.transform.Find("Kind" + m_showCol[m_currentTest][0].ToString()).Find("0").position.y + m_kindNum[m_currentTest][m_showCol[m_currentTest][0]] * m_choiceSquare.transform.Find("Kind" + m_showCol[m_currentTest][0].ToString()).Find("0").Find("Border").GetComponent<Renderer>().bounds.size.y, 0f);
	    m_num.GetComponent<TextMesh>().text = m_kindNum[m_currentTest][m_showCol[m_currentTest][0]].ToString();
	    yield return new WaitForSeconds(0.3f);
	    // Flies to 0.5 units right of the label. The wait after it is slightly longer than the 0.8
	    // s tween, so the move has finished before the comparison.
	    iTween.MoveTo(m_num, iTween.Hash("x", m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][0].ToString()).position.x + 0.5f, "y",  m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][0].ToString()).position.y, "time", 0.8f, "EaseType", "linear"));
		yield return new WaitForSeconds(0.85f);

		//判断数值是否正确
		int m_numTemp = int.Parse(m_num.GetComponent<TextMesh>().text);
		int m_animalAndKindTemp = int.Parse(m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][0].ToString()).GetComponent<TextMesh>().text);
		// Compares the true count, from the spawned text, with the label the player filled.
		if(m_numTemp != m_animalAndKindTemp){
			// On a mismatch the number shakes twice between +0.15 and +0.5 beside the label, turns
			// red and drops to y −5.3.
			iTween.MoveTo(m_num, iTween.Hash("x", m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][0].ToString()).position.x + 0.15f, "time", 0.3f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.3f);
			iTween.MoveTo(m_num, iTween.Hash("x", m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][0].ToString()).position.x + 0.5f, "time", 0.3f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.3f);
			iTween.MoveTo(m_num, iTween.Hash("x", m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][0].ToString()).position.x + 0.15f, "time", 0.3f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.3f);
			iTween.MoveTo(m_num, iTween.Hash("x", m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][0].ToString()).position.x + 0.5f, "time", 0.3f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.3f);
			m_num.GetComponent<TextMesh>().color = Color.red;
			iTween.MoveTo(m_num, iTween.Hash("y", -5.3f, "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.8f);
			m_currentTestIsCorrect = false;
			// The beacon is placed just right of the dropped number before Finish reports the
			// failure.
			p_beaconMiddle.transform.position = new Vector3(m_num.transform.position.x + 0.5f, 0f, 0f);
			Finish();
		}else{
			// On a match the number slides onto the label, is destroyed, and the label returns to
			// black before the second column is checked the same way.
			iTween.MoveTo(m_num, iTween.Hash("x", m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][0].ToString()).position.x, "time", 0.3f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.3f);
			Destroy(m_num);
			m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][0].ToString()).GetComponent<TextMesh>().color = Color.black;
			yield return new WaitForSeconds(0.3f);

			//另一组数值动画
			m_num = Instantiate(m_numPrefab);
			m_num.name = "Num";
			// Same placement rule for the second answer column.
			m_num.transform.position = new Vector3(m_choiceSquare.transform.Find("Kind" + m_showCol[m_currentTest][1].ToString()).position.x, m_choiceSquare.transform.Find("Kind" + m_showCol[m_currentTest][1].ToString()).Find("0").position.y + m_kindNum[m_currentTest][m_showCol[m_currentTest][1]] * m_choiceSquare.transform.Find("Kind" + m_showCol[m_currentTest][1].ToString()).Find("0").Find("Border").GetComponent<Renderer>().bounds.size.y, 0f);
		    m_num.GetComponent<TextMesh>().text = m_kindNum[m_currentTest][m_showCol[m_currentTest][1]].ToString();
		    yield return new WaitForSeconds(0.3f);
		    iTween.MoveTo(m_num, iTween.Hash("x", m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][1].ToString()).position.x + 0.5f, "y",  m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][1].ToString()).position.y, "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.85f);

			//判断另外一个数值是否对齐
			m_numTemp = int.Parse(m_num.GetComponent<TextMesh>().text);
			m_animalAndKindTemp = int.Parse(m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][1].ToString()).GetComponent<TextMesh>().text);
			// A mismatch on the second column fails the test even though the first one matched.
			if(m_numTemp != m_animalAndKindTemp){
				iTween.MoveTo(m_num, iTween.Hash("x", m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][1].ToString()).position.x + 0.15f, "time", 0.3f, "EaseType", "linear"));
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo(m_num, iTween.Hash("x", m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][1].ToString()).position.x + 0.5f, "time", 0.3f, "EaseType", "linear"));
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo(m_num, iTween.Hash("x", m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][1].ToString()).position.x + 0.15f, "time", 0.3f, "EaseType", "linear"));
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo(m_num, iTween.Hash("x", m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][1].ToString()).position.x + 0.5f, "time", 0.3f, "EaseType", "linear"));
				yield return new WaitForSeconds(0.3f);
				m_num.GetComponent<TextMesh>().color = Color.red;
				iTween.MoveTo(m_num, iTween.Hash("y", -5.3f, "time", 0.8f, "EaseType", "linear"));
				yield return new WaitForSeconds(0.8f);
				m_currentTestIsCorrect = false;
				p_beaconMiddle.transform.position = new Vector3(m_num.transform.position.x + 0.5f, 0f, 0f);
				Finish();
			}else{
				iTween.MoveTo(m_num, iTween.Hash("x", m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][1].ToString()).position.x, "time", 0.3f, "EaseType", "linear"));
				yield return new WaitForSeconds(0.3f);
				Destroy(m_num);
				m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][1].ToString()).GetComponent<TextMesh>().color = Color.black;
				yield return new WaitForSeconds(0.3f);

				//判断是否要把颜色消除，以便开启新的一个关卡
				iTween.ColorTo(m_coordinateAxis, iTween.Hash("a", 0.5f, "time", 0.3f, "EaseType", "linear"));
				iTween.ColorTo(m_choiceSquare, iTween.Hash("a", 0.5f, "time", 0.3f, "EaseType", "linear"));
				yield return new WaitForSeconds(0.3f);
				// Both columns matched: the axis and squares have faded to half alpha, and the
				// test is marked correct before Finish.
				m_currentTestIsCorrect = true;
				Finish();
			}
		}

	}

	//Kind动画，颜色为Pink和Yellow
	IEnumerator KindAnimation0(){
		// Level 0 check of the first answer column. It shows the label number, builds that many
		// coloured squares, stacks them over the player's drawn bar and compares the two counts.
		// Only an exact match continues to the second column.
		m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][0].ToString()).Find("Bg").gameObject.SetActive(true);
		m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][0].ToString()).Find("Blue").gameObject.SetActive(true);
		m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][0].ToString()).Find("Blue").GetComponent<TextMesh>().text = m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][0].ToString()).GetComponent<TextMesh>().text;
		yield return new WaitForSeconds(0.3f);
		// The "Blue" copy of the label flies to x −2.25, where the coloured squares are spawned,
		// then hides.
		iTween.MoveTo(m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][0].ToString()).Find("Blue").gameObject, iTween.Hash("x", -2.25f, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds(0.55f);
		m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][0].ToString()).Find("Blue").gameObject.SetActive(false);

		// On level 0 the label holds the true count, so temp is the target bar height.
		int temp = int.Parse(m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][0].ToString()).GetComponent<TextMesh>().text);
		// Even column indices get magenta (1, 0, 1, 1) and odd ones yellow. The colour is set on
		// the prefab before Instantiate so every new square copies it.
		if(m_showCol[m_currentTest][0] % 2 == 0)
			m_squarePrefab.transform.Find("Bg").GetComponent<SpriteRenderer>().color = new Vector4(255 / 255f, 0, 255 / 255f, 255 / 255f);
		else 
			m_squarePrefab.transform.Find("Bg").GetComponent<SpriteRenderer>().color = Color.yellow;
		// Squares are spawned downward from y 3 at x −2.25, with index 0 on top.
		for(int i = 0; i < temp; i++){
			m_square = Instantiate(m_squarePrefab);
			m_square.name = i.ToString();
			// Each square sits one rendered height below the previous one, so the stack has no
			// gaps.
			m_square.transform.position = new Vector3(-2.25f, 3f - i * m_square.GetComponent<Renderer>().bounds.size.y, 0f);
			m_colorSquareList0.Add(m_square);
		}
		yield return new WaitForSeconds(0.3f);
		// The reversed index keeps the stack order: the lowest spawned square lands on slot 0 and
		// index 0 lands on the top slot, Count−1.
		for(int i = 0; i < m_colorSquareList0.Count; i++){
			iTween.MoveTo(m_colorSquareList0[(m_colorSquareList0.Count - 1) - i], iTween.Hash("position", m_choiceSquareList0[i].transform.position, "time", 0.8f, "EaseType", "linear"));
		}
		yield return new WaitForSeconds(0.85f);
		// Parenting to the axis means NewTest's Destroy of the axis also removes these squares.
		for(int i = 0; i < m_colorSquareList0.Count; i++){
			m_colorSquareList0[i].transform.SetParent(m_coordinateAxis.transform);
		}
		//根据长度判断大方块的去留
		if(m_colorSquareList0.Count > m_squareList0.Count){
			// More coloured squares than drawn ones: the extra ones are indices 0..diff−1, which
			// sit on the top slots. They blink five 0.3 s steps, ending visible, then drop.
			for(int j = 0;j < 5;j++){
				if(j % 2 == 0){
					for(int i = 0; i < m_colorSquareList0.Count - m_squareList0.Count; i++){
						m_colorSquareList0[i].SetActive(true);
					}
				}else{
					for(int i = 0; i < m_colorSquareList0.Count - m_squareList0.Count; i++){
						m_colorSquareList0[i].SetActive(false);
					}
				}
				yield return new WaitForSeconds(0.3f);
			}
			// A higher sortingOrder keeps the falling squares drawn above the rest of the graph.
			for(int i = 0; i < m_colorSquareList0.Count - m_squareList0.Count; i++){
				m_colorSquareList0[i].GetComponent<SpriteRenderer>().sortingOrder = 7;
				m_colorSquareList0[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 6;
				// Lands the extras as a stack at y −5.3. Example: 7 coloured vs 5 drawn gives diff
				// 2, so index 1 lands at −5.3 and index 0 one square higher.
				iTween.MoveTo(m_colorSquareList0[i], iTween.Hash("y", -5.3f + ((m_colorSquareList0.Count - m_squareList0.Count - 1) - i) * m_square.GetComponent<Renderer>().bounds.size.y, "time", 0.8f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds(0.8f);
			m_currentTestIsCorrect = false;
			// The beacon is placed just right of the fallen squares before the failure is
			// reported.
			p_beaconMiddle.transform.position = new Vector3(m_colorSquareList0[0].transform.position.x + 0.25f, 0f, 0f);
			Finish();
		}else if(m_colorSquareList0.Count < m_squareList0.Count){
			// Fewer coloured than drawn: the player's extra borders, from row Count up to the
			// drawn count, blink and drop. Example: 4 vs 6 drops rows 4 and 5 to −5.3 and one
			// square above it.
			for(int j = 0;j < 5;j++){
				if(j % 2 == 0){
					for(int i = m_colorSquareList0.Count; i < m_squareList0.Count; i++){
						m_squareList0[i].SetActive(true);
					}
				}else{
					for(int i = m_colorSquareList0.Count; i < m_squareList0.Count; i++){
						m_squareList0[i].SetActive(false);
					}
				}
				yield return new WaitForSeconds(0.3f);
			}
			for(int i = m_colorSquareList0.Count; i < m_squareList0.Count; i++){
				m_squareList0[i].GetComponent<SpriteRenderer>().sortingOrder = 7;
				m_squareList0[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 6;
				iTween.MoveTo(m_squareList0[i], iTween.Hash("y", -5.3f + (i - m_colorSquareList0.Count) * m_squareList0[0].GetComponent<Renderer>().bounds.size.y, "time", 0.8f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds(0.8f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3(m_squareList0[0].transform.position.x + 0.25f, 0f, 0f);
			Finish();
		}else{
			// Equal counts: the second column is checked next.
			StartCoroutine(KindAnimation1());
			
		}
	}
	/// <summary>
	/// Same check as KindAnimation0 for the second answer column. A match here is the only path
	/// where a level 0 test is marked correct.
	/// </summary>
	IEnumerator KindAnimation1(){
		m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][0].ToString()).Find("Bg").gameObject.SetActive(false);
		m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][1].ToString()).Find("Bg").gameObject.SetActive(true);
		m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][1].ToString()).Find("Blue").gameObject.SetActive(true);
		m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][1].ToString()).Find("Blue").GetComponent<TextMesh>().text = m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][1].ToString()).GetComponent<TextMesh>().text;
		yield return new WaitForSeconds(0.3f);
		iTween.MoveTo(m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][1].ToString()).Find("Blue").gameObject, iTween.Hash("x", -2.25f, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds(0.55f);
		m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][1].ToString()).Find("Blue").gameObject.SetActive(false);

		// The second label holds the true count for the second column.
		int temp = int.Parse(m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][1].ToString()).GetComponent<TextMesh>().text);
		if(m_showCol[m_currentTest][1] % 2 == 0)
			m_squarePrefab.transform.Find("Bg").GetComponent<SpriteRenderer>().color = new Vector4(255 / 255f, 0, 255f / 255f, 255f / 255f);
		else 
			m_squarePrefab.transform.Find("Bg").GetComponent<SpriteRenderer>().color = Color.yellow;
		for(int i = 0; i < temp; i++){
			m_square = Instantiate(m_squarePrefab);
			m_square.name = i.ToString();
			m_square.transform.position = new Vector3(-2.25f, 3f - i * m_square.GetComponent<Renderer>().bounds.size.y, 0f);
			m_colorSquareList1.Add(m_square);
		}
		yield return new WaitForSeconds(0.3f);
		for(int i = 0; i < m_colorSquareList1.Count; i++){
			iTween.MoveTo(m_colorSquareList1[(m_colorSquareList1.Count - 1) - i], iTween.Hash("position", m_choiceSquareList1[i].transform.position, "time", 0.8f, "EaseType", "linear"));
		}
		yield return new WaitForSeconds(0.85f);
		for(int i = 0; i < m_colorSquareList1.Count; i++){
			m_colorSquareList1[i].transform.SetParent(m_coordinateAxis.transform);
		}

		//根据长度判断大方块的去留
		//大于
		if(m_colorSquareList1.Count > m_squareList1.Count){
			// The same excess-square handling as in KindAnimation0, applied to the second column's
			// lists.
			for(int j = 0;j < 5;j++){
				if(j % 2 == 0){
					for(int i = 0; i < m_colorSquareList1.Count - m_squareList1.Count; i++){
						m_colorSquareList1[i].SetActive(true);
					}
				}else{
					for(int i = 0; i < m_colorSquareList1.Count - m_squareList1.Count; i++){
						m_colorSquareList1[i].SetActive(false);
					}
				}
				yield return new WaitForSeconds(0.3f);
			}
			for(int i = 0; i < m_colorSquareList1.Count - m_squareList1.Count; i++){
				m_colorSquareList1[i].GetComponent<SpriteRenderer>().sortingOrder = 7;
				m_colorSquareList1[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 6;
				iTween.MoveTo(m_colorSquareList1[i], iTween.Hash("y", -5.3f + ((m_colorSquareList1.Count - m_squareList1.Count - 1) - i) * m_square.GetComponent<Renderer>().bounds.size.y, "time", 0.8f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds(0.8f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3(m_colorSquareList1[0].transform.position.x + 0.25f, 0f, 0f);
			Finish();
		}else if(m_colorSquareList1.Count < m_squareList1.Count){
			for(int j = 0;j < 5;j++){
				if(j % 2 == 0){
					for(int i = m_colorSquareList1.Count; i < m_squareList1.Count; i++){
						m_squareList1[i].SetActive(true);
					}
				}else{
					for(int i = m_colorSquareList1.Count; i < m_squareList1.Count; i++){
						m_squareList1[i].SetActive(false);
					}
				}
				yield return new WaitForSeconds(0.3f);
			}
			for(int i = m_colorSquareList1.Count; i < m_squareList1.Count; i++){
				m_squareList1[i].GetComponent<SpriteRenderer>().sortingOrder = 7;
				m_squareList1[i].transform.Find("Bg").GetComponent<SpriteRenderer>().sortingOrder = 6;
				iTween.MoveTo(m_squareList1[i], iTween.Hash("y", -5.3f + (i - m_colorSquareList1.Count) * m_squareList1[0].GetComponent<Renderer>().bounds.size.y, "time", 0.8f, "EaseType", "linear"));
			}
			yield return new WaitForSeconds(0.8f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3(m_squareList1[0].transform.position.x + 0.25f, 0f, 0f);
			Finish();
		}else{
			//一切正常，游戏往下走
			m_AnimalAndKind.transform.Find("Num" + m_showCol[m_currentTest][1].ToString()).Find("Bg").gameObject.SetActive(false);
			// Both bars matched: the graph fades to half alpha before the test is reported as
			// correct.
			iTween.ColorTo(m_coordinateAxis, iTween.Hash("a", 0.5f, "time", 0.3f, "EaseType", "linear"));
			iTween.ColorTo(m_choiceSquare, iTween.Hash("a", 0.5f, "time", 0.3f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.3f);
			m_currentTestIsCorrect = true;
			Finish();
		}
	}
}
