/**
 * 应用面积有关知识解决问题 完成方盒图
 * 变量：无
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Runs an area exercise. Each test shows an orange grid of m_Num columns by m_Num1 rows, plus
/// m_Num2 extra squares from level 1 up, and the learner must pick that many squares. Below level 2
/// the pick is made by hovering over or tapping a ten-wide grid of numbered squares. From level 2
/// it is typed as a tens digit and then a ones digit, and blue lines link the number to the chosen
/// squares. MouseActions sends input to MouseEnter, MouseExit and MouseDown, which hand off to
/// MoveRect either through an iTween callback or through FoundRect. MoveRect slides the picks onto
/// the targets and stacks any leftovers per column, then PlayerGo or MoveErrorRect ends in Finish.
/// </summary>
public class ApplyingAreaConceptsCompleteBoxManager : SectionManager {
	private GameObject m_BK;
	private GameObject m_BK_Up;			//背景板
	private GameObject m_BKsPrefab;

	private GameObject m_rectPrefab;
	/// <summary>
	/// Set in InitGameVariables to the prefab's "rect" width plus 0.01. The button grid uses it as
	/// its spacing, and the target grids use it minus 0.02.
	/// </summary>
	private float m_rectSize;			//方块大小
	/// <summary>
	/// Squares the learner picks from, named by their index. MouseDown trims this list to the
	/// chosen count, so the first count squares in reading order are the answer.
	/// </summary>
	private List<GameObject> m_rect = new List<GameObject>();
	/// <summary>
	/// Target grid cells. Cell n sits at column n % m_Num and row n / m_Num, counting rows upward
	/// from y = -4.5.
	/// </summary>
	private List<GameObject> m_rectDown = new List<GameObject>();
	/// <summary>
	/// Extra target squares. Each is named with its index followed by "000".
	/// </summary>
	private List<GameObject> m_testRect = new List<GameObject>();
	/// <summary>
	/// Unmatched squares. After MoveRect groups them, the list holds one lowest square per column,
	/// with the squares above it in that column as its children.
	/// </summary>
	private List<GameObject> m_errors = new List<GameObject>();

	/// <summary>
	/// Root of the per-test objects. NewTest destroys it, and PlayerGo and MoveErrorRect slide it
	/// up.
	/// </summary>
	private GameObject m_parent;

	private GameObject m_tipPrefab;
	private GameObject m_tip;			//数字框
	private GameObject m_lineLeftPrefab;
	private GameObject m_lineLeft;		//列数线段
	private GameObject m_lineDownPrefab;
	private GameObject m_lineDown;		//行数线段
	private GameObject m_lineLeftUp;
	private GameObject m_lineDownUp;

	private GameObject m_error;			//错误方块
	private GameObject m_lablePrifab;
	private GameObject m_lable;			//框框 显示面积

	private GameObject m_inputButtonPrefab;
	private GameObject m_inputButton;	//输入框
	private GameObject m_Button;		

	/// <summary>
	/// On tablets, the square that is highlighted and waiting for the confirm button (below level
	/// 2) or for release (level 2 and up).
	/// </summary>
	private GameObject m_iosClickObj;	//IOS当前选择方块

	/// <summary>
	/// Indexes the per-test arrays. Finish advances it, and progress is this value divided by
	/// m_maxTest.
	/// </summary>
	private int m_currentTest;					//当前测试序号
	private int m_maxTest = 7;					//测试最大值
	private bool m_currentTestIsCorrect;		//当前测试是否正确
	/// <summary>
	/// While true, MouseActions drops every event. NewTest sets it back to false.
	/// </summary>
	private bool m_duringAnimation;				//movement动画是否进行中
	private int m_currentLevel;
	/// <summary>
	/// Per test, in order: column count, row count and extra-square count. They are indexed by
	/// m_currentTest.
	/// </summary>
	private int[] m_Num = null ;
	private int[] m_Num1 = null ;
	private int[] m_Num2 = null ;
	private int[] m_Num3 = null ;

	/// <summary>
	/// Lines drawn by drawBundleLines. FoundRect destroys them once the squares are revealed.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine>();
	private Vector2[] linePoints = new Vector2[2]{Vector2.zero, Vector2.zero};
	private VectorLine line;

	/// <summary>
	/// The order matters: InitGameVariables reads m_rectPrefab, which LoadAssetBundle sets, and
	/// BuildSectionUI indexes the arrays that InitGameVariables fills.
	/// </summary>
	void Start () {
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update () {
	}

	/// <summary>
	/// Loads the prefabs and gives every TextMesh in them the default Chinese font and its
	/// material. This includes the ten digit keys under "inputButton", so every instance made later
	/// shows Chinese text.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;

		m_BK = p_assetBundle.LoadAsset<GameObject> ("Section3_BK");
		m_BK_Up = p_assetBundle.LoadAsset<GameObject>("Section3_BK_0");
		m_BKsPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_BKs");

		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_rect");

		m_tipPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_tip");
		m_tipPrefab.transform.Find("num").GetComponent<TextMesh>().font = font;
		m_tipPrefab.transform.Find("num").GetComponent<MeshRenderer>().material = font.material;
		m_lineLeftPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_lineLeft");
		m_lineLeftPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
		m_lineLeftPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;
		m_lineDownPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_lineDown");
		m_lineDownPrefab.transform.Find("text").GetComponent<TextMesh>().font = font;
		m_lineDownPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = font.material;

		m_lablePrifab = p_assetBundle.LoadAsset<GameObject>("Lable");
		m_lablePrifab.GetComponent<TextMesh>().font = font;
		m_lablePrifab.GetComponent<MeshRenderer>().material = font.material;
		m_inputButtonPrefab = p_assetBundle.LoadAsset<GameObject>("InputLine");
		m_inputButtonPrefab.transform.Find("one").Find("text").GetComponent<TextMesh>().font = font;
		m_inputButtonPrefab.transform.Find("one").Find("text").GetComponent<MeshRenderer>().material = font.material;
		m_inputButtonPrefab.transform.Find("ten").Find("text").GetComponent<TextMesh>().font = font;
		m_inputButtonPrefab.transform.Find("ten").Find("text").GetComponent<MeshRenderer>().material = font.material;
		m_inputButtonPrefab.transform.Find("inputButton").Find("text").GetComponent<TextMesh>().font = font;
		m_inputButtonPrefab.transform.Find("inputButton").Find("text").GetComponent<MeshRenderer>().material = font.material;
		for(int n=0;n<10;++n){
			m_inputButtonPrefab.transform.Find("inputButton").Find(n.ToString()).Find("text").GetComponent<TextMesh>().font = font;
			m_inputButtonPrefab.transform.Find("inputButton").Find(n.ToString()).Find("text").GetComponent<MeshRenderer>().material = font.material;
		}
	}

	/// <summary>
	/// Picks sizes for all m_maxTest tests up front. Random.Range on ints excludes its upper bound,
	/// so there are 3 to 6 columns and 2 to 5 rows.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel=GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest];
		m_Num1= new int[m_maxTest];
		m_Num2= new int[m_maxTest];
		m_Num3= new int[m_maxTest];
		for(int n=0;n<m_maxTest;++n){
			m_Num[n] = Random.Range(3,7);
			m_Num1[n] = Random.Range(2,6);
			// Extra squares appear only from level 1. Since columns times rows is at least 6, the
			// upper bound is the smaller of that product and 7, giving 1 to 6 extras; for 3×2 it
			// is Range(1,6), which gives 1 to 5.
			if(m_currentLevel>0){
				m_Num2[n] = Random.Range(1,(m_Num[n]*m_Num1[n]>7?7:m_Num[n]*m_Num1[n]));
				
			}
			// Draws the test again at the same index when the total target passes 30. For example,
			// 6×5 plus any extra makes at least 31. At level 0 the total is at most 30, which
			// matches the 30-square button grid.
			if(m_Num[n]*m_Num1[n]+m_Num2[n]-m_Num3[n]>30){
				n--;
			}
		}

		m_rectSize=m_rectPrefab.transform.Find("rect").GetComponent<Renderer>().bounds.size.x+0.01f;

		m_currentTestIsCorrect = true;
		//背景版
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite=m_BK.GetComponent<SpriteRenderer>().sprite;
		// Top background strip, fixed at y = 5.6.
		GameObject BK_T = GameObject.Instantiate(m_BK_Up);
		BK_T.transform.position=new Vector3(0.0f,5.6f,0.0f);
		//右方装饰品
		GameObject fatherBKs = GameObject.Instantiate(m_BKsPrefab);
	}

	/// <summary>
	/// Builds one test under m_parent: the target grid, its two dimension lines, the extra squares
	/// and the answer squares.
	/// </summary>
	protected override void BuildSectionUI()
	{
		m_parent = new GameObject("Parent");
		//矩阵
		for(int n=0; n<m_Num[m_currentTest]*m_Num1[m_currentTest];n++){
			m_rectDown.Add(GameObject.Instantiate(m_rectPrefab));
			m_rectDown[n].transform.SetParent(m_parent.transform);
			m_rectDown[n].name = n.ToString();
			// For m_Num = 4 and n = 5, the cell lands at column 1, row 1. The grid is horizontally
			// centred on x = 0 and grows upward from y = -4.5.
			m_rectDown[n].transform.position = new Vector3(-m_Num[m_currentTest]*m_rectSize/2+(m_rectSize-0.02f)*(n%m_Num[m_currentTest]),-4.5f+(m_rectSize-0.02f)*(n/m_Num[m_currentTest]),0);
			m_rectDown[n].transform.Find("orange").gameObject.SetActive(true);
			m_rectDown[n].transform.Find("rect").gameObject.SetActive(false);
		}
		//行数线段
		m_lineDown = GameObject.Instantiate(m_lineDownPrefab);
		// The bottom line runs from 0.4 left of the first column to 0.4 right of the last column.
		// Its "line" child is scaled to the gap from R's local x less 0.32, and the text shows the
		// column count.
		m_lineDown.transform.position = new Vector3(m_rectDown[0].transform.position.x-0.4f,m_rectDown[0].transform.position.y-0.6f,0);
		m_lineDown.transform.Find("R").transform.position = new Vector3(m_rectDown[m_Num[m_currentTest]-1].transform.position.x+0.4f,m_rectDown[0].transform.position.y-0.6f,0);
		float fScale = (m_lineDown.transform.Find("R").localPosition.x-0.32f)/m_lineDown.transform.Find("line").GetComponent<Renderer>().bounds.size.x;
		m_lineDown.transform.Find("line").localScale = new Vector3(fScale,1,1);
		m_lineDown.transform.SetParent(m_parent.transform);
		m_lineDown.transform.Find("text").GetComponent<TextMesh>().text = m_Num[m_currentTest].ToString();
		m_lineDown.transform.Find("text").position = new Vector3(m_lineDown.transform.Find("line").position.x+m_lineDown.transform.Find("line").GetComponent<Renderer>().bounds.size.x/2,m_lineDown.transform.Find("text").position.y,0);
		//列数线段
		m_lineLeft = GameObject.Instantiate(m_lineLeftPrefab);
		// The left line runs vertically from just below the first row to 0.4 above the top row. It
		// is scaled the same way and shows the row count.
		m_lineLeft.transform.position = new Vector3(m_rectDown[0].transform.position.x-0.6f,m_rectDown[0].transform.position.y-0.4f,0);
		m_lineLeft.transform.Find("R").transform.position = new Vector3(m_rectDown[0].transform.position.x-0.6f,m_rectDown[m_rectDown.Count-1].transform.position.y+0.4f,0);
		fScale = (m_lineLeft.transform.Find("R").position.y-m_lineLeft.transform.Find("L").position.y-0.32f)/m_lineLeft.transform.Find("line").GetComponent<Renderer>().bounds.size.y;
		m_lineLeft.transform.Find("line").localScale = new Vector3(fScale,1,1);
		m_lineLeft.transform.SetParent(m_parent.transform);
		m_lineLeft.transform.Find("text").GetComponent<TextMesh>().text = m_Num1[m_currentTest].ToString();
		m_lineLeft.transform.Find("text").position = new Vector3(m_lineLeft.transform.Find("text").position.x,m_lineLeft.transform.Find("line").position.y+m_lineLeft.transform.Find("line").GetComponent<Renderer>().bounds.size.y/2,0);
		//test 矩阵
		for(int n=0; n<m_Num2[m_currentTest];n++){
			m_testRect.Add(GameObject.Instantiate(m_rectPrefab));
			m_testRect[m_testRect.Count-1].transform.SetParent(m_parent.transform);
			m_testRect[m_testRect.Count-1].name = n.ToString()+"000";
			// Extras start one step right of the last grid cell, which is the top-right cell. They
			// continue rightward and drop one row every m_Num squares.
			m_testRect[m_testRect.Count-1].transform.position = new Vector3(m_rectDown[m_rectDown.Count-1].transform.position.x+(n%m_Num[m_currentTest]+1)*(m_rectSize-0.02f),m_rectDown[m_rectDown.Count-1].transform.position.y-(m_rectSize-0.02f)*(n/m_Num[m_currentTest]),0);
			m_testRect[m_testRect.Count-1].transform.Find("orange").gameObject.SetActive(true);
			m_testRect[m_testRect.Count-1].transform.Find("rect").gameObject.SetActive(false);
		}
		//按钮矩阵
		int max=30;
		if(m_currentLevel>0){
			max=m_currentLevel==1?40:99;
		}
		for(int n=0; n<max;n++){
			m_rect.Add(GameObject.Instantiate(m_rectPrefab));
			m_rect[n].transform.SetParent(m_parent.transform);
			m_rect[n].name = n.ToString();
			// Ten squares per row with full m_rectSize spacing. Rows start at y = 3.5 and go
			// downward, so index n is row n / 10 and column n % 10.
			m_rect[n].transform.position = new Vector3(-10*m_rectSize/2+m_rectSize*(n%10),
			                                           3.5f-m_rectSize*(n/10),0);
			// From level 2 the squares start hidden with their highlight on, and FoundRect reveals
			// them. Below that, each square gets a collider and OnMouseAction so it raises its own
			// mouse events.
			if(m_currentLevel>1){
				m_rect[n].transform.Find("enter").gameObject.SetActive(true);
				m_rect[n].SetActive(false);
			}else{
				m_rect[n].AddComponent<BoxCollider2D>().size = new Vector2(m_rectSize,m_rectSize);
				m_rect[n].AddComponent<OnMouseAction>();
			}
		}
		//lvl2 and lvl3
		if(m_currentLevel > 1){
			m_lable =  GameObject.Instantiate (m_lablePrifab);
			m_lable.transform.position = new Vector3(0,2.2f,0);
			m_lable.GetComponent<TextMesh>().text = string.Empty;
			m_inputButton = GameObject.Instantiate(m_inputButtonPrefab);
			m_inputButton.transform.position = m_lable.transform.position;
			// m_Button is the keypad. MouseDown moves it between the tens slot and the ones slot.
			m_Button = m_inputButton.transform.Find("inputButton").gameObject;
		}

		m_currentTestIsCorrect = true;
		p_player.transform.localScale = new Vector3(0.6f,0.6f,0.0f);
		p_player.transform.position=new Vector3(-9.0f,-5.0f,0.0f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}

	/// <summary>
	/// The animation guard runs before the base handler, and the p_blocked check runs after it.
	/// Redo is handled before the status-bar filter, so it still works if the redo button sits in
	/// the status bar.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation) {
			return;
		}

		base.MouseActions(sender,eventString);

		if (p_blocked) {
			return;
		}

		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}

		// Ignore status bar
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		// On tablet platforms, mouseenter event (show) is shared with touchdown event, mouseexit event (hide) is removed, making events: touchdown (show), drag (exit hide)
		if (ResourceManager.Instance.isTablet) {
			// Handle clicking on all current clickable objects
			if (sender != p_iOSConfirmButton) {
				// Below level 2, a touch only previews a count. The learner commits with the
				// confirm button, which calls MouseDown on m_iosClickObj.
				if(m_currentLevel < 2){
					if (eventString == "enter" || eventString == "down") {
						if (m_iosClickObj) {
							MouseExit(m_iosClickObj);
						}
						m_iosClickObj = sender;
						MouseEnter(sender);
						
						ChangeiOSConfirmButton(true);
					}
				}else{
					// From level 2, a touch highlights a key, dragging off clears it, and lifting
					// the finger presses the last highlighted key, with no confirm step.
					if (eventString == "down") {
						if (m_iosClickObj) {
							MouseExit(m_iosClickObj);
						}
						
						MouseEnter(sender);
						m_iosClickObj = sender;
					}
					if (eventString == "exit") {
						if (m_iosClickObj && m_iosClickObj == sender) {
							MouseExit(m_iosClickObj);
							m_iosClickObj = null;
						}
					}if (eventString == "up") {
						if (m_iosClickObj) {
							MouseDown(m_iosClickObj);
							m_iosClickObj = null;
						}
					}
				}
				

				}
			// Handle clicking on confirm button
			if (sender == p_iOSConfirmButton && eventString == "down") {				
				// Confirm
				MouseDown(m_iosClickObj);
			
				// Locks input until the next NewTest.
				m_duringAnimation = true;
				ChangeiOSConfirmButton(false);
				
			}
		} else {
			// Handle clicking directly by mouse
			if (eventString == "enter") {
				MouseEnter(sender);
			}
			
			if (eventString == "exit") {
				MouseExit(sender);
			}
			
			if (eventString == "down") {
				MouseDown(sender);
			}
		}
	}
	//down
	private void MouseDown(GameObject sender){
		if(m_currentLevel < 2){
			m_duringAnimation = true;
			int count = int.Parse(sender.name)+1;
			m_tip.SetActive(false);
			//lvl1
			for(int n=0; n<m_rect.Count;n++){
				// Every remaining square loses its collider, so nothing can be picked again during
				// the animation.
				Destroy(m_rect[n].GetComponent<BoxCollider2D>());
				Destroy(m_rect[n].GetComponent<OnMouseAction>());
				if(n<count){
					m_rect[n].transform.Find("enter").gameObject.SetActive(true);
				}else{
					Destroy(m_rect[n]);
					// Removing the square shifts later items down, so n-- makes the loop recheck
					// the same index.
					m_rect.Remove(m_rect[n]);
					n--;
				}
			}
			// The move has no target, so it only serves as a 0.5 s delay. Its completion callback
			// is MoveRect.
			iTween.MoveTo(this.gameObject,iTween.Hash("time",0.5f,"oncomplete","MoveRect","onCompleteTarget",this.gameObject));
		}else{
			MouseExit(sender);
			// "break" is a child of the keypad that shows only after a tens digit has been
			// entered. Pressing it hides itself and returns the keypad to tens entry, clearing the
			// ones text.
			if(sender.name=="break"){
				sender.transform.Find("enter").gameObject.SetActive(false);
				sender.SetActive(false);
								//变换输入框
							m_Button.transform.position = new Vector3(m_inputButton.transform.Find("ten").position.x,m_Button.transform.position.y,0);
							m_Button.transform.Find("text").GetComponent<TextMesh>().text="十位";
							m_inputButton.transform.Find("one").Find("text").GetComponent<TextMesh>().text=string.Empty;
							m_inputButton.transform.Find("one").Find("inpu").gameObject.SetActive(false);
							m_inputButton.transform.Find("ten").Find("inpu").gameObject.SetActive(true);
			}else{		
							// The keypad's own text tracks which digit comes next. "十位" means the
							// tens digit, so this press stores the tens digit and moves the keypad
							// to the ones slot.
							if(m_Button.transform.Find("text").GetComponent<TextMesh>().text=="十位"){
									//变换输入框
										m_Button.transform.position = new Vector3(m_inputButton.transform.Find("one").position.x,m_Button.transform.position.y,0);
										m_Button.transform.Find("text").GetComponent<TextMesh>().text="个位";
										m_Button.transform.Find("break").gameObject.SetActive(true);
										m_inputButton.transform.Find("ten").Find("text").GetComponent<TextMesh>().text=sender.name;
										m_inputButton.transform.Find("ten").Find("inpu").gameObject.SetActive(false);
										m_inputButton.transform.Find("one").Find("inpu").gameObject.SetActive(true);
							}else{
								//lvl1 lvl2
								m_duringAnimation = true;
								m_inputButton.transform.Find("one").Find("text").GetComponent<TextMesh>().text=sender.name;
								// Combines the two digits; for example, 3 then 6 gives 36. If both
								// digits are 0, m_rect ends up empty and MoveRect counts every
								// target as an error.
								int count = int.Parse(m_inputButton.transform.Find("ten").Find("text").GetComponent<TextMesh>().text)*10+int.Parse(sender.name);
								for(int n=0; n<m_rect.Count;n++){
									if(n<count){
										continue;
									}else{
										Destroy(m_rect[n]);
										m_rect.Remove(m_rect[n]);
										n--;
									}
								}
								m_lable.GetComponent<TextMesh>().text=count.ToString();
								Destroy(m_inputButton);
								StartCoroutine(FoundRect());
							}
			}
		}
	}

	/// <summary>
	/// Below level 2, hovering over square k shows a tip reading k+1 at that square and highlights
	/// squares 0 to k in reading order. For example, square "23" lights two full rows and four
	/// more.
	/// </summary>
	private void MouseEnter(GameObject sender){
		if(m_currentLevel < 2){
			int count = int.Parse(sender.name)+1;
			if(!m_tip){
				// The tip is created once and reused. It is not under m_parent, so it survives
				// NewTest, which only hides it.
				m_tip = GameObject.Instantiate(m_tipPrefab);
			}else{
				m_tip.SetActive(true);
			}
			m_tip.transform.Find("num").GetComponent<TextMesh>().text = count.ToString();
			m_tip.transform.position = sender.transform.position;
			for(int n=0; n<count; n++){
				m_rect[n].transform.Find("enter").gameObject.SetActive(true);
			}
		}else{
			sender.transform.Find("enter").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Below level 2 this clears every highlight, because MouseEnter may have lit many squares.
	/// From level 2 it clears only the sender.
	/// </summary>
	private void MouseExit(GameObject sender){
		if(m_currentLevel < 2){
			if(m_tip){
				m_tip.SetActive(false);
			}
			for(int n=0; n<m_rect.Count; n++){
				m_rect[n].transform.Find("enter").gameObject.SetActive(false);
			}
		}else{
			sender.transform.Find("enter").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, but the lists are cleared at once, so
	/// BuildSectionUI refills them from empty. Input unlocks only after the rebuild.
	/// </summary>
	protected override void NewTest () {
		Destroy(m_parent);
		if (m_error) {
			Destroy(m_error);
		}
		m_rect.Clear();
		m_rectDown.Clear();
		m_errors.Clear();
		m_testRect.Clear();
		if (m_tip) {
			m_tip.SetActive(false);
		}
		if (m_inputButton) {
			Destroy (m_inputButton);
		}
		BuildSectionUI();
		m_duringAnimation = false;
	}

	/// <summary>
	/// Rebuilds the same test, because m_currentTest is unchanged, and hides the tablet confirm
	/// button first.
	/// </summary>
	private void RedoCurrentTest()
	{
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = false;
		
		NewTest();
	}

	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	//判断过关与否
	private void Finish(){
		p_player.SetActive(true);
		if (m_currentTestIsCorrect) {
			++m_currentTest;
			float progress = (float) m_currentTest / m_maxTest;
			UpdatePlayerOnSuccess();
			//更新状态条
			UpdateStatusBarOnSuccess(progress);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	//画矩阵
	IEnumerator FoundRect(){
		yield return new WaitForSeconds(0.25f);
		iTween.MoveBy(m_lable,iTween.Hash("y",-2.5f,"easeType", "linear", "time",0.5,"oncomplete","DrawLine","onCompleteTarget",this.gameObject));
		yield return new WaitForSeconds(0.55f);
		drawBundleLines(m_rect,m_lable);
		yield return new WaitForSeconds(0.1f);
		for(int n=0;n<m_rect.Count;++n){
			m_rect[n].SetActive(true);
		}
		yield return new WaitForSeconds(0.5f);
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		Destroy(m_lable);
		StartCoroutine(MoveRect());
	}

	//画谜底
	IEnumerator MoveRect(){
		if(m_rect.Count!=m_rectDown.Count+m_testRect.Count){
			m_currentTestIsCorrect = false;
			m_error = new GameObject("ErrorRect");
		}
		// Too few picks: they fill targets in order, grid cells first and then extras. Any targets
		// left uncovered become errors.
		if(m_rectDown.Count+m_testRect.Count>m_rect.Count){
			for(int n=0;n<m_rectDown.Count+m_testRect.Count;++n){
				if(n<m_rect.Count){
					if(n<m_rectDown.Count){//移动至粉色位置
						iTween.MoveTo(m_rect[n],iTween.Hash("position",m_rectDown[n].transform.position,"easeType","linear","time",1));
					}else{
						iTween.MoveTo(m_rect[n],iTween.Hash("position",m_testRect[n-m_rectDown.Count].transform.position,"easeType","linear","time",1));
					}
					// Waits 1.25 s after the last grid cell's move starts, which covers the 1 s
					// move, before the extras fill.
					if(n==m_rectDown.Count-1){
						yield return new WaitForSeconds(1.25f);
					}
				}else{
					if(n<m_rectDown.Count){
						m_rectDown[n].transform.SetParent(m_error.transform);
						m_errors.Add(m_rectDown[n]);
					}else{
						m_testRect[n-m_rectDown.Count].transform.SetParent(m_error.transform);
						m_errors.Add(m_testRect[n-m_rectDown.Count]);
					}
				}
			}
			for(int n=0;n<m_errors.Count;++n){
				for(int i=n+1;i<m_errors.Count;++i){
					// Groups uncovered targets by column, using the parsed name modulo m_Num. The
					// higher square becomes a child of the lower one, which stays at index n, and
					// the higher one leaves the list. For m_Num = 4, cells "9" and "13" share
					// column 1, so 13 hangs under 9.
					if(int.Parse(m_errors[n].name)%m_Num[m_currentTest]==int.Parse(m_errors[i].name)%m_Num[m_currentTest]&&int.Parse(m_errors[i].name)<100){
						if(m_errors[n].transform.position.y<m_errors[i].transform.position.y){
							m_errors[i].transform.SetParent(m_errors[n].transform);
						}else{
							GameObject Temp = m_errors[n];
							m_errors[n] = m_errors[i];
							m_errors[i] = Temp;
							m_errors[i].transform.SetParent(m_errors[n].transform);
						}
						m_errors.Remove(m_errors[i]);
						i--;
					}
				}
			}
		}else{
			// Too many or exactly enough: picks beyond the target count become errors, and the
			// rest move onto targets.
			for(int n=0;n<m_rect.Count;++n){
				if(n<m_rectDown.Count+m_testRect.Count){
					if(n<m_rectDown.Count){//移动至粉色位置
						iTween.MoveTo(m_rect[n],iTween.Hash("position",m_rectDown[n].transform.position,"easeType","linear","time",1));
					}else{
						iTween.MoveTo(m_rect[n],iTween.Hash("position",m_testRect[n-m_rectDown.Count].transform.position,"easeType","linear","time",1));
					}
					if(n==m_rectDown.Count-1){
						yield return new WaitForSeconds(1.25f);
					}
				}else{
					m_rect[n].transform.SetParent(m_error.transform);
					m_errors.Add(m_rect[n]);
				}
			}
			for(int n=0;n<m_errors.Count;++n){
				for(int i=n+1;i<m_errors.Count;++i){
					// Leftover picks are grouped by their button-grid column, which is the name
					// modulo 10, using the same lower-square-is-parent rule.
					if(int.Parse(m_errors[n].name)%10==int.Parse(m_errors[i].name)%10){
						if(m_errors[n].transform.position.y<m_errors[i].transform.position.y){
							m_errors[i].transform.SetParent(m_errors[n].transform);
						}else{
							GameObject Temp = m_errors[n];
							m_errors[n] = m_errors[i];
							m_errors[i] = Temp;
							m_errors[i].transform.SetParent(m_errors[n].transform);
						}
						m_errors.Remove(m_errors[i]);
						i--;
					}
				}
			}
		}
		// The test is correct only if nothing is left over. After a 1 s delay it continues to
		// PlayerGo or MoveErrorRect.
		if(m_errors.Count>0){
			m_currentTestIsCorrect=false;
		}else{
			m_currentTestIsCorrect =true;
		}
		if(m_currentTestIsCorrect){
			iTween.MoveTo(this.gameObject,iTween.Hash("time",1,"oncomplete","PlayerGo","onCompleteTarget",this.gameObject));
		}else{
			iTween.MoveTo(this.gameObject,iTween.Hash("time",1,"oncomplete","MoveErrorRect","onCompleteTarget",this.gameObject));
		}
	}


	/// <summary>
	/// Slides the whole test up by 3 over 1 s, then calls Finish.
	/// </summary>
	void PlayerGo(){
		iTween.MoveTo(m_parent,iTween.Hash("y",3.0f,"easeType","linear","time",1,"oncomplete","Finish","onCompleteTarget",this.gameObject));
	}

	/// <summary>
	/// Drops each column root to y = -5.4, and its children follow. The beacon is placed at the
	/// leftmost error's x. The error squares hang under m_error, not m_parent, so they stay in view
	/// while the parent slides up.
	/// </summary>
	void MoveErrorRect(){
		float position=m_errors[0].transform.position.x;
		for(int n=0;n<m_errors.Count;n++){
			iTween.MoveTo(m_errors[n],iTween.Hash("y",-5.4f,"easeType","linear","time",1));
			if(position>m_errors[n].transform.position.x){
				position=m_errors[n].transform.position.x;
			}
		}
		p_beaconMiddle.transform.position=new Vector3(position,0.0f,0.0f);
		iTween.MoveTo(m_parent,iTween.Hash("y",3.0f,"easeType","linear","time",1,"oncomplete","Finish","onCompleteTarget",this.gameObject));
	}

	// Bundle
	//绘线
	private void drawBundleLines(List<GameObject> t1, GameObject t2) {
			VectorLine.Destroy(ListLines);
			ListLines.Clear();
			for (int i = 0; i < t1.Count; i++) {
				linePoints[0] = new Vector2(t2.transform.position.x, t2.transform.position.y + 0.5f);
				linePoints[1] = new Vector2(t1[i].transform.position.x,t1[i].transform.position.y-0.4f);
				line = new VectorLine ("Line", linePoints, p_defaultMaterial, 0.025f);
				line.SetColor (Color.blue);
				line.Draw();
				ListLines.Add (line);
			}
			
		// Puts the Vectrosity canvas in world space with sorting order 11, so the lines draw above
		// the sprites.
		if (GameObject.Find("VectorCanvas")) {
			GameObject vectorCanvas = GameObject.Find("VectorCanvas");
			// this line may only be needed if there was zoom on Canvas
			vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			// render on top of everything
			vectorCanvas.GetComponent<Canvas>().sortingOrder = 11;
		}
	}
}
