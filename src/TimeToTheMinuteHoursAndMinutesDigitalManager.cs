/*
 * Runs one exercise section in which a digital time (hours and minutes, or hours, minutes and
 * seconds) is shown and the player must click the digit group that a prompt asks for. Start loads
 * the assets and then calls BuildSectionUI, which either rolls a new time and target field
 * (newPuzzle) or rebuilds the same one (CreateScene). On levels 0 and 1 a label walks across the
 * groups through a chain of iTween oncomplete callbacks (addRectManager, addRectManager1,
 * addRectManager2) before the groups become clickable. A click goes to MouseDown, which records
 * whether the answer is right, then chains setText, MoveText, playerGo and Finish. The shared
 * flags m_currentTestIsCorrect and m_duringAnimation decide whether the next build is a new or
 * repeated puzzle and whether input is ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimeToTheMinuteHoursAndMinutesDigitalManager : SectionManager {
	GameObject m_walkingPath;
	GameObject NumLable;
	GameObject RLable;
	GameObject TextLable;
	GameObject Times;
	/// <summary>
	/// Root object for every per-test object (time display, tip, labels); NewTest destroys it to
	/// wipe the scene in one step.
	/// </summary>
	GameObject rect;
	GameObject m_tip;
	/// <summary>
	/// Digit instances created by ReplaceTheDigital for each group, so that hover can toggle each
	/// digit's "l" child; they are cleared in CreateScene because the old digits die with rect.
	/// </summary>
	List<GameObject> hourArray = new List<GameObject>();
	List<GameObject> minuteArray = new List<GameObject>();
	List<GameObject> secondArray = new List<GameObject>();
	
	int m_currentTest;
	/// <summary>
	/// Denominator for the progress fraction sent to the status bar on each correct answer.
	/// </summary>
	int m_maxTest = 7;
	int m_currentLevel;
	/// <summary>
	/// Starts true so the first BuildSectionUI rolls a new puzzle; false makes the next build
	/// repeat the same time and target.
	/// </summary>
	bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions drops all input; it is set when an answer is committed and cleared
	/// only in NewTest.
	/// </summary>
	bool m_duringAnimation;
	
	/// <summary>
	/// Kept across a failed attempt or a redo so that CreateScene can rebuild the identical time.
	/// </summary>
	int hour,minute,second;
	Pointers pointer; 

	List<GameObject> NumsArray = new List<GameObject>();
	GameObject TextLablePrefab,RLablePrefab,TimeDPrefab,TimeXPrefab,m_BK;
	GameObject m_tipPrefab;
	
	/// <summary>
	/// Tablet-only: the group currently selected by a touch, waiting to be committed by a release
	/// or the confirm button.
	/// </summary>
	GameObject m_confirmedResult;
	
	enum Pointers{H,M,S};
	
	void Start() {
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		
		m_currentTest = 0;
		BuildSectionUI();
	}

	protected override void LoadAssetBundle() {
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;
		TextLablePrefab = p_assetBundle.LoadAsset<GameObject>("labelUp");
		
		// A TextMesh only draws with a font if its MeshRenderer also uses that font's material, so
		// both are set on the prefab before any instance is made.
		TextLablePrefab.transform.Find("text").GetComponent<TextMesh>().font=chineseFont;
		TextLablePrefab.transform.Find("text").GetComponent<MeshRenderer>().material=chineseFont.material; 
		
		RLablePrefab = p_assetBundle.LoadAsset<GameObject>("Rlabel");
		
		RLablePrefab.GetComponent<TextMesh>().font = chineseFont;
		RLablePrefab.GetComponent<MeshRenderer>().material = chineseFont.material;	
		
		TimeDPrefab = p_assetBundle.LoadAsset<GameObject>("TimeD");
		TimeXPrefab = p_assetBundle.LoadAsset<GameObject>("TimeX");
		// Digit prefabs are the children named "0" to "9" of the Num4 asset, so a list index
		// equals the digit it draws.
		for(int i=0;i<10;i++){
			NumsArray.Add(p_assetBundle.LoadAsset<GameObject>("Num4").transform.Find(i+"").gameObject);	
		}
		
		m_BK = p_assetBundle.LoadAsset<GameObject>("BK");
		
		m_tipPrefab = p_assetBundle.LoadAsset<GameObject>("tips");
	}

	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		m_currentTestIsCorrect = true;
		
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite=m_BK.GetComponent<SpriteRenderer>().sprite;
		
		// The sprite is swapped on the loaded prefab itself, so every tip later instantiated from
		// it carries the replacement car sprite.
		if(!ResourceManager.Instance.p_isMale && m_tipPrefab.transform.Find("car1")){
			m_tipPrefab.transform.Find("car").GetComponent<SpriteRenderer>().sprite=m_tipPrefab.transform.Find("car1").GetComponent<SpriteRenderer>().sprite;	
		}
	}
	
	protected override void BuildSectionUI() {
		base.ChangeiOSConfirmButton(false);
		// After a correct answer a new time is rolled; otherwise CreateScene reuses hour, minute,
		// second and pointer unchanged.
		if (m_currentTestIsCorrect == true) {
			//success, so we create a new puzzle
			newPuzzle();
		} else {
			//not correct, so we create the old puzzle
			CreateScene();
		}
		p_player.transform.position=new Vector3(9,-3.7f,0);
	}

	/// <summary>
	/// Touch flow: "down" highlights and selects a group (clearing any earlier one), "exit" drops
	/// the selection, and "up" or a press on the confirm button commits it through MouseDown.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		if (sender != p_iOSConfirmButton)
		{
			if (eventString == "down")
			{
				if(m_confirmedResult){
					MouseExit(m_confirmedResult);
				}
				MouseEnter(sender);
	
				m_confirmedResult = sender;
			}
			if (eventString == "exit" && m_confirmedResult == sender) {
				MouseExit(m_confirmedResult);
				m_confirmedResult = null;
			}
			if (eventString == "up")
			{
				if (m_confirmedResult)
				{
					m_duringAnimation = true;
					MouseDown(m_confirmedResult);
	
					m_confirmedResult = null;
				}
			}
		}
		// Commits whatever is held in m_confirmedResult and hides the confirm button again.
		if (sender == p_iOSConfirmButton && eventString == "down")
		{
			m_duringAnimation = true;
			MouseDown(m_confirmedResult);
			base.ChangeiOSConfirmButton(false);
		
			m_confirmedResult = null;
		}
	}
	
	protected override void MouseActions(GameObject sender,string eventString)
	{
		// Input is ignored for the whole answer animation until NewTest clears the flag.
		if (m_duringAnimation == true) return;

		base.MouseActions(sender, eventString);
		if (p_blocked==true) return;
		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
			
		// Status bar controls have already been handled by the base class and must not count as
		// answers.
		if (sender.transform.parent == p_statusBar.transform) return;
		
		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
        } else {
			if (eventString == "enter")
			{
				MouseEnter(sender);
			}
			else if (eventString == "exit")
			{
				MouseExit(sender);
			}
			else if (eventString == "down")
			{
				MouseDown(sender);
			}
		}	
	}

	/// <summary>
	/// The answer is correct only when the clicked object's name matches the group asked for, e.g.
	/// pointer M and "minutes"; any other object counts as wrong. A label is then spawned under the
	/// clicked group, and setText runs from the tween's oncomplete.
	/// </summary>
	void MouseDown(GameObject sender)
	{
		
		if(pointer==Pointers.H&&sender.name=="hours"){
			m_currentTestIsCorrect=true;
		}else if(pointer==Pointers.M&&sender.name=="minutes"){
			m_currentTestIsCorrect=true;
		}else if(pointer==Pointers.S&&sender.name=="seconds"){
			m_currentTestIsCorrect=true;
		}else{
			m_currentTestIsCorrect=false;
		}
		
		m_duringAnimation = true;
		// The label is parented to rect so it is destroyed along with the rest of the test.
		TextLable = Instantiate(TextLablePrefab);
		TextLable.transform.Find("text").Find(sender.name).gameObject.SetActive(true);
		TextLable.transform.position = new Vector3(sender.transform.position.x,sender.transform.position.y-1,0);
		TextLable.transform.SetParent(rect.transform);
		
		iTween.MoveTo(TextLable, iTween.Hash("easeType", "linear", "time", 1, "oncomplete", "setText", "onCompleteTarget", gameObject));
		sender.transform.GetComponent<SpriteRenderer>().enabled = true;	
	}
	

	/// <summary>
	/// Highlights every digit of the hovered group by activating each digit's "l" child, and shows
	/// the group's own sprite; MouseExit undoes both.
	/// </summary>
	void MouseEnter(GameObject sender)
	{
		
		if(sender.name=="hours"){
			for(int i=0;i<hourArray.Count;i++ ){
				hourArray[i].transform.Find("l").gameObject.SetActive(true);
			}	
		}
		if(sender.name=="minutes"){
			for(int i=0;i<minuteArray.Count;i++ ){
				minuteArray[i].transform.Find("l").gameObject.SetActive(true);
			}	
		}
		if(sender.name=="seconds"){
			for(int i=0;i<secondArray.Count;i++ ){
				secondArray[i].transform.Find("l").gameObject.SetActive(true);
			}
		}
		sender.transform.GetComponent<SpriteRenderer>().enabled = true;
	}
	
	void MouseExit(GameObject sender)
	{
		if(sender.name=="hours"){
			for(int i=0;i<hourArray.Count;i++ ){
				hourArray[i].transform.Find("l").gameObject.SetActive(false);
			}	
		}
		
		if(sender.name=="minutes"){
			for(int i=0;i<minuteArray.Count;i++ ){
				minuteArray[i].transform.Find("l").gameObject.SetActive(false);
			}	
		}
		if(sender.name=="seconds"){
			for(int i=0;i<secondArray.Count;i++ ){
				secondArray[i].transform.Find("l").gameObject.SetActive(false);
			}
		}
		sender.transform.GetComponent<SpriteRenderer>().enabled = false;
	}
	/// <summary>
	/// Destroying rect removes everything the last CreateScene built before BuildSectionUI builds
	/// again.
	/// </summary>
	protected override void NewTest() {
		if(rect){
			Destroy(rect);	
		}
		m_duringAnimation = false;
		BuildSectionUI();
	}
	
	/// <summary>
	/// Marking the test as incorrect makes NewTest rebuild the same puzzle instead of rolling a new
	/// one.
	/// </summary>
	void RedoCurrentTest() {
		base.ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest();
	}
	void UpdatePlayerOnFailure()
	{
		p_player.SetActive(false);		
		
		StartCoroutine(newTest());
	}
	
	/// <summary>
	/// Waits one second after the player is hidden before reporting the test as finished.
	/// </summary>
	IEnumerator newTest(){
		yield return new WaitForSeconds(1);
		OnTestFinished();
	}

	void Finish()
	{
		if (m_currentTestIsCorrect == true) {
			UpdatePlayerOnSuccess();
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
		
	}

	
	void newPuzzle(){
		// Random.Range with ints excludes the upper bound: hour is 1 to 12, minute and second 1 to
		// 59, num 1 to 15.
		hour = Random.Range(1, 13);
		minute = Random.Range(1, 60);
		second = Random.Range(1, 60);
		int num = Random.Range(1, 16);
		// Level 0 shows no seconds, so only H (num 1 to 8, 8 of 15) or M (7 of 15) can be asked;
		// other levels split 5/5/5 between H, M and S.
		if(m_currentLevel == 0) {
			
			if(num < 9){
				pointer = Pointers.H;	
			}else{
				pointer = Pointers.M;	
			}
		}else{
			
			if(num < 6){
				pointer = Pointers.H;
			}else if(num < 11){
				pointer = Pointers.M;	
			}else{
				pointer = Pointers.S;	
			}	
		}
		CreateScene();
		
	}
	
	void CreateScene(){
		// Everything built below hangs under this object so NewTest can remove it with one
		// Destroy.
		rect = new GameObject("Rect");
		
		
		m_tip=Instantiate(m_tipPrefab);
		m_tip.transform.transform.SetParent(rect.transform);
		// RLable and m_tip are the same instance; its "hours", "minutes" and "seconds" children
		// are the prompts shown for the target field.
		RLable = m_tip;
		if(m_currentLevel==2){
			if(pointer==Pointers.H){
				RLable.transform.Find("hours").gameObject.SetActive(true);	
			}
			if(pointer==Pointers.M){
				RLable.transform.Find("minutes").gameObject.SetActive(true);	
			}
			if(pointer==Pointers.S){
				RLable.transform.Find("seconds").gameObject.SetActive(true);	
			}
		}
		
		// Level 0 uses the TimeX display with hours and minutes only; levels 1 and 2 use TimeD
		// with seconds as well.
		if(m_currentLevel == 0){
			
			Times = Instantiate(TimeXPrefab);
			Times.transform.position = new Vector3(-5,-1.65f, 0);
			Times.transform.SetParent(rect.transform);
			hourArray.Clear();
			minuteArray.Clear();
			secondArray.Clear();
			ReplaceTheDigital(Times.transform.Find("hours").gameObject,hour);
			ReplaceTheDigital(Times.transform.Find("minutes").gameObject,minute);

			TextLable = Instantiate(TextLablePrefab);
			TextLable.transform.Find("text").Find("hours").gameObject.SetActive(true);
			TextLable.transform.position = new Vector3(Times.transform.Find("hours").position.x,Times.transform.Find("hours").position.y-1,0);
			TextLable.transform.SetParent(rect.transform);
			// No target coordinates are passed; the call is used for its oncomplete, which starts
			// the label walk at addRectManager.
			iTween.MoveTo(Times, iTween.Hash("easeType", "linear", "time", 1.5, "oncomplete", "addRectManager", "onCompleteTarget", gameObject));
		}
		
		else if(m_currentLevel == 1){
			Times = Instantiate(TimeDPrefab);
			Times.transform.position = new Vector3(-5.23f,-1.65f, 0);
			Times.transform.SetParent(rect.transform);
			hourArray.Clear();
			minuteArray.Clear();
			secondArray.Clear();
			ReplaceTheDigital(Times.transform.Find("hours").gameObject,hour);
			ReplaceTheDigital(Times.transform.Find("minutes").gameObject,minute);
			ReplaceTheDigital(Times.transform.Find("seconds").gameObject,second);
			TextLable = Instantiate(TextLablePrefab);
			TextLable.transform.Find("text").Find("hours").gameObject.SetActive(true);
			TextLable.transform.position = new Vector3(Times.transform.Find("hours").position.x,Times.transform.Find("hours").position.y-1,0);
			TextLable.transform.SetParent(rect.transform);
			iTween.MoveTo(Times, iTween.Hash("easeType", "linear", "time", 1.5, "oncomplete", "addRectManager", "onCompleteTarget", gameObject));
		}
		
		else if(m_currentLevel == 2){
			
			// Level 2 skips the label walk: the groups become clickable at once and the prompt was
			// already shown above.
			Times = Instantiate(TimeDPrefab);
			Times.transform.position = new Vector3(-5.23f,-1.65f, 0);
			Times.transform.SetParent(rect.transform);
			hourArray.Clear();
			minuteArray.Clear();
			secondArray.Clear();
			ReplaceTheDigital(Times.transform.Find("hours").gameObject,hour);
			ReplaceTheDigital(Times.transform.Find("minutes").gameObject,minute);
			ReplaceTheDigital(Times.transform.Find("seconds").gameObject,second);
			Times.transform.Find("hours").gameObject.AddComponent<OnMouseAction>();
			Times.transform.Find("minutes").gameObject.AddComponent<OnMouseAction>();
			Times.transform.Find("seconds").gameObject.AddComponent<OnMouseAction>();
		}
	}
	
	/// <summary>
	/// Moves the walking label from hours to minutes; on level 0 the walk ends after minutes,
	/// otherwise addRectManager1 adds a seconds step.
	/// </summary>
	void addRectManager(){
		TextLable.transform.Find("text").Find("hours").gameObject.SetActive(false);
		TextLable.transform.Find("text").Find("minutes").gameObject.SetActive(true);
		TextLable.transform.position = new Vector3(Times.transform.Find("minutes").position.x,Times.transform.Find("minutes").position.y-1,0);
		
		if(m_currentLevel == 0){
			iTween.MoveTo(TextLable, iTween.Hash("easeType", "linear", "time", 1.5, "oncomplete", "addRectManager2", "onCompleteTarget", gameObject));	
		}else{
			iTween.MoveTo(TextLable, iTween.Hash("easeType", "linear", "time", 1.5, "oncomplete", "addRectManager1", "onCompleteTarget", gameObject));		
		}
	}
	
	void addRectManager1(){
		TextLable.transform.Find("text").Find("minutes").gameObject.SetActive(false);
		TextLable.transform.Find("text").Find("seconds").gameObject.SetActive(true);
		TextLable.transform.position = new Vector3(Times.transform.Find("seconds").position.x,Times.transform.Find("seconds").position.y-1,0);
		
		iTween.MoveTo(TextLable, iTween.Hash("easeType", "linear", "time", 1.5, "oncomplete", "addRectManager2", "onCompleteTarget", gameObject));
	}

	/// <summary>
	/// End of the walk: the label is destroyed, each shown group gets OnMouseAction so it can be
	/// clicked, and the prompt for the target field appears.
	/// </summary>
	void addRectManager2(){
		Destroy(TextLable);
		Times.transform.Find("hours").gameObject.AddComponent<OnMouseAction>();
		Times.transform.Find("minutes").gameObject.AddComponent<OnMouseAction>();
		if(m_currentLevel == 1){
			Times.transform.Find("seconds").gameObject.AddComponent<OnMouseAction>();
		}
		if(pointer==Pointers.H){
			RLable.transform.Find("hours").gameObject.SetActive(true);	
		}
		if(pointer==Pointers.M){
			RLable.transform.Find("minutes").gameObject.SetActive(true);	
		}
		if(pointer==Pointers.S){
			RLable.transform.Find("seconds").gameObject.SetActive(true);	
		}
	}
	
	/// <summary>
	/// Runs after the label spawned by MouseDown; it hides the label's "lab" background and from
	/// here on animates only its "text" child.
	/// </summary>
	void setText(){
		TextLable.transform.Find("lab").gameObject.SetActive(false);
		// TextLable now points at the child; the old parent object stays under rect and is removed
		// with it.
		TextLable = TextLable.transform.Find("text").gameObject;
		// The car is moved under the time display so it travels with it when Times slides away in
		// MoveText or playerGo.
		m_tip.transform.Find("car").SetParent(Times.transform);
		iTween.ScaleTo(TextLable, iTween.Hash("x", 2, "y", 2, "easeType", "linear", "time", 0.5));
		iTween.MoveTo(TextLable, iTween.Hash("x", RLable.transform.Find("hours").position.x, "y", RLable.transform.Find("hours").position.y - 1.1f, "easeType", "linear", "time", 0.5));
		// A move of this object with no target acts as a 0.75 second delay before MoveText.
		iTween.MoveTo(gameObject, iTween.Hash("time",0.75,"oncomplete","MoveText","onCompleteTarget",gameObject));
	}
	
	IEnumerator MoveText(){
		
		if(m_currentTestIsCorrect){
			iTween.MoveTo(TextLable, iTween.Hash("y", RLable.transform.Find("hours").position.y + 0.14f, "easeType", "linear", "time", 0.2));
			m_currentTest++;
			// Progress after the n-th correct answer is n/7, e.g. the third correct answer gives
			// 3/7, about 0.43.
			float percentage = m_currentTest / ((float)m_maxTest);
			UpdateStatusBarOnSuccess(percentage);
			iTween.MoveTo(Times, iTween.Hash("x", 11, "easeType", "linear", "time", 2,"oncomplete","playerGo","onCompleteTarget",gameObject));
		}else{
			TextLable.transform.Find("hours").GetComponent<SpriteRenderer>().color=Color.red;
			TextLable.transform.Find("minutes").GetComponent<SpriteRenderer>().color=Color.red;
			TextLable.transform.Find("seconds").GetComponent<SpriteRenderer>().color=Color.red;
			
			yield return new WaitForSeconds(0.25f);
			iTween.MoveBy(TextLable, iTween.Hash("y", 0.5f, "easeType", "linear", "time", 0.2));
			yield return new WaitForSeconds(0.2f);
			// After the first rise of 0.5 the loop goes up, down, up, down, so the label ends 0.5
			// above where the red tint was applied.
			for(int j=0;j<4;j++){
				if(j%2==0){
					iTween.MoveBy(TextLable, iTween.Hash("y", 0.5f, "easeType", "linear", "time", 0.2));
				}else{
					iTween.MoveBy(TextLable, iTween.Hash("y", -0.5f, "easeType", "linear", "time", 0.2));
				}
				yield return new WaitForSeconds(0.21f);
			}
			// Drops the label to just above the player's lower edge (half the renderer height
			// below its centre, plus 0.43) before playerGo.
			iTween.MoveTo(TextLable, iTween.Hash("y", p_player.transform.position.y-p_player.GetComponent<Renderer>().bounds.size.y/2+0.43f, "easeType", "linear", "time", 0.5,"oncomplete","playerGo","onCompleteTarget",gameObject));
		}
	}
	
	/// <summary>
	/// Places one or two digit instances under a group: tens at local x -0.3 and ones at +0.3, and
	/// adds each to the list for that group name.
	/// </summary>
	void ReplaceTheDigital(GameObject obj,int num){
		GameObject num1;
		// A value under 10 goes at the ones position; minutes and seconds also get a leading 0 (7
		// shows as "07"), while hours stay a single digit ("7").
		if(num < 10){
			num1 = Instantiate(NumsArray[num]);
			num1.transform.SetParent(obj.transform);
			num1.transform.localPosition = new Vector3(0.3f,0,0);
			if(obj.name=="hours"){
				hourArray.Add(num1);
			}
			if(obj.name=="minutes"){
				minuteArray.Add(num1);
				num1 = Instantiate(NumsArray[0]);
				num1.transform.SetParent(obj.transform);
				num1.transform.localPosition = new Vector3(-0.3f,0,0);
				minuteArray.Add(num1);
			}
			if(obj.name=="seconds"){
				secondArray.Add(num1);
				num1 = Instantiate(NumsArray[0]);
				num1.transform.SetParent(obj.transform);
				num1.transform.localPosition = new Vector3(-0.3f,0,0);
				secondArray.Add(num1);
			}
			
		}
		else{
			// Two-digit value, e.g. 42: NumsArray[4] at -0.3 and NumsArray[2] at +0.3.
			num1 = Instantiate(NumsArray[num/10]);
			num1.transform.SetParent(obj.transform);
			num1.transform.localPosition = new Vector3(-0.3f,0,0);
			if(obj.name=="hours"){
				hourArray.Add(num1);
			}
			
			if(obj.name=="minutes"){
				minuteArray.Add(num1);
			}
			if(obj.name=="seconds"){
				secondArray.Add(num1);
			}
			
			num1 = Instantiate(NumsArray[num%10]);
			num1.transform.SetParent(obj.transform);
			num1.transform.localPosition = new Vector3(0.3f,0,0);
			if(obj.name=="hours"){
				hourArray.Add(num1);
			}
			if(obj.name=="minutes"){
				minuteArray.Add(num1);
			}
			
			if(obj.name=="seconds"){
				secondArray.Add(num1);
			}
		}
	}
	
	private void playerGo(){
		if(m_currentTestIsCorrect){
			Finish();	
		}else{
			// On a wrong answer the beacon is repositioned and the display slides to x -0.85
			// before Finish reports the failure.
			p_beaconMiddle.transform.position = new Vector3(-4.7f,0,0);
			iTween.MoveTo(Times, iTween.Hash("x",-0.85f, "easeType", "linear", "time", 1,"oncomplete","Finish","onCompleteTarget",gameObject));	
		}
	}
}
