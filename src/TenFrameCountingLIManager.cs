/*
 * Runs a ten-frame addition exercise. Each test shows the first number already filled in as
 * counters in one frame, a row of bees for the sum, and number buttons whose names give the second
 * number. Start loads the assets, makes every number pair for the level and builds the first test.
 * A button press goes from MouseActions to MouseDown, which fills counters in the second frame and
 * starts MoveRect. MoveRect tops up the first frame, lines bees up on counters, flashes any
 * surplus and calls Finish. NewTest destroys everything under m_parent, clears the lists and
 * rebuilds from m_Num[m_currentTest].
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TenFrameCountingLIManager : SectionManager {

	private GameObject m_parent;
	private GameObject m_tips;
	private GameObject m_input;
	/// <summary>
	/// On tablets this holds the object highlighted by a "down" event until the matching "up"
	/// commits it or an "exit" on it clears it.
	/// </summary>
	private GameObject m_iosClickObj = null;

	private int m_currentTest;
	/// <summary>
	/// Number of tests in a session; InitGameVariables raises it to 8 above level 1, and Finish
	/// uses it as the denominator of the progress fraction.
	/// </summary>
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;

	private int m_currentLevel;
	/// <summary>
	/// One row per test; each row is built with exactly two entries, the first addend and the
	/// second addend.
	/// </summary>
	private int[][] m_Num;

	/// <summary>
	/// While true, Update animates the bees each frame. m_isEnd and m_time hold the ping-pong state
	/// of that animation, and BuildSectionUI resets all three.
	/// </summary>
	private bool m_paly = false;
	private bool m_isEnd = true;
	private float m_time = 2.0f;

	private GameObject m_BK;
	private GameObject m_beePrefab;
	private GameObject m_rectPrefab;
	private GameObject m_addPrefab;
	private GameObject m_inputPrefab;
	private GameObject m_tipsPrefab;

	private List<GameObject> m_bee = new List<GameObject>();
	private List<GameObject> m_rect = new List<GameObject>();
	/// <summary>
	/// Counters in the first frame: the pre-filled ones at first, then the moved ones, then every
	/// counter, in the order bees are matched to them.
	/// </summary>
	private List<GameObject> m_clickRect = new List<GameObject>();

	/// <summary>
	/// The ten cells of the second frame, in the order cells 1 to 10; MouseDown fills the first N
	/// of them.
	/// </summary>
	private List<GameObject> m_button = new List<GameObject>();

	/// <summary>
	/// Counters lit in the second frame by the player's choice; MoveRect moves them from the end of
	/// this list into the first frame.
	/// </summary>
	private List<GameObject> m_clickRect1 = new List<GameObject>();

	private List<GameObject> m_textTip = new List<GameObject>();
	private List<GameObject> m_hidRect = new List<GameObject>();

	private List<GameObject> m_signList = new List<GameObject>();
	private List<GameObject> m_rectList = new List<GameObject>();

	// Use this for initialization
	private void Start () 
	{
		// Order matters: the prefabs must be loaded and m_Num filled before BuildSectionUI reads
		// m_Num[m_currentTest].
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	// Update is called once per frame
	private void Update () {
		// p_blocked pauses the bee animation without clearing m_paly, so it resumes when
		// unblocked.
		if(m_paly && !p_blocked)
		{
			PalyBee();
		}
	}

	protected override void LoadAssetBundle()
	{
		Font chalkFont = ResourceManager.Instance.defaultChineseFont;
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section4_BG");
		m_beePrefab = p_assetBundle.LoadAsset<GameObject>("Section4_bee");
		m_rectPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_rect");
		m_addPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_add");
		// Fonts and sorting orders are set on the loaded prefabs themselves, so every instance
		// created later inherits them.
		m_addPrefab.GetComponent<TextMesh>().font = chalkFont;
		m_addPrefab.GetComponent<MeshRenderer>().material = chalkFont.material;
		m_tipsPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_Tips");
		m_tipsPrefab.transform.Find("text").GetComponent<TextMesh>().font = chalkFont;
		m_tipsPrefab.transform.Find("text").GetComponent<MeshRenderer>().material  = chalkFont.material;
		m_inputPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_input");
		for(int i=0; i<10; i++)
		{
			m_inputPrefab.transform.Find(i.ToString()).Find("text").GetComponent<TextMesh>().font = chalkFont;
			m_inputPrefab.transform.Find(i.ToString()).Find("text").GetComponent<MeshRenderer>().material = chalkFont.material;
		}
		for(int k = 1; k<= 10; k++)
		{
			// Cells "1" to "10" of the frame prefab: a filled counter ("enter1") draws at order 3
			// and the error overlay at order 4, above it.
			m_rectPrefab.transform.Find(k.ToString()).Find("enter1").GetComponent<SpriteRenderer>().sortingOrder = 3;
			m_rectPrefab.transform.Find(k.ToString()).Find("error").GetComponent<SpriteRenderer>().sortingOrder = 4;
		}
	}

	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		if(m_currentLevel > 1)
		{
			m_maxTest = 8;
		}
		m_Num = new int[m_maxTest][];
		for(int i = 0; i < m_maxTest; i++)
		{
			m_Num[i] = new int[2];
			if(m_currentLevel == 0)
			{
				// Random.Range with ints excludes the max, so level 0 gives addends 1 to 4. Level
				// 1 gives pairs summing to 10, e.g. 3 and 7. Level 2 gives 10 plus 1 to 9. Higher
				// levels give 9 or 10 plus 1 to 9.
				m_Num[i][0] = Random.Range(1,5);
				m_Num[i][1] = Random.Range(1,5);
			}else if(m_currentLevel == 1)
			{
				m_Num[i][0] = Random.Range(1,10);
				m_Num[i][1] = 10 - m_Num[i][0];
				
			}else if(m_currentLevel == 2)
			{
				m_Num[i][0] = 10;
				m_Num[i][1] = Random.Range(1,10);
			}else {
				m_Num[i][0] = Random.Range(9,11);
				m_Num[i][1] = Random.Range(1,10);
			}
			// A pair identical to the previous test's pair is redrawn by repeating index i, so no
			// two consecutive tests match.
			if(i>0 && m_Num[i][0] == m_Num[i-1][0] && m_Num[i][1] == m_Num[i-1][1])
			{
				i--;
			}
		}
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;
	}

	protected override void BuildSectionUI()
	{
		m_parent = new GameObject("Parent");
		m_paly = false;
		m_isEnd = true;
		m_time = 2.0f;
		// Scale and layout depend on the row length. With two entries per row, the frames sit at x
		// = -4 and 4, the plus at 0, and the second plus at 8 is hidden after the loop.
		float size = m_Num[m_currentTest].Length > 2 ? 0.5f : 1.0f;
		GameObject rect = null;
		GameObject sign = null;
		for(int i=0; i<m_Num[m_currentTest].Length; i++)
		{
			rect = Instantiate(m_rectPrefab);
			rect.transform.SetParent(m_parent.transform);
			rect.transform.localScale = new Vector3(size,size);
			sign = Instantiate(m_addPrefab);
			sign.transform.localScale = new Vector3(0.6f,0.6f);
			sign.transform.SetParent(m_parent.transform);
			if(m_Num[m_currentTest].Length == 2)
			{
				rect.transform.position = new Vector3(-4+i*8,1.75f);
				sign.transform.position = new Vector3(-4+i*8+4,1.75f);
			}else if(m_Num[m_currentTest].Length == 3)
			{
				rect.transform.position = new Vector3(-5+i*5,1.75f);
				sign.transform.position = new Vector3(-5+i*5+2.5f,1.75f);
			}else {
				rect.transform.position = new Vector3(-6+i*4,1.75f);
				sign.transform.position = new Vector3(-6+i*4+2.0f,1.75f);
			}
			for(int j=1; j<=10; j++)
			{
				// Frame 0 is the answer frame: its first m_Num[..][0] cells start filled. The
				// cells of every later frame become m_button targets for the player's choice.
				if(i == 0)
				{
					m_rect.Add(rect.transform.Find(j.ToString()).gameObject);
					if(j<=m_Num[m_currentTest][i])
					{
						m_rect[m_rect.Count-1].transform.Find("enter1").gameObject.SetActive(true);
						m_clickRect.Add(m_rect[m_rect.Count-1].transform.Find("enter1").gameObject);
					}
				}else 
				{
					m_button.Add(rect.transform.Find(j.ToString()).gameObject);
				}
			}
			m_textTip.Add(Instantiate(m_addPrefab));

			// The number labels sit at x = -3 and 3, either side of the visible plus at 0. The
			// frames stay hidden until MoveRect shows them.
			m_textTip[i].transform.position = new Vector3(-3+i*6,1.75f);
			m_textTip[i].transform.localScale = new Vector3(0.6f,0.6f);
			m_textTip[i].transform.SetParent(m_parent.transform);
			m_textTip[i].GetComponent<TextMesh>().text = m_Num[m_currentTest][i].ToString();
			rect.SetActive(false);
			m_hidRect.Add(rect);
			m_rectList.Add(rect);
			m_signList.Add(sign);
		}
		sign.SetActive(false);
		m_input = Instantiate(m_inputPrefab);
		// The number buttons are placed 1.75 above the second label, and that label is blanked so
		// the player supplies the second addend.
		m_input.transform.position = new Vector3(m_textTip[1].transform.position.x, m_textTip[1].transform.position.y + 1.75f);
		m_input.transform.SetParent(m_parent.transform);
		m_textTip[1].GetComponent<TextMesh>().text = string.Empty;
		for(int i=0; i<m_Num[m_currentTest][0]+m_Num[m_currentTest][1]; i++)
		{
			m_bee.Add(Instantiate(m_beePrefab));
			m_bee[i].name = (i+1).ToString();
			m_bee[i].transform.localScale =  new Vector3(0.6f,0.6f);
			// Bees are spaced 0.7 apart and centred on x = 0. For a sum of 5, the first bee is at
			// -(4*0.7)/2 = -1.4, followed by -0.7, 0, 0.7 and 1.4.
			m_bee[i].transform.position = new Vector3(-((m_Num[m_currentTest][0]+m_Num[m_currentTest][1]-1)*0.7f)/2+i*0.7f,-3.5f);
			m_bee[i].transform.SetParent(m_parent.transform);
		}
		m_tips = Instantiate(m_tipsPrefab);
		m_tips.transform.SetParent(m_parent.transform);
		m_tips.transform.Find("text").GetComponent<TextMesh>().text = (m_Num[m_currentTest][0]+m_Num[m_currentTest][1]).ToString();
		// The total label is placed just above the top edge of the last bee.
		m_tips.transform.position = new Vector3(m_bee[m_bee.Count-1].transform.position.x,m_bee[m_bee.Count-1].transform.position.y + m_bee[m_bee.Count-1].GetComponent<Renderer>().bounds.size.y/2 + 0.02f);

		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		// Assumes success until MoveRect finds surplus bees or counters.
		m_currentTestIsCorrect = true;

		p_player.transform.position = new Vector3(-9f, -3.55f, 0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}

	protected override void MouseActions(GameObject sender,string eventString)
	{
		// Once a number is chosen, all input, including redo, is ignored until NewTest clears this
		// flag.
		if(m_duringAnimation)
		{
			return;
		}

		base.MouseActions(sender,eventString);

		if(p_blocked)
		{
			return;
		}
		if(sender == p_redo && eventString == "down"){
			RedoCurrentTest();
		}
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}
		// On tablets, a press only highlights a button and the release commits whatever is
		// highlighted, so sliding off with "exit" cancels the choice. The confirm button gets no
		// handling here.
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
				if(eventString == "up")
				{
					if(m_iosClickObj)
					{
						MouseDown(m_iosClickObj);
						m_iosClickObj = null;
					}
				}
				if(eventString == "exit")
				{
					if(m_iosClickObj && sender == m_iosClickObj)
					{
						MouseExit(m_iosClickObj);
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

	private void MouseEnter(GameObject sender)
	{
		sender.transform.Find("enter").gameObject.SetActive(true);
	}

	private void MouseExit(GameObject sender)
	{
		sender.transform.Find("enter").gameObject.SetActive(false);
	}

	private void MouseDown(GameObject sender)
	{
		m_duringAnimation = true;
		// The button's name is the chosen count; a name that is not an integer makes int.Parse
		// throw.
		int  num = int.Parse(sender.name);
		m_textTip[1].GetComponent<TextMesh>().text = sender.name;
		// The first num cells of the second frame are lit. Each add happens at index i, so
		// m_clickRect1[i] is the object just added.
		for(int i = 0; i < m_button.Count; i ++)
		{
			if(i < num)
			{
				m_clickRect1.Add(m_button[i].transform.Find("enter1").gameObject);
				m_clickRect1[i].SetActive(true);
			}
		}
		StartCoroutine(MoveRect());
	}

	protected override void NewTest()
	{
		// Destroying m_parent removes every frame, label, bee, tip and the number buttons, because
		// all were parented to it. The lists are then cleared so no destroyed objects remain in
		// them.
		Destroy(m_parent);
		m_bee.Clear();
		m_rect.Clear();
		m_clickRect.Clear();
		m_textTip.Clear();
		m_hidRect.Clear();
		m_button.Clear();
		m_clickRect1.Clear();
		m_rectList.Clear();
		m_signList.Clear();
		BuildSectionUI();
		// Cleared only after the rebuild, so input stays blocked while the new test is created.
		m_duringAnimation = false;

	}

	private void RedoCurrentTest()
	{
		if(ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		// A redo counts the current test as wrong. m_currentTest is unchanged, so the same pair is
		// rebuilt.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	/// <summary>
	/// Forwards to the base implementation; Finish calls it when the test was answered wrongly.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
		
	}
	
	private void Finish()
	{
		p_player.SetActive(true);
		if(m_currentTestIsCorrect)
		{
			// Only a correct answer advances the test index. For example, after the third correct
			// test of 7, the status bar gets 3/7 ≈ 0.43.
			m_currentTest++;
			float percentComplete = (float) m_currentTest / (float) m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentComplete);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	private void PalyBee()
	{
	    if(m_paly)
	    {
			if(m_isEnd)
			{
				// m_time moves 10 units per second between about 0 and 3. (int)m_time % 3 picks
				// the bee child: 2 shows "3", 1 shows "2", and 0 (including slightly negative or
				// just over 3) shows "1". Starting at 2.0 and falling, the order is "3", "2", "1",
				// then back.
				m_time = m_time - (Time.deltaTime*10);
			}else {
				m_time = m_time + (Time.deltaTime*10);
			}
			for(int i = 0; i< m_bee.Count; i++)
			{
				if((int)m_time % 3 == 2){
					m_bee[i].transform.Find("3").gameObject.SetActive(true);
					m_bee[i].transform.Find("2").gameObject.SetActive(false);
					m_bee[i].transform.Find("1").gameObject.SetActive(false);
				}else if((int)m_time % 3 == 1)
				{
					m_bee[i].transform.Find("3").gameObject.SetActive(false);
					m_bee[i].transform.Find("2").gameObject.SetActive(true);
					m_bee[i].transform.Find("1").gameObject.SetActive(false);
				}else 
				{
					m_bee[i].transform.Find("3").gameObject.SetActive(false);
					m_bee[i].transform.Find("2").gameObject.SetActive(false);
					m_bee[i].transform.Find("1").gameObject.SetActive(true);
				}
			}
			if(m_time > 3)
			{
				m_isEnd = true;
			}
			if(m_time < 0)
			{
				m_isEnd = false;
			}
	    }
	}

	private IEnumerator MoveRect()
	{
		// The number buttons fade out over 0.5 s and are destroyed after 1 s, so no further choice
		// can be made.
		iTween.ColorTo(m_input,iTween.Hash("a",0,"easeType","linear","time",0.5f));
		yield return new WaitForSeconds(1.0f);
		Destroy(m_input);

		m_hidRect[0].SetActive(true);
		m_hidRect[1].SetActive(true);

		m_textTip[0].SetActive(false);
		m_textTip[1].SetActive(false);
		if(m_clickRect.Count < 10 && m_clickRect1.Count > 0)
		{
			yield return new WaitForSeconds(0.5f);
		}
		// Counters move from the end of m_clickRect1 into the next empty cells of the first frame
		// until it holds 10. For example, 7 plus a choice of 5 moves three counters into cells 8
		// to 10 and leaves two in the second frame.
		while(m_clickRect.Count < 10 && m_clickRect1.Count > 0)
		{
			m_clickRect.Add(m_clickRect1[m_clickRect1.Count-1]);
			m_clickRect1.Remove(m_clickRect1[m_clickRect1.Count-1]);
			// Reparenting to the target cell before tweening keeps the counter attached to that
			// cell when the frame is moved afterwards.
			m_clickRect[m_clickRect.Count-1].transform.SetParent(m_rect[m_clickRect.Count-1].transform);
			m_clickRect[m_clickRect.Count-1].transform.localScale = new Vector3(1,1,1);
			iTween.MoveTo(m_clickRect[m_clickRect.Count-1],iTween.Hash("x",m_rect[m_clickRect.Count-1].transform.position.x, "y",m_rect[m_clickRect.Count-1].transform.position.y, "easeType","linear","time",1));
		}
		yield return new WaitForSeconds(1.1f);
		// The counters left in the second frame are appended, so m_clickRect now lists every
		// counter, first frame first. m_clickRect1 is not emptied here.
		for(int i = 0; i < m_clickRect1.Count; i ++)
		{
			m_clickRect.Add(m_clickRect1[i]);
		}
		m_tips.SetActive(false);
		m_paly = true;
		for(int i = 0; i < m_signList.Count ; i++)
		{
			m_signList[i].SetActive(false);
		}
		// Only as many frames as the counters need stay visible. With scale 1, one frame moves to
		// x = 0 and two frames move to x = -3 and 3.
		if(m_clickRect.Count <= 10)
		{
			for(int i = 0; i < m_rectList.Count; i++)
			{
				if(i == 0)
				{
					iTween.MoveTo(m_rectList[i],iTween.Hash("x",0,"easeType","linear","time",0.5f));
				}else 
				{
					m_rectList[i].SetActive(false);
				}
			}
			yield return new WaitForSeconds(0.55f);
		}else if(m_clickRect.Count <= 20)
		{
			for(int i = 0; i< m_rectList.Count; i++)
			{
				if(i<2)
				{
					iTween.MoveTo(m_rectList[i],iTween.Hash("x",-3*m_rectList[i].transform.localScale.x+i*6*m_rectList[i].transform.localScale.x,"easeType","linear","time",0.5f));
				}else 
				{
					m_rectList[i].SetActive(false);
				}
			}
			yield return new WaitForSeconds(0.55f);
		}else 
		{
			for(int i = 0; i< m_rectList.Count; i++)
			{
				if(i<3)
				{
					iTween.MoveTo(m_rectList[i],iTween.Hash("x",-3*m_rectList[i].transform.localScale.x+i*3,"easeType","linear","time",0.5f));
				}else 
				{
					m_rectList[i].SetActive(false);
				}
			}
			yield return new WaitForSeconds(0.55f);
		}
		// With more than ten on both sides, the first ten bees start flying to the first frame's
		// counters early; the loop below retargets them to the same spots.
		if(m_clickRect.Count >10 && m_bee.Count > 10)
		{
			for(int i =0; i< 10; i++)
			{
				// Bees take 0.6 of the frame scale, read through the counter's cell and frame
				// parents.
				iTween.ScaleTo(m_bee[i],iTween.Hash("x",m_clickRect[i].transform.parent.parent.localScale.x*0.6f, "y",m_clickRect[i].transform.parent.parent.localScale.y*0.6f, "easeType","linear","time",1));
				iTween.MoveTo(m_bee[i],iTween.Hash("x",m_clickRect[i].transform.position.x, "y",m_clickRect[i].transform.position.y, "easeType","linear","time",1));
			}
		}
		yield return new WaitForSeconds(1.1f);
		List<GameObject> error = new List<GameObject>();
		// Bees and counters are paired by index. If bees outnumber counters, the unpaired bees are
		// the errors; otherwise the unpaired counters are.
		if(m_bee.Count >= m_clickRect.Count)
		{
			for(int i = 0; i< m_bee.Count; i ++)
			{
				if(i < m_clickRect.Count)
				{
					iTween.ScaleTo(m_bee[i],iTween.Hash("x",m_clickRect[i].transform.parent.parent.localScale.x*0.6f, "y",m_clickRect[i].transform.parent.parent.localScale.y*0.6f, "easeType","linear","time",1));
					iTween.MoveTo(m_bee[i],iTween.Hash("x",m_clickRect[i].transform.position.x, "y",m_clickRect[i].transform.position.y, "easeType","linear","time",1));
				}else 
				{
					error.Add(m_bee[i]);
				}
			}
			yield return new WaitForSeconds(1.1f);
			if(error.Count > 0)
			{
				m_currentTestIsCorrect = false;
				// Each error object flashes its "error" child three times, 0.1 s on and 0.1 s off.
				for(int j = 0; j< 3; j ++)
				{
					for(int i = 0; i< error.Count; i ++)
					{
						error[i].transform.Find("error").gameObject.SetActive(true);
					}
					yield return new WaitForSeconds(0.1f);
					for(int i = 0; i< error.Count; i ++)
					{
						error[i].transform.Find("error").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.1f);
				}
				float tempX = error[0].transform.position.x;
				for(int i = 0; i< error.Count; i ++)
				{
					if(tempX > error[i].transform.position.x)
					{
						tempX = error[i].transform.position.x;
					}
				}
				// The middle beacon is placed at the x of the leftmost surplus bee.
				p_beaconMiddle.transform.position = new Vector3(tempX,0,0);
			}else 
			{
				m_currentTestIsCorrect = true;
			}
		}else 
		{
			for(int i = 0; i< m_clickRect.Count; i ++)
			{
				if(i < m_bee.Count)
				{
					iTween.ScaleTo(m_bee[i],iTween.Hash("x",m_clickRect[i].transform.parent.parent.localScale.x*0.6f, "y",m_clickRect[i].transform.parent.parent.localScale.y*0.6f, "easeType","linear","time",1));
					iTween.MoveTo(m_bee[i],iTween.Hash("x",m_clickRect[i].transform.position.x, "y",m_clickRect[i].transform.position.y, "easeType","linear","time",1));
				}else 
				{
					error.Add(m_clickRect[i]);
				}
			}
			yield return new WaitForSeconds(1.1f);
			if(error.Count > 0)
			{
				m_currentTestIsCorrect = false;
				for(int j = 0; j< 3; j ++)
				{
					for(int i = 0; i< error.Count; i ++)
					{
						// For counters, the error overlay is a sibling inside the cell, hence
						// parent.Find.
						error[i].transform.parent.Find("error").gameObject.SetActive(true);
					}
					yield return new WaitForSeconds(0.1f);
					for(int i = 0; i< error.Count; i ++)
					{
						error[i].transform.parent.Find("error").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.1f);
				}
				float tempX = error[0].transform.position.x;
				List<float> tempY = new List<float>();
				List<GameObject> errorList = new List<GameObject>();
				for(int i = 0; i< error.Count; i ++)
				{
					if(tempX > error[i].transform.position.x)
					{
						tempX = error[i].transform.position.x;
					}
					if(i>0)
					{
						// Surplus counters less than 1.0 apart in x, next to each other in the
						// list, are treated as one column. Later ones are parented under the first
						// so they move as a group, and tempY keeps the lowest y of each group.
						if(Mathf.Abs(error[i].transform.position.x - error[i-1].transform.position.x) < 1.0f)
						{
							error[i].transform.SetParent(errorList[errorList.Count-1].transform);
							if(tempY[tempY.Count-1] > error[i].transform.position.y)
							{
								tempY[tempY.Count-1] = error[i].transform.position.y;
							}
							continue;
						}
					}
					errorList.Add(error[i]);
					tempY.Add(error[i].transform.position.y);
				}
				for(int i = 0; i< errorList.Count; i ++)
				{
					// Each group drops so that its lowest counter ends with its centre at -5.1
					// plus half a counter's height, which puts its bottom edge at -5.1.
					iTween.MoveBy(errorList[i],iTween.Hash("y",-5.1f + m_clickRect[i].GetComponent<Renderer>().bounds.size.y/2 - tempY[i], "easeType","linear","time",1));
				}
				yield return new WaitForSeconds(1.1f);
				p_beaconMiddle.transform.position = new Vector3(tempX,0,0);
			}else 
			{
				m_currentTestIsCorrect = true;
			}
		}
		// The bee animation stops before Finish so the bees rest on their last frame while the
		// result is reported.
		m_paly = false;
		Finish();
	}
}
