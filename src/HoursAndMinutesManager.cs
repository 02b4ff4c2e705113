/*
 * Runs a clock-reading quiz in which a random time is drawn on a clock face, one hand is hidden
 * behind a question mark, and the player must pick the button naming that hand. Start loads the
 * prefabs, then newPuzzle draws the time and the hidden hand, and CreateScene builds everything
 * under a single "Rect" root so that NewTest can clear a test by destroying that root. A click in
 * MouseActions scores the answer and flies a copy of the chosen hand onto the clock through a
 * chain of iTween oncomplete callbacks: setText, then MoveText, and playerGo after a wrong pick,
 * ending in Finish. The field m_duringAnimation blocks input while these intro and answer
 * animations run. A failed or redone test rebuilds the same time and hand, because hour, minute,
 * second and pointer are kept.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HoursAndMinutesManager : SectionManager
{
	private GameObject m_walkingPath;
	private GameObject NumLable;
	private GameObject Timecalibration;
	private GameObject Hours;
	private GameObject Minutes;
	private GameObject Seconds;
	private GameObject RLable;
	private GameObject TextLable;
	private GameObject rect;
	private GameObject m_hourButton;
	private GameObject m_minuteButton;
	private GameObject m_secondButton;
	private GameObject Times;
	private GameObject m_tip;
	private GameObject m_iosClickObj;
	private int m_currentTest;
	/// <summary>
	/// Number of correct answers that make up the whole status bar; Finish divides the correct
	/// count by this.
	/// </summary>
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	private int m_currentLevel;
	private int hour;
	private int minute;
	private int second;
	private string m_setScene;
	/// <summary>
	/// Which hand is hidden on the current puzzle; an answer counts as correct when the chosen
	/// button's name matches it.
	/// </summary>
	private enum Pointers
	{
		H,
		M,
		S
	}
	private Pointers pointer;
	private Vector2 mouse;
	private GameObject m_walkingPathPrefab;
	private GameObject m_buttonPrefab;
	private GameObject TimecalibrationPrefab;
	private GameObject m_BK1;
	/// <summary>
	/// InitGameVariables reads m_BK1, so LoadAssetBundle must run before it.
	/// </summary>
	private void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest=0;
		BuildSectionUI();
	}
	/// <summary>
	/// Edits the loaded button and clock prefabs themselves, so every instance made later in
	/// CreateScene inherits the font and the second-hand colour.
	/// </summary>
	protected override void LoadAssetBundle(){
		Font charFont = ResourceManager.Instance.defaultChineseFont;
		m_walkingPathPrefab=p_assetBundle.LoadAsset<GameObject>("Section1_WalkingPath");
		m_buttonPrefab=p_assetBundle.LoadAsset<GameObject>("Section1_Button");

		m_buttonPrefab.transform.Find("text").GetComponent<TextMesh>().font=charFont;
		m_buttonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material=charFont.material;

		TimecalibrationPrefab=p_assetBundle.LoadAsset<GameObject>("Section1_SC");
		if(TimecalibrationPrefab.transform.Find("seconds")){
			TimecalibrationPrefab.transform.Find("seconds").GetComponent<SpriteRenderer>().color=new Color32(255,120,167,255);
		}
		m_BK1=p_assetBundle.LoadAsset<GameObject>("Section1_BGx1");
	}
	/// <summary>
	/// Starting as correct makes the first BuildSectionUI draw a fresh puzzle rather than rebuild
	/// one.
	/// </summary>
	protected override void InitGameVariables(){
		m_currentLevel=GameController.Instance.currentLevel;
		m_currentTestIsCorrect=true;
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite=m_BK1.GetComponent<SpriteRenderer>().sprite;
	}


	/// <summary>
	/// After a correct answer a new random time is drawn; after a wrong one or a redo, CreateScene
	/// rebuilds the previous time and hidden hand unchanged.
	/// </summary>
	protected override void BuildSectionUI(){
		ChangeiOSConfirmButton (false);

		if (m_currentTestIsCorrect){
			newPuzzle();
		}else{
			CreateScene();
		}
	}

	protected override void MouseActions(GameObject sender,string eventString)
	{	
		// Ignores all input while a hand is flying or an intro walkthrough is playing.
		if(m_duringAnimation){
			return;
		}
		base.MouseActions(sender,eventString);

		if (p_blocked){
			return;
		}
		
		if ((sender == p_redo) && (eventString == "down"))
		{
			RedoCurrentTest();
		}
		if (sender.transform.parent == p_statusBar.transform){
			return;
		}
		// On tablets there is no hover, so a press only selects and highlights a button, and
		// releasing the pointer while a selection remains submits it.
		if(ResourceManager.Instance.isTablet){
			if (sender != p_iOSConfirmButton){
				// A new press moves the highlight from any earlier selection to this button.
				if (eventString == "down")
				{
					if(m_iosClickObj){
						m_iosClickObj.transform.Find("enter").gameObject.SetActive(false);
					}
					m_iosClickObj=sender;
					sender.transform.Find("enter").gameObject.SetActive(true);
				}
				// Dragging off the selected button cancels the selection, so the next release
				// submits nothing.
				if (eventString == "exit"){
					if(m_iosClickObj==sender){
						m_iosClickObj.transform.Find("enter").gameObject.SetActive(false);
						m_iosClickObj=null;
					}
				}
				if((eventString == "up")&& m_iosClickObj){
					if (pointer==Pointers.H&&m_iosClickObj.name=="hours"){
						m_currentTestIsCorrect=true;
					}else if (pointer==Pointers.M&&m_iosClickObj.name=="minutes"){
						m_currentTestIsCorrect=true;
					}else if (pointer==Pointers.S&&m_iosClickObj.name=="seconds"){
						m_currentTestIsCorrect=true;
					}else{
						m_currentTestIsCorrect=false;
					}
					// Blocks further input until the answer animation ends and NewTest clears it.
					m_duringAnimation=true;	
					GameObject tipW=null;
					// Copies the clock hand that matches the chosen button, so the player sees the
					// hand they picked.
					if(m_iosClickObj==m_hourButton){
						tipW=Instantiate(Hours);
					}
					if(m_iosClickObj==m_minuteButton){
						tipW=Instantiate(Minutes);
					}
					if(m_iosClickObj==m_secondButton){
						tipW=Instantiate(Seconds);
					}
					tipW.transform.position=sender.transform.position;
					// Lays the copy flat at -90 degrees; setText later turns it to the hidden
					// hand's angle.
					tipW.transform.eulerAngles=new Vector3(0, 0, -90);
					Destroy(m_hourButton);
					Destroy(m_minuteButton);
					if(m_secondButton){
						Destroy(m_secondButton);
						Seconds.transform.Find("tip").gameObject.SetActive(false);
					}
					tipW.GetComponent<SpriteRenderer>().enabled=true;
					tipW.transform.Find("tip").gameObject.SetActive(false);
					Hours.transform.Find("tip").gameObject.SetActive(false);
					Minutes.transform.Find("tip").gameObject.SetActive(false);
					// The flying copy is kept in m_hourButton; setText and MoveText animate
					// whatever this field holds.
					m_hourButton=tipW;
					// Parenting under rect lets NewTest destroy the copy along with the rest of
					// the scene.
					m_hourButton.transform.SetParent(rect.transform);
					m_hourButton.SetActive(true);
					// The hash gives no target position; it serves to call setText once the 0.25
					// second tween completes.
					iTween.MoveTo(m_hourButton, iTween.Hash("easeType", "linear","time", 0.25,"oncomplete","setText","onCompleteTarget", gameObject));
					ChangeiOSConfirmButton (false);
					m_iosClickObj=null;
				}
			}
		}
		else{
			// With a mouse, enter and exit only toggle the hover highlight, and a press submits at
			// once.
			if (eventString == "enter")
			{
				sender.transform.Find("enter").gameObject.SetActive(true);
			}
			if (eventString == "exit"){
				sender.transform.Find("enter").gameObject.SetActive(false);
			}
			if (eventString == "down")
			{	
				if (pointer==Pointers.H&&sender.name=="hours"){
					m_currentTestIsCorrect=true;
				}else if (pointer==Pointers.M&&sender.name=="minutes"){
					m_currentTestIsCorrect=true;
				}else if (pointer==Pointers.S&&sender.name=="seconds"){
					m_currentTestIsCorrect=true;
				}else{
					m_currentTestIsCorrect=false;
				}
				m_duringAnimation=true;	
				GameObject tip=null;				
				if(sender==m_hourButton){
					tip=Instantiate(Hours);
					Destroy(m_minuteButton);
				}
				if(sender==m_minuteButton){
					tip=Instantiate(Minutes);
				}
				if(sender==m_secondButton){
					tip=Instantiate(Seconds);
				}

				tip.transform.position=sender.transform.position;
				tip.transform.eulerAngles=new Vector3(0, 0, -90);
				
				Destroy(m_hourButton);
				Destroy(m_minuteButton);

				if(m_secondButton){
					Destroy(m_secondButton);
					Seconds.transform.Find("tip").gameObject.SetActive(false);
				}
				
				tip.GetComponent<SpriteRenderer>().enabled=true;
				tip.transform.Find("tip").gameObject.SetActive(false);
				Hours.transform.Find("tip").gameObject.SetActive(false);
				Minutes.transform.Find("tip").gameObject.SetActive(false);
				
				m_hourButton=tip;
				m_hourButton.transform.SetParent(rect.transform);
				m_hourButton.SetActive(true);
				iTween.MoveTo(m_hourButton, iTween.Hash("easeType", "linear","time", 0.25,"oncomplete","setText","onCompleteTarget", gameObject));
			}
		}
	}
	/// <summary>
	/// Clears the previous test's scene and reopens input before building the next one.
	/// </summary>
	protected override void NewTest()
	{
		if (rect){
			Destroy(rect);
		}
		m_duringAnimation=false;
		BuildSectionUI();
	}
	private void RedoCurrentTest()
	{
		// Marking the test as failed makes BuildSectionUI redraw the same puzzle instead of
		// drawing a new one.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	/// <summary>
	/// Only a correct answer advances the count; for example, a third correct answer reports 3 / 7,
	/// about 0.43, to the status bar.
	/// </summary>
	private void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			float successRatio = (float)m_currentTest / (float)m_maxTest;
			UpdateStatusBarOnSuccess(successRatio);
			UpdatePlayerOnSuccess();
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}


	/// <summary>
	/// Range with int bounds excludes the upper bound, so hour is 0 to 11 and minute and second are
	/// 0 to 59.
	/// </summary>
	private void newPuzzle(){
		hour= UnityEngine.Random.Range(0,12);
		minute= UnityEngine.Random.Range(0,60);
		second= UnityEngine.Random.Range(0,60);
		int p;
		p = UnityEngine.Random.Range(1,16);        //1~15
		// Levels 0 and 1 hide only the hour or minute hand: p of 1 to 8 hides the hour hand (8 of
		// 15 cases) and 9 to 15 the minute hand (7 of 15).
		if (m_currentLevel<2){
			if(p<9){
				pointer=Pointers.H;
			}else{
				pointer=Pointers.M;
			}
		}else{
			// Higher levels split the 15 values evenly, five each for the hour, minute and second
			// hands.
			if(p<6){     //  1~5
				pointer=Pointers.H;
			}else if(p<11){  //6~10
				pointer=Pointers.M;
			}else{ //11~15
				pointer=Pointers.S;
			}
		}
		CreateScene();
	}
	/// <summary>
	/// Builds one test from the stored hour, minute, second and pointer, so calling it again
	/// reproduces the same clock.
	/// </summary>
	private void CreateScene()
	{
		// Every object of the test is parented under this root so NewTest can remove it all at
		// once.
		rect=new GameObject("Rect");

		p_player.transform.position=new Vector3(-7f,-4f,0);
		m_walkingPath=Instantiate(m_walkingPathPrefab);
		m_walkingPath.transform.position=new Vector3(0,-5.5f,0);	
		m_walkingPath.transform.SetParent(rect.transform);
		
		Timecalibration=Instantiate(TimecalibrationPrefab);
		Timecalibration.transform.position=new Vector3(-3f,1.65f,0);
		Timecalibration.transform.SetParent(rect.transform);
		
		m_hourButton=Instantiate(m_buttonPrefab);
		m_hourButton.name="hours";
		m_hourButton.transform.SetParent(rect.transform);
		m_hourButton.transform.position=new Vector3(4,2.5f);

		m_hourButton.transform.Find("text").GetComponent<TextMesh>().text="时针";

		m_minuteButton=Instantiate(m_buttonPrefab);
		m_minuteButton.name="minutes";
		m_minuteButton.transform.SetParent(rect.transform);
		m_minuteButton.transform.position=new Vector3(4,0.5f);

		m_minuteButton.transform.Find("text").GetComponent<TextMesh>().text="分针";
		// The second-hand button appears only above level 1, matching the only levels where
		// newPuzzle can hide that hand.
		if(m_currentLevel>1){
			m_secondButton=Instantiate(m_buttonPrefab);
			m_secondButton.name="seconds";
			m_secondButton.transform.SetParent(rect.transform);
			m_secondButton.transform.position=new Vector3(4,-1.5f);

			m_secondButton.transform.Find("text").GetComponent<TextMesh>().text="秒针";
		}

		if(m_currentLevel<2){
			// The first three tests of level 0 play a walkthrough: buttons stay hidden and input
			// stays blocked until addRectManager2 finishes.
			if(m_currentTest<3&&m_currentLevel==0){
				m_duringAnimation=true;
				
				Minutes=Timecalibration.transform.Find("minutes").gameObject;
				Minutes.name="minutes";
				Minutes.transform.position=Timecalibration.transform.position;
				// Angles count down from 360 to turn the hands clockwise; at 15 minutes 30 seconds
				// this gives 360 - 90 - 3 = 267 degrees.
				Minutes.transform.localEulerAngles = new Vector3(0, 0, 360-minute*6-second*0.1f);
				Minutes.transform.SetParent(rect.transform);
				Minutes.transform.Find("tip").gameObject.SetActive(false);
				
				Hours=Timecalibration.transform.Find("hours").gameObject;
				Hours.name="hours";
				Hours.transform.position=Timecalibration.transform.position;
				// The hour hand also moves half a degree per minute; at 3:30 it sits at 360 - 90 -
				// 15 = 255 degrees.
				Hours.transform.localEulerAngles = new Vector3(0, 0, 360-hour*30-minute*0.5f);
				Hours.transform.SetParent(rect.transform);
				
				m_hourButton.SetActive(false);
				m_minuteButton.SetActive(false);
				// The hour hand's tip, left visible, labels it for 1.5 seconds before
				// addRectManager moves on to the minute hand.
				iTween.MoveTo(Hours, iTween.Hash("easeType", "linear","time", 1.5f,"oncomplete","addRectManager","onCompleteTarget", gameObject));
			}else{
				Minutes=Timecalibration.transform.Find("minutes").gameObject;
				Minutes.name="minutes";
				Minutes.transform.position=Timecalibration.transform.position;
				Minutes.transform.localEulerAngles = new Vector3(0, 0, 360-minute*6-second*0.1f);
				Minutes.transform.SetParent(rect.transform);
				Minutes.transform.Find("tip").gameObject.SetActive(false);
				Hours=Timecalibration.transform.Find("hours").gameObject;
				Hours.name="hours";
				Hours.transform.position=Timecalibration.transform.position;
				Hours.transform.localEulerAngles = new Vector3(0, 0, 360-hour*30-minute*0.5f);
				Hours.transform.SetParent(rect.transform);
				Hours.transform.Find("tip").gameObject.SetActive(false);

				// The hidden hand loses its sprite and its tip shows a question mark in its place.
				if (pointer==Pointers.H){
					Hours.GetComponent<SpriteRenderer>().enabled=false;
					Hours.transform.Find("tip").gameObject.SetActive(true);
					Hours.transform.Find("tip").Find("text").GetComponent<TextMesh>().text="?\n";
				}
				if (pointer==Pointers.M){
					Minutes.GetComponent<SpriteRenderer>().enabled=false;
					Minutes.transform.Find("tip").gameObject.SetActive(true);
					Minutes.transform.Find("tip").Find("text").GetComponent<TextMesh>().text="?\n";
				}
				if (pointer==Pointers.S){
					Seconds.GetComponent<SpriteRenderer>().enabled=false;
					Seconds.transform.Find("tip").gameObject.SetActive(true);
					Seconds.transform.Find("tip").Find("text").GetComponent<TextMesh>().text="?\n";
				}
			}
			
		}else{
			// Level 2 repeats the walkthrough with the second hand for its first three tests,
			// handing over to Lv2.
			if(m_currentTest<3&&m_currentLevel==2){
				m_duringAnimation=true;
				Seconds=Timecalibration.transform.Find("seconds").gameObject;
				Seconds.SetActive(true);
				Seconds.name="seconds";
				Seconds.transform.position=Timecalibration.transform.position;
				// The second hand turns 6 degrees per second, so 30 seconds gives 360 - 180 = 180
				// degrees.
				Seconds.transform.localEulerAngles = new Vector3(0, 0, 360-second*6f);
				Seconds.transform.SetParent(rect.transform);
				Seconds.transform.Find("tip").gameObject.SetActive(false);
				
				Minutes=Timecalibration.transform.Find("minutes").gameObject;
				Minutes.name="minutes";
				Minutes.transform.position=Timecalibration.transform.position;
				Minutes.transform.localEulerAngles = new Vector3(0, 0, 360-minute*6-second*0.1f);
				Minutes.transform.SetParent(rect.transform);
				Minutes.transform.Find("tip").gameObject.SetActive(false);
				
				Hours=Timecalibration.transform.Find("hours").gameObject;
				Hours.name="hours";
				Hours.transform.position=Timecalibration.transform.position;
				Hours.transform.localEulerAngles = new Vector3(0, 0, 360-hour*30-minute*0.5f);
				Hours.transform.SetParent(rect.transform);
				m_hourButton.SetActive(false);
				m_minuteButton.SetActive(false);
				m_secondButton.SetActive(false);

				iTween.MoveTo(Hours, iTween.Hash("easeType", "linear","time", 1.5f,"oncomplete","Lv2","onCompleteTarget", gameObject));
				

			}else{
				Seconds=Timecalibration.transform.Find("seconds").gameObject;
				Seconds.SetActive(true);
				Seconds.name="seconds";
				Seconds.transform.position=Timecalibration.transform.position;
				Seconds.transform.localEulerAngles = new Vector3(0, 0, 360-second*6f);
				Seconds.transform.SetParent(rect.transform);
				Seconds.transform.Find("tip").gameObject.SetActive(false);
				
				Minutes=Timecalibration.transform.Find("minutes").gameObject;
				Minutes.name="minutes";
				Minutes.transform.position=Timecalibration.transform.position;
				Minutes.transform.localEulerAngles = new Vector3(0, 0, 360-minute*6-second*0.1f);
				Minutes.transform.SetParent(rect.transform);
				Minutes.transform.Find("tip").gameObject.SetActive(false);
				
				Hours=Timecalibration.transform.Find("hours").gameObject;
				Hours.name="hours";
				Hours.transform.position=Timecalibration.transform.position;
				Hours.transform.localEulerAngles = new Vector3(0, 0, 360-hour*30-minute*0.5f);
				Hours.transform.SetParent(rect.transform);
				Hours.transform.Find("tip").gameObject.SetActive(false);

				if (pointer==Pointers.H){
					Hours.GetComponent<SpriteRenderer>().enabled=false;
					Hours.transform.Find("tip").gameObject.SetActive(true);
					Hours.transform.Find("tip").Find("text").GetComponent<TextMesh>().text="?\n";
				}
				if (pointer==Pointers.M){
					Minutes.GetComponent<SpriteRenderer>().enabled=false;
					Minutes.transform.Find("tip").gameObject.SetActive(true);
					Minutes.transform.Find("tip").Find("text").GetComponent<TextMesh>().text="?\n";
				}
				if (pointer==Pointers.S){
					Seconds.GetComponent<SpriteRenderer>().enabled=false;
					Seconds.transform.Find("tip").gameObject.SetActive(true);
					Seconds.transform.Find("tip").Find("text").GetComponent<TextMesh>().text="?\n";
				}
			
			}
		}

		
	
	}
	/// <summary>
	/// Level-2 walkthrough: labels the minute hand, then the second hand, for 1.5 seconds each,
	/// then hides the chosen hand and shows all three buttons.
	/// </summary>
	private IEnumerator Lv2(){
		Minutes.transform.Find("tip").gameObject.SetActive(true);
		Hours.transform.Find("tip").gameObject.SetActive(false);
		yield return new WaitForSeconds(1.5f);
		Minutes.transform.Find("tip").gameObject.SetActive(false);
		Seconds.transform.Find("tip").gameObject.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		m_duringAnimation=false;
		Seconds.transform.Find("tip").gameObject.SetActive(false);
		if (pointer==Pointers.H){
			Hours.transform.Find("tip").gameObject.SetActive(true);
			Hours.transform.Find("tip").Find("text").GetComponent<TextMesh>().text="?\n";
			Hours.GetComponent<SpriteRenderer>().enabled=false;
		}
		if (pointer==Pointers.M){
			Minutes.transform.Find("tip").gameObject.SetActive(true);
			Minutes.transform.Find("tip").Find("text").GetComponent<TextMesh>().text="?\n";
			Minutes.GetComponent<SpriteRenderer>().enabled=false;
		}
		if (pointer==Pointers.S){
			Seconds.transform.Find("tip").gameObject.SetActive(true);
			Seconds.transform.Find("tip").Find("text").GetComponent<TextMesh>().text="?\n";
			Seconds.GetComponent<SpriteRenderer>().enabled=false;
		}
		m_hourButton.SetActive(true);
		m_minuteButton.SetActive(true);
		m_secondButton.SetActive(true);

	}
	/// <summary>
	/// Swaps the label from the hour hand to the minute hand; the position-free tween on this
	/// object is only a 1.5 second delay before addRectManager2.
	/// </summary>
	private void addRectManager(){
		Minutes.transform.Find("tip").gameObject.SetActive(true);
		Hours.transform.Find("tip").gameObject.SetActive(false);
		iTween.MoveTo(gameObject, iTween.Hash("easeType", "linear","time", 1.5f,"oncomplete","addRectManager2","onCompleteTarget", gameObject));
	}

	/// <summary>
	/// Ends the level-0 walkthrough by reopening input, marking the hidden hand and showing both
	/// buttons.
	/// </summary>
	private void addRectManager2(){
		m_duringAnimation=false;
		Minutes.transform.Find("tip").gameObject.SetActive(false);
		if (pointer==Pointers.H){
			Hours.transform.Find("tip").gameObject.SetActive(true);
			Hours.transform.Find("tip").Find("text").GetComponent<TextMesh>().text="?\n";
			Hours.GetComponent<SpriteRenderer>().enabled=false;
		}
		if (pointer==Pointers.M){
			Minutes.transform.Find("tip").gameObject.SetActive(true);
			Minutes.transform.Find("tip").Find("text").GetComponent<TextMesh>().text="?\n";
			Minutes.GetComponent<SpriteRenderer>().enabled=false;
		}
		m_hourButton.SetActive(true);
		m_minuteButton.SetActive(true);
	}

	/// <summary>
	/// Turns the flown copy to the hidden hand's angle and slides it onto the clock centre over one
	/// second, so a correct pick lands exactly over the question mark.
	/// </summary>
	private void setText(){
	
		if (pointer==Pointers.H){
			iTween.RotateTo(m_hourButton, iTween.Hash("z", Hours.transform.eulerAngles.z, "easeType", "linear","time", 1));
		}
		if (pointer==Pointers.M){
			iTween.RotateTo(m_hourButton, iTween.Hash("z", Minutes.transform.eulerAngles.z, "easeType", "linear","time", 1));
		}
		if (pointer==Pointers.S){
			iTween.RotateTo(m_hourButton, iTween.Hash("z", Seconds.transform.eulerAngles.z, "easeType", "linear","time", 1));
		}
		iTween.MoveTo(m_hourButton, iTween.Hash("x", Timecalibration.transform.position.x, "y", Timecalibration.transform.position.y, "easeType", "linear","time", 1));
		// This 1.1 second tween has no target; it waits just past the one-second moves before
		// calling MoveText.
		iTween.MoveTo(gameObject, iTween.Hash("time", 1.1f,"oncomplete","MoveText","onCompleteTarget", gameObject));
	}
	/// <summary>
	/// A wrong pick is tinted red, laid flat and dropped to the player's feet before Finish runs; a
	/// correct pick finishes at once.
	/// </summary>
	private void MoveText(){
		if (m_currentTestIsCorrect){
			Finish();
		}else{
			m_hourButton.GetComponent<SpriteRenderer>().color=Color.red;
			// Places the beacon just left of the dropped hand.
			p_beaconMiddle.transform.position=new Vector3(m_hourButton.transform.position.x-0.2f,0,0);
			iTween.RotateTo(m_hourButton, iTween.Hash("z", -90f, "easeType", "linear","time", 1));
			iTween.MoveTo(m_hourButton, iTween.Hash("y", p_player.transform.position.y-p_player.GetComponent<Renderer>().bounds.size.y/2, "easeType", "linear","time", 1,"oncomplete","playerGo","onCompleteTarget", gameObject));
		}
	}
	private void playerGo(){
		Finish();
	}
}
