/*
 * Runs one exercise section on area and perimeter. A set of target blocks, and on perimeter levels
 * a set of target pins, is shown; the player picks a rectangle on a 5 by 8 grid of guide cells,
 * and the blocks or pins fly into that rectangle to show whether the sizes match. Start loads the
 * prefabs, draws a width and height for every test, and builds the scene. Hover and press events
 * then preview and commit a selection, which starts the MoveCube or MoveWire coroutine. Those
 * coroutines end in PassTrouble or Failing, which report through Finish, and NewTest destroys
 * every spawned object and rebuilds the scene for m_currentTest.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The level read from GameController sets the mode: levels 0 and 1 compare area with blocks, level
/// 2 compares perimeter with pins, and levels 3 and 4 compare area and then perimeter.
/// </summary>
public class AreaPerimeterSelectShapeManager : SectionManager {
	
	/// <summary>
	/// These scene templates are cloned from the prefabs once per test in BuildSectionUI and parked
	/// off-screen, and each object in play is cloned from them; NewTest destroys them along with
	/// everything else.
	/// </summary>
	GameObject m_bj;		//背景对象
	GameObject m_cube;		//小方块对象
	GameObject m_bluebd;	//蓝色板对象
	GameObject m_pole;		//竖木块对象
	GameObject m_text;		//文本对象
	GameObject m_wire;		//针对象
	GameObject m_number;	//数字
	GameObject m_bd;		//遮罩
	
	//图片对象
	GameObject m_bjPrefabs;		//背景图片
	GameObject m_cubePrefabs;	//小方块图片
	GameObject m_bluebdPrefabs;	//蓝色板图片
	GameObject m_polePrefabs;	//竖木块图片
	GameObject m_textPrefabs;	//文本图片
	GameObject m_wirePrefabs;	//针图片
	GameObject m_numberPrefabs;	//数字
	GameObject m_bdPrefabs;     //图片
	
	/// <summary>
	/// Guide cells, 40 of them in row-major order (index row*8+col), which MouseEnter, MouseDown
	/// and MoveCube index directly.
	/// </summary>
	List<GameObject> m_listTopicCube = new List<GameObject>();		//新生成方块
	/// <summary>
	/// Guide pins for the chosen rectangle in outline order (left side, bottom, right side, top),
	/// as built by InitTopicWire.
	/// </summary>
	List<GameObject> m_listTopicWire = new List<GameObject>();		//新生成针
	/// <summary>
	/// Target blocks for the current test; Count is the area the player must match.
	/// </summary>
	List<GameObject> m_listCubeY = new List<GameObject>();			//生成正确方块
	List<GameObject> m_listText = new List<GameObject>();			//文本图片
	/// <summary>
	/// Target pins; Count is the perimeter the player must match in MoveWire.
	/// </summary>
	List<GameObject> m_listWire = new List<GameObject>();			//生成针
	List<GameObject> m_listPole = new List<GameObject> ();			//长方形
	 
	float m_wirew;		//针宽
	float m_cubeW;		//方块宽
	float m_cubeH;		//方块高
	int m_click;		//鼠标点击次数
	int m_cubeDown;		//移到临界线上方块的个数
	int m_wireDown;		//移到临界线上针的个数
	
	GameObject m_obj;
	/// <summary>
	/// Last hovered or pressed guide cell; the tablet confirm button commits this cell.
	/// </summary>
	GameObject m_obj2;
	
	int m_currentTest;							// index of the current test
	bool m_currentTestIsCorrect;				// indicates if the current test was answered correctly
	bool m_duringAnimation = false;				// if the user is dragging is piece around, don't let him do anything
	int m_currentLevel;							// current level
	int m_maxTest = 7;							// the maximum amount of tests

	/// <summary>
	/// One width and one height per test, filled m_maxTest times by InitGameVariables and read at
	/// index m_currentTest, so m_currentTest must stay below m_maxTest whenever BuildSectionUI
	/// runs.
	/// </summary>
	List<int> m_listcubecountX = new List<int> ();
	List<int> m_listcubecountY = new List<int> ();
	int m_cubeCountX;	//小方块生成个数横向
	int m_previousCubeCountX;   //记录前一张的小方块横向
	int m_cubeCountY;	//小方块生成个数纵向
	int m_previousCubeCountY;   //记录前一张的小方块的纵向
	int m_cubeCount;	//小方块生成数量总数
	
	/// <summary>
	/// Order matters: the bundle must be loaded before InitAllfont edits the text prefab and before
	/// BuildSectionUI clones prefabs, and the size lists must be filled before BuildSectionUI reads
	/// them.
	/// </summary>
	void Start() {
		this.BuildCommonUI();
		
		this.LoadAssetBundle();
		this.InitGameVariables();
		
		this.m_currentTest = 0;
		this.InitAllfont ();
		this.BuildSectionUI();
	}
	
	void Update() {
	}
	
	// load assets
	override protected void LoadAssetBundle() {
		m_bjPrefabs = this.p_assetBundle.LoadAsset<GameObject>("BG_section3_bj");
		m_cubePrefabs = this.p_assetBundle.LoadAsset<GameObject>("section3_cube");
		m_bluebdPrefabs = this.p_assetBundle.LoadAsset<GameObject>("section3_bluebd");
		m_polePrefabs = this.p_assetBundle.LoadAsset<GameObject>("section3_pole");
		m_textPrefabs = this.p_assetBundle.LoadAsset<GameObject>("section3_text");
		m_wirePrefabs = this.p_assetBundle.LoadAsset<GameObject>("section3_wire");
		m_numberPrefabs = this.p_assetBundle.LoadAsset<GameObject>("section3_number");
		m_bdPrefabs = this.p_assetBundle.LoadAsset<GameObject>("section3_bd");
	}
	
	override protected void InitGameVariables() {
		this.m_currentLevel = GameController.Instance.currentLevel;
		// Every test size is drawn up front, so each test index has its entry before the first
		// build.
		for ( int i = 0; i < m_maxTest; i ++) {
			InitCubeCount();
		}
	}
	
	/// <summary>
	/// Picks one round's size: width in 1..4 and height in 1..7, since Random.Range with ints
	/// excludes the upper bound. m_previousCubeCountX and m_previousCubeCountY keep their values across calls, so each round's
	/// width and height differ from the round before.
	/// </summary>
	void InitCubeCount(){
		do {
			do {
				m_cubeCountX = UnityEngine.Random.Range(1,5);
			} while (m_cubeCountX == m_previousCubeCountX);
			m_previousCubeCountX = m_cubeCountX;
			
			do  {
				m_cubeCountY = UnityEngine.Random.Range(1,8);
			} while (m_cubeCountY == m_previousCubeCountY);
			m_previousCubeCountY = m_cubeCountY;
			m_cubeCount = m_cubeCountX * m_cubeCountY;
		} while (m_cubeCount > 20 && m_cubeCount%4 != 0);
		m_listcubecountX.Add(m_cubeCountX);
		m_listcubecountY.Add(m_cubeCountY);
	}

	//初始化主方块
	void InitCube(int a, int b){
		// Spawns the a*b target blocks face-up (child 0 only), then lays out target pins for a
		// rectangle with the same area.
		int c = a * b;
		for (int i = 0; i < a*b; i++) {
			GameObject cube = GameObject.Instantiate(m_cube);
			cube.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = true;
			cube.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = false;
			cube.transform.GetChild (2).GetComponent<SpriteRenderer> ().enabled = false;
			switch(m_currentLevel){
			case 0:
				// Blocks wrap in rows of 15 from the top-left: block 17 goes to column 2 of row 1.
				// Level 2 has no case here, so its blocks keep the template's off-screen position.
				cube.transform.position = new Vector2 (-4.96f + m_cubeW * (i%15), 4.66f - m_cubeH * (i/15));
				break;
			case 1:
				cube.transform.position = new Vector2 (-4.96f + m_cubeW * (i%15), 4.66f - m_cubeH * (i/15));
				break;
			case 3:
				cube.transform.position = new Vector2 (-4.96f + m_cubeW * (i%15), 4.66f - m_cubeH * (i/15));
				break;
			case 4:
				cube.transform.position = new Vector2 (-4.96f + m_cubeW * (i%15), 4.66f - m_cubeH * (i/15));
				break;
			default:
				break;
			}
			m_listCubeY.Add(cube);
		}
		// Each matching InitWire call discards the previous pins, so the last matching divisor
		// wins: area 6 ends as InitWire(3,2), giving (3+2)*2 = 10 pins, and area 7 keeps
		// InitWire(1,7), giving 16. The pin target is the perimeter of this a by c/a rectangle,
		// not of the drawn width and height.
		if (c<20){
			if (c%1 == 0) {InitWire(1,c);}
			if (c%2 == 0) {InitWire(2,c/2);}
			if (c%3 == 0) {InitWire(3,c/3);}
		}else{
			// Given the size rules, an area here is 20, 24 or 28, each a multiple of 4; for
			// example, area 24 gives InitWire(4,6) and 20 pins.
			InitWire(4,c/4);
		}
	}

	void InitWire(int a, int b) {
		DesstroyList(m_listWire);			//删除之前生成的针
		int c = a*b;
		// One pin per unit edge of an a by b rectangle; child 1 is shown and child 0 hidden.
		for (int i = 0; i < (a + b )* 2; i++) {
			GameObject wire = GameObject.Instantiate(m_wire);
			wire.transform.GetChild (1).GetComponent<SpriteRenderer> ().enabled = true;
			wire.transform.GetChild (0).GetComponent<SpriteRenderer> ().enabled = false;
			m_listWire.Add(wire);
		}
		for (int i = 0; i < m_listWire.Count; i++) {
			// Pins wrap in rows of 15 spaced 0.3 apart, half a cell left of the block columns;
			// levels 0 and 1 have no case and keep the template's off-screen position.
			if (m_currentLevel == 2) {
				m_listWire[i].transform.position = new Vector2 (-4.96f - m_cubeW / 2 + m_cubeW * (i%15),3.8f - 0.3f * (i/15)); 
			}
			else if (m_currentLevel == 3 || m_currentLevel == 4) {
				m_listWire[i].transform.position = new Vector2 (-4.96f - m_cubeW / 2 + m_cubeW * (i%15),1.66f - 0.3f * (i/15)); 
			}
		}
	}
	
	//做长方形的针的引导放置
	void WirePosition(int a, int b) {
		//长方形放置
		m_bluebd.transform.position = new Vector2(m_listTopicCube[0].transform.position.x - m_cubeW /2, m_listTopicCube[0].transform.position.y + m_cubeH /2);
		// The hidden blue board stands for the chosen rectangle: its corner sits at the top-left
		// edge of guide cell 0, it is scaled b wide and a high, and its renderer bounds supply the
		// width and height used for the pins below.
		m_bluebd.transform.localScale = new Vector2(b,a);
		m_bluebd.GetComponent<SpriteRenderer>().enabled = false;
		//针放置
		for (int i = 0; i <m_listTopicWire.Count; i++) {
			// Each half holds a+b pins. Example a=2, b=3: pins 0-1 run down the left side, 2-4 run
			// left to right along the bottom, 5-6 run up the right side, and 7-9 run right to left
			// along the top, each 0.3 outside its edge and rotated to face it.
			if (i < m_listTopicWire.Count/2) {
				if (i < a) {
					m_listTopicWire[i].transform.position = new Vector2(m_bluebd.transform.position.x - 0.3f,m_bluebd.transform.position.y - m_cubeH * i);
					m_listTopicWire[i].transform.rotation = Quaternion.Euler(0,0,-90);
				}
				else{
					m_listTopicWire[i].transform.position = new Vector2(m_bluebd.transform.position.x + (i - a) * m_cubeW, m_bluebd.transform.position.y - m_bluebd.GetComponent<SpriteRenderer>().bounds.size.y - 0.3f);
					m_listTopicWire[i].transform.rotation = Quaternion.Euler(0,0,0);
				}
			}
			else if (i < a + m_listTopicWire.Count/2){
				m_listTopicWire[i].transform.position = new Vector2(m_bluebd.transform.position.x + m_bluebd.GetComponent<SpriteRenderer>().bounds.size.x + 0.3f, m_bluebd.transform.position.y - m_bluebd.GetComponent<SpriteRenderer>().bounds.size.y + m_cubeH * (i - m_listTopicWire.Count/2));
				m_listTopicWire[i].transform.rotation = Quaternion.Euler(0,0,90);
			}
			else{
				m_listTopicWire[i].transform.position = new Vector2(m_bluebd.transform.position.x + m_bluebd.GetComponent<SpriteRenderer>().bounds.size.x - (i - m_listTopicWire.Count/2  - a) * m_cubeW, m_bluebd.transform.position.y + 0.3f);
				m_listTopicWire[i].transform.rotation = Quaternion.Euler(0,0,180);
			}
			// Guide pins start at zero scale so MoveWire can grow them in with ScaleTo.
			m_listTopicWire[i].transform.localScale = new Vector2(0,0);
		}
	}
	
	//初始化引导方块
	void InitTopicCube(Vector2 vec) {
		// Builds the 5 by 8 selectable grid from vec. The name, CC followed by the row digit and
		// the column digit, is parsed back by the mouse handlers, which works because both stay
		// single digits; the list index row*8+col matches the name.
		for (int a = 0; a < 5; a++) {
			for (int b = 0; b < 8; b ++) {
				GameObject cube = GameObject.Instantiate(m_cube);
				cube.GetComponent<BoxCollider2D>().enabled = true;			//放置鼠标监听
				cube.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				cube.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				cube.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
				cube.name = "CC" + a.ToString() + "" + b.ToString() + "";	//命名
				cube.transform.position = new Vector2(vec.x + m_cubeW * b, vec.y - m_cubeH * a);
				m_listTopicCube.Add(cube);
			}
		}
	}

	//初始化引导针
	void InitTopicWire(int a, int b) {
		for (int i = 0; i < (a + b) * 2; i ++) {	//两次长加两次宽
			GameObject wire = GameObject.Instantiate(m_wire);
			wire.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			wire.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			m_listTopicWire.Add(wire);
		}
		// Positions are taken from guide cell 0, so InitTopicCube must have run first.
		WirePosition(a,b);
	}
	
	//生成长方形
	void InitPole(float a){
		// Stretches child 1 horizontally by a and shifts child 2 right by child 1's new width,
		// keeping child 2 at its end; the pole is listed for NewTest cleanup.
		GameObject pole = GameObject.Instantiate(m_pole);
		pole.transform.GetChild(1).transform.localScale = new Vector2(a,1);
		pole.transform.GetChild(2).transform.position = new Vector2(pole.transform.GetChild(2).transform.position.x + pole.transform.GetChild(1).GetComponent<SpriteRenderer>().bounds.size.x, pole.transform.GetChild(2).transform.position.y);
		m_listPole.Add(pole);
	}
	
	override protected void BuildSectionUI() {
		// Builds one test: clones the templates, measures cell and pin sizes from them, spawns
		// target blocks and pins for m_currentTest, adds the labels, and finally adds the guide
		// grid.
		this.p_beaconMiddle.transform.localScale = new Vector2(0.1f, 12.0f);
		this.p_player.GetComponent<SpriteRenderer>().sortingOrder = 20;
		this.p_player.transform.position = new Vector2 (-9, -4.3f);

		//生成游戏对象
		m_bj= GameObject.Instantiate(m_bjPrefabs, new Vector2(100,100),Quaternion.identity);
		// The background sprite is copied onto the scene's Background object; the clone itself
		// stays off-screen.
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_bj.GetComponent<SpriteRenderer>().sprite;
		// Templates park at (100,100), so clones that are never moved stay out of view.
		m_cube = GameObject.Instantiate(m_cubePrefabs, new Vector2(100,100),Quaternion.identity);
		m_bluebd = GameObject.Instantiate(m_bluebdPrefabs, new Vector2(100,100),Quaternion.identity);
		m_pole = GameObject.Instantiate(m_polePrefabs, new Vector2(100,100),Quaternion.identity);
		m_text = GameObject.Instantiate(m_textPrefabs, new Vector2(100,100),Quaternion.identity);
		m_wire = GameObject.Instantiate(m_wirePrefabs, new Vector2(100,100),Quaternion.identity);
		m_number = GameObject.Instantiate(m_numberPrefabs, new Vector2(100,100),Quaternion.identity);
		m_bd = GameObject.Instantiate(m_bdPrefabs, new Vector2(0,0),Quaternion.identity);
		// Cell size is measured before InitCube and InitWire, which space objects by it.
		m_cubeW = m_cube.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x;
		m_cubeH = m_cube.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y;
		m_wirew = m_wire.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y / 2;
		
		//初始化游戏对象
		InitCube(m_listcubecountX[m_currentTest],m_listcubecountY[m_currentTest]);
		// The area label's height follows the number of block rows: up to 15 blocks make one row
		// and 16 to 30 make two. On levels 3 and 4 the area label is added before the perimeter
		// label, and MoveCube and MoveWire rely on that order when they hide the second-to-last
		// and last labels.
		switch (m_currentLevel){
		case 0:
			if (m_listCubeY.Count <= 15) {
				InitWord("面积=",new Vector2(-6.82f,4.94f));
			}
			else if (m_listCubeY.Count <= 30 && m_listCubeY.Count > 15){
				InitWord("面积=",new Vector2(-6.82f,4.59f));
			}
			else{
				InitWord("面积=",new Vector2(-6.82f,3.4f));
			}
			break;
		case 1:
			if (m_listCubeY.Count <= 15) {
				InitWord("面积=",new Vector2(-6.82f,4.94f));
			}
			else if (m_listCubeY.Count <= 30 && m_listCubeY.Count > 15){
				InitWord("面积=",new Vector2(-6.82f,4.59f));
			}
			else{
				InitWord("面积=",new Vector2(-6.82f,3.4f));
			}
			break;
		case 2:
			InitWord("周长=",new Vector2(-6.82f,4f));
			break;
		case 3:
			if (m_listCubeY.Count <= 15) {
				InitWord("面积=",new Vector2(-6.82f, 5f));
				InitWord("周长=",new Vector2(-6.82f,1.97f));
			}
			else if (m_listCubeY.Count <= 30 && m_listCubeY.Count > 15){
				InitWord("面积=",new Vector2(-6.82f, 4.63f));
				InitWord("周长=",new Vector2(-6.82f,1.97f));
			}
			else{
				InitWord("面积=",new Vector2(-6.82f,4.14f));
				InitWord("周长=",new Vector2(-6.82f,1.97f));
			}
			break;
		case 4:
			if (m_listCubeY.Count <= 15) {
				InitWord("面积=",new Vector2(-6.82f, 5f));
				InitWord("周长=",new Vector2(-6.82f,1.97f));
			}
			else if (m_listCubeY.Count <= 30 && m_listCubeY.Count > 15){
				InitWord("面积=",new Vector2(-6.82f, 4.63f));
				InitWord("周长=",new Vector2(-6.82f,1.97f));
			}
			else{
				InitWord("面积=",new Vector2(-6.82f,4.14f));
				InitWord("周长=",new Vector2(-6.82f,1.97f));
			}
			break;
		default:
			break;
		}
		// This origin is the same point MoveCube packs blocks from, so blocks land on guide cells.
		InitTopicCube(new Vector2(-2.96f,-1.3f));
	}

	//实例化文本
	void InitWord(string str, Vector2 vec) {
		// Labels are kept in m_listText so NewTest removes them and the movers can hide them by
		// their place in the list.
		GameObject word = GameObject.Instantiate(m_text);
		word.GetComponent<TextMesh>().text = str;
		word.transform.position = vec;
		m_listText.Add(word);
	}
	
	//长方形引导转换数字
	void Inittext() {
			// Writes the blue board's x and y scale, which are the chosen column and row counts,
			// as two labels below and to the right of the board.
			GameObject text = GameObject.Instantiate(m_text);
			text.GetComponent<TextMesh>().text = this.m_bluebd.transform.localScale.x + "";
			text.transform.position = new Vector2(m_bluebd.transform.position.x + m_bluebd.GetComponent<SpriteRenderer>().bounds.size.x / 2, this.m_bluebd.transform.position.y - this.m_bluebd.GetComponent<SpriteRenderer>().bounds.size.y - 0.5f);
			GameObject text1 = GameObject.Instantiate(m_text);
			text1.GetComponent<TextMesh>().text = this.m_bluebd.transform.localScale.y + "";
			text1.transform.position = new Vector2(this.m_bluebd.transform.position.x + this.m_bluebd.GetComponent<SpriteRenderer>().bounds.size.x + 0.8f, this.m_bluebd.transform.position.y - this.m_bluebd.GetComponent<SpriteRenderer>().bounds.size.y /2 + 0.3f);
	}
	
	void RedoCurrentTest() {
		// Rebuilds the same test index, since only a correct Finish advances m_currentTest.
		m_currentTestIsCorrect = false;
		NewTest();
	}

	//pad用鼠标事件
	void iOSMouseActions(GameObject sender, string eventString){
		// Tablet flow: hovering a guide cell previews its rectangle and enables the confirm
		// button, and pressing confirm commits the last previewed cell held in m_obj2.
		if (sender != p_iOSConfirmButton) {
			m_obj = sender;
		}
		// Only the first two characters are compared, so every sender's name needs at least two
		// characters.
		string _name = sender.name.Substring(0,2);
		
		//如果不是按钮并且鼠标进去
		if(sender != p_iOSConfirmButton && _name == "CC" && eventString == "enter"){
			ChangeiOSConfirmButton(true);
			// The old preview is cleared first, because MouseEnter only adds highlights.
			MouseExit();
			m_obj = sender;
			MouseEnter(m_obj);
			m_obj2 =m_obj;
		}
		
		//如果点击按钮并且鼠标是按下状态
		if(sender == p_iOSConfirmButton){
			_name = m_obj2.name.Substring(0,2);
			if(_name == "CC" && eventString == "down"){
				// m_duringAnimation blocks MouseActions until NewTest clears it; pass and fail
				// leave it set.
				m_duringAnimation = true;
				ChangeiOSConfirmButton(false);
				MouseDown(m_obj2);
				// Level 2 measures perimeter only; on levels 3 and 4 the blocks go first, and
				// MoveCube chains to MoveWire on a match.
				if (m_currentLevel == 0 || m_currentLevel == 1){
					StartCoroutine(MoveCube(m_obj2));
				}
				if(m_currentLevel == 2){
					StartCoroutine (MoveWire (m_obj2));
				}
				if(m_currentLevel == 4 || m_currentLevel == 3) {
					StartCoroutine (MoveCube (m_obj2));
				}
			}
		}
	}

	protected override void MouseActions(GameObject sender, string eventString){
		// All input, redo included, is ignored while a move runs or a result is showing.
		if (m_duringAnimation) {
			return;	
		}
		
		base.MouseActions (sender, eventString);
		
		if(p_blocked) {
			return;
		}
		
		if (sender == this.p_redo && eventString == "down") {
			// redo current test
			RedoCurrentTest();
			ChangeiOSConfirmButton(false);
		}
		
		// Children of the status bar are left to the base class.
		if(sender.transform.parent == this.p_statusBar.transform) { // for clicking the magnifying glass
			return;
		}
		
		//pad
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender,eventString);
		} 
		else {
			// Desktop flow: enter previews, down commits the hovered cell at once, and exit clears
			// the preview.
			string _name = sender.name.Substring(0,2);
			
			if(_name == "CC" ){
				//鼠标进入
				if(eventString == "enter"){
					m_obj = sender;
					MouseEnter(m_obj);
					m_obj2 =m_obj;
				}
				
				//鼠标按下
				if(eventString == "down"){
					m_duringAnimation = true;
					m_obj2 = sender;
					MouseDown(m_obj2);
					if (m_currentLevel == 0 || m_currentLevel == 1){
						StartCoroutine(MoveCube(m_obj2));
					}
					if(m_currentLevel == 2){
						StartCoroutine(MoveWire(m_obj2));
					}
					if(m_currentLevel == 3 || m_currentLevel == 4) {
						StartCoroutine (MoveCube (m_obj2));
					}
				}
				
				//鼠标离开
				if(eventString == "exit"){
					MouseExit();
				}
			}
		}
	}
	
	//鼠标进入动作
	void MouseEnter(GameObject gameobj) {
		// Parses the row and column from the name and highlights child 2 of every cell from row 0,
		// column 0 through them. Example: CC23 gives i=3 and j=4, which is 12 cells at indices
		// m*8+n.
		int i = int.Parse(gameobj.name.Substring(2,1)) + 1;
		int j = int.Parse(gameobj.name.Substring(3,gameobj.name.Length-3)) + 1;
		for (int m = 0; m < i; m++) {
			for (int n = 0; n < j; n++) {
				m_listTopicCube[m*8+n].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				m_listTopicCube[m*8+n].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				m_listTopicCube[m*8+n].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
			}
		}
	}
	
	//鼠标按下动作
	void MouseDown(GameObject gameobj){
		// Applies the same highlight as MouseEnter, then turns off every guide collider so the
		// choice cannot change, and hides children 0 and 1 on all cells.
		int i = int.Parse(gameobj.name.Substring(2,1)) + 1;
		int j = int.Parse(gameobj.name.Substring(3,gameobj.name.Length-3)) + 1;
		for (int m = 0; m < i; m++) {
			for (int n = 0; n < j; n++) {
				m_listTopicCube[m*8+n].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = true;
				m_listTopicCube[m*8+n].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
				m_listTopicCube[m*8+n].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			}
		}
		for (int a = 0; a < m_listTopicCube.Count; a ++) {
			m_listTopicCube[a].GetComponent<BoxCollider2D> ().enabled = false;
			m_listTopicCube[a].transform.GetChild (0).GetComponent<SpriteRenderer>().sortingOrder = 10;
			m_listTopicCube[a].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			m_listTopicCube[a].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		}
	}
	
	//鼠标离开动作
	void MouseExit() {
		// Resets only cells whose collider is still on, so after MouseDown the committed selection
		// stays as it is.
		for (int i = 0; i < m_listTopicCube.Count; i++) {
			if(m_listTopicCube[i].GetComponent<BoxCollider2D>().enabled == true) {
				m_listTopicCube[i].transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
				m_listTopicCube[i].transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
				m_listTopicCube[i].transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
			}
		}
	}

	/*-----小方块移动-----*/
	IEnumerator MoveCube(GameObject gameobj){
		//鼠标点击了几个小方块
		int i = int.Parse(gameobj.name.Substring(2,1)) + 1;
		// m_cubeDown is the area of the chosen i by j rectangle.
		int j = int.Parse(gameobj.name.Substring(3,gameobj.name.Length-3)) + 1;
		m_cubeDown = i * j;
		//将小方块放到橙色小方块位置
		for (int a = 0; a < m_listCubeY.Count; a++) {
			// Blocks are packed column by column down the i chosen rows: block a goes to column
			// a/i and row a%i. Example i=3: block 7 lands in column 2, row 1.
			m_listCubeY[a].transform.GetChild(0).GetComponent <SpriteRenderer> ().sortingOrder = 10;
			iTween.MoveTo(m_listCubeY[a].gameObject,iTween.Hash("x" , (-2.96f + m_cubeW * (a/i)),"y" , (-1.3f - m_cubeH * (a%i)),"time",1f,"easetype",iTween.EaseType.easeInOutSine));
		}
		
		//隐藏文本
		if(m_currentLevel == 0 || m_currentLevel == 1){
			// The area label is hidden by moving it off-screen.
			m_listText[m_listText.Count - 1].transform.position = new Vector2(100, 100);
		}else if(m_currentLevel == 3 || m_currentLevel == 4){
			m_listText[m_listText.Count - 2].transform.position = new Vector2(100, 100);
		}
		
		//等待
		yield return new WaitForSeconds(1.1f);
		
		//比较数量大小
		for (int a = 0; a < m_listCubeY.Count; a++) {
			m_listCubeY[a].transform.GetChild(0).GetComponent <SpriteRenderer> ().sortingOrder = 6;
		}
		// Rectangle too large: guide cells whose position equals a block's are flagged with
		// sortingOrder -10, and the rest drop to y -5.36. The comparison is exact, so it depends
		// on the blocks and the guide grid sharing origin and spacing.
		if (m_cubeDown > m_listCubeY.Count) {
			for (int a = 0; a < m_listTopicCube.Count; a++) {
				for (int b = 0; b < m_listCubeY.Count; b++) {
					if (m_listTopicCube[a].transform.position == m_listCubeY[b].transform.position) {
						m_listTopicCube[a].transform.GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = -10;
					}
				}
			}
			for(int a = 0;a < m_listTopicCube.Count; a++){
				if (m_listTopicCube[a].transform.GetChild(2).GetComponent<SpriteRenderer>().sortingOrder != -10){
					m_listTopicCube[a].transform.GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 8;
					iTween.MoveTo(m_listTopicCube[a].gameObject,iTween.Hash("y", -5.36f,"time",1f,"easetype",iTween.EaseType.easeInOutSine));
				}
			}
			yield return new WaitForSeconds (0.7f);
			// The beacon marks the left edge of the first column that is not full. Example: 10
			// blocks with i=3 gives 10/3 = 3, so index 3 in row 0; since Count < i*j, Count/i < j,
			// which keeps the index inside row 0.
			p_beaconMiddle.transform.position = new Vector2 (m_listTopicCube[m_listCubeY.Count/i].transform.position.x - m_cubeW/2, 0);
			Failing();
		}
		else if (m_cubeDown < m_listCubeY.Count) {
			// Rectangle too small: blocks from index m_cubeDown on did not fit and drop; the
			// beacon goes to the first of them, whose x the vertical drop leaves unchanged.
			for (int a = m_cubeDown; a < m_listCubeY.Count; a++) {
				m_listCubeY[a].transform.GetChild(1).GetComponent <SpriteRenderer> ().sortingOrder = 8;
				iTween.MoveTo(m_listCubeY[a].gameObject,iTween.Hash("y", -5.36f,"time",1f,"easetype",iTween.EaseType.easeInOutSine));
			}
			yield return new WaitForSeconds (1.1f);
			p_beaconMiddle.transform.position = new Vector2 (m_listCubeY[m_cubeDown].transform.position.x - m_cubeW/2, 0);
			Failing();
		}	else if (m_cubeDown == m_listCubeY.Count) {
			// Match: area levels pass at once, and levels 3 and 4 go on to the perimeter step with
			// the same selection.
			if (m_currentLevel == 0 || m_currentLevel == 1){
				PassTrouble();
			}
			if (m_currentLevel == 3 || m_currentLevel == 4) {
				yield return new WaitForSeconds (0.2f);
				StartCoroutine (MoveWire(m_obj2));
			}
		}
	}

	/*-----针移动-----*/
	IEnumerator MoveWire(GameObject gameobj) {
		// m_wireDown is the perimeter of the chosen rectangle; for example, 3 by 4 gives 14 pins.
		int i = int.Parse(gameobj.name.Substring(2,1)) + 1;
		int j = int.Parse(gameobj.name.Substring(3,gameobj.name.Length-3)) + 1;
		m_wireDown = (i + j) * 2;
		InitTopicWire(i,j);
		// Guide pins are laid out and grown from zero scale before any target pin moves.
		yield return new WaitForSeconds(0.1f);
		for (int a = 0; a < m_listTopicWire.Count; a++) {
			iTween.ScaleTo(m_listTopicWire[a].gameObject,iTween.Hash("x", 1f, "y", 1,"time" , 0.5f,"easetype",iTween.EaseType.easeInBack));
		}
		yield return new WaitForSeconds(0.6f);
		//移动引导针
		//隐藏文本
		if(m_currentLevel == 2){
			m_listText[m_listText.Count - 1].transform.position = new Vector2(100, 100);
		}else if(m_currentLevel == 3 || m_currentLevel == 4){
			m_listText[m_listText.Count - 1].transform.position = new Vector2(100, 100);
		}
		
		// More pins needed than exist: every target pin moves and turns onto the guide pin with
		// its index, the leftover guide pins drop, and the beacon goes to a fixed x.
		if (m_wireDown > m_listWire.Count) {
			for (int a = 0; a < m_listWire.Count; a ++) {
				iTween.MoveTo(m_listWire[a].gameObject,iTween.Hash("x" , m_listTopicWire[a].transform.position.x, "y", m_listTopicWire[a].transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.easeInOutSine));
				iTween.RotateTo(m_listWire[a].gameObject,iTween.Hash("x" , m_listTopicWire[a].transform.eulerAngles.x, "y", m_listTopicWire[a].transform.eulerAngles.y,"z",m_listTopicWire[a].transform.eulerAngles.z, "time", 0.8f, "easetype", iTween.EaseType.easeInOutSine));
			}
			yield return new WaitForSeconds(0.9f);
			for (int a = m_listWire.Count;a < m_wireDown;a++) {
				iTween.MoveTo(m_listTopicWire[a].gameObject,iTween.Hash("y", -5.5f,"time" , 0.6f, "easetype", iTween.EaseType.easeInOutSine));
			}
			yield return new WaitForSeconds(0.9f);
			p_beaconMiddle.transform.position = new Vector2(-3.65f,0);
			Failing();
		}
		else if (m_wireDown < m_listWire.Count){
			// Fewer pins needed: the first m_wireDown pins fill the outline and the rest drop.
			for (int a = 0; a < m_wireDown; a ++) {
				m_listWire[a].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 8;
				iTween.MoveTo(m_listWire[a].gameObject,iTween.Hash("x" , m_listTopicWire[a].transform.position.x, "y", m_listTopicWire[a].transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.easeInOutSine));
				iTween.RotateTo(m_listWire[a].gameObject,iTween.Hash("x" , m_listTopicWire[a].transform.eulerAngles.x, "y", m_listTopicWire[a].transform.eulerAngles.y,"z",m_listTopicWire[a].transform.eulerAngles.z, "time", 0.8f, "easetype", iTween.EaseType.easeInOutSine));
			}
			yield return new WaitForSeconds(0.9f);
			for (int a = m_wireDown;a < m_listWire.Count;a++) {
				iTween.MoveTo(m_listWire[a].gameObject,iTween.Hash("y", -5.5f,"time" , 1.0f, "easetype", iTween.EaseType.easeInOutSine));
			}
			yield return new WaitForSeconds(1.1f);
			// The beacon uses the x of the first unused pin, except when there are 16 to 30 target
			// pins and the chosen count is at most 15, where a fixed x is used.
			if (m_listWire.Count < 16){//针数在15以内
				p_beaconMiddle.transform.position = new Vector2(m_listWire[m_wireDown].transform.position.x,0);
			}
			else if (m_listWire.Count > 15 && m_listWire.Count < 31 && m_wireDown > 15) {
				p_beaconMiddle.transform.position = new Vector2(m_listWire[m_wireDown].transform.position.x,0);
			}
			else if (m_listWire.Count > 30) {
				p_beaconMiddle.transform.position = new Vector2(m_listWire[m_wireDown].transform.position.x,0);
			}
			else if (m_listWire.Count > 15 && m_wireDown < 16) {
				p_beaconMiddle.transform.position = new Vector2(-5.2f, 0);
			}
			else if (m_listWire.Count > 30 && m_wireDown < 31){
				p_beaconMiddle.transform.position = new Vector2(-5.2f, 0);
			}
			Failing();
		}
		else if (m_wireDown == m_listWire.Count) {
			// Exact match: all pins trace the outline, then the test passes.
			for (int a = 0; a < m_wireDown; a ++) {
				m_listWire[a].transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 8;
				iTween.MoveTo(m_listWire[a].gameObject,iTween.Hash("x" , m_listTopicWire[a].transform.position.x, "y", m_listTopicWire[a].transform.position.y, "time", 0.8f, "easetype", iTween.EaseType.easeInOutSine));
				iTween.RotateTo(m_listWire[a].gameObject,iTween.Hash("x" , m_listTopicWire[a].transform.eulerAngles.x, "y", m_listTopicWire[a].transform.eulerAngles.y,"z",m_listTopicWire[a].transform.eulerAngles.z, "time", 0.8f, "easetype", iTween.EaseType.easeInOutSine));
			}
			yield return new WaitForSeconds(1.0f);
			PassTrouble();
		}
	}
	
	/*-----过关动作-----*/
	private void PassTrouble() {
		// m_duringAnimation stays set, so no input is taken until NewTest.
		m_duringAnimation = true;
		m_currentTestIsCorrect = true;
		Finish();
	}
	/*-----失败动作-----*/
	private void Failing() {
		m_duringAnimation = true;
		m_currentTestIsCorrect = false;
		Finish();
	}

	private void InitAllfont() {
		// Edits the loaded text prefab, so every text clone made later in BuildSectionUI carries
		// the Chinese font; it must run after LoadAssetBundle.
		m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;
	}
	
	//重新生成任务
	protected override void NewTest() {
		//删除当前的对象
		DesstroyList(m_listTopicCube);
		// Everything spawned for the previous test, templates included, is destroyed, and
		// BuildSectionUI then clones fresh templates from the prefabs.
		DesstroyList(m_listTopicWire);
		DesstroyList(m_listCubeY);
		DesstroyList(m_listText);
		DesstroyList(m_listWire);
		DesstroyList(m_listPole);
		Destroy(m_bj);
		Destroy(m_cube);
		Destroy(m_bluebd);
		Destroy(m_pole);
		Destroy(m_text);
		Destroy(m_wire);
		Destroy(m_number);
		Destroy(m_bd);
		//初始化数值
		m_wirew = 0;
		m_cubeW = 0;
		m_cubeH = 0;
		m_click = 0;
		m_cubeDown = 0;
		m_wireDown = 0;
		m_duringAnimation = false;
		//创建新的对象
		BuildSectionUI();
		// The tablet confirm button starts disabled until a cell is hovered.
		ChangeiOSConfirmButton(false);
	}
	
	//删除list里面的物体
	private void DesstroyList(List<GameObject> list) {
		// Unity destroys the objects at the end of the frame; clearing the list drops the
		// references at once.
		for (int a = 0; a < list.Count; a ++) {
			Destroy(list[a]);
		}
		list.Clear();
	}
	
	//当答错时更新主角状态
	void UpdatePlayerOnFailure() {
		// Declared without override, so it hides the base member; Finish calls this version, which
		// forwards to the base.
		base.UpdatePlayerOnFailure();
	}
	
	// start im game animation
	void StartAnimation() {
	}
	
	void Finish() {
		
		if(m_currentTestIsCorrect) {
			m_currentTest ++;
			// Progress is tests passed over m_maxTest; for example, 3 passes give 3/7, about 0.43.
			float progress = (float)m_currentTest / m_maxTest;	
			this.UpdatePlayerOnSuccess();		// update player
			
			this.UpdateStatusBarOnSuccess(progress);
		} else {
			// m_currentTest is unchanged, so a rebuild repeats the same size.
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	IEnumerator WaitOnFailure() {
		// Waits one second before reporting the finished test to the base class.
		yield return new WaitForSeconds(1);
		this.OnTestFinished();
	}
}
