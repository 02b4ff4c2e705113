/*
 * Runs a weight-unit matching exercise: each round shows item pictures on the left and three unit
 * labels on the right, and the player drags a line from each picture to a label. InitGameVariables
 * generates all five rounds up front into rightDataList and rightPosList. BuildSectionUI then
 * builds the round indexed by m_currentTest under one parent object. A press on a left button
 * (MouseEnter) creates a line, Update stretches it and snaps it to the nearest free right button
 * while the button is held, and release (MouseDown) either keeps the pair in matchNum or discards
 * the line. Once every left button is paired, StartAnimation reveals the correct labels, checks
 * each pair in order and calls Finish, which records progress or failure.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using System;
using Vectrosity;

public class WeightUnitOfKnowledgeManager : SectionManager {

	/// <summary>
	/// parentGo owns every object built for a round, so NewTest can remove them all with one
	/// Destroy; _moveGo is the line being dragged and curSelectGo is the right button it is snapped
	/// to.
	/// </summary>
	GameObject parentGo, leftSelectGo, rightSelectGo, lineGo, _moveGo, curSelectGo;
	/// <summary>
	/// _isRightConnect is true only while the dragged line is snapped to a right button; _isDown
	/// lets Update stretch the line between press and release.
	/// </summary>
	bool _isRightConnect, _isDown;
	/// <summary>
	/// clickNum counts confirmed pairs in the round; typeNum is how many left items the round
	/// shows, the current level plus one, and it must not exceed the three entries built per round.
	/// </summary>
	int clickNum,typeNum;
	/// <summary>
	/// Each entry is (left button index, right button index) for one confirmed pair, in the order
	/// the pairs were made, which is also the order of line objects under lineGo.
	/// </summary>
	List<Vector2> matchNum;
	List<GameObject> selectGoList;
	/// <summary>
	/// One array of three entry dictionaries per round; entry i feeds both left button i and right
	/// button i, so a pair is correct when both indexes are equal.
	/// </summary>
	List<Dictionary<string, string>[]> rightDataList;
	/// <summary>
	/// Shuffled right-button positions per round, a permutation of y = 3, 0 and -3 at x = 3.
	/// </summary>
	List<Vector3[]> rightPosList;
	/// <summary>
	/// VectorLine objects and the two-point buffer reused by drawBundleLines.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine>();
	Vector2[] linePoints = {Vector2.zero,Vector2.zero};

	//Numbers of tests
	int m_currentTest = 0;
	/// <summary>
	/// Rounds needed to fill the status bar, and also the number of rounds InitGameVariables
	/// generates.
	/// </summary>
	int m_maxTest = 5;
	bool m_currentTestIsCorrect;
	//Whether we're doing any on-going animations
	bool m_duringAnimation = false;
	
	int m_currentLevel;
	/// <summary>
	/// Button last pressed; the tablet path forwards exit events only while it is set.
	/// </summary>
	GameObject m_obj;
	GameObject Section_Prefab;
	//ios button variables
	GameObject m_iOSConfirmButton;
	GameObject m_confirmedResult;

	VectorLine line;
	/// <summary>
	/// Guards the one-time canvas setup in drawBundleLines until DestroyLines clears it.
	/// </summary>
	bool draw;
	void Start () {
		//Build UI
		BuildCommonUI();
		// The prefab must be loaded before the font setup and round generation below, since both
		// read from Section_Prefab.
		LoadAssetBundle();
		//Init Text
		InitAllfont();
		//Init Variables
		InitGameVariables();

		//Begin tests
		m_currentTest = 0;
		//Build new UI
		BuildSectionUI();
	}

	void Update(){
		// Runs only between a press on a left button and its release; all positions are in world
		// units.
		if (!p_blocked && _isDown && Input.GetMouseButton (0)) {
			Vector2 mp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			float mp_x = mp.x;
			float mp_y = mp.y;
			//点击最左边的第一个单位
			if (mp_x > leftSelectGo.transform.Find("0").position.x) {
				// The pointer must also stay left of the right column's outer edge and between y
				// -5 and 5.
				if (mp_x < rightSelectGo.transform.Find("0").position.x + rightSelectGo.transform.Find("0").GetComponent<Renderer>().bounds.size.x / 2
				    && mp_y > -5f && mp_y < 5f) {
					//点击区域内
					_moveGo.transform.localScale = new Vector3(Vector3.Distance(new Vector3(mp_x, mp_y, 0), _moveGo.transform.position) / Section_Prefab.transform.Find("Line").GetComponent<Renderer>().bounds.size.x, 1, 1);
					// Slope to the pointer; Atan turns it into the z rotation in degrees.
					float k = (mp_y - _moveGo.transform.position.y) / (mp_x - _moveGo.transform.position.x);
					_moveGo.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan(k) * 180 / 3.1415926f);
					// Within half a button width of the right column, the line snaps to the
					// nearest right button still unpaired.
					if (mp_x >= rightSelectGo.transform.Find("0").position.x - rightSelectGo.transform.Find("0").GetComponent<Renderer>().bounds.size.x / 2) {
						//点击范围（- 半个右方控件的大小）
						GameObject minGo = null;
						// Any right button is well within this distance of a pointer inside the
						// snap zone.
						float min = 100;
						foreach (GameObject go in selectGoList) {
							if (Vector3.Distance(go.transform.position, new Vector3(mp_x, mp_y, 0)) < min) {
								minGo = go;
								min = Vector3.Distance(go.transform.position, new Vector3(mp_x, mp_y, 0));
							}
						}
						// Length and angle are recomputed toward the chosen button's centre
						// instead of the pointer.
						_moveGo.transform.localScale = new Vector3(Vector3.Distance(_moveGo.transform.position, minGo.transform.position) / Section_Prefab.transform.Find("Line").GetComponent<Renderer>().bounds.size.x, 1, 1);
						k = (minGo.transform.position.y - _moveGo.transform.position.y) / (minGo.transform.position.x - _moveGo.transform.position.x);
						_moveGo.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan(k) * 180 / 3.1415926f);
						// Marks the snap so that release keeps this pair.
						_isRightConnect = true;
						curSelectGo = minGo;
					} else {
						// Leaving the snap zone unsnaps, so a release here deletes the line.
						_isRightConnect = false;
					}
				} 
			}
		}
	}
	
	protected override void LoadAssetBundle() {
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
	}
	
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		rightDataList = new List<Dictionary<string, string>[]>();
		rightPosList = new List<Vector3[]>();
		// One left item on level 0, two on level 1, and so on.
		typeNum = m_currentLevel + 1;
		// All rounds are generated once, so a redo rebuilds the same round.
		for (int i = 0; i < m_maxTest; i++) {
			// Each round uses each of the three units once, in random order, by drawing from this
			// list and removing the pick.
			List<String> dataList = new List<string> { "t", "kg", "g"};
			Dictionary<string, string>[] tDataList = new Dictionary<string, string>[3];
			List<Vector3> tPosList = new List<Vector3>();
			for (int j = 0; j < 3; j++) {
				string tStr = dataList[UnityEngine.Random.Range (0, dataList.Count)];
				dataList.Remove (tStr);
				int rangeNum = 0;
				// Counts the range groups under the unit's node in the prefab.
				foreach (Transform range in Section_Prefab.transform.Find(tStr)) {
					rangeNum++;
				}
				// Range group names hold two bounds separated by an underscore; the value is drawn
				// inclusive of both, e.g. a name of the form 10_20 gives 10 to 20.
				string tRange = Section_Prefab.transform.Find(tStr).GetChild(UnityEngine.Random.Range (0, rangeNum)).name;
				int tRange_1 = UnityEngine.Random.Range (int.Parse(tRange.Split ('_')[0]), int.Parse(tRange.Split ('_')[1]) + 1);
				// Picks one picture among the group's children; BuildSectionUI later finds it by
				// this index used as its name.
				int tNum = UnityEngine.Random.Range (0, Section_Prefab.transform.Find(tStr + "/" + tRange).childCount);
				Dictionary<string, string> tDict = new Dictionary<string, string>();
				tDict.Add ("unit", tStr);
				tDict.Add ("range", tRange);
				tDict.Add ("range_num", tRange_1 + "");
				tDict.Add ("sprite_name", tNum + "");
				// cur_unit picks the label style; "null" means the label shows range_num followed
				// by the unit code.
				if (tStr == "kg") {
					if (tRange_1 < 50) {
						// Below 50 kg: 4 in 12 plain, 4 in 12 and 2 in 12 for the two kilogram
						// words, and 2 in 12 in jin, where the number is doubled since a jin is
						// half a kilogram.
						int tInt = UnityEngine.Random.Range (0, 12);
						if (tInt < 4) {
							tDict.Add("cur_unit", "null");
						} else if (tInt >= 4 && tInt < 8) {
							tDict.Add("cur_unit", "千克");
							tDict.Add("cur_num", tRange_1+ "");
						} else if (tInt >= 8 && tInt < 10) {
							tDict.Add("cur_unit", "公斤");
							tDict.Add("cur_num", tRange_1+ "");
						} else {
							tDict.Add("cur_unit", "斤");
							tDict.Add("cur_num", tRange_1 * 2 + "");
						}
					} else {
						// From 50 kg up, half plain and half with the kilogram word.
						int tInt = UnityEngine.Random.Range (0, 10);
						if (tInt < 5) {
							tDict.Add("cur_unit", "null");
						} else {
							tDict.Add("cur_unit", "千克");
							tDict.Add("cur_num", tRange_1+ "");
						}
					}
				} else if (tStr == "g") {
					if (tRange_1 > 100) {
						// Above 100 g: 5 in 12 plain, 5 in 12 in grams, 2 in 12 in liang, dividing
						// by 50 since a liang is 50 g; the float division can give a decimal, such
						// as 2.4 for 120.
						int tInt = UnityEngine.Random.Range (0, 12);
						if (tInt < 5) {
							tDict.Add("cur_unit", "null");
						} else if (tInt >= 5 && tInt < 10) {
							tDict.Add("cur_unit", "克");
							tDict.Add("cur_num", tRange_1+ "");
						} else {
							tDict.Add("cur_unit", "两");
							tDict.Add("cur_num", tRange_1/50f + "");
						}
					} else {
						// Up to 100 g, half plain and half in grams.
						int tInt = UnityEngine.Random.Range (0, 10);
						if (tInt < 5) {
							tDict.Add("cur_unit", "null");
						} else {
							tDict.Add("cur_unit", "克");
							tDict.Add("cur_num", tRange_1+ "");
						}
					}
				} else if (tStr == "t") {
					// Tonnes: half plain, half with the tonne word.
					int tInt = UnityEngine.Random.Range (0, 10);
					if (tInt < 5) {
						tDict.Add("cur_unit", "null");
					} else {
						tDict.Add("cur_unit", "吨");
						tDict.Add("cur_num", tRange_1+ "");
					}
				}
				tDataList[j] = tDict;
				tPosList.Add (new Vector3(3, 3 - j * 3));
			}
			rightDataList.Add (tDataList);
			Vector3[] astrArray1 = new Vector3[3];
			// Shuffles the three slots so a label's row does not follow its item's row.
			for (int _with_i = 0; _with_i < 3; _with_i++) {
				int tInt = UnityEngine.Random.Range(0, tPosList.Count);
				astrArray1 [_with_i] = tPosList[tInt];
				tPosList.Remove (tPosList[tInt]);
			}
			rightPosList.Add (astrArray1);

		}

	}

	
	void InitAllfont(){
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;
		// Setting the font on the prefab's button text before any instantiation makes every button
		// copy inherit it; the material must match the font for the glyphs to render.
		Section_Prefab.transform.Find("Button/Num").GetComponent<TextMesh>().font = chineseFont;
		Section_Prefab.transform.Find("Button/Num").GetComponent<MeshRenderer>().material = chineseFont.material;
	}

/*
	 * IOS buttons
	 */
	void InitiOSConfirmButton (Vector3 pos, Vector3 scale)
	{
	}
/*
	 * Build user interface
	 */
	protected override void BuildSectionUI(){
		//window 1
		p_player.transform.position = new Vector3(-9, -3.8f, 0);
		m_duringAnimation = false;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section1_Bg");
		parentGo = new GameObject("Parent");
		// Per-round state is reset here; the previous round's objects were removed when NewTest
		// destroyed parentGo.
		clickNum = 0;
		Dictionary<string, string>[] curDataList = rightDataList [m_currentTest];
		Vector3[] curPosList = rightPosList [m_currentTest];
		selectGoList = new List<GameObject>();
		matchNum = new List<Vector2>();
		leftSelectGo = new GameObject("LeftSelect");
		leftSelectGo.transform.parent = parentGo.transform;
		// Left column: one button per item, showing the picture, with the button background tinted
		// from the picture's color child, which is then removed.
		for (int i = 0; i < typeNum; i++) {
			GameObject go = Instantiate(Section_Prefab.transform.Find("Button").gameObject);
			go.transform.parent = leftSelectGo.transform;
			go.name = "" + i;
			Dictionary<string, string> tDict = curDataList [i];
			// The picture path is unit/range/sprite index as chosen in InitGameVariables; its name
			// is set to the index so StartAnimation can find it under the button.
			GameObject dataGo = Instantiate (Section_Prefab.transform.Find(tDict["unit"] + "/" + tDict["range"] + "/" + tDict["sprite_name"]).gameObject);
			dataGo.name = "" + i;
			dataGo.transform.localScale = new Vector3 (0.8f, 0.8f, 0);
			dataGo.transform.parent = go.transform;
			dataGo.transform.position = go.transform.position;
			go.transform.Find("Bg").GetComponent<SpriteRenderer>().color = dataGo.transform.Find("color").GetComponent<SpriteRenderer>().color;
			Destroy (dataGo.transform.Find("color").gameObject );
			if (tDict["cur_unit"] == "null") {
				go.transform.Find("Num").GetComponent<TextMesh>().text = tDict["range_num"] + tDict["unit"];
			} else {
				go.transform.Find("Num").GetComponent<TextMesh>().text = tDict["cur_num"] + tDict["cur_unit"];
			}
			float gridHeight = 3;
			// Centres the column on y 0 with 3 units per row; e.g. typeNum 2 gives y 1.5 and -1.5,
			// and typeNum 3 gives 3, 0 and -3.
			go.transform.position = new Vector3(-3, 0 + (typeNum / 2f - 0.5f) * gridHeight - i * gridHeight);
		}
		rightSelectGo = new GameObject("RightSelect");
		rightSelectGo.transform.parent = parentGo.transform;
		// The right column always shows all three labels of the round, including ones with no left
		// item, at the shuffled slots; colliders are off so only the left buttons take presses.
		for (int i = 0; i < 3; i++) {
			GameObject go = Instantiate(Section_Prefab.transform.Find("Button").gameObject);
			go.transform.localScale = new Vector3(0.8f, 0.8f, 0);
			go.GetComponent<CircleCollider2D>().enabled = false;
			go.transform.parent = rightSelectGo.transform;
			go.name = "" + i;
			go.transform.position = curPosList[i];
			go.transform.Find("Num").gameObject.SetActive(true);
			Dictionary<string, string> tDict = curDataList [i];
			if (tDict["cur_unit"] == "null") {
				go.transform.Find("Num").GetComponent<TextMesh>().text = tDict["range_num"] + tDict["unit"];
			} else {
				go.transform.Find("Num").GetComponent<TextMesh>().text = tDict["cur_num"] + tDict["cur_unit"];
			}
			// selectGoList holds the right buttons still free to be snapped to.
			selectGoList.Add(go);
		}
		// Confirmed lines are moved under lineGo, so their child order follows matchNum.
		lineGo = new GameObject("Line");
		lineGo.transform.parent = parentGo.transform;
	}

	//mouse actions
	void iOSMouseActions (GameObject sender, string eventString) {
		if (eventString == "down") {
			MouseEnter(sender);
		}
		if (eventString == "up"){
			MouseDown(sender);
		}
		if (eventString == "exit" && m_obj) {
			MouseExit(sender);
		}
	}
	protected override void MouseActions (GameObject sender, string eventString) {
		// Input is ignored while the check animation runs.
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		} 
		if (sender == p_redo && eventString == "down") 
		{
			RedoCurrentTest();
		}

		// Status bar buttons are handled by the base class only.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		// Both paths map a press to MouseEnter and a release to MouseDown; the tablet path
		// forwards exit only while a button is held.
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions (sender, eventString);
		} else {
			if (eventString == "down") {
				MouseEnter(sender);
			}
			if (eventString == "up"){
				MouseDown(sender);
			}
			if (eventString == "exit") {
				MouseExit(sender);
			}
		}

	}
	
	/// <summary>
	/// Called on release: ends the drag and either commits the snapped pair or removes the
	/// unfinished line.
	/// </summary>
	void MouseDown(GameObject sender){
		_isDown = false;
		sender.transform.localScale = Vector3.one;
		if (_isRightConnect) {
			// Button names are their indexes, so the pair is stored as numbers; e.g. left 1 joined
			// to right 2 is stored as (1, 2).
			matchNum.Add(new Vector2(float.Parse(sender.name), float.Parse(curSelectGo.name)));
			// Disabling the left collider stops the same item from being paired twice.
			sender.GetComponent<CircleCollider2D>().enabled = false;
			clickNum += 1;
			_moveGo.transform.parent = lineGo.transform;
			curSelectGo.transform.Find("Bg").GetComponent<SpriteRenderer>().color = new Vector4(255f/255f, 212f/255f, 194f/255f, 1);
			// The right button can no longer be a snap target.
			selectGoList.Remove(curSelectGo);

			// The check starts once every left item has a line.
			if (clickNum == typeNum) {
				StartCoroutine(StartAnimation());
			}
		} else {
			Destroy(_moveGo);
		}
	}
	void MouseExit(GameObject sender){
		m_obj = null;
	}
	/// <summary>
	/// Called on press: starts a new line object at the button with zero length, which Update then
	/// stretches.
	/// </summary>
	void MouseEnter(GameObject sender){
		m_obj = sender;
		sender.transform.localScale = new Vector3(1.2f, 1.2f, 0);
		_moveGo = new GameObject(sender.name);
		_moveGo.transform.parent = parentGo.transform;
		_moveGo.transform.position = sender.transform.position;
		GameObject line = Instantiate(Section_Prefab.transform.Find("Line").gameObject);
		line.name = "Line";
		line.transform.parent = _moveGo.transform;
		// Offset by half the sprite width so the line's left end sits at the pivot and scaling
		// grows it only to the right.
		line.transform.position = new Vector3(_moveGo.transform.position.x + line.GetComponent<Renderer>().bounds.size.x / 2, _moveGo.transform.position.y, 0);
		_moveGo.transform.localScale = new Vector3(0, 1, 1);
		_isRightConnect = false;
		_isDown = true;
	}

	/// <summary>
	/// Draws lines from just below go to the tops of array entries num1 up to num - 1, replacing
	/// the previous set; on levels above 1 when starting from 0, the lines end at x -7.6 instead of
	/// at each entry, and DestroyLines removes them after 0.7 s.
	/// </summary>
	void drawBundleLines (List<GameObject> array, GameObject go, int num,int num1){
		for (int i = 0; i < ListLines.Count; i++) {
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear ();

		for (int i = num1; i < num; ++i) {
			linePoints [0] = new Vector2 (go.transform.position.x, go.transform.position.y - 0.4f);
			
			if(m_currentLevel >1 && num1 == 0){
				linePoints[1] = new Vector2(-7.6f, array [i].transform.position.y + array [i].transform.Find("GameObject").GetComponent<SpriteRenderer> ().bounds.size.y / 2);
			}else{
				linePoints[1] = new Vector2(array [i].transform.position.x, array [i].transform.position.y + array [i].transform.Find("GameObject").GetComponent<SpriteRenderer> ().bounds.size.y / 2);
			}	line = new VectorLine("Line",linePoints, null, 0.05f);        
	
			//white selected
			line.SetColor(new Vector4(121/255f,165/255f,159f/255f,1f));
			
			line.Draw();
			ListLines.Add(line);
		}
		// The VectorCanvas is switched to world space and sorted above other UI once per drawing,
		// until DestroyLines clears draw.
		if (GameObject.Find ("VectorCanvas") && !draw) {
			draw = true;
			GameObject vectorCanvas = GameObject.Find("VectorCanvas");
			vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			vectorCanvas.GetComponent<Canvas>().sortingOrder = 2;
		}
		StartCoroutine (DestroyLines ());
	}

	IEnumerator DestroyLines(){
		m_duringAnimation = true;
		yield return new WaitForSeconds (0.7f);
		draw = false;
		VectorLine.Destroy (ListLines);
	}
	
	/// <summary>
	/// Checks the round: each left card first flips to show the correct label, then each pair is
	/// compared in creation order, and the first mismatch ends the round as a failure.
	/// </summary>
	IEnumerator StartAnimation () {
		m_duringAnimation = true;
		foreach (Transform child in leftSelectGo.transform) {
			child.GetComponent<CircleCollider2D>().enabled = false;
			// Rotating to 90 on y turns the card edge-on, so the content swap at that moment is
			// hidden.
			iTween.RotateTo(child.gameObject, iTween.Hash("y",90,"easeType","Linear","time",0.5f));
			yield return new WaitForSeconds(0.5f);
			// The picture child shares the button's name, so this hides it; the new text comes
			// from the right button with the same index, which is the correct label.
			child.Find(child.name).gameObject.SetActive(false);
			child.Find("Bg").GetComponent<SpriteRenderer>().enabled = false;
			child.Find("Num").gameObject.SetActive(true);
			child.Find("Num").GetComponent<TextMesh>().text = rightSelectGo.transform.Find(child.name + "/Num").GetComponent<TextMesh>().text;
			iTween.RotateTo(child.gameObject, iTween.Hash("y",0,"easeType","Linear","time",0.5f));
			yield return new WaitForSeconds(0.5f);
		}
		// lineGo child i and matchNum[i] describe the same pair because MouseDown appends both
		// together.
		for (int i = 0; i < typeNum; i++) {
			GameObject circleGo = Instantiate(Section_Prefab.transform.Find("Circle").gameObject);
			circleGo.transform.localScale = new Vector3(0.3f, 0.3f, 0);
			circleGo.transform.parent = parentGo.transform;
			GameObject gg = lineGo.transform.GetChild(i).gameObject;
			Vector3 o_scale = gg.transform.localScale;
			Vector3 o_rotate = gg.transform.eulerAngles;
			// Temporarily shortens the line to place the circle at its p marker, then, with
			// rotation near zero so the bounds measure length, lengthens it by the circle's width
			// to get arr_p1, and finally restores scale and rotation.
			gg.transform.localScale = new Vector3(gg.transform.localScale.x / 3.95f, 1, 0);
			circleGo.transform.position = gg.transform.Find("Line/p").position;
			gg.transform.eulerAngles = Vector3.one;
			gg.transform.localScale = new Vector3((gg.transform.Find("Line").GetComponent <SpriteRenderer>().bounds.size.x + circleGo.GetComponent<SpriteRenderer>().bounds.size.x) / Section_Prefab.transform.Find("Line").GetComponent<SpriteRenderer>().bounds.size.x, 1, 0);
			gg.transform.eulerAngles = o_rotate;
			Vector3 arr_p1 = gg.transform.Find("Line/p").position;
			gg.transform.localScale = o_scale;
			yield return new WaitForSeconds(0.2f);

			GameObject l_Go = leftSelectGo.transform.Find(matchNum[i].x + "/Num").gameObject;
			GameObject r_Go = rightSelectGo.transform.Find(matchNum[i].y + "/Num").gameObject;
			Vector3 l_scale = Vector3.zero;
			Vector3 r_scale = Vector3.zero;
			l_Go.transform.localScale = l_scale;
			r_Go.transform.localScale = r_scale;
			// Grows each label from zero in 0.01 steps within this frame until it is 0.2 narrower
			// than the circle, recording the fitting scale; both are reset to one so the tweens
			// start from full size.
			while (l_Go.GetComponent<Renderer>().bounds.size.x < circleGo.GetComponent<Renderer>().bounds.size.x - 0.2f) {
				l_Go.transform.localScale = new Vector3(l_Go.transform.localScale.x + 0.01f, l_Go.transform.localScale.y + 0.01f, 0);
				l_scale = l_Go.transform.localScale;
			}
			while (r_Go.GetComponent<Renderer>().bounds.size.x < circleGo.GetComponent<Renderer>().bounds.size.x - 0.2f) {
				r_Go.transform.localScale = new Vector3(r_Go.transform.localScale.x + 0.01f, r_Go.transform.localScale.y + 0.01f, 0);
				r_scale = r_Go.transform.localScale;
			}
			l_Go.transform.localScale = Vector3.one;
			r_Go.transform.localScale = Vector3.one;
			// The correct label shrinks into the circle while the chosen label travels to arr_p1
			// over 1.5 s.
			iTween.MoveTo(l_Go, iTween.Hash("position", circleGo.transform.position,"easeType","Linear","time",0.5f));
			iTween.ScaleTo(l_Go, iTween.Hash("x", l_scale.x,"y", l_scale.y,"easeType","Linear","time",0.5f));
			iTween.MoveTo(r_Go, iTween.Hash("x", arr_p1.x, "y", arr_p1.y, "easeType","Linear","time",1.5f));
			iTween.ScaleTo(r_Go, iTween.Hash("x", r_scale.x,"y", r_scale.y,"easeType","Linear","time",0.5f));
			yield return new WaitForSeconds(1.5f);

			// Differing indexes mean the chosen label does not belong to this item.
			if (matchNum[i].x != matchNum[i].y) {
				//闪红
				for (int j = 0; j < 5; j++) {
					Vector4 g_color;
					if (j % 2 == 0) {
						g_color = Color.red;
					} else {
						g_color = new Vector4(110/255f, 32/255f, 0, 1);
					}
					r_Go.GetComponent<TextMesh>().color = g_color;
					yield return new WaitForSeconds(0.2f);
				}
				// The wrong label drops to y -5.05, and the beacon is placed at its left edge
				// before failing.
				iTween.MoveTo(r_Go, iTween.Hash("y", -5.05f,"easeType","Linear","time",0.8f));
				iTween.ScaleTo(r_Go, iTween.Hash("x", 1,"y", 1,"easeType","Linear","time",0.8f));
				yield return new WaitForSeconds(0.8f);

				m_currentTestIsCorrect = false;
				
				p_beaconMiddle.transform.position = new Vector3(r_Go.transform.position.x - r_Go.GetComponent<Renderer>().bounds.size.x / 2, 0f, 0f);
				Finish();
				// The remaining pairs are not checked.
				yield break;
			}
			// A correct label merges into the circle and is then hidden.
			iTween.MoveTo(r_Go, iTween.Hash("position", circleGo.transform.position,"easeType","Linear","time",0.5f));
			yield return new WaitForSeconds(0.5f);
			r_Go.SetActive(false);

		}
		m_currentTestIsCorrect = true;
		yield return new WaitForSeconds (0.2f);
		Finish ();
	}
	
	void Finish () {
		
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// Progress fraction; e.g. after the second passed round, 2 / 5 = 0.4.
			float whereOnStatusBar = (float) m_currentTest / (float) m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(whereOnStatusBar);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
		
	}

	/// <summary>
	/// Waits one second, then hands over to OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure () {
		yield return new WaitForSeconds (1f);
		
		OnTestFinished ();
	}

	void UpdatePlayerOnFailure () {

		base.UpdatePlayerOnFailure ();
	}
	/*
	 * Create a new test
	 */
	protected override void NewTest () {
		//Clear elements
		Destroy(parentGo);
		
		//Build
		BuildSectionUI ();
	}
	/*
	 * REDO CURRENT TEST
	 */
	void RedoCurrentTest () {
		// Ignored during the check animation; the current round is rebuilt from the stored data,
		// so its items and labels stay the same.
		if (m_duringAnimation) {
			return;
		}
		if (m_confirmedResult) {
			MouseExit(m_confirmedResult);
		}

		ChangeiOSConfirmButton (false);
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	void InitBarrier () {
		
	}
	/// <summary>
	/// Chinese numerals one to nine with their values.
	/// </summary>
	private enum chineseText{一 = 1,二 = 2,三 = 3,四 = 4,五 = 5,六 = 6,七 = 7,八 = 8,九 = 9,}
}
