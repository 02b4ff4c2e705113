/*
 * Runs a fraction shooting game on a number line spanning x from -7.5 to 7.5. Each test has a
 * random denominator and a list of target numerators, and for each target a faded bomb marks the
 * spot while the player types a denominator on the lower keypad and then a numerator on the upper
 * one. Start loads the prefab bundle, rolls every test in InitGameVariables and builds the current
 * test's UI under one parent object. MouseActions routes input to MouseDown, whose numerator key
 * starts the StartCannon coroutine; it animates the shot, explains the typed fraction with squares
 * and lines via drawBundleLines, and compares it with the target. m_duringAnimation blocks input
 * during a shot, and Finish, NewTest and RedoCurrentTest move on or rebuild.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class BubbleFractionTrapManager : SectionManager {
	//game variables
	private List<GameObject> borderList = new List<GameObject>();						//开始位置对象列表
	/// <summary>
	/// One entry per test: the numerators the player must hit, in order, each over that test's
	/// denominator in downNum.
	/// </summary>
	private List<int[]> upNum = new List<int[]>();									//答案列表
	private GameObject cannonGo;												//大炮
    private GameObject groundGo;
    private GameObject bombGo;													//炸弹
	private GameObject numBorderGo;
	private GameObject numGo;													//分数
	private GameObject numberLineGo;											//数轴
	private GameObject parentGo;												//根对象
	private GameObject decimalGo;
	private GameObject keyboardGo1;

	private GameObject num_UpGo;
	private GameObject keyboardGo2;
	private GameObject num_DownGo;

	/// <summary>
	/// Number of shots fired in the current test; it indexes upNum[m_currentTest], so
	/// BuildSectionUI resets it to 0.
	/// </summary>
	int clickNum;																//点击分区的次数
	Vector3 p_bomb;
	/// <summary>
	/// Denominator of each test, sized to m_maxTest and filled with values from 3 to 9 in
	/// InitGameVariables.
	/// </summary>
	int[] downNum;

	private int m_currentTest;
	/** @prop private
	int
	Keeps track of the current test. 
	*/

	private int m_maxTest=7; 
	/** @prop private
	int
	Sets the number of tests in this section. 
	*/

	private bool m_currentTestIsCorrect;
	/** @prop private
	bool
	Boolean for checking of the current test is correct. 
	*/

	private bool m_duringAnimation;
	/** @prop private
	bool
	Boolean for checking if animation is playing. 
	*/

	private int m_currentLevel;
	/** @prop private
	int
	Keeps track of the current level. 
	*/

	private GameObject m_isDown;

	private GameObject Section4_Prefab;
	

	private GameObject m_iOSConfirmButton;														//选择按钮
	
	private GameObject m_confirmedResult;														//选择结果
	
	private VectorLine line;
    private List<VectorLine> ListLines = new List<VectorLine>();
	private Vector2[] linePoints = new Vector2[2]{Vector2.zero, Vector2.zero};
	/// <summary>
	/// Set once the vector canvas has been switched to world space; DestroyLines clears it, so the
	/// canvas settings are applied again on the next draw.
	/// </summary>
	private bool draw = false;

	// Use this for initialization
	private void Start () {
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		
		m_currentTest = 0;
        // LoadAssetBundle and InitGameVariables must run before this, since BuildSectionUI
        // instantiates from Section4_Prefab and indexes downNum and upNum with m_currentTest.
        BuildSectionUI();
	}
	
	// Update is called once per frame
	private void Update () {
	
	}
    /****************************************************************************
     *  initiation functions
     ***************************************************************************/
    protected override void LoadAssetBundle()
    {
		// Section4_Prefab holds the bundle's "Section6_Prefab" object; every piece of the section
		// UI is instantiated from its children.
		Section4_Prefab = p_assetBundle.LoadAsset<GameObject>("Section6_Prefab"); 
    }
	/** @func protected
	Initiates the game variables. 
	*/
	protected override void InitGameVariables(){
		// Level 0 plays 4 tests and any other level plays 5; the initial value 7 is replaced here.
		m_currentLevel = GameController.Instance.currentLevel;
		if(m_currentLevel==0){
			m_maxTest = 4;
		}
		else{
			m_maxTest = 5;
		}
		downNum = new int[m_maxTest];							//分区个数数组
		for(int i=0;i<m_maxTest;i++){				
			if(m_currentLevel==0){	
				// Integer Random.Range excludes the upper bound, so the denominator is 3 to 9 and
				// there are always at least two candidate numerators.
				downNum[i]=Random.Range(3,10);
				// Level 0 uses every numerator from 1 to d-1 once, in shuffled order; for d=4 the
				// candidates are {1,2,3} and the result might be [2,3,1], so the test takes three
				// hits.
				int[] upBundleA = new int[downNum[i]-1];
				List<int> upNumTemp = new List<int>();
				for(int j=1;j<downNum[i];j++){
					upNumTemp.Add(j);
				}
				int count = upNumTemp.Count;
				for(int k=0;k<count;k++){
					// Each pass draws a random remaining value and removes it by value, which
					// works because the candidates are distinct; the last one is taken directly.
					if(upNumTemp.Count>1){
						upBundleA[k] = upNumTemp[Random.Range(0,upNumTemp.Count)];
					}else{
						upBundleA[k] = upNumTemp[0];
					}
					upNumTemp.Remove(upBundleA[k]);
				}
				upNum.Add(upBundleA);
			}else if(m_currentLevel==1){  
				downNum[i]=Random.Range(3,10);  
				List<int> upNumTemp = new List<int>();
				for(int j=1;j<downNum[i];j++){
					upNumTemp.Add(j);
				}
				// Level 1 caps the targets at three distinct numerators; with d=3 only {1,2} exist
				// so two are used, while with d=9 three are drawn from 1..8.
				int trueNUm = 0;
				if(upNumTemp.Count<=3){
					trueNUm = upNumTemp.Count;
				}else{
					trueNUm = 3;
				}
				int[] upBundleA = new int[trueNUm];
				for(int j=0;j<trueNUm;j++){
					if(upNumTemp.Count>1){
						upBundleA[j] = upNumTemp[Random.Range(0,upNumTemp.Count)];
					}else{
						upBundleA[j] = upNumTemp[0];
					}
					upNumTemp.Remove(upBundleA[j]);
				}
				upNum.Add(upBundleA);
			}
			
		}
	}

	/** @func private
	Initiates the font variable. 
	*/
	private void InitAllfont(){
		Font fontChineseFont = ResourceManager.Instance.defaultChineseFont;
	}
	
	/** @func private
	Initiates the iOS confirm button. 
	@arg Vector3 pos - confirm button position
	@arg Vector3 scale - confirm button size
	*/
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale){
	}

	/****************************************************************************
     *  Level Update functions
     ***************************************************************************/
    /** @func protected
	Builds the section UI.
	*/
	protected override void BuildSectionUI(){
		p_player.transform.position = new Vector3(-9f, -4.16f, 0f);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section6_Bg");

		
		m_duringAnimation = false;
		clickNum = 0;
		// Every object built for the test is parented here so NewTest can remove them all with one
		// Destroy.
		parentGo = new GameObject("Parent");
		 
		//生成大炮

		cannonGo = Object.Instantiate(Section4_Prefab.transform.Find("Cannon").gameObject);
		cannonGo.transform.position = new Vector3(0,-5.46f,0);
        // The barrel's collider and its full aiming line are turned off, so the cannon takes no
        // input and shows no guide.
        cannonGo.transform.Find("Up/GameObject").GetComponent<BoxCollider2D>().enabled = false;
		cannonGo.transform.parent = parentGo.transform;
		cannonGo.transform.Find("Up/FullLine").gameObject.SetActive(false);
		//生成数轴
		numberLineGo=Object.Instantiate(Section4_Prefab.transform.Find("NumberLine").gameObject);
		numberLineGo.transform.position=new Vector3(0,0,0);

		// Adds d-1 blank ticks between the ends at -7.5 and 7.5, spaced 15/d apart; for d=5 they
		// land at -4.5, -1.5, 1.5 and 4.5. Each is a copy of mark "0" with its text cleared and
		// its width cut to a tenth.
		for(int i=1;i< downNum[m_currentTest];i++){
			GameObject zero = Object.Instantiate(numberLineGo.transform.Find("0").gameObject);
            zero.transform.Find("Num").GetComponent<TextMesh>().text = null;
			zero.transform.position = new Vector3(-7.5f+15f/downNum[m_currentTest]*i,numberLineGo.transform.Find("0").position.y,0f);
			zero.transform.parent=numberLineGo.transform;
            zero.transform.localScale=new Vector3(0.1f, 1, 1);

		}
		numberLineGo.transform.Find("10").Find("Num").GetComponent<TextMesh>().text="1";
		numberLineGo.transform.parent = parentGo.transform;

		bombGo=Object.Instantiate(Section4_Prefab.transform.Find("Bomb").gameObject);
		bombGo.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
		bombGo.transform.parent = parentGo.transform;
		// Faded target bomb at the current numerator: x = -7.5 + n*15/d, so n=2, d=5 gives -1.5,
		// the same point a correct shot lands on.
		int bombStartNum= upNum[m_currentTest][clickNum];
		bombGo.transform.position=new Vector3(-7.5f+bombStartNum*(15.0f/downNum[m_currentTest]),numberLineGo.transform.localPosition.y,0);

		// Upper keypad for the numerator, hidden until a denominator key is pressed; its arrow is
		// mirrored vertically.
		keyboardGo1=Object.Instantiate(Section4_Prefab.transform.Find("Keyboard/OnesKeyboard").gameObject);
		keyboardGo1.transform.position=new Vector3(0,4.68f,0);
		keyboardGo1.transform.Find("Arrow").localPosition=new Vector3(keyboardGo1.transform.Find("Arrow").localPosition.x,-keyboardGo1.transform.Find("Arrow").localPosition.y,0);
		keyboardGo1.transform.Find("Arrow").localRotation = new Quaternion(0, 0, 0, 0);
		keyboardGo1.transform.parent=parentGo.transform;
		keyboardGo1.SetActive(false);

		// Lower keypad for the denominator, shown first; its 0 key is greyed out and unclickable
		// so the denominator cannot be zero.
		keyboardGo2=Object.Instantiate(Section4_Prefab.transform.Find("Keyboard/OnesKeyboard").gameObject);
		keyboardGo2.transform.position=new Vector3(0,1.13f,0);
		keyboardGo2.transform.parent=parentGo.transform;
		keyboardGo2.transform.Find("0").GetComponent<SpriteRenderer>().sprite = Section4_Prefab.transform.Find("Keyboard/No_Sprite").GetComponent<SpriteRenderer>().sprite;
    	keyboardGo2.transform.Find("0").GetComponent<BoxCollider2D>().enabled = false;
		
		// Placeholders above and below the fraction mark the empty numerator and denominator
		// slots; MouseDown hides each one once it is filled.
		num_UpGo = Object.Instantiate(Section4_Prefab.transform.Find("Keyboard/Ones").gameObject);
		num_UpGo.transform.position=new Vector3(0,3.43f,0);
		num_UpGo.transform.parent=parentGo.transform;

		num_DownGo = Object.Instantiate(Section4_Prefab.transform.Find("Keyboard/Ones").gameObject);
		num_DownGo.transform.position=new Vector3(0,2.33f,0);
		num_DownGo.transform.parent=parentGo.transform;

		// The fraction display starts with empty texts; StartCannon parses both, so it may only
		// start after both keys were pressed.
		numGo = Object.Instantiate(Section4_Prefab.transform.Find("Num").gameObject);
		numGo.transform.Find("Up").GetComponent<TextMesh>().text=null;
		numGo.transform.Find("Down").GetComponent<TextMesh>().text=null;
		numGo.transform.position = new Vector3(0f, 2.88f, 0f);
		numGo.transform.parent = parentGo.transform;

		
	}
    /*****************************************************************************
     *  UI update functions
	 ***************************************************************************/
    /** @func private
	Mouse event handler functions for iOS.
	@arg GameObject sender - sender of the event
	@arg string eventString - event string
	*/
    private void iOSMouseActions(GameObject sender, string eventString){
        // On tablets a press highlights and records the object, a release acts only if a press was
        // recorded, and leaving the recorded object clears it.
        if(eventString == "down"){
			MouseEnter(sender);
		}

		//on mouse up, if mouse is down
		if(eventString == "up" && m_isDown != null){
			MouseDown(sender);
		}
		
		//on mouse exit, if mouse is down
		if(eventString == "exit" && sender == m_isDown){
			MouseExit(sender);
		}
    }

    protected override void MouseActions(GameObject sender, string eventString){
		// Every event is ignored while a shot is animating, the redo button included.
		if(m_duringAnimation == true){
			return;
		}
        base.MouseActions(sender, eventString);
		
		//send to parent class' mouseActions function. If the parent controls it, return
		if(p_blocked == true){
			return;
		}
		
		//if redo button is pressed, trigger the RedoCurrentTest method
		if(sender == p_redo && eventString == "down"){
			RedoCurrentTest();
		}
		
		//no mouse action for status bar
		if(sender.transform.parent == p_statusBar.transform){
			return;
		}
		
		//mouse actions for mobile (using tap)
		if(ResourceManager.Instance.isTablet == true){
			iOSMouseActions(sender, eventString);
		}else{
			//on mouse enter, save the mouse down if it is the only object in the list
			if(eventString == "enter"){
				MouseEnter(sender);
			}
			else if(eventString == "down"){
				MouseDown(sender);
			}else{
				MouseExit(sender);
			}
		}
    }
	
	/** @func private
	Mouse event handler functions on mouse down.
	@arg GameObject sender - sender of the event
	*/
	private void MouseDown(GameObject sender){
		// Keys on the upper keypad set the numerator and fire; any other sender is handled as a
		// denominator key.
		if(sender.transform.parent==keyboardGo1.transform){
			numGo.transform.Find("Up").GetComponent<TextMesh>().text=sender.name;
			num_UpGo.SetActive(false);
			keyboardGo1.SetActive(false);
			StartCoroutine(StartCannon());
		}else{
			numGo.transform.Find("Down").GetComponent<TextMesh>().text=sender.name;
			num_DownGo.SetActive(false);
			keyboardGo2.SetActive(false);
			// After denominator k, upper keys above k are greyed and disabled so the numerator is
			// at most k; with k=4 only keys 0 to 4 stay usable.
			for(int i=0;i<10;i++){
				int k=int.Parse(sender.name);
				if(i!=k && i>k){
					keyboardGo1.transform.Find(i+"").GetComponent<SpriteRenderer>().sprite=Section4_Prefab.transform.Find("Keyboard/No_Sprite").GetComponent<SpriteRenderer>().sprite;
					keyboardGo1.transform.Find(i+"").GetComponent<BoxCollider2D>().enabled = false;
				}
			}
			keyboardGo1.SetActive(true);
		}
		// Clears m_isDown and the highlight so the pressed key does not stay lit.
		MouseExit(sender);
		
	}

	/** @func private
	Mouse event handler functions on mouse exit.
	@arg GameObject sender - sender of the event
	*/
	private void MouseExit(GameObject sender){
		//delete mouse down reference
		m_isDown = null;
		// Every clickable object needs an "Enter" child, which serves as its highlight.
		sender.transform.Find("Enter").gameObject.SetActive(false);
	}

	/** @func private
	Mouse event handler functions on mouse enter.
	@arg GameObject sender - sender of the event
	*/
	private void MouseEnter(GameObject sender){
		//save the mouse down sender
		m_isDown = sender;
		sender.transform.Find("Enter").gameObject.SetActive(true);
	}

	/// <summary>
	/// Input stays blocked from here until the non-final hit branch clears the flag or the next
	/// BuildSectionUI resets it.
	/// </summary>
	private IEnumerator StartCannon() {
		m_duringAnimation = true;

		// clickNum is incremented first, so the current target is
		// upNum[m_currentTest][clickNum-1].
		clickNum++;
		float b=upNum[m_currentTest][clickNum-1];
		float num = 0;
		
		int up_num = int.Parse(numGo.transform.Find("Up").GetComponent<TextMesh>().text);
		int down_num = int.Parse(numGo.transform.Find("Down").GetComponent<TextMesh>().text);
		
		Vector3 point0 = cannonGo.transform.Find("Up").position;
		// Landing point on the line at y=0 with x = -7.5 + (15/d)*n; typing 3/4 gives -7.5 +
		// 3.75*3 = 3.75.
		Vector3 point1 = new Vector3((-7.5f+15.0f/down_num * up_num),0f);
		float k;
        // k is the slope from the barrel to the landing point; a landing point at x=0 is treated
        // as slope 0, which leaves the barrel unrotated.
        if(point1.x != 0f){
		    k = (point0.y-point1.y)/(point0.x-point1.x);
        }else{
            k = 0f;
        }
		float s = point0.y-point0.x*k;
		float r_z;
		// Turns the slope into a barrel angle: atan in degrees shifted by ±90 so an upright barrel
		// swings toward the target; with pivot (0,-5) and target (-5,0), k=-1, atan gives -45,
		// plus 90 gives 45 degrees, tilting left.
		if(k<0){
			r_z = Mathf.Atan(k)*180/Mathf.PI + 90;
		}else if(k>0){
			r_z = Mathf.Atan(k)*180/Mathf.PI + (-90);
		}else{
			r_z = 0;
		}
		
		cannonGo.transform.Find("Up").eulerAngles = new Vector3(0f, 0f, r_z);
		// The fired bomb starts at the barrel tip and stays hidden until the recoil is over.
		GameObject explodeGo = Object.Instantiate(Section4_Prefab.transform.Find("Bomb").gameObject);
            explodeGo.transform.position = cannonGo.transform.Find("Up/FullLine")
                    .Find("0").position;
			explodeGo.transform.parent=parentGo.transform;

		explodeGo.SetActive(false);
		
		// Recoil squashes the barrel to 1.2 by 0.8 over 0.3 s and restores it over 0.2 s; each
		// wait matches its tween time so the steps run in sequence.
		iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject, iTween.Hash("x", 1.2f, "y", 0.8f, "easeType", "Linear", "time", 0.3f)); 
		
		yield return new WaitForSeconds(0.3f);
		
		iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", "Linear", "time", 0.2f)); 
		yield return new WaitForSeconds(0.2f);
		explodeGo.SetActive(true);
		iTween.MoveTo(explodeGo, iTween.Hash("position", point1, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds(0.5f);

		yield return new WaitForSeconds(0.2f);

		// Dims the typed denominator and the fraction line, then floats a coloured copy of the
		// denominator up to (0,1.5).
		numGo.transform.Find("Down").GetComponent<TextMesh>().color=new Vector4(0.23921569f,0.18039216f,0.19215687f,0.3f);
		numGo.transform.Find("Line").GetComponent<SpriteRenderer>().color=new Vector4(1,1,1,0.3f);
		GameObject Text= Object.Instantiate(numGo.transform.Find("Down").gameObject);
		Text.transform.position=numGo.transform.Find("Down").position;
		Text.transform.GetComponent<TextMesh>().color=new Vector4(0.4745098f, 0.64705884f, 0.62352943f,1f);
		iTween.MoveTo(Text, iTween.Hash("x",0,"y", 1.5f,"easeType", "Linear","time", 0.5f));


		yield return new WaitForSeconds(0.5f);

		// Splits the line into d squares of width 15/d, centred at -7.5+(i+0.5)*15/d and resting
		// on the number line; each sprite is scaled by target width over current width, and its
		// Left and Right markers are moved to its edges.
		List<GameObject> squareList = new List<GameObject>();
		float distance=15f/down_num;
		for(int i=0;i<down_num;i++){
			GameObject go = Object.Instantiate(Section4_Prefab.transform.Find("Square").gameObject);
			go.transform.Find("GameObject").localScale = new Vector3(distance/go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x, 1f, 1f); 
			go.transform.position=new Vector3(-7.5f+(i+0.5f)*distance,numberLineGo.transform.position.y+go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.y/2,0);
            go.transform.Find("Left").position=new Vector3(go.transform.position.x-go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x/2, go.transform.Find("Left").position.y, 0f);
            go.transform.Find("Right").position=new Vector3(go.transform.position.x+go.transform.Find("GameObject").GetComponent<Renderer>().bounds.size.x/2, go.transform.Find("Left").position.y, 0f);
			
			squareList.Add(go);
		}
		// Links the floating denominator to all d squares.
		drawBundleLines(squareList, Text, down_num);
		yield return new WaitForSeconds(0.6f);

		// Repeats with the numerator: the copy shows the numerator and floats up again, and only
		// the first n squares are tinted and linked.
		numGo.transform.Find("Up").GetComponent<TextMesh>().color=numGo.transform.Find("Down").GetComponent<TextMesh>().color;
		Text.transform.GetComponent<TextMesh>().text=numGo.transform.Find("Up").GetComponent<TextMesh>().text;
		Text.transform.position=numGo.transform.Find("Up").position;
		iTween.MoveTo(Text, iTween.Hash("x",0,"y", 1.5f,"easeType", "Linear","time", 0.5f));
		
		
		yield return new WaitForSeconds(0.5f);
		
		for(int i=0;i<up_num;i++){
			squareList[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().color=new Vector4(0.67058825f,0.7764706f,0.7647059f,1);
		}
		drawBundleLines(squareList, Text, up_num);
		
		yield return new WaitForSeconds(0.6f);

		// Removes the floating copy and the squares; the lines are removed by DestroyLines.
		Destroy(Text);
		foreach(GameObject squareGo in squareList){
			Destroy(squareGo);
		}
		// Compares values rather than digits, so an equivalent fraction counts as a hit: for
		// target 1/2, typing 2/4 makes both divisions 0.5.
		if ((float)(up_num) / down_num == (float)upNum[m_currentTest][clickNum-1] / downNum[m_currentTest]) {
			
			m_currentTestIsCorrect = true;
			// On a hit the explosion shows for 0.5 s, then the bomb takes the explode sprite,
			// grows and fades, and the faded target bomb is destroyed.
			explodeGo.transform.Find("Explode").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			explodeGo.transform.Find("Explode").gameObject.SetActive(false);
			explodeGo.transform.GetComponent<SpriteRenderer>().sprite = bombGo.transform.Find("Explode").GetComponent<SpriteRenderer>().sprite;
			iTween.ScaleTo(explodeGo,iTween.Hash("x",1.5f,"y",1.5f,"easeType", "Linear","time", 0.5f));
			iTween.ColorTo(explodeGo,iTween.Hash("a", 0, "easeType", "Linear","time", 0.5f));
			Destroy(bombGo);
			yield return new WaitForSeconds(0.5f); 

			// A box holding a 0.3-scale copy of the typed fraction stays at the hit point as a
			// record of the shot.
			numBorderGo=Object.Instantiate(Section4_Prefab.transform.Find("NumBorder").gameObject);//生成border
			numBorderGo.transform.position=point1;
			numBorderGo.transform.parent=parentGo.transform;
			
			GameObject gg = Object.Instantiate(numGo);
			
			gg.transform.parent=numBorderGo.transform.Find("Box");
			
			gg.transform.Find("Up").GetComponent<TextMesh>().color= new Vector4(0.23921569f,0.18039216f,0.19215687f,1f);
			gg.transform.Find("Down").GetComponent<TextMesh>().color= new Vector4(0.23921569f,0.18039216f,0.19215687f,1f);
			gg.transform.Find("Line").GetComponent<SpriteRenderer>().color= new Vector4(1,1,1,1f);
			gg.transform.localScale=new Vector3(0.3f,0.3f,0);
			gg.transform.localPosition=new Vector3(0,0,0);

			// After the last target of the test the test finishes; otherwise the per-shot objects
			// are destroyed and rebuilt as in BuildSectionUI, with the target bomb at the next
			// numerator, and input is unblocked.
			if(clickNum==upNum[m_currentTest].Length){
				yield return new WaitForSeconds(0.5f);
				Finish();
			}else{
				Destroy(explodeGo);
				Destroy(numGo);
				Destroy(keyboardGo1);
				Destroy(keyboardGo2);
				Destroy(num_UpGo);
				Destroy(num_DownGo);
				
				bombGo=Object.Instantiate(Section4_Prefab.transform.Find("Bomb").gameObject);
				bombGo.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
				bombGo.transform.parent = parentGo.transform;
				int bombStartNum=upNum[m_currentTest][clickNum];
				bombGo.transform.position=new Vector3(-7.5f+bombStartNum*(15.0f/downNum[m_currentTest]),numberLineGo.transform.localPosition.y,0);
				
				keyboardGo1=Object.Instantiate(Section4_Prefab.transform.Find("Keyboard/OnesKeyboard").gameObject);
				keyboardGo1.transform.position=new Vector3(0,4.68f,0);
				keyboardGo1.transform.Find("Arrow").localPosition=new Vector3(keyboardGo1.transform.Find("Arrow").localPosition.x,-keyboardGo1.transform.Find("Arrow").localPosition.y,0);
				keyboardGo1.transform.Find("Arrow").localRotation = new Quaternion(0, 0, 0, 0);
				keyboardGo1.transform.parent=parentGo.transform;
				keyboardGo1.SetActive(false);
				
				keyboardGo2=Object.Instantiate(Section4_Prefab.transform.Find("Keyboard/OnesKeyboard").gameObject);
				keyboardGo2.transform.position=new Vector3(0,1.13f,0);
				keyboardGo2.transform.parent=parentGo.transform;
				keyboardGo2.transform.Find("0").GetComponent<SpriteRenderer>().sprite = Section4_Prefab.transform.Find("Keyboard/No_Sprite").GetComponent<SpriteRenderer>().sprite;
				keyboardGo2.transform.Find("0").GetComponent<BoxCollider2D>().enabled = false;
				
				num_UpGo = Object.Instantiate(Section4_Prefab.transform.Find("Keyboard/Ones").gameObject);
				num_UpGo.transform.position=new Vector3(0,3.43f,0);
				num_UpGo.transform.parent=parentGo.transform;
				
				num_DownGo = Object.Instantiate(Section4_Prefab.transform.Find("Keyboard/Ones").gameObject);
				num_DownGo.transform.position=new Vector3(0,2.33f,0);
				num_DownGo.transform.parent=parentGo.transform;
				
				numGo = Object.Instantiate(Section4_Prefab.transform.Find("Num").gameObject);
				numGo.transform.Find("Up").GetComponent<TextMesh>().text=null;
				numGo.transform.Find("Down").GetComponent<TextMesh>().text=null;
				numGo.transform.position = new Vector3(0f, 2.88f, 0f);
				numGo.transform.parent = parentGo.transform;
				
				m_duringAnimation=false;
			}
		} else {
			// On a miss the bomb drops to the ground's height and the test ends as failed after
			// one second.
			m_currentTestIsCorrect = false;
			groundGo =Object.Instantiate(Section4_Prefab.transform.Find("Ground").gameObject);
			groundGo.transform.parent=parentGo.transform;
			iTween.MoveTo(explodeGo, iTween.Hash("y", groundGo.transform.position.y, "easeType", "Linear", "time", 0.5f)); 

            yield return new WaitForSeconds(0.5f);
			yield return new WaitForSeconds(0.5f);
			Finish();
		}
	}

	/// <summary>
	/// Replaces any current lines with num lines, each from 0.4 below go to the top centre of one
	/// of the first num squares, so num must not exceed array.Count. When draw is clear, the
	/// VectorCanvas is switched to world space with sorting order 2 so the lines render in the
	/// scene among the sprites.
	/// </summary>
	private void drawBundleLines(List<GameObject> array, GameObject go, int num){
        for(int j=0;j<ListLines.Count;j++){
                VectorLine.Destroy(ListLines);
        }
        ListLines.Clear();
		for(int i=0;i<num;i++){
            linePoints[0]= new Vector2(go.transform.position.x, go.transform.position.y - 0.4f);
            linePoints[1] = new Vector2(array[i].transform.position.x, array[i].transform.position.y + array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y/2);
            line = new VectorLine("Line", linePoints, null, 0.05f);
            line.SetColor(new Vector4(0.4745098f, 0.64705884f, 0.62352943f,1f));
            line.Draw();
            ListLines.Add(line);
		}
		if(GameObject.Find("VectorCanvas") != null && !draw){
			draw = true;
			GameObject canvasGo= GameObject.Find("VectorCanvas");
			canvasGo.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			canvasGo.GetComponent<Canvas>().sortingOrder =2;
		}
		StartCoroutine(DestroyLines());
	}
    /// <summary>
    /// Deletes the lines after 0.5 s while keeping input blocked; clearing draw makes the next call
    /// set up the canvas again.
    /// </summary>
    private IEnumerator DestroyLines(){
        m_duringAnimation = true;
        yield return new WaitForSeconds(0.5f);
        draw = false;
            VectorLine.Destroy(ListLines);
    }

	/** @func private
	Finish the current test. 
	*/
	private void Finish(){
		// On success the player moves to the right beacon and the share of tests done is reported;
		// after the second of four tests it is 2/4 = 0.5. Advancing m_currentTest here makes the
		// next BuildSectionUI use the next test's data.
		if (m_currentTestIsCorrect) {
			p_player.transform.position = p_beaconRight.transform.position;

			m_currentTest++;
			
			float percentage = (float)m_currentTest/(float)m_maxTest;
			
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentage);
		} else {
			p_player.transform.position = p_beaconMiddle.transform.position;
			p_player.transform.position = p_beaconLeft.transform.position;
			UpdatePlayerOnFailure();
			
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second before calling OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure(){
		yield return new WaitForSeconds(1f);		
		OnTestFinished();
	}

	/** @func private
	Update operations on failure. 
	*/
	private void UpdatePlayerOnFailure(){
		base.UpdatePlayerOnFailure();
	}
	/****************************************************************************
     *  Utility functions
     ***************************************************************************/
    /** @func private
	Set up a new test. 
	*/
	protected override void NewTest(){
		// Destroying parentGo removes every object built under it for the test; BuildSectionUI
		// then rebuilds from m_currentTest, which Finish has already advanced after a success.
		Destroy(parentGo);
		m_isDown = null;
		borderList = new List<GameObject>();
        BuildSectionUI();
	}

	/** @func private
	Redo current test.
	*/
	private void RedoCurrentTest(){
		// Redo is ignored mid-animation; otherwise the same test is rebuilt from its first target
		// with the same denominator and numerators, since upNum and downNum are not rolled again.
		if(m_duringAnimation == true){
			return;
		}
		
		//perform MouseExit on the confirmed result, if any
		if(m_confirmedResult != null){
			MouseExit(m_confirmedResult);
		}
		
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/** @func private
	Create a new border.
	*/
	private void InitBarrier(){
	}
}
