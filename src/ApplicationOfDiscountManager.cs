/*
 * Runs a seven-question discount exercise. At start it draws a picture, a discount digit, a price
 * and a question type for every question, then builds one question's scene at a time under a
 * single parent object. In Price questions the player types the two digits of the discounted
 * price; in Discount questions the player picks the discount digit from an on-screen keyboard.
 * MouseActions routes input to MouseDown, which fills the boxes and starts the StartAnimation
 * coroutine once input is complete. That coroutine lays out the worked equation, compares the
 * expected text with the player's text, and calls Finish, which moves m_currentTest forward only
 * on a correct answer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// The SectionManager base supplies p_assetBundle, p_player, p_redo, p_statusBar, p_blocked,
/// p_beaconMiddle and the player and status-bar update calls used here.
/// </summary>
public class ApplicationOfDiscountManager : SectionManager {

	private GameObject parentGo;
	private GameObject picGo;
	private GameObject numGo;
	private GameObject keyboardGo;
	/// <summary>
	/// Index of the entry box being filled in Price questions: 0 or 1 while typing, and 2 once both
	/// digits are in.
	/// </summary>
	private int clickNum;
	/// <summary>
	/// Per-question data, all sized m_maxTest and filled once by InitGameVariables, then indexed by
	/// m_currentTest.
	/// </summary>
	private float[] priceArr;
	private int[] discountArr;
	private string[] typeArr;
	private int[] picArr;
	
	private enum chineseText {十位=2, 个位=1, 千位=4, 百位=3};

	private int m_currentTest = 0;
	private int m_maxTest =7;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when an answer starts animating and blocks all mouse input; only BuildSectionUI clears
	/// it, so input stays blocked until the next scene is built.
	/// </summary>
	private bool m_duringAnimation=false;

	private int m_currentLevel;

	/// <summary>
	/// Object last highlighted by MouseEnter; on tablets, "up" and "exit" only act when they hit
	/// this same object.
	/// </summary>
	private GameObject m_obj;

	// UI
	private GameObject Section2_Prefab;
	private GameObject m_iOSConfirmButton, m_confirmedResult;

	/// <summary>
	/// Lines drawn by drawBundleLines, kept so they can be destroyed together.
	/// </summary>
	List<VectorLine> ListLines = new List<VectorLine>();
	Vector2[] linePoints = new Vector2[2]{Vector2.zero,Vector2.zero};
	VectorLine line;
	/// <summary>
	/// Guards the one-time canvas setup in drawBundleLines; DestroyLines resets it.
	/// </summary>
	bool draw = false;
	/// <summary>
	/// Order matters: the bundle must be loaded before BuildSectionUI instantiates from
	/// Section2_Prefab, and the question arrays must exist before the first scene is built at index
	/// 0.
	/// </summary>
	void Start () 
	{
		BuildCommonUI();	

		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		
		BuildSectionUI();
	}
	
	void Update () 
	{
	
	}

	/// <summary>
	/// Every scene part is instantiated from children of this one prefab, found by path such as
	/// Sprite/3 or Border/NumBorder.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		Section2_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
	}

	/// <summary>
	/// Level 0 asks only Price questions, level 1 only Discount questions, and any higher level
	/// picks the type at random for each question. The price and discount rules are the same for
	/// both types.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		priceArr = new float[m_maxTest];
		discountArr = new int[m_maxTest];
		typeArr = new string[m_maxTest];
		picArr = new int[m_maxTest];
		for (int i =0 ;i <m_maxTest;i++){
			// Integer Random.Range excludes its upper bound, so the picture index is 0 to 9 and
			// the discount digit is 1 to 9.
			picArr[i] = Random.Range(0,10);
			if(m_currentLevel == 0){
				typeArr[i] = "Price";
				discountArr[i] = Random.Range(1,10);
				// Keeping the price below 100 / discount keeps price × discount below 100, so the
				// discounted price is under 10 with at most one decimal place and fits the two
				// entry boxes. Example: discount 3 gives max 33 and prices 1 to 32, worst case 32
				// × 3 / 10 = 9.6; discount 9 gives max 11 and prices 1 to 10.
				int max = 100 / discountArr[i];
				int price = Random.Range(1,max);
				priceArr[i] = price;
			}else if(m_currentLevel == 1){
				typeArr[i] = "Discount";
				discountArr[i] = Random.Range(1,10);
				int max = 100 / discountArr[i];
				int price = Random.Range(1,max);
				priceArr[i] = price;
			}else{
				// Range(0,2) returns 0 or 1, so each type has even odds.
				int index = Random.Range(0,2);
				if(index == 0){
					typeArr[i] = "Price";
					discountArr[i] = Random.Range(1,10);
					int max = 100 / discountArr[i];
					int price = Random.Range(1,max);
					priceArr[i] = price;
				}else{
					typeArr[i] = "Discount";
					discountArr[i] = Random.Range(1,10);
					int max = 100 / discountArr[i];
					int price = Random.Range(1,max);
					priceArr[i] = price;
				}
			}
		}
	}

	void InitAllfont(){

	}
	
	void InitiOSConfirmButton(Vector3 pos, Vector3 scale){
	
	}

	/// <summary>
	/// Builds the scene for the question at m_currentTest: picture, discount tag or discount box,
	/// original-price and current-price labels, entry boxes and keyboard. It also resets the input
	/// state, so it has to run before any new answer can be accepted.
	/// </summary>
	protected override void BuildSectionUI()
	{
		p_player.transform.position = new Vector3(-9f, -4.3f, 0f);
		m_duringAnimation = false;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section2_Bg");

		// Everything for one question hangs under this object so that NewTest can remove the whole
		// scene with one Destroy.
		parentGo = new GameObject("Parent");
		clickNum = 0;

		// The picture is the Sprite child whose name is the drawn index, 0 to 9.
		picGo = Instantiate(Section2_Prefab.transform.Find("Sprite/"+ picArr[m_currentTest].ToString()).gameObject);
		picGo.transform.parent = parentGo.transform;
		picGo.transform.position = new Vector3(0f,0.9f,0f);
		GameObject go ;
		// In a Price question the discount digit is shown on a tag beside the picture and the
		// player must work out the price.
		if(typeArr[m_currentTest] == "Price"){
			go = Instantiate(Section2_Prefab.transform.Find("Border/DiscountBorder").gameObject);
			go.transform.parent = picGo.transform;
			go.name = "Discount";
			go.transform.Find("Num").GetComponent<TextMesh>().text = discountArr[m_currentTest].ToString();
			go.transform.localPosition = new Vector3(2.1f,0.1f,0f);
		}else{
			// In a Discount question the tag holds an empty box that the player fills. The box
			// object becomes numGo, and the picture moves left to make room.
			go = Instantiate(Section2_Prefab.transform.Find("DiscountBg").gameObject);
			go.transform.parent = picGo.transform;
			go.transform.localPosition = new Vector3(2.8f,0f,0);
			go.name = "Discount";
			numGo = Instantiate(Section2_Prefab.transform.Find("Border/NumBorder/0").gameObject);
			numGo.name = "0";
			numGo.transform.parent = go.transform;
			numGo.transform.localPosition = new Vector3(-0.45f,0f,0f);
			numGo.transform.Find("White").GetComponent<SpriteRenderer>().color = Color.white;
			picGo.transform.position = new Vector3(-1.4f,picGo.transform.position.y,0f);
		}

		go = Instantiate(Section2_Prefab.transform.Find("PriceText").gameObject);
		go.transform.position = new Vector3(-3.05f,-3.44f,0);
		go.transform.parent = parentGo.transform;
		go.name = "O_Price";
		go.transform.Find("Price").GetComponent<TextMesh>().text = priceArr[m_currentTest].ToString();

		// Single-digit prices take less width, so the currency label is pulled in next to the
		// number.
		if(priceArr[m_currentTest] < 10){
			go.transform.Find("Price/Yuan").localPosition = new Vector3(0.4f,0f,0f);
		}

		go = Instantiate(Section2_Prefab.transform.Find("PriceText").gameObject);
		go.transform.position = new Vector3(1.3f,-3.44f,0);
		go.transform.parent = parentGo.transform;
		go.GetComponent<TextMesh>().text = "现价:";
		go.name = "C_Price";
		// Expected current price, computed in float: price 25 at discount 3 gives 25 × 3 / 10 =
		// 7.5.
		go.transform.Find("Price").GetComponent<TextMesh>().text = (priceArr[m_currentTest] * discountArr[m_currentTest]/10).ToString();

		// In Price questions that value is hidden. In its place go two entry boxes from NumBorder,
		// whose children 0 and 1 hold the units digit and the tenths digit.
		if(typeArr[m_currentTest] == "Price"){
			go.transform.Find("Price").GetComponent<MeshRenderer>().enabled = false;
			go.transform.Find("Price/Yuan").localPosition = new Vector3(1.75f,0f,0f);

			numGo = Instantiate(Section2_Prefab.transform.Find("Border/NumBorder").gameObject);
			numGo.transform.position = new Vector3(2.66f,go.transform.position.y,0f);
			numGo.transform.parent = parentGo.transform;

			
		}else{
			// A whole-number current price, such as 20 × 5 / 10 = 10, has no decimal part, so the
			// currency label uses the narrower offset.
			if((priceArr[m_currentTest] * discountArr[m_currentTest]/10) % 1 == 0){
				go.transform.Find("Price/Yuan").localPosition = new Vector3(0.4f,0f,0f);
			}
		}

		keyboardGo = Instantiate(Section2_Prefab.transform.Find("Keyboard").gameObject);
		keyboardGo.transform.parent = parentGo.transform;

		Vector3 transformpos;
		// The keyboard opens 1.6 units below the first entry box: child 0 of the two-box group in
		// Price questions, or the single box itself in Discount questions.
		if(typeArr[m_currentTest] == "Price"){
			transformpos = numGo.transform.Find("0").position;
		}else{
			transformpos = (numGo.transform.position);
		}
		keyboardGo.transform.position = new Vector3(transformpos.x,transformpos.y-1.6f,0);


	}
	/// <summary>
	/// On tablets a press only highlights the key. Releasing on the same key commits it, and
	/// leaving it clears the highlight, so a slide off a key cancels it.
	/// </summary>
	void iOSMouseActions(GameObject sender,string eventString){
		if (eventString == "down"){
			MouseEnter(sender);
		}
		if(eventString == "up" &&m_obj == sender){
			MouseDown(sender);
		}
		if(eventString == "exit" && m_obj == sender){
			MouseExit(sender);
		}
	}
	/// <summary>
	/// Input is dropped while an answer animates or while the base class reports itself blocked.
	/// The redo button is handled before keys, and presses on status-bar children stop there. On
	/// desktops, "enter" highlights a key, "down" commits it, and any other event clears the
	/// highlight.
	/// </summary>
	protected override void MouseActions(GameObject sender,string eventString)
	{
		if(m_duringAnimation)
			return ;

		base.MouseActions(sender, eventString);
		if(p_blocked)
			return;

		if (sender == p_redo && eventString == "down" && !m_duringAnimation) {
			RedoCurrentTest ();
		}
		if(sender.transform.parent == p_statusBar.transform)
			return ;

		if(ResourceManager.Instance.isTablet == true){
			iOSMouseActions(sender,eventString);
		}else{
			if(eventString == "enter"){
				MouseEnter(sender);
			}else if (eventString == "down"){
				MouseDown(sender);
			}else{
				MouseExit(sender);
			}
		}

	}
	/// <summary>
	/// The clicked key's GameObject name is written as the digit. In Discount questions one digit
	/// completes the answer; in Price questions two are needed, and Back removes the last one.
	/// </summary>
	void MouseDown(GameObject sender){
		if(typeArr[m_currentTest] == "Discount"){
			numGo.transform.Find("Num").GetComponent<TextMesh>().text = sender.name;
			numGo.transform.Find("FullBorder").gameObject.SetActive(false);
			keyboardGo.SetActive(false);

			StartCoroutine(StartAnimation());
		}else{
			if(sender.name != "Back"){
				// Writes the digit into the box at clickNum, then moves focus to the next box and
				// slides the keyboard under it.
				numGo.transform.Find(clickNum+"/Num").GetComponent<TextMesh>().text = sender.name;
				numGo.transform.Find(clickNum+"/FullBorder").gameObject.SetActive(false);
				clickNum ++;
				if(clickNum <2){
					numGo.transform.Find(clickNum+"/FullBorder").gameObject.SetActive(true);
					numGo.transform.Find(clickNum+"/Border").gameObject.SetActive(true);
					keyboardGo.transform.position = new Vector3(numGo.transform.Find(clickNum.ToString()).position.x,keyboardGo.transform.position.y,0);
					keyboardGo.transform.Find("Back").gameObject.SetActive(true);
				}else{
					// After the second digit the keyboard hides, and clickNum 2 starts the
					// animation below.
					keyboardGo.SetActive(false);
				}


			}else{
				// Back is only shown while clickNum is 1. It hides box 1's borders, moves the
				// keyboard back to box 0, and clears box 0's digit so it can be typed again.
				numGo.transform.Find(clickNum+"/FullBorder").gameObject.SetActive(false);
				numGo.transform.Find(clickNum+"/Border").gameObject.SetActive(false);
				keyboardGo.transform.position = new Vector3(numGo.transform.Find((clickNum-1).ToString()).position.x,keyboardGo.transform.position.y,0);
				keyboardGo.transform.Find("Back").gameObject.SetActive(false);
				clickNum --;
				numGo.transform.Find(clickNum+"/Num").GetComponent<TextMesh>().text = null;
				numGo.transform.Find(clickNum+"/FullBorder").gameObject.SetActive(true);
			}
			if(clickNum >= 2){
				StartCoroutine(StartAnimation());
			}
		}
	}

	/// <summary>
	/// Each key is expected to have an "Enter" child used as its highlight.
	/// </summary>
	void MouseExit(GameObject sender){
		m_obj = null;
		sender.transform.Find("Enter").gameObject.SetActive(false);
	}
	void MouseEnter(GameObject sender){
		m_obj = sender;
		sender.transform.Find("Enter").gameObject.SetActive(true);
	}

	/// <summary>
	/// Replaces any drawn lines with one line per element of array from index num1 up to num - 1.
	/// Each line starts 0.4 below go and ends at the top edge of that element's "GameObject"
	/// sprite. The lines are removed 0.7 seconds later.
	/// </summary>
	void drawBundleLines(List<GameObject> array,GameObject go,int num,int num1)
	{
		for(int i=0;i<ListLines.Count;i++)
		{
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
		for(int i = num1;i<num;i++){
			linePoints[0] = new Vector2(go.transform.position.x,go.transform.position.y - 0.4f);
			// Above level 1, when the range starts at 0, every line ends at the fixed x of -7.6
			// rather than at the element's own x.
			if(m_currentLevel >1 && num1 == 0){
				linePoints[1] = new Vector2(-7.6f,array[i].transform.position.y  + array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y/2);
			}else{
				linePoints[1] = new Vector2(array[i].transform.position.x,array[i].transform.position.y  + array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y/2);
			}
			line = new VectorLine("Line",linePoints,null,0.05f);
			line.SetColor(new Vector4(121f/255,165f/255,159f/255,1f));
			line.Draw();
			ListLines.Add(line);
		}
		
		// Switches the vector line canvas to world space and sorting order 2, at most once until
		// DestroyLines clears draw.
		if(GameObject.Find("VectorCanvas") && !draw){
			draw = true;
			GameObject go1 = GameObject.Find("VectorCanvas");
			go1.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			go1.GetComponent<Canvas>().sortingOrder = 2;
		}

		StartCoroutine(DestroyLines());
	}
	/// <summary>
	/// Blocks input while the lines are visible; the lines are destroyed after 0.7 seconds.
	/// </summary>
	IEnumerator DestroyLines()
	{
		m_duringAnimation = true;
		yield return new WaitForSeconds(0.7f);
		draw = false;
		VectorLine.Destroy(ListLines);
	}

	/// <summary>
	/// Plays the worked answer step by step on fixed waits, then judges the answer and calls
	/// Finish. numGo is hidden at the start, but its digit texts are still read afterwards.
	/// </summary>
	IEnumerator StartAnimation(){
		m_duringAnimation = true;
		yield return new WaitForSeconds(0.2f);
		numGo.SetActive(false);

		if(typeArr[m_currentTest] == "Price"){
			GameObject c_go = parentGo.transform.Find("C_Price").gameObject;
			TextMesh text = c_go.transform.Find("Price").GetComponent<TextMesh>();
			// Rebuilds the typed price from the two boxes: digits 7 and 5 give (7 × 10 + 5) / 10 =
			// 7.5, and digits 7 and 0 give 7.
			float shijiapa = (float.Parse(numGo.transform.Find("0/Num").GetComponent<TextMesh>().text)*10 + float.Parse(numGo.transform.Find("1/Num").GetComponent<TextMesh>().text))/10;
			text.text = shijiapa.ToString();
			c_go.transform.Find("Price").GetComponent<MeshRenderer>().enabled = true;
			// A price with a decimal part needs more width, so the currency label moves to 0.76;
			// whole prices use 0.4.
			if(float.Parse(c_go.transform.Find("Price").GetComponent<TextMesh>().text)%1 != 0){
				c_go.transform.Find("Price/Yuan").localPosition = new Vector3(0.76f,0f,0f);
			}else{
				c_go.transform.Find("Price/Yuan").localPosition = new Vector3(0.4f,0f,0f);
			}

			iTween.MoveTo(picGo,iTween.Hash("x",-2.8f,"easeType","Linear","time",0.5f));

			yield return new WaitForSeconds(0.5f);
			GameObject equationGo = Instantiate(Section2_Prefab.transform.Find("Equation").gameObject);
			equationGo.transform.parent = parentGo.transform;
			equationGo.transform.position = new Vector3(2f,2f,0f);

			// All equation parts are hidden first, then revealed one at a time every 0.3 seconds
			// in child order.
			foreach(Transform child in equationGo.transform){
				child.gameObject.SetActive(false);
			}
			foreach(Transform child in equationGo.transform){
				yield return new WaitForSeconds(0.3f);
				child.gameObject.SetActive(true);
			}

			yield return new WaitForSeconds(0.3f);

			// Each worked row is one more copy of the Equal sign placed 0.4 lower. Items animated
			// into a row are parented to that copy.
			GameObject equationGo1 = Instantiate(equationGo.transform.Find("Equal").gameObject);
			equationGo1.transform.position = new Vector3(equationGo.transform.Find("Equal").position.x, equationGo.transform.Find("Equal").position.y-0.4f,0);
			equationGo1.transform.parent = parentGo.transform;

			yield return new WaitForSeconds(0.3f);
			GameObject o_go = Instantiate(parentGo.transform.Find("O_Price/Price").gameObject);
			o_go.transform.Find("Yuan").gameObject.SetActive(false);
			o_go.transform.position = parentGo.transform.Find("O_Price/Price").position;
			o_go.transform.parent = equationGo1.transform;
			o_go.GetComponent<TextMesh>().color = new Vector4(0f/255,188f/255,197f/255,1f);
			iTween.MoveTo(o_go,iTween.Hash("x",equationGo.transform.Find("M").position.x,"y",equationGo.transform.Find("M").position.y-0.4f,"easeType","Linear","time",0.5f));
			iTween.ScaleTo(o_go,iTween.Hash("x",0.8f,"y",0.8f,"easeType","Linear","time",0.5f));
			yield return new WaitForSeconds(0.5f);
			o_go.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;

			yield return new WaitForSeconds(0.3f);
			GameObject m_go = Instantiate(equationGo.transform.Find("Multiply").gameObject);
			m_go.transform.position = equationGo.transform.Find("Multiply").position;
			m_go.transform.parent = equationGo1.transform;
			iTween.MoveTo(m_go,iTween.Hash("y",equationGo.transform.Find("Multiply").position.y-0.4f,"easeType","Linear","time",0.3f));

			yield return new WaitForSeconds(0.5f);
			GameObject d_go = Instantiate(picGo.transform.Find("Discount/Num").gameObject);
			d_go.transform.parent = equationGo1.transform;
			d_go.GetComponent<TextMesh>().color = new Vector4(0f/255,188f/255,197f/255,1f);
			// The discount digit becomes a percentage: 7 becomes "70%".
			d_go.GetComponent<TextMesh>().text +="0%";
			d_go.transform.position = picGo.transform.Find("Discount/Num").position;
			iTween.MoveTo(d_go,iTween.Hash("x",equationGo.transform.Find("R").position.x+0.06f,"y",equationGo.transform.Find("R").position.y-0.4f,"easeType","Linear","time",0.5f));
			iTween.ScaleTo(d_go,iTween.Hash("x",0.8f,"y",0.8f,"easeType","Linear","time",0.5f));

			yield return new WaitForSeconds(0.8f);
			GameObject equationGo2 = Instantiate(equationGo.transform.Find("Equal").gameObject);
			equationGo2.transform.position = new Vector3(equationGo.transform.Find("Equal").position.x, equationGo.transform.Find("Equal").position.y-0.8f,0);
			equationGo2.transform.parent = parentGo.transform;

			yield return new WaitForSeconds(0.3f);
			GameObject resultGo = Instantiate(parentGo.transform.Find("C_Price/Price").gameObject);
			resultGo.GetComponent<TextMesh>().text = ((priceArr[m_currentTest] * discountArr[m_currentTest])/10).ToString();
			resultGo.GetComponent<TextMesh>().color = new Vector4(0f/255,188f/255,197f/255,1f);
			resultGo.transform.Find("Yuan").GetComponent<TextMesh>().color = new Vector4(0f/255,188f/255,197f/255,1f);
			resultGo.transform.parent = equationGo2.transform;
			resultGo.transform.localScale = new Vector3(0.8f,0.8f,0);
			// Nudges the result left when the original price is above 10.
			if(priceArr[m_currentTest] > 10){
				resultGo.transform.position = new Vector3(2.28f, equationGo2.transform.position.y,0);
			}else{
				resultGo.transform.position = new Vector3(2.4f, equationGo2.transform.position.y,0);
			}
			yield return new WaitForSeconds(0.3f);
			// A faded copy stays in the equation row while the original flies up to the player's
			// answer.
			GameObject r_go = Instantiate(resultGo);
			r_go.transform.position = resultGo.transform.position;
			r_go.transform.parent = equationGo2.transform;
			r_go.GetComponent<TextMesh>().color = new Vector4(0f/255,188f/255,197f/255,0.6f);
			r_go.transform.Find("Yuan").GetComponent<TextMesh>().color = new Vector4(0f/255,188f/255,197f/255,0.6f);;
			iTween.MoveTo(resultGo,iTween.Hash("x",parentGo.transform.Find("C_Price/Price").position.x,"y",parentGo.transform.Find("C_Price/Price").position.y+0.5f,"easeType","Linear","time",0.8f));
			iTween.ScaleTo(resultGo,iTween.Hash("x",1,"y",1,"easeType","Linear","time",0.8f));

			yield return new WaitForSeconds(1f);
			// Correct when the expected text equals the text built from the player's digits, for
			// example "7.5" against "7.5".
			if(resultGo.GetComponent<TextMesh>().text == parentGo.transform.Find("C_Price/Price").GetComponent<TextMesh>().text){
				m_currentTestIsCorrect = true;
				iTween.MoveTo(resultGo,iTween.Hash("position",parentGo.transform.Find("C_Price/Price").position,"easeType","Linear","time",0.5f));

				yield return new WaitForSeconds(0.7f);
				parentGo.transform.Find("C_Price/Price").gameObject.SetActive(false);
				resultGo.transform.parent = parentGo.transform.Find("C_Price");

				GameObject groundGo = Instantiate(Section2_Prefab.transform.Find("Ground").gameObject);
				groundGo.transform.parent = parentGo.transform;
				groundGo.transform.position = new Vector3(0,-6.26f,0);
				iTween.MoveTo(groundGo,iTween.Hash("y",-5.74f,"easeType","Linear","time",0.5f));
				// On a correct answer both price labels rise to y -2.3 while the ground slides in
				// below them.
				iTween.MoveTo(parentGo.transform.Find("C_Price").gameObject,iTween.Hash("y",-2.3f,"easeType","Linear","time",0.5f));
				iTween.MoveTo(parentGo.transform.Find("O_Price").gameObject,iTween.Hash("y",-2.3f,"easeType","Linear","time",0.5f));

				yield return new WaitForSeconds(0.7f);
				Finish();
			}else{
				m_currentTestIsCorrect = false;
				Vector4 c_color = (parentGo.transform.Find("C_Price/Price").GetComponent<TextMesh>().color);
				Vector3 c_po = parentGo.transform.Find("C_Price/Price").position;
				// Five steps of 0.2 seconds alternate red and the original color, starting and
				// ending on red.
				for(int i =0 ;i<5;i++){
					Vector4 g_color;
					if(i%2 == 0){
						g_color = Color.red;
					}else{
						g_color = c_color;
					}

					parentGo.transform.Find("C_Price/Price").GetComponent<TextMesh>().color = g_color;
					parentGo.transform.Find("C_Price/Price/Yuan").GetComponent<TextMesh>().color = g_color;
					yield return new WaitForSeconds(0.2f);
				}
				iTween.MoveTo(resultGo,iTween.Hash("position",c_po,"easeType","Linear","time",0.3f));
				// The wrong value drops off screen, and the beacon is moved to its x position
				// before Finish.
				iTween.MoveTo(parentGo.transform.Find("C_Price/Price").gameObject,iTween.Hash("y",-5.6f,"easeType","Linear","time",0.5f));
				GameObject groundGo = Instantiate(Section2_Prefab.transform.Find("Ground").gameObject);
				groundGo.transform.parent = parentGo.transform;
				groundGo.transform.position = new Vector3(0,-6.26f,0);
				iTween.MoveTo(groundGo,iTween.Hash("y",-5.74f,"easeType","Linear","time",0.5f));

				yield return new WaitForSeconds(0.5f);
				p_beaconMiddle.transform.position = new Vector3(parentGo.transform.Find("C_Price/Price").position.x ,0,0);
				Finish();
			}
		}else{
			// Discount question: the player's digit is copied onto the tag. The equation is
			// relabelled as a division and uses the brown color throughout.
			GameObject discountGo = picGo.transform.Find("Discount/Discount").gameObject;
			discountGo.GetComponent<TextMesh>().text = numGo.transform.Find("Num").GetComponent<TextMesh>().text;
			iTween.MoveTo(picGo,iTween.Hash("x",-2.8f,"easeType","Linear","time",0.5f));

			yield return new WaitForSeconds(0.5f);
			GameObject equationGo = Instantiate(Section2_Prefab.transform.Find("Equation").gameObject);
			equationGo.transform.parent = parentGo.transform;
			equationGo.transform.position = new Vector3(2f,2f,0f);
			equationGo.transform.Find("L").GetComponent<TextMesh>().text = "折扣";
			equationGo.transform.Find("M").GetComponent<TextMesh>().text = "现价";
			equationGo.transform.Find("Multiply").GetComponent<TextMesh>().text = "÷";
			equationGo.transform.Find("Multiply").localPosition = new Vector3(1f,0f,0);
			equationGo.transform.Find("R").GetComponent<TextMesh>().text = "原价";
			foreach(Transform child in equationGo.transform){
				child.gameObject.SetActive(false);
				child.GetComponent<TextMesh>().color =  new Vector4(158f/255,118f/255,73f/255,1f);
			}
			foreach(Transform child in equationGo.transform){
				yield return new WaitForSeconds(0.3f);
				child.gameObject.SetActive(true);
			}
			
			yield return new WaitForSeconds(0.3f);
			GameObject equationGo1 = Instantiate(equationGo.transform.Find("Equal").gameObject);
			equationGo1.transform.position = new Vector3(equationGo.transform.Find("Equal").position.x, equationGo.transform.Find("Equal").position.y-0.4f,0);
			equationGo1.transform.parent = parentGo.transform;
			
			yield return new WaitForSeconds(0.3f);
			GameObject o_go = Instantiate(parentGo.transform.Find("C_Price/Price").gameObject);
			o_go.transform.Find("Yuan").gameObject.SetActive(false);
			o_go.transform.position = parentGo.transform.Find("C_Price/Price").position;
			o_go.transform.parent = equationGo1.transform;
			o_go.GetComponent<TextMesh>().color = new Vector4(158f/255,118f/255,73f/255,1f);
			iTween.MoveTo(o_go,iTween.Hash("x",equationGo.transform.Find("M").position.x,"y",equationGo.transform.Find("M").position.y-0.4f,"easeType","Linear","time",0.5f));
			iTween.ScaleTo(o_go,iTween.Hash("x",0.8f,"y",0.8f,"easeType","Linear","time",0.5f));
			yield return new WaitForSeconds(0.5f);
			o_go.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
			
			yield return new WaitForSeconds(0.3f);
			GameObject m_go = Instantiate(equationGo.transform.Find("Multiply").gameObject);
			m_go.transform.position = equationGo.transform.Find("Multiply").position;
			m_go.transform.parent = equationGo1.transform;
			iTween.MoveTo(m_go,iTween.Hash("y",equationGo.transform.Find("Multiply").position.y-0.4f,"easeType","Linear","time",0.3f));
			
			yield return new WaitForSeconds(0.5f);
			GameObject d_go = Instantiate(parentGo.transform.Find("O_Price/Price").gameObject);
			d_go.transform.Find("Yuan").gameObject.SetActive(false);
			d_go.transform.position = parentGo.transform.Find("O_Price/Price").position;
			d_go.transform.parent = equationGo1.transform;
			d_go.GetComponent<TextMesh>().color = new Vector4(158f/255,118f/255,73f/255,1f);
			iTween.MoveTo(d_go,iTween.Hash("x",equationGo.transform.Find("R").position.x,"y",equationGo.transform.Find("R").position.y-0.4f,"easeType","Linear","time",0.5f));
			iTween.ScaleTo(d_go,iTween.Hash("x",0.8f,"y",0.8f,"easeType","Linear","time",0.5f));
			yield return new WaitForSeconds(0.5f);
			d_go.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
			
			yield return new WaitForSeconds(0.3f);
			GameObject equationGo2 = Instantiate(equationGo.transform.Find("Equal").gameObject);
			equationGo2.transform.position = new Vector3(equationGo.transform.Find("Equal").position.x, equationGo.transform.Find("Equal").position.y-0.8f,0);
			equationGo2.transform.parent = parentGo.transform;
			
			yield return new WaitForSeconds(0.3f);
			GameObject decimalGo = Instantiate(o_go);
			// Converts the discount into a decimal and a percentage: digit 7 shows "0.7" and then
			// "70%" on the next row.
			decimalGo.GetComponent<TextMesh>().text = "0."+discountArr[m_currentTest].ToString();
			decimalGo.transform.position = new Vector3(o_go.transform.position.x,o_go.transform.position.y-0.4f,0f);
			decimalGo.transform.parent = equationGo2.transform;
			
			yield return new WaitForSeconds(0.3f);
			GameObject equationGo3 = Instantiate(equationGo.transform.Find("Equal").gameObject);
			equationGo3.transform.position = new Vector3(equationGo.transform.Find("Equal").position.x, equationGo.transform.Find("Equal").position.y-1.2f,0);
			equationGo3.transform.parent = parentGo.transform;
			
			yield return new WaitForSeconds(0.3f);
			GameObject decimalGo1 = Instantiate(o_go);
			decimalGo1.GetComponent<TextMesh>().text = discountArr[m_currentTest].ToString()+"0%";
			decimalGo1.transform.position = new Vector3(o_go.transform.position.x +0.08f,o_go.transform.position.y-0.8f,0f);
			decimalGo1.transform.parent = equationGo3.transform;
			
			yield return new WaitForSeconds(0.3f);
			GameObject equationGo4 = Instantiate(equationGo.transform.Find("Equal").gameObject);
			equationGo4.transform.position = new Vector3(equationGo.transform.Find("Equal").position.x, equationGo.transform.Find("Equal").position.y-1.6f,0);
			equationGo4.transform.parent = parentGo.transform;
			
			yield return new WaitForSeconds(0.3f);
			// The correct digit, cloned from the tag so it carries the "Chinese" child, starts at
			// half scale in the last row.
			GameObject resultGo = Instantiate(discountGo);
			resultGo.GetComponent<TextMesh>().text = discountArr[m_currentTest].ToString();
			resultGo.GetComponent<TextMesh>().color = new Vector4(158f/255,118f/255,73f/255,1f);
			resultGo.transform.Find("Chinese").GetComponent<TextMesh>().color = new Vector4(158f/255,118f/255,73f/255,1f);
			resultGo.transform.parent = equationGo4.transform;
			resultGo.transform.localScale = new Vector3(0.5f,0.5f,0);
			resultGo.transform.position = new Vector3(o_go.transform.position.x -0.2f,equationGo4.transform.position.y,0);

			yield return new WaitForSeconds(0.3f);
			GameObject r_go = Instantiate(resultGo);
			r_go.transform.position = resultGo.transform.position;
			r_go.transform.parent = equationGo4.transform;
			r_go.GetComponent<TextMesh>().color = new Vector4(158f/255,118f/255,73f/255,0.6f);
			r_go.transform.Find("Chinese").GetComponent<TextMesh>().color = new Vector4(158f/255,118f/255,73f/255,0.6f);
			iTween.MoveTo(resultGo,iTween.Hash("x",discountGo.transform.position.x,"y",discountGo.transform.position.y+1f,"easeType","Linear","time",0.8f));
			iTween.ScaleTo(resultGo,iTween.Hash("x",1,"y",1,"easeType","Linear","time",0.8f));
			
			yield return new WaitForSeconds(1f);
			// Snaps to the end of the tween before comparing, so later moves start from a known
			// place.
			resultGo.transform.position = new Vector3(discountGo.transform.position.x,discountGo.transform.position.y+1f,0);
			resultGo.transform.localScale = Vector3.one;
			// Correct when the expected digit text equals the digit the player chose.
			if(resultGo.GetComponent<TextMesh>().text == discountGo.GetComponent<TextMesh>().text){
				m_currentTestIsCorrect = true;

				iTween.MoveTo(resultGo,iTween.Hash("position",discountGo.transform.position,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.7f);
				discountGo.SetActive(false);
				GameObject groundGo = Instantiate(Section2_Prefab.transform.Find("Ground").gameObject);
				groundGo.transform.parent = parentGo.transform;
				groundGo.transform.position = new Vector3(0,-6.26f,0);
				iTween.MoveTo(groundGo,iTween.Hash("y",-5.74f,"easeType","Linear","time",0.5f));
				iTween.MoveTo(parentGo.transform.Find("C_Price").gameObject,iTween.Hash("y",-2.3f,"easeType","Linear","time",0.5f));
				iTween.MoveTo(parentGo.transform.Find("O_Price").gameObject,iTween.Hash("y",-2.3f,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.7f);
				Finish();
			}else{
				m_currentTestIsCorrect = false;
				Vector4 c_color = (discountGo.GetComponent<TextMesh>().color);
				Vector3 c_po = discountGo.transform.position;
				for(int i =0 ;i<5;i++){
					Vector4 g_color;
					if(i%2 == 0){
						g_color = Color.red;
					}else{
						g_color = c_color;
					}
					
					discountGo.GetComponent<TextMesh>().color = g_color;
					discountGo.transform.Find("Chinese").GetComponent<TextMesh>().color = g_color;
					
					yield return new WaitForSeconds(0.2f);
				}
				iTween.MoveTo(resultGo,iTween.Hash("position",c_po,"easeType","Linear","time",0.2f));
				// The wrong digit drops off screen, and the beacon is moved to its x position
				// before Finish.
				iTween.MoveTo(discountGo,iTween.Hash("y",-5.6f,"easeType","Linear","time",0.7f));
				GameObject groundGo = Instantiate(Section2_Prefab.transform.Find("Ground").gameObject);
				groundGo.transform.parent = parentGo.transform;
				groundGo.transform.position = new Vector3(0,-6.26f,0);
				iTween.MoveTo(groundGo,iTween.Hash("y",-5.74f,"easeType","Linear","time",0.5f));

				yield return new WaitForSeconds(0.5f);
				p_beaconMiddle.transform.position = new Vector3(discountGo.transform.position.x ,0,0);
				Finish();
			}
				
		}
	}
	/// <summary>
	/// Only a correct answer moves to the next question. The progress fraction is questions done
	/// over 7, so after the third correct answer it is 3 / 7 ≈ 0.43. A wrong answer leaves
	/// m_currentTest alone, so the same question data is used again.
	/// </summary>
	void Finish(){
		if(m_currentTestIsCorrect){
			m_currentTest++;
			float updateStatusBarFloat = ((float)(m_currentTest)/m_maxTest);
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(updateStatusBarFloat);
		}else{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	/// <summary>
	/// Waits one second, then calls OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}
	
	/// <summary>
	/// Forwards only to the base version.
	/// </summary>
	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	/// <summary>
	/// Destroying the parent removes every object of the old question before the scene for the
	/// current m_currentTest is built.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(parentGo);
		
		BuildSectionUI();
	}
	/// <summary>
	/// Ignored during an animation. It clears any highlighted confirm result, marks the question as
	/// not correct, and rebuilds the same question.
	/// </summary>
	void RedoCurrentTest() {
		if(m_duringAnimation)
			return;
		if(m_confirmedResult){
			MouseExit(m_confirmedResult);
		}
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	void InitBarrier(){
		
	}
}
