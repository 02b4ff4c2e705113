/*
 * Runs a seven-question ordering exercise in Unity. Each question offers five distinct decimal
 * values and a ladder on one side; the player must click the smallest when the ladder is on the
 * left and the largest when it is on the right. Start loads prefabs, generates every question's
 * numbers up front and builds the scene. A click chains MoveRect, ShowDot, lines and LoopNum once
 * per button, sliding the buttons into ascending order and marking each on a number line, then
 * ToFinish scores the answer. m_duringAnimation blocks input until NewTest rebuilds the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//權重算式：最輕最重

public class CWDLeastMostManager : SectionManager
{
	private enum direction{
		R,L
	}

	/// <summary>
	/// The five buttons of the current question; MouseDown re-sorts them into ascending numeric
	/// order.
	/// </summary>
	private List<GameObject> m_rectArray = new List<GameObject>();
	/// <summary>
	/// Animation order: the clicked button first, then the other four in ascending order.
	/// </summary>
	private List<GameObject> m_moveRectOrder = new List<GameObject>();

	private GameObject ladder;
	private GameObject Lines;
	private GameObject button;
	private GameObject m_iosClickObj;
	private GameObject m_parent;

	private int m_currentTest;
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;
	private bool m_duringAnimation = false;

	private int m_currentLevel;
	private float m_temp;
	/// <summary>
	/// Integer values per question, indexed [question][slot]; the decimal shown on a button is this
	/// value divided by 10, 100 or 1000 depending on the level.
	/// </summary>
	private int[][] m_Num;
	/// <summary>
	/// One value in 0..9 per question; below 5 puts the ladder on the right.
	/// </summary>
	private int[] m_directionNum;
	private int m_loopNum;
	/// <summary>
	/// Target x for each entry of m_moveRectOrder, at the same index.
	/// </summary>
	private float[] m_pos = new float[5];

	private direction dir;


	private GameObject ladderPrefab;

	private GameObject linesPrefab;
	private GameObject ButtonRectPrefab;
	private GameObject m_BK;


	// Use this for initialization
	void Start ()
	{
		// InitGameVariables reads m_BK and BuildSectionUI reads the prefabs, so this call order
		// matters.
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();
		m_currentTest = 0;
		BuildSectionUI ();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	
	protected override void LoadAssetBundle()
	{
		Font DefaultChineseFont = ResourceManager.Instance.defaultChineseFont;
		ladderPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_ladderAndYellowRect");
		linesPrefab = p_assetBundle.LoadAsset<GameObject>("Section2_lines");

		// Sets the font on the loaded prefab assets rather than on instances, so every later
		// Instantiate copy inherits it. The 11 markers are children named "0" to "10".
		for (int i = 0; i < 11; i++) {
			linesPrefab.transform.Find (i.ToString ()).Find ("Num").GetComponent<TextMesh> ().font = DefaultChineseFont;
			linesPrefab.transform.Find (i.ToString ()).Find ("Num").GetComponent<MeshRenderer> ().material = DefaultChineseFont.material;

		}
		ButtonRectPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_ButtonRect");
		ButtonRectPrefab.transform.Find ("Num").GetComponent<TextMesh> ().font = DefaultChineseFont;
		ButtonRectPrefab.transform.Find ("Num").GetComponent<MeshRenderer> ().material = DefaultChineseFont.material;
		m_BK = p_assetBundle.LoadAsset<GameObject> ("Section2_BK");
	}

    protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_Num = new int[m_maxTest][];
		m_directionNum = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++) {
			m_Num [i] = new int[5];
			// Random.Range with ints excludes the upper bound, so this gives 0..9, about half per
			// side.
			m_directionNum[i] = Random.Range (0, 10);
			for (int j = 0; j < 5; j++) {
				if (m_currentLevel == 0) {
					if (j == 0) {
						m_Num [i] [j] = Random.Range (10, 100);
					} else {
						// Keeps every value in the first value's decade: 47 gives Range(40, 50),
						// so 40..49. That leaves ten candidates for five distinct values.
						m_Num [i] [j] = Random.Range (m_Num[i][j - 1] / 10 * 10, m_Num[i][j - 1] / 10 * 10 + 10);
					}
				} 
				else if (m_currentLevel == 1) {
					m_Num[i][j] = Random.Range (1, 100);   
				} 
				else {
					m_Num[i][j] = Random.Range (1, 1000);   

				}
				if (j > 0) {
					for (int k = 0; k < j; k++) {
						if (m_Num [i] [j] == m_Num [i] [k]) {
							// On a repeat, stepping j back makes the outer loop regenerate the
							// same slot. Earlier slots are already distinct, so at most one match
							// is possible.
							j--;
						}
					}
				}
			}
		}
		m_currentTestIsCorrect = true;
		GameObject.Find ("Background").GetComponent<SpriteRenderer> ().sprite = m_BK.GetComponent<SpriteRenderer> ().sprite;
	}
    protected override void BuildSectionUI()
	{
		p_player.transform.position = new Vector3 (-9f, 0, 0f);
		p_player.transform.localScale = new Vector3 (0.6f, 0.6f, 1f);
		m_parent = new GameObject ("Parent");
		Lines = Instantiate (linesPrefab);
		Lines.transform.position = new Vector3 (0f,-4.5f,0f);
		// Level 0 labels all markers 0..10 (the tens digit). Other levels label only the two ends,
		// "0" and "1", and hide the rest.
		for (int j = 0; j < 11; j++) {
			if (m_currentLevel == 0) {
				Lines.transform.Find (j.ToString ()).Find ("Num").GetComponent<TextMesh> ().text = j.ToString ();
			} 
			else {
				Lines.transform.Find (j.ToString ()).Find ("Num").GetComponent<TextMesh> ().text = IntToString(j / 10);
				if (j != 0 && j!=10) {
					Lines.transform.Find (j.ToString ()).gameObject.SetActive (false);
				}
			}
		
		}
		Lines.SetActive (false);
    
		Lines.transform.SetParent (m_parent.transform);
		ladder = Instantiate (ladderPrefab);

		// Only the Y-flip below mirrors the left ladder; the right ladder keeps the prefab's
		// orientation.
		if (m_directionNum [m_currentTest] < 5) {
			dir = direction.R;
			ladder.transform.position = new Vector3 (8f, -1.5f, 0f);
		} else {
			dir = direction.L;
			ladder.transform.position = new Vector3 (-8f, -1.5f, 0f);
			ladder.transform.eulerAngles = new Vector3 (180f, 0f, 180f);
		}

		ladder.transform.SetParent (m_parent.transform);

		for (int n = 0; n < 5; n++) {
			button = Instantiate (ButtonRectPrefab);
			button.transform.position = new Vector3(-5.6f + n*2.8f,3f,0f);
			if (m_currentLevel == 0) {
				// Level 0 stores 10..99 and shows 1.0..9.9. Level 1 shows 0.01..0.99, level 2
				// shows 0.001..0.999.
				button.transform.Find ("Num").GetComponent<TextMesh> ().text = (m_Num [m_currentTest] [n] / 10.0f).ToString ();
			}
			else if (m_currentLevel == 1) {
				button.transform.Find ("Num").GetComponent<TextMesh> ().text = (m_Num [m_currentTest] [n] / 100.0f).ToString ();
			}
			else {
				button.transform.Find ("Num").GetComponent<TextMesh> ().text = (m_Num [m_currentTest] [n] / 1000.0f).ToString ();
			}

			// The object name holds the raw integer, which later comparisons read back through
			// StringToInt.
			button.name = IntToString (m_Num [m_currentTest] [n]);
			button.AddComponent<OnMouseAction> ();
			m_rectArray.Add (button);
			button.transform.SetParent (m_parent.transform);
		}
	}

    protected override void MouseActions(GameObject sender, string eventString)
	{
		// Ignores all input, including redo, while a click's animation chain is running.
		if (m_duringAnimation)return;
		base.MouseActions(sender,eventString);
		if (p_blocked)
			return;
		if (sender == p_redo && eventString == "down" && !m_duringAnimation)
		{
			RedoCurrentTest();
		}
		if (sender.transform.parent == p_statusBar.transform)
			return;
		
		// On tablets a press only highlights a button; release then triggers the remembered
		// button, and dragging off it cancels. On desktop the press itself answers.
		if (ResourceManager.Instance.isTablet) {
			if (sender != p_iOSConfirmButton) {
				if (eventString == "down") {
					if (m_iosClickObj) {
						m_iosClickObj.transform.Find ("button").Find ("enter").gameObject.SetActive (false);
					}	
					sender.transform.Find ("button").Find ("enter").gameObject.SetActive (true);
					m_iosClickObj = sender;
				}
				if (eventString == "exit" && m_iosClickObj && sender == m_iosClickObj)
				{
					m_iosClickObj.transform.Find ("button").Find ("enter").gameObject.SetActive (false);		
					m_iosClickObj = null;
				}
				if (eventString == "up" && m_iosClickObj) {
					MouseDown (m_iosClickObj);
					m_iosClickObj = null;
				}
			}
		} else {
			if (eventString == "down") {
				MouseDown (sender);
			}
			if (eventString == "enter")
			{
				sender.transform.Find ("button").Find ("enter").gameObject.SetActive (true);
			}
			if (eventString == "exit")
			{
				sender.transform.Find ("button").Find ("enter").gameObject.SetActive (false);
			}
		}
	}


	private void MouseDown(GameObject sender)
	{
		// Stays true until NewTest, so only one answer is accepted per question.
		m_duringAnimation = true;
		sender.transform.Find ("button").Find ("down").gameObject.SetActive (false);
		sender.transform.Find ("button").Find ("enter").gameObject.SetActive (false);
		m_moveRectOrder.Add (sender);
		// Swapping whenever item i is smaller than item j, over every i and j pair, leaves the
		// list ascending.
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 5; j++) {
				if (StringToInt (m_rectArray [i].name) < StringToInt (m_rectArray [j].name)) {
					GameObject temp;
					temp = m_rectArray [j];
					m_rectArray [j] = m_rectArray [i];
					m_rectArray [i] = temp;
				}
			}
		}

		for (int i = 0; i < 5; i++) {
			if (m_rectArray [i] != m_moveRectOrder [0]) {
				m_moveRectOrder.Add (m_rectArray [i]);
			}
		}
		bool first = false;
		// Puts all five in ascending slots at x = -5.85 + slot*2.87. Example: click 30 among 10,
		// 20, 40, 50. 10 and 20 take slots 0 and 1, and 30 is pushed to slot 2. At 40, first sets
		// 30 to slot 2 again, and 40 and 50 take slots 3 and 4.
		for (int i = 1; i < 5; i++) {
			if (StringToInt (m_moveRectOrder [0].name) < StringToInt (m_moveRectOrder [i].name)) {
				m_pos [i] = -5.85f + i * 2.87f;
				if (first == false) {
					m_pos [0] = -5.85f + (i-1) * 2.87f;
					first = true;
				}
			} else if (StringToInt (m_moveRectOrder [0].name) > StringToInt (m_moveRectOrder [i].name)) {
				m_pos [i] = -5.85f + (i-1) * 2.87f;
				m_pos [0] = -5.85f + i * 2.87f;
			}
		}

		//turn
		if (dir == direction.L) {
			// Element 1 is the smallest of the rest, so a left ladder is answered correctly only
			// by the minimum.
			if (StringToInt (m_moveRectOrder [0].name) < StringToInt (m_moveRectOrder [1].name)) {
				m_currentTestIsCorrect = true;
			} else {
				m_currentTestIsCorrect = false;
			}
			p_player.transform.localEulerAngles = new Vector3 (0f, 180f, 0f);
		} else {
			// The last element is the largest of the rest, so a right ladder needs the maximum.
			if (StringToInt (m_moveRectOrder [0].name) > StringToInt (m_moveRectOrder [m_moveRectOrder.Count - 1].name)) {
				m_currentTestIsCorrect = true;
			} else {
				m_currentTestIsCorrect = false;
			}
		}

		p_player.transform.position = new Vector3 (sender.transform.position.x, sender.transform.position.y + 1.76f - 0.36f- 0.25f, 0);

		// The player rides on the clicked button while it slides.
		p_player.transform.SetParent (sender.transform);
		m_loopNum = 0;
		MoveRect ();
	}

	protected override void NewTest()
	{
		// Destroys every button, the number line and the ladder in one call because they all hang
		// under m_parent.
		Destroy (m_parent);
		m_rectArray.Clear ();
		m_moveRectOrder.Clear ();
		BuildSectionUI ();
		m_duringAnimation = false;
		p_beaconLeft.SetActive(false);
	}

	private void RedoCurrentTest()
	{
		if (ResourceManager.Instance.isTablet)
		{
			ChangeiOSConfirmButton(false);
		}
		m_currentTestIsCorrect = false;
		// m_currentTest is unchanged, so the same question's numbers are rebuilt.
		NewTest();
	}

	private void UpdatePlayerOnFailure()
	{
		StartCoroutine(WaitOnFailure());
	}

	private void Finish()
	{
		if (m_currentTestIsCorrect)
		{
			m_currentTest++;
			// Example: after the third correct answer, 3/7 ≈ 0.43 is passed to the status bar.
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
	
	private IEnumerator WaitOnFailure()
	{
		p_playerAnimator.SetInteger("walkstatus", 7);
		yield return new WaitForSeconds(1.5f);
		OnTestFinished();
	}

	private void MoveRect()
	{
		m_moveRectOrder [m_loopNum].transform.Find ("Num").GetComponent<TextMesh> ().color = Color.blue;
		m_moveRectOrder [m_loopNum].transform.Find ("button").gameObject.SetActive (false);
		Destroy (m_moveRectOrder [m_loopNum].GetComponent<BoxCollider2D> ());

		// When the tween completes, iTween calls ShowDot on this object, which continues the
		// per-button chain.
		iTween.MoveTo (m_moveRectOrder [m_loopNum], iTween.Hash ("x", m_pos [m_loopNum], "y", -1.7f, "easeType", "linear","time",1,"oncomplete","ShowDot",
			"onCompleteTarget",this.gameObject));
	}

	private void ShowDot()
	{
		// The number line and hidden arrows switch only when the first button lands.
		if (m_loopNum == 0)
		{
			Lines.SetActive (true);
			ladder.transform.Find ("arrows").gameObject.SetActive(false);
		}
		m_moveRectOrder [m_loopNum].transform.Find ("Num").GetComponent<TextMesh> ().color = Color.black;
		GameObject a = m_moveRectOrder [m_loopNum].transform.Find ("draw").gameObject;
		a.gameObject.SetActive (true);

		float maxNum = 0;
		if (m_currentLevel == 0) {
			maxNum = 10;
		}
		else if (m_currentLevel == 1) {
			maxNum = 100;
		}
		else {
			maxNum = 1000;
		}
		// per is the world width of one integer unit. At level 0 it is the gap between markers 0
		// and 1 divided by 10; at other levels it is the 0–10 span divided by 100 or 1000.
		float per = (Lines.transform.Find ("1").position.x - Lines.transform.Find ("0").position.x) / maxNum;
		if (m_currentLevel > 0) {
			per = (Lines.transform.Find ("10").position.x - Lines.transform.Find ("0").position.x) / maxNum;
		}
		// The button's name gives its integer. Level 0 uses its tens digit as the base marker; at
		// other levels the division always yields marker 0.
		int nums = int.Parse (a.transform.parent.name);
		if (m_currentLevel == 0) {
			nums = nums / 10;
		}
		else if (m_currentLevel == 1) {
			nums = nums / 100;
		}
		else {
			nums = nums / 1000;
		}
		float pos = Lines.transform.Find(nums.ToString()).position.x;

		// Example at level 0: 37 sits at marker 3 plus 7*per. At level 1, 37 sits at marker 0 plus
		// 37*per.
		float pos2 = float.Parse (a.transform.parent.name) % maxNum * per;
		a.transform.Find ("dot").position = new Vector3 (pos + pos2, Lines.transform.position.y, 0); 
		a.transform.Find ("line1").position = a.transform.Find ("dot").position;
		lines (a);
	}

	private void lines(GameObject T)
	{
		Vector3 toDot = T.transform.Find ("dot1").position - T.transform.Find ("line1").transform.position;
		toDot.Normalize ();
		// Atan2 gives radians; 57.29578 converts them to degrees for the z rotation.
		float z = Mathf.Atan2 (toDot.y, toDot.x) * 57.29578F;
		T.transform.Find ("line1").transform.rotation = Quaternion.Euler (0, 0, z);

		float length = Vector3.Distance (T.transform.Find ("line1").transform.position, T.transform.Find ("dot1").transform.position);
		// Stretches line1 along its local x in proportion to the dot-to-dot1 distance.
		T.transform.Find ("line1").transform.localScale = new Vector3 (Mathf.Abs (length) / 0.92f, 1, 1);
		LoopNum ();
	}

	private void LoopNum()
	{
		m_loopNum++;
		// Recursion through MoveRect continues until all five buttons have moved, then scoring
		// follows after half a second.
		if (m_loopNum < 5)
		{
			MoveRect ();
		}
		else
		{
			Invoke("ToFinish",0.5f);
		}
	}
	private void ToFinish()
	{
		Finish ();
		if (m_currentTestIsCorrect) {
			p_player.GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			// dir == 0 is direction.R. A correct answer sends the player toward the ladder's side,
			// and the beacons are mirrored to match.
			if (dir == 0) {
				p_player.GetComponent<Rigidbody2D> ().velocity = new Vector2 (3.5f, 0f);
				p_beaconRight.transform.position = new Vector3 (11, 0, 0);
				p_beaconLeft.transform.position = new Vector3 (-11, 0, 0);
			} else {
				p_player.GetComponent<Rigidbody2D> ().velocity = new Vector2 (-3.5f, 0f);
				p_beaconRight.transform.position = new Vector3 (-11, 0, 0);
				p_beaconLeft.transform.position = new Vector3 (11, 0, 0);
			}
		}
	}

	private string IntToString(int T)
	{
		string s ="";
		if (T >= 1000)
		{
			// Inserts a thousands comma: 1234 becomes "1,234". Values under 1000 stay plain.
			s = (T / 1000).ToString() + "," + (T % 1000 / 100).ToString() + (T % 100 / 10).ToString() + (T % 10).ToString();
		}
		else
		{
			s = T.ToString ();
		}
		return s;
	}

	private int StringToInt (string T)
	{
		// Reverses IntToString: any string longer than three characters is treated as
		// "thousands,rest", so "1,234" gives 1*1000 + 234.
		if (T.Length > 3) {
			string[] test = T.Split (',');
			return int.Parse (test [0]) * 1000 + int.Parse (test [1]);
		} else {
			return int.Parse (T);
		}
	}
}
