/*
 * Runs a clock-reading round of seven questions. Each question has a random correct time and four
 * answer buttons, and the level sets the range of minutes and whether the wrong buttons differ by
 * hour or by minute. When a button is picked, copies of the clock's hands are set to that button's
 * time, moved onto the clock, and checked; wrong hands turn red and fall before the result is
 * reported. m_currentTest indexes every per-question array. Start must load the assets before
 * InitGameVariables, which reads the loaded background.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TimeToTheMinuteTimeOnALineManager : SectionManager {
	// Game Elements
	private GameObject m_parent; //记录所有生成物体的父物体
	private GameObject m_walkingPath;
	private GameObject m_Time;
	private GameObject m_dot; //中心的点
	private GameObject m_Hours;
	private GameObject m_Minutes;
	private GameObject m_iosClickObj = null;
	private GameObject m_clickObj = null;
	private List<GameObject> m_button = new List<GameObject> ();
	/// <summary>
	/// Sets the size of every per-question array and is the denominator of the progress bar in
	/// Finish.
	/// </summary>
	private int m_maxTest = 7;
	// Game Variables
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	private int m_currentLevel;
	private int[] m_hour; //正确的小时
	private int[] m_minute; //正确的分钟
	/// <summary>
	/// Indexed as [question][button], with four buttons per question.
	/// </summary>
	private int[][] m_hourButtonNun; //每个按钮的小时
	private int[][] m_minuteButtonNun; //每一个按钮的分钟

	// Prefabs
	private GameObject m_walkingPathPrefab;
	private GameObject m_TimePerfab;
	private GameObject m_buttonPrefab;
	private GameObject m_BK;

	private void Start() {
		BuildCommonUI ();
		// Must run before InitGameVariables, which reads m_BK, and before BuildSectionUI, which
		// instantiates the loaded prefabs.
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI();
	}

	protected override void LoadAssetBundle() {
		Font chinese = ResourceManager.Instance.defaultChineseFont;

		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject> ("Section1_WalkingPath");

		m_TimePerfab = p_assetBundle.LoadAsset<GameObject> ("TimeLine");

		// Sets the font on the children named "1" to "12" of the loaded prefab asset itself, so
		// every clock instantiated from it gets the font.
		for (int i = 1; i <= 12; i++) {
			m_TimePerfab.transform.Find (i.ToString ()).GetComponent<TextMesh> ().font = chinese;
			m_TimePerfab.transform.Find (i.ToString ()).GetComponent<MeshRenderer>().material = chinese.material;
		}

		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_button");
		m_buttonPrefab.transform.Find ("text").GetComponent<TextMesh> ().font = chinese;
		m_buttonPrefab.transform.Find ("text").GetComponent<MeshRenderer>().material = chinese.material;
		m_BK =  p_assetBundle.LoadAsset<GameObject>("BGx");
	}

	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		m_hour = new int[m_maxTest];
		m_minute = new int[m_maxTest];
		m_hourButtonNun = new int[m_maxTest][];
		m_minuteButtonNun = new int[m_maxTest][];
		// Minutes by level: 0 gives always 0; 1 gives 0 or 30 (Range(0,60)/30 is 0 or 1); 2 and 3
		// give multiples of 10 up to 50; 4 gives multiples of 5 up to 25; higher levels give any
		// minute from 0 to 59.
		for (int n = 0; n < m_maxTest; n++) {
			//随机生成正确的时间
			m_hour [n] = UnityEngine.Random.Range (1, 13);

			//随机生成正确的分钟
			if (m_currentLevel == 0) {
				m_minute [n] = 0;
			} else if (m_currentLevel == 1) {
				m_minute [n] = UnityEngine.Random.Range (0, 60) / 30 * 30;
			} else if (m_currentLevel == 2 || m_currentLevel == 3) {
				m_minute [n] = UnityEngine.Random.Range (0, 6) * 10;
			} else if (m_currentLevel == 4) {
				m_minute [n] = UnityEngine.Random.Range (0, 6) * 5;
			} else {
				m_minute [n] = UnityEngine.Random.Range (0, 60);
			}
			m_hourButtonNun [n] = new int[4];
			m_minuteButtonNun [n] = new int[4];
			// bu is the button slot that will hold the correct answer.
			int bu = UnityEngine.Random.Range (0, 4);
			// value below 5 means the wrong buttons differ by hour, otherwise by minute. Levels 0
			// to 2 always use hours, level 3 always uses minutes (value 10), and higher levels
			// pick at random with about even odds.
			int value = m_currentLevel < 3 ? 0 : UnityEngine.Random.Range (0, 10);
			if (m_currentLevel == 3) {
				value = 10;
			}
			for (int m = 0; m < 4; m++) {
				//随机生成每一个按钮的时间
				if (m_currentLevel == 0) {
					m_hourButtonNun [n][m] = UnityEngine.Random.Range (1, 13);
					// A candidate that repeats an earlier button or equals the correct value
					// decrements m, so the outer loop draws that slot again.
					for (int l = 0; l < m; l++) {
						if (m_hourButtonNun [n][l] == m_hourButtonNun [n][m] ||
							m_hourButtonNun [n][m] == m_hour [n]) {
							m--;
						}
					}
					m_minuteButtonNun [n][m] = 0;
				} else if (m_currentLevel == 1) {
					//获取按钮的字所对应的小时
					m_hourButtonNun [n][m] = UnityEngine.Random.Range (1, 13);
					for (int l = 0; l < m; l++) {
						if (m_hourButtonNun [n][l] == m_hourButtonNun [n][m] ||
							m_hourButtonNun [n][m] == m_hour [n]) {
							m--;
						}
					}
					m_minuteButtonNun [n][m] = m_minute [n];
				} else if (m_currentLevel == 2) {
					//获取按钮的字所对应的小时
					m_hourButtonNun [n][m] = UnityEngine.Random.Range (1, 13);
					for (int l = 0; l < m; l++) {
						if (m_hourButtonNun [n][l] == m_hourButtonNun [n][m] ||
							m_hourButtonNun [n][m] == m_hour [n]) {
							m--;
						}
					}
					m_minuteButtonNun [n][m] = m_minute [n];
				} else if (m_currentLevel == 3) {
					//获取按钮的字所对应的分钟
					m_minuteButtonNun [n][m] = UnityEngine.Random.Range (0, 6) * 10;
					for (int l = 0; l < m; l++) {
						if (m_minuteButtonNun [n][l] == m_minuteButtonNun [n][m] ||
							m_minuteButtonNun [n][m] == m_minute [n]) {
							m--;
						}
					}
					m_hourButtonNun [n][m] = m_hour [n];
				} else if (value < 5) {
					//获取按钮的字所对应的小时
					m_hourButtonNun [n][m] = UnityEngine.Random.Range (1, 13);
					for (int l = 0; l < m; l++) {
						if (m_hourButtonNun [n][l] == m_hourButtonNun [n][m] ||
							m_hourButtonNun [n][m] == m_hour [n]) {
							m--;
						}
					}
					m_minuteButtonNun [n][m] = m_minute [n];
				} else {
					//获取按钮的字所对应的分钟
					m_minuteButtonNun[n][m] = UnityEngine.Random.Range(0,60);
					for (int l = 0; l < m; l++) {
						if (m_minuteButtonNun [n][l] == m_minuteButtonNun [n][m] ||
							m_minuteButtonNun [n][m] == m_minute [n]) {
							m--;
						}
					}
					m_hourButtonNun [n][m] = m_hour [n];
				}
			}
			//将正确答案放到一个按钮里
			if (bu == 0) {
				if (value < 5) {
					m_hourButtonNun [n][0] = m_hour [n];
				} else {
					m_minuteButtonNun [n][0] = m_minute [n];
				}
			} else if (bu == 1) {
				if (value < 5) {
					m_hourButtonNun [n][1] = m_hour [n];
				} else {
					m_minuteButtonNun [n][1] = m_minute [n];
				}
			} else if (bu == 2) {
				if (value < 5) {
					m_hourButtonNun [n][2] = m_hour [n];
				} else {
					m_minuteButtonNun [n][2] = m_minute [n];
				}
			} else {
				if (value < 5) {
					m_hourButtonNun [n][3] = m_hour [n];
				} else {
					m_minuteButtonNun [n][3] = m_minute [n];
				}
			}
			// Counts the buttons whose hour and minute both match the correct time.
			int same = 0;
			for (int n1 = 0; n1 < 4; n1++) {
				if (m_hourButtonNun [n][n1] == m_hour [n] && m_minuteButtonNun [n][n1] == m_minute [n]) {
					same += 1;
				}
			}
			// A question is drawn again (n--) if it repeats the previous time, or if more than one
			// button matches it.
			if ((n > 0 && m_hour [n] == m_hour [n - 1] && m_minute [n] == m_minute [n - 1]) || same > 1) {
				n--;
			}
		}
		//换页面背景
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite;
	}

	protected override void BuildSectionUI() {
		ChangeiOSConfirmButton(false);

		//显示背景
		if (!m_walkingPath) {
			m_walkingPath = Instantiate(m_walkingPathPrefab);
			m_walkingPath.transform.position = new Vector3(0, -5.5f, 0);
		}

		m_currentTestIsCorrect = true;

		m_parent = new GameObject ("parent");
		//显示时钟
		if (!m_Time) {
			m_Time = Instantiate (m_TimePerfab);
			m_Time.transform.position = new Vector3 (0, 2);
			if (m_currentLevel > 4) {
				m_Time.transform.Find ("time").gameObject.SetActive (true);
			}
		}
		// The minute hand turns 6 degrees per minute, and the hour hand turns 30 degrees per hour
		// plus 0.5 degrees per minute. Z is subtracted from 360 so that the hands turn clockwise.
		// For 3:30 the minute hand is at 180 and the hour hand at 360-90-15=255.
		m_Time.transform.Find ("minutes").localEulerAngles = new Vector3 (0, 0, (360 - m_minute [m_currentTest] * 6));
		m_Time.transform.Find ("hours").localEulerAngles = new Vector3 (0, 0, (360 - m_hour[m_currentTest] * 30 - m_minute[m_currentTest]*0.5f));
		//生成答题按钮
		for (int n = 0; n < 4; n++) {
			m_button.Add (Instantiate (m_buttonPrefab));
			// Places the buttons at x -4.5, -1.5, 1.5 and 4.5.
			m_button [n].transform.position = new Vector3 (-4.5f+n*3, -2.5f);
			m_button [n].transform.SetParent (m_parent.transform);
			m_button [n].transform.Find ("text").GetComponent<TextMesh> ().text = m_hourButtonNun [m_currentTest][n].ToString()+":"+(m_minuteButtonNun [m_currentTest][n] < 10 ? "0" + m_minuteButtonNun [m_currentTest][n].ToString () : m_minuteButtonNun [m_currentTest][n].ToString ());
			// The name repeats the shown "h:mm" text, for example "7:05". SetTime parses it back,
			// so the two formats must stay the same.
			m_button [n].name = m_hourButtonNun [m_currentTest][n].ToString()+":"+(m_minuteButtonNun [m_currentTest][n] < 10 ? "0" + m_minuteButtonNun [m_currentTest][n].ToString () : m_minuteButtonNun [m_currentTest][n].ToString ());
		}
		//设置主角位置
		p_player.transform.position = new Vector3 (-9, -3.7f, 0);
	}

	protected override void MouseActions(GameObject sender, string eventString) {
		// Set in MouseDown and cleared only in NewTest, so no input is handled while an answer
		// animates.
		if(m_duringAnimation) {
			return;
		}

		base.MouseActions(sender, eventString);

		if (p_blocked) {
			return;
		}
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}

		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}
		// On tablets a press highlights the button and a release picks the last button pressed,
		// while leaving the button removes the highlight. On desktops, hovering highlights and a
		// press picks at once.
		if (ResourceManager.Instance.isTablet) {
			if (sender != p_iOSConfirmButton) {
				if (eventString == "down") {
					if (m_iosClickObj) {
						MouseExit (m_iosClickObj);
					}
					m_iosClickObj = sender;
					MouseEnetr (sender);
				}
				if (eventString == "exit" && m_iosClickObj == sender) {
					MouseExit (m_iosClickObj);
					m_iosClickObj = null;
				}
				if (eventString == "up" && m_iosClickObj) {
					MouseDown (m_iosClickObj);
					m_iosClickObj = null;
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

	/// <summary>
	/// The sender must have a child named "enter"; the highlight shows that child.
	/// </summary>
	private void MouseEnetr(GameObject sender) {
		sender.transform.Find ("enter").gameObject.SetActive (true);
	}

	private void MouseExit(GameObject sender) {
		sender.transform.Find ("enter").gameObject.SetActive (false);
	}

	/// <summary>
	/// Removes the colliders and mouse handlers from every button so none can be clicked again, and
	/// destroys every button except the chosen one. The chosen button stays under m_parent and is
	/// destroyed with it in NewTest.
	/// </summary>
	private void MouseDown(GameObject sender) {
		m_duringAnimation = true;
		for (int n = 0; n < m_button.Count; n++) {
			Destroy (m_button [n].GetComponent<BoxCollider2D> ());
			Destroy (m_button [n].GetComponent<OnMouseAction> ());
			if (m_button [n] != sender) {
				Destroy (m_button [n]);
			}
		}
		m_button.Clear ();
		m_clickObj = sender;
		//时钟指针替换
		SetTime ();
	}

	/// <summary>
	/// Destroys the copied hands and the remaining button with their parent, turns input back on,
	/// and builds the buttons for m_currentTest again.
	/// </summary>
	protected override void NewTest () {
		if (m_parent) {
			Destroy (m_parent);
		}
		m_button.Clear ();
		m_duringAnimation = false;

		BuildSectionUI ();
	}

	private void RedoCurrentTest () {
		// Redoing the round marks it as not correct, so finishing it still counts as a failure.
		// The flag is cleared after the rebuild, because BuildSectionUI sets it to true.
		NewTest ();
		// Set after NewTest, because BuildSectionUI resets the flag to true.
		m_currentTestIsCorrect = false;
	}

	private void Finish() {
		// 答对了
		if (m_currentTestIsCorrect) {
			// Only a correct answer moves on to the next question. For example, after the third
			// correct answer the bar is 3/7, about 0.43. A failure leaves the same question index
			// in place.
			m_currentTest += 1;
			float barValue = (float)m_currentTest / (float)m_maxTest;

			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(barValue);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	private void SetTime() {
		// Parses the button name "h:mm". For "7:05" this gives h=7 and m=5.
		string[] nun = m_clickObj.name.Split (new char[]{':'});
		int h = int.Parse (nun [0]);
		int m = int.Parse (nun [1]);
		// Copies the clock's hour hand, minute hand and centre dot at the chosen button, turned to
		// its time with the same angles used in BuildSectionUI, and places them under m_parent.
		m_Hours = Instantiate ((m_Time.transform.Find ("hours")).gameObject);
		m_Hours.transform.position = m_clickObj.transform.position;
		m_Hours.transform.eulerAngles = new Vector3 (0, 0, 360 - h*30-m*0.5f);
		m_Hours.transform.SetParent (m_parent.transform);
		m_Minutes = Instantiate ((m_Time.transform.Find ("minutes")).gameObject);
		m_Minutes.transform.position = m_clickObj.transform.position;
		m_Minutes.transform.eulerAngles = new Vector3 (0, 0, 360 - m*6);
		m_Minutes.transform.SetParent (m_parent.transform);
		m_dot = Instantiate ((m_Time.transform.Find ("center")).gameObject);
		m_dot.transform.position = m_clickObj.transform.position;
		m_dot.transform.SetParent (m_parent.transform);

		// Fades the button out over 0.5 seconds, which MoveTime waits for before moving the hands.
		iTween.ColorTo (m_clickObj, iTween.Hash (
			"a", 0, 
			"easeType", "linear",
			"time", 0.5f));
		StartCoroutine (MoveTime (h, m));
	}

	private IEnumerator MoveTime(int H,int M) {
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo (m_Hours, iTween.Hash (
			"x", m_Time.transform.position.x,
			"y", m_Time.transform.position.y,
			"easeType", "linear",
			"time", 1f));
		iTween.MoveTo (m_Minutes, iTween.Hash (
			"x", m_Time.transform.position.x,
			"y", m_Time.transform.position.y,
			"easeType", "linear",
			"time", 1f));
		iTween.MoveTo (m_dot, iTween.Hash (
			"x", m_Time.transform.position.x,
			"y", m_Time.transform.position.y,
			"easeType", "linear",
			"time", 1f));
		// Waits slightly longer than the 1-second move so the hands have arrived before they are
		// checked.
		yield return new WaitForSeconds (1.1f);
		// Hour and minute are checked separately, so only the wrong hand turns red and falls.
		if(H != m_hour [m_currentTest] || M != m_minute [m_currentTest]) {
			m_currentTestIsCorrect = false;
			if (H != m_hour [m_currentTest]) {
				m_Hours.GetComponent<SpriteRenderer>().color = Color.red;
			}
			if (M != m_minute [m_currentTest]) {
				m_Minutes.GetComponent<SpriteRenderer>().color = Color.red;
			}
			yield return new WaitForSeconds (0.5f);
			// Places p_beaconMiddle 0.5 to the left of the hour hand's x.
			p_beaconMiddle.transform.position = new Vector3 (m_Hours.transform.position.x-0.5f,0,0);
			if (H != m_hour [m_currentTest]) {
				iTween.MoveTo (m_Hours, iTween.Hash (
					"y", -5.2f,
					"easeType", "linear",
					"time", 1));
				iTween.RotateTo (m_Hours, iTween.Hash (
					"z", -90f,
					"easeType", "linear",
					"time", 1));
			}
			if (M != m_minute [m_currentTest]) {
				iTween.MoveTo (m_Minutes, iTween.Hash (
					"y", -5.2f,
					"easeType", "linear",
					"time", 1));
				iTween.RotateTo (m_Minutes, iTween.Hash (
					"z", -90f,
					"easeType", "linear",
					"time", 1));
			}
		}
		if (m_currentTestIsCorrect) {
			Finish ();
		} else {
			// Waits for the 1-second fall animation to finish before reporting the failure.
			yield return new WaitForSeconds (1.0f);
			Finish ();
		}
	}
}
