/*
 * Runs one coordinate-plane exercise: each round picks a target point, fires a bomb from a cannon
 * to that point on drawn axes, and asks the player to type its x and then its y on an on-screen
 * digit keyboard. InitGameVariables fills pointArr once per section, and m_currentTest indexes it.
 * BuildSectionUI lays out the scene, and CreateNumberLine sets _distance, the tick spacing used to
 * turn a grid point into the world position p_bomb. StartCannon animates the shot and opens the
 * keyboard, MouseDown collects the two digits, and StartAnimation traces them onto the axes,
 * checks them and calls Finish. Everything is parented under parentGo, so NewTest rebuilds a round
 * by destroying that one object, while m_duringAnimation blocks input during each animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

public class OrderedPairsManager : SectionManager
{
	// Game Objects
	private GameObject cannonGo;
	private GameObject groundGo;
	private GameObject bombGo;
	private GameObject numBorderGo;
	private GameObject numGo;
	private GameObject numberLineGo;
	private GameObject parentGo;
	private GameObject  decimalGo;
	private GameObject barBgGo;
	private GameObject borderGo_x;
	private GameObject borderGo_y;
	private GameObject keyboardGo;

	/// <summary>
	/// Counts keyboard presses in the current round: the first press fills x and the second fills
	/// y. BuildSectionUI resets it to 0.
	/// </summary>
	private int clickNum = 0;

	/// <summary>
	/// Number of target points in one section and the length of pointArr. Finish divides by it to
	/// get progress.
	/// </summary>
	private int m_maxTest = 6;
	/// <summary>
	/// World position of the target point. It is the axis origin plus _distance times the grid
	/// coordinates of pointArr[m_currentTest].
	/// </summary>
	private Vector3 p_bomb = Vector3.zero;
	/// <summary>
	/// World spacing between adjacent ticks, copied from CreateNumberLine's local value at its end.
	/// </summary>
	private float _distance;
	/// <summary>
	/// Target grid coordinates, one per test, generated once in InitGameVariables and reused when a
	/// round is redone or failed.
	/// </summary>
	private Vector2[] pointArr;

	/// <summary>
	/// Index into pointArr. It only advances in Finish after a correct answer, so a failed or
	/// redone round rebuilds with the same target.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect; 
	/// <summary>
	/// Set while the cannon or answer animations run. MouseActions and RedoCurrentTest ignore input
	/// while it is true.
	/// </summary>
	private bool m_duringAnimation;
	
	private int m_currentLevel;

	private GameObject m_confirmedResult;

	// Prefabs
	private GameObject Section4_Prefab;

	/// <summary>
	/// Order matters: the prefab must be loaded and pointArr filled before BuildSectionUI reads
	/// them for test 0.
	/// </summary>
	void Start () 
	{
		BuildCommonUI();
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();

		m_currentTest = 0;

		BuildSectionUI();
	}
	
	// Update is called once per frame
	void Update () 
	{	
		
	}
	
	/*****************UI Init**************/
	protected override void LoadAssetBundle()
	{
		// Every scene object in this section is cloned from children of this one prefab, looked up
		// by path name.
		Section4_Prefab = p_assetBundle.LoadAsset<GameObject>("Section4_Prefab");
	}

	protected override void InitGameVariables()
	{
		// The level chooses the range and shape of the targets. Unity's integer Random.Range
		// excludes its upper bound, so Range(0,5) gives 0 to 4.
		m_currentLevel = GameController.Instance.currentLevel;

		pointArr = new Vector2[m_maxTest];
		for (int i=0; i<m_maxTest; i++) {
			// Level 0 uses only diagonal points (n,n). For example, if the previous point was
			// (3,3) and 3 is rolled again, it rerolls until it differs.
			if (m_currentLevel==0) {
				int temp = Random.Range(0,5);
				pointArr[i] = new Vector2(temp,temp);

				// Only adjacent tests are kept distinct, so the same point can still reappear two
				// or more tests later.
				if (i>0) {
					while (pointArr[i]==pointArr[i-1]) {
						temp = Random.Range(0,5);
						pointArr[i] = new Vector2(temp,temp);
					}
				}
			} else if (m_currentLevel == 1 || m_currentLevel==2 || m_currentLevel==4) {
				// Levels 1, 2 and 4 use independent coordinates from 0 to 4, and repeats are
				// allowed.
				int temp1 = Random.Range(0,5);
				int temp2 = Random.Range(0,5);
				pointArr[i] = new Vector2(temp1,temp2);
			} else if (m_currentLevel==3) {
				// Level 3 puts every target on an axis: either (0,n) or (n,0), with n from 0 to 4.
				int temp = Random.Range(0,2);
				if (temp==0) {
					int temp2 = Random.Range(0,5);
					pointArr[i] = new Vector2(0,temp2);
				} else {
					int temp2 = Random.Range(0,5);
					pointArr[i] = new Vector2(temp2,0);
				}
			} else if (m_currentLevel==5) {
				// Level 5 uses a wider grid: x from 0 to 9 and y from 0 to 7. This fits the 19 by
				// 9 tick layout built for that level.
				int temp1 = Random.Range(0,10);
				int temp2 = Random.Range(0,8);
				pointArr[i] = new Vector2(temp1,temp2);
			}
		}
	}
	
	private void InitAllfont()
	{

	}

	/*****iPad Button**********/
	private GameObject m_iOSConfirmButton;

	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{

	}


	/***********InitCommon END********/
	
	protected override void BuildSectionUI()
	{

		// Builds one round from scratch. NewTest calls it again after destroying parentGo, so
		// every object it makes must be parented under parentGo to be cleared.
		p_player.transform.position = new Vector3(-9f,0.89f,0f);
		GameObject.Find ("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("section4_Bg");

		// Input stays locked anyway, because StartCannon, started at the end of this method, sets
		// m_duringAnimation before the shot.
		m_duringAnimation = false;
		clickNum = 0;
		p_bomb = Vector3.zero;

		parentGo = new GameObject ("Parent");

		barBgGo = Instantiate (Section4_Prefab.transform.Find ("BarBg").gameObject);
		barBgGo.transform.parent = parentGo.transform;

		numGo = Instantiate (Section4_Prefab.transform.Find ("Num").gameObject);
		numGo.transform.position = new Vector3 (0f, 4.51f, 0f);
		numGo.transform.Find("Chinese").gameObject.SetActive(false);
		numGo.transform.Find("QM").gameObject.SetActive(false);
		numGo.transform.parent = parentGo.transform;
		
		cannonGo = Instantiate (Section4_Prefab.transform.Find ("Cannon").gameObject);
		cannonGo.transform.position = new Vector3 (0f, -5.6f, 0f);

		cannonGo.transform.parent = parentGo.transform;


		bombGo = Instantiate (Section4_Prefab.transform.Find ("Bomb").gameObject);
		// The bomb is drawn half transparent here. StartCannon restores full opacity before firing
		// it.
		bombGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(1f,1f,1f,0.5f);
		bombGo.transform.position = new Vector3 (cannonGo.transform.Find ("Up/GameObject").position.x, cannonGo.transform.Find ("Up/GameObject").position.y + 1.23f, 0f);

		bombGo.transform.parent = parentGo.transform;
	

		// Tick labels are shown for levels 0, 1 and 5 and hidden for levels 2, 3 and 4.
		bool isAppear = true;

		if (m_currentLevel<2 || m_currentLevel==5) {
			isAppear = true;
		} else {
			isAppear = false;
		}

		// Shifts the bracket and both answer slots 1.6 units right. The borders below are placed
		// from the shifted slot positions, so this must come first.
		numGo.transform.Find("Bracket").localPosition = new Vector3(numGo.transform.Find("Bracket").localPosition.x+1.6f,0.07f,0f);
		numGo.transform.Find("P_X").localPosition = new Vector3(numGo.transform.Find("P_X").localPosition.x+1.6f,0f,0f);
		numGo.transform.Find("P_Y").localPosition = new Vector3(numGo.transform.Find("P_Y").localPosition.x+1.6f,0f,0f);

		// The x and y entry boxes are copies of the keyboard's Ones cell, placed over the P_X and
		// P_Y text.
		borderGo_x = Instantiate (Section4_Prefab.transform.Find ("Keyboard/Ones").gameObject);
		borderGo_x.transform.position = numGo.transform.Find("P_X").position;
		borderGo_x.transform.parent = parentGo.transform;

		borderGo_y = Instantiate (Section4_Prefab.transform.Find ("Keyboard/Ones").gameObject);
		borderGo_y.transform.position = numGo.transform.Find("P_Y").position;
		borderGo_y.transform.parent = parentGo.transform;

		// CreateNumberLine must run before p_bomb is computed, because it sets _distance. Example
		// for level 0 with point (2,2): _distance is 1.4375, so p_bomb is (-4+2.875, -3.5+2.875),
		// which is (-1.125, -0.625). Level 3 uses this first-quadrant layout for its first three
		// tests only.
		if (m_currentLevel<3 || (m_currentLevel==3 && m_currentTest<3)) {
			CreateNumberLine(new Vector3(-4f,-3.5f,0f), "Half",new Vector2(8,4), new Vector2(8,5), isAppear);
			p_bomb = new Vector3(-4f+_distance*pointArr[m_currentTest].x, -3.5f+_distance*pointArr[m_currentTest].y, 0f);
		} else if (m_currentLevel==5) {
			// Level 5 uses a 19 by 9 first-quadrant grid and a smaller bomb to fit the denser
			// ticks.
			CreateNumberLine(new Vector3(-6.5f,-3.1f,0f), "Half",new Vector2(19,9), new Vector2(8,5), isAppear);
			bombGo.transform.localScale = new Vector3 (0.7f, 0.7f, 0f);
			p_bomb = new Vector3(-6.5f+_distance*pointArr[m_currentTest].x, -3.1f+_distance*pointArr[m_currentTest].y, 0f);
		} else {
			bombGo.transform.localScale = new Vector3 (0.7f, 0.7f, 0f);
			// Level 4, and level 3 from its fourth test on, use axes centred on (0,-1) that extend
			// in both directions, with ticks from -10 to 10 and from -4 to 4.
			CreateNumberLine(new Vector3(0f,-1f,0f), "One",new Vector2(10,4), new Vector2(8,4), isAppear);
			p_bomb = new Vector3(0f+_distance*pointArr[m_currentTest].x, -1f+_distance*pointArr[m_currentTest].y, 0f);
		}

		// Disables the collider on the cannon's muzzle object.
		cannonGo.transform.Find("Up/GameObject").GetComponent<BoxCollider2D>().enabled = false;

		StartCoroutine (StartCannon());
	}
	
	// Create Number Line stuffs
	private void CreateNumberLine(Vector3 p, string type,Vector2 p_max, Vector2 p_dis, bool isAppear)
	{
		// Clones the axis template, sizes its two axis sprites, and creates one tick per integer
		// from the hidden template tick named 0. Each tick is renamed to its value, so
		// StartAnimation can find it by a path such as H_Line/3.
		numberLineGo = Instantiate (Section4_Prefab.transform.Find ("NumberLine").gameObject);
		numberLineGo.transform.parent = parentGo.transform;
		numberLineGo.transform.position = p;

		float distance = 0f;

		// For the Half layout, each axis starts at p and runs to p_dis. The horizontal scale is
		// the wanted length divided by the sprite's current width. For example, level 0 wants
		// 8-(-4)=12 units.
		if (type=="Half") {
			float length_h = p_dis.x-p.x;
			Vector3 size_h = numberLineGo.transform.Find("H_Line").GetComponent<SpriteRenderer>().bounds.size;
			float scale_h = length_h/size_h.x;
			numberLineGo.transform.Find ("H_Line").localScale = new Vector3 (scale_h,1f,1f);
			// The sprite's centre is placed half its new width right of p, so its left end sits on
			// the origin.
			numberLineGo.transform.Find ("H_Line").position = new Vector3 (p.x+numberLineGo.transform.Find ("H_Line").GetComponent<SpriteRenderer>().bounds.size.x/2, p.y,0f);
			
			float length_v = p_dis.y-p.y;
			Vector3 size_v = numberLineGo.transform.Find("V_Line").GetComponent<SpriteRenderer>().bounds.size;
			float scale_v = length_v/size_v.y;
			numberLineGo.transform.Find ("V_Line").localScale = new Vector3 (scale_v,1f,1f);
			numberLineGo.transform.Find ("V_Line").position = new Vector3 (p.x, p.y+numberLineGo.transform.Find ("V_Line").GetComponent<SpriteRenderer>().bounds.size.y/2,0f);
			
			// Spacing leaves 0.5 units free at the far end. Level 0 gives (8+4-0.5)/8 = 1.4375.
			// The vertical ticks reuse this horizontal spacing, so both axes share one unit.
			distance = (p_dis.x-p.x-0.5f)/p_max.x;
			for (int i=0; i<=p_max.x; i++) {
				GameObject lineGo = Instantiate (numberLineGo.transform.Find ("0").gameObject);
				lineGo.transform.position = new Vector3 (p.x+distance*i, p.y, 0f);
				lineGo.transform.name = i.ToString();
				lineGo.transform.Find("Num").GetComponent<TextMesh>().text = i.ToString();
				lineGo.transform.parent = numberLineGo.transform.Find ("H_Line");
				
				// The zero tick on each axis is hidden so the two zeros do not stack at the
				// origin.
				if (i==0) {
					lineGo.SetActive (false);
				}
				lineGo.transform.Find("Num").gameObject.SetActive(isAppear);
			}
			
			for (int i=0; i<=p_max.y; i++) {
				GameObject lineGo = Instantiate (numberLineGo.transform.Find ("0").gameObject);
				// Vertical ticks are rotated 90 degrees. Their labels are turned back upright and
				// have their x and y scale swapped, so the text keeps its shape.
				lineGo.transform.eulerAngles = new Vector3 (0f, 0f, 90f);
				lineGo.transform.position = new Vector3 (p.x, p.y+distance*i, 0f);
				lineGo.transform.name = i.ToString();
				lineGo.transform.Find("Num").GetComponent<TextMesh>().text = i.ToString();
				lineGo.transform.parent = numberLineGo.transform.Find ("V_Line");
				
				lineGo.transform.Find("Num").eulerAngles = new Vector3 (0f, 0f, 0f);
				lineGo.transform.Find("Num").localScale = new Vector3(lineGo.transform.Find("Num").localScale.y,lineGo.transform.Find("Num").localScale.x,0f);
				
				if (i==0) {
					lineGo.SetActive (false);
				}
				
				lineGo.transform.Find("Num").gameObject.SetActive(isAppear);
			}
		} else if (type=="One") {
			float length_h = p_dis.x-p.x;
			Vector3 size_h = numberLineGo.transform.Find("H_Line").GetComponent<SpriteRenderer>().bounds.size;
			// In the One layout the axis is centred on p, so the scale is doubled to reach the
			// same distance on both sides. Level 4 gets spacing (8-0-0.5)/10 = 0.75.
			float scale_h = length_h/size_h.x*2.0f;
			numberLineGo.transform.Find ("H_Line").localScale = new Vector3 (scale_h,1f,1f);
			
			numberLineGo.transform.Find ("H_Line").position = p;
			
			float length_v = p_dis.y-p.y;
			Vector3 size_v = numberLineGo.transform.Find("V_Line").GetComponent<SpriteRenderer>().bounds.size;
			float scale_v = length_v/size_v.y*2.0f;
			numberLineGo.transform.Find ("V_Line").localScale = new Vector3 (scale_v,1f,1f);
			numberLineGo.transform.Find ("V_Line").position = p;
			
			distance = (p_dis.x-p.x-0.5f)/p_max.x;
			
			for (int i=0; i<=p_max.x; i++) {
				GameObject lineGo = Instantiate (numberLineGo.transform.Find ("0").gameObject);
				lineGo.transform.position = new Vector3 (p.x+distance*i, p.y, 0f);
				lineGo.transform.name = i.ToString();
				lineGo.transform.Find("Num").GetComponent<TextMesh>().text = i.ToString();
				lineGo.transform.parent = numberLineGo.transform.Find ("H_Line");
				
				lineGo.transform.Find("Num").gameObject.SetActive(isAppear);
				if (i==0) {
					lineGo.SetActive (false);
				}

				// Mirror ticks are added on the negative side and named with a minus sign, for
				// example -3. Index 0 gets no mirror, so zero is not duplicated.
				if(i!=0){
					lineGo = Instantiate (numberLineGo.transform.Find ("0").gameObject);
					lineGo.transform.position = new Vector3 (p.x-distance*i, p.y, 0f);
					lineGo.transform.name = (-i).ToString();
					lineGo.transform.Find("Num").GetComponent<TextMesh>().text = (-i).ToString();
					lineGo.transform.parent = numberLineGo.transform.Find ("H_Line");
					
					lineGo.transform.Find("Num").gameObject.SetActive(isAppear);
				}
			}
			
			for (int i=0; i<=p_max.y; i++) {
				GameObject lineGo = Instantiate (numberLineGo.transform.Find ("0").gameObject);
				lineGo.transform.eulerAngles = new Vector3 (0f, 0f, 90f);
				lineGo.transform.position = new Vector3 (p.x, p.y+distance*i, 0f);
				lineGo.transform.name = i.ToString();
				lineGo.transform.Find("Num").GetComponent<TextMesh>().text = i.ToString();
				lineGo.transform.parent = numberLineGo.transform.Find ("V_Line");
				
				lineGo.transform.Find("Num").eulerAngles = new Vector3 (0f, 0f, 0f);
				lineGo.transform.Find("Num").localScale = new Vector3(lineGo.transform.Find("Num").localScale.y,lineGo.transform.Find("Num").localScale.x,0f);
				
				lineGo.transform.Find("Num").gameObject.SetActive(isAppear);

				if (i==0) {
					lineGo.SetActive (false);
				}
				
				// Adds the negative vertical ticks, mirroring the horizontal case.
				if(i!=0){
					lineGo = Instantiate (numberLineGo.transform.Find ("0").gameObject);
					lineGo.transform.eulerAngles = new Vector3 (0f, 0f, 90f);
					lineGo.transform.position = new Vector3 (p.x, p.y-distance*i, 0f);
					lineGo.transform.name = (-i).ToString();
					lineGo.transform.Find("Num").GetComponent<TextMesh>().text = (-i).ToString();
					lineGo.transform.parent = numberLineGo.transform.Find ("V_Line");
					
					lineGo.transform.Find("Num").eulerAngles = new Vector3 (0f, 0f, 0f);
					lineGo.transform.Find("Num").localScale = new Vector3(lineGo.transform.Find("Num").localScale.y,lineGo.transform.Find("Num").localScale.x,0f);
					
					lineGo.transform.Find("Num").gameObject.SetActive(isAppear);
				}
			}
		}

		// Removes the template tick once every copy has been made. Unity's Destroy is deferred to
		// the end of the frame.
		Destroy (numberLineGo.transform.Find ("0").gameObject);



		// Level 2 adds faint grid lines through every tick on both sides of each axis. The lines
		// are parented to parentGo, not to the axes, so the axis scaling does not stretch them.
		if (m_currentLevel==2) {
			for (int i=0; i<=p_max.x; i++) {
				GameObject longLineGo = Instantiate (Section4_Prefab.transform.Find ("Line").gameObject);
				longLineGo.transform.position = new Vector3 (p.x+distance*i, p.y, 0f);
				longLineGo.transform.parent = parentGo.transform;
				longLineGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 0;
				longLineGo.transform.localScale = new Vector3 (1f, 25f, 0f);
				longLineGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(0f,0f,0f,0.5f);

				if(i!=0){
					longLineGo = Instantiate (Section4_Prefab.transform.Find ("Line").gameObject);
					longLineGo.transform.position = new Vector3 (p.x-distance*i, p.y, 0f);
					longLineGo.transform.parent = parentGo.transform;
					longLineGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 0;
					longLineGo.transform.localScale = new Vector3 (1f, 25f, 0f);
					longLineGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(0f,0f,0f,0.5f);
				}
			}
			
			for (int i=0; i<=p_max.y; i++) {
				GameObject longLineGo = Instantiate (Section4_Prefab.transform.Find ("Line").gameObject);
				longLineGo.transform.eulerAngles = new Vector3 (0f, 0f, 90f);
				longLineGo.transform.position = new Vector3 (p.x, p.y+distance*i, 0f);
				longLineGo.transform.parent = parentGo.transform;
				longLineGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 0;
				longLineGo.transform.localScale = new Vector3 (1f, 45f, 0f);
				longLineGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(0f,0f,0f,0.5f);
				
				if(i!=0){
					longLineGo = Instantiate (Section4_Prefab.transform.Find ("Line").gameObject);
					longLineGo.transform.eulerAngles = new Vector3 (0f, 0f, 90f);
					longLineGo.transform.position = new Vector3 (p.x, p.y-distance*i, 0f);
					longLineGo.transform.parent = parentGo.transform;
					longLineGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 0;
					longLineGo.transform.localScale = new Vector3 (1f, 45f, 0f);
					longLineGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(0f,0f,0f,0.5f);
				}
			}
		}

		// Level 5's 19-column grid shrinks every tick label to 60% and turns on its background. It
		// also draws the same kind of grid lines, with longer horizontal lines.
		if (m_currentLevel==5) {
			// This pass walks every child of each axis, which are the tick copies parented above.
			foreach (Transform child in numberLineGo.transform.Find("H_Line")) {
				child.Find("Num").localScale = new Vector3(child.Find("Num").localScale.x*0.6f, child.Find("Num").localScale.y*0.6f,0f);
				child.Find("Num/Bg").gameObject.SetActive(true);
			}

			foreach (Transform child in numberLineGo.transform.Find("V_Line")) {
				child.Find("Num").localScale = new Vector3(child.Find("Num").localScale.x*0.6f, child.Find("Num").localScale.y*0.6f,0f);
				child.Find("Num").localPosition = new Vector3(0f,-0.43f,0f);
				child.Find("Num/Bg").gameObject.SetActive(true);
			}
			
			for (int i=0; i<=p_max.x; i++) {
				GameObject longLineGo = Instantiate (Section4_Prefab.transform.Find ("Line").gameObject);
				longLineGo.transform.position = new Vector3 (p.x+distance*i, p.y, 0f);
				longLineGo.transform.parent = parentGo.transform;
				longLineGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 0;
				longLineGo.transform.localScale = new Vector3 (1f, 25f, 0f);
				longLineGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(0f,0f,0f,0.5f);
				
				if(i!=0){
					longLineGo = Instantiate (Section4_Prefab.transform.Find ("Line").gameObject);
					longLineGo.transform.position = new Vector3 (p.x-distance*i, p.y, 0f);
					longLineGo.transform.parent = parentGo.transform;
					longLineGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 0;
					longLineGo.transform.localScale = new Vector3 (1f, 25f, 0f);
					longLineGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(0f,0f,0f,0.5f);
				}
			}
			
			for (int i=0; i<=p_max.y; i++) {
				GameObject longLineGo = Instantiate (Section4_Prefab.transform.Find ("Line").gameObject);
				longLineGo.transform.eulerAngles = new Vector3 (0f, 0f, 90f);
				longLineGo.transform.position = new Vector3 (p.x, p.y+distance*i, 0f);
				longLineGo.transform.parent = parentGo.transform;
				longLineGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 0;
				longLineGo.transform.localScale = new Vector3 (1f, 50f, 0f);
				longLineGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(0f,0f,0f,0.5f);
				
				if(i!=0){
					longLineGo = Instantiate (Section4_Prefab.transform.Find ("Line").gameObject);
					longLineGo.transform.eulerAngles = new Vector3 (0f, 0f, 90f);
					longLineGo.transform.position = new Vector3 (p.x, p.y-distance*i, 0f);
					longLineGo.transform.parent = parentGo.transform;
					longLineGo.transform.GetComponent<SpriteRenderer>().sortingOrder = 0;
					longLineGo.transform.localScale = new Vector3 (1f, 50f, 0f);
					longLineGo.transform.GetComponent<SpriteRenderer>().color = new Vector4(0f,0f,0f,0.5f);
				}
			}
		}

		// Stored only at the end, so callers read the spacing of the grid just built.
		_distance = distance;
	}
	
	/******Init End**********/
	
	/******Mouse Action Start**********/
	// The mouse action if the section use for the iPad
	private void iOSMove()
	{

	}

	/// <summary>
	/// The object pressed on a tablet. A release or exit counts only when it matches this object.
	/// </summary>
	private GameObject m_obj;
	/// <summary>
	/// Tablet touch handling: a press highlights and remembers the object. A release on that same
	/// object commits it as a click and removes the highlight, and an exit from it only removes the
	/// highlight.
	/// </summary>
	private void iOSMouseActions (GameObject sender, string eventString)
	{
		if(eventString == "down") {
			MouseEnter(sender);
		}
		
		if (eventString == "up" && m_obj == sender) {
			MouseDown(sender);
			MouseExit(sender);
		}

		if (eventString == "exit" && m_obj == sender) {
			MouseExit(sender);
		}
	}

	/// <summary>
	/// Routes every pointer event. Nothing is handled during animations, and nothing after the base
	/// class runs if p_blocked is set.
	/// </summary>
	protected override void MouseActions (GameObject sender, string eventString)
	{
		if (m_duringAnimation) {
			return;
		}

		base.MouseActions (sender, eventString);

		if (p_blocked) {
			return;
		}

		// The redo button rebuilds the round on press. Processing then continues to the checks
		// below.
		if (sender == p_redo && eventString == "down") {
			RedoCurrentTest();
		}

		// Any other child of the status bar is handled by the base class only and never reaches
		// the keyboard logic.
		if (sender.transform.parent == p_statusBar.transform) {
			return;
		}

		if (ResourceManager.Instance.isTablet) {
			iOSMouseActions(sender, eventString);
		} else { 


			// On desktop, hovering highlights, a press enters the digit, and any other event
			// removes the highlight.
			if (eventString == "enter") {
				MouseEnter(sender);
			} else if (eventString == "down") {
				MouseDown(sender);
			} else {
				MouseExit(sender);
			}
		}
	}

	private bool m_isDown;

	/// <summary>
	/// The pressed object's name is used as the digit text, and StartAnimation later parses it with
	/// int.Parse. Any object reaching here must therefore be named with a number and have an Enter
	/// child.
	/// </summary>
	private void MouseDown(GameObject sender)
	{
		clickNum++;

		// First digit: it fills x, hides the x box, moves the same keyboard under the y box and
		// lights the y box. The keyboard is placed below the box by the box height plus the arrow
		// height.
		if (clickNum == 1) {
			keyboardGo.transform.position = new Vector3(borderGo_y.transform.position.x,borderGo_y.transform.position.y
			                                            -borderGo_y.transform.GetComponent<SpriteRenderer>().bounds.size.y
			                                            -keyboardGo.transform.Find("Arrow").GetComponent<SpriteRenderer>().bounds.size.y,0f);
			borderGo_x.SetActive(false);
			numGo.transform.Find("P_X").GetComponent<TextMesh>().text = sender.name;
			borderGo_y.transform.Find("Gray").gameObject.SetActive(false);
			borderGo_y.transform.Find("White").gameObject.SetActive(true);
		}

		// Second digit: it fills y, hides the keyboard and the y box, and starts the check
		// animation. That animation sets m_duringAnimation, so further presses are ignored.
		if (clickNum == 2) {
			numGo.transform.Find("P_Y").GetComponent<TextMesh>().text = sender.name;
			keyboardGo.SetActive(false);
			borderGo_y.SetActive(false);

			StartCoroutine(StartAnimation());
		}
	}

	/// <summary>
	/// Clears the hover highlight. The sender must have an Enter child.
	/// </summary>
	private void MouseExit(GameObject sender)
	{
		m_isDown = false;
		m_obj = null;
		sender.transform.Find("Enter").gameObject.SetActive (false);
	}

	private void MouseEnter(GameObject sender)
	{
		m_isDown = true;
		m_obj = sender;
		sender.transform.Find("Enter").gameObject.SetActive (true);
	}
	
	/*************Mouse Events End********/

	#region All functions have to do with video
	// Use several lines to show the object moving direction
	private List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Reused two-point buffer: each VectorLine is built from its current contents.
	/// </summary>
	private Vector2[] linePoints = new Vector2[]{Vector2.zero, Vector2.zero};
	VectorLine line;
	bool draw = false;
	/// <summary>
	/// Draws num Vectrosity lines from just below go to the top centre of each of the first num
	/// objects in array. The lines are removed after half a second. array must hold at least num
	/// entries, each with a GameObject child that has a SpriteRenderer.
	/// </summary>
	void drawBundleLines(List<GameObject> array, GameObject go, int num)
	{
		for (int i = 0; i < ListLines.Count; i++)
		{
			VectorLine.Destroy (ListLines);
		}
		
		ListLines.Clear ();
		
		for (int i = 0; i < num; i++)
		{
			linePoints[0] = new Vector2 (go.transform.position.x, go.transform.position.y-0.4f);
			linePoints[1] = new Vector2 (array[i].transform.position.x, array[i].transform.position.y + array[i].transform.Find("GameObject").GetComponent<SpriteRenderer>().bounds.size.y/2);
			line = new VectorLine ("Line", linePoints, null, 0.05f);
			line.SetColor (new Vector4(121f/255f,165f/255f,159f/255f,1f));
			line.Draw ();
			
			ListLines.Add (line);
		}
		
		// The first time a VectorCanvas exists while draw is false, it is switched to world space
		// and sorted above the scene sprites. DestroyLines clears the flag.
		if (GameObject.Find("VectorCanvas") && !draw) {
			draw = true;
			GameObject final_GO = GameObject.Find("VectorCanvas");
			final_GO.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			final_GO.GetComponent<Canvas>().sortingOrder = 2;
		}
		
		StartCoroutine( DestroyLines() );
	}

	/// <summary>
	/// Locks input, waits half a second, then destroys every line in ListLines.
	/// </summary>
	IEnumerator DestroyLines()
	{
		m_duringAnimation = true;
		yield return new WaitForSeconds(0.5f);
		draw = false;

		VectorLine.Destroy (ListLines);
	}

	/// <summary>
	/// Aims the barrel at p_bomb, shows the dotted aim segments, plays a recoil, flies the bomb
	/// out, and finally unlocks input and opens the digit keyboard under the x box.
	/// </summary>
	IEnumerator StartCannon()
	{
		m_duringAnimation = true;

		// The barrel angle comes from the slope k between the barrel pivot and the target. When
		// both share the same x, k is forced to 0, which leaves the barrel upright.
		Vector3 point0 = cannonGo.transform.Find ("Up").position;
		Vector3 point1 = p_bomb;
		
		float k;
		if (point0.x - point1.x != 0) {
			k = (point0.y - point1.y)/(point0.x - point1.x);
		} else {
			k = 0f;
		}
		
		float b = point0.y - (point0.x * k);
		
		// The bomb sits at the target while the segments are measured. Each segment is measured
		// against the bomb's near edge, not its centre.
		bombGo.transform.position = p_bomb;
		
		float r_z;
		
		// Rotation is atan(k) in degrees, shifted by plus or minus 90 from the sprite's upright
		// pose. For example, k=-1 (target up and left) gives -45+90 = 45 degrees, a
		// counter-clockwise tilt toward the left.
		if (k<0) {
			r_z = Mathf.Atan(k) * 180 / Mathf.PI + 90;
		} else if (k>0) {
			r_z = Mathf.Atan(k) * 180 / Mathf.PI - 90;
		} else {
			r_z = 0f;
		}
		
		cannonGo.transform.Find ("Up").eulerAngles = new Vector3(0f, 0f, r_z);
		
		// Each of the 20 aim segments is turned on only if its far end is closer to the pivot than
		// the bomb's near edge. Segments past the bomb stay off.
		for (int i=0; i<20; i++) {
			float distance1 = Vector3.Distance(cannonGo.transform.Find ("Up/FullLine/"+ i.ToString()).position, point0) + cannonGo.transform.Find ("Up/FullLine/"+ i.ToString()).GetComponent<Renderer>().bounds.size.y/2;
			float distance2 = Vector3.Distance(bombGo.transform.position, point0) - bombGo.transform.GetComponent<Renderer>().bounds.size.y/2;
			
			if (distance1 < distance2) {
				cannonGo.transform.Find ("Up/FullLine/"+ i.ToString()).gameObject.SetActive(true);
			} else {
				cannonGo.transform.Find ("Up/FullLine/"+ i.ToString()).gameObject.SetActive(false);
			}
		}
		
		// The bomb moves to the first segment, the one at the muzzle, and is hidden during the
		// recoil. It is also made fully opaque for the real shot.
		bombGo.transform.position = cannonGo.transform.Find ("Up/FullLine/0").position;

		bombGo.SetActive (false);
		cannonGo.transform.Find ("Up/FullLine").gameObject.SetActive (false);
		bombGo.transform.GetComponent<SpriteRenderer> ().color = new Vector4 (1f, 1f, 1f, 1f);

		// Recoil squashes the barrel to 1.2 by 0.8 for 0.3 s, then restores it over 0.2 s. The
		// waits match the tween times.
		iTween.ScaleTo (cannonGo.transform.Find ("Up").gameObject,iTween.Hash("x", 1.2f, "y", 0.8f, "easeType", "Linear", "time", 0.3f));

		yield return new WaitForSeconds(0.3f);
		
		iTween.ScaleTo (cannonGo.transform.Find ("Up").gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", "Linear", "time", 0.2f));

		yield return new WaitForSeconds(0.2f);

		bombGo.SetActive(true);

		// The bomb flies in a straight line from the muzzle to p_bomb in 0.5 s.
		iTween.MoveTo (bombGo, iTween.Hash("position", p_bomb, "easeType", "Linear", "time", 0.5f));
		
		yield return new WaitForSeconds(0.5f);	
		
		m_duringAnimation = false;

		borderGo_x.transform.Find("Gray").gameObject.SetActive(false);
		borderGo_x.transform.Find("White").gameObject.SetActive(true);
		
		// A fresh keyboard is created for each round. It is parented to parentGo, so NewTest
		// destroys it with the rest.
		keyboardGo = Instantiate (Section4_Prefab.transform.Find ("Keyboard/OnesKeyboard").gameObject);
		keyboardGo.transform.position = new Vector3(borderGo_x.transform.position.x,borderGo_x.transform.position.y-borderGo_x.transform.GetComponent<SpriteRenderer>().bounds.size.y-keyboardGo.transform.Find("Arrow").GetComponent<SpriteRenderer>().bounds.size.y,0f);
		keyboardGo.transform.parent = parentGo.transform;

		// Below level 5 every target coordinate is from 0 to 4. Keys 5 to 9 are therefore dimmed
		// and their colliders disabled so they cannot be pressed.
		if (m_currentLevel < 5) {
			for (int i=5; i<10; i++) {
				keyboardGo.transform.Find(i.ToString()).GetComponent<SpriteRenderer>().color = new Vector4(1f,1f,1f,0.5f);
				keyboardGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
				keyboardGo.transform.Find(i.ToString()+"/Num").GetComponent<TextMesh>().color = new Vector4(0f,0f,0f,0.5f);
			}
		}
	}

	/// <summary>
	/// Replays the typed answer on the axes, then judges it against the current target.
	/// </summary>
	IEnumerator StartAnimation()
	{
		m_duringAnimation = true;
		yield return new WaitForSeconds (0.5f);

		// Reads the two digits back from the answer text. po.x.ToString() of a whole number such
		// as 3 gives "3", which matches the tick names set in CreateNumberLine.
		Vector2 po = new Vector2 (int.Parse (numGo.transform.Find ("P_X").GetComponent<TextMesh> ().text), int.Parse (numGo.transform.Find ("P_Y").GetComponent<TextMesh> ().text));
		
		// A coloured copy of the x digit flies to the matching tick label, which then takes the
		// same colour. The original digit is greyed out.
		GameObject tempGo = Instantiate (numGo.transform.Find ("P_X").gameObject);
		tempGo.transform.parent = parentGo.transform;
		tempGo.transform.position = numGo.transform.Find ("P_X").position;
		tempGo.transform.GetComponent<TextMesh> ().color = Section4_Prefab.transform.Find ("Line").GetComponent<SpriteRenderer> ().color;
		numGo.transform.Find ("P_X").GetComponent<TextMesh> ().color = new Vector4 (0f, 0f, 0f, 0.5f);
		iTween.MoveTo (tempGo, iTween.Hash ("position", numberLineGo.transform.Find("H_Line/" + po.x.ToString ()+"/Num").position, "easeType", "Linear", "time", 0.5f));
		iTween.ScaleTo (tempGo, iTween.Hash ("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds(0.5f);
		Destroy (tempGo);
		numberLineGo.transform.Find ("H_Line/" + po.x.ToString ()+"/Num").GetComponent<TextMesh> ().color = Section4_Prefab.transform.Find ("Line").GetComponent<SpriteRenderer> ().color;

		// A line grows from the x tick to 25 times its length, and the y tick gets one grown to 50
		// times along the other direction. Their crossing marks the typed point.
		GameObject line_X = Instantiate (Section4_Prefab.transform.Find ("Line").gameObject);
		line_X.transform.parent = parentGo.transform;
		line_X.transform.position = new Vector3(numberLineGo.transform.Find("H_Line/" + po.x.ToString()).position.x,numberLineGo.transform.Find("H_Line/" + po.x.ToString()).position.y,0f);
		iTween.ScaleTo(line_X,iTween.Hash("y",25,"easeType","Linear","time",0.5f));
		yield return new WaitForSeconds(0.5f);
		
		tempGo = Instantiate (numGo.transform.Find ("P_Y").gameObject);
		tempGo.transform.parent = parentGo.transform;
		tempGo.transform.position = numGo.transform.Find ("P_Y").position;
		tempGo.transform.GetComponent<TextMesh> ().color = Section4_Prefab.transform.Find ("Line").GetComponent<SpriteRenderer> ().color;
		numGo.transform.Find ("P_Y").GetComponent<TextMesh> ().color = new Vector4 (0f, 0f, 0f, 0.5f);
		iTween.MoveTo (tempGo, iTween.Hash ("position", numberLineGo.transform.Find ("V_Line/" + po.y.ToString () + "/Num").position, "easeType", "Linear", "time", 0.5f));
		iTween.ScaleTo (tempGo, iTween.Hash ("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
		yield return new WaitForSeconds(0.5f);
		Destroy (tempGo);
		numberLineGo.transform.Find ("V_Line/" + po.y.ToString () + "/Num").GetComponent<TextMesh> ().color = Section4_Prefab.transform.Find ("Line").GetComponent<SpriteRenderer> ().color;

		GameObject line_Y = Instantiate (Section4_Prefab.transform.Find ("Line").gameObject);
		line_Y.transform.parent = parentGo.transform;
		
		line_Y.transform.eulerAngles = new Vector3(0f, 0f, 90f);
		line_Y.transform.position = new Vector3(numberLineGo.transform.Find("V_Line/" + po.y.ToString()).position.x,numberLineGo.transform.Find("V_Line/" + po.y.ToString()).position.y,0f);
		iTween.ScaleTo(line_Y,iTween.Hash("y",50,"easeType","Linear","time",0.5f));
		yield return new WaitForSeconds(0.5f);

		// The point marker is placed at the x of the x line and the y of the y line. It pulses
		// between scale 1.5 and 1 twice, in 0.2 s steps.
		GameObject pointGo = Instantiate (Section4_Prefab.transform.Find ("Point").gameObject);
		pointGo.transform.parent = parentGo.transform;
		pointGo.transform.position = new Vector3(line_X.transform.position.x,line_Y.transform.position.y,0f);
		pointGo.transform.localScale = new Vector3(1.5f,1.5f,0f);
		yield return new WaitForSeconds(0.2f);
		pointGo.transform.localScale = new Vector3(1f,1f,0f);
		yield return new WaitForSeconds(0.2f);
		pointGo.transform.localScale = new Vector3(1.5f,1.5f,0f);
		yield return new WaitForSeconds(0.2f);
		pointGo.transform.localScale = new Vector3(1f,1f,0f);
		yield return new WaitForSeconds(0.2f);

		// The answer is correct only if both coordinates exactly match the current target.
		if (po.x == pointArr[m_currentTest].x && po.y == pointArr[m_currentTest].y) {
			m_currentTestIsCorrect = true;
		} else {
			m_currentTestIsCorrect = false;
		}

		// Hides the cannon, moves the player and draws the bomb above the ground, which uses
		// sorting order 6.
		cannonGo.SetActive (false);

		p_player.transform.position = new Vector3 (-9f, -4f, 0f);
		bombGo.GetComponent<SpriteRenderer>().sortingOrder = 7;

		// Correct: the bomb flashes its explosion child, swaps to that sprite, grows and fades
		// out, and is then hidden.
		if (m_currentTestIsCorrect) {
			bombGo.transform.Find("Explode").gameObject.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			bombGo.transform.Find("Explode").gameObject.SetActive(false);
			bombGo.transform.GetComponent<SpriteRenderer>().sprite = bombGo.transform.Find("Explode").GetComponent<SpriteRenderer>().sprite;
			iTween.ScaleTo(bombGo, iTween.Hash("x",1.5f,"y",1.5f,"easeType","Linear","time",0.5f));
			iTween.ColorTo(bombGo, iTween.Hash("a",0,"easeType","Linear","time",0.5f));
			yield return new WaitForSeconds(0.5f);
			bombGo.SetActive(false);

			groundGo = Instantiate (Section4_Prefab.transform.Find ("Ground").gameObject);
			groundGo.transform.parent = parentGo.transform;
			groundGo.GetComponent<SpriteRenderer>().sortingOrder = 6;
		} else {
			// Wrong: the bomb drops to 0.3 above the ground.
			groundGo = Instantiate (Section4_Prefab.transform.Find ("Ground").gameObject);
			groundGo.transform.parent = parentGo.transform;
			groundGo.GetComponent<SpriteRenderer>().sortingOrder = 6;

			iTween.MoveTo(bombGo,iTween.Hash("y",groundGo.transform.position.y+0.3f,"easeType","Linear","time",0.5f));
			yield return new WaitForSeconds(0.5f);

			// A bomb left of x = -7 rolls to x = -6 while tilting 30 degrees.
			if (bombGo.transform.position.x < -7f) {
				iTween.MoveTo(bombGo,iTween.Hash("x",-6f,"easeType","Linear","time",0.5f));
				iTween.RotateTo(bombGo,iTween.Hash("z",-30f,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
			}

			// The beacon is lined up with where the bomb landed.
			p_beaconMiddle.transform.position = new Vector3(bombGo.transform.position.x,0f,0f);
		}
		
		yield return new WaitForSeconds (1.0f);
		
		// The input lock stays set here. BuildSectionUI clears it when the next round is built.
		Finish ();
	}

	/// <summary>
	/// A correct answer advances to the next target before reporting progress. For example, after
	/// the third success progress is 3/6 = 0.5. A failure keeps m_currentTest, so the next round
	/// reuses the same target.
	/// </summary>
	void Finish()
	{
		if (m_currentTestIsCorrect) {
			m_currentTest ++;
			float progress = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		} else {
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	/// <summary>
	/// Waits one second, then reports the test as finished to the base class.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}

	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	#endregion
	
	/// <summary>
	/// Destroying parentGo removes the whole round, including the keyboard, grid lines and markers.
	/// BuildSectionUI then builds a new round for the current m_currentTest.
	/// </summary>
	protected override void NewTest()
	{
		// Unity defers Destroy to the end of the frame, so the old and new objects exist together
		// until then.
		Destroy (parentGo);
		BuildSectionUI();
	}

	/// <summary>
	/// Rebuilds the current round with the same target. It does nothing while an animation is
	/// playing.
	/// </summary>
	private void RedoCurrentTest()
	{
		if (m_duringAnimation) {
			return;
		}

		if (m_confirmedResult) {
			MouseExit(m_confirmedResult);
		}

		ChangeiOSConfirmButton (false);

		// Clears the previous result before rebuilding, because m_currentTest is unchanged and the
		// same target is asked again.
		m_currentTestIsCorrect = false;
		NewTest();
	}

	private void InitBarrier()
	{
	}
}
