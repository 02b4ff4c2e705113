/*
 * Runs one section of a multiplication game: each test picks a column count (1–9) and a row count
 * (2–4), and the player must pick how many numbered helicopters carry stacks of boxes into a
 * container. BuildSectionUI builds the helicopters, the row of box columns and the container sized
 * to the test, and slides them in; MouseActions turns clicks or taps into a MouseDown choice. At
 * levels 1 and 2 the product is shown as text and first animated into the container by SetRect.
 * MoveButtonToRectX then chains through iTween completion callbacks (RectY, DX, DY, RemoveButton,
 * MoveButton) once per helicopter. At the end it reports success or flashes the wrong columns
 * before Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Shares m_parent, m_button, m_rectR, m_rectD and m_loop across the animation chain, so NewTest
/// must clear the lists before BuildSectionUI rebuilds them.
/// </summary>
public class ZPHelicopterManager : SectionManager {
	private GameObject m_parent;
	private GameObject m_clickObj;
	private GameObject m_hezi;
	private GameObject m_text;
	private GameObject m_inputText;
	private GameObject m_digitButton;
	private int m_currentTest;
	private int m_maxTest=7;
	private float m_scale=1;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// One entry per test; [0] is the number of box columns and [1] the number of boxes in each
	/// column.
	/// </summary>
	private int[][] m_Num;
	private float m_rectSizeX;
	private float m_rectSizeY;
	/// <summary>
	/// Counts helicopters that have finished a delivery, which is also the index of the next
	/// container column to fill.
	/// </summary>
	private int m_loop;
	/// <summary>
	/// Set while SetRect draws lines from the product text to the boxes in flight; m_isDrawLine1
	/// does the same from the typed number to the helicopters in MoveText.
	/// </summary>
	private bool m_isDrawLine=false;
	private bool m_isDrawLine1=false;
	
	private GameObject m_BKPrefab;
	private GameObject m_BK1Prefab;
	private GameObject m_rectPrefab;
	private GameObject m_buttonPrefab;
	private GameObject m_heziPrefab;
	private GameObject m_textPrefab;
	private GameObject m_digitButtonsPrefab;
	
	private VectorLine line;
	private List<VectorLine> ListLines = new List<VectorLine>();
	private Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };
	
	private List<GameObject> m_button=new List<GameObject>();
	private List<GameObject> m_rectR=new List<GameObject>();
	private List<GameObject> m_rectD=new List<GameObject>();
	private List<GameObject> m_error=new List<GameObject>();
	private List<GameObject> m_moveRect=new List<GameObject>();

	private void Start() {
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		
		m_currentTest = 0;
		BuildSectionUI();
	}

	private void Update() {
		// Lines are rebuilt every frame because the objects they join are being moved by iTween.
		if(!p_blocked) {
			if(m_isDrawLine) {
				drawBundleLines(m_moveRect, m_text);
			}
			if(m_isDrawLine1) {
				drawBundleLines(m_button, m_inputText);
			}
		}
	}

	protected override void LoadAssetBundle() {
		
		Font customFont = ResourceManager.Instance.defaultChineseFont;
		
		m_BKPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_BG");
		m_BK1Prefab=p_assetBundle.LoadAsset<GameObject>("Section3_BG_1");
		m_rectPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_rect");
		m_buttonPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_button");
		m_heziPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_hezi");
		m_textPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_Text");
		//Load a custom font for Section 3
		m_textPrefab.transform.GetComponent<TextMesh>().font = customFont;
		m_textPrefab.transform.GetComponent<MeshRenderer>().material = customFont.material;

		m_digitButtonsPrefab=p_assetBundle.LoadAsset<GameObject>("Section3_digitButton");
		//Load a custom font for Section 3
		m_digitButtonsPrefab.transform.Find("inputRect").Find("text").GetComponent<TextMesh>().font = customFont;
		m_digitButtonsPrefab.transform.Find("inputRect").Find("text").GetComponent<MeshRenderer>().material = customFont.material;

		// The digit panel holds children named "0" to "10", and each label gets the same font and
		// material.
		for (int i = 0; i < 11; i++) {
			m_digitButtonsPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = customFont;
			m_digitButtonsPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = customFont.material;
		}

	}

	protected override void InitGameVariables() {
		
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_duringAnimation=false;
		m_Num=new int[m_maxTest][];
		// Random.Range with ints excludes the upper bound, so columns are 1–9 and rows 2–4; for
		// example {4, 3} means a product of 12 in four columns of three.
		for(int i=0;i<m_maxTest;i++){
			m_Num[i]=new int[2];
			m_Num[i][0]=Random.Range(1,10);
			m_Num[i][1]=Random.Range(2,5);
		}
		m_rectSizeX=m_rectPrefab.GetComponent<Renderer>().bounds.size.x;
		m_rectSizeY=m_rectPrefab.GetComponent<Renderer>().bounds.size.y;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite=m_BKPrefab.GetComponent<SpriteRenderer>().sprite;
		GameObject bk1=Instantiate(m_BK1Prefab);
		bk1.transform.position=new Vector3(0.0f,5.6f,0.0f);

	}
	
	/// <summary>
	/// Rebuilds the whole test under a fresh m_parent and blocks input until the slide-in tween
	/// calls ContinueClick.
	/// </summary>
	protected override void BuildSectionUI() {
		m_parent=new GameObject("Parent");
		m_duringAnimation=true;
		m_loop=0;
		m_isDrawLine=false;
		m_isDrawLine1=false;
		
		//创建数字按钮
		for(int i=0; i<10; i++){
			m_button.Add(Instantiate(m_buttonPrefab));
			m_button[i].name=(i+1).ToString();
			// Ten helicopters named "1" to "10", evenly spaced from x = -7 to x = 7.
			m_button[i].transform.position=new Vector3(-7+i*(14.0f/9),5.05f,0);
			m_button[i].transform.SetParent(m_parent.transform);
			m_button[i].AddComponent(typeof(OnMouseAction));
		}
		
		//创建矩形框
		GameObject t1;
		// Twelve box columns, 2 units apart from x = 4.5; the top box of each becomes the column
		// root in m_rectR and the lower boxes become its children, so a whole column moves as one.
		for(int i=0;i<12;i++){
			for(int j=m_Num[m_currentTest][1];j>0;j--){
				t1=Instantiate(m_rectPrefab);
				t1.transform.position=new Vector3(4.5f+i*2,-0.2f+(j-1)*m_rectSizeY,0);
				if(j==m_Num[m_currentTest][1]){
					m_rectR.Add(t1);
					m_rectR[i].name=i.ToString();
					m_rectR[i].transform.SetParent(m_parent.transform);
				}else{
					t1.transform.SetParent(m_rectR[i].transform);
					t1.name=j.ToString();
				}
			}
		}
		
		//创建直升机
		m_hezi=Instantiate(m_heziPrefab);
		m_hezi.transform.SetParent(m_parent.transform);
		float tempx=1,tempy=1;
		t1=m_hezi.transform.Find("down").gameObject;
		// Stretches the middle of the container floor so that floor L plus floor M spans the
		// column count times one box width, then sets the right end against it.
		tempx=(m_rectSizeX*m_Num[m_currentTest][0]-t1.transform.Find("L").GetComponent<Renderer>().bounds.size.x)/t1.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
		t1.transform.Find("M").localScale=new Vector3(tempx,1,1);
		t1.transform.Find("R").position=new Vector3(t1.transform.Find("M").position.x+t1.transform.Find("M").GetComponent<Renderer>().bounds.size.x,t1.transform.Find("R").transform.position.y,0);
		// Scales the container body to the column count by the row count in box sizes, then pulls
		// its right wall in by the width it lost against the prefab.
		tempx=m_rectSizeX*m_Num[m_currentTest][0]/m_hezi.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
		tempy=m_rectSizeY*m_Num[m_currentTest][1]/m_hezi.transform.Find("M").GetComponent<Renderer>().bounds.size.y;
		m_hezi.transform.Find("M").localScale=new Vector3(tempx,tempy,1);
		float m=m_heziPrefab.transform.Find("M").GetComponent<Renderer>().bounds.size.x-m_hezi.transform.Find("M").GetComponent<Renderer>().bounds.size.x;
		m_hezi.transform.Find("R").transform.position=new Vector3(m_hezi.transform.Find("R").position.x-m+0.034f,m_hezi.transform.Find("R").position.y,0);
		// Side walls are stretched so each wall's middle plus its cap U equals the stack height,
		// and the caps are moved to the top of the stretched middles.
		tempy=(m_rectSizeY*m_Num[m_currentTest][1]-m_hezi.transform.Find("R").Find("U").GetComponent<Renderer>().bounds.size.y)/m_hezi.transform.Find("R").Find("M").GetComponent<Renderer>().bounds.size.y;
		m_hezi.transform.Find("L").Find("M").localScale=new Vector3(1,tempy);
		m_hezi.transform.Find("L").Find("U").position=new Vector3(m_hezi.transform.Find("L").Find("U").position.x,m_hezi.transform.Find("L").Find("M").position.y+m_hezi.transform.Find("L").Find("M").GetComponent<Renderer>().bounds.size.y);
		m_hezi.transform.Find("R").Find("M").localScale=new Vector3(1,tempy);
		m_hezi.transform.Find("R").Find("U").position=new Vector3(m_hezi.transform.Find("R").Find("U").position.x,m_hezi.transform.Find("R").Find("M").position.y+m_hezi.transform.Find("R").Find("M").GetComponent<Renderer>().bounds.size.y);
		
		//创建框中框
		for(int i=0;i<m_Num[m_currentTest][0];i++){
			for(int j=m_Num[m_currentTest][1];j>0;j--){
				t1=Instantiate(m_rectPrefab);
				
				t1.GetComponent<SpriteRenderer>().color=new Color(1,1,1,0.25f);
				t1.transform.Find("R").GetComponent<SpriteRenderer>().color=new Color(1,1,1,0.25f);
				t1.transform.Find("U").GetComponent<SpriteRenderer>().color=new Color(1,1,1,0.25f);
				
				t1.transform.position=new Vector3(m_hezi.transform.Find("down").Find("L").position.x-m_hezi.transform.Find("down").Find("L").GetComponent<Renderer>().bounds.size.x+m_rectSizeX/2+i*m_rectSizeX,-3.97f+(j-1)*m_rectSizeY,0);
				if(j==m_Num[m_currentTest][1]){
					m_rectD.Add(t1);
					m_rectD[i].transform.SetParent(m_parent.transform);
				}else{
					t1.transform.SetParent(m_rectD[i].transform);
				}
			}
		}
		
		//创建数字
		if(m_currentLevel>0) {
			m_hezi.SetActive(false);
			for(int i=0; i<m_rectD.Count;i++) {
				m_rectD[i].SetActive(false);
			}
			m_text=Instantiate(m_textPrefab);
			m_text.transform.position=new Vector3(-4.5f,-3.6f,0);
			m_text.transform.SetParent(m_parent.transform);
			m_text.GetComponent<TextMesh>().text=(m_Num[m_currentTest][0]*m_Num[m_currentTest][1]).ToString();
		}
		
		//是否是最后一个场景
		if(m_currentLevel==2) {
			m_digitButton=Instantiate(m_digitButtonsPrefab);
			m_digitButton.transform.position=new Vector3(-3.25f,4.5f,0);
			m_digitButton.transform.SetParent(m_parent.transform);
			for(int i=0; i<m_button.Count;i++){
				t1=m_button[i];
				m_button[i]=t1.transform.Find("enter").gameObject;
				m_button[i].SetActive(true);
				m_button[i].transform.position=new Vector3(-2.25f,3.5f,0);
				m_button[i].transform.SetParent(m_parent.transform);
				Destroy(t1);
			}
		}
		
		// Starts each build as correct; only an overflow, a shortfall or a redo clears it.
		m_currentTestIsCorrect=true;
        ChangeiOSConfirmButton(false);
		
		p_player.SetActive(false);
		// The section starts 16 units to the right and slides to x = 0 in one second.
		m_parent.transform.position=new Vector3(16, 0, 0);
		if(m_currentLevel<3)
		{
			p_player.transform.position= new Vector3(-7.2f, -0.4f, 0);
		}
		else
		{
			p_player.transform.position= new Vector3(-9.0f, 0.6f, 0);
		}
		iTween.MoveTo(m_parent, iTween.Hash("x", 0, "easeType", "linear", "time", 1, "oncomplete", "ContinueClick", "onCompleteTarget",this.gameObject));
	}
	
	private void ContinueClick(){
		m_duringAnimation=false;
	}

	/// <summary>
	/// Input is dropped while an animation runs, and clicks on children of the status bar are
	/// ignored after the base handling and redo check.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		if(m_duringAnimation) {
			return;
		}
		base.MouseActions(sender,eventString);
		if(p_blocked) {
			return;
		}
		//Redo current test
		if(sender==p_redo && eventString=="down" && !m_duringAnimation) {
			RedoCurrentTest();
		}
		if(sender.transform.parent==p_statusBar.transform){
			return;
		}
		if(ResourceManager.Instance.isTablet) {
			//IF Player has clicked an object other than confirm button
			if(sender!=p_iOSConfirmButton) {
				// Below level 2 a tap or hover only highlights a choice and enables the confirm
				// button; the confirm press then calls MouseDown with the remembered object.
				if(m_currentLevel < 2) {
					//Desktop click equivalent
					if(eventString=="enter"||eventString=="down") {
						if(m_clickObj) {
							MouseExit(m_clickObj);
						}
						m_clickObj=sender;
						MouseEnetr(sender);
						ChangeiOSConfirmButton(true);
					}
				} else {
					// At level 2 on tablets a choice is made by press and release: exit clears the
					// pending press, and up commits it.
					if(eventString=="down") {
						if(m_clickObj) {
							MouseExit(m_clickObj);
						}
						m_clickObj=sender;
						MouseEnetr(sender);
					}
					if(eventString=="exit"&&m_clickObj&&sender==m_clickObj) {
						MouseExit(sender);
						m_clickObj=null;
					}
					if(eventString=="up"&&m_clickObj) {
						MouseExit(sender);
						MouseDown(m_clickObj);
						m_clickObj=null;
					}

				}
			}
			if(sender==p_iOSConfirmButton && eventString=="down") {
				MouseDown(m_clickObj);
				ChangeiOSConfirmButton(false);
				m_clickObj=null;
			}
		} else {
			if(eventString=="enter") {
				MouseEnetr(sender);
			}
			if(eventString=="exit") {
				MouseExit(sender);
			}
			if(eventString=="down") {
				MouseDown(sender);
			}
		}

	}
	
	/// <summary>
	/// Sets m_duringAnimation, which stays set for the rest of the test because no code here clears
	/// it before NewTest.
	/// </summary>
	private void MouseDown(GameObject sender) {
		m_duringAnimation=true;
		
		if(m_currentLevel<2){
			// For example clicking "3" keeps helicopters 0–2, each replaced by its "enter" child,
			// and destroys the rest; i-- keeps the index correct after Remove shifts the list.
			int NumClicked = int.Parse(sender.name);
			GameObject t1;
			for(int i=0;i<m_button.Count;i++){
				if(i<NumClicked){
					t1=m_button[i];
					m_button[i]=t1.transform.Find("enter").gameObject;
					m_button[i].transform.SetParent(m_parent.transform);
					Destroy(t1);
				}else{
					Destroy(m_button[i]);
					m_button.Remove(m_button[i]);
					i--;
				}
			}
			// Level 0 delivers straight away, while level 1 first animates the product into the
			// container.
			if(m_currentLevel==0){
				MoveButtonToRectX();
			}
			else if(m_currentLevel==1) {
				StartCoroutine(SetRect());
			}
		}else {
			int NumClicked = int.Parse(sender.name);
			// At level 2 the sender is a digit from "0" to "10"; two-digit input gets a smaller
			// character size.
			m_digitButton.transform.Find("inputRect").Find("text").GetComponent<TextMesh>().text = sender.name;
			if(NumClicked>9) {
				m_digitButton.transform.Find("inputRect").Find("text").GetComponent<TextMesh>().characterSize=0.04f;
			}
			// The label is moved out of the digit panel before the panel is destroyed, so it
			// survives for the line animation.
			m_inputText = m_digitButton.transform.Find("inputRect").Find("text").gameObject;
			m_inputText.transform.SetParent(m_parent.transform);
			Destroy(m_digitButton);
			m_inputText.GetComponent<TextMesh>().color=Color.blue;
			
			for(int i=0;i<m_button.Count;i++){
				if(i>=NumClicked){
					GameObject t=m_button[i];
					Destroy(t);
					m_button.Remove(m_button[i]);
					i--;
				}
			}
			// Choosing "0" leaves no helicopters, so the boxes are placed and MoveButtonToRectX
			// goes straight to a result with every guide column still unfilled.
			if(m_button.Count <= 0) {
				StartCoroutine(SetRect());
				Destroy(m_inputText);
			} else {
				iTween.MoveTo(m_inputText, iTween.Hash("x", m_button[0].transform.position.x, "y", m_button[0].transform.position.y+1, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveText", "onCompleteTarget", this.gameObject));
			}
		}
	}

	private void MouseEnetr(GameObject sender) {
		// Below level 2 hovering "N" lights the first N helicopters to preview the count;
		// MouseExit then clears all of them.
		if(m_currentLevel<2) {
			int NumClicked = int.Parse(sender.name);
			for(int i=0;i<NumClicked;i++){
				m_button[i].transform.Find("enter").gameObject.SetActive(true);
			}
		} else {
			sender.transform.Find("enter").gameObject.SetActive(true);
		}
	}

	private void MouseExit(GameObject sender) {
		if(m_currentLevel<2) {
			for(int i=0;i<m_button.Count;i++){
				m_button[i].transform.Find("enter").gameObject.SetActive(false);
			}
		} else {
			sender.transform.Find("enter").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Throws away the whole built scene and its list references and builds the test at index
	/// m_currentTest again.
	/// </summary>
	protected override void NewTest() {
		Destroy(m_parent);
		m_button.Clear();
		m_rectR.Clear();
		m_rectD.Clear();
		m_error.Clear();
		m_moveRect.Clear();
		m_duringAnimation=false;
		BuildSectionUI();
	}
	
	private void RedoCurrentTest()	{
		// A redo counts the test as not passed; the same product is rebuilt, since m_currentTest
		// has not moved on. The flag is cleared after the rebuild, because BuildSectionUI sets it
		// to true.
		NewTest();
		m_currentTestIsCorrect=false;
	}

	private void Finish() {
		OnTestFinished();
	}

	/// <summary>
	/// Spreads the kept helicopters around x = 0 with 14/9 spacing; for four that gives PosX ≈ 2.33
	/// and positions -2.33, -0.78, 0.78 and 2.33 while lines join them to the typed number.
	/// </summary>
	private IEnumerator MoveText(){
		m_isDrawLine1=true;
		float PosX=14.0f/9.0f*(m_button.Count-1)/2.0f;
		for(int i=0;i<m_button.Count;i++){
			iTween.MoveTo(m_button[i], iTween.Hash("x", -PosX+i*(14.0f/9.0f), "easeType", "linear", "time", 0.5f));
		}
		yield return new WaitForSeconds(0.55f);
		m_isDrawLine1=false;
		Destroy(m_inputText);
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		// After the lines are removed, the helicopters rise back to their row height before the
		// boxes are placed.
		for(int i=0;i<m_button.Count;i++){
			iTween.MoveTo(m_button[i], iTween.Hash("y", 5.05f, "easeType", "linear", "time", 0.5f));
		}
		yield return new WaitForSeconds(0.55f);
		StartCoroutine(SetRect());
	}
	
	/// <summary>
	/// Needs m_text, so it only runs at levels 1 and 2; it creates one box per unit of the product.
	/// </summary>
	private IEnumerator SetRect(){
		List<GameObject> tempRect=new List<GameObject>();
		m_text.GetComponent<TextMesh>().color=Color.blue;
		
		for(int i=0;i<int.Parse(m_text.GetComponent<TextMesh>().text);i++){
			tempRect.Add(Instantiate(m_rectPrefab));
			// Boxes are laid out ten per row; for example i = 13 is at (-4.6, 0.6).
			tempRect[i].transform.position=new Vector3(-7.0f+(i%10)*0.8f,1.5f-(i/10)*0.9f,0);
			tempRect[i].SetActive(false);
			// Empty markers fly from the text to each hidden box so the lines have moving
			// endpoints; the real boxes appear only once the markers arrive.
			m_moveRect.Add(new GameObject("temp"));
			m_moveRect[i].transform.position=new Vector3(m_text.transform.position.x,m_text.transform.position.y+0.5f,0);
		}
		
		
		m_isDrawLine=true;
		for(int i=0;i<m_moveRect.Count;i++){
			iTween.MoveTo(m_moveRect[i],iTween.Hash("x",tempRect[i].transform.position.x,"y",tempRect[i].transform.position.y, "easeType", "linear", "time", 0.5f));
		}
		yield return new WaitForSeconds(0.5f);
		m_isDrawLine=false;
		for(int i=0;i<m_moveRect.Count;i++){
			Destroy(m_moveRect[i]);
			tempRect[i].SetActive(true);
		}
		m_moveRect.Clear();
		yield return new WaitForSeconds(0.25f);
		
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		Destroy(m_text);
		for(int i=0;i<tempRect.Count;i++){
			// Box i goes to container column i / rows and row i % rows; with three rows, box 5
			// lands in column 1, row 2.
			iTween.MoveTo(tempRect[i],iTween.Hash("x",m_hezi.transform.Find("down").Find("L").position.x-m_hezi.transform.Find("down").Find("L").GetComponent<Renderer>().bounds.size.x+m_rectSizeX/2+(i/m_Num[m_currentTest][1])*m_rectSizeX,"y",-3.97f+(i%m_Num[m_currentTest][1])*m_rectSizeY, "easeType", "linear", "time", 0.5f));
		}
		yield return new WaitForSeconds(0.55f);
		m_hezi.SetActive(true);
		for(int i=0;i<m_rectD.Count;i++){
			m_rectD[i].SetActive(true);
		}
		
		for(int i=0;i<tempRect.Count;i++){
			Destroy(tempRect[i]);
		}
		tempRect.Clear();
		MoveButtonToRectX();
	}
	
	/// <summary>
	/// Runs once per helicopter; each delivery ends in MoveButton, which calls it again until the
	/// helicopters run out or the test is marked wrong.
	/// </summary>
	private void MoveButtonToRectX(){
		if(m_button.Count>0 && m_currentTestIsCorrect) {
			iTween.MoveTo(m_button[m_button.Count-1], iTween.Hash("x", m_rectR[0].transform.position.x, "easeType", "linear", "time", 0.5f , "oncomplete", "MoveButtonToRectY", "onCompleteTarget", this.gameObject));
		} else {
			// A false flag here comes from an overflow in MoveButtonToRectDX or from
			// RedoCurrentTest, which sends the first delivery straight to this failure branch.
			if(!m_currentTestIsCorrect){
				m_error.Add(m_rectR[0]);
				foreach(Transform c1 in m_rectR[0].transform){
					// R and U are skipped because Error colours them through their parent box.
					if(c1.gameObject.name!="R"&&c1.gameObject.name!="U") {
						m_error.Add(c1.gameObject);
					}
				}
				UpdateStatusBarOnFailure();
			}else if(m_loop!=m_rectD.Count){
				for(int i=0;i<m_rectD.Count;i++){
					if(i>=m_loop){
						m_error.Add(m_rectD[i]);
						foreach(Transform c1 in m_rectD[i].transform){
							if(c1.gameObject.name!="R"&&c1.gameObject.name!="U") {
							m_error.Add(c1.gameObject);
							}
						}
					}
				}
				UpdateStatusBarOnFailure();
				m_currentTestIsCorrect=false;
			}else {
				// Success only when the helicopter count equals the column count exactly.
				m_currentTest++;
				float progress=(float)m_currentTest/(float)m_maxTest;
				UpdateStatusBarOnSuccess(progress);
			}
			if(m_error.Count>0) {
				StartCoroutine(Error());
			} else {
			// A MoveTo with only a time acts as a 1.5-second delay before Finish.
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 1.5f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
			}
		}
	}
	
	private IEnumerator Error(){
		// Flashes the flagged boxes white and red three times, about 2 seconds in all, then
		// finishes.
		for(int j=0; j<3; j++){
			for(int i=0; i<m_error.Count; i++){
				m_error[i].GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
				m_error[i].transform.Find("R").GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
				m_error[i].transform.Find("U").GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
			}
			yield return new WaitForSeconds(0.25f);
			for(int i=0; i<m_error.Count; i++){
				m_error[i].GetComponent<SpriteRenderer>().color=new Color(1,0,0,1);
				m_error[i].transform.Find("R").GetComponent<SpriteRenderer>().color=new Color(1,0,0,1);
				m_error[i].transform.Find("U").GetComponent<SpriteRenderer>().color=new Color(1,0,0,1);
			}
			yield return new WaitForSeconds(0.25f);
		}
		yield return new WaitForSeconds(0.5f);
		Finish();
	}
	
	private void MoveButtonToRectY(){
		// Gives the cable the local y-scale that lets it reach 1.48 above the front column's top
		// box, scaling by the ratio of the gap to its current world height.
		float tempx=m_button[m_button.Count-1].transform.Find("line").position.y-(m_rectR[0].transform.position.y+1.48f);
		tempx=tempx/m_button[m_button.Count-1].transform.Find("line").GetComponent<Renderer>().bounds.size.y*m_button[m_button.Count-1].transform.Find("line").localScale.y;
		
		iTween.ScaleTo(m_button[m_button.Count-1].transform.Find("line").gameObject, iTween.Hash("y", tempx, "easeType", "linear", "time", 0.5f));
		iTween.MoveTo(m_button[m_button.Count-1].transform.Find("down").gameObject, iTween.Hash("y", m_rectR[0].transform.position.y+1.48f, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButtonToRectDX", "onCompleteTarget", this.gameObject));
	}
	
	private void MoveButtonToRectDX(){
		// The column is parented to the helicopter so it moves sideways with it.
		m_rectR[0].transform.SetParent(m_button[m_button.Count-1].transform);
		if(m_loop<m_rectD.Count){
			iTween.MoveTo(m_button[m_button.Count-1], iTween.Hash("x", m_rectD[m_loop].transform.position.x, "easeType", "linear", "time", 0.5f , "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", this.gameObject));
		}else {
			// An extra helicopter with no free slot marks the test wrong and flies two box widths
			// past the last guide column.
			m_currentTestIsCorrect=false;
			iTween.MoveTo(m_button[m_button.Count-1], iTween.Hash("x", m_rectD[m_rectD.Count-1].transform.position.x+m_rectSizeX*2, "easeType", "linear", "time", 0.5f , "oncomplete", "MoveButtonToRectDY", "onCompleteTarget", this.gameObject));
		}
	}
	
	private void MoveButtonToRectDY(){
		// Detached again so the column drops alone into its slot.
		m_rectR[0].transform.SetParent(m_parent.transform);
		if(m_loop<m_rectD.Count){
			iTween.MoveTo(m_rectR[0], iTween.Hash("y", m_rectD[m_loop].transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", this.gameObject));
		}else {
			iTween.MoveTo(m_rectR[0], iTween.Hash("y", m_rectD[m_rectD.Count-1].transform.position.y, "easeType", "linear", "time", 0.5f, "oncomplete", "RemoveButton", "onCompleteTarget", this.gameObject));
		}
	}
	
	private void RemoveButton(){
		// After a correct drop, the delivered column leaves m_rectR and the rest shift left by the
		// 2-unit column spacing, so the next column sits where index 0 was.
		if(m_currentTestIsCorrect){
			m_rectR.Remove(m_rectR[0]);
			for(int i=0;i<m_rectR.Count;i++){
				iTween.MoveBy(m_rectR[i], iTween.Hash("x",-2.0f, "easeType", "linear", "time", 0.5f));
			}
		}
		iTween.MoveTo(m_button[m_button.Count-1], iTween.Hash("x", -10, "easeType", "linear", "time", 0.5f, "oncomplete", "MoveButton", "onCompleteTarget", this.gameObject));
	}
	
	private void MoveButton(){
		// Advances the delivered count before the next round, which uses it both as the slot index
		// and for the final count check.
		m_loop++;
		Destroy(m_button[m_button.Count-1]);
		m_button.Remove(m_button[m_button.Count-1]);
		MoveButtonToRectX();
	}
	
	/// <summary>
	/// Replaces all lines with one line per object in t1, starting at t2; the offset follows
	/// m_isDrawLine, not the arguments: above the product text, below the typed number.
	/// </summary>
	private void drawBundleLines(List<GameObject> t1, GameObject t2) {
		VectorLine.Destroy(ListLines);		
		ListLines.Clear();
		
			for (int i = 0; i < t1.Count; i++)
			{
				if(m_isDrawLine)
				{	linePoints[0] = new Vector2(t2.transform.position.x,t2.transform.position.y+0.5f); 
					linePoints[1] = new Vector2(t1[i].transform.position.x,t1[i].transform.position.y);
				}
				else
				{
					linePoints[0] = new Vector2(t2.transform.position.x,t2.transform.position.y-0.5f); 
					linePoints[1] = new Vector2(t1[i].transform.position.x,t1[i].transform.position.y);
				}
				
				line = new VectorLine("Line", linePoints, p_defaultMaterial, .025f);
				line.SetColor(Color.blue);
				line.Draw();
				ListLines.Add(line);
			}
		
		
		// Each draw sets the VectorCanvas, if present, to world space with sorting order 4.
		if(GameObject.Find("VectorCanvas"))
		{
			GameObject VectorCanvas = GameObject.Find("VectorCanvas");
			VectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			VectorCanvas.GetComponent<Canvas>().sortingOrder = 4;
		}
	}

}
