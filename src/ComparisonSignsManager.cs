/*
 * Runs a seven-test number-comparison exercise: each test shows a left and a right count, either
 * as rows of QiuPrefab objects (level 0) or as number labels, and the player picks one of three
 * symbols placed in three frames. Start loads prefabs, draws every left/right pair up front and
 * builds the first scene. MouseActions routes input to hover scaling and to MouseDown, which
 * grades the pick against LNum and RNum at m_currentTest. Grading starts an iTween chain whose
 * callbacks are called by name on this object: CreateQiu (levels other than 0), then MoveRect,
 * endMove and Finish. m_duringAnimation blocks input from the click until NewTest clears it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class ComparisonSignsManager : SectionManager {
	private GameObject Llabel, Rlabel;
	private GameObject  DaYu, DengYu, XiaoYu, kuang, kuang1, kuang2, PanDuanKuang, Qiu;
	private GameObject rect, Lrect, Rrect;
	/// <summary>
	/// tepSymbol is the symbol the player picked; MoveSymbol is a new instance of the symbol that
	/// actually matches LNum against RNum, whatever was picked.
	/// </summary>
	private GameObject tepSymbol,MoveSymbol;
	
	private GameObject m_dish;
	private GameObject m_iosClickObj;

	private int m_currentTest = 0;				// index of the current test of this section
	private int m_maxTest = 7;					// Number of tests per session
	private bool m_currentTestIsCorrect = true;	// flag to register the result of the current test
	private bool m_duringAnimation = false;
	/// <summary>
	/// Count objects for the current test; NewTest clears them because destroying rect destroys the
	/// objects they point to.
	/// </summary>
	private List<GameObject> RQiu=new List<GameObject>();
	private List<GameObject> LQiu=new List<GameObject>();

	private int  m_currentLevel;
	private int[] RNum, LNum;		// Arrays of randomly generated numbers used in the tests

	private GameObject DaYuPrefab, DengYuPrefab, XiaoYuPrefab,
						kuangPrefab, PanDuanKuangPrefab, QiuPrefab, LabelPrefab;
	private GameObject m_dishPrefab;
	private GameObject m_BK;
	private VectorLine line;
	/// <summary>
	/// Set once the VectorCanvas has been switched to world space, so that setup runs only once.
	/// </summary>
	private bool draw;
	private List<VectorLine> ListLines=new List<VectorLine>();
	private Vector2[] linePoints = { Vector2.zero, Vector2.zero };

	/// <summary>
	/// The order matters: InitGameVariables reads m_BK, which LoadAssetBundle sets, and
	/// BuildSectionUI needs both the prefabs and the number arrays.
	/// </summary>
	void Start() {
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update() {}

	protected override void LoadAssetBundle() {
		Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;

		DaYuPrefab = p_assetBundle.LoadAsset<GameObject>("DaYu_section3");
		DengYuPrefab = p_assetBundle.LoadAsset<GameObject>("DengYu_section3");
		XiaoYuPrefab = p_assetBundle.LoadAsset<GameObject>("XiaoYu_section3");

		kuangPrefab = p_assetBundle.LoadAsset<GameObject>("kuang");
		PanDuanKuangPrefab = p_assetBundle.LoadAsset<GameObject>("JudgeFrame");

		QiuPrefab = p_assetBundle.LoadAsset<GameObject>("Qiu");
		LabelPrefab = p_assetBundle.LoadAsset<GameObject>("label");
		LabelPrefab.GetComponent<TextMesh>().font = defaultChineseFont;
		LabelPrefab.GetComponent<MeshRenderer>().material = defaultChineseFont.material;

		m_dishPrefab = p_assetBundle.LoadAsset<GameObject>("dish");
		m_BK=p_assetBundle.LoadAsset<GameObject>("BK1");
	}
	
	/// <summary>
	/// Random.Range(1, 10) on ints yields 1 to 9. When a pair equals the previous one, i-- redraws
	/// that index, so back-to-back tests never repeat; for example, if test 2 is 4 vs 7 and test 3
	/// also draws 4 vs 7, test 3 is drawn again. Pairs that are not adjacent may still repeat.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		LNum = new int[m_maxTest];
		RNum = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++) {
			LNum[i] = UnityEngine.Random.Range(1, 10);
			RNum[i] = UnityEngine.Random.Range(1, 10);
			if (i>0 && (LNum[i]==LNum[i-1] && RNum[i]==RNum[i-1]))
			{
				i--;
			}
		}
		m_currentTestIsCorrect = true;

		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite=m_BK.GetComponent<SpriteRenderer>().sprite;
	}
	
	/// <summary>
	/// Runs again for every test through NewTest; the dish is created only once and reused. The
	/// player is placed at x = -9, raised by half its rendered height, and stays hidden until
	/// Finish.
	/// </summary>
	protected override void BuildSectionUI() {
		if (!m_dish) {
			m_dish = Instantiate(m_dishPrefab);
		}
	
		p_player.transform.position = new Vector3(-9f,-4.5f+p_player.GetComponent<Renderer>().bounds.size.y/2f, 0f);
		p_player.SetActive(false);

		m_iosClickObj = null;

		CreateScene();
	}
	
	/// <summary>
	/// On tablets, "down" previews the touched object, "exit" on that object cancels the preview,
	/// and "up" commits the remembered object through MouseDown, whatever object the release lands
	/// on. The confirm button and status-bar children never become picks.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {

		if (m_duringAnimation) return;

		base.MouseActions(sender, eventString);
		
		if (p_blocked) return;
		
		if (sender == p_redo && eventString == "down") RedoCurrentTest();  
				
		if ( sender.transform.parent== p_statusBar.transform) return;
		
		if ( ResourceManager.Instance.isTablet ) {
			if ( sender != p_iOSConfirmButton) {
				if (eventString == "down") {
					if (m_iosClickObj) MouseExit ( m_iosClickObj);
					m_iosClickObj = sender;
					MouseEnter (sender);
				}
				if (eventString == "exit" && m_iosClickObj && sender == m_iosClickObj) {
					MouseExit (m_iosClickObj);
					m_iosClickObj = null;
				}
				if (eventString == "up" && m_iosClickObj != null) {
					MouseDown (m_iosClickObj);
					m_iosClickObj = null;
				}
			}
		} else {
			if (eventString == "enter") 	MouseEnter(sender); 
			if (eventString == "exit") 		MouseExit(sender);
			if (eventString == "down") 		MouseDown(sender);
		}
	}
	
	/// <summary>
	/// Only the frames renamed in CreateScene carry these lowercase names. Hovering one enlarges
	/// the symbol inside it from 0.8 to full size.
	/// </summary>
	private void MouseEnter(GameObject sender) {
		if (sender.name == "dengyu") {
			DengYu.transform.localScale=new Vector3(1f, 1f, 1f);
		}
		if (sender.name == "xiaoyu") {
			XiaoYu.transform.localScale=new Vector3(1f, 1f, 1f);
		}
		if (sender.name == "dayu") {
			DaYu.transform.localScale=new Vector3(1f, 1f, 1f);
		}
	}
	
	private void MouseExit(GameObject sender) {
		if (sender.name == "dengyu") {
			DengYu.transform.localScale=new Vector3(0.8f, 0.8f, 1f);
		}
		if (sender.name == "xiaoyu") {
			XiaoYu.transform.localScale=new Vector3(0.8f, 0.8f, 1f);
		}
		if (sender.name == "dayu") {
			DaYu.transform.localScale=new Vector3(0.8f, 0.8f, 1f);
		}
	}
	
	/// <summary>
	/// The sender is the clicked frame. The other two symbols, their frames and the clicked frame
	/// are destroyed, so only the chosen symbol is left to animate.
	/// </summary>
	private void MouseDown(GameObject sender) {
		m_duringAnimation=true;
		if (sender.name == "dayu") {
			if (LNum[m_currentTest] > RNum[m_currentTest])
				m_currentTestIsCorrect = true;
			else
				m_currentTestIsCorrect = false;

			tepSymbol=DaYu;

			Destroy(XiaoYu);
			Destroy(DengYu);
			Destroy(rect.transform.Find("xiaoyu").gameObject);
			Destroy(rect.transform.Find("dengyu").gameObject);
		}
		else if (sender.name == "xiaoyu") {
			if (LNum[m_currentTest] < RNum[m_currentTest])
				m_currentTestIsCorrect = true;
			else
				m_currentTestIsCorrect = false;

			tepSymbol=XiaoYu;
			Destroy(DaYu);
			Destroy(DengYu);
			Destroy(rect.transform.Find("dayu").gameObject);
			Destroy(rect.transform.Find("dengyu").gameObject);
		}
		else if (sender.name == "dengyu") {
			if (LNum[m_currentTest] == RNum[m_currentTest])
				m_currentTestIsCorrect = true;
			else
				m_currentTestIsCorrect = false;

			tepSymbol=DengYu;
			Destroy(DaYu);
			Destroy(XiaoYu);
			Destroy(rect.transform.Find("dayu").gameObject);
			Destroy(rect.transform.Find("xiaoyu").gameObject);
		}
		Destroy(sender);

		// MoveSymbol always shows the right answer. For example, with LNum 3 and RNum 7, clicking
		// the "dayu" frame sets the result to false, and MoveSymbol is a XiaoYu instance at the
		// dish.
		if (LNum[m_currentTest] > RNum[m_currentTest]) {
			MoveSymbol= Instantiate(DaYuPrefab);
		}
		else {
			if (LNum[m_currentTest] < RNum[m_currentTest]) {
				MoveSymbol= Instantiate(XiaoYuPrefab);
			}
			else {
				MoveSymbol= Instantiate(DengYuPrefab);
			}
		}
		MoveSymbol.transform.position = m_dish.transform.position;
		MoveSymbol.transform.SetParent(rect.transform);
		MoveSymbol.transform.Find("K").gameObject.SetActive(false);
		MoveSymbol.transform.Find("HK").gameObject.SetActive(true);

		if (m_currentLevel == 0) {
			// Level 0 slides the chosen symbol to the judge frame at (-2, 1.6). The MoveTo on this
			// object has no target coordinates, so it only acts as a one-second timer before
			// MoveRect.
			iTween.MoveTo(tepSymbol, iTween.Hash("x", -2f, "y", 1.6f, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo(gameObject, iTween.Hash("time", 1, "oncomplete", "MoveRect",
						"onCompleteTarget", gameObject)); 
		}
		else {
			// At other levels the left label first slides 1.5 units left, and CreateQiu then lays
			// out the counts beside it.
			iTween.MoveBy(Llabel, iTween.Hash("x", -1.5f, "easeType", "linear", "time", 0.5f,
								"oncomplete", "CreateQiu", "onCompleteTarget", gameObject));
 		}
	
	}

	/// <summary>
	/// Destroying rect removes everything parented to it: frames, symbols, MoveSymbol, Lrect/Rrect
	/// and their contents. The dish survives. BuildSectionUI then rebuilds the scene for
	/// m_currentTest.
	/// </summary>
	protected override void NewTest() {
		if (rect) Destroy(rect);
		
		RQiu.Clear();
		LQiu.Clear();

		BuildSectionUI();
		
		m_duringAnimation=false;
	}
	
	/// <summary>
	/// m_currentTest is unchanged, so the same pair is rebuilt, and the test is already counted as
	/// failed.
	/// </summary>
	private void RedoCurrentTest() {
		if ( ResourceManager.Instance.isTablet) { 
			ChangeiOSConfirmButton(false);	
		}
		
		m_currentTestIsCorrect = false;
		
		NewTest();
	}
	
	/// <summary>
	/// LQiu always holds at least one object by this point, because LNum values are at least 1 and
	/// both level paths fill LQiu before Finish.
	/// </summary>
	private void UpdatePlayerOnFailure() {

		p_player.transform.position=new Vector3(-9f, p_player.transform.position.y, 0f);
		p_beaconMiddle.transform.position=new Vector3(LQiu[0].transform.position.x, 0f, 0f);
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Progress grows only on correct tests; for example, after the third correct test it is 3/7,
	/// about 0.43. A wrong test leaves m_currentTest unchanged.
	/// </summary>
	private void Finish () {
		p_player.SetActive(true);
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float progress = ((float)m_currentTest) / ((float)m_maxTest);
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		else {					
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}		
	}
	
	private void UpdatePlayerOnSuccess () {
		StartCoroutine(PlayerOnSucces());
	}
	/// <summary>
	/// Waits one second before moving the player to x = 9 and running the base success handling.
	/// </summary>
	private IEnumerator PlayerOnSucces()
	{
		yield return new WaitForSeconds(1f);
		
		p_player.transform.position=new Vector3(9f, p_player.transform.position.y, 0f);
		base.UpdatePlayerOnSuccess();
	}
	/// <summary>
	/// Three frames are stacked at x = 4.55 and y = 3.3, 0.3 and -2.7. Each frame is renamed after
	/// the symbol placed in it, which is what MouseEnter and MouseDown match on.
	/// </summary>
	private void CreateScene() {
		rect=new GameObject("rect");
		kuang=Instantiate(kuangPrefab);
		kuang.transform.position=new Vector3(4.55f, 3.3f, 0);
		kuang.transform.SetParent(rect.transform);
		kuang1=Instantiate(kuangPrefab);
		kuang1.transform.position=new Vector3(4.55f, 0.3f, 0);
		kuang1.transform.SetParent(rect.transform);
		kuang2=Instantiate(kuangPrefab);
		kuang2.transform.position=new Vector3(4.55f, -2.7f, 0);
		kuang2.transform.SetParent(rect.transform);

		DaYu = Instantiate(DaYuPrefab);
		DaYu.name = "DaYu";
		XiaoYu = Instantiate(XiaoYuPrefab);
		XiaoYu.name = "XiaoYu";
		DengYu = Instantiate(DengYuPrefab);
		DengYu.name = "DengYu";

		// Range(1, 15) yields 1 to 14: values 1 to 5 put DaYu in the top frame (5 of 14), 6 to 9
		// in the middle (4 of 14), and 10 to 14 at the bottom (5 of 14). The second draw, 1 to 9,
		// puts XiaoYu in the higher free frame for values 1 to 5.
		int r=UnityEngine.Random.Range(1, 15);
		if (r<6) {
			DaYu.transform.position=kuang.transform.position;
			kuang.name="dayu";
			r=UnityEngine.Random.Range(1, 10);
			if (r<6) {
				XiaoYu.transform.position=kuang1.transform.position;
				kuang1.name="xiaoyu";
				DengYu.transform.position=kuang2.transform.position;
				kuang2.name="dengyu";
			}
			else {
				XiaoYu.transform.position=kuang2.transform.position;
				kuang2.name="xiaoyu";
				DengYu.transform.position=kuang1.transform.position;
				kuang1.name="dengyu";
			}
		}
		else if (r<10) {
			DaYu.transform.position=kuang1.transform.position;
			kuang1.name="dayu";
			r=UnityEngine.Random.Range(1, 10);
			if (r<6) {
				XiaoYu.transform.position=kuang.transform.position;
				kuang.name="xiaoyu";
				DengYu.transform.position=kuang2.transform.position;
				kuang2.name="dengyu";
			}
			else {
				XiaoYu.transform.position=kuang2.transform.position;
				kuang2.name="xiaoyu";
				DengYu.transform.position=kuang.transform.position;
				kuang.name="dengyu";
			}
		}
		else  {
			DaYu.transform.position=kuang2.transform.position;
			kuang2.name="dayu";
			r=UnityEngine.Random.Range(1, 10);
			if (r<6) {
				XiaoYu.transform.position=kuang.transform.position;
				kuang.name="xiaoyu";
				DengYu.transform.position=kuang1.transform.position;
				kuang1.name="dengyu";
			}
			else {
				XiaoYu.transform.position=kuang1.transform.position;
				kuang1.name="xiaoyu";
				DengYu.transform.position=kuang.transform.position;
				kuang.name="dengyu";
			}
		}
		DaYu.transform.SetParent(rect.transform);
		XiaoYu.transform.SetParent(rect.transform);
		DengYu.transform.SetParent(rect.transform);

		PanDuanKuang=Instantiate(PanDuanKuangPrefab);
		PanDuanKuang.transform.position=new Vector3(-2f, 1.6f, 0);
		PanDuanKuang.transform.SetParent(rect.transform);

		Lrect=new GameObject("Lrect");
		Lrect.transform.SetParent(rect.transform);
		Rrect=new GameObject("Rrect");
		Rrect.transform.SetParent(rect.transform);


		if (m_currentLevel == 0) {
			// 创建左右方框及内容
			for (int i = 0; i < LNum[m_currentTest]; i++) {
				Qiu=Instantiate(QiuPrefab);
				// The integer division n/2 sets the starting height. For n = 5 the bottom object
				// sits at 1.6 - 0.8 - 0.2 = 0.6 and the top at 0.6 + 4 × 0.55 = 2.8.
				Qiu.transform.position=new Vector3(-3.9999998f, 1.6f-LNum[m_currentTest]/2*0.4f- LNum[m_currentTest]%2*0.2f+i*0.55f, 0f);
				Qiu.transform.SetParent(Lrect.transform);
				LQiu.Add(Qiu);
			}
			for (int i = 0; i < RNum[m_currentTest]; i++) {
				Qiu=Instantiate(QiuPrefab);
				Qiu.transform.position=new Vector3(0f, 1.6f-RNum[m_currentTest]/2*0.4f- RNum[m_currentTest]%2*0.2f+i*0.55f, 0f);
				Qiu.transform.SetParent(Rrect.transform);
				RQiu.Add(Qiu);
			}
		}
		else {
			Llabel=Instantiate(LabelPrefab);
			Llabel.GetComponent<TextMesh>().text=LNum[m_currentTest].ToString();
			
			Llabel.transform.position=new Vector3(-3.9999998f, 1.6f, 0f);
			Llabel.transform.SetParent(Lrect.transform);
			
			Rlabel=Instantiate(LabelPrefab);
			Rlabel.GetComponent<TextMesh>().text=RNum[m_currentTest].ToString();
			Rlabel.transform.position=new Vector3(0f, 1.6f, 0f);
			Rlabel.transform.SetParent(Rrect.transform);
		}
	}

	/// <summary>
	/// Called by iTween after the left label slides. It builds the left counts with lines from the
	/// label, slides the right label, builds the right counts, then removes the lines, hides the
	/// labels and sends the chosen symbol to the judge frame.
	/// </summary>
	IEnumerator CreateQiu() {
		for (int i = 0; i < LNum[m_currentTest]; i++) {
			Qiu=Instantiate(QiuPrefab);
			// The spacing of 0.4 plus the 0.2 offset centres the column on y = 1.6. For n = 4 it
			// runs from 1.0 to 2.2, and for n = 5 from 0.8 to 2.4.
			Qiu.transform.position=new Vector3(-3.9999998f, 1.6f-LNum[m_currentTest]/2*0.4f- LNum[m_currentTest]%2*0.2f+i*0.4f+0.2f, 0f);
			Qiu.transform.SetParent(Lrect.transform);
			LQiu.Add(Qiu);
		}
		drawBundleLines(Llabel, LQiu);
		yield return new WaitForSeconds(0.5f);
		iTween.MoveBy(Rlabel, iTween.Hash("x", -1.5f, "easeType", "linear", "time", 0.5f));

		yield return new WaitForSeconds(0.5f);
		for (int i = 0; i < RNum[m_currentTest]; i++) {
			Qiu=Instantiate(QiuPrefab);
			Qiu.transform.position=new Vector3(0f, 1.6f-RNum[m_currentTest]/2*0.4f- RNum[m_currentTest]%2*0.2f+i*0.4f+0.2f, 0f);
			Qiu.transform.SetParent(Rrect.transform);
			RQiu.Add(Qiu);
		}
		drawBundleLines(Rlabel, RQiu);
		yield return new WaitForSeconds(0.5f);
		for (int i = 0; i < ListLines.Count; i++) {
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();

		yield return new WaitForSeconds(0.2f);
		Llabel.SetActive(false);
		Rlabel.SetActive(false);
		

		iTween.MoveTo(tepSymbol, iTween.Hash("x", -2f, "y", 1.6f, "easeType", "linear", "time", 0.5));
		// A timer-only MoveTo that calls MoveRect after half a second.
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "MoveRect", "onCompleteTarget", gameObject));

	}
	/// <summary>
	/// When m_currentLevel is 1, the labels come back at their starting spots with colliders, and
	/// the count objects are hidden.
	/// </summary>
	private void MoveRect() {
		if (m_currentLevel == 1)
		{
			Llabel.SetActive(true);
			Llabel.AddComponent<BoxCollider2D>();
			Rlabel.SetActive(true);
			Rlabel.AddComponent<BoxCollider2D>();

			Llabel.transform.position=new Vector3(-3.9999998f, 1.6f, 0f);
			Rlabel.transform.position=new Vector3(0f, 1.6f, 0f);

			for (int i = 0; i < LQiu.Count; i++) {
				LQiu[i].SetActive(false);
			}
			for (int i = 0; i < RQiu.Count; i++) {
				RQiu[i].SetActive(false);
			}
		}
		Destroy(PanDuanKuang);

		// On a correct pick, Lrect and Rrect are reparented under the chosen symbol so they travel
		// with it to MoveSymbol's position.
		if (m_currentTestIsCorrect) {
			Lrect.transform.SetParent(tepSymbol.transform);
			Rrect.transform.SetParent(tepSymbol.transform);
			iTween.MoveTo(tepSymbol, 
						iTween.Hash("x", MoveSymbol.transform.position.x, "y", MoveSymbol.transform.position.y, "easeType", "linear", "time", 1,
						"oncomplete", "endMove", "onCompleteTarget", gameObject));
		}
		else {
			iTween.MoveTo(tepSymbol,
							iTween.Hash("x", MoveSymbol.transform.position.x, "y", MoveSymbol.transform.position.y, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo(MoveSymbol,
							iTween.Hash("x", -2, "y", 1.6f, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo(gameObject,
							iTween.Hash("time", 1, "oncomplete", "endMove",
								 "onCompleteTarget", gameObject));
		}
	}

	private void endMove() {
		// The chosen symbol now sits where MoveSymbol was, so the duplicate is destroyed before
		// its child states are switched.
		if (m_currentTestIsCorrect)
		{
			Destroy(MoveSymbol);
			tepSymbol.transform.Find("Lv").gameObject.SetActive(true);
			tepSymbol.transform.Find("La").gameObject.SetActive(false);
			iTween.MoveTo(tepSymbol,
							iTween.Hash("easeType", "linear", "time", 1, "oncomplete", "Finish", "onCompleteTarget", gameObject));
		}
		else
		{
			// Switches child states on both symbols, then scales H up from 1.5 after a 0.3 s
			// delay; Finish runs when that scaling ends.
			MoveSymbol.transform.Find("HK").gameObject.SetActive(false);
			MoveSymbol.transform.Find("K").gameObject.SetActive(true);
			tepSymbol.transform.Find("K").gameObject.SetActive(false);
			tepSymbol.transform.Find("H").gameObject.SetActive(true);
			iTween.ScaleFrom(tepSymbol.transform.Find("H").gameObject, 
							iTween.Hash("x", 1.5f, "y", 1.5f, "delay", 0.3f, "easeType", "linear", "time", 0.8f, 
											"oncomplete", "Finish", "onCompleteTarget", gameObject));
		}
	}

	/// <summary>
	/// Removes the previous lines, then draws one blue line for each object in T, from 0.3 units
	/// right of obj to 0.2 units left of the object.
	/// </summary>
	private void drawBundleLines(GameObject obj, List<GameObject> T) {
		for (int i = 0; i < ListLines.Count; i++) {
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
		for (int i = 0; i < T.Count; i++) {
			linePoints[0]=new Vector2(obj.transform.position.x+0.3f, obj.transform.position.y);
			linePoints[1]=new Vector2(T[i].transform.position.x-0.2f, T[i].transform.position.y);
			
			line=new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(Color.blue);
			line.Draw();
			ListLines.Add(line);
		}
		// When a VectorCanvas is found, it is switched to world space with sorting order 2, at
		// most once per manager.
		if (GameObject.Find("VectorCanvas") && !draw) {
			draw=true;
			GameObject go=GameObject.Find("VectorCanvas");
			go.GetComponent<Canvas>().renderMode=RenderMode.WorldSpace;
			go.GetComponent<Canvas>().sortingOrder=2;
		}
	}
}
