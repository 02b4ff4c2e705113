/*
 * Runs a long-division exercise in which the player builds the quotient one digit at a time by
 * picking a bar from a column of ten number buttons. Start loads the section prefab, generates
 * five divisor and dividend pairs for the current level, and builds the board. Each pick goes
 * through MouseActions, or the tablet confirm flow, to MouseDown, which bumps clickNum and runs
 * the StartAnimation coroutine. That coroutine reads the working digit from the Down text meshes,
 * animates the split into groups of the divisor, writes the product and remainder, and compares
 * the pick with the true quotient digit. A correct pick carries the remainder in ysNum and unlocks
 * the next column; a wrong pick or the last digit calls Finish, and NewTest rebuilds everything
 * under the Parent object.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Vectrosity;

public class MoneyDivisionManager : SectionManager {
	/// <summary>
	/// Number of tests per round; it sizes the divisor and dividend arrays and is the denominator
	/// of the progress fraction in Finish.
	/// </summary>
	private int m_maxTest = 5;

	#region Game Objects & Prefabs
	/// <summary>
	/// Root for one test's objects; NewTest destroys it, so objects parented here are cleaned up
	/// with it.
	/// </summary>
	private GameObject parentGo;
	private GameObject barBgGo;

	/// <summary>
	/// Instance of the WhiteBg prefab whose Middle, Down/n, Up/n, Up/Bg and Point children
	/// StartAnimation reads and writes by name.
	/// </summary>
	private GameObject whiteBgGo;

	private GameObject hundredsGo;
	private GameObject tensGo;
	private GameObject onesGo;

	private GameObject decimal_tensGo;
	private GameObject decimal_onesGo;

	/// <summary>
	/// Floating label shown beside the hovered button with that button's number.
	/// </summary>
	private GameObject numBorderGo;
	#endregion

	#region Test & Result State
	/// <summary>
	/// Steps taken in the current test, incremented before each animation; it picks the digit slot
	/// being divided, how far down that step's working is drawn, and the button column unlocked
	/// next (named clickNum+1).
	/// </summary>
	private int clickNum;
	/// <summary>
	/// Remainder left by the last correct step; the next partial dividend is ysNum*10 plus the next
	/// Down digit, e.g. remainder 2 and digit 7 give 27.
	/// </summary>
	private int ysNum;
	/// <summary>
	/// While true, Update redraws the connector lines every frame so they follow the tweening
	/// branches.
	/// </summary>
	private bool isDraw;

	/// <summary>
	/// Objects animated as a bundle: first the divisor's branch lines, then the unit markers of the
	/// partial dividend; a new list is made for each phase.
	/// </summary>
	private List<GameObject> leftLineList;


	private GameObject _go;

	private List<VectorLine> ListLines = new List<VectorLine>();
	private Vector2[] linePoints = new Vector2[] {Vector2.zero, Vector2.zero};


	/// <summary>
	/// Dividend for each test, indexed by m_currentTest; the divisor array below is indexed the
	/// same way.
	/// </summary>
	private int[] downNumArr;
	private int[] middleNumArr;

	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Blocks all mouse input while true; it is set by StartAnimation and DestroyLines and cleared
	/// only after a correct non-final step or when BuildSectionUI rebuilds the board.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;

	private bool m_isDown;
	#endregion

	#region Section Asset Bundle & Game Objects
	private GameObject Section_Prefab;

	private GameObject m_iOSConfirmButton;
	/// <summary>
	/// Button last hovered or pressed on a tablet; the confirm button replays MouseDown on it.
	/// </summary>
	private GameObject m_confirmedResult;
	#endregion

	#region VectorLine
	private VectorLine line;
	/// <summary>
	/// Set once VectorCanvas has been switched to world space; DestroyLines clears it, so the
	/// canvas setup runs again on the next draw.
	/// </summary>
	private bool draw;
	#endregion

	#region Unity
	/// <summary>
	/// Order matters: LoadAssetBundle must fill Section_Prefab and InitGameVariables must fill the
	/// number arrays before BuildSectionUI instantiates and labels the board for test 0.
	/// </summary>
	private void Start () {
		base.BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();

		m_currentTest = 0;
		BuildSectionUI();
	}

	/// <summary>
	/// Redraws lines from _go to each bundle member every frame during the branch-spreading phase,
	/// unless the base class reports input as blocked.
	/// </summary>
	private void Update() {
		if (!p_blocked && isDraw) {
			drawBundleLines(leftLineList, _go);
		}
	}
	#endregion

	#region Initializations
	/// <summary>
	/// Shifts each WhiteBg child up 2.3 units on the loaded prefab itself, so every instance
	/// BuildSectionUI makes from it carries the offset.
	/// </summary>
	protected override void LoadAssetBundle() {
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
		foreach (Transform child in Section_Prefab.transform.Find("WhiteBg")) {
			child.transform.localPosition += new Vector3(0,2.3f,0);
		}
	}

	/// <summary>
	/// Random.Range with ints excludes its upper bound. Levels 0 and 1 pick divisor 2..9 and a
	/// dividend that is an exact multiple of it; the multiplier starts at (10+m)/m so the dividend
	/// has two digits, e.g. m=3 gives multiplier 4..9 and dividend 12..27 on level 0. Level 1 keeps
	/// the multiplier below 100/m, e.g. m=4 gives 3..24 and dividend 12..96. Levels 2, 3 and 4 use
	/// a fixed divisor of 2 or 4 with dividend 1..9, so the quotient needs digits after the point.
	/// Any other level leaves both arrays at zero.
	/// </summary>
	protected override void InitGameVariables() {
		//Get Current Level
		m_currentLevel = GameController.Instance.currentLevel;
		//Random
		downNumArr = new int[m_maxTest];
		middleNumArr = new int[m_maxTest];

		for (int i = 0; i < m_maxTest; i++) {
			if (m_currentLevel ==  0) {
				middleNumArr[i] = UnityEngine.Random.Range(2,10);
				downNumArr[i] = UnityEngine.Random.Range((10+middleNumArr[i])/middleNumArr[i],10) * middleNumArr[i];
			} else if (m_currentLevel == 1) {
				middleNumArr[i] = UnityEngine.Random.Range(2,10);
				downNumArr[i] = UnityEngine.Random.Range((10+middleNumArr[i])/middleNumArr[i],100/middleNumArr[i]) * middleNumArr[i];
			} else if (m_currentLevel == 2) {
				middleNumArr[i] = 2;
				downNumArr[i] = UnityEngine.Random.Range(1,10);
			} else if (m_currentLevel == 3 || m_currentLevel == 4){
				middleNumArr[i] = 4;
				downNumArr[i] = UnityEngine.Random.Range(1,10);
			}
		}
	}

	private void InitAllfont() {
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;
	}

	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {
	}
	#endregion

	#region Building
	/// <summary>
	/// Rebuilds the board for m_currentTest and resets the per-test step state (clickNum, ysNum,
	/// m_duringAnimation), so NewTest can call it after destroying the old objects.
	/// </summary>
	protected override void BuildSectionUI() {
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
		p_player.transform.position = new Vector3(-9,-3.7f,0);

		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section1_Bg");

		m_duringAnimation = false;
		clickNum = 0;
		ysNum = 0;


		parentGo = new GameObject("Parent");


		//Build White Background
		whiteBgGo = Instantiate(Section_Prefab.transform.Find("WhiteBg").gameObject);
		whiteBgGo.transform.parent = parentGo.transform;

		// StartAnimation later parses the divisor back from this TextMesh rather than from the
		// array.
		whiteBgGo.transform.Find("Middle").GetComponent<TextMesh>().text = middleNumArr[m_currentTest].ToString();

		//Initializing Text Mesh
		if (m_currentLevel == 0 || m_currentLevel == 1) {
			// Two-digit dividends use slot 4 for tens and slot 3 for ones, e.g. 27 puts 2 in
			// Down/4 and 7 in Down/3; slots 1..4 of both rows shift left 0.6.
			foreach (int placeValue in Enumerable.Range(1,4)) {
				whiteBgGo.transform.Find("Down/" + placeValue.ToString()).position = new Vector3(whiteBgGo.transform.Find("Down/" + placeValue.ToString()).position.x - 0.6f, whiteBgGo.transform.Find("Down/" + placeValue.ToString()).position.y,0);
				whiteBgGo.transform.Find("Up/" + placeValue.ToString()).position = new Vector3(whiteBgGo.transform.Find("Up/" + placeValue.ToString()).position.x - 0.6f, whiteBgGo.transform.Find("Up/" + placeValue.ToString()).position.y,0);
			}
			whiteBgGo.transform.Find("Down/4").GetComponent<TextMesh>().text = (downNumArr[m_currentTest]/10).ToString();
			whiteBgGo.transform.Find("Down/3").GetComponent<TextMesh>().text = (downNumArr[m_currentTest]%10).ToString();

		} else {
			// A single-digit dividend goes in slot 3, leaving slots 2 and 1 for the digits after
			// the point; slots 1..3 shift left 1.2.
			foreach (int placeValue in Enumerable.Range(1,3)) {
				whiteBgGo.transform.Find("Down/" + placeValue.ToString()).position = new Vector3(whiteBgGo.transform.Find("Down/" + placeValue.ToString()).position.x - 1.2f, whiteBgGo.transform.Find("Down/" + placeValue.ToString()).position.y,0);
				whiteBgGo.transform.Find("Up/" + placeValue.ToString()).position = new Vector3(whiteBgGo.transform.Find("Up/" + placeValue.ToString()).position.x - 1.2f, whiteBgGo.transform.Find("Up/" + placeValue.ToString()).position.y,0);
			}
			whiteBgGo.transform.Find("Down/3").GetComponent<TextMesh>().text = (downNumArr[m_currentTest]).ToString();
		}

		//Build Bar Background
		barBgGo = Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
		barBgGo.transform.parent = parentGo.transform;

		//Build numBorder Diagram
		numBorderGo = Instantiate(Section_Prefab.transform.Find("NumBorder").gameObject);
		numBorderGo.transform.parent = parentGo.transform;
		numBorderGo.SetActive(false);

		//Build Button Diagram [Tens] or [Ten][One]
		if (m_currentLevel == 0 || m_currentLevel == 1) {
			CreateButtonGo(tensGo, "1", new Vector3(-2.5f,-4.7f,0f),"Ten",0.7f);
			CreateButtonGo(onesGo,	"2", new Vector3(0.2f,-4.7f,0f),"One",0.7f);
		} else if (m_currentLevel == 2 || m_currentLevel == 3 || m_currentLevel == 4) {
			CreateButtonGo(onesGo,	"1", new Vector3(-2.7f,-4.7f,0f),"One",0.7f);
			CreateButtonGo(decimal_onesGo,	"2", new Vector3(-0.7f,-4.7f,0f),"Decimal_Ten",1f);
			if (m_currentLevel != 2) {
				CreateButtonGo(decimal_tensGo,	"3", new Vector3(0.7f,-4.7f,0f),"Decimal_Hundred",1f);
			}
		}
	}

	/// <summary>
	/// Builds a child of parentGo called name holding ten buttons named 0..9; button 0 uses the
	/// Zero sprite, the rest use button_name, stacked upward by the button_name sprite height times
	/// hightScale.
	/// </summary>
	private void CreateButtonGo(GameObject p_Go, string name,Vector3 p,string button_name, float hightScale) {
		p_Go = new GameObject(name);
		p_Go.transform.parent = parentGo.transform;
		p_Go.transform.position = p;

		//Build Button
		for (int i = 0; i < 10; i++) {
			GameObject tempGo;
			if (i == 0) {
				tempGo = Instantiate(Section_Prefab.transform.Find("Zero").gameObject);
			} else {
				tempGo = Instantiate(Section_Prefab.transform.Find(button_name).gameObject);
			}
			tempGo.name = i.ToString();
			tempGo.transform.position = new Vector3(p.x,p.y+i*Section_Prefab.transform.Find(button_name).GetComponent<SpriteRenderer>().bounds.size.y*hightScale,0);
			tempGo.transform.parent = p_Go.transform;
		}
		// Every column but the first starts with colliders off and half alpha; a correct step
		// unlocks the next one.
		if (name != "1") {
			foreach (Transform child in p_Go.transform) {
				child.GetComponent<PolygonCollider2D>().enabled = false;
				child.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
			}
		}
	}
	#endregion

	#region Clicks & Collisions
	/// <summary>
	/// Tablet flow: hovering highlights a button, remembers it and shows the confirm button;
	/// pressing a button only updates the remembered choice; pressing the confirm button commits
	/// the remembered one through MouseDown and hides the confirm button.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString) {
		if (sender != p_iOSConfirmButton) {
			//mouseover to highlight / eraseconfirm button if highlighting original answer
			//mouseup to show confirm button
			if (eventString == "enter") {
				// Clears the previous highlight first so only one bar is lit.
				if (m_confirmedResult) {
					MouseExit(m_confirmedResult);
				}
				MouseEnter(sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);
			}

			//mousedown to keep track of highlighted original artists
			if (eventString == "down") {
				m_confirmedResult = sender;
			}
		}

		//Confirm -> onConfirm
		if (sender == p_iOSConfirmButton && eventString == "down") {
            MouseDown(m_confirmedResult);
        	ChangeiOSConfirmButton(false);
		}
	}

	/// <summary>
	/// Nothing passes while an animation runs; the base class then handles shared UI and may set
	/// p_blocked. Status-bar children are skipped; otherwise events go to the tablet flow or
	/// directly to enter, down and exit handlers, with up ignored and any other event treated as
	/// exit.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString) {
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions(sender, eventString);
		if (p_blocked) {
			return;
		}
		//Redo Button
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}

		//Mobile Heart
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}


		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString);
		}
		else {
			if (eventString == "enter") {			
				MouseEnter(sender);
			}
			else if (eventString == "down") {
				MouseDown(sender);
			}
			else if (eventString == "up") {

			} else {			
				MouseExit(sender);
			}
		}
	}

	/// <summary>
	/// clickNum must rise before the coroutine starts, because StartAnimation derives the digit
	/// slot and the next column from it.
	/// </summary>
	private void MouseDown(GameObject sender) {
		clickNum++;
		//Start Animation
		StartCoroutine(StartAnimation(sender));
	}

	/// <summary>
	/// Hides the overlays MouseEnter lit: buttons 1..n for a pick of n, or the zero button's own
	/// overlay.
	/// </summary>
	private void MouseExit(GameObject sender) {
		if (sender.name != "0") {
			for (int i = 1; i <= int.Parse(sender.name); i++) {
				sender.transform.parent.Find(i.ToString()+"/Enter").gameObject.SetActive(false);
			}
		} else {
			sender.transform.Find("Enter").gameObject.SetActive(false);
		}
		numBorderGo.SetActive(false);
	}
	/// <summary>
	/// Lights a bar of n units by enabling the Enter overlay on buttons 1..n after clearing all
	/// ten, then puts numBorderGo's left edge against the sender's right edge: x = sender.x + half
	/// sender width + half border width.
	/// </summary>
	private void MouseEnter(GameObject sender) {
		for (int i = 0; i <= 9; i++) {
			sender.transform.parent.Find(i.ToString()+"/Enter").gameObject.SetActive(false);
		}
		if (sender.name != "0") {
			for (int i = 1; i <= int.Parse(sender.name); i++) {
				sender.transform.parent.Find(i.ToString()+"/Enter").gameObject.SetActive(true);
			}
		} else {
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}
		numBorderGo.transform.position = new Vector3(sender.transform.position.x + sender.transform.GetComponent<SpriteRenderer>().bounds.size.x/2 + numBorderGo.transform.GetComponent<SpriteRenderer>().bounds.size.x/2,sender.transform.position.y,0);
		numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = sender.name;
		numBorderGo.SetActive(true);
	}

	/// <summary>
	/// Animates one step of long division for the picked digit and judges it. In order, with short
	/// waits between: write the pick, spread the divisor into branches, lay out the partial
	/// dividend as unit markers, deal them into columns of divisor size, write product and
	/// remainder under the digit, collapse each full column into one marker, then compare the pick
	/// with the true quotient digit.
	/// </summary>
	private IEnumerator StartAnimation(GameObject sender) {
		MouseExit(sender);
		m_duringAnimation = true;
		// Picking n hides the zero button; picking 0 keeps its overlay lit as the shown answer.
		if (sender.name != "0") {
			sender.transform.parent.Find("0").gameObject.SetActive(false);
		} else {
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}
		// Locks the whole column for the rest of the test.
		for (int i = 0; i < 10; i++) {
			sender.transform.parent.Find(i.ToString()).GetComponent<PolygonCollider2D>().enabled = false;
		}
		int selectedNum = int.Parse(sender.name);
		int placeValue = 0;
		// Maps the step to a digit slot: levels 0/1 use 4 then 3; other levels use 3, then 2 and 1
		// for the digits after the point.
		if (m_currentLevel == 0 || m_currentLevel == 1) {
			placeValue = 5 - clickNum;
		} else {
			placeValue = 4 - clickNum;
		}

		// Both operands are parsed from the displayed text; Down slots for later decimal steps
		// read 0 because the previous correct step wrote it.
		int downValue = int.Parse(whiteBgGo.transform.Find("Down/" + placeValue.ToString()).GetComponent<TextMesh>().text);
		int middleValue = int.Parse(whiteBgGo.transform.Find("Middle").GetComponent<TextMesh>().text);


		//Set Up Answer
		whiteBgGo.transform.Find("Up/" + placeValue.ToString()).GetComponent<TextMesh>().text = sender.name;

		//Show Zero
		for (int i = selectedNum + 1; i < 10; i++) {
			sender.transform.parent.Find(i.ToString()).gameObject.SetActive(false);
		}

		yield return new WaitForSeconds(0.5f);


		//Create and Move the Middle TextMesh to the Above
		GameObject go1 = Instantiate(whiteBgGo.transform.Find("Middle").gameObject);
		go1.transform.position = whiteBgGo.transform.Find("Middle").position;
		go1.transform.GetComponent<TextMesh>().color = new Vector4(70f/255f,123f/255f,212f/255f,1);
		go1.transform.parent = parentGo.transform;

		GameObject go2 = Instantiate(Section_Prefab.transform.Find("LeftLine").gameObject);
		float scale_y = 0.2f;
		go2.transform.localScale = new Vector3(0.5f,scale_y,0);
		go2.transform.position = new Vector3(go1.transform.position.x + 0.5f + go2.transform.GetComponent<SpriteRenderer>().bounds.size.x/2,go1.transform.position.y,0);
		go2.transform.parent = go1.transform;

		iTween.MoveTo(go1,iTween.Hash("y",-2.3f,"easeType","Linear","time",0.5f));
		yield return new WaitForSeconds(0.5f);
		leftLineList = new List<GameObject>();
		float distance = go2.transform.GetComponent<SpriteRenderer>().bounds.size.y + 0.1f;
		// One branch per unit of the divisor, centred on the template with offset (i - m/2 -
		// 0.5)*distance; for m=3 that is -1, 0 and +1 times distance. Names run m..1 from bottom
		// to top, so branch 1 is the top one, which the dealing step finds by name.
		for (int i = 1; i <= middleValue; i++) {
			GameObject gg = Instantiate(go2);
			gg.transform.position = go2.transform.position;
			gg.name = (middleValue+1-i).ToString();
			gg.transform.parent = go1.transform;
			leftLineList.Add(gg);
			iTween.MoveTo(gg,iTween.Hash("y",go2.transform.position.y + (i-middleValue/2f-0.5f)*distance,"easeType","Linear","time",0.5f));
		}
		// _go and isDraw let Update redraw lines to the branches while they tween for 0.5 s;
		// DestroyLines then removes them.
		Destroy(go2);
		_go = go1;
		//Draw Lines
		isDraw = true;

		yield return new WaitForSeconds(0.5f);
		isDraw = false;
		StartCoroutine(DestroyLines());

		yield return new WaitForSeconds(0.5f);

		//Move one in up to the down
		leftLineList = new List<GameObject>();
		// Both branches copy the current Down digit and move it right; its text then becomes the
		// partial dividend ysNum*10+downValue, e.g. remainder 1 and digit 0 give 10.
		if (clickNum == 1) {
			go2 = Instantiate(whiteBgGo.transform.Find("Down/" + placeValue.ToString()).gameObject);
			go2.transform.parent = parentGo.transform;
			go2.transform.GetComponent<TextMesh>().color = new Vector4(70f/255f,123f/255f,212f/255f,1);
			go2.transform.position = whiteBgGo.transform.Find("Down/" + placeValue.ToString()).position;
			iTween.MoveTo(go2,iTween.Hash("x",5,"y",-0.5f,"easeType","Linear","time",0.5f));
		} else {
			go2 = Instantiate(whiteBgGo.transform.Find("Down/" + placeValue.ToString()).gameObject);
			go2.transform.parent = parentGo.transform;
			go2.transform.GetComponent<TextMesh>().color = new Vector4(70f/255f,123f/255f,212f/255f,1);
			go2.transform.position = whiteBgGo.transform.Find("Down/" + placeValue.ToString()).position;
			//上一位的剩余数值加上本次的减法数字
			iTween.MoveTo(go2,iTween.Hash("x",5,"y",-0.5f,"easeType","Linear","time",0.5f));
		}
		go2.transform.GetComponent<TextMesh>().text = (ysNum*10+downValue).ToString();

		go2.transform.GetComponent<SetSortingOrder>().sortingOrder = 99;
		yield return new WaitForSeconds(0.5f);

		//Create Right Lines
		for (int i = 1; i<= ysNum*10+downValue; i++) {
			// One marker per unit, cloned from the column's unit overlay. The scale fits the stack
			// into a height of 4 at 0.4-height spacing, capped at 1: 20 markers of height h give
			// 4/(h*0.4*20) = 0.5/h. Sorting order falls as i rises, so lower markers draw over
			// higher ones.
			GameObject gg = Instantiate(sender.transform.parent.Find("1/Enter").gameObject);
			gg.SetActive(true);
			float height = 4;
			float scale = height / (gg.transform.GetComponent<SpriteRenderer>().bounds.size.y *0.4f * (ysNum*10+downValue));
			if (scale > 1) {
				scale = 1;
			}
			gg.transform.localScale = new Vector3(scale,scale,0);
			gg.name = i.ToString();
			gg.transform.GetComponent<SpriteRenderer>().sortingOrder = ysNum*10 + downValue + 3 - i;
			gg.transform.position = new Vector3(go2.transform.position.x + gg.transform.GetComponent<SpriteRenderer>().bounds.size.x/2 + 0.5f, go2.transform.position.y + (i-(ysNum*10+downValue)/2f-0.5f)*gg.transform.GetComponent<SpriteRenderer>().bounds.size.y*0.4f,0);
			leftLineList.Add(gg);

		}
		// Lines go once from the partial dividend to every marker and vanish half a second later.
		drawBundleLines(leftLineList,go2);
		StartCoroutine(DestroyLines());
		yield return new WaitForSeconds(0.5f);

		//Update Down Value
		go2.transform.position = new Vector3(5,-4.55f,0);
		// The number becomes the product, the largest multiple of the divisor not above it: 14
		// with divisor 4 gives 14/4*4 = 12.
		go2.transform.GetComponent<TextMesh>().text = ((ysNum*10+downValue)/middleValue * middleValue).ToString();

		// Number of columns needed at m markers each, the ceiling of partial/m; 14 with divisor 4
		// needs 4.
		int h_num = 0;
		//Divide
		float scale_x;
		//Since scale_x is greater than 1 if (ysNum*10+downNum) is greater than 4, I have to get every Zero's Width
		if ((ysNum*10+downValue)%middleValue == 0) {
			scale_x = 3.5f/((ysNum*10+downValue)/middleValue)/sender.transform.parent.Find("1/Enter").GetComponent<SpriteRenderer>().bounds.size.x;
			h_num = (ysNum*10+downValue)/middleValue;
		} else {
			scale_x = 3.5f/((ysNum*10+downValue)/middleValue+1)/sender.transform.parent.Find("1/Enter").GetComponent<SpriteRenderer>().bounds.size.x;
			h_num = (ysNum*10+downValue)/middleValue+1;
		}

		// scale_y compares the LeftLine sprite height, times the 0.2 factor used on the branches,
		// with a marker's height; the marker scale is the smaller of scale_x and scale_y, capped
		// at 1.
		scale_y = Section_Prefab.transform.Find("LeftLine").GetComponent<SpriteRenderer>().bounds.size.y * scale_y / sender.transform.parent.Find("1/Enter").GetComponent<SpriteRenderer>().bounds.size.y;

		if (scale_x > 1) {
			scale_x = 1;
		}
		
		float _scale = 0;
		if (scale_x > scale_y) {
			_scale = scale_y;
		} else {
			_scale = scale_x;
		}
		if (_scale > 1) {
			_scale = 1;
		}

		// Marker (i-1)*m+(j-1) goes to column i beside branch j, at that branch's right edge plus
		// (i-0.5) scaled marker widths. The last column may be partial: 14 markers with m=4 fill
		// rows 1 and 2 of column 4, and the break stops at the first missing marker.
		for (int i = 1; i <= h_num; i++) {
			for (int j = 1; j <= middleValue; j++) {
				if ((i-1)*middleValue + (j-1) < leftLineList.Count) {
					iTween.MoveTo(leftLineList[(i-1)*middleValue + (j-1)],iTween.Hash("y",go1.transform.Find(j.ToString()).position.y,"x",go1.transform.Find(j.ToString()).position.x + go1.transform.Find(j.ToString()).GetComponent<SpriteRenderer>().bounds.size.x/2 + sender.transform.parent.Find("1/Enter").GetComponent<SpriteRenderer>().bounds.size.x*_scale * (i-0.5f),"easeType","Linear","time",0.5f));	
					iTween.ScaleTo(leftLineList[(i-1)*middleValue + (j-1)],iTween.Hash("x",_scale,"y",_scale,"easeType","Linear","time",0.5f));
				} else {
					break;
				}	
			}
		}
		yield return new WaitForSeconds(0.7f);
		
		//Group


		List <GameObject> destroyList = new List<GameObject>();

		// Only full columns, partial/m of them, get a bar just above their first marker.
		for (int i = 1; i <= (ysNum*10+downValue)/middleValue; i++) {
			GameObject gg = Instantiate(Section_Prefab.transform.Find("Line").gameObject);
			gg.transform.position = new Vector3(leftLineList[(i-1)*middleValue].transform.position.x,leftLineList[(i-1)*middleValue].transform.position.y + 0.3f,0);
			gg.transform.localScale = new Vector3(leftLineList[(i-1)*middleValue].transform.GetComponent<SpriteRenderer>().bounds.size.x / gg.transform.GetComponent<SpriteRenderer>().bounds.size.x * 0.95f, 0.5f, 0);
			gg.transform.parent = parentGo.transform;
			destroyList.Add(gg);
		}
		//Move to Down

		float g_x = 0;
		// A two-digit product moves 0.3 left to line up with the digit. Each step's working sits
		// lower: (clickNum*2-1)*0.9 puts step 1 at 0.9, step 2 at 2.7 and step 3 at 4.5 below the
		// digit.
		if ((ysNum*10+downValue)/middleValue*middleValue < 10) {
			g_x = whiteBgGo.transform.Find("Down/" + placeValue.ToString()).position.x;
		} else {
			g_x = whiteBgGo.transform.Find("Down/" + placeValue.ToString()).position.x - 0.3f;
		}
		float g_y = whiteBgGo.transform.Find("Down/" + placeValue.ToString()).position.y - (clickNum*2-1)*0.9f;
		iTween.MoveTo(go2,iTween.Hash("x",g_x,"y",g_y,"easeType","Linear","time",0.5f));
		go2.transform.GetComponent<TextMesh>().color = Color.black;
		yield return new WaitForSeconds(0.6f);


		//Subtract
		GameObject go3 = Instantiate(Section_Prefab.transform.Find("Line").gameObject);
		go3.GetComponent<SpriteRenderer>().sortingOrder = 99;
		go3.transform.parent = parentGo.transform;
		go3.transform.position = new Vector3(go2.transform.position.x,g_y - 0.45f,0);
		go3.transform.localScale = new Vector3(0.3f,1,1);

		// Markers past the last full column are the remainder; they fly to the remainder spot and
		// shrink to nothing, then are destroyed.
		for (int i = (ysNum*10+downValue)/middleValue*middleValue; i < leftLineList.Count; i++) {
			iTween.MoveTo(leftLineList[i],iTween.Hash("x",whiteBgGo.transform.Find("Down/" + placeValue.ToString()).position.x,"y",go2.transform.position.y - 0.9f,"easeType","Linear","time",0.5f));
			iTween.ScaleTo(leftLineList[i],iTween.Hash("x",0,"y",0,"easeType","Linear","time",0.5f));
		}
		yield return new WaitForSeconds(0.6f);
		for (int i = (ysNum*10+downValue)/middleValue*middleValue; i < leftLineList.Count; i++) {
			Destroy(leftLineList[i]);
		}
		GameObject go4 = Instantiate(go2);
		go4.transform.position = new Vector3(whiteBgGo.transform.Find("Down/" + placeValue.ToString()).position.x,go2.transform.position.y - 0.9f,0);

		// Remainder is partial minus product, e.g. 14 - 12 = 2; a correct step reads this text
		// back into ysNum.
		go4.transform.GetComponent<TextMesh>().text = (ysNum*10+downValue - int.Parse(go2.transform.GetComponent<TextMesh>().text)).ToString();
		go4.transform.parent = parentGo.transform;

		GameObject go7 = Instantiate(Section_Prefab.transform.Find("Line").gameObject);
		go7.GetComponent<SpriteRenderer>().sortingOrder = 99;
		go7.transform.parent = parentGo.transform;
		go7.transform.localScale = new Vector3(0.1f,0.5f,0);
		go7.transform.position = new Vector3(go2.transform.position.x - 0.7f,go2.transform.position.y,0);

		
		//Create Group
		GameObject go5 = new GameObject("g_" + clickNum);
		go5.transform.parent = parentGo.transform;



		// A zero product means no full columns, so go5 stays empty.
		if (int.Parse(go2.transform.GetComponent<TextMesh>().text) == 0) {
			
		} else {
			// The first marker of each column (i % m == 0) is kept, renamed to its column number
			// and moved into go5; the rest are queued for destruction. Every marker tweens onto
			// its column's first marker, so each column collapses into one.
			for (int i = 0; i < (ysNum*10+downValue)/middleValue* middleValue; i++) {
				if (i % middleValue != 0) {
					destroyList.Add(leftLineList[i]);
				} else {
					leftLineList[i].name = (i/middleValue+1).ToString();
					leftLineList[i].transform.parent = go5.transform;
				}
				iTween.MoveTo(leftLineList[i],iTween.Hash("position",leftLineList[(i/middleValue)*middleValue].transform.position,"easeType","Linear","time",0.5f));

			}
			yield return new WaitForSeconds(0.5f);
			foreach (GameObject gg in destroyList) {
				Destroy (gg);
			}
		}

		// Destroying go1 also removes the branches parented to it.
		Destroy(go1);


		// q = partial/m is the correct digit. Too high: q markers fill overlays 1..q and the extra
		// buttons drop off-screen, tilting except on decimal steps (slots 2 and 1); the beacon
		// goes to the picked button's left edge.
		if (selectedNum > (ysNum*10+downValue)/middleValue) {
			if ((ysNum*10+downValue)/middleValue != 0) {
				for (int i = 1; i <= (ysNum*10+downValue)/middleValue; i++) {	
					go5.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = sender.transform.parent.Find(i.ToString()+"/Enter").GetComponent<SpriteRenderer>().sortingOrder;
					iTween.MoveTo(go5.transform.Find(i.ToString()).gameObject,iTween.Hash("position",sender.transform.parent.Find(i.ToString()+"/Enter").position,"easeType","Linear","time",0.5f));
					iTween.ScaleTo(go5.transform.Find(i.ToString()).gameObject,iTween.Hash("x",1,"y",1,"easeType","Linear","time",0.5f));
				}
				yield return new WaitForSeconds(0.5f);
			}



			//Hide
			for (int i = (ysNum*10+downValue)/middleValue + 1; i <= selectedNum; i++) {
				iTween.MoveTo(sender.transform.parent.Find(i.ToString()).gameObject,iTween.Hash("y",-5f,"easeType","Linear","time",0.5f));
				if (placeValue > 2) {
					iTween.RotateTo(sender.transform.parent.Find(i.ToString()).gameObject,iTween.Hash("z",-15,"easeType","Linear","time",0.5f));
				}
			}
			yield return new WaitForSeconds(0.5f);


				//Test Failed
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3(sender.transform.parent.Find(selectedNum.ToString()).position.x-sender.transform.parent.Find(selectedNum.ToString()).GetComponent<SpriteRenderer>().bounds.size.x/2,0,0);
			//Reset
			Finish();
			
		} else if (selectedNum < (ysNum*10+downValue)/middleValue) {
			for (int i = 1; i <= selectedNum; i++){
				go5.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = sender.transform.parent.Find(i.ToString()+"/Enter").GetComponent<SpriteRenderer>().sortingOrder;
				iTween.MoveTo(go5.transform.Find(i.ToString()).gameObject,iTween.Hash("position",sender.transform.parent.Find(i.ToString()+"/Enter").position,"easeType","Linear","time",0.5f));
				iTween.ScaleTo(go5.transform.Find(i.ToString()).gameObject,iTween.Hash("x",1,"y",1,"easeType","Linear","time",0.5f));
			}
			yield return new WaitForSeconds(0.5f);
			//Hide
			for (int i = selectedNum + 1; i <= (ysNum*10+downValue)/middleValue; i++) {
				iTween.MoveTo(go5.transform.Find(i.ToString()).gameObject,iTween.Hash("y",-5f,"easeType","Linear","time",0.5f));
				iTween.ScaleTo(go5.transform.Find(i.ToString()).gameObject,iTween.Hash("x",1,"y",1,"easeType","Linear","time",0.5f));
				if (placeValue > 2) {
					iTween.RotateTo(go5.transform.Find(i.ToString()).gameObject,iTween.Hash("z",-15,"easeType","Linear","time",0.5f));
				}
			}

			yield return new WaitForSeconds(0.5f);

			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3(go5.transform.Find((selectedNum+1).ToString()).position.x- go5.transform.Find((selectedNum+1).ToString()).GetComponent<SpriteRenderer>().bounds.size.x/2,0,0);


			Finish();
			
		} else {
			// Correct: the markers fill the bar (none when q is 0), the remainder carries into
			// ysNum, and go6 writes the next digit beside the remainder.
			if ((ysNum*10+downValue)/middleValue != 0) {
				for (int i = 1; i <= selectedNum; i++) {	
					go5.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().sortingOrder = sender.transform.parent.Find(i.ToString()+"/Enter").GetComponent<SpriteRenderer>().sortingOrder;
					iTween.MoveTo(go5.transform.Find(i.ToString()).gameObject,iTween.Hash("position",sender.transform.parent.Find(i.ToString()+"/Enter").position,"easeType","Linear","time",0.5f));
					iTween.ScaleTo(go5.transform.Find(i.ToString()).gameObject,iTween.Hash("x",1,"y",1,"easeType","Linear","time",0.5f));
				}
				yield return new WaitForSeconds(0.5f);
			}



			ysNum = int.Parse(go4.transform.GetComponent<TextMesh>().text);
			GameObject go6 = Instantiate(go4);
			go6.transform.position = new Vector3(go4.transform.position.x+0.6f,go4.transform.position.y,0);
			go6.transform.parent = parentGo.transform;
			if (placeValue - 1 > 0) {
				go6.transform.GetComponent<TextMesh> ().text = whiteBgGo.transform.Find("Down/" + (placeValue - 1).ToString ()).GetComponent<TextMesh> ().text;
			}

			// On decimal levels the next digit shows 0 until the last step (before step 2 on level
			// 2, before step 3 on levels 3/4) and is then cleared; levels 0/1 keep the text copied
			// from the next Down slot.
			if ((m_currentLevel == 2 && clickNum < 2) || (m_currentLevel > 2 && clickNum < 3)) {
				go6.transform.GetComponent<TextMesh>().text = "0";
			} else if (m_currentLevel > 1){
				go6.transform.GetComponent<TextMesh>().text = null;
			}




			m_currentTestIsCorrect = true;
			// More steps remain while clickNum is below 2 on levels 0-2 or below 3 on levels 3/4;
			// && binds tighter than ||, so each level check pairs with its own bound.
			if ((m_currentLevel ==0 || m_currentLevel == 1) && clickNum + 1 < 3 || (m_currentLevel == 2 && clickNum + 1 < 3) || ((m_currentLevel == 3 || m_currentLevel == 4) && clickNum + 1 < 4)) {
				//Enable Send Button
				foreach (Transform child in parentGo.transform.Find((clickNum+1).ToString())) {
					child.GetComponent<PolygonCollider2D>().enabled = true;
					child.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,1);
				}
				leftLineList = new List<GameObject>();
				whiteBgGo.transform.Find("Up/" + placeValue.ToString()).GetComponent<TextMesh>().color = new Vector4(167f/255f,1f,105f/255f,1);
				whiteBgGo.transform.Find("Up/Bg").transform.position = whiteBgGo.transform.Find("Up/" + (placeValue - 1).ToString()).position;

				// The next step parses this 0 as downValue: 7 ÷ 2 leaves remainder 1, next partial
				// 1*10+0 = 10 and digit 5, giving 3.5.
				if (m_currentLevel > 1) {
					whiteBgGo.transform.Find("Down/" + (placeValue - 1).ToString()).GetComponent<TextMesh>().text = "0";
				}

				if (clickNum == 1 && m_currentLevel > 1) {
					whiteBgGo.transform.Find("Down/Point").gameObject.SetActive(true);
					whiteBgGo.transform.Find("Up/Point").gameObject.SetActive(true);
				}

				// Input is re-enabled only here; after Finish it stays blocked until
				// BuildSectionUI resets it.
				m_duringAnimation = false;
			} else {
				whiteBgGo.transform.Find("Up/" + placeValue.ToString()).GetComponent<TextMesh>().color = new Vector4(167f/255f,1f,105f/255f,1);
				whiteBgGo.transform.Find("Up/Bg").gameObject.SetActive(false);
				Finish();
			}
		}
	}
	#endregion

	#region VectorLine
	/// <summary>
	/// Replaces the previous lines with one blue line per object, 0.05 wide, from 0.3 right of go
	/// to the object's left edge. The first call after draw is cleared switches VectorCanvas to
	/// world space with sorting order 2.
	/// </summary>
	private void drawBundleLines(List<GameObject> array, GameObject go) {
		for (int i = 0; i < ListLines.Count; i++) {
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();

		for (int i = 0; i < array.Count; i++) {
			linePoints[0] = new Vector2(go.transform.position.x+0.3f, go.transform.position.y);
			linePoints[1] = new Vector2(array[i].transform.position.x - array[i].transform.GetComponent<SpriteRenderer>().bounds.size.x/2, array[i].transform.position.y);

			line = new VectorLine("Line",linePoints,null,0.05f);
			line.SetColor(new Vector4(73f/255f,122f/255f,213f/255f,1));
			line.Draw();
			ListLines.Add(line);
		}
		if (GameObject.Find("VectorCanvas") && !draw) {
			draw = true;
			GameObject g = GameObject.Find("VectorCanvas");
			g.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			g.GetComponent<Canvas>().sortingOrder = 2;
		}
	}

	/// <summary>
	/// Keeps input blocked, waits half a second so the lines stay visible, then removes them and
	/// clears draw; the next drawBundleLines empties ListLines.
	/// </summary>
	private IEnumerator DestroyLines() {
		m_duringAnimation = true;
		yield return new WaitForSeconds(0.5f);
		draw = false;
		VectorLine.Destroy(ListLines);
	}
	#endregion

	#region Round Operations
	/// <summary>
	/// A correct test advances m_currentTest and reports the fraction done, e.g. 2 of 5 gives 0.4;
	/// a failure leaves the index unchanged.
	/// </summary>
	private void Finish() {
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			float finishedPercentage = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(finishedPercentage);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second, then hands control to OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}

	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure();
	}
	#endregion

	#region Redo / NewTest

	protected override void NewTest() {
		Destroy(parentGo);
		Destroy(barBgGo);
        BuildSectionUI();
    }

    /// <summary>
    /// Ignored during animation; otherwise clears any tablet highlight and the confirm button,
    /// marks the test not correct, and rebuilds it with the same numbers, since m_currentTest is
    /// unchanged.
    /// </summary>
    private void RedoCurrentTest() {
    	if (m_duringAnimation) {
    		return;
    	}
    	if (m_confirmedResult) {
    		MouseExit(m_confirmedResult);
    	}
		ChangeiOSConfirmButton(false);
    	m_currentTestIsCorrect = false;
    	NewTest();
    }
    #endregion

    #region Barrier Methods
    private void InitBarrier() {

    }
    #endregion

}
