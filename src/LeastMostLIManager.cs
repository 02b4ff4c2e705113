/*
 * Runs one number-ordering exercise. InitGameVariables draws five distinct numbers for each of
 * seven tests. BuildSectionUI shows them as buttons, with a number line that starts hidden and a
 * ladder on the right or left. A click goes to MouseDown, which sorts the buttons, puts the
 * clicked one first and works out a target slot for each. A chain of iTween oncomplete callbacks
 * then moves the buttons onto their slots one at a time (SetMoveText, MoveText, SetLadder, then
 * MoveRect, ShowDot, lines and LoopNum repeated five times). ToFinish then scores the test, and
 * NewTest rebuilds the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LeastMostLIManager : SectionManager {

	private GameObject m_ladder;
	private GameObject m_lines;
	private GameObject m_button;
	private GameObject m_text;
	private GameObject m_moveText;
	private GameObject m_iosClickObj;
	/// <summary>
	/// Root of every object built per test, so NewTest can clear the whole scene with one Destroy.
	/// </summary>
	private GameObject m_parent;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	private int m_currentLevel;
	private float m_temp;
	/// <summary>
	/// Five numbers for each test, indexed [test][button], distinct within a test.
	/// </summary>
	private int[][] m_Num;
	/// <summary>
	/// Values 0 to 9 per test; below 5 selects direction R, otherwise L.
	/// </summary>
	private int[] m_directionNum;
	/// <summary>
	/// Index into m_moveRectOrder and m_pos of the button being animated, counted 0 to 5 by
	/// LoopNum.
	/// </summary>
	private int m_loopNum;
	private direction dir; 


	enum direction{
		R,
		L
	}

	/// <summary>
	/// Buttons in creation order until MouseDown re-sorts them ascending by value.
	/// </summary>
	List<GameObject> m_rectArray=new List<GameObject>();
	/// <summary>
	/// The clicked button first, then the other four in ascending order.
	/// </summary>
	List<GameObject> m_moveRectOrder=new List<GameObject>();

	private int m_maxTest = 7;

	/// <summary>
	/// Target x for each entry of m_moveRectOrder; it is a field, so values stay over from the
	/// previous test.
	/// </summary>
	private float[] m_pos=new float[5];

	private GameObject m_ladderPrefab;
	private GameObject m_linesPrefab;
	private GameObject m_ButtonRectPrefab;
	private GameObject m_textPrefab;
	private GameObject m_BK;
	
	

	/// <summary>
	/// LoadAssetBundle must run before InitGameVariables, which reads m_BK, and both must run
	/// before BuildSectionUI, which reads m_Num.
	/// </summary>
	void Start(){
		BuildCommonUI();

		LoadAssetBundle();

		InitGameVariables();

		m_currentTest = 0;

		BuildSectionUI();
	}

	void Update(){

	}


	/// <summary>
	/// Sets the font on the loaded prefabs themselves, so every instance made later already uses
	/// it.
	/// </summary>
	protected override void LoadAssetBundle(){
		Font font = ResourceManager.Instance.defaultChineseFont;

		m_ladderPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_ladderAndYellowRect");
		m_linesPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_lines");
		for(int i=0;i<=10;i++){
			m_linesPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().font=font;
			m_linesPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<MeshRenderer>().material=font.material;
		}

		m_ButtonRectPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_ButtonRect");
		m_ButtonRectPrefab.transform.Find("Num").GetComponent<TextMesh>().font=font;
		m_ButtonRectPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material=font.material;

		m_textPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_Text");
		m_textPrefab.GetComponent<TextMesh>().font=font;
		m_textPrefab.GetComponent<MeshRenderer>().material=font.material;
		m_textPrefab.transform.Find("text").GetComponent<TextMesh>().font=font;
		m_textPrefab.transform.Find("text").GetComponent<MeshRenderer>().material=font.material;

		m_BK=p_assetBundle.LoadAsset<GameObject>("Section3_BK");


	}

	protected override void InitGameVariables(){
		m_currentLevel=GameController.Instance.currentLevel;
		m_Num=new int[m_maxTest][];
		m_directionNum=new int[m_maxTest];
		// Level 0 always uses three-digit numbers. Tests 0-1 use whole hundreds, tests 2-3 share
		// one ones digit with a zero tens digit, and tests 4 onward share hundreds and ones digits
		// so that only the tens digit differs.
		for(int i=0;i<m_maxTest;i++){
			m_Num[i]=new int[5];
			m_directionNum[i]=Random.Range(0,10);
			int num=Random.Range(0,15);
			for(int j=0;j<5;j++){
				if(m_currentLevel==0){
					m_Num[i][j]=Random.Range(100,1000);
					if(i<2){
						m_Num[i][j]=(m_Num[i][j]/100)*100;
					}else if(i<4){
						// At j=0 this keeps the element's own ones digit, e.g. 347 becomes 307;
						// later entries then take ones digit 7.
						m_Num[i][j]=((m_Num[i][j]/100)*100)+(m_Num[i][0]%10);
					}else{
						// At j=0 this gives back the raw draw unchanged, e.g. 347; later entries
						// become 3x7.
						m_Num[i][j]=(m_Num[i][0]/100)*100+(m_Num[i][j]%100/10)*10+m_Num[i][0]%10;
					}
				}else{
					// num is drawn once per test, so all five numbers share one size: 0-4 four
					// digits, 5-9 three digits, 10-14 a multiple of ten below 100.
					if(num<5){
						m_Num[i][j]=Random.Range(1000,10000);
						if(i<2){
							m_Num[i][j]=(m_Num[i][j]/1000)*1000;
						}else if(i<4){
							m_Num[i][j]=((m_Num[i][j]/1000)*1000)+(m_Num[i][0]%100);
						}else{
							m_Num[i][j]=((m_Num[i][0]/1000)*1000)+(m_Num[i][j]%1000/100)*100+(m_Num[i][0]%100);
							
						}
					}else if(num>=5 && num <10){
						m_Num[i][j]=Random.Range(100,1000);
						if(i<2){
							m_Num[i][j]=(m_Num[i][j]/100)*100;
						}else if(i<4){
							m_Num[i][j]=((m_Num[i][j]/100)*100)+(m_Num[i][0]%10);
						}else{
							m_Num[i][j]=(m_Num[i][0]/100)*100+(m_Num[i][j]%100/10)*10+m_Num[i][0]%10;
						}
					}else{
						m_Num[i][j]=Random.Range(10,100);
						m_Num[i][j]=(m_Num[i][j]/10)*10;
					}
					
					
				}
				// On a duplicate, j is stepped back so the outer loop redraws the same slot.
				if(j>0){
					for(int k=0;k<j;k++){
						if(m_Num[i][j]==m_Num[i][k]){
							j--;
						}
					}
				}
			}
		}

		m_currentTestIsCorrect = true;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite=m_BK.GetComponent<SpriteRenderer>().sprite;
	}

	protected override void BuildSectionUI(){
		p_player.transform.position = new Vector3(-9f, 0f, 0f);
		p_player.transform.localScale = new Vector3 (0.6f, 0.6f, 1f);

		m_parent=new GameObject("Parent");
		//背景线
		m_lines=Instantiate(m_linesPrefab);
		m_lines.transform.position=new Vector3(0f,-4.5f,0f);
		// Labels the 11 ticks by the size of the test's first number, e.g. 0, 100, ..., 1,000 for
		// three-digit tests.
		for(int i=0;i<11;i++){
			if(m_currentLevel==0){
				m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text=IntToString(i*100);
			}else{
				if(m_Num[m_currentTest][0]>=1000){
					m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().characterSize=0.04f;
					m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text=IntToString(i*1000);
				}else if(m_Num[m_currentTest][0]>=100){
					m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text=IntToString(i*100);
				}else{
					m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text=IntToString(i*10);
				}

			}
		}
		// The line stays hidden until ShowDot places the first button, except for the first two
		// tests of level 0.
		if(m_currentTest>1 || m_currentLevel==1){
			m_lines.SetActive(false);
		}
		m_lines.transform.SetParent(m_parent.transform);

		//文字

		m_text=Instantiate(m_textPrefab);
		m_text.transform.SetParent(m_parent.transform);
		//梯子
		m_ladder =Instantiate(m_ladderPrefab);
		// R shows the ladder on the right and one text; L mirrors it on the left with the other
		// text.
		if(m_directionNum[m_currentTest]<5){
			dir=direction.R;
			m_ladder.transform.position=new Vector3(8f,-1.5f,0f);
			m_text.transform.Find("text").GetComponent<TextMesh>().text="最大";
		}else{
			dir=direction.L;
			m_ladder.transform.position=new Vector3(-8f,-1.5f,0f);
			m_ladder.transform.eulerAngles=new Vector3(180f,0f,180f);
			m_text.transform.Find("text").GetComponent<TextMesh>().text="最小";
		}
		m_ladder.transform.SetParent(m_parent.transform);
		//按钮
		for(int i=0;i<5;i++){
			m_button=Instantiate(m_ButtonRectPrefab);
			// Five buttons at x = -5.6, -2.8, 0, 2.8, 5.6.
			m_button.transform.position=new Vector3(-2.8f*2+i*2.8f,3f,0f);
			m_button.transform.Find("Num").GetComponent<TextMesh>().text=IntToString(m_Num[m_currentTest][i]);
			// The name holds the value, and sorting and dot placement read it back through
			// StringToInt.
			m_button.name=IntToString(m_Num[m_currentTest][i]);
			m_button.AddComponent<OnMouseAction>();
			m_rectArray.Add(m_button);
			m_button.transform.SetParent(m_parent.transform);
		}
		m_ladder.SetActive(false);
	}
	

	protected override void MouseActions (GameObject sender, string eventString)
	{
		// Input is ignored from a click until NewTest clears this flag.
		if(m_duringAnimation){
			return;
		}
		base.MouseActions (sender, eventString);

		if (p_blocked)
			return;

		if (sender == p_redo && eventString == "down")
			RedoCurrentTest();
		
		if (sender.transform.parent == p_statusBar.transform)
			return;


		// Tablet input only highlights on "down"; the remembered button is answered on "up", and
		// "exit" over that button cancels the answer.
		if(ResourceManager.Instance.isTablet){
			if(sender != p_iOSConfirmButton){
				if(eventString == "down"){
					if(m_iosClickObj){
						m_iosClickObj.transform.Find("button").Find("enter").gameObject.SetActive(false);
					}
					sender.transform.Find("button").Find("enter").gameObject.SetActive(true);
					
					m_iosClickObj = sender;
				}
				if(eventString=="exit" && m_iosClickObj && sender==m_iosClickObj){
					m_iosClickObj.transform.Find("button").Find("enter").gameObject.SetActive(false);
					m_iosClickObj=null;
				}
				
				if(eventString == "up" && m_iosClickObj){
					MouseDown(m_iosClickObj);	
					m_iosClickObj = null;
				}		
			}
			
		}else{
			//impliment for standalone 
			if(eventString == "down"){
				// On standalone, a button answers as soon as it is pressed.
				MouseDown(sender);
			}
			if(eventString=="enter"){
				sender.transform.Find("button").Find("enter").gameObject.SetActive(true);
			}
			if(eventString=="exit"){
				sender.transform.Find("button").Find("enter").gameObject.SetActive(false);
			}
		}

	}
	

	/// <summary>
	/// Locks input, orders the buttons, scores the choice and starts the animation chain.
	/// </summary>
	private void MouseDown(GameObject sender){
		m_duringAnimation=true;
		sender.transform.Find("button").Find("down").gameObject.SetActive(false);
		sender.transform.Find("button").Find("enter").gameObject.SetActive(false);
		m_moveRectOrder.Add(sender);
		// Swapping whenever a[i] < a[j] over every pair leaves the list ascending.
		for(int i=0;i<5;i++){
			for(int j=0;j<5;j++){
				if(StringToInt(m_rectArray[i].name)<StringToInt(m_rectArray[j].name)){
					GameObject temp=m_rectArray[j];
					m_rectArray[j]=m_rectArray[i];
					m_rectArray[i]=temp;
				}
			}
		}
		for(int i=0;i<5;i++){
			if(m_rectArray[i]!=m_moveRectOrder[0]){
				m_moveRectOrder.Add(m_rectArray[i]);
			}else{
				continue;
			}
		}

		bool firstEnter=false;
		// Example: values 100,300,500,700,900 with 500 clicked. Others 100 and 300 take slots 0
		// and 1 while the clicked one moves up to slot 2; 700 takes slot 3 and fixes the clicked
		// one at slot 2; 900 takes slot 4. The result is ascending order.
		for(int i=1;i<5;i++){
			if(StringToInt(m_moveRectOrder[0].name)<StringToInt(m_moveRectOrder[i].name)){
				m_pos[i]=-5.85f+i*2.87f;
				if(!firstEnter){
					m_pos[0]=-5.85f+(i-1)*2.87f;
					firstEnter=true;
				}
			}else if(StringToInt(m_moveRectOrder[0].name)>StringToInt(m_moveRectOrder[i].name)){
				m_pos[i]=-5.85f+(i-1)*2.87f;
				m_pos[0]=-5.85f+i*2.87f;
			}
		}

		// For L the answer is right only if the clicked value is below the smallest of the others.
		// For R it is right only if the clicked value is above the largest of the others.
		if(dir==direction.L){
			if(StringToInt(m_moveRectOrder[0].name)<StringToInt(m_moveRectOrder[1].name)){
				m_currentTestIsCorrect=true;
			}else{
				m_currentTestIsCorrect=false;
			}
			p_player.transform.localEulerAngles=new Vector3(0f,180f,0f);
		}else{
			if(StringToInt(m_moveRectOrder[0].name)>StringToInt(m_moveRectOrder[m_moveRectOrder.Count-1].name)){
				m_currentTestIsCorrect=true;
			}else{
				m_currentTestIsCorrect=false;
			}
		}




		// Parents the player to the clicked button so it rides along as the button moves.
		p_player.transform.position=new Vector3(sender.transform.position.x,sender.transform.position.y+1.76f-0.36f-0.25f,0f);
		p_player.transform.SetParent(sender.transform);
		
		m_loopNum=0;
		SetMoveText();
	}
	

	/// <summary>
	/// Destroying m_parent removes every button, the ladder, the lines and the text before
	/// rebuilding for m_currentTest.
	/// </summary>
	protected override void NewTest(){
		Destroy(m_parent);
		
		m_rectArray.Clear();
		m_moveRectOrder.Clear();
		BuildSectionUI();
		m_duringAnimation=false;
		p_beaconLeft.SetActive(false);
	}
	

	private void RedoCurrentTest(){
		if(ResourceManager.Instance.isTablet){
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = false; //prevent score from increment

		NewTest();
	}
	

	private void UpdatePlayerOnFailure(){
		StartCoroutine(WaitOnFailure());
	}
	

	IEnumerator WaitOnFailure(){
		p_playerAnimator.SetInteger("walkstatus", 7);
		yield return new WaitForSeconds(1.5f);
		OnTestFinished();
	}
	

	/// <summary>
	/// On success progress is tests done over seven, e.g. 3/7 after the third correct test.
	/// </summary>
	private void Finish(){
		if(m_currentTestIsCorrect){
			m_currentTest++;

			float progress = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		} else {
			UpdatePlayerOnFailure(); 
			UpdateStatusBarOnFailure();
		}
	}

	private void SetMoveText(){

		
		// Copies the prompt text, grows it to twice its size, then MoveText shrinks it while
		// moving it onto the ladder.
		m_moveText=Instantiate(m_text.transform.Find("text").gameObject);
		m_moveText.transform.position=m_text.transform.Find("text").position;
		m_moveText.transform.SetParent(m_parent.transform);
		iTween.ScaleTo(m_moveText,iTween.Hash("x",2f,"y",2f,"easeType","linear","time",0.5f,"oncomplete","MoveText","onCompleteTarget",gameObject));


		
	}
	
	private void MoveText(){

		iTween.ScaleTo(m_moveText,iTween.Hash("x",1f,"y",1f,"easeType","linear","time",0.5f));
		iTween.MoveTo(m_moveText,iTween.Hash("x",m_ladder.transform.position.x,"y",m_ladder.transform.position.y,"easeType","linear","time",1,"oncomplete","SetLadder","onCompleteTarget",gameObject));

	}

	private void SetLadder(){
		m_ladder.SetActive(true);
		Destroy(m_moveText);
		MoveRect();
	}
	private void MoveRect(){
		
		
		// Removing the collider stops the button from being clicked again while it moves.
		m_moveRectOrder[m_loopNum].transform.Find("Num").GetComponent<TextMesh>().color=Color.blue;

		m_moveRectOrder[m_loopNum].transform.Find("button").gameObject.SetActive(false);
		Destroy(m_moveRectOrder[m_loopNum].GetComponent<BoxCollider2D>());
		iTween.MoveTo(m_moveRectOrder[m_loopNum],iTween.Hash("x",m_pos[m_loopNum],"y",-1.7f,"easeType","linear","time",1,"oncomplete","ShowDot","onCompleteTarget",gameObject));
		
	}
	
	private void ShowDot(){


		// The first button to land reveals the number line and hides the ladder arrows.
		if(m_loopNum==0){
			m_lines.SetActive(true);
			m_ladder.transform.Find("arrows").gameObject.SetActive(false);
		}

		m_moveRectOrder[m_loopNum].transform.Find("Num").GetComponent<TextMesh>().color=Color.black;

		GameObject draw=m_moveRectOrder[m_loopNum].transform.Find("draw").gameObject;
		draw.SetActive(true);

		float temp=1.0f;
		
		// temp becomes the power of ten below the first number, e.g. 500 gives 100; this matches
		// the tick labels.
		while(m_Num[m_currentTest][0]/temp>=10){
			temp*=10;
		}

		float temp2=(m_lines.transform.Find("1").position.x-m_lines.transform.Find("0").position.x)/temp;

		// Example with temp 100 and value 530: tick "5" gives the base x, then 30 hundredths of a
		// tick spacing are added.
		float temp3=m_lines.transform.Find((StringToInt(draw.transform.parent.name)/(int)temp).ToString()).position.x;

		float temp4=StringToInt(draw.transform.parent.name)%temp*temp2;
		draw.transform.Find("dot").position=new Vector3(temp3+temp4,m_lines.transform.position.y,0f);
		draw.transform.Find("line1").position=draw.transform.Find("dot").position;

		
		lines(draw);
		
	}
	
	/// <summary>
	/// Points line1 from the dot toward dot1 and stretches it by the distance divided by 0.92, then
	/// moves on to the next button.
	/// </summary>
	private void lines(GameObject T){
		Vector3 V=(T.transform.Find("dot1").position-T.transform.Find("line1").transform.position);
		V.Normalize();
		float angle=Mathf.Atan2(V.y,V.x)*Mathf.Rad2Deg;
		
		T.transform.Find("line1").transform.rotation=Quaternion.Euler(0,0,angle);
		
		float temp=Vector3.Distance(T.transform.Find("line1").transform.position,T.transform.Find("dot1").transform.position);
		
		T.transform.Find("line1").transform.localScale=new Vector3(Mathf.Abs(temp)/0.92f,1f,1f);
		
	
		
		
		LoopNum();
		
		
	}
	
	private void LoopNum(){
		m_loopNum++;
		// Moves the next button; after the fifth, waits 0.5 s before scoring.
		if(m_loopNum<5){
			MoveRect();
		}else{
			Invoke("ToFinish",0.5f);
		}
	}
	
	/// <summary>
	/// On success, sends the player at 3.5 units per second toward the ladder side and puts the
	/// right beacon on that side.
	/// </summary>
	private void ToFinish(){
		Finish();
		if(m_currentTestIsCorrect){
			p_player.GetComponent<Rigidbody2D>().velocity=Vector2.zero;
			if(dir==direction.R){
				p_player.GetComponent<Rigidbody2D>().velocity=new Vector2(3.5f,0f);
				p_beaconRight.transform.position=new Vector3(11f,0f,0f);
				p_beaconLeft.transform.position=new Vector3(-11f,0f,0f);
			}else{
				p_player.GetComponent<Rigidbody2D>().velocity=new Vector2(-3.5f,0f);
				p_beaconRight.transform.position=new Vector3(-11f,0f,0f);
				p_beaconLeft.transform.position=new Vector3(11f,0f,0f);
			}
		}
	}
	
	

	/// <summary>
	/// Adds a thousands comma at 1000 and above, e.g. 4056 becomes "4,056".
	/// </summary>
	private string IntToString(int T){
		if(T>=1000){
			return (T/1000).ToString()+","+(T%1000/100).ToString()+(T%100/10).ToString()+(T%10).ToString();
		}else{
		return T.ToString();
		}
	}
	
	/// <summary>
	/// Strings longer than three characters are taken to hold the comma, e.g. "4,056" gives
	/// 4*1000+56.
	/// </summary>
	private int StringToInt(string T){
		if(T.Length>3){
			string[] temp=T.Split(',');
			return int.Parse(temp[0])*1000+int.Parse(temp[1]);
		}else{
			return int.Parse(T);
		}
	}
	
	
}
