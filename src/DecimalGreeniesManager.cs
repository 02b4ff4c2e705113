/*
 * Runs a place-value exercise. A decimal below 100 is shown, and the player builds it from five
 * stacked columns of "Money" sprites: hundreds, tens, ones, tenths and hundredths. Above level 2
 * the columns come prefilled with the number, and the player types its four digits on an on-screen
 * keyboard instead. Start loads the prefab and draws seven random targets, and BuildSectionUI
 * rebuilds the whole scene under one "Parent" object for the current test. MouseActions routes
 * input to MouseEnter (highlight and value label), MouseDown (commit a column or key) and
 * MouseExit. Once everything is committed, the StartAnimation coroutine checks the answer digit by
 * digit and calls Finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class DecimalGreeniesManager:SectionManager
{
	/// <summary>
	/// Root of everything built for one test; NewTest destroys it in one call. MouseDown and
	/// MouseEnter also use it to tell column items (grandchildren) from keyboard keys
	/// (great-grandchildren).
	/// </summary>
	GameObject parentGo;  
	/// <summary>
	/// The five columns, from hundreds to hundredths. Each holds ten children named "0" to "9" made
	/// by CreateGameObject, and a child's name is the digit it stands for.
	/// </summary>
	GameObject hundredsGo, tensGo, onesGo, tens_decimalGo, hundreds_decimalGo;  
	GameObject numGo;  
	/// <summary>
	/// Value labels shown beside the hovered item. The tenths column reuses t_BorderGo and the
	/// hundredths column reuses h_BorderGo, switched to their "DecimalNum" child.
	/// </summary>
	GameObject h_BorderGo, t_BorderGo, o_BorderGo;  
	GameObject keyboardGo, k_BorderGo;  
	/// <summary>
	/// Counts commits. In column mode StartAnimation starts when it reaches 5. In keyboard mode it
	/// is also the index of the slot being filled (0 to 3).
	/// </summary>
	int clickNum;  
	/// <summary>
	/// Digit the player committed in each column, with -1 meaning nothing committed yet. MouseEnter
	/// only clears highlights in columns still at -1.
	/// </summary>
	int h_Num,     t_Num,    o_Num,    td_Num,     hd_Num;  
	/// <summary>
	/// Typed digits in keyboard mode: tens, ones, tenths and hundredths, in the order they are
	/// entered.
	/// </summary>
	int _num1,     _num2,    _num3,    _num4;  
	/// <summary>
	/// Holds the spawned ten-bundles during the tens check, then the copied column items during
	/// each later digit check. It is replaced by a new list per digit and on NewTest.
	/// </summary>
	List<GameObject> tensList = new List<GameObject>();  
	/// <summary>
	/// One random target per test, indexed by m_currentTest.
	/// </summary>
	float[] numArr;  
	int m_currentTest;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when StartAnimation or DestroyLines starts, and cleared only by BuildSectionUI. While
	/// set, MouseActions and RedoCurrentTest ignore all input.
	/// </summary>
	bool m_duringAnimation;

	int m_maxTest = 7;

	int m_currentLevel;

	/// <summary>
	/// Object last passed to MouseEnter, cleared by MouseExit. In tablet keyboard mode a release or
	/// exit only acts when it hits this same object.
	/// </summary>
	GameObject m_obj;

	GameObject Section1_Prefab;
	GameObject m_iOSConfirmButton;

	/// <summary>
	/// Tablet mode below level 3: the item tapped last, waiting for the confirm button to commit
	/// it.
	/// </summary>
	GameObject m_confirmedResult;

	/// <summary>
	/// Connector lines from a value label to the items it counts; they are removed by the next
	/// drawBundleLines call or half a second later by DestroyLines.
	/// </summary>
	List<VectorLine> ListLines=new List<VectorLine>();
	Vector2[] linePoints =new Vector2[]{Vector2.zero, Vector2.zero};
	VectorLine line;
	/// <summary>
	/// Set once the VectorCanvas has been switched to world space, and reset by DestroyLines, so
	/// each later drawBundleLines call applies the canvas settings again.
	/// </summary>
	bool draw;


	// Use this for initialization
	void Start () 
	{
		// The order matters: the prefab must be loaded before InitAllfont reads it, and numArr
		// must be filled before BuildSectionUI splits the first target.
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();

		m_currentTest = 0;
		BuildSectionUI();
	}

	// Update is called once per frame
	void Update () 
	{

	}

	protected override void LoadAssetBundle()
	{
		// Template for every object built in this section; it is only cloned and never placed in
		// the scene itself.
		Section1_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
	}

	protected override void InitGameVariables()
	{
		// Level 0 draws one decimal place; every other level draws two. Levels above 2 also switch
		// BuildSectionUI and StartAnimation to keyboard mode.
		m_currentLevel = GameController.Instance.currentLevel;
		numArr = new float[m_maxTest];
		for(int i=0;i<m_maxTest;i++)
		{
			if(m_currentLevel==0)
			{
				// For example, Random.Range(0,100)=42 and Random.Range(1,10)=7 give 42.7. The
				// fraction is never zero because its lower bound is 1.
				numArr[i] = Random.Range(0,100)+Random.Range(1,10)/10f;
			}
			else
			{
				// For example, 42 and 7 give 42.07. Because of the rounding in StartAnimation, the
				// hundredths digit reads back as 7 and the tenths as 0.
				numArr[i] = Random.Range(0,100)+Random.Range(1,100)/100f;
			}
		}
	}

	void InitAllfont()
	{
		Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;

		// Changes the prefab's template, so every keyboard instantiated later from "TensKeyboard"
		// carries the Chinese font and its matching material.
		Section1_Prefab.transform.Find("TensKeyboard/Chinese").GetComponent<TextMesh>().font = defaultChineseFont;
		Section1_Prefab.transform.Find("TensKeyboard/Chinese").GetComponent<MeshRenderer>().material = defaultChineseFont.material;
	}

	void InitiOSConfirmButton(Vector3 pos,Vector3 scale)
	{

	}

	protected override void BuildSectionUI()
	{
		// Rebuilds the full scene for numArr[m_currentTest]. It is called by Start, by NewTest
		// and, through NewTest, by RedoCurrentTest, so every per-test field is reset here.
		p_player.transform.position	    = new Vector3 (-9.0f, -3.5f, 0.0f);
		p_player.transform.GetComponent<SpriteRenderer> ().sortingOrder = 60;

		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section1_Bg");

		// Unlocks input that StartAnimation or DestroyLines locked during the previous test.
		m_duringAnimation = false;
		clickNum = 0;
		h_Num = -1;
		t_Num = -1;
		o_Num = -1;
		td_Num = -1;
		hd_Num = -1;
		parentGo = new GameObject("Parent");
		GameObject whiteBgGo = GameObject.Instantiate(Section1_Prefab.transform.Find("WhiteBg").gameObject);
		whiteBgGo.transform.parent = parentGo.transform;
		numGo = GameObject.Instantiate(Section1_Prefab.transform.Find("Num").gameObject);
		// InvariantCulture keeps '.' as the separator on every device locale. temp[1] exists
		// because each target has a non-zero fraction; for 42.07, temp is {"42","07"}.
		string[] temp = numArr[m_currentTest].ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');

		numGo.transform.Find("LeftNum").GetComponent<TextMesh>().text = temp[0];
		numGo.transform.Find("RightNum").GetComponent<TextMesh>().text = "  ."+temp[1];
		numGo.transform.parent = parentGo.transform;
		hundredsGo = new GameObject("Hundred");
		hundredsGo.transform.parent = parentGo.transform;
		// Hundreds and tens use size 0.4, so their items overlap and each one adds only 40% of a
		// sprite's height to the stack. The other three columns stack full heights.
		CreateGameObject(hundredsGo, new Vector2(-5.5f,-3.95f),0.4f);
		tensGo     = new GameObject("Ten");
		tensGo.transform.parent = parentGo.transform;
		CreateGameObject(tensGo,     new Vector2(-3f,  -4.18f),0.4f);
		onesGo     = new GameObject("One");
		onesGo.transform.parent = parentGo.transform;
		CreateGameObject(onesGo,     new Vector2(-0.9f,-4.5f),1f);
		tens_decimalGo = new GameObject("Ten_Decimal");
		tens_decimalGo.transform.parent = parentGo.transform;
		CreateGameObject(tens_decimalGo,  new Vector2(0.6f,-4.55f),1f);
		hundreds_decimalGo = new GameObject("Hundred_Decimal");
		hundreds_decimalGo.transform.parent = parentGo.transform;
		CreateGameObject(hundreds_decimalGo,  new Vector2(2.1f,-4.57f),1f);
		// Each divider sits midway between the zero items of two neighbouring columns. The
		// "FullLine" between ones and tenths marks the decimal point.
		CreateLineGo(hundredsGo, tensGo, -5.47f, "Line");
		CreateLineGo(onesGo, tensGo, -5.47f, "Line");
		CreateLineGo(onesGo, tens_decimalGo, -5.45f, "FullLine");
		CreateLineGo(tens_decimalGo, hundreds_decimalGo, -5.47f, "Line");

		// Raises the zero items' highlight above the stacked sprites, whose sortingOrders run from
		// 1 to 18.
		hundredsGo.transform.Find("0/Enter").GetComponent<SpriteRenderer>().sortingOrder = 60;
		tensGo.transform.Find("0/Enter").GetComponent<SpriteRenderer>().sortingOrder = 60;
		onesGo.transform.Find("0/Enter").GetComponent<SpriteRenderer>().sortingOrder = 60;
		tens_decimalGo.transform.Find("0/Enter").GetComponent<SpriteRenderer>().sortingOrder = 60;
		hundreds_decimalGo.transform.Find("0/Enter").GetComponent<SpriteRenderer>().sortingOrder = 60;

		h_BorderGo = GameObject.Instantiate(Section1_Prefab.transform.Find("NumBorder/Hundreds").gameObject);
		h_BorderGo.transform.parent = parentGo.transform;
		h_BorderGo.SetActive(false);
		t_BorderGo = GameObject.Instantiate(Section1_Prefab.transform.Find("NumBorder/Tens").gameObject);
		t_BorderGo.transform.parent = parentGo.transform;
		t_BorderGo.SetActive(false);
		o_BorderGo = GameObject.Instantiate(Section1_Prefab.transform.Find("NumBorder/Ones").gameObject);
		o_BorderGo.transform.parent = parentGo.transform;
		o_BorderGo.SetActive(false);

		// Keyboard mode prefills the columns with the target. It replays MouseEnter and MouseDown
		// so the usual hiding and highlighting happen, and it hides the always-zero hundreds
		// column.
		if(m_currentLevel >2)
		{
			// Digits come from the target times 100. For 57.34 that is 5734, giving h=0, t=5, o=7,
			// td=3 and hd=4.
			int h = Mathf.RoundToInt(numArr[m_currentTest]*100)%100000/10000;
			int t = Mathf.RoundToInt(numArr[m_currentTest]*100)%10000/1000;
			int o = Mathf.RoundToInt(numArr[m_currentTest]*100)%1000/100;
			int td = Mathf.RoundToInt(numArr[m_currentTest]*100)%100/10;
			int hd = Mathf.RoundToInt(numArr[m_currentTest]*100)%10;
			MouseEnter(hundredsGo.transform.Find(h.ToString()).gameObject);
			MouseDown(hundredsGo.transform.Find(h.ToString()).gameObject);
			hundredsGo.SetActive(false);
			MouseEnter(tensGo.transform.Find(t.ToString()).gameObject);
			MouseDown(tensGo.transform.Find(t.ToString()).gameObject);
			MouseDown(onesGo.transform.Find(o.ToString()).gameObject);
			MouseDown(tens_decimalGo.transform.Find(td.ToString()).gameObject);
			// The commits so far leave clickNum at 4. Resetting it before and after the fifth
			// commit keeps it from reaching 5, which would start StartAnimation, and leaves 0
			// ready to index the first keyboard slot.
			clickNum = 0;
			MouseDown(hundreds_decimalGo.transform.Find(hd.ToString()).gameObject);
			clickNum = 0;


			// The keyboard and its four answer slots ("0" to "3") are parented under the white
			// background, so their keys are great-grandchildren of parentGo. MouseDown relies on
			// that depth.
			keyboardGo = GameObject.Instantiate(Section1_Prefab.transform.Find("TensKeyboard").gameObject);
			keyboardGo.transform.parent = whiteBgGo.transform;
			keyboardGo.transform.position = new Vector3(-0.6f,4.38f,0);
			k_BorderGo = GameObject.Instantiate(Section1_Prefab.transform.Find("k_Border").gameObject);
			k_BorderGo.transform.parent = whiteBgGo.transform;
			k_BorderGo.transform.position = new Vector3(-0.54f,2.8f,0);
			// Puts the arrow above slot 0, and the tip text names the first place to type (tens).
			keyboardGo.transform.Find("Arrow").position = new Vector3(k_BorderGo.transform.Find("0").position.x,keyboardGo.transform.Find("Arrow").position.y,0);
			keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = "十位";
			numGo.SetActive(false);
		}
	}

	/// <summary>
	/// Places a prefab divider at height y, centred between the x positions of the two columns' "0"
	/// items.
	/// </summary>
	void CreateLineGo(GameObject go1,GameObject go2,float y,string name)
	{
		GameObject lineGo;
		lineGo = GameObject.Instantiate(Section1_Prefab.transform.Find(name).gameObject);
		lineGo.transform.position = new Vector3((go1.transform.Find("0").position.x+go2.transform.Find("0").position.x)/2,y,0);
		lineGo.transform.parent = parentGo.transform;
	}


	/// <summary>
	/// Fills one column with ten items. The parameter parentGo hides the field of the same name, so
	/// items go under the column, and the column's own name picks the sprite, such as "Money/Ten".
	/// </summary>
	void CreateGameObject(GameObject parentGo,Vector2 p,float size)
	{
		GameObject go;
		for(int i=0; i<10; i++)
		{
			if(i==0)
			{
				// Item 0 is a separate zero sprite fixed at y -5.3. The rest stack upward from
				// p.y.
				go = GameObject.Instantiate(Section1_Prefab.transform.Find("Money/"+"Zero").gameObject);
				go.transform.position = new Vector3(p.x,-5.3f,0);
			}
			else
			{
				go = GameObject.Instantiate(Section1_Prefab.transform.Find("Money/"+parentGo.transform.name).gameObject);
				// Item i sits (i-1) steps above p. For the tens column at size 0.4 and a sprite
				// height h, item 3 lands at -4.18+0.8h.
				go.transform.position = new Vector3(p.x,p.y+(i-1)*go.transform.GetComponent<SpriteRenderer>().bounds.size.y*size,0);
			}
			go.name = i.ToString();
			// Lower items draw on top, and each item's highlight sits just above its own sprite:
			// item 1 gets 17 and 18, item 9 gets 1 and 2.
			go.transform.GetComponent<SpriteRenderer>().sortingOrder = (10-(i))*2-1;
			go.transform.Find("Enter").transform.GetComponent<SpriteRenderer>().sortingOrder = (10-(i))*2;
			go.AddComponent<BoxCollider2D>();
			go.AddComponent<OnMouseAction>();
			// Items above the first overlap the one below, so their collider is cut to one stack
			// step (height times size) and raised by 0.5*(1-size) of the height. Size 1 leaves the
			// height unchanged with zero offset.
			if(i>1)
			{
				go.transform.GetComponent<BoxCollider2D>().size = new Vector2(go.transform.GetComponent<BoxCollider2D>().size.x,go.transform.GetComponent<SpriteRenderer>().bounds.size.y*size);
				go.transform.GetComponent<BoxCollider2D>().offset = new Vector2(0,go.transform.GetComponent<SpriteRenderer>().bounds.size.y*(0.5f*(1-size)));
			}
			go.transform.parent = parentGo.transform;
		}
	}

	/// <summary>
	/// Tablet handling. Below level 3 a tap or hover only previews the item and shows the confirm
	/// button, and pressing the button commits the previewed item. From level 3 on, press previews
	/// and release on the same object commits.
	/// </summary>
	void iOSMouseActions(GameObject sender,string eventString)
	{
		if(m_currentLevel<3)
		{
			if(sender!= p_iOSConfirmButton)
			{
				if(eventString == "enter")
				{
					// Clears the previous preview first, so only one item looks selected at a
					// time.
					if(m_confirmedResult)
					{
						MouseExit(m_confirmedResult);
					}

					MouseEnter(sender);
					m_confirmedResult = sender;

					ChangeiOSConfirmButton(true);
				}

				if(eventString == "down")
				{
					MouseEnter(sender);
					m_confirmedResult = sender;
					ChangeiOSConfirmButton(true);
				}
			}

			if(sender==p_iOSConfirmButton && eventString == "down")
			{
				// m_confirmedResult is not cleared here, so a later enter calls MouseExit on it
				// before previewing the new item.
				MouseDown(m_confirmedResult);
				ChangeiOSConfirmButton(false);

			}
		}
		else
		{
			if(eventString == "down")
			{
				MouseEnter(sender);
			}
			// The m_obj checks make a release or exit count only for the object that was pressed,
			// not one the finger slid onto.
			if(eventString == "up" && m_obj==sender)
			{
				MouseDown(sender);
			}
			if(eventString == "exit" && m_obj==sender)
			{
				MouseExit(sender);
			}
		}
	}

	protected override void MouseActions(GameObject sender,string eventString)
	{
		// All input, the redo button included, is dropped while an animation runs.
		if(m_duringAnimation)
			return;
		
		base.MouseActions(sender,eventString);

		if(p_blocked)
		{
			return;
		}

		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}

		// Status bar buttons get only the base handling, so they never reach the column or
		// keyboard logic below.
		if(sender.transform.parent ==p_statusBar.transform)
		{
			return;
		}

		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender,eventString);
		}
		else
		{
			// Desktop mapping: every event other than enter or down, such as exit or up, is
			// treated as an exit.
			if(eventString == "enter")
			{
				MouseEnter(sender);
			}
			else if(eventString == "down")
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
	/// Handles two kinds of sender, told apart by how deep they sit under parentGo. Column items
	/// (grandchildren) commit a digit and lock the column, and reaching five commits starts the
	/// check. Keyboard keys (great-grandchildren) fill or clear answer slots.
	/// </summary>
	void MouseDown(GameObject sender)
	{
		if(sender.transform.parent.parent == parentGo.transform)
		{
			// Each column is committed once because its colliders are turned off just below, so
			// five commits means all five columns are set.
			clickNum++;
			if(sender.transform.parent == hundredsGo.transform)
			{
				h_BorderGo.SetActive(false);
				h_Num = int.Parse(sender.name);
			}
			else if(sender.transform.parent == tensGo.transform)
			{
				t_BorderGo.SetActive(false);
				t_Num = int.Parse(sender.name);
			}
			else if(sender.transform.parent == onesGo.transform)
			{
				o_BorderGo.SetActive(false);
				o_Num = int.Parse(sender.name);
			}
			else if(sender.transform.parent == tens_decimalGo.transform)
			{
				// The tenths column shares t_BorderGo and the hundredths shares h_BorderGo, so
				// these branches hide those labels.
				t_BorderGo.SetActive(false);
				td_Num = int.Parse(sender.name);
			}
			else if(sender.transform.parent == hundreds_decimalGo.transform)
			{
				h_BorderGo.SetActive(false);
				hd_Num = int.Parse(sender.name);
			}
			// Locks the column by disabling every collider and hides the items above the chosen
			// count. Below that, only ones and decimal columns lose their highlight; the hundreds
			// and tens stacks keep it. The zero item is hidden unless zero itself was chosen.
			for(int i=0;i<10;i++)
			{
				sender.transform.parent.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
				// For example, choosing "3" hides items 4 to 9 and keeps 1 to 3, which makes three
				// units.
				if(i>int.Parse(sender.name))
				{
					sender.transform.parent.Find(i.ToString()).gameObject.SetActive(false);
				}
				else if(sender.transform.parent != hundredsGo.transform && sender.transform.parent != tensGo.transform)
				{
					sender.transform.parent.Find(i.ToString()+"/Enter").gameObject.SetActive(false);
				}
				if(sender.name!="0")
				{
					sender.transform.parent.Find("0").gameObject.SetActive(false);
				}
				else
				{
					sender.transform.parent.Find("0/Enter").gameObject.SetActive(true);
				}
			}
			if(clickNum == 5)
			{
				StartCoroutine(StartAnimation());
			}
		}
		if(sender.transform.parent.parent.parent == parentGo.transform)
		{
			// "Back" is the one key that undoes. Every other key's name is parsed as the digit it
			// types.
			if(sender.name!="Back")
			{
				clickNum++;
				// The slot just filled (clickNum-1) loses its white marker and shows the digit.
				k_BorderGo.transform.Find((clickNum-1)+"/White").gameObject.SetActive(false);
				k_BorderGo.transform.Find((clickNum-1)+"/Num").GetComponent<TextMesh>().text = sender.name;
				// There are four slots, so the arrow and white marker only move ahead after the
				// first three digits.
				if(clickNum<4)
				{
					keyboardGo.transform.Find("Arrow").position = new Vector3(k_BorderGo.transform.Find((clickNum)+"").position.x,keyboardGo.transform.Find("Arrow").position.y,0);
					k_BorderGo.transform.Find((clickNum)+"/White").gameObject.SetActive(true);
					k_BorderGo.transform.Find((clickNum)+"/Gray").gameObject.SetActive(false);
				}
				string tip = null;
				// The tip names the place of the next digit: ones, then tenths, then hundredths.
				// After the fourth digit the keyboard hides and the check starts.
				if(clickNum==1)
				{
					tip = "个位";
					keyboardGo.transform.Find("Back").gameObject.SetActive(true);
					_num1 = int.Parse(sender.name);
				}
				else if(clickNum==2)
				{
					tip = "十分位";
					_num2 = int.Parse(sender.name);
				}
				else if(clickNum ==3)
				{
					tip = "百分位";
					_num3 = int.Parse(sender.name);
				}
				else
				{
					keyboardGo.SetActive(false);
					_num4 = int.Parse(sender.name);
					StartCoroutine(StartAnimation());
				}
				keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = tip;
			}
			else
			{
				// Back is shown only once a digit is typed, but clickNum is still clamped at 0 in
				// case it is pressed at slot 0.
				clickNum--;
				if(clickNum<0)
				{
					clickNum = 0;
				}
				keyboardGo.transform.Find("Arrow").position = new Vector3(k_BorderGo.transform.Find((clickNum)+"").position.x,keyboardGo.transform.Find("Arrow").position.y,0);

				// Slot clickNum+1 returns to its gray state, and slot clickNum is emptied and
				// becomes current again.
				k_BorderGo.transform.Find((clickNum+1)+"/White").gameObject.SetActive(false);
				k_BorderGo.transform.Find((clickNum+1)+"/Gray").gameObject.SetActive(true);

				k_BorderGo.transform.Find((clickNum)+"/Num").GetComponent<TextMesh>().text = null;
				k_BorderGo.transform.Find((clickNum)+"/White").gameObject.SetActive(true);
				string tip = null;
				if(clickNum==0)
				{
					tip = "十位";
					keyboardGo.transform.Find("Back").gameObject.SetActive(false);
				}
				else if(clickNum==1)
				{
					tip = "个位";
				}
				else if (clickNum ==2)
				{
					tip = "十分位";
				}
				keyboardGo.transform.Find("Chinese").GetComponent<TextMesh>().text = tip;
			}
			// Clears the key's hover highlight, which MouseEnter turned on.
			MouseExit(sender);
		}
	}

	void MouseExit(GameObject sender)
	{
		m_obj = null;
		// Only keyboard keys have their "Enter" highlight turned off here. Column highlights are
		// managed by MouseEnter and GoEnterOrExit.
		if(sender.transform.parent.parent.parent == parentGo.transform)
		{
			sender.transform.Find("Enter").gameObject.SetActive(false);
		}
	}

	void MouseEnter(GameObject sender)
	{
		m_obj = sender;
		// A hover over a column item first clears highlights in every uncommitted column, then
		// highlights items 0 up to the hovered one. Committed columns keep their look.
		if(sender.transform.parent.parent==parentGo.transform)
		{
			if(h_Num == -1)
			{
				GoEnterOrExit(hundredsGo,10,false);
			}
			if(t_Num == -1)
			{
				GoEnterOrExit(tensGo,10,false);
			}
			if(o_Num == -1)
			{
				GoEnterOrExit(onesGo,10,false);
			}
			if(td_Num == -1)
			{
				GoEnterOrExit(tens_decimalGo,10,false);
			}
			if(hd_Num == -1)
			{
				GoEnterOrExit(hundreds_decimalGo,10,false);
			}
			GoEnterOrExit(sender.transform.parent.gameObject,int.Parse(sender.name)+1,true);
		}
		if(sender.transform.parent == hundredsGo.transform)
		{
			h_BorderGo.SetActive(true);
			t_BorderGo.SetActive(false);
			o_BorderGo.SetActive(false);
			h_BorderGo.transform.Find("DecimalNum").gameObject.SetActive(false);
			h_BorderGo.transform.Find("Num").gameObject.SetActive(true);
			// Shows the hovered count as a value, such as item 4 in the hundreds column reading
			// "400".
			h_BorderGo.transform.Find("Num").GetComponent<TextMesh>().text = (int.Parse(sender.name)*100).ToString();
			// The label sits just right of the item: its x plus half the item's width plus half
			// the label's width, at the item's height.
			h_BorderGo.transform.position = new Vector3(sender.transform.position.x+sender.transform.GetComponent<SpriteRenderer>().bounds.size.x/2
			                                            +h_BorderGo.GetComponent<SpriteRenderer>().bounds.size.x/2,sender.transform.position.y,0);
		}
		else if(sender.transform.parent == tensGo.transform)
		{
			h_BorderGo.SetActive(false);
			t_BorderGo.SetActive(true);
			o_BorderGo.SetActive(false);
			t_BorderGo.transform.Find("DecimalNum").gameObject.SetActive(false);
			t_BorderGo.transform.Find("Num").gameObject.SetActive(true);
			t_BorderGo.transform.Find("Num").GetComponent<TextMesh>().text = (int.Parse(sender.name)*10).ToString();
			t_BorderGo.transform.position = new Vector3(sender.transform.position.x+sender.transform.GetComponent<SpriteRenderer>().bounds.size.x/2
			                                            +t_BorderGo.GetComponent<SpriteRenderer>().bounds.size.x/2,sender.transform.position.y,0);
		}
		else if(sender.transform.parent == onesGo.transform)
		{
			h_BorderGo.SetActive(false);
			t_BorderGo.SetActive(false);
			o_BorderGo.SetActive(true);
			o_BorderGo.transform.Find("Num").GetComponent<TextMesh>().text = sender.name;
			o_BorderGo.transform.position = new Vector3(sender.transform.position.x+sender.transform.GetComponent<SpriteRenderer>().bounds.size.x/2
			                                            +o_BorderGo.GetComponent<SpriteRenderer>().bounds.size.x/2,sender.transform.position.y,0);
		}
		else if(sender.transform.parent == tens_decimalGo.transform)
		{
			h_BorderGo.SetActive(false);
			t_BorderGo.SetActive(true);
			o_BorderGo.SetActive(false);
			// The decimal columns show the count in the "DecimalNum/UpNum" text instead of a
			// whole-number value.
			t_BorderGo.transform.Find("DecimalNum").gameObject.SetActive(true);
			t_BorderGo.transform.Find("Num").gameObject.SetActive(false);
			t_BorderGo.transform.Find("DecimalNum/UpNum").GetComponent<TextMesh>().text = sender.name;
			t_BorderGo.transform.position = new Vector3(sender.transform.position.x+sender.transform.GetComponent<SpriteRenderer>().bounds.size.x/2
			                                            +t_BorderGo.GetComponent<SpriteRenderer>().bounds.size.x/2,sender.transform.position.y,0);
		}
		else if(sender.transform.parent == hundreds_decimalGo.transform)
		{
			h_BorderGo.SetActive(true);
			t_BorderGo.SetActive(false);
			o_BorderGo.SetActive(false);
			h_BorderGo.transform.Find("DecimalNum").gameObject.SetActive(true);
			h_BorderGo.transform.Find("Num").gameObject.SetActive(false);
			h_BorderGo.transform.Find("DecimalNum/UpNum").GetComponent<TextMesh>().text = sender.name;
			h_BorderGo.transform.position = new Vector3(sender.transform.position.x+sender.transform.GetComponent<SpriteRenderer>().bounds.size.x/2
			                                            +h_BorderGo.GetComponent<SpriteRenderer>().bounds.size.x/2,sender.transform.position.y,0);
		}

		if(sender.transform.parent.parent.parent == parentGo.transform)
		{
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Sets the highlight of items 0 to num-1. On entry with num above 1 the zero item's highlight
	/// is turned back off, so hovering item 3 (num 4) lights items 1 to 3 only.
	/// </summary>
	void GoEnterOrExit(GameObject _parentGo,int num,bool isEnter)
	{
		for(int i=0;i<num;i++)
		{
			_parentGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive(isEnter);
		}
		if(isEnter)
		{
			if(num>1)
			{
				_parentGo.transform.Find("0/Enter").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Checks the answer column by column with animations: hundreds, tens, then ones, tenths and
	/// hundredths. The first mismatch places p_beaconMiddle at the fault and calls Finish with
	/// m_currentTestIsCorrect false. Full success draws an addition sentence before calling Finish.
	/// </summary>
	IEnumerator StartAnimation()
	{
		m_duringAnimation = true;

		int num_H;
		int num_T;
		int num_O;
		int num_TD;
		int num_HD;

		// In column mode the target digits come from numArr. In keyboard mode the typed digits
		// become the values checked against the columns that BuildSectionUI prefilled, and
		// hundreds is taken as 0.
		if (m_currentLevel < 3) {
			
			num_H = Mathf.RoundToInt(numArr [m_currentTest] * 100) % 100000 / 10000;
			num_T = Mathf.RoundToInt(numArr [m_currentTest] * 100) % 10000 / 1000;
			num_O = Mathf.RoundToInt(numArr [m_currentTest] * 100) % 1000 / 100;
			num_TD = Mathf.RoundToInt(numArr [m_currentTest] * 100) % 100 / 10;
			num_HD = Mathf.RoundToInt(numArr [m_currentTest] * 100) % 10;
		} 
		else 
		{
			iTween.MoveTo (k_BorderGo, iTween.Hash ("position", numGo.transform.position, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			k_BorderGo.SetActive (false);
			// The typed digits replace the shown number, so 5,7,3,4 displays as "57" and "  .34".
			numGo.transform.Find ("LeftNum").GetComponent<TextMesh> ().text = (_num1 * 10 + _num2).ToString ();
			numGo.transform.Find ("RightNum").GetComponent<TextMesh> ().text = "  ." + _num3 + _num4;
			numGo.SetActive (true);
			yield return new WaitForSeconds (0.5f);
			num_H = 0;
			num_T = _num1;
			num_O = _num2;
			num_TD = _num3;
			num_HD = _num4;
		}


		GameObject go = GameObject.Instantiate (numGo.transform.Find ("LeftNum").gameObject);
		go.transform.position = numGo.transform.Find ("LeftNum").position;
		go.transform.parent = parentGo.transform;

		// A zero hundreds digit shows as "000" so the label still names the place.
		if (num_H == 0) {
			go.transform.GetComponent<TextMesh> ().text = "000";
		} else {
			go.transform.GetComponent<TextMesh> ().text = (num_H * 100).ToString ();
		}
		go.transform.GetComponent<TextMesh> ().color = new Vector4 (0.28235295f, 0.48235294f, 0.8352941f, 1);
		iTween.MoveTo (go, iTween.Hash ("y", go.transform.position.y - 1f, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds (0.5f);
		// The label flies onto the hundreds zero item and is destroyed before the comparison.
		iTween.MoveTo (go, iTween.Hash ("y", hundredsGo.transform.Find ("0").position.y, "x", hundredsGo.transform.Find ("0").position.x + 0.2f, "easeType", "Linear", "time", 1f));
		yield return new WaitForSeconds (1);
		Destroy (go);
		if (num_H != h_Num) {
			m_currentTestIsCorrect = false;
			// On a mismatch the beacon goes 0.5 right of the left edge of item 1 in the hundreds
			// column.
			p_beaconMiddle.transform.position = new Vector3((hundredsGo.transform.Find("1").position.x-hundredsGo.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.x/2)+0.5f,0,0);
			Finish ();
			yield break;
		}

		go = GameObject.Instantiate (numGo.transform.Find ("LeftNum").gameObject);
		go.transform.position = numGo.transform.Find ("LeftNum").position;
		go.transform.parent = parentGo.transform;

		if (num_T == 0) {
			go.transform.GetComponent<TextMesh> ().text = "00";
			go.transform.GetComponent<TextMesh> ().color = new Vector4 (0.28235295f, 0.48235294f, 0.8352941f, 1);
			iTween.MoveTo (go, iTween.Hash ("y", go.transform.position.y - 1f, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
			iTween.MoveTo (go, iTween.Hash ("y", tensGo.transform.Find ("0").position.y, "x", tensGo.transform.Find ("0").position.x + 0.2f, "easeType", "Linear", "time", 1f));
			yield return new WaitForSeconds (1);
			Destroy (go);

			if (num_T != t_Num) {
				m_currentTestIsCorrect = false;
				p_beaconMiddle.transform.position = new Vector3 (tensGo.transform.Find ("1").position.x-tensGo.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.x/2+0.5f, 0, 0);
				Finish ();
				yield break;
			}
		} else {
			go.transform.GetComponent<TextMesh> ().text = (num_T * 10).ToString ();
			go.transform.GetComponent<TextMesh> ().color = new Vector4 (0.28235295f, 0.48235294f, 0.8352941f, 1);
			iTween.MoveTo (go, iTween.Hash ("y", go.transform.position.y - 1f, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.5f);
		
			go.transform.GetComponent<TextMesh> ().color = new Vector4 (0.28235295f, 0.48235294f, 0.8352941f, 0.5f);
			// Spawns one ten-bundle per tens digit in a grid four wide. For i=5 that is x 5.52 and
			// y 0.8-2.3=-1.5.
			for (int i = 0; i < num_T; i++) {
				GameObject add = GameObject.Instantiate (Section1_Prefab.transform.Find ("Tens").gameObject);
				add.transform.parent = parentGo.transform;
				add.transform.position = new Vector3 (4.52f + i % 4, 0.8f - i / 4 * 2.3f, 0);
				for (int j = 0; j < 10; j++) {
					add.transform.Find (j.ToString ()).GetComponent<SpriteRenderer> ().sortingOrder = 30 - j;
				}
				tensList.Add (add);
			}
			yield return new WaitForSeconds (0.5f);
			int count = 0;
			// Bundle k meets the player's tens item t_Num-k, from the top down, and count ends as
			// min(t_Num, num_T). When t_Num is 0 no bundle matches.
			for (int i = t_Num; i > 0; i--) {
				if (t_Num - i < tensList.Count) {
					count++;
					tensList [t_Num - i].transform.Find ("Num").GetComponent<TextMesh> ().text = null;
					// The bundle moves so it rests on top of the matching item: the item's y plus
					// half its height plus half a piece's height.
					iTween.MoveTo (tensList [t_Num - i], iTween.Hash ("x", tensGo.transform.Find (i.ToString ()).position.x, "y", tensGo.transform.Find (i.ToString ()).position.y + tensGo.transform.Find (i.ToString ()).GetComponent<SpriteRenderer> ().bounds.size.y / 2 + tensList [t_Num - i].transform.Find ("0").GetComponent<SpriteRenderer> ().bounds.size.y / 2, "easeType", "Linear", "time", 0.2f));
					yield return new WaitForSeconds (0.3f);

					// The bundle's ten pieces collapse downward to 0.4 below piece 0 and vanish
					// one by one, showing ten units merging into one ten.
					float _y = tensList [t_Num - i].transform.Find ("0").position.y - 0.4f;
					for (int j = 0; j < 10; j++) {
						tensList [t_Num - i].transform.Find (j.ToString ()).localPosition = new Vector3 (0, tensList [t_Num - i].transform.Find (j.ToString ()).localPosition.y, 0);
						iTween.MoveTo (tensList [t_Num - i].transform.Find (j.ToString ()).gameObject, iTween.Hash ("y", _y, "easeType", "Linear", "time", 0.2f));
						yield return new WaitForSeconds (0.2f);
						tensList [t_Num - i].transform.Find (j.ToString ()).gameObject.SetActive (false);
					}
				}
			}
			// Full height of a ten-bundle in the prefab: the distance from piece 0 to piece 9 plus
			// one piece height. Later moves use it as their step.
			float distnce1 = Vector3.Distance (Section1_Prefab.transform.Find ("Tens/0").position, Section1_Prefab.transform.Find ("Tens/9").position) + Section1_Prefab.transform.Find ("Tens/9").GetComponent<SpriteRenderer> ().bounds.size.y;
			for (int i = t_Num; i > t_Num - count; i--) {
				// The raise grows with any shortfall: a = max(0, num_T - t_Num), giving
				// distnce1*(a/3+1).
				float a = num_T - t_Num;
				if (a < 0) {
					a = 0;
				}
				iTween.MoveTo (tensGo.transform.Find (i.ToString ()).gameObject, iTween.Hash ("y", tensGo.transform.Find (i.ToString ()).position.y + distnce1 * (a / 3f + 1f), "easeType", "Linear", "time", 0.5f));
			}
			yield return new WaitForSeconds (0.5f);
			if (t_Num == num_T) {
				go.transform.GetComponent<TextMesh> ().color = Color.black;
				iTween.MoveTo (go, iTween.Hash ("x", tensGo.transform.Find ("1").position.x + 0.4f, "y", tensGo.transform.Find ("1").position.y - 1.3f, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
			} else {
				if (num_T > t_Num) {
					m_currentTestIsCorrect = false;

					// Matched bundles were always taken from the front, so dropping the first
					// count entries leaves only the surplus.
					for (int i = 0; i < count; i++) {
						tensList.Remove (tensList [0]);
					}
				
					for (int i = 0; i < tensList.Count; i++) {
						tensList [i].transform.Find ("Num").GetComponent<TextMesh> ().text = null;
						// Leftover bundles line up three per row next to the tens column, and the
						// beacon marks the first.
						iTween.MoveTo (tensList [i], iTween.Hash ("x", -3.8f + i % 3 *0.7f, "y", -4.5f + (i / 3)*distnce1, "easeType", "Linear", "time", 0.5f));
					}
					yield return new WaitForSeconds (0.5f);
					p_beaconMiddle.transform.position = new Vector3 (tensList [0].transform.position.x, 0, 0);
					Finish ();
					yield break;
				} else if (num_T < t_Num) {
					m_currentTestIsCorrect = false;
					p_beaconMiddle.transform.position = new Vector3 ((tensGo.transform.Find ("1").position.x - tensGo.transform.Find ("1").GetComponent<SpriteRenderer> ().bounds.size.x / 2)+0.5f, 0, 0);
					Finish ();
					yield break;
				}


			}
		}

		// Checks ones (i=0), tenths (i=1) and hundredths (i=2) the same way. The value label is
		// cloned from LeftNum for ones and from RightNum for the decimals.
		for (int i = 0; i < 3; i++) {
			GameObject _Go;
			int n_Num;
			int num_N;

			if (i == 0) {
				_Go = onesGo;
				n_Num = o_Num;
				num_N = num_O;
				go = GameObject.Instantiate (numGo.transform.Find ("LeftNum").gameObject);
				go.transform.position = numGo.transform.Find ("LeftNum").position;
			} else if (i == 1) {
				_Go = tens_decimalGo;
				n_Num = td_Num;
				num_N = num_TD;
				go = GameObject.Instantiate (numGo.transform.Find ("RightNum").gameObject);
				go.transform.position = numGo.transform.Find ("RightNum").position;
			} 
			else {
				_Go = hundreds_decimalGo;
				n_Num = hd_Num;
				num_N = num_HD;
				go = GameObject.Instantiate (numGo.transform.Find ("RightNum").gameObject);
				go.transform.position = numGo.transform.Find ("RightNum").position;
			}
			if (num_N != 0) {
				// The label shows the place value: a tenths digit 3 gives 3*10^-1, shown as 0.3.
				go.transform.GetComponent<TextMesh> ().text = (num_N * Mathf.Pow (10f, 0 - i)).ToString ();
			} else {
				// Zero digits get a fixed text with the right number of places.
				if (i == 0) {
					go.transform.GetComponent<TextMesh> ().text = "0";
				} else if (i == 1) {
					go.transform.GetComponent<TextMesh> ().text = "0.0";
				} else {
					go.transform.GetComponent<TextMesh> ().text = "0.00";
				}
			}
			go.transform.GetComponent<TextMesh> ().color = new Vector4 (0.28235295f, 0.48235294f, 0.8352941f, 1);
			go.transform.parent = parentGo.transform;
			iTween.MoveTo (go, iTween.Hash ("y", go.transform.position.y - 1f, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds (0.7f);
			if (num_N == 0) {
				if (i == 0) {
					// The zero label goes onto the column's zero item, with an x offset that
					// differs by place.
					iTween.MoveTo (go, iTween.Hash ("y", _Go.transform.Find ("0").position.y, "x", _Go.transform.Find ("0").position.x + 0.2f, "easeType", "Linear", "time", 1f));
				} else if (i == 1) {
					iTween.MoveTo (go, iTween.Hash ("y", _Go.transform.Find ("0").position.y, "x", _Go.transform.Find ("0").position.x - 0.5f, "easeType", "Linear", "time", 1f));
				} else {
					iTween.MoveTo (go, iTween.Hash ("y", _Go.transform.Find ("0").position.y, "x", _Go.transform.Find ("0").position.x - 0.7f, "easeType", "Linear", "time", 1f));
				}
				yield return new WaitForSeconds (1);
				Destroy (go);
				if (num_N != n_Num) {
					m_currentTestIsCorrect = false;
					p_beaconMiddle.transform.position = new Vector3 (_Go.transform.Find ("1").position.x-_Go.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.x/2+0.5f, 0, 0);
					break;
				}
				// A matching zero counts as correct so far; the loop then moves on to the next
				// place.
				m_currentTestIsCorrect = true;
			} else {
				iTween.MoveTo (go, iTween.Hash ("x", 6.3f, "y", 0.7f, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds (0.5f);
				// The target is shown as a copy of the column next to the label. Only items 9 down
				// to 10-num_N stay visible, highlighted and not clickable, and they are joined to
				// the label by drawn lines.
				tensList = new List<GameObject> ();
				GameObject add = GameObject.Instantiate (_Go);
				add.transform.parent = parentGo.transform;
				add.transform.position = new Vector3 (6f - i * 1.5f, 0.05f, 0);
				foreach (Transform child in add.transform) {
					child.gameObject.SetActive (false);
				}
				for (int j = 9; j > 9 - num_N; j--) {
					add.transform.Find (j.ToString ()).gameObject.SetActive (true);
					tensList.Add (add.transform.Find (j.ToString ()).gameObject);
					add.transform.Find (j.ToString () + "/Enter").gameObject.SetActive (true);
					add.transform.Find (j.ToString () + "/Enter").GetComponent<SpriteRenderer> ().sortingOrder = 30;
					add.transform.Find (j.ToString ()).GetComponent<BoxCollider2D> ().enabled = false;
				}
				if (i == 0) {
					drawBundleLines (tensList, go, tensList.Count, -0.4f);
				} else if (i == 1) {
					drawBundleLines (tensList, go, tensList.Count, 0f);
				} else {
					drawBundleLines (tensList, go, tensList.Count, 0f);
				}


				yield return new WaitForSeconds (1);
				int count = 0;
				// Target items are paired from the front with the player's items n_Num down to 1.
				// Each is reparented onto its partner and moved there; count counts the pairs.
				for (int j = n_Num; j > 0; j--) {
					if (n_Num - j < tensList.Count) {
						count++;
						tensList [n_Num - j].transform.parent = _Go.transform.Find (j.ToString ());
						iTween.MoveTo (tensList [n_Num - j], iTween.Hash ("position", _Go.transform.Find (j.ToString ()).position, "easeType", "Linear", "time", 0.2f));
					}
				}
				yield return new WaitForSeconds (0.5f);
				float distnce1 = Vector3.Distance (Section1_Prefab.transform.Find ("Tens/0").position, Section1_Prefab.transform.Find ("Tens/9").position) + Section1_Prefab.transform.Find ("Tens/9").GetComponent<SpriteRenderer> ().bounds.size.y;
				for (int j = n_Num; j > n_Num - count; j--) {
					float a = num_N - n_Num;
					if (a < 0) {
						a = 0;
					}
					// Matched column items rise by one bundle height plus a, their own height
					// times max(0, num_N - n_Num).
					iTween.MoveTo (_Go.transform.Find (j.ToString ()).gameObject, iTween.Hash ("y", _Go.transform.Find (j.ToString ()).position.y + _Go.transform.Find (j.ToString ()).GetComponent<SpriteRenderer> ().bounds.size.y * a + distnce1, "easeType", "Linear", "time", 0.5f));
				}
				yield return new WaitForSeconds (0.5f);
				if (n_Num == num_N) {
					m_currentTestIsCorrect = true;

					go.transform.GetComponent<TextMesh> ().color = Color.black;
					// When the tens digit is zero the tens items were never raised, so the label's
					// y adds distnce1 to line up with this column's raised items.
					if (num_T != 0) {
						if (i == 0) {
							iTween.MoveTo (go, iTween.Hash ("x", _Go.transform.Find ("1").position.x + 0.2f, "y", tensGo.transform.Find ("1").position.y - 1.3f, "easeType", "Linear", "time", 0.5f));
						} else if (i == 1) {
							iTween.MoveTo (go, iTween.Hash ("x", _Go.transform.Find ("1").position.x - 0.5f, "y", tensGo.transform.Find ("1").position.y - 1.3f, "easeType", "Linear", "time", 0.5f));
						} else {
							iTween.MoveTo (go, iTween.Hash ("x", _Go.transform.Find ("1").position.x - 0.3f, "y", tensGo.transform.Find ("1").position.y - 1.3f, "easeType", "Linear", "time", 0.5f));
						}
					} else {
						if (i == 0) {
							iTween.MoveTo (go, iTween.Hash ("x", _Go.transform.Find ("1").position.x + 0.2f, "y", tensGo.transform.Find ("1").position.y+distnce1 - 1.3f, "easeType", "Linear", "time", 0.5f));
						} else if (i == 1) {
							iTween.MoveTo (go, iTween.Hash ("x", _Go.transform.Find ("1").position.x - 0.5f, "y", tensGo.transform.Find ("1").position.y+distnce1 - 1.3f, "easeType", "Linear", "time", 0.5f));
						} else {
							iTween.MoveTo (go, iTween.Hash ("x", _Go.transform.Find ("1").position.x - 0.3f, "y", tensGo.transform.Find ("1").position.y+distnce1 - 1.3f, "easeType", "Linear", "time", 0.5f));
						}
					}
					yield return new WaitForSeconds (0.5f);
				} else if (num_N > n_Num) {
					m_currentTestIsCorrect = false;
					// As in the tens check, dropping the matched front entries leaves the surplus,
					// which is stacked under the column.
					for (int j = 0; j < count; j++) {
						tensList.Remove (tensList [0]);
					}
					for (int j = 0; j < tensList.Count; j++) {
						iTween.MoveTo (tensList [j], iTween.Hash ("x", _Go.transform.Find ("1").position.x, "y", -4.88f + (j+0.5f) * tensList [j].transform.GetComponent<SpriteRenderer> ().bounds.size.y, "easeType", "Linear", "time", 0.5f));
					}
					yield return new WaitForSeconds (0.5f);
					p_beaconMiddle.transform.position = new Vector3 (tensList [0].transform.position.x, 0, 0);
				} else if (num_N < n_Num) {
					m_currentTestIsCorrect = false;
					p_beaconMiddle.transform.position = new Vector3 (_Go.transform.Find ("1").position.x-_Go.transform.Find("1").GetComponent<SpriteRenderer>().bounds.size.x/2+0.5f, 0, 0);
				}
			}
			// Stops at the first wrong place. m_currentTestIsCorrect then holds the last result
			// for Finish.
			if (!m_currentTestIsCorrect) {
				break;
			}
		}
		// On success, "+" signs are placed between the column values and hidden or moved next to
		// zero places. Then "=" and the target number are added.
		if (m_currentTestIsCorrect) {
			GameObject add1 = GameObject.Instantiate (Section1_Prefab.transform.Find ("Num/LeftNum").gameObject);
			add1.transform.GetComponent<TextMesh> ().anchor = TextAnchor.MiddleCenter;
			add1.transform.GetComponent<TextMesh> ().text = "+";
			add1.transform.position = new Vector3 (-1.8f, -4, 0);
			add1.transform.parent = parentGo.transform;
			GameObject add2 = GameObject.Instantiate (add1);
			add2.transform.position = new Vector3 (-0.1f, -4, 0);
			add2.transform.parent = parentGo.transform;
			GameObject add3 = GameObject.Instantiate (add1);
			add3.transform.position = new Vector3 (1.48f, -4, 0);
			add3.transform.parent = parentGo.transform;
			// With tens or ones at zero the first "+" is dropped. If only ones is zero, the second
			// "+" moves to the ones column's x, where the ones term would have been.
			if (num_T == 0 || num_O == 0) {
				add1.SetActive (false);
				if (num_T != 0 && num_O == 0) {
					add2.transform.position = new Vector3 (onesGo.transform.Find ("1").position.x, -4, 0);
				}
			}
			if (num_TD == 0) {
				add3.transform.position = new Vector3 (tens_decimalGo.transform.Find ("1").position.x, -4, 0);
				add2.SetActive (false);
			}
			if (num_HD == 0) {
				add3.SetActive (false);
			}
			GameObject equal1 = GameObject.Instantiate (add1);
			equal1.SetActive (true);
			equal1.transform.position = new Vector3 (3.7f, -4, 0);
			equal1.transform.GetComponent<TextMesh> ().text = "=";
			equal1.transform.parent = parentGo.transform;
			GameObject num1 = GameObject.Instantiate (equal1);
			num1.transform.position = new Vector3 (5.22f, -4, 0);
			num1.transform.GetComponent<TextMesh> ().text = numArr [m_currentTest].ToString ();
			num1.transform.parent = parentGo.transform;
			Finish ();
		} else {
			Finish ();
		}
	}

	/// <summary>
	/// Replaces the connector lines with num new ones. Each runs from the label (shifted by num1 in
	/// x) to the right edge of one item, and DestroyLines removes them after half a second.
	/// </summary>
	void drawBundleLines(List<GameObject> array,GameObject go,int num,float num1)
	{
		for(int i = 0;i<ListLines.Count;i++)
		{
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
		for(int i=0;i<num;i++)
		{
			linePoints[0] = new Vector2(go.transform.position.x+num1,go.transform.position.y);
			linePoints[1] = new Vector2(array[i].transform.position.x+array[i].transform.GetComponent<SpriteRenderer>().bounds.size.x/2,array[i].transform.position.y);
			line = new VectorLine("Line", linePoints, null,0.05f);
			line.SetColor(new Vector4(0.28235295f,0.48235294f,0.8352941f,1));
			line.Draw();
			ListLines.Add(line);
		}

		if(GameObject.Find("VectorCanvas")&&!draw)
		{
			draw = true;
			GameObject vectorCanvas = GameObject.Find("VectorCanvas");
			// VectorLine draws on its own canvas. Switching it to world space puts the lines in
			// the same coordinates as the sprites.
			vectorCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			vectorCanvas.GetComponent<Canvas>().sortingOrder = 2;
		}
		StartCoroutine(DestroyLines());
	}
	IEnumerator DestroyLines()
	{
		// Keeps input locked while the lines are visible.
		m_duringAnimation = true;
		yield return new WaitForSeconds(0.5f);
		draw = false;
		VectorLine.Destroy(ListLines);
	}

	/// <summary>
	/// A correct answer advances to the next target, and the score is the fraction done: after the
	/// third correct test, 3/7 ≈ 0.43. A wrong answer leaves m_currentTest as it is.
	/// </summary>
	void Finish()
	{
		if(m_currentTestIsCorrect)
		{
			m_currentTest ++;
			float _score = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(_score);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second before handing control to OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}

	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Destroying parentGo removes every object made for the test in one call, including bundles
	/// and labels from StartAnimation. BuildSectionUI then rebuilds for the current m_currentTest.
	/// </summary>
	protected override void NewTest()
	{
		Destroy (parentGo);
		tensList = new List<GameObject> ();
		BuildSectionUI();
	}

	/// <summary>
	/// Restarts the same target: m_currentTest is left alone, any tablet preview and its confirm
	/// button are cleared, and the scene is rebuilt.
	/// </summary>
	void RedoCurrentTest()
	{
		if(m_duringAnimation)
			return;
		
		if(m_confirmedResult)
		{
			MouseExit(m_confirmedResult);
		}

		ChangeiOSConfirmButton(false);

		m_currentTestIsCorrect = false;
		NewTest ();
	}

	void InitBarrier()
	{
	}
}
