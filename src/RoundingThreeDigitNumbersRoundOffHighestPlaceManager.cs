/*
 * Runs a rounding exercise of six numbers: each test shows one number on an eleven-tick line
 * labelled in tens (numbers under 100) or hundreds, and the player clicks the tick it rounds to,
 * with halves rounding up. A click grades the choice, locks the ticks and starts a chain of iTween
 * callbacks (ShowIndex, then MoveErrorIndex and ToFinish on some wrong answers, then MoveCar, then
 * Finish) that carries the pointer onto the highlight rect or drops it to the path, then reports
 * the result. NewTest destroys the per-test objects and calls BuildSectionUI again for the number
 * at m_currentTest, which only Finish advances, and only on a correct answer.
 */
using UnityEngine;

public class RoundingThreeDigitNumbersRoundOffHighestPlaceManager : SectionManager {

	GameObject m_walkingPath;
	GameObject m_roundOffLine;
	GameObject m_roundOffRect;
	GameObject m_roundOffIndex;
	GameObject m_labelNum;

	/// <summary>
	/// Index into m_Num of the number being asked; it rises only in Finish after a correct answer,
	/// so a failed or redone test rebuilds with the same number.
	/// </summary>
	int m_currentTest;
	/// <summary>
	/// Grade of the last click; ShowIndex and Finish branch on it, and RedoCurrentTest forces it to
	/// false.
	/// </summary>
	bool m_currentTestIsCorrect;
	int m_maxTest = 6;

	/// <summary>
	/// Set on a click or confirm and cleared only in NewTest; while true, MouseActions ignores all
	/// input.
	/// </summary>
	bool m_duringAnimation;

	int m_currentLevel;
	int[] m_Num;

	/// <summary>
	/// Either "ten" or "hundred", chosen in BuildSectionUI by whether the current number is below
	/// 100; it decides the tick labels, the pointer scale and the grading branch.
	/// </summary>
	string m_state=null;

	GameObject m_walkingPathPrefab;
	GameObject m_roundOffLinePrefab;
	GameObject m_roundOffRectPrefab;
	GameObject m_roundOffIndexPrefab;
	GameObject m_labelPrefab;

	GameObject m_iOSConfirmButton;
	/// <summary>
	/// Tablet only: the tick last entered or pressed, which the confirm button submits to
	/// MouseDown.
	/// </summary>
	GameObject m_confirmedResult;

	// Use this for initialization
	void Start () {
		// 創建共同按鈕
		BuildCommonUI();
		// 讀取素材
		LoadAssetBundle();
		// 初始化本關卡所需的變數
		InitGameVariables();
		// currentTest為此關索引值(從0開始，至5共六筆)
		m_currentTest = 0;
		// 創建本關UI：按鈕、文字等
		BuildSectionUI();
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Sets the Chinese font and its material on the prefab assets themselves, so every later
	/// Instantiate copy inherits them: the text of the eleven ticks "0" to "10", and the label with
	/// its nested place-value children.
	/// </summary>
	protected override void LoadAssetBundle(){
		
		Font fnt = ResourceManager.Instance.defaultChineseFont;//設定字型
		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("WalkingPath");
		m_roundOffIndexPrefab = p_assetBundle.LoadAsset<GameObject>("RoundOffIndex");
		m_roundOffLinePrefab = p_assetBundle.LoadAsset<GameObject>("RoundOffLine");
		for (int i=0; i<=10; i++) {
			m_roundOffLinePrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = fnt;
			m_roundOffLinePrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = fnt.material;
			// Only tick "10" gets a shifted collider, offset 1.3 units downward.
			if(i==10){
				m_roundOffLinePrefab.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().offset = new Vector2(0,-1.3f);
			}
		}
		m_roundOffRectPrefab = p_assetBundle.LoadAsset<GameObject>("RoundOffRect");
		m_labelPrefab = p_assetBundle.LoadAsset<GameObject>("label");

		m_labelPrefab.GetComponent<TextMesh>().font = fnt;
		m_labelPrefab.GetComponent<MeshRenderer>().material = fnt.material;
		m_labelPrefab.transform.Find("one").GetComponent<TextMesh>().font = fnt;
		m_labelPrefab.transform.Find("one").GetComponent<MeshRenderer>().material = fnt.material;

		m_labelPrefab.transform.Find("ten").GetComponent<TextMesh>().font = fnt;
		m_labelPrefab.transform.Find("ten").GetComponent<MeshRenderer>().material = fnt.material;
		m_labelPrefab.transform.Find("ten").Find("one").GetComponent<TextMesh>().font = fnt;
		m_labelPrefab.transform.Find("ten").Find("one").GetComponent<MeshRenderer>().material = fnt.material;

		m_labelPrefab.transform.Find("hundred").GetComponent<TextMesh>().font = fnt;
		m_labelPrefab.transform.Find("hundred").GetComponent<MeshRenderer>().material = fnt.material;
		m_labelPrefab.transform.Find("hundred").Find("ten").GetComponent<TextMesh>().font = fnt;
		m_labelPrefab.transform.Find("hundred").Find("ten").GetComponent<MeshRenderer>().material = fnt.material;
		m_labelPrefab.transform.Find("hundred").Find("one").GetComponent<TextMesh>().font = fnt;
		m_labelPrefab.transform.Find("hundred").Find("one").GetComponent<MeshRenderer>().material = fnt.material;

		m_labelPrefab.transform.Find("thousand").GetComponent<TextMesh>().font = fnt;
		m_labelPrefab.transform.Find("thousand").GetComponent<MeshRenderer>().material = fnt.material;
		m_labelPrefab.transform.Find("thousand").Find("hundred").GetComponent<TextMesh>().font = fnt;
		m_labelPrefab.transform.Find("thousand").Find("hundred").GetComponent<MeshRenderer>().material = fnt.material;
		m_labelPrefab.transform.Find("thousand").Find("ten").GetComponent<TextMesh>().font = fnt;
		m_labelPrefab.transform.Find("thousand").Find("ten").GetComponent<MeshRenderer>().material = fnt.material;
		m_labelPrefab.transform.Find("thousand").Find("one").GetComponent<TextMesh>().font = fnt;
		m_labelPrefab.transform.Find("thousand").Find("one").GetComponent<MeshRenderer>().material = fnt.material;

	}

	protected override void InitGameVariables()
	{
		// Builds all six numbers once per session. Random.Range with ints excludes the upper
		// bound, so Range(1,100) gives 1 to 99 and Range(10,100)*10 gives multiples of ten from
		// 100 to 990.
		m_currentLevel=GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest];
		for (int i = 0; i<m_maxTest;i++){
			if(m_currentLevel<2){
				m_Num[i] = Random.Range(1,100);//決定題目,不是100的倍數 1-99
			}else if(m_currentLevel==2){
				m_Num[i] = Random.Range(10,100)*10;//十的倍數 100-990
			}else if(m_currentLevel==3){
				// (i/2)%2 pairs the tests: i = 0,1 and 4,5 give 0 (three digits), i = 2,3 give 1
				// (two digits).
				if((i/2)%2==0){
					m_Num[i] = Random.Range(100,1000);//決定題目 100-999
				}else{
					m_Num[i] = Random.Range(10,100);//決定題目 10-99
				}
			}else{
				m_Num[i] = Random.Range(100,1000);//決定題目 100-999
			}
			// Compares only with the previous number; on a repeat, i-- makes the loop draw slot i
			// again, so neighbours differ but a number may still reappear two or more tests later.
			if(i>0 && m_Num[i]==m_Num[i-1]){
				i--;
			}
		}
		m_currentTestIsCorrect = true;
	}

	protected override void BuildSectionUI()
	{
		// 設定Background
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite> ("BG");
		ChangeiOSConfirmButton (false);

		// The path is made once and kept across tests, as NewTest does not destroy it; the player
		// is set standing on it, y = path y plus half the player's height, and stays hidden until
		// Finish.
		if (!m_walkingPath) {//創建小路
			m_walkingPath = Instantiate (m_walkingPathPrefab);
			m_walkingPath.transform.Find("walking").gameObject.SetActive(false);
			m_walkingPath.transform.localScale = new Vector3 (1f, 1f, 1f);
			m_walkingPath.transform.position = new Vector3 (0f, -5.4f, 0f);
		}
		p_player.transform.position = new Vector3 (-8.6f, m_walkingPath.transform.position.y + p_player.GetComponent<Renderer> ().bounds.size.y/2 ,0f);//修改人物坐標
		p_player.SetActive (false);

		m_labelNum = Instantiate (m_labelPrefab);
		m_labelNum.transform.localPosition = new Vector3 (0f, 4f, 0f);
		// The label shows the raw number; on level 0 it sits above the visible pointer at once, on
		// other levels it stays at the top until MouseDown moves it.
		m_labelNum.GetComponent<TextMesh> ().text = m_Num [m_currentTest].ToString ();
		m_labelNum.GetComponent<TextMesh> ().color = Color.black;

		m_roundOffLine = Instantiate (m_roundOffLinePrefab);
		m_roundOffLine.transform.position = new Vector3 (0f, -1f, 0f);
		// Labels tick i as i*10 (0 to 100) for two-digit numbers or i*100 (0 to 1000) otherwise;
		// the "1000" text becomes "1,000", which MouseDown converts back before comparing.
		for (int i = 0; i < 11; i++) {
			if(m_Num [m_currentTest] <100){
				m_roundOffLine.transform.Find (i.ToString()).Find ("text").GetComponent<TextMesh> ().text = (i * 10).ToString ();
			}else{
				m_roundOffLine.transform.Find (i.ToString()).Find ("text").GetComponent<TextMesh> ().text = (i * 100).ToString ();
			}
			if(m_roundOffLine.transform.Find (i.ToString()).Find ("text").GetComponent<TextMesh> ().text =="1000"){
				m_roundOffLine.transform.Find (i.ToString()).Find ("text").GetComponent<TextMesh> ().text = "1,000";
			}
		}
		if(m_Num [m_currentTest] <100){
			m_state = "ten";
		}else{
			m_state = "hundred";
		}

		m_roundOffRect = Instantiate (m_roundOffRectPrefab);
		m_roundOffRect.transform.position = new Vector3 (0f, -5.44f+0.37f, 0f);

		float indexPosX=0;
		if (m_state=="ten") {
			// Linear interpolation between ticks "0" and "10": if they sat at x = -8 and 8, the
			// number 37 gives -8 + 16/100*37 = -2.08, and in the hundred branch 450 gives -8 +
			// 16/1000*450 = -0.8. The ten branch uses num%100, which equals num there since it is
			// below 100.
			indexPosX = m_roundOffLine.transform.Find ("0").position.x + (m_roundOffLine.transform.Find ("10").position.x - m_roundOffLine.transform.Find ("0").position.x) / 100f * (m_Num [m_currentTest]%100);//index落在哪一點
		}else{
			indexPosX = m_roundOffLine.transform.Find ("0").position.x + (m_roundOffLine.transform.Find ("10").position.x - m_roundOffLine.transform.Find ("0").position.x) / 1000f * m_Num [m_currentTest];//index落在哪一點
		}
		m_roundOffIndex = Instantiate (m_roundOffIndexPrefab);
		// Shifts the pointer right by half its width minus 0.045 and sets its bottom 0.05 below
		// the line's y; MouseDown and the label placement use the same x offset so they stay
		// aligned.
		m_roundOffIndex.transform.position = new Vector3 (indexPosX + m_roundOffIndex.GetComponent<Renderer> ().bounds.size.x / 2f - 0.045f, m_roundOffLine.transform.position.y + m_roundOffIndex.GetComponent<Renderer> ().bounds.size.y / 2 - 0.05f, 0f);
		// Only level 0 shows the pointer and its label before the answer; other levels hide it
		// until ShowIndex.
		if (m_currentLevel != 0) {
			m_roundOffIndex.SetActive(false);
		} else {
			m_labelNum.transform.localScale = new Vector3(0.6f, 0.6f, 0f);
			m_labelNum.transform.position = new Vector3(indexPosX + m_roundOffIndex.GetComponent<Renderer> ().bounds.size.x/2-0.045f, m_roundOffIndex.transform.position.y + m_roundOffIndex.GetComponent<Renderer>().bounds.size.y/2 +0.3f, 0f);
		}
	}

	/// <summary>
	/// Tablet input is two-step: "enter" on a tick moves the bold highlight there, remembers it and
	/// enables confirm; "down" on a tick un-bolds the previous choice and remembers the new one
	/// without bolding it.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString){
		if (sender != p_iOSConfirmButton) {//若按到選項
			if (eventString == "enter") {
				if (m_confirmedResult) {
					MouseExit (m_confirmedResult);
				}
				MouseEnter (sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton (true);
			}
			if (eventString == "down") {
				if (m_confirmedResult) {
					MouseExit (m_confirmedResult);
				}
				m_confirmedResult = sender;
			}
		}
		// Confirm submits the remembered tick; m_duringAnimation is set first so further taps are
		// dropped during the animation.
		if (sender == p_iOSConfirmButton && eventString == "down") {//若按到確認
			m_duringAnimation = true;// 設定flag防止重複點擊
			MouseDown (m_confirmedResult);
			ChangeiOSConfirmButton (false);
		}
	}
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// iPad測試中，若在動畫中則不可點擊
		if(m_duringAnimation){
			return ;
		}

		// The base class runs first and may set p_blocked; a "down" on p_redo is handled before
		// the status-bar check, and status-bar children never reach the tick handlers.
		base.MouseActions (sender, eventString);
		// 關卡封鎖中，不可點擊(補救教學、動畫中等)
		if (p_blocked) {
			return;
		}
		{
			if (sender == p_redo && eventString == "down") {
				//點「再試一次」時
				RedoCurrentTest ();
			}
			if (sender.transform.parent == p_statusBar.transform) {//點到狀態列
				return;
			}
			if (ResourceManager.Instance.isTablet) {//判斷是否為平板裝置
				iOSMouseActions (sender, eventString);
			} else {
				if (eventString == "enter") {

					MouseEnter (sender);
				}
				if (eventString == "exit") {

					MouseExit (sender);
				}
				if (eventString == "down") {

					MouseDown (sender);
				}
			}
		}
	}

	/// <summary>
	/// Grades the clicked tick by rounding half up, then moves the pointer to the exact spot.
	/// Example in tens: 37 has 7 &gt;= 5, so (3+1)*10 = "40" is correct. In hundreds: 450 has 50
	/// &gt;= 50, so "500"; 950 expects "1000", matched once "1,000" is converted.
	/// </summary>
	void MouseDown(GameObject sender){
		m_roundOffRect.transform.position = new Vector3 (sender.transform.position.x, m_roundOffRect.transform.position.y, 0f);
		sender.transform.Find ("text").GetComponent<TextMesh>().fontStyle = FontStyle.Bold;
		m_duringAnimation = true;//防止重複點擊
		// Removing all eleven colliders blocks more clicks on this line; they return only when
		// NewTest instantiates a fresh line.
		for (int i=0; i<11; i++) {//把點擊的path collider刪掉，防止再度觸發mousedown
			Destroy(m_roundOffLine.transform.Find (i.ToString()).GetComponent<BoxCollider2D>());
		}

		float posX = 0f;
		// The level test only matters for levels 0 and 1, whose numbers are always below 100, so
		// m_state is "ten" there anyway.
		if (m_currentLevel<2 || m_state=="ten") {
			if(m_Num [m_currentTest] % 10 >= 5){//判答案
				if ((((m_Num [m_currentTest] / 10)+1) * 10).ToString() == sender.transform.Find ("text").GetComponent<TextMesh>().text){
					m_currentTestIsCorrect = true;
				}else{
					m_currentTestIsCorrect = false;
				}
			}else{
				if (((m_Num [m_currentTest] / 10) * 10).ToString() == sender.transform.Find ("text").GetComponent<TextMesh>().text){
					m_currentTestIsCorrect = true;
				}else{
					m_currentTestIsCorrect = false;
				}
			}
			posX = m_roundOffLine.transform.Find ("0").position.x + (m_roundOffLine.transform.Find ("10").position.x - m_roundOffLine.transform.Find ("0").position.x) / 100f * (m_Num [m_currentTest]%100);
		}else{
			string yourSelect = sender.transform.Find ("text").GetComponent<TextMesh>().text;
			if(yourSelect =="1,000"){
				yourSelect = "1000";
			}
			if(m_Num [m_currentTest] % 100 >= 50){//判答案
				if ((((m_Num [m_currentTest] / 100)+1) * 100).ToString() == yourSelect){
					m_currentTestIsCorrect = true;
				}else{
					m_currentTestIsCorrect = false;
				}
			}else{
				if (((m_Num [m_currentTest] / 100) * 100).ToString() == yourSelect){
					m_currentTestIsCorrect = true;
				}else{
					m_currentTestIsCorrect = false;
				}
			}
			posX = m_roundOffLine.transform.Find ("0").position.x + (m_roundOffLine.transform.Find ("10").position.x - m_roundOffLine.transform.Find ("0").position.x) / 1000f * m_Num [m_currentTest];//index落在哪一點
		}
		// Keeps the pointer's y, which BuildSectionUI set, and changes only its x.
		m_roundOffIndex.transform.position = new Vector3 (posX + m_roundOffIndex.GetComponent<Renderer> ().bounds.size.x / 2-0.045f, m_roundOffIndex.transform.position.y, 0f);
		// On level 0 the pointer is already visible, so ShowIndex runs at once; otherwise the
		// label first shrinks to 0.6 and glides over the pointer's spot in 0.5 s, and iTween calls
		// ShowIndex when done.
		if (m_currentLevel == 0) {
			ShowIndex();
		} else {
			iTween.ScaleTo (m_labelNum, iTween.Hash ("x", 0.6f, "y", 0.6f, "easeType", "linear", "time", 0.5));
			iTween.MoveTo (m_labelNum, iTween.Hash ("x", posX+m_roundOffIndex.GetComponent<Renderer> ().bounds.size.x/2-0.045f, "y", m_roundOffIndex.transform.position.y + m_roundOffIndex.GetComponent<Renderer> ().bounds.size.y/2 +0.3f, "easeType", "linear", "time",0.5, "oncomplete", "ShowIndex", "onCompleteTarget", this.gameObject));
		}

	}
	/// <summary>
	/// Hover moves the rect under the tick and bolds it; MouseExit only removes the bold, so the
	/// rect stays at the last tick entered.
	/// </summary>
	void MouseEnter(GameObject sender){
		m_roundOffRect.transform.position = new Vector3 (sender.transform.position.x, m_roundOffRect.transform.position.y, 0f);
		sender.transform.Find ("text").GetComponent<TextMesh>().fontStyle = FontStyle.Bold;
	}
	void MouseExit(GameObject sender){
		sender.transform.Find ("text").GetComponent<TextMesh>().fontStyle = FontStyle.Normal;
	}
	/// <summary>
	/// Destroys the pointer, line and rect (ShowIndex may have parented the label and pointer under
	/// them) and rebuilds the current test; the walking path is reused.
	/// </summary>
	protected override void NewTest()
	{
		Destroy (m_roundOffIndex);
		Destroy (m_roundOffLine);
		Destroy (m_roundOffRect);
		if (m_labelNum) {
			Destroy (m_labelNum);
		}
		// 創建本關卡之後的題目
		BuildSectionUI();
		// 再玩一次，將flag設回
		m_duringAnimation = false;
	}
	void InitiOSConfirmButton(Vector3 pos, Vector3 scale){
	}
	/// <summary>
	/// Redo counts as wrong but keeps m_currentTest, so the same number is asked again.
	/// </summary>
	void RedoCurrentTest(){
		// 將做答設為錯誤
		m_currentTestIsCorrect = false;
		NewTest();
	}
	void UpdatePlayerOnFailure()
	{
		// Puts p_beaconMiddle at the pointer's final x before the base failure handling.
		p_beaconMiddle.transform.position = new Vector3 (m_roundOffIndex.transform.position.x, 0f, 0f);
		base.UpdatePlayerOnFailure ();
	}
	void Finish(){
		p_player.SetActive (true);
		if (m_currentTestIsCorrect) {
			m_currentTest += 1;
			// Score is tests passed over six, e.g. after the third correct answer 3/6 = 0.5.
			float percentage = (float)m_currentTest / (float)m_maxTest;//計算分數
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (percentage);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}
	/// <summary>
	/// Parents the label under the pointer so it moves along with it. A correct pointer is also
	/// parented to the rect, lifted onto it, and carried off by MoveCar. A wrong pointer right of
	/// the rect's centre that overlaps its right edge lands on the rect first, then MoveErrorIndex
	/// and ToFinish slide it off; any other wrong pointer drops straight to path level.
	/// </summary>
	void ShowIndex(){
		m_roundOffIndex.SetActive (true);
		m_labelNum.transform.SetParent (m_roundOffIndex.transform);
		if (m_currentTestIsCorrect) {
			m_roundOffIndex.transform.parent = m_roundOffRect.transform;
			iTween.MoveTo (m_roundOffIndex, iTween.Hash ("y", m_roundOffRect.transform.position.y + m_roundOffRect.GetComponent<Renderer> ().bounds.size.y / 2 + m_roundOffIndex.GetComponent<Renderer> ().bounds.size.y / 2-0.05f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveCar", "onCompleteTarget", this.gameObject));
		} else {

			if (m_roundOffIndex.transform.position.x > m_roundOffRect.transform.position.x) {
				if(m_roundOffRect.transform.position.x+m_roundOffRect.GetComponent<Renderer> ().bounds.size.x/2 > m_roundOffIndex.transform.position.x-m_roundOffIndex.GetComponent<Renderer> ().bounds.size.x/2){
					iTween.MoveTo (m_roundOffIndex, iTween.Hash ("y", m_roundOffRect.transform.position.y + m_roundOffRect.GetComponent<Renderer> ().bounds.size.y / 2 + m_roundOffIndex.GetComponent<Renderer> ().bounds.size.y / 2-0.05f, "easeType", "linear", "time", 0.5, "oncomplete", "MoveErrorIndex", "onCompleteTarget", this.gameObject));
				}else{
					iTween.MoveTo (m_roundOffIndex, iTween.Hash ("y", m_walkingPath.transform.position.y + m_roundOffIndex.GetComponent<Renderer> ().bounds.size.y / 2, "easeType", "linear", "time", 0.5, "oncomplete", "MoveCar", "onCompleteTarget", this.gameObject));
				}
			} else {
				
				iTween.MoveTo (m_roundOffIndex, iTween.Hash ("y", m_walkingPath.transform.position.y + m_roundOffIndex.GetComponent<Renderer> ().bounds.size.y / 2, "easeType", "linear", "time", 0.5, "oncomplete", "MoveCar", "onCompleteTarget", this.gameObject));
			}
			
		}
	}
	/// <summary>
	/// Moves the pointer just past the rect's right edge with its bottom level with the rect's
	/// bottom, then ToFinish.
	/// </summary>
	void MoveErrorIndex(){
		iTween.MoveTo (m_roundOffIndex, iTween.Hash ("x", m_roundOffRect.transform.position.x + m_roundOffRect.GetComponent<Renderer> ().bounds.size.x / 2 + m_roundOffIndex.GetComponent<Renderer> ().bounds.size.x / 2,"y", m_roundOffRect.transform.position.y - m_roundOffRect.GetComponent<Renderer> ().bounds.size.y / 2 + m_roundOffIndex.GetComponent<Renderer> ().bounds.size.y / 2, "easeType", "linear", "time",0.5, "oncomplete", "ToFinish", "onCompleteTarget", this.gameObject));
	}
	/// <summary>
	/// Slides the rect until its left edge reaches x = 8 over one second; a correct pointer,
	/// parented to it, rides along. Finish runs on completion.
	/// </summary>
	void MoveCar(){

		iTween.MoveTo (m_roundOffRect, iTween.Hash ( "x", 8f + m_roundOffRect.transform.GetComponent<Renderer> ().bounds.size.x / 2, "easeType", "linear", "time", 1, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));



	}
	/// <summary>
	/// Lowers the pointer to stand on the path over one second, then the rect leaves without it.
	/// </summary>
	void ToFinish(){
		iTween.MoveTo (m_roundOffIndex, iTween.Hash ("y", m_walkingPath.transform.position.y + m_roundOffIndex.GetComponent<Renderer> ().bounds.size.y / 2,"easeType", "linear", "time",1, "oncomplete", "MoveCar", "onCompleteTarget", this.gameObject));
	}
}
