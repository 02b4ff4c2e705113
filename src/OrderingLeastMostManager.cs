/*
 * Runs a seven-question exercise in which five randomly generated numbers appear as buttons and
 * the learner picks the least or the most, depending on which side the ladder is placed. Start
 * loads prefabs and the font, generates all seven number sets at once, then builds the first
 * board; NewTest destroys the shared parent object and rebuilds the board for m_currentTest. A
 * pick goes from MouseActions to MouseDown, which judges the answer and works out target
 * positions. MoveRect, ShowDot, lines and LoopNum then chain through iTween and Invoke callbacks
 * to slide each button down in ascending order and mark its value on the number line. After the
 * fifth button, ToFinish scores the test, and m_duringAnimation blocks input from the pick until
 * NewTest clears it.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class OrderingLeastMostManager : SectionManager 
{
	private GameObject ladder;
	private GameObject Lines;
	private	GameObject button;
	/// <summary>
	/// On tablets, the button highlighted by the last "down" touch; an "up" event acts on this
	/// object rather than on the sender.
	/// </summary>
	private	GameObject m_iosClickObj = null; 
	private GameObject m_parent;

	private int m_currentTest = 0;
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;
	
	private bool m_duringAnimation;
	private int m_currentLevel;
	private float m_temp;
	
	/// <summary>
	/// Indexed [test][slot]: five distinct values for each of the m_maxTest tests, all generated up
	/// front so a redo shows the same numbers.
	/// </summary>
	private int[][] m_Num;
	/// <summary>
	/// A random value from 0 to 9 for each test; below 5 puts the ladder on the right, otherwise on
	/// the left.
	/// </summary>
	private int[] m_directionNum;

	/// <summary>
	/// Target x for each entry of m_moveRectOrder, filled in by MouseDown.
	/// </summary>
	private float[] m_pos = new float[5];
	/// <summary>
	/// Index into m_moveRectOrder of the button currently animating; it runs from 0 to 5 across the
	/// callback chain.
	/// </summary>
	private int m_loopNum;

	/// <summary>
	/// Buttons in creation order; MouseDown sorts them in place into ascending value.
	/// </summary>
	private List<GameObject> m_rectArray = new List<GameObject>();
	/// <summary>
	/// The picked button first, then the other four in ascending order; this is also the order in
	/// which they animate.
	/// </summary>
	private List<GameObject> m_moveRectOrder = new List<GameObject>();

	private GameObject ladderPrefab;
	private GameObject linesPrefab;
	private GameObject ButtonRectPrefab;
	
	private GameObject m_BK;

	private enum direction
	{
		R,
		L
	}

	private direction dir; 
	
	private void Start()
	{ 
		// The order matters: InitGameVariables reads m_BK loaded from the bundle, and
		// BuildSectionUI needs both the prefabs and m_Num.
		BuildCommonUI();
        LoadAssetBundle();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	private void Update() 
	{
	}

	protected override void LoadAssetBundle()
	{
        var font = ResourceManager.Instance.defaultChineseFont;

		ladderPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_ladderAndYellowRect");
		linesPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_lines");
        // The font is set on the prefabs themselves so every instance inherits it; both the
        // TextMesh font and the renderer material must be set for the text to draw with that font.
        for(int i = 0; i < 11; ++i) {
            linesPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().font = font;
            linesPrefab.transform.Find(i.ToString()).Find("Num").GetComponent<MeshRenderer>().material = font.material;
        }
		ButtonRectPrefab = p_assetBundle.LoadAsset<GameObject>("Section4_ButtonRect");
        ButtonRectPrefab.transform.Find("Num").GetComponent<TextMesh>().font = font;
        ButtonRectPrefab.transform.Find("Num").GetComponent<MeshRenderer>().material = font.material;

		m_BK = p_assetBundle.LoadAsset<GameObject>("Section4_BK");
	}
	
	protected override void InitGameVariables() 
	{
		m_currentLevel = GameController.Instance.currentLevel;
		
		m_Num = new int[m_maxTest][];
		m_directionNum = new int[m_maxTest];
		for(int i = 0; i < m_maxTest; ++i) {
			m_Num[i] = new int[5];
			m_directionNum[i] = UnityEngine.Random.Range(0,10);
			for(int j = 0; j < 5; ++j) {
				// Level 0 uses three-digit numbers. Tests 0–1 are whole hundreds (347→300). Tests
				// 2–3 share slot 0's ones digit with tens set to zero (slot 0 raw 347→307, raw
				// 582→507). Tests 4–6 share slot 0's hundreds and ones digits and differ only in
				// tens (582→387).
				if(m_currentLevel == 0) {
					m_Num[i][j] = UnityEngine.Random.Range(100, 1000);
					if(i < 2)
						m_Num[i][j] = m_Num[i][j]/100*100;
					else if(i < 4)
						m_Num[i][j] = m_Num[i][j]/100*100+m_Num[i][0]%10;
					else
						m_Num[i][j] = m_Num[i][0]/100*100+m_Num[i][j]%100/10*10+m_Num[i][0]%10;
				}
				else {
					// Same scheme one place higher: whole thousands, then shared last two digits,
					// then shared thousands and last two digits differing only in hundreds.
					m_Num[i][j] = UnityEngine.Random.Range(1000, 10000);
					if(i < 2)
						m_Num[i][j] = m_Num[i][j]/1000*1000;
					else if(i < 4)
						m_Num[i][j] = m_Num[i][j]/1000*1000+m_Num[i][0]%100;
					else
						m_Num[i][j] = m_Num[i][0]/1000*1000+m_Num[i][j]%1000/100*100+m_Num[i][0]%100;
				}
				// A value equal to an earlier slot decrements j, so the outer loop regenerates the
				// same slot and the five values stay distinct.
				if(j > 0) {
					for(int k = 0; k < j; ++k) {
						if(m_Num[i][j] == m_Num[i][k])
							--j;
					}
				}
			}
		}
		m_currentTestIsCorrect = true;

		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = 
		    m_BK.GetComponent<SpriteRenderer>().sprite;
	}

	protected override void BuildSectionUI() 
	{
		p_player.transform.position = new Vector3(-9f,0f,0f);
		p_player.transform.localScale = new Vector3(0.6f,0.6f,1);
		m_parent = new GameObject("Parent");

		Lines = Instantiate(linesPrefab);
		Lines.transform.position = new Vector3(0f, -4.5f, 0f);

		// Ticks 0 to 10 are labelled in steps of 100 or 1000, covering every value that level can
		// produce.
		for (int i = 0; i < 11; ++i) {
			if(m_currentLevel == 0)
				Lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i*100);        
			else {
			    // Smaller characters so the longer comma-formatted labels fit.
			    Lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().characterSize = 0.04f;
				 Lines.transform.Find(i.ToString()).Find("Num").GetComponent<TextMesh>().text = IntToString(i*1000);
			}
		}
		
		// Only the first two tests show the number line before a pick; later tests reveal it in
		// ShowDot.
		if(m_currentTest > 1) {
			Lines.SetActive(false);
		}
		
		Lines.transform.SetParent(m_parent.transform);
		
		ladder = Instantiate(ladderPrefab);
		if(m_directionNum[m_currentTest] < 5) {
			dir = direction.R;
			ladder.transform.position = new Vector3(8f,-1.5f,0f);
		}
		else {
			dir = direction.L;
			ladder.transform.position = new Vector3(-8f,-1.5f,0f);
			ladder.transform.eulerAngles = new Vector3(180f,0f,180f);
		}
		
		ladder.transform.SetParent(m_parent.transform);
		
		for(int i = 0; i < 5; ++i) {
			button = Instantiate (ButtonRectPrefab);
			button.transform.position = new Vector3(-5.6f + i * 2.8f, 3f, 0f);
			button.transform.Find("Num").GetComponent<TextMesh>().text = IntToString(m_Num[m_currentTest][i]);
			// The name carries the value; later code reads values back from names through
			// StringToInt.
			button.name = IntToString(m_Num[m_currentTest][i]);
			button.AddComponent<OnMouseAction> ();
			m_rectArray.Add(button);
			button.transform.SetParent(m_parent.transform);
		}
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Ignores all input while a pick is animating; NewTest clears the flag.
		if(m_duringAnimation)
			return;

		base.MouseActions(sender,eventString);
		
		if (p_blocked) {
			return;
		}
		
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest ();
		}
		
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		// On tablets, a touch first highlights a button and the release commits it, so sliding off
		// a button before release cancels the pick.
		if (ResourceManager.Instance.isTablet) {
			if(sender != p_iOSConfirmButton) {
				if(eventString == "down") {
					if(m_iosClickObj) {
						m_iosClickObj.transform.Find("button").Find("enter").gameObject.SetActive(false);
					}
					sender.transform.Find("button").Find("enter").gameObject.SetActive(true);
					m_iosClickObj = sender;
				}

				if((eventString == "exit") && m_iosClickObj && (sender == m_iosClickObj)) {
					m_iosClickObj.transform.Find("button").Find("enter").gameObject.SetActive(false);
					m_iosClickObj = null;
				}

				if((eventString == "up") && m_iosClickObj) {
					MouseDown(m_iosClickObj);
					m_iosClickObj = null;
				}
			}
		} else {
			if(eventString == "down") {
				MouseDown(sender);
			}
			
			if(eventString == "enter") {
				sender.transform.Find("button").Find("enter").gameObject.SetActive(true);
			}
			
			if(eventString == "exit") {
				sender.transform.Find("button").Find("enter").gameObject.SetActive(false);
			}
		}
	}

	private void MouseDown(GameObject sender) {

		// Also set the pick as the first entry of m_moveRectOrder before sorting, so index 0
		// always holds the chosen button.
		m_duringAnimation = true;
		
		sender.transform.Find("button").Find("down").gameObject.SetActive(false);
		sender.transform.Find("button").Find("enter").gameObject.SetActive(false);

		m_moveRectOrder.Add(sender);

		// This double loop swaps whenever element i is less than element j, and it ends with the
		// five buttons in ascending value.
		for (int i = 0; i < 5; ++i) {
			for (int j = 0; j < 5; ++j) {
				if(StringToInt(m_rectArray[i].name) < StringToInt(m_rectArray[j].name)) {
					GameObject tmp = m_rectArray[j];
					m_rectArray[j] = m_rectArray[i];
					m_rectArray[i] = tmp;
				}
			}
		}
		
		for(int i = 0; i < 5; ++i) {
			if(m_rectArray[i] != m_moveRectOrder[0]) {
				m_moveRectOrder.Add(m_rectArray[i]);
			}
		}
		
		// Places all five in ascending slots (slot k at x = -5.85 + 2.87k). With values
		// 300,500,700,800,900 and 700 picked, the smaller ones go to slots 0 and 1, 800 and 900
		// keep slots 3 and 4, and the first larger value puts 700 at slot 2.
		bool first = false;
		for(int i = 1; i < 5; ++i) {
			if(StringToInt(m_moveRectOrder[0].name) < StringToInt(m_moveRectOrder[i].name)) {
				m_pos[i] = -5.85f + i*2.87f;
				if(first == false) {
					m_pos[0] = -5.85f + (i-1)*2.87f;
					first = true;
				}
			}else if(StringToInt(m_moveRectOrder[0].name) > StringToInt(m_moveRectOrder[i].name)) {
				m_pos[i] = -5.85f + (i-1)*2.87f; 
				m_pos[0] = -5.85f + i*2.87f;
			}
		}

        // Left ladder: correct only if the pick is below the smallest of the others, that is, it
        // is the least. Right ladder: correct only if it is above the largest of the others.
        if(dir == direction.L) {
			if(StringToInt(m_moveRectOrder[0].name) < StringToInt(m_moveRectOrder[1].name)) {
				m_currentTestIsCorrect = true;
			}else {
				m_currentTestIsCorrect = false;
			}
			p_player.transform.localEulerAngles = new Vector3(0f,180f,0f);
		}else {
			if(StringToInt(m_moveRectOrder[0].name) > StringToInt(m_moveRectOrder[(m_moveRectOrder.Count)-1].name)) {
				m_currentTestIsCorrect = true;
			}else {
				m_currentTestIsCorrect = false;
			}
		}
		
		// Parents the player to the picked button so the player rides along as it slides down.
		p_player.transform.position = new Vector3(sender.transform.position.x, 
		                                          sender.transform.position.y + 1.76f - 0.36f - 0.25f, 0f);
		p_player.transform.SetParent(sender.transform);
        m_loopNum = 0;

		MoveRect();					
	}

	protected override void NewTest()
	{
		// Destroying the parent removes the number line, ladder and all buttons together; the
		// lists must be cleared because they still hold the destroyed objects.
		Destroy(m_parent);
		m_rectArray.Clear();
		m_moveRectOrder.Clear();
		BuildSectionUI();

		
		m_duringAnimation = false;
		p_beaconLeft.SetActive(false);
	}

	private void RedoCurrentTest () 
	{
		if (ResourceManager.Instance.isTablet) {
			ChangeiOSConfirmButton(false);
		}
		// Marks the test as failed before rebuilding the same m_currentTest board.
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	private void UpdatePlayerOnFailure()
	{
		StartCoroutine(WaitOnFailure());
	}

	private void Finish() {
		if (m_currentTestIsCorrect) {
			m_currentTest++;
			// Only a correct answer advances the test, so the bar shows completed tests over
			// seven, for example 3/7 ≈ 0.43.
			float statusBarPercent = (float) m_currentTest / (float) m_maxTest;
            UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(statusBarPercent);
		} else {
            UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	private IEnumerator WaitOnFailure()
	{
		// Plays the failure animation and waits 1.5 seconds before OnTestFinished.
		p_playerAnimator.SetInteger ("walkstatus", 7);
		yield return new WaitForSeconds(1.5f);
		OnTestFinished();
	}

	private void MoveRect() {
		m_moveRectOrder[m_loopNum].transform.Find("Num").GetComponent<TextMesh>().color = Color.blue;
		m_moveRectOrder[m_loopNum].transform.Find("button").gameObject.SetActive(false);
		// Removing the collider stops further mouse events on the button once it starts moving.
		Destroy(m_moveRectOrder[m_loopNum].GetComponent<BoxCollider2D>());
		
		// When the one-second move ends, iTween calls ShowDot on this object, which continues the
		// chain.
		iTween.MoveTo(m_moveRectOrder[m_loopNum], 
		    iTween.Hash("x", m_pos[m_loopNum], "y", -1.7f, "easeType", "linear",
		        "time", 1, "oncomplete", "ShowDot", "onCompleteTarget", gameObject));
	}
	
	private void ShowDot() {
		// The number line is shown when the first button lands, which also reveals it on tests
		// where BuildSectionUI hid it.
		if(m_loopNum == 0) {
			Lines.SetActive(true);
			ladder.transform.Find("arrows").gameObject.SetActive(false);
		}
		
		
		m_moveRectOrder[m_loopNum].transform.Find("Num").GetComponent<TextMesh>().color = Color.black;
		
		GameObject draw = m_moveRectOrder[m_loopNum].transform.Find("draw").gameObject;
		draw.SetActive(true);
		
		float cut = 0f;
		if(m_currentLevel == 0)
			cut = 100f;
		else
			cut = 1000f;
		
		// World units per unit of value: the tick spacing divided by 100 or 1000. For 347 at level
		// 0, the dot sits at tick "3" plus 47 of those units.
		float interval = Lines.transform.Find("1").position.x - Lines.transform.Find("0").position.x;
		interval /= cut;

		float firstPos = Lines.transform.Find((StringToInt(draw.transform.parent.name)/(int)cut).ToString()).position.x;
		float intpos = StringToInt(draw.transform.parent.name)%cut * interval;
		
		draw.transform.Find("dot").position = new Vector3(firstPos + intpos,
                                                                Lines.transform.position.y,0f);

		draw.transform.Find("line1").position = draw.transform.Find("dot").position;


		lines(draw);
	}
    
    /// <summary>
    /// Rotates line1 from the dot toward dot1, using atan2 converted from radians to degrees, and
    /// stretches its x scale in proportion to the distance, then advances the loop.
    /// </summary>
    private void lines(GameObject T) {
        Vector3 diff = T.transform.Find("dot1").position - T.transform.Find("line1").transform.position;
        diff.Normalize();
        
        float rot_z = Mathf.Atan2(diff.y, diff.x) * 57.29578f;
        T.transform.Find("line1").transform.rotation = Quaternion.Euler(0f, 0f, rot_z);
        float ScaleCopunt = Vector3.Distance(T.transform.Find("line1").transform.position, T.transform.Find("dot1").transform.position);
        T.transform.Find("line1").transform.localScale = new Vector3 (Mathf.Abs (ScaleCopunt)/0.92f,1.0f, 1.0f );
		LoopNum();
    }
    
	
	private void LoopNum() {
		m_loopNum++;
		if(m_loopNum < 5) {
			MoveRect();
		}else {
			// After all five buttons have moved, waits half a second before scoring.
			Invoke("ToFinish",0.5f);
		}
	}
	
	private void ToFinish() {
		Finish();
		// On success, the player walks at 3.5 units per second toward the ladder's side, and the
		// beacons are mirrored to match that direction.
		if(m_currentTestIsCorrect) {
			p_player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
			if(dir == direction.R) {
				p_player.GetComponent<Rigidbody2D>().velocity = new Vector2(3.5f,0f);
				p_beaconRight.transform.position = new Vector3(11f,0f,0f);
				p_beaconLeft.transform.position = new Vector3(-11f,0f,0f);
			}else {
				p_player.GetComponent<Rigidbody2D>().velocity = new Vector2(-3.5f,0f);
				p_beaconRight.transform.position = new Vector3(-11f,0f,0f);
				p_beaconLeft.transform.position = new Vector3(11f,0f,0f);
			}
		}
	}
	
	/// <summary>
	/// Values of 1000 or more get a thousands comma with zero-padded lower digits, for example 3047
	/// → "3,047".
	/// </summary>
	private string IntToString(int T) {
		if(T >= 1000)
			return (T/1000).ToString() + "," + (T%1000/100).ToString() + (T%100/10).ToString() + (T%10).ToString(); 
		else
			return T.ToString();
	}
	
	/// <summary>
	/// Inverse of IntToString: "3,047" splits into 3 and 047, giving 3047; strings of three
	/// characters or fewer are parsed directly.
	/// </summary>
	private int StringToInt(string T) {
		if(T.Length > 3) {
			string[] parts = T.Split(',');
			return (int.Parse(parts[0])*1000) + int.Parse(parts[1]);
		}else
			return int.Parse(T);
	}
}
