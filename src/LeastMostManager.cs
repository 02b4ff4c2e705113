/*
 * Runs an ordering exercise in which five distinct numbers appear as buttons, and the player must
 * pick the smallest or the largest, depending on which side the ladder is on. Start loads prefabs,
 * generates numbers for every test and builds the first scene. A valid click (MouseActions →
 * MouseDown) fixes a move order and the target slots, then starts a chain: MoveRect, then iTween's
 * ShowDot callback, then lines and LoopNum. The chain moves each rectangle onto a number line and
 * marks its value. After the fifth rectangle, ToFinish reports success or failure, and NewTest
 * rebuilds the scene for the next or repeated test.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;


public class LeastMostManager : SectionManager
{
	/// <summary>
	/// Side the ladder stands on; R means the largest number is correct, L means the smallest is.
	/// </summary>
	private enum direction{
		R,
		L,
	}

	// UnityEngine.Objects
	GameObject ladder;
	GameObject Lines;
	GameObject button;
	/// <summary>
	/// The five number buttons of the current test; MouseDown re-sorts this list ascending in
	/// place.
	/// </summary>
	List<GameObject> m_rectArray = new List<GameObject>();
	/// <summary>
	/// Animation order: the clicked button first, then the other four in ascending order.
	/// </summary>
	List<GameObject> m_moveRectOrder = new List<GameObject>();
	/// <summary>
	/// Tablet mode only: the button pressed but not yet released.
	/// </summary>
	GameObject m_iosClickObj= null;
	GameObject m_parent;

	// Game variables
	int m_maxTest = 7;
	int m_currentTest;

	bool m_currentTestIsCorrect;
	/// <summary>
	/// Blocks all input from the first click until NewTest clears it.
	/// </summary>
	bool m_duringAnimation;

	int m_currentLevel;

	/// <summary>
	/// Final x of each entry of m_moveRectOrder, indexed in the same order.
	/// </summary>
	float[] m_pos= new float[5];
	float m_temp;

	/// <summary>
	/// Five numbers per test, kept distinct by the retry in InitGameVariables.
	/// </summary>
	int[][] m_Num;// Random Num
	/// <summary>
	/// Values 0–4 choose direction R and 5–9 choose L, so each side is equally likely.
	/// </summary>
	int[] m_directionNum;

	/// <summary>
	/// Index into m_moveRectOrder of the rectangle currently animating.
	/// </summary>
	int m_loopNum;
	direction dir;

	// For Asset bundle
	GameObject ladderPrefab;
	GameObject linesPrefab;
	GameObject ButtonRectPrefab;
	GameObject m_line1Prefab;
	GameObject m_BK;


	void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update()
	{
	}
	
	protected override void LoadAssetBundle()
	{
		Font chinese = ResourceManager.Instance.defaultChineseFont;
		ladderPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_ladderAndYellowRect");
		linesPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_lines");
		m_line1Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_lines1");
		// Tick labels on both number-line prefabs get the Chinese font; each renderer also gets
		// the font's material, or the glyphs would draw from the old font texture.
		for (int i = 0; i <= 10; i++) {
			linesPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().font = chinese;
			linesPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<MeshRenderer>().material = chinese.material;
		}
		for (int i = 0; i <= 25; i++) {
			m_line1Prefab.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().font = chinese;
			m_line1Prefab.transform.Find(i.ToString()).Find("Num").GetComponent<MeshRenderer>().material = chinese.material;
		}
		ButtonRectPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_ButtonRect");
		ButtonRectPrefab.transform.Find("Num").GetComponent<TextMesh>().font = chinese;
		ButtonRectPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = chinese.material;
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section2_BK");
	}

	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest][];
		m_directionNum = new int[m_maxTest];

		for (int i = 0; i < m_maxTest; i++) {
			m_Num[i] = new int[5];
			m_directionNum[i] = UnityEngine.Random.Range(0, 10);
			for (int j = 0; j < 5; j++) {
				if(m_currentLevel == 0){
					// Level 0: the first number is 1–74, and the others fall in its block of 25;
					// e.g. 37 gives others in 25–49.
					if(j == 0)m_Num[i][j] = UnityEngine.Random.Range(1, 75);
					else m_Num[i][j] = UnityEngine.Random.Range((m_Num[i][0] / 25)*25, (m_Num[i][0] / 25 + 1)*25);
				}
				else if(m_currentLevel == 1){
					m_Num[i][j] = UnityEngine.Random.Range(100, 1000);
					if(i < 2){
						// The first two tests use whole hundreds only.
						m_Num[i][j] = (m_Num[i][j] / 100) * 100;
					}
					else if(i < 4){
						// Tests 2–3 keep the first number's ones digit, so hundreds and ones
						// differ and tens are zero.
						m_Num[i][j] = (m_Num[i][j] / 100) * 100 +(m_Num[i][0] % 10);
					}
					else{
						// Later tests share the first number's hundreds and ones digits and differ
						// only in tens; e.g. 305 yields values like 315 or 385.
						m_Num[i][j] = (m_Num[i][0] / 100) * 100 +(m_Num[i][j] % 100/10) * 10 +(m_Num[i][0] % 10);
					}
				}
				else if(m_currentLevel == 2)
				{
					m_Num[i][j] = UnityEngine.Random.Range(100, 1000);
					// Level 2 always uses the same-hundreds, same-ones pattern; for j == 0 this
					// leaves the number unchanged.
					m_Num[i][j] = (m_Num[i][0] / 100) * 100 + (m_Num[i][j] % 100 / 10) * 10 + (m_Num[i][0] % 10);
				}
				else
					m_Num[i][j] = UnityEngine.Random.Range(10, 1000);

				// On a repeat, j is stepped back so the outer loop redraws this slot.
				if(j > 0) for (int jj = 0; jj < j; jj++) if(m_Num[i][j] == m_Num[i][jj])j--;
			}
		}
		m_currentTestIsCorrect = true;

		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite; 
	}

	protected override void BuildSectionUI(){
		p_player.transform.position = new Vector3(-9.0f,0.0f,0.0f);
		p_player.transform.localScale = new Vector3(0.6f,0.6f,1.0f); 

		m_parent = new GameObject("Parent");

		if (m_currentLevel == 0) {
			Lines = GameObject.Instantiate(m_line1Prefab);
		}
		else {
			Lines = GameObject.Instantiate(linesPrefab);
		}
		Lines.transform.position = new Vector3(0.0f, -4.5f, 0.0f);
		// Counting down matters at level 0: tick i is renamed to base+i, which is at least i, so a
		// later Find of a smaller index never hits a renamed tick.
		for (int i = 25; i >= 0; i--) {
			if(m_currentLevel == 0){
				Lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = (m_Num[m_currentTest][0]/25)*25 + i + "";
				Lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().characterSize = 0.04f;
				Lines.transform.Find(i.ToString()).name = (m_Num[m_currentTest][0]/25)*25 + i + "";
			}
			else{
				if(i < 11){
					// Other levels label ticks 0–10 as 0, 100, … "1,000".
					Lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i*100);
				}
			}
		}
		// Only the first two tests show the number line before a click; ShowDot reveals it when
		// the first rectangle lands.
		if (m_currentTest > 1) {
			Lines.SetActive(false);
		}
		Lines.transform.SetParent(m_parent.transform);
		ladder = GameObject.Instantiate(ladderPrefab);
		if(m_directionNum[m_currentTest] < 5){
			dir = direction.R;
			ladder.transform.position = new Vector3(8f, -1.5f, 0.0f);
		}
		else {
			dir = direction.L;
			ladder.transform.position = new Vector3(-8f, -1.5f, 0.0f);
			ladder.transform.eulerAngles = new Vector3(180.0f, 0.0f, 180.0f);
		}
		ladder.transform.SetParent(m_parent.transform);

		for (int i = 0; i < 5; i++) {
			button = GameObject.Instantiate(ButtonRectPrefab);
			// Buttons start at x = -5.6, -2.8, 0, 2.8 and 5.6.
			button.transform.position = new Vector3(-5.6f + i*2.8f, 3.0f, 0.0f);
			button.transform.Find("Num").GetComponent<TextMesh>().text = IntToString(m_Num[m_currentTest][i]); 
			button.name = IntToString(m_Num[m_currentTest][i]);
			button.AddComponent<OnMouseAction>();
			m_rectArray.Add(button);
			button.transform.SetParent(m_parent.transform);
		}
	}
	protected override void MouseActions(GameObject sender, string eventString)
	{	
		// Ignores every event while the rectangles are animating.
		if(m_duringAnimation)return;
		base.MouseActions(sender, eventString);
		if(p_blocked)
		{
			return;
		}
		if(sender == p_redo && eventString == "down") RedoCurrentTest();        

		if(sender.transform.parent == p_statusBar.transform){
			return;
		}
		// On tablets, press only highlights a button and release commits it; leaving the
		// remembered button cancels.
		if(ResourceManager.Instance.isTablet){
			if(sender != p_iOSConfirmButton){
				if(eventString == "down"){
					if(m_iosClickObj)
						m_iosClickObj.transform.Find("button").Find("enter").gameObject.SetActive(false);
					sender.transform.Find("button").Find("enter").gameObject.SetActive(true);
					m_iosClickObj = sender;
				}
				
				if(eventString == "exit" && m_iosClickObj && sender == m_iosClickObj){
					m_iosClickObj.transform.Find("button").Find("enter").gameObject.SetActive(false);
					m_iosClickObj = null;
				}
				if(eventString == "up" && m_iosClickObj){
					MouseDown(m_iosClickObj);
					m_iosClickObj = null;
				}
			}
		}
		else{
			if(eventString == "down"){
				MouseDown(sender);            
			}            	
			
			if(eventString == "enter"){
				sender.transform.Find("button").Find("enter").gameObject.SetActive(true);
			}
			
			if(eventString == "exit"){
				sender.transform.Find("button").Find("enter").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Sets up the whole animation: sorts the buttons, builds the move order and slot positions,
	/// decides correctness and attaches the player to the clicked button.
	/// </summary>
	private void MouseDown(GameObject sender){
		m_duringAnimation = true;
		sender.transform.Find("button").Find("down").gameObject.SetActive(false);   
		sender.transform.Find("button").Find("enter").gameObject.SetActive(false);     
		//Find Click Num
		m_moveRectOrder.Add(sender);
		// Swapping whenever a[i] < a[j] over all pairs leaves the list ascending.
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 5; j++) {
				if(StringToInt(m_rectArray[i].name) < StringToInt(m_rectArray[j].name)){
					GameObject tempGO = m_rectArray[j];
					m_rectArray[j] = m_rectArray[i];
					m_rectArray[i] = tempGO;
				}
			}
		}
		for (int i = 0; i < 5; i++) {
			if(m_rectArray[i] != m_moveRectOrder[0])
			{
				m_moveRectOrder.Add(m_rectArray[i]);
			}
		}
		bool temp = false;
		// Every smaller number moves one slot left of its sorted index, and the clicked one ends
		// after them; e.g. clicked 30 with 10, 20, 40, 50 lands it in slot 2 and the others in
		// slots 0, 1, 3 and 4.
		for (int i = 1; i < 5; i++) {
			if(StringToInt(m_moveRectOrder[0].name) < StringToInt(m_moveRectOrder[i].name)){
				m_pos[i] = -5.85f + i * 2.87f;
				if(temp == false){
					m_pos[0] = -5.85f + (i-1) * 2.87f;
					temp = true;
				}
			}
			else if(StringToInt(m_moveRectOrder[0].name) > StringToInt(m_moveRectOrder[i].name))
			{
				m_pos[i] = -5.85f + (i-1) * 2.87f;
				m_pos[0] = -5.85f + (i ) * 2.87f;
			}
		}
		if(dir == direction.L){
			// Correct only if the clicked number is below the smallest of the others.
			if(StringToInt(m_moveRectOrder[0].name) < StringToInt(m_moveRectOrder[1].name)){
				m_currentTestIsCorrect = true;
			}
			else{
				m_currentTestIsCorrect = false;
			}
			p_player.transform.localEulerAngles = new Vector3(0, 180, 0);      
		}
		else{
			// The last entry is the largest other, so the clicked number must exceed all of them.
			if(StringToInt(m_moveRectOrder[0].name) > StringToInt(m_moveRectOrder[m_moveRectOrder.Count-1].name))
			{
				m_currentTestIsCorrect = true;
			}
			else
			{
				m_currentTestIsCorrect = false;
			}
		}
		// Parenting the player to the button makes it ride along while the button moves; the y
		// offset works out to 1.15 above it.
		p_player.transform.position = new Vector3(sender.transform.position.x, sender.transform.position.y + 1.76f - 0.36f - 0.25f, 0);
		p_player.transform.SetParent(sender.transform);  
		m_loopNum = 0;
		MoveRect();
	}

	protected override void NewTest(){
		// Destroying the parent removes the line, the ladder and the buttons together.
		Destroy(m_parent);
		m_rectArray.Clear();
		m_moveRectOrder.Clear();
		BuildSectionUI();
		m_duringAnimation = false;
		p_beaconLeft.SetActive(false);
	}

	private void RedoCurrentTest()
	{
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton(false);
		}
		
        // A redo counts as not solved for this attempt.
        m_currentTestIsCorrect = false;
        NewTest();
    }

	private void UpdatePlayerOnFailure()
	{	
		StartCoroutine(WaitOnFailure());
	}
	
	private void Finish(){
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// Progress is the share of tests passed; e.g. 3/7 ≈ 0.43.
			float progress = ((float)m_currentTest/(float)m_maxTest);      
			
			UpdatePlayerOnSuccess();          
			UpdateStatusBarOnSuccess(progress);         				              
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	private IEnumerator WaitOnFailure()
	{
		// Plays failure state 7 for 1.5 seconds before handing control to OnTestFinished.
		p_playerAnimator.SetInteger("walkstatus", 7);
		yield return new WaitForSeconds(1.5f);	
		OnTestFinished();
	}
	private void MoveRect(){
		m_moveRectOrder[m_loopNum].transform.Find("Num").GetComponent<TextMesh>().color = Color.blue;
		m_moveRectOrder[m_loopNum].transform.Find("button").gameObject.SetActive(false);
		// Removing the collider stops a moving button from receiving further clicks.
		Destroy(m_moveRectOrder[m_loopNum].GetComponent<BoxCollider2D>());
		// iTween calls ShowDot by name on this object after one second, which continues the chain.
		iTween.MoveTo(m_moveRectOrder[m_loopNum],iTween.Hash("x",m_pos[m_loopNum],"y",-1.7f,"easeType","linear","time",1,"oncomplete","ShowDot","onCompleteTarget",this.gameObject));
	}

	private void ShowDot(){
		// The first landing reveals the number line and hides the ladder's arrows.
		if (m_loopNum == 0) {
			Lines.SetActive(true);
			ladder.transform.Find("arrows").gameObject.SetActive(false);
		}
		m_moveRectOrder[m_loopNum].transform.Find("Num").GetComponent<TextMesh>().color = Color.black;
		GameObject t = m_moveRectOrder[m_loopNum].transform.Find("draw").gameObject;
		t.SetActive(true);
		float n = 0;
		if (m_currentLevel == 0) {
			n = 1;
		}
		else{
			n = 100;
		}
		if(m_currentLevel != 0){
			// For hundreds scales, one unit is a hundredth of the tick spacing; e.g. 350 sits at
			// tick "3" plus 50 units.
			float x = (Lines.transform.Find("1").position.x - Lines.transform.Find("0").position.x)/n;
			float x1 = Lines.transform.Find(((StringToInt(t.transform.parent.name))/(int)n).ToString()).position.x;
			float x2 = (StringToInt(t.transform.parent.name) % n) * x;
			t.transform.Find("dot").position = new Vector3(x1+x2,Lines.transform.position.y,0);
		}
		if(m_currentLevel == 0)
		t.transform.Find("dot").position = new Vector3(Lines.transform.Find(m_moveRectOrder[m_loopNum].name).transform.position.x, Lines.transform.position.y, 0);
		t.transform.Find("line1").position = t.transform.Find("dot").position;
		lines(t);
	}

	/// <summary>
	/// Aims line1 from the dot toward dot1 and stretches it along x by the distance divided by
	/// 0.92, then advances the chain.
	/// </summary>
	private void lines(GameObject T){
		Vector3 Dir;
		Dir = T.transform.Find("dot1").position - T.transform.Find("line1").transform.position;
		
		Dir.Normalize();
		float D = Mathf.Atan2(Dir.y,Dir.x)*Mathf.Rad2Deg;
		T.transform.Find("line1").transform.rotation = Quaternion.Euler(0,0,D);
		
		float p = Vector3.Distance(T.transform.Find("line1").transform.position, T.transform.Find("dot1").transform.position);
		T.transform.Find("line1").transform.localScale = new Vector3(Mathf.Abs(p)/0.92f,1,1);
		LoopNum();
	}

	private void LoopNum(){
		m_loopNum++;
		if (m_loopNum < 5) {
			MoveRect();
		} 
		else {
			// After the fifth rectangle, waits half a second before judging.
			Invoke("ToFinish", 0.5f);
		}
	}

	/// <summary>
	/// On success, the player is sent at 3.5 units/s toward the ladder side, and the beacons are
	/// swapped to match that direction.
	/// </summary>
	private void ToFinish(){
		Finish();
		if(m_currentTestIsCorrect){
			p_player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			if (dir == direction.R) {
				p_player.GetComponent<Rigidbody2D>().velocity = new Vector2(3.5f, 0);
				p_beaconRight.transform.position = new Vector3(11.0f,0.0f,0.0f);
				p_beaconLeft.transform.position =  new Vector3(-11.0f, 0.0f, 0.0f);
			}
			else{
				p_player.GetComponent<Rigidbody2D>().velocity = new Vector2( -3.5f, 0);
				p_beaconRight.transform.position = new Vector3(-11.0f, 0.0f, 0.0f);
				p_beaconLeft.transform.position = new Vector3(11.0f, 0.0f, 0.0f);
			}
		}
	}

	/// <summary>
	/// Puts a comma after the thousands digit; e.g. 1000 becomes "1,000". Values below 1000 use
	/// plain text.
	/// </summary>
	private string IntToString(int T){
		if(T >= 1000){
			return (T / 1000).ToString() + "," + (T % 1000 / 100).ToString()+ (T % 100 / 10).ToString()+(T % 10).ToString();
		}
		return T.ToString();
	}

	/// <summary>
	/// Reverses IntToString: "1,000" gives 1*1000 + 0. Names of three characters or fewer parse
	/// directly.
	/// </summary>
	private int StringToInt(string T){
		if (T.Length > 3) {
			string[] n = T.Split(',');
			return int.Parse(n[0])*1000 + int.Parse(n[1]);
		}
		else
			return int.Parse(T);
	}
}
