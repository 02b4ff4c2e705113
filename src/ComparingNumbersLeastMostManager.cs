/*
 * Runs one section of a number-comparison game. Each test shows two different numbers from 1 to 9
 * on clickable rectangles, and the player must pick the larger one when the ladder faces right or
 * the smaller one when it faces left. InitGameVariables draws all seven tests up front, and
 * BuildSectionUI builds one test under a "Parent" object that NewTest destroys and rebuilds. A
 * click passes through MouseActions to MouseDown, which decides correctness and target positions
 * and then starts the chain MoveRect → ShowDot → lines → LoopNum. That chain animates both
 * rectangles in turn and marks each value on the number line, and after the second rectangle
 * ToFinish calls Finish.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class ComparingNumbersLeastMostManager : SectionManager
{
	// Prefabs and helper gameobjects
	private GameObject m_ladder;
	private GameObject m_lines;
	private GameObject m_button;
	private GameObject m_iosClickObj;
	private GameObject m_parent;
	
	// Game variables
	private List<GameObject>    m_rectArray         = new List<GameObject>();
	/// <summary>
	/// MouseDown fills this with the clicked rectangle first and the other one second; m_loopNum
	/// indexes it during the animation chain.
	/// </summary>
	private List<GameObject>    m_moveRectOrder     = new List<GameObject>();
	private enum direction { R, L };

	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Set when a rectangle is clicked and cleared only in NewTest, so MouseActions ignores input
	/// through the whole animation and result.
	/// </summary>
	private bool m_duringAnimation;
	private int m_maxTest               = 7;
	private int m_currentLevel;

	/// <summary>
	/// Only indexes 0 and 1 are used: the target x for the first and second rectangle in
	/// m_moveRectOrder.
	/// </summary>
	private float[] m_pos = new float[5];
	private float m_temp;
	
	/// <summary>
	/// m_Num[test] holds the two numbers of that test; m_directionNum[test] below 5 means the
	/// ladder faces right, otherwise left.
	/// </summary>
	private int[][] m_Num;
	private int[] m_directionNum;
	/// <summary>
	/// Index 0 or 1 into m_moveRectOrder of the rectangle currently being animated.
	/// </summary>
	private int m_loopNum;

	private direction dir;
	
	//Prefab from assetbandle
	private GameObject m_ladderPrefab;
	private GameObject m_linesPrefab;
	private GameObject m_ButtonRectPrefab;
	private GameObject m_BK;

	/*
	 * Initialize whatever you want before the game loop starts.
	 * For instance: create the UI, create player,
	 * load the assets from asset bundle, etc.
	 */
	private void Start()
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();

		m_currentTest = 0;
		// m_currentTest must be set before BuildSectionUI reads m_directionNum and m_Num at that
		// index, and InitGameVariables must already have filled them.
		BuildSectionUI();
	}

	/*
	 * Everything under update happens in real time.
	 */
	private void Update()
	{
	}
	
	/*
	 * Load assets from asset bundle
	 */
	protected override void LoadAssetBundle()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
		
		m_ladderPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_ladderAndYellowRect");
		m_linesPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_lines");
		// Patches the prefab's eleven tick labels, named "0" to "10", with the default Chinese
		// font and its material so every instance inherits them.
		for (int i = 0; i <= 10; i++)
		{
			m_linesPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().font = font;
			m_linesPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<MeshRenderer>().material = font.material;
		}
		m_ButtonRectPrefab = p_assetBundle.LoadAsset<GameObject>("Section5_ButtonRect");
		m_ButtonRectPrefab.transform.Find("Num").GetComponent<TextMesh>().font = font;
		m_ButtonRectPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = font.material;
		m_BK = p_assetBundle.LoadAsset<GameObject>("Section5_BK");
	}
	
	/*
	 *  Initialize all game variables.
	 */
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest][];
		m_directionNum = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++)
		{    
			m_Num[i] = new int[2];
			// Level 0 always gives 0 (right, pick the larger), level 1 always gives 10 (left, pick
			// the smaller), and other levels a random 0 to 9 that can fall on either side.
			if (m_currentLevel == 0)
			{
				m_directionNum[i] = 0 ;
			}
			else if (m_currentLevel == 1)
			{
				m_directionNum[i] = 10 ;
			}
			else
			{
				m_directionNum[i] = UnityEngine.Random.Range(0, 10);
			}
			for (int j = 0; j < 2;j++)
			{
				//產生 不一樣的1~9 隨機數
				m_Num[i][j] = UnityEngine.Random.Range(1,10);
				// On a repeat, j-- makes the outer loop redraw the same slot, so the two numbers
				// always differ; Range with int bounds excludes 10, giving 1 to 9.
				for (int k = 0; k < j; k++)
				{
					if (m_Num[i][j] == m_Num[i][k])
					{
						j--;
					}
				}
			}
		}

		m_currentTestIsCorrect = true;
		
		// Uses the sprite from the BK prefab, so LoadAssetBundle must run before this.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;

	}

	/*
	 * Build the UI for the game player: create all the prefabs, initialize 
	 * parameters, set positions, add mouse-over scripts.
	 */
	protected override void BuildSectionUI()
	{
		p_player.transform.position = new Vector3(-9.0f, 0.0f, 0.0f);
		p_player.transform.localScale = new Vector3(0.6f, 0.6f, 1.0f);

		m_parent = new GameObject ("Parent");

		m_lines = Instantiate(m_linesPrefab);
		m_lines.transform.position = new Vector3(0.0f, -4.5f, 0.0f);
		for (int i = 0; i < 11 ;i++)
		{
			m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().characterSize = 0.04f;
			m_lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i);
		}
		m_lines.transform.SetParent (m_parent.transform);
		
		m_ladder = Instantiate(m_ladderPrefab);
		// Example: direction 3 puts the ladder at x = 8 facing right; 7 puts it at x = -8, and the
		// Euler rotation mirrors it.
		if (m_directionNum[m_currentTest] < 5)
		{
			dir = direction.R;
			m_ladder.transform.position = new Vector3(8.0f, -1.5f, 0.0f);

		}
		else
		{
			dir = direction.L;
			m_ladder.transform.position = new Vector3(-8.0f, -1.5f, 0.0f);
			m_ladder.transform.eulerAngles = new Vector3 (180.0f, 0.0f, 180.0f);
		}
		m_ladder.transform.SetParent (m_parent.transform);
		
		for (int j = 0 ;j < 2 ;j++)
		{
			m_button = Instantiate(m_ButtonRectPrefab);
			// x is -1.4 for the first number and 1.4 for the second. The object name is set to the
			// number's text so later code reads the value back with StringToInt.
			m_button.transform.position = new Vector3(-1.4f+ j * 2.8f, 3.0f, 0.0f) ;
			m_button.transform.Find("Num").GetComponent<TextMesh>().text = IntToString(m_Num[m_currentTest][j]);
			m_button.name = IntToString(m_Num[m_currentTest][j]);
			
			m_button.AddComponent<OnMouseAction>();
			m_rectArray.Add(m_button);
			m_button.transform.SetParent (m_parent.transform);
		}
		
	}
	
	/*
	 * Defines what happens when mouse moves over each object, moves out of object or
	 * clicks on an object.
	 */
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if(m_duringAnimation)
		{
			//so that people cannot revert back in middle of animation
			return;
		}
		
		//mouse actions for ui buttons
		base.MouseActions(sender, eventString);
		
		if(p_blocked)
			return;
		
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
		}
		
		if (sender.transform.parent == p_statusBar.transform)
		{
			//If user select status bar character (player can't select status bar
			//now, this is for status bar characters
			return;
		}
		
		// On tablets a tap highlights a rectangle on "down" and commits it on "up"; an "exit" from
		// the highlighted one cancels. Any "up" commits the remembered rectangle, whichever sender
		// reports it.
		if (ResourceManager.Instance.isTablet)
		{
			if(sender == p_iOSConfirmButton)
			{ }
			else if(eventString == "down")
			{
				if(m_iosClickObj != null)
				{
					m_iosClickObj.transform.Find("button").Find("enter").gameObject.SetActive(false);
				}
				sender.transform.Find("button").Find("enter").gameObject.SetActive(true);
				m_iosClickObj = sender;
			}
			else if(eventString == "exit" && m_iosClickObj != null && sender == m_iosClickObj)
			{
				m_iosClickObj = null;
				sender.transform.Find("button").Find("enter").gameObject.SetActive(false);
			}
			else if(eventString == "up" && m_iosClickObj != null)
			{
				MouseDown(m_iosClickObj);
				m_iosClickObj = null;
			}
		}
		else
		{
			if (eventString == "down")
			{
				this.MouseDown(sender);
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
	
	private void MouseDown(GameObject sender)
	{
		m_duringAnimation = true;
		sender.transform.Find("button").Find("down").gameObject.SetActive(false);
		sender.transform.Find("button").Find("enter").gameObject.SetActive(false);
		m_moveRectOrder.Add(sender);

		// With two rectangles this adds only the one not clicked, giving the order [clicked,
		// other].
		for(int i = 0; i < 2; i++)
		{
			if (m_rectArray[i] != m_moveRectOrder[0])
			{ 
				m_moveRectOrder.Add(m_rectArray[i]);
			}
		}
		

		// Left ladder: the click is correct when it is the smaller number, which then slides to
		// -5.85 and the other to -2.85; a wrong pick swaps the targets. The right ladder mirrors
		// this with the larger number at 5.6. Example: with 3 and 8 and a right ladder, clicking 8
		// is correct.
		if(dir == direction.L)
		{
			if(StringToInt(m_moveRectOrder[0].name) < StringToInt(m_moveRectOrder[1].name))
			{
				m_currentTestIsCorrect = true;
				m_pos[0] = -5.85f;
				m_pos[1] = -2.85f;
			}
			else
			{
				m_pos[1] = -5.85f;
				m_pos[0] = -2.85f;
				m_currentTestIsCorrect = false;
			}
			p_player.transform.localEulerAngles = new Vector3 (0.0f, 180.0f, 0.0f);
		}
		else
		{
			if(StringToInt(m_moveRectOrder[0].name) > StringToInt(m_moveRectOrder[m_moveRectOrder.Count-1].name))
			{
				m_pos[0] = 5.6f;
				m_pos[1] = 2.85f;
				m_currentTestIsCorrect = true;
			}
			else
			{
				m_pos[1] = 5.6f;
				m_pos[0] = 2.85f;
				m_currentTestIsCorrect = false;
			}
		}

		// The player stands 1.15 above the clicked rectangle and is parented to it, so it rides
		// along while iTween moves the rectangle.
		p_player.transform.position = new Vector3(sender.transform.position.x , sender.transform.position.y + 1.76f - 0.36f - 0.25f, 0.0f);
		p_player.transform.SetParent (sender.transform);
		// Reset so the animation chain starts with the clicked rectangle.
		m_loopNum = 0;
		MoveRect ();
	}

	/*
	 * Reset all the variables and load new test case if there is one, otherwise finish the
	 * game section.
	 */
	protected override void NewTest()
	{	
		// Destroying the parent removes lines, ladder and both rectangles together; the lists are
		// cleared because they still reference the destroyed objects. BuildSectionUI then builds
		// whatever m_currentTest now points to.
		Destroy (m_parent);
		m_rectArray.Clear ();
		m_moveRectOrder.Clear ();
		m_duringAnimation = false;
		BuildSectionUI();
		p_beaconLeft.SetActive(false);
	}

	/*
	 * If the player clicks on redo button.
	 */
	private void RedoCurrentTest()
	{
		if(ResourceManager.Instance.isTablet) ChangeiOSConfirmButton(false);
		// Redo leaves m_currentTest unchanged, so NewTest rebuilds the same two numbers.
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/*
	 * Specify different actions in UpdatePlayerOnFailure.
	 */
	private void UpdatePlayerOnFailure()
	{
		StartCoroutine(WaitOnFailure());
	}

	/*
	 * Specify what happens when each test is finished. For instance: update status bar,
	 * update player, etc.
	 */
	private void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Example: after the third correct test, ratio = 3 / 7 ≈ 0.43.
			float ratio = (float)m_currentTest / (float)m_maxTest;

			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(ratio);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
		
	}
	
	/*
	 * Specify what happends after UpdatePlayerOnFailure is finished.
	 */
	private IEnumerator WaitOnFailure()
	{
		// Holds the failure animation state for 1.5 seconds before OnTestFinished.
		p_playerAnimator.SetInteger ("walkstatus", 7);
		yield return new WaitForSeconds(1.5f);
		OnTestFinished();
	}


	/*
	* 讓 方格可以小小的動畫
	*/
	private void MoveRect()
	{
		// Turns the number blue, hides the button graphics and removes the collider so the
		// rectangle cannot be clicked again. iTween then moves it to y = -1.7 over one second and
		// calls ShowDot on this object.
		m_moveRectOrder[m_loopNum].transform.Find("Num").GetComponent<TextMesh>().color = Color.blue;
		m_moveRectOrder[m_loopNum].transform.Find("button").gameObject.SetActive(false);
		Destroy (m_moveRectOrder[m_loopNum].GetComponent<BoxCollider2D>());
		
		iTween.MoveTo (m_moveRectOrder[m_loopNum],iTween.Hash("x", m_pos[m_loopNum], "y", -1.7f, "easeType", "linear", "time", 1,
		               "oncomplete", "ShowDot", "onCompleteTarget", gameObject));
	}
	
	/*
	* 接下來要處裡要刻度的線
	*/
	private void ShowDot()
	{
		// Only the first pass shows the number line and hides the ladder arrows.
		if (m_loopNum == 0)
		{
			m_lines.SetActive (true);
			m_ladder.transform.Find("arrows").gameObject.SetActive (false);
		}
		//存取 選擇的方框數字 e.g name = 713
		m_moveRectOrder[m_loopNum].transform.Find("Num").GetComponent<TextMesh>().color = Color.black;
		GameObject T = m_moveRectOrder[m_loopNum].transform.Find("draw").gameObject;
		T.SetActive (true);
		//num為以 10 or 1000為最大的單位, m為每 單位 的 長度, n為在相應的 區段 的 長度, 最後 號碼為 m + n 的 position
		float num = 1;
		float m = (m_lines.transform.Find("1").position.x - m_lines.transform.Find("0").position.x) / num;
		float n = StringToInt( T.transform.parent.name) % num * m ;
		float p = m_lines.transform.Find((StringToInt( T.transform.parent.name) /(int)num).ToString()).position.x + n;
		T.transform.Find("dot").position =new Vector3 ( p ,m_lines.transform.position.y,0f);
		T.transform.Find("line1").position =  T.transform.Find("dot").position;
		lines (T);
	}
	
	/*
	* 劃線
	*/
	private void lines(GameObject T)
	{	
		// Rotates line1 to point from the dot toward dot1 and stretches its x scale by distance /
		// 0.92 so that it reaches dot1.
		Vector3 vectorToTarget = T.transform.Find("dot1").position - T.transform.Find("line1").transform.position;
		vectorToTarget.Normalize();
		float angle = Mathf.Atan2 (vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
		T.transform.Find("line1").transform.rotation	 = Quaternion.Euler (0,0,angle);
		float distance = Vector3.Distance (T.transform.Find("line1").transform.position,T.transform.Find("dot1").transform.position);
		T.transform.Find("line1").transform.localScale =  new Vector3 (Mathf.Abs(distance) / 0.92f , 1.0f , 1.0f);
		LoopNum();
	}

	/*
	* 讓迴圈 可以跑兩次
	*/
	private void LoopNum()
	{
		// Runs the move-and-mark sequence exactly twice, once per rectangle, then waits half a
		// second before ToFinish.
		m_loopNum++;
		if (m_loopNum < 2) {
			MoveRect();
		}
		else
		{
			Invoke("ToFinish",0.5f);
		}
	}
	
	//Do not let transparent BUG happen
	private void ToFinish()
	{
		Finish ();
		// Finish runs first, so m_currentTest and the status bar are already updated. On success
		// the player walks at 3.5 toward the ladder's side, and the beacons at ±11 are swapped to
		// match the direction.
		if (m_currentTestIsCorrect)
		{
			p_player.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			if (dir == direction.R)
			{
				p_player.GetComponent<Rigidbody2D> ().velocity = new Vector2 (3.5f , 0.0f);
				p_beaconRight.transform.position = new Vector3 (11.0f , 0.0f , 0.0f);
				p_beaconLeft.transform.position = new Vector3(-11.0f , 0.0f , 0.0f);
			}
			else
			{
				p_player.GetComponent<Rigidbody2D> ().velocity = new Vector2 (-3.5f , 0.0f);
				p_beaconRight.transform.position = new Vector3 (-11.0f , 0.0f , 0.0f);
				p_beaconLeft.transform.position = new Vector3(11.0f , 0.0f , 0.0f);
			}
		}
	}
	/*
	 * 字串化
	 */
	private string IntToString(int T)
	{
		// Inserts a thousands comma, for example 1234 → "1,234" and 1005 → "1,005"; smaller values
		// are returned plainly.
		if(T >= 1000)
		{
			return (T / 1000).ToString() + "," + ((T % 1000) / 100).ToString() + ((T % 100) / 10).ToString() + ((T % 10)).ToString();
		}
		else
		{
			return T.ToString();
		}
	}
	/*
	 * 數字化
	 */
	private int StringToInt(string T)
	{
		// Reverses IntToString: "1,234" → 1 * 1000 + 234. Strings of three or fewer characters are
		// parsed directly, which is the path the 1 to 9 names here take.
		if (T.Length > 3)
		{
			string[] num = T.Split (','); 
			return (int.Parse (num[0])* 1000) + int.Parse (num[1]);
		}
		else
		{
			return int.Parse (T);
		}
	}
}
