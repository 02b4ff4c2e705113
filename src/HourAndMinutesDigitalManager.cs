/*
 * Runs a quiz round on a digital clock: a random time is drawn and shown as sprite digits, and the
 * player must pick the hours, minutes or seconds field that the prompt names. Start loads prefabs,
 * sets shared state and builds the first puzzle. CreateScene puts everything under one root
 * object, so NewTest can destroy the whole scene at once. At levels 0 and 1 a chain of iTween
 * completion callbacks first labels each field and only then enables clicks; level 2 enables them
 * at once. A click sets the correctness flag, and a second callback chain animates a label and
 * ends in Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HourAndMinutesDigitalManager : SectionManager
{
	private GameObject m_walkingPath;
	private GameObject NumLable;
	private GameObject RLable;
	private GameObject TextLable;
	private GameObject Times;
	private GameObject rect;
	private GameObject m_tip;
	/// <summary>
	/// Count of correct answers so far; it is the numerator of the status bar progress and is not
	/// raised on a wrong answer.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Input lock: while true, MouseActions ignores every event, including redo. It is set on a
	/// click and cleared only by NewTest.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	private int hour,minute,second;

	private enum Pointers{H = 0,M = 1, S = 2};
	/// <summary>
	/// The field the current puzzle asks for; MouseDown compares the clicked field's name against
	/// it.
	/// </summary>
	private Pointers pointer;

	/// <summary>
	/// The digit objects shown in each field, kept so MouseEnter and MouseExit can toggle each
	/// digit's "l" child. CreateScene clears them before refilling.
	/// </summary>
	private List<GameObject> hourArray = new List<GameObject>();
	private List<GameObject> minuteArray = new List<GameObject>();
	private List<GameObject> secondArray = new List<GameObject>();

	private int m_maxTest = 7;
	/// <summary>
	/// Digit prefabs indexed by value, so NumsArray[7] is the child named "7" of the Num4 asset.
	/// </summary>
	private List<GameObject> NumsArray = new List<GameObject>();
	private GameObject TextLablePrefab;
	private GameObject RLablePrefab;
	private GameObject TimeDPrefab;
	private GameObject TimeXPrefab;
	private GameObject m_BK;
	private GameObject m_tipPrefab;
	/// <summary>
	/// On tablets, the field chosen by the last touch-down, waiting for a touch-up to confirm it.
	/// </summary>
	private GameObject m_confirmedResult;

	// Use this for initialization
	void Start ()
	{
		BuildCommonUI();
		// Must run before InitGameVariables, which reads m_BK and m_tipPrefab loaded here.
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	protected override void LoadAssetBundle()
	{
		// The font is applied to the loaded prefabs themselves, so every label instantiated later
		// inherits it.
		Font fonts = ResourceManager.Instance.defaultChineseFont;

		TextLablePrefab = p_assetBundle.LoadAsset<GameObject>("labelUp");
		TextLablePrefab.transform.Find("text").GetComponent<TextMesh>().font = fonts;
		TextLablePrefab.transform.Find("text").GetComponent<MeshRenderer> ().material = fonts.material;

		RLablePrefab = p_assetBundle.LoadAsset<GameObject>("Rlabel");
		RLablePrefab.GetComponent<TextMesh>().font = fonts;
		RLablePrefab.GetComponent<MeshRenderer>().material = fonts.material;

		TimeDPrefab = p_assetBundle.LoadAsset<GameObject> ("TimeD");
		TimeXPrefab = p_assetBundle.LoadAsset<GameObject> ("TimeX");
		for (int i = 0; i < 10; i++)
		{
			NumsArray.Add (p_assetBundle.LoadAsset<GameObject> ("Num4").transform.Find (i.ToString ()).gameObject);
		}

		m_BK = p_assetBundle.LoadAsset<GameObject>("BK");
		m_tipPrefab = p_assetBundle.LoadAsset<GameObject>("tips");

	}

	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		// Starting as true makes the first BuildSectionUI draw a fresh random puzzle.
		m_currentTestIsCorrect = true;
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite;

		// This swaps the car sprite on the loaded tips prefab, not on an instance, so every later
		// Instantiate of it carries the swap. The check on car1 skips the swap when the prefab has
		// no such child.
		if(!ResourceManager.Instance.p_isMale && m_tipPrefab.transform.Find("car1"))
			m_tipPrefab.transform.Find ("car").GetComponent<SpriteRenderer> ().sprite = m_tipPrefab.transform.Find ("car1").GetComponent<SpriteRenderer> ().sprite;

	}

	protected override void BuildSectionUI()
	{	
		ChangeiOSConfirmButton (false);
		// A true flag means the last round was answered correctly, so a new time is drawn. After a
		// failure or a redo, CreateScene rebuilds the same time and the same asked-for field.
		if (m_currentTestIsCorrect)
		{
			newPuzzle ();
		}
		else
		{
			CreateScene ();
		}
		p_player.transform.position = new Vector3 (9.0f, -3.7f, 0.0f);
	}

	/// <summary>
	/// Tablets use select-then-confirm: a touch-down highlights a field and clears the previous
	/// highlight, and an exit on that field drops it. A touch-up submits it through MouseDown and
	/// locks input.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		if(sender != p_iOSConfirmButton)
		{
			if(eventString == "down")
			{
				if(m_confirmedResult)
					MouseExit(m_confirmedResult);
				MouseEnter(sender);
				m_confirmedResult = sender;
			}

			if(eventString == "exit" && sender == m_confirmedResult)
			{
				MouseExit(m_confirmedResult);
				m_confirmedResult = null;
			}

			if(eventString == "up" && m_confirmedResult)
			{
				m_duringAnimation = true;
				MouseDown(m_confirmedResult);
			}
		}
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		if(m_duringAnimation)
			return;
		// The base handler runs before the p_blocked check, so that check sees any state the base
		// call sets.
		base.MouseActions(sender, eventString);
		
		if(p_blocked)
			return;

		if(sender == p_redo && eventString == "down")
			RedoCurrentTest();

		// Status bar children are handled by the base class and the redo check above, and must not
		// count as answers.
		if(sender.transform.parent == p_statusBar.transform)
			return;


		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			if(eventString == "enter")
				MouseEnter(sender);

			if(eventString == "exit")
				MouseExit(sender);


			if(eventString == "down")
			{
				MouseDown(sender);
			}
		}
	}

	/// <summary>
	/// Any field that does not match the asked-for pointer counts as wrong. A label for the clicked
	/// field is created under it. The iTween call gives it no target position, so it acts as a
	/// one-second delay before setText.
	/// </summary>
	private void MouseDown(GameObject sender)
	{
		if(pointer == Pointers.H && sender.name == "hours")
		{
			m_currentTestIsCorrect = true;
		}
		else if(pointer == Pointers.M && sender.name == "minutes")
		{
			m_currentTestIsCorrect = true;
		}
		else if(pointer == Pointers.S && sender.name == "seconds")
		{
			m_currentTestIsCorrect = true;
		}
		else
		{
			m_currentTestIsCorrect = false;
		}
		m_duringAnimation = true;

		TextLable = Instantiate (TextLablePrefab);
		TextLable.transform.Find ("text").Find (sender.name).gameObject.SetActive (true);
		TextLable.transform.position = new Vector3 (sender.transform.position.x, sender.transform.position.y - 1.0f, 0f);
		TextLable.transform.SetParent (rect.transform);
		iTween.MoveTo (TextLable, iTween.Hash ("easeType", "linear", "time", 1, "oncomplete", "setText", "onCompleteTarget", this.gameObject));
		// Keeps the clicked field's highlight on, since later exits are ignored while input is
		// locked.
		sender.transform.GetComponent<SpriteRenderer> ().enabled = true;
	}

	/// <summary>
	/// Highlights a field by turning on the "l" child of each of its digits plus the field's own
	/// sprite. MouseExit below is the exact reverse.
	/// </summary>
	private void MouseEnter(GameObject sender)
	{
		if(sender.name == "hours")
		{
			for (int i = 0; i < hourArray.Count; i++) 
			{
				hourArray [i].transform.Find ("l").gameObject.SetActive (true);
			}
		}
		if(sender.name == "minutes")
		{
			for (int i = 0; i < minuteArray.Count; i++) 
			{
				minuteArray [i].transform.Find ("l").gameObject.SetActive (true);
			}
		}
		if(sender.name == "seconds")
		{
			for (int i = 0; i < secondArray.Count; i++) 
			{
				secondArray [i].transform.Find ("l").gameObject.SetActive (true);
			}
		}
		sender.transform.GetComponent<SpriteRenderer>().enabled = true;
	}

	private void MouseExit(GameObject sender)
	{
		if(sender.name == "hours")
		{
			for (int i = 0; i < hourArray.Count; i++) 
			{
				hourArray [i].transform.Find ("l").gameObject.SetActive (false);
			}
		}
		if(sender.name == "minutes")
		{
			for (int i = 0; i < minuteArray.Count; i++) 
			{
				minuteArray [i].transform.Find ("l").gameObject.SetActive (false);
			}
		}
		if(sender.name == "seconds")
		{
			for (int i = 0; i < secondArray.Count; i++) 
			{
				secondArray [i].transform.Find ("l").gameObject.SetActive (false);
			}
		}
		sender.transform.GetComponent<SpriteRenderer>().enabled = false;
	}

	protected override void NewTest()
	{
		// rect is the parent of the clock, tip and labels, so destroying it clears the old scene
		// before the rebuild.
		if (rect)
			Destroy (rect);

		m_confirmedResult = null;
		m_duringAnimation = false;
		BuildSectionUI();
	}

	private void RedoCurrentTest()
	{
		ChangeiOSConfirmButton(false);
		// Forcing the flag false makes BuildSectionUI rebuild the same puzzle instead of drawing a
		// new one.
		m_currentTestIsCorrect = false;
		NewTest();
	}

	private void UpdatePlayerOnFailure()
	{
		p_player.SetActive(false);
		// The player is hidden and the round ends after one second.
		StartCoroutine(newTest());
	}

	IEnumerator newTest()
	{
		yield return new WaitForSeconds (1.0f);
		OnTestFinished ();
	}

	private void Finish()
	{
		if(m_currentTestIsCorrect)
			UpdatePlayerOnSuccess();
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	private void newPuzzle()
	{
		// Integer Random.Range excludes its upper bound, so hour is 1..12 and minute and second
		// are 1..59; zero is never drawn.
		hour = Random.Range (1, 13);
		minute = Random.Range (1, 60);
		second = Random.Range (1, 60);

		// num is 1..15. At level 0, 1..8 asks for hours (8 of 15) and 9..15 for minutes (7 of 15),
		// and seconds are never asked. At other levels 1..5, 6..10 and 11..15 split hours, minutes
		// and seconds evenly, 5 each.
		int num = Random.Range (1, 16);

		if (m_currentLevel == 0)
		{
			if (num < 9)
			{
				pointer = Pointers.H;
			}
			else
			{
				pointer = Pointers.M;
			}
		}
		else
		{
			if (num < 6)
			{
				pointer = Pointers.H;
			}
			else if (num < 11)
			{
				pointer = Pointers.M;
			}
			else
			{
				pointer = Pointers.S;
			}
		}
		CreateScene();
	}

	private void CreateScene()
	{
		rect = new GameObject ("Rect");

		m_tip = Instantiate (m_tipPrefab);

		m_tip.transform.SetParent (rect.transform);
		// RLable and m_tip name the same instance; its hours, minutes and seconds children are the
		// prompt text.
		RLable = m_tip;
		if (m_currentLevel == 2) 
		{
			// Level 2 has no intro animation, so the prompt is shown immediately. Levels 0 and 1
			// show it in addRectManager2.
			if (pointer == Pointers.H)
				RLable.transform.Find ("hours").gameObject.SetActive (true);
			if (pointer == Pointers.M)
				RLable.transform.Find ("minutes").gameObject.SetActive (true);
			if (pointer == Pointers.S)
				RLable.transform.Find ("seconds").gameObject.SetActive (true);
		}

		if (m_currentLevel == 0)
		{
			// Level 0 uses the TimeX prefab and fills only hours and minutes.
			Times = Instantiate (TimeXPrefab);
			Times.transform.position = new Vector3 (-5.0f, -1.65f, 0f);
			Times.transform.SetParent (rect.transform);
			hourArray.Clear ();
			minuteArray.Clear ();
			secondArray.Clear ();
			ReplaceTheDigital (Times.transform.Find ("hours").gameObject, hour);
			ReplaceTheDigital (Times.transform.Find ("minutes").gameObject, minute);

			TextLable = Instantiate (TextLablePrefab);
			TextLable.transform.Find ("text").Find ("hours").gameObject.SetActive (true);
			TextLable.transform.position = new Vector3 (Times.transform.Find ("hours").position.x, Times.transform.Find ("hours").position.y - 1.0f, 0f);
			TextLable.transform.SetParent (rect.transform);
			// No target position is given, so this move serves as a 1.5-second pause while the
			// hours label shows, then calls addRectManager.
			iTween.MoveTo (Times, iTween.Hash ("easeType", "linear", "time", 1.5f, "oncomplete", "addRectManager", "onCompleteTarget", this.gameObject));
		}
		else if (m_currentLevel == 1)
		{
			Times = Instantiate (TimeDPrefab);
			Times.transform.position = new Vector3 (-5.23f, -1.65f, 0f);
			Times.transform.SetParent (rect.transform);
			hourArray.Clear ();
			minuteArray.Clear ();
			secondArray.Clear ();
			ReplaceTheDigital (Times.transform.Find ("hours").gameObject, hour);
			ReplaceTheDigital (Times.transform.Find ("minutes").gameObject, minute);
			ReplaceTheDigital (Times.transform.Find ("seconds").gameObject, second);

			TextLable = Instantiate (TextLablePrefab);
			TextLable.transform.Find ("text").Find ("hours").gameObject.SetActive (true);
			TextLable.transform.position = new Vector3 (Times.transform.Find ("hours").position.x, Times.transform.Find ("hours").position.y - 1.0f, 0f);
			TextLable.transform.SetParent (rect.transform);
			iTween.MoveTo (Times, iTween.Hash ("easeType", "linear", "time", 1.5f, "oncomplete", "addRectManager", "onCompleteTarget", this.gameObject));
		}
		else if (m_currentLevel == 2)
		{
			Times = Instantiate (TimeDPrefab);
			Times.transform.position = new Vector3 (-5.23f, -1.65f, 0f);
			Times.transform.SetParent (rect.transform);
			hourArray.Clear ();
			minuteArray.Clear ();
			secondArray.Clear ();
			ReplaceTheDigital (Times.transform.Find ("hours").gameObject, hour);
			ReplaceTheDigital (Times.transform.Find ("minutes").gameObject, minute);
			ReplaceTheDigital (Times.transform.Find ("seconds").gameObject, second);

			// At level 2 the fields become clickable as soon as they are built.
			Times.transform.Find ("hours").gameObject.AddComponent<OnMouseAction>();
			Times.transform.Find ("minutes").gameObject.AddComponent<OnMouseAction>();
			Times.transform.Find ("seconds").gameObject.AddComponent<OnMouseAction>();
		}
	}

	/// <summary>
	/// Moves the intro label to the minutes field. Level 0 then ends the intro in addRectManager2,
	/// and level 1 goes through addRectManager1 to label seconds first.
	/// </summary>
	private void addRectManager()
	{
		TextLable.transform.Find ("text").Find ("hours").gameObject.SetActive (false);
		TextLable.transform.Find ("text").Find ("minutes").gameObject.SetActive (true);
		TextLable.transform.position = new Vector3 (Times.transform.Find ("minutes").position.x, Times.transform.Find ("minutes").position.y - 1.0f, 0f);

		if (m_currentLevel == 0)
			iTween.MoveTo (TextLable, iTween.Hash ("easeType", "linear", "time", 1.5f, "oncomplete", "addRectManager2", "onCompleteTarget", this.gameObject));
		else
			iTween.MoveTo (TextLable, iTween.Hash ("easeType", "linear", "time", 1.5f, "oncomplete", "addRectManager1", "onCompleteTarget", this.gameObject));
	}

	private void addRectManager1()
	{
		TextLable.transform.Find ("text").Find ("minutes").gameObject.SetActive (false);
		TextLable.transform.Find ("text").Find ("seconds").gameObject.SetActive (true);
		TextLable.transform.position = new Vector3 (Times.transform.Find ("seconds").position.x, Times.transform.Find ("seconds").position.y - 1.0f, 0f);

		iTween.MoveTo (TextLable, iTween.Hash ("easeType", "linear", "time", 1.5f, "oncomplete", "addRectManager2", "onCompleteTarget", this.gameObject));
	}

	/// <summary>
	/// Ends the intro: the label is removed, the fields get click handlers (seconds only at level
	/// 1), and the prompt for the asked-for field is shown.
	/// </summary>
	private void addRectManager2()
	{
		Destroy (TextLable);
		Times.transform.Find ("hours").gameObject.AddComponent<OnMouseAction>();
		Times.transform.Find ("minutes").gameObject.AddComponent<OnMouseAction>();
		if(m_currentLevel == 1)
			Times.transform.Find ("seconds").gameObject.AddComponent<OnMouseAction>();
		if (pointer == Pointers.H)
			RLable.transform.Find ("hours").gameObject.SetActive (true);
		if (pointer == Pointers.M)
			RLable.transform.Find ("minutes").gameObject.SetActive (true);
		if (pointer == Pointers.S)
			RLable.transform.Find ("seconds").gameObject.SetActive (true);
	}

	private void setText()
	{
		TextLable.transform.Find ("lab").gameObject.SetActive (false);
		// From here TextLable points at the "text" child, so the following moves and the red
		// colouring in MoveText act on it.
		TextLable = TextLable.transform.Find ("text").gameObject;
		m_tip.transform.Find ("car").SetParent (Times.transform);
		iTween.ScaleTo (TextLable, iTween.Hash ("x", 2.0f, "y", 2.0f, "easeType", "linear", "time", 0.5));
		iTween.MoveTo (TextLable, iTween.Hash ("x", RLable.transform.Find ("hours").position.x, "y", RLable.transform.Find ("hours").position.y - 1.1f, "easeType", "linear", "time", 0.5));
		// A move with only a time on this object acts as a 0.75-second timer that then calls
		// MoveText.
		iTween.MoveTo (this.gameObject, iTween.Hash ("time", 0.75, "oncomplete", "MoveText", "onCompleteTarget", this.gameObject));
	}

	IEnumerator MoveText()
	{
		if(m_currentTestIsCorrect)
		{
			iTween.MoveTo(TextLable, iTween.Hash("y", RLable.transform.Find("hours").position.y + 0.14f, "easeType", "linear", "time", 0.2));

			m_currentTest ++;
			// For example, after the third correct answer the progress is 3/7, about 0.43.
			float percentage = (float)m_currentTest/(float)m_maxTest;
			UpdateStatusBarOnSuccess(percentage);
			// The clock slides off to x = 11 before playerGo finishes the round.
			iTween.MoveTo(Times, iTween.Hash("x",11.0f,"easeType", "linear", "time", 2f, "oncomplete","playerGo", "onCompleteTarget", this.gameObject));
		}
		else 
		{
			// All three children are coloured, but only the one for the clicked field was
			// activated.
			TextLable.transform.Find ("hours").GetComponent<SpriteRenderer> ().color = Color.red;
			TextLable.transform.Find ("minutes").GetComponent<SpriteRenderer> ().color = Color.red;
			TextLable.transform.Find ("seconds").GetComponent<SpriteRenderer> ().color = Color.red;
			yield return new WaitForSeconds (0.25f);
			iTween.MoveBy(TextLable, iTween.Hash("y",0.5f,"easeType", "linear", "time", 0.2));
			yield return new WaitForSeconds (0.2f);
			// After the first 0.5 rise, the loop goes up, down, up, down, ending 1.0 above where
			// it started. Each step waits 0.21 s so one 0.2 s move ends before the next begins.
			for (int i = 0; i < 4; i++) 
			{
				if (i % 2 == 0)
				{
					iTween.MoveBy (TextLable, iTween.Hash ("y", 0.5f, "easeType", "linear", "time", 0.2));
				} 
				else 
				{
                    iTween.MoveBy(TextLable, iTween.Hash("y", -0.5f, "easeType", "linear", "time", 0.2));
				}
                yield return new WaitForSeconds(0.21f);
			}
            // The label drops to the bottom edge of the player's renderer bounds plus 0.43.
            iTween.MoveTo(TextLable, iTween.Hash("y", p_player.transform.position.y - p_player.GetComponent<Renderer>().bounds.size.y / 2.0f + 0.43f, "easeType", "linear", "time", 0.5, "oncomplete", "playerGo", "onCompleteTarget", this.gameObject));
		}
	}

	/// <summary>
	/// Adds digit sprites under a field and records them in that field's list. Values of 10 and up
	/// put the tens digit at x = -0.3 and the ones digit at +0.3, so 42 shows 4 then 2. Below 10,
	/// the digit goes at +0.3; minutes and seconds get a leading 0 at -0.3 (7 shows as 07), while
	/// hours show a single digit.
	/// </summary>
	void ReplaceTheDigital(GameObject obj, int num)
	{
		GameObject temp;

		if (num < 10) 
		{
			
			temp = Instantiate (NumsArray [num]);
			temp.transform.SetParent (obj.transform);
			temp.transform.localPosition = new Vector3 (0.3f, 0f, 0f);
			if(obj.name == "hours")
				hourArray.Add (temp);
			if(obj.name == "minutes")
				minuteArray.Add (temp);

			if (obj.name == "minutes") 
			{
				temp = Instantiate (NumsArray [0]);
				temp.transform.SetParent (obj.transform);
				temp.transform.localPosition = new Vector3 (-0.3f, 0f, 0f);
				minuteArray.Add (temp);
			}

			// For seconds, the ones digit is added to the list only here, since the shared adds
			// above cover just hours and minutes.
			if (obj.name == "seconds") 
			{
				secondArray.Add (temp);
				temp = Instantiate (NumsArray [0]);
				temp.transform.SetParent (obj.transform);
				temp.transform.localPosition = new Vector3 (-0.3f, 0f, 0f);
				secondArray.Add (temp);
			}
		} 
		else 
		{
			temp = Instantiate (NumsArray [num / 10]);
			temp.transform.SetParent (obj.transform);
			temp.transform.localPosition = new Vector3 (-0.3f, 0f, 0f);
			if(obj.name == "hours")
				hourArray.Add (temp);
			if(obj.name == "minutes")
				minuteArray.Add (temp);
			if(obj.name == "seconds")
				secondArray.Add (temp);
			
			temp = Instantiate (NumsArray [num % 10]);
			temp.transform.SetParent (obj.transform);
			temp.transform.localPosition = new Vector3 (0.3f, 0f, 0f);

			if(obj.name == "hours")
				hourArray.Add (temp);
			if(obj.name == "minutes")
				minuteArray.Add (temp);
			if(obj.name == "seconds")
				secondArray.Add (temp);
		}
	}

	void playerGo()
	{
		if (m_currentTestIsCorrect) 
		{
			Finish ();
		} 
		else 
		{
			// On a wrong answer the beacon is moved and the clock slides to x = -0.85 before
			// Finish reports the failure.
			p_beaconMiddle.transform.position = new Vector3 (-4.7f, 0f, 0f);
			iTween.MoveTo (Times, iTween.Hash ("x", -0.85f, "easeType", "linear", "time", 1f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
		}
	}
}
