/*
 * Runs a number-comparison exercise: each test shows a left and a right quantity, and the player
 * picks the greater-than, less-than or equal sign box to place between them. Start loads the
 * prefabs, draws seven left/right number pairs and builds the first scene, whose objects all hang
 * under one "rect" root so NewTest can rebuild by destroying it. A click goes through MouseActions
 * to MouseDown, which scores the choice and starts a chain of iTween completion callbacks:
 * CreateQiu (level other than 0 only), then MoveRect, endMove and Finish. Finish reports success
 * or failure, and m_duringAnimation blocks input from the click until NewTest clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
using System;

public class OrderingComparisonSignsManager : SectionManager {

	/// <summary>
	/// Number labels used at levels other than 0; their balls are drawn later by CreateQiu.
	/// </summary>
	GameObject Llabel;
	GameObject Rlabel;
	GameObject DaYu;
	GameObject DengYu;
	GameObject XiaoYu;
	/// <summary>
	/// The three answer boxes; CreateScene renames each after the sign it holds, so a click's
	/// sender name identifies the chosen sign.
	/// </summary>
	GameObject kuang;
	GameObject kuang1;
	GameObject kuang2;
	GameObject PanDuanKuang;
	GameObject Qiu;
	GameObject rect;
	GameObject Lrect;
	GameObject Rrect;

	/// <summary>
	/// Ball objects for the current test; NewTest clears these lists, and their children are
	/// destroyed with rect.
	/// </summary>
	List<GameObject> RQiu = new List<GameObject>();
	List<GameObject> LQiu = new List<GameObject>();

	/// <summary>
	/// The sign the player chose, which is animated into the judge frame.
	/// </summary>
	GameObject tepSymbol;
	/// <summary>
	/// A copy of the correct sign, spawned on the dish; it is compared against tepSymbol in
	/// MoveRect and endMove.
	/// </summary>
	GameObject MoveSymbol;

	int m_currentTest;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// Set by MouseDown and reset only in NewTest; while true, MouseActions ignores all input.
	/// </summary>
	bool m_duringAnimation;
	int m_currentLevel;
	/// <summary>
	/// Sets both the length of the number arrays and the denominator of the progress fraction.
	/// </summary>
	int m_maxTest = 7;
	int[] RNum;
	int[] LNum;

	GameObject DaYuPrefab;
	GameObject DengYuPrefab;
	GameObject XiaoYuPrefab;
	GameObject kuangPrefab;
	GameObject PanDuanKuangPrefab;
	GameObject QiuPrefab;
	GameObject LabelPrefab;
	GameObject m_dishPrefab;
	GameObject m_dish;
	GameObject m_BK;
	GameObject m_iosClickObj;
	VectorLine line;
	bool draw;
	List<VectorLine> ListLines = new List<VectorLine>();
	Vector2[] linePoints = new Vector2[] { Vector2.zero, Vector2.zero };

	// Use this for initialization
	void Start () {
		base.BuildCommonUI ();
		// Must run before InitGameVariables, which reads the sprite from the m_BK prefab loaded
		// here.
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	protected override void LoadAssetBundle(){
		Font defaultFont = ResourceManager.Instance.defaultChineseFont;
		DaYuPrefab = p_assetBundle.LoadAsset<GameObject> ("DaYu_section3");
		DengYuPrefab = p_assetBundle.LoadAsset<GameObject> ("DengYu_section3");
		XiaoYuPrefab = p_assetBundle.LoadAsset<GameObject> ("XiaoYu_section3");
		kuangPrefab = p_assetBundle.LoadAsset<GameObject> ("kuang");
		PanDuanKuangPrefab = p_assetBundle.LoadAsset<GameObject> ("JudgeFrame");
		QiuPrefab = p_assetBundle.LoadAsset<GameObject> ("Qiu");
		LabelPrefab = p_assetBundle.LoadAsset<GameObject> ("label");
		LabelPrefab.GetComponent<TextMesh>().font = defaultFont;
		LabelPrefab.GetComponent<MeshRenderer>().material = defaultFont.material;
		m_dishPrefab = p_assetBundle.LoadAsset<GameObject> ("dish");
		m_BK = p_assetBundle.LoadAsset<GameObject> ("BK1");
	}

	protected override void InitGameVariables(){
		m_currentLevel = GameController.Instance.currentLevel;
		RNum = new int[m_maxTest];
		LNum = new int[m_maxTest];
		// Random.Range(int, int) excludes its upper bound, so each number is 1 to 9. When a pair
		// repeats the previous test's pair exactly, i-- makes the loop redraw that slot.
		for (int i = 0; i < m_maxTest; i++) {
			LNum[i] = UnityEngine.Random.Range(1, 10);
			RNum[i] = UnityEngine.Random.Range(1, 10);
			if (i > 0 && LNum[i] == LNum[i - 1] && RNum[i] == RNum[i - 1]) {
				i--;
			}
		}
        m_currentTestIsCorrect = true;
		Sprite nowSprite = m_BK.GetComponent<SpriteRenderer> ().sprite;
		// Copies the sprite of the loaded BK1 prefab onto the scene's Background object.
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = nowSprite;
	}

	protected override void BuildSectionUI(){
		// The dish survives NewTest because it is not parented to rect, so it is created only
		// once.
		if (!m_dish) {
			m_dish = Instantiate (m_dishPrefab);
		}
		// Puts the player at x = -9 with its bottom edge on y = -4.5; it stays hidden until
		// Finish.
		p_player.transform.position = new Vector3 (-9, -4.5f + p_player.GetComponent<Renderer>().bounds.size.y /2f,0);
		p_player.SetActive(false);
		m_iosClickObj = null;
		CreateScene ();
	}
		
	protected override void MouseActions(GameObject sender, string eventString){
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		}
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}
		// Status-bar buttons are handled by the base class and never count as an answer.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		// On tablets there is no hover, so a touch "down" highlights and remembers the box.
		// Sliding off clears it, and the following "up" commits it through MouseDown.
		if (ResourceManager.Instance.isTablet) {
			if (sender != p_iOSConfirmButton) {
				if (eventString == "down") {
					if (m_iosClickObj) {
						MouseExit (m_iosClickObj);
					}
					MouseEnter (sender);
					m_iosClickObj = sender;
				}
				if (eventString == "exit" && m_iosClickObj == sender) {
					MouseExit (m_iosClickObj);
					m_iosClickObj = null;
				}
				if (eventString == "up" && m_iosClickObj) {
					MouseDown (m_iosClickObj);
					m_iosClickObj = null;
				}
			} 
		}else {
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

	void MouseEnter(GameObject sender){
		// Hover enlarges the matching sign to full scale; MouseExit shrinks it back to 0.8.
		if (sender.name == "dengyu") {
			DengYu.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		if (sender.name == "xiaoyu") {
			XiaoYu.transform.localScale = new Vector3(1f, 1f, 1f);
		}
		if (sender.name == "dayu") {
			DaYu.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	void MouseExit(GameObject sender){
		if (sender.name == "dengyu") {
			DengYu.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		}
		if (sender.name == "xiaoyu") {
			XiaoYu.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		}
		if (sender.name == "dayu") {
			DaYu.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		}
	}

	void MouseDown(GameObject sender){
		// Blocks further clicks until NewTest runs for the next or redone test.
		m_duringAnimation = true;
		if (sender.name == "dayu") {
			// The choice is correct only when the chosen sign matches the real relation of LNum
			// and RNum. For example, "xiaoyu" with 3 and 7 is correct, but with 7 and 3 it is not.
			if (LNum [m_currentTest] > RNum [m_currentTest]) {
				m_currentTestIsCorrect = true;
			} else {
				m_currentTestIsCorrect = false;
			}
			tepSymbol = DaYu;
			// Only the chosen sign survives. The other two signs and their boxes are removed, and
			// the chosen box itself goes at Destroy(sender).
			Destroy(XiaoYu);
			Destroy(DengYu);
			Destroy (rect.transform.Find ("xiaoyu").gameObject);
			Destroy (rect.transform.Find ("dengyu").gameObject);
		} else if (sender.name == "xiaoyu") {
			if (LNum [m_currentTest] < RNum [m_currentTest]) {
				m_currentTestIsCorrect = true;
			} else {
				m_currentTestIsCorrect = false;
			}
			tepSymbol = XiaoYu;
			Destroy(DaYu);
			Destroy(DengYu);
			Destroy (rect.transform.Find ("dayu").gameObject);
			Destroy (rect.transform.Find ("dengyu").gameObject);
		} else if (sender.name == "dengyu") {
			if (LNum [m_currentTest] == RNum [m_currentTest]) {
				m_currentTestIsCorrect = true;
			} else {
				m_currentTestIsCorrect = false;
			}
			tepSymbol = DengYu;
			Destroy(DaYu);
			Destroy(XiaoYu);
			Destroy (rect.transform.Find ("dayu").gameObject);
			Destroy (rect.transform.Find ("xiaoyu").gameObject);
		}
		Destroy (sender);
		// Whatever was chosen, MoveSymbol is always the correct sign for this pair.
		if (LNum [m_currentTest] > RNum [m_currentTest]) {
			MoveSymbol = Instantiate (DaYuPrefab);
		} else if (LNum [m_currentTest] < RNum [m_currentTest]) {
			MoveSymbol = Instantiate (XiaoYuPrefab);
		} else {
			MoveSymbol = Instantiate (DengYuPrefab);
		}
		MoveSymbol.transform.position = m_dish.transform.position;
		MoveSymbol.transform.SetParent (rect.transform);
		// The "K" and "HK" children are frame variants that endMove swaps on a wrong answer.
		MoveSymbol.transform.Find ("K").gameObject.SetActive (false);
		MoveSymbol.transform.Find ("HK").gameObject.SetActive (true);
		if (m_currentLevel == 0) {
			iTween.MoveTo (tepSymbol, iTween.Hash ("x", -2f, "y", 1.6f, "easeType", "linear", "time", 0.5));
			// This MoveTo on the manager carries no position and serves only as a one-second timer
			// that calls MoveRect.
			iTween.MoveTo (gameObject, iTween.Hash ("time", 1, "oncomplete", "MoveRect", "onCompleteTarget", gameObject));
		} else {
			// At levels other than 0, the left label slides left and its completion callback names
			// CreateQiu, which draws the balls before judging.
			iTween.MoveBy (Llabel, iTween.Hash ("x", -1.5f, "easeType", "linear", "time", 0.5, "oncomplete", "CreateQiu", "onCompleteTarget", gameObject));
		}
	}
		
	protected override void NewTest(){
		if (rect) {
			Destroy (rect);
		}
		// Destroying rect also removes the balls, labels, boxes and signs parented to it.
		RQiu.Clear ();
		LQiu.Clear ();
		BuildSectionUI ();
		m_duringAnimation = false;
	}

	void RedoCurrentTest(){
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton (false);
		}
		// A redo counts as a wrong attempt. m_currentTest is unchanged, so the same number pair is
		// rebuilt.
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	void UpdatePlayerOnFailure(){
		p_player.transform.position = new Vector3(-10, p_player.transform.position.y, 0);
		// Places the beacon at the x of the first left ball; LQiu is filled in every level by the
		// time a failure is reported.
		p_beaconMiddle.transform.position = new Vector3 (LQiu [0].transform.position.x, 0, 0);
		base.UpdatePlayerOnFailure ();
	}

	void Finish(){
		p_player.SetActive (true);
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// For example, after the third correct test the fraction is 3 / 7 ≈ 0.43.
			float progressFraction = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess ();
			base.UpdateStatusBarOnSuccess (progressFraction);	
		} else {
			UpdatePlayerOnFailure ();
			base.UpdateStatusBarOnFailure ();
		}
	}

	void UpdatePlayerOnSuccess(){
		StartCoroutine (PlayerOnSucces());
	}
	IEnumerator PlayerOnSucces(){
		// Waits one second before moving the player to x = 9 and handing over to the base success
		// handling.
		yield return new WaitForSeconds (1f);
		p_player.transform.position = new Vector3 (9, p_player.transform.position.y, 0);
		base.UpdatePlayerOnSuccess ();
	}

	void CreateScene(){
		rect = new GameObject ("rect");
		kuang = Instantiate (kuangPrefab);
		kuang.transform.position = new Vector3 (4.55f, 3.3f, 0f);
		kuang.transform.SetParent (rect.transform);
		kuang1 = Instantiate (kuangPrefab);
		kuang1.transform.position = new Vector3 (4.55f, 0.3f, 0f);
		kuang1.transform.SetParent (rect.transform);
		kuang2 = Instantiate (kuangPrefab);
		kuang2.transform.position = new Vector3 (4.55f, -2.7f, 0f);
		kuang2.transform.SetParent (rect.transform);

		DaYu = Instantiate (DaYuPrefab);
		DaYu.name = "DaYu";
		XiaoYu = Instantiate (XiaoYuPrefab);
		XiaoYu.name = "XiaoYu";
		DengYu = Instantiate (DengYuPrefab);
		DengYu.name = "DengYu";

		// Random.Range(1, 15) gives 1 to 14. Values 1–5 put the greater sign in the top box, 6–9
		// in the middle box and 10–14 in the bottom box. A second draw of 1–9 then sends the less
		// sign to the higher of the two remaining boxes when it is below 6.
		int Huadangwei = UnityEngine.Random.Range (1, 15);
		if (Huadangwei < 6) {
			DaYu.transform.position = kuang.transform.position;
			kuang.name = "dayu";
			Huadangwei = UnityEngine.Random.Range (1, 10);
			if(Huadangwei < 6){
				XiaoYu.transform.position = kuang1.transform.position;
				kuang1.name = "xiaoyu";
				DengYu.transform.position = kuang2.transform.position;
				kuang2.name = "dengyu";
			}else{
				XiaoYu.transform.position = kuang2.transform.position;
				kuang2.name = "xiaoyu";
				DengYu.transform.position = kuang1.transform.position;
				kuang1.name = "dengyu";
			}
		} else if (Huadangwei < 10) {
			DaYu.transform.position = kuang1.transform.position;
			kuang1.name = "dayu";
			Huadangwei = UnityEngine.Random.Range (1, 10);
			if(Huadangwei < 6){
				XiaoYu.transform.position = kuang.transform.position;
				kuang.name = "xiaoyu";
				DengYu.transform.position = kuang2.transform.position;
				kuang2.name = "dengyu";
			}else{
				XiaoYu.transform.position = kuang2.transform.position;
				kuang2.name = "xiaoyu";
				DengYu.transform.position = kuang.transform.position;
				kuang.name = "dengyu";
			}
		} else {
			DaYu.transform.position = kuang2.transform.position;
			kuang2.name = "dayu";
			Huadangwei = UnityEngine.Random.Range (1, 10);
			if(Huadangwei < 6){
				XiaoYu.transform.position = kuang.transform.position;
				kuang.name = "xiaoyu";
				DengYu.transform.position = kuang1.transform.position;
				kuang1.name = "dengyu";
			}else{
				XiaoYu.transform.position = kuang1.transform.position;
				kuang1.name = "xiaoyu";
				DengYu.transform.position = kuang.transform.position;
				kuang.name = "dengyu";
			}
		}
		DaYu.transform.SetParent (rect.transform);
		XiaoYu.transform.SetParent (rect.transform);
		DengYu.transform.SetParent (rect.transform);

		// The judge frame at (-2, 1.6) sits between the left column at x ≈ -4 and the right column
		// at x = 0.
		PanDuanKuang = Instantiate (PanDuanKuangPrefab);
		PanDuanKuang.transform.position = new Vector3 (-2f, 1.6f, 0f);
		PanDuanKuang.transform.SetParent (rect.transform);

		// Lrect and Rrect group each side's objects, so MoveRect can carry them with the chosen
		// sign.
		Lrect = new GameObject ("Lrect");
		Lrect.transform.SetParent (rect.transform);
		Rrect = new GameObject ("Rrect");
		Rrect.transform.SetParent (rect.transform);

		if (m_currentLevel == 0) {
			for (int x = 0; x < LNum [m_currentTest]; x++) {
				Qiu = Instantiate (QiuPrefab);
				// Integer division centres the column around y = 1.6 with 0.55 spacing. For 5
				// balls, 5/2*0.4 = 0.8 and 5%2*0.2 = 0.2, so the balls sit at y = 0.6, 1.15, 1.7,
				// 2.25 and 2.8.
				Qiu.transform.position = new Vector3 (-3.9999998f, 1.6f - LNum [m_currentTest] / 2 * 0.4f - LNum [m_currentTest] % 2 * 0.2f + x *0.55f, 0f);
				Qiu.transform.SetParent (Lrect.transform);
				LQiu.Add (Qiu);
			}
			for (int x = 0; x < RNum [m_currentTest]; x++) {
				Qiu = Instantiate (QiuPrefab);
				Qiu.transform.position = new Vector3 (0f, 1.6f - RNum [m_currentTest] / 2 * 0.4f - RNum [m_currentTest] % 2 * 0.2f + x *0.55f, 0f);
				Qiu.transform.SetParent (Rrect.transform);
				RQiu.Add (Qiu);
			}
		} else {
			// Levels other than 0 show numerals at first; the balls only appear after an answer is
			// picked.
			Llabel = Instantiate (LabelPrefab);
			Llabel.GetComponent<TextMesh> ().text = LNum [m_currentTest].ToString ();
			Llabel.transform.position = new Vector3 (-3.9999998f, 1.6f, 0f);
			Llabel.transform.SetParent (Lrect.transform);
			Rlabel = Instantiate (LabelPrefab);
			Rlabel.GetComponent<TextMesh> ().text = RNum [m_currentTest].ToString ();
			Rlabel.transform.position = new Vector3 (0f, 1.6f, 0f);
			Rlabel.transform.SetParent (Rrect.transform);
		}
	}

	IEnumerator CreateQiu (){
		for (int x = 0; x < LNum [m_currentTest]; x++) {
			Qiu = Instantiate (QiuPrefab);
			// The 0.4 spacing plus the 0.2 offset centres the column exactly on 1.6. For 5 balls y
			// = 0.8, 1.2, 1.6, 2.0 and 2.4, and for 4 balls y = 1.0 to 2.2.
			Qiu.transform.position = new Vector3 (-3.9999998f, 1.6f - LNum [m_currentTest] / 2 * 0.4f - LNum [m_currentTest] % 2 * 0.2f + x * 0.4f + 0.2f, 0f);
			Qiu.transform.SetParent (Lrect.transform);
			LQiu.Add (Qiu);
		}
		// Links the left label to each of its balls with a line; the right side follows after two
		// half-second pauses.
		drawBundleLines (Llabel, LQiu);
		yield return new WaitForSeconds (0.5f);
		iTween.MoveBy (Rlabel, iTween.Hash ("x", -1.5f, "easeType", "linear", "time", 0.5));
		yield return new WaitForSeconds (0.5f);
		for (int x = 0; x < RNum [m_currentTest]; x++) {
			Qiu = Instantiate (QiuPrefab);
			Qiu.transform.position = new Vector3 (0f, 1.6f - RNum [m_currentTest] / 2 * 0.4f - RNum [m_currentTest] % 2 * 0.2f + x * 0.4f + 0.2f, 0f);
			Qiu.transform.SetParent (Rrect.transform);
			RQiu.Add (Qiu);
		}
		drawBundleLines (Rlabel, RQiu);
		yield return new WaitForSeconds (0.5f);
		// Removes the right side's lines before the labels are hidden and the chosen sign moves
		// into the judge frame.
		for (int x = 0; x < ListLines.Count; x++) {
			VectorLine.Destroy (ListLines);
		}
		ListLines.Clear ();
		yield return new WaitForSeconds (0.2f);
		Llabel.SetActive (false);
		Rlabel.SetActive (false);
		iTween.MoveTo (tepSymbol, iTween.Hash ("x", -2f, "y", 1.6f, "easeType", "linear", "time", 0.5));
		iTween.MoveTo (gameObject, iTween.Hash ("time", 0.5f, "oncomplete", "MoveRect", "onCompleteTarget", gameObject));
	}

	void MoveRect(){
		// Only level 1 restores the labels to their starting spots and hides the balls again, so
		// the answer is judged against numerals.
		if (m_currentLevel == 1) {
			Llabel.SetActive (true);
			Rlabel.SetActive (true);
			Llabel.transform.position = new Vector3 (-3.9999998f, 1.6f, 0f);
			Rlabel.transform.position = new Vector3 (0f, 1.6f, 0f);
			for (int x = 0; x < LQiu.Count; x++) {
				LQiu [x].SetActive (false);
			}
			for (int x = 0; x < RQiu.Count; x++) {
				RQiu [x].SetActive (false);
			}
		}
		Destroy (PanDuanKuang);
		if (m_currentTestIsCorrect) {
			// On a correct answer, both sides are parented to the chosen sign, so they travel with
			// it onto the dish.
			Lrect.transform.SetParent (tepSymbol.transform);
			Rrect.transform.SetParent (tepSymbol.transform);
			iTween.MoveTo (tepSymbol, iTween.Hash ("x", MoveSymbol.transform.position.x, "y", MoveSymbol.transform.position.y, "easeType", "linear", "time", 1, "oncomplete", "endMove", "onCompleteTarget", gameObject));
        } else {
			// On a wrong answer, the chosen sign and the correct one swap places: the chosen sign
			// goes to the dish and the correct sign into the judge frame.
			iTween.MoveTo (tepSymbol, iTween.Hash ("x", MoveSymbol.transform.position.x, "y", MoveSymbol.transform.position.y, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo (MoveSymbol, iTween.Hash ("x", -2f, "y", 1.6f, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo (gameObject, iTween.Hash ("time", 1f, "oncomplete", "endMove", "onCompleteTarget", gameObject));
		}
	}

	void endMove(){
		if (m_currentTestIsCorrect) {
			// Removes the correct-sign copy from the dish and swaps the chosen sign's "La" child
			// for "Lv". The position-free MoveTo then waits one second before calling Finish.
			Destroy (MoveSymbol);
			tepSymbol.transform.Find ("Lv").gameObject.SetActive (true);
			tepSymbol.transform.Find ("La").gameObject.SetActive (false);
			iTween.MoveTo (tepSymbol, iTween.Hash ("easeType", "linear", "time", 1, "oncomplete", "Finish", "onCompleteTarget", gameObject));
		} else {
			// Swaps the frame children on both signs, then scales the chosen sign's "H" child down
			// from 1.5 before calling Finish.
			MoveSymbol.transform.Find ("HK").gameObject.SetActive (false);
			MoveSymbol.transform.Find ("K").gameObject.SetActive (true);
			tepSymbol.transform.Find ("K").gameObject.SetActive (false);
			tepSymbol.transform.Find ("H").gameObject.SetActive (true);
			iTween.ScaleFrom (tepSymbol.transform.Find ("H").gameObject, iTween.Hash ("x", 1.5f, "y", 1.5f, "delay", 0.3f, "easeType", "linear", "time", 0.8, "oncomplete", "Finish", "onCompleteTarget", gameObject));
		}
	}

	void drawBundleLines(GameObject obj,List<GameObject> T){
		// Any lines from a previous call are removed before new ones are drawn.
		for (int x = 0; x < ListLines.Count; x++) {
			VectorLine.Destroy (ListLines);
		}
		ListLines.Clear ();
		for(int i = 0; i < T.Count; i++){
			// Each line runs from 0.3 right of the label's centre to 0.2 left of the ball's
			// centre, in blue and 0.05 wide.
			linePoints[0] = new Vector2(obj.transform.position.x + 0.3f, obj.transform.position.y);
			linePoints[1] = new Vector2(T[i].transform.position.x - 0.2f,T[i].transform.position.y);
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.05f);
			line.SetColor(new Color(0,0,1));
			line.Draw();
			ListLines.Add (line);
		}
		// The draw flag makes this run once: the first time a VectorCanvas exists, it is switched
		// to world space with sorting order 2.
		if (GameObject.Find ("VectorCanvas") && !draw) {
			draw = true;
			GameObject obj1 = GameObject.Find ("VectorCanvas");
			obj1.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			obj1.GetComponent<Canvas>().sortingOrder = 2;
		}
	}

}
