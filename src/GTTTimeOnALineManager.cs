/*
 * Runs a seven-question clock-reading exercise: a clock shows a time and the player picks the
 * matching label from four buttons. InitGameVariables draws every question's time and four options
 * up front, and BuildSectionUI sets the clock hands and lays out the buttons for m_currentTest.
 * Input goes through MouseActions to MouseDown, which copies the clock's hands set to the picked
 * time; MoveTime then slides them onto the clock, reddens wrong hands and calls Finish.
 * Per-question objects are parented to m_parent, so NewTest can remove them with one Destroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GTTTimeOnALineManager : SectionManager {

	private GameObject m_parent;

	private GameObject m_walkingPath;	//走路的小路

	private GameObject m_Time;
	private GameObject m_dot;
	private GameObject m_Hours;
	private GameObject m_Minutes;

	private GameObject m_iosClickObj;
	private GameObject m_clickObj;

	/// <summary>
	/// Indexes the per-question arrays; only Finish advances it, and only after a correct answer.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Set true by each BuildSectionUI and cleared by a wrong pick or a redo; Finish reads it to
	/// choose success or failure.
	/// </summary>
	private bool m_currentTestIsCorrect;

	/// <summary>
	/// Set by MouseDown and cleared only by NewTest, so MouseActions ignores all input while the
	/// picked hands animate.
	/// </summary>
	private bool m_duringAnimation;

	private int m_currentLevel;
	private int[] m_hour;
	private int[] m_minute;
	/// <summary>
	/// Entry [i][k] of these two arrays gives the hour and minute printed on button k of question
	/// i.
	/// </summary>
	private int[][] m_hourButtonNun;
	private int[][] m_minuteButtonNun;

	private GameObject m_walkingPathPrefab;
	private GameObject m_TimePerfab;
	private GameObject m_buttonPrefab;
	private GameObject m_BK;

	/// <summary>
	/// BuildSectionUI adds to this list and indexes it from 0 to 3, so it must be empty before each
	/// build; MouseDown and NewTest clear it.
	/// </summary>
	private List<GameObject> m_button=new List<GameObject>();

	//Total number of tests.
	private int m_maxTest = 7;

	// Use this for initialization
	void Start () {
		BuildCommonUI();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}

	protected override void LoadAssetBundle () {
		//字体资源
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;

		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_WalkingPath");
		m_TimePerfab = p_assetBundle.LoadAsset<GameObject> ("TimeLine");
		// The clock prefab has numeral children named "1" to "12", and each gets the Chinese font
		// and its material.
		for (int i = 1; i <= 12; i++) {
			m_TimePerfab.transform.Find (i.ToString ()).GetComponent<TextMesh> ().font = chineseFont;
			m_TimePerfab.transform.Find (i.ToString ()).GetComponent<MeshRenderer> ().material  = chineseFont.material; 
		}
		m_buttonPrefab=p_assetBundle.LoadAsset<GameObject> ("Section1_button");
		m_buttonPrefab.transform.Find ("text").GetComponent<TextMesh> ().font = chineseFont;
		m_buttonPrefab.transform.Find ("text").GetComponent<MeshRenderer> ().material = chineseFont.material; 

		m_BK = p_assetBundle.LoadAsset<GameObject> ("BGx");
	}

	protected override void InitGameVariables () {
		m_currentLevel=GameController.Instance.currentLevel;

		m_hour = new int[m_maxTest];
		m_minute = new int[m_maxTest];
		m_hourButtonNun = new int[m_maxTest][];
		m_minuteButtonNun = new int[m_maxTest][];
		for (int i = 0; i < m_maxTest; i++) {
			// The integer Range excludes its upper bound, so hours run from 1 to 12.
			m_hour [i] = UnityEngine.Random.Range (1, 13);
			if(m_currentLevel==0){
				m_minute[i]=0;
			}else if(m_currentLevel==1){
				// Integer division snaps to the half hour: a draw of 47 gives 47/30*30 = 30, and a
				// draw of 12 gives 0.
				m_minute[i]=UnityEngine.Random.Range(0,60)/30*30;
			}else if(m_currentLevel==2 || m_currentLevel==3){
				m_minute[i]=UnityEngine.Random.Range(0,6)*10;
			}else{
				// Range(0,6)*5 yields 0, 5, 10, 15, 20 or 25.
				m_minute[i]=UnityEngine.Random.Range(0,6)*5;
			}
			m_hourButtonNun[i]=new int[4];
			m_minuteButtonNun[i]=new int[4];
			// r is the slot that will hold the correct answer. re picks what the wrong options
			// vary: below 5 the hour, otherwise the minute; levels 0 to 2 always vary the hour,
			// level 3 always the minute, and higher levels draw re from 0 to 9.
			int r=UnityEngine.Random.Range(0,4);
			int re=(m_currentLevel<3?0:UnityEngine.Random.Range(0,10));
			if(m_currentLevel==3){
				re=10;
			}
			for (int T = 0; T < 4; T++) {
				if (m_currentLevel == 0) {
					m_hourButtonNun [i] [T] = UnityEngine.Random.Range (1, 13);
					for (int j = 0; j < T; j++) {
						// A draw equal to an earlier slot or to the correct hour steps T back so
						// the loop's T++ redraws that slot.
						if (m_hourButtonNun [i] [j] == m_hourButtonNun [i] [T]||m_hourButtonNun[i][T]==m_hour[i]) {
							T--;
						}
					}
					m_minuteButtonNun [i] [T] = 0;
				} else if (m_currentLevel == 1) {
					m_hourButtonNun [i] [T] = UnityEngine.Random.Range (1, 13);
					for (int j = 0; j < T; j++) {
						if (m_hourButtonNun [i] [j] == m_hourButtonNun [i] [T]||m_hourButtonNun[i][T]==m_hour[i]) {
							T--;
						}
					}
					m_minuteButtonNun [i] [T] = m_minute [i];
				} else if (m_currentLevel == 2) {
						m_hourButtonNun [i] [T] = UnityEngine.Random.Range (1, 13);
						for (int j = 0; j < T; j++) {
							if (m_hourButtonNun [i] [j] == m_hourButtonNun [i] [T]||m_hourButtonNun[i][T]==m_hour[i]) {
								T--;
							}
						}
						m_minuteButtonNun [i] [T] = m_minute [i];
				} else if(m_currentLevel==3){
						// Level 3 keeps the correct hour on every button and varies only the
						// minute, in steps of 10.
						m_minuteButtonNun [i] [T] = UnityEngine.Random.Range (0, 6)*10;
						for (int j = 0; j < T; j++) {
							if (m_minuteButtonNun [i] [j] == m_minuteButtonNun [i] [T]||m_minuteButtonNun[i][T]==m_minute[i]) {
								T--;
							}
						}
						m_hourButtonNun [i] [T] = m_hour [i];
				}
				else {
					if(re<5){
						m_hourButtonNun [i] [T] = UnityEngine.Random.Range (1, 13);
						for (int j = 0; j < T; j++) {
							if (m_hourButtonNun [i] [j] == m_hourButtonNun [i] [T]||m_hourButtonNun[i][T]==m_hour[i]) {
								T--;
							}
						}
						m_minuteButtonNun [i] [T] = m_minute [i];
					}else{
						m_minuteButtonNun [i] [T] = UnityEngine.Random.Range (0,6)*5;
						for (int j = 0; j < T; j++) {
							if (m_minuteButtonNun [i] [j] == m_minuteButtonNun [i] [T]||m_minuteButtonNun[i][T]==m_minute[i]) {
								T--;
							}
						}
						m_hourButtonNun[i][T]=m_hour[i];
					}
				}
			}

			// The other field of each option already equals the correct one, so this write makes
			// slot r read the exact time. Example: level 4 with 8:15, re = 7 and r = 2 gives
			// options like 8:05, 8:25, 8:00, and slot 2 becomes 8:15.
			if (r == 0) {
				if(re<5){
					m_hourButtonNun[i][0]=m_hour[i];
				}else{
					m_minuteButtonNun[i][0]=m_minute[i];
				}

			} else if (r == 1) {
				if(re<5){
					m_hourButtonNun[i][1]=m_hour[i];
				}else{
					m_minuteButtonNun[i][1]=m_minute[i];
				}
			} else if (r == 2) {
				if(re<5){
					m_hourButtonNun[i][2]=m_hour[i];
				}else{
					m_minuteButtonNun[i][2]=m_minute[i];
				}
			} else {
				if(re<5){
					m_hourButtonNun[i][3]=m_hour[i];
				}else{
					m_minuteButtonNun[i][3]=m_minute[i];
				}
			}
			// If more than one button shows the correct time, or this question repeats the
			// previous one, i-- redraws the whole question.
			int re2 = 0;
			for (int j = 0; j < 4; j++) {
				if (m_hourButtonNun [i] [j] == m_hour [i] && m_minuteButtonNun [i] [j] == m_minute [i]) {
					re2++;
				}
			}
			if ((i > 0 && m_hour [i] == m_hour [i - 1] && m_minute [i] == m_minute [i - 1])||re2>1) {
				i--;
			}
		}
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite;
	}

	protected override void BuildSectionUI () {
		//使用ios的时候添加的配置
		ChangeiOSConfirmButton(false);

		// The walking path and the clock are created once and reused, while m_parent is new on
		// each build.
		if (!m_walkingPath) {
			m_walkingPath = Instantiate (m_walkingPathPrefab);
			m_walkingPath.transform.position = new Vector3 (0f, -5.5f, 0f);
		}
		m_currentTestIsCorrect = true;

		m_parent = new GameObject ("parent");
		if (!m_Time) {
			//时钟
			m_Time = Instantiate (m_TimePerfab);
			m_Time.transform.position = new Vector3 (0f, 2f);

		}

		// The minute hand turns 6 degrees per minute and the hour hand 30 degrees per hour plus
		// 0.5 per minute; for 3:30 the minute hand goes to 180 and the hour hand to 360-90-15 =
		// 255.
		m_Time.transform.Find ("minutes").localEulerAngles=new Vector3(0,0,360-m_minute[m_currentTest]*6);
		m_Time.transform.Find ("hours").localEulerAngles=new Vector3(0,0,360-m_hour[m_currentTest]*30-m_minute[m_currentTest]*0.5f);
		//创建时间选项按钮
		for(int i=0;i<4;i++){
			m_button.Add(Instantiate(m_buttonPrefab));
			// The four buttons sit at x = -4.5, -1.5, 1.5 and 4.5.
			m_button [i].transform.position = new Vector3(-4.5f+i*3,-2.5f);
			m_button [i].transform.SetParent (m_parent.transform);
			m_button[i].transform.Find("text").GetComponent<TextMesh>().text=m_hourButtonNun[m_currentTest][i] + ":" + (m_minuteButtonNun[m_currentTest][i]<10?"0"+m_minuteButtonNun[m_currentTest][i]:m_minuteButtonNun[m_currentTest][i].ToString());
			// The name repeats the zero-padded "h:mm" label because SetTime parses it back into
			// hour and minute.
			m_button[i].name=m_hourButtonNun[m_currentTest][i] + ":" + (m_minuteButtonNun[m_currentTest][i]<10?"0"+m_minuteButtonNun[m_currentTest][i]:m_minuteButtonNun[m_currentTest][i].ToString());
		}
		p_player.transform.position = new Vector3 (-9, -3.7f, 0f);
	}

	protected override void MouseActions (GameObject sender, string eventString) {
		if (m_duringAnimation) {
			return;
		}
		base.MouseActions (sender, eventString);
		if (p_blocked) {
			return;
		}
		// The redo check comes before the status-bar return, so it still runs if p_redo is a child
		// of the status bar.
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		// On tablets "down" only highlights and remembers the button; the pick happens on "up",
		// and moving off the button first cancels it.
		if (ResourceManager.Instance.isTablet) {
			if (sender != p_iOSConfirmButton) {
				if (eventString == "down") {
					if (m_iosClickObj) {
						MouseExit (m_iosClickObj);
					}
					m_iosClickObj = sender;
					MouseEnetr (sender);
				}
				if (eventString == "exit") {
					if (m_iosClickObj == sender) {
						MouseExit (m_iosClickObj);
						m_iosClickObj = null;
					}
				}
				if (eventString == "up") {
					if (m_iosClickObj) {
						MouseDown (m_iosClickObj);
						m_iosClickObj = null;
					}
				}
			}
		} else {
			if (eventString == "enter") {
				MouseEnetr (sender);
			} else if (eventString == "exit") {
				MouseExit (sender);
			} else if (eventString == "down") {
				MouseDown (sender);
			}
		}

	}

	void MouseEnetr(GameObject sender){
		sender.transform.Find ("enter").gameObject.SetActive (true);
	}

	void MouseExit(GameObject sender){
		sender.transform.Find ("enter").gameObject.SetActive (false);
	}

	void MouseDown(GameObject sender){
		m_duringAnimation = true;

		//让所有按钮失效
		for (int i = 0; i < m_button.Count; i++) {
			// Removing the collider and mouse handler stops further clicks; only the picked button
			// is kept, as the source position for the copied hands.
			Destroy (m_button [i].GetComponent<BoxCollider2D> ());
			Destroy (m_button [i].GetComponent<OnMouseAction> ());
			if (m_button [i] != sender) {
				Destroy (m_button [i]);
			}
		}
		m_button.Clear ();
		m_clickObj = sender;
		SetTime ();
	}
		

	protected override void NewTest () {
		if (m_parent) {
			// Destroying m_parent also removes the picked button and the copied hands, since
			// SetTime parents them there.
			Destroy (m_parent);
		}
		m_button.Clear ();
		m_duringAnimation = false;
		BuildSectionUI ();
	}


	// Redo current test
	private void RedoCurrentTest () {
		// The flag is cleared after the rebuild, because BuildSectionUI sets it to true.
		NewTest ();
		m_currentTestIsCorrect = false;
	}

	private void Finish () {
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// Progress is the fraction of questions solved, e.g. 3/7 ≈ 0.43 after the third
			// correct answer; on failure m_currentTest stays, so the next build shows the same
			// time again.
			float progress = (float)m_currentTest / m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (progress);
		} else {
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	void SetTime(){
		// A name such as "7:05" gives H = 7 and M = 5.
		string[] clockString=m_clickObj.name.Split(':');
		int H=int.Parse(clockString[0]);
		int M=int.Parse(clockString[1]);
		// Copies of the clock's hand sprites start on the button, turned to the picked time with
		// the same angle formula as the clock.
		m_Hours=Instantiate(m_Time.transform.Find("hours").gameObject);
		m_Hours.transform.position=m_clickObj.transform.position;
		m_Hours.transform.eulerAngles=new Vector3(0,0,360-H*30-M*0.5f);
		m_Hours.transform.SetParent (m_parent.transform);


		m_Minutes = Instantiate (m_Time.transform.Find ("minutes").gameObject);
		m_Minutes.transform.position = m_clickObj.transform.position;
		m_Minutes.transform.eulerAngles = new Vector3 (0, 0, 360 - M * 6); 
		m_Minutes.transform.SetParent (m_parent.transform);

		m_dot = Instantiate (m_Time.transform.Find ("center").gameObject);
		m_dot.transform.position = m_clickObj.transform.position;
		m_dot.transform.SetParent (m_parent.transform);
		// The button fades out over 0.5 seconds while the copied hands appear in its place.
		iTween.ColorTo (m_clickObj, iTween.Hash ("a", 0, "easeType", "linear", "time", 0.5f));
		StartCoroutine (MoveTime (H, M));
	}

	System.Collections.IEnumerator MoveTime(int H,int M){
		// Waits for the fade, then slides the copied hands onto the clock over 1 second.
		yield return new WaitForSeconds(0.5f);
		iTween.MoveTo (m_Hours, iTween.Hash ("x", m_Time.transform.position.x, "y", m_Time.transform.position.y, "easeType", "linear", "time", 1f));
		iTween.MoveTo (m_Minutes, iTween.Hash ("x", m_Time.transform.position.x, "y", m_Time.transform.position.y, "easeType", "linear", "time", 1f));
		iTween.MoveTo (m_dot, iTween.Hash ("x", m_Time.transform.position.x, "y", m_Time.transform.position.y, "easeType", "linear", "time", 1f));
		//表针归位
		yield return new WaitForSeconds(1.1f);
		if(H!= m_hour [m_currentTest]||M!= m_minute [m_currentTest]){
			m_currentTestIsCorrect = false;
			if (H != m_hour [m_currentTest]) {
				m_Hours.GetComponent<SpriteRenderer> ().color = Color.red;
			}
			if (M != m_minute [m_currentTest]) {
				m_Minutes.GetComponent<SpriteRenderer> ().color = Color.red;
			}
			yield return new WaitForSeconds (0.5f);
			// Wrong hands turn red, then drop to y = -5.2 while rotating to -90 degrees.
			p_beaconMiddle.transform.position = new Vector3 (m_Hours.transform.position.x-0.5f, 0, 0);
			if (H != m_hour [m_currentTest]) {
				iTween.MoveTo (m_Hours, iTween.Hash ("y", -5.2f, "easeType", "linear", "time", 1));
				iTween.RotateTo (m_Hours, iTween.Hash ("z", -90f, "easeType","linear","time",1));
			}
			if (M != m_minute [m_currentTest]) {
				iTween.MoveTo (m_Minutes, iTween.Hash ("y", -5.2f, "easeType", "linear", "time", 1));
				iTween.RotateTo (m_Minutes, iTween.Hash ("z", -90f, "easeType","linear","time",1));
			}
		}
		if (m_currentTestIsCorrect) {
			Finish ();
		} else {
			// A wrong answer waits one more second so the falling hands can finish before Finish
			// runs.
			yield return new WaitForSeconds (1f);
			Finish ();
		}
	}
}
