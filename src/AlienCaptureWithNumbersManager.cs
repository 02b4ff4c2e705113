/*
 * Runs a counting exercise: a target number is shown, the player picks a height in one or two
 * ten-slot tubes, and the loose balls are then animated into the tubes to show whether the pick
 * matched. Start loads the prefab and draws one target per test into numArr, then BuildSectionUI
 * builds the scene for numArr[m_currentTest]. Pointer events go through MouseActions to
 * MouseEnter, MouseExit and MouseDown. These preview the picked count on numBorderGo and, for a
 * tube ball, launch StartAnimation. StartAnimation locks input with m_duringAnimation, judges the
 * pick and calls Finish, which reports the result to the base class; NewTest destroys parentGo and
 * rebuilds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;
using System.Linq;

public class AlienCaptureWithNumbersManager : SectionManager 
{
	private GameObject parentGo;//存四个部分（Num , Ball , Tube , NumBorder）
	private GameObject buttonGo;
	private GameObject allBallGo;
	private GameObject tubeGo;
	private GameObject numBorderGo;
	/// <summary>
	/// Set false when the pick exceeds the target and true when it falls short; Finish moves the
	/// player to the beacons only when it is false.
	/// </summary>
	private bool isMove;
	/// <summary>
	/// Target count per test, indexed by m_currentTest. It is filled once in InitGameVariables and
	/// not redrawn by NewTest, so a redo keeps the same number.
	/// </summary>
	private int[] numArr;
	private List<GameObject> ballList;
	
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	
	/// <summary>
	/// Set true when StartAnimation begins and cleared only by BuildSectionUI, so input and redo
	/// stay blocked until the scene is rebuilt.
	/// </summary>
	private bool m_duringAnimation;
	
	/// <summary>
	/// Number of tests and length of numArr; Finish divides the completed count by it to get
	/// progress.
	/// </summary>
	private int m_maxTest = 7;
	private int m_currentLevel;
	

	/// <summary>
	/// Lines currently drawn by drawBundleLines, kept so they can be destroyed before the next draw
	/// or by DestroyLines.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	private Vector2[] linePoints = new Vector2[]{Vector2.zero,Vector2.zero};
	
	// Use this for initialization
	void Start () 
	{
		// Order matters: Section_Prefab comes from LoadAssetBundle and numArr from
		// InitGameVariables. BuildSectionUI reads both, along with m_currentTest, so it must run
		// last.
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
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
	}
	
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		
		numArr = new int[m_maxTest];
		// Random.Range with ints excludes the upper bound, so level 0 draws 1 to 10, level 1 draws
		// 11 to 20, and any other level draws 1 to 20.
		for (int i = 0; i < m_maxTest; i ++) 
		{
			if(m_currentLevel == 0)
			{
				numArr[i] = Random.Range(1, 11);
			}
			else if(m_currentLevel == 1)
			{
				numArr[i] = Random.Range(11, 21);
			}
			else
			{
				numArr[i] = Random.Range(1, 21);
			}
		}
	}
	
	private void InitAllfont()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
	}
	
	private GameObject m_obj = null;//用于存储手机当前触碰的目标（泡泡）
	private GameObject Section_Prefab;
	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult = null;
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}

	protected override void BuildSectionUI()
	{
		// Puts the player back at its start spot on every rebuild, undoing the move made after a
		// too-small answer.
		p_player.transform.position = new Vector3(-9f, -3.04f, 0f);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section1_Bg");
		
		// Rebuilding clears the animation lock and hover target; this is what re-enables input
		// after StartAnimation.
		m_duringAnimation = false;
		m_obj = null;
		isMove = true;
		
		parentGo = new GameObject("Parent");


		GameObject barGo = Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
		barGo.transform.position = new Vector3 (0, 5.625f ,0);
		barGo.name = "BarBg";
		barGo.transform.parent = parentGo.transform;

		

		tubeGo = new GameObject("AllTube");
		tubeGo.transform.parent = parentGo.transform;
		float tubeWidth = 1.5f;
		int tubeSum = 2;

		// Level 0 targets never exceed 10, so a single tube holds them.
		if(m_currentLevel == 0)
			tubeSum = 1;
		
		// Spreads the tubes evenly across -1.5 to 1.5: two tubes give a spacing of 1.0 and sit at
		// x -0.5 and 0.5, while one tube gives 1.5 and sits at x 0.
		float tubeSpace = tubeWidth * 2 / (tubeSum + 1); 
		for(int i = 1; i <= tubeSum; i ++)
		{
			GameObject go = Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
			// Tube names 1..tubeSum are looked up with Find and parsed back as the tube index by
			// MouseEnter, MouseExit and StartAnimation.
			go.name = i.ToString();
			go.transform.position = new Vector3(-tubeWidth + tubeSpace * i, 2.2f, 0);
			go.transform.parent = tubeGo.transform;
		}
		
		// Shows the hovered count; it stays hidden until MouseEnter positions and fills it.
		numBorderGo = Instantiate(Section_Prefab.transform.Find("NumBorder").gameObject);
		numBorderGo.transform.parent = parentGo.transform;
		numBorderGo.SetActive(false);

		allBallGo = new GameObject("AllBall");
		allBallGo.transform.parent = parentGo.transform;
		ballList = new List<GameObject>();
		// One loose ball per unit of the target, named 1..n so StartAnimation can find ball i by
		// name. The balls are scattered, then hidden until the animation reveals them.
		for(int i = 0; i < numArr[m_currentTest]; i ++)
		{
			GameObject go = Instantiate(Section_Prefab.transform.Find("Ball").gameObject);
			go.transform.parent = allBallGo.transform;
			go.name = (i + 1).ToString();
			ballList.Add(go);
		}
		// The Vector2 arguments are (min, max) ranges: x from -5 to 7 and y from -5 to -1.5.
		RandomTarget(ballList, new Vector2(-5f , 7f), new Vector2(-5f, -1.5f));
		
		foreach(GameObject ball in ballList)
		{
			ball.SetActive(false);
		}
		
		GameObject numGo = Instantiate(Section_Prefab.transform.Find("NumButton/Num").gameObject);
		numGo.transform.parent = parentGo.transform;
		numGo.name = "Num";
		numGo.GetComponent<TextMesh>().characterSize = 0.15f;
		numGo.GetComponent<TextMesh>().text = numArr[m_currentTest].ToString();
		numGo.transform.position = new Vector3(0 , -3, 0);
	}
	
	/// <summary>
	/// Places each object by rejection sampling. A candidate for item i is redrawn while it lies
	/// within that item's renderer size plus 0.2 of any earlier point on both axes at once.
	/// Example: with a ball 1 unit square and an earlier point at (0, -3), a candidate at (0.8,
	/// -2.5) is rejected and (1.5, -2.5) is accepted. Positions are applied only after all are
	/// chosen.
	/// </summary>
	private void RandomTarget(List<GameObject> Ist, Vector2 Pos_x,Vector2 Pos_y)
	{
		float[] PosArr_x = new float[Ist.Count];
		float[] PosArr_y = new float[Ist.Count];
		bool isRepeat = false;
		for (int i = 0; i < Ist.Count; i++) 
		{
			isRepeat = true;
			while (isRepeat == true) 
			{
				bool result = true;
				bool CheckResult_x = true;
				bool CheckResult_y = true;
				
				float newRandomPos_x = Random.Range (Pos_x.x,Pos_x.y);
				float newRandomPos_y = Random.Range (Pos_y.x,Pos_y.y);
				
				// The first item has nothing to overlap, so its first draw is kept.
				if (i == 0)
				{
					PosArr_x [i] = newRandomPos_x;
					PosArr_y [i] = newRandomPos_y;
					isRepeat = false;
				} 
				else if (i > 0) 
				{
					
					for (int z=0; z < i; z++)
					{
						//绿李精灵气泡的长或宽+0.2f>新随机数x || - 绿李精灵气泡的长或宽-0.2f<新随机数x 则Results=false，这样重新生成随机数。若为true则X轴位置不重合
						if(!(PosArr_x[z] +Ist[i].GetComponent<Renderer>().bounds.size.x+0.2f < newRandomPos_x))	
						{
							if(!(PosArr_x[z] - Ist[i].GetComponent<Renderer>().bounds.size.x-0.2f > newRandomPos_x))
							{
								CheckResult_x =false;
							}
						}
						//绿李精灵气泡的长或宽+0.2f>新随机数y || - 绿李精灵气泡的长或宽-0.2f<新随机数y 则Results=false，这样重新生成随机数。若为true则Y轴位置不重合
						if(!(PosArr_y[z] + Ist[i].GetComponent<Renderer>().bounds.size.y+0.2f < newRandomPos_y))
						{
							if(!(PosArr_y[z] - Ist[i].GetComponent<Renderer>().bounds.size.y-0.2f > newRandomPos_y))
							{
								CheckResult_y = false;
							}
						}
						
						if(CheckResult_x == false && CheckResult_y == false)
						{
							result = false;
							
							break;
						}
						// Resetting the flags per earlier point means a candidate is rejected only
						// when a single earlier point overlaps it on both axes.
						CheckResult_x = true;
						CheckResult_y = true;
					}
				}
				if(result == true)
				{
					PosArr_x [i] = newRandomPos_x;
					PosArr_y [i] = newRandomPos_y;
					isRepeat = false;
				}
			}
		}
		for (int i = 0; i < Ist.Count; i++) 
		{
			Ist[i].transform.position = new Vector3(PosArr_x[i],PosArr_y[i],0);
		}
	}
	

	protected override void MouseActions(GameObject sender, string eventString)
	{
		// While the answer animation runs, every event is dropped before the base class sees it.
		if(m_duringAnimation)
			return;
		
		base.MouseActions(sender, eventString);
		if (p_blocked)
			return;
		
		if (sender == p_redo && eventString == "down") 
		{
			RedoCurrentTest();			
		}
		
		// Status bar children get only the base handling above.
		if (sender.transform.parent == p_statusBar.transform)
			return;
		
		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			// Desktop mapping: any event other than enter, down or up counts as leaving the
			// object.
			if(eventString == "enter")
			{
				MouseEnter(sender);
			}
			else if(eventString == "down")
			{
				MouseDown(sender);
			}
			else if(eventString != "up")
			{
				MouseExit(sender);
			}
		}
	}
	
	void iOSMouseActions(GameObject sender, string eventString)
	{
		// Loose balls: a touch down previews and records m_obj, and release or exit acts only if
		// it happens on that same ball.
		if(sender.transform.parent == allBallGo.transform)
		{
			if(eventString == "down")
			{
				MouseEnter(sender);
			}
			if(eventString == "up" && sender == m_obj )
			{
				MouseDown(sender);
			}
			if(eventString == "exit" && sender == m_obj)
			{
				MouseExit(sender);
			}
		}
		else
		{
			// Other targets are a two-step choice. Entering one unhighlights the previous choice,
			// previews the new one and shows the confirm button; only a press on the confirm
			// button commits m_confirmedResult through MouseDown.
			if(sender != p_iOSConfirmButton)
			{
				if(eventString == "enter")
				{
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
					m_confirmedResult = sender;
				}
			}
			
			if(sender == p_iOSConfirmButton && eventString == "down")
			{
				MouseDown(m_confirmedResult);
				ChangeiOSConfirmButton(false);
			}
		}
	}

	private void MouseDown(GameObject sender)
	{
		// A tube ball sits at AllTube/<tube>/Ball/<slot>, so its great-grandparent is tubeGo;
		// clicking it commits the answer.
		if(sender.transform.parent.parent.parent == tubeGo.transform)
		{
			StartCoroutine(StartAnimation(sender));
		}
		else if(sender.transform.parent == allBallGo.transform)
		{
			// Clicking a loose ball marks it as counted and disables its collider so it cannot be
			// clicked again.
			sender.transform.Find("Enter").gameObject.SetActive(true);
			sender.transform.GetComponent<BoxCollider2D>().enabled = false;
		}
	}
	
	private void MouseExit(GameObject sender)
	{
		m_obj = null;
		if(sender.transform.parent.parent.parent == tubeGo.transform)
		{
			// Clears the same range MouseEnter lit: all ten slots of earlier tubes and the slots
			// up to the sender in its own tube.
			int BallNum = int.Parse(sender.transform.parent.parent.name);
			for(int i = 1; i <= BallNum; i ++ )
			{
				if(i != BallNum)
				{
					for (int j = 1; j <= 10; j ++ )
					{
						tubeGo.transform.Find(i.ToString() + "/Ball/" + j.ToString() + "/Enter").gameObject.SetActive(false);
					}
				}
				else
				{
					for (int j = 1; j <= int.Parse(sender.name) ; j ++ )
					{
						tubeGo.transform.Find(i.ToString() + "/Ball/" + j.ToString() + "/Enter").gameObject.SetActive(false);
					}
				}
			}
			numBorderGo.SetActive(false);
		}
		else if(sender.transform.parent== allBallGo.transform)
		{
			
		}
	}

	private void MouseEnter(GameObject sender)
	{
		m_obj = sender;
		// Every tube is cleared first, so moving from one ball to another never leaves stale
		// highlights.
		if(sender.transform.parent.parent.parent == tubeGo.transform)
		{
			int AllOfTubeNum = 2;
			if(m_currentLevel == 0)
				AllOfTubeNum = 1;
			for(int i = 1 ; i <= AllOfTubeNum; i ++)
			{
				for (int j = 1; j <= 10; j ++ )
				{
					tubeGo.transform.Find(i.ToString() + "/Ball/" + j.ToString() + "/Enter").gameObject.SetActive(false);
				}
			}
			int BallNum = int.Parse(sender.transform.parent.parent.name);
			for(int i = 1; i <= BallNum; i ++ )
			{
				if(i != BallNum)
				{
					for (int j = 1; j <= 10; j ++ )
					{
						tubeGo.transform.Find(i.ToString() + "/Ball/" + j.ToString() + "/Enter").gameObject.SetActive(true);
					}
				}
				else
				{
					for (int j = 1; j <= int.Parse(sender.name) ; j ++ )
					{
						tubeGo.transform.Find(i.ToString() + "/Ball/" + j.ToString() + "/Enter").gameObject.SetActive(true);
					}
				}
			}
			numBorderGo.transform.position = new Vector3(sender.transform.parent.parent.position.x - 0.55f, sender.transform.position.y, 0f);
			// The count is the full earlier tubes plus the slot: tube 2, ball 3 gives (2-1)*10+3 =
			// 13. StartAnimation reads this text back as the answer.
			numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = ((BallNum - 1) * 10 + int.Parse(sender.name)).ToString();
			numBorderGo.SetActive(true);
		}	
		else if(sender.transform.parent== allBallGo.transform)
		{
			
		}
	}
	
	/// <summary>
	/// Replaces any previous lines with one line from go to each of the first length items. With
	/// isBig false a line runs from 0.5 below go to the top edge of the item's sprite; with isBig
	/// true it runs from 0.3 above go to 2.3 below the item.
	/// </summary>
	private void drawBundleLines(List<GameObject> array, GameObject go, int length, bool isBig)
	{
		for(int num = 0; num < ListLines.Count; num ++)
		{
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
		
		for(int i =0; i < length ;i ++ )
		{				
			if(isBig)
			{
				linePoints[0] = new Vector2(go.transform.position.x , go.transform.position.y + 0.3f);
				linePoints[1] = new Vector2(array[i].transform.position.x , array[i].transform.position.y - 2.3f);
			}
			else
			{
				linePoints[0] = new Vector2(go.transform.position.x , go.transform.position.y - 0.5f);
				linePoints[1] = new Vector2(array[i].transform.position.x , array[i].transform.position.y + array[i].GetComponent<SpriteRenderer>().bounds.size.y / 2);
			}
			line = new VectorLine("Line", linePoints, null, 0.05f);
			line.SetColor (new Color(1, 0.77254903f, 0.1764706f, 1f	));
			line.Draw();
			
			ListLines.Add(line);	
		}
		
		// VectorCanvas is switched to world space once per draw cycle; DestroyLines resets draw so
		// the next call configures it again.
		if( GameObject.Find("VectorCanvas") != null && draw == false )
		{
			draw = true;
			GameObject canvas = GameObject.Find("VectorCanvas");
			canvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			canvas.GetComponent<Canvas>().sortingOrder = 2;
		}
	}
	
	/// <summary>
	/// Removes the drawn lines and resets draw so the canvas is set up again on the next draw.
	/// </summary>
	void DestroyLines()
	{
		draw = false;
		VectorLine.Destroy(ListLines);
	}
	
	private VectorLine line;
	private bool draw = false;
	private IEnumerator StartAnimation(GameObject sender)
	{
		m_duringAnimation = true;
		
		// The answer is taken from the hover label, so MouseEnter must have run for this sender
		// before the click.
		int s_num = int.Parse(numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text);
		int right_num = numArr[m_currentTest];
		int AllOfTubeNum = 2;
		if(m_currentLevel == 0)
			AllOfTubeNum = 1;
		// Loose balls are unmarked and made unclickable for the rest of the animation.
		for(int i = 1; i <= right_num; i ++)
		{
			allBallGo.transform.Find(i.ToString() + "/Enter").gameObject.SetActive(false);
			allBallGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
		}
		numBorderGo.SetActive(false);
		Transform pp_tf = sender.transform.parent.parent;
		// Tubes after the chosen one are hidden, so only the picked capacity stays visible.
		for(int i = int.Parse(pp_tf.name) + 1; i<= AllOfTubeNum; i ++)
		{
			tubeGo.transform.Find(i.ToString()).gameObject.SetActive(false);
		}
		
		// For a partial tube, the unused slots are hidden and the body is scaled to the chosen
		// fraction (slot 7 gives 0.7). The Up cap is then moved to the body's new top edge. A
		// multiple of ten keeps the tube full.
		if(s_num % 10 != 0)
		{
			for(int i = int.Parse(sender.name) + 1; i <= 10; i ++)
			{
				sender.transform.parent.Find(i.ToString()).gameObject.SetActive(false);
			}
			pp_tf.Find("Body").localScale = new Vector3(1, int.Parse(sender.name) / 10f, 0);		
			pp_tf.Find("Up").position = new Vector3(pp_tf.Find("Up").position.x, pp_tf.Find("Body/Left").position.y + pp_tf.Find("Body/Left").GetComponent<SpriteRenderer>().bounds.size.y / 2f, 0);
		}
		
		iTween.MoveTo(parentGo.transform.Find("Num").gameObject, iTween.Hash("x", -2.5f, "y", 0.6f, "easeType", "Linear", "time", 0.5f));
		
		yield return new WaitForSeconds(0.5f);
		
		// Reveals the loose balls and briefly links the number to each of them before hiding the
		// number.
		for(int i = 1; i <= numArr[m_currentTest]; i ++)
		{
			allBallGo.transform.Find(i.ToString()).gameObject.SetActive(true);
		}
		
		drawBundleLines(ballList, parentGo.transform.Find("Num").gameObject, ballList.Count, false);
		
		yield return new WaitForSeconds(0.5f);
		
		DestroyLines();
		parentGo.transform.Find("Num").gameObject.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		
		
		
		// When the pick is too small, one ball more than the capacity is moved to show the
		// overflow: pick 7 of target 9 moves 8 balls. Otherwise all target balls are moved.
		int move_num;
		if(s_num >= right_num)
		{
			move_num = right_num;
		}
		else
		{
			move_num = s_num + 1;
		}
		for(int i = 1; i <= move_num; i ++)
		{
			GameObject gg = allBallGo.transform.Find(i.ToString()).gameObject;
			gg.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
			SpriteRenderer js = gg.GetComponent<SpriteRenderer>();
			// Raised sorting while flying draws the ball over the tube; it is lowered again at the
			// tube mouth so the ball appears inside.
			js.sortingOrder = js.sortingOrder + 5;
			// Ball i goes to tube (i-1)/10+1, slot i%10, with 0 meaning 10: ball 13 lands in tube
			// 2, slot 3.
			int g = (i - 1) / 10 + 1;
			int m = i % 10;
			if(m == 0) m = 10;
			
			// When the pick fills whole tubes but is too small, the next tube was hidden. The
			// overflow ball therefore lands on top of the last visible tube (g-1), above its slot
			// 10: pick 10 of target 15 sends ball 11 onto tube 1.
			if(s_num % 10 == 0 && s_num < right_num && i == move_num)
			{
				iTween.MoveTo(gg, iTween.Hash("x",tubeGo.transform.Find((g - 1).ToString() + "/Up").position.x ,"y",tubeGo.transform.Find((g - 1).ToString() + "/Up").position.y +0.3f,"easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				gg.transform.position = new Vector3(tubeGo.transform.Find((g - 1).ToString() + "/Up").position.x, tubeGo.transform.Find((g - 1).ToString() + "/Up").position.y + 0.455f, 0f);
				SpriteRenderer ballRenderer = gg.GetComponent<SpriteRenderer>();
				ballRenderer.sortingOrder = ballRenderer.sortingOrder - 5;
				iTween.MoveTo(gg , iTween.Hash("x", tubeGo.transform.Find((g - 1).ToString() + "/Ball/10").position.x, "y", tubeGo.transform.Find((g - 1).ToString() + "/Ball/10").position.y + 0.455f, "easeType", "Linear", "speed", 5f));
			}
			else
			{
				iTween.MoveTo(gg, iTween.Hash("x",tubeGo.transform.Find(g.ToString() + "/Up").position.x ,"y",tubeGo.transform.Find(g.ToString() + "/Up").position.y +0.3f, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				gg.transform.position = new Vector3(tubeGo.transform.Find(g.ToString() + "/Up").position.x, tubeGo.transform.Find(g.ToString() + "/Up").position.y + 0.3f, 0f);
				SpriteRenderer ballRenderer = gg.GetComponent<SpriteRenderer>();
				ballRenderer.sortingOrder = ballRenderer.sortingOrder - 5;
				iTween.MoveTo(gg , iTween.Hash("position", tubeGo.transform.Find(g.ToString() + "/Ball/" + m.ToString()).position, "easeType", "Linear", "speed", 5f));
			}
		}
		
		yield return new WaitForSeconds(1f);
		
		// Too many: the False markers on the empty picked slots move_num+1..s_num blink over four
		// 0.2 s steps and end hidden.
		if(s_num > right_num)
		{
			isMove = false;
			m_currentTestIsCorrect = false;
			for(int j = 0; j < 4; j ++)
			{
				bool appearFalse;
				if(j%2 == 0)
				{
					appearFalse = true;
				}
				else
				{
					appearFalse = false;
				}
				for(int i = move_num + 1; i <= s_num; i ++)
				{
					int g = (i - 1) / 10 + 1;
					int m = i % 10;
					if(m == 0) m = 10;
					tubeGo.transform.Find(g.ToString() + "/Ball/" + m.ToString() + "/False").gameObject.SetActive(appearFalse);		
				}
				yield return new WaitForSeconds(0.2f);
			}
		}
		else if(s_num < right_num)
		{
			isMove = true;
			m_currentTestIsCorrect = false;
			
			GameObject change_ball = allBallGo.transform.Find(move_num.ToString()).gameObject;
			for(int i = 0; i < 4; i ++)
			{
				if(i%2 == 0)
				{
					change_ball.GetComponent<SpriteRenderer>().color = Color.red;
				}
				else
				{
					change_ball.GetComponent<SpriteRenderer>().color = Color.white;
				}
				yield return new WaitForSeconds(0.2f);
			}
			iTween.RotateTo(change_ball, iTween.Hash("z", 90, "easeType", "Linear", "time", 0.5f));
			iTween.MoveTo(change_ball, iTween.Hash("x", change_ball.transform.position.x - 0.37f, "y", change_ball.transform.position.y - 0.1f, "easeType", "Linear", "time", 0.5f));
			
			yield return new WaitForSeconds(0.5f);
			
			iTween.MoveTo(change_ball, iTween.Hash("x", change_ball.transform.position.x - 0.5f, "y", -3f, "easeType", "Linear", "time", 0.5f));
			
			yield return new WaitForSeconds(0.5f);
			
			change_ball.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Ball").GetComponent<SpriteRenderer>().sprite;
			change_ball.transform.eulerAngles = Vector3.zero;
			
			// Scans the balls left outside the tubes (s_num+1..right_num, the fallen one included)
			// for the leftmost. The player is placed at x -9 with its bottom level with that
			// ball's bottom, and beaconMiddle moves to that ball's x.
			Vector3 mostLeft_p = change_ball.transform.position;
			for(int i = s_num +1; i <= right_num; i ++)
			{
				if(mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x)
				{
					mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
				}
			}
			
			p_player.transform.position = new Vector3(-9f, mostLeft_p.y- Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y / 2 + p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0f);
			p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x, 0f, 0f);
			
		}
		else
		{
			// Only an exact match counts as correct.
			m_currentTestIsCorrect = true;
		}
		
		yield return new WaitForSeconds(0.5f);
		Finish();
	}

	private void Finish()
	{
		// Success advances m_currentTest and reports progress as a fraction of m_maxTest; 3 of 7
		// gives about 0.43. Failure leaves the test index unchanged.
		if (m_currentTestIsCorrect == true)
		{
			m_currentTest ++;
			
			float percent =(float) m_currentTest / (float) m_maxTest;
			
			UpdatePlayerOnSuccess();
			
			UpdateStatusBarOnSuccess(percent);

		}
		else
		{
			UpdatePlayerOnFailure();
			
			UpdateStatusBarOnFailure();
			
			// After an over-count, the player is moved to the beacon positions.
			if(!isMove)
			{
				p_player.transform.position = p_beaconMiddle.transform.position;
				p_player.transform.position = p_beaconLeft.transform.position;
			}
		}

	}
	
	/// <summary>
	/// Waits one second, then hands control to OnTestFinished.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		
		OnTestFinished();
	}
	
	/// <summary>
	/// Forwards to the base class implementation.
	/// </summary>
	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Rebuilds the scene for the current m_currentTest. numArr is kept, so the target comes from
	/// the same array.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(parentGo);
		
		BuildSectionUI();
	}
	
	/// <summary>
	/// Ignored while the animation runs. Otherwise it clears any pending tablet choice and hides
	/// the confirm button, then rebuilds the same test.
	/// </summary>
	private void RedoCurrentTest()
	{
		if(m_duringAnimation)
			return;
		
		if(m_confirmedResult)
		{
			MouseExit(m_confirmedResult);
		}

		ChangeiOSConfirmButton(false);
		
		m_currentTestIsCorrect = false;

		NewTest();
	}

	private void InitBarrier()
	{
		
	}
	

}
