/*
 * Runs a fraction mini-game: each question shows a fraction, splits the denominator into bowls
 * that are poured into a cup, and the player must pick strips of water cubes whose picked share
 * matches that fraction. Start loads the prefabs from the asset bundle, InitGameVariables draws
 * every question's fraction up front, and BuildSectionUI builds the scene for the question at
 * m_currentTest and plays the Initbowl intro coroutine. MouseActions ignores all input while
 * m_duringAnimation is true. A pick runs the MouseDown coroutine, which compares the chosen share
 * with the question and ends in PassTrouble or Failing, both of which go through Finish. NewTest
 * destroys the objects held in fields and lists, resets m_currcount, m_click and m_cubelength, and
 * rebuilds the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Vectrosity;

public class FicksManager : SectionManager {
	/*****************************游戏界面生成***********************************/
	private GameObject m_bj,m_bd,m_topic,m_text,m_cube,m_border,m_divede_cap,m_divedes,m_cup,m_giftbd;
	
	/*****************************游戏界面游戏物体***********************************/
	private GameObject m_obj;
	/*****************************随机抽取初始题目,题型决定因素量组***********************************/
	private GameObject m_obj2;
	/*****************************上下数值***********************************/
	private int m_a,m_a1;//a决定是几上，b决定是几下
	/// <summary>
	/// m_a is a scratch index into m_listtopicnumber and m_b a scratch numerator, both used only
	/// while InitGameVariables fills the per-question lists.
	/// </summary>
	private int m_b;
	/*****************************杯子相关判定数据***********************************/
	private int m_currcount;
	/*****************************方块相关数据***********************************/
	private float m_cubelength;
	/*****************************判定相关***********************************/
	private int m_click;
	/*****************************游戏流程相关***********************************///游戏结束判定
	private int m_currentTest;//流程（必须有，非level1,2只有一个数值）
	/// <summary>
	/// Set by PassTrouble, Failing and RedoCurrentTest, and read by Finish to choose between the
	/// success and failure paths.
	/// </summary>
	private bool m_currentTestIsCorrect;//判断玩家是否选取正确物体
	/// <summary>
	/// While true, MouseActions returns at once. Every animation path must either clear this flag
	/// or end in PassTrouble or Failing, or input stays locked until NewTest resets it.
	/// </summary>
	private bool m_duringAnimation;
	
	/// <summary>
	/// Copied from GameController. Level 0 uses one cube strip and four questions; level 1 uses two
	/// strips and m_maxTest's default of six.
	/// </summary>
	private int m_currentLevel;
	/*****************************游戏开始参数***********************************/
	
	private GameObject 
	m_bjPrefabs,m_bdPrefabs,m_topicPrefabs,m_textPrefabs,m_cubePrefabs,m_borderPrefabs,m_divede_capPrefabs,m_divedesPrefabs,m_cupPrefabs,m_giftbdPrefabs;//自定义预制物体
	/*****************************自定义预制物体***********************************/
	/*****************************题型决定因素***********************************/
	private List<GameObject> m_listbowl = new List<GameObject>();
	/// <summary>
	/// m_listCube1 and m_listCube2 hold the strips built by InitCube. The digit after the leading
	/// "C" in a cube's name selects which list MouseEnter and MouseDown act on.
	/// </summary>
	private List<GameObject> m_listCube1 = new List<GameObject>();
	private List<GameObject> m_listCube2 = new List<GameObject>();
	private List<GameObject> m_listCube3 = new List<GameObject>();
	private List<GameObject> m_listCube4 = new List<GameObject>();
	private List<GameObject> m_listCube5 = new List<GameObject>();
	/// <summary>
	/// m_listnumber holds the candidate strip sizes, and m_listtopicnumber holds the sizes actually
	/// chosen, one per strip.
	/// </summary>
	private List<int> m_listnumber = new List<int>();
	private List<int> m_listtopicnumber = new List<int>();
	/// <summary>
	/// Parallel lists indexed by question number: question k asks for m_listmolecule[k] /
	/// m_listdenominator[k].
	/// </summary>
	private List<int> m_listdenominator = new List<int>();
	private List<int> m_listmolecule = new List<int>();

	//游戏出现题目数量
	
	private int m_maxTest = 6;
	/// <summary>
	/// Paired by index: drawBundleLines draws one line from m_listvecStart[i] to m_listvecStop[i]
	/// for each i below m_listvecStop.Count, so both lists must be filled together.
	/// </summary>
	private List<Vector2> m_listvecStart = new List<Vector2>();
	private List<Vector2> m_listvecStop = new List<Vector2>();
	
	/*****************************vectrosity参数***********************************/
	private VectorLine line;
	/// <summary>
	/// Holds the lines currently on screen, so the next drawBundleLines call can destroy them
	/// before drawing a new set.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	private List<VectorLine> ListParatline = new List<VectorLine>();
	/// <summary>
	/// Two-point buffer reused for every VectorLine that drawBundleLines creates.
	/// </summary>
	private Vector2[] linePoints = new Vector2[]{Vector2.zero,Vector2.zero};
	/// <summary>
	/// Initbowl sets this to false before drawing. The first drawBundleLines call that finds the
	/// VectorCanvas reconfigures it and sets the flag, so the canvas setup runs once per scene
	/// build.
	/// </summary>
	private bool draw;//判定 画线 用一次
	
	/*****************************Start***********************************/
	private void Start () {
		/** 通用UI生成 **/
		BuildCommonUI();
		/** 加载AssetBundle **/
		LoadAssetBundle();
		/** 初始化游戏变量 **/
		InitGameVariables();//题意
		/** 初始化游戏值 **/
		m_currentTest=0;
		/** 生成游戏UI **/
		BuildSectionUI();		
		// Runs after BuildSectionUI and changes the text prefab itself, so only text objects
		// instantiated afterwards pick up the default Chinese font.
		InitAllfont();
	}
	
	/*****************************Update***********************************/
	private void Update () {}
	
	/*****************************功能类***********************************/
	
	protected override void LoadAssetBundle(){
		// Each asset is a container prefab. Later code reaches its children by index or by digit
		// name; for example, m_cube's child "4" is the cube used for a strip of four.
		m_bjPrefabs = p_assetBundle.LoadAsset<GameObject>("BG_section4_bj");
		m_bdPrefabs = p_assetBundle.LoadAsset<GameObject>("section4_bd");//鱼缸
		m_topicPrefabs = p_assetBundle.LoadAsset<GameObject>("section4_topic");//题目 分数数值 分数横线 分数遮挡
		m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("section4_text");//文字解释
		m_cubePrefabs = p_assetBundle.LoadAsset<GameObject>("section4_cube");//小水块
		m_borderPrefabs = p_assetBundle.LoadAsset<GameObject>("section4_border");//小水块 特定水碗
		m_divede_capPrefabs = p_assetBundle.LoadAsset<GameObject>("section4_divede_cap");//分数数值 分数横线
		m_divedesPrefabs= p_assetBundle.LoadAsset<GameObject>("section4_divedes");//分数数值 分数横线
		m_cupPrefabs = p_assetBundle.LoadAsset<GameObject>("section4_cup");//玻璃杯底图 遮挡物 计量单位放小水块玻璃杯 测试物体
		m_giftbdPrefabs = p_assetBundle.LoadAsset<GameObject>("section4_giftbd");//给予鱼食鱼缸
	}
	
	//产生杯子分数
	private void Initnumber(){
		// Level 0 picks one strip size from {4, 5}; any other level picks two sizes from {2, 3,
		// 4}. The chosen sizes go into m_listtopicnumber.
		int randomnumber=0,randomnumber2=0, randomnumber3=0;
		if(m_currentLevel==0){
			for(int i=4;i<6;i++){
				m_listnumber.Add(i);//4 5
			}
			// Random.Range with int arguments excludes the upper bound, so the index always falls
			// inside the list.
			randomnumber=UnityEngine.Random.Range(0,m_listnumber.Count);
			print(m_listnumber.Count);
			print(m_listnumber[randomnumber]);
			m_listtopicnumber.Add(m_listnumber[randomnumber]);
		}
		else{
			for(int i=2;i<5;i++){
				m_listnumber.Add(i);//2 3 4
			}
			// Redraws until the two indices differ, so level 1 always gets two different strip
			// sizes, such as 2 and 4.
			do
			{
				randomnumber=UnityEngine.Random.Range(0,m_listnumber.Count);
				randomnumber2=UnityEngine.Random.Range(0,m_listnumber.Count);
			}
			while(randomnumber==randomnumber2);
			
			m_listtopicnumber.Add(m_listnumber[randomnumber]);
			m_listtopicnumber.Add(m_listnumber[randomnumber2]);
			
		}
	}
	
	//找到水杯分数内的方块总个数
	private void FindCurrcount(){
		// Counts the i in [0, size) for which i/size equals the question's fraction. That is 1
		// when the strip can show the fraction exactly and 0 when it cannot. Example: size 4 with
		// the question 2/4 gives 2*4 == 2*4 at i=2, so the count is 1.
		for(int i=0;i<m_listtopicnumber[0];i++){
			if(i*m_listdenominator[m_currentTest]==m_listmolecule[m_currentTest]*m_listtopicnumber[0]){
				m_currcount++;
			}
		}
		// On level 1 the second strip adds its own match. With strips 2 and 4 and the question
		// 2/4, both match (i=1 and i=2), so m_currcount is 2 and the player must pour two strips.
		// m_currcount is also the digit name of the cup and fraction children used later.
		if(m_currentLevel==1){
			for(int i=0;i<m_listtopicnumber[1];i++){
				if(i*m_listdenominator[m_currentTest]==m_listmolecule[m_currentTest]*m_listtopicnumber[1]){
					m_currcount++;
				}
			}
		}
	}
	
	//产生方块
	private void InitCube(){
		// Cube names are "C" + strip number + strip size + 1-based position, e.g. "C143".
		// MouseEnter and MouseDown read these single-digit fields back by character position,
		// which works because sizes and positions stay below 10.
		for(int i=0;i<m_listtopicnumber[0];i++){
			GameObject tempCube = Instantiate(m_cube.transform.Find(m_listtopicnumber[0]+"").gameObject);
			tempCube.name = "C"+1+""+m_listtopicnumber[0]+""+(i+1)+"";
			m_listCube1.Add(tempCube);
		}
		if(m_currentLevel==1){
			for(int i=0;i<m_listtopicnumber[1];i++){
				GameObject tempCube = Instantiate(m_cube.transform.Find(m_listtopicnumber[1]+"").gameObject);
				tempCube.name = "C"+2+""+m_listtopicnumber[1]+""+(i+1)+"";
				m_listCube2.Add(tempCube);
			}
		}
		CubePos();
	}
	
	//摆方块
	private void CubePos(){
		if(m_currentLevel==0){
			for(int i=0;i<m_listCube1.Count;i++){
				// Cubes sit side by side from x = -7, each overlapping the previous one by 0.01.
				// With a width of 1, the x values are -7, -6.01, -5.02, and so on.
				m_listCube1[i].transform.position=new Vector2(-7+(m_listCube1[0].GetComponent<SpriteRenderer>().bounds.size.x-0.01f)*i,0.48f);
			}
		}
		else{
			// Level 1 stacks the two strips in rows at y 1.32 and y -2.19.
			for(int i=0;i<m_listCube1.Count;i++){
				m_listCube1[i].transform.position=new Vector2(-7+(m_listCube1[0].GetComponent<SpriteRenderer>().bounds.size.x-0.01f)*i,1.32f);
			}
			for(int i=0;i<m_listCube2.Count;i++){
				m_listCube2[i].transform.position=new Vector2(-7+(m_listCube2[0].GetComponent<SpriteRenderer>().bounds.size.x-0.01f)*i,-2.19f);
			}
		}
	}
	
	//产生关卡题目
	protected override void InitGameVariables () {
		// Initnumber must run first, because the loop below draws each denominator from
		// m_listtopicnumber.
		m_currentLevel=GameController.Instance.currentLevel;
		Initnumber();
		if(m_currentLevel==0){
			m_maxTest=4;
		}
		// Every question is generated here at once. NewTest and RedoCurrentTest only change which
		// index m_currentTest points at.
		for(int i=0;i<m_maxTest;i++){
			m_a=UnityEngine.Random.Range(0,m_listtopicnumber.Count);
			m_listdenominator.Add(m_listtopicnumber[m_a]);
			// The upper bound is exclusive, so the numerator runs from 1 to the denominator minus
			// 1. For a denominator of 4 it is 1, 2 or 3; for a denominator of 2 it is always 1.
			m_b=UnityEngine.Random.Range(1,m_listtopicnumber[m_a]);
			m_listmolecule.Add(m_b);
			
		}
	}
	
	//提取obj子物体到list
	private void Extract(GameObject obj,List<GameObject> list){
		// Appends every direct child of obj to list in sibling order.
		for(int i=0;i<obj.transform.childCount;i++){
			list.Add(obj.transform.GetChild(i).gameObject);
		}
	}
	/*******************界面生成********************************/
	protected override void BuildSectionUI () {
		// Input stays locked until Initbowl finishes its intro.
		m_duringAnimation = true;
		/*******************更改控制参数********************************/
		
		p_beaconLeft.transform.position=new Vector2(-10,0);
		p_beaconRight.transform.position=new Vector2(10,0);
		p_beaconMiddle.transform.localScale = new Vector2(0.8f,10);
		/*******************玩家位置********************************/
		p_player.transform.position=new Vector2(-8,-8);
		p_player.GetComponent<SpriteRenderer>().sortingOrder=11;
		/*******************预制物体生成********************************/
		m_bj = Instantiate(m_bjPrefabs,new Vector2(100f,100f),Quaternion.identity);//游戏背景
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite=m_bj.GetComponent<SpriteRenderer>().sprite;
		m_bj = Instantiate(m_bjPrefabs,new Vector2(100f,100f),Quaternion.identity);//游戏背景
		m_bd = Instantiate(m_bdPrefabs,new Vector2(-5.78f,-0.41f),Quaternion.identity);//鱼缸
		m_topic = Instantiate(m_topicPrefabs,new Vector2(100f,100f),Quaternion.identity);
		m_text = Instantiate(m_textPrefabs,new Vector2(100f,100f),Quaternion.identity);
		m_cube = Instantiate(m_cubePrefabs,new Vector2(100f,100f),Quaternion.identity);
		m_border = Instantiate(m_borderPrefabs,new Vector2(100f,100f),Quaternion.identity);
		m_divede_cap = Instantiate(m_divede_capPrefabs,new Vector2(100f,100f),Quaternion.identity);
		m_divedes = Instantiate(m_divedesPrefabs,new Vector2(0,0),Quaternion.identity);
		m_cup = Instantiate(m_cupPrefabs,new Vector2(0,0),Quaternion.identity);
		m_giftbd = Instantiate(m_giftbdPrefabs,new Vector2(100f,0f),Quaternion.identity);
		// The height of one cube row, used as the stacking step in Initbowl and MouseDown.
		m_cubelength=m_cube.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y;
		/*******************文字数值生成********************************/
		FindCurrcount();
		// Child 0 of the topic shows the numerator and child 1 the denominator.
		m_topic.transform.GetChild(0).GetComponent<TextMesh>().text=m_listmolecule[m_currentTest]+"";
		m_topic.transform.GetChild(1).GetComponent<TextMesh>().text=m_listdenominator[m_currentTest]+"";
		
		m_topic.transform.position=new Vector2(1.5f,4f);
		
		InitCube();
		Initcup();
		StartCoroutine(Initbowl());
	}
	
	//****************生成容器*******************************
	private void Initcup(){
		// Shows the cup variant named after m_currcount. Its child 0 is the fill bar, and children
		// 1 and 2 mark the bar's edges.
		m_cup.transform.Find(m_currcount+"").gameObject.transform.position=new Vector2(3.2f,-3.5f);
		m_cup.transform.Find(m_currcount+"").gameObject.SetActive(true);//水杯8
		// Shrinks the bar's width to numerator/denominator of its scale. Example: scale 1 with the
		// question 3/4 gives 0.75.
		m_cup.transform.Find(m_currcount+"").gameObject.transform.GetChild(0).localScale=new Vector3(m_cup.transform.Find(m_currcount+"").gameObject.transform.GetChild(0).localScale.x/m_listdenominator[m_currentTest]*m_listmolecule[m_currentTest],1,1);//变大小
		// Snaps child 1 to the left edge and child 2 to the right edge of the resized bar, using
		// half its rendered width.
		m_cup.transform.Find(m_currcount+"").gameObject.transform.GetChild(1).transform.position=new Vector2(m_cup.transform.Find(m_currcount+"").gameObject.transform.GetChild(0).transform.position.x-m_cup.transform.Find(m_currcount+"").gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x/2,m_cup.transform.Find(m_currcount+"").gameObject.transform.GetChild(1).transform.position.y);
	
		m_cup.transform.Find(m_currcount+"").gameObject.transform.GetChild(2).transform.position=new Vector2(m_cup.transform.Find(m_currcount+"").gameObject.transform.GetChild(0).transform.position.x+m_cup.transform.Find(m_currcount+"").gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x/2,m_cup.transform.Find(m_currcount+"").gameObject.transform.GetChild(2).transform.position.y);
		
	}
	
	/// <summary>
	/// Intro for one question. It spawns one bowl per denominator unit, points lines from the bowls
	/// to the denominator and then to the numerator, keeps the numerator's bowls, and drops them
	/// into the cup.
	/// </summary>
	private IEnumerator Initbowl(){
		m_listvecStart.Clear();
		m_listvecStop.Clear();
		yield return new WaitForSeconds(0.5f);
		// Bowl colliders are disabled, so MouseActions never receives the bowls.
		for(int i=0;i<m_listdenominator[m_currentTest];i++){
			GameObject m_obj = Instantiate(m_cube.transform.Find(m_listdenominator[m_currentTest]+"").gameObject);
			m_obj.GetComponent<BoxCollider2D>().enabled= false;
			m_obj.transform.position=new Vector2(100,100);
			m_listbowl.Add(m_obj);
		}
		/*******************划线*******************/
		for(int i=0;i<m_listdenominator[m_currentTest];i++){
			// Line starts sit at bowl centres, which is why the index is offset by half a slot.
			// The bowls themselves are placed at the same spacing at whole slots.
			m_listvecStart.Add(new Vector2(0.5f+(m_listbowl[0].GetComponent<SpriteRenderer>().bounds.size.x-0.01f)*(i+0.5f),2));
			// Every line ends just below the denominator text's row.
			m_listvecStop.Add(new Vector2(m_topic.transform.GetChild(1).transform.position.x,m_topic.transform.GetChild(2).transform.position.y-1));
		}
		draw=false;
		drawBundleLines();
		// Greys the denominator once its lines are drawn.
		m_topic.transform.GetChild(1).transform.GetComponent<TextMesh>().color=new Color32(129,139,139,255);
		//生成碗
		yield return new WaitForSeconds(0.5f);
		for(int i=0;i<m_listbowl.Count;i++){
			m_listbowl[i].transform.position=new Vector2(0.5f+(m_listbowl[0].GetComponent<SpriteRenderer>().bounds.size.x-0.01f)*i,2);
		}
		yield return new WaitForSeconds(0.5f);
		//变碗
		m_listvecStart.Clear();
		m_listvecStop.Clear();
		// Only the first numerator's worth of bowls gets lines, this time ending at the numerator
		// text.
		for(int i=0;i<m_listmolecule[m_currentTest];i++){
			m_listvecStart.Add(new Vector2(0.5f+(m_listbowl[0].GetComponent<SpriteRenderer>().bounds.size.x-0.01f)*(i+0.5f),2));
			m_listvecStop.Add(new Vector2(m_topic.transform.GetChild(0).transform.position.x,m_topic.transform.GetChild(0).transform.position.y-1));
		}
		draw=false;
		drawBundleLines();
		yield return new WaitForSeconds(0.5f);
		// The selected bowls become fully opaque; the rest keep the prefab's colour.
		for(int i=0;i<m_listmolecule[m_currentTest];i++){
			m_listbowl[i].transform.GetComponent<SpriteRenderer>().color=new Color32(255,255,255,255);
		}
		
		m_topic.transform.GetChild(0).transform.GetComponent<TextMesh>().color=new Color32(129,139,139,255);
		yield return new WaitForSeconds(0.5f);
		// Clearing both lists before drawBundleLines removes all lines without drawing new ones.
		m_listvecStart.Clear();
		m_listvecStop.Clear();
		drawBundleLines();
		// Bowls beyond the numerator are hidden by scaling them to zero, not destroyed; NewTest
		// destroys them later.
		for(int i=m_listmolecule[m_currentTest];i<m_listbowl.Count;i++){
			m_listbowl[i].transform.localScale=new Vector2(0,0);
		}
		//转移至水杯内
		for(int i=0;i<m_listbowl.Count;i++){
			iTween.MoveTo (m_listbowl[i].gameObject,iTween.Hash("x",m_cup.transform.Find(m_currcount+"").GetChild(0).gameObject.transform.position.x+0.01f-m_cup.transform.Find(m_currcount+"").GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x/2+(m_listbowl[0].GetComponent<SpriteRenderer>().bounds.size.x-0.01f)*i,"y",m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.y+0.01f+(m_cubelength+1)*m_currcount,"time",0.8f,"easetype",iTween.EaseType.spring));
		}
		
		yield return new WaitForSeconds(0.85f);
		for(int i=0;i<m_listbowl.Count;i++){
			// Then drops them to the first row inside the cup.
			iTween.MoveTo (m_listbowl[i].gameObject,iTween.Hash("y",m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.y+0.01f+m_cubelength/2,"time",0.8f,"easetype",iTween.EaseType.spring));
		}
		yield return new WaitForSeconds(0.85f);
		// The intro is over, so cube picks are accepted from here on.
		m_duringAnimation = false;
	}
	
	
	/// <summary>
	/// Rebuilds the same question, because m_currentTest is left unchanged.
	/// </summary>
	private void RedoCurrentTest () {
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	//ios
	private void iOSMouseActions(GameObject sender,string eventString){
		if(sender != p_iOSConfirmButton){
			
			// A leading "C" marks a strip cube; all other senders are ignored here.
			string whichbtn=sender.name.Substring(0,1);
			if(whichbtn=="C"){
				m_obj=sender;
			
			if(eventString == "enter" || eventString == "down"){
				ChangeiOSConfirmButton(true);
				// Dims every pickable cube first, so that only the new selection ends up
				// highlighted.
				MouseExit();
				MouseEnter();
			}
			}
		}
		
		if(sender == p_iOSConfirmButton){
			// Confirm acts on m_obj2, the selection MouseEnter last recorded, not on the sender.
			string whichbtn=m_obj2.name.Substring(0,1);
			if(whichbtn=="C"){
			if(eventString == "down"){
				m_duringAnimation = true;
				ChangeiOSConfirmButton(false);
				// Counts the strips poured for this question. MouseDown compares it with
				// m_currcount and uses it as the landing row.
				m_click++;
				
				StartCoroutine(MouseDown());
			}
			}
			
		}
	}
	
	protected override void MouseActions (GameObject sender, string eventString) {
		//如果正在进行动画，则上述所有动作暂停
		if(m_duringAnimation){
			return;
		}
		
		// The base handler runs before the blocked check, so shared UI still gets events while
		// this section ignores them.
		base.MouseActions (sender, eventString);
		
		if(p_blocked){                    			//无论如何部点击
			return;									//段落播放，解释，进度条动态
		}
		
		//由此开始，更改动作
		
		if(sender == p_redo && eventString == "down"){  
			// Rebuilds the question and disarms the confirm button on the tablet.
			RedoCurrentTest();
			ChangeiOSConfirmButton(false);
		}
		
		// Clicks on status bar items are left to the base handler.
		if(sender.transform.parent == p_statusBar.transform){       //底下进度条
			return;
		}
		
		if(ResourceManager.Instance.isTablet){
			iOSMouseActions(sender,eventString);
		}
		else{
			// Desktop flow: hovering highlights, pressing pours, and leaving dims.
			string whichbtn=sender.name.Substring(0,1);
			if(whichbtn=="C"){
				m_obj=sender;
			if(eventString=="enter"){
				
				MouseEnter();	
			}
			
			if(eventString=="down"){
				m_duringAnimation = true;
				m_click++;
				
				StartCoroutine(MouseDown());
			}
			
			if(eventString=="exit"){
				MouseExit();
			}
			}
		}
	}
	
	//水块光移开后缩小
	private void MouseExit(){
		// Resets pickable cubes to the faded alpha of 108. Cubes whose collider was disabled by a
		// pour keep their colour.
		for(int i=0;i<m_listCube1.Count;i++){
			if(m_listCube1[i].GetComponent<BoxCollider2D>().enabled==true){
			m_listCube1[i].GetComponent<SpriteRenderer>().color=new Color32(255,255,255,108);
			}
		}
		if(m_currentLevel==1){
			for(int i=0;i<m_listCube2.Count;i++){
				if(m_listCube2[i].GetComponent<BoxCollider2D>().enabled==true){
				m_listCube2[i].GetComponent<SpriteRenderer>().color=new Color32(255,255,255,108);
				}
			}
		}
	}
	
	//水块光移上去后增大
	private void MouseEnter(){
		// Parses the name fields: "C143" means strip 1, size 4, position 3, so the first three
		// cubes of strip 1 light up.
		int whichCube=int.Parse(m_obj.name.Substring(1,1));
		int n=int.Parse(m_obj.name.Substring(2,1));
		int quantity=int.Parse(m_obj.name.Substring(3,1));
		switch(whichCube){
			case 1:
				for(int i=0;i<quantity;i++){
					m_listCube1[i].GetComponent<SpriteRenderer>().color=new Color32(255,255,255,255);
				}
				break;
			case 2:
				for(int i=0;i<quantity;i++){
					m_listCube2[i].GetComponent<SpriteRenderer>().color=new Color32(255,255,255,255);
				}
				break;
			case 3:
				for(int i=0;i<quantity;i++){
					m_listCube3[i].GetComponent<SpriteRenderer>().color=new Color32(255,255,255,255);
				}
				break;
			case 4:
				for(int i=0;i<quantity;i++){
					m_listCube4[i].GetComponent<SpriteRenderer>().color=new Color32(255,255,255,255);
				}
				break;
			case 5:
				for(int i=0;i<quantity;i++){
					m_listCube5[i].GetComponent<SpriteRenderer>().color=new Color32(255,255,255,255);
				}
				break;
			default:
				break;
		}
		// Records the selection so that MouseDown and the tablet confirm act on it.
		m_obj2=m_obj;
	}
	
	
	private IEnumerator MouseDown(){
		// Same name parsing as MouseEnter: quantity cubes are poured out of a strip of n.
		int whichCube=int.Parse(m_obj2.name.Substring(1,1));
		int n=int.Parse(m_obj2.name.Substring(2,1));
		int quantity=int.Parse(m_obj2.name.Substring(3,1));
		switch(whichCube){
			case 1:
				// Disables the whole strip's colliders, so it cannot be picked again and MouseExit
				// no longer dims it.
				for(int i=0;i<m_listCube1.Count;i++){
					m_listCube1[i].GetComponent<BoxCollider2D>().enabled= false;
				}
				// Cubes past the chosen position are hidden by scaling them to zero.
				for(int i=quantity;i<m_listCube1.Count;i++){
					m_listCube1[i].transform.localScale=new Vector2(0,0);
				}
				for(int i=0;i<quantity;i++){
					m_listCube1[i].GetComponent<SpriteRenderer>().color=new Color32(255,255,255,255);
					// Lifts the chosen cubes above the cup, one row higher than the bowls were
					// lifted in Initbowl.
					iTween.MoveTo (m_listCube1[i].gameObject,iTween.Hash("x",m_cup.transform.Find(m_currcount+"").GetChild(0).gameObject.transform.position.x+0.01f-m_cup.transform.Find(m_currcount+"").GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x/2+(m_listCube1[0].GetComponent<SpriteRenderer>().bounds.size.x-0.01f)*i,"y",m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.y+0.01f+(m_cubelength+1)*(m_currcount+1),"time",0.8f,"easetype",iTween.EaseType.spring));
				}
				
				yield return new WaitForSeconds(0.85f);
				for(int i=0;i<m_listCube1.Count;i++){
					// The cross-multiplied test quantity*den > n*mol checks whether quantity/n
					// exceeds the question's fraction. Example: 3 of 4 against 1/2 gives 12 > 4,
					// which is overfilled. In that case every cube lands on row m_currcount+1.
					if(quantity*m_listdenominator[m_currentTest]>n*m_listmolecule[m_currentTest]){
						iTween.MoveTo (m_listCube1[i].gameObject,iTween.Hash("y",m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.y+0.01f+m_cubelength/2+m_cubelength*(m_currcount+1),"time",0.8f,"easetype",iTween.EaseType.spring));
					
					}
					else{
						// Otherwise the cubes land on row m_click, so each correct pour stacks on
						// top of the previous one.
						iTween.MoveTo (m_listCube1[i].gameObject,iTween.Hash("y",m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.y+0.01f+m_cubelength/2+m_cubelength*m_click,"time",0.8f,"easetype",iTween.EaseType.spring));
					}
				}
				
			break;
			
			case 2:
				for(int i=0;i<m_listCube2.Count;i++){
					m_listCube2[i].GetComponent<BoxCollider2D>().enabled= false;
				}
				for(int i=quantity;i<m_listCube2.Count;i++){
					m_listCube2[i].transform.localScale=new Vector2(0,0);
				}
				for(int i=0;i<quantity;i++){
					m_listCube2[i].GetComponent<SpriteRenderer>().color=new Color32(255,255,255,255);
					iTween.MoveTo (m_listCube2[i].gameObject,iTween.Hash("x",m_cup.transform.Find(m_currcount+"").GetChild(0).gameObject.transform.position.x+0.01f-m_cup.transform.Find(m_currcount+"").GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x/2+(m_listCube2[0].GetComponent<SpriteRenderer>().bounds.size.x-0.01f)*i,"y",m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.y+0.01f+(m_cubelength+1)*(m_currcount+1),"time",0.8f,"easetype",iTween.EaseType.spring));
				}
				
				yield return new WaitForSeconds(0.85f);
				for(int i=0;i<m_listCube2.Count;i++){
					if(quantity*m_listdenominator[m_currentTest]>n*m_listmolecule[m_currentTest]){
						iTween.MoveTo (m_listCube2[i].gameObject,iTween.Hash("y",m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.y+0.01f+m_cubelength/2+m_cubelength*(m_currcount+1),"time",0.8f,"easetype",iTween.EaseType.spring));
					
					}
					else{
						iTween.MoveTo (m_listCube2[i].gameObject,iTween.Hash("y",m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.y+0.01f+m_cubelength/2+m_cubelength*m_click,"time",0.8f,"easetype",iTween.EaseType.spring));
					}
				}
				
			break;
			case 3:
				for(int i=0;i<m_listCube3.Count;i++){
					m_listCube3[i].GetComponent<BoxCollider2D>().enabled= false;
				}
				for(int i=quantity;i<m_listCube3.Count;i++){
					m_listCube3[i].transform.localScale=new Vector2(0,0);
				}
				for(int i=0;i<quantity;i++){
					m_listCube3[i].GetComponent<SpriteRenderer>().color=new Color32(255,255,255,255);
					iTween.MoveTo (m_listCube3[i].gameObject,iTween.Hash("x",m_cup.transform.Find(m_currcount+"").GetChild(0).gameObject.transform.position.x+0.01f-m_cup.transform.Find(m_currcount+"").GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x/2+(m_listCube3[0].GetComponent<SpriteRenderer>().bounds.size.x-0.01f)*i,"y",m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.y+0.01f+(m_cubelength+1)*(m_currcount+1),"time",0.8f,"easetype",iTween.EaseType.spring));
				}
				
				yield return new WaitForSeconds(0.85f);
				for(int i=0;i<m_listCube3.Count;i++){
					if(quantity*m_listdenominator[m_currentTest]>n*m_listmolecule[m_currentTest]){
						iTween.MoveTo (m_listCube3[i].gameObject,iTween.Hash("y",m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.y+0.01f+m_cubelength/2+m_cubelength*(m_currcount+1),"time",0.8f,"easetype",iTween.EaseType.spring));
					
					}
					else{
						iTween.MoveTo (m_listCube3[i].gameObject,iTween.Hash("y",m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.y+0.01f+m_cubelength/2+m_cubelength*m_click,"time",0.8f,"easetype",iTween.EaseType.spring));
					}
				}
				
			break;
			case 4:
				for(int i=0;i<m_listCube4.Count;i++){
					m_listCube4[i].GetComponent<BoxCollider2D>().enabled= false;
				}
				for(int i=quantity;i<m_listCube4.Count;i++){
					m_listCube4[i].transform.localScale=new Vector2(0,0);
				}
				for(int i=0;i<quantity;i++){
					m_listCube4[i].GetComponent<SpriteRenderer>().color=new Color32(255,255,255,255);
					iTween.MoveTo (m_listCube4[i].gameObject,iTween.Hash("x",m_cup.transform.Find(m_currcount+"").GetChild(0).gameObject.transform.position.x+0.01f-m_cup.transform.Find(m_currcount+"").GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x/2+(m_listCube4[0].GetComponent<SpriteRenderer>().bounds.size.x-0.01f)*i,"y",m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.y+0.01f+(m_cubelength+1)*(m_currcount+1),"time",0.8f,"easetype",iTween.EaseType.spring));
				}
				
				yield return new WaitForSeconds(0.85f);
				for(int i=0;i<m_listCube4.Count;i++){
					if(quantity*m_listdenominator[m_currentTest]>n*m_listmolecule[m_currentTest]){
						iTween.MoveTo (m_listCube4[i].gameObject,iTween.Hash("y",m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.y+0.01f+m_cubelength/2+m_cubelength*(m_currcount+1),"time",0.8f,"easetype",iTween.EaseType.spring));
					
					}
					else{
						iTween.MoveTo (m_listCube4[i].gameObject,iTween.Hash("y",m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.y+0.01f+m_cubelength/2+m_cubelength*m_click,"time",0.8f,"easetype",iTween.EaseType.spring));
					}
				}
			break;
			case 5:
				for(int i=0;i<m_listCube5.Count;i++){
					m_listCube5[i].GetComponent<BoxCollider2D>().enabled= false;
				}
				for(int i=quantity;i<m_listCube5.Count;i++){
					m_listCube5[i].transform.localScale=new Vector2(0,0);
				}
				for(int i=0;i<quantity;i++){
					m_listCube5[i].GetComponent<SpriteRenderer>().color=new Color32(255,255,255,255);
					iTween.MoveTo (m_listCube5[i].gameObject,iTween.Hash("x",m_cup.transform.Find(m_currcount+"").GetChild(0).gameObject.transform.position.x+0.01f-m_cup.transform.Find(m_currcount+"").GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x/2+(m_listCube5[0].GetComponent<SpriteRenderer>().bounds.size.x-0.01f)*i,"y",m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.y+0.01f+(m_cubelength+1)*(m_currcount+1),"time",0.8f,"easetype",iTween.EaseType.spring));
				}
				
				yield return new WaitForSeconds(0.85f);
				for(int i=0;i<m_listCube5.Count;i++){
					if(quantity*m_listdenominator[m_currentTest]>n*m_listmolecule[m_currentTest]){
						iTween.MoveTo (m_listCube5[i].gameObject,iTween.Hash("y",m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.y+0.01f+m_cubelength/2+m_cubelength*(m_currcount+1),"time",0.8f,"easetype",iTween.EaseType.spring));
					
					}
					else{
						iTween.MoveTo (m_listCube5[i].gameObject,iTween.Hash("y",m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.y+0.01f+m_cubelength/2+m_cubelength*m_click,"time",0.8f,"easetype",iTween.EaseType.spring));
					}
				}
			break;
		}
		// Waits for the landing tweens before judging the pour.
		yield return new WaitForSeconds(1.7f);
		// An exact match, e.g. 2 of 4 against 1/2, gives 2*2 == 4*1.
		if(quantity*m_listdenominator[m_currentTest]==n*m_listmolecule[m_currentTest]){
			// The pick is right and enough strips have been poured, so the fraction-result
			// animation plays.
			if(m_click==m_currcount){
				m_divedes.transform.Find(m_currcount+"").gameObject.SetActive(true);
				float x= m_divedes.transform.Find(m_currcount+"").transform.localScale.x;
				float x2= m_divede_cap.transform.localScale.x;
				float ox0= m_divedes.transform.Find(m_currcount+"").GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y/2;
				m_divedes.transform.Find(m_currcount+"").transform.position=new Vector2(m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.x+0.025f,2);
				m_divede_cap.transform.position=new Vector2(m_divedes.transform.Find(m_currcount+"").GetChild(0).transform.position.x,2);
				m_divedes.transform.Find(m_currcount+"").gameObject.transform.localScale=new Vector2(0,0);
				m_divede_cap.transform.localScale=new Vector2(0,0);
				
				// Grows the fraction bar to numerator/denominator of its original x scale while
				// moving it onto the cup.
				iTween.ScaleTo(m_divedes.transform.Find(m_currcount+"").gameObject,iTween.Hash("x",x/m_listdenominator[m_currentTest]*m_listmolecule[m_currentTest],"y",1,"time",0.7f,"easetype",iTween.EaseType.spring));
				iTween.MoveTo (m_divedes.transform.Find(m_currcount+"").gameObject,iTween.Hash("x",m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.x+0.025f,"y",m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.y+ox0-0.1f,"time",1.5f,"easetype",iTween.EaseType.spring));
				yield return new WaitForSeconds(1.55f);
				// Hides the cup, the bowls and every strip, so that only the fraction display
				// remains.
				m_cup.transform.localScale=new Vector2(0,0);
				for(int i=0;i<m_listbowl.Count;i++){
					m_listbowl[i].transform.localScale=new Vector2(0,0);
				}
				for(int i0=0;i0<m_listCube1.Count;i0++){
					m_listCube1[i0].transform.localScale=new Vector2(0,0);
				}
				for(int i0=0;i0<m_listCube2.Count;i0++){
					m_listCube2[i0].transform.localScale=new Vector2(0,0);
				}
				for(int i0=0;i0<m_listCube3.Count;i0++){
					m_listCube3[i0].transform.localScale=new Vector2(0,0);
				}
				for(int i0=0;i0<m_listCube4.Count;i0++){
					m_listCube4[i0].transform.localScale=new Vector2(0,0);
				}
				if(m_currentLevel!=0){
				for(int i0=0;i0<m_listCube5.Count;i0++){
					m_listCube5[i0].transform.localScale=new Vector2(0,0);
				}
				}
				iTween.ScaleTo(m_divede_cap,iTween.Hash("x",x2/m_listdenominator[m_currentTest]*m_listmolecule[m_currentTest],"y",1,"time",0.7f,"easetype",iTween.EaseType.spring));
				
				iTween.MoveTo (m_divede_cap,iTween.Hash("x",m_divedes.transform.Find(m_currcount+"").GetChild(0).transform.position.x,"y",m_divedes.transform.Find(m_currcount+"").GetChild(0).transform.position.y+m_divedes.transform.Find(m_currcount+"").GetChild(0).GetComponent<SpriteRenderer>().bounds.size.y/2,"time",1.5f,"easetype",iTween.EaseType.spring));
				yield return new WaitForSeconds(1.6f);
				// Groups the fraction parts under an object named "obj", which NewTest finds by
				// that name and destroys.
				GameObject m_Obj=new GameObject();
				m_Obj.name="obj";
				m_divede_cap.transform.parent=m_Obj.transform;
				m_divedes.transform.Find(m_currcount+"").gameObject.transform.parent=m_Obj.transform;
				iTween.MoveTo (m_Obj,iTween.Hash("x",m_Obj.transform.position.x+0.5f,"y",m_Obj.transform.position.y+0.5f,"time",0.2f,"easetype",iTween.EaseType.spring));
				iTween.ScaleTo(m_Obj,iTween.Hash("x",0.8f,"y",0.8f,"time",0.2f,"easetype",iTween.EaseType.spring));
				yield return new WaitForSeconds(0.25f);
				iTween.MoveTo (m_Obj,iTween.Hash("y",m_Obj.transform.position.y-1.25f,"time",0.5f,"easetype",iTween.EaseType.spring));
				yield return new WaitForSeconds(0.5f);
				//give fishcake
				m_giftbd.transform.position=new Vector2(1.575f,-3.067f);
				m_giftbd.GetComponent<SpriteRenderer>().color=new Color32(255,255,255,50);
				yield return new WaitForSeconds(0.1f);
				
				m_giftbd.GetComponent<SpriteRenderer>().color=new Color32(255,255,255,100);
				yield return new WaitForSeconds(0.1f);
				
				m_giftbd.GetComponent<SpriteRenderer>().color=new Color32(255,255,255,150);
				yield return new WaitForSeconds(0.1f);
				
				m_giftbd.GetComponent<SpriteRenderer>().color=new Color32(255,255,255,200);
				yield return new WaitForSeconds(0.1f);
				
				m_giftbd.GetComponent<SpriteRenderer>().color=new Color32(255,255,255,255);
				yield return new WaitForSeconds(0.1f);
				
				PassTrouble();
			}
			else{
				// The pick is right but more strips are needed (level 1 with m_currcount 2), so
				// input reopens for the next strip.
				m_duringAnimation = false;
			}
		}
		else if(quantity*m_listdenominator[m_currentTest]<n*m_listmolecule[m_currentTest]){
			
			// An underfilled pour shows the border outline sized to the target fraction, marking
			// where the water should reach.
			m_border.transform.position=new Vector2(m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.x,m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.y+0.01f+m_cubelength/2);
        	// Scales the outline bar by numerator/denominator, the same way Initcup scales the cup
        	// bar.
        	m_border.transform.GetChild(0).localScale=new Vector2(m_border.transform.GetChild(0).localScale.x/m_listdenominator[m_currentTest]*m_listmolecule[m_currentTest],1);
        	m_border.transform.GetChild(1).transform.position=new Vector2(m_border.transform.GetChild(0).transform.position.x-m_border.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x/2+0.02f,m_border.transform.GetChild(1).transform.position.y);
			m_border.transform.GetChild(2).transform.position=new Vector2(m_border.transform.GetChild(0).transform.position.x+m_border.transform.GetChild(0).GetComponent<SpriteRenderer>().bounds.size.x/2-0.02f,m_border.transform.GetChild(2).transform.position.y);
			
			// Moves the outline to row m_click of the cup, with fixed offsets.
			m_border.transform.position=new Vector2(m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.x+0.444f,m_cup.transform.Find(m_currcount+"").GetChild(0).transform.position.y+0.01f+m_cubelength/2+m_cubelength*m_click-0.217f);
			yield return new WaitForSeconds(1);
			// Points the middle beacon at the cup's child 1 before running the failure path.
			p_beaconMiddle.transform.position=m_cup.transform.Find(m_currcount+"").GetChild(1).transform.position;
			Failing();
		}
		else if(quantity*m_listdenominator[m_currentTest]>n*m_listmolecule[m_currentTest]){
			// An overfilled pour fails directly, without the outline.
			yield return new WaitForSeconds(1);
			p_beaconMiddle.transform.position=m_cup.transform.Find(m_currcount+"").GetChild(1).transform.position;
			Failing();
		}
	}
	
	private void SOS(){
		// Logs the gift's current alpha.
		print(m_giftbd.GetComponent<SpriteRenderer>().color.a);
	}
	
	/// <summary>
	/// Success path. Input stays locked and every collider is turned off before Finish reports the
	/// result.
	/// </summary>
	private void PassTrouble(){
		p_player.transform.position=new Vector2(-4.2f,-3.48f);
		m_bd.GetComponent<SpriteRenderer>().sortingOrder = p_player.GetComponent<SpriteRenderer>().sortingOrder+1;
		m_duringAnimation = true;
		TurnOffColliders();
		m_currentTestIsCorrect = true;
		Finish();
	}
	
	/// <summary>
	/// Disables the colliders of every strip list, so no cube can be picked after the question
	/// ends.
	/// </summary>
	private void TurnOffColliders(){
		for(int i=0;i<m_listCube1.Count;i++){
			m_listCube1[i].GetComponent<BoxCollider2D>().enabled=false;
		}
		for(int i=0;i<m_listCube2.Count;i++){
			m_listCube2[i].GetComponent<BoxCollider2D>().enabled=false;
		}
		for(int i=0;i<m_listCube3.Count;i++){
			m_listCube3[i].GetComponent<BoxCollider2D>().enabled=false;
		}
		for(int i=0;i<m_listCube4.Count;i++){
			m_listCube4[i].GetComponent<BoxCollider2D>().enabled=false;
		}
		if(m_currentLevel!=0){
		for(int i=0;i<m_listCube5.Count;i++){
			m_listCube5[i].GetComponent<BoxCollider2D>().enabled=false;
		}}
	}
	
	/// <summary>
	/// Failure path. It mirrors PassTrouble but leaves m_currentTestIsCorrect false.
	/// </summary>
	private void Failing(){
		p_player.transform.position=new Vector2(-4.2f,-3.48f);
		m_bd.GetComponent<SpriteRenderer>().sortingOrder = p_player.GetComponent<SpriteRenderer>().sortingOrder+1;
		m_duringAnimation = true;
		TurnOffColliders();
		m_currentTestIsCorrect = false;
		Finish();
	}

	private void InitAllfont(){
		m_textPrefabs.GetComponent<TextMesh>().font=ResourceManager.Instance.defaultChineseFont;
		m_textPrefabs.GetComponent<MeshRenderer>().material=ResourceManager.Instance.defaultChineseFont.material;
	}
	
	/// <summary>
	/// Tears down the current question and rebuilds the scene for the question at m_currentTest.
	/// </summary>
	protected override void NewTest () {
		// Destroy the old objects
		DesstroyList(m_listbowl);
		DesstroyList(m_listCube1);
		DesstroyList(m_listCube2);
		DesstroyList(m_listCube3);
		DesstroyList(m_listCube4);
		DesstroyList(m_listCube5);
		Destroy(m_bj);
		Destroy(m_bd);
		Destroy(m_topic);
		Destroy(m_text);
		Destroy(m_cube);
		Destroy(m_border);
		Destroy(m_divede_cap);
		Destroy(m_divedes);
		Destroy(m_cup);
		Destroy(m_giftbd);
		// The fraction group created in MouseDown is not held in a field, so it is found and
		// destroyed by name.
		if(GameObject.Find("obj")!=null){
			Destroy(GameObject.Find("obj"));
		}
		// Destroys Vectrosity's canvas together with its lines. Initbowl resets draw, so the next
		// canvas is reconfigured.
		if(GameObject.Find("VectorCanvas")!=null){
			Destroy(GameObject.Find("VectorCanvas"));
		}
		// These counters are per question and must be zero again before BuildSectionUI
		// recalculates them.
		m_currcount=0;
		m_cubelength=0;
		m_click=0;
		m_duringAnimation=false;
		BuildSectionUI();
		ChangeiOSConfirmButton(false);
	}
	
	/// <summary>
	/// Destroys each object and then empties the list, so later loops over the list see nothing.
	/// </summary>
	private void DesstroyList(List<GameObject> list){
		for(int i=0;i<list.Count;i++){
			Destroy(list[i]);
		}
		list.Clear();
	}
	
	private void UpdatePlayerOnFailure () {
		base.UpdatePlayerOnFailure();
	}
	
	//玩家动画
	private void StartAnimation () {
		
	}
	
	
	/// <summary>
	/// On success, m_currentTest advances and the status bar shows completed/total. Example: the
	/// first success on level 0 gives 1/4 = 0.25.
	/// </summary>
	private void Finish () {
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			float percentage = (float)m_currentTest / (float)m_maxTest;
			
			//甩动画 进度条
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentage);
		}
		else{
			/* Failure */
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	//游戏结束动画
	private IEnumerator WaitOnFailure () {
		// Waits one second before handing control back through OnTestFinished.
		yield return new WaitForSeconds(1);
		/* Because we haven't implemented the score stuff yet, just go to the
			 * next section no matter the test was successful or not
			 */
		OnTestFinished();
	}
	
	//画线
	private void drawBundleLines(){
		//Clear the arrays before creating the lines
		for(int i=0;i<ListLines.Count;i++){
			// Destroys the lines from the previous call before new ones are created.
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
		
		// Draws one dark line per start/stop pair. An empty m_listvecStop therefore draws nothing.
		for(int i=0;i<m_listvecStop.Count;i++){
			linePoints[0] = m_listvecStart[i];
			linePoints[1] = m_listvecStop[i];
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			
			line.SetColor(new Color32(43,42,42,255));
			line.Draw();
			ListLines.Add(line);
		}
		// Runs once per scene build: it switches the Vectrosity canvas to world space with sorting
		// order 10, which places it below the player's order of 11.
		if(GameObject.Find("VectorCanvas")&&!draw){
			draw=true;
			GameObject NewGameObj = GameObject.Find("VectorCanvas");
			NewGameObj.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			NewGameObj.GetComponent<Canvas>().sortingOrder=10;
		}
	}
	
}
