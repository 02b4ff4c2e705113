/*
 * Runs a number-comparison exercise. Seven random pairs are made per session, and for each pair
 * the player picks one of three sign buttons (greater, less, equal), which MouseActions routes to
 * MouseDown. The chosen sign flies to the circle between the numbers. A chain of iTween oncomplete
 * callbacks then compares the numbers place by place from the highest digit, drawing each digit as
 * a column of blocks: StartJudge, MoveNum, SetRect, SetSign and Judge, then either ResetData back
 * to MoveNum, or ToFinish and Finish. m_state carries the place being compared across these
 * callbacks, and m_duringAnimation holds off input until NewTest rebuilds the question under
 * m_parent.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 数字大小比较
/// </summary>

public class LargeNumberComparisonManager : SectionManager {
	private GameObject m_parent;
	private GameObject m_LText, m_RText, m_quan, m_moveLtext, m_moveRtext, m_moveSign;
	private GameObject m_sign;
	private GameObject m_iosClickObj;
	/// <summary>
	/// Index into m_LNum and m_RNum; Finish advances it only on a correct answer, so a wrong answer
	/// or a redo repeats the same pair.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Has two roles: the result of the last judged answer, and in BuildSectionUI whether to
	/// reshuffle the buttons. RedoCurrentTest clears it so a redo keeps the old button order.
	/// </summary>
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	private int m_currentLevel;
	private int[] m_LNum, m_RNum;
	/// <summary>
	/// Place value (1, 10, 100 or 1000) being compared. StartJudge sets it to the highest place,
	/// and Judge divides it by ten while the digits stay equal.
	/// </summary>
	private int m_state;
	/// <summary>
	/// Height of one block, used to stack the block columns in SetRect.
	/// </summary>
	private float m_rectSizeY;
	private GameObject m_textPrefab, m_quanPrefab, m_buttonPrefab, m_daYuPrefab, m_xuYuPrefab, m_dengYuPrefab, m_rectPrefab,m_BK;
	/// <summary>
	/// Blocks for the digit at the current place on each side; they are destroyed and cleared after
	/// every place.
	/// </summary>
	private List<GameObject> m_LRecet = new List<GameObject>();
	private List<GameObject> m_RRecet = new List<GameObject>();
	int m_maxTest = 7;
	/// <summary>
	/// Order of signs on the three buttons from left to right, where 0 is dayu, 1 is xiaoyu and 2
	/// is dengyu.
	/// </summary>
	private List<int> IntTemp = new List<int>();

	void Start() {
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest=0;
		BuildSectionUI();
	}

	void Update() {

	}

	protected override void LoadAssetBundle( ) {
		Object font = ResourceManager.Instance.defaultChineseFont;
        
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section2_BJ");

		m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_text");
		// The text prefab has one child per place value, named "1", "10", "100" and so on. The
		// loop multiplies by ten and stops at the first name Find does not return, giving each
		// place and its "text" child the font and its material.
		for (int i = 1; m_textPrefab.transform.Find(i.ToString()); i *= 10) {
			m_textPrefab.transform.Find(i.ToString()).GetComponent<TextMesh>().font = (Font)font;
			m_textPrefab.transform.Find(i.ToString()).GetComponent<MeshRenderer>().material = ((Font)font).material;
			m_textPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = (Font)font;
			m_textPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = ((Font)font).material;
		}
		
		m_quanPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_quan");
		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_button");
		m_daYuPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_dayu");
		m_xuYuPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_xiaoyu");
		m_dengYuPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_dengyu");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_rect");
		m_rectSizeY = m_rectPrefab.GetComponent<Renderer>().bounds.size.y;
	}

	protected override void InitGameVariables( ) {
		m_currentLevel = GameController.Instance.currentLevel;
		m_LNum = new int[m_maxTest];
		m_RNum = new int[m_maxTest];
		for (int i=0;i<m_maxTest;i++) {
			// Random.Range on ints excludes the maximum, so level 0 gives two-digit numbers, level
			// 1 three-digit and level 2 four-digit. Any other level gives 10 to 9999.
			if(m_currentLevel==0){
				m_LNum[i] = Random.Range(10,100);
				m_RNum[i] = Random.Range(10,100);
			}else if(m_currentLevel==1){
				m_LNum[i] = Random.Range(100,1000);
				m_RNum[i] = Random.Range(100,1000);
			}else if(m_currentLevel==2){
				m_LNum[i] = Random.Range(1000,10000);
				m_RNum[i] = Random.Range(1000,10000);
			}else{
				m_LNum[i] = Random.Range(10,10000);
				m_RNum[i] = Random.Range(10,10000);
			}
			// About one pair in three (5 of the 15 possible values) is forced equal, so the equal
			// sign is also asked for.
			if(Random.Range(0,15)<5){
				if(m_LNum[i]<0.1){
					m_LNum[i] = Random.Range(10,1000);
				}
				m_RNum[i] = m_LNum[i];
			}
			// A pair identical to the previous one is rolled again by stepping i back, so
			// consecutive questions differ.
			if(i>0&&m_LNum[i]==m_LNum[i-1]&&m_RNum[i]==m_RNum[i-1]){
				i--;
			}
		}
		m_currentTestIsCorrect = true;

		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
	}

	protected override void BuildSectionUI() {
		m_parent = new GameObject("Parent");
		// Draws 0 to 2 and keeps only unseen values until all three are in, giving a random order.
		// This is skipped on a redo, where IntTemp keeps the previous layout.
		if(m_currentTestIsCorrect){
        	IntTemp.Clear();
        	while (IntTemp.Count < 3){
				int TempNumber = Random.Range(0,3);
            	bool Repeat = false;
            	for (int j = 0; j < IntTemp.Count; j++){
                	if (TempNumber == IntTemp[j]){
                    	Repeat = true;
                	}
            	}
            	if (Repeat == false){
                	IntTemp.Add(TempNumber);
            	}
        	}
		}
		for(int i=0;i<3;i++){
			// Buttons sit at x -4.5, 0 and 4.5. Each button takes its sign's name; MouseDown
			// relies on this both to find the sign child and to destroy the buttons by name.
			GameObject mark = Instantiate(m_buttonPrefab);
			mark.transform.position = new Vector3(-4.5f+i*4.5f, -2.0f, 0.0f);
			if(IntTemp[i]==0){
				GameObject sign = Instantiate(m_daYuPrefab);
				sign.name="dayu";
				sign.transform.position = mark.transform.position;
				sign.transform.SetParent(mark.transform);
				mark.name = sign.name;
			}else if(IntTemp[i]==1){
				GameObject sign = Instantiate(m_xuYuPrefab);
				sign.name="xiaoyu";
				sign.transform.position = mark.transform.position;
				sign.transform.SetParent(mark.transform);
				mark.name = sign.name;
			}else{
				GameObject sign = Instantiate(m_dengYuPrefab);
				sign.name="dengyu";
				sign.transform.position = mark.transform.position;
				sign.transform.SetParent(mark.transform);
				mark.name = sign.name;
			}
			mark.transform.SetParent(m_parent.transform);
			mark.AddComponent<BoxCollider2D>();
			mark.AddComponent<OnMouseAction>();
		}

		m_LText = Instantiate(m_textPrefab);
		m_LText.transform.position = new Vector3(-3.0f, 3.5f, 0.0f);
		m_LText.transform.SetParent(m_parent.transform);
		// Places are filled from the ones up, with index = 10^i and the digit computed as n %
		// (index*10) / index. The thousands place (index 1000, four characters) gets a trailing
		// comma, so 4725 shows 5, 2, 7 and "4,". Only as many places as the number has are
		// activated.
		int index=1;
		for(int i=0;i<m_LNum[m_currentTest].ToString().Length;i++){
			if(i==0){
				index=1;
			}else{
				index*=10;
			}
			m_LText.transform.Find(index.ToString()).gameObject.SetActive(true);
			m_LText.transform.Find(index.ToString()).GetComponent<TextMesh>().text = (m_LNum[m_currentTest]%(index*10)/index).ToString()+(index.ToString().Length%4==0?",":string.Empty);
		}

		m_RText = Instantiate(m_textPrefab);
		// The larger number never has fewer digits, so len is the longer string. The right
		// number's x follows its length: four digits give 1.5 and two digits give 0.5.
		string len = (float)m_RNum[m_currentTest]>(float)m_LNum[m_currentTest]?m_RNum[m_currentTest].ToString():m_LNum[m_currentTest].ToString();
		m_RText.transform.position = new Vector3((float)len.Length*0.5f-0.5f, 3.5f, 0.0f);
		m_RText.transform.SetParent(m_parent.transform);
		for(int i=0;i<m_RNum[m_currentTest].ToString().Length;i++){
			if(i==0){
				index=1;
			}else{
				index*=10;
			}
			m_RText.transform.Find(index.ToString()).gameObject.SetActive(true);
			m_RText.transform.Find(index.ToString()).GetComponent<TextMesh>().text = (m_RNum[m_currentTest]%(index*10)/index).ToString()+(index.ToString().Length%4==0?",":string.Empty);
		}

		m_quan = Instantiate(m_quanPrefab);
		m_quan.transform.position = new Vector3(0.0f,3.5f,0.0f);
		m_quan.transform.parent = m_parent.transform;

		// The player stays hidden until Finish shows it.
		p_player.transform.localScale  = new Vector3(0.7f, 0.7f, 1.0f);
		p_player.transform.position = new Vector3(-8.6f, -3.9f, 0.0f);
		p_player.SetActive(false);
		m_currentTestIsCorrect =true;

		if(ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton(false);
		}
	}

	protected override void MouseActions(GameObject sender, string eventString) {
		// Input is ignored from MouseDown until NewTest, while the judging animation runs.
		if(m_duringAnimation){
			return;
		}
		base.MouseActions (sender, eventString);
		if(p_blocked) {
			return;
		}
		if(sender==p_redo&&eventString=="down"){ // 重玩一次
			RedoCurrentTest();
		}
		// Clicks on status bar children are left to the base handler.
		if(sender.transform.parent==p_statusBar.transform) {
			return;
		}

		// On tablets a press highlights the object and remembers it, and moving off it drops the
		// highlight. An "up" event while an object is remembered commits that object through
		// MouseDown. Events from the confirm button skip this block.
		if(ResourceManager.Instance.isTablet) {
			if(sender!=p_iOSConfirmButton) {
				if(eventString=="down"){ 
					if(m_iosClickObj){
						MouseExit(m_iosClickObj);
					}
					m_iosClickObj = sender;
					MouseEnter(sender);
                }
            	if(eventString=="exit"&&m_iosClickObj&&sender==m_iosClickObj){
                	MouseExit(m_iosClickObj);
					m_iosClickObj=null;
            	}
             	if(eventString=="up"&&m_iosClickObj!=null){
					MouseDown(m_iosClickObj);
					m_iosClickObj=null;
				}
			}
		}else {
            // On desktop, hovering highlights a button and a press commits it at once.
            if(eventString=="enter"){
				MouseEnter(sender);
			}
			if(eventString=="exit"){
				MouseExit(sender);
			}
			if(eventString=="down"){
				MouseDown(sender);
			}
		}
	}
	/// <summary>
	/// The sign child shares its button's name. It is detached before the three buttons are
	/// destroyed by name so that it survives them. It is then reparented to m_parent and flown to
	/// the circle at (0, 3.5), where StartJudge receives it as T.
	/// </summary>
	private void MouseDown(GameObject sender){
		m_duringAnimation = true;
		m_sign =  sender.transform.Find(sender.name).gameObject;
		m_sign.transform.parent = null;
		Destroy(m_parent.transform.Find("dayu").gameObject);
		Destroy(m_parent.transform.Find("xiaoyu").gameObject);
		Destroy(m_parent.transform.Find("dengyu").gameObject);
		m_sign.transform.SetParent(m_parent.transform);
		iTween.MoveTo(m_sign,iTween.Hash("x",0.0f,"y",3.5f,"easeType","linear","time",0.75,"oncomplete","StartJudge","onCompleteTarget",this.gameObject,"oncompleteparams",m_sign));
	}
	private void MouseEnter(GameObject sender){
		// The "enter" child is the hover highlight.
		sender.transform.Find("enter").gameObject.SetActive(true);
	}
	private void MouseExit(GameObject sender){
		sender.transform.Find("enter").gameObject.SetActive(false);
	}
	/// <summary>
	/// Tears down every object under m_parent, builds the question at m_currentTest again, then
	/// reopens input.
	/// </summary>
	protected override void NewTest() {
		Destroy(m_parent);
		BuildSectionUI();
		m_duringAnimation = false;
	}

	private void RedoCurrentTest() {
		m_currentTestIsCorrect = false;
		NewTest();
	}

	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Progress is the share of questions solved; after the third correct answer it is 3/7, about
	/// 0.43.
	/// </summary>
	private void Finish(){
		p_player.SetActive(true);
		if(m_currentTestIsCorrect) {
			m_currentTest+=1;
			float progress = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	/// <summary>
	/// Fills every place up to the longer number's length on both sides, so the shorter number gets
	/// leading zeros: 87 against 305 shows 087. The loop leaves index at the highest place, which
	/// becomes m_state.
	/// </summary>
	private void StartJudge(GameObject T){
		string len = (float)m_RNum[m_currentTest]>(float)m_LNum[m_currentTest]?m_RNum[m_currentTest].ToString():m_LNum[m_currentTest].ToString();
		int index=0;
		for(int i=0;i<len.Length;i++){
			if(i==0){
				index=1;
			}else{
				index*=10;
			}
			m_RText.transform.Find(index.ToString()).gameObject.SetActive(true);
			m_RText.transform.Find(index.ToString()).GetComponent<TextMesh>().text = (m_RNum[m_currentTest]%(index*10)/index).ToString()+(index.ToString().Length%4==0?",":string.Empty);
			m_LText.transform.Find(index.ToString()).gameObject.SetActive(true);
			m_LText.transform.Find(index.ToString()).GetComponent<TextMesh>().text = (m_LNum[m_currentTest]%(index*10)/index).ToString()+(index.ToString().Length%4==0?",":string.Empty);
		}

		m_state = index;
		MoveNum(T);
	}
	/// <summary>
	/// Moves each number's "index" marker under the digit at m_state, shifted 0.15 left when that
	/// digit carries the comma. The place just compared (m_state*10) turns back to black, and the
	/// current place turns blue.
	/// </summary>
	private void MoveNum(GameObject T){
		m_LText.transform.Find("index").gameObject.SetActive(true);
		float index1 = m_LText.transform.Find(m_state.ToString()).position.x+(m_LText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().text.Length>1?-0.15f:0.0f);
		float index2 = m_LText.transform.Find("index").transform.position.y;
		m_LText.transform.Find("index").transform.position = new Vector3(index1,index2,0.0f);
		
		m_RText.transform.Find("index").gameObject.SetActive(true);
		index1 = m_RText.transform.Find(m_state.ToString()).position.x+(m_RText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().text.Length>1?-0.15f:0.0f);
		index2 = m_RText.transform.Find("index").transform.position.y;
		m_RText.transform.Find("index").transform.position = new Vector3(index1,index2,0.0f);
		
		// The clone of the current digit loses its "text" child and comma and flies down to (-2,
		// -1). Its text is parsed as a digit in SetRect.
		m_moveLtext = Instantiate(m_LText.transform.Find(m_state.ToString()).gameObject);
		m_moveLtext.transform.position = m_LText.transform.Find(m_state.ToString()).position;
		if(m_LText.transform.Find((m_state*10).ToString())){
			m_LText.transform.Find((m_state*10).ToString()).GetComponent<TextMesh>().color = Color.black;
		    m_LText.transform.Find((m_state*10).ToString()).Find("text").GetComponent<TextMesh>().color = Color.black;
		}
		m_LText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().color = Color.blue;
		m_LText.transform.Find(m_state.ToString()).Find("text").GetComponent<TextMesh>().color = Color.blue;
		Destroy(m_moveLtext.transform.Find("text").gameObject);
		if(m_moveLtext.GetComponent<TextMesh>().text.Length>1){
			m_moveLtext.GetComponent<TextMesh>().text = m_moveLtext.GetComponent<TextMesh>().text.Split(',')[0];
		}

		m_moveRtext = Instantiate(m_RText.transform.Find(m_state.ToString()).gameObject);
		m_moveRtext.transform.position = m_RText.transform.Find(m_state.ToString()).position;
		if(m_RText.transform.Find((m_state*10).ToString())){
			m_RText.transform.Find((m_state*10).ToString()).GetComponent<TextMesh>().color = Color.black;
		    m_RText.transform.Find((m_state*10).ToString()).Find("text").GetComponent<TextMesh>().color = Color.black;
		}
		m_RText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().color = Color.blue;
		m_RText.transform.Find(m_state.ToString()).Find("text").GetComponent<TextMesh>().color = Color.blue;
		Destroy(m_moveRtext.transform.Find("text").gameObject);
		if(m_moveRtext.GetComponent<TextMesh>().text.Length>1){
			m_moveRtext.GetComponent<TextMesh>().text = m_moveRtext.GetComponent<TextMesh>().text.Split(',')[0];
		}

		iTween.MoveTo(m_moveLtext, iTween.Hash("x",-2,"y",-1.0f,"easeType","linear","time",0.75));
		iTween.MoveTo(m_moveRtext, iTween.Hash("x",2,"y",-1.0f,"easeType","linear","time",0.75));
		// This MoveTo on the manager has no target position and is used for its oncomplete,
		// calling SetRect after one second with T.
		iTween.MoveTo(this.gameObject,iTween.Hash("time",1.0f,"oncomplete","SetRect","onCompleteTarget",this.gameObject,"oncompleteparams",T));
	}
	/// <summary>
	/// Each clone's digit d becomes d blocks in a column centred on y -1, at y = -1 + i*h - d*h/2 +
	/// h/2. So d = 3 gives -1-h, -1 and -1+h, and a zero digit gives no blocks. The clones then
	/// fade out.
	/// </summary>
	private void SetRect(GameObject T){
		for(int i=0;i<int.Parse(m_moveLtext.GetComponent<TextMesh>().text);i++){
			m_LRecet.Add(Instantiate(m_rectPrefab));
			m_LRecet[i].transform.position = new Vector3(m_moveLtext.transform.position.x,-1.0f+i*m_rectSizeY-(int.Parse(m_moveLtext.GetComponent<TextMesh>().text)*m_rectSizeY)/2+m_rectSizeY/2,0.0f);
			m_LRecet[i].transform.SetParent(m_parent.transform);
		}
		for(int i=0;i<int.Parse(m_moveRtext.GetComponent<TextMesh>().text);i++){
			m_RRecet.Add(Instantiate(m_rectPrefab));
			m_RRecet[i].transform.position = new Vector3(m_moveRtext.transform.position.x,-1.0f+i*m_rectSizeY-(int.Parse(m_moveRtext.GetComponent<TextMesh>().text)*m_rectSizeY)/2+m_rectSizeY/2,0.0f);
			m_RRecet[i].transform.SetParent(m_parent.transform);
		}
		iTween.ColorTo(m_moveLtext,iTween.Hash("a",0,"easeType","linear","time",0.5f));
		iTween.ColorTo(m_moveRtext,iTween.Hash("a",0,"easeType","linear","time",0.5f));
		iTween.MoveTo(this.gameObject,iTween.Hash("time",0.5,"oncomplete","SetSign","onCompleteTarget",this.gameObject,"oncompleteparams",T));
	}
	/// <summary>
	/// The block counts equal the two digits, so comparing the list sizes picks the sign for this
	/// place. The sign is shown in blue at the clones' height between the columns.
	/// </summary>
	private void SetSign(GameObject T){
		float m_moveLtextPos_y = m_moveLtext.transform.position.y;
		Destroy(m_moveLtext);
		Destroy(m_moveRtext);
		if(m_LRecet.Count>m_RRecet.Count){
			m_moveSign = Instantiate(m_daYuPrefab);
			m_moveSign.name="dayu";
		}else if(m_LRecet.Count<m_RRecet.Count){
			m_moveSign = Instantiate(m_xuYuPrefab);
			m_moveSign.name="xiaoyu";
		}else if(m_LRecet.Count==m_RRecet.Count){
			m_moveSign = Instantiate(m_dengYuPrefab);
			m_moveSign.name="dengyu";
		}
		m_moveSign.transform.position= new Vector3(0.0f,m_moveLtextPos_y,0.0f);
		m_moveSign.GetComponent<SpriteRenderer>().color = Color.blue;
		m_moveSign.transform.SetParent(m_parent.transform);
		iTween.MoveTo(this.gameObject,iTween.Hash("time",0.5f,"oncomplete","Judge","onCompleteTarget",this.gameObject,"oncompleteparams",T));
	}
	/// <summary>
	/// Equal digits above the ones place move on: m_state drops one place, the sign and blocks
	/// slide 11 units left, and ResetData restarts MoveNum. Otherwise this sign is the answer for
	/// the whole numbers; for example, 352 and 347 are equal at the hundreds and give dayu at the
	/// tens. It is matched by name against T, the player's sign.
	/// </summary>
	private void Judge(GameObject T){
		if(m_moveSign.name=="dengyu"&&m_state!=1){
			m_state/=10;
			iTween.MoveBy(m_moveSign,iTween.Hash("x",-11.0f,"easeType","linear","time",1.1));
			for(int i=0;i<m_LRecet.Count;i++){
				iTween.MoveBy(m_LRecet[i],iTween.Hash("x",-11.0f,"easeType","linear","time",1.1));
			}
			for(int i=0;i<m_RRecet.Count;i++){
				iTween.MoveBy(m_RRecet[i],iTween.Hash("x",-11.0f,"easeType","linear","time",1.1));
			}
			iTween.MoveTo(this.gameObject,iTween.Hash("time",1.2f,"oncomplete","ResetData","onCompleteTarget",this.gameObject,"oncompleteparams",T));
		}else{
			if(m_moveSign.name==T.name){
				m_currentTestIsCorrect = true;
			}else{
				m_currentTestIsCorrect = false;
			}
			for(int i=0;i<m_LRecet.Count;i++){
				Destroy(m_LRecet[i]);
			}
			for(int i=0;i<m_RRecet.Count;i++){
				Destroy(m_RRecet[i]);
			}
			m_LRecet.Clear();
			m_RRecet.Clear();
			// A correct sign lands on the chosen one; a wrong sign stops one unit below it.
			if(m_currentTestIsCorrect){
				iTween.MoveTo(m_moveSign,iTween.Hash("x",m_sign.transform.position.x,"y",m_sign.transform.position.y,"easeType","linear","time",0.5));
			}else{
				iTween.MoveTo(m_moveSign,iTween.Hash("x",m_sign.transform.position.x,"y",m_sign.transform.position.y-1,"easeType","linear","time",0.5));
			}
			iTween.MoveTo(this.gameObject,iTween.Hash("time",0.55f,"oncomplete","ToFinish","onCompleteTarget",this.gameObject,"oncompleteparams",T));
		}
	}
	/// <summary>
	/// On a correct answer the chosen sign turns dark green and the computed sign is removed. On a
	/// wrong answer the chosen sign turns red, the computed sign slides onto its spot, and the
	/// chosen sign drops to y -4.5, with Finish called when that drop ends.
	/// </summary>
	private void ToFinish(){
		if(m_currentTestIsCorrect){
			m_sign.GetComponent<SpriteRenderer>().color = new Color(0.0f,0.5f,0.0f,1.0f);
			Destroy(m_moveSign);
			Finish();
		}else{
			m_sign.GetComponent<SpriteRenderer>().color = Color.red;
			iTween.MoveTo(m_moveSign,iTween.Hash("x",m_sign.transform.position.x,"y",m_sign.transform.position.y,"easeType","linear","time",0.25));
			iTween.MoveTo(m_sign,iTween.Hash("y",-4.5f,"easeType","linear","time",1.25,"oncomplete","Finish","onCompleteTarget",this.gameObject));
		}
	}
	/// <summary>
	/// Clears this place's sign and blocks before MoveNum runs the next lower place.
	/// </summary>
	private void ResetData(GameObject T){
		Destroy(m_moveSign);
		for(int i=0;i<m_LRecet.Count;i++){
			Destroy(m_LRecet[i]);
		}
		for(int i=0;i<m_RRecet.Count;i++){
			Destroy(m_RRecet[i]);
		}
		m_LRecet.Clear();
		m_RRecet.Clear();
		MoveNum(T);
	}
	/// <summary>
	/// For values of 1000 and above, writes the thousands, a comma and the last three digits
	/// zero-padded, so 4705 gives "4,705".
	/// </summary>
	private string IntToString(int T){
		if(T>=1000){
			return (T/1000).ToString()+","+(T%1000/100).ToString()+(T%100/10).ToString()+(T%10).ToString();
		}else{
			return T.ToString();
		}
	}
	/// <summary>
	/// Reverses IntToString: a string longer than three characters is split at the comma, so
	/// "4,705" gives 4*1000+705.
	/// </summary>
	private int StringToInt(string T){
		if(T.Length>3){
			string[] temp = T.Split(',');
			return int.Parse(temp[0])*1000+int.Parse(temp[1]);
		}else{
			return int.Parse(T);
		}
	}
}
