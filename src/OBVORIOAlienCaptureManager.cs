/*
 * Runs a counting round in which the player fills tubes to hold a randomly drawn number of balls.
 * Each of seven tests draws a target from the level, and BuildSectionUI lays out a row of ten-slot
 * tubes and scatters the balls, or pre-filled ten-tubes plus loose balls, at non-overlapping
 * random spots. Hovering a tube slot previews the running count, and picking one starts
 * StartAnimation, which trims the chosen tube, flies objects in and flags overflow or the first
 * ball that did not fit. Finish then advances or records a failure, and NewTest destroys the whole
 * Parent root and rebuilds it. m_duringAnimation blocks input from the pick onward, and only
 * BuildSectionUI clears it.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class OBVORIOAlienCaptureManager : SectionManager 
{
	/// <summary>
	/// Root of every object a test creates; NewTest destroys it to clear the whole layout in one
	/// call.
	/// </summary>
	GameObject parentGo;
	GameObject buttonGo;

	/// <summary>
	/// Holds the objects to be counted; each direct child is named by the count it stands for (1,
	/// 2, … for loose balls, 10, 20, … for ten-tubes), and later code finds them by these names.
	/// </summary>
	GameObject allBallGo;
	/// <summary>
	/// Container of the target tubes named 1..n; slot lookups use paths like "3/Ball/7/Enter", so
	/// these names must stay numeric.
	/// </summary>
	GameObject tubeGo;
	/// <summary>
	/// Label showing the count for the hovered slot; StartAnimation reads the player's answer back
	/// from its text.
	/// </summary>
	GameObject numBorderGo;
	/// <summary>
	/// Set by StartAnimation: true when objects remain outside and the player has already been
	/// placed beside them, false when Finish should move the player to the left beacon instead.
	/// </summary>
	bool isMove;
	/// <summary>
	/// Target count per test, indexed by m_currentTest.
	/// </summary>
	int[] numArr;
	/// <summary>
	/// Per-test mode: "One" scatters single balls, "Ten" scatters full ten-tubes plus any remainder
	/// balls.
	/// </summary>
	string[] typeArr;

	int m_currentTest;
	int m_maxTest = 7;
	bool m_currentTestIsCorrect;
	/// <summary>
	/// Blocks MouseActions and RedoCurrentTest while the pick animation runs.
	/// </summary>
	bool m_duringAnimation;
	int m_currentLevel;
	/// <summary>
	/// Object pressed on a tablet; a release or exit only counts when it comes from this same
	/// object.
	/// </summary>
	GameObject m_obj;


	GameObject Section_Prefab;
	GameObject m_iOSConfirmButton;
	/// <summary>
	/// Tablet choice waiting for the confirm button; the previous one is un-highlighted when a new
	/// one is entered.
	/// </summary>
	GameObject m_confirmedResult;


	/// <summary>
	/// Order matters: the prefab and targets must be loaded and m_currentTest set before
	/// BuildSectionUI, which reads Section_Prefab, numArr and typeArr.
	/// </summary>
	void Start()
	{
		BuildCommonUI ();
		LoadAssetBundle ();
		InitAllfont ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}
	void Update()
	{

	}



	override protected void LoadAssetBundle()
	{
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");

	}

	/// <summary>
	/// Draws all seven targets up front. Integer Random.Range excludes its upper bound, so level 0
	/// gives 1..20, level 1 gives 10..50 and higher levels 10..90, the latter two always whole
	/// tens.
	/// </summary>
	override protected void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;

		numArr = new int[m_maxTest];
		typeArr = new string[m_maxTest];
		for (int i=0;i<m_maxTest;i++) 
		{
			if(m_currentLevel == 0)
			{
				numArr[i] = UnityEngine.Random.Range(1, 21);
				typeArr[i] = "One";
			}
			else if(m_currentLevel == 1)
			{
				numArr[i] = UnityEngine.Random.Range(1, 6)*10;
				typeArr[i] = "Ten";
			}
			else
			{
				numArr[i] = UnityEngine.Random.Range(1, 10)*10;
				typeArr[i] = "Ten";
			}
		}
	}
	void InitAllfont()
	{     
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;
		
	}
	void InitiOSConfirmButton(Vector3 pos,Vector3 scale)
	{
	}

	/// <summary>
	/// Builds one test's layout under a new Parent root and resets the per-test flags, using numArr
	/// and typeArr at m_currentTest.
	/// </summary>
	override protected void BuildSectionUI()
	{
		p_player.transform.position = new Vector3 (-9, -3.04f, 0);
		p_player.transform.GetComponent<SpriteRenderer> ().sortingOrder = 99;

		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = p_assetBundle. LoadAsset <Sprite> ("Section2_Bg");

		m_duringAnimation = false;
		m_obj = null;
		isMove = true;
		// A fresh root for each build, so NewTest can remove everything below it at once.
		parentGo = new GameObject ("Parent");
		//bar
		GameObject _barBgGo = GameObject.Instantiate (Section_Prefab.transform.Find ("BarBg").gameObject);
		_barBgGo.transform.position = new Vector3 (0, 5.625f, 0);
		_barBgGo.name = "BarBg";
		_barBgGo.transform.parent = parentGo.transform;

		//tube
		tubeGo = new GameObject("AllTube");
		tubeGo.transform.parent = parentGo.transform;

		// Tube count follows the level: 2, 5 or 9 tubes of ten slots, matching the largest target
		// each level can draw (20, 50, 90).
		int _numOfTube = 2;
		if (m_currentLevel == 1) {
			_numOfTube = 5;
		}
		else if(m_currentLevel > 1)
		{
			_numOfTube = 9;
		}
		// Centres the row: it spans 1.5 units per tube and tube i sits at -W + i*deltaW. For 5
		// tubes W is 3.75 and deltaW 1.25, giving x = -2.5, -1.25, 0, 1.25, 2.5.
		float _W = 1.5f * _numOfTube / 2;
		float _deltaW = _W *2 / (_numOfTube + 1);
		for (int i=1;i<=_numOfTube;i++)
		{
			GameObject _tubeGo = GameObject.Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
			// The numeric name is the tube index that MouseEnter, MouseExit and StartAnimation
			// parse and look up.
			_tubeGo.name = i.ToString();
			_tubeGo.transform.position = new Vector3(-_W + _deltaW * i, 2.2f, 0);
			_tubeGo.transform.parent = tubeGo.transform;
		}
		
		//numborder
		numBorderGo = GameObject.Instantiate(Section_Prefab.transform.Find("NumBorder").gameObject);
		numBorderGo.transform.parent = parentGo.transform;
		// Hidden until a tube slot is hovered.
		numBorderGo.SetActive (false);

		//生成球,并装到allBall里
		allBallGo = new GameObject ("AllBall");
		allBallGo.transform.parent = parentGo.transform;
		List<GameObject> ball_list = new List<GameObject>();
		// In One mode the balls are named 1..N so StartAnimation can fetch ball i by name.
		if(typeArr[m_currentTest] == "One")
		{
			for (int i=0;i<numArr[m_currentTest];i++)
			{
				GameObject _ballGo =  GameObject.Instantiate(Section_Prefab.transform.Find("Ball").gameObject);
				_ballGo.transform.parent = allBallGo.transform;
				_ballGo.name = (i+1).ToString();
				ball_list.Add(_ballGo);
			}
		}
		else
		{
			// Ten mode builds one pre-filled tube per whole ten, named 10, 20, …, with its slot
			// colliders off so slots inside the objects to count cannot be picked.
			for (int i=0;i<numArr[m_currentTest]/10;i++)
			{
				GameObject _tubeGo = GameObject.Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
				_tubeGo.transform.Find("TextPic").gameObject.SetActive(true);
				for(int j=1;j<=10;j++)
				{
					GameObject gg = _tubeGo.transform.Find("Ball/"+(j).ToString()).gameObject;
					gg.transform.GetComponent<BoxCollider2D>().enabled = false;
					gg.transform.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
					gg.transform.GetComponent<SpriteRenderer>().sortingOrder = 8;
				}
				_tubeGo.transform.parent = allBallGo.transform;
				_tubeGo.name = ((i+1)*10).ToString();
				ball_list.Add(_tubeGo);
			}
			// Remainder balls are named 1..r; for the whole-ten targets InitGameVariables draws, r
			// is zero.
			for(int i=0;i<numArr[m_currentTest]%10;i++)
			{
				GameObject _ballGo =  GameObject.Instantiate(Section_Prefab.transform.Find("Ball").gameObject);
				_ballGo.transform.parent = allBallGo.transform;
				_ballGo.name = (i+1).ToString();
				ball_list.Add(_ballGo);
			}
		}
		// Scatter area is x in -7..7 and y in -6..-0.6, below the tube row at y 2.2.
		RandomTarget (ball_list,new Vector2(-7,7),new Vector2(-6,-0.6f));
	}
	/// <summary>
	/// Places each object by rejection sampling: it draws random spots in the range shrunk by the
	/// object's half size until one clears every already placed object, then applies all positions
	/// after the last one is chosen.
	/// </summary>
	void RandomTarget(List<GameObject> Ist, Vector2 Pos_x, Vector2 Pos_y)
	{
		float[] Arr_x = new float[Ist.Count];
		float[] Arr_y = new float[Ist.Count];
		bool flag = false;
		
		for (int i = 0; i < Ist.Count; i++)
		{
			// The x range loses half the object's width on both sides so it stays inside; y only
			// raises the bottom edge.
			Vector2 rPos_x = new Vector2(Pos_x.x + Ist[i].GetComponent<Renderer>().bounds.size.x / 2, Pos_x.y - Ist[i].GetComponent<Renderer>().bounds.size.x/ 2);
			Vector2 rPos_y = new Vector2(Pos_y.x + Ist[i].GetComponent<Renderer>().bounds.size.y / 2, Pos_y.y);
			// In Ten mode names of 10 and up belong to ten-tubes, since remainder balls stop at 9;
			// these are kept in a fixed band between y -3.6 and -2.6.
			if(int.Parse(Ist[i].name) >= 10 && typeArr[m_currentTest] == "Ten")
			{
				rPos_y = new Vector2(-2.6f, -3.6f);
			}
			flag = true;
			while (flag == true)
			{
				bool isFree = true;
				bool Value_x = true;
				bool Value_y = true;
				float C1 = UnityEngine.Random.Range(rPos_x.x, rPos_x.y);
				float C2 = UnityEngine.Random.Range(rPos_y.x, rPos_y.y);
				if (i == 0)
				{
					Arr_x[i] = C1;
					Arr_y[i] = C2;
					flag = false;
				}
				else if (i > 0)
				{
					// Two spots clash only when they are too close on both axes; each axis margin
					// is the larger of the two sizes plus 0.2. For two 0.5-wide balls, x centres
					// 0.7 apart or less fail on x, and the spot is rejected only if y fails as
					// well.
					for (int j = 0; j < i; j++)
					{
						float m;
						float n;
						if (Ist[i].GetComponent<Renderer>().bounds.size.x >= Ist[j].GetComponent<Renderer>().bounds.size.x)
						{
							m = Ist[i].GetComponent<Renderer>().bounds.size.x;
						}
						else
						{
							m = Ist[j].GetComponent<Renderer>().bounds.size.x;
						}
						
						if (Ist[i].GetComponent<Renderer>().bounds.size.y >= Ist[j].GetComponent<Renderer>().bounds.size.y)
						{
							n = Ist[i].GetComponent<Renderer>().bounds.size.y;
						}
						else
						{
							n = Ist[j].GetComponent<Renderer>().bounds.size.y;
						}
						
						if(!(Arr_x[j] + m + 0.2f < C1) && !(Arr_x[j] - m - 0.2f > C1))
						{
							Value_x = false;
						}
						if(!(Arr_y[j] + n + 0.2f < C2) && !(Arr_y[j] - n - 0.2f > C2))
						{
							Value_y = false;
						}
						if(Value_x == false && Value_y == false)
						{
							isFree = false;
							break;
						}
						// Reset for each earlier object so one neighbour's axis result does not
						// carry over to the next.
						Value_x = true;
						Value_y = true;
					}
				}
				if (isFree == true)
				{
					Arr_x[i] = C1;
					Arr_y[i] = C2;
					flag = false;
				}
			}
		}
		
		for (int i = 0; i < Ist.Count; i++)
		{
			Ist[i].transform.position = new Vector3(Arr_x[i], Arr_y[i], 0);
		}
	}
	/// <summary>
	/// Tablet input: direct children of allBallGo react to press, release and exit of the same
	/// object. Everything else, such as tube slots, is highlighted on enter and only acted on when
	/// the confirm button is pressed.
	/// </summary>
	void iOSMouseActions(GameObject sender , string eventString)
	{
		if (sender.transform.parent == allBallGo.transform)
		{
			if(eventString == "down")
			{
				MouseEnter(sender);
			}
			// A release marks the object only if the press began on it, as recorded in m_obj by
			// MouseEnter.
			if(eventString == "up" && sender == m_obj)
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
			if (sender != p_iOSConfirmButton)
			{
				if (eventString == "enter")
				{
					// Un-highlights the previous choice so only one preview shows.
					if(m_confirmedResult)
					{
						MouseExit(m_confirmedResult);
					}
					MouseEnter(sender);
					m_confirmedResult = sender;
					ChangeiOSConfirmButton(true);
				}
				
				if (eventString == "down")
				{
					m_confirmedResult = sender;
				}
			}
			
			if (sender == p_iOSConfirmButton && eventString == "down")
			{
				// Confirm applies the remembered choice; for a tube slot this starts
				// StartAnimation.
				MouseDown(m_confirmedResult);
				ChangeiOSConfirmButton(false);
			}
		}
	}
	/// <summary>
	/// Routes each pointer event: base handling first, then redo, then the tablet or desktop path.
	/// </summary>
	override protected void MouseActions(GameObject sender , string eventString)
	{
		// Ignored entirely while the animation runs, before the base class sees the event.
		if (m_duringAnimation == true) 
		{
			return;
		}
		base.MouseActions (sender, eventString);
		if(p_blocked == true)
		{
			return;
		}
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		// Status bar objects stop here after redo handling, so they never reach the hover logic.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;//避免持续enter
		}

		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender,eventString);
		}
		else
		{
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
				// Any other event except up, such as exit, clears the hover.
				MouseExit(sender);
			}
		}
	}
	/// <summary>
	/// A slot in a target tube sits at tubeGo/&lt;tube&gt;/Ball/&lt;slot&gt;, three levels under
	/// tubeGo, and picking one starts the animation. A direct child of allBallGo instead shows its
	/// Enter mark and loses its collider, so it can be marked once.
	/// </summary>
	void MouseDown(GameObject sender)
	{
		if (sender.transform.parent.parent.parent == tubeGo.transform) 
		{
			StartCoroutine (StartAnimation (sender));
		}
		else if (sender.transform.parent == allBallGo.transform) 
		{
			sender.transform.Find("Enter").gameObject.SetActive (true);
			sender.transform.GetComponent<BoxCollider2D>().enabled = false;
		}
	}

	/// <summary>
	/// Clears the preview lit by MouseEnter: every slot of the earlier tubes and slots 1..k of the
	/// hovered tube, then hides the label.
	/// </summary>
	void MouseExit(GameObject sender)
	{
		m_obj = null;
		if (sender.transform.parent.parent.parent == tubeGo.transform) 
		{
			int _num = int.Parse(sender.transform.parent.parent.name);
			for (int i=1;i<=_num;i++)
			{
				if(i != _num)
				{
					for(int j=1;j<=10;j++)
					{
						tubeGo.transform.Find(i.ToString() + "/Ball/"+j.ToString()+"/Enter").gameObject.SetActive (false);
					}
				}
				else
				{
					for(int j=1;j<=int.Parse(sender.name);j++)
					{
						tubeGo.transform.Find(i.ToString() + "/Ball/"+j.ToString()+"/Enter").gameObject.SetActive (false);
					}
				}
			}
			numBorderGo.SetActive(false);
		}
	}
	/// <summary>
	/// Previews filling up to the hovered slot: clears Enter marks on every tube, lights all slots
	/// of earlier tubes and slots 1..k of this one, then shows the running count beside the tube.
	/// </summary>
	void MouseEnter(GameObject sender)
	{
		m_obj = sender;
		if (sender.transform.parent.parent.parent == tubeGo.transform) 
		{
			// Must match the tube count BuildSectionUI creates for the level, since each tube is
			// looked up by name.
			int mm = 2;
			if(m_currentLevel == 1)
			{
				mm = 5;
			}
			else if(m_currentLevel > 1)
			{
				mm = 9;
			}
			for (int i=1;i<=mm;i++)
			{
				for(int j=1;j<=10;j++)
				{
					tubeGo.transform.Find(i.ToString() + "/Ball/"+j.ToString()+"/Enter").gameObject.SetActive (false);
				}
			}
			int _num = int.Parse(sender.transform.parent.parent.name);
			for (int i=1;i<=_num;i++)
			{
				if(i != _num)
				{
					for(int j=1;j<=10;j++)
					{
						tubeGo.transform.Find(i.ToString() + "/Ball/"+j.ToString()+"/Enter").gameObject.SetActive (true);
					}
				}
				else
				{
					for(int j=1;j<=int.Parse(sender.name);j++)
					{
						tubeGo.transform.Find(i.ToString() + "/Ball/"+j.ToString()+"/Enter").gameObject.SetActive (true);
					}
				}
			}

			numBorderGo.transform.position = new Vector3 (sender.transform.parent.parent.position.x - 0.55f, sender.transform.position.y, 0);
			// Ten per earlier tube plus the slot index: tube 3, slot 4 gives 24.
			int temp_n = (_num-1)*10 + int.Parse(sender.name);
			numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = temp_n.ToString();
			// The three-digit 100 is drawn at 0.7 scale; every other count at full scale.
			if(temp_n == 100)
			{
				numBorderGo.transform.Find("Num").localScale = new Vector3(0.7f,0.7f,0);
			}
			else
			{
				numBorderGo.transform.Find("Num").localScale = Vector3.one;
			}
			numBorderGo.SetActive(true);
		}
	}

	/// <summary>
	/// Plays out the pick and judges it. s_num is read back from the label text, so MouseEnter must
	/// have run for the same slot first; right_num is the target. From here on the loose balls and
	/// all tube slots lose their colliders, so no other pick can start before a rebuild.
	/// </summary>
	IEnumerator StartAnimation(GameObject sender)
	{
		m_duringAnimation = true;
		int s_num = int.Parse(numBorderGo.transform.Find ("Num").GetComponent<TextMesh> ().text);
		int right_num = numArr [m_currentTest];
		int allOfTubeNum = 2;
		if(m_currentLevel == 1)
		{
			allOfTubeNum = 5;
		}
		else if(m_currentLevel > 1)
		{
			allOfTubeNum = 9;
		}
		int oneBallNum;
		// Loose balls: all of them in One mode, only the remainder in Ten mode.
		if(typeArr[m_currentTest] == "One")
		{
			oneBallNum = right_num;
		}
		else
		{
			oneBallNum = right_num%10;
		}
		for (int i=1;i<=oneBallNum;i++) 
		{
			allBallGo.transform.Find(i.ToString()+"/Enter").gameObject.SetActive (false);
			allBallGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
		}
		numBorderGo.SetActive (false);

		// Tubes after the chosen one are hidden, and then every slot collider in every tube is
		// turned off.
		Transform pp_tf = sender.transform.parent.parent;
		//有左有右,关掉其他管子
		for (int i=int.Parse(pp_tf.name) + 1; i<=allOfTubeNum; i++)
		{
			tubeGo.transform.Find(i.ToString()).gameObject.SetActive(false);
		}
		for (int i=1; i<=allOfTubeNum; i++)
		{
			for(int j=1;j<=10;j++)
			{
				tubeGo.transform.Find(i.ToString()+"/Ball/"+j.ToString()).GetComponent<BoxCollider2D>().enabled = false;
			}
		}

		//管子刷新
		if (s_num%10 != 0) 
		{
			// For a pick that is not a whole ten, slots above the picked one are hidden, the body
			// is scaled to slot/10 (slot 4 gives 0.4) and the Up cap is moved to the body's new
			// top.
			for (int i=int.Parse(sender.name)+1; i<=10; i++) 
			{
				sender.transform.parent.Find(i.ToString()).gameObject.SetActive(false);
			}
			pp_tf.Find("Body").localScale = new Vector3(1,int.Parse(sender.name)/10f,0);
			pp_tf.Find("Up").position = new Vector3(pp_tf.Find("Up").position.x,pp_tf.Find("Body/Left").position.y+pp_tf.Find("Body/Left").GetComponent<SpriteRenderer>().bounds.size.y/2,0);
		}

		//吃进去
		if(typeArr[m_currentTest] == "One")
		{
			int move_num;
			// Moves every ball when capacity suffices, otherwise one ball past capacity so the
			// overflow shows: target 15 with a pick of 12 moves 13.
			if(s_num >= right_num)
			{
				move_num = right_num;
			}
			else
			{
				move_num = s_num + 1;
			}
			for(int i=1;i<=move_num;i++)
			{
				GameObject ball_move_go = allBallGo.transform.Find(i.ToString()).gameObject;
				ball_move_go.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
				var sr = ball_move_go.GetComponent<SpriteRenderer>();
				// Raised by 5 while flying so it draws over other sprites, and lowered again once
				// it reaches the tube mouth.
				sr.sortingOrder = sr.sortingOrder + 5;
				// Ball i goes to tube (i-1)/10+1, slot i%10 with 0 meaning 10: ball 13 goes to
				// tube 2 slot 3, ball 10 to tube 1 slot 10.
				int kk = (i-1)/10 + 1;
				int ii = i%10;
				if(ii == 0)
				{
					ii = 10;
				}
				// When a whole-ten pick falls short, the extra ball's tube index lies past the
				// last shown tube, so it lands on top of slot 10 of the previous tube instead; a
				// pick of 10 against 15 sends ball 11 onto tube 1.
				if(s_num%10 == 0 && s_num < right_num && i == move_num)
				{
					iTween.MoveTo(ball_move_go,iTween.Hash("x",tubeGo.transform.Find((kk-1).ToString()+"/Up").position.x,"y",tubeGo.transform.Find((kk-1).ToString()+"/Up").position.y+0.3f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					ball_move_go.transform.position = new Vector3(tubeGo.transform.Find((kk-1).ToString()+"/Up").position.x,tubeGo.transform.Find((kk-1).ToString()+"/Up").position.y + 0.455f,0);
					var sr2 = ball_move_go.GetComponent<SpriteRenderer>();
					sr2.sortingOrder = sr2.sortingOrder - 5;
					iTween.MoveTo(ball_move_go,iTween.Hash("x",tubeGo.transform.Find((kk-1).ToString()+"/Ball/10").position.x,"y",tubeGo.transform.Find((kk-1).ToString()+"/Ball/10").position.y+0.455f,"easeType","Linear","speed",5f));
				}
				else
				{
					iTween.MoveTo(ball_move_go,iTween.Hash("x",tubeGo.transform.Find(kk.ToString()+"/Up").position.x,"y",tubeGo.transform.Find(kk.ToString()+"/Up").position.y+0.3f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					ball_move_go.transform.position = new Vector3(tubeGo.transform.Find(kk.ToString()+"/Up").position.x,tubeGo.transform.Find(kk.ToString()+"/Up").position.y+0.3f,0);
					var sr2 = ball_move_go.GetComponent<SpriteRenderer>();
					sr2.sortingOrder = sr2.sortingOrder - 5;
					iTween.MoveTo(ball_move_go,iTween.Hash("position",tubeGo.transform.Find(kk.ToString()+"/Ball/"+ii.ToString()).position,"easeType","Linear","speed",5f));
				}
			}

			yield return new WaitForSeconds(1f);
			
			//如果吃多了，多出的球闪烁错误标记
			if(s_num > right_num)
			{
				// Too many slots picked: the empty slots right_num+1..s_num flash their False mark
				// twice, ending hidden, and isMove false leaves the player's placement to Finish.
				isMove = false;
				m_currentTestIsCorrect = false;
				for(int j=0;j<4;j++)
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
					for(int i=move_num+1;i<=s_num;i++)
					{
						int kk = (i-1)/10 + 1;
						int ii = i%10;
						if(ii == 0)
						{
							ii = 10;
						}
						tubeGo.transform.Find(kk.ToString()+"/Ball/"+ii.ToString()+"/False").gameObject.SetActive(appearFalse);
					}
					yield return new WaitForSeconds(0.2f);
				}
			}
			//如果吃少了
			else if(s_num < right_num)
			{
				isMove = true;
				m_currentTestIsCorrect = false;
				// The extra ball that did not fit flashes red twice, tips over, slides down to y
				// -3 and reverts to the plain ball sprite.
				GameObject change_ball = allBallGo.transform.Find(move_num.ToString()).gameObject;
				for(int i=0;i<4;i++)
				{
					if(i % 2 == 0)
					{
						change_ball.GetComponent<SpriteRenderer>().color = Color.red;
					}
					else
					{
						change_ball.GetComponent<SpriteRenderer>().color = Color.white;
					}
					yield return new WaitForSeconds(0.2f);
				}
				iTween.RotateTo(change_ball,iTween.Hash("z",90,"easeType","Linear","time",0.5f));
				iTween.MoveTo(change_ball,iTween.Hash("x",change_ball.transform.position.x - 0.37f,"y",change_ball.transform.position.y - 0.1f,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo(change_ball,iTween.Hash("x",change_ball.transform.position.x - 0.5f,"y",-3f,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);

				change_ball.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Ball").GetComponent<SpriteRenderer>().sprite;
				change_ball.transform.eulerAngles = Vector3.zero;
				
				// Finds the leftmost ball still outside (s_num+1..right_num, including the fallen
				// one) and stands the player at x -9 level with that ball's bottom, with the
				// middle beacon at its x.
				Vector3 mostLeft_p = change_ball.transform.position;
				for(int i=s_num+1;i<= right_num;i++)
				{
					if(mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x)
					{
						mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
					}
				}
				p_player.transform.position = new Vector3(-9,mostLeft_p.y - Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y/2 + p_player.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
				p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x,0,0);
			}
			else
			{
				m_currentTestIsCorrect = true;
			}
		}
		else if(typeArr[m_currentTest] == "Ten")
		{
			// Counts ten-tubes to fly in. When capacity suffices it is every whole ten (30 gives
			// 3, 34 gives 3). When short by a ten or more it is the pick rounded up to tens, so
			// the last may overflow (pick 23 against 50 gives 3). With equal tens digits, pick 30
			// against 35 gives 3 and 34 against 37 gives 3.
			int move_num;
			if(s_num >= right_num)
			{
				if(right_num % 10 ==0)
				{
					move_num = (right_num -1)/10 + 1;
				}
				else
				{
					move_num = (right_num-1)/10;
				}
			}
			else if(right_num/10 > s_num/10)
			{
				move_num = (s_num-1)/10 + 1;
			}
			else
			{
				if(right_num/10 == s_num/10 && s_num % 10 == 0)
				{
					move_num = (s_num-1)/10 + 1;
				}
				else
				{
				  //(right_num/10 == s_num/10 && s_num % 10 != 0) || right_num/10 < s_num/10
				move_num = (s_num-1)/10;
				}
			}
			// Ten-tube i*10 flies onto target tube i, one starting every 0.3 seconds.
			for(int i=1;i<=move_num;i++)
			{
				GameObject jiuba = allBallGo.transform.Find((i*10).ToString()).gameObject;
				iTween.MoveTo(jiuba,iTween.Hash("position",tubeGo.transform.Find(i.ToString()).position,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.3f);
			}
			yield return new WaitForSeconds(0.7f);
			// All tens fit, so the loose balls follow as in the One branch, but into the tube
			// after the tens, (right_num-1)/10+1; target 34 sends them to tube 4.
			if(right_num/10 <= s_num/10)
			{
				// Moves the whole remainder when it fits, else one past the pick's remainder: pick
				// 32 against 35 moves 3.
				if(right_num <= s_num)
				{
					move_num = right_num%10;
				}
				else
				{
					move_num = s_num%10 + 1;
				}
				for(int i=1;i<=move_num;i++)
				{
					GameObject ball_move_go = allBallGo.transform.Find(i.ToString()).gameObject;
					ball_move_go.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
					var sr = ball_move_go.GetComponent<SpriteRenderer>();
					sr.sortingOrder = sr.sortingOrder + 5;
					int kk = (right_num-1)/10 + 1;
					int ii = i%10;
					if(ii == 0)
					{
						ii = 10;
					}
					if(s_num%10 == 0 && s_num < right_num && i == move_num)
					{
						iTween.MoveTo(ball_move_go,iTween.Hash("x",tubeGo.transform.Find((kk-1).ToString()+"/Up").position.x,"y",tubeGo.transform.Find((kk-1).ToString()+"/Up").position.y+0.3f,"easeType","Linear","time",0.5f));
						yield return new WaitForSeconds(0.5f);
						ball_move_go.transform.position = new Vector3(tubeGo.transform.Find((kk-1).ToString()+"/Up").position.x,tubeGo.transform.Find((kk-1).ToString()+"/Up").position.y + 0.455f,0);
						var sr2 = ball_move_go.GetComponent<SpriteRenderer>();
						sr2.sortingOrder = sr2.sortingOrder - 5;
						iTween.MoveTo(ball_move_go,iTween.Hash("x",tubeGo.transform.Find((kk-1).ToString()+"/Ball/10").position.x,"y",tubeGo.transform.Find((kk-1).ToString()+"/Ball/10").position.y+0.455f,"easeType","Linear","speed",5f));
					}
					else
					{
						iTween.MoveTo(ball_move_go,iTween.Hash("x",tubeGo.transform.Find(kk.ToString()+"/Up").position.x,"y",tubeGo.transform.Find(kk.ToString()+"/Up").position.y+0.3f,"easeType","Linear","time",0.5f));
						yield return new WaitForSeconds(0.5f);
						ball_move_go.transform.position = new Vector3(tubeGo.transform.Find(kk.ToString()+"/Up").position.x,tubeGo.transform.Find(kk.ToString()+"/Up").position.y+0.3f,0);
						var sr2 = ball_move_go.GetComponent<SpriteRenderer>();
						sr2.sortingOrder = sr2.sortingOrder - 5;
						iTween.MoveTo(ball_move_go,iTween.Hash("position",tubeGo.transform.Find(kk.ToString()+"/Ball/"+ii.ToString()).position,"easeType","Linear","speed",5f));
					}
				}
				yield return new WaitForSeconds(1f);

				//如果吃多了，多出的球闪烁错误标记
				if(s_num > right_num)
				{
					// Flashes False on slots right_num+1..s_num, located by absolute count as in
					// the One branch.
					isMove = false;
					m_currentTestIsCorrect = false;
					for(int j=0;j<4;j++)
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
						for(int i=right_num+1;i<=s_num;i++)
						{
							int kk = (i-1)/10 + 1;
							int ii = i%10;
							if(ii == 0)
							{
								ii = 10;
							}
							tubeGo.transform.Find(kk.ToString()+"/Ball/"+ii.ToString()+"/False").gameObject.SetActive(appearFalse);
						}
						yield return new WaitForSeconds(0.2f);
					}
				}
				//如果吃少了
				else if(s_num < right_num)
				{
					isMove = true;
					m_currentTestIsCorrect = false;									
					// The first loose ball that did not fit, named s_num%10+1, flashes and falls
					// as in the One branch, and the player is placed by the leftmost ball still
					// outside.
					GameObject change_ball = allBallGo.transform.Find(move_num.ToString()).gameObject;
					for(int i=0;i<4;i++)
					{
						if(i % 2 == 0)
						{
							change_ball.GetComponent<SpriteRenderer>().color = Color.red;
						}
						else
						{
							change_ball.GetComponent<SpriteRenderer>().color = Color.white;
						}
						yield return new WaitForSeconds(0.2f);
					}
					iTween.RotateTo(change_ball,iTween.Hash("z",90,"easeType","Linear","time",0.5f));
					iTween.MoveTo(change_ball,iTween.Hash("x",change_ball.transform.position.x - 0.37f,"y",change_ball.transform.position.y - 0.1f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(change_ball,iTween.Hash("x",change_ball.transform.position.x - 0.5f,"y",-3f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					change_ball.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Ball").GetComponent<SpriteRenderer>().sprite;
					change_ball.transform.eulerAngles = Vector3.zero;
					
					Vector3 mostLeft_p = change_ball.transform.position;
					for(int i=s_num%10+1;i<= right_num%10;i++)
					{
						if(mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x)
						{
							mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
						}
					}
					// Here the player's y is the ball's centre plus half the player's height.
					p_player.transform.position = new Vector3(-9,mostLeft_p.y + p_player.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
					p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x,0,0);
				}
				else
				{
					m_currentTestIsCorrect = true;
				}
			}
			else
			{
				//right_num/10 > s_num/10
				//先闪内容
				m_currentTestIsCorrect = false;
				// The pick falls short by at least a ten. If it is not a whole ten, the last
				// ten-tube that flew in (named move_num*10) flashes its slots beyond the pick's
				// remainder; pick 23 against 50 flashes slots 4..10 of tube 30.
				if(s_num%10 !=0)
				{
					for(int j=0;j<4;j++)
					{
						for(int i=s_num%10+1;i<=10;i++)
						{
							if(j%2 == 0)
							{
								allBallGo.transform.Find((move_num*10).ToString()+"/Ball/"+i.ToString()).GetComponent<SpriteRenderer>().color = Color.red;
							}
							else
							{
								allBallGo.transform.Find((move_num*10).ToString()+"/Ball/"+i.ToString()).GetComponent<SpriteRenderer>().color = Color.white;
							}							
						}
						yield return new WaitForSeconds(0.2f);
					}
				}

				//如果左右都不到结束的位置
				if(!(right_num%10 == 0 && right_num/10 -1 == s_num/10 && s_num%10 !=0))
				{
				// Skipped only when the overflowing ten-tube was the last object, as with pick 23
				// against 30: nothing is left outside, so isMove is false and Finish places the
				// player.
				isMove = true;
				// Starts at x 8, right of the scatter area, so any remaining object replaces it.
				Vector3 mostLeft_p = new Vector3(8,0,0);
				bool isLarge = false;
				for(int i=1;i<= right_num%10;i++)
				{
					if(mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x)
					{
						mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
					}
				}
				// Ten-tubes not yet flown start at (s_num-1)/10+2: pick 23 against 50 leaves 40
				// and 50, pick 20 leaves 30, 40 and 50.
				for(int i=(s_num-1)/10+2;i<= right_num/10;i++)
				{
					if(mostLeft_p.x > allBallGo.transform.Find((i*10).ToString()).position.x)
					{
						mostLeft_p = allBallGo.transform.Find((i*10).ToString()).position;
						isLarge = true;
					}
				}
				// A ten-tube as the leftmost puts the player 0.5 below its centre; a ball uses the
				// bottom-aligned placement of the One branch.
				if(isLarge)
				{
					p_player.transform.position = new Vector3(-9,mostLeft_p.y-0.5f,0);
				}
				else
				{
					p_player.transform.position = new Vector3(-9,mostLeft_p.y - Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y/2 + p_player.GetComponent<SpriteRenderer>().bounds.size.y/2,0);
				}
				p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x,0,0);
			}
				else
				{
					isMove = false;
				}
		}
		}
		//动画播完了，判断是否过关
		//无论如何只要吃的和小题要求不同就判定FALSE,因为无法回撤
		if(s_num != right_num)
		{
			m_currentTestIsCorrect = false;
		}
		
		yield return new WaitForSeconds (0.5f);
		Finish ();
	}

	//动画播完之后进行过关的判断
	void Finish()
	{
		// A correct test advances m_currentTest and reports progress as tests done over seven, so
		// the third success gives 3/7. A failure keeps the index and the same target; when isMove
		// is false the player ends at the left beacon, overwriting the middle-beacon assignment
		// just before it.
		if(m_currentTestIsCorrect == true)
		{
			m_currentTest ++;
			float updatbarDegree = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess( updatbarDegree );
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
			if(isMove == false)
			{
				p_player.transform.position = p_beaconMiddle.transform.position;
				p_player.transform.position = p_beaconLeft.transform.position;
			}
		}
	}

	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds (1f);
		OnTestFinished ();
	}

	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}

	/// <summary>
	/// Destroying the root removes the bar, tubes, label and balls together. Unity defers the
	/// destruction to the end of the frame, while the fresh layout for m_currentTest is built under
	/// a new root.
	/// </summary>
	override protected void NewTest()
	{
		GameObject.Destroy (parentGo);
		BuildSectionUI ();
	}

	/// <summary>
	/// Ignored mid-animation. Otherwise it clears any pending tablet highlight, hides the confirm
	/// button and rebuilds the current test with the same target.
	/// </summary>
	void RedoCurrentTest()
	{
		if (m_duringAnimation == true) 
		{
			return ;
		}
		if(m_confirmedResult)
		{
			MouseExit(m_confirmedResult);
		}
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	//关于障碍的生成方法
	void InitBarrier()
	{

	}
}
