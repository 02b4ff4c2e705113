/*
 * Runs a two-number comparison exercise. Each of seven tests shows two distinct numbers as
 * buttons, and a per-test direction value asks for either the larger or the smaller one. The
 * chosen answer and the other number are then animated onto a ladder and a number line. A click
 * passes through MouseActions to MouseDown, which fixes the order of the two buttons and their
 * target x positions. A chain of iTween oncomplete callbacks then runs once per button before
 * ToFinish scores the test. All test data is generated up front, and per-test UI lives under one
 * parent object that NewTest destroys and rebuilds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ComparingNumbersLeastMostWithNumberLineManager : SectionManager
{
	
	private GameObject m_ladder;
	private GameObject m_lines;
	private GameObject m_button;
	private GameObject m_text;
	private GameObject m_moveText;
	private GameObject m_iosClickObj;
	private GameObject m_parent;
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;
	/// <summary>
	/// R asks for the largest number, puts the ladder on the right and sends the player right on
	/// success; L is the mirror case.
	/// </summary>
	private enum direction{R,L};
	private int m_currentLevel;
	private GameObject m_ladderPrefab;
	private GameObject m_linesPrefab;
	private GameObject m_ButtonRectPrefab;
	private GameObject m_textPrefab;
	private GameObject m_BK;
	
	private float m_temp;
	
	private List<GameObject> m_rectArray = new List<GameObject>();
	/// <summary>
	/// The clicked button comes first and the other button second; m_loopNum indexes this list and
	/// m_pos together.
	/// </summary>
	private List<GameObject> m_moveRectOrder = new List<GameObject>();
	
	/// <summary>
	/// One pair per test, each holding two distinct values from 1 to 9.
	/// </summary>
	private int[][] m_Num;
	/// <summary>
	/// A value below 5 selects direction R, otherwise L.
	/// </summary>
	private int[] m_directionNum;
	
	private int m_maxTest = 7;
	private int m_loopNum;
	
	/// <summary>
	/// Target x for each moved button; only indices 0 and 1 are used.
	/// </summary>
	private float[] m_pos = new float[5];
	

	
	private direction dir;
	
	/// <summary>
	/// Order matters: InitGameVariables reads m_BK, which LoadAssetBundle sets, and BuildSectionUI
	/// indexes arrays by m_currentTest, which must already be 0.
	/// </summary>
	void Start ()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}

	void Update()
	{
	}
	
	protected override void LoadAssetBundle()
	{
		Font f = ResourceManager.Instance.defaultChineseFont;

		m_ladderPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_ladderAndYellowRect");
		m_linesPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_lines");
		// Prefab children named "0" to "10" each get the font and its material, so every
		// number-line label renders in that font.
		for(int i=0;i<=10;i++)
		{
			m_linesPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().font = f;
			m_linesPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<MeshRenderer>().material = f.material;
		}

		m_ButtonRectPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_ButtonRect");
		m_ButtonRectPrefab.transform.Find("Num").GetComponent<TextMesh>().font = f;
		m_ButtonRectPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = f.material;
		
		m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_Text");
		m_textPrefab.GetComponent<TextMesh>().font = f;
		m_textPrefab.GetComponent<MeshRenderer>().material = f.material;
		m_textPrefab.transform.Find("text").GetComponent<TextMesh>().color = new Color32((byte)11, (byte)105, (byte)173, (byte)255);
		m_textPrefab.transform.Find("text").GetComponent<TextMesh>().font = f;
		m_textPrefab.transform.Find("text").GetComponent<MeshRenderer>().material = f.material;

		m_BK = p_assetBundle.LoadAsset<GameObject>("Section5_BK");
	}
	
	
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;

		m_Num = new int[m_maxTest][];
		
		m_directionNum = new int[m_maxTest];
		
		for(int i=0;i<m_maxTest;i++)
		{
			m_Num[i] = new int[2];
			if(m_currentLevel == 0)
			{
				m_directionNum[i] = 0;
			}
			else if(m_currentLevel ==1)
			{
				m_directionNum[i] = 10;
			}
			else
			{
				// Random.Range with int arguments excludes the upper bound, so this yields 0 to 9,
				// which splits evenly between R and L.
				m_directionNum[i] = UnityEngine.Random.Range(0,10);
			}
			for(int j=0;j<2;j++)
			{
				// A duplicate draw steps j back so the same slot is redrawn; for example, [4,4]
				// sets j to 0, the loop raises it to 1 again, and index 1 is drawn anew.
				m_Num[i][j] = UnityEngine.Random.Range(1,10);
				for(int k=0;k<j;k++)
				{
					if(m_Num[i][j] == m_Num[i][k])
					{
						j--;
					}
				}
			}
		}
		
		m_currentTestIsCorrect = true;
		
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
		
	}
	
	/// <summary>
	/// Builds the UI for m_currentTest; all per-test objects are parented under m_parent so NewTest
	/// can remove them with one Destroy.
	/// </summary>
	protected override void BuildSectionUI()
	{
		
		p_player.transform.position = new Vector3(-9f,0f,0f);
		p_player.transform.localScale = new Vector3(0.6f,0.6f,1f);
		
		m_parent = new GameObject("Parent");
		

		m_lines = GameObject.Instantiate(m_linesPrefab); 
		m_lines.transform.position = new Vector3(0f,-4.5f,0f);
		for(int i=0;i<11;i++)
		{
			m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().characterSize = 0.04f;
			m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i);
		}
		m_lines.transform.SetParent (m_parent.transform);
		
		m_text = GameObject.Instantiate(m_textPrefab); 
		m_text.transform.SetParent (m_parent.transform);
		
		
		m_ladder = GameObject.Instantiate(m_ladderPrefab); 
		
		if(m_directionNum[m_currentTest]<5)
		{
			dir = direction.R;
			m_ladder.transform.position = new Vector3(8f,-1.5f,0f);
			m_text.transform.Find("text").GetComponent<TextMesh>().text = "最大";
		}
		else
		{
			dir = direction.L;
			m_ladder.transform.position = new Vector3(-8f,-1.5f,0f);
			// Rotating 180 degrees about both X and Z mirrors the ladder horizontally for the left
			// side.
			m_ladder.transform.eulerAngles = new Vector3(180f,0f,180f);
			m_text.transform.Find("text").GetComponent<TextMesh>().text = "最小";
		}
		m_ladder.transform.SetParent (m_parent.transform);
		
		
		for(int i=0;i<2;i++)
		{
			m_button = GameObject.Instantiate(m_ButtonRectPrefab); 
			m_button.transform.position = new Vector3(-1.4f + i*2.8f,3f,0f);
			m_button.transform.Find("Num").GetComponent<TextMesh>().text = IntToString(m_Num[m_currentTest][i]);
			// The button's name holds its number text, which MouseDown and ShowDot parse back with
			// StringToInt.
			m_button.name = IntToString(m_Num[m_currentTest][i]);
			
			m_button.AddComponent<OnMouseAction>();
			m_rectArray.Add(m_button);
			m_button.transform.SetParent (m_parent.transform);
		}
		
		
		// Stays hidden until SetLadder reveals it mid-animation.
		m_ladder.SetActive(false);
		
	}	
	
	
	protected override void MouseActions (GameObject sender, string eventString)
	{
		
		// Input is ignored from MouseDown until NewTest clears this flag.
		if(m_duringAnimation)
		{
			return;
		}

		base.MouseActions (sender, eventString);
		if(p_blocked)
		{
			return;
		}
		
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest ();	
		}
		
		// Status bar children get only the base handling above.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;	
		}
		
		// On tablets, "down" highlights and remembers a button, "exit" forgets it, and "up"
		// commits it; on other devices, "down" commits at once and enter/exit only toggle the
		// highlight.
		if(ResourceManager.Instance.isTablet)
		{
			if(sender != p_iOSConfirmButton)
			{
				if(eventString == "down")
				{
					if(m_iosClickObj)
					{
						m_iosClickObj.transform.Find("button").Find("enter").gameObject.SetActive(false);
					}	
					sender.transform.Find("button").Find("enter").gameObject.SetActive(true);
					m_iosClickObj = sender;
				}
				if(eventString == "exit" && m_iosClickObj && sender == m_iosClickObj)
				{
					sender.transform.Find("button").Find("enter").gameObject.SetActive(false);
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
			if(eventString == "down")
			{
				MouseDown(sender);
			}
			if(eventString == "enter")
			{
				sender.transform.Find("button").Find("enter").gameObject.SetActive(true);
			}
			if(eventString == "exit")
			{
				sender.transform.Find("button").Find("enter").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Puts the clicked button first, then works out whether it was correct and where each button
	/// must land.
	/// </summary>
	private void MouseDown(GameObject sender)
	{
		m_duringAnimation = true;
		sender.transform.Find("button").Find("down").gameObject.SetActive(false);
		sender.transform.Find("button").Find("enter").gameObject.SetActive(false);
		m_moveRectOrder.Add(sender);
		for(int i=0;i<2;i++)
		{
			if(m_rectArray[i]!=m_moveRectOrder[0])
			{
				m_moveRectOrder.Add(m_rectArray[i]);
			}	
		}
		
		
		
		if(dir == direction.L)
		{
			// In either branch the smaller number ends at -5.85, next to the ladder, so a wrong
			// pick shows visibly which number was smaller.
			if(StringToInt(m_moveRectOrder[0].name)<StringToInt(m_moveRectOrder[1].name))
			{
				m_currentTestIsCorrect = true;
				m_pos[0] = -5.85f;
				m_pos[1] = -2.85f;
			}
			else
			{
				m_pos[1]= -5.85f;
				m_pos[0] = -2.85f;
				m_currentTestIsCorrect = false;
			}
			
			p_player.transform.localEulerAngles = new Vector3 (0f, 180f, 0f);
		}
		else
		{
			// With exactly two entries, Count-1 is index 1; the larger number always lands at 5.6.
			if(StringToInt(m_moveRectOrder[0].name)>StringToInt(m_moveRectOrder[m_moveRectOrder.Count-1].name))
			{
				m_pos[0] = 5.6f;
				m_pos[1] = 2.85f;
				m_currentTestIsCorrect = true;
			}
			else
			{
				m_pos[1]= 5.6f;
				m_pos[0] = 2.85f;
				m_currentTestIsCorrect = false;
			}
		}	
		// The player is placed above the clicked button and parented to it, so it rides along when
		// iTween moves the button.
		p_player.transform.position = new Vector3(sender.transform.position.x , sender.transform.position.y+1.76f-0.36f-0.25f , 0f) ;
		p_player.transform.SetParent(sender.transform);
		
		// Restarts the per-button loop at the clicked button.
		m_loopNum = 0;
		SetMoveText();
	}
	
	
	protected override void NewTest ()
	{
		// The lists are cleared because they still reference the destroyed buttons.
		GameObject.Destroy(m_parent);
		m_rectArray.Clear();
		m_moveRectOrder.Clear();
		BuildSectionUI();
		m_duringAnimation = false;
		p_beaconLeft.SetActive(false);
	}

	
	private void RedoCurrentTest()
	{
		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);	
		}
		// Since m_currentTest is unchanged, NewTest rebuilds the same test.
		m_currentTestIsCorrect = false;
		NewTest ();
	}
	
	private void UpdatePlayerOnFailure ()
	{
		StartCoroutine (WaitOnFailure ());
	}
	
	private  void Finish ()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			// The counter is raised before dividing; for example, after the third correct test the
			// bar value is 3/7, about 0.43.
			float _statusBarIncrease = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (_statusBarIncrease);
			
		}
		else
		{
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}
	
	private IEnumerator WaitOnFailure ()
	{		
		p_playerAnimator.SetInteger ("walkstatus", 7);
		yield return new WaitForSeconds (1.5f);
		OnTestFinished ();
	}
	
	private void SetMoveText()
	{
		// The copied label scales up to 2x over 0.5 s, and iTween then calls MoveText by name on
		// this object.
		m_moveText = GameObject.Instantiate(m_text.transform.Find("text").gameObject); 
		m_moveText.transform.position = m_text.transform.Find("text").position;
		m_moveText.transform.SetParent (m_parent.transform);
		iTween.ScaleTo(m_moveText,iTween.Hash("x",2f,"y",2f,"easeType","linear","time",0.5f,"oncomplete","MoveText","onCompleteTarget",gameObject));
	}
	
	private void MoveText()
	{
		iTween.ScaleTo(m_moveText,iTween.Hash("x",1f,"y",1f,"easeType","linear","time",0.5f));
		// Scales back to 1x while flying to the ladder for 1 s, then calls SetLadder.
		iTween.MoveTo(m_moveText,iTween.Hash("x",m_ladder.transform.position.x,"y",m_ladder.transform.position.y,"easeType","linear","time",1,"oncomplete","SetLadder","onCompleteTarget",gameObject));
	}
	
	private void SetLadder()
	{
		m_ladder.SetActive(true);
		Destroy(m_moveText);
		MoveRect();
	}
	
	private void MoveRect()
	{
		m_moveRectOrder[m_loopNum].transform.Find("Num").GetComponent<TextMesh>().color = Color.blue;
		m_moveRectOrder[m_loopNum].transform.Find("button").gameObject.SetActive(false);
		// Removing the collider and hiding the button graphic keep a moved number from being
		// clicked again.
		Destroy( m_moveRectOrder[m_loopNum].GetComponent<BoxCollider2D>());
		iTween.MoveTo(m_moveRectOrder[m_loopNum],iTween.Hash("x",m_pos[m_loopNum],"y",-1.7f,"easeType","linear","time",1,"oncomplete","ShowDot","onCompleteTarget",gameObject));
	}
	
	private void ShowDot()
	{
		// Only the first pass shows the number line and hides the ladder arrows.
		if(m_loopNum == 0)
		{
			m_lines.SetActive(true);
			
			m_ladder.transform.Find("arrows").gameObject.SetActive(false);
			
		}
		m_moveRectOrder[m_loopNum].transform.Find("Num").GetComponent<TextMesh>().color = Color.black;
		GameObject _pointObj = m_moveRectOrder[m_loopNum].transform.Find("draw").gameObject;
		_pointObj.SetActive(true);
		float _interval = 1f;
		// With _interval 1, _dis is the spacing between ticks 0 and 1. For a value of 7, _showX is
		// the x of tick "7" and _moveX is 7 % 1 times _dis, which is 0.
		float _dis = (m_lines.transform.Find("1").position.x - m_lines.transform.Find("0").position.x) / _interval;
		float _showX =m_lines.transform.Find((StringToInt(_pointObj.transform.parent.name) / (int)_interval).ToString()).position.x;
		float _moveX= StringToInt(_pointObj.transform.parent.name) % _interval * _dis;
		_pointObj.transform.Find("dot").position = new Vector3(_showX + _moveX , m_lines.transform.position.y,0f);
		// line1 starts at the dot; lines then aims it at dot1.
		_pointObj.transform.Find("line1").position = _pointObj.transform.Find("dot").position;
        lines(_pointObj);
	}
		
	/// <summary>
	/// Rotates line1 toward dot1 and stretches it along x by distance/0.92, so a gap of 1.84 gives
	/// scale 2. It then continues the loop through LoopNum.
	/// </summary>
	private void lines(GameObject T)
	{
        Vector3 vectorToTarget = T.transform.Find("dot1").position - T.transform.Find("line1").transform.position;
        vectorToTarget.Normalize();
        float _angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        T.transform.Find("line1").transform.rotation = Quaternion.Euler(0, 0, _angle);

        float _dis = Vector3.Distance(T.transform.Find("line1").transform.position, T.transform.Find("dot1").transform.position);
        T.transform.Find("line1").transform.localScale = new Vector3(Mathf.Abs(_dis) / (1.84f / 2), 1f, 1f);
		LoopNum();
	}
	
	private void LoopNum()
	{
		m_loopNum++;
		// The second button repeats MoveRect; after both, ToFinish runs by name after 0.5 s.
		if(m_loopNum<2)
		{
			MoveRect();
			
		}
		else
		{
			Invoke("ToFinish",0.5f);
		}	
	}
	
	/// <summary>
	/// Finish scores the test first. On success, the player's velocity is reset and set to 3.5
	/// toward the ladder side, and the beacons are placed at ±11, with p_beaconRight on that side.
	/// </summary>
	private void ToFinish()
	{
		Finish ();
		if(m_currentTestIsCorrect)
		{
			p_player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			if(dir == direction.R)
			{
				p_player.GetComponent<Rigidbody2D>().velocity = new Vector2(3.5f,0);
				p_beaconRight.transform.position = new Vector3(11f,0f,0f);
				p_beaconLeft.transform.position = new Vector3(-11f,0f,0f);
			}
			else
			{
				p_player.GetComponent<Rigidbody2D>().velocity = new Vector2(-3.5f,0);
				p_beaconRight.transform.position = new Vector3(-11f,0f,0f);
				p_beaconLeft.transform.position = new Vector3(11f,0f,0f);
			}
		}	
	}
	
	/// <summary>
	/// Values of 1000 or more get a thousands comma with the last three digits zero-padded; for
	/// example, 1205 becomes "1,205". Values here are 0 to 10, so they take the plain path.
	/// </summary>
	private string IntToString(int T)
	{
		if(T>=1000)
		{
			return (T/1000).ToString()+","+(T%1000/100).ToString()+(T%100/10).ToString()+(T%10).ToString();	
		}
		else
		{
			return (T).ToString();
		}	
	}
	
	private int StringToInt(string T)
	{
		// Strings longer than 3 characters are read as "x,yyy"; for example, "1,205" becomes
		// 1*1000+205.
		if(T.Length>3)
		{
			string[] _list =T.Split(',');
			return (int.Parse(_list[0]))*1000+int.Parse(_list[1]);	
		}
		else
		{
			return int.Parse(T);
		}	
		
	}

}
