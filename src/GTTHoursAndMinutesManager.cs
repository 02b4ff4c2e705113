/*
 * Runs a clock-reading quiz section. Each test draws a random time and one part of the clock to
 * ask about: hours, minutes, or at level 2 and above seconds. The player must pick the matching
 * part. Level 1 uses a digital display whose hour and minute digits are built from numeral sprites
 * and clicked directly. Other levels show an analog dial with the asked hand hidden behind a
 * question mark, plus answer buttons beside it. MouseActions turns input into an answer and starts
 * a chain of iTween callbacks (setText, MoveText, playerGo, ToFinsh) that ends in Finish. Every
 * object spawned for a test hangs under rect, so NewTest can destroy it all and rebuild through
 * BuildSectionUI; while intros and answer animations play, m_duringAnimation makes MouseActions
 * drop all input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Overrides the SectionManager hooks for assets, variables, UI, input and test restarts. The
/// puzzle state kept in the fields below survives NewTest, so a wrong answer can be replayed with
/// the same time and pointer.
/// </summary>
public class GTTHoursAndMinutesManager : SectionManager {

	/// <summary>
	/// The part of the clock the current test asks for. newPuzzle chooses S only at level 2 and
	/// above, and CreateScene1 shows a prompt only for H or M.
	/// </summary>
	enum Pointers{H,M,S};

	private GameObject m_walkingPath;
	private GameObject NumLable;
    /// <summary>
    /// Instance of the dial prefab. CreateScene pulls its hours, minutes and seconds children out
    /// into rect and uses its position as the dial centre.
    /// </summary>
    private GameObject Timecalibration;
	private GameObject Hours;
	private GameObject Minutes;
    private GameObject Seconds;
	private GameObject RLable;
	private GameObject TextLable;
    /// <summary>
    /// Per-test root object: the scene pieces spawned for a test are parented to it, so the single
    /// Destroy in NewTest clears them before the next build.
    /// </summary>
    private GameObject rect;
	/// <summary>
	/// Holds the hours answer button until a dial answer is committed. It is then reassigned to the
	/// flying copy of the chosen hand, which setText and MoveText animate.
	/// </summary>
	private GameObject m_hourButton;
	private GameObject m_minuteButton;
    private GameObject m_secondButton;
    /// <summary>
    /// Digital display instance used in Scene2; its hours and minutes children receive the digit
    /// sprites and become the clickable targets.
    /// </summary>
    private GameObject Times;
    private GameObject m_tip;
    /// <summary>
    /// Tablet-only pending selection: set on press, cleared on exit from the same object or after a
    /// release commits the answer.
    /// </summary>
    private GameObject m_iosClickObj;
	/// <summary>
	/// Number of tests passed so far. It is the numerator of the progress fraction, and while it is
	/// below 3 it makes levels 0 and 1 play their intro animation.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Outcome of the latest answer. BuildSectionUI reads it to choose between a fresh puzzle and a
	/// rebuild of the same one, and MoveText, playerGo and Finish branch on it.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions drops every event, so intros and answer animations cannot be
	/// interrupted. NewTest and the end of each intro clear it.
	/// </summary>
	private bool m_duringAnimation;
    private int m_currentLevel;
	/// <summary>
	/// The displayed time: hour 0 to 11, minute and second 0 to 59. newPuzzle draws them, and they
	/// stay unchanged when a test is rebuilt.
	/// </summary>
	private int hour;
	private int minute;
    private int second;
    /// <summary>
    /// Either "Scene1" for the analog dial or "Scene2" for the digital display; set by newPuzzle
    /// and reused when the same puzzle is rebuilt.
    /// </summary>
    private string m_setScene;
	Pointers pointer;
	private Vector2 mouse;
    
	/// <summary>
	/// Digit sprites currently shown in each group of the digital display. MouseActions toggles
	/// their "l" child as a highlight, and CreateScene1 clears the lists before refilling them.
	/// </summary>
	List<GameObject> hourArray = new List<GameObject>();
	List<GameObject> minuteArray= new List<GameObject>();
    List<GameObject> secondArray = new List<GameObject>();
    /// <summary>
    /// Denominator of the progress fraction passed to UpdateStatusBarOnSuccess; for example, after
    /// 3 passes the bar gets 3/7, about 0.43.
    /// </summary>
    int m_maxTest = 7;

	/// <summary>
	/// Numeral templates indexed by digit: entry i is the child named i of the Num4 asset, so
	/// NumsArray[7] draws a 7.
	/// </summary>
	List<GameObject> NumsArray = new List<GameObject>();

    //Asset bundle variables
    private GameObject m_walkingPathPrefab;	
    private GameObject RLablePrefab;
	private GameObject m_buttonPrefab;
    private GameObject TimecalibrationPrefab;
	private GameObject m_BK1,m_BK2;
    private GameObject TextLable1Prefab;
    private GameObject TimeXPrefab;
    private GameObject m_tipPrefab;

    // Use this for initialization
    void Start () {
        // Order matters here. LoadAssetBundle must fill m_tipPrefab before InitGameVariables edits
        // it. InitGameVariables sets m_currentTestIsCorrect to true, so the first BuildSectionUI
        // draws a new puzzle, and that puzzle's pointer choice relies on m_currentTest already
        // being 0.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }
	override protected void LoadAssetBundle()
	{

        // Each text mesh below gets both this font and its material, since a TextMesh renders
        // through its MeshRenderer's material.
        Font m_SectionFont = ResourceManager.Instance.defaultChineseFont;

        m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_WalkingPath");

        m_buttonPrefab      = p_assetBundle.LoadAsset<GameObject>("Section1_Button");
        // These edits change the loaded prefab itself, so every button instantiated later already
        // carries the font.
        m_buttonPrefab.transform.Find("text").GetComponent<TextMesh>().font            = m_SectionFont;
        m_buttonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material    = m_SectionFont.material;

        TimecalibrationPrefab=  p_assetBundle.LoadAsset<GameObject>("Section1_SC");
		// Not every dial prefab has a seconds hand; when one is present it is tinted before any
		// instance is made, so every dial built from it shows that colour.
		if (TimecalibrationPrefab.transform.Find ("seconds")) 
		{
            TimecalibrationPrefab.transform.Find ("seconds").GetComponent<SpriteRenderer> ().color = new Color32 (255, 120, 167, 255);
		}
        m_BK1 = p_assetBundle.LoadAsset<GameObject>("Section1_BGx1");

        m_BK2 = p_assetBundle.LoadAsset<GameObject>("Section1_1bj");

        TextLable1Prefab    = p_assetBundle.LoadAsset<GameObject>("labelUp");

        TextLable1Prefab.transform.Find("text").GetComponent<TextMesh>().font           = m_SectionFont;
        TextLable1Prefab.transform.Find("text").GetComponent<MeshRenderer>().material   = m_SectionFont.material;

        RLablePrefab        = p_assetBundle.LoadAsset<GameObject>("Rlabel");
        RLablePrefab.GetComponent<TextMesh>().font          = m_SectionFont;
        RLablePrefab.GetComponent<MeshRenderer>().material  = m_SectionFont.material;

        TimeXPrefab = p_assetBundle.LoadAsset<GameObject>("TimeX");
        // Loads the Num4 asset once per digit and keeps its children named "0" to "9" in order, so
        // list index and digit match.
        for (int i = 0; i < 10; i++)
        {
            NumsArray.Add(p_assetBundle.LoadAsset<GameObject>("Num4").transform.Find(i.ToString()).gameObject);
        }

        m_tipPrefab = p_assetBundle.LoadAsset<GameObject>("tips");

	}

    override protected void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        m_currentTestIsCorrect = true;

		// When p_isMale is false and a car1 child exists, the tip prefab's car sprite is replaced
		// by car1's sprite. Because the prefab asset is edited, every later tip instance shows the
		// swapped sprite.
		if (!ResourceManager.Instance.p_isMale) 
		{
			if (m_tipPrefab.transform.Find ("car1")) 
			{
				m_tipPrefab.transform.Find ("car").GetComponent<SpriteRenderer>().sprite
				= m_tipPrefab.transform.Find ("car1").GetComponent<SpriteRenderer> ().sprite;
			}

		}

    }
    override protected void BuildSectionUI()
    {
        ChangeiOSConfirmButton(false);
        // After a correct answer a new time and pointer are drawn. Otherwise the stored time,
        // pointer and m_setScene are rebuilt, so a wrong or redone test repeats the same question.
        if (m_currentTestIsCorrect)
        newPuzzle();
        else if(m_setScene == "Scene1")
            CreateScene();
        else
            CreateScene1();
    }
	/// <summary>
	/// Routes input to the answer logic. A commit sets m_currentTestIsCorrect by comparing the
	/// clicked object's name with pointer, then starts the iTween chain through setText and
	/// MoveText that ends in Finish.
	/// </summary>
	override protected void MouseActions( GameObject sender, string eventString )
	{
        // Events during an animation are dropped before the base handler even sees them.
        if (m_duringAnimation)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        // p_blocked is checked only after the base handler runs, so the base can stop further
        // handling of this same event.
        if (p_blocked)
        {
            return;
        }

		if(sender == p_redo && eventString == "down")
			RedoCurrentTest();

        // Children of the status bar are handled by the base class only and never count as
        // answers.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }
		
		// Tablets have no hover, so selection is a two-step gesture: a press highlights a target,
		// sliding off cancels it, and a release commits the answer. Other platforms highlight on
		// hover and commit on press.
		if(ResourceManager.Instance.isTablet)
		{
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "down")
                {
                    // Pressing a new target first clears the previous one's highlight: its enter
                    // child on the dial, or the digit "l" children and group sprite on the digital
                    // display.
                    if (m_iosClickObj)
                    {
                        if (m_setScene == "Scene1")
                        {
                            m_iosClickObj.transform.Find("enter").gameObject.SetActive(false);
                        }
                        else
                        {
                            if (m_iosClickObj.name == "hours")
                            {
                                for (int i = 0; i < hourArray.Count; i++)
                                {
                                    hourArray[i].transform.Find("l").gameObject.SetActive(false);
                                }
                            }
                            if (m_iosClickObj.name == "minutes")
                            {
                                for (int i = 0; i < minuteArray.Count; i++)
                                {
                                    minuteArray[i].transform.Find("l").gameObject.SetActive(false);
                                }
                            }
                            if (sender.name == "seconds")
                            {
                                for (int i = 0; i < secondArray.Count; i++)
                                {
                                    secondArray[i].transform.Find("l").gameObject.SetActive(false);
                                }
                            }
                            m_iosClickObj.transform.GetComponent<SpriteRenderer>().enabled = false;
                        }
                    }
                    
                    // Highlights the newly pressed target the same way hover does on other
                    // platforms.
                    m_iosClickObj = sender;
                    if (m_setScene == "Scene1")
                    {
                        sender.transform.Find("enter").gameObject.SetActive(true);
                    }
                    else
                    {
                        if (sender.name == "hours")
                        {
                            for (int i = 0; i < hourArray.Count; i++)
                            {
                                hourArray[i].transform.Find("l").gameObject.SetActive(true);
                            }
                        }
                        if (sender.name == "minutes")
                        {
                            for (int i = 0; i < minuteArray.Count; i++)
                            {
                                minuteArray[i].transform.Find("l").gameObject.SetActive(true);
                            }
                        }
                        if (sender.name == "seconds")
                        {
                            for (int i = 0; i < secondArray.Count; i++)
                            {
                                secondArray[i].transform.Find("l").gameObject.SetActive(true);
                            }
                        }
                        sender.transform.GetComponent<SpriteRenderer>().enabled = true;
                    }
                }

                // Leaving the pressed object cancels the selection, so a later release does
                // nothing.
                if (eventString == "exit")
                {
                    if (m_iosClickObj == sender)
                    {
                        if (m_setScene == "Scene1")
                        {
                            m_iosClickObj.transform.Find("enter").gameObject.SetActive(false);
                        }
                        else
                        {
                            if (m_iosClickObj.name == "hours")
                            {
                                for (int i = 0; i < hourArray.Count; i++)
                                {
                                    hourArray[i].transform.Find("l").gameObject.SetActive(false);
                                }
                            }
                            if (m_iosClickObj.name == "minutes")
                            {
                                for (int i = 0; i < minuteArray.Count; i++)
                                {
                                    minuteArray[i].transform.Find("l").gameObject.SetActive(false);
                                }
                            }
                            if (m_iosClickObj.name == "seconds")
                            {
                                for (int i = 0; i < secondArray.Count; i++)
                                {
                                    secondArray[i].transform.Find("l").gameObject.SetActive(false);
                                }
                            }
                            m_iosClickObj.transform.GetComponent<SpriteRenderer>().enabled = false;
                        }
                        m_iosClickObj = null;
                    }
                }

                // A release commits only if a selection survived. The answer is right when the
                // held object's name matches pointer, for example pointer M and "minutes".
                if (eventString == "up")
                {
                    if (m_iosClickObj)
                    {
                        if (pointer == Pointers.H && m_iosClickObj.name == "hours")
                        {
                            m_currentTestIsCorrect = true;
                        }
                        else if (pointer == Pointers.M && m_iosClickObj.name == "minutes")
                        {
                            m_currentTestIsCorrect = true;
                        }
                        else if (pointer == Pointers.S && m_iosClickObj.name == "seconds")
                        {
                            m_currentTestIsCorrect = true;
                        }
                        else
                        {
                            m_currentTestIsCorrect = false;
                        }

                        // Stays set until NewTest clears it for the next test.
                        m_duringAnimation = true;
                        if (m_setScene == "Scene1")
                        {
                            // Dial commit: a copy of the real hand matching the chosen button is
                            // placed at the touched button, the answer buttons are destroyed, and
                            // the copy is stored in m_hourButton.
                            GameObject obj = null;
                            if (m_iosClickObj == m_hourButton)
                            {
                                obj = Instantiate(Hours);
                            }
                            if (m_iosClickObj == m_minuteButton)
                            {
                                obj = Instantiate(Minutes);
                            }
                            if (m_iosClickObj == m_secondButton)
                            {
                                obj = Instantiate(Seconds);
                            }
                            // The copy starts rotated -90 degrees about z, the same angle MoveText
                            // turns it back to on a wrong answer.
                            obj.transform.position = sender.transform.position;
                            obj.transform.eulerAngles = new Vector3(0, 0, -90);
                            Destroy(m_hourButton);
                            Destroy(m_minuteButton);
                            if (m_secondButton)
                            {
                                Destroy(m_secondButton);
                                // Hiding the tips on the real hands removes the question mark from
                                // the hidden hand as the copy flies in.
                                Seconds.transform.Find("tip").gameObject.SetActive(false);
                            }
                            // Instantiate copies the renderer's enabled state, and the asked hand
                            // had its sprite switched off, so the copy's sprite is turned back on.
                            obj.GetComponent<SpriteRenderer>().enabled = true;
                            obj.transform.Find("tip").gameObject.SetActive(false);
                            Hours.transform.Find("tip").gameObject.SetActive(false);
                            Minutes.transform.Find("tip").gameObject.SetActive(false);
                            m_hourButton = obj;
                            // Parenting to rect lets NewTest destroy the copy together with the
                            // rest of the test.
                            m_hourButton.transform.SetParent(rect.transform);
                            m_hourButton.SetActive(true);
                            // No target position is given, so this 0.25 s tween only delays the
                            // call to setText.
                            iTween.MoveTo(m_hourButton,
                                iTween.Hash("easeType", "linear",
                                    "time", 0.25,
                                    "oncomplete", "setText",
                                    "onCompleteTarget", gameObject));
                        }
                        else
                        {
                            // Digital commit: a label with either its hours or its minutes part
                            // enabled appears one unit below the chosen digit group. After 0.5 s,
                            // setText flies it to the prompt.
                            TextLable = Instantiate(TextLable1Prefab);
                            if (m_iosClickObj.name == "hours")
                            {
                                TextLable.transform.Find("text").Find("hours").gameObject.SetActive(true);
                            }
                            else
                            {
                                TextLable.transform.Find("text").Find("minutes").gameObject.SetActive(true);
                            }
                            TextLable.transform.position = new Vector3(m_iosClickObj.transform.position.x, m_iosClickObj.transform.position.y - 1, 0);
                            TextLable.transform.SetParent(rect.transform);
                            iTween.MoveTo(TextLable,
                                iTween.Hash("easeType", "linear",
                                    "time", 0.5,
                                    "oncomplete", "setText",
                                    "onCompleteTarget", gameObject));
                            m_iosClickObj.transform.GetComponent<SpriteRenderer>().enabled = true;
                        }
                        // Hides the confirm button and clears the selection, so the next press
                        // starts fresh.
                        ChangeiOSConfirmButton(false);
                        m_iosClickObj = null;
                    }

                }
            }
		}
		else
		{
			// Non-tablet input: enter and exit toggle the same highlights the tablet path uses,
			// and down commits at once.
			if(eventString == "enter")
			{
                if (m_setScene == "Scene1")
                {
                    sender.transform.Find("enter").gameObject.SetActive(true);
                }
                else
                {
                    if (sender.name == "hours")
                    {
                        for (int i = 0; i < hourArray.Count; i++)
                        {
                            hourArray[i].transform.Find("l").gameObject.SetActive(true);
                        }
                    }
                    if (sender.name == "minutes")
                    {
                        for (int i = 0; i < minuteArray.Count; i++)
                        {
                            minuteArray[i].transform.Find("l").gameObject.SetActive(true);
                        }
                    }
                    if (sender.name == "seconds")
                    {
                        for (int i = 0; i < secondArray.Count; i++)
                        {
                            secondArray[i].transform.Find("l").gameObject.SetActive(true);
                        }
                    }
                    sender.transform.GetComponent<SpriteRenderer>().enabled = true;
                }
				
			}

			if(eventString == "exit")
			{
                if (m_setScene == "Scene1")
                {
                    sender.transform.Find("enter").gameObject.SetActive(false);
                }
                else
                {
                    if (sender.name == "hours")
                    {
                        for (int i = 0; i < hourArray.Count; i++)
                        {
                            hourArray[i].transform.Find("l").gameObject.SetActive(false);
                        }
                    }
                    if (sender.name == "minutes")
                    {
                        for (int i = 0; i < minuteArray.Count; i++)
                        {
                            minuteArray[i].transform.Find("l").gameObject.SetActive(false);
                        }
                    }
                    if (sender.name == "seconds")
                    {
                        for (int i = 0; i < secondArray.Count; i++)
                        {
                            secondArray[i].transform.Find("l").gameObject.SetActive(false);
                        }
                    }
                    sender.transform.GetComponent<SpriteRenderer>().enabled = false;
                }
				
			}
			
			// Same correctness rule as the tablet release: the pressed object's name must match
			// pointer.
			if(eventString == "down")
			{                
                if (pointer == Pointers.H && sender.name == "hours")
                {
                    m_currentTestIsCorrect = true;
                }
                else if (pointer == Pointers.M && sender.name == "minutes")
                {
                    m_currentTestIsCorrect = true;
                }
                else if (pointer == Pointers.S && sender.name == "seconds")
                {
                    m_currentTestIsCorrect = true;
                }
                else
                {
                    m_currentTestIsCorrect = false;
                }
                
				m_duringAnimation = true;
				if(m_setScene == "Scene1")
                {
                    // Same dial commit as the tablet path, keyed on the pressed object instead of
                    // the stored selection.
                    GameObject obj = null;
                    if (sender == m_hourButton)
                    {
                        obj = Instantiate(Hours);
                        Destroy(m_minuteButton);
                    }
                    if (sender == m_minuteButton)
                    {
                        obj = Instantiate(Minutes);

                    }
                    if (sender == m_secondButton)
                    {
                        obj = Instantiate(Seconds);
                    }

                    obj.transform.position = sender.transform.position;
					obj.transform.eulerAngles = new Vector3 (0, 0, -90);
					Destroy (m_hourButton);
					Destroy (m_minuteButton);
                    if (m_secondButton)
                    {
                        Destroy(m_secondButton);
                        Seconds.transform.Find("tip").gameObject.SetActive(false);
                    }
                    obj.GetComponent<SpriteRenderer>().enabled = true;
                    obj.transform.Find("tip").gameObject.SetActive(false);
                    Hours.transform.Find("tip").gameObject.SetActive(false);
                    Minutes.transform.Find("tip").gameObject.SetActive(false);
                    m_hourButton = obj;
					m_hourButton.transform.SetParent(rect.transform);
					m_hourButton.SetActive(true);
					iTween.MoveTo(m_hourButton,
					              iTween.Hash("easeType", "linear",
					            "time",0.25,
					            "oncomplete", "setText",
					            "onCompleteTarget",gameObject));
				}
				else 
				{
					// Same digital commit as the tablet path; any name other than hours shows the
					// minutes part of the label.
					TextLable = Instantiate(TextLable1Prefab);
                    if (sender.name == "hours")
                    {
                        TextLable.transform.Find("text").Find("hours").gameObject.SetActive(true);
                    }
                    else
                    {
                        TextLable.transform.Find("text").Find("minutes").gameObject.SetActive(true);
                    }
                    TextLable.transform.position = new Vector3(sender.transform.position.x, sender.transform.position.y-1, 0);
					TextLable.transform.SetParent(rect.transform);
					iTween.MoveTo(TextLable,
					              iTween.Hash("easeType", "linear",
					            "time",0.5,
					            "oncomplete", "setText",
					            "onCompleteTarget",gameObject));
					sender.transform.GetComponent<SpriteRenderer>().enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// Destroying rect removes every object of the finished test. BuildSectionUI then picks a new
	/// or a repeated puzzle from m_currentTestIsCorrect.
	/// </summary>
	override protected void NewTest()
	{
		if(rect)
            Destroy(rect);
		m_duringAnimation = false;
		BuildSectionUI();
	}

	/// <summary>
	/// Marking the test as failed makes BuildSectionUI rebuild the same time and pointer instead of
	/// drawing new ones.
	/// </summary>
	void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}

    /// <summary>
    /// Finish calls this version. In Scene2 the player is hidden and, after the one-second wait in
    /// newTest, OnTestFinished runs; other scenes use the SectionManager behaviour.
    /// </summary>
    void UpdatePlayerOnFailure()
    {
        if (m_setScene == "Scene2")
        {
            p_player.SetActive(false);
            StartCoroutine(newTest());
        }
        else 
        {
            base.UpdatePlayerOnFailure();
        }
    }

    IEnumerator newTest()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

	/// <summary>
	/// Scores the test once the answer animation ends and hands over to the player animations.
	/// </summary>
	void Finish()
	{
        if (m_setScene == "Scene2")
        {
            // Scene2 moves the player to x = 9 before either outcome.
            p_player.transform.position = new Vector3(9, p_player.transform.position.y, 0);
        }
		if (m_currentTestIsCorrect) 
		{
            // Scene2 already counted the pass and updated the bar in MoveText, so only the dial
            // increments here; for example, the fourth pass gives 4/7, about 0.57.
            if (m_setScene != "Scene2")
            {
                m_currentTest++;
                float percentage = (float)m_currentTest / (float)m_maxTest;
                UpdateStatusBarOnSuccess(percentage);
            }
			UpdatePlayerOnSuccess();
		}
		else
		{
			UpdatePlayerOnFailure();
            // Scene2 likewise reported the failure to the status bar in MoveText, so it is skipped
            // here.
            if (m_setScene != "Scene2")
            {
                UpdateStatusBarOnFailure();
            }
		}
		
	}
    void newPuzzle()
	{

		// Random.Range with ints excludes its upper bound, so hours fall in 0 to 11 and minutes
		// and seconds in 0 to 59.
		hour = Random.Range (0, 12);
        minute = Random.Range(0, 60);
        second = Random.Range(0, 60);
        // Levels 0 and 1 ask only for hours or minutes. The first test picks one at random and
        // each later test switches to the other. For example, if test 0 draws 7 it asks M, then
        // test 1 asks H and test 2 asks M.
        if (m_currentLevel < 2)
        {
            int flage = Random.Range(0, 10);
            if (m_currentTest == 0)
            {
                if (flage < 5)
                    pointer = Pointers.H;
                else
                    pointer = Pointers.M;
            }
            else
            {
                if (pointer == Pointers.H)
                    pointer = Pointers.M;
                else
                    pointer = Pointers.H;
            }
        }
        else
        {
            // Level 2 and above start with H. Each later test picks, with equal odds, one of the
            // two parts not asked last; for example, after H a draw of 3 gives M and a draw of 8
            // gives S.
            int flage1 = Random.Range(0, 10);
            if (m_currentTest == 0)
            {
                pointer = Pointers.H;
            }
            else
            {
                if (pointer == Pointers.H)
                {
                    if (flage1 < 5)
                        pointer = Pointers.M;
                    else
                        pointer = Pointers.S;
                }
                else if (pointer == Pointers.M)
                {
                    if (flage1 < 5)
                        pointer = Pointers.H;
                    else
                        pointer = Pointers.S;
                }
                else
                {
                    if (flage1 < 5)
                        pointer = Pointers.M;
                    else
                        pointer = Pointers.H;
                }
            }
            
        }
        // Only level 1 uses the digital display; every other level uses the analog dial.
        if (m_currentLevel == 1)
        {
            m_setScene = "Scene2";
        }
        else
        {
            m_setScene = "Scene1";
        }

        if (m_setScene == "Scene1")
            CreateScene();
        else
            CreateScene1();

	}
    /// <summary>
    /// Builds a digital display test: a new background, the prompt tip showing the asked group, and
    /// the TimeX display with hour and minute digits.
    /// </summary>
    void CreateScene1()
    {
        p_player.transform.position = new Vector3(-9, -3.7f, 0);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK2.GetComponent<SpriteRenderer>().sprite;
        rect = new GameObject("Rect");

        // The tip object also serves as RLable, whose hours child is the spot setText and MoveText
        // fly the label to.
        m_tip = Instantiate(m_tipPrefab);
        m_tip.transform.transform.SetParent(rect.transform);

        RLable = m_tip;
        if (pointer == Pointers.H)
        {
            RLable.transform.Find("hours").gameObject.SetActive(true);
        }
        if (pointer == Pointers.M)
        {
            RLable.transform.Find("minutes").gameObject.SetActive(true);
        }
        Times = Instantiate(TimeXPrefab);
        Times.transform.position = new Vector3(-5, -1.65f, 0);
        Times.transform.SetParent(rect.transform);
        // Level 1's first three tests play an intro. A label sits under the hour digits, after 1.5
        // s addRectManager moves it under the minute digits, and input stays blocked until
        // addRectManager2.
        if (m_currentLevel == 1 && m_currentTest < 3)
        {
            m_duringAnimation = true;
            // Clearing before ReplaceTheDigital keeps the highlight lists limited to this
            // display's digits, since the previous ones were destroyed with rect.
            hourArray.Clear();
            minuteArray.Clear();
            secondArray.Clear();
            ReplaceTheDigital(Times.transform.Find("hours").gameObject, hour);
            ReplaceTheDigital(Times.transform.Find("minutes").gameObject, minute);

            TextLable = Instantiate(TextLable1Prefab);
            TextLable.transform.Find("text").Find("hours").gameObject.SetActive(true);
            TextLable.transform.position = new Vector3(Times.transform.Find("hours").position.x, Times.transform.Find("hours").position.y - 1, 0);
            TextLable.transform.SetParent(rect.transform);
            // The tween on the manager's own object has no target, so it serves as a 1.5 s delay.
            iTween.MoveTo(gameObject,
                iTween.Hash("easeType", "linear",
                "time", 1.5f,
                "oncomplete", "addRectManager",
                "onCompleteTarget", gameObject));

        }
        else
        {
            hourArray.Clear();
            minuteArray.Clear();
            secondArray.Clear();
            ReplaceTheDigital(Times.transform.Find("hours").gameObject, hour);
            ReplaceTheDigital(Times.transform.Find("minutes").gameObject, minute);
            // Without the intro, the digit groups become clickable right away by getting
            // OnMouseAction.
            Times.transform.Find("hours").gameObject.AddComponent<OnMouseAction>();
            Times.transform.Find("minutes").gameObject.AddComponent<OnMouseAction>();
           
        }
    }
    /// <summary>
    /// Builds a dial test: background, walking path, dial, and answer buttons at x = 4, then one of
    /// three ways of presenting the hands.
    /// </summary>
    void CreateScene()
    {
        rect = new GameObject("Rect");
        p_player.transform.position = new Vector3(-7, -4,0);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK1.GetComponent<SpriteRenderer>().sprite;
        m_walkingPath = Instantiate (m_walkingPathPrefab);
        m_walkingPath.transform.position = new Vector3(0,-5.5f,0);
        m_walkingPath.transform.SetParent(rect.transform);
        Timecalibration = Instantiate(TimecalibrationPrefab);
        Timecalibration.transform.position = new Vector3(-3,1.65f,0);
        Timecalibration.transform.SetParent(rect.transform);

        // Buttons are named after the hands so MouseActions can compare sender.name with pointer.
        m_hourButton = Instantiate(m_buttonPrefab);
        m_hourButton.name="hours";
        m_hourButton.transform.SetParent(rect.transform);
        m_hourButton.transform.position = new Vector3(4, 2.5f);
        m_hourButton.transform.Find("text").GetComponent<TextMesh>().text = "\u65f6\u9488";

        m_minuteButton = Instantiate(m_buttonPrefab);
        m_minuteButton.name = "minutes";
        m_minuteButton.transform.SetParent(rect.transform);
        m_minuteButton.transform.position = new Vector3(4, 0.5f);
        m_minuteButton.transform.Find("text").GetComponent<TextMesh>().text = "\u5206\u9488";

        // A seconds button is added only above level 1.
        if (m_currentLevel > 1)
        {
            m_secondButton = Instantiate(m_buttonPrefab);
            m_secondButton.name = "seconds";
            m_secondButton.transform.SetParent(rect.transform);
            m_secondButton.transform.position = new Vector3(4, -1.5f);
            m_secondButton.transform.Find("text").GetComponent<TextMesh>().text = "\u79d2\u9488";
        }

        // Level 0's first three tests play an intro. The hours and minutes hands are shown with
        // the buttons hidden, then addRectManager and addRectManager2 highlight each hand in turn
        // before hiding the asked one.
        if (m_currentTest < 3 && m_currentLevel == 0)
            {
			    m_duringAnimation = true;

            Minutes = Timecalibration.transform.Find("minutes").gameObject;
            Minutes.name="minutes";
            Minutes.transform.position = Timecalibration.transform.position;
            // Angles run clockwise by subtracting from 360. The minute hand moves 6 degrees per
            // minute plus 0.1 per second; for example, 30 min 30 s gives 360 − 180 − 3 = 177.
            Minutes.transform.localEulerAngles = new Vector3 (0,0,360-minute*6-second*0.1f); 
			Minutes.transform.SetParent(rect.transform);
            Minutes.transform.Find("tip").gameObject.SetActive(false);

            Hours = Timecalibration.transform.Find("hours").gameObject;
            Hours.name="hours";
            Hours.transform.position = Timecalibration.transform.position;
			// The hour hand moves 30 degrees per hour plus 0.5 per minute; for example, 3:30 gives
			// 360 − 90 − 15 = 255.
			Hours.transform.localEulerAngles = new Vector3 (0,0,360-hour*30-minute*0.5f);
			Hours.transform.SetParent(rect.transform);


			
			m_hourButton.SetActive(false);
			m_minuteButton.SetActive(false);
			
			// This tween has no target position, so it only waits 1.5 s before calling
			// addRectManager.
			iTween.MoveTo(Hours,
			              iTween.Hash("easeType", "linear",
			            "time",1.5f,
			            "oncomplete", "addRectManager",
			            "onCompleteTarget",gameObject));
		}
        else if (m_currentLevel == 2)
        {
                // Level 2 plays its own intro with all three hands and hidden buttons, and Lv2
                // then cycles the tips before asking.
                m_duringAnimation = true;
                Seconds = Timecalibration.transform.Find("seconds").gameObject;
                Seconds.SetActive(true);
                Seconds.name = "seconds";
                Seconds.transform.position = Timecalibration.transform.position;
                // The seconds hand moves 6 degrees per second; for example, 15 s gives 360 − 90 =
                // 270.
                Seconds.transform.localEulerAngles = new Vector3(0, 0, 360 - second * 6);
                Seconds.transform.SetParent(rect.transform);
                Seconds.transform.Find("tip").gameObject.SetActive(false);

                Minutes = Timecalibration.transform.Find("minutes").gameObject;
                Minutes.name = "minutes";
                Minutes.transform.position = Timecalibration.transform.position;
                Minutes.transform.localEulerAngles = new Vector3(0, 0, 360 - minute * 6 - second * 0.1f);
                Minutes.transform.SetParent(rect.transform);
                Minutes.transform.Find("tip").gameObject.SetActive(false);

                Hours = Timecalibration.transform.Find("hours").gameObject;
                Hours.name = "hours";
                Hours.transform.position = Timecalibration.transform.position;
                Hours.transform.localEulerAngles = new Vector3(0, 0, 360 - hour * 30 - minute * 0.5f);
                Hours.transform.SetParent(rect.transform);

                m_hourButton.SetActive(false);
                m_minuteButton.SetActive(false);
                m_secondButton.SetActive(false);

                iTween.MoveTo(Hours,
                    iTween.Hash("easeType", "linear",
                    "time", 1.5f,
                    "oncomplete", "Lv2",
                    "onCompleteTarget", gameObject));
        }
        else
        {
            // Any other case shows all three hands at once with no intro, and input is open right
            // away.
            Seconds = Timecalibration.transform.Find("seconds").gameObject;
                Seconds.SetActive(true);
                Seconds.name = "seconds";
                Seconds.transform.position = Timecalibration.transform.position;
            Seconds.transform.localEulerAngles = new Vector3(0, 0, 360 - second * 6);
                Seconds.transform.SetParent(rect.transform);
                Seconds.transform.Find("tip").gameObject.SetActive(false);

                Minutes = Timecalibration.transform.Find("minutes").gameObject;
                Minutes.name = "minutes";
                Minutes.transform.position = Timecalibration.transform.position;
            Minutes.transform.localEulerAngles = new Vector3(0, 0, 360 - minute * 6 - second * 0.1f);
                Minutes.transform.SetParent(rect.transform);
                Minutes.transform.Find("tip").gameObject.SetActive(false);

                Hours = Timecalibration.transform.Find("hours").gameObject;
                Hours.name = "hours";
                Hours.transform.position = Timecalibration.transform.position;
            Hours.transform.localEulerAngles = new Vector3(0, 0, 360 - hour * 30 - minute * 0.5f);
                Hours.transform.SetParent(rect.transform);
                Hours.transform.Find("tip").gameObject.SetActive(false);


            // The asked hand's sprite is hidden and its tip shows a question mark in its place.
            if (pointer == Pointers.H)
            {
                Hours.GetComponent<SpriteRenderer>().enabled = false;
                Hours.transform.Find("tip").gameObject.SetActive(true);
                Hours.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
            }
            if (pointer == Pointers.M)
            {
                Minutes.GetComponent<SpriteRenderer>().enabled = false;
                Minutes.transform.Find("tip").gameObject.SetActive(true);
                Minutes.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
            }
            if (pointer == Pointers.S)
            {
                Seconds.GetComponent<SpriteRenderer>().enabled = false;
                Seconds.transform.Find("tip").gameObject.SetActive(true);
                Seconds.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
            }
           
          

            }
        }
    /// <summary>
    /// Runs as the tween callback of the level 2 intro. It shows the minutes tip, then the seconds
    /// tip, 1.5 s each, then unblocks input, hides the asked hand behind a question mark and shows
    /// the three buttons.
    /// </summary>
    IEnumerator Lv2()
    {
        Minutes.transform.Find("tip").gameObject.SetActive(true);
        Hours.transform.Find("tip").gameObject.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        Minutes.transform.Find("tip").gameObject.SetActive(false);
        Seconds.transform.Find("tip").gameObject.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        m_duringAnimation = false;
        Seconds.transform.Find("tip").gameObject.SetActive(false);
        if (pointer == Pointers.H)
        {
            Hours.transform.Find("tip").gameObject.SetActive(true);
            Hours.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
            Hours.GetComponent<SpriteRenderer>().enabled = false;
        }
        if (pointer == Pointers.M)
        {
            Minutes.transform.Find("tip").gameObject.SetActive(true);
            Minutes.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
            Minutes.GetComponent<SpriteRenderer>().enabled = false;
        }
        if (pointer == Pointers.S)
        {
            Seconds.transform.Find("tip").gameObject.SetActive(true);
            Seconds.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
            Seconds.GetComponent<SpriteRenderer>().enabled = false;
        }
        m_hourButton.SetActive(true);
        m_minuteButton.SetActive(true);
        m_secondButton.SetActive(true);
    }
	/// <summary>
	/// First intro step, after 1.5 s. On the dial the highlight moves from the hours tip to the
	/// minutes tip; on the digital display the label moves under the minute digits and switches to
	/// its minutes part.
	/// </summary>
	void addRectManager()
	{
        if (m_setScene == "Scene1")
        {
            Minutes.transform.Find("tip").gameObject.SetActive(true);
            Hours.transform.Find("tip").gameObject.SetActive(false);
        }
        else 
        {
            TextLable.transform.Find("text").Find("hours").gameObject.SetActive(false);
            TextLable.transform.Find("text").Find("minutes").gameObject.SetActive(true);
            TextLable.transform.position = new Vector3(Times.transform.Find("minutes").position.x, Times.transform.Find("minutes").position.y - 1, 0); ;
        }

		// Another target-less tween gives the 1.5 s delay before addRectManager2.
		iTween.MoveTo(gameObject, iTween.Hash("easeType", "linear",
						"time", 1.5f,
						"oncomplete", "addRectManager2",
						"onCompleteTarget", gameObject)
		              );
	}
	/// <summary>
	/// Ends the intro and unblocks input. On the dial the asked hand becomes a question mark and
	/// the two buttons appear; on the digital display the label is removed and both digit groups
	/// get OnMouseAction.
	/// </summary>
	void addRectManager2()
	{
        if (m_setScene == "Scene1")
        {
            m_duringAnimation = false;
            Minutes.transform.Find("tip").gameObject.SetActive(false);
            if (pointer == Pointers.H)
            {
                Hours.transform.Find("tip").gameObject.SetActive(true);
                Hours.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
                Hours.GetComponent<SpriteRenderer>().enabled = false;
            }
            if (pointer == Pointers.M)
            {
                Minutes.transform.Find("tip").gameObject.SetActive(true);
                Minutes.transform.Find("tip").Find("text").GetComponent<TextMesh>().text = "?\n";
                Minutes.GetComponent<SpriteRenderer>().enabled = false;
            }
            m_hourButton.SetActive(true);
            m_minuteButton.SetActive(true);
        }
        else
        {
            m_duringAnimation = false;
            Destroy(TextLable);
            Times.transform.Find("hours").gameObject.AddComponent<OnMouseAction>();
            Times.transform.Find("minutes").gameObject.AddComponent<OnMouseAction>();
        }
	}
	/// <summary>
	/// Second step of an answer. On the dial the hand copy turns and slides to the dial centre over
	/// 1 s, and MoveText runs after 1.1 s. On the digital display the label grows and flies to the
	/// prompt.
	/// </summary>
	void setText()
	{
        if (m_setScene == "Scene1")
        {
            if (pointer == Pointers.H)
            {
                // The copy turns to the asked hand's z angle, not the chosen hand's; for example,
                // it turns to 255 when the hour hand at 3:30 is asked, whatever button was picked.
                iTween.RotateTo(m_hourButton,
                    iTween.Hash("z", Hours.transform.eulerAngles.z,
                        "easeType", "linear",
                        "time", 1));
            }
            if (pointer == Pointers.M)
            {
                iTween.RotateTo(m_hourButton,
                    iTween.Hash("z", Minutes.transform.eulerAngles.z,
                        "easeType", "linear",
                        "time", 1));
            }
            if (pointer == Pointers.S)
            {
                iTween.RotateTo(m_hourButton,
                    iTween.Hash("z", Seconds.transform.eulerAngles.z,
                        "easeType", "linear",
                        "time", 1));
            }
            iTween.MoveTo(m_hourButton,
            iTween.Hash("x", Timecalibration.transform.position.x,
                "y", Timecalibration.transform.position.y,
                "easeType", "linear",
                "time", 1));
            // A tween on the manager itself, with no target, delays MoveText until the 1 s moves
            // are done.
            iTween.MoveTo(gameObject,
                iTween.Hash("time", 1.1f,
                    "oncomplete", "MoveText",
                    "onCompleteTarget", gameObject));
        }
        else
        {
            // From here TextLable refers to the label's text child, so later tweens and the red
            // tint act on that child while the rest of the label stays behind.
            TextLable.transform.Find("lab").gameObject.SetActive(false);
            TextLable = TextLable.transform.Find("text").gameObject;
            // The tip's car is moved under Times so it travels with the digits when MoveText or
            // playerGo slides Times.
            m_tip.transform.Find("car").SetParent(Times.transform);
            iTween.ScaleTo(TextLable, iTween.Hash("x", 3f, "y", 3f, 
                "easeType", "linear", 
                "time", 0.5));
            // The text lands 1.1 units below the prompt's hours anchor; on a correct answer
            // MoveText then lifts it onto the anchor.
            iTween.MoveTo(TextLable,
                iTween.Hash("x", RLable.transform.Find("hours").position.x,
                    "y", RLable.transform.Find("hours").position.y - 1.1f,
                    "easeType", "linear",
                    "time", 0.5
                    ));
            iTween.MoveTo(gameObject,
                iTween.Hash("time", 0.75,
                 "oncomplete", "MoveText",
                 "onCompleteTarget", gameObject));
        }
	}
	/// <summary>
	/// Third step of an answer, called when setText's delay ends. Its yields are reached only on
	/// the digital display's wrong-answer path.
	/// </summary>
	IEnumerator MoveText()
	{
		if(m_currentTestIsCorrect)
		{
            if (m_setScene == "Scene1")
            {
                Finish();
            }
            else
            {
                // Scene2 counts the pass here, before its animation, which is why Finish skips
                // counting for Scene2.
                m_currentTest++;

                float percentage = (float)m_currentTest / (float)m_maxTest;
                UpdateStatusBarOnSuccess(percentage);

                iTween.MoveTo(TextLable,
                    iTween.Hash("y", RLable.transform.Find("hours").position.y,
                        "easeType", "linear",
                        "time", 0.2
                        ));
      
                // Times slides to x = 11 over 2 s, carrying the car with it, then playerGo
                // finishes the test.
                iTween.MoveTo(Times,
                    iTween.Hash("x", 11f,
                        "easeType", "linear",
                        "time", 2f, 
                        "oncomplete", "playerGo",
                        "onCompleteTarget", gameObject));
            }
		}
		else
		{
            // Wrong answer on the dial: the copy turns red and the beacon is placed just left of
            // it. The copy then swings back to -90 degrees while dropping to half the player's
            // renderer height below the player's position, then playerGo runs.
            if (m_setScene == "Scene1")
            {
                m_hourButton.GetComponent<SpriteRenderer>().color = Color.red;
                p_beaconMiddle.transform.position = new Vector3(m_hourButton.transform.position.x - 0.2f, 0, 0);
                iTween.RotateTo(m_hourButton,
                        iTween.Hash("z", -90f,
                            "easeType", "linear",
                            "time", 1));
                iTween.MoveTo(m_hourButton,
                    iTween.Hash("y", p_player.transform.position.y - p_player.GetComponent<Renderer>().bounds.size.y / 2,
                        "easeType", "linear",
                        "time", 1,
                        "oncomplete", "playerGo",
                        "onCompleteTarget", gameObject));
            }else
			{
				// Wrong answer on the digital display: the failure is reported to the status bar
				// here, then the text turns red, bounces, and drops to the player.
				UpdateStatusBarOnFailure();
				TextLable.transform.Find ("hours").GetComponent<SpriteRenderer> ().color = Color.red;
				TextLable.transform.Find ("minutes").GetComponent<SpriteRenderer> ().color = Color.red;
				yield return new WaitForSeconds(0.25f);
				iTween.MoveBy(TextLable,
				              iTween.Hash("y", 0.5f,
				            "easeType", "linear",
				            "time",0.2));
				yield return new WaitForSeconds(0.2f);
				// After the first lift, the loop alternates +0.5 and -0.5, so the text ends 0.5
				// above where it started. Each 0.21 s wait outlasts its 0.2 s tween.
				for(int i=0;i<4;i++)
				{
					if(i%2 == 0)
					{
						iTween.MoveBy(TextLable,
						              iTween.Hash("y", 0.5f,
						            "easeType", "linear",
						            "time",0.2));
					}
					else
					{
						iTween.MoveBy(TextLable,
						              iTween.Hash("y", -0.5f,
						            "easeType", "linear",
						            "time",0.2));
					}
					yield return new WaitForSeconds(0.21f);
				}

				// The drop target is 0.43 units above the point half the player's renderer height
				// below the player's position.
				iTween.MoveTo(TextLable,
				              iTween.Hash("y", p_player.transform.position.y - p_player.GetComponent<Renderer>().bounds.size.y / 2 + 0.43f,
						"easeType", "linear",
						"time",0.5,
						"oncomplete", "playerGo",
						"onCompleteTarget",gameObject));
			}
		}
	}

	/// <summary>
	/// Dial tests and correct digital tests finish directly. A wrong digital test first moves the
	/// beacon and slides Times to x = -0.85 over 1 s, then finishes through ToFinsh.
	/// </summary>
	void playerGo()
	{
        if (m_setScene == "Scene1"||m_currentTestIsCorrect)
        {
            Finish();
        }
        else
        {
            p_beaconMiddle.transform.position = new Vector3(-4.7f, 0, 0);

            iTween.MoveTo(Times, iTween.Hash("x", -0.85f,
                    "easeType", "linear",
                    "time", 1f,
                    "oncomplete", "ToFinsh",
                    "onCompleteTarget", gameObject));
        }
	}
    /// <summary>
    /// Callback target that only forwards to Finish once the Times slide ends.
    /// </summary>
    void ToFinsh()
    {
        Finish();
    }
    /// <summary>
    /// Builds numeral sprites for num under obj, tens at x = -0.3 and units at x = 0.3. It records
    /// them in the list named after obj so MouseActions can highlight them; num must stay within 0
    /// to 99 to index NumsArray.
    /// </summary>
    void ReplaceTheDigital(GameObject obj,int num)
    {
        GameObject a;
        // A single digit goes at +0.3, and the minutes group also gets a leading zero at -0.3; for
        // example, 7 minutes shows 0 and 7, while hour 7 shows the 7 alone.
        if (num < 10)
        {
            a = Instantiate(NumsArray[num]);
            a.transform.SetParent(obj.transform);
            a.transform.localPosition = new Vector3(0.3f, 0, 0);
            if (obj.name == "hours")
            {
                hourArray.Add(a);
            }
            if (obj.name == "minutes")
            {
                minuteArray.Add(a);
                a = Instantiate(NumsArray[0]);
                a.transform.SetParent(obj.transform);
                a.transform.localPosition = new Vector3(-0.3f, 0, 0);
                minuteArray.Add(a);
            }
            if (obj.name == "seconds")
            {
                secondArray.Add(a);
                a = Instantiate(NumsArray[0]);
                a.transform.SetParent(obj.transform);
                a.transform.localPosition = new Vector3(-0.3f, 0, 0);
                minuteArray.Add(a);
            }
        }
        else
        {
            // Two digits are split by division and remainder; for example, 45 gives NumsArray[4]
            // at -0.3 and NumsArray[5] at +0.3.
            a = Instantiate(NumsArray[num / 10]);
            a.transform.SetParent(obj.transform);
            a.transform.localPosition = new Vector3(-0.3f, 0, 0);
            if (obj.name == "hours")
            {
                hourArray.Add(a);
            }
            if (obj.name == "minutes")
            {
                minuteArray.Add(a);
            }
            if (obj.name == "seconds")
            {
                secondArray.Add(a);
            }
            a = Instantiate(NumsArray[num % 10]);
            a.transform.SetParent(obj.transform);
            a.transform.localPosition = new Vector3(0.3f, 0, 0);
            if (obj.name == "hours")
            {
                hourArray.Add(a);
            }
            if (obj.name == "minutes")
            {
                minuteArray.Add(a);
            }
            if (obj.name == "seconds")
            {
                secondArray.Add(a);
            }
        }
        
    }
    
}
