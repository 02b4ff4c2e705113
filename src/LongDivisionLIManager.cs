/*
 * Runs a long-division exercise of four problems: each pairs a divisor from 2 to 8 with a dividend
 * that is an exact multiple of it, and the player enters the quotient one digit at a time on an
 * on-screen keyboard that moves to each quotient slot in turn. MouseActions routes pointer events
 * to MouseDown, which advances the digit index and calls ChangeDivision. ChangeDivision forms the
 * partial dividend from the carried remainder and the next dividend digit, and on a right digit
 * writes the product, remainder and brought-down rows. A wrong digit, or the last right one,
 * starts StartAnimation: it either slides the finished problem away or replays the step with
 * place-value blocks fed through a machine that packs them in groups of the divisor. Finish then
 * reports success or failure to the base SectionManager, and NewTest destroys the scene's parent
 * object and rebuilds the current problem.
 */
using UnityEngine;
using System.Collections;
using Vectrosity;
using System.Collections.Generic;


/// <summary>
/// SectionManager subclass; the base supplies p_assetBundle, p_player, p_redo, p_statusBar,
/// p_blocked, p_beaconMiddle and the success and failure updates this class calls.
/// </summary>
public class LongDivisionLIManager : SectionManager{
	/// <summary>
	/// Number of problems per session; it sizes both number arrays and is the denominator of the
	/// progress bar in Finish.
	/// </summary>
	private int m_maxTest = 4 ;

	/// <summary>
	/// Root for most objects built per problem (map, border, keyboard, slot group, block groups,
	/// machine); NewTest destroys it to clear the scene, and the end-of-problem animations move it
	/// upward.
	/// </summary>
	private GameObject parentGo;
	private GameObject machineGo;
	private GameObject buttonGo;
	private GameObject cubeGo;
	private GameObject smallMapGo;
	private GameObject barBgGo;
	private GameObject keyboardGo;
	private GameObject numOfBorderGo;


	/// <summary>
	/// Position of the dividend digit being worked: 1 hundreds, 2 tens, 3 ones. BuildSectionUI sets
	/// it one below the first digit, and MouseDown increments it before ChangeDivision reads it; it
	/// also picks UpNum and RightNum children by name.
	/// </summary>
	private int click_Num;
	/// <summary>
	/// Number of digit presses in the current problem. It sets how far below the dividend each
	/// product and remainder row is drawn, and a value of 1 marks the first step, which has no
	/// earlier remainder row.
	/// </summary>
	private int down_Num;
	/// <summary>
	/// Remainder carried from the last correct step, 0 before the first; it is multiplied by 10 and
	/// added to the next dividend digit to form the partial dividend.
	/// </summary>
	private int numOfCube;

	/// <summary>
	/// Per-problem divisors (leftNumArr) and dividends (rightNumArr), indexed by m_currentTest and
	/// filled once in InitGameVariables.
	/// </summary>
	private int[] leftNumArr;
	private int[]rightNumArr;

	/// <summary>
	/// Index of the problem on screen; only a correct Finish advances it, so a rebuild after a
	/// failure reuses the same numbers.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Set by ChangeDivision and StartAnimation and read by Finish to choose the success or failure
	/// path.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Blocks MouseActions and RedoCurrentTest. StartAnimation and DestroyLines set it and only
	/// BuildSectionUI clears it, so input stays locked until the next problem is built.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel ;  // current Level of the game.
	private bool m_isDown;

	/// <summary>
	/// Object last pressed on a tablet; a release or exit only counts when it matches, so dragging
	/// off a key cancels the press.
	/// </summary>
	private GameObject m_obj;

	/// <summary>
	/// Prefab from the asset bundle whose named children (BarBg, Division_4, Keyboard, Line,
	/// Hundreds/Tens/Ones, Machine, Sprite/...) are cloned for every visual.
	/// </summary>
	private GameObject Section_Prefab;
	
	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult;

	/// <summary>
	/// Objects from the latest correct step: go_js the product text, go_jh and go_fg line sprites
	/// beside and under it, go_c the remainder text and go_xyw the copy of the digit brought down
	/// beside it. StartAnimation reuses go_c, go_fg and go_xyw as anchors when it replays a step.
	/// </summary>
	private GameObject go_js;
	private GameObject go_jh;
	private GameObject go_fg;
	private GameObject go_xyw;
	private GameObject go_c;
	private VectorLine line;//连接线 
	
	List<VectorLine> ListLines = new List<VectorLine>();//存储线段
	Vector2[] linePoints = new Vector2[]{Vector2.zero,Vector2.zero};//两点确定一条线段
	bool draw=false;//是否已经绘制线段
	// Use this for initialization
	void Start () {
		// The order matters: Section_Prefab must be loaded and both arrays filled before
		// BuildSectionUI reads them for problem 0.
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables(); 
		m_currentTest=0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update () {
	}



	protected override void LoadAssetBundle()
	{
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
	}

    protected override void InitGameVariables()
    {
		m_currentLevel=GameController.Instance.currentLevel;
		leftNumArr=new int[m_maxTest];
		rightNumArr=new int[m_maxTest];
		for(int i=0;i<m_maxTest;i++)
		{
			// Random.Range with ints excludes the upper bound, so divisors run from 2 to 8.
			leftNumArr[i]=Random.Range(2,9);
			// The dividend is a whole multiple of the divisor, from 5 times it up to below 999, so
			// the division never leaves a final remainder. Example: divisor 7 gives 999/7 = 142, a
			// multiplier from 5 to 141 and dividends from 35 to 987.
			rightNumArr[i]=Random.Range(5,999/leftNumArr[i])*leftNumArr[i];
		}


	
	}
	private void InitAllfont()
	{
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;
	}

	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
		

	}


	protected override void BuildSectionUI()
	{

		p_player.transform.position=new Vector3(-9,-3.7f,0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder=100;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite=p_assetBundle.LoadAsset<Sprite>("section2_Bg");
		// Clears the input lock left by the previous problem's animations.
		m_duringAnimation=false;
		barBgGo=Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
		// The carried remainder and the press counter start from zero for each problem.
		numOfCube=0;
		down_Num=0;
		parentGo=new GameObject("Parent");
		smallMapGo =Instantiate(Section_Prefab.transform.Find("Division_4").gameObject);
		smallMapGo.transform.position=new Vector3(-3f,2f,0);

		
		// click_Num starts one below the first digit so the first press lands on it: a three-digit
		// dividend starts at hundreds (0 becomes 1), a two-digit one at tens (1 becomes 2). Digit
		// slots that are not written keep whatever the prefab holds.
		if(rightNumArr[m_currentTest]>=100)
		{
			click_Num=0;
			// Hundreds and tens digits; e.g. 245 gives 245/100 = 2 and 245%100/10 = 4.
			smallMapGo.transform.Find("RightNum/1").GetComponent<TextMesh>().text=(rightNumArr[m_currentTest]/100).ToString();
			smallMapGo.transform.Find("RightNum/2").GetComponent<TextMesh>().text=(rightNumArr[m_currentTest]%100/10).ToString();
		}
		else if(rightNumArr[m_currentTest]>=10)
		{
			click_Num=1;
			smallMapGo.transform.Find("RightNum/2").GetComponent<TextMesh>().text=(rightNumArr[m_currentTest]%100/10).ToString();
		}
		else{
			click_Num=2;
		}
		// The ones digit and the divisor are written for every dividend length.
		smallMapGo.transform.Find("RightNum/3").GetComponent<TextMesh>().text=(rightNumArr[m_currentTest]%10).ToString();
		smallMapGo.transform.Find("LeftNum").GetComponent<TextMesh>().text=leftNumArr[m_currentTest].ToString();
		smallMapGo.transform.parent=parentGo.transform;



		numOfBorderGo=Instantiate(Section_Prefab.transform.Find("NumOfBorder").gameObject);
		// The highlight border sits on the quotient slot above the digit that is about to be
		// answered.
		numOfBorderGo.transform.position=smallMapGo.transform.Find("UpNum/"+(click_Num+1).ToString()).position;
		numOfBorderGo.transform.parent=parentGo.transform;
		keyboardGo=Instantiate(Section_Prefab.transform.Find("Keyboard").gameObject);
		keyboardGo.transform.parent=parentGo.transform;
		// Stacks the keyboard above the border: the border's centre plus half its height, then the
		// arrow's full height, then half the keyboard's own height puts the keyboard's centre just
		// clear of the arrow.
		keyboardGo.transform.position=new Vector3(numOfBorderGo.transform.position.x,numOfBorderGo.transform.position.y+numOfBorderGo.transform.Find("FullBorder").GetComponent<SpriteRenderer>().bounds.size.y/2+keyboardGo.transform.Find("Arrow").GetComponent<SpriteRenderer>().bounds.size.y+keyboardGo.GetComponent<SpriteRenderer>().bounds.size.y/2);
	}


	void iOSMouseActions(GameObject sender, string eventString)
	{
		// On tablets a press only highlights; the key fires on release over the same object, and
		// an exit while still pressed cancels it.
		if(eventString == "down")
		{
			MouseEnter(sender);
		}
		if(eventString == "up" && m_obj == sender)
		{
			MouseExit(sender);
			MouseDown(sender);
		}
		if(eventString == "exit" && m_obj == sender)
		{
			MouseExit(sender);
		}
	
	}



	protected override void MouseActions(GameObject sender, string eventString)
	{

		// Events during an animation are dropped before the base class sees them.
		if(m_duringAnimation)
		{
			return;
		}
	
		// The base handler runs first and may set p_blocked.
		base.MouseActions(sender, eventString);
		if(p_blocked)
		{
			return;
		}

		// Redo is handled on press without returning, so the same event still passes through the
		// checks below.
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		// Status bar items are left to the base handler and never reach the division keys.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}else{ 
		// On desktop a press fires at once, and any event other than enter or down clears the
		// highlight.
		if(eventString=="enter")
		{
			MouseEnter(sender);			
		}
		else if(eventString=="down")
		{
			MouseDown(sender);
		}
		else
		{
			MouseExit(sender);
		}
		}
	}



	/// <summary>
	/// Both counters rise before ChangeDivision, which reads click_Num as the digit now being
	/// answered and down_Num as the row count. A wrong press increments them as well, and
	/// StartAnimation relies on that.
	/// </summary>
	private void MouseDown(GameObject sender)
	{
		
		click_Num++;
		down_Num++;
		ChangeDivision(sender);
		
	}
	private void MouseExit(GameObject sender)
	{
		m_isDown=false;
		m_obj=null;
		sender.transform.Find("Enter").gameObject.SetActive(false);
	}

	private void MouseEnter(GameObject sender)
	{
		m_isDown=true;
		m_obj=sender;
		sender.transform.Find("Enter").gameObject.SetActive(true);
	}




	
	/// <summary>
	/// Checks one quotient digit taken from the pressed key's name. The partial dividend is the
	/// carried remainder times 10 plus the dividend digit at click_Num, extracted as n %
	/// 10^(4-click_Num) / 10^(3-click_Num); e.g. 245 at click_Num 2 gives 245%100/10 = 4. For 245 /
	/// 7 the steps are 2/7 = 0 remainder 2, then 24/7 = 3 remainder 3, then 35/7 = 5 remainder 0.
	/// </summary>
	private void ChangeDivision(GameObject sender)
	{

		int left_Num=leftNumArr[m_currentTest];
		// num_1 is the divisor times the chosen digit, and num_0 is the partial dividend minus
		// that product; on a right digit num_0 is the remainder and stays below the divisor.
		int num_1=left_Num* int.Parse(sender.name);
		int num_0=numOfCube*10+rightNumArr[m_currentTest]%(int)(Mathf.Pow(10,4-click_Num))/(int)(Mathf.Pow(10,3-click_Num))-num_1;
		// true_Num is the correct digit for this step.
		int true_Num=(numOfCube*10+rightNumArr[m_currentTest]%(int)(Mathf.Pow(10,4-click_Num))/(int)(Mathf.Pow(10,3-click_Num)))  / left_Num ;
		// The chosen digit is shown in its quotient slot whether or not it is right.
		smallMapGo.transform.Find("UpNum/"+(click_Num).ToString()).GetComponent<TextMesh>().text=sender.name;

		
		// A wrong digit returns before numOfCube is updated, so StartAnimation still sees the
		// remainder carried into this step.
		if(int.Parse(sender.name)!=true_Num)
		{
			m_currentTestIsCorrect=false;
			StartCoroutine(StartAnimation(sender));

			return;
		}
		
		// Dims the previous step's remainder and brought-down digit. Unity's bool test is false
		// for null or destroyed objects, so references left from an earlier problem, destroyed
		// with parentGo, are skipped.
		if(go_c)
		{
			go_c.transform.GetComponent<TextMesh>().color=new Vector4(0,0,0,0.5f);
		}
		if(go_xyw)
		{
			go_xyw.transform.GetComponent<TextMesh>().color=new Vector4(0,0,0,0.5f);
		}
		// The product text is a clone of a quotient slot, so it keeps that slot's text settings.
		go_js =Instantiate(smallMapGo.transform.Find("UpNum/1").gameObject);
		go_js.transform.GetComponent<TextMesh>().text=num_1.ToString();
		go_js.transform.GetComponent<TextMesh>().color=new Vector4(0,0,0,0.5f);
		// A one-digit product sits under the current dividend digit, and a two-digit one is
		// centred between it and the digit to its left. Rows step down 2 units per press, with the
		// product at 2*down_Num-1 below. Two-digit products occur only from the second step on,
		// because the first partial dividend is a single digit.
		if(num_1<10)
		{
			go_js.transform.position=new Vector3(
			smallMapGo.transform.Find("RightNum/"+click_Num.ToString()).position.x,
			smallMapGo.transform.Find("RightNum/"+click_Num.ToString()).position.y
			-(down_Num*2-1),
			0						);

		}else{
			go_js.transform.position=new Vector3(
			(smallMapGo.transform.Find("RightNum/"+click_Num.ToString()).position.x+smallMapGo.transform.Find("RightNum/"+(click_Num-1).ToString()).position.x)/2,
			smallMapGo.transform.Find("RightNum/"+click_Num.ToString()).position.y
			-(down_Num*2-1),
			0						);
		}
		
		
		// Parented under the dividend digit so it moves and is destroyed with the map.
		go_js.transform.parent=smallMapGo.transform.Find("RightNum/"+click_Num.ToString()).transform;



		go_jh=Instantiate(
			Section_Prefab.transform.Find("Line").gameObject		);
		// A short Line sprite placed two of its own widths to the left of the product.
		go_jh.transform.localScale=new Vector3(0.4f,1,1);
		go_jh.transform.position=new Vector3(go_js.transform.position.x-go_jh.transform.GetComponent<SpriteRenderer>().bounds.size.x*2,
			go_js.transform.position.y,
			0						);
		go_jh.transform.parent=go_js.transform;







		go_c =Instantiate(smallMapGo.transform.Find("UpNum/1").gameObject);
		go_c.transform.GetComponent<TextMesh>().text=num_0.ToString();
		
		// The remainder row lies one unit below the product, at 2*down_Num under the digit. On
		// this path the remainder is below the divisor, so at most 7, and it takes the one-digit
		// position.
		if(num_0<10)
		{
			go_c.transform.position=new Vector3(
			smallMapGo.transform.Find("RightNum/"+click_Num.ToString()).position.x,
			smallMapGo.transform.Find("RightNum/"+click_Num.ToString()).position.y
			-down_Num*2,
			0						);
		}else{
			go_c.transform.position=new Vector3(
			(smallMapGo.transform.Find("RightNum/"+click_Num.ToString()).position.x+smallMapGo.transform.Find("RightNum/"+(click_Num+1).ToString()).position.x)/2,
			smallMapGo.transform.Find("RightNum/"+click_Num.ToString()).position.y
			-down_Num*2,
			0						);
		}
		go_c.transform.parent=go_js.transform;



		go_fg=Instantiate(
			Section_Prefab.transform.Find("Line").gameObject);
		// The rule under the product is wider when the partial dividend (product plus remainder)
		// has two digits; e.g. 24 = 21 + 3 gives width 0.9, centred between the tens and hundreds
		// digits.
		if(num_0+num_1<10)
		{
			go_fg.transform.position=new Vector3(go_c.transform.position.x,(go_c.transform.position.y+go_js.transform.position.y)/2,0);
			go_fg.transform.localScale=new Vector3(0.5f,1,1);
		}else{
			go_fg.transform.position=new Vector3(
			(smallMapGo.transform.Find("RightNum/"+click_Num.ToString()).position.x+smallMapGo.transform.Find("RightNum/"+(click_Num-1).ToString()).position.x)/2,
			(go_c.transform.position.y+go_js.transform.position.y)/2,
			0						);
			go_fg.transform.localScale=new Vector3(0.9f,1,1);
		}
		
		go_fg.transform.parent=go_js.transform;


		// go_xyw is a copy of the next dividend digit, brought down beside the remainder. After
		// the last digit (click_Num 3) there is no next digit to bring down.
		if(click_Num<3)
		{
		go_xyw =Instantiate(smallMapGo.transform.Find("RightNum/"+(click_Num+1).ToString()).gameObject);
		// Full opacity marks the digit now in play, while the earlier ones were dimmed above.
		go_xyw.transform.GetComponent<TextMesh>().color=new Vector4(0,0,0,1);
		go_xyw.transform.position=new Vector3(smallMapGo.transform.Find("RightNum/"+(click_Num+1).ToString()).position.x,go_c.transform.position.y,0);
		go_xyw.transform.parent=smallMapGo.transform.Find("RightNum/"+(click_Num+1).ToString());
		}



		// Carries the remainder into the next step.
		numOfCube=num_0;
		// With another digit left, the border and keyboard move to the next quotient slot and both
		// dividend digits just used are dimmed; after the ones digit they are hidden.
		if(click_Num<=2)
		{
			numOfBorderGo.transform.position=smallMapGo.transform.Find("UpNum/"+(click_Num+1).ToString()).position;
			keyboardGo.transform.position=new Vector3(numOfBorderGo.transform.position.x,numOfBorderGo.transform.position.y+numOfBorderGo.transform.Find("FullBorder").GetComponent<SpriteRenderer>().bounds.size.y/2+keyboardGo.transform.Find("Arrow").GetComponent<SpriteRenderer>().bounds.size.y+keyboardGo.GetComponent<SpriteRenderer>().bounds.size.y/2);
			smallMapGo.transform.Find("RightNum/"+click_Num.ToString()).GetComponent<TextMesh>().color=new Vector4(0,0,0,0.5f);
			smallMapGo.transform.Find("RightNum/"+(click_Num+1).ToString()).GetComponent<TextMesh>().color=new Vector4(0,0,0,0.5f);			
		}else{
			numOfBorderGo.SetActive(false);
			keyboardGo.SetActive(false);
		}
		// Only a right ones digit completes the problem, through the success branch of
		// StartAnimation.
		if(click_Num==3)
		{
			m_currentTestIsCorrect=true;
			StartCoroutine(StartAnimation(sender));
		}
	}


	/// <summary>
	/// Runs once when a problem ends. It locks input and hides the keyboard. On success it slides
	/// parentGo up over 1 second and calls Finish. On a wrong digit it replays the step with
	/// blocks: the carried remainder and the current digit become blocks, higher-value blocks are
	/// exchanged ten for one, and the machine takes them in groups of the divisor and drops one
	/// block into each slot the player's digit opened. Too few or too many slots shows the mistake,
	/// and Finish reports a failure.
	/// </summary>
	private IEnumerator StartAnimation(GameObject sender)
	{
		m_duringAnimation=true;

		keyboardGo.SetActive(false);
		numOfBorderGo.SetActive(false);
		if(m_currentTestIsCorrect)
		{
			iTween.MoveTo(parentGo, iTween.Hash("y", 2, "easeType", "Linear", "time", 1));
			yield return new WaitForSeconds(1);
			Finish();
		}
		else{

			// Reveals the map's Line and spreads the tens and ones columns, with their quotient
			// slots, toward targets taken from that line. For a dividend under 100 the tens target
			// is the tens digit's own x and the ones column moves to the line's centre.
			smallMapGo.transform.Find("Line").gameObject.SetActive(true);
			float x_t=smallMapGo.transform.Find("Line/Line").position.x;
			float x_o=smallMapGo.transform.Find("Line/Line").position.x+smallMapGo.transform.Find("Line/Line").GetComponent<SpriteRenderer>().bounds.size.x/2-1;
			if(rightNumArr[m_currentTest]<100)
			{
				
				x_t=smallMapGo.transform.Find("RightNum/2").position.x;
				x_o=smallMapGo.transform.Find("Line/Line").position.x;
			}
			iTween.ScaleFrom(smallMapGo.transform.Find("Line").gameObject, iTween.Hash("x", 0, "easeType", "Linear", "time", 0.5f));
			
			iTween.MoveTo(smallMapGo.transform.Find("RightNum/2").gameObject,
			 iTween.Hash("x", x_t, "easeType", "Linear", "time", 0.5f));
			iTween.MoveTo(smallMapGo.transform.Find("RightNum/3").gameObject,
			 iTween.Hash("x", x_o, "easeType", "Linear", "time", 0.5f));

			iTween.MoveTo(smallMapGo.transform.Find("UpNum/2").gameObject,
			 iTween.Hash("x", x_t, "easeType", "Linear", "time", 0.5f));
			iTween.MoveTo(smallMapGo.transform.Find("UpNum/3").gameObject,
			 iTween.Hash("x", x_o, "easeType", "Linear", "time", 0.5f));
			
			yield return new WaitForSeconds(0.5f);
			
			// The map drops by an amount that depends on which digit is being replayed.
			if(click_Num==1)
			{
				iTween.MoveTo(smallMapGo, iTween.Hash("y", smallMapGo.transform.position.y-1.8f, "easeType", "Linear", "time", 0.5f));
			}
			else if(click_Num==2)
			{
				iTween.MoveTo(smallMapGo, iTween.Hash("y", smallMapGo.transform.position.y-1f, "easeType", "Linear", "time", 0.5f));

			}else if(click_Num==3)
			{
				iTween.MoveTo(smallMapGo, iTween.Hash("y", smallMapGo.transform.position.y-0.8f, "easeType", "Linear", "time", 0.5f));
			}

			

			
			yield return new WaitForSeconds(0.5f);
			


			List<GameObject> goList=new List<GameObject>();
			
				// The wrong quotient digit turns cyan and lifts up and left; its starting point
				// anchors the slot column below.
				GameObject upGo=smallMapGo.transform.Find("UpNum/"+click_Num.ToString()).gameObject;
				Vector3 upPoint=upGo.transform.position;
				upGo.transform.GetComponent<TextMesh>().color=new Vector4(0,200f/255f,220f/255f,1);
				iTween.MoveTo(upGo, iTween.Hash("x",upGo.transform.position.x-1f, "y", upGo.transform.position.y+1,"easeType", "Linear", "time", 0.5f));

				yield return new WaitForSeconds(0.5f);
				
				// Slots use the block type of the current place value: hundreds, tens or ones.
				if(click_Num==1)
				{
					buttonGo=Instantiate(Section_Prefab.transform.Find("Hundreds").gameObject);
				}
				else if(click_Num==2)
				{
					buttonGo=Instantiate(Section_Prefab.transform.Find("Tens").gameObject);
				}else if(click_Num==3)
				{
					buttonGo=Instantiate(Section_Prefab.transform.Find("Ones").gameObject);
				}


				// Shifts the whole group so that slot 1's highlight has its lower-left corner at
				// the digit's old position, 0.5 lower. The highlight's left edge is its position
				// minus half its width, and the group moves by that edge's distance to upPoint.
				float button_x=buttonGo.transform.position.x-(buttonGo.transform.Find("1/Enter").position.x-buttonGo.transform.Find("1/Enter").GetComponent<SpriteRenderer>().bounds.size.x/2-upPoint.x);

				float button_y=buttonGo.transform.position.y-(buttonGo.transform.Find("1/Enter").position.y-buttonGo.transform.Find("1/Enter").GetComponent<SpriteRenderer>().bounds.size.y/2-upPoint.y)-0.5f;

				
				buttonGo.transform.position=new Vector3(button_x,button_y,0);
				buttonGo.transform.Find("0").gameObject.SetActive(false);
				buttonGo.transform.Find("Bottom").gameObject.SetActive(false);
				
				buttonGo.transform.parent=parentGo.transform;
				// Slots 1 up to the chosen digit stay, showing their highlight in place of the
				// plain sprite, and are collected for the link lines; higher slots are removed. A
				// chosen 0 keeps no slots.
				for(int i=1;i<10;i++)
				{
						
					if(i<=	int.Parse(sender.name))
					{
						buttonGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().enabled=false;
						buttonGo.transform.Find( i.ToString()+"/Enter").gameObject.SetActive(true);
						goList.Add(buttonGo.transform.Find( i.ToString()+"/Enter").gameObject);
					}
					else{
						buttonGo.transform.Find(i.ToString()).gameObject.SetActive(false);
					}
				}
				
				// Connects the digit to each open slot; type "2" aims at each slot's lower-left
				// corner.
				drawBundleLines(goList,upGo,goList.Count,0.2f,"2");
				DestroyLines();
				
				yield return new WaitForSeconds(0.5f);
				
 				
				upGo.SetActive(false);
				
				// FullLine marks the empty height of the open slots: Top is raised 0.35 per slot
				// above Bottom (the block spacing used throughout), one Hight segment is shown per
				// slot, and it is hidden when the digit is 0. Each delivered block later raises
				// Bottom by 0.35 and hides one segment.
				GameObject FullLine=buttonGo.transform.Find("FullLine").gameObject;
				FullLine.transform.Find("Top").position=new Vector3(FullLine.transform.Find("Bottom").position.x,
					FullLine.transform.Find("Bottom").position.y+0.35f*	int.Parse(sender.name),0	)	;
				
				for(int i=1;i<=int.Parse(sender.name);i++)
				{
					FullLine.transform.Find("Hight/"+i.ToString()).gameObject.SetActive(true);
				}
				
			if(sender.name=="0")
			{
				FullLine.SetActive(false);
			}else{
				FullLine.SetActive(true);
			}
				
				// The slot highlights fade once the link lines have been drawn.
				foreach(GameObject gg in goList)
				{
					iTween.ColorTo(gg, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
				}
				yield return new WaitForSeconds(0.5f);

				
				
				// Stays null when nothing was carried; the exchange step below checks it.
				GameObject c_go=null;
				// Only a nonzero carried remainder has blocks, and it is zero on the first step.
				if(numOfCube!=0)
				{
					goList=new List<GameObject>();
					// A cyan copy of the previous remainder text drops to y = -4 and becomes the
					// source of the link lines to its blocks.
					GameObject go1=Instantiate(go_c);
					go1.transform.position=go_c.transform.position;
					go1.transform.GetComponent<TextMesh>().color=new Vector4(0,200f/255f,220f/255f,1);

					iTween.MoveTo(go1, iTween.Hash("x",go1.transform.position.x-1f,"y",-4, "easeType", "Linear", "time", 0.5f));
					
					yield return new WaitForSeconds(0.5f);
					c_go=new GameObject("C_Go");
					c_go.transform.parent=parentGo.transform;
					// The carried blocks form a column near the previous digit's x at y = -5.5,
					// 0.35 higher per block, named 1..numOfCube so the exchange step can find them
					// by name.
					Vector3 c_point=new Vector3(smallMapGo.transform.Find("RightNum/"+(click_Num-1).ToString()).position.x+0.2f,-5.5f,0);
					
					c_go.transform.position=c_point;
					
					
					// The carried blocks have the previous place value, one step above the
					// click_Num position.
					string c_name=null;
					if(click_Num-1==1)
					{
						c_name="Hundreds";
					}else if(click_Num-1==2)
					{
						c_name="Tens";
					}else if(click_Num-1==3)
					{
						c_name="Ones";
					}
					for(int i=1;i<=numOfCube;i++)
					
					{
						GameObject gg=Instantiate(Section_Prefab.transform.Find(c_name+"/"+i.ToString()+"/Enter").gameObject);
						gg.name=i.ToString();
						gg.SetActive(true);
					
						// gg.x - (gg.x - halfWidth - c.x) reduces to c.x + halfWidth, so each
						// block's lower-left corner sits at c_point, i-1 levels up.
						float gg_x=gg.transform.position.x-(gg.transform.position.x-gg.GetComponent<SpriteRenderer>().bounds.size.x/2-c_point.x);
						float gg_y=gg.transform.position.y-(gg.transform.position.y-gg.GetComponent<SpriteRenderer>().bounds.size.y/2-c_point.y)+(i-1)*0.35f;
						
						gg.transform.position=new Vector3(gg_x,gg_y,0);
						gg.transform.parent=c_go.transform;
						goList.Add(gg);
					}
					drawBundleLines(goList,go1,goList.Count,0.2f,"2");
					
					yield return new WaitForSeconds(0.5f);
					Destroy(go1);
				}
				
				
				// The current dividend digit, extracted the same way as in ChangeDivision.
				int onesNum=rightNumArr[m_currentTest]%(int)(Mathf.Pow(10,4-click_Num))/(int)(Mathf.Pow(10,3-click_Num))	;
				
				goList=new List<GameObject>();
				GameObject go2;
				// From the second press on, the digit to bring down is the go_xyw copy from the
				// last correct step; on the first press it is the dividend digit itself.
				if(down_Num!=1)
				{
					go2=Instantiate(go_xyw);
					go2.transform.position=go_xyw.transform.position;
				}else{
					go2=Instantiate(smallMapGo.transform.Find("RightNum/"+(click_Num).ToString()).gameObject);
					go2.transform.position=smallMapGo.transform.Find("RightNum/"+(click_Num).ToString()).position;
				}
				
				
				go2.transform.GetComponent<TextMesh>().color=new Vector4(0,200f/255f,220f/255f,1);

				iTween.MoveTo(go2, iTween.Hash("x",go2.transform.position.x,"y",-4, "easeType", "Linear", "time", 0.5f));
				
				yield return new WaitForSeconds(0.5f);
				
				GameObject c_go1=new GameObject("c_Go");
				c_go1.transform.parent=parentGo.transform;
				
				// The current digit's blocks are named 1..onesNum, and the exchange below appends
				// names after them.
				Vector3 c_poiot=new Vector3(smallMapGo.transform.Find("RightNum/"+(click_Num).ToString()).position.x+0.5f,-5.5f,0);
				
				c_go1.transform.position=c_poiot;
				
				
				
				string c_name1=null;
				if(click_Num==1)
				{
					c_name1="Hundreds";
				}else if(click_Num==2)
				{
					c_name1="Tens";
				}else if(click_Num==3)
				{
					c_name1="Ones";
				}
				for(int i=1;i<=onesNum;i++)
				{
					GameObject gg=Instantiate(Section_Prefab.transform.Find(c_name1+"/"+i.ToString()+"/Enter").gameObject);
					gg.name=i.ToString();
					gg.SetActive(true);
					
					float gg_x=gg.transform.position.x-(gg.transform.position.x-gg.GetComponent<SpriteRenderer>().bounds.size.x/2-c_poiot.x);
					float gg_y=gg.transform.position.y-(gg.transform.position.y-gg.GetComponent<SpriteRenderer>().bounds.size.y/2-c_poiot.y)+(i-1)*0.35f;
					
					gg.transform.position=new Vector3(gg_x,gg_y,0);
					gg.transform.parent=c_go1.transform;
					goList.Add(gg);
				}

				drawBundleLines(goList,go2,goList.Count,0.2f,"2");
				
				yield return new WaitForSeconds(0.5f);
				Destroy(go2);
				
				// MachineGo
				
				machineGo=Instantiate(Section_Prefab.transform.Find("Machine").gameObject);
				machineGo.transform.position=new Vector3(-6.6f,-3.8f,0);
				// The machine's head shows the divisor.
				machineGo.transform.Find("Head/Num").GetComponent<TextMesh>().text=leftNumArr[m_currentTest].ToString();
				
				// Scales the Point sprite's height by divisor * blockHeight / its current height,
				// so from unit scale it stands as tall as divisor blocks; e.g. divisor 7 gives
				// seven block heights.
				float Point_y=machineGo.transform.Find("Point/GameObject").GetComponent<SpriteRenderer>().bounds.size.y;
				float Button_y=Section_Prefab.transform.Find("Hundreds/1").GetComponent<SpriteRenderer>().bounds.size.y;
				float scale_y=Point_y/Button_y;
				machineGo.transform.Find("Point/GameObject").transform.localScale=new Vector3(1,leftNumArr[m_currentTest]/scale_y,0);
				
				
				machineGo.transform.parent=parentGo.transform;
				// Exchanges each carried block for ten of the next lower place value. New blocks
				// are named from onesNum+1 upward, ten per carried block, so together with the
				// current digit's blocks c_go1 ends up holding blocks named 1..num. Example:
				// remainder 3 and digit 5 give 1..5, then 6..15, 16..25 and 26..35.
				if(c_go)
				{
					goList=new List<GameObject>();
					if(click_Num==2)
					{
						for(int i=1;i<=numOfCube;i++)
						{
							float point_x=c_go.transform.Find(i.ToString()).position.x-
								c_go.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().bounds.size.x/2;
							float point_y=c_go.transform.Find(i.ToString()).position.y-
								c_go.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().bounds.size.y/2;

							float original_width=Section_Prefab.transform.Find("Hundreds/1").GetComponent<SpriteRenderer>().bounds.size.x;
							float original_hight=Section_Prefab.transform.Find("Hundreds/1").GetComponent<SpriteRenderer>().bounds.size.y;
							
							float width=Section_Prefab.transform.Find("Hundreds/1/Enter").GetComponent<SpriteRenderer>().bounds.size.x-original_width;
							float hight=Section_Prefab.transform.Find("Hundreds/1/Enter").GetComponent<SpriteRenderer>().bounds.size.y-original_hight;
							for(int j=1;j<=10;j++)
							{		
									//Green
								go2=Instantiate(Section_Prefab.transform.Find("Tens/1/Enter").gameObject);
								go2.SetActive(true);
								float num1=rightNumArr[m_currentTest]%(int)(Mathf.Pow(10,4-click_Num))/(int)(Mathf.Pow(10,3-click_Num))	;
								// j = 10 gets the lowest name and j = 1 the highest; the sorting
								// order rises with the same offset, so later blocks draw on top.
								go2.name=(num1+(i-1)*10+(11-j)).ToString();
								go2.GetComponent<SpriteRenderer>().sortingOrder=Section_Prefab.transform.Find("Tens/"+num1.ToString()+"/Enter").GetComponent<SpriteRenderer>().sortingOrder+(i-1)*10+(11-j);
								// The ten tens blocks from one hundreds block are spread
								// diagonally across the highlight sprite's extra width and height,
								// in steps of one tenth.
								go2.transform.position=new Vector3(point_x+original_width/2+(j-0.5f)*(width/10),point_y+original_hight/2+(j-0.5f)*(hight/10),0);
								go2.transform.parent=parentGo.transform;
								goList.Add(go2);
								
							}
							
							
						}
																			
						// Old blocks fade out while the new ones fade in, and the new ones are
						// then moved under c_go1 so grouping can find every block by name.
						foreach(Transform gg in c_go.transform)
						{
							iTween.ColorTo(gg.gameObject, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
						}
							
					foreach(GameObject gg in goList)
					{
						iTween.ColorFrom(gg.gameObject, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
					}
					
						yield return new WaitForSeconds(0.6f);
						
						Destroy(c_go);
						
					foreach(GameObject gg in goList)
					{
						gg.transform.parent=c_go1.transform;
					}
					}else if(click_Num==3)
					{
						
						for(int i=1;i<=numOfCube;i++)
						{
							float point_x=c_go.transform.Find(i.ToString()).position.x-
								c_go.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().bounds.size.x/2;
							float point_y=c_go.transform.Find(i.ToString()).position.y-
								c_go.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().bounds.size.y/2;
							float original_width=Section_Prefab.transform.Find("Tens/1").GetComponent<SpriteRenderer>().bounds.size.x;
							float original_hight=Section_Prefab.transform.Find("Tens/1").GetComponent<SpriteRenderer>().bounds.size.y;
							
							float width=Section_Prefab.transform.Find("Tens/1/Enter").GetComponent<SpriteRenderer>().bounds.size.x-original_width;
							float hight=Section_Prefab.transform.Find("Tens/1/Enter").GetComponent<SpriteRenderer>().bounds.size.y-original_hight;
							for(int j=1;j<=10;j++)
							{
								//Green
								go2=Instantiate(Section_Prefab.transform.Find("Ones/1/Enter").gameObject);
								go2.SetActive(true);
								float num1=rightNumArr[m_currentTest]%(int)(Mathf.Pow(10,4-click_Num))/(int)(Mathf.Pow(10,3-click_Num))	;
								go2.name=(num1+(i-1)*10+(11-j)).ToString();
								go2.GetComponent<SpriteRenderer>().sortingOrder=Section_Prefab.transform.Find("Ones/"+num1.ToString()+"/Enter").GetComponent<SpriteRenderer>().sortingOrder+(i-1)*10+(11-j);
								// The ten ones from one tens block are laid across that block's
								// width, with j = 10 at the left.
								go2.transform.position=new Vector3(point_x+original_width/10 *(10-j)+(original_width/10 +width)/2,point_y+(original_hight+hight) /2,0);
								go2.transform.parent=parentGo.transform;
								goList.Add(go2);
								
							}
						}
						
						
						
						
						
						foreach(Transform gg in c_go.transform)
						{
							iTween.ColorTo(gg.gameObject, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
						}
						
						foreach(GameObject gg in goList)
						{
							iTween.ColorFrom(gg.gameObject, iTween.Hash("a", 0, "easeType", "Linear", "time", 0.5f));
						}
						
						yield return new WaitForSeconds(0.6f);
						
						Destroy(c_go);
						
						foreach(GameObject gg in goList)
						{
							gg.transform.parent=c_go1.transform;
						}
						
						
					}
				}
				// The partial dividend as a block count; num / divisor is the number of full
				// groups, which equals the correct digit. Example: 35 blocks with divisor 7 give
				// five groups.
				int num=numOfCube*10+onesNum;
				
				GameObject c_downGo=null;
				GameObject c_downFGo=null;
				GameObject xyw_downGo=null;
				GameObject xyw_downFGo=null;
				// A short Line sprite placed 0.8 to the left of the running product row.
				GameObject j_downGo=Instantiate(Section_Prefab.transform.Find("Line").gameObject);
				j_downGo.transform.parent=parentGo.transform;
				j_downGo.transform.localScale=new Vector3(0.4f,1,1);
				
				// Empty text rows for the running product are set up under the remainder and the
				// brought-down digit, and their tens and ones fill in as groups form. On the first
				// press there is no remainder row, so only a ones row under the current digit is
				// made, one unit below the dividend.
				if(down_Num>1)
				{
					c_downGo=Instantiate(go_c);
					c_downGo.transform.position=new Vector3(go_c.transform.position.x,go_c.transform.position.y-1,0);
					c_downGo.transform.GetComponent<TextMesh>().text=null;
					c_downGo.transform.parent=parentGo.transform;
					c_downFGo=Instantiate(go_fg);
					c_downFGo.transform.position=new Vector3(go_fg.transform.position.x,c_downGo.transform.position.y-0.5f,0);
					c_downFGo.transform.parent=parentGo.transform;
					c_downFGo.SetActive(false);
					
					xyw_downGo=Instantiate(go_xyw);
					xyw_downGo.transform.position=new Vector3(go_xyw.transform.position.x,go_xyw.transform.position.y-1,0);
					xyw_downGo.transform.GetComponent<TextMesh>().text=null;
					xyw_downGo.transform.parent=parentGo.transform;
					xyw_downFGo=Instantiate(go_fg);
					xyw_downFGo.transform.position=new Vector3(go_xyw.transform.position.x,go_xyw.transform.position.y-1.5f,0);
					xyw_downFGo.transform.parent=parentGo.transform;
					xyw_downFGo.SetActive(false);
					
					j_downGo.transform.position=new Vector3(c_downGo.transform.position.x-0.8f,c_downGo.transform.position.y,0);
					
					
				}else if(down_Num==1)
				{
					xyw_downGo=Instantiate(smallMapGo.transform.Find("RightNum/"+(click_Num).ToString()).gameObject);
					xyw_downGo.transform.position=new Vector3(smallMapGo.transform.Find("RightNum/"+(click_Num).ToString()).position.x,
						smallMapGo.transform.Find("RightNum/1").position.y-1,0);
					xyw_downGo.transform.GetComponent<TextMesh>().text=null;
					xyw_downGo.transform.parent=parentGo.transform;
					xyw_downFGo=Instantiate(Section_Prefab.transform.Find("Line").gameObject);
					xyw_downFGo.transform.localScale=new Vector3(0.5f,1,0);
					xyw_downFGo.transform.position=new Vector3(xyw_downGo.transform.position.x,xyw_downGo.transform.position.y-0.5f,0);
					xyw_downFGo.transform.parent=parentGo.transform;
					xyw_downFGo.SetActive(false);
					
					j_downGo.transform.position=new Vector3(xyw_downGo.transform.position.x-0.8f,xyw_downGo.transform.position.y,0);
				}
				
				cubeGo=c_go1;
				// One pass per full group of divisor blocks, highest names first: group i takes
				// names num - i*d down to num - i*d - d + 1. Example: num 35 and d 7 give i = 0
				// taking 35..29.
				for(int i=0;i<num/leftNumArr[m_currentTest];i++)
				{
					float bottom_x=machineGo.transform.Find("Point/GameObject").position.x+machineGo.transform.Find("Point/GameObject").GetComponent<SpriteRenderer>().bounds.size.x/2;
					float bottom_y=machineGo.transform.Find("Point/GameObject").position.y-machineGo.transform.Find("Point/GameObject").GetComponent<SpriteRenderer>().bounds.size.y/2;
					
					GameObject go=new GameObject("P_Cube");
					go.transform.position=new Vector3(bottom_x,bottom_y,0);
					go.transform.parent=parentGo.transform;
					for(int j=0;j<leftNumArr[m_currentTest];j++)
					{
						GameObject gg=cubeGo.transform.Find((num-i*leftNumArr[m_currentTest]-j).ToString()).gameObject;
						iTween.MoveTo(gg, iTween.Hash("x",bottom_x+gg.GetComponent<SpriteRenderer>().bounds.size.x/2
							,"y", bottom_y+gg.GetComponent<SpriteRenderer>().bounds.size.y/2+(leftNumArr[m_currentTest]-1-j)*0.35f
							,"easeType", "Linear", "time", 0.5f));
						// Each block is renamed to its level in the stack, 0 at the bottom, so the
						// sprite swaps below can re-stack it by name.
						gg.name=(leftNumArr[m_currentTest]-1-j).ToString();
						gg.transform.parent=go.transform;
					}
					
					yield return new WaitForSeconds(0.6f);
					
					
					// change the jishu's numbers
					if(c_downGo)
					{
						// The running product (i+1)*d is split into tens for the remainder row and
						// ones for the digit row; e.g. after three groups of 7, 21 shows as 2 and
						// 1. A tens value of 0 leaves that row blank.
						int hnumber=(i+1)*leftNumArr[m_currentTest]/10;
						if(hnumber>0)
						{
							c_downGo.transform.GetComponent<TextMesh>().text=hnumber.ToString();
						}
					}
					int gnumber=((i+1)*leftNumArr[m_currentTest])%10;
					xyw_downGo.transform.GetComponent<TextMesh>().text=gnumber.ToString();
					
					// Sprite swaps change the block size, so each block is re-anchored at the
					// Point's bottom-left, at the level given by its name.
					foreach(Transform child in go.transform)
					{
						child.transform.GetComponent<SpriteRenderer>().sprite=Section_Prefab.transform.Find("Sprite/"+click_Num.ToString()+"_1")
							.GetComponent<SpriteRenderer>().sprite;
						child.transform.position=new Vector3(
							bottom_x+child.transform.GetComponent<SpriteRenderer>().bounds.size.x/2,
							bottom_y+child.transform.GetComponent<SpriteRenderer>().bounds.size.y/2+int.Parse(child.name)*0.35f ,
							
							0);
					}
					
					yield return new WaitForSeconds(0.1f);
					foreach(Transform child in go.transform)
					{
						child.transform.GetComponent<SpriteRenderer>().sprite=Section_Prefab.transform.Find("Sprite/"+click_Num.ToString()+"_2")
							.GetComponent<SpriteRenderer>().sprite;
						child.transform.position=new Vector3(
							bottom_x+child.transform.GetComponent<SpriteRenderer>().bounds.size.x/2,
							bottom_y+child.transform.GetComponent<SpriteRenderer>().bounds.size.y/2+int.Parse(child.name)*0.35f,
							0);
					}
					yield return new WaitForSeconds(0.1f);
					
					// The group collapses sideways and is destroyed.
					iTween.ScaleTo(go, iTween.Hash("x", 0, "easeType", "Linear", "time", 0.5f));
					
					yield return new WaitForSeconds(0.5f);
					Destroy(go);
					
				
					
					
					
					// MachineGo animation begin
					float time=0.2f;
					// Rocks the head, body and point to +/-10 degrees over four 0.2 s beats,
					// lighting pipes 1 to 4 in turn, then returns them to 0 with pipe 1.
					float rotate_z=10f;
					StartCoroutine(MachineGoAnimation(rotate_z,time,"1"));
					yield return new WaitForSeconds(time);
					StartCoroutine(MachineGoAnimation(-rotate_z,time,"2"));
					yield return new WaitForSeconds(time);
					StartCoroutine(MachineGoAnimation(rotate_z,time,"3"));
					yield return new WaitForSeconds(time);
					StartCoroutine(MachineGoAnimation(-rotate_z,time,"4"));
					yield return new WaitForSeconds(time);
					
					StartCoroutine(MachineGoAnimation(0,time,"1"));
					yield return new WaitForSeconds(time);
					
					
					// MachineGo animation end
					float bottom_x1=machineGo.transform.Find("Head/Point").position.x;
					float bottom_y1=machineGo.transform.Find("Head/Point").position.y;
					
					
					// The product block for this group grows out of the head: it is a child of a
					// copy of Head/Point whose y scale runs from 0 to 1. It is rotated 90 degrees,
					// so its width and height swap when it is centred.
					go=Instantiate(
						Section_Prefab.transform.Find("Sprite/"+click_Num.ToString()+"_2").gameObject);
					// Draws above the slot it will land on.
					go.GetComponent<SpriteRenderer>().sortingOrder=
						buttonGo.transform.Find( (i+1).ToString()+"/Enter").GetComponent<SpriteRenderer>().sortingOrder+20;
					GameObject go1=Instantiate(machineGo.transform.Find("Head/Point").gameObject);
					go1.transform.position=machineGo.transform.Find("Head/Point").position;
					
					go.transform.parent=go1.transform;
					
					go.transform.position=new Vector3(bottom_x1-go.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,
						bottom_y1+go.transform.GetComponent<SpriteRenderer>().bounds.size.x/2,
						0);
					
					go.transform.eulerAngles=new Vector3(0,0,90);
					
					go1.transform.localScale=new Vector3(1,0,1);
					iTween.ScaleTo(go1, iTween.Hash("y", 1, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					
					
					
					
					
					
					yield return new WaitForSeconds(0.3f);
					
					go.transform.parent=parentGo.transform;
					Destroy(go1);
					// The block becomes the _1 sprite and then the slot's own sprite, re-centred
					// on the head point after each swap.
					go.transform.GetComponent<SpriteRenderer>().sprite=Section_Prefab.transform.Find("Sprite/"+click_Num.ToString()+"_1")
							.GetComponent<SpriteRenderer>().sprite;
					go.transform.position=new Vector3(bottom_x1-go.transform.GetComponent<SpriteRenderer>().bounds.size.x/2,
						bottom_y1+go.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,
						0);
					yield return new WaitForSeconds(0.1f);
					
					
					
					go.transform.GetComponent<SpriteRenderer>().sprite=buttonGo.transform.Find("1/Enter").GetComponent<SpriteRenderer>().sprite;
					go.transform.position=new Vector3(bottom_x1-go.transform.GetComponent<SpriteRenderer>().bounds.size.x/2,
						bottom_y1+go.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,
						0);
					yield return new WaitForSeconds(0.1f);
					
					// Flies up to the top at x = -4 and straightens, then moves across to slot i+1
					// and down into it.
					iTween.MoveTo(go, iTween.Hash("y", 5-go.transform.GetComponent<SpriteRenderer>().bounds.size.x/2,"x", -4,"easeType", "Linear", "time", 0.5f));
					iTween.RotateTo(go, iTween.Hash("z", 0, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					
					iTween.MoveTo(go, iTween.Hash(
						"x",buttonGo.transform.Find((i+1).ToString()+"/Enter").position.x
						, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.7f);
					iTween.MoveTo(go, iTween.Hash(
						"position",buttonGo.transform.Find((i+1).ToString()+"/Enter").position
						, "easeType", "Linear", "time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					// Filling slot i+1 raises FullLine's bottom by one block spacing and hides
					// that slot's segment; once the last open slot is filled FullLine disappears.
					buttonGo.transform.Find("FullLine/Bottom").position=new Vector3(buttonGo.transform.Find("FullLine/Bottom").position.x,
						buttonGo.transform.Find("FullLine/Bottom").position.y+0.35f,0)	;
					buttonGo.transform.Find("FullLine/Hight/"+(i+1).ToString()).gameObject.SetActive(false);
					
					if(i+1==	int.Parse(sender.name))
					{
						buttonGo.transform.Find("FullLine")	.gameObject.SetActive(false);
					}
					
					
					
					// More groups than open slots means the digit was too small. The extra block
					// flashes orange twice and falls, the scene slides up, the beacon marks the
					// block, and Finish reports a failure.
					if(	i>=int.Parse(sender.name))
					{
						go.GetComponent<SpriteRenderer>().color=new Vector4(255f/255f,100f/255f,59f/255f,1);
						yield return new WaitForSeconds(0.2f);
						go.GetComponent<SpriteRenderer>().color=new Vector4(1,1,1,1);
						yield return new WaitForSeconds(0.2f);
						go.GetComponent<SpriteRenderer>().color=new Vector4(255f/255f,100f/255f,59f/255f,1);
						yield return new WaitForSeconds(0.2f);
						go.GetComponent<SpriteRenderer>().color=new Vector4(1,1,1,1);
						yield return new WaitForSeconds(0.2f);
						
						m_currentTestIsCorrect=false;
						
						iTween.MoveTo(go, iTween.Hash("y",-5+go.GetComponent<SpriteRenderer>().bounds.size.y/2 ,"easeType", "Linear", "time", 1));
						iTween.MoveTo(parentGo, iTween.Hash("y", 2,"easeType", "Linear", "time", 1));
						yield return new WaitForSeconds(1);
						m_currentTestIsCorrect=false;
						p_beaconMiddle.transform.position=new Vector3(go.transform.position.x-go.GetComponent<SpriteRenderer>().bounds.size.x/2,0,0);
						Finish();
						yield break;
						
					}else if(i==num/leftNumArr[m_currentTest]-1 && i+1<int.Parse(sender.name))
					{
						xyw_downFGo.SetActive(true);
						// The rule under the remainder row appears only past the first digit.
						if(click_Num!=1 && c_downFGo)
						{
							c_downFGo.SetActive(true);
						}
						yield return new WaitForSeconds(0.5f);
						
						
						iTween.MoveTo(buttonGo.transform.Find("FullLine").gameObject,
						 iTween.Hash(
						"y",(buttonGo.transform.Find("FullLine").position.y-(buttonGo.transform.Find("FullLine/Bottom").position.y-(-5.5f)))
						, "easeType", "Linear", "time", 1));
						
						iTween.MoveTo(parentGo, iTween.Hash("y", 2, "easeType", "Linear", "time", 1));
						
						yield return new WaitForSeconds(1);
						m_currentTestIsCorrect=false;
						p_beaconMiddle.transform.position=new Vector3(
							buttonGo.transform.Find("1/Enter").position.x
							-buttonGo.transform.Find("1/Enter").GetComponent<SpriteRenderer>().bounds.size.x/2,
							0,0);
						Finish();
						yield break;
						
						
					}
				}
				
				// No full group fits, so the correct digit was 0 and the player chose more; a 0
				// product is shown and the same failure path runs.
				if(num/leftNumArr[m_currentTest]==0)
				{
					xyw_downGo.transform.GetComponent<TextMesh>().text="0";
					
					xyw_downFGo.SetActive(true);
					yield return new WaitForSeconds(0.5f);
					
					
					iTween.MoveTo(buttonGo.transform.Find("FullLine").gameObject,
					 iTween.Hash(
					"y",(buttonGo.transform.Find("FullLine").position.y-(buttonGo.transform.Find("FullLine/Bottom").position.y-(-5.5f)))
					, "easeType", "Linear", "time", 1));
					
					iTween.MoveTo(parentGo, iTween.Hash("y", 2, "easeType", "Linear", "time", 1));
					
					yield return new WaitForSeconds(1);
					m_currentTestIsCorrect=false;
					p_beaconMiddle.transform.position=new Vector3(
						buttonGo.transform.Find("1/Enter").position.x
						-buttonGo.transform.Find("1/Enter").GetComponent<SpriteRenderer>().bounds.size.x/2,
						0,0);
					Finish();
					yield break;
					
				}
				
				
		}
		
		
		
	}
	
	/// <summary>
	/// Draws num cyan VectorLines of width 0.05 from a point num1 to the right of go to each object
	/// in array. Type "1" aims at the object's top centre, and any other type at its lower-left
	/// corner raised 0.2. Lines from the previous call are destroyed first, and a DestroyLines
	/// coroutine removes the new ones 0.5 s later.
	/// </summary>
	private void drawBundleLines(List<GameObject> array,GameObject go,int num,float num1,string type)
	{
		for(int i=0;i<ListLines.Count;i++)
		{
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();

		for(int i=0;i<num;i++)
		{
			linePoints[0] = new Vector2(go.transform.position.x+num1,go.transform.position.y);
			if(type=="1")
			{
				linePoints[1] = new Vector2(array[i].transform.position.x,array[i].transform.position.y+array[i].transform.GetComponent<SpriteRenderer>().bounds.size.y/2);
			}else{
				linePoints[1] = new Vector2(array[i].transform.position.x-array[i].transform.GetComponent<SpriteRenderer>().bounds.size.x/2,
					array[i].transform.position.y-array[i].transform.GetComponent<SpriteRenderer>().bounds.size.y/2+0.2f);
			}
			
			line = new VectorLine("Line", linePoints, null, 0.05f);//两点确定连线		
			line.SetColor(new Vector4(0,200f/255f,220f/255f,1));
			line.Draw();//显示
			
			ListLines.Add(line);
		}
		
		// On the first call after a reset, Vectrosity's canvas is switched to world space with
		// sorting order 50 so the lines share the sprites' coordinates.
		if(GameObject.Find("VectorCanvas") && !draw)//当绘制新线段时，会将前一次的覆盖
		{
			draw=true;
			GameObject v =GameObject.Find("VectorCanvas") ;
			v.GetComponent<Canvas>().renderMode= RenderMode.WorldSpace;
			v.GetComponent<Canvas>().sortingOrder=50;
		}

		StartCoroutine(DestroyLines());
	}
	
	/// <summary>
	/// Also sets m_duringAnimation, which keeps input locked, and resets draw so the next call
	/// applies the canvas settings again.
	/// </summary>
	private System.Collections.IEnumerator DestroyLines()//销毁连线 
	{
		m_duringAnimation=true;
		yield return new WaitForSeconds(0.5f);
		draw=false;
		VectorLine.Destroy(ListLines);//ListLines列表中所有线段全部销毁
	}

	/// <summary>
	/// Turns the head and point to rotate_z and the body the opposite way over time seconds, and
	/// leaves active only the Pipe child whose name matches; the callers wait the same time between
	/// beats.
	/// </summary>
	private System.Collections.IEnumerator MachineGoAnimation(float rotate_z,float time,string name)
	{

		iTween.RotateTo(machineGo.transform.Find("Head").gameObject, iTween.Hash("z", rotate_z, "easeType", "Linear", "time", time));
		iTween.RotateTo(machineGo.transform.Find("Body").gameObject, iTween.Hash("z", -rotate_z,  "easeType", "Linear", "time", time));
		iTween.RotateTo(machineGo.transform.Find("Point").gameObject, iTween.Hash("z", rotate_z,  "easeType", "Linear", "time", time));
		foreach(Transform child in machineGo.transform.Find("Pipe"))
		{

			if(child.name==name)
			{
				child.gameObject.SetActive(true);
			}else{
				child.gameObject.SetActive(false);
			}
		}

		yield return new WaitForSeconds(time);

		
	}


	/// <summary>
	/// Progress is the fraction of problems done after the increment; e.g. the second correct
	/// problem of four gives 0.5. A failure leaves m_currentTest unchanged.
	/// </summary>
	private void Finish()
	{
		
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			float barAmount = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(barAmount);
		}
		else{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1);
		OnTestFinished();
	}
	
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}





	/// <summary>
	/// Destroying parentGo and barBgGo removes this problem's visuals; BuildSectionUI then rebuilds
	/// the scene for m_currentTest and resets the counters and the input lock.
	/// </summary>
	protected override void NewTest()
	{
			Destroy(parentGo);
			Destroy(barBgGo);
			BuildSectionUI();
	}


	/// <summary>
	/// Ignored during an animation; otherwise it clears any highlight, resets the confirm button
	/// and the correctness flag, and rebuilds the current problem with the same numbers.
	/// </summary>
	private void RedoCurrentTest()
	{
		
		if(m_duringAnimation)
		{
			return; 
		}
		if(m_confirmedResult)
		{
			MouseExit( m_confirmedResult);
		}
		
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest();
	}

	private void InitBarrier()
	{
		
	}

}
