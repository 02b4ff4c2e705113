/*
 * Runs a seven-question clock-reading game. Each question shows an analog clock set to a random
 * time, and the player links one hour button to one minute button to build the matching digital
 * time. InitGameVariables picks every time up front, and BuildSectionUI lays out the clock and
 * both button columns for the current question. MouseActions routes input to MouseDown: the first
 * click fixes the hour and the second fixes the minute. After a timed delay, SetTime builds the
 * chosen readout and copies of the hands, MoveTime grades them on the clock, and Finish updates
 * progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class COTTellingTimeDigitalManager : SectionManager
{
	
	/// <summary>
	/// Parent of every object made for one question (buttons, the joining line, the readout and the
	/// hand copies), so that NewTest can destroy them all at once.
	/// </summary>
	private GameObject m_paret;
	private GameObject m_walkingPath;
	private GameObject m_time;
	private GameObject m_line;
	private GameObject m_hours;
	private GameObject m_minutes;
	/// <summary>
	/// On tablets, holds the object pressed but not yet released; it is highlighted until "up"
	/// turns it into a click.
	/// </summary>
	private GameObject m_iosClickObj;
	
	//当前进行到第几个已知题
	private int m_currentTest;
	//当前题目正确与否
	private bool m_currentTestIsCorrect;
	//是否正在播放动画
	private bool m_duringAnimation;
	
	//保存当前进行到第几等级
	private int m_currentLevel;
	
	//一个游戏进行7道题
	private int m_maxTest = 7;
	
	//两个数组保存每道题对应的随机小时和分钟
	private int[] hour;
	private int[] minute;
	
	/// <summary>
	/// Index 0 of each list is a text-only header, and indices 1 to 6 are the clickable rows. After
	/// a pick, only the header and the chosen row remain.
	/// </summary>
	List<GameObject> m_leftButton = new List<GameObject>();
	List<GameObject> m_rButton = new List<GameObject>();
	
	int clicks;
	int clicksNum2;
	int clicksNum1;
	
	GameObject m_walkingPathPrefab;
	GameObject m_TimePerfab;
	GameObject m_BK;
	GameObject m_buttonPrefab;
	GameObject m_linePrefab;
		
	void Start () 
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();		
		m_currentTest = 0;
		BuildSectionUI();
	}
		
	protected override void LoadAssetBundle()
	{
		Font allFont = ResourceManager.Instance.defaultChineseFont;
		
		m_walkingPathPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_WalkingPath");
		m_TimePerfab = p_assetBundle.LoadAsset<GameObject>("Section1_SC");
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_BGx1");
		
		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_button");
		m_buttonPrefab.transform.Find("text").GetComponent<TextMesh>().font = allFont;
		m_buttonPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = allFont.material;
	
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_line");
	}
	
	protected override void InitGameVariables()
	{	
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_currentTestIsCorrect = true;
		
		hour = new int[m_maxTest];
		minute = new int[m_maxTest];
		
		for(int i=0; i<m_maxTest; i++)
		{
			// Random.Range with ints excludes its upper bound, so hours run from 1 to 12 and
			// minutes from 0 to 59.
			hour[i] = UnityEngine.Random.Range(1, 13);
			minute[i] = UnityEngine.Random.Range(0,60);
			if(m_currentLevel == 0)
			{
				minute[i] = minute[i] / 30 * 30;
			}
			else
			{
				minute[i] = minute[i] / 10 * 10;
			}
			// A time equal to the previous question's is drawn again by retrying the same index.
			// Only neighbouring questions are compared.
			if(i > 0 && (hour[i] == hour[i-1] && minute[i] == minute[i-1]))
			{
				i--;
			}
		}
		
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
	}
	
	protected override void BuildSectionUI()
	{
		ChangeiOSConfirmButton(false);
		
		// The walking path and the clock persist across questions. They are created only on the
		// first build, so they are not lost when m_paret is destroyed.
		if(!m_walkingPath)
		{
			m_walkingPath = Instantiate(m_walkingPathPrefab);
			m_walkingPath.transform.position = new Vector3(0.0f, -5.5f, 0.0f);
		}

		m_currentTestIsCorrect = true;
		
		m_paret = new GameObject("parent");
		
		if(!m_time)
		{
			m_time = Instantiate(m_TimePerfab);
			m_time.transform.position = new Vector3(-4f, 1f);
			m_time.transform.Find("hours").localScale = new Vector3(1f, 1f, 1f);
			m_time.transform.Find("hours").Find("tip").gameObject.SetActive(false);
			m_time.transform.Find("minutes").localScale = new Vector3(1f, 1f, 1f);
			m_time.transform.Find("minutes").Find("tip").gameObject.SetActive(false);
		}
		
		// Each minute turns the minute hand 6 degrees clockwise. The hour hand turns 30 degrees
		// per hour plus 0.5 degrees per minute, so 3:30 gives 360 - 90 - 15 = 255.
		m_time.transform.Find("minutes").localEulerAngles = new Vector3(0f, 0f, 360f - minute[m_currentTest]*6);
		m_time.transform.Find("hours").localEulerAngles = new Vector3(0f, 0f, 360f - hour[m_currentTest]*30 - minute[m_currentTest]*0.5f);
		
		// Row 0 holds the column headers at y 4.5. Rows 1 to 6 step down by 1.25 each, reaching y
		// -2.75.
		for(int i=0; i<7; i++)
		{
			if(i == 0)
			{
				m_leftButton.Add(Instantiate(m_buttonPrefab.transform.Find("text").gameObject));
				m_leftButton[i].transform.position = new Vector3(1, 4.5f);
				m_leftButton[i].GetComponent<TextMesh>().text = "小时";
				m_leftButton[i].transform.SetParent(m_paret.transform);
				
				m_rButton.Add(Instantiate(m_buttonPrefab.transform.Find("text").gameObject));
				m_rButton[i].transform.position = new Vector3(5, 4.5f);
				m_rButton[i].GetComponent<TextMesh>().text = "分钟";
				m_rButton[i].transform.SetParent(m_paret.transform);
			}
			else
			{
				m_leftButton.Add(Instantiate(m_buttonPrefab));
				m_leftButton[i].transform.position = new Vector3(1, m_leftButton[i-1].transform.position.y-1.25f);
				m_leftButton[i].transform.SetParent(m_paret.transform);
				
				// Target hours above 6 offer 7 to 12 (i + 6), and the others offer 1 to 6. Either
				// way the correct hour is one of the choices.
				if(hour[m_currentTest] > 6)
				{
					m_leftButton[i].transform.Find("text").GetComponent<TextMesh>().text = ((i+6)).ToString();
					m_leftButton[i].name = ((i+6)).ToString();
				}
				else
				{
					m_leftButton[i].transform.Find("text").GetComponent<TextMesh>().text = (i).ToString();
					m_leftButton[i].name = (i).ToString();
				}
				
				// Only hour buttons get colliders here. Minute buttons become clickable in
				// MouseDown once an hour is chosen, which enforces the order hour first, then
				// minute.
				m_leftButton[i].AddComponent<BoxCollider2D>();
				m_leftButton[i].AddComponent<OnMouseAction>();
				
				m_rButton.Add(Instantiate(m_buttonPrefab));
				m_rButton[i].transform.position = new Vector3(5, m_rButton[i-1].transform.position.y-1.25f);
				m_rButton[i].transform.SetParent(m_paret.transform);
				// The condition holds only for row 1, whose value is 0, so that row reads "00".
				// The object name stays "0" for later parsing.
				if((i-1)*10 < 9)
				{
					m_rButton[i].transform.Find("text").GetComponent<TextMesh>().text = "0" + ((i-1)*10).ToString();
				}
				else
				{
					m_rButton[i].transform.Find("text").GetComponent<TextMesh>().text = ((i-1)*10).ToString();
					
				}
				m_rButton[i].name = ((i-1)*10).ToString();
			}
		}
		
		clicks = 0;
		
		p_player.transform.position = new Vector3(-9f, -4f, 0f);
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Input is ignored while the answer animates. The flag is cleared only by NewTest.
		if(m_duringAnimation)
		{
			return;
		}
		
		base.MouseActions(sender, eventString);
		
		if(p_blocked)
		{
			return;
		}
		
		if(sender == p_redo)
		{
			if(eventString=="down")
			{
				RedoCurrentTest();
			}
		}
		
		// Objects under the status bar are handled only by the base class, so they never reach the
		// hover or click logic below.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		
		if(p_blocked)
		{
			return;
		}
		
		// Tablets have no hover, so a press highlights the object, sliding off clears it, and
		// release counts as the click. Other platforms map enter, exit and down directly.
		if(ResourceManager.Instance.isTablet)
		{
			if(sender != p_iOSConfirmButton)
			{
				if(eventString == "down") 
				{
					if(m_iosClickObj)
					{
						MouseExit(m_iosClickObj);
					}
					MouseEnter(sender);
					m_iosClickObj = sender;
				}
				
				if(eventString == "exit" && m_iosClickObj && sender == m_iosClickObj) 
				{
					MouseExit(m_iosClickObj);
					m_iosClickObj = null;
				}
					
				if(eventString == "up" && m_iosClickObj)
				{
					MouseDown(m_iosClickObj);	
					m_iosClickObj = null;
				}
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
	
	void MouseEnter(GameObject sender)
	{
		sender.transform.Find("enter").gameObject.SetActive(true);
		
		// While an hour is chosen, the line turns to face the hovered button. Its x scale is set
		// to the distance divided by the sprite's width, which stretches the line to reach the
		// button.
		if(clicks == 1)
		{
			Vector3 relative = sender.transform.position - m_line.transform.position;
			relative.Normalize();
			float deg = Mathf.Atan2(relative.y, relative.x) * Mathf.Rad2Deg;
			m_line.transform.rotation = Quaternion.Euler(0, 0, deg);
			float relativeTemp = Vector3.Distance(m_line.transform.position, sender.transform.position); 
			m_line.transform.localScale = new Vector3(Mathf.Abs(relativeTemp) / m_linePrefab.GetComponent<SpriteRenderer>().sprite.bounds.size.x, 1, 1);
		}
	}
	
	void MouseExit(GameObject sender)
	{
		sender.transform.Find("enter").gameObject.SetActive(false);
	}
	
	void MouseDown(GameObject sender)
	{
		clicks++;
		
		if(clicks == 1)
		{
			// Falls back to row 1 if the sender is not found among the hour buttons. The index is
			// used to aim the line at the minute button in the same row.
			int indexTemp = 1;
			for(int i=1; i<m_rButton.Count; i++)
			{
				m_rButton[i].AddComponent<BoxCollider2D>();
				m_rButton[i].AddComponent<OnMouseAction>();
				if(m_leftButton[i] == sender)
				{
					indexTemp = i;
				}
			}
			
			for(int i=1; i<m_leftButton.Count; i++)
			{
				Destroy(m_leftButton[i].GetComponent<BoxCollider2D>());
				Destroy(m_leftButton[i].GetComponent<OnMouseAction>());
				if(m_leftButton[i] != sender)
				{
					Destroy(m_leftButton[i]);
					// Removing an item shifts the later ones down, and i-- re-checks the same
					// index. Only the header and the chosen hour stay in the list.
					m_leftButton.Remove(m_leftButton[i]);
					i--;
				}
			}
			
			m_line = Instantiate(m_linePrefab);
			m_line.transform.position = sender.transform.position;
			m_line.transform.SetParent(m_paret.transform);
			
			Vector3 relative = m_rButton[indexTemp].transform.position - m_line.transform.position;
			relative.Normalize();
			float deg = Mathf.Atan2(relative.y, relative.x) * Mathf.Rad2Deg;
			m_line.transform.rotation = Quaternion.Euler(0, 0, deg);
			float relativeTemp = Vector3.Distance(m_line.transform.position, m_rButton[indexTemp].transform.position); 
			m_line.transform.localScale = new Vector3(Mathf.Abs(relativeTemp) / m_line.GetComponent<Renderer>().bounds.size.x, 1, 1);
		}
		
		if(clicks == 2)
		{
			clicks = 0;
			// Clicks return to 0 and the busy flag blocks further input, so a third click cannot
			// arrive before the next question.
			m_duringAnimation = true;
			
			for(int i=1; i<m_rButton.Count; i++)
			{
				Destroy(m_rButton[i].GetComponent<BoxCollider2D>());
				Destroy(m_rButton[i].GetComponent<OnMouseAction>());
				if(m_rButton[i] != sender)
				{
					Destroy(m_rButton[i]);
					m_rButton.Remove(m_rButton[i]);
					i--;
				}
			}
			
			// Slides the chosen pair and the line to y 1.25 below the header (3.25), and levels
			// the line between them.
			iTween.MoveTo(m_leftButton[1], iTween.Hash("y", m_leftButton[0].transform.position.y - 1.25f, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo(m_rButton[1], iTween.Hash("y", m_rButton[0].transform.position.y - 1.25f, "easeType", "linear", "time", 0.5f));
			iTween.MoveTo(m_line, iTween.Hash("y", m_leftButton[0].transform.position.y - 1.25f, "easeType", "linear", "time", 0.5f));
			iTween.ScaleTo(m_line, iTween.Hash("x", 1.35f, "easeType", "linear", "time", 0.5f));
			iTween.RotateTo(m_line, iTween.Hash("z", 0, "easeType", "linear", "time", 0.5f));
			// This tween serves as a one-second timer whose oncomplete calls SetTime after the
			// slides have finished.
			iTween.MoveTo(this.gameObject, iTween.Hash( "time", 1f,  "oncomplete", "SetTime", "onCompleteTarget", this.gameObject));
		}
	}
	
	protected override void NewTest()
	{
		// Destroying the parent removes every per-question object. The lists are cleared because
		// they would otherwise hold destroyed references.
		Destroy(m_paret);
		m_leftButton.Clear();
		m_rButton.Clear();
		m_duringAnimation = false;
		BuildSectionUI();
	}
	
	void RedoCurrentTest()
	{
		
		// The flag is set after the rebuild, because BuildSectionUI resets it to true. A redone
		// question therefore still counts as failed.
		NewTest();
		m_currentTestIsCorrect = false;
	}
	
	void Finish()
	{
		if(m_currentTestIsCorrect) 
		{
			// The question index advances only on success, so a failed question is asked again.
			// For example, a third success gives 3 / 7, about 0.43.
			m_currentTest += 1;
			
			float percentage = (float)m_currentTest / (float)m_maxTest;
			
			UpdatePlayerOnSuccess();
			
			UpdateStatusBarOnSuccess(percentage);
			
		}
		else
		{
			UpdatePlayerOnFailure();
			
			UpdateStatusBarOnFailure();
		}
	}
	
	void SetTime()
	{
		//数字表
		GameObject button = Instantiate(m_leftButton[0]);
		// Appends a "0" only when the minute name is "0", so 7 and 0 read "7 : 00" while 7 and 10
		// read "7 : 10".
		button.GetComponent<TextMesh>().text = m_leftButton[1].name + " : " + m_rButton[1].name + (m_rButton[1].name == "0" ? "0" : String.Empty);
		button.transform.SetParent(m_paret.transform);
		button.transform.position = new Vector3(3, 3.25f);
		
		//动态表
		int H = System.Int32.Parse(m_leftButton[1].name);
		int M = System.Int32.Parse(m_rButton[1].name);
		
		m_hours = Instantiate(m_time.transform.Find("hours").gameObject);
		m_hours.transform.SetParent(m_paret.transform);
		m_hours.transform.position = new Vector3(3, 1.25f);
		m_hours.transform.eulerAngles = new Vector3(0, 0, 360 - H*30 - M*0.5f);
		
		m_minutes = Instantiate(m_time.transform.Find("minutes").gameObject);
		m_minutes.transform.SetParent(m_paret.transform);
		m_minutes.transform.position = new Vector3(3, 1.25f);
		m_minutes.transform.eulerAngles = new Vector3(0, 0, 360 - M*6);
		
		m_leftButton[0].SetActive(false);
		m_leftButton[1].SetActive(false);
		m_rButton[0].SetActive(false);
		m_rButton[1].SetActive(false);
		m_line.SetActive(false);
		
		StartCoroutine(MoveTime(H, M));
	}
	
	IEnumerator MoveTime(int H, int M)
	{
		yield return new WaitForSeconds(0.5f);
		
		// Moves the hand copies over one second onto the clock's centre, so they lie over the
		// hands showing the target time.
		iTween.MoveTo(m_hours, iTween.Hash("x", m_time.transform.position.x, "y", m_time.transform.position.y,"easeType", "linear", "time", 1f));
		iTween.MoveTo(m_minutes, iTween.Hash("x", m_time.transform.position.x, "y", m_time.transform.position.y,"easeType", "linear", "time", 1f));
		
		// Waits slightly longer than the one-second move, so the comparison and colouring happen
		// after the hands land.
		yield return new WaitForSeconds(1.1f);
		
		// Each hand is graded separately, and only the wrong ones turn red and fall to y -5.2.
		if(H != hour[m_currentTest] || M != minute[m_currentTest])
		{
			m_currentTestIsCorrect = false;
			if(H != hour[m_currentTest])
			{
				m_hours.GetComponent<SpriteRenderer>().color = Color.red;
			}
			if(M != minute[m_currentTest])
			{
				m_minutes.GetComponent<SpriteRenderer>().color = Color.red;
			}
			
			yield return new WaitForSeconds(0.5f);
			
			p_beaconMiddle.transform.position = new Vector3(m_hours.transform.position.x - 0.5f, 0, 0);
			
			
			if(H != hour[m_currentTest])
			{
				iTween.MoveTo(m_hours, iTween.Hash("y", -5.2f, "easeType", "linear", "time", 1));
				iTween.RotateTo(m_hours, iTween.Hash("z", -90f, "easeType", "linear", "time", 1));
			}
			if(M != minute[m_currentTest])
			{
				iTween.MoveTo(m_minutes, iTween.Hash("y", -5.2f, "easeType", "linear", "time", 1));
				iTween.RotateTo(m_minutes, iTween.Hash("z", -90f, "easeType", "linear", "time", 1));
			}
		}
		
		if(m_currentTestIsCorrect)
		{
			Finish();
		}
		else
		{
			// On failure, waits one second so the falling hands finish before Finish reports the
			// result.
			yield return new WaitForSeconds(1);
		
			Finish();
		}
	}
}
