/*
 * Runs one long-division section: five problems, each a divisor of 2 to 8 and a dividend of two or
 * three digits depending on the level, are worked one place at a time from the leading digit down
 * to the remainder. For each place, the dividend's digit appears as a pile of blocks beside a
 * column of numbered slots, and the player picks a slot as the quotient digit. StartAnimation then
 * feeds groups of divisor-many blocks through a machine, one output per slot. A matching pick
 * records the digit and turns each leftover block into ten pieces for the next place, carried in
 * numOfCube. The column is then rebuilt with CreateCubeOfNum and CreateButton; any mismatch ends
 * the problem through Finish. click_Num names the place in progress and is raised in MouseDown
 * before the animation starts, and every built object sits under parentGo so that NewTest can
 * clear a problem with one Destroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Input reaches this class only through the MouseActions override; the p_ members it uses, such as
/// p_assetBundle, p_player, p_redo, p_statusBar, p_blocked and p_beaconMiddle, are inherited rather
/// than declared here.
/// </summary>
public class LongDivisionWithRemainderManager : SectionManager 
{
	
	
	/// <summary>
	/// Root of everything built for the current problem except barBgGo, so one Destroy in NewTest
	/// removes it all, and tweening it to y 2 at the end of a step slides the whole sum at once.
	/// </summary>
	private GameObject parentGo;
	private GameObject machineGo;
	/// <summary>
	/// Most recently built slot column with children "0" to "9"; earlier columns stay in the scene
	/// under parentGo but are made unclickable by StartAnimation, so only this one can send clicks.
	/// </summary>
	private GameObject buttonGo;
	/// <summary>
	/// Holds the blocks for the place being divided; its children are named "1" upward so
	/// StartAnimation can find them by number, and it is destroyed and rebuilt at each new place.
	/// </summary>
	private GameObject cubeGo;
	/// <summary>
	/// Small copy of the sum at the top left, showing the divisor, the dividend digits (places not
	/// yet reached drawn at half alpha) and, under UpNum, the quotient digit confirmed at each
	/// click_Num.
	/// </summary>
	private GameObject samllMapGo;
	/// <summary>
	/// Label shown beside a hovered slot with the value that slot stands for at the current place.
	/// </summary>
	private GameObject numBorderGo;
	/// <summary>
	/// Label shown beside the ellipsis with the total value of the pile at the current place, its
	/// own digit plus carried pieces.
	/// </summary>
	private GameObject allNumBorderGo;
	/// <summary>
	/// Ellipsis under the block pile; it is visible only while the pile is non-empty, and it never
	/// starts an animation, it only shows or hides allNumBorderGo.
	/// </summary>
	private GameObject bottomSymbolGo;
	private GameObject barBgGo;
	/// <summary>
	/// Place index: 0 hundreds, 1 tens, 2 ones, 3 remainder. While hovering it names the hovered
	/// column; MouseDown adds 1 before StartAnimation, so there it is one more than the place being
	/// divided, and 4 means the remainder pick.
	/// </summary>
	private int click_Num;
	/// <summary>
	/// Carried pieces entering the current place: leftover blocks of the previous place times 10,
	/// or at the remainder step the remainder itself; 0 at the leading place.
	/// </summary>
	private int numOfCube;
	
	/// <summary>
	/// Divisor and dividend for each problem, both indexed by m_currentTest and filled once in
	/// InitGameVariables.
	/// </summary>
	private int[] leftNumArr;
	private int[] rightNumArr;
	
	private int m_maxTest = 5;
	/// <summary>
	/// Raised only by Finish after a correct answer, so any rebuild after a failure or redo draws
	/// the same numbers again.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Set true only when the remainder pick matches; every wrong path sets it false before calling
	/// Finish.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions drops every event; StartAnimation and the tablet confirm set it,
	/// and it is cleared when a step succeeds or BuildSectionUI rebuilds.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	private bool m_isDown;	//判断是否按下
	
	private GameObject Section_Prefab;
	
	//Ipad part
	private GameObject m_iOSConfirmButton;		
	/// <summary>
	/// Slot last highlighted on a tablet; the confirm button submits this object to MouseDown.
	/// </summary>
	private GameObject m_confirmedResult;

	
	/// <summary>
	/// Order matters: Section_Prefab must be loaded and the number arrays filled before
	/// BuildSectionUI draws the first problem.
	/// </summary>
	void Start ()
	{
		base.BuildCommonUI ();
		LoadAssetBundle ();
		InitAllfont ();
		InitGameVariables ();
		
		
		m_currentTest = 0;
		BuildSectionUI ();
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	protected override void LoadAssetBundle()
	{
		// Every visual in the section is cloned from children of this one prefab, located by path
		// with transform.Find.
		Section_Prefab = p_assetBundle.LoadAsset<GameObject> ("Section2_Prefab");
	}
	
	protected override void InitGameVariables ()
	{
		// The level read here decides the dividend range for all five problems.
		m_currentLevel = GameController.Instance.currentLevel;
		leftNumArr = new int[m_maxTest];
		rightNumArr = new int[m_maxTest];
		
		for(int i = 0; i < m_maxTest; i++)
		{
			// With int arguments Random.Range excludes the upper bound, so the divisor is 2 to 8.
			leftNumArr[i] = Random.Range(2, 9);
			if(m_currentLevel == 0)
			{
				// Level 0 gives 10 to 99, any other level 100 to 999, so a one-digit dividend is
				// never generated.
				rightNumArr[i] = Random.Range(10, 100);
			}
			else
			{
				rightNumArr[i] = Random.Range(100, 1000);
			}
		}

	}
	
	private void InitAllfont ()
	{
		Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
		
	}
	
	private void InitiOSConfirmButton (Vector3 pos, Vector3 scale)
	{
	}
	
	/// <summary>
	/// Draws the current problem from scratch and picks the starting place; it is used both at
	/// start and by NewTest, so it resets numOfCube and m_duringAnimation itself.
	/// </summary>
	protected override void BuildSectionUI()
	{
		//调整好人物的位置和背景的图片，排序图层
		p_player.transform.position = new Vector3 (-9, -3.7f, 0f);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 100;
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle.LoadAsset<Sprite>("section2_Bg");
		
		m_duringAnimation = false;
		// Created outside parentGo, which is why NewTest destroys it separately.
		barBgGo = Object.Instantiate (Section_Prefab.transform.Find ("BarBg").gameObject);
		numOfCube = 0;
		
		//创建父物体，把上方所有的东西添加进去，方便后期整体移动。
		parentGo = new GameObject ("Parent");
		
		//创建除法算式
		GameObject Division = Object.Instantiate (Section_Prefab.transform.Find ("Division").gameObject);
		Division.transform.position = new Vector3 (1.3f, -2.7f, 0f);
		Division.transform.parent = parentGo.transform;
		
		//创建左上方的小地图
		samllMapGo = Object.Instantiate (Section_Prefab.transform.Find ("SmallMap").gameObject);
		samllMapGo.transform.Find ("LeftNum").GetComponent<TextMesh> ().text = leftNumArr [m_currentTest].ToString ();
		// Each place's digit is written and lower places are dimmed until StartAnimation reaches
		// them; for 735 the 7 shows in full while 3 and 5 are dimmed, and for 57 the 5 shows in
		// full and the 7 dimmed.
		if(rightNumArr[m_currentTest] >= 100)
		{
			samllMapGo.transform.Find ("RightNum/Hundreds").GetComponent<TextMesh> ().text = (rightNumArr [m_currentTest] / 100).ToString ();
			samllMapGo.transform.Find ("RightNum/Tens").GetComponent<TextMesh>().color = new Vector4(0f,0f,0f,0.5f);
			samllMapGo.transform.Find ("RightNum/Ones").GetComponent<TextMesh>().color = new Vector4(0f,0f,0f,0.5f);
		}
		if(rightNumArr[m_currentTest] >= 10)
		{
			samllMapGo.transform.Find ("RightNum/Tens").GetComponent<TextMesh> ().text = (rightNumArr [m_currentTest] % 100 / 10).ToString ();
			samllMapGo.transform.Find ("RightNum/Ones").GetComponent<TextMesh>().color = new Vector4(0f,0f,0f,0.5f);
		}
		samllMapGo.transform.Find ("RightNum/Ones").GetComponent<TextMesh> ().text = (rightNumArr [m_currentTest] % 10).ToString ();
		samllMapGo.transform.position = new Vector3 (-6.5f, 4.0f, 0f);
		samllMapGo.transform.parent = parentGo.transform;
		
		//创建机器
		machineGo = Object.Instantiate (Section_Prefab.transform.Find ("Machine").gameObject);
		machineGo.transform.position = new Vector3 (-6.4f, -3.7f, 0f);
		machineGo.transform.Find ("Head/Num").GetComponent<TextMesh> ().text = leftNumArr [m_currentTest].ToString ();
		// Ratio of the pipe sprite's height to one Hundreds/1 sprite; using divisor / ratio as the
		// y scale makes the pipe about divisor blocks tall when its starting scale is 1, e.g. four
		// blocks tall for divisor 4.
		float hight_rate = machineGo.transform.Find("Point/GameObject").GetComponent<SpriteRenderer>().bounds.size.y/Section_Prefab.transform.Find("Hundreds/1").GetComponent<SpriteRenderer>().bounds.size.y;
		machineGo.transform.Find ("Point/GameObject").transform.localScale = new Vector3(1, leftNumArr[m_currentTest]/hight_rate, 0);
		machineGo.transform.parent = parentGo.transform;
		
		//小数字框
		numBorderGo = Object.Instantiate (Section_Prefab.transform.Find ("NumBorder").gameObject);
		numBorderGo.transform.parent = parentGo.transform;
		// Hidden until a slot is hovered.
		numBorderGo.SetActive (false);
		
		//总数字框
		allNumBorderGo = Object.Instantiate (Section_Prefab.transform.Find ("NumBorder").gameObject);
		allNumBorderGo.transform.parent = parentGo.transform;
		allNumBorderGo.SetActive (false);
		
		//最下边的省略号和省略号的前提条件
		bottomSymbolGo = Object.Instantiate (Section_Prefab.transform.Find ("BottomSymbol").gameObject);
		bottomSymbolGo.transform.parent = parentGo.transform;
		
		
		
		//创建数字格子和数字格子下边的物体的方法
		//初始创建的数字分类根据用户题目而定，例如这个算式是二位数除以一位数，那就直接初始话创建十位数的数字分类
		//其他类似
		if (rightNumArr [m_currentTest] >= 100) 
		{
			// Work starts at the dividend's leading place: 735 starts at 0 (hundreds), 57 at 1
			// (tens).
			click_Num = 0;
		} 
		else if ( rightNumArr[m_currentTest] >= 10 ) 
		{
			click_Num = 1;
		} 
		else if ( rightNumArr[m_currentTest] < 10 ) 
		{
			click_Num = 2;
		}
		CreateCubeOfNum (click_Num);
		CreateButton (click_Num);

	}
	
	/// <summary>
	/// Builds the slot column for place num; dividends under 100 have no hundreds column, so the
	/// tens and ones columns shift one column left (tens from x 3.5 to -0.3, ones from 5.6 to 3.5).
	/// Case 3 builds the remainder column from the Ones prefab, named Ones_residue.
	/// </summary>
	private void CreateButton(int num)
	{
		//创建数字格子和data数量。点击按钮之后 再次调用生成新的格子和增加data数量。
		//算式的数据是dara数字累加，点击之后再次调用按钮显示的时候，修改标准data数据进去。
		if (num == 0) {
			buttonGo = Object.Instantiate (Section_Prefab.transform.Find ("Hundreds").gameObject);
			buttonGo.name = "Hundreds";
			buttonGo.transform.parent = parentGo.transform;
			buttonGo.transform.position = new Vector3 (-0.3f, 0.3f, 0f);	
		} 
		else if (num == 1) 
		{
			buttonGo = Object.Instantiate (Section_Prefab.transform.Find ("Tens").gameObject);
			buttonGo.name = "Tens";
			buttonGo.transform.parent = parentGo.transform;
			buttonGo.transform.position = new Vector3 (3.5f, 0.3f, 0f);
			// A two-digit dividend puts its leading tens column where a hundreds column would
			// otherwise stand.
			if(rightNumArr[m_currentTest] < 100)
			{
				buttonGo.transform.position = new Vector3 (-0.3f, 0.3f, 0f);		
			}
			
		} 
		else if (num == 2) 
		{
			buttonGo = Object.Instantiate (Section_Prefab.transform.Find ("Ones").gameObject);
			buttonGo.name = "Ones";
			buttonGo.transform.parent = parentGo.transform;
			buttonGo.transform.position = new Vector3 (5.6f, 0.3f, 0f);
			if(rightNumArr[m_currentTest] < 100)
			{
				buttonGo.transform.position = new Vector3 (3.5f, 0.3f, 0f);		
			}
			
		} 
		else if (num == 3) 
		{
			buttonGo = Object.Instantiate (Section_Prefab.transform.Find ("Ones").gameObject);
			buttonGo.name = "Ones_residue";
			buttonGo.transform.parent = parentGo.transform;
			buttonGo.transform.position = new Vector3 (6.6f, 0.3f, 0f);
			if(rightNumArr[m_currentTest] < 100)
			{
				buttonGo.transform.position = new Vector3 (4.5f, 0.3f, 0f);		
			}
			
			// The remainder column gets an extra label, moved only for two-digit dividends.
			GameObject Chinese = Object.Instantiate (Section_Prefab.transform.Find ("Chinese").gameObject);
			Chinese.transform.parent = parentGo.transform;
			if(rightNumArr[m_currentTest] < 100)
			{
				Chinese.transform.position = new Vector3 (3.68f, 1.4f, 0f);		
			}
			
			// No blocks are rebuilt for the remainder step, so this case writes the total label
			// and toggles the ellipsis that CreateCubeOfNum handles at other places.
			allNumBorderGo.transform.Find ("Num").GetComponent<TextMesh> ().text = numOfCube.ToString();
			if(numOfCube != 0)
			{
				bottomSymbolGo.SetActive(true);
			}
			else
			{
				bottomSymbolGo.SetActive(false);
			}
		}
	}
	
	

	/// <summary>
	/// Builds cubeGo with one block per unit of the dividend's digit at place num, named "1" up to
	/// that digit; carried pieces are not built here but moved in later by StartAnimation. It then
	/// writes the total as 10^(2-num) × (numOfCube + digit), e.g. 57 at the tens place gives 10 ×
	/// (0 + 5) = 50, and at the ones place with 10 carried gives 1 × (10 + 7) = 17. It is only
	/// called with num 0 to 2.
	/// </summary>
	private void CreateCubeOfNum(int num)
	{
		if (num == 0) 
		{
			cubeGo = new GameObject ("Hundreds_Cube");
			for(int i = 1; i <= rightNumArr [m_currentTest] / 100; i++)
			{
				// Each block is a clone of slot i's Enter overlay, offset by its slot's and
				// column's positions in the prefab so the pile keeps the slot layout.
				GameObject go = Object.Instantiate (Section_Prefab.transform.Find ("Hundreds/" + i.ToString() + "/Enter").gameObject);
				
				go.transform.position = new Vector3(go.transform.position.x + Section_Prefab.transform.Find ("Hundreds/" + i.ToString()).position.x + Section_Prefab.transform.Find ("Hundreds").position.x,go.transform.position.y + Section_Prefab.transform.Find ("Hundreds/" + i.ToString()).position.y + Section_Prefab.transform.Find ("Hundreds").position.y, 0f);
				go.SetActive (true);
				go.name = i.ToString ();
				
				// The empty container is put at the first block's lower-left corner before any
				// child is attached; the later move to a fixed point then carries every block with
				// it, so block 1's corner lands there.
				if(i == 1)
				{
					cubeGo.transform.position = new Vector3(go.transform.position.x - go.transform.GetComponent<SpriteRenderer>().bounds.size.x/2,go.transform.position.y - go.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0f);
				}

				go.transform.parent = cubeGo.transform;
			}
			// Assigning transform.parent keeps world positions, so the blocks attached above move
			// with the container from here on.
			cubeGo.transform.position = new Vector3 (-2.9f, -5.4f, 0f);
			cubeGo.transform.parent = parentGo.transform;
			//如果这个数字等分类数量和点击数量不一致，显示出省略号
			if(rightNumArr[m_currentTest]/100 + numOfCube != 0)
			{
				// Shown whenever the place has any blocks, own or carried, centred under the first
				// block's width and 0.2 below it.
				bottomSymbolGo.SetActive(true);
				bottomSymbolGo.transform.position = new Vector3(cubeGo.transform.position.x + Section_Prefab.transform.Find ("Hundreds/1/Enter").GetComponent<SpriteRenderer>().bounds.size.x/2f, cubeGo.transform.position.y - 0.2f, 0f);
			}
			else
			{
				bottomSymbolGo.SetActive(false);
			}
			
		} 
		else if (num == 1) 
		{
			cubeGo = new GameObject ("Tens_Cube");
			for(int i = 1; i <= rightNumArr [m_currentTest] % 100 / 10; i++)
			{
				GameObject go = Object.Instantiate (Section_Prefab.transform.Find ("Tens/" + i.ToString() + "/Enter").gameObject);
				
				go.transform.position = new Vector3(go.transform.position.x + Section_Prefab.transform.Find ("Tens/" + i.ToString()).position.x + Section_Prefab.transform.Find ("Tens").position.x,go.transform.position.y + Section_Prefab.transform.Find ("Tens/" + i.ToString()).position.y + Section_Prefab.transform.Find ("Tens").position.y, 0f);
				go.SetActive (true);
				go.name = i.ToString ();
				
				if(i == 1)
				{
					cubeGo.transform.position = new Vector3(go.transform.position.x - go.transform.GetComponent<SpriteRenderer>().bounds.size.x/2,go.transform.position.y - go.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0f);
				}

				go.transform.parent = cubeGo.transform;
			}
			cubeGo.transform.position = new Vector3 (1.8f, -5.4f, 0f);
			// Without a hundreds column, the tens pile takes the leftmost position.
			if(rightNumArr[m_currentTest] < 100)
			{
				cubeGo.transform.position = new Vector3 (-2.9f, -5.4f, 0f);
			}
			cubeGo.transform.parent = parentGo.transform;
			if(rightNumArr[m_currentTest]%100/10 + numOfCube != 0)
			{
				bottomSymbolGo.SetActive(true);
				bottomSymbolGo.transform.position = new Vector3(cubeGo.transform.position.x + Section_Prefab.transform.Find ("Tens/1/Enter").GetComponent<SpriteRenderer>().bounds.size.x/2f, cubeGo.transform.position.y - 0.2f, 0f);
			}
			else
			{
				bottomSymbolGo.SetActive(false);
			}
		} 
		else if (num == 2) 
		{
			cubeGo = new GameObject ("Ones_Cube");
			for(int i = 1; i <= rightNumArr [m_currentTest] % 10; i++)
			{
				GameObject go = Object.Instantiate (Section_Prefab.transform.Find ("Ones/" + i.ToString() + "/Enter").gameObject);
				
				go.transform.position = new Vector3(go.transform.position.x + Section_Prefab.transform.Find ("Ones/" + i.ToString()).position.x + Section_Prefab.transform.Find ("Ones").position.x,go.transform.position.y + Section_Prefab.transform.Find ("Ones/" + i.ToString()).position.y + Section_Prefab.transform.Find ("Ones").position.y, 0f);
				go.SetActive (true);
				go.name = i.ToString ();
				
				if(i == 1)
				{
					cubeGo.transform.position = new Vector3(go.transform.position.x - go.transform.GetComponent<SpriteRenderer>().bounds.size.x/2,go.transform.position.y - go.transform.GetComponent<SpriteRenderer>().bounds.size.y/2,0f);
				}

				go.transform.parent = cubeGo.transform;
			}
			cubeGo.transform.position = new Vector3 (5.7f, -5.4f, 0f);
			if(rightNumArr[m_currentTest] < 100)
			{
				cubeGo.transform.position = new Vector3 (1.8f, -5.4f, 0f);
			}
			cubeGo.transform.parent = parentGo.transform;
			if(rightNumArr[m_currentTest]%10 + numOfCube != 0)
			{
				bottomSymbolGo.SetActive(true);
				bottomSymbolGo.transform.position = new Vector3(cubeGo.transform.position.x + Section_Prefab.transform.Find ("Ones/1/Enter").GetComponent<SpriteRenderer>().bounds.size.x/2f, cubeGo.transform.position.y - 0.2f, 0f);
			}
			else
			{
				bottomSymbolGo.SetActive(false);
			}
		} 
		else if (num == 3) 
		{
			
		}
		
		//修改总数字
		allNumBorderGo.transform.Find ("Num").GetComponent<TextMesh> ().text = ((int)Mathf.Pow (10,(2-num)) * (numOfCube + rightNumArr [m_currentTest] % ((int)Mathf.Pow (10, (3 - num))) / ((int)Mathf.Pow (10,(2-num))))).ToString();
		
	}
	
	//ipad判断,因为ipad是点击,所以就直接按照新方法完成,后面都必须按照新方法写
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		// Tablets need two taps: an "enter" on a slot highlights it and shows the confirm button,
		// and a "down" on p_iOSConfirmButton submits the remembered slot. The ellipsis shows its
		// total label on "down" and hides it on any other event.
		if (sender != bottomSymbolGo)			//省略号不允许交互
		{
			if (sender != p_iOSConfirmButton)
			{
				// Only one slot stays highlighted, because the previous one is cleared before the
				// new one is entered.
				if (eventString == "enter")			
				{
					//Mouse exit for the previous current shape
					if (m_confirmedResult)
					{
						MouseExit(m_confirmedResult);
					}
					//Mouse enter for the current shape
					MouseEnter (sender);
					m_confirmedResult = sender;		
					ChangeiOSConfirmButton(true);
				}
				if (eventString == "down")
				{
					//Just to make sure that it's still the same shape
					m_confirmedResult = sender;
				}
				
			}
			//Pressing the confirm button.
			if (sender == p_iOSConfirmButton)
			{
				if (eventString == "down") 
				{
					// The flag is set before MouseDown so MouseActions drops further taps from
					// this point.
					m_duringAnimation = true;
					MouseDown(m_confirmedResult);
					ChangeiOSConfirmButton(false);

				}
			}
		}
		else {
			//可以点击
			if(eventString == "down")
			{
				MouseEnter(sender);
			}
			else{
				MouseExit(sender);
			}
		}
	}
	
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Order of checks: an animation blocks everything, including the base's status-bar
		// handling; after the base runs, p_blocked can stop the rest, redo is handled, and
		// status-bar children go no further.
		if (m_duringAnimation) return; //if the thing is moving, stop the rest of the events from happening.
		
		//Base.MouseActions deals with the status bar stuff and the repeat current thing.
		base.MouseActions(sender, eventString);
		
		//if it's blocked, stop the rest of the events from happening.
		if (p_blocked) return;
		
		//重做
		if (sender == p_redo && eventString == "down" && !m_duringAnimation) 
		{
			RedoCurrentTest ();
		}
		
		// Status-bar buttons have no numbered slot siblings, and the hover logic below looks those
		// up.
		if (sender.transform.parent == p_statusBar.transform) return;
		
		//ipad和ipod的点击按钮
		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		//电脑上为enter和exit
		else
		{		
			// On desktop "up" is ignored, and every event other than enter, down and up is treated
			// as exit.
			if (eventString == "enter")
			{
				MouseEnter(sender);	
			}
			else if (eventString == "down")
			{
				MouseDown(sender);
			}
			else if (eventString != "up") 
			{
				MouseExit (sender);
			}
		}
	}
	
	/// <summary>
	/// click_Num is raised before the coroutine starts, so StartAnimation sees the index of the
	/// next place; a click on the ellipsis does nothing.
	/// </summary>
	private void MouseDown(GameObject sender)
	{
		//省略号无法触发这个事件
		if(sender != bottomSymbolGo)
		{
			//点几个之后的动画
			click_Num += 1;
			bottomSymbolGo.SetActive(false);
			StartCoroutine (StartAnimation (sender));
		}
		else
		{
			return;
		}
	}
	
	/// <summary>
	/// Clears a slot hover by hiding the Enter overlays of all ten siblings "0" to "9" in its
	/// column, along with the value label.
	/// </summary>
	void MouseExit(GameObject sender)
	{
		//被点击到的格式盖回去
		m_isDown = false;
		if(sender != bottomSymbolGo)
		{
			numBorderGo.SetActive (false);
			for(int i = 0; i < 10; i++)
			{
				sender.transform.parent.Find (i.ToString () + "/Enter").gameObject.SetActive(false);
			}
		}
		else
		{
			allNumBorderGo.SetActive(false);
		}
		
		
	}
	
	/// <summary>
	/// Fills the column up to the hovered slot: overlays 1 to n are shown and higher ones hidden,
	/// and slot 0's overlay stays hidden unless slot 0 itself is hovered. Slot names must parse as
	/// integers. Before the remainder step the label shows the place value digit ×
	/// 10^(2-click_Num), e.g. 4 in the tens column (click_Num 1) shows 40; at the remainder step it
	/// shows the bare digit.
	/// </summary>
	private void MouseEnter(GameObject sender)
	{
		m_isDown = true;
		//每个数格子选中之后自动盖住其他数字格子,方便用户明确自己点击的数字
		if (sender != bottomSymbolGo) 
		{
			for(int i = 0; i < 10; i++)
			{
				if(i > int.Parse(sender.name))
				{
					sender.transform.parent.Find (i.ToString () + "/Enter").gameObject.SetActive(false);
				}
				else
				{
					sender.transform.parent.Find (i.ToString () + "/Enter").gameObject.SetActive(true);
					if(sender.name != "0")
					{
						sender.transform.parent.Find ("0/Enter").gameObject.SetActive(false);
					}
				}
			}
			
			//选中之后生成数字框
			if(click_Num < 3)
			{
				//前面点击过最后一个数
				numBorderGo.transform.Find ("Num").GetComponent<TextMesh> ().text = (int.Parse (sender.name) * (int)Mathf.Pow (10,(2-click_Num))).ToString ();
			}
			else
			{
				//第一个点击的被除数
				numBorderGo.transform.Find ("Num").GetComponent<TextMesh> ().text = sender.name;
			}
			
			// Places the label flush against the slot's right edge, at the slot's height.
			numBorderGo.transform.position = new Vector3 (sender.transform.position.x + sender.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2 + numBorderGo.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2, sender.transform.position.y, 0f);
			numBorderGo.SetActive (true);		
		} 
		else 
		{
			// Places the total label 0.3 to the right of the ellipsis.
			allNumBorderGo.transform.position = new Vector3 (bottomSymbolGo.transform.position.x + 0.3f + allNumBorderGo.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2, bottomSymbolGo.transform.position.y, 0f);
			allNumBorderGo.SetActive (true);
		}
		
		
	}
	
	/// <summary>
	/// Plays the result of picking the sender slot and judges it. For a quotient digit,
	/// divisor-many blocks go through the machine per quotient unit and each output fills the next
	/// slot; only a pick equal to the quotient digit falls through to set up the next place, and
	/// every other pick ends in Finish. At the remainder step the leftover blocks are compared with
	/// the pick.
	/// </summary>
	private IEnumerator StartAnimation(GameObject sender)
	{
		m_duringAnimation = true;
		numBorderGo.SetActive (false);
		// With Bottom and slot 0 hidden, and the sprites and colliders of slots 1 to 9 disabled
		// below, this column can no longer be clicked.
		sender.transform.parent.Find ("Bottom").gameObject.SetActive (false);
		sender.transform.parent.Find ("0").gameObject.SetActive (false);
		int num;
		// Blocks to divide: carried pieces plus the dividend's digit at place click_Num - 1, e.g.
		// 735 ÷ 4 on the tens step (click_Num 2) gives 30 + 735 % 100 / 10 = 33. At the remainder
		// step the leftovers are already in numOfCube.
		if(click_Num <= 3)
		{
			//从第一次开始，除下来的被除数
			num = numOfCube + rightNumArr[m_currentTest]%((int)Mathf.Pow(10,(4-click_Num)))/((int)Mathf.Pow (10,(3-click_Num)));
		}
		else
		{
			//被除数除以除数，除不尽的情况
			num = numOfCube;
		}
		
		// Only the slot sprites and colliders are turned off; their Enter overlays are left for
		// the fade below.
		for(int i = 1; i < 10; i++)
		{
			//到下面的所有数字全部消失
			sender.transform.parent.Find(i.ToString()).GetComponent<SpriteRenderer>().enabled = false;
			sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
		}
		
		yield return new WaitForSeconds (0.5f);
		
		// click_Num 4, the remainder pick, takes the else branch further down.
		if(click_Num <= 3)
		{
			//除法算数
			int num_Left = leftNumArr [m_currentTest];
			// num / num_Left is the true quotient digit; when it is at least 1, the pick is judged
			// run by run inside the loop.
			if(num / num_Left != 0)
			{
				GameObject FullLine = sender.transform.parent.Find ("FullLine").gameObject;
				// The FullLine marker spans the picked slots: Top sits 0.35 per slot above Bottom,
				// with one Hight segment per slot, and each machine run later removes one slot's
				// worth.
				FullLine.transform.Find ("Top").position = new Vector3 (FullLine.transform.Find ("Bottom").position.x, FullLine.transform.Find ("Bottom").position.y + 0.35f * int.Parse (sender.name), 0f);
				for(int i = 1; i <= int.Parse (sender.name); i++)
				{
					FullLine.transform.Find ("Hight/" + i.ToString ()).gameObject.SetActive (true);
				}
				if(sender.name != "0")
				{
					FullLine.SetActive (true);
				}
				for(int i = 1; i <= int.Parse (sender.name); i++)
				{
					iTween.ColorTo (sender.transform.parent.Find (i.ToString() + "/Enter").gameObject,iTween.Hash("a",0,"easeType","Linear","time",0.5f));
				}
				
				yield return new WaitForSeconds(0.5f);
				//被除数除以除数
				for(int i = 0;  i < num/num_Left; i++)
				{
					float bottom_x = machineGo.transform.Find("Point/GameObject").position.x + machineGo.transform.Find("Point/GameObject").GetComponent<SpriteRenderer>().bounds.size.x / 2;
					float bottom_y = machineGo.transform.Find("Point/GameObject").position.y - machineGo.transform.Find("Point/GameObject").GetComponent<SpriteRenderer>().bounds.size.y / 2;
					
					GameObject go = new GameObject("P_Cube");
					go.transform.position = new Vector3(bottom_x, bottom_y, 0f);
					go.transform.parent = parentGo.transform;
					
					//十个正方体移动到管子的位置上
					for(int j = 0; j < num_Left; j++)
					{
						// Each pass takes the divisor-many highest-numbered blocks, e.g. 33, 32,
						// 31, 30 for num 33 and divisor 4, so the blocks that remain are always
						// named 1 up to num % num_Left; the piece layout and remainder code rely
						// on those names.
						GameObject gg = cubeGo.transform.Find ((num - i * num_Left - j).ToString ()).gameObject;
						iTween.MoveTo (gg, iTween.Hash ("x", bottom_x + gg.GetComponent<SpriteRenderer> ().bounds.size.x / 2, "y", bottom_y + gg.GetComponent<SpriteRenderer> ().bounds.size.y / 2 + (num_Left - 1 - j) * 0.35f, "easeType", "Linear", "time", 0.5f));
						// Renamed to their height in the stack, divisor - 1 down to 0, which the
						// sprite swaps below read back to space the blocks 0.35 apart.
						gg.name = (num_Left - 1 - j).ToString ();
						gg.transform.parent = go.transform;
					}
					
					yield return new WaitForSeconds (0.6f);
					
					//美化饼干缠紧管子的效果动画
					foreach(Transform child in go.transform)
					{
						// Two sprite frames for the current click_Num, taken from the prefab's
						// Sprite child, give the squeeze-into-pipe look.
						child.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find ("Sprite/" + click_Num.ToString() + "_1").GetComponent<SpriteRenderer>().sprite;
						child.transform.position = new Vector3(bottom_x + child.transform.GetComponent<SpriteRenderer>().bounds.size.x/2,bottom_y + child.transform.GetComponent<SpriteRenderer>().bounds.size.y/2 + int.Parse(child.name) * 0.35f, 0f);
					}
					
					yield return new WaitForSeconds (0.1f);
					
					foreach(Transform child in go.transform)
					{
						child.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find ("Sprite/" + click_Num.ToString() + "_2").GetComponent<SpriteRenderer>().sprite;
						child.transform.position = new Vector3(bottom_x + child.transform.GetComponent<SpriteRenderer>().bounds.size.x/2,bottom_y + child.transform.GetComponent<SpriteRenderer>().bounds.size.y/2 + int.Parse(child.name) * 0.35f, 0f);
					}
					
					yield return new WaitForSeconds (0.1f);
					
					//被除数缩小灌入管子里面的效果,销毁方块
					iTween.ScaleTo(go,iTween.Hash("x",0,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					Destroy(go);
					
					//播放机器抖动效果
					float time = 0.2f;
					float rotate_z = 10f;	
					StartCoroutine (MachineGoAnimation (rotate_z, time, "1"));
					yield return new WaitForSeconds(time);
					StartCoroutine (MachineGoAnimation (-rotate_z, time, "2"));
					yield return new WaitForSeconds(time);
					StartCoroutine (MachineGoAnimation (rotate_z, time, "3"));
					yield return new WaitForSeconds(time);
					StartCoroutine (MachineGoAnimation (-rotate_z, time, "4"));
					yield return new WaitForSeconds(time);
					StartCoroutine (MachineGoAnimation (0f, time, "1"));
					yield return new WaitForSeconds(time);
					
					//生成出口物体
					float bottom_x1 = machineGo.transform.Find ("Head/Point").position.x;
					float bottom_y1 = machineGo.transform.Find ("Head/Point").position.y;
					// The output is built inside a copy of Head/Point that grows from 0 to 1 on y,
					// so it seems to come out of the machine.
					go = Object.Instantiate (Section_Prefab.transform.Find ("Sprite/" + click_Num.ToString() + "_2").gameObject);
					// Drawn 20 sorting orders above the slot it will land on, so it covers that
					// slot's overlay.
					go.GetComponent<SpriteRenderer>().sortingOrder = sender.transform.parent.Find ((i+1).ToString() + "/Enter").GetComponent<SpriteRenderer>().sortingOrder + 20;
					GameObject go1 = Object.Instantiate(machineGo.transform.Find("Head/Point").gameObject);
					go1.transform.position = machineGo.transform.Find ("Head/Point").position;
					go.transform.parent = go1.transform;
					go.transform.position = new Vector3(bottom_x1 - go.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, bottom_y1 + go.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, 0f);
					go.transform.eulerAngles = new Vector3(0f,0f,90f);
					go1.transform.localScale = new Vector3(1f,0f,1f);
					iTween.ScaleTo(go1, iTween.Hash("y",1f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					yield return new WaitForSeconds(0.3f);
					// Reparented before the holder is destroyed, so the output survives.
					go.transform.parent = parentGo.transform;
					Destroy(go1);
					
					//调整作为除出来的结果的物体朝向
					go.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find ("Sprite/" + click_Num.ToString() + "_1").GetComponent<SpriteRenderer>().sprite;
					go.transform.position = new Vector3(bottom_x1 - go.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, bottom_y1 + go.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
					yield return new WaitForSeconds(0.1f);
					// Takes the slot's Enter sprite, flies up to y 4.5, across to slot i + 1 and
					// down onto it, so run k fills slot k.
					go.transform.GetComponent<SpriteRenderer>().sprite = sender.transform.parent.Find ("1/Enter").GetComponent<SpriteRenderer>().sprite;
					go.transform.position = new Vector3(bottom_x1 - go.transform.GetComponent<SpriteRenderer>().bounds.size.x / 2, bottom_y1 + go.transform.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
					yield return new WaitForSeconds(0.1f);
					iTween.MoveTo(go,iTween.Hash("y",4.5f,"x",-4f,"easeType","Linear","time",0.5f));
					iTween.RotateTo(go,iTween.Hash("z",0,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(go,iTween.Hash("x", sender.transform.parent.Find ((i+1).ToString() + "/Enter").position.x, "easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.7f);
					iTween.MoveTo(go,iTween.Hash("position", sender.transform.parent.Find ((i+1).ToString() + "/Enter").position, "easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					
					//作为最后结果的物体消失,小格子颜色变化,如果还有除不下去的方块的话，那么继续前进
					buttonGo.transform.Find ("FullLine/Bottom").position = new Vector3 (buttonGo.transform.Find ("FullLine/Bottom").position.x, buttonGo.transform.Find ("FullLine/Bottom").position.y + 0.35f, 0f);
					buttonGo.transform.Find ("FullLine/Hight/" + (i+1).ToString ()).gameObject.SetActive (false);
					if(i + 1 == int.Parse (sender.name))
					{
						buttonGo.transform.Find ("FullLine").gameObject.SetActive (false);
					}
					// More runs than the pick means the pick was too small, e.g. a pick of 1 with
					// quotient 2 fails on the second run, and a pick of 0 fails on the first. The
					// extra output flashes and drops to rest on y -5, where the beacon marks it.
					if(i >= int.Parse (sender.name))
					{
						go.transform.GetComponent<SpriteRenderer>().color = new Vector4(1f,0.39215687f,0.23137255f,1f);
						yield return new WaitForSeconds(0.2f);
						go.transform.GetComponent<SpriteRenderer>().color = new Vector4(1f,1f,1f,1f);
						yield return new WaitForSeconds(0.2f);
						go.transform.GetComponent<SpriteRenderer>().color = new Vector4(1f,0.39215687f,0.23137255f,1f);
						yield return new WaitForSeconds(0.2f);
						go.transform.GetComponent<SpriteRenderer>().color = new Vector4(1f,1f,1f,1f);
						yield return new WaitForSeconds(0.2f);
						
						//调整结果方块的位置，直到跟本题除数一位数位置相同，完成动画
						m_currentTestIsCorrect = false;
						// The target is half the sprite's height above -5, so its bottom edge
						// rests on y -5.
						iTween.MoveTo (go, iTween.Hash ("y", -5f + go.GetComponent<SpriteRenderer> ().bounds.size.y / 2, "easeType", "Linear", "time", 1f));
						iTween.MoveTo (parentGo, iTween.Hash ("y", 2, "easeType", "Linear", "time", 1f));
						yield return new WaitForSeconds (1f);
						m_currentTestIsCorrect = false;
						p_beaconMiddle.transform.position = new Vector3 (go.transform.position.x - go.transform.GetComponent<SpriteRenderer> ().bounds.size.x / 2, 0f, 0f);
						Finish ();
						yield break;
					}
					// The last run is done but slots remain picked, so the pick was too large; the
					// unfilled marker drops until its Bottom reaches y -5.5, and the beacon marks
					// slot 1.
					if (i == num / num_Left - 1 && i + 1 < int.Parse (sender.name)) 
					{
						yield return new WaitForSeconds(0.5f);
						iTween.MoveTo(buttonGo.transform.Find("FullLine").gameObject,iTween.Hash("y",buttonGo.transform.Find("FullLine").position.y - (buttonGo.transform.Find("FullLine/Bottom").position.y - -5.5f),"easeType","Linear","time",1f));
						iTween.MoveTo(parentGo, iTween.Hash("y",2,"easeType","Linear","time",1f));
						yield return new WaitForSeconds(1f);
						
						//调整结果方块的位置，直到以1开头(因为选择了0开头的数字)完成动画
						m_currentTestIsCorrect = false;
						p_beaconMiddle.transform.position = new Vector3(buttonGo.transform.Find("1/Enter").position.x - buttonGo.transform.Find("1/Enter").GetComponent<SpriteRenderer>().bounds.size.x/2, 0f, 0f);
						Finish ();
						yield break;
					}
				}
			}
			//选择0
			else if(sender.name != "0")
			{
				// Quotient digit 0 with a non-zero pick: no runs happen, the whole marker drops
				// and the answer fails. A pick of 0 with quotient 0 skips both branches and moves
				// on to the next place.
				GameObject FullLine = sender.transform.parent.Find ("FullLine").gameObject;
				FullLine.transform.Find ("Top").position = new Vector3 (FullLine.transform.Find ("Bottom").position.x, FullLine.transform.Find ("Bottom").position.y + 0.35f * int.Parse (sender.name), 0f);
				for(int i = 1; i <= int.Parse (sender.name); i++)
				{
					FullLine.transform.Find ("Hight/" + i.ToString ()).gameObject.SetActive (true);
				}
				FullLine.SetActive (true);
				for(int i = 1; i <= int.Parse (sender.name); i++)
				{
					iTween.ColorTo (sender.transform.parent.Find (i.ToString() + "/Enter").gameObject,iTween.Hash("a",0,"easeType","Linear","time",0.5f));
				}
				yield return new WaitForSeconds(0.5f);
				yield return new WaitForSeconds(0.5f);
				
				//调整结果方块的位置，直到以1开头(因为除数为0 没法开始)完成动画
				iTween.MoveTo(buttonGo.transform.Find("FullLine").gameObject,iTween.Hash("y",buttonGo.transform.Find("FullLine").position.y - (buttonGo.transform.Find("FullLine/Bottom").position.y - -5.5f),"easeType","Linear","time",1f));
				iTween.MoveTo(parentGo, iTween.Hash("y",2,"easeType","Linear","time",1f));
				yield return new WaitForSeconds(1f);
				m_currentTestIsCorrect = false;
				p_beaconMiddle.transform.position = new Vector3(buttonGo.transform.Find("1").position.x - buttonGo.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.x/2, 0f, 0f);
				Finish ();
				yield break;
			}
		}
		else
		{
			//被除数除以除数 剩下的数字做加减乘除之类
			GameObject FullLine = sender.transform.parent.Find ("FullLine").gameObject;
			FullLine.transform.Find ("Top").position = new Vector3 (FullLine.transform.Find ("Bottom").position.x, FullLine.transform.Find ("Bottom").position.y + 0.35f * int.Parse (sender.name), 0f);
			for(int i = 1; i <= int.Parse (sender.name); i++)
			{
				FullLine.transform.Find ("Hight/" + i.ToString ()).gameObject.SetActive (true);
			}
			if(sender.name != "0")
			{
				FullLine.SetActive (true);
			}
			for(int i = 1; i <= int.Parse (sender.name); i++)
			{
				iTween.ColorTo (sender.transform.parent.Find (i.ToString() + "/Enter").gameObject,iTween.Hash("a",0,"easeType","Linear","time",0.5f));
			}
			yield return new WaitForSeconds(0.5f);
			// Remainder step: the leftover blocks, named 1 to num, move onto slots 1 to num of the
			// remainder column before the pick is compared with num.
			for(int i = 1; i <= num; i++)
			{
				iTween.MoveTo(cubeGo.transform.Find (i.ToString()).gameObject,iTween.Hash("position",buttonGo.transform.Find (i.ToString() + "/Enter").position,"easeType","Linear","time",0.5f));
			}
			yield return new WaitForSeconds(0.5f);
			// An exact remainder is the only path that sets m_currentTestIsCorrect true; it is
			// recorded on the small map as UpNum/4.
			if(int.Parse (sender.name) == num )
			{
				//除尽了
				samllMapGo.transform.Find ("UpNum/" + click_Num.ToString()).GetComponent<TextMesh>().text = sender.name;
				FullLine.SetActive(false);
				m_currentTestIsCorrect = true;
				yield return new WaitForSeconds(0.5f);
			}
			else if(int.Parse(sender.name) > num)
			{
				//数字大了的情况
				m_currentTestIsCorrect = false;
				// Pick too large: the marker keeps only the part above the blocks (Bottom raised
				// 0.35 per block, those segments hidden), then drops by the distance that would
				// bring slot num + 1 to rest on y -5.
				p_beaconMiddle.transform.position = new Vector3(buttonGo.transform.Find ("1/Enter").position.x - buttonGo.transform.Find ("1/Enter").GetComponent<SpriteRenderer>().bounds.size.x/2, 0f, 0f);
				FullLine.transform.Find ("Bottom").position = new Vector3 (FullLine.transform.Find ("Bottom").position.x, FullLine.transform.Find ("Bottom").position.y + 0.35f*num, 0f);
				for(int i = 1; i <= num; i++)
				{
					FullLine.transform.Find ("Hight/" + i.ToString ()).gameObject.SetActive (false);
				}
				yield return new WaitForSeconds(0.5f);
				float distance = buttonGo.transform.Find ((num + 1).ToString() + "/Enter").position.y - (-5f + buttonGo.transform.Find ((num + 1).ToString() + "/Enter").GetComponent<SpriteRenderer> ().bounds.size.y / 2);
				iTween.MoveTo(FullLine,iTween.Hash("y",FullLine.transform.position.y - distance,"easeType","Linear","time",1));
			}
			else if(int.Parse(sender.name) < num)
			{
				//数字小的情况
				m_currentTestIsCorrect = false;
				// Pick too small: the blocks above the pick, pick + 1 to num, flash twice.
				p_beaconMiddle.transform.position = new Vector3(buttonGo.transform.Find ("1/Enter").position.x - buttonGo.transform.Find ("1/Enter").GetComponent<SpriteRenderer>().bounds.size.x/2, 0f, 0f);
				FullLine.SetActive(false);
				for(int i = int.Parse (sender.name) + 1; i <= num; i++)
				{
					cubeGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f,0.39215687f,0.23137255f,1f);
				}				
				yield return new WaitForSeconds(0.2f);
				for(int i = int.Parse (sender.name) + 1; i <= num; i++)
				{
					cubeGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f,1f,1f,1f);
				}				
				yield return new WaitForSeconds(0.2f);
				for(int i = int.Parse (sender.name) + 1; i <= num; i++)
				{
					cubeGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f,0.39215687f,0.23137255f,1f);
				}				
				yield return new WaitForSeconds(0.2f);
				for(int i = int.Parse (sender.name) + 1; i <= num; i++)
				{
					cubeGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f,1f,1f,1f);
				}				
				yield return new WaitForSeconds(0.2f);
				
				//通过计算结果位置，判断是否正确
				float distance = cubeGo.transform.Find ((int.Parse (sender.name) + 1).ToString()).position.y - (-5f + cubeGo.transform.Find ((int.Parse (sender.name) + 1).ToString()).GetComponent<SpriteRenderer> ().bounds.size.y / 2);
				// Every surplus block falls by the same distance, the one that brings block pick +
				// 1 to rest on y -5.
				for(int i = int.Parse (sender.name) + 1; i <= num; i++)
				{
					iTween.MoveTo(cubeGo.transform.Find(i.ToString()).gameObject,iTween.Hash("y",cubeGo.transform.Find (i.ToString()).position.y - distance,"easeType","Linear","time",1));
				}
			}
			// Every remainder outcome, right or wrong, ends here with the sum slid up and Finish
			// called.
			iTween.MoveTo(parentGo, iTween.Hash("y",2,"easeType","Linear","time",1f));
			yield return new WaitForSeconds(1f);
			Finish ();
			yield break;
		}
		
		// Reached only when the pick equals the quotient digit, which is written as this place's
		// digit on the small map.
		samllMapGo.transform.Find ("UpNum/" + click_Num.ToString()).GetComponent<TextMesh>().text = sender.name;
		List<GameObject> goList = new List<GameObject> ();
		GameObject pieceGo;
		//创建下一个等分类的算式
		//比如初始化创建十位等分类，点击个位数，创建个位等分类那样的
		//十位数点击之后，算式显示普通除法一位数那样子显示
		//个位点击之后，除法不显示
		if (click_Num == 1) 
		{
			// Hundreds done: the tens digit on the small map is undimmed. Each leftover hundreds
			// block, 1 to num % divisor, is replaced by ten tens pieces laid diagonally over its
			// footprint, measured from the current column's "1" and "1/Enter" sprites.
			samllMapGo.transform.Find ("RightNum/Tens").GetComponent<TextMesh>().color = new Vector4(0f,0f,0f,1f);
			for(int i = 1; i <= num % leftNumArr [m_currentTest]; i++)
			{
				float point_x = cubeGo.transform.Find (i.ToString ()).position.x - cubeGo.transform.Find (i.ToString ()).GetComponent<SpriteRenderer>().bounds.size.x/2;
				float point_y = cubeGo.transform.Find (i.ToString()).position.y - cubeGo.transform.Find (i.ToString()).GetComponent<SpriteRenderer>().bounds.size.y/2;
				float original_width = buttonGo.transform.Find ("1").GetComponent<SpriteRenderer>().bounds.size.x;
				float original_hight = buttonGo.transform.Find ("1").GetComponent<SpriteRenderer>().bounds.size.y;
				float width = buttonGo.transform.Find ("1/Enter").GetComponent<SpriteRenderer>().bounds.size.x - buttonGo.transform.Find ("1").GetComponent<SpriteRenderer>().bounds.size.x;
				float hight = buttonGo.transform.Find ("1/Enter").GetComponent<SpriteRenderer>().bounds.size.y - buttonGo.transform.Find ("1").GetComponent<SpriteRenderer>().bounds.size.y;
				
				//创建所有的格子，分批放到牌子普通陈列出来
				for(int j = 1; j <= 10; j++)
				{
					pieceGo = Object.Instantiate (Section_Prefab.transform.Find ("Tens/1/Enter").gameObject);
					pieceGo.SetActive (true);
					float num1 = rightNumArr [m_currentTest] % ((int)Mathf.Pow (10, (3 - click_Num))) / ((int)Mathf.Pow (10, (2 - click_Num)));
					// num1 is the next place's digit, so the pieces continue the numbering after
					// its blocks: group i gets num1 + 10(i-1) + 1 to num1 + 10i. For 735 ÷ 4, the
					// 3 leftovers give 30 pieces named 4 to 33 after the tens blocks 1 to 3.
					pieceGo.name = (num1 + (i-1) * 10 + (11-j)).ToString ();
					// Sorting rises with the name, so higher-numbered pieces draw over lower ones.
					pieceGo.GetComponent<SpriteRenderer>().sortingOrder = Section_Prefab.transform.Find ("Tens/" + (num1).ToString () + "/Enter").GetComponent<SpriteRenderer>().sortingOrder + (i-1)*10 + (11-j);
					pieceGo.transform.position = new Vector3 (point_x + original_width / 2 + (j - 0.5f) * (width / 10), point_y + original_hight / 2 + (j - 0.5f) * (hight / 10), 0f);
					pieceGo.transform.parent = parentGo.transform;
					goList.Add (pieceGo);
				}
			}
			
			//物体再生成，格子放大
			foreach(Transform gg in cubeGo.transform)
			{
				iTween.ColorTo(gg.gameObject,iTween.Hash("a",0,"easeType","Linear","time",0.5f));
			}
			foreach(GameObject gg in goList)
			{
				iTween.ColorFrom(gg,iTween.Hash("a",0,"easeType","Linear","time",0.5f));
			}
			yield return new WaitForSeconds (0.6f);
			// The carry must be set before CreateCubeOfNum, which uses it for the ellipsis and the
			// total label; e.g. 3 leftovers give 30.
			numOfCube = num % leftNumArr [m_currentTest] * 10;
			
			
			
			// The old blocks are destroyed and the next place's blocks and column are built; the
			// pieces, held under parentGo meanwhile, then join the new cubeGo so the division loop
			// can find them by name.
			Destroy (cubeGo);
			CreateCubeOfNum (click_Num);
			CreateButton (click_Num);
			
			foreach(GameObject gg in goList)
			{
				gg.transform.parent = cubeGo.transform;
			}
			// Input reopens for the next place.
			m_duringAnimation = false;
		} 
		else if (click_Num == 2) 
		{
			// Tens done: same as the hundreds step, but with pieces cloned from the Ones prefab,
			// and the ten pieces of each leftover laid in a row across it instead of diagonally.
			samllMapGo.transform.Find ("RightNum/Ones").GetComponent<TextMesh>().color = new Vector4(0f,0f,0f,1f);
			for(int i = 1; i <= num % leftNumArr [m_currentTest]; i++)
			{
				float point_x = cubeGo.transform.Find (i.ToString ()).position.x - cubeGo.transform.Find (i.ToString ()).GetComponent<SpriteRenderer>().bounds.size.x/2;
				float point_y = cubeGo.transform.Find (i.ToString()).position.y - cubeGo.transform.Find (i.ToString()).GetComponent<SpriteRenderer>().bounds.size.y/2;
				float original_width = buttonGo.transform.Find ("1").GetComponent<SpriteRenderer>().bounds.size.x;
				float original_hight = buttonGo.transform.Find ("1").GetComponent<SpriteRenderer>().bounds.size.y;
				float width = buttonGo.transform.Find ("1/Enter").GetComponent<SpriteRenderer>().bounds.size.x - buttonGo.transform.Find ("1").GetComponent<SpriteRenderer>().bounds.size.x;
				float hight = buttonGo.transform.Find ("1/Enter").GetComponent<SpriteRenderer>().bounds.size.y - buttonGo.transform.Find ("1").GetComponent<SpriteRenderer>().bounds.size.y;
				
				//创建所有的格子，分批放到牌子普通陈列出来
				for(int j = 1; j <= 10; j++)
				{
					pieceGo = Object.Instantiate (Section_Prefab.transform.Find ("Ones/1/Enter").gameObject);
					pieceGo.SetActive (true);
					float num1 = rightNumArr [m_currentTest] % ((int)Mathf.Pow (10, (3 - click_Num))) / ((int)Mathf.Pow (10, (2 - click_Num)));
					pieceGo.name = (num1 + (i-1) * 10 + (11-j)).ToString ();
					pieceGo.GetComponent<SpriteRenderer>().sortingOrder = Section_Prefab.transform.Find ("Ones/" + (num1).ToString () + "/Enter").GetComponent<SpriteRenderer>().sortingOrder + (i-1)*10 + (11-j);
					// x steps one tenth of the slot width per piece from right to left, while y
					// stays fixed.
					pieceGo.transform.position = new Vector3 (point_x + original_width / 10 * (10 - j) + (original_width / 10 + width) / 2, point_y + (original_hight + hight) / 2, 0f);
					pieceGo.transform.parent = parentGo.transform;
					goList.Add (pieceGo);
				}
			}
			
			//物体再生成，格子放大
			foreach(Transform gg in cubeGo.transform)
			{
				iTween.ColorTo(gg.gameObject,iTween.Hash("a",0,"easeType","Linear","time",0.5f));
			}
			foreach(GameObject gg in goList)
			{
				iTween.ColorFrom(gg,iTween.Hash("a",0,"easeType","Linear","time",0.5f));
			}
			yield return new WaitForSeconds (0.6f);
			// e.g. 33 ÷ 4 leaves 1, so 10 ones pieces carry into the ones place.
			numOfCube = num % leftNumArr [m_currentTest] * 10;
			
			
			
			Destroy (cubeGo);
			CreateCubeOfNum (click_Num);
			CreateButton (click_Num);
			
			foreach(GameObject gg in goList)
			{
				gg.transform.parent = cubeGo.transform;
			}
			m_duringAnimation = false;
		} 
		else if (click_Num == 3) 
		{
			// Ones done: the remainder, dividend % divisor, becomes numOfCube and only the
			// remainder column is built; the leftover blocks stay in cubeGo for the final pick.
			samllMapGo.transform.Find ("UpNum/Chinese").gameObject.SetActive(true);
			numOfCube = rightNumArr [m_currentTest] % leftNumArr [m_currentTest];
			CreateButton (click_Num);
			m_duringAnimation = false;
		} 
		else if (click_Num == 4) 
		{
			
		}
	}
	
	
	
	/// <summary>
	/// Reports the outcome to the base class: on success the problem index advances and the status
	/// bar gets the fraction done; otherwise the failure hooks run and the same problem stays
	/// current.
	/// </summary>
	void Finish()
	{
		if (m_currentTestIsCorrect) 
		{
			m_currentTest = m_currentTest + 1;
			// e.g. after the second correct problem: 2 / 5 = 0.4.
			float temp = (float)(m_currentTest)/(float)(m_maxTest);
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (temp);
		} 
		else 
		{
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}
	
	/// <summary>
	/// Waits one second, then calls the base's OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds (1f);
		OnTestFinished ();
	}
	
	/// <summary>
	/// One frame of the machine shake: Head and Point rotate to rotate_z and Body the opposite way
	/// over time, and only the Pipe child named name stays active.
	/// </summary>
	private IEnumerator MachineGoAnimation(float rotate_z, float time, string name)
	{
		//机动动画
		iTween.RotateTo (machineGo.transform.Find ("Head").gameObject,iTween.Hash("z",rotate_z, "easeType","Linear","time",time));
		iTween.RotateTo (machineGo.transform.Find ("Body").gameObject,iTween.Hash("z",-rotate_z, "easeType","Linear","time",time));
		iTween.RotateTo (machineGo.transform.Find ("Point").gameObject,iTween.Hash("z",rotate_z, "easeType","Linear","time",time));
		// Pipe children act as frames: exactly the one matching name is shown.
		foreach(Transform child in machineGo.transform.Find ("Pipe"))
		{
			if(child.name == name)
			{
				child.gameObject.SetActive (true);
			}
			else
			{
				child.gameObject.SetActive (false);
			}
		}
		yield return new WaitForSeconds(time);		
	}
	
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure ();
	}
	
	/// <summary>
	/// Destroying parentGo removes every piece built for the problem, including columns, blocks,
	/// pieces and outputs; barBgGo lies outside it and needs its own Destroy.
	/// </summary>
	protected override void NewTest()
	{
		Destroy (parentGo);
		Destroy (barBgGo);
		BuildSectionUI ();
	} 
	
	/// <summary>
	/// Ignored while an animation runs; it clears the tablet hover and the confirm button first so
	/// no selection survives the rebuild, which redraws the same problem.
	/// </summary>
	private void RedoCurrentTest()
	{
		//Reset and repeat the current test.
		
		if (m_duringAnimation) return;
		
		// Unhighlights the remembered tablet slot before the rebuild destroys its column.
		if (m_confirmedResult) {
			MouseExit(m_confirmedResult);
		}
		
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	private void InitBarrier()
	{
	}
}
