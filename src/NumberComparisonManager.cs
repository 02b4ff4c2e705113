/*
 * Runs a number-comparison exercise: seven pairs of random integers are made per level, and for
 * each pair the player picks a greater-than, less-than or equal sign from three shuffled buttons.
 * The picked sign flies to the centre slot. A chain of iTween completion callbacks (StartJudge,
 * MoveNum, SetRect, SetSign, Judge, ResetData, ToFinish, Finish) then compares the numbers digit
 * by digit from the highest place value down, drawing each digit as a stack of blocks. m_state
 * holds the place value being compared, and m_duringAnimation blocks input from the pick until
 * NewTest rebuilds the board.
 */
using UnityEngine;
using System.Collections.Generic;

public class NumberComparisonManager : SectionManager 
{
	/// <summary>
	/// Root for everything built per test; destroying it in NewTest removes the buttons, number
	/// displays, signs and block stacks together.
	/// </summary>
	private GameObject m_parent;
	/// <summary>
	/// Instance of the text prefab with children named by place value ("1", "10", "100", ...), each
	/// with a "text" child, plus an "index" marker.
	/// </summary>
	private GameObject m_LText;
	private GameObject m_RText;
	private GameObject m_quan;
	private GameObject m_moveLtext;
	private GameObject m_moveRtext;
	/// <summary>
	/// Sign computed from the block counts, which Judge compares by name against the player's pick.
	/// </summary>
	private GameObject m_moveSign;
	/// <summary>
	/// Sign the player picked; it stays under m_parent after its button is destroyed.
	/// </summary>
	private GameObject m_sign;
	/// <summary>
	/// On tablets, the object last pressed; it is highlighted on "down" and acted on only at "up".
	/// </summary>
	private GameObject m_iosClickObj;
	private int m_currentTest = 0;
	/// <summary>
	/// When false as BuildSectionUI runs, the previous button order in IntTemp is reused, so a redo
	/// or retry keeps the signs in the same places.
	/// </summary>
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set in MouseDown and cleared only in NewTest; while true, MouseActions ignores all input.
	/// </summary>
	private bool m_duringAnimation = false;
	private int m_currentLevel;
	// Set array size according to m_maxTest
	private int[] m_LNum;
	private int[] m_RNum;
	/// <summary>
	/// Block stacks for the current digit. SetRect indexes them from 0, so they must be empty on
	/// entry, which Judge and ResetData ensure by clearing them.
	/// </summary>
	List<GameObject> m_LRecet = new List<GameObject>();
	List<GameObject> m_RRecet = new List<GameObject>();
	private int m_maxTest = 7;
	/// <summary>
	/// Order of signs on the buttons from left to right: 0 is greater, 1 is less, 2 is equal.
	/// </summary>
	List<int> IntTemp = new List<int>();
	/// <summary>
	/// Place value being compared (1, 10, 100 or 1000), which is also the child name of that digit
	/// in the text objects.
	/// </summary>
	private int m_state;
	private float m_rectSizeY;
	/* Prefab Objects */
	private GameObject m_textPrefab;
	private GameObject m_quanPrefab;
	private GameObject m_buttonPrefab;
	private GameObject m_daYuPrefab;
	private GameObject m_xuYuPrefab;
	private GameObject m_dengYuPrefab;
	private GameObject m_rectPrefab;
	private GameObject m_BK;
	
	
	// Use this for initialization
	void Start () {
		
		// InitGameVariables needs m_BK from LoadAssetBundle, and BuildSectionUI reads the pair at
		// m_currentTest, so the order matters.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();

		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	override protected void LoadAssetBundle()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section1_BJ");
		m_textPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_text");
		// Walks the children "1", "10", "100" and so on until Find returns null, giving each digit
		// and its "text" child the Chinese font and its material.
		for(int i = 1;m_textPrefab.transform.Find(i.ToString());i *= 10)
		{
			m_textPrefab.transform.Find(i.ToString()).GetComponent<TextMesh>().font = font;
			m_textPrefab.transform.Find(i.ToString()).GetComponent<MeshRenderer>().material = font.material;
			m_textPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = font;
			m_textPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = font.material;
		}
		m_quanPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_quan");
		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_button");
		m_daYuPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_dayu");
		m_xuYuPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_xiaoyu");
		m_dengYuPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_dengyu");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_rect");
		// World-space height of one block, used to stack blocks without gaps.
		m_rectSizeY = m_rectPrefab.GetComponent<Renderer>().bounds.size.y;
	}
	
	override protected void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_LNum = new int[m_maxTest];
		m_RNum = new int[m_maxTest];
		// Upper bounds are exclusive: level 0 gives two-digit numbers, levels 1 and 3 three-digit,
		// level 2 two or three digits, higher levels three or four digits.
		for(int i = 0;i < m_maxTest;i ++)
		{
			if(m_currentLevel == 0)
			{
				m_LNum[i] = UnityEngine.Random.Range(10, 100);
				m_RNum[i] = UnityEngine.Random.Range(10, 100);
			}
			else if(m_currentLevel == 1)
			{
				m_LNum[i] = UnityEngine.Random.Range(100, 1000);
				m_RNum[i] = UnityEngine.Random.Range(100, 1000);
			}
			else if(m_currentLevel == 2)
			{
				m_LNum[i] = UnityEngine.Random.Range(10, 1000);
				m_RNum[i] = UnityEngine.Random.Range(10, 1000);
			}
			else if(m_currentLevel == 3)
			{
				m_LNum[i] = UnityEngine.Random.Range(100, 1000);
				m_RNum[i] = UnityEngine.Random.Range(100, 1000);
			}
			else
			{
				m_LNum[i] = UnityEngine.Random.Range(100, 10000);
				m_RNum[i] = UnityEngine.Random.Range(100, 10000);
			}
			// A 5-in-20 draw forces the pair equal, so about a quarter of the pairs need the equal
			// sign.
			if(UnityEngine.Random.Range(0, 20) < 5)
			{
				m_LNum[i] = m_RNum[i];
			}
			// Rerolls this index when the left number repeats the previous one; i-- cancels the
			// loop increment.
			if(i > 0 && m_LNum[i] == m_LNum[i - 1])
			{
				i --;
			}
		}
		m_currentTestIsCorrect = true;
		
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
	}
	
	override protected void BuildSectionUI()
	{
		m_parent = new GameObject("Parent");
		// Draws 0 to 2 repeatedly and keeps only unseen values until all three are collected,
		// giving a random order.
		if(m_currentTestIsCorrect)
		{
			IntTemp.Clear();
			while(IntTemp.Count < 3)
			{
				int tempNum = UnityEngine.Random.Range(0, 3);
				bool check = false;
				for(int i = 0;i < IntTemp.Count;i ++)
				{
					if(tempNum == IntTemp[i])
					{
						check = true;
					}
				}
				if(!check)
				{
					IntTemp.Add(tempNum);
				}
			}
		}
		GameObject tempButton;
		for(int i = 0;i < 3;i ++)
		{
			tempButton = Instantiate(m_buttonPrefab);
			// Buttons sit at x -4.5, 0 and 4.5.
			tempButton.transform.position = new Vector3(-4.5f + 4.5f * i, -2f, 0f);
			GameObject tempObj = null;
			if(IntTemp[i] == 0)
			{
				tempObj = Instantiate(m_daYuPrefab);
				tempObj.name = "dayu";
			}
			else if(IntTemp[i] == 1)
			{
				tempObj = Instantiate(m_xuYuPrefab);
				tempObj.name = "xiaoyu";
			}
			else 
			{
				tempObj = Instantiate(m_dengYuPrefab);
				tempObj.name = "dengyu";
			}
			tempObj.transform.position = tempButton.transform.position;
			tempObj.transform.SetParent(tempButton.transform);
			// Button and sign share a name, so MouseDown finds the sign through the button's name
			// and destroys the buttons by these names.
			tempButton.name = tempObj.name;

			tempButton.transform.SetParent(m_parent.transform);
			tempButton.AddComponent<BoxCollider2D >();
			tempButton.AddComponent<OnMouseAction>();
		}
		m_LText = Instantiate(m_textPrefab);
		m_LText.transform.position = new Vector3(-3f, 3.5f, 0);
		m_LText.transform.parent = m_parent.transform;
		int E = 1;
		// Fills digits from the units upward, with E as place value and child name. For 4567: E=1
		// shows "7", 10 "6", 100 "5", 1000 "4,", the comma added because "1000" has four
		// characters.
		for(int i = 0;i < m_LNum[m_currentTest].ToString().Length;i ++)
		{
			if(i == 0)
			{
				E = 1;
			}
			else
			{
				E *= 10;
			}
			m_LText.transform.Find(E.ToString()).gameObject.SetActive(true);
			m_LText.transform.Find(E.ToString()).GetComponent<TextMesh>().text = (m_LNum[m_currentTest]%(E * 10)/E).ToString() + (E.ToString().Length % 4 == 0 ? "," : string.Empty);
		}
		
		m_RText = Instantiate(m_textPrefab);
		string tempStr = (m_RNum[m_currentTest] > m_LNum[m_currentTest]) ? m_RNum[m_currentTest].ToString() : m_LNum[m_currentTest].ToString();
		// Placed by the longer number's length: three digits give x=1, four give x=1.5.
		m_RText.transform.position = new Vector3(tempStr.Length * 0.5f - 0.5f, 3.5f, 0);
		m_RText.transform.parent = m_parent.transform;
		for(int i = 0;i < m_RNum[m_currentTest].ToString().Length;i ++)
		{
			if(i == 0)
			{
				E = 1;
			}
			else
			{
				E *= 10;
			}
			m_RText.transform.Find(E.ToString()).gameObject.SetActive(true);
			m_RText.transform.Find(E.ToString()).GetComponent<TextMesh>().text = (m_RNum[m_currentTest]%(E * 10)/E).ToString() + (E.ToString().Length % 4 == 0 ? "," : string.Empty);
		}
		
		m_quan = Instantiate(m_quanPrefab);
		m_quan.transform.position = new Vector3(0, 3.5f, 0);
		m_quan.transform.parent = m_parent.transform;
		p_player.transform.localScale = new Vector3(0.7f, 0.7f, 1);
		p_player.transform.position = new Vector3(-9f, -3.9f, 0);
		// Hidden until Finish shows the result.
		p_player.SetActive(false);
		
		// Reset so the next build reshuffles unless RedoCurrentTest clears it again.
		m_currentTestIsCorrect = true;
		
		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
	}
	
	override protected void MouseActions(GameObject sender, string eventString)
	{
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
			if(eventString == "down")
			{
				RedoCurrentTest();
			}
		}
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		// A press only highlights; the sign is committed at "up" on the last pressed object, and
		// "exit" from it cancels. The confirm button is left out.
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
					m_iosClickObj = sender;
					MouseEnter(sender);
				}
				if(eventString == "exit")
				{
					if(m_iosClickObj)
					{
						if(sender == m_iosClickObj)
						{
							MouseExit(m_iosClickObj);
							m_iosClickObj = null;
						}
					}
				}
				if(eventString == "up")
				{
					if(m_iosClickObj != null)
					{
						MouseDown(m_iosClickObj);
						m_iosClickObj = null;
					}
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
	private void MouseDown(GameObject sender)
	{
		m_duringAnimation = true;
		// The sign is detached before the buttons are destroyed, or it would go with its button.
		// It is then put back under m_parent so NewTest cleans it up.
		m_sign = sender.transform.Find(sender.name).gameObject;
		
		m_sign.transform.parent = null;
		Destroy(m_parent.transform.Find("dayu").gameObject);
		Destroy(m_parent.transform.Find("xiaoyu").gameObject);
		Destroy(m_parent.transform.Find("dengyu").gameObject);
		m_sign.transform.parent = m_parent.transform;
		// Moves the sign to (0, 3.5), the slot m_quan marks, then calls StartJudge with it.
		iTween.MoveTo(m_sign, iTween.Hash("x", 0f, "y", 3.5f, "easeType", "linear", "time", 0.75f, "oncomplete", "StartJudge", "onCompleteTarget", gameObject, "oncompleteparams", m_sign));
	}
	private void MouseEnter(GameObject sender)
	{
		sender.transform.Find("enter").gameObject.SetActive(true);
	}
	private void MouseExit(GameObject sender)
	{
		sender.transform.Find("enter").gameObject.SetActive(false);
	}
	override protected void NewTest()
	{
		// Destroying m_parent clears the whole board before it is rebuilt for the pair at
		// m_currentTest.
		Destroy(m_parent);
		
		BuildSectionUI();
		m_duringAnimation = false;
	}
	private void RedoCurrentTest()
	{
		// Clearing the flag keeps the current button order on rebuild.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	private void Finish()
	{
		p_player.SetActive(true);
		if(m_currentTestIsCorrect)
		{
			// Advanced only on success, so a failure keeps the same pair. After the third correct
			// answer, progress is 3/7, about 0.43.
			m_currentTest++;
			float progress = (float)m_currentTest / (float)m_maxTest;
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
	}
	private void StartJudge(GameObject T)
	{
		// Loops over the digit count of the larger number, so the shorter number shows leading
		// zeros. For L=45 and R=123, L's hundreds digit is 45%1000/100 = 0. E ends at the highest
		// place value, which becomes m_state.
		string tempStr = (m_RNum[m_currentTest] > m_LNum[m_currentTest]) ? m_RNum[m_currentTest].ToString() : m_LNum[m_currentTest].ToString();
		int E = 0;
		for(int i = 0;i < tempStr.Length;i ++)
		{
			if(i == 0)
			{
				E = 1;
			}
			else
			{
				E *= 10;
			}
			m_RText.transform.Find(E.ToString()).gameObject.SetActive(true);
			m_RText.transform.Find(E.ToString()).GetComponent<TextMesh>().text = (m_RNum[m_currentTest]%(E * 10)/E).ToString() + (E.ToString().Length % 4 == 0 ? "," : string.Empty);
			m_LText.transform.Find(E.ToString()).gameObject.SetActive(true);
			m_LText.transform.Find(E.ToString()).GetComponent<TextMesh>().text = (m_LNum[m_currentTest]%(E * 10)/E).ToString() + (E.ToString().Length % 4 == 0 ? "," : string.Empty);
		}
		m_state = E;
		MoveNum(T);
	}
	private void MoveNum(GameObject T)
	{
		// Markers go under the digit at m_state, moved 0.15 left when its text carries a comma.
		m_LText.transform.Find("index").gameObject.SetActive(true);
		
		float tempX = m_LText.transform.Find(m_state.ToString()).position.x;
		tempX += (m_LText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().text.Length > 1) ? -0.15f : 0;
		float tempY = m_LText.transform.Find("index").transform.position.y;
		m_LText.transform.Find("index").transform.position = new Vector3(tempX, tempY);
		
		m_RText.transform.Find("index").gameObject.SetActive(true);
		tempX = m_RText.transform.Find(m_state.ToString()).position.x;
		tempX += (m_RText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().text.Length > 1) ? -0.15f : 0;
		tempY = m_RText.transform.Find("index").transform.position.y;
		m_RText.transform.Find("index").transform.position = new Vector3(tempX, tempY);
		
		// A copy of the current digit flies down. The digit one place higher, highlighted in the
		// previous round, goes back to black, and the current one turns blue.
		m_moveLtext = Instantiate(m_LText.transform.Find(m_state.ToString()).gameObject);
		m_moveLtext.transform.position = m_LText.transform.Find(m_state.ToString()).position;
		if(m_LText.transform.Find((m_state*10).ToString()))
		{
			m_LText.transform.Find((m_state*10).ToString()).GetComponent<TextMesh>().color = Color.black;
			m_LText.transform.Find((m_state*10).ToString()).Find("text").GetComponent<TextMesh>().color = Color.black;
		}
		m_LText.transform.Find(m_state.ToString()).GetComponent<TextMesh>().color = Color.blue;
		m_LText.transform.Find(m_state.ToString()).Find("text").GetComponent<TextMesh>().color = Color.blue;
		
		Destroy(m_moveLtext.transform.Find("text").gameObject);
		if(m_moveLtext.GetComponent<TextMesh>().text.Length > 1)
		{
			// Strips the comma so int.Parse in SetRect gets a bare digit.
			m_moveLtext.GetComponent<TextMesh>().text = m_moveLtext.GetComponent<TextMesh>().text.Split(',')[0];
		}
		
		m_moveRtext = Instantiate(m_RText.transform.Find(m_state.ToString()).gameObject);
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
		{
			m_moveRtext.GetComponent<TextMesh>().text = m_moveRtext.GetComponent<TextMesh>().text.Split(',')[0];
		}
		iTween.MoveTo(m_moveLtext, iTween.Hash("x", -2, "y", -1f, "easeType", "linear", "time", 0.75f));
		iTween.MoveTo(m_moveRtext, iTween.Hash("x", 2, "y", -1f, "easeType", "linear", "time", 0.75f));
		// A tween on this object with only a time acts as a one-second timer that calls
		// SetRect(T); the later steps use the same pattern.
		iTween.MoveTo(gameObject, iTween.Hash("time", 1f, "oncomplete", "SetRect", "onCompleteTarget", gameObject, "oncompleteparams", T));
	}
	private void SetRect(GameObject T)
	{
		// One block per unit of the digit, so a 0 gives none. The y formula centres each stack on
		// -1: with n=3 and height 0.5, the blocks sit at -1.5, -1.0 and -0.5.
		for(int i = 0;i < int.Parse(m_moveLtext.GetComponent<TextMesh>().text);i ++)
		{
			m_LRecet.Add(Instantiate(m_rectPrefab));
			m_LRecet[i].transform.position = new Vector3(m_moveLtext.transform.position.x, -1f + i * m_rectSizeY - int.Parse(m_moveLtext.GetComponent<TextMesh>().text) * m_rectSizeY / 2 + m_rectSizeY / 2, 0);
			m_LRecet[i].transform.parent = m_parent.transform;
		}
		for(int i = 0;i < int.Parse(m_moveRtext.GetComponent<TextMesh>().text);i ++)
		{
			m_RRecet.Add(Instantiate(m_rectPrefab));
			m_RRecet[i].transform.position = new Vector3(m_moveRtext.transform.position.x, -1f + i * m_rectSizeY - int.Parse(m_moveRtext.GetComponent<TextMesh>().text) * m_rectSizeY / 2 + m_rectSizeY / 2, 0);
			m_RRecet[i].transform.parent = m_parent.transform;
		}
		iTween.ColorTo(m_moveLtext, iTween.Hash("a", 0, "easeType", "linear", "time", 0.5f));
		iTween.ColorTo(m_moveRtext, iTween.Hash("a", 0, "easeType", "linear", "time", 0.5f));
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "SetSign", "onCompleteTarget", gameObject, "oncompleteparams", T));
	}
	private void SetSign(GameObject T)
	{
		// The copy's y (-1 after MoveNum's tween) is read before it is destroyed, so the sign sits
		// level with the stacks' centre.
		float tempY = m_moveLtext.transform.position.y;
		Destroy(m_moveLtext);
		Destroy(m_moveRtext);
		// Block counts equal the two current digits, so this compares the digits.
		if(m_LRecet.Count > m_RRecet.Count)
		{
			m_moveSign = Instantiate(m_daYuPrefab);
			m_moveSign.name = "dayu";
		}
		else if(m_LRecet.Count < m_RRecet.Count)
		{
			m_moveSign = Instantiate(m_xuYuPrefab);
			m_moveSign.name = "xiaoyu";
		}
		else if(m_LRecet.Count == m_RRecet.Count)
		{
			m_moveSign = Instantiate(m_dengYuPrefab);
			m_moveSign.name = "dengyu";
		}
		m_moveSign.transform.position = new Vector3(0, tempY);
		m_moveSign.GetComponent<SpriteRenderer>().color = Color.blue;
		m_moveSign.transform.parent = m_parent.transform;
		iTween.MoveTo(gameObject, iTween.Hash("time", 0.5f, "oncomplete", "Judge", "onCompleteTarget", gameObject, "oncompleteparams", T));
	}
	private void Judge(GameObject T)
	{
		// Equal digits above the units move to the next lower place: the sign and blocks slide 11
		// left and ResetData reruns MoveNum. For 352 vs 347, the hundreds are equal and then the
		// tens give greater. Equal units mean the whole numbers are equal, which falls to the
		// verdict.
		if(m_moveSign.name == "dengyu" && m_state != 1)
		{
			m_state /= 10;
			iTween.MoveBy(m_moveSign, iTween.Hash("x", -11f, "easeType", "linear", "time", 1.1f));
			for(int i = 0;i < m_LRecet.Count;i ++)
			{
				iTween.MoveBy(m_LRecet[i], iTween.Hash("x", -11f, "easeType", "linear", "time", 1.1f));
			}
			for(int i = 0;i < m_RRecet.Count;i ++)
			{
				iTween.MoveBy(m_RRecet[i], iTween.Hash("x", -11f, "easeType", "linear", "time", 1.1f));
			}
			iTween.MoveTo(gameObject, iTween.Hash("time", 1.2f, "oncomplete", "ResetData", "onCompleteTarget", gameObject, "oncompleteparams", T));
		}
		else
		{
			// T is the picked sign, named like its button, so equal names mean the pick matches
			// the computed sign.
			if(m_moveSign.name == T.name)
			{
				m_currentTestIsCorrect = true;
			}
			else
			{
				m_currentTestIsCorrect = false;
			}
			for(int i = 0;i < m_LRecet.Count;i ++)
			{
				Destroy(m_LRecet[i]);
			}
			for(int i = 0;i < m_RRecet.Count;i ++)
			{
				Destroy(m_RRecet[i]);
			}
			m_LRecet.Clear();
			m_RRecet.Clear();
			if(m_currentTestIsCorrect)
			{
				// When right, the computed sign lands exactly on the pick; when wrong, it lands
				// one unit below.
				iTween.MoveTo(m_moveSign, iTween.Hash("x", m_sign.transform.position.x, "y", m_sign.transform.position.y, "easeType", "linear", "time", 0.5f));
			}
			else
			{
				iTween.MoveTo(m_moveSign, iTween.Hash("x", m_sign.transform.position.x, "y", m_sign.transform.position.y - 1, "easeType", "linear", "time", 0.5f));
			}
			iTween.MoveTo(gameObject, iTween.Hash("time", 0.55f, "oncomplete", "ToFinish", "onCompleteTarget", gameObject, "oncompleteparams", T));
		}
	}
	private void ToFinish()
	{
		if(m_currentTestIsCorrect)
		{
			// Right: the pick turns green. Wrong: it turns red, the computed sign slides onto it,
			// and the pick falls to y -4.5 before Finish.
			m_sign.GetComponent<SpriteRenderer>().color = new Color(0f, 0.5f, 0f, 1f);
			Destroy(m_moveSign);
			Finish();
		}
		else
		{
			m_sign.GetComponent<SpriteRenderer>().color = Color.red;
			iTween.MoveTo(m_moveSign, iTween.Hash("x", m_sign.transform.position.x, "y", m_sign.transform.position.y, "easeType", "linear", "time", 0.25f));
			iTween.MoveTo(m_sign, iTween.Hash("y", -4.5f, "easeType", "linear", "time", 1.25f, "oncomplete", "Finish", "onCompleteTarget", gameObject));
		}
	}
	private void ResetData(GameObject T)
	{
		Destroy(m_moveSign);
		for(int i = 0;i < m_LRecet.Count;i ++)
		{
			Destroy(m_LRecet[i]);
		}
		for(int i = 0;i < m_RRecet.Count;i ++)
		{
			Destroy(m_RRecet[i]);
		}
		// Empties the lists so SetRect indexes from 0 again in the next MoveNum round.
		m_LRecet.Clear();
		m_RRecet.Clear();
		MoveNum(T);
	}
	private string IntToString(int T)
	{
		if(T >= 1000)
		{
			// Puts a comma after the thousands: 4567 gives "4,567". Values below 1000 are returned
			// unchanged.
			return (T/1000).ToString() + "," + (T%1000/100).ToString() + (T%100/10).ToString() + (T%10).ToString();
		}
		return T.ToString();
	}
	private int StringToInt(string T)
	{
		if(T.Length > 3)
		{
			// For comma form, "4,567" gives 4*1000 + 567 = 4567.
			string[] temp = T.Split(',');
			return (int.Parse(temp[0]) * 1000 + int.Parse(temp[1]));
		}
		return int.Parse(T);
	}
	
}
