/*
 * Runs a clock-reading round on a 16-unit timeline: each test shows a random time, and the player
 * drags a marker along the bottom of the screen while its clock hands follow the pointer. Start
 * loads prefabs, rolls the times for every test and builds the scene. A confirm click tweens the
 * time label to the target x and then calls judge, which compares the marker with the m_shu object
 * placed at that x. On a hit the marker rides m_shu off-screen through Update and then Finish
 * runs; on a miss a shake plays and Finish runs directly. NewTest destroys the Parent container
 * and rebuilds the scene for m_currentTest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimeOfDayEarthManager : SectionManager
{
	//from here on are variable not meant to be visable to designers, internal variables start here***
	private int m_maxTest = 7; //how many tests are there?
	/// <summary>
	/// Holds the per-round objects so that destroying it in NewTest clears a round; m_BKText is not
	/// parented, so it survives and is reused.
	/// </summary>
	private GameObject m_parent;
	private GameObject m_line;
	private GameObject m_index;
	private GameObject m_tips;
	private GameObject m_shu;
	private GameObject m_lang;
	private GameObject m_BKText;
	
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	private int m_currentLevel;

	/// <summary>
	/// Scratch value for the pointer's world position.
	/// </summary>
	private Vector3 v3=Vector3.zero;
	/// <summary>
	/// Parallel arrays indexed by m_currentTest.
	/// </summary>
	private int[] m_hour;
	private int[] m_minute;
	private timeFrame[] m_TF;
	private bool m_isPlayLang;
	private bool m_isPlayShu;
	
	private GameObject m_linePrefab;
	private GameObject m_indexPrefan;
	private GameObject m_tipsPrefab;
	private GameObject m_shuPrefab;
	private GameObject m_langPrefab;
	private GameObject m_BK;
	private GameObject m_BK_1;
	private GameObject m_BKTextPrefab;
	private GameObject m_TuZi;

	public TimeOfDayEarthManager() {}
	
	private void Start()
	{
		// Order matters: InitGameVariables uses the prefabs loaded here, and BuildSectionUI reads
		// the arrays it fills.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	private void Update()
	{
		if (!p_blocked)
		{
			if(m_isPlayLang && m_lang)
			{
				// Scrolls 0.015 units per frame and wraps to x=0 past 15.8, looping until NewTest
				// clears m_isPlayLang.
				m_lang.transform.Translate(Vector3.right*0.015f);
				if(m_lang.transform.position.x>15.8f)
				{
					m_lang.transform.position=new Vector3(0, m_lang.transform.position.y);
				}
			}
			if (m_isPlayShu && m_shu)
			{
				// The flag is cleared before Finish so that Finish runs once per hit.
				m_shu.transform.Translate(Vector3.right*0.03f);
				if(m_shu.transform.position.x>10)
				{
					m_isPlayShu=false;
					Finish();
				}
			}
			if(!m_duringAnimation)
			{
				// Tracking runs only while no animation plays, so the marker freezes once a
				// confirm starts.
				v3=Camera.main.ScreenToWorldPoint(Input.mousePosition);
				
				if(v3.y<0)
				{
					if(v3.x>8)
					{
						v3.x=8;
					}
					if(v3.x<-8)
					{
						v3.x=-8;
					}
					m_index.transform.position=new Vector3(v3.x,-4);	
					
					// 16 units span 24 hours, so an hour is 0.6666667 units and a minute
					// 0.011111111. For example, x=-4.5 gives 3.5, so h=5 with remainder ≈0.1667,
					// so m=15, and the hands sit at -157.5 and -90 degrees. The %12 folds the
					// right half onto 0 to 11.
					int h=(int)((v3.x+8)/0.6666667f)%12;
					int m=(int)(((v3.x+8)%0.6666667f)/0.011111111f);
					m_index.transform.Find("H").eulerAngles=new Vector3(0,0,-h*30-m*0.5f);
					m_index.transform.Find("M").eulerAngles=new Vector3(0,0,-m*6);
					
					// Y is shown in the outer quarters and T in the middle half, while "enter"
					// turns from 0 degrees at x=-8 to -180 at x=8.
					if(v3.x<-4f|| v3.x>4f)
					{
						m_line.transform.Find("enter").Find("T").gameObject.SetActive(false);
						m_line.transform.Find("enter").Find("Y").gameObject.SetActive(true);
					}
					else
					{
						m_line.transform.Find("enter").Find("T").gameObject.SetActive(true);
						m_line.transform.Find("enter").Find("Y").gameObject.SetActive(false);
					}
					m_line.transform.Find("enter").eulerAngles=new Vector3(0,0,-180*((v3.x+8f)/16));
				}
			}
		}
	}
	
	protected override void LoadAssetBundle ()
	{
		Font chineseFont = ResourceManager.Instance.defaultChineseFont;
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section5_Z");
		m_indexPrefan = p_assetBundle.LoadAsset<GameObject>("Section5_index");
		
		m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_tips");
		// The font and its material are set on the prefab itself, so every instance inherits them.
		m_tipsPrefab.transform.Find("text").GetComponent<TextMesh>().font=chineseFont;
		m_tipsPrefab.transform.Find("text").GetComponent<MeshRenderer>().material=chineseFont.material;
		
		m_shuPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_Shu");
		m_langPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_lang");
		
		m_BK=p_assetBundle.LoadAsset<GameObject>("Section5_BG");
		m_BK_1=p_assetBundle.LoadAsset<GameObject>("Section5_BG1");
		
		m_BKTextPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_BKtext");
		m_BKTextPrefab.GetComponent<TextMesh>().font=chineseFont;
		m_BKTextPrefab.GetComponent<MeshRenderer>().material=chineseFont.material;
		
		m_TuZi=p_assetBundle.LoadAsset<GameObject>("Section5_player");
	}
	
	protected override void InitGameVariables ()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_currentTestIsCorrect = true;
		m_hour=new int[m_maxTest];
		m_minute=new int[m_maxTest];
		m_TF=new timeFrame[m_maxTest];
		
		for(int i=0;i<m_maxTest;i++)
		{
			// The integer Range excludes 13, so hours are 1 to 12; minutes are then snapped to 0
			// or 30.
			m_hour[i]=Random.Range (1,13);

			if(m_hour[i]==13)
			{
				m_hour[i]=12;
			}
			m_minute[i]=Random.Range (0,60);
			if(m_minute[i]>=30)
			{
				m_minute[i]=30;
			}
			else
			{
				m_minute[i]=00;
			}

			// Level 0 keeps only the hours 6 and 12.
			if(m_currentLevel==0)
			{

				if(m_hour[i]>6)
				{
					m_hour[i]=12;								
				}
				else
				{
					m_hour[i]=6;
				}
			}
			
			if(Random.Range(0,10)<5)
			{
				m_TF[i]=timeFrame.am;
			}
			else
			{
				m_TF[i]=timeFrame.pm;
			}
			
			// i-- redraws a time that repeats the previous hour and minute; am/pm is not compared,
			// so 6:00 am followed by 6:00 pm is redrawn too.
			if(i>0)
			{
				if(m_hour[i]==m_hour[i-1]&&m_minute[i]==m_minute[i-1])
				{
					i--;
				}
			}
			
		}
		
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite=m_BK.GetComponent<SpriteRenderer>().sprite;
		
		GameObject BKConfirm=Instantiate(m_BK_1);
		BKConfirm.transform.position=new Vector3(0,5.6f,0);
		// Changes the prefab's player sprites before BuildSectionUI instantiates it.
		if(ResourceManager.Instance.p_isMale&&m_TuZi)
		{
			m_indexPrefan.transform.Find("player").GetComponent<SpriteRenderer>().sprite=m_TuZi.GetComponent<SpriteRenderer>().sprite;
			m_indexPrefan.transform.Find("player").Find("enter").GetComponent<SpriteRenderer>().sprite=m_TuZi.transform.Find("enter").GetComponent<SpriteRenderer>().sprite;
		}
	}
	
	protected override void BuildSectionUI ()
	{
		p_player.SetActive(false);
		v3=Vector3.zero;
		
		m_parent =new GameObject("Parent");
		
		if (!m_BKText)
		{
			m_BKText = Instantiate (m_BKTextPrefab);
			m_BKText.transform.position=new Vector3(6.0f,1.5f);
		}
		
		m_tips = Instantiate (m_tipsPrefab);
		// The label sits 0.4 units above the reused background text.
		m_tips.transform.position=new Vector3(m_BKText.transform.position.x,m_BKText.transform.position.y+0.4f);
		m_tips.transform.SetParent (m_parent.transform);
				
		if(m_TF[m_currentTest]==timeFrame.am)
		{
			// A "0" is appended when the minute is 0, giving "6:00 am"; 30 prints as is.
			m_tips.transform.Find("text").GetComponent<TextMesh>().text=m_hour[m_currentTest].ToString()+":"+m_minute[m_currentTest].ToString()+(m_minute[m_currentTest]==0?"0":string.Empty)+" am";
		}
		else
		{
			m_tips.transform.Find("text").GetComponent<TextMesh>().text=m_hour[m_currentTest].ToString()+":"+m_minute[m_currentTest].ToString()+(m_minute[m_currentTest]==0?"0":string.Empty)+" pm";
		}

		m_line = Instantiate (m_linePrefab);
		m_line.transform.position = new Vector3 (0.0f,-4f);
		m_line.transform.SetParent (m_parent.transform);
		m_line.transform.Find("enter").Find("T").gameObject.SetActive(true);
		
		m_index= Instantiate (m_indexPrefan);
		m_index.transform.position = new Vector3 (0.0f,-4f); 
		m_index.transform.SetParent (m_parent.transform);

		// 12 counts as 0, so am maps to [-8,0) and pm to [0,8). For example, 3:30 pm is
		// 3*0.6666667+30*0.011111111 ≈ 2.333, and 12:00 am is -8.
		int h=m_hour[m_currentTest]==12?0:m_hour[m_currentTest];
		int m=m_minute[m_currentTest];
		float x=0;
		if(m_TF[m_currentTest]==timeFrame.am)
		{
			x=-8f+h*0.6666667f+m*0.011111111f;
		}
			else
		{
			x=(h*0.6666667f+m*0.011111111f);
		}
		m_shu= Instantiate (m_shuPrefab);
		m_shu.transform.position =new Vector3 (x,-6.3f); 
		m_shu.transform.SetParent (m_parent.transform);
		
		m_lang= Instantiate (m_langPrefab);
		m_lang.transform.position =new Vector3 (0,-6.95f);
		m_lang.transform.SetParent(m_parent.transform);
		
		if (ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(true);
		}	
	}
	protected override void MouseActions (GameObject sender, string eventString)
	{
		// Clicks are ignored while an animation runs.
		if(m_duringAnimation)
		{
			return;
		}
		base.MouseActions (sender, eventString);
		
		if (p_blocked) return;

		if (sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		
		// Status-bar senders stop here.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		if(ResourceManager.Instance.isTablet)
		{
			if (sender == p_iOSConfirmButton && eventString == "down")
			{
				ChangeiOSConfirmButton(false);
				MouseDown(sender);		
			}
		}
		else
		{
			// On desktop, any press that reaches this point confirms.
			if(eventString == "enter"||eventString == "exit")
				return;
			
			if (eventString == "down")
			{
				MouseDown(sender);
			}
		}
	}
	
	private void MouseDown(GameObject sender)
	{
		// The target x must match BuildSectionUI's formula, or the label would land away from
		// m_shu. iTween calls judge after the one-second move.
		m_duringAnimation=true;
		int h=m_hour[m_currentTest]==12?0:m_hour[m_currentTest];
		int m=m_minute[m_currentTest];
		if(m_TF[m_currentTest]==timeFrame.am)
		{
			iTween.MoveTo(m_tips, iTween.Hash("x", -8f+h*0.6666667f+m*0.011111111f, "y", -4f,"easeType", "linear", "time",1,"oncomplete","judge","onCompleteTarget",this.gameObject));						
		}
		else
		{
			iTween.MoveTo(m_tips, iTween.Hash("x", (h*0.6666667f+m*0.011111111f), "y", -4f,"easeType", "linear", "time", 1,"oncomplete","judge","onCompleteTarget",this.gameObject));
		}
		
		
	}
	
	protected override void NewTest ()
	{
		if (m_parent)
			Destroy (m_parent);
		
		m_isPlayLang=false;
		m_duringAnimation=false;
		BuildSectionUI();
	}
	
	private void RedoCurrentTest()
	{
		// m_currentTest is kept, so the same time is rebuilt; the flag stays false unless judge
		// scores a hit.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	private void Finish()
	{
		if (m_currentTestIsCorrect)
			UpdatePlayerOnSuccess ();
		else
		{
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure();
		}
	}
	
	private void UpdatePlayerOnFailure ()
	{
		StartCoroutine(WaitOnFailure());
	}
	
	private IEnumerator WaitOnFailure ()
	{
		// Serves both paths: a correct test finishes at once, a failed one after 2 seconds.
		if (m_currentTestIsCorrect)
			OnTestFinished ();
		
		else
		{
			yield return new WaitForSeconds (2.0f);
			OnTestFinished ();
		}
	}
	
	private void UpdatePlayerOnSuccess ()
	{
		StartCoroutine (WaitOnFailure ());
	}
	private IEnumerator judge()
	{
		m_isPlayLang=true;
		// Each 0.55 s wait outlasts its 0.5 s tween, so the move is done before the next step.
		iTween.MoveBy(m_parent, iTween.Hash("y",1f, "easeType", "linear", "time",0.5f));
		yield return new WaitForSeconds(0.55f);			
		GameObject m_palyer=m_index.transform.Find("player").gameObject;
		// A hit needs the player child strictly within 0.65 units of m_shu, about 58 minutes of
		// timeline on either side.
		if(m_palyer.transform.position.x-m_shu.transform.position.x<0.65f)
		{
			if(m_palyer.transform.position.x-m_shu.transform.position.x>-0.65f)
			{
				m_currentTestIsCorrect = true;
				iTween.MoveTo(m_palyer, iTween.Hash("y",m_shu.transform.position.y, "easeType", "linear", "time",0.5f));
				yield return new WaitForSeconds(0.55f);	
				
				// Reparenting lets the player travel with m_shu as Update moves it.
				m_palyer.transform.SetParent(m_shu.transform);
				
				m_isPlayShu=true;	
				
				m_palyer.transform.Find("enter").gameObject.SetActive(true);
				m_palyer.GetComponent<SpriteRenderer>().enabled=false;				
				m_currentTest += 1;
				// For example, the first hit gives 1/7 ≈ 0.143.
				float percentage = (float)m_currentTest/(float)m_maxTest;
				UpdateStatusBarOnSuccess(percentage);
				yield break;
			}
		}
		// On a miss the player drops to -6.5, "L" shows, and the label wobbles ±7 degrees twice,
		// about 1.2 seconds.
		iTween.MoveTo(m_palyer, iTween.Hash("y",-6.5f, "easeType", "linear", "time",0.5f));
		yield return new WaitForSeconds(0.55f);	

		m_palyer.transform.Find("L").gameObject.SetActive(true);
		
		for(int i=0;i<2;i++)
		{
			iTween.RotateTo(m_tips, iTween.Hash("z",7f,"easeType", "linear", "time",0.25f));
			yield return new WaitForSeconds(0.3f);		
			iTween.RotateTo(m_tips, iTween.Hash("z",-7f,"easeType", "linear", "time",0.25f));
			yield return new WaitForSeconds(0.3f);		
		}
		
		// Finish is called directly because m_shu never moves after a miss.
		m_currentTestIsCorrect = false;
		Finish ();
	}
	/// <summary>
	/// Picks the half of the timeline a test's time lies in.
	/// </summary>
	enum timeFrame
	{
		am,
		pm
	}
}
