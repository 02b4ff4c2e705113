/*
 * Runs an addition exercise in which the player supplies the one missing term of left + right =
 * sum, with each term drawn as a group of critter sprites. newPuzzle chooses which term is blank
 * and rolls the addends, and createCritter1 lays out the three groups, their number labels, an
 * input box and a digit keypad. MouseDown takes a two-digit answer, tens first and then ones, and
 * hands off to ClickEnd after a one-second tween. ClickEnd fills the blank group to the typed size
 * and scores it. MoveRect3, MoveRect4 and MoveRect5 then chain through iTween callbacks to spread
 * each group into columns while Update draws lines from its label, and MoveRect pairs addend
 * critters onto sum critters before MoveRect2 lifts the blackboard and Finish reports the result.
 * From the second digit onward, m_duringAnimation shuts off all input until NewTest rebuilds the
 * puzzle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
using System;
public class CritterAdditionLIManager :SectionManager {
	/// <summary>
	/// Keypad instance; it has digit children named 0 to 9, an OnNum caption, a backspace1 key and
	/// a bk/zz child.
	/// </summary>
	private GameObject button;
	private GameObject inputBK;
	/// <summary>
	/// Starts in the tens slot and is moved onto inputBox2's ones slot once the tens digit is
	/// typed.
	/// </summary>
	private GameObject inputBox1;
	private GameObject inputBox2;
	/// <summary>
	/// The bk/zz child of the keypad; for a blank left term it sits at local (-2,-1.36) and is
	/// nudged 0.6 right while the ones digit is entered.
	/// </summary>
	private GameObject Tp;
	/// <summary>
	/// Number labels for the sum, right and left groups; each is parented to its group root, so
	/// destroying the root removes the label too.
	/// </summary>
	private GameObject NumS;
	private GameObject NumR;
	private GameObject NumL;
	/// <summary>
	/// Critter instances of each group in creation order; ClickEnd compares their counts and
	/// MoveRect pairs them off by index.
	/// </summary>
	private List<GameObject> sumRectArray=new List<GameObject>();
	private List<GameObject> RNumRectArray=new List<GameObject>();
	private List<GameObject> LNumRectArray=new List<GameObject>();
	private GameObject sumRect;
	private GameObject RNumRect;
	private GameObject LNumRect;
	private GameObject sundries;
	private GameObject back;
	/// <summary>
	/// While true, Update redraws lines from temporaryRect to every object in temporaryArray on
	/// each frame.
	/// </summary>
	private bool drawLines=false;
	private GameObject critterPrefab;
	private GameObject sundriesPrefab;
	private GameObject critterButtonPrefab;
	private GameObject inputboxPrefab;
	private GameObject NumPrefab;
	private GameObject temporaryRect;
	private List<GameObject> temporaryArray=new List<GameObject>();
	private GameObject m_blackBoard; //黑板
	private GameObject m_blackBoardPrefab;
	private GameObject m_BKPrefab;
	private GameObject m_BK_1;
	private GameObject m_clickObj;
	/// <summary>
	/// Denominator of the progress fraction that Finish reports.
	/// </summary>
	private int m_maxTest= 7;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set once the second digit is entered and kept true through the animation by drawBundleLines;
	/// MouseActions ignores all input while it is set, and only NewTest clears it.
	/// </summary>
	private bool m_duringAnimation=false;
	private int m_currentLevel=0;
	/// <summary>
	/// Digits still to type: 2 before the tens digit, 1 before the ones digit, 0 once the answer is
	/// complete.
	/// </summary>
	private int clicks=2;
	private List <VectorLine> ListLines=new List<VectorLine>(); //line
	/// <summary>
	/// Two-point buffer refilled for each line that drawBundleLines creates.
	/// </summary>
	private Vector2[] linePoints={Vector2.zero,Vector2.zero};
	private VectorLine line;
	/// <summary>
	/// Becomes true after the VectorCanvas has been switched to world space.
	/// </summary>
	private bool JL;
	private int sum;
	private int RNum;
	private int LNum;
	/// <summary>
	/// Which term is blank: S the sum, L the left addend, R the right addend.
	/// </summary>
	private enum RandomLRS{S,L,R};
	private RandomLRS LRS;
	/// <summary>
	/// Answer being typed: the tens digit times ten after the first key, the full value after the
	/// second.
	/// </summary>
	private int integer=0;
	/// <summary>
	/// Tens-slot position of inputBox1, saved before it moves so that backspace can put it back.
	/// </summary>
	private Vector3 v3=new Vector3(0,0,0);

	/// <summary>
	/// LoadAssetBundle must run before InitGameVariables, which reads m_BKPrefab, and before
	/// BuildSectionUI, which instantiates the prefabs.
	/// </summary>
	void Start () {
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest=0;
		BuildSectionUI();
	}

	void Update () {
		if(drawLines&&!p_blocked)
		{
			// The lines are rebuilt every frame so they follow critters and labels while iTween
			// moves them; p_blocked pauses this.
			drawBundleLines(temporaryArray,temporaryRect);
		}
	}

	override protected void LoadAssetBundle()
	{
		Font font=ResourceManager.Instance.defaultChineseFont;
		critterPrefab=p_assetBundle.LoadAsset<GameObject>("critter");
		sundriesPrefab=p_assetBundle.LoadAsset<GameObject>("sundries");
		critterButtonPrefab=p_assetBundle.LoadAsset<GameObject>("critterButton");
		// Font and material are set on the loaded prefabs, so every keypad and label instantiated
		// later already carries the default Chinese font.
		critterButtonPrefab.transform.Find("OnNum").GetComponent<TextMesh>().font=font;
		critterButtonPrefab.transform.Find("OnNum").GetComponent<MeshRenderer>().material=font.material;
		for (int i=0;i<10;i++) {
			critterButtonPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().font=font;
			critterButtonPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<MeshRenderer>().material=font.material;
		}
		inputboxPrefab=p_assetBundle.LoadAsset<GameObject>("inputbox");
		NumPrefab=p_assetBundle.LoadAsset<GameObject>("Num");
		NumPrefab.GetComponent<TextMesh>().font=font;
		NumPrefab.GetComponent<MeshRenderer>().material=font.material;
		m_blackBoardPrefab=p_assetBundle.LoadAsset<GameObject>("BlackBoard");
		m_BKPrefab=p_assetBundle.LoadAsset<GameObject>("BK");
		m_BK_1=p_assetBundle.LoadAsset<GameObject>("BK_1");
	}
	
	override protected void InitGameVariables()
	{
		// The level decides which term newPuzzle leaves blank.
		m_currentLevel=GameController.Instance.currentLevel;
		m_currentTest=0;
		// Starting as correct makes the first newPuzzle call roll fresh numbers.
		m_currentTestIsCorrect=true;
		//加载背景
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite=m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
		GameObject mbp1=GameObject.Instantiate (m_BK_1);
		mbp1.transform.position=new Vector3(0,5.6f,0);
	}
	
	override protected void BuildSectionUI()
	{
		// NewTest also rebuilds through here, so every puzzle, first or repeated, is laid out by
		// newPuzzle.
		newPuzzle();

		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}

		p_player.transform.position=new Vector3(-9,-3.3f,0);

	}

	/// <summary>
	/// Nothing is handled during the answer animation or while p_blocked. The redo button restarts
	/// the test, and status-bar objects get no keypad handling. On tablets a press only highlights,
	/// and the key acts on release if the pointer has not left the pressed object. On desktop,
	/// hover highlights and a press acts at once.
	/// </summary>
	override protected void MouseActions(GameObject sender,string eventString)
	{
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions(sender,eventString);
		
		if(p_blocked)
		{
			return;
		}
		if(sender==p_redo&&eventString=="down")
		{
			RedoCurrentTest();
		}
		if(sender.transform.parent==p_statusBar.transform)
		{
			return;
		}
		if(ResourceManager.Instance.isTablet)
		{
			if(eventString=="down")
			{
				if(m_clickObj!=null)
				{
					MouseExit(m_clickObj);
				}
				
				m_clickObj=sender;
				MouseEnter(sender);
			}
			// An exit from any object other than the pressed one is ignored, so only sliding off
			// the pressed key cancels it.
			if(eventString=="exit"&&m_clickObj!=null)
			{
				if(m_clickObj==sender)
				{
					MouseExit(m_clickObj);
					m_clickObj=null;
				}
			}
			
			// Release acts on the object recorded at press time, not on the one under the pointer
			// now.
			if(eventString=="up")
			{
				
				if(m_clickObj!=null)
				{
					MouseExit(m_clickObj);
					MouseDown(m_clickObj);
					m_clickObj=null;
				}	
			}

		}
		else
		{
			if(eventString=="enter")
			{
				MouseEnter(sender);
			}
			if(eventString=="exit")
			{
				MouseExit(sender);
			}
			if(eventString=="down")
			{
				MouseDown(sender);
			}
		}
	}
	

	/// <summary>
	/// Any sender other than backspace1 must be named by a single digit for int.Parse. Example:
	/// pressing 1 then 3 gives integer 10 after the first key and 10/10*10+3 = 13 after the second.
	/// The label shows "1 3" until ClickEnd replaces it with 13.
	/// </summary>
	void MouseDown(GameObject sender)
	{
		if(sender.name!="backspace1"){
			// With both digits in, clicks is 0 and further digit presses do nothing.
			if(clicks>=1){
				clicks--;
				int num=int.Parse(sender.name);
				if(clicks==1){
					// Backspace appears only after the tens digit, so it can only ever undo that
					// digit.
					back.transform.Find("back1").gameObject.SetActive(false);
					back.SetActive(true);
					v3=inputBox1.transform.position;
					integer=0;
					integer=num*10;
					// The one box moves into the ones slot and the second box is hidden.
					inputBox1.transform.position=inputBox2.transform.position;
					if(LRS==RandomLRS.L){
						Tp.transform.position=new Vector3(Tp.transform.position.x+0.6f,Tp.transform.position.y,0);
					}else{
						button.transform.position=new Vector3(inputBox1.transform.position.x,inputBox1.transform.position.y+1.75f,0);
					}
					button.transform.Find("OnNum").GetComponent<TextMesh>().text="个位";
					inputBox2.SetActive(false);
					// For the ones digit, keys 3 to 9 are enabled by hiding their button4 cover,
					// adding OnMouseAction and turning their digit black. Backspace reverses this,
					// so in that state only 0, 1 and 2 can be chosen as the tens digit.
					for (int i=3;i<10;i++) {
						button.transform.Find(i.ToString()).Find("button4").gameObject.SetActive(false);
						button.transform.Find(i.ToString()).gameObject.AddComponent<OnMouseAction>();
						button.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().color=Color.black;
					}
					// A tens digit of 0 disables key 0 for the ones digit, so the answer is at
					// least 1 and ClickEnd's loop never has to remove the placeholder critter.
					if(integer==0){
						button.transform.Find("0").Find("button4").gameObject.SetActive(true);
						Destroy(button.transform.Find("0").gameObject.GetComponent<OnMouseAction>());
						button.transform.Find("0").Find("Num").GetComponent<TextMesh>().color=Color.gray;
					}
					switch (LRS) {
					case RandomLRS.S:
						NumS.GetComponent<TextMesh>().text=sender.name;
						break;
					case RandomLRS.R:
						NumR.GetComponent<TextMesh>().text=sender.name;
						break;
					case RandomLRS.L:
						NumL.GetComponent<TextMesh>().text=sender.name;
						break;
					default:
						break;
					}
				}
				if(clicks==0){
					// integer/10*10 keeps the stored tens; tens 2 and ones 0 gives 20.
					integer=integer/10*10+num;
					inputBox1.SetActive(false);
					switch (LRS) {
					case RandomLRS.S:
						NumS.GetComponent<TextMesh>().text=(integer/10).ToString()+" "+(integer%10).ToString();
						break;
					case RandomLRS.R:
						NumR.GetComponent<TextMesh>().text=(integer/10).ToString()+" "+(integer%10).ToString();
						break;
					case RandomLRS.L:
						NumL.GetComponent<TextMesh>().text=(integer/10).ToString()+" "+(integer%10).ToString();
						break;
					default:
						break;
					}
					m_duringAnimation=true;	
					inputBK.SetActive(false);
					button.SetActive(false);
					// Only a time is passed, so the tween moves nothing and works as a one-second
					// wait before ClickEnd is called.
					iTween.MoveTo(this.gameObject,iTween.Hash("time",1,"oncomplete","ClickEnd","onCompleteTarget",this.gameObject));
				}
			}
		} else{
			// Backspace restores the tens stage: the box returns to v3, the keypad caption and
			// position are reset, keys 3 to 9 are disabled again, and the label is cleared.
			inputBox1.SetActive(true);
			sender.transform.Find("back1").gameObject.SetActive(false);
			back.SetActive(false);
			// Backspace is visible only while clicks is 1, so this brings it back to 2.
			clicks++;
			// Key 0 lacks OnMouseAction only when the tens digit was 0; the check stops a second
			// component from being added.
			if(!button.transform.Find("0").gameObject.GetComponent<OnMouseAction>()){
				button.transform.Find("0").Find("button4").gameObject.SetActive(false);
				button.transform.Find("0").Find("button2").gameObject.SetActive(false);
				button.transform.Find("0").gameObject.AddComponent<OnMouseAction>();
				button.transform.Find("0").Find("Num").GetComponent<TextMesh>().color= Color.black;
			}
			integer=0;
			inputBox1.transform.position=v3;
			if(LRS==RandomLRS.L){
				Tp.transform.position=new Vector3(Tp.transform.position.x-0.6f,Tp.transform.position.y,0);
			}else{
				button.transform.position=new Vector3(inputBox1.transform.position.x,inputBox1.transform.position.y+1.75f,0);
			}
			button.transform.Find("OnNum").GetComponent<TextMesh>().text="十位";
			inputBox2.SetActive(true);
			for (int i=3;i<10;i++) {
				button.transform.Find(i.ToString()).Find("button4").gameObject.SetActive(true);
				Destroy(button.transform.Find(i.ToString()).gameObject.GetComponent<OnMouseAction>());
				button.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().color=Color.gray;
			}
			switch (LRS) {
			case RandomLRS.S:
				NumS.GetComponent<TextMesh>().text=string.Empty;
				break;
			case RandomLRS.R:
				NumR.GetComponent<TextMesh>().text=string.Empty;
				break;
			case RandomLRS.L:
				NumL.GetComponent<TextMesh>().text=string.Empty;
				break;
			default:
				break;
			}
		}
	}
	
	/// <summary>
	/// Hover highlight: backspace shows its back1 child and digit keys show their button2 child;
	/// MouseExit hides the same child.
	/// </summary>
	void MouseEnter(GameObject sender)
	{
		if(sender.name=="backspace1"){
			sender.transform.Find("back1").gameObject.SetActive(true);
		}
		else{
			sender.transform.Find("button2").gameObject.SetActive(true);
		}
	}
	
	void MouseExit(GameObject sender)
	{
		if(sender.name=="backspace1"){
			sender.transform.Find("back1").gameObject.SetActive(false);
		}
		else{
			sender.transform.Find("button2").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Destroys the current puzzle's objects and rebuilds through BuildSectionUI; newPuzzle reads
	/// m_currentTestIsCorrect to decide whether the numbers are new or repeated.
	/// </summary>
	override protected void NewTest()
	{
		if(m_blackBoard) //如果当前题存在
		{
			Destroy(m_blackBoard);
			Destroy(RNumRect);
			Destroy(LNumRect);
			Destroy(sumRect);
		}
		if(sundries){
			Destroy(sundries);
		}
		if(sumRect){
			Destroy(sumRect);
		}
		Destroy(RNumRect);
		Destroy(LNumRect);
		if(inputBK){
			Destroy(inputBK);
		}
		if(button){
			Destroy(button);
		}

		BuildSectionUI();
		// Clearing the flag after the rebuild is what reopens keypad input after an answer.
		m_duringAnimation=false;

	}
	
	private void RedoCurrentTest()
	{
		// Marking the test wrong makes newPuzzle keep the same addends and blank term instead of
		// rolling new ones.
		m_currentTestIsCorrect=false;
		NewTest();
	}

	/// <summary>
	/// Reached from MoveRect2's tween once the blackboard has risen. Example: on the third correct
	/// answer m_currentTest becomes 3 and progress is 3/7, about 0.43; a wrong answer leaves the
	/// count unchanged.
	/// </summary>
	private void Finish()
	{
		p_player.SetActive(true);
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			float progress=(float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		else//否则不加新题
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	/// <summary>
	/// The blank group already holds one critter from createCritter1, so each loop adds integer-1;
	/// typing 7 adds six, leaving seven.
	/// </summary>
	private void ClickEnd(){
		switch (LRS) {
		case RandomLRS.S:
			NumS.GetComponent<TextMesh>().text=integer.ToString();
			for (int i=1;i<integer;i++) {
				GameObject C=Instantiate(critterPrefab);
				C.transform.position=new Vector3(4.6000004f,-4,0);
				C.transform.SetParent (sumRect.transform);
				C.transform.Find ("critter3").gameObject.SetActive(false);
				C.transform.Find ("critter2").gameObject.SetActive(false);
				C.transform.Find ("critter5").gameObject.SetActive(false);
				C.transform.Find ("critter4").gameObject.SetActive(true);
				C.transform.Find ("critter1").gameObject.SetActive(false);
				sumRectArray.Add(C);
			}
			break;
		case RandomLRS.R:
			NumR.GetComponent<TextMesh>().text=integer.ToString();
			for (int i=1;i<integer;i++) {
				GameObject C=Instantiate(critterPrefab);
				C.transform.position=new Vector3(0,-4,0);
				C.transform.SetParent (RNumRect.transform);
				C.transform.Find ("critter3").gameObject.SetActive(false);
				C.transform.Find ("critter4").gameObject.SetActive(false);
				C.transform.Find ("critter5").gameObject.SetActive(false);
				C.transform.Find ("critter1").gameObject.SetActive(false);
				C.transform.Find ("critter2").gameObject.SetActive(true);
				RNumRectArray.Add(C);
			}
			break;
		case RandomLRS.L:
			NumL.GetComponent<TextMesh>().text=integer.ToString();
			for (int i=1;i<integer;i++) {
				GameObject C=Instantiate(critterPrefab);
				C.transform.position=new Vector3(-4.6f,-4,0);
				C.transform.SetParent (LNumRect.transform);
				C.transform.Find ("critter2").gameObject.SetActive(false);
				C.transform.Find ("critter4").gameObject.SetActive(false);
				C.transform.Find ("critter5").gameObject.SetActive(false);
				C.transform.Find ("critter3").gameObject.SetActive(true);
				C.transform.Find ("critter1").gameObject.SetActive(false);
				LNumRectArray.Add(C);
			}
			break;
		default:
			break;
		}
		// Example: left blank, right 5, sum 9, typed 4 gives 4+5 = 9 and scores correct; typing 3
		// gives 8 and scores wrong.
		if(RNumRectArray.Count+LNumRectArray.Count==sumRectArray.Count){
			m_currentTestIsCorrect=true;
		}else{
			m_currentTestIsCorrect=false;
		}
		Destroy(button);
		Destroy(inputBK);
		for (int i=0;i<RNumRectArray.Count;i++) {
			Destroy(RNumRectArray[i].GetComponent<BoxCollider2D>());
		}
		for (int i=0;i<LNumRectArray.Count;i++) {
			Destroy(LNumRectArray[i].GetComponent<BoxCollider2D>());
		}
		for (int i=0;i<sumRectArray.Count;i++) {
			Destroy(sumRectArray[i].GetComponent<BoxCollider2D>());
		}
		// Starts the display chain: MoveRect3, then MoveRect4, MoveRect5 and MoveRect, each
		// started by the previous tween's oncomplete.
		MoveRect3();
	}
	/// <summary>
	/// Rolls new numbers only when the previous test was correct, or on the first test; otherwise
	/// the same puzzle is rebuilt. Level 0 blanks R, level 1 blanks L, level 2 picks R or L, level
	/// 3 picks R, L or S, and any other level keeps the previous LRS.
	/// </summary>
	private void newPuzzle(){
		if(m_currentTestIsCorrect){
			if(m_currentLevel==1)
			{
				LRS=RandomLRS.L;
			}
			if(m_currentLevel==2)
			{
				// Integer Random.Range excludes its maximum, so random is 1 to 9: 1 to 4 (4
				// chances in 9) blank R, and 5 to 9 (5 in 9) blank L.
				int random = UnityEngine.Random.Range(1, 10 );
				if(random <5)
				{
					LRS=RandomLRS.R;
				}
				else
				{
					LRS=RandomLRS.L;
				}
			}
			if(m_currentLevel==0)
			{
				LRS=RandomLRS.R;
			}
			if(m_currentLevel==3)
			{
				// random is 1 to 14: 1 to 4 blank R, 5 to 9 blank L, and 10 to 14 blank the sum,
				// giving 4, 5 and 5 chances in 14.
				int random = UnityEngine.Random.Range(1, 15 );
				if(random <5)
				{
					LRS=RandomLRS.R;
				}
				else if(random<10)
				{
					LRS=RandomLRS.L;
				}
				else
				{
					LRS=RandomLRS.S;
				}
			}
			// Each addend is first 1 to 11, and 11 is then clamped to 10, so 10 is twice as likely
			// as any other value and sum ranges from 2 to 20.
			RNum=UnityEngine.Random.Range(1,12);
			LNum=UnityEngine.Random.Range(1,12);

			if(RNum>10){
				RNum=10;
			}
			if(LNum>10){
				LNum=10;
			}
			sum=LNum+RNum;
			if(LNum==0){
				LNum=1;
				RNum=RNum-1;
			}
		}
		// Reset on every build, including a repeated puzzle.
		clicks=2;
		sundries=Instantiate(sundriesPrefab);
		sundries.transform.position=new Vector3(sundries.transform.position.x-7.2f,sundries.transform.position.y,0);
		m_blackBoard=Instantiate(m_blackBoardPrefab);
		m_blackBoard.transform.position=new Vector3(0,-0.3f,0);
		m_blackBoard.transform.localScale=new Vector3(1.1f,1.0f,1.0f);

		createCritter1();
	}
	/// <summary>
	/// Lays out left + right = sum at x -4.6, 0 and 4.6, all at y -4. Each known group gets its
	/// full count of critters stacked on one spot and its number as a label. The blank group gets
	/// one critter and an empty label, which ClickEnd later fills.
	/// </summary>
	void createCritter1(){
		int numC=0;
		//sum方块数
		sumRect=new GameObject("sumRect");
		sumRectArray.Clear();
		// With the sum blank it gets one placeholder critter; otherwise it gets sum critters.
		if(LRS!=RandomLRS.S){
			numC=sum;
		}else{
			numC=1;
		}
		for (int i=0;i<numC;i++) {
			GameObject C=Instantiate(critterPrefab);
			C.transform.position=new Vector3(4.6000004f,-4,0);
			C.transform.SetParent (sumRect.transform);
			C.transform.Find ("critter3").gameObject.SetActive(false);
			C.transform.Find ("critter2").gameObject.SetActive(false);
			C.transform.Find ("critter5").gameObject.SetActive(false);
			C.transform.Find ("critter4").gameObject.SetActive(true);
			C.transform.Find ("critter1").gameObject.SetActive(false);
			sumRectArray.Add(C);
		}

		NumS=Instantiate(NumPrefab);
		// The label sits 1 left of its group, 1.5 left for a count of 10 or more, and 1.75 left
		// when the term is blank and its text starts empty.
		NumS.transform.position= new Vector3(sumRectArray[0].transform.position.x-1,-4,0);
		if(LRS!=RandomLRS.S){
			NumS.GetComponent<TextMesh>().text=sum.ToString();
			if(sum>=10){
				NumS.transform.position= new Vector3(sumRectArray[0].transform.position.x-1.5f,-4,0);
			}
		}else{
			NumS.GetComponent<TextMesh>().text=string.Empty;
			NumS.transform.position= new Vector3(sumRectArray[0].transform.position.x-1.75f,-4,0);
		}
		NumS.transform.SetParent(sumRect.transform);
		
		//R方块数
		RNumRect=new GameObject("RNumRect");
		RNumRectArray.Clear();
		if(LRS!=RandomLRS.R){
			numC=RNum;
		}else{
			numC=1;
		}
		for (int i=0;i<numC;i++) {
			GameObject C=Instantiate(critterPrefab);
			C.transform.position=new Vector3(0,-4,0);
			C.transform.SetParent (RNumRect.transform);
			C.transform.Find ("critter3").gameObject.SetActive(false);
			C.transform.Find ("critter4").gameObject.SetActive(false);
			C.transform.Find ("critter5").gameObject.SetActive(false);
			C.transform.Find ("critter1").gameObject.SetActive(false);
			C.transform.Find ("critter2").gameObject.SetActive(true);
			RNumRectArray.Add(C);
		}
		NumR=Instantiate(NumPrefab);
		NumR.transform.position= new Vector3(RNumRectArray[0].transform.position.x-1,-4,0);
		if(LRS!=RandomLRS.R){
			NumR.GetComponent<TextMesh>().text=RNum.ToString();
			if(RNum>=10){
				NumR.transform.position= new Vector3(RNumRectArray[0].transform.position.x-1.5f,-4,0);
			}
		}else{
			NumR.GetComponent<TextMesh>().text=string.Empty;
			NumR.transform.position= new Vector3(RNumRectArray[0].transform.position.x-1.75f,-4,0);
		}
		NumR.transform.SetParent(RNumRect.transform);

		//L方块数
		LNumRect=new GameObject("LNumRect");
		LNumRectArray.Clear();
		if(LRS!=RandomLRS.L){
			numC=LNum;
		}else{
			numC=1;
		}
		for (int i=0;i<numC;i++) {
			GameObject C=Instantiate(critterPrefab);
			C.transform.position=new Vector3(-4.6f,-4,0);
			C.transform.SetParent (LNumRect.transform);
			C.transform.Find ("critter2").gameObject.SetActive(false);
			C.transform.Find ("critter4").gameObject.SetActive(false);
			C.transform.Find ("critter5").gameObject.SetActive(false);
			C.transform.Find ("critter3").gameObject.SetActive(true);
			C.transform.Find ("critter1").gameObject.SetActive(false);
			LNumRectArray.Add(C);
		}
		NumL=Instantiate(NumPrefab);
		NumL.transform.position= new Vector3(LNumRectArray[0].transform.position.x-1,-4,0);
		if(LRS!=RandomLRS.L){
			NumL.GetComponent<TextMesh>().text=LNum.ToString();
			if(LNum>=10){
				NumL.transform.position= new Vector3(LNumRectArray[0].transform.position.x-1.5f,-4,0);
			}
		}else{
			NumL.GetComponent<TextMesh>().text=string.Empty;
			NumL.transform.position= new Vector3(LNumRectArray[0].transform.position.x-1.75f,-4,0);
		}
		NumL.transform.SetParent(LNumRect.transform);

		//框
		inputBK=Instantiate(inputboxPrefab);
		inputBox1=inputBK.transform.Find("inputbox1").gameObject;
		inputBox2=inputBK.transform.Find("inputbox2").gameObject;
		switch (LRS) {
		case RandomLRS.S:
			inputBK.transform.position=new Vector3(3.4000006f,-4,0);
			break;
		case RandomLRS.R:
			inputBK.transform.position=new Vector3(-1.1999998f,-4,0);
			break;
		case RandomLRS.L:
			inputBK.transform.position=new Vector3(-5.7999997f,-4,0);
			break;
		default:
			break;
		}
		//按钮
		button=Instantiate(critterButtonPrefab);
		Tp=button.transform.Find("bk").Find("zz").gameObject;
		if(LRS==RandomLRS.L){
			button.transform.position=new Vector3(inputBox1.transform.position.x+2,inputBox1.transform.position.y+1.8f,0);
			Tp.transform.localPosition=new Vector3(-2,-1.36f,0);
		}else{
			button.transform.position=new Vector3(inputBox1.transform.position.x,inputBox1.transform.position.y+1.8f,0);
		}
		// backspace1 stays hidden until the tens digit is entered.
		back=button.transform.Find("backspace1").gameObject;
		back.SetActive(false);
	}
	void createCritter(){
		int numC=0;
		//sum方块数
		sumRect=new GameObject("sumRect");
		if(LRS!=RandomLRS.S){
			numC=sum;
		}else{
			numC=20;
		}
		sumRectArray.Clear();
		for (int i=0;i<numC;i++) {
			GameObject C=Instantiate(critterPrefab);
			C.transform.position=new Vector3(11.8f+i/10-7.2f,-4+(i%10)*0.75f,0);
			C.transform.SetParent (sumRect.transform);
			C.transform.Find ("critter3").gameObject.SetActive(false);
			C.transform.Find ("critter2").gameObject.SetActive(false);
			C.transform.Find ("critter5").gameObject.SetActive(false);
			if(LRS==RandomLRS.S){
				C.transform.Find ("critter1").gameObject.SetActive(true);
				C.transform.Find ("critter4").gameObject.SetActive(false);
				C.AddComponent <OnMouseAction>();
				C.name=i.ToString();
			}else{
				C.transform.Find ("critter4").gameObject.SetActive(true);
				C.transform.Find ("critter1").gameObject.SetActive(false);
			}
			sumRectArray.Add(C);
		}
		
		//R方块数
		RNumRect=new GameObject("RNumRect");
		if(LRS!=RandomLRS.R){
			numC=RNum;
		}else{
			numC=20;
		}
		RNumRectArray.Clear();
		for (int i=0;i<numC;i++) {
			GameObject C=Instantiate(critterPrefab);
			C.transform.position=new Vector3(7.2f+i/10-7.2f,-4+(i%10)*0.75f,0);
			C.transform.SetParent (RNumRect.transform);
			C.transform.Find ("critter3").gameObject.SetActive(false);
			C.transform.Find ("critter4").gameObject.SetActive(false);
			C.transform.Find ("critter5").gameObject.SetActive(false);
			if(LRS==RandomLRS.R){
				C.transform.Find ("critter2").gameObject.SetActive(false);
				C.transform.Find ("critter1").gameObject.SetActive(true);
				C.AddComponent <OnMouseAction>();
				C.name=i.ToString();
			}else{
				C.transform.Find ("critter1").gameObject.SetActive(false);
				C.transform.Find ("critter2").gameObject.SetActive(true);
			}
			RNumRectArray.Add(C);
		}
		
		//L方块数
		LNumRect=new GameObject("LNumRect");
		if(LRS!=RandomLRS.L){
			numC=LNum;
		}else{
			numC=20;
		}
		LNumRectArray.Clear();
		for (int i=0;i<numC;i++) {
			GameObject C=Instantiate(critterPrefab);
			C.transform.position=new Vector3(2.6f+i/10-7.2f,-4+(i%10)*0.75f,0);
			C.transform.SetParent (LNumRect.transform);
			C.transform.Find ("critter2").gameObject.SetActive(false);
			C.transform.Find ("critter4").gameObject.SetActive(false);
			C.transform.Find ("critter5").gameObject.SetActive(false);
			if(LRS==RandomLRS.L){
				C.transform.Find ("critter1").gameObject.SetActive(true);
				C.transform.Find ("critter3").gameObject.SetActive(false);
				C.AddComponent <OnMouseAction>();
				C.name=i.ToString();
			}else{
				C.transform.Find ("critter3").gameObject.SetActive(true);
				C.transform.Find ("critter1").gameObject.SetActive(false);
			}
			LNumRectArray.Add(C);
		}
	}
	/// <summary>
	/// Recolours the sum critters to their critter5 child and moves each addend critter onto a sum
	/// critter, pairing from the ends: right-group critters take the last sum slots, then
	/// left-group critters follow, each from its own last index. Example with left 3, right 2, sum
	/// 5: R[1] goes to S[4], R[0] to S[3], L[2] to S[2], L[1] to S[1], and L[0] to S[0].
	/// </summary>
	IEnumerator MoveRect(){
		drawLines=false;
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		if(NumS){
			Destroy(NumS);
		}
		for(int i=0;i<sumRectArray.Count;i++){
			sumRectArray[i].transform.Find("critter5").gameObject.SetActive(true);
			sumRectArray[i].transform.Find("critter4").gameObject.SetActive(false);
		}
		Destroy(sundries);
		for (int i=0;i<sumRectArray.Count;i++) {
			// When the sum outnumbers the addends, the left index goes negative for the first sum
			// slots, and the inner check skips them.
			if(RNumRectArray.Count-i>0){
				iTween.MoveTo(RNumRectArray[RNumRectArray.Count-1-i],iTween.Hash("x",sumRectArray[sumRectArray.Count-1-i].transform.position.x,"y",sumRectArray[sumRectArray.Count-1-i].transform.position.y,"easeType","linear","time",1));
				// Paired critters move under the blackboard, so MoveRect2 lifts them with it.
				RNumRectArray[RNumRectArray.Count-1-i].transform.SetParent(m_blackBoard.transform);
			}else{
				if(LNumRectArray.Count+RNumRectArray.Count-i>0){
					iTween.MoveTo(LNumRectArray[LNumRectArray.Count+RNumRectArray.Count-1-i],iTween.Hash("x",sumRectArray[sumRectArray.Count-1-i].transform.position.x,"y",sumRectArray[sumRectArray.Count-1-i].transform.position.y,"easeType","linear","time",1));
					LNumRectArray[LNumRectArray.Count+RNumRectArray.Count-1-i].transform.SetParent(m_blackBoard.transform);
				}
			}
		}
		// Fewer addend critters than sum critters leads to MoveRect1, more leads to MoveError, and
		// an exact match destroys the now-covered sum group before lifting the blackboard.
		if(sumRectArray.Count>RNumRectArray.Count+LNumRectArray.Count){
			StartCoroutine(MoveRect1());
		}
		else if(sumRectArray.Count<RNumRectArray.Count+LNumRectArray.Count){
			StartCoroutine(MoveError());
		}
		else{
			p_beaconMiddle.transform.position=new Vector3(-4.6f,0,0);
			yield return new WaitForSeconds(1);
			Destroy(sumRect);
			MoveRect2();
		}
		yield return null;
	}
	/// <summary>
	/// Runs when the addends outnumber the sum. Critters still under LNumRect and then RNumRect are
	/// the ones MoveRect left unpaired. They are laid in one row at y -4.4, 0.75 apart, starting
	/// from the first one's x, and stay there while sumRect is parented to the blackboard and
	/// lifted.
	/// </summary>
	IEnumerator MoveError(){
		yield return new WaitForSeconds(1.5f);
		int n=0;
		float posx=0f;
		foreach(Transform t in LNumRect.transform){
			if(n==0){
				Vector3 v=t.position;
				posx=v.x;
			}
			iTween.MoveTo(t.gameObject,iTween.Hash("x",posx+0.75f*n,"y",-4.4f,"easeType","linear","time",1));
			n++;
		}
		foreach(Transform t in RNumRect.transform){
			if(n==0){
				Vector3 v=t.position;
				posx=v.x;
			}
			iTween.MoveTo(t.gameObject,iTween.Hash("x",posx+0.75f*n,"y",-4.4f,"easeType","linear","time",1));
			n++;
		}
		p_beaconMiddle.transform.position=new Vector3(posx,0,0);
		yield return new WaitForSeconds(1);
		sumRect.transform.SetParent(m_blackBoard.transform);
		MoveRect2();
	}
	/// <summary>
	/// Runs when the sum outnumbers the addends. After one second the last L+R sum critters, the
	/// ones now covered, are destroyed, and the js uncovered ones are laid in a row at y -4.4 from
	/// x 0. Then the addend critters in the column that lost its lower rows drop down to fill them.
	/// </summary>
	IEnumerator MoveRect1(){
		p_beaconMiddle.transform.position=new Vector3(0,0,0);
		yield return new WaitForSeconds(1);
		
		for (int i=0;i<LNumRectArray.Count+RNumRectArray.Count;i++) {
			Destroy(sumRectArray[sumRectArray.Count-1-i]);
		}
		int js=sumRectArray.Count-LNumRectArray.Count-RNumRectArray.Count;
		for (int i=0;i<js;i++) {
			iTween.MoveTo(sumRectArray[i],iTween.Hash("x",0+0.75f*i,"y",-4.4f,"easeType","linear","time",1));
		}
		yield return new WaitForSeconds(1);
		// Sum slots fill columns of ten and the uncovered ones are the first js, so the partly
		// covered column holds 10-js addend critters, or 20-js when js is 10 or more. Example: sum
		// 15, left 4, right 6 gives js 5, so L[0..3] and R[0] move from rows 5 to 9 down to rows 0
		// to 4.
		if(js>=10){
			js=20-js;
		}else{
			js=10-js;
		}
		for (int i=0;i<js;i++) {		
			if(LNumRectArray.Count-i>0){
				iTween.MoveTo(LNumRectArray[i],iTween.Hash("y",-4+i*0.75f,"easeType","linear","time",0.5));	
			}else{
				if(RNumRectArray.Count+LNumRectArray.Count-i>0){
					// Once the left group is exhausted, the index continues into the right group
					// from its start.
					iTween.MoveTo(RNumRectArray[i-LNumRectArray.Count],iTween.Hash("y",-4+i*0.75f,"easeType","linear","time",0.5));
				}
			}
		}
		yield return new WaitForSeconds(0.5f);
		LNumRect.transform.SetParent(m_blackBoard.transform);
		MoveRect2();
	}
	/// <summary>
	/// Raises the blackboard to y 3 over one second, carrying everything parented to it, then calls
	/// Finish.
	/// </summary>
	void MoveRect2(){
		iTween.MoveTo(m_blackBoard,iTween.Hash("y",3,"easeType","linear","time",1,"oncomplete","Finish","onCompleteTarget",this.gameObject));
	}
	/// <summary>
	/// Spreads the left group into columns of ten from x -4.6: integer division i/10 picks the
	/// column, one unit apart, and i%10 picks the row, 0.75 apart. Its label turns blue and moves
	/// beside the column while Update draws lines to each critter. After 1.5 s, MoveRect4 takes
	/// over.
	/// </summary>
	void MoveRect3(){
		temporaryArray=LNumRectArray;
		temporaryRect=NumL;
		drawLines=true;
		
		for (int i=0;i<LNumRectArray.Count;i++) {
			iTween.MoveTo(LNumRectArray[i],iTween.Hash("x",2.6f+i/10-7.2f,"y",-4+(i%10)*0.75f,"easeType","linear","time",1));
			
		}
		NumL.GetComponent<TextMesh>().color=new Color32(0,159,233,255);
		// The label is centred on the column: 5 critters give y = -4 + 4*0.75/2 = -2.5, and above
		// ten critters it stays at -0.625, the centre of a full ten-row column.
		if(LNumRectArray.Count<=10){
			iTween.MoveTo(NumL,iTween.Hash("x",LNumRectArray[0].transform.position.x-1.75f,"y",-4+(LNumRectArray.Count-1)*0.75f/2,"easeType","linear","time",1));
		}else{
			iTween.MoveTo(NumL,iTween.Hash("x",LNumRectArray[0].transform.position.x-1.75f,"y",-0.625f,"easeType","linear","time",1));
		}
		iTween.MoveTo(this.gameObject,iTween.Hash("time",1.5,"oncomplete","MoveRect4","onCompleteTarget",this.gameObject));
	}
	/// <summary>
	/// Clears the left group's lines and label, then repeats MoveRect3's layout for the right group
	/// from x 0.
	/// </summary>
	void MoveRect4(){
		drawLines=false;
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		if(NumL){
			Destroy(NumL);
		}
		temporaryArray=RNumRectArray;
		temporaryRect=NumR;
		drawLines=true;
		for (int i=0;i<RNumRectArray.Count;i++) {
			iTween.MoveTo(RNumRectArray[i],iTween.Hash("x",7.2f+i/10-7.2f,"y",-4+(i%10)*0.75f,"easeType","linear","time",1));
		}
		NumR.GetComponent<TextMesh>().color=new Color32(0,159,233,255);
		if(RNumRectArray.Count<=10){
			iTween.MoveTo(NumR,iTween.Hash("x",RNumRectArray[0].transform.position.x-1.75f,"y",-4+(RNumRectArray.Count-1)*0.75f/2,"easeType","linear","time",1));
		}else{
			iTween.MoveTo(NumR,iTween.Hash("x",RNumRectArray[0].transform.position.x-1.75f,"y",-0.625f,"easeType","linear","time",1));
		}
		iTween.MoveTo(this.gameObject,iTween.Hash("time",1.5f,"oncomplete","MoveRect5","onCompleteTarget",this.gameObject));
	}
	/// <summary>
	/// Clears the right group's lines and label and repeats the layout for the sum group from x
	/// 4.6. More than 20 critters need a third column, so the grid shifts 0.5 left. MoveRect
	/// follows after 1.5 s.
	/// </summary>
	void MoveRect5(){
		drawLines=false;
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		if(NumR){
			Destroy(NumR);
		}
		temporaryArray=sumRectArray;
		temporaryRect=NumS;
		drawLines=true;
		for (int i=0;i<sumRectArray.Count;i++) {
			iTween.MoveTo(sumRectArray[i],iTween.Hash("x",11.8f+i/10-7.2f-(sumRectArray.Count>20?0.5f:0),"y",-4+(i%10)*0.75f,"easeType","linear","time",1));
		}
		NumS.GetComponent<TextMesh>().color=new Color32(0,159,233,255);
		if(sumRectArray.Count<=10){
			iTween.MoveTo(NumS,iTween.Hash("x",sumRectArray[0].transform.position.x-1.75f,"y",-4+(sumRectArray.Count-1)*0.75f/2,"easeType","linear","time",1));
		}else{
			iTween.MoveTo(NumS,iTween.Hash("x",sumRectArray[0].transform.position.x-1.75f,"y",-0.625f,"easeType","linear","time",1));
		}
		iTween.MoveTo(this.gameObject,iTween.Hash("time",1.5,"oncomplete","MoveRect","onCompleteTarget",this.gameObject));
	}
	/// <summary>
	/// Called every frame from Update while drawLines is set. It keeps m_duringAnimation true,
	/// discards the previous frame's lines, and draws one white line per critter from the label's
	/// right side to 0.375 left of that critter's centre. The start is 0.9 right of the label for
	/// ten or more critters, when the label shows a two-digit count, and 0.45 otherwise.
	/// </summary>
	void drawBundleLines(List<GameObject> L,GameObject t){
		m_duringAnimation=true;
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		for (int i=0;i<L.Count;i++) {
			if(L.Count>9){
				linePoints[0]=new Vector2(t.transform.position.x+0.9f,t.transform.position.y);
			}else {
				linePoints[0]=new Vector2(t.transform.position.x+0.45f,t.transform.position.y);
			}
			linePoints[1]=new Vector2(L[i].transform.position.x-0.375f,L[i].transform.position.y);
			line=new VectorLine("Line",linePoints,p_defaultMaterial,0.05f);
			line.SetColor(Color.white);
			line.Draw();
			ListLines.Add(line);
		}
		// The VectorCanvas is set up once, when first found: world-space rendering with sorting
		// order 2, after which JL stops repeats.
		if(GameObject.Find("VectorCanvas")&&!JL)
		{
			JL=true;
			GameObject vectorCanvas=GameObject.Find("VectorCanvas");
			vectorCanvas.GetComponent<Canvas>().renderMode=RenderMode.WorldSpace;
			vectorCanvas.GetComponent<Canvas>().sortingOrder=2;
		}
	}
}
