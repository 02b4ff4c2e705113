/*
 * Runs a rotation puzzle with two variants chosen by the current game level. InitGameVariables
 * draws all per-test data up front: a distinct shape index from 0–8, a rotation amount that is a
 * multiple of 45 from 90 to 855, and a marked point on the shape; for level 0 it also draws four
 * answer choices. BuildSectionUI builds the scene for m_currentTest, the click coroutines step the
 * player through its stages, and StartAnimation spins rotateGo, moves the small left-hand copy
 * onto the big shape, judges the answer and calls Finish. m_duringAnimation blocks input while
 * tweens run, and NewTest rebuilds the scene from the same arrays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RotationOfTheFiguresIIManager : SectionManager {

	/// <summary>
	/// Turns a point's child index (0–3) into the label shown on its point button, which also
	/// becomes the button's name; casting a higher index gives its number as the text.
	/// </summary>
	enum chineseText {
		a,
		b,
		c,
		d
	}

	//物体父物体
	GameObject parentGo;
	//旋转的目标
	GameObject rotateGo;
	GameObject leftGo;
	GameObject rightGo;
	//lv1红点
	GameObject pointGo;
	/// <summary>
	/// Counts MouseDown calls since the last BuildSectionUI; while it is 0, hover toggles the
	/// "Enter" child, and after that hover recolors the "Num" text.
	/// </summary>
	int clickNum;
	bool isDown;
	bool isAdd;
	/// <summary>
	/// Holds the name of the first clicked object; StartAnimation negates the angle when it is
	/// "Clockwise", and in level 0 it also decides which direction counts as correct.
	/// </summary>
	string buttonName;
	/// <summary>
	/// 第一页测试：左侧旋转度数
	/// 第二页测试：右侧旋转度数
	/// </summary>
	int[] numArr;
	//形状数组
	int[] shapeArr;
	//旋转度数选择数列
	List<int[]> selectNumList;
	//lv2选中色块数列
	int[] pointNumArr;

	//两关的测试数
	int m_maxTest = 6;

	/// <summary>
	/// Index into every per-test array; only Finish advances it, and only on success, so a failed
	/// or redone test is rebuilt with the same shape and angle.
	/// </summary>
	int m_currentTest;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions and RedoCurrentTest return at once, so clicks cannot start a second
	/// coroutine during a tween.
	/// </summary>
	bool m_duringAnimation;

	int m_currentLevel;

	/// <summary>
	/// On tablets this is the object last pressed; an "up" counts as a click only when it matches,
	/// so pressing one button and releasing over another does nothing.
	/// </summary>
	GameObject m_obj;

	GameObject Section_Prefab;
	GameObject m_iOSConfirmButton;
	GameObject m_confirmedResult;

	void Start () {
		BuildCommonUI();
		LoadAssetBundle();

		InitAllfont();
		InitGameVariables();

		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update() {
		if (!p_blocked)
		changePoint();
	}
	/// <summary>
	/// 点的闪烁
	/// </summary>
	void  changePoint() {
		// Steps alpha by 0.02 each frame and flips direction at 0.2 and 1, so the red point pulses
		// between those levels; the speed follows the frame rate.
		if(pointGo && pointGo.activeSelf) {
			if(isAdd) {
				pointGo.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,pointGo.GetComponent<SpriteRenderer>().color.a + 0.02f);
			}
			else {
				pointGo.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,pointGo.GetComponent<SpriteRenderer>().color.a - 0.02f);
			}
			if(pointGo.GetComponent<SpriteRenderer>().color.a <= 0.2f) {
				isAdd = true;
			}
			if(pointGo.GetComponent<SpriteRenderer>().color.a >= 1f) {
				isAdd = false;
			}
		}
	}

	protected override void LoadAssetBundle() {
		// Must run before InitGameVariables, which counts the point children of shapes inside this
		// prefab.
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
	}

	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		numArr = new int[m_maxTest];
		shapeArr = new int[m_maxTest];
		selectNumList = new List<int[]>();
		pointNumArr = new int[m_maxTest];
		List<int> squenceList = new List<int>();
		// Shapes are drawn without replacement from 0–8, so the tests all use different shapes;
		// m_maxTest above 9 would index into an empty list.
		for (int i = 0; i < 9; i++) {
			squenceList.Add(i);
		}
		for ( int i = 0 ; i < m_maxTest ; i++ ) {
			int t_random = Random.Range(0,squenceList.Count);
			shapeArr[i] = squenceList[t_random];
			squenceList.Remove(squenceList[t_random]);
			int random = Random.Range(0,2);
			if(random == 0) {
				// The integer Random.Range excludes its upper bound, so this gives 2–19 × 45, that
				// is 90 to 855 degrees.
				numArr[i] = Random.Range(2,20) * 45;
			}
			else {
				numArr[i] = Random.Range(2,20) * 45;
			}
			if(m_currentLevel == 0) {
				int[] t_arr = new int[4];
				List<int> t_List = new List<int>();
				t_List.Add(numArr[i]);
				//添加一个相反的
				if(numArr[i] <= 450) {
					// Computes the same end position turned the other way, e.g. 90→270, 180→540,
					// 360→720, 405→675; the else branch gives 495→225, 720→360, 810→630.
					// StartAnimation repeats this formula, so both must change together.
					t_List.Add(360 - numArr[i] % 360 + (numArr[i] == 180 ? 1 : numArr[i]/360) * 360);
				}
				else {
					t_List.Add(360 - (numArr[i] == 720 ? 360 : numArr[i]%360) + (numArr[i]/360 - 1) * 360);
				}
				//添加两个干扰项
				t_List.Add(t_List[0] + 45);
				t_List.Add(t_List[1] + 45);
				for (int j = 0; j < 4; j++) {
					int t_Random = Random.Range(0,t_List.Count);
					t_arr[j] = t_List[t_Random];
					t_List.Remove(t_List[t_Random]);
				}
				selectNumList.Add(t_arr);
			}
			if(m_currentLevel > 0) {
				// For level above 0, whole turns are drawn again so the target pose always differs
				// from the start pose.
				while(numArr[i]%360 == 0) {
					numArr[i] = Random.Range(2,20) * 45;
				}
			}
			int t_num = 0;
			// Counts the shape's point children in the prefab so that pointNumArr picks one of
			// them as this test's pivot.
			foreach(Transform a in Section_Prefab.transform.Find("Sprite/"+shapeArr[i])) {
				t_num ++;
			}
			pointNumArr[i] = Random.Range(0,t_num);
		}
	}

	void InitAllfont() {
		
	}

	void InitiOSConfirmButton(Vector3 pos,Vector3 scale) {
		
	}

	protected override void BuildSectionUI() {
		p_player.transform.position = new Vector3(-9f,-3.8f,0);
		p_player.SetActive(false);
		m_duringAnimation = true;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section1_Bg");
		// Everything built for a test hangs under parentGo, so NewTest can remove it with a single
		// Destroy.
		parentGo = new GameObject("Parent");
		isAdd = false;
		isDown = false;
		clickNum = 0;
		Debug.Log(numArr[m_currentTest]);

		rightGo = Instantiate(Section_Prefab.transform.Find("RightBg").gameObject);
		rightGo.transform.parent = parentGo.transform;
		rightGo.transform.position = new Vector3(2.64f,0.03f,0);

		GameObject t_showGo = Instantiate(Section_Prefab.transform.Find("Sprite/"+shapeArr[m_currentTest]).gameObject);
		t_showGo.transform.parent = rightGo.transform;

		t_showGo.transform.localPosition = Vector3.zero;
		t_showGo.name = "Rotate";
		// In level 0 the pivot is set up now: rotateGo sits on the marked point and owns the
		// shape, so the later spin turns the shape around that point.
		if(m_currentLevel == 0) {
			pointGo = Instantiate(Section_Prefab.transform.Find("Point").gameObject);
			pointGo.name = "Point";
			pointGo.transform.parent = rightGo.transform;
			pointGo.transform.position = t_showGo.transform.Find(pointNumArr[m_currentTest].ToString()).position;
			rotateGo = new GameObject("RotateTarget");
			rotateGo.transform.position = pointGo.transform.position;
			t_showGo.transform.parent = rotateGo.transform;
			rotateGo.transform.parent = rightGo.transform;
		}

		leftGo = Instantiate(Section_Prefab.transform.Find("Left").gameObject);
		leftGo.transform.parent = parentGo.transform;
		leftGo.transform.position = new Vector3(-12.5f,0,0);
		// Cloned after the level-0 pivot exists, so the small copy already has a "RotateTarget"
		// child, which the else branch below turns to the target pose.
		GameObject t_target = Instantiate(rightGo);
		t_target.name = "t_Bg";
		t_target.transform.parent = leftGo.transform.Find("Target");
		t_target.transform.position = leftGo.transform.Find("Target/Bg").position;
		t_target.transform.localScale = new Vector3(0.375f,0.375f,0);

		// Level above 0 sets the pivot in the small copy at the answer point. Even tests turn it
		// by 360 minus the angle mod 360, odd tests by the angle itself, e.g. angle 135 gives 225
		// on even tests and 135 on odd ones.
		if(m_currentLevel > 0) {
			GameObject t_rotateTarget = new GameObject("RotateTarget");
			t_rotateTarget.transform.parent = t_target.transform;
			t_rotateTarget.transform.position = t_target.transform.Find("Rotate/"+pointNumArr[m_currentTest]).position;
			t_target.transform.Find("Rotate").parent = t_rotateTarget.transform;
			t_rotateTarget.transform.Find("Rotate").localScale = Vector3.one;
			if(m_currentTest%2 == 0) {
				t_rotateTarget.transform.eulerAngles = new Vector3(0,0,360 - numArr[m_currentTest]%360);
			}
			else {
				t_rotateTarget.transform.eulerAngles = new Vector3(0,0,numArr[m_currentTest]);
			}

			GameObject t_pointParent = new GameObject("PointParent");
			t_pointParent.transform.parent = rightGo.transform;
			// Makes one labelled button per point. Buttons left of the shape's center, and point 0
			// of shape 5, are turned 180° with the label set upright again and its offset
			// mirrored.
			foreach(Transform a in t_showGo.transform) {
				GameObject go = Instantiate(Section_Prefab.transform.Find("PointButton").gameObject);
				go.transform.parent = t_pointParent.transform;
				go.transform.position = a.position;
				go.transform.Find("Button/Name").GetComponent<TextMesh>().text = ((chineseText)int.Parse(a.name)).ToString();
				go.name = go.transform.Find("Button/Name").GetComponent<TextMesh>().text;
				if(go.name == "a" || go.name == "c") {
					go.transform.Find("Button/Name").localPosition = new Vector3(0,0.04f,0);
				}
				if(go.transform.position.x <= t_showGo.transform.position.x||(shapeArr[m_currentTest] == 5 && (a.name == "0"))) {
					go.transform.eulerAngles = new Vector3(0,0,180);
					go.transform.Find("Button/Name").eulerAngles = new Vector3(0,0,0);
					if(go.name == "a" || go.name == "c") {
						go.transform.Find("Button/Name").localPosition = new Vector3(0,-0.04f,0);
					}
				}
			}
		}
		else {
			t_target.transform.Find("RotateTarget").eulerAngles = new Vector3(0,0,numArr[m_currentTest]);
		}
		GameObject tG = leftGo.transform.Find("Text/"+m_currentLevel).gameObject;
		tG.SetActive(true);
		tG.transform.Find("0/Border").gameObject.SetActive(true);
		// Level 0 shows the rotate button and writes the four choices with a "°" suffix, which
		// StartAnimation strips when it parses the chosen text.
		if(m_currentLevel == 0) {
			leftGo.transform.Find("RotateButton").gameObject.SetActive(true);
			int[] m_arr = selectNumList[m_currentTest];
			for(int i = 0; i < 4; i++) {
				leftGo.transform.Find("SelectButton/"+i+"/Num").GetComponent<TextMesh>().text = m_arr[i]+"°";
			}
		}
		else {
			// Even tests ask for a clockwise turn and odd tests for a counter-clockwise one, which
			// matches the pose the copy was given above.
			if(m_currentTest%2 == 0) {
				tG.transform.Find("Chinese").GetComponent<TextMesh>().text = "顺时针旋转" + numArr[m_currentTest]+"度,";
			}
			else {
				tG.transform.Find("Chinese").GetComponent<TextMesh>().text = "逆时针旋转" + numArr[m_currentTest]+"度,";
			}
		}
		float time = 1;
		iTween.MoveTo(leftGo,iTween.Hash("x",-8,"easeType",iTween.EaseType.easeOutBack,"time",time));
		// Input opens 0.1 s after the one-second slide-in ends.
		Invoke("OpenClick",time+0.1f);
	}

	void OpenClick() {
		m_duringAnimation = false;
	}

	/// <summary>
	/// Maps touch events to mouse handlers: "down" acts as hover, and "up" acts as a click only on
	/// the object that was pressed.
	/// </summary>
	void iOSMouseActions(GameObject sender,string eventString) {
		if(eventString == "down") {
			MouseEnter(sender);
		}

		if(eventString == "up") {
			if(m_obj == sender) {
				MouseDown(sender);
				m_obj = null;
			}
		}

		if(eventString == "exit") {
			if(m_obj == sender) {
				MouseExit(sender);
			}
		}
	}

	/// <summary>
	/// The animation check runs before the base handler, and the blocked check after it. The redo
	/// button is handled before status-bar children are filtered out.
	/// </summary>
	protected override void MouseActions(GameObject sender,string eventString) {
		if(m_duringAnimation)
		return;
		base.MouseActions(sender,eventString);

		if(p_blocked)
		return;

		if(sender == p_redo) {
			if(eventString == "down") {
				RedoCurrentTest();
			}
		}

		if(sender.transform.parent == p_statusBar.transform)
		return;

		if(ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender,eventString);
		}
		else {
			if(eventString == "enter") {
				MouseEnter(sender);
			}

			if(eventString == "down") {
				MouseDown(sender);
			}

			if(eventString == "exit") {
				MouseExit(sender);
			}
		}
	}

	/// <summary>
	/// Dispatches on the parent's name; any sender whose parent is neither button group is handled
	/// as a point button.
	/// </summary>
	void MouseDown(GameObject sender) {
		clickNum ++;
		if(sender.transform.parent.name == "RotateButton") {
			StartCoroutine(clickRotateButton(sender));
		}
		else if(sender.transform.parent.name == "SelectButton") {
			StartCoroutine(clickSelectButton(sender));
		}
		else {
			StartCoroutine(clickPointButton(sender));
		}
		
		if(clickNum == 1) {
			buttonName = sender.name;
		}
	}

	void MouseExit(GameObject sender) {
		isDown = false;
		m_obj = null;
		if(clickNum == 0) {
			sender.transform.Find("Enter").gameObject.SetActive(false);
		}
		else {
			sender.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(95f/255f,133f/255f,147f/255f,1);
		}
	}

	void MouseEnter(GameObject sender) {
		m_obj = sender;
		if(clickNum == 0) {
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}
		else {
			sender.transform.Find("Num").GetComponent<TextMesh>().color = new Vector4(48f/255f,218f/255f,68f/255f,1);
		}
	}

	/// <summary>
	/// The "Enter" child moves to parentGo so it stays visible when the button group is hidden.
	/// Then the select buttons slide in, and input reopens after about 3.4 s in total.
	/// </summary>
	IEnumerator clickRotateButton(GameObject sender) {
		m_duringAnimation = true;
		leftGo.transform.Find("Text/"+m_currentLevel+"/0/Border").gameObject.SetActive(false);
		sender.transform.Find("Text").gameObject.SetActive(false);
		sender.transform.Find("Pic").gameObject.SetActive(false);
		GameObject enterGo = sender.transform.Find("Enter").gameObject;
		enterGo.transform.parent = parentGo.transform;
		iTween.MoveTo(enterGo.transform.Find("Text").gameObject,iTween.Hash("position",leftGo.transform.Find("Text/"+m_currentLevel+"/0/Border").position,"easeType","Linear","time",0.3f));
		iTween.MoveTo(enterGo.transform.Find("Pic").gameObject,iTween.Hash("x",2.64f,"y",4,"easeType","Linear","time",0.8f));
		yield return new WaitForSeconds(1);

		iTween.MoveTo(sender.transform.parent.gameObject,iTween.Hash("x",-12.5f,"easeType",iTween.EaseType.easeOutBounce,"time",0.5f));
		yield return new WaitForSeconds(0.7f);
		sender.transform.parent.gameObject.SetActive(false);
		GameObject s_go = leftGo.transform.Find("SelectButton").gameObject;
		s_go.SetActive(true);
		leftGo.transform.Find("Text/"+m_currentLevel+"/1/Border").gameObject.SetActive(true);
		iTween.MoveFrom(leftGo.transform.Find("SelectButton").gameObject,iTween.Hash("x",-12.5f,"easeType",iTween.EaseType.easeOutBack,"time",1.5f));
		yield return new WaitForSeconds(1.7f);
		m_duringAnimation = false;
	}

	/// <summary>
	/// The chosen "Num" text moves out of its button group and is passed on, and StartAnimation
	/// reads the angle from its TextMesh.
	/// </summary>
	IEnumerator clickSelectButton(GameObject sender) {
		m_duringAnimation = true;
		leftGo.transform.Find("Text/"+m_currentLevel+"/1/Border").gameObject.SetActive(false);
		GameObject go = sender.transform.Find("Num").gameObject;
		go.transform.parent = parentGo.transform;
		iTween.MoveTo(go,iTween.Hash("position",leftGo.transform.Find("Text/"+m_currentLevel+"/1/Border").position,"easeType","Linear","time",0.3f));
		yield return new WaitForSeconds(0.3f);
		iTween.MoveTo(sender.transform.parent.gameObject,iTween.Hash("x",-12.5f,"easeType",iTween.EaseType.easeOutBounce,"time",0.5f));
		yield return new WaitForSeconds(0.7f);
		sender.transform.parent.gameObject.SetActive(false);

		p_player.SetActive(true);
		StartCoroutine(StartAnimation(go));
	}

	/// <summary>
	/// Hides every other point button and builds the level-1+ pivot at the chosen point,
	/// reparenting the big shape under it before the spin.
	/// </summary>
	IEnumerator clickPointButton(GameObject sender) {
		m_duringAnimation = true;
		yield return new WaitForSeconds(0.2f);
		sender.transform.Find("Enter").gameObject.SetActive(false);
		leftGo.transform.Find("Text/"+m_currentLevel+"/0/Border").gameObject.SetActive(false);
		GameObject gg = sender.transform.Find("Name").gameObject;
		gg.transform.parent = parentGo.transform;
		iTween.MoveTo(gg,iTween.Hash("position",leftGo.transform.Find("Text/"+m_currentLevel+"/0/Border").position,"easeType","Linear","time",0.6f));
		yield return new WaitForSeconds(0.8f);
		foreach(Transform t in rightGo.transform.Find("PointParent")) {
			if(t != sender.transform.parent) {
				t.gameObject.SetActive(false);
			}
			else {
				t.Find("Button").gameObject.SetActive(false);
				rotateGo = new GameObject("RotateTarget");
				rotateGo.transform.position = t.position;
				rotateGo.transform.parent = rightGo.transform;
				rightGo.transform.Find("Rotate").parent = rotateGo.transform;
			}
		}
		yield return new WaitForSeconds(0.2f);
		p_player.SetActive(true);
		StartCoroutine(StartAnimation(sender));
	}

	IEnumerator StartAnimation(GameObject sender) {
		m_duringAnimation = true;
		yield return new WaitForSeconds(0.2f);
		int rotateNum = 0;
		if(m_currentLevel == 0) {
			string[] t_arr = sender.GetComponent<TextMesh>().text.Split('°');
			rotateNum = int.Parse(t_arr[0]);
		}
		else {
			rotateNum = numArr[m_currentTest];
			if(m_currentTest%2 == 0) {
				buttonName = "Clockwise";
			}
		}
		// Time scales with the angle, e.g. 540° takes 1.5 s. The angle is negated for clockwise
		// because a positive z rotation in Unity turns counter-clockwise.
		float rotateTime = rotateNum/360f;
		if(buttonName == "Clockwise") {
			rotateNum = -rotateNum;
		}
		iTween.RotateAdd(rotateGo,iTween.Hash("z",rotateNum,"time",rotateTime,"easeType","Linear"));
		yield return new WaitForSeconds(rotateTime + 0.1f);
		// This local rightGo is the copy's pivot; it moves and scales onto the big shape so the
		// two poses can be compared.
		GameObject rightGo = leftGo.transform.Find("Target/t_Bg/RotateTarget").gameObject;
		rightGo.transform.parent = parentGo.transform;
		SpriteRenderer renderer = rightGo.transform.Find("Rotate").GetComponent<SpriteRenderer>();
		renderer.sortingOrder += 2;
		if(m_currentLevel > 0 ) {
			SpriteRenderer renderer1 = rightGo.transform.Find("Rotate").GetComponent<SpriteRenderer>();
			renderer1.sortingOrder += 2;
		}
		iTween.MoveTo(rightGo,iTween.Hash("position",rotateGo.transform.position,"time",0.8f,"easeType","Linear"));
		iTween.ScaleTo(rightGo,iTween.Hash("x",1,"y",1,"time",0.8f,"easeType","Linear"));
		yield return new WaitForSeconds(0.9f);

		// In level 0, angles that are not multiples of 180 need the exact amount in the matching
		// direction. For example, with 270 the answer is 270 "Anitclockwise" or 90 "Clockwise".
		// For multiples of 180, any chosen value that is itself a multiple of 180 passes.
		if(m_currentLevel == 0) {
			int n_num = numArr[m_currentTest];
			int s_num;
			//求相反数
			if(n_num <= 450) {
				s_num = 360 - n_num % 360 + (n_num == 180 ? 1 : n_num/360) * 360;
			}
			else {
				s_num = 360 - (n_num == 720 ? 360 : n_num%360) + (n_num/360 - 1) * 360;
			}

			if(n_num%180 != 0) {
				if((Mathf.Abs(rotateNum) == n_num && buttonName == "Anitclockwise")||(Mathf.Abs(rotateNum) == s_num && buttonName == "Clockwise")){
					m_currentTestIsCorrect = true;
				}
				else {
					m_currentTestIsCorrect = false;
				}
			}
			else {
				if(rotateNum%180 == 0) {
					m_currentTestIsCorrect = true;
				}
				else {
					m_currentTestIsCorrect = false;
				}
			}
		}
		else {
			// In level above 0, the answer is correct only when the chosen button's label matches
			// the test's pivot point.
			if(sender.transform.parent.name == ((chineseText)pointNumArr[m_currentTest]).ToString()) {
				m_currentTestIsCorrect = true;
			}
			else {
				m_currentTestIsCorrect = false;
			}
			Debug.Log(sender.transform.parent.name);
		}

		if(!m_currentTestIsCorrect ) {
			m_currentTestIsCorrect = false;
			// On a wrong answer the copy drops out of view, and the beacon is placed at its left
			// edge.
			iTween.MoveTo(rightGo.transform.Find("Rotate").gameObject,iTween.Hash("y",-4.75f,"easeType",iTween.EaseType.easeInSine,"time",0.5f));
			yield return new WaitForSeconds(0.7f);
			p_beaconMiddle.transform.position = new Vector3(rightGo.transform.Find("Rotate").position.x - rightGo.transform.Find("Rotate").GetComponent<Renderer>().bounds.size.x/2,0,0);
		}
		Finish();
		yield return new WaitForSeconds(0.2f);
	}

	void Finish() {
		if(m_currentTestIsCorrect) {
			m_currentTest++;
			
			// Progress fraction for the status bar, e.g. after the third success it is 3/6 = 0.5.
			float t_value = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(t_value);
		}
		else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}

	void UpdatePlayerOnFailure() {
        base.UpdatePlayerOnFailure();
    }

	protected override void NewTest() {
		// The indices are kept as they are, so the rebuild shows m_currentTest, which is the next
		// test after a success and the same one after a failure.
		Destroy(parentGo);
		BuildSectionUI();
	}

	void RedoCurrentTest() {
		// A redo is ignored during tweens; otherwise it clears hover state and the result, then
		// rebuilds the same test.
		if(m_duringAnimation) 
		return;
		if(m_confirmedResult) {
			MouseExit(m_confirmedResult);
		}
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest();
	}

	void InitBarrier() {
		
	}
}
