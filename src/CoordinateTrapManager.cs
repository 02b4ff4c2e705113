/*
 * Runs a coordinate-plane aiming exercise. Each test shows a target point (x, y); the player drags
 * to place a translucent bomb marker over drawn axes, and on confirming, a cannon fires there
 * while the target is traced along the axes. Start generates every target point up front from the
 * current level, then BuildSectionUI builds the current test under one parent object that NewTest
 * destroys and rebuilds. Update drives aiming through iOSMove while input is not blocked, and a
 * mouse-down on a child of the cannon starts the StartAnimation coroutine. That coroutine sets
 * m_duringAnimation, which gates all input, tests the traced point against the bomb's sprite
 * bounds and ends in Finish, which advances m_currentTest only on a hit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class CoordinateTrapManager : SectionManager
{
	/// <summary>
	/// Count of target points generated and the denominator for progress; after the third hit
	/// Finish reports 3 / 6 = 0.5.
	/// </summary>
	private int m_maxTest = 6;
	/// <summary>
	/// Index into pointArr of the target shown now; only a correct answer in Finish moves it
	/// forward, so a miss replays the same point.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect = false;
	private int m_currentLevel;
	private GameObject Section4_Prefab;
	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult;
	/// <summary>
	/// Set when a shot starts and checked by MouseActions, iOSMove and RedoCurrentTest; only
	/// BuildSectionUI clears it, when the test is rebuilt.
	/// </summary>
	private bool m_duringAnimation;

	GameObject cannonGo;
	List<VectorLine> ListLines = new List<VectorLine>();
	GameObject groundGo;
	GameObject bombGo;
	GameObject numBorderGo;
	GameObject numGo;
	GameObject numberLineGo;
	GameObject parentGo;
	GameObject decimalGo;
	GameObject barBgGo;
	/// <summary>
	/// World position the player last aimed at; StartAnimation flies the bomb here. BuildSectionUI
	/// resets it to zero for each test.
	/// </summary>
	Vector3 p_bomb;
	/// <summary>
	/// Target coordinates for all tests, filled once in InitGameVariables and read by
	/// BuildSectionUI and StartAnimation at m_currentTest.
	/// </summary>
	Vector2[] pointArr;
	VectorLine line;
	/// <summary>
	/// Two-point buffer refilled for each VectorLine built in drawBundleLines.
	/// </summary>
	Vector2[] linePoints = new Vector2[2] { Vector2.zero, Vector2.zero };
	/// <summary>
	/// Marks that the VectorCanvas was already switched to world space for the current batch of
	/// lines; DestroyLines clears it.
	/// </summary>
	bool draw = false;
	
	/// <summary>
	/// Builds the common UI, loads the assets, creates the
	/// test points and builds the first test of this section.
	/// </summary>
	void Start ()
	{
        // Order matters: Section4_Prefab is loaded in LoadAssetBundle and pointArr is filled in
        // InitGameVariables, and BuildSectionUI reads both.
        BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
        InitGameVariables();
		
		m_currentTest = 0;
		BuildSectionUI();
	}
	
	/// <summary>
	/// Monobehaviour.Update
	/// </summary>
	void Update() {
		if(!p_blocked) {
			iOSMove();
		}
	}
	
	protected override void LoadAssetBundle() {
		// Every prefab piece used later (BarBg, Num, Cannon, Bomb, NumberLine, Line, Point,
		// Ground) is found as a child of this object.
		Section4_Prefab = p_assetBundle.LoadAsset("Section4_Prefab") as GameObject;
	}

	protected override void InitGameVariables() {
		m_currentLevel = GameController.Instance.currentLevel;
		
		pointArr = new Vector2[m_maxTest];
		for(int i=0; i<m_maxTest; i++)
		{
			// Level 0 puts points on the diagonal, x equal to y, with a in 0..4 since the integer
			// Random.Range excludes its upper bound. The reroll loop keeps consecutive tests from
			// repeating, e.g. (2,2) right after (2,2).
			if(m_currentLevel == 0)
			{
				int a = Random.Range(0, 5);
				pointArr[i] = new Vector2(a, a);
				
                if(i > 0) {
					while(pointArr[i] == pointArr[i-1])
					{
						a = Random.Range(0, 5);
					    pointArr[i] = new Vector2(a, a);
					}
				}
			}
			else if(m_currentLevel == 1 || m_currentLevel == 2 || m_currentLevel == 4)
			{
				// Levels 1, 2 and 4 use x in 0..8 and y in 0..4, which stays within the Half axes
				// labelled 0..8 by 0..4 and within the One axes labelled -10..10 by -4..4.
				int x = Random.Range(0, 9);
				int y = Random.Range(0, 5);
				pointArr[i] = new Vector2(x, y);
			}
			else if(m_currentLevel == 3)
			{
				// Level 3 flips a coin to put the point on one axis, either (0, n) or (n, 0) with
				// n in 0..4.
				int a = Random.Range(0, 2);
				if(a == 0)
				{
					int x = Random.Range(0, 5);
					pointArr[i] = new Vector2(0, x);
				}
				else
				{
					int y = Random.Range(0, 5);
					pointArr[i] = new Vector2(y, 0);
				}
			}
			else if(m_currentLevel == 5) {
				// Level 5 uses x in 0..18 and y in 0..8, within that level's 0..19 by 0..9 labels.
				// Levels not listed leave entries at Vector2.zero.
				int x = Random.Range(0, 19);
				int y = Random.Range(0, 9);
				pointArr[i] = new Vector2(x, y);
			}
		}
	}
	
	void InitAllfont() {
	}
	
	void InitiOSConfirmButton(Vector3 pos, Vector3 scale) {
    }
	
	protected override void BuildSectionUI() {
		p_player.transform.position = new Vector3(-9f, 0.89f, 0f);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset("section4_Bg") as Sprite;

		// Clearing the flag here is what re-enables input after a shot, since StartAnimation
		// leaves it set.
		m_duringAnimation = false;
		p_bomb = Vector3.zero;
		
		// Every object of a test is parented here, so NewTest removes the whole test with one
		// Destroy.
		parentGo = new GameObject("Parent");
		
		barBgGo = Instantiate(Section4_Prefab.transform.Find("BarBg").gameObject);
		barBgGo.transform.parent = parentGo.transform;
		
		numGo = Instantiate(Section4_Prefab.transform.Find("Num").gameObject);
        numGo.transform.position = new Vector3(0f, 4.51f, 0f);
		// The target's coordinates are shown as text; StartAnimation later clones these two labels
		// and flies them to the axes.
		numGo.transform.Find("P_X").GetComponent<TextMesh>().text = pointArr[m_currentTest].x.ToString();
		numGo.transform.Find("P_Y").GetComponent<TextMesh>().text = pointArr[m_currentTest].y.ToString();
		numGo.transform.parent = parentGo.transform;
		
		cannonGo = Instantiate(Section4_Prefab.transform.Find("Cannon").gameObject);
		cannonGo.transform.position = new Vector3(0f, -5.46f, 0f);
		cannonGo.transform.parent = parentGo.transform;
		
		bombGo = Instantiate(Section4_Prefab.transform.Find("Bomb").gameObject);
		// Alpha 0.5 marks the bomb as an aiming preview; StartAnimation makes it opaque when
		// firing.
		bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1f, 1f, 1f, 0.5f);
		// The preview starts 1.23 units above the cannon's muzzle child "Up/GameObject".
		bombGo.transform.position = new Vector3(cannonGo.transform.Find("Up/GameObject").position.x, cannonGo.transform.Find("Up/GameObject").position.y + 1.23f, 0f);
		bombGo.transform.parent = parentGo.transform;
		
		
		// Chooses whether axis labels are shown: levels 0, 1 and 5 show numbers, and levels 2, 3
		// and 4 hide them.
		bool boo = true;
		if((m_currentLevel < 2) || (m_currentLevel == 5))
		{
			boo = true;
		}
		else
		{
			boo = false;
		}
		
		// Levels 0-2 and the first three tests of level 3 use first-quadrant Half axes from
		// (-4,-3). Level 5 uses a larger Half grid and a smaller bomb. Everything else (level 3
		// from test 3 on, level 4) uses four-quadrant One axes centred at (0,0.5) with a 0.7-scale
		// bomb. Level 3 switches only after three hits, because m_currentTest grows only on
		// success.
		if((m_currentLevel < 3) || (m_currentLevel == 3 && m_currentTest < 3))
		{
			CreateNumberLine(new Vector3(-4f, -3f, 0f), "Half", new Vector2(8f, 4f), new Vector2(8f, 5f), boo);
		}
		else if(m_currentLevel == 5) {
			CreateNumberLine(new Vector3(-6.5f, -3.1f, 0f), "Half", new Vector2(19f, 9f), new Vector2(8f, 5f), boo);
			bombGo.transform.localScale = new Vector3(0.7f, 0.7f, 0f);
		}
		else {
			bombGo.transform.localScale = new Vector3(0.7f, 0.7f, 0f);
			CreateNumberLine(new Vector3(0f, 0.5f, 0f), "One", new Vector2(10f, 4f), new Vector2(8f, 4f), boo);
		}
	}
	
	/// <summary>
	/// p is the origin, p_dis the far end of the axes in world units, and p_max the highest label
	/// per axis. Ticks are cloned from the template child "0" and named by their number, so
	/// StartAnimation can look them up as "H_Line/3" or "V_Line/-2".
	/// </summary>
	void CreateNumberLine(Vector3 p, string type, Vector2 p_max, Vector2 p_dis, bool isAppear) {
		numberLineGo = Instantiate(Section4_Prefab.transform.Find("NumberLine").gameObject);
		numberLineGo.transform.parent = parentGo.transform;
		numberLineGo.transform.position = p;
		
		float dis2 = 0f;
		
		if(type == "Half") {
			// The H_Line sprite is scaled to span from the origin to p_dis.x (12 units for level
			// 0), then shifted right by half its new width so its left end sits on the origin; the
			// vertical axis gets the same treatment.
			float lX = p_dis.x - p.x;
			float scaleX = lX / numberLineGo.transform.Find("H_Line").GetComponent<SpriteRenderer>().bounds.size.x;
			numberLineGo.transform.Find("H_Line").localScale = new Vector3(scaleX, 1f, 1f);
			numberLineGo.transform.Find("H_Line").position = new Vector3(p.x + (numberLineGo.transform.Find("H_Line").GetComponent<SpriteRenderer>().bounds.size.x)/2f, p.y, 0f);
			
			float lY = p_dis.y - p.y;
			float scaleY = lY / numberLineGo.transform.Find("V_Line").GetComponent<SpriteRenderer>().bounds.size.y;
			numberLineGo.transform.Find("V_Line").localScale = new Vector3(scaleY, 1f, 1f);
			numberLineGo.transform.Find("V_Line").position = new Vector3(p.x, p.y + (numberLineGo.transform.Find("V_Line").GetComponent<SpriteRenderer>().bounds.size.y)/2f, 0f);
			
			// One spacing, derived from the x span, serves both axes. Level 0: (8 - (-4) - 0.5) /
			// 8 = 1.4375 units per step, so label 8 lands at x = 7.5.
			float dis = (p_dis.x - p.x - 0.5f)/p_max.x;
			dis2 = dis;
			// Ticks run 0..p_max.x inclusive. Tick 0 is deactivated but still exists, so a target
			// with x = 0 can still be found by name for its position.
			for(int i=0; i<=p_max.x; i++)
			{
				GameObject go = Instantiate(numberLineGo.transform.Find("0").gameObject);
				go.transform.position = new Vector3(p.x + dis*i, p.y, 0f);
				go.transform.name = i.ToString();
				go.transform.Find("Num").GetComponent<TextMesh>().text = i.ToString();
				go.transform.parent = numberLineGo.transform.Find("H_Line");
				go.transform.Find("Num").gameObject.SetActive(isAppear);
				
				
				
				if(i == 0) {
					go.SetActive(false);
				}
			}
			
			
			// Vertical ticks reuse the x-derived spacing: for level 0, label 4 sits at -3 + 4 ×
			// 1.4375 = 2.75.
			for(int i=0; i<=p_max.y; i++)
			{
				GameObject go = Instantiate(numberLineGo.transform.Find("0").gameObject);
				// The tick is rotated 90°, while its label is set back upright and has its x and y
				// scales swapped so it keeps its proportions.
				go.transform.eulerAngles = new Vector3(0f, 0f, 90f);
				go.transform.position = new Vector3(p.x, p.y + dis*i, 0f);
				go.transform.name = i.ToString();
				go.transform.Find("Num").GetComponent<TextMesh>().text = i.ToString();
				go.transform.parent = numberLineGo.transform.Find("V_Line");
				go.transform.Find("Num").eulerAngles = new Vector3(0f, 0f, 0f);
				go.transform.Find("Num").localScale = new Vector3(go.transform.Find("Num").localScale.y, go.transform.Find("Num").localScale.x, 0f);
				go.transform.Find("Num").gameObject.SetActive(isAppear);
				
				
				if(i == 0) {
					go.SetActive(false);
				}
			}
		}
		
		else if(type == "One") {
			// One axes extend both ways from a centred origin, so the scale is doubled and the
			// line is centred on p instead of offset.
			float lX = p_dis.x - p.x;
			float scaleX = lX / numberLineGo.transform.Find("H_Line").GetComponent<SpriteRenderer>().bounds.size.x;
			scaleX *= 2;
			numberLineGo.transform.Find("H_Line").localScale = new Vector3(scaleX, 1f, 1f);
			numberLineGo.transform.Find("H_Line").position = p;
			
			float lY = p_dis.y - p.y;
			float scaleY = lY / numberLineGo.transform.Find("V_Line").GetComponent<SpriteRenderer>().bounds.size.y;
			scaleY *= 2;
			numberLineGo.transform.Find("V_Line").localScale = new Vector3(scaleY, 1f, 1f);
			numberLineGo.transform.Find("V_Line").position = p;

			// Level 3/4 example: (8 - 0 - 0.5) / 10 = 0.75 per step, so labels run from -10 at x =
			// -7.5 to 10 at x = 7.5.
			float dis = (p_dis.x - p.x - 0.5f)/p_max.x;
			dis2 = dis;
			for(int i=0; i<=p_max.x; i++)
			{
				GameObject go = Instantiate(numberLineGo.transform.Find("0").gameObject);
				go.transform.position = new Vector3(p.x + dis*i, p.y, 0f);
				go.transform.name = i.ToString();
                go.transform.Find("Num").GetComponent<TextMesh>().text = i.ToString();
				go.transform.parent = numberLineGo.transform.Find("H_Line");
				go.transform.Find("Num").gameObject.SetActive(isAppear);
				
				if(i == 0) {
					go.SetActive(false);
				}
				
				
				// The mirrored tick at -i is named "-i"; only tick 0 is hidden, and negative ticks
				// stay visible.
				if(i != 0) {
                	go = Instantiate(numberLineGo.transform.Find("0").gameObject);
					go.transform.position = new Vector3(p.x - dis*i, p.y, 0f);
					go.transform.name = (-i).ToString();
	                go.transform.Find("Num").GetComponent<TextMesh>().text = (-i).ToString();
					go.transform.parent = numberLineGo.transform.Find("H_Line");
					go.transform.Find("Num").gameObject.SetActive(isAppear);
				}
			}
			
			
			// Vertical ticks span -4..4 here, at 0.75 per step, so from y = -2.5 to 3.5 around the
			// origin at 0.5.
			for(int i=0; i<=p_max.y; i++)
			{
				GameObject go = Instantiate(numberLineGo.transform.Find("0").gameObject);
				go.transform.eulerAngles = new Vector3(0f, 0f, 90f);
				go.transform.position = new Vector3(p.x, p.y + dis*i, 0f);
				go.transform.name = i.ToString();
                go.transform.Find("Num").GetComponent<TextMesh>().text = i.ToString();
				go.transform.parent = numberLineGo.transform.Find("V_Line");
				go.transform.Find("Num").eulerAngles = new Vector3(0f, 0f, 0f);
				go.transform.Find("Num").localScale = new Vector3(go.transform.Find("Num").localScale.y, go.transform.Find("Num").localScale.x, 0f);
				go.transform.Find("Num").gameObject.SetActive(isAppear);
				
				if(i == 0) {
					go.SetActive(false);
				}
				
				if(i != 0) {
					go = Instantiate(numberLineGo.transform.Find("0").gameObject);
					go.transform.eulerAngles = new Vector3(0f, 0f, 90f);
					go.transform.position = new Vector3(p.x, p.y - dis*i, 0f);
					go.transform.name = (-i).ToString();
	                go.transform.Find("Num").GetComponent<TextMesh>().text = (-i).ToString();
					go.transform.parent = numberLineGo.transform.Find("V_Line");
					go.transform.Find("Num").eulerAngles = new Vector3(0f, 0f, 0f);
					go.transform.Find("Num").localScale = new Vector3(go.transform.Find("Num").localScale.y, go.transform.Find("Num").localScale.x, 0f);
					go.transform.Find("Num").gameObject.SetActive(isAppear);
				}
			}
		}
		// The clones named "0" sit under H_Line and V_Line, so this Find reaches only the direct
		// template child. Destroy takes effect at the end of the frame.
		Destroy(numberLineGo.transform.Find("0").gameObject);
		
		// Level 2 adds half-transparent black grid lines at every tick on both sides of the
		// origin: vertical lines stretched to y-scale 25 and rotated horizontal ones to 45.
		if(m_currentLevel == 2)
		{
			for(int i=0; i<=p_max.x; i++) {
				GameObject go = Instantiate(Section4_Prefab.transform.Find("Line").gameObject);
				go.transform.position = new Vector3(p.x + dis2*i, p.y, 0f);
				go.transform.parent = parentGo.transform;
				go.transform.GetComponent<SpriteRenderer>().sortingOrder = 0;
				go.transform.localScale = new Vector3(1f, 25f, 0f);
				go.transform.GetComponent<SpriteRenderer>().color = new Vector4(0f, 0f, 0f, 0.5f);
				
				if(i != 0) {
					go = Instantiate(Section4_Prefab.transform.Find("Line").gameObject);
					go.transform.position = new Vector3(p.x - dis2*i, p.y, 0f);
					go.transform.parent = parentGo.transform;
					go.transform.GetComponent<SpriteRenderer>().sortingOrder = 0;
					go.transform.localScale = new Vector3(1f, 25f, 0f);
					go.transform.GetComponent<SpriteRenderer>().color = new Vector4(0f, 0f, 0f, 0.5f);
				}
			}
			
			for(int i=0; i<=p_max.y; i++) {
				GameObject go = Instantiate(Section4_Prefab.transform.Find("Line").gameObject);
				go.transform.eulerAngles = new Vector3(0f, 0f, 90f);
				go.transform.position = new Vector3(p.x, p.y + dis2*i, 0f);
				go.transform.parent = parentGo.transform;
				go.transform.GetComponent<SpriteRenderer>().sortingOrder = 0;
				go.transform.localScale = new Vector3(1f, 45f, 0f);
				go.transform.GetComponent<SpriteRenderer>().color = new Vector4(0f, 0f, 0f, 0.5f);
				
				
				if(i != 0) {
					go = Instantiate(Section4_Prefab.transform.Find("Line").gameObject);
					go.transform.eulerAngles = new Vector3(0f, 0f, 90f);
					go.transform.position = new Vector3(p.x, p.y - dis2*i, 0f);
					go.transform.parent = parentGo.transform;
					go.transform.GetComponent<SpriteRenderer>().sortingOrder = 0;
					go.transform.localScale = new Vector3(1f, 45f, 0f);
					go.transform.GetComponent<SpriteRenderer>().color = new Vector4(0f, 0f, 0f, 0.5f);
				}
			}
		}
		
		// Level 5 shrinks every label to 60% and enables its background, moves the vertical labels
		// to local (0,-0.43), and then draws the same grid as level 2 with horizontal lines
		// stretched to 50.
		if(m_currentLevel == 5) {	
			foreach (Transform child in numberLineGo.transform.Find ("H_Line")) {					
				child.Find("Num").localScale = new Vector3(child.Find ("Num").localScale.x * 0.6f, child.Find ("Num").localScale.y * 0.6f, 0f);
				child.Find("Num/Bg").gameObject.SetActive(true);	
			}
			
			foreach (Transform child in numberLineGo.transform.Find ("V_Line")) {					
				child.Find("Num").localScale = new Vector3(child.Find ("Num").localScale.x * 0.6f, child.Find ("Num").localScale.y * 0.6f, 0f);
				child.Find("Num").localPosition = new Vector3(0f, -0.43f, 0f);
				child.Find("Num/Bg").gameObject.SetActive(true);	
			}
			
			for(int i=0; i<=p_max.x; i++) {
				GameObject go = Instantiate(Section4_Prefab.transform.Find("Line").gameObject);
				go.transform.position = new Vector3(p.x + dis2*i, p.y, 0f);
				go.transform.parent = parentGo.transform;
				go.transform.GetComponent<SpriteRenderer>().sortingOrder = 0;
				go.transform.localScale = new Vector3(1f, 25f, 0f);
				go.transform.GetComponent<SpriteRenderer>().color = new Vector4(0f, 0f, 0f, 0.5f);
				
				if(i != 0) {
					go = Instantiate(Section4_Prefab.transform.Find("Line").gameObject);
					go.transform.position = new Vector3(p.x - dis2*i, p.y, 0f);
					go.transform.parent = parentGo.transform;
					go.transform.GetComponent<SpriteRenderer>().sortingOrder = 0;
					go.transform.localScale = new Vector3(1f, 25f, 0f);
					go.transform.GetComponent<SpriteRenderer>().color = new Vector4(0f, 0f, 0f, 0.5f);
				}
			}
			
			for(int i=0; i<=p_max.y; i++) {
				GameObject go = Instantiate(Section4_Prefab.transform.Find("Line").gameObject);
				go.transform.eulerAngles = new Vector3(0f, 0f, 90f);
				go.transform.position = new Vector3(p.x, p.y + dis2*i, 0f);
				go.transform.parent = parentGo.transform;
				go.transform.GetComponent<SpriteRenderer>().sortingOrder = 0;
				go.transform.localScale = new Vector3(1f, 50f, 0f);
				go.transform.GetComponent<SpriteRenderer>().color = new Vector4(0f, 0f, 0f, 0.5f);
				
				
				if(i != 0) {
					go = Instantiate(Section4_Prefab.transform.Find("Line").gameObject);
					go.transform.eulerAngles = new Vector3(0f, 0f, 90f);
					go.transform.position = new Vector3(p.x, p.y - dis2*i, 0f);
					go.transform.parent = parentGo.transform;
					go.transform.GetComponent<SpriteRenderer>().sortingOrder = 0;
					go.transform.localScale = new Vector3(1f, 50f, 0f);
					go.transform.GetComponent<SpriteRenderer>().color = new Vector4(0f, 0f, 0f, 0.5f);
				}
			}
		}		
	}
	
	/// <summary>
	/// Each unblocked frame, while the button is held, no shot is running and the pointer lies
	/// strictly inside x -7.7..7.7, y -5..3.45, the bomb follows the pointer and the barrel turns
	/// toward it.
	/// </summary>
	void iOSMove() {
		Vector2 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        float rawX = p.x;
        float rawY = p.y;
		
		if(Input.GetMouseButton(0) && !m_duringAnimation && rawY < 3.45f && rawY > -5f && rawX > -7.7f && rawX < 7.7f)
		{
			Vector3 cannonPivotPos = cannonGo.transform.Find("Up").position;
			Vector3 tp = new Vector3(rawX, rawY, 0f);
            float k;
			// k is the slope from the barrel pivot to the pointer; when both share an x, k is set
			// to 0 and the barrel is not turned.
			if(cannonPivotPos.x - tp.x != 0f)
			{
                k = (cannonPivotPos.y - tp.y) / (cannonPivotPos.x - tp.x);
			}
			else
			{
                k = 0f;
			}
            float b = cannonPivotPos.y - cannonPivotPos.x * k;

            p_bomb = new Vector3(rawX, rawY, 0f);
            bombGo.transform.position = p_bomb;
			
			
            float angle;
            // Atan gives -90..90 degrees; shifting by ±90 measures the angle from straight up.
            // Pointer up-right at 45° gives k = 1 and angle -45, a clockwise turn; up-left gives k
            // = -1 and angle 45.
            if (k < 0f)
            {
                angle = (Mathf.Atan(k) * 180f / Mathf.PI) + 90f;
            }
            else if (k > 0f)
            {
                angle = (Mathf.Atan(k) * 180f / Mathf.PI) - 90f;
            }
            else
            {
                angle = 0f;
            }

            cannonGo.transform.Find("Up").eulerAngles = new Vector3(0f, 0f, angle);
	
			// The 20 dash segments "Up/FullLine/0".."19" are shown only while their far edge is
			// nearer the pivot than the bomb's near edge, so the aim line stops short of the bomb.
			for(int i=0; i<20; i++)
			{
				float d1 = Vector3.Distance(cannonGo.transform.Find("Up/FullLine/"+i).position, cannonPivotPos) + cannonGo.transform.Find("Up/FullLine/"+i).GetComponent<Renderer>().bounds.size.y/2f;
				float d2 = Vector3.Distance(bombGo.transform.position, cannonPivotPos) - bombGo.transform.GetComponent<Renderer>().bounds.size.y/2f;
				
				if(d1 < d2)
				{
					cannonGo.transform.Find("Up/FullLine/"+i).gameObject.SetActive(true);
				}
				else
				{
					cannonGo.transform.Find("Up/FullLine/"+i).gameObject.SetActive(false);
				}
			}

			// The confirm button is enabled on every frame that aims.
			ChangeiOSConfirmButton(true);
		}
	}
	
	/// <summary>
	/// On tablets, entering an object records it in m_confirmedResult and enables confirm. Pressing
	/// confirm fires by passing the muzzle child "Up/GameObject", whose grandparent is the cannon,
	/// to MouseDown.
	/// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		if(sender != p_iOSConfirmButton)
		{
			if(eventString == "enter")
			{
				if(m_confirmedResult)
				{
					MouseExit(m_confirmedResult);
				}
				MouseEnter(sender);
				m_confirmedResult = sender;
				ChangeiOSConfirmButton(true);
			}
			if(eventString == "down")
			{
				m_confirmedResult = sender;
			}
		}
		if(sender == p_iOSConfirmButton && eventString == "down")
		{
			m_confirmedResult = cannonGo.transform.Find("Up/GameObject").gameObject;
			MouseDown(m_confirmedResult);
			ChangeiOSConfirmButton(false);
		}
	}

    /// <summary>
    /// Handles the MouseEvents created by the CollisionDelegator
    /// attached to any box that should accept user input. Called by the delegator.
    /// </summary>
    /// <param name='sender'>GameObject that encapsulates the delegator.</param>
    /// <param name='eventString'>Event string indicating which mouse event fired.</param>
    protected override void MouseActions(GameObject sender, string eventString) {
		// Input is dropped while a shot plays, before the base class sees it; after the base call,
		// p_blocked is checked again.
		if(m_duringAnimation)
		{
			return;
		}
        base.MouseActions(sender, eventString);
		if(p_blocked)
		{
			return;
		}
        //User pressed RedoButton
        if(sender == p_redo && eventString == "down") {
			RedoCurrentTest();
        }
        //User pressed a child of the StatusBar, ignore
        if(sender.transform.parent == p_statusBar.transform) {
            return;
        }
		// Tablets go through the confirm-button flow; elsewhere enter and down act directly, and
		// any other event string counts as an exit.
		if(ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
        else if (eventString == "enter")
		{
            MouseEnter(sender);
        }
		else if (eventString == "down")
		{
            MouseDown(sender);
        }
		else
		{
            MouseExit(sender);
        }
  	}
    
	void MouseDown(GameObject sender) {
		// Only objects two levels below the cannon start a shot.
		if(sender.transform.parent.parent == cannonGo.transform) {
			StartCoroutine(StartAnimation());
		}
	}

    /// <summary>
    /// Handle the mouseExit event.
    /// </summary>
    /// <param name='sender'>Sender.</param>
    void MouseExit(GameObject sender) {
    }

    /// <summary>
    /// Handle the mouseEnter event.
    /// </summary>
    /// <param name='sender'>Sender.</param> 
    void MouseEnter(GameObject sender) {
    }
	
	/// <summary>
	/// Clears earlier lines, then draws num lines from 0.4 below go to the top edge of each array
	/// element's "GameObject" child. The first batch puts the VectorCanvas in world space at
	/// sorting order 2, and DestroyLines removes the lines after half a second.
	/// </summary>
	void drawBundleLines(List<GameObject> array, GameObject go, int num)
	{
		for(int i = 0; i < ListLines.Count; i++)
		{
			VectorLine.Destroy(ListLines);
		}
		ListLines.Clear();
		
		for(int k=0; k<num; k++)
		{
			linePoints[0] = new Vector2(go.transform.position.x, go.transform.position.y-0.4f);
			linePoints[1] = new Vector2(array[k].transform.position.x, array[k].transform.position.y + array[k].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y/2f);
			
			line = new VectorLine("Line", linePoints, null, 0.05f);
			line.SetColor(new Vector4(121f/255f, 165f/255f, 159f/255f, 1f));
			line.Draw();
			ListLines.Add(line);
		}
		
		if(GameObject.Find("VectorCanvas"))
		{
			if(!draw)
			{
				draw = true;
				GameObject vLine = GameObject.Find("VectorCanvas");
				vLine.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
				vLine.GetComponent<Canvas>().sortingOrder = 2;
			}
		}
		StartCoroutine(DestroyLines());
	}

	IEnumerator DestroyLines()
	{
		// Sets the animation flag for the wait and does not clear it, so input stays blocked until
		// BuildSectionUI runs again.
		m_duringAnimation = true;
		yield return new WaitForSeconds(0.5f);
		draw = false;
		VectorLine.Destroy(ListLines);
	}
	
	IEnumerator StartAnimation()
	{
		// Sequence: recoil, bomb flight to p_bomb, trace x then y onto the axes, mark the true
		// point, hit test, then explosion or fall, and finally Finish.
		m_duringAnimation = true;
		
		//先將炸彈放到炮台的最前面，設置的狀態和大小
		bombGo.transform.position = cannonGo.transform.Find("Up/FullLine/0").position;
		bombGo.SetActive(false);
		
		cannonGo.transform.Find("Up/FullLine").gameObject.SetActive(false);
		bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4 (1f, 1f, 1f, 1f);
		
		//iTween確定要發射炮彈
		iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject, iTween.Hash("x", 1.2f, "y", 0.8f, "easeType", "Linear", "time", 0.3f));
		yield return new WaitForSeconds(0.3f);
		iTween.ScaleTo(cannonGo.transform.Find("Up").gameObject, iTween.Hash("x", 1f, "y", 1f, "easeType", "Linear", "time", 0.2f));
		yield return new WaitForSeconds(0.2f);
		
		//移動炮彈
		bombGo.SetActive(true);
		iTween.MoveTo(bombGo, iTween.Hash("position", p_bomb, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds(0.5f);
		
		
		// Coordinates are whole-valued floats, which format without decimals (3f becomes "3"),
		// matching the tick names built from ints.
		Vector2 thisPoint = pointArr[m_currentTest];
		
		GameObject numGo1 = Instantiate(numGo.transform.Find("P_X").gameObject);
		numGo1.transform.parent = parentGo.transform;
		numGo1.transform.position = numGo.transform.Find("P_X").position;
		// The flying copy takes the Line prefab's colour while the original label is dimmed to
		// half-alpha black.
		numGo1.GetComponent<TextMesh>().color = Section4_Prefab.transform.Find("Line").GetComponent<SpriteRenderer>().color;
		numGo.transform.Find("P_X").GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 0.5f);
		
		iTween.MoveTo(numGo1, iTween.Hash("position", numberLineGo.transform.Find("H_Line/"+thisPoint.x+"/Num").position, "easeType", "Linear", "time", 0.5f));
		iTween.ScaleTo(numGo1, iTween.Hash("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds(0.5f);
		Destroy(numGo1);

		numberLineGo.transform.Find("H_Line/"+thisPoint.x+"/Num").GetComponent<TextMesh>().color = Section4_Prefab.transform.Find("Line").GetComponent<SpriteRenderer>().color;
		GameObject lX = Instantiate(Section4_Prefab.transform.Find("Line").gameObject);
		lX.transform.parent = parentGo.transform;
		lX.transform.position = new Vector3(numberLineGo.transform.Find("H_Line/"+thisPoint.x).position.x, numberLineGo.transform.Find("H_Line/"+thisPoint.x).position.y, 0f);

		// The vertical guide grows from the x tick to y-scale 25; the rotated horizontal guide
		// below grows to 50.
		iTween.ScaleTo(lX, iTween.Hash("y", 25, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds(0.5f);
		numGo1 = Instantiate(numGo.transform.Find("P_Y").gameObject);
		numGo1.transform.parent = parentGo.transform;
		numGo1.transform.position = numGo.transform.Find("P_Y").position;
		numGo1.GetComponent<TextMesh>().color = Section4_Prefab.transform.Find("Line").GetComponent<SpriteRenderer>().color;
		numGo.transform.Find("P_Y").GetComponent<TextMesh>().color = new Vector4(0f, 0f, 0f, 0.5f);
		
		iTween.MoveTo(numGo1, iTween.Hash("position", numberLineGo.transform.Find("V_Line/"+thisPoint.y+"/Num").position, "easeType", "Linear", "time", 0.5f));
		iTween.ScaleTo(numGo1, iTween.Hash("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds(0.5f);
		Destroy(numGo1);
		
		numberLineGo.transform.Find("V_Line/"+thisPoint.y+"/Num").GetComponent<TextMesh>().color = Section4_Prefab.transform.Find("Line").GetComponent<SpriteRenderer>().color;
		GameObject lY = Instantiate(Section4_Prefab.transform.Find("Line").gameObject);
		lY.transform.parent = parentGo.transform;
		lY.transform.eulerAngles = new Vector3(0f,0f,90f);
		lY.transform.position = new Vector3(numberLineGo.transform.Find("V_Line/"+thisPoint.y).position.x, numberLineGo.transform.Find("V_Line/"+thisPoint.y).position.y, 0f);
		
		iTween.ScaleTo(lY, iTween.Hash("y", 50, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds(0.5f);
		
		GameObject pointGo = Instantiate(Section4_Prefab.transform.Find("Point").gameObject);
		pointGo.transform.parent = parentGo.transform;
		// The intersection of the two guides is the target's true world position, drawn as a point
		// and pulsed twice.
		pointGo.transform.position = new Vector3(lX.transform.position.x, lY.transform.position.y, 0f);
		
		pointGo.transform.localScale = new Vector3(1.5f, 1.5f, 0f);
		yield return new WaitForSeconds(0.2f);
		pointGo.transform.localScale = new Vector3(1f, 1f, 0f);
		yield return new WaitForSeconds(0.2f);
		
		pointGo.transform.localScale = new Vector3(1.5f, 1.5f, 0f);
		yield return new WaitForSeconds(0.2f);
		pointGo.transform.localScale = new Vector3(1f, 1f, 0f);
		yield return new WaitForSeconds(0.2f);
		
		m_currentTestIsCorrect = false;
		// A hit means the point lies within half the bomb's sprite width and height of its centre.
		// For example, a 1-unit-wide bomb at x = 2 accepts x in 1.5..2.5. The 0.7 scale on some
		// levels shrinks this window.
		if(pointGo.transform.position.x >= bombGo.transform.position.x - bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x/2f)
		{
			if(pointGo.transform.position.x <= bombGo.transform.position.x + bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.x/2f)
			{
				if(pointGo.transform.position.y >= bombGo.transform.position.y - bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f)
				{
					if(pointGo.transform.position.y <= bombGo.transform.position.y + bombGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f)
					{
						m_currentTestIsCorrect = true;
					}
				}
			}
		}
		
		// Whatever the result, the cannon disappears and the player drops to y = -4.
		cannonGo.SetActive(false);
		p_player.transform.position = new Vector3(-9f, -4f, 0f);

		if(m_currentTestIsCorrect)
		{

			// Hit: the explosion child flashes, the bomb takes its sprite, grows to 1.5 and fades
			// out, then the ground appears.
			bombGo.transform.Find("Explode").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			bombGo.transform.Find("Explode").gameObject.SetActive(false);
			
			bombGo.transform.GetComponent<SpriteRenderer>().sprite = bombGo.transform.Find("Explode").GetComponent<SpriteRenderer>().sprite;
			iTween.ScaleTo(bombGo, iTween.Hash("x", 1.5f, "y", 1.5f, "easeType", "Linear", "time", 0.5f));
			iTween.ColorTo(bombGo, iTween.Hash("a", 0,"easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);
			
			bombGo.SetActive(false);
			
			groundGo = Instantiate(Section4_Prefab.transform.Find("Ground").gameObject);
			groundGo.transform.parent = parentGo.transform;
		}
		else
		{
			// Miss: the bomb drops to 0.3 above the ground; if it lands left of x = -7 it rolls to
			// x = -6 tilted by -30°, and the beacon is placed at its x.
			groundGo = Instantiate(Section4_Prefab.transform.Find("Ground").gameObject);
			groundGo.transform.parent = parentGo.transform;
			
			iTween.MoveTo(bombGo, iTween.Hash("y", groundGo.transform.position.y + 0.3f, "easeType", "Linear", "time", 0.5f));
			yield return new WaitForSeconds(0.5f);

			if(bombGo.transform.position.x < -7f) {
				iTween.MoveTo(bombGo, iTween.Hash("x", -6f, "easeType", "Linear", "time", 0.5f));
				iTween.RotateTo(bombGo, iTween.Hash("z", -30f, "easeType", "Linear", "time", 0.5f));
				yield return new WaitForSeconds(0.5f);
			}
			
			p_beaconMiddle.transform.position = new Vector3(bombGo.transform.position.x, 0f, 0f);
		}
		
		yield return new WaitForSeconds(1f);
		
        Finish();
    }
	
	/// <summary>
    /// 玩家回答成功，更新isCorrect，status bar 更新。
    /// Updates the player and the status bar depending on
    /// whether the current test was answered correctly.
    /// </summary>
    void Finish() {
        // On a hit, progress is the number of completed tests over m_maxTest. On a miss the index
        // is unchanged, so the same point returns.
        if(m_currentTestIsCorrect) {
            m_currentTest++;
            float percentOfTestCompleted = (float)m_currentTest/(float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(percentOfTestCompleted);
        }
        else {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
        }
        
    }
    
    /// <summary>
    /// Must be run with StartCoroutine; it pauses one second, then calls OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure() {
        yield return new WaitForSeconds(1f);
        OnTestFinished();
    }

    void UpdatePlayerOnFailure() {
        // Defers entirely to the base class.
        base.UpdatePlayerOnFailure();
    }

    protected override void NewTest() {
        // Removes the whole test (axes, grid, cannon, bomb, guides, point, ground) before
        // BuildSectionUI rebuilds it for m_currentTest. The old objects are destroyed only at the
        // end of the frame.
        Destroy(parentGo);
        
		BuildSectionUI();
    }
	
	void RedoCurrentTest()
	{
		// Redo is ignored during a shot. Otherwise it clears the hover, disables confirm and
		// rebuilds the same target point with a reset bomb.
		if(m_duringAnimation)
		{
			return;
		}
		
		if(m_confirmedResult)
		{
			MouseExit(m_confirmedResult);
		}
		ChangeiOSConfirmButton(false);
		m_currentTestIsCorrect = false;
		NewTest();
    }

	void InitBarrier() {
	}
}
