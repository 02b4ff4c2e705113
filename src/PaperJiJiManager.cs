/*
 * Runs a 4x4 grid matching game: a tip card shows 1 to 4 "up" shapes and 1 to 4 "down" shapes, and
 * the answer is the cell whose row and column edge shapes match those counts. Start loads assets,
 * draws the counts for every test and calls BuildSectionUI, which builds the grid, card and level
 * setup under one parent that NewTest destroys and rebuilds. MouseActions routes input to
 * MouseEnter/MouseExit for highlights and to MouseDown for answers. MouseDown starts Judge, which
 * pairs shapes, drops extras and calls Finish to report.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PaperJiJiManager : SectionManager {
	private GameObject m_parent;
	private GameObject m_bg;
	private GameObject m_line; //某种角线
	private GameObject m_tipRect; //提示图
	private GameObject m_iosClickObj; // for ios
	/// <summary>
	/// Index of the test being played into m_Num/m_Num1; only Finish advances it, and only after a
	/// correct answer.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation; // block click during animation
	private int m_currentLevel;
	/// <summary>
	/// Per-test count of up shapes on the tip card, which also fixes the row of the matching cell
	/// (count minus one).
	/// </summary>
	private int[] m_Num;
	/// <summary>
	/// Per-test count of down shapes, which fixes the column of the matching cell (count minus
	/// one).
	/// </summary>
	private int[] m_Num1;
	private int m_maxTest = 7;  // 设置测试总题目数量为7
	/// <summary>
	/// In level 2, Judge does nothing until this reaches two (one up pick and one down pick);
	/// BuildSectionUI resets it for each test.
	/// </summary>
	private int m_clickNum; //点击次数
	//资源
	private GameObject m_BK; // 背景图
	private GameObject m_BGPrefab; //背景图片
	private GameObject m_linePrefab; 
	private GameObject m_rectPrefab;
	private GameObject m_upPrefab; //椎曲图形
	private GameObject m_downPrefab;
	//列表
	private List<GameObject> m_tipUp = new List<GameObject>(); //提示图形
	private List<GameObject> m_tipDown = new List<GameObject>(); //提示图形
	/// <summary>
	/// Shapes gathered at the answer cell; Judge pairs them index by index against
	/// m_tipUp/m_tipDown.
	/// </summary>
	private List<GameObject> m_moveUp = new List<GameObject>();
	private List<GameObject> m_moveDown = new List<GameObject>();
	private List<GameObject> m_rect = new List<GameObject>(); //方格列表
	/// <summary>
	/// Unpaired shapes from either side, collected by Judge; any entry marks the test wrong.
	/// </summary>
	private List<GameObject> m_error = new List<GameObject>(); //不匹配项

	// Use this for initialization
	void Start () {		
		BuildCommonUI();   // must be called before Load Assetbundles
		// LoadAssetBundle must precede InitGameVariables, which reads m_BK's sprite, and
		// InitGameVariables must precede BuildSectionUI, which indexes m_Num by m_currentTest.
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	void Update () {
	}
	
	protected override void LoadAssetBundle(){
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_BK");
		m_BGPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_bg");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_line");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_rect");
		m_upPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_up");
		m_downPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_down");
	}
	
	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;

		m_Num = new int[m_maxTest];
		m_Num1 = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++) {
			// Random.Range with int arguments excludes the upper bound, so each count is 1 to 4,
			// matching the four grid rows and columns.
			m_Num[i] = Random.Range(1,5);
			m_Num1[i] = Random.Range(1,5); 
			// If a test repeats the previous test's pair, i-- with continue re-rolls the same
			// index, so two consecutive tests never ask for the same cell.
			if(i>0&&m_Num[i]==m_Num[i-1]&&m_Num1[i]==m_Num1[i-1]){
				i--;
				continue;
			}
		}
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite;
	}
	
	protected override void BuildSectionUI(){
		m_parent = new GameObject("Parent");
		// The background is not under m_parent, so it survives NewTest and is created only once.
		if (!m_bg) {
						m_bg = Instantiate (m_BGPrefab);
						m_bg.transform.position = new Vector3 (-3f, 0.45f);
				}
		m_clickNum = 0;
		//创建某种角线
		m_line = Instantiate (m_linePrefab);
		m_line.transform.position = new Vector3(5.3f, 4f);
		m_line.transform.SetParent(m_parent.transform);
		m_tipRect = m_line.transform.Find ("rect").gameObject;
		//椎曲提示图形   上
		for (int i = 0; i < m_Num[m_currentTest]; i++) {
			m_tipUp.Add (Instantiate (m_upPrefab));	

			// Both rows are laid out against the larger count so they share a left edge: x starts
			// at the centre minus (max-1)*0.2 and steps by 0.4; a max of 3 gives offsets -0.4, 0
			// and +0.4.
			if (m_Num [m_currentTest] >= m_Num1 [m_currentTest]) {
				m_tipUp [i].transform.position = new Vector3 (m_tipRect.transform.position.x - (m_Num[m_currentTest] -1) * 0.2f + ( i * 0.4f) , m_tipRect.transform.position.y + 0.2f);
			}else{
				m_tipUp [i].transform.position = new Vector3 (m_tipRect.transform.position.x - (m_Num1[m_currentTest] -1) * 0.2f + ( i * 0.4f) , m_tipRect.transform.position.y + 0.2f);
			}
			//排序
			m_tipUp[i].transform.Find("1").gameObject.SetActive(true);
			
			// Parenting under the tip rect puts the card shapes under m_parent too, so NewTest's
			// Destroy removes them.
			m_tipUp[i].transform.SetParent(m_tipRect.transform);
		}
		//椎曲提示图形   下
		for (int i = 0; i < m_Num1[m_currentTest]; i++) {
			m_tipDown.Add (Instantiate (m_downPrefab));	
			
			if (m_Num [m_currentTest] >= m_Num1 [m_currentTest]) {
				m_tipDown [i].transform.position = new Vector3 (m_tipRect.transform.position.x - (m_Num[m_currentTest] -1) * 0.2f + ( i * 0.4f) , m_tipRect.transform.position.y + 0.2f);
			}else{
				m_tipDown [i].transform.position = new Vector3 (m_tipRect.transform.position.x - (m_Num1[m_currentTest] -1) * 0.2f + ( i * 0.4f) , m_tipRect.transform.position.y + 0.2f);
			}
			//安排排序
			m_tipDown[i].transform.Find("1").gameObject.SetActive(true);
			
			m_tipDown[i].transform.SetParent(m_tipRect.transform);
		}
		//创建方格
		for (int i = 0; i < 4; i++) {
			for (int j = 0; j < 4; j++) {
				m_rect.Add(Instantiate(m_rectPrefab));
				// Cells are 1.89 apart with row 0 at the bottom; the name is the row digit then
				// the column digit, e.g. "21" for row 2, column 1, which later Find and int.Parse
				// calls rely on.
				m_rect[m_rect.Count - 1].transform.position = new Vector3(-5.7f + j * (1.89f), -2.15f + i * (1.89f));
				m_rect[m_rect.Count - 1].name = i.ToString() + j.ToString();
				// Level 2 cells get no collider, so the grid can't be clicked there; the answer is
				// picked with the picker shapes instead.
				if(m_currentLevel != 2){
					m_rect[m_rect.Count - 1].AddComponent<BoxCollider2D>();
					m_rect[m_rect.Count - 1].AddComponent<OnMouseAction>();
				}
				m_rect[m_rect.Count - 1].transform.SetParent(m_parent.transform);
				// Bottom-row cell (0,j) holds j+1 down shapes 1.1 below it, centred by the -j*0.2
				// offset; MouseDown gathers these as the column's down count.
				if(i == 0){
					for(int m = 0;m < j+1 ;m++){
						GameObject down = Instantiate(m_downPrefab);
						down.name = "down";
						down.transform.Find("3").gameObject.SetActive(true);
						down.transform.SetParent(m_rect[m_rect.Count - 1].transform);
						down.transform.position = new Vector3(m_rect[m_rect.Count - 1].transform.position.x - (j * 0.2f) + (m * 0.4f) , m_rect[m_rect.Count - 1].transform.position.y - 1.1f);
						if(m_currentLevel == 2){
							down.SetActive(false);
						}
					}
				}
				// Left-column cell (i,0) holds i+1 up shapes 1.45 to its left, stacked vertically
				// and centred on the cell; these become the row's up count.
				if(j == 0){
					for(int m = 0;m < i+1 ;m++){
						GameObject up = Instantiate(m_upPrefab);
						up.name = "up";
						up.transform.Find("3").gameObject.SetActive(true);
						up.transform.SetParent(m_rect[m_rect.Count - 1].transform);
						up.transform.position = new Vector3(m_rect[m_rect.Count - 1].transform.position.x - (1.45f) , m_rect[m_rect.Count - 1].transform.position.y + (i * 0.2f) - (m * 0.4f));
						if(m_currentLevel == 2){
							up.SetActive(false);
						}

					}
				}
			}
		}
		// Level 0 first shows the answer: copies of the tip shapes fly to cell (upCount-1,
		// downCount-1) over one second while input is blocked.
		if (m_currentLevel == 0) {
			//小动物带图形过桥
			m_duringAnimation = true;
			float move_x = 0f;
			float move_y = 0f;
			// For 2 ups and 3 downs this finds cell "12".
			GameObject rect = m_parent.transform.Find (m_tipUp.Count - 1 + "" + (m_tipDown.Count -1)).gameObject;
			if (m_tipUp.Count >= m_tipDown.Count) {
				move_x = rect.transform.position.x - (m_tipUp.Count - 1) * 0.2f;
			}else{
				move_x = rect.transform.position.x - (m_tipDown.Count - 1) * 0.2f;
			}
			move_y = rect.transform.position.y + 0.2f;

			for (int i = 0; i < m_tipUp.Count; i++) {
				GameObject up = Instantiate(m_upPrefab);
				up.transform.Find("1").gameObject.SetActive(true);
				up.transform.position = m_tipUp[i].transform.position;
				m_moveUp.Add(up);
				m_moveUp[i].transform.SetParent(rect.transform);
				iTween.MoveTo(up,iTween.Hash("x",move_x + i * 0.4f,"y",move_y,"easeType","linear","time",1f));
			}

			for (int i = 0; i < m_tipDown.Count; i++) {
				GameObject down = Instantiate(m_downPrefab);
				down.transform.position = m_tipDown[i].transform.position;
				down.transform.Find("1").gameObject.SetActive(true);
				m_moveDown.Add(down);
				m_moveDown[i].transform.SetParent(rect.transform);
				iTween.MoveTo(down,iTween.Hash("x",move_x + i * 0.4f,"y",move_y,"easeType","linear","time",1f));
			}
			//图形变成其他
			Invoke("ContinueClick",1.1f);
				
		}
		// Level 2 shows the answer cell already filled and highlighted, hides the tip card, and
		// offers four up and four down picker shapes whose chosen counts must match the cell.
		if(m_currentLevel == 2){
			//小动物带图形过桥
			float move_x = 0f;
			float move_y = 0f;
			GameObject rect = m_parent.transform.Find (m_tipUp.Count - 1 + "" + (m_tipDown.Count -1)).gameObject;
			rect.transform.Find("blue").gameObject.SetActive(true);
			// The name's last digit is the column and its first digit the row; the loops light the
			// cells left of it in its row and below it in its column.
			int rowRes = int.Parse(rect.name) % 10;
			int colunRes = int.Parse(rect.name) / 10;
			for(int i = 0;i < rowRes ;i++){
				m_parent.transform.Find(colunRes.ToString() + i.ToString()).Find("enter").gameObject.SetActive(true);
			}
			for(int i = 0;i < colunRes;i++){
				m_parent.transform.Find(i.ToString() + rowRes.ToString()).Find("enter").gameObject.SetActive(true);
			}

			if (m_tipUp.Count >= m_tipDown.Count) {
				move_x = rect.transform.position.x - (m_tipUp.Count - 1) * 0.2f;
			}else{
				move_x = rect.transform.position.x - (m_tipDown.Count - 1) * 0.2f;
			}
			move_y = rect.transform.position.y + 0.2f;
			
			for (int i = 0; i < m_tipUp.Count; i++) {
				GameObject up = Instantiate(m_upPrefab);
				up.transform.Find("3").gameObject.SetActive(true);
				up.transform.position = m_tipUp[i].transform.position;
				m_moveUp.Add(up);
				m_moveUp[i].transform.SetParent(rect.transform);
				// Unlike level 0, the copies are placed straight at the cell with no tween.
				up.transform.position = new Vector3(move_x + i * 0.4f,move_y);
			}
			
			for (int i = 0; i < m_tipDown.Count; i++) {
				GameObject down = Instantiate(m_downPrefab);
				down.transform.position = m_tipDown[i].transform.position;
				down.transform.Find("3").gameObject.SetActive(true);
				m_moveDown.Add(down);
				m_moveDown[i].transform.SetParent(rect.transform);
				down.transform.position = new Vector3(move_x + i * 0.4f,move_y);
			}
			m_line.gameObject.SetActive(false);
			// Clearing drops only the references; the old card shapes stay under the hidden m_line
			// and go away with m_parent.
			m_tipUp.Clear ();
			m_tipDown.Clear ();
			//再添加一排上下图形
			//椎曲提示图形   上
			for (int i = 0; i < 4; i++) {
				m_tipUp.Add (Instantiate (m_upPrefab));	
				// Each picker is named by its 1-based position; colliders are sized explicitly,
				// and the down ones are shifted down to cover the lower-hanging shape.
				m_tipUp[i].AddComponent<BoxCollider2D>().size = new Vector2(0.63f,1f);
				m_tipUp[i].AddComponent<OnMouseAction>();
				m_tipUp[i].name = (i+1).ToString();
				m_tipUp[i].transform.Find("4").gameObject.SetActive(true);
				m_tipUp[i].transform.SetParent(m_parent.transform);
				m_tipUp [i].transform.position = new Vector3 ( 4f + (i * 0.5f) , 1f);
			}
			//椎曲提示图形   下
			for (int i = 0; i < 4; i++) {
				m_tipDown.Add (Instantiate (m_downPrefab));	
				m_tipDown[i].AddComponent<BoxCollider2D>().size = new Vector2(0.63f,1f);
				m_tipDown[i].GetComponent<BoxCollider2D>().offset = new Vector2(0f,-0.45f);
				m_tipDown[i].AddComponent<OnMouseAction>();
				m_tipDown[i].name = (i+1).ToString();
				m_tipDown[i].transform.Find("4").gameObject.SetActive(true);
				m_tipDown[i].transform.SetParent(m_parent.transform);
				m_tipDown [i].transform.position = new Vector3 ( 4f + ( i * 0.5f) , 0f);
			}
		}
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton (false);
		}
		// Defaults to true; Judge overwrites it with the outcome.
		m_currentTestIsCorrect = true;
		// to be a little taller than background
		p_player.transform.localScale = new Vector3 (0.75f, 0.75f, 0f);
		p_player.transform.position = new Vector3 (-9f, -4.5f, 0f);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	
	}
	//继续点击
	void ContinueClick(){
		// Swaps each moved copy's child "1" for child "2" once the level 0 demo has landed, then
		// re-enables input.
		for(int i = 0;i < m_moveUp.Count;i++){
			m_moveUp[i].transform.Find("2").gameObject.SetActive(true);
			m_moveUp[i].transform.Find("1").gameObject.SetActive(false);
		}
		for(int i = 0;i < m_moveDown.Count;i++){
			m_moveDown[i].transform.Find("2").gameObject.SetActive(true);
			m_moveDown[i].transform.Find("1").gameObject.SetActive(false);
		}
		m_duringAnimation = false;
	}
	protected override void MouseActions(GameObject sender, string eventString){
		// Input is ignored during animations and while p_blocked is set, and status-bar items are
		// skipped. On tablets a tap selects and highlights, and the confirm button then performs
		// the click.
		if (m_duringAnimation) return;
		
		base.MouseActions(sender, eventString);
		
		if (p_blocked) {
			return;
		}
		
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		if (p_blocked) {
			return;
		}
		if(ResourceManager.Instance.isTablet){
			//点击回答，
			if(sender != p_iOSConfirmButton)
			{
				if (eventString == "enter" || eventString == "down") {
					// to avoid crash if sender is null
					if (m_iosClickObj)
						MouseExit(m_iosClickObj);
					// Tablets hold one selection at a time: the previous highlight is cleared
					// before the new one is shown and the confirm button is enabled.
					m_iosClickObj = sender;
					MouseEnter(m_iosClickObj);
					ChangeiOSConfirmButton(true);
				}
			}
			//点击确认
			if (sender == p_iOSConfirmButton && eventString == "down")
			{
				// The confirm tap becomes the click on the stored selection, which is then
				// forgotten.
				MouseDown(m_iosClickObj);
				m_iosClickObj = null;
				ChangeiOSConfirmButton(false);
			}
		}else{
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
	//鼠标进入
	private void MouseEnter(GameObject sender){
		// Levels 0 and 1 highlight the hovered cell in blue and light the cells on its path from
		// the row and column edges, using the same name decoding as BuildSectionUI.
		if(m_currentLevel == 0 || m_currentLevel == 1){
			sender.transform.Find("blue").gameObject.SetActive(true);
			int rowRes = int.Parse(sender.name) % 10;
			int colunRes = int.Parse(sender.name) / 10;
			for(int i = 0;i < rowRes ;i++){
				m_parent.transform.Find(colunRes.ToString() + i.ToString()).Find("enter").gameObject.SetActive(true);
			}
			for(int i = 0;i < colunRes;i++){
				m_parent.transform.Find(i.ToString() + rowRes.ToString()).Find("enter").gameObject.SetActive(true);
			}
		}else if(m_currentLevel == 2){
			//椎曲图形
			for(int i = 0;i < m_tipUp.Count;i++){
				if(m_tipUp[i] == sender){
					for(int j = 0;j <= i;j++){
						m_tipUp[j].transform.Find("1").gameObject.SetActive(true);
					}
				}
			}
			for(int i = 0;i < m_tipDown.Count;i++){
				if(m_tipDown[i] == sender){
					for(int j = 0;j <= i;j++){
						m_tipDown[j].transform.Find("1").gameObject.SetActive(true);
					}
				}
			}
		}
	}
	//鼠标退出
	private void MouseExit(GameObject sender){
		
		// Clears every cell's highlights, not just the sender's, so no stale path highlight is
		// left behind.
		if(m_currentLevel == 0 || m_currentLevel == 1){
			for(int i = 0;i < m_rect.Count;i++){
				m_rect[i].transform.Find("enter").gameObject.SetActive(false);
				m_rect[i].transform.Find("blue").gameObject.SetActive(false);

			}
		}else if(m_currentLevel == 2){
			// Level 2 turns off every picker in the hovered row, undoing the preview.
			for(int i = 0;i < m_tipUp.Count;i++){
				if(m_tipUp[i] == sender){
					for(int j = 0;j < m_tipUp.Count ;j++){
						m_tipUp[j].transform.Find("1").gameObject.SetActive(false);
					}
				}
			}
			for(int i = 0;i < m_tipDown.Count;i++){
				if(m_tipDown[i] == sender){
					for(int j = 0;j < m_tipDown.Count;j++){
						m_tipDown[j].transform.Find("1").gameObject.SetActive(false);
					}
				}
			}
		}
	}
	//点击本轮物体
	private void MouseDown(GameObject sender){
		m_clickNum++;
		// Blocks further input until Judge's early return in level 2 or the next NewTest clears
		// it.
		m_duringAnimation = true;
		if(m_currentLevel == 0 || m_currentLevel == 1){
			sender.transform.Find("blue").gameObject.SetActive(true);
			int rowRes = int.Parse(sender.name) % 10;
			int colunRes = int.Parse(sender.name) / 10;
			for(int i = 0;i < rowRes ;i++){
				m_parent.transform.Find(colunRes.ToString() + i.ToString()).Find("enter").gameObject.SetActive(true);

			}
			for(int i = 0;i < colunRes;i++){
				m_parent.transform.Find(i.ToString() + rowRes.ToString()).Find("enter").gameObject.SetActive(true);

			}

			// The answer's shapes come from the row's left-edge cell (its ups) and the column's
			// bottom-edge cell (its downs); clicking "21" collects 3 ups from "20" and 2 downs
			// from "01".
			m_moveUp.Clear();
			m_moveDown.Clear();
			foreach(Transform child in m_parent.transform.Find(colunRes.ToString() + "0")){
				if(child.name == "up"){
					m_moveUp.Add(child.gameObject);
				}
			}
			
			foreach(Transform child in m_parent.transform.Find("0" + rowRes.ToString())){
				if(child.name == "down"){
					m_moveDown.Add(child.gameObject);
				}
			}
			// The gathered edge shapes fly over one second into a row centred on the clicked cell;
			// Judge waits that second before comparing.
			float move_x = 0f;
			float move_y = 0f;
			if (m_tipUp.Count >=m_tipDown.Count) {
				move_x = sender.transform.position.x - (m_moveUp.Count - 1) * 0.2f;
			}else{
				move_x = sender.transform.position.x - (m_moveDown.Count - 1) * 0.2f;
			}
			move_y = sender.transform.position.y + 0.2f;
			for(int i = 0;i < m_moveUp.Count ; i++){
				iTween.MoveTo(m_moveUp[i], iTween.Hash("x" ,move_x + i * 0.4f, "y", move_y , "easeType","linear", "time",1f));
			}
			for(int i = 0;i < m_moveDown.Count ; i ++){
				iTween.MoveTo(m_moveDown[i], iTween.Hash("x" ,move_x + i * 0.4f, "y", move_y , "easeType","linear", "time",1f));
			}
		}else if(m_currentLevel == 2){
			// Level 2 keeps the clicked picker and all before it, strips their collider and script
			// so that row can't be picked again, and lights them. It destroys the pickers after
			// it, so the list length equals the chosen count.
			bool clickJudge = false;
			for(int i = 0;i < m_tipUp.Count;i++){
				if(clickJudge){
					Destroy(m_tipUp[i]);
					m_tipUp.Remove(m_tipUp[i]);
					i--;
				}
				if(m_tipUp[i] == sender){
					for(int j = 0;j <= i;j++){
						Destroy(m_tipUp[j].GetComponent<BoxCollider2D>());
						Destroy(m_tipUp[j].GetComponent<OnMouseAction>());
						m_tipUp[j].transform.Find("1").gameObject.SetActive (true);
					}
					clickJudge = true;
				}
			}
			clickJudge = false;
			for(int i = 0;i < m_tipDown.Count ;i++){
				if(clickJudge){
					Destroy(m_tipDown[i]);
					m_tipDown.Remove(m_tipDown[i]);
					i--;
				}
				if(m_tipDown[i] == sender){
					for(int j = 0;j <= i;j++){
						Destroy(m_tipDown[j].GetComponent<BoxCollider2D>());
						Destroy(m_tipDown[j].GetComponent<OnMouseAction>());
						m_tipDown[j].transform.Find("1").gameObject.SetActive (true);
					}
					clickJudge = true;
				}
			}
		}
		// Judge runs on every click; in level 2 it returns early until both counts have been
		// picked.
		StartCoroutine(Judge());
	}

	protected override void NewTest(){
		// Clear the old objects on the board
		Destroy(m_parent);
		m_tipUp.Clear();
		m_tipDown.Clear();
		m_moveUp.Clear();
		m_moveDown.Clear();
		m_rect.Clear();
		m_error.Clear ();
		m_duringAnimation = false;
		BuildSectionUI();
	}

	// RedoCurrentTest
	private void RedoCurrentTest(){
		// Rebuilds the same test, since m_currentTest is unchanged, after hiding the tablet
		// confirm button.
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	private void Finish(){
		p_player.SetActive(true);

		// Only a correct answer advances; progress is the fraction done, e.g. 3/7 ≈ 0.43 after the
		// third success.
		if(m_currentTestIsCorrect){
			m_currentTest += 1;
			float progress = (((float)m_currentTest) / ((float)m_maxTest));
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		else{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	/// <summary>
	/// Pairs tip shapes with answer shapes by index and flies each paired tip shape onto its
	/// partner. Extras on whichever side is longer become errors, which drop before the result is
	/// reported.
	/// </summary>
	IEnumerator Judge(){
		if(m_currentLevel == 2){
			if(m_clickNum < 2){
				m_duringAnimation = false;
				yield break;
			}
		}else{
			// Levels 0 and 1 wait for MouseDown's one-second gather tween to finish.
			yield return new WaitForSeconds(1f);
		}
		// The longer list decides the errors: 3 tip ups against 2 gathered ups sends tip[2] to
		// m_error, while 2 against 3 sends the third gathered up.
		if (m_tipUp.Count >= m_moveUp.Count) {
			for(int i = 0;i < m_tipUp.Count;i++){
				if(i < m_moveUp.Count){
					SpriteRenderer sprite = m_tipUp[i].transform.Find("1").GetComponent<SpriteRenderer>();
					// Raising the sorting order draws the arriving tip shape over its partner.
					sprite.sortingOrder = sprite.sortingOrder + 1;
					iTween.MoveTo(m_tipUp[i],iTween.Hash("position",m_moveUp[i].transform.position,"easeType","linear","time",1f));

				}else{
					m_error.Add(m_tipUp[i]);
				}
			}
		}else{
			for(int i = 0;i < m_moveUp.Count;i++){
				if(i < m_tipUp.Count){
					SpriteRenderer sprite = m_tipUp[i].transform.Find("1").GetComponent<SpriteRenderer>();
					sprite.sortingOrder = sprite.sortingOrder + 1;
					iTween.MoveTo(m_tipUp[i],iTween.Hash("position",m_moveUp[i].transform.position,"easeType","linear","time",1f));

				}else{
					m_error.Add(m_moveUp[i]);
				}
			}
		}
		if (m_tipDown.Count >= m_moveDown.Count) {
			for(int i = 0;i < m_tipDown.Count;i++){
				if(i < m_moveDown.Count){
					SpriteRenderer sprite = m_tipDown[i].transform.Find("1").GetComponent<SpriteRenderer>();
					sprite.sortingOrder = sprite.sortingOrder + 1;
					iTween.MoveTo(m_tipDown[i],iTween.Hash("position",m_moveDown[i].transform.position,"easeType","linear","time",1f));

				}else{
					m_error.Add(m_tipDown[i]);
				}
			}
		}else{
			for(int i = 0;i < m_moveDown.Count;i++){
				if(i < m_tipDown.Count){
					SpriteRenderer sprite = m_tipDown[i].transform.Find("1").GetComponent<SpriteRenderer>();
					sprite.sortingOrder = sprite.sortingOrder + 1;
					iTween.MoveTo(m_tipDown[i],iTween.Hash("position",m_moveDown[i].transform.position,"easeType","linear","time",1f));

				}else{
					m_error.Add(m_moveDown[i]);
				}
			}
		}
		// Waits for the one-second pairing tweens plus a short margin.
		yield return new WaitForSeconds(1.1f);

		if(m_error.Count > 0){
			// X ends as the leftmost error's x, so the beacon is placed under the leftmost dropped
			// shape.
			float X = m_error[0].transform.position.x;
			m_currentTestIsCorrect = false;
			for(int i = 0;i < m_error.Count; i++){
				// Each error drops so that its child "1" ends near y = -5.25.
				iTween.MoveTo(m_error[i],iTween.Hash("y",-5.25f - m_error[i].transform.Find("1").localPosition.y,"easeType","linear","time",1f));
				if(m_error[i].transform.position.x < X){
					X = m_error[i].transform.position.x;
				}
			}
			yield return new WaitForSeconds(1f);
			p_beaconMiddle.transform.position = new Vector3(X,0f,0f);
			Finish();
		}else{
			m_currentTestIsCorrect = true;
			Finish();
		}

	}
}
