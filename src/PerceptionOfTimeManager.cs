/*
 * Runs a seven-round clock exercise. The left clock starts at one random time and the right clock
 * shows another, and the player picks how many hours, five-minute steps, or both (depending on
 * level) to add so the left clock matches the right. Picking a count on a selector row spawns that
 * many hand copies. RotationTime flies them into the left clock, turns its hands 30 degrees per
 * copy, slides it onto the right clock and compares the angles. MouseActions routes desktop hover
 * and click, or tablet tap and confirm, into this path, while m_duringAnimation locks input until
 * NewTest rebuilds everything under m_parent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PerceptionOfTimeManager : SectionManager
{
	// Game objects
	GameObject m_parent;
	/// <summary>
	/// m_time1 is the clock the player turns; m_time2 shows the target time and is never rotated.
	/// </summary>
	GameObject m_time1,m_time2;
	GameObject m_time1Hour,m_time1Minute;
	GameObject m_time2Hour,m_time2Minute;
	/// <summary>
	/// Selector rows. Each one is destroyed and nulled once its choice is committed, and MouseDown
	/// and IosMouseDown treat a row that still exists as a choice that is still pending.
	/// </summary>
	GameObject m_mouseHour,m_mouseMinute;
	/// <summary>
	/// m_tip labels the hovered item on desktop and the hour row on tablets; m_tip1 labels the
	/// minute row on tablets, so in the mix level both labels can be visible at once.
	/// </summary>
	GameObject m_tip,m_tip1;

	// iOS click indicates
	GameObject m_iosClickObj,m_iosClickObj1;

	// current test number
	int m_currentTest;
	// true: test result is correct; false: incorrect
	bool m_currentTestIsCorrect;
	// true: incompletable action is happening; false: otherwise
	bool m_duringAnimation;

	// 0:hour 1:minute 2:mix
	int m_currentLevel;
	/// <summary>
	/// m_hours and m_minutes hold the left clock's start time, and m_hours1 and m_minutes1 the
	/// right clock's target, for every round; all are generated up front and indexed by
	/// m_currentTest.
	/// </summary>
	int[] m_hours;
	int[] m_hours1;
	int[] m_minutes;
	int[] m_minutes1;
	
	/// <summary>
	/// Hand copies spawned by a commit, one per hour or five-minute step; RotationTime consumes
	/// them in list order.
	/// </summary>
	private List<GameObject> m_hoursIndex=new List<GameObject>();
	private List<GameObject> m_minutesIndex=new List<GameObject>();

	// Asset bundle objects
	GameObject m_BK;
	GameObject m_hourPrefab;
	GameObject m_minutePrefab;
	GameObject m_MouseHourPrefab;
	GameObject m_MouseMinutePrefab;
	GameObject m_timePrefab;
	GameObject m_tipPrefab;

	// game data
	int m_maxTest = 7;
	
	// Use this for initialization
	void Start () {
		
		// building section UI calls for BuildCommonUI, so be sure to override it if needed
		BuildCommonUI();
		// LoadAssetBundle must run before InitGameVariables, which reads m_BK's sprite, and
		// m_currentTest must be reset before BuildSectionUI indexes the time arrays with it.
		LoadAssetBundle();
		
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	// Load asset bundle and initialize building blocks for this section
	// This will be called once most likely in Start(),
	// override and place assetbundle generated from Unity project
	protected override void LoadAssetBundle()
	{
		// use Chinese font
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;
		// initialize building blocks for this section
		
		m_BK=p_assetBundle.LoadAsset<GameObject>("Section1_BK");

		m_hourPrefab  =p_assetBundle.LoadAsset<GameObject>("Section1_hour");
		m_minutePrefab=p_assetBundle.LoadAsset<GameObject>("Section1_minute");

		m_timePrefab=p_assetBundle.LoadAsset<GameObject>("Section1_Time");
		// Clock numerals are child objects named "1" to "12", and each gets the Chinese font.
		for(int i=1;i<13;++i)
			SetFont(m_timePrefab.transform.Find(i+"").gameObject,chineseFont);
		
		m_tipPrefab=p_assetBundle.LoadAsset<GameObject>("Section1_tip");
		SetFont(m_tipPrefab.transform.Find("text").gameObject,chineseFont);
		
		m_MouseHourPrefab=p_assetBundle.LoadAsset<GameObject>("Section2_MousHour");
		SetFont(m_MouseHourPrefab.transform.Find("text").gameObject,chineseFont);
		m_MouseMinutePrefab=p_assetBundle.LoadAsset<GameObject>("Section2_MousMinute");
		SetFont(m_MouseMinutePrefab.transform.Find("text").gameObject,chineseFont);
		
		// Both selector prefabs have children named "0" through "12", each with its own "text"
		// label.
		for(int i=0;i<13;++i)
		{
			SetFont(m_MouseHourPrefab.transform.Find(i+"").Find("text").gameObject,chineseFont);
			SetFont(m_MouseMinutePrefab.transform.Find(i+"").Find("text").gameObject,chineseFont);
		}

	}

	/// <summary>
	/// A TextMesh draws through its MeshRenderer's material, so the font's material is assigned
	/// along with the font; otherwise glyphs would render from a different texture.
	/// </summary>
	void SetFont(GameObject Temp,Font font)
	{
		Temp.GetComponent<TextMesh>().font=font;
		Temp.GetComponent<MeshRenderer>().material=font.material;
	}

	// Initialize game via variables
	protected override void InitGameVariables()
	{
		// which game to play?
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_hours=new int[m_maxTest];
		m_hours1=new int[m_maxTest];
		m_minutes=new int[m_maxTest];
		m_minutes1=new int[m_maxTest];
		for(int i=0;i<m_maxTest;++i)
		{
			// Integer Random.Range excludes the upper bound, so hours fall in 1..12.
			m_hours[i]=Random.Range(1,13);
			m_hours1[i]=Random.Range(1,13);
			// Integer division snaps minutes down to a multiple of five, e.g. 37/5*5 = 35, giving
			// 0..55 to match the selector's five-minute steps.
			m_minutes[i]=Random.Range(0,60)/5*5;
			m_minutes1[i]=Random.Range(0,60)/5*5;
		}
		m_currentTestIsCorrect=true;

		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite=m_BK.GetComponent<SpriteRenderer>().sprite;
	}
	
	// Build UI for this section
	// This will be called after InitGameVariables
	protected override void BuildSectionUI()
	{
		// clock parent
		m_parent=new GameObject("Parent");
		
		// first clock
		m_time1=Instantiate(m_timePrefab);
		// m_time1 carries the "H" and "M" template children that the commit methods clone. Its
		// "enter" marker stays on until the clock has been slid onto m_time2.
		m_time1.transform.SetParent(m_parent.transform);
		m_time1.transform.position=new Vector3(-4,2.5f);
		m_time1.transform.Find("enter").gameObject.SetActive(true);
		m_time1.GetComponent<SpriteRenderer>().enabled=false;
		// second clock
		m_time2=Instantiate(m_timePrefab);
		m_time2.transform.position=new Vector3(4,2.5f);
		m_time2.transform.SetParent(m_parent.transform);
		
		// generate clock hand
		if(m_currentLevel!=0)
		{
			m_time1Minute=Instantiate(m_minutePrefab);
			m_time1Minute.transform.position=m_time1.transform.position;
			// Negative z turns the hand clockwise at 6 degrees per minute, e.g. 20 minutes gives
			// -120.
			m_time1Minute.transform.eulerAngles=new Vector3(0,0,-m_minutes[m_currentTest]*6);
			m_time1Minute.transform.SetParent(m_time1.transform);
			m_time2Minute=Instantiate(m_minutePrefab);
			m_time2Minute.transform.position=m_time2.transform.position;
			m_time2Minute.transform.eulerAngles=new Vector3(0,0,-m_minutes1[m_currentTest]*6);
			m_time2Minute.transform.SetParent(m_time2.transform);
			m_time2Minute.transform.Find("enter").gameObject.SetActive(true);
		}
		if(m_currentLevel!=1)
		{
			m_time1Hour=Instantiate(m_hourPrefab);
			m_time1Hour.transform.position=m_time1.transform.position;
			// The hour hand moves 30 degrees per hour, e.g. 4 o'clock gives -120.
			m_time1Hour.transform.eulerAngles=new Vector3(0,0,-m_hours[m_currentTest]*30);
			m_time1Hour.transform.SetParent(m_time1.transform);
			m_time2Hour=Instantiate(m_hourPrefab);
			m_time2Hour.transform.position=m_time2.transform.position;
			m_time2Hour.transform.eulerAngles=new Vector3(0,0,-m_hours1[m_currentTest]*30);
			m_time2Hour.transform.SetParent(m_time2.transform);
			m_time2Hour.transform.Find("enter").gameObject.SetActive(true);
		}
		// objects for dragging
		if(m_currentLevel!=1)
		{
			m_mouseHour=Instantiate(m_MouseHourPrefab);
			m_mouseHour.transform.position=new Vector3(0.25f,-2.5f);
			m_mouseHour.transform.SetParent(m_parent.transform);
		}
		if(m_currentLevel!=0)
		{
			m_mouseMinute=Instantiate(m_MouseMinutePrefab);
			m_mouseMinute.transform.position=new Vector3(0.25f,-2.5f);
			m_mouseMinute.transform.SetParent(m_parent.transform);
		}
		
		// In the mix level both rows exist, so they are stacked apart. Hour hands also get the 0.5
		// degrees per minute a real clock shows, e.g. 3:30 puts the hour hand at -90-15 = -105.
		if(m_currentLevel>1)
		{
			m_mouseHour.transform.position=new Vector3(0.25f,-3.5f);
			m_mouseMinute.transform.position=new Vector3(0.25f,-1.6f);
			m_time1Hour.transform.eulerAngles=new Vector3(0,0,m_time1Hour.transform.eulerAngles.z-m_minutes[m_currentTest]*0.5f);
			m_time2Hour.transform.eulerAngles=new Vector3(0,0,m_time2Hour.transform.eulerAngles.z-m_minutes1[m_currentTest]*0.5f);
		}
		
		// Back and redo button
		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		
		// A fresh round counts as correct until RotationTime finds a mismatched hand.
		m_currentTestIsCorrect = true;

		p_player.transform.localScale = new Vector3(0.6f, 0.6f, 0.0f);
		p_player.transform.position = new Vector3(-9.0f, -3.8f, 0.0f);

		// A sorting order of 100 keeps the player sprite drawn above the clocks and hand copies.
		p_player.GetComponent<SpriteRenderer>().sortingOrder=100;
	}

	// Event methods
	// Override this to implement mouse actions for this section
	// This will be processed in ProcessMouseActions in SectionManager
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// This is checked before base.MouseActions, so even status-bar buttons are ignored while
		// hands are animating.
		if(m_duringAnimation)
			return;
		// handle mouse actions to UI elements added in SectionManager
		base.MouseActions(sender, eventString);
		
		// when blocked, we do not accept or process mouse inputs
		if(p_blocked)
			return;
		
		if(sender == p_redo && eventString == "down" && !m_duringAnimation)
		{
			RedoCurrentTest();
		}
		
		// Status-bar input was already handled by the base call; returning here keeps it from
		// being read as a selector choice.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		if(ResourceManager.Instance.isTablet)
		{
			if(sender != p_iOSConfirmButton)
			{
				// Tablets have no hover, so both enter and down act as a tentative pick, and the
				// last item tapped in each row is remembered.
				if(eventString == "enter" || eventString == "down")
				{
					IosMouseEnter(sender);
					if(m_mouseHour&&sender.transform.parent==m_mouseHour.transform)
						m_iosClickObj=sender;
					if(m_mouseMinute&&sender.transform.parent==m_mouseMinute.transform)
						m_iosClickObj1=sender;
					// Confirm is offered once both rows have a pick in the mix level, or once
					// either row has a pick in the single-row levels.
					if((m_iosClickObj&&m_iosClickObj1)||(m_currentLevel<2&&(m_iosClickObj||m_iosClickObj1)))
					{
						ChangeiOSConfirmButton(true);
					}
				}
			}
			
			// on confirm button click, process the input data
			if(sender == p_iOSConfirmButton && eventString=="down")
			{
				// Input is locked before IosMouseDown spends the picks; the picks are then
				// forgotten and the button hidden.
				m_duringAnimation=true;
				IosMouseDown();
				m_iosClickObj=null;
				m_iosClickObj1=null;
				ChangeiOSConfirmButton(false);
			}
		}
		else
		{
			if(eventString == "enter")
			{
				MouseEnter(sender);
			}
			if(eventString == "exit")
			{
				MouseExit(sender);
			}
			
			if(eventString == "down")
			{
				MouseDown(sender);
			}
		}
	}
	
	/// <summary>
	/// Resets both rows to their plain look, then highlights the hovered row. Items 1..N light up,
	/// and the tip shows N for hours or N*5 for minutes, e.g. hovering minute item "3" shows 15.
	/// Item names must parse as integers.
	/// </summary>
	void MouseEnter(GameObject sender)
	{
		if(!m_tip)
			m_tip=Instantiate(m_tipPrefab);
		else
			m_tip.SetActive(true);
		if(m_mouseHour)
		{
			m_mouseHour.transform.Find("enter").gameObject.SetActive(false);
			m_mouseHour.GetComponent<SpriteRenderer>().color=Color.white;
		}
		if(m_mouseMinute)
		{
			m_mouseMinute.transform.Find("enter").gameObject.SetActive(false);
			m_mouseMinute.GetComponent<SpriteRenderer>().color=Color.white;
		}
		if(m_mouseHour&&sender.transform.parent==m_mouseHour.transform)
		{
			m_mouseHour.transform.Find("enter").gameObject.SetActive(true);
			m_mouseHour.GetComponent<SpriteRenderer>().color=new Color32(211,224,181,255);
			for(int i=1;i<=int.Parse(sender.name);++i)
			{
				m_mouseHour.transform.Find(i+"").Find("enter").gameObject.SetActive(true);
			}
			m_tip.transform.Find("text").GetComponent<TextMesh>().text=sender.name;
		}
		if(m_mouseMinute&&sender.transform.parent==m_mouseMinute.transform)
		{
			m_mouseMinute.transform.Find("enter").gameObject.SetActive(true);
			m_mouseMinute.GetComponent<SpriteRenderer>().color=new Color32(211,224,181,255);
			for(int i=1;i<=int.Parse(sender.name);++i)
			{
				m_mouseMinute.transform.Find(i+"").Find("enter").gameObject.SetActive(true);
			}
			m_tip.transform.Find("text").GetComponent<TextMesh>().text=(int.Parse(sender.name)*5).ToString();
		}
		// The tip floats 0.6 units above the hovered item.
		m_tip.transform.position=new Vector3(sender.transform.position.x,sender.transform.position.y+0.6f);
	}
	/// <summary>
	/// Undoes MouseEnter's highlight. The hour row clears all twelve items, the minute row only
	/// items 1..N of the item being left, and the tip is blanked and hidden.
	/// </summary>
	void MouseExit(GameObject sender)
	{
		if(m_mouseHour)
		{
			m_mouseHour.transform.Find("enter").gameObject.SetActive(false);
			m_mouseHour.GetComponent<SpriteRenderer>().color=Color.white;
		}
		if(m_mouseMinute)
		{
			m_mouseMinute.transform.Find("enter").gameObject.SetActive(false);
			m_mouseMinute.GetComponent<SpriteRenderer>().color=Color.white;
		}
		if(m_mouseHour&&sender.transform.parent==m_mouseHour.transform)
		{
			for(int i=1;i<=12;++i)
			{
				m_mouseHour.transform.Find(i+"").Find("enter").gameObject.SetActive(false);
			}
			m_tip.transform.Find("text").GetComponent<TextMesh>().text=string.Empty;
		}
		if(m_mouseMinute&&sender.transform.parent==m_mouseMinute.transform)
		{
			for(int i=1;i<=int.Parse(sender.name);++i)
			{
				m_mouseMinute.transform.Find(i+"").Find("enter").gameObject.SetActive(false);
			}
			m_tip.transform.Find("text").GetComponent<TextMesh>().text=string.Empty;
		}
		m_tip.SetActive(false);
	}
	/// <summary>
	/// Commits the clicked row by spawning N copies of the left clock's "H" or "M" child at that
	/// row's lit items, shifted down by 1.15 or 1.55 units, then destroying the row. A click
	/// outside any row only hides the tip.
	/// </summary>
	void MouseDown(GameObject sender)
	{
		m_tip.SetActive(false);
		m_duringAnimation=true;
		if(m_mouseHour&&sender.transform.parent==m_mouseHour.transform)
		{
			for(int i=1;i<=int.Parse(sender.name);++i)
			{
				m_hoursIndex.Add(Instantiate(m_time1.transform.Find("H").gameObject));
				m_hoursIndex[m_hoursIndex.Count-1].transform.position=m_mouseHour.transform.Find(i+"").Find("enter").position;
				m_hoursIndex[m_hoursIndex.Count-1].transform.position=new Vector3(m_hoursIndex[m_hoursIndex.Count-1].transform.position.x,m_hoursIndex[m_hoursIndex.Count-1].transform.position.y-1.15f);
				m_hoursIndex[m_hoursIndex.Count-1].transform.SetParent(m_parent.transform);
				m_hoursIndex[m_hoursIndex.Count-1].SetActive(true);
			}
			
			Destroy(m_mouseHour);
			m_mouseHour=null;
		}
		if(m_mouseMinute&&sender.transform.parent==m_mouseMinute.transform)
		{
			for(int i=1;i<=int.Parse(sender.name);++i)
			{
				m_minutesIndex.Add(Instantiate(m_time1.transform.Find("M").gameObject));
				m_minutesIndex[m_minutesIndex.Count-1].transform.position=m_mouseMinute.transform.Find(i+"").Find("enter").position;
				m_minutesIndex[m_minutesIndex.Count-1].transform.position=new Vector3(m_minutesIndex[m_minutesIndex.Count-1].transform.position.x,m_minutesIndex[m_minutesIndex.Count-1].transform.position.y-1.55f);
				m_minutesIndex[m_minutesIndex.Count-1].transform.SetParent(m_parent.transform);
				m_minutesIndex[m_minutesIndex.Count-1].SetActive(true);
			}
			
			Destroy(m_mouseMinute);
			m_mouseMinute=null;
		}
		
		// Input stays locked only when no selector row remains. In the mix level the first click
		// consumes one row, and the animation starts after the second.
		if(m_mouseHour)
		{
			m_duringAnimation=false;
		}
		if(m_mouseMinute)
		{
			m_duringAnimation=false;
		}
		if(m_duringAnimation)
			StartCoroutine(RotationTime());


	}
	

	
	// Methods required by section manager
	// BuildSectionUI will call the followinge methods and handle them inside the section manager
	protected override void NewTest()
	{
		
		// reset - destroy all objects
		Destroy(m_parent);
		// The clones were children of m_parent and were destroyed with it. The lists are emptied
		// so RotationTime does not count stale entries.
		m_hoursIndex.Clear();
		m_minutesIndex.Clear();
		// reset some state variables
		m_duringAnimation = false;
		// BuildSectionUI reads m_currentTest, so after a round that Finish advanced it shows the
		// next stored times, while a redo shows the same times again.
		BuildSectionUI();
	}
	
	void RedoCurrentTest()
	{	
		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		
		NewTest();
		// A redo counts as not correct, so Finish will not advance this test. It is set after
		// NewTest, because BuildSectionUI resets the flag.
		m_currentTestIsCorrect = false;
	}

	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	// Logic after the clocks are compared
	void Finish()
	{
		p_player.SetActive(true);
		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Progress is the fraction of rounds passed, e.g. 3 of 7 gives about 0.43.
			float progress=(float)m_currentTest/(float)m_maxTest;
			// update star count
			UpdatePlayerOnSuccess();
			// update status bar
			UpdateStatusBarOnSuccess(progress);
				
		}
		else
		{
			// update status bar
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	/// <summary>
	/// Animates the committed choices, then judges them. Each per-step wait of 0.275s outlasts its
	/// 0.25s tween, so every RotateTo reads the hand's angle after the previous step has landed;
	/// shorter waits would read a mid-tween angle and lose rotation.
	/// </summary>
	IEnumerator RotationTime()
	{
		yield return new WaitForSeconds(0.5f);
		if(m_hoursIndex.Count>0)
		{
			for(int i=0;i<m_hoursIndex.Count;++i)
			{
				iTween.MoveTo(m_hoursIndex[i],iTween.Hash("position",m_time1.transform.position, "easeType", "linear", "time", 0.5f));
				// Copies fan out 30 degrees apart, starting 15 degrees past the hand, so each one
				// sits over the sector it will sweep.
				iTween.RotateTo(m_hoursIndex[i],iTween.Hash("z",m_time1Hour.transform.eulerAngles.z-15-i*30, "easeType", "linear", "time", 0.5f));
			}
			yield return new WaitForSeconds(0.6f);
			for(int i=0;i<m_hoursIndex.Count;++i)
			{
				// Each hour copy advances the hour hand by one hour, -30 degrees, and is hidden
				// once its step ends.
				iTween.RotateTo(m_time1Hour,iTween.Hash("z",m_time1Hour.transform.eulerAngles.z-30, "easeType", "linear", "time", 0.25f));
				yield return new WaitForSeconds(0.25f+0.025f);
				m_hoursIndex[i].SetActive(false);
			}
			m_time1Hour.transform.Find("enter").gameObject.SetActive(true);
		}
		else if(m_time1Hour)
		{
			// With no hour copies the hand is only marked, and the pause keeps the pacing the
			// same.
			m_time1Hour.transform.Find("enter").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
		}
		
		if(m_minutesIndex.Count>0)
		{
			for(int i=0;i<m_minutesIndex.Count;++i)
			{
				iTween.MoveTo(m_minutesIndex[i],iTween.Hash("position",m_time1.transform.position, "easeType", "linear", "time", 0.5f));
				iTween.RotateTo(m_minutesIndex[i],iTween.Hash("z",m_time1Minute.transform.eulerAngles.z-15-i*30, "easeType", "linear", "time", 0.5f));
			}
			yield return new WaitForSeconds(0.6f);
			for(int i=0;i<m_minutesIndex.Count;++i)
			{
				// Each minute copy is five minutes: -30 degrees on the minute hand and, in the mix
				// level, -2.5 degrees on the hour hand (5 × 0.5).
				iTween.RotateTo(m_time1Minute,iTween.Hash("z",m_time1Minute.transform.eulerAngles.z-30, "easeType", "linear", "time", 0.25f));
				if(m_time1Hour)
					iTween.RotateTo(m_time1Hour,iTween.Hash("z",m_time1Hour.transform.eulerAngles.z-2.5f, "easeType", "linear", "time", 0.25f));
				yield return new WaitForSeconds(0.25f+0.025f);
				m_minutesIndex[i].SetActive(false);
			}
			m_time1Minute.transform.Find("enter").gameObject.SetActive(true);
		}
		else if(m_time1Minute)
		{
			m_time1Minute.transform.Find("enter").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
		}
		yield return new WaitForSeconds(0.5f);
		// The left clock slides onto the right one over a second, and the comparison waits until
		// it has arrived.
		iTween.MoveTo(m_time1,iTween.Hash("position",m_time2.transform.position, "easeType", "linear", "time", 1.0f));
		yield return new WaitForSeconds(1+0.5f);

		m_time1.transform.Find("enter").gameObject.SetActive(false);

		float MindX=0;
		
		if(m_time1Hour)
		{
			// DeltaAngle compares across the 360-degree wrap with a one-degree tolerance. For
			// example, a start of 3 and a target of 7 with 4 picked ends at -90-120 = -210, which
			// equals the target's 150.
			if(Mathf.Abs (Mathf.DeltaAngle(m_time1Hour.transform.eulerAngles.z,m_time2Hour.transform.eulerAngles.z))>1)
			{
				m_currentTestIsCorrect=false;
				// A wrong hand drops to y = -4.5 and lies at -90 degrees. A matching hand is
				// destroyed so that only the target's hand shows.
				MindX=m_time1Hour.transform.position.x-0.5f;
				iTween.MoveTo(m_time1Hour,iTween.Hash("y",-4.5f, "easeType", "linear", "time", 0.5f));
				iTween.RotateTo(m_time1Hour,iTween.Hash("z",-90f, "easeType", "linear", "time", 0.5f));
			}
			else
				Destroy(m_time1Hour);
		}
		if(m_time1Minute)
		{
			if(Mathf.Abs (Mathf.DeltaAngle(m_time1Minute.transform.eulerAngles.z,m_time2Minute.transform.eulerAngles.z))>1)
			{
				m_currentTestIsCorrect=false;
				// If both hands are wrong, the minute hand's x overrides the hour hand's.
				MindX=m_time1Minute.transform.position.x-0.5f;
				iTween.MoveTo(m_time1Minute,iTween.Hash("y",-4.5f, "easeType", "linear", "time", 0.5f));
				iTween.RotateTo(m_time1Minute,iTween.Hash("z",-90f, "easeType", "linear", "time", 0.5f));
			}
			else
				Destroy(m_time1Minute);
		}

		if(!m_currentTestIsCorrect)
		{
			// The beacon lands at the failing hand's x, since the 0.5 subtracted into MindX is
			// added back.
			p_beaconMiddle.transform.position=new Vector3(MindX+0.5f,0);
		}
		
		yield return new WaitForSeconds(0.5f);
		// m_duringAnimation is not cleared here; NewTest clears it when the section is rebuilt.
		Finish();
	}
	
	/// <summary>
	/// Tablet version of MouseEnter. It clears all twelve items of the tapped row first, because no
	/// exit event arrives between taps, then lights items 1..N. Each row has its own tip parented
	/// under m_parent, so NewTest destroys both and the checks here recreate them.
	/// </summary>
	void IosMouseEnter(GameObject sender)
	{
		if(m_mouseHour&&sender.transform.parent==m_mouseHour.transform)
		{
			for(int i=1;i<=12;++i)
			{
				m_mouseHour.transform.Find(i+"").Find("enter").gameObject.SetActive(false);
			}
			if(!m_tip)
			{
				m_tip=Instantiate(m_tipPrefab);
				m_tip.transform.SetParent(m_parent.transform);
			}
			else
			{
				m_tip.SetActive(true);
			}
			m_mouseHour.transform.Find("enter").gameObject.SetActive(true);
			m_mouseHour.GetComponent<SpriteRenderer>().color=new Color32(211,224,181,255);
			for(int i=1;i<=int.Parse(sender.name);++i)
			{
				m_mouseHour.transform.Find(i+"").Find("enter").gameObject.SetActive(true);
			}
			m_tip.transform.Find("text").GetComponent<TextMesh>().text=sender.name;
			
			m_tip.transform.position=new Vector3(sender.transform.position.x,sender.transform.position.y+0.6f);
		}
		if(m_mouseMinute&&sender.transform.parent==m_mouseMinute.transform)
		{
			for(int i=1;i<=12;++i)
			{
				m_mouseMinute.transform.Find(i+"").Find("enter").gameObject.SetActive(false);
			}
			if(!m_tip1)
			{
				m_tip1=Instantiate(m_tipPrefab);
				m_tip1.transform.SetParent(m_parent.transform);
			}
			else
			{
				m_tip1.SetActive(true);
			}
			m_mouseMinute.transform.Find("enter").gameObject.SetActive(true);
			m_mouseMinute.GetComponent<SpriteRenderer>().color=new Color32(211,224,181,255);
			for(int i=1;i<=int.Parse(sender.name);++i)
			{
				m_mouseMinute.transform.Find(i+"").Find("enter").gameObject.SetActive(true);
			}
			m_tip1.transform.Find("text").GetComponent<TextMesh>().text=(int.Parse(sender.name)*5).ToString();
			
			m_tip1.transform.position=new Vector3(sender.transform.position.x,sender.transform.position.y+0.6f);
			
		}
	}
	
	/// <summary>
	/// Commits the remembered picks. MouseActions calls this only after confirm appears, which
	/// needs a pick for every existing row, so every row is consumed here and the check below
	/// starts the animation.
	/// </summary>
	void IosMouseDown()
	{
		m_duringAnimation=true;
		if(m_mouseHour&&m_iosClickObj.transform.parent==m_mouseHour.transform)
		{
			for(int i=1;i<=int.Parse(m_iosClickObj.name);++i)
			{
				m_hoursIndex.Add(Instantiate(m_time1.transform.Find("H").gameObject));
				m_hoursIndex[m_hoursIndex.Count-1].transform.position=m_mouseHour.transform.Find(i+"").Find("enter").position;
				// These use the same 1.15 and 1.55 offsets as MouseDown, so tablet copies start
				// where desktop copies would.
				m_hoursIndex[m_hoursIndex.Count-1].transform.position=new Vector3(m_hoursIndex[m_hoursIndex.Count-1].transform.position.x,m_hoursIndex[m_hoursIndex.Count-1].transform.position.y-1.15f);
				m_hoursIndex[m_hoursIndex.Count-1].transform.SetParent(m_parent.transform);
				m_hoursIndex[m_hoursIndex.Count-1].SetActive(true);
			}
			m_tip.SetActive(false);
			Destroy(m_mouseHour);
			m_mouseHour=null;
			
		}
		if(m_mouseMinute&&m_iosClickObj1.transform.parent==m_mouseMinute.transform)
		{
			for(int i=1;i<=int.Parse(m_iosClickObj1.name);++i)
			{
				m_minutesIndex.Add(Instantiate(m_time1.transform.Find("M").gameObject));
				m_minutesIndex[m_minutesIndex.Count-1].transform.position=m_mouseMinute.transform.Find(i+"").Find("enter").position;
				m_minutesIndex[m_minutesIndex.Count-1].transform.position=new Vector3(m_minutesIndex[m_minutesIndex.Count-1].transform.position.x,m_minutesIndex[m_minutesIndex.Count-1].transform.position.y-1.55f);
				m_minutesIndex[m_minutesIndex.Count-1].transform.SetParent(m_parent.transform);
				m_minutesIndex[m_minutesIndex.Count-1].SetActive(true); 
			}
			m_tip1.SetActive(false);
			Destroy(m_mouseMinute);
			m_mouseMinute=null;
		}
		
		if(m_mouseHour)
		{
			m_duringAnimation=false;
		}
		if(m_mouseMinute)
		{
			m_duringAnimation=false;
		}
		if(m_duringAnimation)
			StartCoroutine(RotationTime());
	}
}
