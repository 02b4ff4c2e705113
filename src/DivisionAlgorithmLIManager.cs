/*
 * Runs a long-division exercise in which the learner types the quotient one digit at a time, and
 * each digit is acted out with animated counters. InitGameVariables fills five divisor and
 * dividend pairs for the current level, and BuildSectionUI lays out the written sum for the pair
 * at m_currentTest. Input from MouseActions reaches MouseDown, which bumps clickNum and starts the
 * StartAnimation coroutine. That coroutine builds the partial dividend from ysNum and the next
 * digit, deals counters into groups of the divisor, writes the product and remainder, and then
 * either opens the next column or calls Finish. Update and drawBundleLines draw connecting lines
 * while counters tween, and m_duringAnimation makes MouseActions drop input meanwhile.
 */
using UnityEngine;
using System.Collections;
using Vectrosity;
using System.Collections.Generic;

/// <summary>
/// Overrides the SectionManager hooks for loading, variables, UI, mouse input and new tests;
/// p_assetBundle, p_player, p_redo, p_statusBar, p_blocked and p_beaconMiddle are not declared here
/// and are used as inherited members.
/// </summary>
public class DivisionAlgorithmLIManager : SectionManager {

	/// <summary>
	/// Root for every object built per problem; NewTest destroys it to tear the whole layout down
	/// before rebuilding.
	/// </summary>
	private GameObject parentGo;
	/// <summary>
	/// Digit keyboard; StartAnimation hides it while a digit plays out and shows it again, with a
	/// new place caption and arrow position, when another column remains.
	/// </summary>
	private GameObject keyboardGo;
	private GameObject barBgGo;
	/// <summary>
	/// Column groups named by column number; StartAnimation looks up "column/digit", "column/0" and
	/// "column/j" children in them as targets for the counters.
	/// </summary>
	private GameObject spGo;
	/// <summary>
	/// Written sum: Middle holds the divisor, Down/n the dividend digits, Up/n the typed quotient
	/// digits, plus the Up/Bg highlight and the two Point objects.
	/// </summary>
	private GameObject whiteBgGo;
	private GameObject numBorderGo;

	/// <summary>
	/// Besides counting, it picks the column being answered (5 - clickNum at levels 0 and 1, 4 -
	/// clickNum otherwise) and decides when the problem ends; BuildSectionUI resets it to 0.
	/// </summary>
	private int clickNum = 0;				//Record the count of click.
	/// <summary>
	/// Remainder from the previous column, set only after a correct digit; the next partial
	/// dividend is ysNum * 10 plus the next digit.
	/// </summary>
	private int ysNum = 0;					//The number of demolitions 

	private const int m_maxTest = 5;		// The check points in the current section
	private bool isDraw;					//Determine whether to draw lines between down and middle
	/// <summary>
	/// Reused in turn for the divisor's branch markers and then for the counters of the partial
	/// dividend; it is replaced by a new list before each use.
	/// </summary>
	private List<GameObject> leftLineList;		//Store lines of the left
	/// <summary>
	/// Lines drawn by drawBundleLines, which clears them before drawing; DestroyLines removes them
	/// after a delay.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();		//Save a vector of arrays of lines
	/// <summary>
	/// Two-point buffer for the endpoints of each connecting line.
	/// </summary>
	private Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };
	/// <summary>
	/// Source object for the per-frame lines in Update; StartAnimation sets it to the moving copy
	/// of the divisor.
	/// </summary>
	private GameObject _go;					//Value of the middle

	private int[] downNumArr;				//Store the value of the down
	private int[] middleNumArr;				//Store the value of the middle


	// The current check point. 
	private int m_currentTest = 0;  
	// Flag indicating whether the last answer was correct     
	private bool m_currentTestIsCorrect = false; 
	// It indicates whether the animation is occurring
	private bool m_duringAnimation = false;		
	// Record the current level
	private int m_currentLevel;
	private bool m_isDown;
	/// <summary>
	/// Object last pressed; on tablets, release and exit only act when they come from this same
	/// object.
	/// </summary>
	private GameObject m_obj;
	
	/// <summary>
	/// Template holder from the asset bundle; every part of the layout is instantiated from one of
	/// its children.
	/// </summary>
	private GameObject Section_Prefab;

	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult;

	private VectorLine line;
	/// <summary>
	/// Set once the vector canvas has been switched to world space, so drawBundleLines does that
	/// only once per drawing round; DestroyLines clears it.
	/// </summary>
	private bool draw;
	



	#region Inherent methods

	/// <summary>
	/// The order matters: InitAllfont needs Section_Prefab from LoadAssetBundle, and BuildSectionUI
	/// needs the number arrays from InitGameVariables.
	/// </summary>
	void Start () {
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update () {
		// Connecting lines are redrawn every frame while the counters tween, so they follow moving
		// targets. Redrawing stops once the draw flag is cleared.
		if (isDraw) {
			drawBundleLines(leftLineList, _go);
		}
	}

	#endregion


	#region Initialization method

	protected override void LoadAssetBundle() {
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
	}

	/// <summary>
	/// Fills one divisor and one dividend for each of the m_maxTest problems, using the level read
	/// from GameController.
	/// </summary>
	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		downNumArr = new int[m_maxTest];
		middleNumArr = new int[m_maxTest];

		for(int i = 0; i < m_maxTest; i++)
		{

			if(m_currentLevel == 0)						
			{		
				// Random.Range with ints excludes the upper bound, so divisors run from 2 to 9.
				middleNumArr[i] = Random.Range(2,10);
				// The multiplier k runs from (10 + m) / m up to 9, so the dividend is a two-digit
				// multiple of m with a one-digit quotient; for m = 3, k is 4 to 9 and the dividend
				// is 12 to 27.
				downNumArr[i] =  Random.Range((10+middleNumArr[i])/middleNumArr[i],10) * middleNumArr[i];		//Can only remove 2-10,and quotient is only one.
			}
			else if(m_currentLevel == 1)			
			{		
				middleNumArr[i] = Random.Range(2,10);
				// Here k runs up to 100 / m - 1, so the dividend stays below 100 and the quotient
				// may take two digits; for m = 3, k is 4 to 32, giving 12 to 96.
				downNumArr[i] = Random.Range((10+middleNumArr[i])/middleNumArr[i],100/middleNumArr[i])*middleNumArr[i];		//Can only remove 2-10,and quotient is only two.
			}
			else if(m_currentLevel == 2)
			{	
				// Divisor 2 with a one-digit dividend gives at most one decimal place, e.g. 7 / 2
				// = 3.5, which fits the two columns allowed at this level.
				middleNumArr[i] = 2;
				downNumArr[i] = Random.Range(1,10);		
			}
			else if(m_currentLevel == 3 || m_currentLevel == 4)
			{		
				// Divisor 4 ends in at most two decimal places, e.g. 1 / 4 = 0.25, which matches
				// the three columns allowed at levels 3 and 4.
				middleNumArr[i] = 4;
				downNumArr[i] = Random.Range(1,10);
			}
			
		}
	}


	
	// InitAllfont is setting the keyboard language of the font.
	void InitAllfont() {
		// Changes the font on the prefab template itself, so every keyboard instantiated
		// afterwards inherits it; the material is swapped too so the text mesh renders with the
		// new font.
		Font _fontAll = ResourceManager.Instance.defaultChineseFont;
		
		Section_Prefab.transform.Find("Keyboard/Chinese").GetComponent<TextMesh>().font = _fontAll;
		Section_Prefab.transform.Find("Keyboard/Chinese").GetComponent<MeshRenderer>().material = _fontAll.material;
	}

	/// <summary>
	/// Empty body; calling it has no effect.
	/// </summary>
	void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {
	}

	// BuildSectionUI is total interface.
	protected override void BuildSectionUI() {

		// The player sprite is placed and raised to sorting order 99 so it draws above the layout.
		p_player.transform.position = new Vector3(-9, -9+5.3f, 0);
		p_player.transform.GetComponent<SpriteRenderer>().sortingOrder = 99;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section1_Bg");

		// Clearing these here re-enables input and restarts column counting for each new or redone
		// problem.
		m_duringAnimation = false;

		clickNum = 0;
		ysNum = 0;

		parentGo = new GameObject("Parent");

		//Whitebg prefab
		whiteBgGo = GameObject.Instantiate(Section_Prefab.transform.Find("WhiteBg").gameObject);
		whiteBgGo.transform.parent = parentGo.transform;
		// Reads the pair at m_currentTest, so which problem is shown depends on that index at the
		// time of the call.
		whiteBgGo.transform.Find("Middle").GetComponent<TextMesh>().text = middleNumArr[m_currentTest].ToString();
		// Two-digit dividends use columns 4 (tens) and 3 (ones), so columns 1 to 4 shift left 0.6;
		// e.g. 27 puts 2 in Down/4 and 7 in Down/3.
		if(m_currentLevel == 0 || m_currentLevel == 1)
		{
			for(int i = 1;i <= 4;i++)
			{
				whiteBgGo.transform.Find("Down/" + i.ToString()).position = new Vector3(whiteBgGo.transform.Find("Down/" + i.ToString()).position.x - 0.6f,whiteBgGo.transform.Find("Down/" + i.ToString()).position.y,0);
				whiteBgGo.transform.Find("Up/" + i.ToString()).position = new Vector3(whiteBgGo.transform.Find("Up/" + i.ToString()).position.x - 0.6f,whiteBgGo.transform.Find("Up/" + i.ToString()).position.y,0);
			}
			whiteBgGo.transform.Find("Down/4").GetComponent<TextMesh>().text = (downNumArr[m_currentTest] / 10).ToString();
			whiteBgGo.transform.Find("Down/3").GetComponent<TextMesh>().text = (downNumArr[m_currentTest] % 10).ToString();
		}
		else 
		{
			// A one-digit dividend sits in column 3, leaving columns 2 and 1 for decimal places;
			// columns 1 to 3 shift left 1.2.
			for(int i = 1;i <= 3;i++)
			{
				whiteBgGo.transform.Find("Down/" + i.ToString()).position = new Vector3(whiteBgGo.transform.Find("Down/" + i.ToString()).position.x - 1.2f,whiteBgGo.transform.Find("Down/" + i.ToString()).position.y, 0);
				whiteBgGo.transform.Find("Up/" + i.ToString()).position = new Vector3(whiteBgGo.transform.Find("Up/" + i.ToString()).position.x - 1.2f,whiteBgGo.transform.Find("Up/" + i.ToString()).position.y, 0);
			}
			whiteBgGo.transform.Find("Down/3").GetComponent<TextMesh>().text = downNumArr[m_currentTest].ToString();
		}
		//Bar bg prefab
		barBgGo = GameObject.Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
		barBgGo.transform.parent = parentGo.transform;

		//SP prefab
		spGo = GameObject.Instantiate(Section_Prefab.transform.Find("SP").gameObject);
		spGo.transform.parent = parentGo.transform;

		//Ground prefab
		GameObject groundGo = GameObject.Instantiate(Section_Prefab.transform.Find("Ground").gameObject);
		groundGo.transform.parent = parentGo.transform;
		groundGo.name = "Ground";
		
		//Desk prefab
		GameObject deskGo = GameObject.Instantiate(Section_Prefab.transform.Find("Desk").gameObject);
		deskGo.transform.parent = parentGo.transform;
		deskGo.name = "Desk";
		// Only the spGo columns matching the answer columns stay visible: 3 and 4 at levels 0 and
		// 1, 2 and 3 at level 2, and 1 to 3 above that, each shifted to line up with the sum.
		if(m_currentLevel < 2)
		{
			spGo.transform.Find("5").gameObject.SetActive(false);
			spGo.transform.Find("2").gameObject.SetActive(false);
			spGo.transform.Find("1").gameObject.SetActive(false);
			spGo.transform.Find("3").localPosition = new Vector3(spGo.transform.Find("3").localPosition.x  + 1.2f,spGo.transform.Find("3").localPosition.y, 0);
			spGo.transform.Find("4").localPosition = new Vector3(spGo.transform.Find("4").localPosition.x + 1.2f,spGo.transform.Find("4").localPosition.y, 0);
		}
		else if(m_currentLevel == 2)
		{
			spGo.transform.Find("5").gameObject.SetActive(false);
			spGo.transform.Find("4").gameObject.SetActive(false);
			spGo.transform.Find("1").gameObject.SetActive(false);
			spGo.transform.Find("3").localPosition = new Vector3(spGo.transform.Find("3").localPosition.x - 0.8f,spGo.transform.Find("3").localPosition.y, 0);
			spGo.transform.Find("2").localPosition = new Vector3(spGo.transform.Find("2").localPosition.x - 0.8f,spGo.transform.Find("2").localPosition.y, 0);
		}
		else
		{
			spGo.transform.Find("5").gameObject.SetActive(false);
			spGo.transform.Find("4").gameObject.SetActive(false);
			spGo.transform.Find("3").localPosition = new Vector3(spGo.transform.Find("3").localPosition.x - 1.2f,spGo.transform.Find("3").localPosition.y, 0);
			spGo.transform.Find("2").localPosition = new Vector3(spGo.transform.Find("2").localPosition.x - 1.2f,spGo.transform.Find("2").localPosition.y, 0);
			spGo.transform.Find("1").localPosition = new Vector3(spGo.transform.Find("1").localPosition.x - 1.2f,spGo.transform.Find("1").localPosition.y, 0);
		}

		//Keyboard GO prefab
		keyboardGo = GameObject.Instantiate(Section_Prefab.transform.Find("Keyboard").gameObject);
		keyboardGo.transform.parent = parentGo.transform;
		// The caption names the place of the first column answered: the tens place for two-digit
		// dividends and the ones place otherwise.
		if(m_currentLevel < 2)
		{
			keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "十位";
		}
		else{
			keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "个位";
		}


	}
	
	// CreateButtonGo is building the keyboard.
	void CreateButtonGo(GameObject p_Go,string name,Vector3 p,string button_name,float hightScale) {
		// Builds a column of ten digit buttons stacked upward from p, spaced by the button
		// sprite's height times hightScale, with 0 taken from the Zero template; all end with
		// colliders off and alpha 0.5, so none of them takes clicks.
		p_Go = new GameObject(name);
		p_Go.transform.parent = parentGo.transform;
		p_Go.transform.position = p;
		
		for (int i = 0; i < 10; i++) {
			GameObject _go;
			if(i == 0)
			{
				_go = Instantiate(Section_Prefab.transform.Find("Zero").gameObject);
			}
			else
			{
				_go = Instantiate(Section_Prefab.transform.Find(button_name).gameObject);
			}
			_go.name = i.ToString();
			_go.transform.position = new Vector3(p.x, (p.y + (i) * Section_Prefab.transform.Find(button_name).GetComponent<SpriteRenderer>().bounds.size.y * hightScale),
			                                      0);
			_go.transform.parent = p_Go.transform;
		}

		foreach(Transform item in p_Go.transform)
		{
			item.GetComponent<PolygonCollider2D>().enabled = false;
			item.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
		}
	}

	#endregion


	#region Mouse clickdown

	// iOSMouseActions is getting the input contents of keyboard.
	void iOSMouseActions(GameObject sender, string eventString) {
		
		// Tablet flow: a press highlights and remembers the object, and a release only counts as
		// an answer on the object that was pressed.
		if ( eventString == "down") {
			MouseEnter(sender);
		}
		
		if ( eventString == "up" && m_obj == sender) {
			MouseDown(sender);
		}
		
		if ( eventString == "exit" && m_obj == sender) {
			MouseExit(sender);
		}
	}


	// MouseActions response to the click event.
	protected override void MouseActions(GameObject sender, string eventString) {
		// Input is dropped entirely while a digit animates, before the base class sees it.
		if (m_duringAnimation) {
			return;
		}

		base.MouseActions(sender, eventString);

		// p_blocked is checked only after the base has handled the event.
		if (p_blocked) {
			return;
		}
		
		if ( sender == p_redo && eventString == "down" && !m_duringAnimation) {
			RedoCurrentTest();
		}

		// Status-bar buttons are left to the base and must not reach the digit handlers.
		if ( sender.transform.parent == p_statusBar.transform ) {
			return;
		}
		
		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString);
			
		} else {
			// On desktop, a press answers at once, hover shows the highlight, and any event other
			// than enter, down or up hides it.
			if (eventString == "enter") {
				MouseEnter(sender);
				
			} else if (eventString == "down") {
				MouseDown(sender);

			} else if (eventString == "up") {

			} else {
				MouseExit(sender);
			}
		}
	}


	// MouseDown the event of clicking mouse.
	private void MouseDown(GameObject sender) {

		// clickNum must rise before StartAnimation reads it to choose the column.
		clickNum++;
		StartCoroutine(StartAnimation(sender));
	}

	// MouseExit is hidden keyboard.
	private void MouseExit(GameObject sender) {
		m_isDown = false;
		m_obj = null;

		sender.transform.Find("Enter").gameObject.SetActive(false);		
	}
	
	
	/// <summary>
	/// MouseEnter is showing the keyboard.
	/// Sender  pass in the name of the current object.
	/// </summary>
	private void MouseEnter(GameObject sender) {
		m_isDown = true;
		m_obj = sender;

		sender.transform.Find("Enter").gameObject.SetActive(true);
	}


	// Whole click animation.
	private IEnumerator StartAnimation(GameObject sender) {
		// Clears the hover highlight and blocks input for the whole sequence; within this
		// coroutine, only the path that opens the next column sets m_duringAnimation back to
		// false.
		MouseExit(sender);
		m_duringAnimation = true;
		// The button name is its digit, e.g. "7" gives num 7.
		int num = int.Parse(sender.name);

		int i = 0;
		// The first click targets column 4 at levels 0 and 1 (the tens digit) and column 3
		// otherwise (the single digit), then moves one column right per correct answer.
		if(m_currentLevel == 0 || m_currentLevel == 1)
		{
			i = 5 - clickNum;
		}
		else 
		{
			i = 4 - clickNum;
		}
		
		// Reads the dividend digit and divisor back from the text meshes; at levels above 1, later
		// columns read the "0" written in when the previous column finished.
		int down_num = int.Parse(whiteBgGo.transform.Find("Down/" + i.ToString()).GetComponent<TextMesh>().text);
		int middle_num = int.Parse(whiteBgGo.transform.Find("Middle").GetComponent<TextMesh>().text);

		keyboardGo.SetActive(false);
	
		//Click animation
		whiteBgGo.transform.Find("Up/" + i.ToString()).GetComponent<TextMesh>().text = sender.name;
		yield return new WaitForSeconds(0.5f);
		// From here, sender is the spGo sprite for this digit, so sender.transform.parent is the
		// column group whose children "1".."n" are the quotient slots.
		sender = spGo.transform.Find(i.ToString() + "/" + sender.name).gameObject;

		foreach(Transform child in whiteBgGo.transform)
		{
			// Lifts the whole written sum 2.3 units to make room; the matching drop happens only
			// when another column follows.
			iTween.MoveTo(child.gameObject,iTween.Hash("y",child.position.y + 2.3f,"easeType","Linear","time",0.5f));
		}
		
		yield return new WaitForSeconds(0.6f);
		
		// A blue copy of the divisor slides down to the working area and carries its branch
		// markers as children.
		GameObject go1 = Instantiate(whiteBgGo.transform.Find("Middle").gameObject);
		go1.transform.position = whiteBgGo.transform.Find("Middle").position;
		go1.transform.GetComponent<TextMesh>().color = new Vector4( 70.0f / 255.0f, 123.0f / 255.0f, 212.0f / 255.0f, 1);
		go1.transform.parent = parentGo.transform;
		go1.transform.localScale = Vector3.one;
		
		GameObject go2 = GameObject.Instantiate(Section_Prefab.transform.Find("LeftLine").gameObject);
		float scale_y = 0.2f;
		go2.transform.localScale = new Vector3(0.5f,scale_y,0);
		go2.transform.position = new Vector3(go1.transform.position.x + 0.5f + go2.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2.0f,
		                                     go1.transform.position.y,0);
		go2.transform.parent = go1.transform;
		
		iTween.MoveTo(go1, iTween.Hash("y", -2.3f, "easeType", "Linear", "time", 0.5f));
		
		yield return new WaitForSeconds(0.5f);
		
		leftLineList = new List<GameObject>();
		
		float distance = go2.transform.GetComponent<SpriteRenderer>().bounds.size.y + 0.1f;
		
		// Fans out one marker per unit of the divisor around the template, spaced by marker height
		// plus 0.1; j = 1 lands lowest and is named middle_num, so marker "1" ends on top. For
		// example, middle_num 3 gives offsets of -1, 0 and +1 times the spacing.
		for (int j = 1; j <= middle_num; j++) {
			GameObject gg = GameObject.Instantiate(go2);
			gg.transform.position = go2.transform.position;
			gg.name = (middle_num + 1 - j).ToString();
			gg.transform.parent = go1.transform;
			leftLineList.Add(gg);
			iTween.MoveTo(gg, iTween.Hash("y",  go2.transform.position.y + (j - middle_num / 2.0f - 0.5f) * distance, "easeType", "Linear", "time", 0.5f));
		}

		// The template is only a pattern; the copies keep the names 1..middle_num that later
		// lookups rely on.
		Destroy(go2);
		
		_go = go1;
		
		//Draw thread
		isDraw = true;
		yield return new WaitForSeconds(0.5f);
		isDraw = false;
		StartCoroutine(DestroyLines());
		yield return new WaitForSeconds(0.5f);
		
		//g2 prefab
		leftLineList = new List<GameObject>();
		
		// Both branches make the same blue copy of the current dividend digit and send it to (5,
		// -0.5).
		if(clickNum == 1)
		{
			go2 = Instantiate(whiteBgGo.transform.Find("Down/" + i.ToString()).gameObject);
			go2.transform.parent = parentGo.transform;
			go2.transform.GetComponent<TextMesh>().color = new Vector4( 70.0f / 255.0f, 123.0f / 255.0f, 212.0f / 255.0f, 1);
			go2.transform.position = whiteBgGo.transform.Find("Down/" + i.ToString()).position;
			iTween.MoveTo(go2, iTween.Hash("x", 5, "y", -0.5f, "easeType", "Linear", "time", 0.5f));
		}
		else
		{
			go2 = Instantiate(whiteBgGo.transform.Find("Down/" + i.ToString()).gameObject);
			go2.transform.parent = parentGo.transform;
			go2.transform.GetComponent<TextMesh>().color = new Vector4( 70.0f / 255.0f, 123.0f / 255.0f, 212.0f / 255.0f, 1);
			go2.transform.position = whiteBgGo.transform.Find("Down/" + i.ToString()).position;
			iTween.MoveTo(go2, iTween.Hash("x", 5, "y", -0.5f, "easeType", "Linear", "time", 0.5f));
		}
		// The partial dividend is N = remainder * 10 + digit; e.g. 75 / 3 leaves remainder 1 after
		// the first column, giving N = 15 at the second.
		go2.transform.GetComponent<TextMesh>().text = (ysNum * 10 + down_num).ToString();
		
		go2.transform.GetComponent<SetSortingOrder>().sortingOrder = 99;
		
		yield return new WaitForSeconds(0.5f);
		
		// Makes one counter per unit of N, cloned from the column's "1" sprite, with scale = 4 /
		// (0.4 * sprite height * N) capped at 1; sorting order falls as j rises, so lower counters
		// draw in front.
		for (int j = 1; j <= ysNum*10+down_num; j++) {
			GameObject gg = GameObject.Instantiate(sender.transform.parent.Find("1").gameObject);
			gg.SetActive(true);
			float defalut_height_scale = 4.0f;
			float scale = defalut_height_scale / (gg.transform.GetComponent<SpriteRenderer>().bounds.size.y * 0.4f * (ysNum * 10 + down_num));
			if(scale > 1.0f)
			{
				scale = 1.0f;
			}
			gg.transform.localScale = new Vector3(scale,scale,0);
			gg.name = j.ToString();
			gg.transform.GetComponent<SpriteRenderer>().sortingOrder = ysNum*10+down_num+3-j;
			gg.transform.position = new Vector3(go2.transform.position.x + gg.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2.0f + 0.5f,
			                                     go2.transform.position.y + (j - (ysNum * 10 + down_num) / 2.0f - 0.5f) * gg.transform.GetComponent<SpriteRenderer>().bounds.size.y * 0.5f,
			                                     0);
			leftLineList.Add(gg);
		}
		// Drawn once rather than per frame, since isDraw stays false here; DestroyLines removes
		// the lines after 0.5 s.
		drawBundleLines(leftLineList, go2);

		StartCoroutine(DestroyLines());

		yield return new WaitForSeconds(0.5f);
		go2.transform.position = new Vector3(5, -4.55f, 0);
		// The copy now shows the part of N used up, floor(N / m) * m; e.g. N = 7 and m = 3 show 6.
		go2.transform.GetComponent<TextMesh>().text = ((ysNum * 10 + down_num) / middle_num * middle_num).ToString();

		//Result from the statistical results from the end of the line
		int h_num = 0;
		// h_num is the number of columns, ceil(N / m), e.g. 3 for N = 7 and m = 3. When N = 0,
		// h_num is 0, the float division gives infinity, and the cap below turns that into 1.
		float scale_x = 0.0f;
		if ((ysNum * 10 + down_num) % middle_num == 0)
		{
			scale_x = 3.5f / (((ysNum * 10 + down_num) / middle_num) * sender.transform.parent.Find("1").GetComponent<SpriteRenderer>().bounds.size.x);
			h_num = (ysNum * 10 + down_num) / middle_num;
		}
		else
		{
			scale_x = 3.5f / (((ysNum * 10 + down_num) / middle_num + 1) * sender.transform.parent.Find("1").GetComponent<SpriteRenderer>().bounds.size.x);
			h_num = (ysNum * 10 + down_num) / middle_num + 1;
		}
		
		// scale_y becomes 0.2 times the LeftLine template height, divided by the counter height,
		// so a counter scaled by it is no taller than a marker; _scale takes the smaller of the
		// two fits, capped at 1.
		scale_y *= Section_Prefab.transform.Find("LeftLine").GetComponent<SpriteRenderer>().bounds.size.y;
		
		scale_y = scale_y / sender.transform.parent.Find("1").GetComponent<SpriteRenderer>().bounds.size.y;
		if(scale_x > 1.0f)
		{
			scale_x = 1.0f;
		}
		
		float _scale = 0.0f;
		if (scale_x > scale_y)
		{
			_scale = scale_y;
		}
		else
		{
			_scale = scale_x;
		}
		
		if(_scale > 1.0f)
		{
			_scale = 1.0f;
		}

		// Deals counter (j-1)*m + k into row k beside marker k, column j, and stops at the first
		// index past the counter count; e.g. N = 7 and m = 3 fill columns 1 and 2 and put counter
		// 7 alone in row 1 of column 3.
		for (int j = 1; j <= h_num; j++) {
			for (int k = 1; k <= middle_num; k++) {
				if((j - 1) * middle_num + k - 1 < leftLineList.Count)
				{
					iTween.MoveTo(leftLineList[(j - 1)*middle_num + (k - 1)], iTween.Hash("y", go1.transform.Find(k.ToString()).position.y,
					                                                                      "x", go1.transform.Find(k.ToString()).position.x +
					                                                                      go1.transform.Find(k.ToString()).GetComponent<SpriteRenderer>().bounds.size.x / 2.0f +
					                                                                      sender.transform.parent.Find("1").GetComponent<SpriteRenderer>().bounds.size.x *
					                                   								  _scale * ((float)j - 0.5f),
					                                                                      "easeType", "Linear", "time", 0.5f));
					iTween.ScaleTo(leftLineList[(j - 1)*middle_num + (k - 1)], iTween.Hash("x", _scale, "y", _scale, "easeType", "Linear", "time", 0.5f));
				}
				else
					break;
			}
		}
		
		yield return new WaitForSeconds(0.7f);
		
		List<GameObject> destroyList = new List<GameObject>();
		
		// Each full group gets a bar 0.3 above its first counter, which sits in row 1 by the top
		// marker, at 95% of the counter width; the bars are queued for removal.
		for (int j = 1; j <= (ysNum * 10 + down_num) / middle_num; j++) {
			GameObject gg = GameObject.Instantiate(Section_Prefab.transform.Find("Line").gameObject);
			gg.transform.position = new Vector3(leftLineList[(j-1)*middle_num].transform.position.x,
			                                    leftLineList[(j-1)*middle_num].transform.position.y + 0.3f,0);
			gg.transform.localScale = new Vector3(leftLineList[(j-1)*middle_num].transform.GetComponent<SpriteRenderer>().bounds.size.x / 
			                                      gg.transform.GetComponent<SpriteRenderer>().bounds.size.x * 0.95f, 0.5f, 0);
			gg.transform.parent = parentGo.transform;
			destroyList.Add(gg);
		}
		
		float g_x;
		// Products of 10 or more are nudged 0.3 left so their two digits line up under the column.
		if((ysNum*10+down_num) / middle_num * middle_num < 10)
		{
			g_x = whiteBgGo.transform.Find("Down/" + i.ToString()).position.x;
		}
		else 
		{
			g_x = whiteBgGo.transform.Find("Down/" + i.ToString()).position.x - 0.3f;
		}
		// Each column's product is written (2 * clickNum - 1) * 0.9 below the dividend row: 0.9
		// down for click 1 and 2.7 down for click 2, which leaves a row for each remainder between
		// them.
		float g_y = whiteBgGo.transform.Find("Down/" + i.ToString()).position.y - (2.0f * clickNum - 1) * 0.9f;
		
		iTween.MoveTo(go2, iTween.Hash("x", g_x, "y", g_y, "easeType", "Linear", "time", 0.5f));
		
		go2.transform.GetComponent<TextMesh>().color = Color.black;
		yield return new WaitForSeconds(0.6f);
		go2.transform.parent = whiteBgGo.transform;
		GameObject go3 = Instantiate(Section_Prefab.transform.Find("Line").gameObject);
		go3.transform.parent = whiteBgGo.transform;
		
		go3.transform.position = new Vector3(go2.transform.position.x, g_y - 0.45f, 0);
		go3.transform.localScale = new Vector3(0.3f, 1, 1);
		
		// Counters past the last full group are the remainder; they shrink into the spot where the
		// remainder is written and are destroyed after the tween.
		for (int j = (ysNum * 10 + down_num) / middle_num * middle_num; j < leftLineList.Count; j++) {
			iTween.MoveTo(leftLineList[j], iTween.Hash("x", whiteBgGo.transform.Find("Down/" + i.ToString()).position.x, "y", go2.transform.position.y - 0.9f,
			                                           "easeType", "Linear", "time", 0.5f));
			iTween.ScaleTo(leftLineList[j], iTween.Hash("x", 0, "y", 0, "easeType", "Linear", "time", 0.5f));
		}
		
		yield return new WaitForSeconds(0.6f);

		for (int j = (ysNum * 10 + down_num) / middle_num * middle_num; j < leftLineList.Count; j++) {
			Destroy(leftLineList[j]);			
		}
		
		GameObject go4 = Instantiate(go2);
		go4.transform.position = new Vector3(whiteBgGo.transform.Find("Down/" + i.ToString()).position.x, go2.transform.position.y - 0.9f, 0);
		// The remainder is N minus the product text, e.g. 7 - 6 = 1.
		go4.transform.GetComponent<TextMesh>().text = ((ysNum * 10 + down_num) - int.Parse(go2.transform.GetComponent<TextMesh>().text)).ToString();
		go4.transform.parent = whiteBgGo.transform;
		go4.transform.localScale = go2.transform.localScale;
		
		GameObject go7 = Instantiate(Section_Prefab.transform.Find("Line").gameObject);
		go7.transform.parent = whiteBgGo.transform;
		go7.transform.localScale = new Vector3(0.1f, 0.5f, 0);
		go7.transform.position = new Vector3(go2.transform.position.x - 0.7f, go2.transform.position.y, 0);

		// Holds one counter per full group, renamed 1..q, to fly to the quotient slots; the name
		// carries clickNum so each column keeps its own holder.
		GameObject go5 = new GameObject("g_" + clickNum);
		go5.transform.parent = parentGo.transform;
		
		// A product of 0 means there are no full groups and nothing to collapse.
		if(int.Parse(go2.transform.GetComponent<TextMesh>().text) != 0)
		{
			// Each group's row-1 counter is kept and reparented to go5; the others slide onto it
			// and are destroyed along with the group bars.
			for (int j = 0; j < (ysNum * 10 + down_num) / middle_num * middle_num; j++) {
				if (j % middle_num != 0) {
					destroyList.Add(leftLineList[j]);
				}
				else {
					leftLineList[j].name = (j / middle_num + 1).ToString();
					leftLineList[j].transform.parent = go5.transform;
					
				}
				iTween.MoveTo(leftLineList[j], iTween.Hash("position", leftLineList[j / middle_num * middle_num].transform.position, "easeType", "Linear", "time", 0.5f));
			}
			
			yield return new WaitForSeconds(0.5f);

			foreach(GameObject item in destroyList)
			{
				Destroy(item);
			}
		}
		
		// Removes the divisor copy together with its branch markers.
		Destroy(go1);
		
		// A quotient digit of 0 shows the column's 0 sprite, since no counters move.
		if ((ysNum * 10 + down_num) / middle_num == 0) {
			spGo.transform.Find(i.ToString() + "/0").gameObject.SetActive(true);
			
		}

		// Each kept counter takes the sorting order, position and full scale of slot j in this
		// column's group.
		for (int j = 1; j <= (ysNum * 10 + down_num) / middle_num; j++) {
			go5.transform.Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder = sender.transform.parent.Find(j.ToString()).GetComponent<SpriteRenderer>().sortingOrder; 
			iTween.MoveTo(go5.transform.Find(j.ToString()).gameObject, iTween.Hash("position", sender.transform.parent.Find(j.ToString()).position, "easeType", "Linear", "time", 0.5f));
			iTween.ScaleTo(go5.transform.Find(j.ToString()).gameObject, iTween.Hash("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
		}
		
		yield return new WaitForSeconds(0.5f);
		
		// Typed digit larger than the true quotient digit: a copy showing the correct digit drops
		// from above the column into the Up slot, the typed digit slides right and falls while
		// turning, and the attempt ends as failed.
		if (num > ((ysNum * 10 + down_num) / middle_num)) {
			
			iTween.ScaleTo(parentGo.transform.Find("Ground").gameObject, iTween.Hash("x", 1, "time", 0.2f));
			
			yield return new WaitForSeconds(0.3f);
			
			GameObject gg1 = Instantiate(whiteBgGo.transform.Find("Up/" + i.ToString()).gameObject);
			gg1.transform.GetComponent<TextMesh>().text = ((ysNum * 10 + down_num) / middle_num).ToString();
			gg1.transform.position = new Vector3(sender.transform.parent.position.x, 3.1f, 0);
			gg1.transform.parent = whiteBgGo.transform.Find("Up");
			iTween.MoveTo(gg1, iTween.Hash("x", whiteBgGo.transform.Find("Up/" + i.ToString()).position.x - 0.6f, "y",
			                               whiteBgGo.transform.Find("Up/" + i.ToString()).position.y, "easeType", "Linear", "time", 0.5f));
			
			yield return new WaitForSeconds(0.5f);
			
			iTween.MoveTo(gg1, iTween.Hash("position", whiteBgGo.transform.Find("Up/" + i.ToString()).position, "easeType", "Linear", "time", 0.2f));
			iTween.RotateTo(gg1, iTween.Hash("z", -18.0f, "time", 0.2f));
			
			
			iTween.MoveTo(whiteBgGo.transform.Find("Up/" + i.ToString()).gameObject, iTween.Hash("x", whiteBgGo.transform.Find("Up/" + i.ToString()).position.x + 0.6f, 
			                                                                                     "y", -4.9f, "easeType", "Linear", "time", 0.7f));
			iTween.RotateTo(whiteBgGo.transform.Find("Up/" + i.ToString()).gameObject, iTween.Hash("z", -90.0f, "time", 0.4f));
			
			yield return new WaitForSeconds(0.3f);
			
			iTween.RotateTo(gg1, iTween.Hash("z", 0, "time", 0f));

			m_currentTestIsCorrect = false;

			// p_beaconMiddle moves to the column of the wrong digit; m_duringAnimation is not
			// cleared on this path, and BuildSectionUI is where it is reset.
			p_beaconMiddle.transform.position = new Vector3(whiteBgGo.transform.Find("Up/" + i.ToString()).position.x, 0, 0);
			Finish();
			yield break;
			
		}
		else if (num < ((ysNum * 10 + down_num) / middle_num)) {
			
			// Typed digit too small: same correction sequence as above, with an extra 0.5 s pause
			// before failing.
			iTween.ScaleTo(parentGo.transform.Find("Ground").gameObject, iTween.Hash("x", 1, "time", 0.2f));
			
			yield return new WaitForSeconds(0.3f);
			
			GameObject gg1 = Instantiate(whiteBgGo.transform.Find("Up/" + i.ToString()).gameObject);
			gg1.transform.GetComponent<TextMesh>().text = ((ysNum * 10 + down_num) / middle_num).ToString();
			gg1.transform.position = new Vector3(sender.transform.parent.position.x, 3.1f, 0);
			gg1.transform.parent = whiteBgGo.transform.Find("Up");
			iTween.MoveTo(gg1, iTween.Hash("x", whiteBgGo.transform.Find("Up/" + i.ToString()).position.x - 0.6f, "y",
			                               whiteBgGo.transform.Find("Up/" + i.ToString()).position.y, "easeType", "Linear", "time", 0.5f));
			
			yield return new WaitForSeconds(0.5f);
			
			iTween.MoveTo(gg1, iTween.Hash("position", whiteBgGo.transform.Find("Up/" + i.ToString()).position, "easeType", "Linear", "time", 0.2f));
			iTween.RotateTo(gg1, iTween.Hash("z", -18.0f, "time", 0.2f));
			
			
			iTween.MoveTo(whiteBgGo.transform.Find("Up/" + i.ToString()).gameObject, iTween.Hash("x", whiteBgGo.transform.Find("Up/" + i.ToString()).position.x + 0.6f, 
			                                                                                     "y", -4.9f, "easeType", "Linear", "time", 0.7f));
			iTween.RotateTo(whiteBgGo.transform.Find("Up/" + i.ToString()).gameObject, iTween.Hash("z", -90.0f, "time", 0.4f));
			
			yield return new WaitForSeconds(0.3f);
			
			iTween.RotateTo(gg1, iTween.Hash("z", 0, "time", 0f));
			
			yield return new WaitForSeconds(0.5f);
			
			m_currentTestIsCorrect = false;

			p_beaconMiddle.transform.position = new Vector3(whiteBgGo.transform.Find("Up/" + i.ToString()).position.x, 0, 0);
			Finish();
			yield break;
			
		}
		else 
		{
			// Correct digit: the remainder becomes ysNum for the next column.
			ysNum = int.Parse(go4.transform.GetComponent<TextMesh>().text);
			
			// go6 sits right of the remainder as the brought-down digit. It holds the next
			// dividend digit if one exists; at levels 2 and up it is forced to 0 while a decimal
			// column follows and is left blank on their last column.
			GameObject go6 = Instantiate(go4);
			go6.transform.position = new Vector3(go4.transform.position.x + 0.6f, go4.transform.position.y, 0);
			go6.transform.parent = whiteBgGo.transform;
			go6.transform.localScale = go4.transform.localScale;
			
			if(i - 1 > 0)
			{
				go6.transform.GetComponent<TextMesh>().text = whiteBgGo.transform.Find("Down/" + (i-1).ToString()).GetComponent<TextMesh>().text;
			}

			if((m_currentLevel == 2 && clickNum < 2) || (m_currentLevel > 2 && clickNum < 3))
			{			
				go6.transform.GetComponent<TextMesh>().text = "0";
			}
			else if(m_currentLevel > 1)
			{
				go6.transform.GetComponent<TextMesh>().text = null;
			}

			// A problem has two columns at levels 0 to 2 and three at levels 3 and 4. While
			// clickNum + 1 stays under that count the next column opens; otherwise the problem
			// finishes as correct. For example, at level 2, 7 / 2 gives 3 r 1 on click 1, then 10
			// / 2 = 5 on click 2, which ends it.
			m_currentTestIsCorrect = true;
			
			//Determine whether the full title
			if (((m_currentLevel == 0 || m_currentLevel == 1) && clickNum + 1 < 3) ||
			    (m_currentLevel == 2 && clickNum + 1 < 3) ||
			    ((m_currentLevel == 3 || m_currentLevel == 4) && clickNum + 1< 4)) {
				
				// Opens the next column: the highlight moves to column i - 1, levels above 1 write
				// a 0 into that dividend slot and show the decimal points after the first column,
				// and the sum drops back 2.3 units.
				leftLineList = new List<GameObject>();
				
				whiteBgGo.transform.Find("Up/" + i.ToString()).GetComponent<TextMesh>().color = new Vector4(167.0f / 255.0f, 1, 105.0f / 255.0f, 1);

				whiteBgGo.transform.Find("Up/Bg").transform.position = whiteBgGo.transform.Find("Up/" + (i-1).ToString()).position;

				if(m_currentLevel > 1)
				{
					whiteBgGo.transform.Find("Down/" + (i - 1).ToString()).GetComponent<TextMesh>().text = "0";
				}
				if(clickNum == 1 && m_currentLevel > 1)
				{
					whiteBgGo.transform.Find("Down/Point").gameObject.SetActive(true);
					whiteBgGo.transform.Find("Up/Point").gameObject.SetActive(true);
				}

				foreach(Transform child in whiteBgGo.transform)
				{
					iTween.MoveTo(child.gameObject,iTween.Hash("y",child.position.y - 2.3f,"easeType","Linear","time",0.5f));
				}
				
				yield return new WaitForSeconds(0.6f);
				
				// The caption names the place of column i - 1, the next one to answer: ones after
				// column 4, tenths after 3, hundredths after 2.
				if(i == 2)
				{
					keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "百分位";
				}
				else if(i == 3)
				{
					keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "十分位";
				}
				else if(i == 4)
				{
					keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "个位";
				}

				keyboardGo.transform.Find("Arrow").position = new Vector3(whiteBgGo.transform.Find("Up/Bg").position.x,
				                                                          keyboardGo.transform.Find("Arrow").position.y,0);
				// This is the only point where the coroutine hands input back.
				keyboardGo.SetActive(true);

				m_duringAnimation = false;
			}
			else
			{
				// Last column answered: the digit is marked, the highlight hidden, and Finish
				// records success while m_duringAnimation stays set.
				iTween.ScaleTo(parentGo.transform.Find("Ground").gameObject, iTween.Hash("x", 1, "time", 0.2f));

				yield return new WaitForSeconds(0.3f);

				whiteBgGo.transform.Find("Up/" + i.ToString()).GetComponent<TextMesh>().color = new Vector4(167.0f / 255.0f, 1, 105.0f / 255.0f, 1);
                whiteBgGo.transform.Find("Up/Bg").gameObject.SetActive(false);

				Finish();
				yield break;
			}
		}

	}

	#endregion


	#region Draw straight line

	private void drawBundleLines(List<GameObject> array, GameObject go) {
		// Removes the previous set first, then leaves one line per object in the list, running
		// from 0.3 right of go to that object's left edge, 0.05 wide, in blue.
		for (int i = 0; i < ListLines.Count; i++) {
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
		for (int i = 0; i < array.Count; i++) {
			linePoints[0] = new Vector2(go.transform.position.x + 0.3f, go.transform.position.y);
			linePoints[1] = new Vector2(array[i].transform.position.x - array[i].transform.GetComponent<SpriteRenderer>().bounds.size.x / 2.0f, array[i].transform.position.y);
			line = new VectorLine("Line", linePoints, null, 0.05f);
			line.SetColor(new Vector4( 73.0f / 255.0f, 122.0f / 255.0f, 213.0f / 255.0f, 1));
			line.Draw();
			ListLines.Add(line);
		}
		// The first call after DestroyLines switches the VectorCanvas object, when present, to
		// world space at sorting order 2; the draw flag keeps this from repeating every frame.
		if(GameObject.Find("VectorCanvas")&&!draw){
			draw = true;
			GameObject go1 = GameObject.Find("VectorCanvas");
			go1.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			go1.GetComponent<Canvas>().sortingOrder = 2;
		}
	}

	private IEnumerator DestroyLines() {
		// Sets the animation flag so input stays blocked while the lines are being removed.
		m_duringAnimation = true;
		yield return new WaitForSeconds(0.5f);
		// Clearing draw lets the next drawBundleLines set the canvas up again; ListLines itself is
		// emptied in drawBundleLines.
		draw = false;
		VectorLine.Destroy(ListLines);
	}

	#endregion


	#region Finish

	private void Finish() {
		// On success the test index advances and progress is its share of m_maxTest, e.g. 3 / 5 =
		// 0.6 after the third pass; on failure m_currentTest stays put.
		if (m_currentTestIsCorrect) {
			m_currentTest++;

			float progress = (float)(m_currentTest) / (float)(m_maxTest);
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		} else {
			UpdatePlayerOnFailure();
			
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second, then calls OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure() {
		yield return new WaitForSeconds(1.0f);
		
		OnTestFinished();
	}

	/// <summary>
	/// Forwards to the base implementation unchanged.
	/// </summary>
	private void UpdatePlayerOnFailure() {
		base.UpdatePlayerOnFailure();
	}

	#endregion


	#region NewTest

	// NewTest destroy some gameobject.
	protected override void NewTest() {
		// Destroying parentGo removes the whole layout, counters and written work included;
		// BuildSectionUI then rebuilds from the pair at m_currentTest.
		Destroy(parentGo);
		Destroy(barBgGo);
		BuildSectionUI();
	}

	// RedoCurrentTest is redo.
	private void RedoCurrentTest() {

		if (m_duringAnimation) {
			return;
		}

		if (m_confirmedResult) {
			MouseExit(m_confirmedResult);
		}
		
		// Rebuilds the same problem, since m_currentTest is untouched and the number arrays are
		// not regenerated.
		ChangeiOSConfirmButton(false);

		m_currentTestIsCorrect = false;
		NewTest();
	}

	#endregion

	private void InitBarrier()
	{

	}
}
