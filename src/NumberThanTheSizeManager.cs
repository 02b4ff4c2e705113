/*
 * Runs a number comparison exercise over m_maxTest rounds. Each round shows two integers, three
 * buttons that carry the >, = and < signs in shuffled order, and a hidden 11-tick number line.
 * Start loads the prefabs, generates every round's number pair and button order in advance, then
 * builds the first round. BuildSectionUI rebuilds that round's objects under m_parent, indexed by
 * m_currentTest. Choosing a button removes the other two and starts the Judge coroutine, which
 * places both numbers on the line, works out the correct sign from their positions and compares it
 * by name with the chosen sign before calling Finish. The judge and the number line persist across
 * rounds, while NewTest destroys everything under m_parent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NumberThanTheSizeManager : SectionManager {
	/**
	 * Class variable
	 */
	GameObject m_parent;
	/// <summary>
	/// Created once and kept outside m_parent, so it survives NewTest; each round only rewrites its
	/// two texts.
	/// </summary>
	GameObject m_judge;												// judge
	/// <summary>
	/// Number line whose ticks are children named "0" to "10"; built once, relabelled every round,
	/// and shown only after a button is chosen.
	/// </summary>
	GameObject m_line;												// line																						
	/// <summary>
	/// On tablets, the object highlighted by the last "down" event; an "up" event commits it as the
	/// choice.
	/// </summary>
	GameObject m_iosClickObj;										// ios
	int m_currentTest;												// 目前ゲーム数目
	bool m_currentTestIsCorrect;									// 目前ゲームを正解
	bool m_duringAnimation;											// アニメーション中
	int m_currentLevel;												// 目前レベル

	/// <summary>
	/// For each round, the [left, right] pair shown in the judge.
	/// </summary>
	int[][] m_Num;													// 数字
	/// <summary>
	/// For each round, a permutation of 0..2 giving the sign for each of the three button slots.
	/// </summary>
	int[][] m_buttonPos;											// ボタンPOS
																	// background
	GameObject m_BK;												// background
	GameObject m_BK_Up;												// background_UP

	GameObject m_buttonPrefab;										// ボタンオブジェクト
	GameObject m_judgePrefab;										// 判断オブジェクト
	GameObject m_linePrefab;										// 数直線オブジェクト

	GameObject m_DaYuPrefab;										// ＞オブジェクト
	GameObject m_XiaoYuPrefab;										// ＜オブジェクト
	GameObject m_DengYuPrefab;										// ＝オブジェクト

	/// <summary>
	/// While a round is open this holds the three buttons; after MouseDown it holds only the chosen
	/// button at index 0 and its sign child at index 1, which Judge relies on.
	/// </summary>
	List<GameObject> m_button = new List<GameObject>();				// button  
	int m_maxTest = 7;												// 最大ゲーム数（プログラミングによって変更可能）

	/**
	 * Class method
	 */
	// Use this for initialization
	void Start () {
		// common UI
		BuildCommonUI();
					
		// Load Assetbundle					
		LoadAssetBundle();

		// init game variables					
		InitGameVariables();
					
		// Must be set before BuildSectionUI, which indexes m_Num and m_buttonPos by it.
		m_currentTest = 0;									

		// build section UI
		BuildSectionUI();
	}

	// Update is called once per frame
	void Update () {
	}

	/**
	 * LoadAssetBundle from local
	 */
	protected override void LoadAssetBundle()
	{
		// font
		Font font = ResourceManager.Instance.defaultChineseFont;

		// background
		m_BK = p_assetBundle.LoadAsset("Section3_BK_0") as GameObject;
		m_BK_Up = p_assetBundle.LoadAsset("Section3_BK_1") as GameObject;

		// button
		m_buttonPrefab = p_assetBundle.LoadAsset("Section3_button") as GameObject;			// button

		// judge
		m_judgePrefab = p_assetBundle.LoadAsset("Section3_judge") as GameObject;
		// The font is set on the prefab, so every judge instance and the text copies Judge makes
		// inherit it; the MeshRenderer needs the font's material to draw its glyphs.
		m_judgePrefab.transform.Find("textL").GetComponent<TextMesh>().font = font;
		m_judgePrefab.transform.Find("textL").GetComponent<MeshRenderer>().material = font.material;
		m_judgePrefab.transform.Find("textR").GetComponent<TextMesh>().font = font;
		m_judgePrefab.transform.Find("textR").GetComponent<MeshRenderer>().material = font.material;

		// line
		m_linePrefab = p_assetBundle.LoadAsset("Section3_line") as GameObject;
		// Only tick "0" is styled here; BuildSectionUI clones it for ticks 1 to 10, so the clones
		// inherit the font.
		m_linePrefab.transform.Find("0").Find("text").GetComponent<TextMesh>().font = font;
		m_linePrefab.transform.Find("0").Find("text").GetComponent<MeshRenderer>().material = font.material;

		// sign
		m_DaYuPrefab = p_assetBundle.LoadAsset ("Section3_DaYu") as GameObject;
		m_DengYuPrefab = p_assetBundle.LoadAsset ("Section3_DengYu") as GameObject;
		m_XiaoYuPrefab = p_assetBundle.LoadAsset ("Section3_XiaoYu") as GameObject;
	}

	/**
	 * Init the game variables
	 */
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;

		m_Num = new int[m_maxTest][];
		m_buttonPos = new int[m_maxTest][];

		// どんな問題を出るのか
		for (int i = 0; i < m_maxTest; i++) {
			// ボタンポス
			m_buttonPos [i] = new int[3];
			// A shuffle by rejection: when a draw repeats an earlier slot, j-- makes the loop
			// redraw the same slot. The earlier slots are already distinct, so at most one k
			// matches.
			for (int j = 0; j < 3; j++) {
				m_buttonPos [i] [j] = Random.Range (0, 3);		//0=DaYu,1=DengYu,2=XiaoYu
				for (int k = 0; k < j; k++) {
					// 同じPOS割当が禁止
					if (m_buttonPos [i] [k] == m_buttonPos [i] [j]) {
						j--;
					}
				}
			}


			// 数字
			m_Num [i] = new int[2];
			// The digit mode: 1 gives one-digit numbers of either sign, 2 gives two-digit
			// negatives and 3 gives three-digit negatives. Levels 0 to 2 fix the mode; other
			// levels draw it from 1..3, because the int form of Random.Range excludes its upper
			// bound.
			int NumGeterate = Random.Range (1,4);

			// レベルによる確率変える
			if(m_currentLevel == 0)
			{
				NumGeterate = 1;
			}
			else if(m_currentLevel == 1)
			{
				NumGeterate = 2;
			}
			else if(m_currentLevel == 2)
			{
				NumGeterate = 3;
			}
			else
			{
				NumGeterate = Random.Range (1,4);
			}
			
			switch (NumGeterate) {

			case 1:
				// The right number lies within 9 of the left, and it is redrawn until it is itself
				// one-digit.
				m_Num [i] [0] = Random.Range (1, 10);
				m_Num [i] [1] = Random.Range (m_Num [i] [0] - 9, m_Num [i] [0] + 10);
				while (m_Num [i] [1] > 9 || m_Num [i] [1] < -9) {
					m_Num [i] [1] = Random.Range (m_Num [i] [0] - 9, m_Num [i] [0] + 10);
				}

				// Each number's sign flips independently with probability 5 in 10.
				if(Random.Range(0,10)<5)
					m_Num [i] [0] = -m_Num [i] [0];
				if(Random.Range(0,10)<5)
					m_Num [i] [1] = -m_Num [i] [1];
			
				break;

			case 2:
				m_Num [i] [0] = Random.Range (10, 100);
				m_Num [i] [1] = Random.Range (m_Num [i] [0] - 9, m_Num [i] [0] + 10);
				while (m_Num [i] [1] > 99 || m_Num [i] [1] < -99) {
					m_Num [i] [1] = Random.Range (m_Num [i] [0] - 9, m_Num [i] [0] + 10);
				}
				m_Num [i] [0] = -m_Num [i] [0];
				m_Num [i] [1] = -m_Num [i] [1];

				break;

			case 3:
				m_Num [i] [0] = Random.Range (100, 1000);
				// The first draw allows values up to a+8, while the redraws below allow up to a+9.
				m_Num [i] [1] = Random.Range (m_Num [i] [0] - 9, m_Num [i] [0] + 9);
				while (m_Num [i] [1] > 999 || m_Num [i] [1] < -999) {
					m_Num [i] [1] = Random.Range (m_Num [i] [0] - 9, m_Num [i] [0] + 10);
				}
				m_Num [i] [0] = -m_Num [i] [0];
				m_Num [i] [1] = -m_Num [i] [1];

				break;

			default :
				m_Num [i] [0] = Random.Range (1, 10);
				m_Num [i] [1] = Random.Range (m_Num [i] [0] - 9, m_Num [i] [0] + 10);
				while (m_Num [i] [1] > 9 || m_Num [i] [1] < -9) {
					m_Num [i] [1] = Random.Range (m_Num [i] [0] - 9, m_Num [i] [0] + 10);
				}
				break;
			}

			// 返された数をもう一回チェックして、i--;
			if(m_Num [i] [0] - m_Num [i] [1] > 10 || m_Num [i] [0] - m_Num [i] [1] < -10)
				i--;
			else if(NumGeterate < 2)
			{
				if(m_Num [i] [0] + m_Num [i] [1] > 10 || m_Num [i] [0] + m_Num [i] [1] < -10)
					i--;
			}

		}

		// BK
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite;

		// The upper background is not parented to m_parent, so it stays for the whole section.
		GameObject tmp = Instantiate (m_BK_Up);
		tmp.transform.position = new Vector3 (0, 5.6f, 0);
	}

	/**
	 * Build number than the size UI
	 */
	protected override void BuildSectionUI()
	{
		m_parent = new GameObject ("Parent");

		GameObject tmp;

		// Build Button
		for (int i = 0; i < 3; i++) {
			m_button.Add (Instantiate (m_buttonPrefab));
			// The slots sit at x = -4, 0 and 4, and slot i shows the sign given by
			// m_buttonPos[m_currentTest][i].
			m_button [i].transform.position = new Vector3 (-4.0f + i * 4.0f, 3.5f);
			m_button [i].transform.SetParent (m_parent.transform);
			m_button [i].AddComponent<BoxCollider2D> ();
			m_button [i].AddComponent<OnMouseAction> ();
			if (m_buttonPos [m_currentTest] [i] == 0) {		
				m_button[i].name = "DaYu";
				tmp = Instantiate(m_DaYuPrefab);
			}
			else if (m_buttonPos [m_currentTest] [i] == 1) {
				m_button[i].name = "DengYu";
				tmp = Instantiate(m_DengYuPrefab);
			}
			else {
				m_button[i].name = "XiaoYu";
				tmp = Instantiate(m_XiaoYuPrefab);
			}
			// The sign child takes the button's name, so MouseDown can find it with
			// Find(sender.name) and Judge can compare it by name with the computed sign.
			tmp.transform.SetParent (m_button[i].transform);
			tmp.transform.Find ("enter").gameObject.SetActive (true);
			tmp.name = m_button [i].name;
			tmp.transform.localPosition = new Vector3 (0, 0, 0);
		}

		// Build judge
		if (!m_judge) {
			m_judge = Instantiate (m_judgePrefab);
			m_judge.transform.position = new Vector3 (0.0f, 0.0f, 0.0f);
		}
		m_judge.transform.Find ("textL").GetComponent<TextMesh> ().text = m_Num[m_currentTest][0].ToString();				//text
		m_judge.transform.Find ("textL").localPosition = new Vector3(-2.0f,m_judge.transform.Find ("textL").localPosition.y);
		m_judge.transform.Find ("textR").GetComponent<TextMesh> ().text = m_Num[m_currentTest][1].ToString();				//text
		m_judge.transform.Find ("textR").localPosition = new Vector3(2.0f,m_judge.transform.Find ("textR").localPosition.y);

		// Build 数直線
		if (!m_line) {
			m_line = Instantiate (m_linePrefab);
			m_line.transform.position = new Vector3 (0.0f, -2.0f);

			// Tick i sits at x = -7.5 + 1.5i, so the ticks span -7.5 to 7.5. Ticks 1 to 10 are
			// copies of tick 0, named by their index so later code can find them.
			for (int i = 0; i < 11; i++) {
				if(i == 0){
					m_line.transform.Find(i.ToString()).position = new Vector3 (-7.5f, -2.0f);
				}
				else{
					tmp = Instantiate (m_line.transform.Find("0").gameObject);
					tmp.transform.position = new Vector3 (-7.5f + 1.5f*i, -2.0f);
					tmp.transform.SetParent (m_line.transform);
					tmp.name = i.ToString();
				}
			}
		}

		// The labels are 11 consecutive integers based on the number m with the larger magnitude;
		// on a tie the right number is used. If m > 5 the labels run m-10..m, if m < -5 they run
		// m..m+10, and otherwise they run -5..5. For example, 7 and -3 give labels -3..7, and -50
		// and -45 give -50..-40.
		for (int i = 0; i < 11; i++) {
			if (Mathf.Abs (m_Num [m_currentTest] [0]) > Mathf.Abs (m_Num [m_currentTest] [1])) {
				if (m_Num [m_currentTest] [0] > 5) {
					m_line.transform.Find (i.ToString ()).Find ("text").GetComponent<TextMesh> ().text = (m_Num [m_currentTest] [0] - (10 - i)).ToString ();
				} else if (m_Num [m_currentTest] [0] < -5) {
					m_line.transform.Find (i.ToString ()).Find ("text").GetComponent<TextMesh> ().text = (m_Num [m_currentTest] [0] + i).ToString ();
				} else {
					m_line.transform.Find (i.ToString ()).Find ("text").GetComponent<TextMesh> ().text = (-5 + i).ToString ();
				}
			} else {			
				if (m_Num [m_currentTest] [1] > 5) {
					m_line.transform.Find (i.ToString ()).Find ("text").GetComponent<TextMesh> ().text = (m_Num [m_currentTest] [1] - (10 - i)).ToString ();
				} else if (m_Num [m_currentTest] [1] < -5) {
					m_line.transform.Find (i.ToString ()).Find ("text").GetComponent<TextMesh> ().text = (m_Num [m_currentTest] [1] + i).ToString ();
				} else {
					m_line.transform.Find (i.ToString ()).Find ("text").GetComponent<TextMesh> ().text = (-5 + i).ToString ();
				}
			}
		}

		// Kept hidden until MouseDown shows it.
		m_line.SetActive (false);

		// 初始化mCurrentTestIsCorrect
		m_currentTestIsCorrect = true;

		// 设置player
		p_player.transform.localScale = new Vector3 (0.6f, 0.6f, 0f);
		p_player.transform.position = new Vector3 (-9f, -4.1f, 0f);
		p_player.GetComponent<SpriteRenderer> ().sortingOrder = 100;
	}

	/**
	 * Mouse Actions
	 * 
	 * @param sender
	 * @param string
	 */
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// アニメーション中
		if(m_duringAnimation)
		{
			// While Judge runs, all input is dropped before the base handler even sees it.
			return;
		}

		base.MouseActions (sender, eventString);

		// lock if the game is blocked
		if (p_blocked) {
			return;
		}

		// press redo
		if (sender == p_redo && eventString == "down" && !m_duringAnimation) {
			RedoCurrentTest();
		}

		// if the sender is child of status bar
		if (sender.transform.parent == p_statusBar.transform) {
			// Status-bar children get only the base handling and are never treated as answer
			// buttons.
			return;
		}

		// platform
		if (ResourceManager.Instance.isTablet) {
			// On a tablet, "down" only highlights the object and clears any earlier highlight;
			// "up" commits the choice, and "exit" from the highlighted object cancels it. For
			// example, down on A then up calls MouseDown(A), but down on A then exit from A
			// chooses nothing.
			if (eventString == "down") {
				if (m_iosClickObj) {
					MouseExit (sender);
				}
				m_iosClickObj = sender;
				MouseEnter (sender);
			}

			if (eventString == "exit" && m_iosClickObj && sender == m_iosClickObj) {
				MouseExit (sender);
				m_iosClickObj = null;
			}

			if (eventString == "up" && m_iosClickObj) {
				MouseDown (m_iosClickObj);
				m_iosClickObj = null;
			}
		} else {
			// On desktop, hovering highlights a button and pressing it commits the choice at once.
			if (eventString == "enter") {
				MouseEnter (sender);
			}

			if (eventString == "exit") {
				MouseExit (sender);
			}

			if (eventString == "down") {
				MouseDown (sender);
			}
		}
	}

	/**
	 * 控制鼠标点击
	 * @param sender
	 */
	private void MouseDown(GameObject sender)
	{
		// mouse exit
		sender.transform.Find ("enter").gameObject.SetActive (false);
		// Set first, so further clicks are ignored until NewTest clears the flag.
		m_duringAnimation = true;
	
		// destroy other buttons
		for (int i = 0; i < m_button.Count; i++) {
			if (m_button [i] == sender) {
				continue;
			}
			Destroy(m_button[i]);
			m_button.Remove(m_button[i]);
			i--;
		}
		// Index 1 becomes the sign child named like the button; Judge moves this object and
		// compares its name.
		m_button.Add (sender.transform.Find(sender.name).gameObject);

		m_line.SetActive (true);

		// play animation
		StartCoroutine(Judge());
	}

	/**
	 * 控制鼠标进入
	 * @param sender
	 */
	private void MouseEnter(GameObject sender)
	{
		// show ui
		sender.transform.Find ("enter").gameObject.SetActive (true);
	}

	/**
	 * 控制鼠标退出
	 * @param sender
	 */
	private void MouseExit(GameObject sender)
	{
		// hide ui
		sender.transform.Find ("enter").gameObject.SetActive (false);
	}

	/**
	 * New Test
	 */
	protected override void NewTest ()
	{
		// Destroys the buttons, the signs and Judge's sign copy in one call, while m_judge and
		// m_line live outside m_parent and survive.
		Destroy (m_parent);

		// The list still points at the destroyed buttons, so it must be emptied before
		// BuildSectionUI adds new ones.
		m_button.Clear ();

		BuildSectionUI ();

		// Input is reopened only after the new round is built.
		m_duringAnimation = false;
	}

	/**
	 * Redo the current game
	 */
	private void RedoCurrentTest(){
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton(false);
		}

		m_currentTestIsCorrect = false;

		NewTest ();
	}

	private void Finish(){
		p_player.SetActive (true);

		if (m_currentTestIsCorrect) {
			
			// increase the game
			m_currentTest += 1;
			
			// calulcate the progression
			float gameProgression = (float)m_currentTest / (float)m_maxTest;
			
			// update player
			UpdatePlayerOnSuccess ();
			
			// update the status bar
			UpdateStatusBarOnSuccess (gameProgression);
		}
		else {
			// update player
			UpdatePlayerOnFailure ();

			// update status bar
			UpdateStatusBarOnFailure ();
		}
	}

	// 判断のアニメーション
	private IEnumerator Judge()
	{
		// Copies of the two texts are animated, and the judge's own texts stay in place as the
		// targets they return to.
		GameObject MoveTextL = Instantiate (m_judge.transform.Find ("textL").gameObject);
		MoveTextL.transform.position = m_judge.transform.Find ("textL").position;
		MoveTextL.transform.SetParent (m_parent.transform);
		GameObject MoveTextR = Instantiate (m_judge.transform.Find ("textR").gameObject);
		MoveTextR.transform.position = m_judge.transform.Find ("textR").position;
		MoveTextR.transform.SetParent (m_parent.transform);

		// MoveTextL 数直線により移動
		for (int i = 0; i < 11; i++) {
			// Each text moves to the tick whose label string equals it, 1.8 below the tick at 0.65
			// scale; the generation limits make sure such a tick exists for both numbers.
			if (m_line.transform.Find (i.ToString ()).Find ("text").GetComponent<TextMesh> ().text == MoveTextL.GetComponent<TextMesh> ().text) {
				iTween.MoveTo (MoveTextL, iTween.Hash ("x", m_line.transform.Find (i.ToString ()).position.x, "y", m_line.transform.Find (i.ToString ()).position.y - 1.8f, "easeType", "linear", "time", 1.0f));
				iTween.ScaleTo (MoveTextL, iTween.Hash ("x", 0.65f, "y", 0.65f, "easeType", "linear", "time", 1.0f));
			}

			if (m_line.transform.Find (i.ToString ()).Find ("text").GetComponent<TextMesh> ().text == MoveTextR.GetComponent<TextMesh> ().text) {
				float Y = -1.8f;
				// Equal numbers land on the same tick, so the right one is stacked lower to keep
				// both readable.
				if(MoveTextL.GetComponent<TextMesh> ().text == MoveTextR.GetComponent<TextMesh> ().text){
					Y = -2.3f;
				}
				iTween.MoveTo (MoveTextR, iTween.Hash ("x", m_line.transform.Find (i.ToString ()).position.x, "y", m_line.transform.Find (i.ToString ()).position.y + Y, "easeType", "linear", "time", 1.0f));
				iTween.ScaleTo (MoveTextR, iTween.Hash ("x", 0.65f, "y", 0.65f, "easeType", "linear", "time", 1.0f));
			}
		}

		// Waits past the 1-second tweens so the comparison below reads their final positions.
		yield return new WaitForSeconds(1.2f);

		// 生成＞or＝or＜
		GameObject MoveSign;
		// The line increases from left to right, so comparing x gives the relation of left number
		// to right. Left of the other gives <, the same tick gives =, and right of it gives >. For
		// example, -3 at x = -7.5 and 7 at x = 7.5 give XiaoYu.
		if (MoveTextL.transform.position.x < MoveTextR.transform.position.x) {
			MoveSign = Instantiate (m_XiaoYuPrefab);
			MoveSign.name = "XiaoYu";
		} else if (MoveTextL.transform.position.x == MoveTextR.transform.position.x) {
			MoveSign = Instantiate (m_DengYuPrefab);
			MoveSign.name = "DengYu";
		} else {
			MoveSign = Instantiate (m_DaYuPrefab);
			// For >, the left number sits to the right of the other on the line, so the sign is
			// mirrored to read correctly between them; RotateTo later turns it back to 0 at the
			// judge.
			MoveSign.transform.eulerAngles =new Vector3(0f,180f,0f);
			MoveSign.name = "DaYu";
		}
		MoveSign.transform.SetParent (m_parent.transform);
		if (MoveTextL.transform.position.x > MoveTextR.transform.position.x) {
			// The sign is centred midway between the two texts, so texts at x = 1.5 and -3 put it
			// at -0.75.
			MoveSign.transform.position = new Vector3(MoveTextR.transform.position.x + (MoveTextL.transform.position.x-MoveTextR.transform.position.x)/2.0f, MoveTextL.transform.position.y);
		}
		else{
			MoveSign.transform.position = new Vector3(MoveTextL.transform.position.x + (MoveTextR.transform.position.x-MoveTextL.transform.position.x)/2.0f, MoveTextL.transform.position.y);
		}
		MoveSign.transform.localScale = new Vector3 (2.0f, 2.0f,1f);

		yield return new WaitForSeconds(1.0f);

		iTween.MoveTo (MoveTextL, iTween.Hash ("x", m_judge.transform.Find ("textL").position.x, "y", m_judge.transform.position.y, "easeType", "linear", "time", 1.0f));
		iTween.ScaleTo (MoveTextL, iTween.Hash ("x", 1f, "y", 1f, "easeType", "linear", "time", 1.0f));
		iTween.MoveTo (MoveTextR, iTween.Hash ("x", m_judge.transform.Find ("textR").position.x, "y", m_judge.transform.position.y, "easeType", "linear", "time", 1.0f));
		iTween.ScaleTo (MoveTextR, iTween.Hash ("x", 1f, "y", 1f, "easeType", "linear", "time", 1.0f));
		iTween.MoveTo (MoveSign, iTween.Hash ("x", m_judge.transform.position.x, "y", m_judge.transform.position.y, "easeType", "linear", "time", 1.0f));
		iTween.RotateTo (MoveSign, iTween.Hash ("y", 0, "easeType", "linear", "time", 1.0f));
		iTween.ScaleTo (MoveSign, iTween.Hash ("x", 1f, "y", 1f, "easeType", "linear", "time", 1.0f));

		yield return new WaitForSeconds(1.0f);

		Destroy(MoveTextL);
		Destroy(MoveTextR);

		// m_button[1] is the chosen sign. It is moved under m_parent first, so hiding its button
		// does not hide it, and it is destroyed with the round.
		m_button [1].transform.SetParent (m_parent.transform);
		m_button [0].SetActive (false);

		iTween.MoveTo (m_button [1], iTween.Hash ("x", m_judge.transform.position.x, "y", m_judge.transform.position.y, "easeType", "linear", "time", 1.0f));
		yield return new WaitForSeconds(1.0f);

		// The answer is correct when the chosen sign's name matches the sign computed from the
		// positions.
		if (m_button [1].name == MoveSign.name) {
			m_currentTestIsCorrect = true;
			Finish ();
		} else {
			m_currentTestIsCorrect = false;
			yield return new WaitForSeconds(0.5f);
			// On a wrong answer the sign drops until its bottom edge reaches y = -5, with its
			// centre at -5 plus half its height. p_beaconMiddle then goes 0.5 right of the sign's
			// left edge.
			iTween.MoveTo (m_button [1], iTween.Hash ("y", -5f + m_button[1].GetComponent<Renderer>().bounds.size.y/2f,"easeType", "linear", "time", 1.0f));
			float X = m_button [1].transform.position.x - m_button [1].GetComponent<Renderer>().bounds.size.x/2.0f + 0.5f;
			p_beaconMiddle.transform.position = new Vector3 (X, 0, 0);
			yield return new WaitForSeconds(1.0f);
			Finish ();
		}
	}
}
