/*
 * Runs a seven-question game in which the player picks the sign relating two numbers, each stored
 * as an integer and drawn as a decimal with two digits after the point. Start loads the prefabs,
 * rolls every question and builds the first screen. An answer click reaches MouseDown, which
 * starts a chain of iTween completion callbacks: StartJudge, MoveNum, SetRect, SetSign and Judge,
 * then either ResetData and back to MoveNum for the next lower place, or ToFinish and then Finish.
 * m_parent owns all objects of one question, so NewTest destroys it and rebuilds.
 * m_duringAnimation blocks input from the click until NewTest clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class DecimalComparisonManager : SectionManager {

	/// <summary>
	/// Root of every object built for the current question; destroying it clears the whole screen.
	/// </summary>
	private GameObject m_parent;
	private GameObject m_LText;
	private GameObject m_RText;
	private GameObject m_quan;
	private GameObject m_moveLtext;
	private GameObject m_moveRtext;
	private GameObject m_moveSign;
	private GameObject m_sign;
	/// <summary>
	/// Object currently pressed on a tablet; it is chosen on "up", not on "down".
	/// </summary>
	private GameObject m_iosClickObj;
	/// <summary>
	/// Rectangles stacked for the left digit now being compared; SetSign compares the counts of
	/// these two lists.
	/// </summary>
	private List<GameObject> m_LRecet = new List<GameObject>();
	private List<GameObject> m_RRecet = new List<GameObject>();

	// TEST values
	private int m_currentTest;
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation;

	// ASSET values
	private int m_currentLevel;
	/// <summary>
	/// Left and right values per question, in hundredths, so 345 is drawn as 3.45.
	/// </summary>
	private int[] m_LNum;
	private int[] m_RNum;
	/// <summary>
	/// Place value being compared, one of 10000, 1000, 100, 10 or 1; it is also the name of the
	/// digit slot in the text prefab.
	/// </summary>
	private int m_state;
	private float m_rectSizeY;
	/// <summary>
	/// One roll of 0 to 9 per question; it decides which side keeps its trailing zeros when both
	/// values are equal.
	/// </summary>
	private int[] m_rand;
	private GameObject m_textPrefab;
	private GameObject m_quanPrefab;
	private GameObject m_buttonPrefab;
	private GameObject m_daYuPrefab;
	private GameObject m_xuYuPrefab;
	private GameObject m_dengYuPrefab;
	private GameObject m_rectPrefab;
	private GameObject m_BK;
    /// <summary>
    /// Button order, a permutation of 0, 1 and 2; it is kept when the question is redone, so the
    /// buttons stay in place.
    /// </summary>
    private List<int> IntTemp = new List<int>();

    //Init Phase 1: Start
    private void Start()
    {
        BuildCommonUI();

        LoadAssetBundle();

        InitGameVariables();

		m_currentTest = 0;

		BuildSectionUI();
	}

	private void Update()
	{
	}
    //Init Phase 2: Load to assets
    protected override void LoadAssetBundle ()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
		m_BK = p_assetBundle.LoadAsset ("Section4_BJ") as GameObject;

		m_textPrefab = p_assetBundle.LoadAsset ("Section4_text1") as GameObject;
		// Visits the slots "1", "10", "100" and onward until a name is missing, setting the font
		// and its material on each slot and on its "text" child.
		for (int i=1; m_textPrefab.transform.Find(i.ToString()) ;i *= 10) {
			m_textPrefab.transform.Find (i.ToString ()).GetComponent<TextMesh> ().font = font;
			m_textPrefab.transform.Find (i.ToString ()).GetComponent<MeshRenderer> ().material = font.material;
			m_textPrefab.transform.Find (i.ToString ()).Find ("text").GetComponent<TextMesh> ().font = font;
			m_textPrefab.transform.Find (i.ToString ()).Find ("text").GetComponent<MeshRenderer> ().material = font.material;
		}
		// These are set on the loaded prefab, so every instance starts with the ones and tens
		// slots visible.
		m_textPrefab.transform.Find ("1").gameObject.SetActive(true);
		m_textPrefab.transform.Find ("10").gameObject.SetActive(true);

		m_quanPrefab = p_assetBundle.LoadAsset ("Section4_quan") as GameObject;
		m_buttonPrefab = p_assetBundle.LoadAsset ("Section4_button") as GameObject;

		m_daYuPrefab = p_assetBundle.LoadAsset ("Section4_dayu") as GameObject;
		m_xuYuPrefab = p_assetBundle.LoadAsset ("Section4_xiaoyu") as GameObject;
		m_dengYuPrefab = p_assetBundle.LoadAsset ("Section4_dengyu") as GameObject;
		m_rectPrefab = p_assetBundle.LoadAsset ("Section4_rect") as GameObject;

		// Height of one rectangle, used by SetRect as the stacking step.
		m_rectSizeY = m_rectPrefab.GetComponent<Renderer>().bounds.size.y;
	}

    //Init Phase 3: Init game variables
    protected override void InitGameVariables ()
	{
		//get currentlevel from GameController
		m_currentLevel = GameController.Instance.currentLevel;

		m_LNum = new int[m_maxTest];
		m_RNum = new int[m_maxTest];
		m_rand = new int[m_maxTest];


		// Unity's integer Random.Range excludes its maximum, so values run from 1 to 999, that is
		// 0.01 to 9.99.
		for(int i=0;i<m_maxTest;i++)
		{		
			m_LNum[i] = Random.Range (1, 1000);
			m_RNum[i] = Random.Range (1,1000);

			m_rand[i] = Random.Range(0, 10);

			// Level 0 drops the last digit, so 347 becomes 340, which is drawn as 3.4.
			if (m_currentLevel == 0) {
				m_LNum [i] = (m_LNum [i] / 10) * 10;
				m_RNum [i] = (m_RNum [i] / 10) * 10;
			} else if (m_currentLevel == 3) {
				// Rolls 1 to 4 out of 1 to 9: the left side is cut to a whole number, otherwise
				// the right side; a result of 0 is replaced by 100 to 900.
				if (Random.Range (1, 10) < 5) {
					m_LNum [i] = (m_LNum [i] / 100) * 100;
					if (m_LNum [i] == 0) {
						m_LNum [i] = Random.Range (1, 10) * 100;
					}
				} else {
					m_RNum [i] = (m_RNum [i] / 100) * 100;
					if (m_RNum [i] == 0) {
						m_RNum [i] = Random.Range (1, 10) * 100;
					}
				}
				m_LNum [i] = (m_LNum [i] / 10) * 10;
				m_RNum [i] = (m_RNum [i] / 10) * 10;
			}else if (m_currentLevel == 4) {
				// The first two questions pair a five-digit left value with a one- or two-digit
				// right one, and the next two use a four-digit left value.
				if(i < 2)
				{
					m_LNum [i] = Random.Range (10000, 100000);
					m_RNum [i] = Random.Range (1, 100);
				}else if(i < 4)
				{
					m_LNum [i] = Random.Range (1000, 10000);
					m_RNum [i] = Random.Range (1, 100);
				}
			}

			// Rolls 0 to 4 out of 0 to 14, so one question in three becomes an equal pair; a left
			// value of 0, possible after level 0 rounding, is first replaced.
			if(Random.Range (0, 15) < 5)
			{
				if(m_LNum[i] < 0.1f)
				{
					m_LNum[i] = Random.Range(10, 1000);
				}
				m_RNum[i] = m_LNum[i];
				if(m_currentLevel == 0)
				{
					m_LNum [i] = (m_LNum [i] / 10) * 10;
					m_RNum [i] = (m_RNum [i] / 10) * 10;
				}
			}

			//avoid repeat question
			if(i > 0 && m_LNum[i] == m_LNum[i - 1])
			{
				// Rolls this slot again when its left value repeats the previous one.
				i--;
			}
		}

		// Lets the first BuildSectionUI shuffle the buttons.
		m_currentTestIsCorrect = true;

		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite;
	}
    //Init Phase 4: Build game elements
    protected override void BuildSectionUI()
	{
		//parent to destroy
		m_parent = new GameObject ("Parent");

		//up down or equal sign button random
		if(m_currentTestIsCorrect)
		{
			// Draws 0 to 2 until all three are present, rejecting repeats, which gives a random
			// button order.
			IntTemp.Clear();
			while(IntTemp.Count<3)
			{
				int num = Random.Range(0, 3);
				bool temp = false;
				for (int j = 0; j < IntTemp.Count; j++)
				{
					if (num == IntTemp[j]) temp = true;
				}

				if (!temp) IntTemp.Add(num);
			}
		}


		for (int i = 0; i < 3; i++)
		{
			GameObject m_button = Instantiate (m_buttonPrefab);
			// Buttons sit at x = -4.5, 0 and 4.5.
			m_button.transform.position = new Vector3 (-4.5f + i * 4.5f, -2, 0);
			if(IntTemp[i] == 0)
			{
				GameObject dayu = Instantiate(m_daYuPrefab);
				dayu.name = "dayu";
				dayu.transform.position = m_button.transform.position;
				dayu.transform.SetParent(m_button.transform);
				// The button takes its sign's name; MouseDown finds the sign by this name and
				// Judge compares it with the computed sign.
				m_button.name = dayu.name;
			}else if(IntTemp[i] == 1)
			{
				GameObject xiaoyu = Instantiate(m_xuYuPrefab);
				xiaoyu.name = "xiaoyu";
				xiaoyu.transform.position = m_button.transform.position;
				xiaoyu.transform.SetParent(m_button.transform);
				m_button.name = xiaoyu.name;
			}
			else
			{
				GameObject dengyu = Instantiate(m_dengYuPrefab);
				dengyu.name = "dengyu";
				dengyu.transform.position = m_button.transform.position;
				dengyu.transform.SetParent(m_button.transform);
				m_button.name = dengyu.name;
			}
			m_button.transform.SetParent (m_parent.transform);
			m_button.AddComponent<BoxCollider2D>();
			m_button.AddComponent<OnMouseAction>();
		}

		// init number text
		m_LText = Instantiate(m_textPrefab);
		m_LText.transform.position = new Vector3 (-3, 3.5f, 0);
		m_LText.transform.SetParent (m_parent.transform);
		int index = 1;
		// Fills one slot per digit: index runs 1, 10, 100, and a slot gets the digit (n %
		// (index*10)) / index. Slots with a three-character name get a point, so 345 gives "5",
		// "4" and "3.".
		for(int i=0;i<m_LNum[m_currentTest].ToString().Length;i++)
		{
			if(i == 0)
			{
				index = 1;
			}else
			{
				index *= 10;
			}
			m_LText.transform.Find (index.ToString()).gameObject.SetActive (true);
			m_LText.transform.Find (index.ToString()).GetComponent<TextMesh>().text = 
					((m_LNum[m_currentTest]%(index*10))/index).ToString() + 
					(index.ToString().Length%3==0?".":string.Empty);
		}

		m_RText = Instantiate (m_textPrefab);
		m_RText.transform.position = new Vector3 (3.54f, 3.5f, 0);
		m_RText.transform.SetParent (m_parent.transform);
		for(int i=0;i<m_RNum[m_currentTest].ToString().Length;i++)
		{
			if(i == 0)
			{
				index = 1;
			}else
			{
				index *= 10;
			}
			m_RText.transform.Find (index.ToString()).gameObject.SetActive (true);
			m_RText.transform.Find (index.ToString()).GetComponent<TextMesh>().text = 
				((m_RNum[m_currentTest]%(index*10))/index).ToString() + 
				(index.ToString().Length%3==0?".":string.Empty);
		}

		// Values under 100 have no hundreds digit, so that slot is shown as "0."; 45 reads 0.45.
		if ((m_RNum [m_currentTest] % 1000) / 100 == 0)
		{
			m_RText.transform.Find ("100").GetComponent<TextMesh>().text = "0.";
			m_RText.transform.Find ("100").gameObject.SetActive (true);
		}
		if ((m_LNum [m_currentTest] % 1000) / 100 == 0)
		{
			m_LText.transform.Find ("100").GetComponent<TextMesh>().text = "0.";
			m_LText.transform.Find ("100").gameObject.SetActive (true);
		}
		// Hides a trailing zero hundredth, and also the tenth when it is zero, removing the point;
		// 300 then reads "3" and 340 reads "3.4".
		if (m_RText.transform.Find ("1").GetComponent<TextMesh> ().text == "0")
		{
			m_RText.transform.Find ("1").gameObject.SetActive (false);
			if (m_RText.transform.Find ("10").GetComponent<TextMesh> ().text == "0")
			{
				m_RText.transform.Find ("10").gameObject.SetActive (false);
				m_RText.transform.Find ("100").GetComponent<TextMesh>().text = 
					m_RText.transform.Find ("100").GetComponent<TextMesh>().text.Split('.')[0];
			}
		}
		if (m_LText.transform.Find ("1").GetComponent<TextMesh> ().text == "0")
		{
			m_LText.transform.Find ("1").gameObject.SetActive (false);
			if (m_LText.transform.Find ("10").GetComponent<TextMesh> ().text == "0")
			{
				m_LText.transform.Find ("10").gameObject.SetActive (false);
				m_LText.transform.Find ("100").GetComponent<TextMesh>().text = 
					m_LText.transform.Find ("100").GetComponent<TextMesh>().text.Split('.')[0];
			}
		}
		// For an equal pair whose hundredths are zero, one side, chosen by m_rand, shows every
		// slot again and restores its point, so the same value appears in two forms, such as 3.40
		// and 3.4.
		if (m_RNum [m_currentTest] == m_LNum [m_currentTest] && 
			m_RText.transform.Find ("1").GetComponent<TextMesh> ().text == "0" && 
			m_LText.transform.Find ("1").GetComponent<TextMesh> ().text == "0")
		{
			if (m_rand [m_currentTest] < 5)
			{
				m_RText.transform.Find ("1").gameObject.SetActive (true);
				m_RText.transform.Find ("10").gameObject.SetActive (true);
				m_RText.transform.Find ("100").gameObject.SetActive (true);
				if (m_RText.transform.Find ("100").GetComponent<TextMesh> ().text.Length < 2)
				{
					m_RText.transform.Find ("100").GetComponent<TextMesh> ().text = 
						m_RText.transform.Find ("100").GetComponent<TextMesh> ().text+".";
				}
			}
			else
			{
				m_LText.transform.Find ("1").gameObject.SetActive (true);
				m_LText.transform.Find ("10").gameObject.SetActive (true);
				m_LText.transform.Find ("100").gameObject.SetActive (true);
				if (m_LText.transform.Find ("100").GetComponent<TextMesh> ().text.Length < 2)
				{
					m_LText.transform.Find ("100").GetComponent<TextMesh> ().text = 
						m_LText.transform.Find ("100").GetComponent<TextMesh> ().text+".";
				}
			}
		}

		// init quan
		m_quan = Instantiate (m_quanPrefab);
		// The circle sits between the numbers at (0, 3.5), where MouseDown moves the chosen sign.
		m_quan.transform.position = new Vector3 (0, 3.5f, 0);
		m_quan.transform.parent = m_parent.transform;

		p_player.transform.localScale = new Vector3 (0.7f, 0.7f, 1);
		p_player.transform.position = new Vector3 (-8.6f, -3.9f, 0);
		p_player.SetActive (false);

		// Resets the flag, so only a RedoCurrentTest call, which sets it false first, keeps the
		// button order.
		m_currentTestIsCorrect = true;

		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton (false);
		}
	}


    protected override void MouseActions(GameObject sender, string eventString)
    {

        //block input in 2 conditions: 1.durning animation 2.status bar block
        if (m_duringAnimation)
        {
            // While the animation runs, every input is ignored, including the redo button.
            return;
        }
        else
        {
            base.MouseActions(sender, eventString);
            // The base class handles the event first and may set p_blocked.
            if (p_blocked) return;
        }

        // Test-specific reactions
        if ((sender == p_redo) && (eventString == "down")) 
		{
			RedoCurrentTest();
		}

		// Status bar items are handled by the base class and the redo check above, never as
		// answers.
		if (sender.transform.parent == p_statusBar.transform)
		{
			return;
		}

        // check iOS or Android
		if (ResourceManager.Instance.isTablet)
		{
			// On tablets, "down" highlights an object and un-highlights the previous one, "exit"
			// from that same object cancels it, and the next "up" from any sender answers with the
			// held object.
			if (sender != p_iOSConfirmButton)
			{
				if (eventString == "down")
				{
					if (m_iosClickObj)
					{
						MouseExit(m_iosClickObj);
					}
					m_iosClickObj = sender;
					MouseEnter(sender);

				}
				if (eventString == "exit" && m_iosClickObj == sender)
				{
					MouseExit(m_iosClickObj);
					m_iosClickObj = null;
				}
				if (eventString == "up" && m_iosClickObj != null)
				{
					MouseDown(m_iosClickObj);
					m_iosClickObj = null;
				}
			}
		}
		else
		{
			if (eventString == "enter")
			{
				MouseEnter(sender);
			}
			if (eventString == "exit")
			{
				MouseExit(sender);
			}
			if (eventString == "down")
			{
				MouseDown(sender);
			}
		}
	}


	private void MouseDown(GameObject sender)
	{
		m_duringAnimation = true;
		// Takes the sign out of its button so it survives the destruction of the three buttons,
		// which are the direct children of m_parent carrying those names.
		m_sign = sender.transform.Find (sender.name).gameObject;
		m_sign.transform.parent = null;
		Destroy (m_parent.transform.Find ("dayu").gameObject);
		Destroy (m_parent.transform.Find ("xiaoyu").gameObject);
		Destroy (m_parent.transform.Find ("dengyu").gameObject);
		// Parents the sign back to m_parent, so it is destroyed with the rest of the question.
		m_sign.transform.SetParent (m_parent.transform);

		// Moves the sign onto the circle, then calls StartJudge with the sign as the chosen
		// answer.
		iTween.MoveTo (m_sign, iTween.Hash("x", 0f, "y", 3.5f
			, "easeType", "linear"
			, "time", 0.75f
			, "oncomplete", "StartJudge"
			, "onCompleteTarget" ,this.gameObject
			, "oncompleteparams", m_sign));
	}

	private void MouseEnter(GameObject sender)
	{
		sender.transform.Find ("enter").gameObject.SetActive (true);
	}

	private void MouseExit(GameObject sender)
	{
		sender.transform.Find ("enter").gameObject.SetActive (false);
	}


    //building new test if the current test is successful 
    protected override void NewTest()
    {
        // Removes all objects of the question; the loop below then builds the screen for
        // m_currentTest.
        Destroy(m_parent);
        BuildSectionUI();

        // Input stays blocked from MouseDown until this point.
        m_duringAnimation = false;
    }
    //building same test if the current test fail to maker user try to answer the same Q again
    private void RedoCurrentTest()
    {
        // player has chosen to retry the test
        m_currentTestIsCorrect = false;
		// With the flag set false, BuildSectionUI keeps the button order and shows the same
		// question again, because m_currentTest did not change.
		NewTest();
    }

    private void UpdatePlayerOnFailure()
	{
		// Forwards to the base class.
		base.UpdatePlayerOnFailure();
	}

	private void Finish()
	{
		p_player.SetActive(true);
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			// After the third correct answer, 3 / 7 gives about 0.43.
			float percentCompleted = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(percentCompleted);
		}
		else
		{
			// A wrong answer leaves m_currentTest unchanged.
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	private void StartJudge(GameObject T)
	{
		string temp = "";
		if (m_RNum [m_currentTest] > m_LNum [m_currentTest])
		{
			temp = m_RNum [m_currentTest].ToString ();
		}else
		{
			temp = m_LNum [m_currentTest].ToString ();
		}

		// Rewrites the digit texts of both numbers to the length of the larger value, so the
		// shorter one gains leading zeros; against 1234, the value 45 fills "100" with "0." and
		// "1000" with "0".
		int index = 0;
		for (int i = 0; i < temp.Length; i++)
		{
			if(i == 0)
			{
				index = 1;
			}else
			{
				index *= 10;
			}
			m_RText.transform.Find (index.ToString ()).GetComponent<TextMesh>().text = 
				((m_RNum[m_currentTest]%(index*10))/index).ToString() + 
				(index.ToString().Length%3==0?".":string.Empty);
			m_LText.transform.Find (index.ToString ()).GetComponent<TextMesh>().text = 
				((m_LNum[m_currentTest]%(index*10))/index).ToString() + 
				(index.ToString().Length%3==0?".":string.Empty);
		}

		// Comparison starts at the highest place either value has; 100 is the ones place of the
		// decimal.
		if (m_RNum [m_currentTest] >= 10000 || m_LNum [m_currentTest] >= 10000)
		{
			m_state = 10000;
		}
		else if (m_RNum [m_currentTest] >= 1000 || m_LNum [m_currentTest] >= 1000)
		{
			m_state = 1000;
		}
		else
		{
			m_state = 100;
		}
		MoveNum (T);
	}

	private void MoveNum(GameObject T)
	{
		// Moves each number's "index" marker over the slot being compared, 0.15 further left when
		// that slot's text carries a point.
		m_LText.transform.Find ("index").gameObject.SetActive (true);
		// Showing the slot also reveals padded leading zeros and hidden trailing zeros as the
		// comparison reaches them.
		m_LText.transform.Find (m_state.ToString()).gameObject.SetActive (true);

		float x = m_LText.transform.Find (m_state.ToString()).position.x + 
			(m_LText.transform.Find (m_state.ToString()).GetComponent<TextMesh> ().text.Length>1?-0.15f:0);
		float y = m_LText.transform.Find ("index").transform.position.y;
		m_LText.transform.Find ("index").transform.position = new Vector3 (x, y, 0);

		m_RText.transform.Find ("index").gameObject.SetActive (true);
		m_RText.transform.Find (m_state.ToString()).gameObject.SetActive (true);

		x = m_RText.transform.Find (m_state.ToString()).position.x + 
			(m_RText.transform.Find (m_state.ToString()).GetComponent<TextMesh> ().text.Length>1?-0.15f:0);
		y = m_RText.transform.Find ("index").transform.position.y;
		m_RText.transform.Find ("index").transform.position = new Vector3 (x, y, 0);



		// Copies the compared digit so it can fly down; the place checked before turns black and
		// the current one blue.
		m_moveLtext = Instantiate (
			m_LText.transform.Find (m_state.ToString()).gameObject);
		m_moveLtext.transform.position = m_LText.transform.Find (m_state.ToString()).position;
		if (m_LText.transform.Find ((m_state * 10).ToString ()))
		{
			m_LText.transform.Find ((m_state * 10).ToString ()).GetComponent<TextMesh> ().color = Color.black;
			m_LText.transform.Find ((m_state * 10).ToString ()).Find ("text").GetComponent<TextMesh> ().color = Color.black;
		}
		m_LText.transform.Find (m_state.ToString()).GetComponent<TextMesh> ().color = Color.blue;
		m_LText.transform.Find (m_state.ToString ()).Find ("text").GetComponent<TextMesh> ().color = Color.blue;
		// The copy loses its "text" child and its point, so its text holds one digit for int.Parse
		// in SetRect.
		Destroy (m_moveLtext.transform.Find ("text").gameObject);
		if (m_moveLtext.GetComponent<TextMesh> ().text.Length > 1)
		{
			m_moveLtext.GetComponent<TextMesh> ().text = 
				m_moveLtext.GetComponent<TextMesh> ().text.Split ('.') [0];
		}

		m_moveRtext = Instantiate(
			m_RText.transform.Find (m_state.ToString()).gameObject);
		m_moveRtext.transform.position = m_RText.transform.Find (m_state.ToString()).position;
		if (m_RText.transform.Find ((m_state * 10).ToString ()))
		{
			m_RText.transform.Find ((m_state * 10).ToString ()).GetComponent<TextMesh> ().color = Color.black;
			m_RText.transform.Find ((m_state * 10).ToString ()).Find ("text").GetComponent<TextMesh> ().color = Color.black;
		}
		m_RText.transform.Find (m_state.ToString()).GetComponent<TextMesh> ().color = Color.blue;
		m_RText.transform.Find (m_state.ToString ()).Find ("text").GetComponent<TextMesh> ().color = Color.blue;
		Destroy (m_moveRtext.transform.Find ("text").gameObject);
		if (m_moveRtext.GetComponent<TextMesh> ().text.Length > 1)
		{
			m_moveRtext.GetComponent<TextMesh> ().text = 
				m_moveRtext.GetComponent<TextMesh> ().text.Split ('.') [0];
		}

		iTween.MoveTo (m_moveLtext, iTween.Hash("x", -2
			, "y", -1.0f
			, "easeType", "linear"
			, "time", 0.75f	));

		iTween.MoveTo (m_moveRtext, iTween.Hash("x", 2
			, "y", -1.0f
			, "easeType", "linear"
			, "time", 0.75f	));


		// This tween has no target position and serves only to call SetRect after one second, when
		// both copies have landed.
		iTween.MoveTo (this.gameObject, iTween.Hash("time", 1f
			, "oncomplete", "SetRect"
			, "onCompleteTarget" ,this.gameObject
			, "oncompleteparams", T));

	}

	private void SetRect(GameObject T)
	{
		
		// Stacks one rectangle per unit of the digit, centred on y = -1: for a digit 3 with height
		// h, the rectangles sit at -1 - h, -1 and -1 + h. A digit 0 adds none.
		for (int i = 0; i < 
			int.Parse(m_moveLtext.GetComponent<TextMesh> ().text); i++)
		{
			m_LRecet.Add(Instantiate (m_rectPrefab));
			m_LRecet [i].transform.position = new Vector3 
				(m_moveLtext.transform.position.x, -1.0f+i*m_rectSizeY-
					int.Parse(m_moveLtext.GetComponent<TextMesh>().text)*
					m_rectSizeY/2+m_rectSizeY/2, 0);
			m_LRecet [i].transform.SetParent (m_parent.transform);
		}

		for (int i = 0; i < int.Parse(m_moveRtext.GetComponent<TextMesh> ().text); i++)
		{
			m_RRecet.Add(Instantiate (m_rectPrefab));

			m_RRecet [i].transform.position = new Vector3 
				(m_moveRtext.transform.position.x, -1.0f+i*m_rectSizeY-
					int.Parse(m_moveRtext.GetComponent<TextMesh>().text)*
					m_rectSizeY/2+m_rectSizeY/2, 0);


			m_RRecet [i].transform.SetParent (m_parent.transform);
		}

		// Fades the digit copies while the rectangles stay.
		iTween.ColorTo (m_moveLtext, iTween.Hash("a", 0
			, "easeType", "linear"
			, "time", 0.5f	));

		iTween.ColorTo (m_moveRtext, iTween.Hash("a", 0
			, "easeType", "linear"
			, "time", 0.5f	));

		iTween.MoveTo (this.gameObject, iTween.Hash("time", 0.5f
			, "oncomplete", "SetSign"
			, "onCompleteTarget" ,this.gameObject
			, "oncompleteparams", T));
	}

	private void SetSign(GameObject T)
	{
		// Reads y before destroying the left copy; the copy ended its move at y = -1.
		float y = m_moveLtext.transform.position.y;
		Destroy (m_moveLtext);
		Destroy (m_moveRtext);

		// The computed sign gets the same name as the matching button, which Judge relies on.
		if (m_LRecet.Count > m_RRecet.Count)
		{
			m_moveSign = Instantiate (m_daYuPrefab);
			m_moveSign.name = "dayu";
		}
		else if (m_LRecet.Count < m_RRecet.Count)
		{
			m_moveSign = Instantiate (m_xuYuPrefab);
			m_moveSign.name = "xiaoyu";
		}
		else if (m_LRecet.Count == m_RRecet.Count)
		{
			m_moveSign = Instantiate (m_dengYuPrefab);
			m_moveSign.name = "dengyu";
		}
		m_moveSign.transform.position = new Vector3 (0, y, 0);
		m_moveSign.GetComponent<SpriteRenderer> ().color = Color.blue;
		m_moveSign.transform.SetParent(m_parent.transform);

		iTween.MoveTo (this.gameObject, iTween.Hash("time", 0.5f
			, "oncomplete", "Judge"
			, "onCompleteTarget" ,this.gameObject
			, "oncompleteparams", T));
	}

	private void Judge(GameObject T)
	{
		// Equal digits above the ones place move the comparison one place lower: the sign and the
		// rectangles slide 11 left, and ResetData runs MoveNum again. For 3.45 and 3.40, places
		// 100 and 10 are equal, and place 1 gives 5 against 0, which yields the dayu sign.
		if (m_moveSign.name == "dengyu" && m_state != 1)
		{
			m_state /= 10;
			iTween.MoveBy (m_moveSign, iTween.Hash("x", -11f
				, "easeType", "linear"
				, "time", 1.1f));
			for (int i = 0; i < m_LRecet.Count; i++)
			{
				iTween.MoveBy (m_LRecet [i], iTween.Hash("x", -11f
					, "easeType", "linear"
					, "time", 1.1f));
			}
			for (int i = 0; i < m_RRecet.Count; i++)
			{
				iTween.MoveBy (m_RRecet [i], iTween.Hash("x", -11f
					, "easeType", "linear"
					, "time", 1.1f));
			}
			iTween.MoveTo (this.gameObject, iTween.Hash("time", 1.2f
				, "oncomplete", "ResetData"
				, "onCompleteTarget" ,this.gameObject
				, "oncompleteparams", T));
		}
		else
		{
			// The answer is decided here, either by unequal digits or by all places being equal
			// down to the ones. It is correct when the computed sign's name matches the chosen
			// sign.
			if (m_moveSign.name == T.name)
			{
				m_currentTestIsCorrect = true;
			}
			else
			{
				m_currentTestIsCorrect = false;
			}
			for (int i = 0; i < m_LRecet.Count; i++)
			{
				Destroy (m_LRecet [i]);
			}
			for (int i = 0; i < m_RRecet.Count; i++)
			{
				Destroy (m_RRecet [i]);
			}
			m_LRecet.Clear ();
			m_RRecet.Clear ();
			if (m_currentTestIsCorrect)
			{
				// The computed sign goes onto the chosen one when they match, and 1 unit below it
				// when they differ.
				iTween.MoveTo (m_moveSign, iTween.Hash("x", m_sign.transform.position.x
					, "y", m_sign.transform.position.y
					, "easeType", "linear"
					, "time", 0.5f));
			}
			else
			{
				iTween.MoveTo (m_moveSign, iTween.Hash("x", m_sign.transform.position.x
					, "y", m_sign.transform.position.y-1
					, "easeType", "linear"
					, "time", 0.5f));
			}
			iTween.MoveTo (this.gameObject, iTween.Hash("time", 0.55f
				, "oncomplete", "ToFinish"
				, "onCompleteTarget" ,this.gameObject
				, "oncompleteparams", T));
		}
	}

	private void ToFinish()
	{
		if (m_currentTestIsCorrect)
		{
			// A correct sign turns dark green; a wrong one turns red, is covered by the computed
			// sign and drops to y = -4.5 before Finish.
			m_sign.GetComponent<SpriteRenderer> ().color = new Color (0, 0.5f, 0);
			Destroy (m_moveSign);
			Finish ();
		}
		else
		{
			m_sign.GetComponent<SpriteRenderer> ().color = Color.red;
			iTween.MoveTo (m_moveSign, iTween.Hash("x", m_sign.transform.position.x
				, "y", m_sign.transform.position.y
				, "easeType", "linear"
				, "time", 0.25f));
			iTween.MoveTo (m_sign, iTween.Hash("y", -4.5f
				, "easeType", "linear"
				, "time", 1.25f 
				, "oncomplete", "Finish"
				, "onCompleteTarget" ,this.gameObject));
		}
	}

	/// <summary>
	/// Clears the objects of the place just compared; m_state was already lowered by Judge.
	/// </summary>
	private void ResetData(GameObject T)
	{
		Destroy (m_moveSign);
		for (int i = 0; i < m_LRecet.Count; i++)
		{
			Destroy (m_LRecet [i]);
		}
		for (int i = 0; i < m_RRecet.Count; i++)
		{
			Destroy (m_RRecet [i]);
		}
		m_LRecet.Clear ();
		m_RRecet.Clear ();
		MoveNum (T);
	}

	//convert IntTOString
	private string IntToString(int T)
	{
		// Puts a comma after the thousands: 1234 gives "1,234" and 1005 gives "1,005", because the
		// lower three digits are always written out.
		if (T >= 1000)
		{
			return (T / 1000).ToString() + "," + (T % 1000 / 100).ToString() 
				+ (T % 100 / 10).ToString() + (T % 10).ToString();
		}else
		{
			return T.ToString ();
		}
	}

	//convert StringTOInt
	private int StringToInt(string T)
	{
		// Text longer than three characters is split at the comma, so "1,234" gives 1 * 1000 +
		// 234; shorter text is parsed as is.
		if (T.Length > 3)
		{
			string[] convert = T.Split (',');
			return (int.Parse(convert[0])*1000+int.Parse(convert[1]));
		}else
		{
			return int.Parse (T);
		}
	}
}
