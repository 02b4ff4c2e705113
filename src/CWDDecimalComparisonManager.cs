/*
 * Runs a seven-question exercise on comparing decimals: two numbers, stored as integers in
 * thousandths, are shown as decimals, the player picks a greater-than, less-than or equals sign,
 * and an animation then works out the right sign one place value at a time. Start loads the
 * prefabs, generates number pairs for the current level and builds the first question.
 * MouseActions routes pointer events to MouseDown, which flies the chosen sign to the centre. From
 * there a chain of iTween completion callbacks runs StartJudge, MoveNum, SetRect, SetSign and
 * Judge, loops through ResetData back to MoveNum while the digits at the current place are equal,
 * and ends in ToFinish and Finish. m_duringAnimation blocks input for the whole chain until
 * NewTest rebuilds the UI under a fresh m_parent.
 */
using UnityEngine;
using System.Collections.Generic;

public class CWDDecimalComparisonManager : SectionManager // 소수 인수 비교
{
	/// <summary>
	/// m_sign is the sign object the player picked, and m_moveSign is the sign computed from the
	/// digits. m_iosClickObj holds the object pressed on a tablet until the matching release
	/// arrives.
	/// </summary>
	GameObject m_parent, m_LText, m_RText, m_quan, m_moveLtext, m_moveRtext, m_moveSign, m_sign, m_iosClickObj;

	int m_currentTest;
	bool m_currentTestIsCorrect, m_duringAnimation;

	int m_currentLevel;
	/// <summary>
	/// Values are in thousandths: 2345 is displayed as 2.345, and a five-digit value such as 12345
	/// as 12.345.
	/// </summary>
	int[] m_LNum, m_RNum;

	/// <summary>
	/// Place value currently being compared (10000, 1000, 100, 10 or 1). Judge divides it by 10
	/// after each tie.
	/// </summary>
	int m_state;
	float m_rectSizeY;
	/// <summary>
	/// Shuffled order of the three sign buttons. 0 is the greater sign, 1 the less sign and 2 the
	/// equals sign.
	/// </summary>
	List<int> IntTemp = new List<int>();
	/// <summary>
	/// Stacked blocks for each side. Their counts equal the digits being compared, and SetSign
	/// compares those counts.
	/// </summary>
	List<GameObject> m_LRecet = new List<GameObject>(), m_RRecet = new List<GameObject>();

	int m_maxTest = 7;

	GameObject m_textPrefab, m_quanPrefab, m_buttonPrefab, m_daYuPrefab, m_xuYuPrefab, m_dengYuPrefab, m_rectPrefab, m_BK;

	//-------------------------------------------------------------------------
	void Start()
	{
		// Assets must be loaded before InitGameVariables, which reads m_BK. BuildSectionUI needs
		// both the prefabs and the generated numbers.
		BuildCommonUI();

		LoadAssetBundle();

		InitGameVariables();

		m_currentTest = 0;
		BuildSectionUI();
	}
	//-------------------------------------------------------------------------
	void Update()
	{
	}

	protected override void LoadAssetBundle()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
		
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_BJ");
		m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_text1");
		
		// Walks the place children "1", "10", "100" and so on, stopping at the first missing one.
		// The loaded prefab is edited directly, so every instance created later already has the
		// font.
		for(int i=1; m_textPrefab.transform.Find(i.ToString()); i*=10)
		{
			m_textPrefab.transform.Find(i.ToString()).GetComponent<TextMesh>().font = font;
			m_textPrefab.transform.Find(i.ToString()).GetComponent<MeshRenderer>().material = font.material;
			m_textPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = font;
			m_textPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = font.material;
			
			// Places 1, 10 and 100 hold the three decimal digits. They are nudged right to leave
			// room for the "." after the 1000 digit.
			if(i<1000)
				m_textPrefab.transform.Find(i.ToString()).localPosition = new Vector3(m_textPrefab.transform.Find(i.ToString()).localPosition.x + 0.12f, 0, 0);
		}
		
		m_quanPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_quan");
		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_button");
		m_daYuPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_dayu");
		m_xuYuPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_xiaoyu");
		m_dengYuPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_dengyu");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_rect");
		// Height of one block, used by SetRect to stack blocks vertically.
		m_rectSizeY = m_rectPrefab.GetComponent<Renderer>().bounds.size.y;
	}
	
	//-------------------------------------------------------------------------
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;

		m_LNum = new int[m_maxTest];
		m_RNum = new int[m_maxTest];
		for(int i = 0; i < m_maxTest; i++)
		{
			// Integer Random.Range excludes its upper bound, so values run from 1 to 9999, that is
			// 0.001 to 9.999.
			m_LNum[i] = Random.Range(1, 10000);
			m_RNum[i] = Random.Range(1, 10000);

			// Level 0 keeps one decimal place, for example 4567 becomes 4500 (4.5). Level 1 keeps
			// two, so 4567 becomes 4560.
			if(m_currentLevel == 0)
			{
				m_LNum[i] = m_LNum[i] / 100 * 100;
				m_RNum[i] = m_RNum[i] / 100 * 100;
			}

			if(m_currentLevel == 1)
			{
				m_LNum[i] = m_LNum[i] / 10 * 10;
				m_RNum[i] = m_RNum[i] / 10 * 10;
			}

			// Level 3 rounds only one side to tenths. Random.Range(1, 10) gives 1 to 9, so the
			// left side is picked 4 times in 9. A result of 0 is replaced by 0.1 to 0.9.
			if(m_currentLevel == 3)
			{
				if(Random.Range(1, 10) < 5)
				{
					m_LNum[i] = m_LNum[i] / 100 * 100;
					if(m_LNum[i] == 0)
					{
						m_LNum[i] = Random.Range(1, 10) * 100;
					}
				}

				else
				{
					m_RNum[i] = m_RNum[i] / 100 * 100;
					if(m_RNum[i] == 0)
					{
						m_RNum[i] = Random.Range(1, 10) * 100;
					}
				}
			}

			// Level 4 uses mismatched magnitudes. In tests 0 and 1 the left is 10.000 to 99.999
			// and the right 0.001 to 0.099. In tests 2 and 3 the left has four digits. Later tests
			// keep the earlier values.
			if(m_currentLevel == 4)
			{
				if(i < 2)
				{
					m_LNum[i] = Random.Range(10000, 100000);
					m_RNum[i] = Random.Range(1, 100);
				}

				else if(i < 4)
				{
					m_LNum[i] = Random.Range(1000, 10000);
					m_RNum[i] = Random.Range(1, 100);
				}
			}

			// With a chance of 5 in 15, the pair is made equal.
			if(Random.Range(0, 15) < 5)
			{
				// An int is below 0.1 only when it is 0, which the level 0 and level 1 rounding
				// can produce. That case is replaced by 10 to 999.
				if(m_LNum[i] < 0.1f)
					m_LNum[i] = Random.Range(10, 1000);

				m_RNum[i] = m_LNum[i];
				// Level 0 re-rounds to tens, for example 537 gives 530 on both sides.
				if(m_currentLevel == 0)
				{
					m_LNum[i] = m_LNum[i] / 10 * 10;
					m_RNum[i] = m_RNum[i] / 10 * 10;
				}
			}
			
			// Repeats the same index when the left value matches the previous test's left value.
			if(i > 0 && m_LNum[i] == m_LNum[i-1])
				i--;
		}

		m_currentTestIsCorrect = true;

		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
	}
	
	//-------------------------------------------------------------------------
	protected override void BuildSectionUI()
	{
		m_parent = new GameObject("Parent");

		// The button order is reshuffled only after a correct answer. After a redo, the flag is
		// false and the old order is kept. The loop draws 0 to 2 until all three distinct values
		// are collected.
		if(m_currentTestIsCorrect)
		{
			IntTemp.Clear();
			while(IntTemp.Count < 3)
			{
				int temp = Random.Range(0, 3);
				bool isIn = false;
				for (int i = 0; i < IntTemp.Count; i++)
				{
					if (temp == IntTemp[i])
					{
						isIn = true;
					}
				}
				if (!isIn)
				{
					IntTemp.Add(temp);
				}
			}
		}

		for(int i = 0; i < 3; i++)
		{
			GameObject temp = Instantiate (m_buttonPrefab);
			temp.transform.position = new Vector3(-4.5f + i*4.5f, -2, 0);
			
			// Each button and its sign child share a name. MouseDown and Judge look objects up by
			// these names.
			if(IntTemp[i] == 0)
			{
				GameObject dayu = Instantiate (m_daYuPrefab);
				dayu.name = "dayu";
				dayu.transform.position = temp.transform.position;
				dayu.transform.SetParent(temp.transform);
				temp.name = dayu.name;
			}
			
			else if(IntTemp[i] == 1)
			{
				GameObject xiaoyu = Instantiate(m_xuYuPrefab);
				xiaoyu.name = "xiaoyu";
				xiaoyu.transform.position = temp.transform.position;
				xiaoyu.transform.SetParent(temp.transform);
				temp.name = xiaoyu.name;
			}
			
			else
			{
				GameObject dengyu = Instantiate(m_dengYuPrefab);
				dengyu.name = "dengyu";
				dengyu.transform.position = temp.transform.position;
				dengyu.transform.SetParent(temp.transform);
				temp.name = dengyu.name;
			}
			
			temp.transform.SetParent(m_parent.transform);
			temp.AddComponent<BoxCollider2D>();
			temp.AddComponent<OnMouseAction>();
		}
		
		m_LText = Instantiate (m_textPrefab);
		m_LText.transform.position = new Vector3(-3, 3.5f, 0);
		m_LText.transform.SetParent(m_parent.transform);

		int num = 1;
		// Shows at least four places so the integer digit always appears. Five places are shown
		// when the value has five digits.
		for(int i = 0; i < Mathf.Max(m_LNum[m_currentTest].ToString().Length, 4); i++)
		{			
			if(i == 0)
				num = 1;
			else
				num *= 10;
			
			m_LText.transform.Find(num.ToString()).gameObject.SetActive(true);
			// The digit at place num is value % (num*10) / num, and the place 1000 gets a trailing
			// ".". For 2345 with num 100: 2345 % 1000 / 100 = 3.
			m_LText.transform.Find(num.ToString()).GetComponent<TextMesh>().text = (m_LNum[m_currentTest] % (num*10)/num).ToString() + (num.ToString().Length%4==0 ? "." : string.Empty);
		}
		
		m_RText = Instantiate (m_textPrefab);
		m_RText.transform.position = new Vector3(3.54f, 3.5f, 0);
		m_RText.transform.SetParent(m_parent.transform);
		for(int i = 0; i < Mathf.Max(m_RNum[m_currentTest].ToString().Length, 4); i++)
		{			
			if(i == 0)
				num = 1;
			else
				num *= 10;
			
			m_RText.transform.Find(num.ToString()).gameObject.SetActive(true);
			m_RText.transform.Find(num.ToString()).GetComponent<TextMesh>().text = (m_RNum[m_currentTest] % (num*10)/num).ToString() + (num.ToString().Length%4==0 ? "." : string.Empty);
		}
		
		// Values below 1000 get a leading "0." in the integer slot.
		if(m_RNum[m_currentTest] % 10000/1000 == 0)
		{
			m_RText.transform.Find("1000").GetComponent<TextMesh>().text = "0.";
			m_RText.transform.Find("1000").gameObject.SetActive(true);
		}
		
		if(m_LNum[m_currentTest] % 10000/1000 == 0)
		{
			m_LText.transform.Find("1000").GetComponent<TextMesh>().text = "0.";
			m_LText.transform.Find("1000").gameObject.SetActive(true);
		}
		
		// Hides trailing zeros from the right. For 2300, places 1 and 10 are hidden, showing 2.3.
		// If all three decimals are zero, the "." is also removed, so 2000 shows as 2.
		if(m_RText.transform.Find("1").GetComponent<TextMesh>().text == "0")
		{
			m_RText.transform.Find("1").gameObject.SetActive(false);
			if(m_RText.transform.Find("10").GetComponent<TextMesh>().text == "0")
			{
				m_RText.transform.Find("10").gameObject.SetActive(false);
				if(m_RText.transform.Find("100").GetComponent<TextMesh>().text == "0")
				{
					m_RText.transform.Find("100").gameObject.SetActive(false);
					m_RText.transform.Find("1000").GetComponent<TextMesh>().text = m_RText.transform.Find("1000").GetComponent<TextMesh>().text.Split('.')[0];
				}
			}
		}
		
		if(m_LText.transform.Find("1").GetComponent<TextMesh>().text == "0")
		{
			m_LText.transform.Find("1").gameObject.SetActive(false);
			if(m_LText.transform.Find("10").GetComponent<TextMesh>().text == "0")
			{
				m_LText.transform.Find("10").gameObject.SetActive(false);
				if(m_LText.transform.Find("100").GetComponent<TextMesh>().text == "0")
				{
					m_LText.transform.Find("100").gameObject.SetActive(false);
					m_LText.transform.Find("1000").GetComponent<TextMesh>().text = m_LText.transform.Find("1000").GetComponent<TextMesh>().text.Split('.')[0];
				}
			}
		}
		
		// For equal pairs ending in zero, the text of place 1 is still "0" even though it is
		// hidden. One side at random gets all three decimals back, for example 2.3 against 2.300,
		// so the equal values look different.
		if(m_RNum[m_currentTest] == m_LNum[m_currentTest] 
		   && m_RText.transform.Find("1").GetComponent<TextMesh>().text == "0" 
		   && m_LText.transform.Find("1").GetComponent<TextMesh>().text == "0")
		{
			if(Random.Range(0, 10) < 5)
			{
				m_RText.transform.Find("1").gameObject.SetActive(true);
				m_RText.transform.Find("10").gameObject.SetActive(true);
				m_RText.transform.Find("100").gameObject.SetActive(true);
				
				if(m_RText.transform.Find("1000").GetComponent<TextMesh>().text.Length < 2)
					m_RText.transform.Find("1000").GetComponent<TextMesh>().text = m_RText.transform.Find("1000").GetComponent<TextMesh>().text + '.';
			}
			
			else
			{
				m_LText.transform.Find("1").gameObject.SetActive(true);
				m_LText.transform.Find("10").gameObject.SetActive(true);
				m_LText.transform.Find("100").gameObject.SetActive(true);
				
				if(m_LText.transform.Find("1000").GetComponent<TextMesh>().text.Length < 2)
					m_LText.transform.Find("1000").GetComponent<TextMesh>().text = m_LText.transform.Find("1000").GetComponent<TextMesh>().text + '.';
			}
		}
		
		m_quan = Instantiate (m_quanPrefab);
		m_quan.transform.position = new Vector3(0, 3.5f, 0);
		m_quan.transform.parent = m_parent.transform;
		
		p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1);
		p_player.transform.position = new Vector3(-9, -3.9f, 0);
		p_player.SetActive(false);
		
		// Resets the flag after it has been read above, so a new question defaults to correct
		// until Judge decides.
		m_currentTestIsCorrect = true;

		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
	}
	//-------------------------------------------------------------------------
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Every input is ignored while the judging animation runs, including redo.
		if(m_duringAnimation) return;

		base.MouseActions(sender, eventString);

		if(p_blocked) return;		
		if(sender == p_redo && eventString == "down" && m_duringAnimation == false)
		{
			RedoCurrentTest ();
		}

		// Status bar objects are handled by the base class only.
		if(sender.transform.parent == p_statusBar.transform) return;

		if(ResourceManager.Instance.isTablet)
		{
			// On tablets, a press highlights the object and remembers it. A release then triggers
			// it, unless the finger left that object first, in which case the exit clears the
			// pending object.
			if(sender != p_iOSConfirmButton)
			{
				if(eventString == "down")
				{
					if(m_iosClickObj)
						MouseExit(m_iosClickObj);
					
					m_iosClickObj = sender;
					
					MouseEnter(sender);
				}
				
				if(eventString == "exit")
				{
					if(m_iosClickObj && sender == m_iosClickObj)
					{
						MouseExit(m_iosClickObj);
						m_iosClickObj = null;
						return;
					}
				}
				
				if(eventString == "up" && m_iosClickObj!=null)
				{
					MouseDown(m_iosClickObj);				
					m_iosClickObj = null;
				}
			}
		}
		
		else
		{
			if(eventString == "enter") MouseEnter (sender);
			if(eventString == "exit") MouseExit (sender);
			if(eventString == "down") MouseDown (sender);
		}
	}

	void MouseDown(GameObject sender)
	{
		m_duringAnimation = true;

		// The sign child is detached before the three buttons are destroyed, which would otherwise
		// destroy it too. It is then re-parented so that Destroy(m_parent) in NewTest removes it.
		m_sign = sender.transform.Find(sender.name).gameObject;
		m_sign.transform.parent = null;
		Destroy(m_parent.transform.Find("dayu").gameObject);
		Destroy(m_parent.transform.Find("xiaoyu").gameObject);
		Destroy(m_parent.transform.Find("dengyu").gameObject);

		m_sign.transform.SetParent(m_parent.transform);
		
		// After 0.75 s the sign reaches the centre marker, and StartJudge receives it as T. T's
		// name identifies the player's answer.
		iTween.MoveTo(m_sign, iTween.Hash("x", 0f, "y", 3.5f, "easeType", "linear", "time", 0.75f, "oncomplete", "StartJudge", "onCompleteTarget", this.gameObject, "oncompleteparams", m_sign));
	}
	
	void MouseEnter(GameObject sender)
	{
		sender.transform.Find("enter").gameObject.SetActive(true);
	}
	
	void MouseExit(GameObject sender)
	{
		sender.transform.Find("enter").gameObject.SetActive(false);
	}
	//-------------------------------------------------------------------------
	protected override void NewTest()
	{
		// Destroying m_parent removes the buttons, texts, blocks and signs parented to it.
		Destroy(m_parent);
		BuildSectionUI();

		// Input is accepted again only after the new question exists.
		m_duringAnimation = false;
	}
	
	//-------------------------------------------------------------------------
	void RedoCurrentTest()
	{
		// treat it as failure
		m_currentTestIsCorrect = false;
		// The index is not advanced, so the same numbers reappear with the same button order.
		NewTest();
	}
	//-------------------------------------------------------------------------
	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	//-------------------------------------------------------------------------
	void Finish()
	{
		p_player.SetActive(true);

		if(m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Progress is the fraction of tests passed, for example 3 correct gives 3/7 ≈ 0.43.
			float newTestProgress = 1.0f*m_currentTest/m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(newTestProgress);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	void StartJudge(GameObject T)
	{
		// Rewrites the digits of both sides over the length of the larger number. This restores
		// the "." removed when trailing zeros were trimmed, and it sets "0" in high places of the
		// shorter number, such as place 10000 of a two-digit right value, which MoveNum then
		// shows.
		string tempNumString = m_RNum[m_currentTest] > m_LNum[m_currentTest] ? m_RNum[m_currentTest].ToString() : m_LNum[m_currentTest].ToString();
		int num = 0;
		for(int i = 0; i < tempNumString.Length; i++)
		{			
			if(i == 0)
				num = 1;
			else
				num *= 10;
			
			m_RText.transform.Find(num.ToString()).GetComponent<TextMesh>().text = (m_RNum[m_currentTest] % (num*10)/num).ToString() + (num.ToString().Length%4==0 ? "." : string.Empty);
			
			m_LText.transform.Find(num.ToString()).GetComponent<TextMesh>().text = (m_LNum[m_currentTest] % (num*10)/num).ToString() + (num.ToString().Length%4==0 ? "." : string.Empty);
		}

		// Starts comparing at the highest place either number uses. Below 1000 both integer digits
		// are 0, so comparison begins at the tenths place 100.
		if(m_RNum[m_currentTest] >= 10000 || m_LNum[m_currentTest] >= 10000)
			m_state = 10000;
		else if(m_RNum[m_currentTest] >= 1000 || m_LNum[m_currentTest] >= 1000)
			m_state = 1000;
		else
			m_state = 100;

		MoveNum(T);
	}

	void MoveNum(GameObject T)
	{
		m_LText.transform.Find("index").gameObject.SetActive(true);
		// Shows the digit at the current place even if it was hidden as a trailing zero. The index
		// marker moves under it, shifted left by 0.15 when the text carries a ".".
		m_LText.transform.Find(m_state.ToString()).gameObject.SetActive(true);
		
		float x = m_LText.transform.Find((m_state).ToString()).position.x  + (m_LText.transform.Find((m_state).ToString()).GetComponent<TextMesh>().text.Length > 1 ? -0.15f : 0);
		float y = m_LText.transform.Find("index").transform.position.y;
		
		m_LText.transform.Find("index").transform.position = new Vector3(x, y, 0);
		
		m_RText.transform.Find("index").gameObject.SetActive(true);
		m_RText.transform.Find(m_state.ToString()).gameObject.SetActive(true);
		
		x = m_RText.transform.Find((m_state).ToString()).position.x + (m_RText.transform.Find((m_state).ToString()).GetComponent<TextMesh>().text.Length > 1 ? -0.15f : 0);
		y = m_RText.transform.Find("index").transform.position.y;
		
		m_RText.transform.Find("index").transform.position = new Vector3(x, y, 0);
		
		// Clones the current digit. The clone loses its "text" child and its ".", so SetRect can
		// parse it as a single digit.
		m_moveLtext = Instantiate (m_LText.transform.Find(m_state.ToString()).gameObject);
		m_moveLtext.transform.position = m_LText.transform.Find(m_state.ToString()).position;

		// Turns the previously compared higher place back to black and highlights the current
		// place in blue. Place 100000 does not exist, so nothing is reset on the first pass at
		// 10000.
		if(m_LText.transform.Find((m_state*10).ToString()))
		{
			m_LText.transform.Find((m_state*10).ToString()).GetComponent<TextMesh>().color = Color.black;
			m_LText.transform.Find((m_state*10).ToString()).Find("text").GetComponent<TextMesh>().color = Color.black;
		}

		m_LText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().color = Color.blue;
		m_LText.transform.Find(m_state.ToString()).Find("text").GetComponent<TextMesh>().color = Color.blue;
		
		Destroy(m_moveLtext.transform.Find("text").gameObject);
		if(m_moveLtext.GetComponent<TextMesh>().text.Length > 1)
			m_moveLtext.GetComponent<TextMesh>().text = m_moveLtext.GetComponent<TextMesh>().text.Split('.')[0];
		
		m_moveRtext = Instantiate (m_RText.transform.Find(m_state.ToString()).gameObject);
		m_moveRtext.transform.position = m_RText.transform.Find(m_state.ToString()).position;
		
		if(m_RText.transform.Find((m_state*10).ToString()))
		{
			m_RText.transform.Find((m_state*10).ToString()).GetComponent<TextMesh>().color = Color.black;
			m_RText.transform.Find((m_state*10).ToString()).Find("text").GetComponent<TextMesh>().color = Color.black;
		}
		
		m_RText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().color = Color.blue;
		m_RText.transform.Find(m_state.ToString()).Find("text").GetComponent<TextMesh>().color = Color.blue;
		
		Destroy(m_moveRtext.transform.Find("text").gameObject);	
		if(m_moveRtext.GetComponent<TextMesh>().text.Length > 1)	
			m_moveRtext.GetComponent<TextMesh>().text = m_moveRtext.GetComponent<TextMesh>().text.Split('.')[0];
		
		iTween.MoveTo(m_moveLtext, iTween.Hash("x", -2, "y", -1f, "easeType", "linear", "time", 0.75f));
		iTween.MoveTo(m_moveRtext, iTween.Hash("x", +2, "y", -1f, "easeType", "linear", "time", 0.75f));

		// This tween of the manager object is used only for its completion callback, calling
		// SetRect with T after 1 s.
		iTween.MoveTo(this.gameObject, iTween.Hash("time", 1f, "oncomplete", "SetRect", "onCompleteTarget", this.gameObject, "oncompleteparams", T));
	}

	void SetRect(GameObject T)
	{
		for(int i = 0; i < int.Parse(m_moveLtext.GetComponent<TextMesh>().text); i++)
		{
			m_LRecet.Add(Instantiate(m_rectPrefab));
			// Stacks as many blocks as the digit, centred on y = -1. For digit 3 with block height
			// s, the centres are -1 - s, -1 and -1 + s. A digit of 0 creates no blocks.
			m_LRecet[i].transform.position = new Vector3(m_moveLtext.transform.position.x, -1 + i*m_rectSizeY - int.Parse(m_moveLtext.GetComponent<TextMesh>().text)*m_rectSizeY/2 + m_rectSizeY/2, 0);
			m_LRecet[i].transform.SetParent(m_parent.transform);
		}
		
		for(int i = 0; i < int.Parse(m_moveRtext.GetComponent<TextMesh>().text); i++)
		{
			m_RRecet.Add(Instantiate(m_rectPrefab));
			m_RRecet[i].transform.position = new Vector3(m_moveRtext.transform.position.x, -1 + i*m_rectSizeY - int.Parse(m_moveRtext.GetComponent<TextMesh>().text)*m_rectSizeY/2 + m_rectSizeY/2, 0);
			m_RRecet[i].transform.SetParent(m_parent.transform);
		}
		
		// Fades the clones over 0.5 s. SetSign then destroys them and puts the computed sign in
		// their place.
		iTween.ColorTo(m_moveLtext, iTween.Hash("a", 0, "easeType", "linear", "time", 0.5f));
		iTween.ColorTo(m_moveRtext, iTween.Hash("a", 0, "easeType", "linear", "time", 0.5f));

		iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "SetSign", "onCompleteTarget", this.gameObject, "oncompleteparams", T));
	}

	void SetSign(GameObject T)
	{
		// The clones' height is read before they are destroyed, so the computed sign appears at
		// the same height between the two stacks.
		float y = m_moveLtext.transform.position.y;
		
		Destroy(m_moveLtext);
		Destroy(m_moveRtext);
		
		// The block counts equal the two digits, so the sign is the greater, less or equals sign
		// for this place. The last branch is always taken when reached.
		if(m_LRecet.Count > m_RRecet.Count)
		{
			m_moveSign = Instantiate (m_daYuPrefab);
			m_moveSign.name = "dayu";
		}
		
		else if(m_LRecet.Count < m_RRecet.Count)
		{
			m_moveSign = Instantiate (m_xuYuPrefab);
			m_moveSign.name = "xiaoyu";
		}
		
		else if(m_LRecet.Count == m_RRecet.Count)
		{
			m_moveSign = Instantiate (m_dengYuPrefab);
			m_moveSign.name = "dengyu";
		}

		m_moveSign.transform.position = new Vector3(0, y, 0);
		m_moveSign.GetComponent<SpriteRenderer>().color = Color.blue;
		m_moveSign.transform.SetParent(m_parent.transform);

		iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.5f, "oncomplete", "Judge", "onCompleteTarget", this.gameObject, "oncompleteparams", T));
	}

	void Judge(GameObject T)
	{
		float y = 0;
		// A tie moves on to the next lower place. For 2.345 against 2.315, places 1000 and 100
		// tie, and place 10 decides: 4 > 1. A tie at place 1 means the numbers are equal, and
		// judging ends.
		if(m_moveSign.name == "dengyu" && m_state != 1)
		{
			m_state = m_state/10;
			
			iTween.MoveBy(m_moveSign, iTween.Hash("x", -11f, "easeType", "linear", "time", 1.1f));
			
			for(int i = 0; i < m_LRecet.Count; i++)
			{
				iTween.MoveBy(m_LRecet[i], iTween.Hash("x", -11f, "easeType", "linear", "time", 1.1f));
			}
			
			for(int i = 0; i < m_RRecet.Count; i++)
			{
				iTween.MoveBy(m_RRecet[i], iTween.Hash("x", -11f, "easeType", "linear", "time", 1.1f));
			}

			// The sign and blocks slide off to the left. ResetData then clears them and restarts
			// MoveNum at the new place.
			iTween.MoveTo(this.gameObject, iTween.Hash("time", 1.2f, "oncomplete", "ResetData", "onCompleteTarget", this.gameObject, "oncompleteparams", T));

		}
		else
		{		
			// The answer is correct when the computed sign's name matches the name of the sign the
			// player picked.
			if(m_moveSign.name == T.name)
				m_currentTestIsCorrect = true;		
			else
				m_currentTestIsCorrect = false;

			for(int i = 0; i < m_LRecet.Count; i++)
			{
				Destroy(m_LRecet[i]);
			}
			
			for(int i = 0; i < m_RRecet.Count; i++)
			{
				Destroy(m_RRecet[i]);
			}
			
			m_LRecet.Clear();
			m_RRecet.Clear();

			y = m_sign.transform.position.y;

			// A wrong computed sign stops one unit below the chosen sign, so both stay visible. A
			// correct one lands on top of it.
			if(m_currentTestIsCorrect == false)
				iTween.MoveTo(m_moveSign, iTween.Hash("x", m_sign.transform.position.x, "y", --y, "easeType", "linear", "time", 0.5f));
			else
				iTween.MoveTo(m_moveSign, iTween.Hash("x", m_sign.transform.position.x, "y", y, "easeType", "linear", "time", 0.5f));

			iTween.MoveTo(this.gameObject, iTween.Hash("time", 0.55f, "oncomplete", "ToFinish", "onCompleteTarget", this.gameObject, "oncompleteparams", T));
		}
	}

	void ToFinish()
	{
		if(m_currentTestIsCorrect)
		{
			// Correct: the chosen sign turns green and the overlapping computed sign is removed.
			m_sign.GetComponent<SpriteRenderer>().color = new Color(0, 0.5f, 0);
			Destroy(m_moveSign);
			Finish();
		}
		else
		{
			m_sign.GetComponent<SpriteRenderer>().color = Color.red;
			// Wrong: the computed sign moves onto the chosen sign's slot while the red chosen sign
			// drops away, and Finish runs after 1.25 s.
			iTween.MoveTo(m_moveSign, iTween.Hash("x", m_sign.transform.position.x, "y", m_sign.transform.position.y, "easeType", "linear", "time", 0.25f));
			iTween.MoveTo(m_sign, iTween.Hash("y", -4.5f, "easeType", "linear", "time", 1.25f, "oncomplete", "Finish", "onCompleteTarget", this.gameObject));
		}
	}

	void ResetData(GameObject T)
	{
		Destroy(m_moveSign);
		for(int i = 0; i < m_LRecet.Count; i++)
		{
			Destroy(m_LRecet[i]);
		}
		
		for(int i = 0; i < m_RRecet.Count; i++)
		{
			Destroy(m_RRecet[i]);
		}
		
		m_LRecet.Clear();
		m_RRecet.Clear();

		// Repeats the digit animation for the place that Judge just lowered m_state to.
		MoveNum(T);
	}

	string IntToString(int T)
	{
		// Formats with a comma before the last three digits, zero-padded. For example, 1005 gives
		// "1,005", and 999 stays "999".
		if(T >= 1000)
			return (T/1000).ToString() + "," + (T % 1000/100).ToString() + (T % 100/10).ToString() + (T % 10).ToString();

		else
			return T.ToString();
	}

	int StringToInt(string T)
	{
		if(T.Length > 3)
		{
			string[] ttt = T.Split(',');
			// Reverses IntToString: "12,345" gives 12 * 1000 + 345 = 12345.
			return (int.Parse(ttt[0])*1000 + int.Parse(ttt[1]));
		}	
		else	
			return (int.Parse(T));
	}
}
