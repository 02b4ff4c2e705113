/*
 * Runs a drag-and-drop proportion exercise. Each test shows X over a left denominator, equal to a
 * right-hand fraction, and the player moves numbers between cells until X stands alone on the left
 * in the form of a hidden answer. Start draws random operands for all seven tests once, and
 * BuildSectionUI builds the working expression and the answer expression for the test at
 * m_currentTest. MouseActions drives dragging, with Update making the clone follow the pointer. A
 * release over another cell makes BuildNewNum merge the two numbers as "target x moved". The check
 * button runs MyAnimation, which compares the built right side with the answer and calls Finish,
 * while m_duringAnimation and m_controlRedo gate input throughout.
 */
using UnityEngine;
using System.Collections;

public class ToSolveTheProportionManager : SectionManager 
{
	GameObject				m_buildBg;
	GameObject				m_expression;
	/// <summary>
	/// On tablets, the cell pressed with "down". A cell's "up" counts only while this is set, and
	/// an "exit" from that same cell clears it.
	/// </summary>
	GameObject				m_iosClick;
	/// <summary>
	/// Clone of the pressed cell that is dragged around. It is created on "down" and destroyed when
	/// a missed drop is undone or when BuildNewNum finishes.
	/// </summary>
	GameObject				m_tempObject;
	GameObject				m_num;
	/// <summary>
	/// Answer layout built 3.5 units below the working expression. It stays inactive until the
	/// check, and its RightUp and RightDown texts are the exact strings the player's result must
	/// equal.
	/// </summary>
	GameObject				m_correctExpression;
	/// <summary>
	/// On tablets, the check button pressed with "down". Its "up" fires the check only while this
	/// is set.
	/// </summary>
	GameObject				m_iosObj;
	
	Sprite					m_BGPrefab;
	GameObject				m_buildBgPrefab;	
	GameObject				m_expressionPrefab;
	GameObject				m_numPrefab;
	
	int						m_currentTest;
	int						m_maxTest = 7;
	/// <summary>
	/// Set by MyAnimation or RedoCurrentTest before Finish reads it.
	/// </summary>
	bool					m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions ignores every event.
	/// </summary>
	bool					m_duringAnimation;
	
	int						m_currentLevel;
	/// <summary>
	/// While true, the return, info and gold buttons are ignored and redo does nothing. It is set
	/// during drop and check animations.
	/// </summary>
	bool					m_controlRedo = false;
	
	/// <summary>
	/// Operand arrays with one slot per test, indexed by m_currentTest. The arrays ending in 0 hold
	/// fraction denominators and are filled only for fraction tests, so they stay 0 for the others.
	/// </summary>
	float[]					m_rightUpNum;
	float[]					m_leftDownNum;
	float[]					m_rightDownNum;
	
	float[]					m_rightUpNum0;
	float[]					m_leftDownNum0;
	float[]					m_rightDownNum0;
	/// <summary>
	/// Per-test value from 0 to 9. When the level is 3, its remainder mod 3 picks the number kind
	/// for that test.
	/// </summary>
	int[]					m_randomNum;
	
	/// <summary>
	/// While true, Update moves m_sender, which is the dragged clone, to the pointer.
	/// </summary>
	bool					m_controlUpdate = false;
	GameObject				m_sender;
	
	/// <summary>
	/// Index in Choice of the cell the clone was dropped on. BuildNewNum reads it later.
	/// </summary>
	int						m_choiceNum;	
	/// <summary>
	/// Successful drops in the current test. Integer tests shrink merged text only from the second
	/// drop on.
	/// </summary>
	int						m_moveTimes;
	/// <summary>
	/// Set once an "X" token is found on the built right side, which makes the check fail. Only
	/// NewTest clears it.
	/// </summary>
	bool					m_rightOrWrong;
	
	/// <summary>
	/// The call order matters. LoadFont edits a prefab loaded by LoadAssetBundle, and
	/// BuildSectionUI reads the level and the operand arrays that InitGameVariables creates.
	/// </summary>
	void Start ()
	{
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();
		
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	void Update ()
	{
		if (m_controlUpdate){
			Vector3 tempVec = Input.mousePosition;
			// Using minus the camera's z as the depth maps the pointer onto the z = 0 plane for a
			// camera on the z axis facing +z.
			tempVec.z = -Camera.main.transform.position.z;
			tempVec = Camera.main.ScreenToWorldPoint(tempVec);
			
			m_sender.transform.position = tempVec;
		}
	}	

	protected override void LoadAssetBundle()
	{
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("Bg_section1");
		m_buildBgPrefab = p_assetBundle.LoadAsset<GameObject>("Section3_Bg");
		m_expressionPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Expression");
		m_numPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_Num");
	}
	
	protected void LoadFont()
	{
		Font tempFont = ResourceManager.Instance.defaultChineseFont;
		
		// The font is set on the prefab itself, so every later instance, including rebuilds by
		// NewTest, carries it. The renderer needs the font's material for the TextMesh glyphs to
		// show.
		m_buildBgPrefab.transform.Find ("Desription").GetComponent<TextMesh>().font = tempFont;
		m_buildBgPrefab.transform.Find ("Desription").GetComponent<MeshRenderer>().material = tempFont.material;
	}
	
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_leftDownNum = new float[m_maxTest];
		m_rightUpNum = new float[m_maxTest];
		
		m_rightDownNum = new float[m_maxTest];
		m_leftDownNum0 = new float[m_maxTest];
		m_rightUpNum0 = new float[m_maxTest];
		
		m_rightDownNum0 = new float[m_maxTest];
		m_randomNum = new int[m_maxTest];
		
		// Unity's int Random.Range excludes the upper bound, so kinds run 0 to 9, left
		// denominators 2 to 9 and the other operands 1 to 9. For example, with level 3 and a drawn
		// 7, 7 % 3 = 1 selects the tenths branch.
		for (int i = 0;i < m_maxTest;i++){
			m_randomNum[i] = Random.Range (0, 10);
			
			if (m_currentLevel == 0 || (m_currentLevel == 3 && m_randomNum[i]%3 == 0)){
				m_leftDownNum[i] = Random.Range(2, 10);
				m_rightUpNum[i] = Random.Range(1, 10);
				m_rightDownNum[i] = Random.Range(1, 10);
			} else if (m_currentLevel == 1 || (m_currentLevel == 3 && m_randomNum[i]%3 == 1)){
				// Tenths run from 0.2 to 0.9 on the left and from 0.1 to 0.9 elsewhere. The 1.0f
				// factor turns the division into float division, which keeps the tenths from
				// truncating to 0.
				m_leftDownNum[i] = Random.Range(2, 10)*1.0f/10;
				m_rightUpNum[i] = Random.Range(1, 10)*1.0f/10;
				m_rightDownNum[i] = Random.Range(1, 10)*1.0f/10;
			} else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum[i]%3 == 2)){
				m_leftDownNum[i] = Random.Range(2, 10);
				m_rightUpNum[i] = Random.Range(1, 10);
				m_rightDownNum[i] = Random.Range(1, 10);
				
				// Fraction denominators range from 2 to 9.
				m_leftDownNum0[i] = Random.Range(2, 10);
				m_rightUpNum0[i] = Random.Range(2, 10);
				m_rightDownNum0[i] = Random.Range(2, 10);
			}
		}
	}
	
	/// <summary>
	/// Builds both expressions for m_currentTest only. NewTest calls it again for each new or
	/// redone test.
	/// </summary>
	protected override void BuildSectionUI()
	{
		GameObject.Find ("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		
		p_player.transform.position = new Vector3 (p_player.transform.position.x, -3.6f, 0f);
		
		m_buildBg = Instantiate(m_buildBgPrefab);
		m_buildBg.name = "BuildBg";
		
		m_expression = Instantiate(m_expressionPrefab);
		m_expression.name = "Expression";
		m_expression.transform.position = m_buildBg.transform.position;
		
		m_expression.transform.Find("Choice/LeftUp/Num").GetComponent<TextMesh>().text = "X";
		// Integer and tenth tests share the plain layout. For example, with leftDown 4, rightUp 3
		// and rightDown 5, the cells read X, 4, 3 and 5.
		if (m_currentLevel == 0 || m_currentLevel == 1 || (m_currentLevel == 3 && m_randomNum[m_currentTest]%3 == 0) || (m_currentLevel == 3 && m_randomNum[m_currentTest]%3 == 1)){
			m_expression.transform.Find("Choice/LeftDown/Num").GetComponent<TextMesh>().text = m_leftDownNum[m_currentTest].ToString();
			m_expression.transform.Find("Choice/RightUp/Num").GetComponent<TextMesh>().text = m_rightUpNum[m_currentTest].ToString();
			m_expression.transform.Find("Choice/RightDown/Num").GetComponent<TextMesh>().text = m_rightDownNum[m_currentTest].ToString();
		} else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum[m_currentTest]%3 == 2)){
			// Fractions are shown as "n/d", such as "3/4". MyAnimation later splits these texts on
			// '/' and 'x'.
			m_expression.transform.Find("Choice/LeftDown/Num").GetComponent<TextMesh>().text = m_leftDownNum[m_currentTest].ToString()+"/"+m_leftDownNum0[m_currentTest].ToString();
			m_expression.transform.Find("Choice/RightUp/Num").GetComponent<TextMesh>().text = m_rightUpNum[m_currentTest].ToString()+"/"+m_rightUpNum0[m_currentTest].ToString();
			m_expression.transform.Find("Choice/RightDown/Num").GetComponent<TextMesh>().text = m_rightDownNum[m_currentTest].ToString()+"/"+m_rightDownNum0[m_currentTest].ToString();
		}
		
		m_correctExpression = Instantiate(m_expressionPrefab);
		m_correctExpression.name = "CorrectExpression";
		m_correctExpression.transform.position = m_buildBg.transform.position - new Vector3(0f, 3.5f, 0f);
		
		m_correctExpression.transform.Find("Choice/LeftUp/Num").GetComponent<TextMesh>().text = "X";
		m_correctExpression.transform.Find("Choice/LeftDown/Num").gameObject.SetActive(false);
		if (m_currentLevel == 0 || m_currentLevel == 1 || (m_currentLevel == 3 && m_randomNum[m_currentTest]%3 == 0) || (m_currentLevel == 3 && m_randomNum[m_currentTest]%3 == 1)){
			// The answer puts X alone over rightUp x leftDown and rightDown, which gives "3x4"
			// over "5" in the example. Putting rightUp first matches BuildNewNum's "target x
			// moved" order when the left denominator is dropped on RightUp, and MyAnimation
			// demands identical strings.
			m_correctExpression.transform.Find("Choice/RightUp/Num").GetComponent<TextMesh>().text = m_rightUpNum[m_currentTest].ToString()+"x"+m_leftDownNum[m_currentTest].ToString();
			m_correctExpression.transform.Find("Choice/RightDown/Num").GetComponent<TextMesh>().text = m_rightDownNum[m_currentTest].ToString();
		} else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum[m_currentTest]%3 == 2)){
			m_correctExpression.transform.Find("Choice/RightUp/Num").GetComponent<TextMesh>().text = m_rightUpNum[m_currentTest].ToString()+"/"+m_rightUpNum0[m_currentTest].ToString()+"x"+m_leftDownNum[m_currentTest].ToString()+"/"+m_leftDownNum0[m_currentTest].ToString();
			m_correctExpression.transform.Find("Choice/RightDown/Num").GetComponent<TextMesh>().text = m_rightDownNum[m_currentTest].ToString()+"/"+m_rightDownNum0[m_currentTest].ToString();
		}
		
		// Turns off sprite, collider and mouse handling on the first four Choice children, so the
		// answer can be seen but not dragged.
		for (int i = 0;i < 4;i++){
			m_correctExpression.transform.Find("Choice").GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
			m_correctExpression.transform.Find("Choice").GetChild(i).GetComponent<BoxCollider2D>().enabled = false;
			m_correctExpression.transform.Find("Choice").GetChild(i).GetComponent<OnMouseAction>().enabled = false;
		}
		m_correctExpression.transform.Find("LeftLine").gameObject.SetActive(false);
		// X takes the fraction line's place, the same move MyAnimation makes on the working
		// expression once its left denominator reads "1".
		m_correctExpression.transform.Find("Choice/LeftUp").position = m_correctExpression.transform.Find("LeftLine").position;
		
		m_correctExpression.SetActive(false);
		
		// Kept inactive and shown only in the middle of a merge by BuildNewNum.
		m_num = Instantiate (m_numPrefab);
		m_num.name = "Num";
		m_num.SetActive(false);
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		if (m_duringAnimation){
			return;
		}
		
		if (m_controlRedo){
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold){
				return;
			}
		}

		// Base handling runs first, and once p_blocked is set nothing below reacts.
		base.MouseActions(sender, eventString);
		
		if (p_blocked) {
			return;
		}	

		if (sender == p_redo) {
			if (eventString == "down" && !m_controlRedo){
				RedoCurrentTest();
			}
		}

		for (int i = 0;i < m_expression.transform.Find("Choice").childCount;i++){
			// Hover highlight is shown only off tablets.
			if (sender == m_expression.transform.Find("Choice").GetChild(i).gameObject && eventString == "enter" && !ResourceManager.Instance.isTablet){
				m_expression.transform.Find("Choice").GetChild(i).Find("Enter").gameObject.SetActive(true);
			}
			
			if (sender == m_expression.transform.Find("Choice").GetChild(i).gameObject && eventString == "exit"){
				m_expression.transform.Find("Choice").GetChild(i).Find("Enter").gameObject.SetActive(false);
				
				if (ResourceManager.Instance.isTablet && m_iosClick == sender){
					m_iosClick = null;
				}
			}
			
			// A "down" on a cell starts a drag on either platform.
			if ((sender == m_expression.transform.Find("Choice").GetChild(i).gameObject && eventString == "down" && !ResourceManager.Instance.isTablet) || ((sender == m_expression.transform.Find("Choice").GetChild(i).gameObject && eventString == "down" && ResourceManager.Instance.isTablet))){
				m_duringAnimation = true;
				// m_duringAnimation blocks further events until Sleep resumes after 0.01 s.
				StartCoroutine(Sleep());
				
				// The clone comes from the prefab child rather than the live cell and then takes
				// the live text. The live cell shows "1" while its value is carried, which is how
				// an emptied cell reads in the check.
				m_tempObject = Instantiate(m_expressionPrefab.transform.Find("Choice").GetChild(i).gameObject);
				
				m_tempObject.transform.Find("Num").GetComponent<TextMesh>().text = m_expression.transform.Find("Choice").GetChild(i).Find("Num").GetComponent<TextMesh>().text;
				m_expression.transform.Find("Choice").GetChild(i).Find("Num").GetComponent<TextMesh>().text = "1";
				m_tempObject.GetComponent<SpriteRenderer>().sortingOrder = 8;
				
				// Swaps in a fresh SetSortingOrder at 9, so the number draws above the clone's
				// sprite at 8.
				Destroy(m_tempObject.transform.Find("Num").GetComponent<SetSortingOrder>());
				
				m_tempObject.transform.Find("Num").gameObject.AddComponent<SetSortingOrder>();
				m_tempObject.transform.Find("Num").GetComponent<SetSortingOrder>().sortingOrder = 9;
				
				m_expression.transform.Find("Choice").GetChild(i).Find("Enter").gameObject.SetActive(true);
				
				if (ResourceManager.Instance.isTablet){
					m_iosClick = sender;
				}
				
				// No cell takes mouse input while a drag is under way.
				for (int j = 0;j < m_expression.transform.Find("Choice").childCount;j++){
					m_expression.transform.Find("Choice").GetChild(j).GetComponent<BoxCollider2D>().enabled = false;
					m_expression.transform.Find("Choice").GetChild(j).GetComponent<OnMouseAction>().enabled = false;
				}
				
				m_sender = m_tempObject;
				iTween.ShakePosition(m_tempObject, iTween.Hash("x", 0.05f, "y", 0.05f, "time", 0.1f));
				m_controlUpdate = true;
			}

			// A tablet release counts only while m_iosClick still holds a pressed cell.
			if ((sender == m_expression.transform.Find("Choice").GetChild(i).gameObject && eventString == "up" && !ResourceManager.Instance.isTablet) || ((sender == m_expression.transform.Find("Choice").GetChild(i).gameObject && eventString == "up" && ResourceManager.Instance.isTablet && m_iosClick))){
				if (ResourceManager.Instance.isTablet){
					m_iosClick = null;
				}
				
				m_duringAnimation = true;
				m_controlRedo = true;
				
				m_controlUpdate = false;
				Vector3 tempPos = m_tempObject.transform.position;
				Vector3 holder;
				// The first cell's renderer bounds serve as the hit box size for every cell.
				float tempX = m_expression.transform.Find("Choice").GetChild(0).GetComponent<Renderer>().bounds.size.x;
				float tempY = m_expression.transform.Find("Choice").GetChild(0).GetComponent<Renderer>().bounds.size.y;
				
				for (int j = 0;j < m_expression.transform.Find("Choice").childCount;j++){
					holder = m_expression.transform.Find("Choice").GetChild(j).position;
					
					// The drop point must lie strictly inside another cell's box, and the first
					// such cell wins. For example, a cell 2 wide centred at x = 1 accepts 0 < x <
					// 2, while the dragged cell itself is skipped.
					if (j != i && tempPos.x > holder.x-(tempX*0.5f) && tempPos.x < holder.x+(tempX*0.5f) && tempPos.y > holder.y-(tempY*0.5f) && tempPos.y < holder.y+(tempY*0.5f)){
						m_tempObject.transform.position = holder;
						
						m_choiceNum = j;
						
						break;
					}
					
					// Until a hit is found, the clone goes back onto its own cell, so a miss
					// leaves it there.
					m_tempObject.transform.position = sender.transform.position;
				}
				
				// A clone still sitting on its own cell means no target was hit. The original text
				// is restored, input reopens and m_moveTimes is unchanged.
				if (sender.transform.position == m_tempObject.transform.position){
					for (int j = 0;j < m_expression.transform.Find("Choice").childCount;j++){
						m_expression.transform.Find("Choice").GetChild(j).GetComponent<BoxCollider2D>().enabled = true;
						m_expression.transform.Find("Choice").GetChild(j).GetComponent<OnMouseAction>().enabled = true;
					}
					
					m_expression.transform.Find("Choice").GetChild(i).Find("Enter").gameObject.SetActive(false);
					m_expression.transform.Find("Choice").GetChild(i).Find("Num").GetComponent<TextMesh>().text = m_tempObject.transform.Find("Num").GetComponent<TextMesh>().text;
					
					Destroy(m_tempObject);
					StartCoroutine(Sleep());
				} else {
					m_moveTimes++;
					StartCoroutine(BuildNewNum());
				}
			}
		}
		
		if (sender == m_buildBg.transform.Find("Button").gameObject) {
			if (eventString == "enter" && !ResourceManager.Instance.isTablet){
				m_buildBg.transform.Find("Button/Enter").gameObject.SetActive(true);
			}
			
			if (eventString == "exit"){
				m_buildBg.transform.Find("Button/Enter").gameObject.SetActive(false);
				
				if (ResourceManager.Instance.isTablet && m_iosObj == sender){
					m_iosObj = null;
				}
			}

			if (ResourceManager.Instance.isTablet && eventString == "down") {
				m_buildBg.transform.Find("Button/Enter").gameObject.SetActive(true);
				m_iosObj = sender;
			}

			if ((eventString == "down" && !ResourceManager.Instance.isTablet) || (eventString == "up" && ResourceManager.Instance.isTablet && m_iosObj)) {
				m_duringAnimation = true;
				
				if (ResourceManager.Instance.isTablet){
					m_iosObj = null;
				}
				
				m_controlRedo = true;
				StartCoroutine (MyAnimation());
			}
		}
	}
	
	/// <summary>
	/// Reopens input and the guarded buttons after a short wait that lasts at least one frame.
	/// </summary>
	IEnumerator Sleep()
	{
		yield return new WaitForSeconds(0.01f);
		
		m_duringAnimation = false;
		m_controlRedo = false;
	}
	
	/// <summary>
	/// m_currentTest is unchanged, so the same operands reappear.
	/// </summary>
	void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Destroy takes effect at the end of the frame, but BuildSectionUI repoints every field at
	/// fresh instances first. The per-test counters and flags are then reset.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_buildBg);
		Destroy(m_expression);
		Destroy(m_correctExpression);
		Destroy(m_num);
		
		BuildSectionUI();
		
		m_duringAnimation = false;
		m_controlRedo = false;
		m_moveTimes = 0;
		m_rightOrWrong = false;
	}
	
	/// <summary>
	/// Forwards to the base class implementation.
	/// </summary>
	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Only a correct test advances m_currentTest.
	/// </summary>
	void Finish()
	{
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// The cast comes before the division, so 3 of 7 gives about 0.43 rather than 0.
			float statusBar = (float) m_currentTest / m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(statusBar);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Waits one second and then calls OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure() 
	{
		yield return new WaitForSeconds(1f);
		
		OnTestFinished();
	}
	
	/// <summary>
	/// Merge sequence for a successful drop: slide the clone 1.7 right, hide its sprite and show
	/// m_num, fade the clone, m_num and the target's number, then rewrite the target and reopen
	/// input.
	/// </summary>
	IEnumerator BuildNewNum()
	{
		iTween.MoveTo(m_tempObject, iTween.Hash("x", m_tempObject.transform.position.x + 1.7f, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds(0.5f);
		
		m_tempObject.GetComponent<SpriteRenderer>().enabled = false;
		
		m_num.SetActive(true);
		m_num.transform.position = m_tempObject.transform.position - new Vector3(0.7f, 0f, 0f);
		yield return new WaitForSeconds(0.3f);
		
		iTween.ColorTo(m_num, iTween.Hash("a", 0, "time", 0.5f));
		iTween.ColorTo(m_tempObject, iTween.Hash("a", 0, "time", 0.5f));
		iTween.ColorTo(m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").gameObject, iTween.Hash("a", 0, "time", 0.5f));
		yield return new WaitForSeconds(0.55f);
		string m_one = m_tempObject.transform.Find("Num").GetComponent<TextMesh>().text;
		string m_two = m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text;
		
		// The faded target text is made opaque black again before its new value is shown, with the
		// Vector4 converting to a Color.
		m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<MeshRenderer>().material.color = new Vector4(0f, 0f, 0f, 1f);
		// For example, target "3" with carried "4" becomes "3x4".
		m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").GetComponent<TextMesh>().text = m_two + "x" + m_one;
		
		if (m_currentLevel == 0 ||  (m_currentLevel == 3 && m_randomNum[m_currentTest]%3 == 0)){
			if (m_moveTimes > 1){
				m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").localScale = m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").localScale*0.75f;
				// The matching answer cell is scaled by the same factor, so both texts stay the
				// same size.
				m_correctExpression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").localScale = m_correctExpression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").localScale*0.75f;
			}
		} else if (m_currentLevel == 1 ||  (m_currentLevel == 3 && m_randomNum[m_currentTest]%3 == 1)) {
			m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").localScale = m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").localScale*0.63f;
			m_correctExpression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").localScale = m_correctExpression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").localScale*0.63f;
		} else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum[m_currentTest]%3 == 2)){
			m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").localScale = m_expression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").localScale*0.63f;
			m_correctExpression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").localScale = m_correctExpression.transform.Find("Choice").GetChild(m_choiceNum).Find("Num").localScale*0.63f;
		}
		
		yield return new WaitForSeconds(0.3f);
		
		// Input and the guarded buttons reopen only after the whole merge.
		m_duringAnimation = false;
		m_controlRedo = false;
		
		Destroy(m_tempObject);
		
		for (int i = 0;i < m_expression.transform.Find("Choice").childCount;i++){
			m_expression.transform.Find("Choice").GetChild(i).GetComponent<BoxCollider2D>().enabled = true;
			m_expression.transform.Find("Choice").GetChild(i).GetComponent<OnMouseAction>().enabled = true;
		}
	}

	/// <summary>
	/// Check sequence: collapse the left side if it is empty, reveal the answer, compute both
	/// sides' products, then slide the answer into place on success or away on failure, and call
	/// Finish.
	/// </summary>
	IEnumerator MyAnimation()
	{
		// A left denominator of "1" means its value has been moved away, so the fraction collapses
		// to X alone.
		if (m_expression.transform.Find("Choice/LeftDown").Find("Num").GetComponent<TextMesh>().text == "1"){
			m_expression.transform.Find("Choice/LeftDown").gameObject.SetActive(false);
			m_expression.transform.Find("Choice/LeftUp").position = m_expression.transform.Find("LeftLine").position;
			m_expression.transform.Find("LeftLine").gameObject.SetActive(false);
		}
		
		yield return new WaitForSeconds(0.3f);
		
		m_correctExpression.SetActive(true);
		
		// Products start at 1, so a side that is not parsed compares as 1.
		float m_one = 1;
		float m_two = 1;
		float m_three = 1;
		float m_four = 1;
		
		string m_str0 = m_expression.transform.Find("Choice/RightUp/Num").GetComponent<TextMesh>().text;
		string m_str1 = m_expression.transform.Find("Choice/RightDown/Num").GetComponent<TextMesh>().text;
		
		string m_strC0 = m_correctExpression.transform.Find("Choice/RightUp/Num").GetComponent<TextMesh>().text;
		string m_strC1 = m_correctExpression.transform.Find("Choice/RightDown/Num").GetComponent<TextMesh>().text;
		
		if (m_currentLevel == 0 || m_currentLevel == 1 || (m_currentLevel == 3 && m_randomNum[m_currentTest]%3 == 0) || (m_currentLevel == 3 && m_randomNum[m_currentTest]%3 == 1)){
			// Splitting "3x4" on 'x' gives "3" and "4", so the product is 12, while a bare "X"
			// token sets the flag instead.
			string[] m_split0 = m_str0.Split ('x');
			string[] m_split1 = m_str1.Split ('x');
			string[] m_split2 = m_strC0.Split ('x');
			string[] m_split3 = m_strC1.Split ('x');
			
			// Once the flag is set, later sides are not parsed and the check fails regardless.
			if (!m_rightOrWrong){
				for (int i = 0;i < m_split0.Length;i++){
					if (m_split0[i] == "X"){
						m_rightOrWrong = true;
						
						break;
					}
					m_one = m_one*float.Parse(m_split0[i]);
				}
			}
			
			if (!m_rightOrWrong){
				for (int i = 0;i < m_split1.Length;i++){
					if (m_split1[i] == "X"){
						m_rightOrWrong = true;
						
						break;
					}
					m_two = m_two*float.Parse(m_split1[i]);
				}
			}
			
			if (!m_rightOrWrong){
				for (int i = 0;i < m_split2.Length;i++){
					if (m_split2[i] == "X"){
						m_rightOrWrong = true;
						
						break;
					}
					m_three = m_three*float.Parse(m_split2[i]);
				}
			}
			
			if (!m_rightOrWrong){
				for (int i = 0;i < m_split3.Length;i++){
					if (m_split3[i] == "X"){
						m_rightOrWrong = true;
						
						break;
					}
					m_four = m_four*float.Parse(m_split3[i]);
				}
			}
		} else if (m_currentLevel == 2 || (m_currentLevel == 3 && m_randomNum[m_currentTest]%3 == 2)){
			char[] charArray = new char[2];
			charArray[0] = 'x';
			charArray[1] = '/';
			
			string[] m_split0 = m_str0.Split (charArray);
			string[] m_split1 = m_str1.Split (charArray);
			string[] m_split2 = m_strC0.Split (charArray);
			string[] m_split3 = m_strC1.Split (charArray);
			
			// A lone "X", with no '/' or 'x', gives a single token and is skipped, so its product
			// stays 1. Any other expression alternates numerator and denominator, so tokens are
			// read in pairs i and i+1. For example, "3/4x2/5" gives 3/4*2/5 = 0.3. A built side
			// such as "1x3/4" leaves a last token without a partner; it is read over 1.
			if (m_split0.Length != 1){
				for (int i = 0;i < m_split0.Length;i = i+2){
					if (m_split0[i] == "X"){
						m_rightOrWrong = true;
						
						break;
					}
					
					m_one = m_one*float.Parse(m_split0[i])/(i+1 < m_split0.Length ? float.Parse(m_split0[i+1]) : 1f);
				}
			}
			
			if (m_split1.Length != 1){
				for (int i = 0;i < m_split1.Length;i = i+2){
					if (m_split1[i] == "X"){
						m_rightOrWrong = true;
						
						break;
					}
					
					m_two = m_two*float.Parse(m_split1[i])/(i+1 < m_split1.Length ? float.Parse(m_split1[i+1]) : 1f);
				}
			}
			
			if (m_split2.Length != 1){
				for (int i = 0;i < m_split2.Length;i = i+2){
					if (m_split2[i] == "X"){
						m_rightOrWrong = true;
						
						break;
					}
					
					// Answer strings are always "a/bxc/d" or "c/d", so their token counts are even
					// and i+1 always exists.
					m_three = m_three*float.Parse(m_split2[i])/float.Parse(m_split2[i+1]);
				}
			}
			if (m_split3.Length != 1){
				for (int i = 0;i < m_split3.Length;i = i+2){
					if (m_split3[i] == "X"){
						m_rightOrWrong = true;
						
						break;
					}
					
					m_four = m_four*float.Parse(m_split3[i])/float.Parse(m_split3[i+1]);
				}
			}
		}
		
		yield return new WaitForSeconds(0.5f);

		// Passing needs equal products, identical strings and no X on the right. Dragging 4 onto
		// RightUp gives "3x4" over "5" and passes, while dragging 3 onto the left denominator
		// gives "4x3" and "1" and fails.
		if ((m_one == m_three) && (m_two == m_four) && (m_str0 == m_strC0) && (m_str1 == m_strC1) && !m_rightOrWrong){
			// On success, the answer slides up to overlay the working expression.
			iTween.MoveTo(m_correctExpression, iTween.Hash("y", m_buildBg.transform.position.y, "time", 0.8f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.8f);
			
			m_currentTestIsCorrect = true;
			Finish();
		} else {
			// On failure, the answer dips, then falls to y = -5.
			iTween.MoveTo(m_correctExpression, iTween.Hash("y", m_buildBg.transform.position.y-2.5f, "time", 0.5f, "EaseType", "linear"));
			yield return new WaitForSeconds(0.4f);
			iTween.MoveTo(m_correctExpression, iTween.Hash("y", -5f, "time", 1f, "EaseType", "linear"));
			yield return new WaitForSeconds(1f);

			m_currentTestIsCorrect = false;
			// Places the beacon 0.5 to the right of the answer's fraction line.
			p_beaconMiddle.transform.position = new Vector3(m_correctExpression.transform.Find("LeftLine").position.x+0.5f, 0f, 0f);
			Finish();
		}
	}
}
