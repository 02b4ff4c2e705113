/*
 * Runs a fraction game in which the player sees a red and a yellow fraction drawn as pie slices
 * and answers by hovering and clicking slots of up to three white circles, or the zero button.
 * Start loads assets, rolls seven questions at once into parallel arrays indexed by m_currentTest,
 * then builds the scene. MouseActions turns hover, exit and down events into highlights, a
 * fraction label and, on down, one of four coroutines. Those coroutines fly the pieces into the
 * chosen slots and call Finish, which records the result through the base class. NewTest tears the
 * scene down and rebuilds it for the current index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// This class manages the game's logic
public class FractionRobotManager : SectionManager 
{	
	// We have 1 Mesh Filter for circle
	MeshFilter m_meshFilter;
	
	// Circle instances
	GameObject m_circle;
	GameObject m_redCircle;
	GameObject m_yellowCircle;
	/// <summary>
	/// Red slices of the first operand, in build order across both red circles; the animations read
	/// and reparent these objects and subtraction trims the tail.
	/// </summary>
	List<GameObject> m_redList = new List<GameObject>();
	List<GameObject> m_yellowList = new List<GameObject>();
	/// <summary>
	/// Clickable answer slots of all three white circles, flattened: circle i owns indices
	/// i*m_SepNum to i*m_SepNum+m_SepNum-1, so an index x also encodes which circle was chosen.
	/// </summary>
	List<GameObject> m_whiteList = new List<GameObject>();
	/// <summary>
	/// The three white circle holders; only index 0 starts active, and 1 and 2 are shown as the
	/// player reaches them.
	/// </summary>
	List<GameObject> m_circleList = new List<GameObject>();
	/// <summary>
	/// Filled by the addition animations with every piece moved under m_parent; it is only cleared
	/// here.
	/// </summary>
	List<GameObject> m_allList = new List<GameObject>();
	/// <summary>
	/// Border slices built during subtraction, one per yellow piece, which fly onto and cancel red
	/// pieces.
	/// </summary>
	List<GameObject> m_subList = new List<GameObject>();
	/// <summary>
	/// Yellow circle holders, kept so SubMoveWaterMelon can hide all of them at once.
	/// </summary>
	List<GameObject> m_yellowCircleList = new List<GameObject>();
	/// <summary>
	/// Invisible box colliders over white circles 1 and 2, named "1" and "2"; hovering one reveals
	/// circles up to that number.
	/// </summary>
	List<GameObject> m_colliderList = new List<GameObject>();
    CircleMesh m_circleMesh;
    GameObject m_drawCircle;
	GameObject m_line;
	GameObject m_addSign;
	GameObject m_subSign;
	GameObject m_equalSign;
	/// <summary>
	/// Fraction label under the white circles: Up is the numerator, Down the denominator, and Zero
	/// stands in for both when the zero button is hovered.
	/// </summary>
	GameObject m_Num;
	GameObject m_button;
	/// <summary>
	/// Created by whichever addition or subtraction animation runs; holds the pieces and legs that
	/// hop away after a correct answer.
	/// </summary>
	GameObject m_parent;
	GameObject m_redParent;
	GameObject m_yellowParent;
	GameObject m_circleParent;
	GameObject m_leg;
	GameObject m_subBorder;
	GameObject m_subLine;
	/// <summary>
	/// Tablet selection held until the confirm button is pressed; either a white slot or m_button.
	/// </summary>
	GameObject m_clickObj;
	
	// Prefabs loaded from the asset bundle
	Sprite m_BGPrefab;
	GameObject m_circlePrefab;
	GameObject m_redCirclePrefab;
	GameObject m_yellowCirclePrefab;
	GameObject m_drawCirclePrefab;
	GameObject m_linePrefab;
	GameObject m_addSignPrefab;
	GameObject m_subSignPrefab;
	GameObject m_equalSignPrefab;
	GameObject m_NumPrefab;
	GameObject m_buttonPrefab;
	GameObject m_legPrefab;
	GameObject m_subBorderPrefab;
	GameObject m_subLinePrefab;
	
	//Some useful variables
	int m_currentTest = 0;
	/// <summary>
	/// Number of questions per round; every per-question array is sized by it and progress is
	/// m_currentTest divided by it.
	/// </summary>
	int m_maxTest = 7;
	bool m_currentTestIsCorrect;
	
	// Attributes
	bool m_duringAnimation;
	int m_currentLevel;
	/// <summary>
	/// Count of white circles the player has opened by filling; a slot hover that completes circle
	/// m_index opens the next one.
	/// </summary>
	int m_index;
	/// <summary>
	/// Set when the hovered slot lies in an earlier circle than m_index without completing it, so
	/// the later circles get hidden again.
	/// </summary>
	bool m_nextCirle;
	/// <summary>
	/// Per-question number of slices per whole circle, always 2, 3 or 6 for levels 0 to 3.
	/// </summary>
	int[] m_randomSepNum;
	/// <summary>
	/// Per-question red and yellow numerators, counted in slices; they can exceed m_randomSepNum at
	/// level 3, which then needs a second circle.
	/// </summary>
	int[] m_randomRedNum;
	int[] m_randomYellowNum;
	/// <summary>
	/// When true, Update steers m_parent into hops; set after a correct answer and cleared by
	/// NewTest.
	/// </summary>
	bool m_controlUpdate;
	/// <summary>
	/// Per-question count of red circles (1 or 2) needed to show the red numerator.
	/// </summary>
	int[] m_circleNum;
	int[] m_yellowCircleNum;
	/// <summary>
	/// Level 3 selector: modulo 3 picks the denominator, 0 gives 3, 1 gives 2 and 2 gives 6.
	/// </summary>
	int[] m_randomNum;
	/// <summary>
	/// Denominator of the question being shown; BuildSectionUI copies it from m_randomSepNum and
	/// all slot arithmetic divides by it.
	/// </summary>
	int m_SepNum;
	/// <summary>
	/// Levels 1 and 2 selector for the denominator, by modulo 3: 0 gives 2, 1 gives 3 and 2 gives
	/// 6.
	/// </summary>
	int[] m_randomChangeNum;
	/// <summary>
	/// Set with m_duringAnimation when an answer is committed; blocks redo and the return, info and
	/// gold buttons until NewTest.
	/// </summary>
	bool m_controlRedo;
	/// <summary>
	/// Index of the slot chosen on a tablet, so the next hover can dim slots 0 to m_mousePos again.
	/// </summary>
	int m_mousePos;
	/// <summary>
	/// Per-question sign selector for levels above 0: even means addition, odd subtraction; level 0
	/// is always addition.
	/// </summary>
	int[] m_addOrSubNum;
	/// <summary>
	/// Latch for Update: false while m_parent is above y 0, set true at the moment of each landing
	/// kick so one landing gives one kick.
	/// </summary>
	bool isTrue;
	
	// INITIALIZATION ================================================================================
	//================================================================================================	
	
	// Use this for initialization
	void Start () 
	{
		// LoadFont reads m_NumPrefab, so LoadAssetBundle must run before it, and BuildSectionUI
		// needs the arrays made by InitGameVariables.
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();
		
		m_currentTest = 0;		
		BuildSectionUI();
	}
	
	/// <summary>
	/// Makes the winning group hop: m_parent starts at y 0, so the first frame with m_controlUpdate
	/// already kicks it with horizontal speed 3 and an upward force of 200. Once it rises the latch
	/// resets, and the next fall to y 0 or below gives another kick, so it bounces rightward until
	/// NewTest clears the flag.
	/// </summary>
	void Update ()
	{
		// Control the update when the test 1-2 minus arithmetic over
		if (m_controlUpdate && !p_blocked)
		{
			if (m_parent.transform.position.y > 0f)
			{
				isTrue = false;				
			}
			if (m_parent.transform.position.y <= 0f && isTrue == false)
			{
				isTrue = true;	
				// The velocity is reset before the force so each hop starts from the same
				// horizontal speed and no downward speed.
				m_parent.GetComponent<Rigidbody2D>().velocity = new Vector2(3f, 0f);
			
				m_parent.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 200));
			}
		}
	}
	
	/// <summary>
	/// Fetches the background sprite and every prefab by name from p_assetBundle; each later
	/// Instantiate call relies on these fields.
	/// </summary>
	protected override void LoadAssetBundle() 
	{
		//BG load section1 png
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite> ("BG_section1");
		
		// Loads objects
		m_drawCirclePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_DrawCircle");
		m_circlePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Circle");
		m_redCirclePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_RedCircle");
		m_yellowCirclePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_YellowCircle");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Line");
		m_addSignPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_AddSign");
		m_subSignPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_SubSign");
		m_equalSignPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_EqualSign");
		m_NumPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Num");
		m_buttonPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Button");
		m_legPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Leg");
		m_subBorderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_SubBorder");
		m_subLinePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_SubLine");
	}
	
	/// <summary>
	/// Sets the shared font and its material on the four text children of the label prefab, so
	/// every label instantiated later inherits them.
	/// </summary>
	protected void LoadFont()
	{
		Font m_defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
		
		m_NumPrefab.transform.Find("Up").GetComponent<TextMesh>().font = m_defaultChineseFont;
		m_NumPrefab.transform.Find("Up").GetComponent<MeshRenderer>().material = m_defaultChineseFont.material;
		
		m_NumPrefab.transform.Find("Line").GetComponent<TextMesh>().font = m_defaultChineseFont;
		m_NumPrefab.transform.Find("Line").GetComponent<MeshRenderer>().material = m_defaultChineseFont.material;
		
		m_NumPrefab.transform.Find("Down").GetComponent<TextMesh>().font = m_defaultChineseFont;
		m_NumPrefab.transform.Find("Down").GetComponent<MeshRenderer>().material = m_defaultChineseFont.material;
		
		m_NumPrefab.transform.Find("Zero").GetComponent<TextMesh>().font = m_defaultChineseFont;
		m_NumPrefab.transform.Find("Zero").GetComponent<MeshRenderer>().material = m_defaultChineseFont.material;
	}
	
	// Initializes the game" pool
	protected override void InitGameVariables()
	{
		// Gets current level
		m_currentLevel = GameController.Instance.currentLevel;
		// Initializes variables
		m_randomSepNum = new int[m_maxTest];
		m_randomRedNum = new int[m_maxTest];
		m_randomYellowNum = new int[m_maxTest];
		m_randomNum = new int[m_maxTest];
		m_circleNum = new int[m_maxTest];
		m_yellowCircleNum = new int[m_maxTest];
		m_randomChangeNum = new int[m_maxTest];
		m_addOrSubNum = new int[m_maxTest];
		
		// Randomize values
		for (int i = 0; i < m_maxTest; i++)
		{
			// Arithmetic original
			if (m_currentLevel == 0)
			{
				m_circleNum[i] = 1;
				m_yellowCircleNum[i] = 1;
				// Unity's integer Range excludes its upper bound, so this gives 2 or 3, and the
				// numerators below fall in 1 to denominator minus 1, a proper fraction that fits
				// one circle.
				m_randomSepNum[i] = UnityEngine.Random.Range(2,4);
				m_randomRedNum[i] = UnityEngine.Random.Range(1, m_randomSepNum[i]);
				m_randomYellowNum[i] = UnityEngine.Random.Range(1, m_randomSepNum[i]);
			}
			// Level 4th, arithmetic addition
			// Level 5th, arithmetic addition
			// Level 6th, arithmetic addition
			else if (m_currentLevel == 1 || m_currentLevel == 2)
			{
				// For Addition
				m_addOrSubNum[i] = UnityEngine.Random.Range(0,10);
				// An even roll, half of the ten values 0 to 9, means addition; the numerators are
				// again proper fractions, e.g. denominator 6 gives 1 to 5 each.
				if (m_addOrSubNum[i]%2 == 0)
				{
					m_circleNum[i] = 1;
					m_yellowCircleNum[i] = 1;
					m_randomChangeNum[i] = UnityEngine.Random.Range(0,10);
					// determine sepal [2 3 6]
					if (m_randomChangeNum[i]%3 == 0)
					{
						m_randomSepNum[i] = 2;
					}
					else if (m_randomChangeNum[i]%3 == 1)
					{
						m_randomSepNum[i] = 3;
					}
					else if (m_randomChangeNum[i]%3 == 2)
					{
						m_randomSepNum[i] = 6;
					}
					m_randomRedNum[i] = UnityEngine.Random.Range(1, m_randomSepNum[i]);
					m_randomYellowNum[i] = UnityEngine.Random.Range(1, m_randomSepNum[i]);
				}	
				// For Subtraction
				else
				{
					m_circleNum[i] = 1;
					m_yellowCircleNum[i] = 1;
					m_randomChangeNum[i] = UnityEngine.Random.Range(0,10);
					// determine sepal [2 3 6]
					if (m_randomChangeNum[i]%3 == 0)
					{
						m_randomSepNum[i] = 2;
					}
					else if (m_randomChangeNum[i]%3 == 1)
					{
						m_randomSepNum[i] = 3;
					}
					else if (m_randomChangeNum[i]%3 == 2)
					{
						m_randomSepNum[i] = 6;
					}
					
					// Subtraction needs red larger than yellow; with denominator 2 the only such
					// pair with numerators 1 and 2 is fixed directly.
					if (m_randomSepNum[i] == 2)
					{
						m_randomRedNum[i] = 2;
						m_randomYellowNum[i] = 1;
					}
					else
					{
						// Numerators here range over 1 to the denominator inclusive and are
						// redrawn until red exceeds yellow, e.g. denominator 3 can end as 3 minus
						// 2 or 2 minus 1.
						m_randomRedNum[i] = UnityEngine.Random.Range(1, m_randomSepNum[i]+1);
						m_randomYellowNum[i] = UnityEngine.Random.Range(1, m_randomSepNum[i]+1);
						while (m_randomRedNum[i] <= m_randomYellowNum[i])
						{
							m_randomRedNum[i] = UnityEngine.Random.Range(1, m_randomSepNum[i]+1);
							m_randomYellowNum[i] = UnityEngine.Random.Range(1, m_randomSepNum[i]+1);
						}
					}	
				}
			}
			// Level 7th, mixed arithmetic, addition seven questions.
			else if (m_currentLevel == 3)
			{
				// Level 3 mixes signs and allows improper fractions up to two whole circles;
				// m_randomNum picks the denominator.
				m_addOrSubNum[i] = UnityEngine.Random.Range(0,10);
				m_randomNum[i] = UnityEngine.Random.Range(0,10);
				// For Addition
				if (m_addOrSubNum[i]%2 == 0)
				{
					// 3
					if (m_randomNum[i]%3 == 0)
					{
						m_randomSepNum[i] = 3;
						// Numerators 1 to 6 are redrawn until their sum is at most 9, three
						// circles of thirds, so the answer fits the three white circles.
						m_randomRedNum[i] = UnityEngine.Random.Range(1, 7);
						m_randomYellowNum[i] = UnityEngine.Random.Range(1, 7);
						
						while(m_randomRedNum[i] + m_randomYellowNum[i] > 9)
						{
							m_randomRedNum[i] = UnityEngine.Random.Range(1, 7);
							m_randomYellowNum[i] = UnityEngine.Random.Range(1, 7);
						}
						// A numerator above one whole, e.g. 5 thirds, needs a second red circle.
						if (m_randomRedNum[i] > 3)
						{
							m_circleNum[i] = 2;
						}
						else
						{
							m_circleNum[i] = 1;
						}
						if (m_randomYellowNum[i] > 3)
						{
							m_yellowCircleNum[i] = 2;
						}
						else
						{
							m_yellowCircleNum[i] = 1;
						}
					}
					// 2
					else if (m_randomNum[i]%3 == 1)
					{
						m_randomSepNum[i] = 2;
						m_randomRedNum[i] = UnityEngine.Random.Range(1, 5);
						m_randomYellowNum[i] = UnityEngine.Random.Range(1, 5);
						
						// Halves: numerators 1 to 4 with sum at most 6, three circles of halves.
						while(m_randomRedNum[i] + m_randomYellowNum[i] > 6)
						{
							m_randomRedNum[i] = UnityEngine.Random.Range(1, 5);
							m_randomYellowNum[i] = UnityEngine.Random.Range(1, 5);
						}
						if (m_randomRedNum[i] > 2)
						{
							m_circleNum[i] = 2;
						}
						else
						{
							m_circleNum[i] = 1;
						}
						if (m_randomYellowNum[i] > 2)
						{
							m_yellowCircleNum[i] = 2;
						}
						else
						{
							m_yellowCircleNum[i] = 1;
						}
					}
					// 6
					else if (m_randomNum[i]%3 == 2)
					{
						m_randomSepNum[i] = 6;
						m_randomRedNum[i] = UnityEngine.Random.Range(1, 13);
						m_randomYellowNum[i] = UnityEngine.Random.Range(1, 13);
						
						// Sixths: numerators 1 to 12 with sum at most 18, three circles of sixths.
						while(m_randomRedNum[i] + m_randomYellowNum[i] > 18)
						{
							m_randomRedNum[i] = UnityEngine.Random.Range(1, 13);
							m_randomYellowNum[i] = UnityEngine.Random.Range(1, 13);
						}
						if (m_randomRedNum[i] > 6)
						{
							m_circleNum[i] = 2;
						}
						else
						{
							m_circleNum[i] = 1;
						}
						if (m_randomYellowNum[i] > 6)
						{
							m_yellowCircleNum[i] = 2;
						}
						else
						{
							m_yellowCircleNum[i] = 1;
						}
					}		
				}	
				// For Subtraction
				else
				{
					// 3
					if (m_randomNum[i]%3 == 0)
					{
						m_randomSepNum[i] = 3;
						// Subtraction in thirds: red 1 to 6, yellow 1 to 3 so it fits one yellow
						// circle, redrawn while red is below yellow; equal values stay, which
						// makes the answer zero.
						m_randomRedNum[i] = UnityEngine.Random.Range(1, 7);
						m_randomYellowNum[i] = UnityEngine.Random.Range(1, 4);
						
						while(m_randomRedNum[i] - m_randomYellowNum[i] < 0)
						{
							m_randomRedNum[i] = UnityEngine.Random.Range(1, 7);
							m_randomYellowNum[i] = UnityEngine.Random.Range(1, 4);
						}
						if (m_randomRedNum[i] > 3)
						{
							m_circleNum[i] = 2;
						}
						else
						{
							m_circleNum[i] = 1;
						}
						// Yellow is capped at one whole circle, so subtraction always shows a
						// single yellow circle.
						m_yellowCircleNum[i] = 1;
					}
					// 2
					else if (m_randomNum[i]%3 == 1)
					{
						m_randomSepNum[i] = 2;
						m_randomRedNum[i] = UnityEngine.Random.Range(1, 5);
						m_randomYellowNum[i] = UnityEngine.Random.Range(1, 3);
						
						while(m_randomRedNum[i] - m_randomYellowNum[i] < 0)
						{
							m_randomRedNum[i] = UnityEngine.Random.Range(1, 5);
							m_randomYellowNum[i] = UnityEngine.Random.Range(1, 3);
						}
						
						if (m_randomRedNum[i] > 2)
						{
							m_circleNum[i] = 2;
						}
						else
						{
							m_circleNum[i] = 1;
						}
						m_yellowCircleNum[i] = 1;
					}
					// 6
					else if (m_randomNum[i]%3 == 2)
					{
						m_randomSepNum[i] = 6;
						// Red draws 1 to 11 sixths here, so at most 11 slices across the two red
						// circles.
						m_randomRedNum[i] = UnityEngine.Random.Range(1, 12);
						m_randomYellowNum[i] = UnityEngine.Random.Range(1, 7);
						
						while(m_randomRedNum[i] - m_randomYellowNum[i] < 0)
						{
							m_randomRedNum[i] = UnityEngine.Random.Range(1, 12);
							m_randomYellowNum[i] = UnityEngine.Random.Range(1, 7);
						}
						
						if (m_randomRedNum[i] > 6)
						{
							m_circleNum[i] = 2;
						}
						else
						{
							m_circleNum[i] = 1;
						}
						m_yellowCircleNum[i] = 1;
					}	
				}
			}
			// A question identical to the previous one in denominator and both numerators is
			// rolled again by stepping i back one.
			if (i != 0)
			{
				if (m_randomSepNum[i] == m_randomSepNum[i-1] && m_randomRedNum[i] == m_randomRedNum[i-1] && m_randomYellowNum[i] == m_randomYellowNum[i-1])
				{
					i--;
				}
			}
		}
	}
	
	/// <summary>
	/// Builds one question from the entries at m_currentTest: the sign, red circles, yellow
	/// circles, three white answer circles, reveal colliders, label and zero button. The white
	/// slots' names carry angles that the animations parse, so naming and list order must stay in
	/// step with the coroutines.
	/// </summary>
	protected override void BuildSectionUI()
	{
		ChangeiOSConfirmButton(false);
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		
		p_player.transform.position = new Vector3(-9f, -3.3f, 0.0f);
		
		// Addition signal
		if (m_currentLevel == 0 || (m_currentLevel > 0 && m_addOrSubNum[m_currentTest] % 2 == 0))
		{
			m_addSign = Instantiate(m_addSignPrefab);
			m_addSign.name = "AddSign";
			m_addSign.transform.position = new Vector3 (0f, 1.4f, 0f);
		}
		// Subtractol signal
		else if (m_currentLevel > 0 && m_addOrSubNum[m_currentTest] % 2 != 0)
		{
			m_subSign = Instantiate(m_subSignPrefab);
			m_subSign.name = "SubSign";
			m_subSign.transform.position = new Vector3 (0f, 1.4f, 0f);
		}

		// Equalment signal
		m_equalSign = Instantiate(m_equalSignPrefab);
		m_equalSign.name = "EqualSign";
		m_equalSign.transform.position = new Vector3 (-3f, -3f, 0f);
		
		// Red one
		m_redParent = new GameObject("RedParent");
		// One pass per red circle: the first takes min(red, denominator) slices and the second the
		// rest, e.g. 5 thirds gives 3 then 2.
		for (int i = 0; i < m_circleNum[m_currentTest]; i++)
		{
			m_redCircle = Instantiate(m_circlePrefab);
			m_redCircle.name = "RedCircle";
			// The base circle sprite is drawn at half alpha as an outline behind the coloured
			// slices.
			m_redCircle.GetComponent<SpriteRenderer>().color = new Vector4(1f,  1f, 1f, 0.5f);
			int b = 0;
			int c = 0;
			m_SepNum = m_randomSepNum[m_currentTest];
			c = m_randomSepNum[m_currentTest];
			if (m_randomRedNum[m_currentTest] >= m_randomSepNum[m_currentTest])
			{
				b = m_randomSepNum[m_currentTest];
			}
			else
			{
				b = m_randomRedNum[m_currentTest];
			}
			if (i == 0)
			{
				for (int j = 0; j < b; j++)
				{
					m_circleMesh = new CircleMesh();
				
					m_drawCircle = Instantiate(m_drawCirclePrefab);
					// A slice's name is its angle in degrees as text, e.g. thirds give "0" and
					// "-120"; animations parse it to rotate pieces into slots.
					m_drawCircle.name = (-(360/m_SepNum)*j).ToString();
					// Each slice gets its own mesh; only the last argument changes between slices,
					// stepping by one slice angle, 360/m_SepNum in integer degrees (180, 120 or
					// 60).
					m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0, 360/m_SepNum, -90-(j+1)*(360 /m_SepNum));
					m_drawCircle.GetComponent<Renderer>().material.mainTexture = m_redCirclePrefab.GetComponent<SpriteRenderer>().sprite.texture;
					m_drawCircle.GetComponent<Renderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
					// The very high render queue together with sortingOrder 4 draws slices above
					// the half-alpha sprites.
					m_drawCircle.GetComponent<Renderer>().material.renderQueue = 1000001;
					m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
					
					m_drawCircle.transform.SetParent(m_redCircle.transform);
					m_redList.Add(m_drawCircle);
				}
			}
				else
			{
				for (int j = 0; j < m_randomRedNum[m_currentTest] - b; j++)
				{		
					m_circleMesh = new CircleMesh();
				
					m_drawCircle = Instantiate(m_drawCirclePrefab);
					// Second-circle slices restart the angle scheme, with j minus the denominator
					// standing for j; for thirds j 0 gives the name "360" and j 1 gives "240".
					m_drawCircle.name = (-(360/m_SepNum)*(j-m_SepNum)).ToString();
					m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0, 360/m_SepNum, -90-(j-m_SepNum+1)*(360 /m_SepNum));
					m_drawCircle.GetComponent<Renderer>().material.mainTexture = m_redCirclePrefab.GetComponent<SpriteRenderer>().sprite.texture;
					m_drawCircle.GetComponent<Renderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
					m_drawCircle.GetComponent<Renderer>().material.renderQueue = 1000001;
					m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
					
					m_drawCircle.transform.SetParent(m_redCircle.transform);
					m_redList.Add(m_drawCircle);
				}
			}
			// Two divider lines per slice index, at the slice's two edges, so every boundary of
			// the circle is drawn even where no slice is coloured.
			for (int k = 0; k < c; k++)
			{
				for (int l = 0; l < 2; l++)
				{
					m_line = Instantiate(m_linePrefab);
					m_line.name = "Line" + l;
					m_line.transform.localEulerAngles = new Vector3(0f, 0f, -90-(k+l)*(360 /c));
					m_line.transform.SetParent(m_redCircle.transform);
				}
			}
			// The second circle sits to the right of the first by the sprite width plus 0.5 units;
			// the holder is then moved as a group.
			m_redCircle.transform.position = new Vector3 (i*(m_redCircle.GetComponent<Renderer>().bounds.size.x + 0.5f), 0, 0f);
			m_redCircle.transform.SetParent(m_redParent.transform);
		}
		m_redParent.transform.position = new Vector3 (-5.25f, 1.4f, 0f);
		
		// Yellow one
		m_yellowParent = new GameObject("YellowParent");
		// Yellow circles repeat the red construction with the yellow texture and are also kept in
		// m_yellowCircleList.
		for (int i = 0; i < m_yellowCircleNum[m_currentTest]; i++)
		{
			m_yellowCircle = Instantiate(m_circlePrefab); 
			m_yellowCircle.name = "YellowCircle";
			m_yellowCircle.GetComponent<SpriteRenderer>().color = new Vector4(1f,  1f, 1f, 0.5f);
			int b = 0;
			int c = 0;
			m_SepNum = m_randomSepNum[m_currentTest];
			c = m_randomSepNum[m_currentTest];
			if (m_randomYellowNum[m_currentTest] >= m_randomSepNum[m_currentTest])
			{
				b = m_randomSepNum[m_currentTest];
			}
			else
			{
				b = m_randomYellowNum[m_currentTest];
			}
			if (i == 0)
			{
				for (int j = 0; j < b; j++)
				{
					m_circleMesh = new CircleMesh();
				
					m_drawCircle = Instantiate(m_drawCirclePrefab);
					m_drawCircle.name = (-(360/m_SepNum)*j).ToString();
					m_drawCircle.GetComponent<Renderer>().material.mainTexture = m_yellowCirclePrefab.GetComponent<SpriteRenderer>().sprite.texture;
					m_drawCircle.GetComponent<Renderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
					m_drawCircle.GetComponent<Renderer>().material.renderQueue = 1000001;
					m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
					
					m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0, 360/m_SepNum, -90-(j+1)*(360/m_SepNum));
					m_drawCircle.transform.SetParent(m_yellowCircle.transform);
					m_yellowList.Add(m_drawCircle);
				}
			}
			else
			{
				for (int j = 0; j < m_randomYellowNum[m_currentTest] - b; j++)
				{		
					m_circleMesh = new CircleMesh();
				
					m_drawCircle = Instantiate(m_drawCirclePrefab);
					m_drawCircle.name = (-(360/m_SepNum)*(j-m_SepNum)).ToString();
					m_drawCircle.GetComponent<Renderer>().material.mainTexture = m_yellowCirclePrefab.GetComponent<SpriteRenderer>().sprite.texture;
					m_drawCircle.GetComponent<Renderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
					m_drawCircle.GetComponent<Renderer>().material.renderQueue = 1000001;
					m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
						
					m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0, 360/m_SepNum, -90-(j-m_SepNum+1)*(360 /m_SepNum));
					m_drawCircle.transform.SetParent(m_yellowCircle.transform);
					m_yellowList.Add(m_drawCircle);
				}
			}
			for (int k = 0; k < c; k++)
			{
				for (int l = 0; l < 2; l++)
				{
					m_line = Instantiate(m_linePrefab);
					m_line.name = "Line" + l;
					m_line.transform.localEulerAngles = new Vector3(0f, 0f, -90-(k+l)*(360 /c));
					m_line.transform.SetParent(m_yellowCircle.transform);
				}
			}
			m_yellowCircle.transform.position = new Vector3 (i*(m_yellowCircle.GetComponent<Renderer>().bounds.size.x + 0.5f), 0, 0f);
			m_yellowCircle.transform.SetParent(m_yellowParent.transform);
			m_yellowCircleList.Add(m_yellowCircle);
		}
		m_yellowParent.transform.position = new Vector3 (2f, 1.4f, 0f);
		
		// White one
		for (int i = 0; i < 3; i++)
		{
			m_circle = Instantiate(m_circlePrefab);
			m_circle.GetComponent<SpriteRenderer>().enabled = false;
			m_circle.name = i.ToString();
			int l = 1;
			m_SepNum = m_randomSepNum[m_currentTest];
			l = m_randomSepNum[m_currentTest];
			for (int j = 0; j < m_SepNum; j++)
			{
				m_circleMesh = new CircleMesh();
				
				m_drawCircle = Instantiate(m_drawCirclePrefab);
				// The first half of the slots goes one way from the top and the second half is
				// numbered from the far end back toward the middle. For sixths the names run 0,
				// -60, -120, -300, -240, -180, so index order in m_whiteList is not plain angle
				// order.
				if (j < m_SepNum/2)
				{
					m_drawCircle.name = (-(360/m_SepNum)*j).ToString();
				}
				else
				{
					m_drawCircle.name = (-(360/m_SepNum)*(m_SepNum-1) + 360/m_SepNum*(j-m_SepNum/2)).ToString();
				}
				m_drawCircle.GetComponent<Renderer>().material.mainTexture = m_circle.GetComponent<SpriteRenderer>().sprite.texture;
				m_drawCircle.GetComponent<Renderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
				m_drawCircle.GetComponent<Renderer>().material.renderQueue = 1000001;
				m_drawCircle.GetComponent<Renderer>().sortingOrder = 4;
				
				if (j < m_SepNum/2)
				{
					m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0, 360/m_SepNum, -90-(j+1)*(360/m_SepNum));
				}
				else if (j >= m_SepNum/2)
				{
					m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.35f, 50, 0, 360/m_SepNum, -90-(m_SepNum-(j-m_SepNum/2))*(360 /m_SepNum));
				}
				// The mesh collider and OnMouseAction make each slot a source of the enter, exit
				// and down events that MouseActions handles.
				m_drawCircle.AddComponent<MeshCollider>();
				m_drawCircle.AddComponent<OnMouseAction>();
				
				m_drawCircle.transform.SetParent(m_circle.transform);
				// Slots start at half alpha (127); MouseActions raises the chosen prefix to 255.
				m_drawCircle.GetComponent<MeshRenderer>().material.SetColor("_MainColor",new Color32(255, 255, 255, 127));
				m_whiteList.Add(m_drawCircle);
			}
			for (int k = 0; k < l; k++)
			{
				for (int p = 0; p < 2; p++)
				{
					m_line = Instantiate(m_linePrefab);
					m_line.name = "Line" + p;
					
					if (k < l/2)
					{
						m_line.transform.localEulerAngles = new Vector3(0f, 0f, -90-(k+p)*(360 /l));
					}
					else
					{
						m_line.transform.localEulerAngles = new Vector3(0f, 0f, -90-(l-(k+p-l/2))*(360 /l));
					}
					// Lines go under the slots rather than the circle; the index works because
					// circle i has already added exactly l slots before this loop, e.g. thirds
					// place circle 1's lines on slots 3 to 5.
					m_line.transform.SetParent(m_whiteList[i*l+k].transform);
				}
			}
			// Only the first white circle is visible at first; the others appear when filled
			// through or hovered via the colliders.
			if (i != 0)
			{
				m_circle.SetActive(false);
			}
			m_circle.transform.position = new Vector3 (-1f + i*(m_circle.GetComponent<Renderer>().bounds.size.x + 0.5f), -3f, 0f);
			m_circleList.Add(m_circle);
		}
		
		// Build collider
		for (int i = 1; i < m_circleList.Count; i++)
		{
			m_circle = Instantiate(m_circlePrefab);
			m_circle.name = i.ToString();
			m_circle.GetComponent<SpriteRenderer>().enabled = false;
			m_circle.transform.position = m_circleList[i].transform.position;
			m_circle.AddComponent<BoxCollider2D>().size = new Vector2(3f, 2.54f);
			m_circle.AddComponent<OnMouseAction>();
			m_colliderList.Add(m_circle);
		}
		
		// Num
		m_Num = Instantiate(m_NumPrefab);
		m_Num.name = "Num";
		m_Num.transform.position = new Vector3 (-1f, -1f, 0f);
		// m_SepNum still holds the current test's denominator from the loops above, so the label's
		// denominator is fixed once per question.
		m_Num.transform.Find("Down").GetComponent<TextMesh>().text = m_SepNum.ToString();
		m_Num.SetActive(false);
		
		// Confirm
		m_button = Instantiate(m_buttonPrefab);
		m_button.name = "Button";
		m_button.transform.position = new Vector3 (-1f, -4.89f, 0f);
		// The zero button answers "nothing"; its collider and OnMouseAction feed MouseActions.
		m_button.AddComponent<BoxCollider2D>();
		m_button.AddComponent<OnMouseAction>();
	}
	

	// OTHER METHODS	==============================================================================
	//================================================================================================
	// Receives all the events needed to control the game
	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Process inputs
		if (m_duringAnimation)
		{
			return;
		}
		// After a commit the level, info and gold buttons are swallowed until NewTest; the check
		// comes before base.MouseActions so those events never reach it.
		if (m_controlRedo)
		{
			if (sender == p_returnToLevels || sender == p_info || sender == p_gold)
			{
				return;
			}
		}
		base.MouseActions(sender, eventString);
		if (p_blocked)
		{
			return;
		}
		
		// Redo only works before an answer is committed, since the committed animation owns the
		// scene objects.
		if (sender == p_redo && eventString == "down")
		{
			if (!m_controlRedo)
			{
				RedoCurrentTest();
			}
		}
		
		// 完成点击位置动作，以及触发按钮的显示
		for (int x = 0; x < m_whiteList.Count; x++)
		{
			// Hovering slot x previews an answer of x+1 slices: slots 0 to x light up and the
			// label shows x+1 over the denominator.
			if (sender == m_whiteList[x] && eventString == "enter")
			{
				
				// iOS状态下调用ConfirmButton时判断
                if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
				{
					// A previous tablet selection is dimmed first so only one prefix is lit.
					if (m_clickObj != null)
					{
						for (int m = 0; m <= m_mousePos; m++)
						{
							m_whiteList[m].GetComponent<MeshRenderer>().material.SetColor("_MainColor", new Color32(255, 255, 255, 127));
						}
						m_Num.SetActive(false);
					}
				
					// Undoes the zero-button preview in case the pointer came from it.
					m_button.transform.Find("Bg").gameObject.SetActive(false);
					m_Num.transform.Find("Up").gameObject.SetActive(true);
					m_Num.transform.Find("Line").gameObject.SetActive(true);
					m_Num.transform.Find("Down").gameObject.SetActive(true);
					m_Num.transform.Find("Zero").gameObject.SetActive(false);
				
					m_Num.SetActive(false);
				
					for (int m = 0; m <= x; m++)
					{
						m_whiteList[m].GetComponent<MeshRenderer>().material.SetColor("_MainColor",new Color32(255, 255, 255, 255));
					}
					m_Num.SetActive(true);
					m_Num.transform.Find("Up").GetComponent<TextMesh>().text = (x+1).ToString();
					// Puts the label under the circle that holds slot x; for thirds, x 4 lands
					// under circle 1 with 5/3.
					if (x < m_SepNum)
					{
						m_Num.transform.position = new Vector3 (m_circleList[0].transform.position.x, -1, 0f);
					}
					else if (x > m_SepNum-1 && x < m_SepNum*2)
					{
						m_Num.transform.position = new Vector3 (m_circleList[1].transform.position.x, -1, 0f);
					}
					else
					{
						m_Num.transform.position = new Vector3 (m_circleList[2].transform.position.x, -1, 0f);
					}
					// Filling the last slot of a circle opens the next one, e.g. thirds x 2
					// completes circle 0; m_index only advances when this circle is the latest
					// open one, and is capped by the count check.
					if ((x+1)%m_SepNum == 0)
					{
						if (m_index == x/m_SepNum)
						{
							
							m_index = m_index + 1;
						}
						if (m_index < m_circleList.Count)
						{
							m_circleList[m_index].SetActive(true);
						}
					}
					else if (x/m_SepNum < m_index && (x+1)%m_SepNum != 0)
					{
						m_nextCirle = true;
					}
					if (ResourceManager.Instance.isTablet)
					{
						m_mousePos = x;
						m_clickObj = sender;
						ChangeiOSConfirmButton(true);
					}
				}
			}
			
			// On desktop, leaving a slot dims its prefix again and hides the label.
			if (sender == m_whiteList[x] && eventString == "exit" && !ResourceManager.Instance.isTablet)
			{
				for (int m = 0; m <= x; m++)
				{
					m_whiteList[m].GetComponent<MeshRenderer>().material.SetColor("_MainColor",new Color32(255, 255, 255, 127));
				}
				m_Num.SetActive(false);
				
				if(ResourceManager.Instance.isTablet) 
				{
					m_clickObj = sender;
					ChangeiOSConfirmButton(false);
				}						
			}
			
			// Runs for any event from the slot once flagged: hides every circle after slot x's one
			// and lowers m_index by one.
			if (sender == m_whiteList[x] && m_nextCirle == true)
			{
				m_nextCirle = false;		
				for (int k = x/m_SepNum + 1; k < m_circleList.Count; k++)
				{
					m_circleList[k].SetActive(false);
				}
				m_index = m_index - 1;
			}
			
			// Commits x+1 as the answer: a desktop click on the slot, or the tablet confirm when
			// the stored selection is this slot.
			if ((sender == m_whiteList[x] && eventString == "down" && !ResourceManager.Instance.isTablet) || (eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj == m_whiteList[x]))
			{
				// iOS状态下调用ConfirmButton时判断
				if (ResourceManager.Instance.isTablet)
				{
					// On tablets sender is swapped back to the stored slot and the selection is
					// cleared before the animation starts.
					sender = m_clickObj;
					m_clickObj = null;
					
					ChangeiOSConfirmButton(false);
				}
				
				// Both flags stay set until NewTest, so further input is ignored while the
				// animation plays.
				m_duringAnimation = true;	
				m_controlRedo = true;
				m_button.SetActive(false);
				
				m_Num.SetActive(false);
				m_equalSign.SetActive(false);
				// Slots beyond the answer are hidden so the pieces visibly land in exactly x+1
				// slots.
				for (int k = x+1; k < m_whiteList.Count; k++)
				{
					m_whiteList[k].SetActive(false);
				}
				// Colliders go away so hover can no longer reveal or hide circles under the
				// animation.
				for (int i = 0; i < m_colliderList.Count; i++)
				{
					Destroy(m_colliderList[i]);
				}
				m_colliderList.Clear();
				
				// x is passed on unchanged; each animation treats temp+1 as the player's answer in
				// slices.
				if (m_currentLevel == 0 || (m_currentLevel > 0 && m_addOrSubNum[m_currentTest] % 2 == 0))
				{
					StartCoroutine(MoveWaterMelon(x));
				}
				else if (m_currentLevel > 0 && m_addOrSubNum[m_currentTest] % 2 != 0)
				{
					
					StartCoroutine(SubMoveWaterMelon(x));
				}
			}
		}
		//confirm button
		if (sender == m_button && eventString == "enter")
		{
			// Hovering the zero button shows the Zero text in place of the fraction and closes
			// circles 1 and 2.
			if (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton)
            {
				if (m_clickObj != null)
				{
					for (int m = 0; m <= m_mousePos; m++)
					{
						m_whiteList[m].GetComponent<MeshRenderer>().material.SetColor("_MainColor",new Color32(255, 255, 255, 127));
					}

					m_Num.SetActive(false);
				}
				
				m_Num.SetActive(true);
				m_Num.transform.position = new Vector3 (-1, -1, 0f);
				sender.transform.Find("Bg").gameObject.SetActive(true);
				m_Num.transform.Find("Up").gameObject.SetActive(false);
				m_Num.transform.Find("Line").gameObject.SetActive(false);
				m_Num.transform.Find("Down").gameObject.SetActive(false);
				m_Num.transform.Find("Zero").gameObject.SetActive(true);
				for (int k = 1; k < m_circleList.Count; k++)
				{
					m_circleList[k].SetActive(false);
				}
				
				if(ResourceManager.Instance.isTablet) 
				{
					m_clickObj = sender;
					ChangeiOSConfirmButton(true);
				}
			}
		}
		if (sender == m_button && eventString == "exit" && !ResourceManager.Instance.isTablet)
		{
			sender.transform.Find("Bg").gameObject.SetActive(false);
			m_Num.transform.Find("Up").gameObject.SetActive(true);
			m_Num.transform.Find("Line").gameObject.SetActive(true);
			m_Num.transform.Find("Down").gameObject.SetActive(true);
			m_Num.transform.Find("Zero").gameObject.SetActive(false);
			m_Num.SetActive(false);
			
			if(ResourceManager.Instance.isTablet) 
			{	
				m_clickObj = sender;
				ChangeiOSConfirmButton(false);
			}
		}
	
		// Commits zero: same freezing as a slot commit, but circle 0 is hidden too since no slot
		// is used.
		if ((sender == m_button && eventString == "down" && !ResourceManager.Instance.isTablet) || (eventString == "down" && ResourceManager.Instance.isTablet && sender == p_iOSConfirmButton && m_clickObj == m_button))
		{
			// iOS状态下调用ConfirmButton时判断
			if (ResourceManager.Instance.isTablet)
			{
				sender = m_clickObj;
				m_clickObj = null;
					
				ChangeiOSConfirmButton(false);
			}
			
			m_duringAnimation = true;	
			m_controlRedo = true;
			m_circleList[0].SetActive(false);
			m_button.SetActive(false);
			m_Num.SetActive(false);
			m_equalSign.SetActive(false);
			for (int i = 0; i < m_colliderList.Count; i++)
			{
				Destroy(m_colliderList[i]);
			}
			m_colliderList.Clear();

			if (m_currentLevel == 0 || (m_currentLevel > 0 && m_addOrSubNum[m_currentTest] % 2 == 0))
			{
				StartCoroutine(ZeroAnimation());
			}
			else if (m_currentLevel > 0 && m_addOrSubNum[m_currentTest] % 2 != 0)
			{
				StartCoroutine(SubZeroAnimation());
			}
		}
		
		// Triggers the appearance of circles
		for (int y = 0; y < m_colliderList.Count; y++)
		{
			if (sender == m_colliderList[y])
			{
				if (eventString == "enter"&& (!ResourceManager.Instance.isTablet || sender != p_iOSConfirmButton))
				{
					for (int z = 1; z <= int.Parse(sender.name); z++)
					{
						m_circleList[z].SetActive(true);
					}
					m_Num.SetActive(true);
					m_index = int.Parse(sender.name);
				}
				if (eventString == "exit" && !ResourceManager.Instance.isTablet)
				{
					for (int z = 1; z <= 2; z++)
					{
						m_circleList[z].SetActive(false);
					}
					for (int k = 0; k < m_whiteList.Count; k++)
					{
						m_whiteList[k].GetComponent<MeshRenderer>().material.SetColor("_MainColor",new Color32(255, 255, 255, 127));
					}	
					m_Num.SetActive(false);
				}
			}
		}
	}

    // Create a new test
	protected override void NewTest()
	{
		Destroy(m_parent);
		Destroy(m_redParent);
		Destroy(m_yellowParent);
		Destroy(m_addSign);
		Destroy(m_subSign);
		Destroy(m_equalSign);
		Destroy(m_Num);
		Destroy(m_button);
		for (int i = 0; i < m_circleList.Count; i++)
		{
			Destroy(m_circleList[i]);
		}
		for (int i = 0; i < m_colliderList.Count; i++)
		{
			Destroy(m_colliderList[i]);
		}
		m_colliderList.Clear();
		m_allList.Clear();
		m_circleList.Clear();
		m_redList.Clear();
		m_yellowList.Clear();
		m_whiteList.Clear();
		m_subList.Clear();
		// Cleared before rebuilding so Update stops steering the old m_parent.
		m_controlUpdate = false;
		m_yellowCircleList.Clear();
		
		BuildSectionUI();			
		// Input is re-enabled only after the new scene exists.
		m_duringAnimation = false;
		m_index = 0;
		m_controlRedo = false;
	}
	
	// This method is called when the current test fails
	void UpdatePlayerOnFailure()
	{
		// Forwards to the base class's failure handling.
		base.UpdatePlayerOnFailure();
	}
	
	// Method that finishes the current test
	void Finish()
	{
		// A correct answer advances the question index and reports progress, e.g. the third
		// correct answer gives 3 / 7, about 0.43. A wrong one leaves m_currentTest as is, so the
		// next build shows the same question.
		if (m_currentTestIsCorrect)
		{	
			m_currentTest++;
			
			float m_progress = (float)m_currentTest / (float)m_maxTest;
			
			// Call "right" animations for player and status bar
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(m_progress);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}
	
	// Waits for the end of the failure animation
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}
	
	// Redo
	void RedoCurrentTest()
	{
        // Marks the attempt incorrect and rebuilds the same question without calling Finish.
        m_currentTestIsCorrect = false;	// Doesn't allow continue touch
        NewTest();
	}
	
	// Animation that performs the normal addition correctly
	IEnumerator ZeroAnimation()
	{
		yield return new WaitForSeconds(0.5f);
		if (m_redList.Count + m_yellowList.Count == 0)
		{
			m_currentTestIsCorrect = true;
			Finish();
		}
		else
		{
			for (int i = 0; i < m_yellowList.Count; i++)
			{
				iTween.MoveTo(m_yellowList[i], iTween.Hash("y", -3.5f, "time", 1F, "EaseType", "linear"));
			}
			for (int i = 0; i < m_redList.Count; i++)
			{
				iTween.MoveTo(m_redList[i], iTween.Hash("y", -3.5f, "time", 1F, "EaseType", "linear"));
			}
			p_beaconMiddle.transform.position = new Vector3 (m_redList[0].transform.position.x-0.5f, 0, 0);
			yield return new WaitForSeconds(1f);
			m_currentTestIsCorrect = false;
			Finish();
		}
	}
	
	// Animation that performs the complete addition correctly	
	IEnumerator MoveWaterMelon(int temp)
	{
		if(temp+1 == m_redList.Count + m_yellowList.Count)
		{
			m_parent = new GameObject("Parent");
			
			for (int i = 0; i < m_yellowList.Count; i++)
			{
				// Rotation target is slot angle minus piece angle, e.g. slot "0" and piece "-120"
				// gives 120, which lines the slice up with the slot.
				iTween.MoveTo(m_yellowList[i], iTween.Hash("position", m_whiteList[i].transform.position, "time", 0.8F, "EaseType", "linear"));
				iTween.RotateTo(m_yellowList[i], iTween.Hash("z", int.Parse(m_whiteList[i].name)-int.Parse(m_yellowList[i].name), "time", 0.8F, "EaseType", "linear"));
				m_yellowList[i].transform.SetParent(m_parent.transform);
				m_allList.Add(m_yellowList[i]);
			}
			// Yellow lands before red starts, so the two colours arrive one after the other.
			yield return new WaitForSeconds(0.8f);
			for (int i = 0; i < m_redList.Count; i++)
			{
				// Red targets are offset by the yellow count, e.g. 2 yellow and 3 red land in
				// slots 2 to 4.
				iTween.MoveTo(m_redList[i], iTween.Hash("position", m_whiteList[i+m_yellowList.Count].transform.position, "time", 0.8F, "EaseType", "linear"));
				iTween.RotateTo(m_redList[i], iTween.Hash("z", int.Parse(m_whiteList[i+m_yellowList.Count].name)-int.Parse(m_redList[i].name), "time", 0.8F, "EaseType", "linear"));
				m_redList[i].transform.SetParent(m_parent.transform);
				m_allList.Add(m_redList[i]);
			}
			yield return new WaitForSeconds(0.8f);
			// The moved pieces now belong to m_parent, so hiding the original holders only hides
			// the outlines, lines and signs.
			m_redParent.SetActive(false);
			m_yellowParent.SetActive(false);
			m_addSign.SetActive(false);
			// One leg per white circle in use, temp/m_SepNum + 1, e.g. sixths with 8 slots gives 2
			// legs.
			for (int i = 0; i < temp/m_SepNum+1; i++)
			{
				m_leg = Instantiate(m_legPrefab);
				m_leg.name = "Leg" + i;
				m_leg.transform.position = new Vector3(m_circleList[i].transform.position.x, -3f, 0f);
				m_leg.transform.SetParent(m_parent.transform);		
				
				// The last leg loses its right side when the final circle is at most half filled;
				// for sixths and 8 slots, 8 % 6 is 2, 2 - 3 is below 0 and i is 1. With exactly 6
				// slots, (temp+1)/m_SepNum is 1 but only leg 0 exists, so nothing is hidden.
				if ((temp+1)%m_SepNum - m_SepNum/2 <= 0 && i == (temp+1)/m_SepNum)
				{
					m_leg.transform.Find("RightLeg").gameObject.SetActive(false);
				}
			}
			for (int i = 0; i < m_circleList.Count; i++)
			{
				m_circleList[i].SetActive(false);
			}
			yield return new WaitForSeconds(0.3f);
			//adds a Rigidbody2D
			
			m_parent.AddComponent<BoxCollider2D>();
			m_parent.AddComponent<Rigidbody2D>();
			m_parent.GetComponent<BoxCollider2D>().isTrigger = true;
			
			m_controlUpdate = true;
			m_parent.GetComponent<Rigidbody2D>().velocity = new Vector2(3f, 0f);
			m_currentTestIsCorrect = true;
			Finish();
		}
		else if (temp+1 > m_redList.Count + m_yellowList.Count)
		{
			
			m_parent = new GameObject("Parent");
			
			for (int i = 0; i < m_yellowList.Count; i++)
			{
				iTween.MoveTo(m_yellowList[i], iTween.Hash("position", m_whiteList[i].transform.position, "time", 0.8F, "EaseType", "linear"));
				iTween.RotateTo(m_yellowList[i], iTween.Hash("z", int.Parse(m_whiteList[i].name)-int.Parse(m_yellowList[i].name), "time", 0.8F, "EaseType", "linear"));
				m_yellowList[i].transform.SetParent(m_parent.transform);
				m_allList.Add(m_yellowList[i]);
			}
			yield return new WaitForSeconds(0.8f);
			for (int i = 0; i < m_redList.Count; i++)
			{
				iTween.MoveTo(m_redList[i], iTween.Hash("position", m_whiteList[i+m_yellowList.Count].transform.position, "time", 0.8F, "EaseType", "linear"));
				iTween.RotateTo(m_redList[i], iTween.Hash("z", int.Parse(m_whiteList[i+m_yellowList.Count].name)-int.Parse(m_redList[i].name), "time", 0.8F, "EaseType", "linear"));
				m_redList[i].transform.SetParent(m_parent.transform);
				m_allList.Add(m_redList[i]);
			}
			yield return new WaitForSeconds(0.8f);
			for (int i = 0; i < temp/m_SepNum+1; i++)
			{
				m_leg = Instantiate(m_legPrefab);
				m_leg.name = "Leg" + i;
				m_leg.transform.position = new Vector3(m_circleList[i].transform.position.x, -3f, 0f);
				m_leg.transform.SetParent(m_parent.transform);	
				
				if ((temp+1)%m_SepNum - m_SepNum/2 <= 0 && i == (temp+1)/m_SepNum)
				{
					m_leg.transform.Find("RightLeg").gameObject.SetActive(false);
				}
			}
			// Resets red pieces to the normal slice order of 4.
			for (int i = 0; i < m_redList.Count; i++)
			{
				m_redList[i].GetComponent<Renderer>().sortingOrder = 4;
			}
			yield return new WaitForSeconds(0.3f);
			// Slots from red plus yellow up to the answer are flashed: hidden and shown twice at
			// 0.3 s. The flashing white slots are the ones the pieces could not fill.
			for (int i = m_redList.Count + m_yellowList.Count; i < (temp + 1); i++)
			{
				m_whiteList[i].SetActive(false);
			}
			yield return new WaitForSeconds(0.3f);
			for (int i = m_redList.Count + m_yellowList.Count; i < (temp + 1); i++)
			{
				m_whiteList[i].SetActive(true);
			}
			yield return new WaitForSeconds(0.3f);
			for (int i = m_redList.Count + m_yellowList.Count; i < (temp + 1); i++)
			{
				m_whiteList[i].SetActive(false);
			}
			yield return new WaitForSeconds(0.3f);
			for (int i = m_redList.Count + m_yellowList.Count; i < (temp + 1); i++)
			{
				m_whiteList[i].SetActive(true);
			}
			yield return new WaitForSeconds(0.3f);
			m_currentTestIsCorrect = false;
			// The marker sits at a fixed x of -2 here rather than at a piece.
			p_beaconMiddle.transform.position = new Vector3 (-2f, 0, 0);

			Finish();
		}
		else
		{
			// Too few slots: only temp+1 pieces fly in, taken from the end of the yellow list, or
			// all yellow plus the tail of red. For 2 yellow, 3 red and an answer of 4, red[2] and
			// red[1] fill slots 2 and 3 and red[0] is left over.
			m_parent = new GameObject("Parent");
			
			if(m_yellowList.Count >= temp+1)
			{
				for (int i = 0; i < temp + 1; i++)
				{
				iTween.MoveTo(m_yellowList[m_yellowList.Count-1-i], iTween.Hash("position", m_whiteList[i].transform.position, "time", 0.8F, "EaseType", "linear"));
				iTween.RotateTo(m_yellowList[m_yellowList.Count-1-i], iTween.Hash("z", int.Parse(m_whiteList[i].name)-int.Parse(m_yellowList[m_yellowList.Count-1-i].name), "time", 0.8F, "EaseType", "linear"));
				m_yellowList[m_yellowList.Count-1-i].transform.SetParent(m_parent.transform);
				m_allList.Add(m_yellowList[m_yellowList.Count-1-i]);
				}
				yield return new WaitForSeconds(0.8f);
			}
			else
			{
				for (int i = 0; i < m_yellowList.Count; i++)
				{
					iTween.MoveTo(m_yellowList[i], iTween.Hash("position", m_whiteList[i].transform.position, "time", 0.8F, "EaseType", "linear"));
					iTween.RotateTo(m_yellowList[i], iTween.Hash("z", int.Parse(m_whiteList[i].name)-int.Parse(m_yellowList[i].name), "time", 0.8F, "EaseType", "linear"));
					m_yellowList[i].transform.SetParent(m_parent.transform);
					m_allList.Add(m_yellowList[i]);
				}
				yield return new WaitForSeconds(0.8f);
				for (int i = 0; i < temp + 1 - m_yellowList.Count; i++)
				{
					iTween.MoveTo(m_redList[m_redList.Count-1-i], iTween.Hash("position", m_whiteList[i+m_yellowList.Count].transform.position, "time", 0.8F, "EaseType", "linear"));
					iTween.RotateTo(m_redList[m_redList.Count-1-i], iTween.Hash("z", int.Parse(m_whiteList[i+m_yellowList.Count].name)-int.Parse(m_redList[m_redList.Count-1-i].name), "time", 0.8F, "EaseType", "linear"));
					m_redList[m_redList.Count-1-i].transform.SetParent(m_parent.transform);
					m_allList.Add(m_redList[m_redList.Count-1-i]);
				}
				yield return new WaitForSeconds(0.8f);
			}
			
			for (int i = 0; i < temp/m_SepNum+1; i++)
			{
				m_leg = Instantiate(m_legPrefab);
				m_leg.name = "Leg" + i;
				m_leg.transform.position = new Vector3(m_circleList[i].transform.position.x, -3f, 0f);
				m_leg.transform.SetParent(m_parent.transform);	
				
				if ((temp+1)%m_SepNum - m_SepNum/2 <= 0 && i == (temp+1)/m_SepNum)
				{
					m_leg.transform.Find("RightLeg").gameObject.SetActive(false);
				}
			}
			
			for (int i = 0; i < m_circleList.Count; i++)
			{
				m_circleList[i].SetActive(false);
			}
			yield return new WaitForSeconds(0.3f);
			if(m_yellowList.Count >= (temp+1))
			{			
				// Leftover yellow are the ones not moved above; with 3 yellow and an answer of 1,
				// yellow[2] flew and yellow[1] and yellow[0] drop.
				for (int i = temp + 1; i < m_yellowList.Count; i++)
				{
				iTween.MoveTo(m_yellowList[m_yellowList.Count-1-i], iTween.Hash("y", -3.5f, "time", 1F, "EaseType", "linear"));
				}
				for (int i = 0; i < m_redList.Count; i++)
				{
				iTween.MoveTo(m_redList[i], iTween.Hash("y", -3.5f, "time", 1F, "EaseType", "linear"));
				}
				p_beaconMiddle.transform.position = new Vector3(m_redList[0].transform.position.x-0.5f, 0, 0);
			}
			else
			{
				// Leftover red count from the front, matching the end-first choice above; in the
				// 2-yellow, 3-red, answer-4 example this drops only red[0].
				for (int i = temp + 1 - m_yellowList.Count; i < m_redList.Count; i++)
				{
				iTween.MoveTo(m_redList[m_redList.Count-1-i], iTween.Hash("y", -3.5f, "time", 1F, "EaseType", "linear"));
				}
				p_beaconMiddle.transform.position = new Vector3(m_redList[0].transform.position.x-0.5f, 0, 0);
			}
			yield return new WaitForSeconds(1f);
			m_currentTestIsCorrect = false;
			Finish();
		}
	}
	
	// Animation that performs the normal subtraction correctly	
	IEnumerator SubZeroAnimation()
	{
		// The minus sign slides to x 2 and fades out.
		iTween.MoveTo(m_subSign, iTween.Hash("x", 2, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds(0.5f);
		iTween.ColorTo(m_subSign, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
		
		for (int i = 0; i < m_yellowList.Count; i++)
		{
			m_circleMesh = new CircleMesh();
			
			m_drawCircle = Instantiate(m_drawCirclePrefab);
			m_drawCircle.name = (-(360/m_SepNum)*i).ToString();
			m_drawCircle.GetComponent<Renderer>().material.mainTexture = m_subBorderPrefab.GetComponent<SpriteRenderer>().sprite.texture;
			m_drawCircle.GetComponent<Renderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
			m_drawCircle.GetComponent<Renderer>().material.renderQueue = 1000001;
			// Borders use a slightly larger radius, 1.4 against 1.35, and order 5, so they draw
			// over the red slices they cover.
			m_drawCircle.GetComponent<Renderer>().sortingOrder = 5;					
			m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.4f, 50, 0, 360/m_SepNum, -90-(i+1)*(360 /m_SepNum));	
			m_drawCircle.transform.SetParent(m_yellowParent.transform);
			m_drawCircle.transform.localPosition = Vector3.zero;
			m_subList.Add(m_drawCircle);
		}
		
		// Levels 0 to 3 get one pair of edge lines per border slice; the other branches split each
		// slice into 2 or 3 finer parts chosen by m_randomNum.
		if (m_currentLevel < 4)
		{
			for (int i = 0; i < m_subList.Count; i++)
			{
				for (int j = 0; j < 2; j++)
				{
					m_subLine = Instantiate(m_subLinePrefab);
					m_subLine.name = "SubLine" + j;
					m_subLine.transform.localEulerAngles = new Vector3(0f, 0f, -90-(i+j)*(360 /m_SepNum));
					m_subLine.transform.SetParent(m_subList[i].transform);
					m_subLine.transform.localPosition = Vector3.zero;
				}
			}
		}
		// 3
		else if (m_randomNum[m_currentTest]%3 == 0)
		{
			for (int i = 0; i < m_subList.Count*2; i++)
			{
				for (int j = 0; j < 2; j++)
				{
					m_subLine = Instantiate(m_subLinePrefab);
					m_subLine.name = "SubLine" + j;
					m_subLine.transform.localEulerAngles = new Vector3(0f, 0f, -90-(i+j)*(360 /(m_SepNum*2)));
					m_subLine.transform.SetParent(m_subList[i/2].transform);
					m_subLine.transform.localPosition = Vector3.zero;
				}
			}
		}
		// 6
		else if (m_randomNum[m_currentTest]%3 == 1)
		{
			for (int i = 0; i < m_subList.Count*3; i++)
			{
				for (int j = 0; j < 2; j++)
				{
					m_subLine = Instantiate(m_subLinePrefab);
					m_subLine.name = "SubLine" + j;
					m_subLine.transform.localEulerAngles = new Vector3(0f, 0f, -90-(i+j)*(360 /(m_SepNum*3)));
					m_subLine.transform.SetParent(m_subList[i/3].transform);
					m_subLine.transform.localPosition = Vector3.zero;
				}
			}
		}
		
		// Hides the yellow circle built last; subtraction questions build exactly one, so the
		// yellow fraction disappears as its borders appear.
		m_yellowCircle.SetActive(false);
		yield return new WaitForSeconds(0.3f);//red eliminate the yellow
		for (int i = 0; i < m_subList.Count; i++)
		{
			// Border i goes onto red piece Count-subList.Count+i, so the yellow amount is
			// cancelled from the end of the red list, e.g. 5 red and 2 yellow cancels red[3] and
			// red[4].
			iTween.MoveTo(m_subList[i], iTween.Hash("position", m_redList[m_redList.Count-m_subList.Count+i].transform.position, "time", 0.8F, "EaseType", "linear"));
			iTween.RotateTo(m_subList[i], iTween.Hash("z", int.Parse(m_redList[m_redList.Count-m_subList.Count+i].name)-int.Parse(m_subList[i].name), "time", 0.8F, "EaseType", "linear"));
		}	
		yield return new WaitForSeconds(0.85f);
		for (int i = 0; i < m_subList.Count; i++)
		{
			m_subList[i].SetActive(false);
		}
		for (int i = m_redList.Count-m_subList.Count; i < m_redList.Count; i++)
		{
			m_redList[i].SetActive(false);
		}
		
		// The red count is saved before trimming, as it is needed for the win test; removing the
		// last element each pass drops exactly the cancelled tail.
		int tempRed = m_redList.Count;
		for (int i = tempRed-m_subList.Count; i < tempRed; i++)
		{
			m_redList.Remove(m_redList[m_redList.Count-1]);
		}
		yield return new WaitForSeconds(0.5f);
		if (tempRed - m_yellowList.Count == 0)
		{
			m_redParent.SetActive(false);
			yield return new WaitForSeconds(0.5f);
			m_currentTestIsCorrect = true;
			Finish();
		}
		else
		{
			// Any red left over means the answer was not zero: they drop and the attempt fails.
			for (int i = 0; i < m_redList.Count; i++)
			{
				iTween.MoveTo(m_redList[i], iTween.Hash("y", -3.5f, "time", 1F, "EaseType", "linear"));
			}
			p_beaconMiddle.transform.position = new Vector3 (m_redList[0].transform.position.x-0.5f, 0, 0);
			yield return new WaitForSeconds(1f);
			m_currentTestIsCorrect = false;
			Finish();
		}
	}
	
	// Animation that performs the complete subtraction correctly	
	IEnumerator SubMoveWaterMelon(int temp)
	{
		iTween.MoveTo(m_subSign, iTween.Hash("x", 2, "time", 0.5f, "EaseType", "linear"));
		yield return new WaitForSeconds(0.5f);
		iTween.ColorTo(m_subSign, iTween.Hash("a", 0, "time", 0.5f, "EaseType", "linear"));
		for (int i = 0; i < m_yellowList.Count; i++)
		{
			// Borders copy their yellow piece's angle name, restarting for a second yellow circle
			// in the same way BuildSectionUI does.
			if (i < m_SepNum)
			{
				m_circleMesh = new CircleMesh();
				m_drawCircle = Instantiate(m_drawCirclePrefab);
				m_drawCircle.name = (-(360/m_SepNum)*i).ToString();
				
				m_drawCircle.GetComponent<Renderer>().material.mainTexture = m_subBorderPrefab.GetComponent<SpriteRenderer>().sprite.texture;
				m_drawCircle.GetComponent<Renderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
				m_drawCircle.GetComponent<Renderer>().material.renderQueue = 1000001;
				m_drawCircle.GetComponent<Renderer>().sortingOrder = 5;
				
				m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.4f, 50, 0, 360/m_SepNum, -90-(i+1)*(360 /m_SepNum));
					// Parenting to the yellow piece at local zero puts the border exactly on that
					// piece.
					m_drawCircle.transform.SetParent(m_yellowList[i].transform);
				m_drawCircle.transform.localPosition = Vector3.zero;
			}
			else
			{
				m_circleMesh = new CircleMesh();
				m_drawCircle = Instantiate(m_drawCirclePrefab);
				m_drawCircle.name = (-(360/m_SepNum)*(i-m_SepNum)).ToString();
				
				m_drawCircle.GetComponent<Renderer>().material.mainTexture = m_subBorderPrefab.GetComponent<SpriteRenderer>().sprite.texture;
				m_drawCircle.GetComponent<Renderer>().material.shader = Shader.Find("Unlit/UnlitTransparent");
				m_drawCircle.GetComponent<Renderer>().material.renderQueue = 1000001;
				m_drawCircle.GetComponent<Renderer>().sortingOrder = 5;
				
				m_drawCircle.GetComponent<MeshFilter>().mesh = m_circleMesh.CreateMesh(1.4f, 50, 0, 360/m_SepNum, -90-(i-m_SepNum+1)*(360 /m_SepNum));
					m_drawCircle.transform.SetParent(m_yellowList[i].transform);
				m_drawCircle.transform.localPosition = Vector3.zero;
			}
			m_subList.Add(m_drawCircle);
		}
		
		// Builds the sub row lines
		if (m_currentLevel < 4)
		{
			for (int i = 0; i < m_subList.Count; i++)
			{
				for (int j = 0; j < 2; j++)
				{
					m_subLine = Instantiate(m_subLinePrefab);
					m_subLine.name = "SubLine" + j;
					m_subLine.transform.localEulerAngles = new Vector3(0f, 0f, -90-(i+j)*(360 /m_SepNum));
					m_subLine.transform.SetParent(m_subList[i].transform);
					m_subLine.transform.localPosition = Vector3.zero;
				}
			}
		}
		// 3
		else if (m_randomNum[m_currentTest]%3 == 0)
		{
			for (int i = 0; i < m_subList.Count*2; i++)
			{
				for (int j = 0; j < 2; j++)
				{
					m_subLine = Instantiate(m_subLinePrefab);
					m_subLine.name = "SubLine" + j;
					m_subLine.transform.localEulerAngles = new Vector3(0f, 0f, -90-(i+j)*(360 /(m_SepNum*2)));
					m_subLine.transform.SetParent(m_subList[i/2].transform);
					m_subLine.transform.localPosition = Vector3.zero;
				}
			}
		}
		// 6
		else if (m_randomNum[m_currentTest]%3 == 1)
		{
			for (int i = 0; i < m_subList.Count*3; i++)
			{
				for (int j = 0; j < 2; j++)
				{
					m_subLine = Instantiate(m_subLinePrefab);
					m_subLine.name = "SubLine" + j;
					m_subLine.transform.localEulerAngles = new Vector3(0f, 0f, -90-(i+j)*(360 /(m_SepNum*3)));
					m_subLine.transform.SetParent(m_subList[i/3].transform);
					m_subLine.transform.localPosition = Vector3.zero;
				}
			}
		}
				
		// Borders are moved up to the holder before the yellow circles are hidden; left under the
		// yellow pieces, they would be hidden with them.
		for (int i = 0; i < m_subList.Count; i++)
		{
			m_subList[i].transform.SetParent(m_yellowParent.transform);
		}
		for (int i = 0; i < m_yellowCircleList.Count; i++)
		{
			m_yellowCircleList[i].SetActive(false);
		}
		yield return new WaitForSeconds(0.5f);
		for (int i = 0; i < m_subList.Count; i++)
		{
			iTween.MoveTo(m_subList[i], iTween.Hash("position", m_redList[m_redList.Count-m_subList.Count+i].transform.position, "time", 0.8F, "EaseType", "linear"));
			iTween.RotateTo(m_subList[i], iTween.Hash("z", int.Parse(m_redList[m_redList.Count-m_subList.Count+i].name)-int.Parse(m_subList[i].name), "time", 0.8F, "EaseType", "linear"));
		}
		yield return new WaitForSeconds(0.85f);
		for (int i = 0; i < m_subList.Count; i++)
		{
			m_subList[i].SetActive(false);
		}
		for (int i = m_redList.Count-m_subList.Count; i < m_redList.Count; i++)
		{
			m_redList[i].SetActive(false);
		}
		
		int tempRed = m_redList.Count;
		for (int i = tempRed-m_subList.Count; i < tempRed; i++)
		{
			m_redList.Remove(m_redList[m_redList.Count-1]);
		}
		yield return new WaitForSeconds(0.3f);
		// The expected answer is red minus yellow from the saved count, e.g. 5 red minus 2 yellow
		// expects 3 slots.
		if(temp+1 == tempRed - m_yellowList.Count)
		{
			m_parent = new GameObject("Parent");
	
			for (int i = 0; i < m_redList.Count; i++)
			{
				// Order 6 keeps flying red pieces above slots and borders; they drop back to 4
				// after landing.
				m_redList[i].GetComponent<Renderer>().sortingOrder = 6;
				iTween.MoveTo(m_redList[i], iTween.Hash("position", m_whiteList[i].transform.position, "time", 0.8F, "EaseType", "linear"));
				iTween.RotateTo(m_redList[i], iTween.Hash("z", int.Parse(m_whiteList[i].name)-int.Parse(m_redList[i].name), "time", 0.8F, "EaseType", "linear"));
				m_redList[i].transform.SetParent(m_parent.transform);
			}
			yield return new WaitForSeconds(0.85f);
			for (int i = 0; i < m_redList.Count; i++)
			{
				m_redList[i].GetComponent<Renderer>().sortingOrder = 4;
			}
			// The pieces already belong to m_parent, so hiding the red holder leaves them visible.
			m_redParent.SetActive(false);
			for (int i = 0; i < temp/m_SepNum+1; i++)
			{
				m_leg = Instantiate(m_legPrefab);
				m_leg.name = "Leg" + i;
				m_leg.transform.position = new Vector3(m_circleList[i].transform.position.x, -3f, 0f);
				m_leg.transform.SetParent(m_parent.transform);			
				if ((temp+1)%m_SepNum - m_SepNum/2 <= 0 && i == (temp+1)/m_SepNum)
				{
					m_leg.transform.Find("RightLeg").gameObject.SetActive(false);
				}
			}
			for (int i = 0; i < m_circleList.Count; i++)
			{
				m_circleList[i].SetActive(false);
			}
			yield return new WaitForSeconds(0.3f);
			m_parent.AddComponent<BoxCollider2D>();
			m_parent.AddComponent<Rigidbody2D>();
			m_parent.GetComponent<BoxCollider2D>().isTrigger = true;
			m_controlUpdate = true;
			m_parent.GetComponent<Rigidbody2D>().velocity = new Vector2(3f, 0f);
			m_currentTestIsCorrect = true;
			Finish();
		}
		// Causes an failure when the user performs a subtraction with highers values than the correct ones
		else if (temp+1 > tempRed - m_yellowList.Count)
		{
			m_parent = new GameObject("Parent");

			for (int i = 0; i < m_redList.Count; i++)
			{
				m_redList[i].GetComponent<Renderer>().sortingOrder = 6;
				iTween.MoveTo(m_redList[i], iTween.Hash("position", m_whiteList[i].transform.position, "time", 0.8F, "EaseType", "linear"));
				iTween.RotateTo(m_redList[i], iTween.Hash("z", int.Parse(m_whiteList[i].name)-int.Parse(m_redList[i].name), "time", 0.8F, "EaseType", "linear"));
				m_redList[i].transform.SetParent(m_parent.transform);
			}
			yield return new WaitForSeconds(0.85f);
			m_redParent.SetActive(false);
			
			for (int i = 0; i < temp/m_SepNum+1; i++)
			{
				m_leg = Instantiate(m_legPrefab);
				m_leg.name = "Leg" + i;
				m_leg.transform.position = new Vector3(m_circleList[i].transform.position.x, -3f, 0f);
				m_leg.transform.SetParent(m_parent.transform);	
				if ((temp+1)%m_SepNum - m_SepNum/2 <= 0 && i == (temp+1)/m_SepNum)
				{
					m_leg.transform.Find("RightLeg").gameObject.SetActive(false);
				}
			}
			for (int i = 0; i < m_redList.Count; i++)
			{
				m_redList[i].GetComponent<Renderer>().sortingOrder = 4;
			}
			yield return new WaitForSeconds(0.3f);
			// Flashes slots from the remaining red count up to the answer, which are the slots no
			// piece could fill.
			for (int i = m_redList.Count; i < (temp + 1); i++)
			{
				m_whiteList[i].SetActive(false);
			}
			yield return new WaitForSeconds(0.3f);
			for (int i = m_redList.Count; i < (temp + 1); i++)
			{
				m_whiteList[i].SetActive(true);
			}
			yield return new WaitForSeconds(0.3f);
			for (int i = m_redList.Count; i < (temp + 1); i++)
			{
				m_whiteList[i].SetActive(false);
			}
			yield return new WaitForSeconds(0.3f);
			for (int i = m_redList.Count; i < (temp + 1); i++)
			{
				m_whiteList[i].SetActive(true);
			}
			yield return new WaitForSeconds(0.3f);
		
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (-2f, 0, 0);
			Finish();
		}
		else
		{
			m_parent = new GameObject("Parent");
			// Only the last temp+1 remaining red pieces fly, end-first; the others stay and then
			// drop.
			for (int i = 0; i < temp + 1; i++)
			{
				m_redList[m_redList.Count-1-i].GetComponent<Renderer>().sortingOrder = 6;
				iTween.MoveTo(m_redList[m_redList.Count-1-i], iTween.Hash("position", m_whiteList[i].transform.position, "time", 0.8F, "EaseType", "linear"));
				iTween.RotateTo(m_redList[m_redList.Count-1-i], iTween.Hash("z", int.Parse(m_whiteList[i].name)-int.Parse(m_redList[m_redList.Count-1-i].name), "time", 0.8F, "EaseType", "linear"));
				m_redList[m_redList.Count-1-i].transform.SetParent(m_parent.transform);
			}
			yield return new WaitForSeconds(0.85f);
			
			for (int i = 0; i < temp/m_SepNum+1; i++)
			{
				m_leg = Instantiate(m_legPrefab);
				m_leg.name = "Leg" + i;
				m_leg.transform.position = new Vector3(m_circleList[i].transform.position.x, -3f, 0f);
				m_leg.transform.SetParent(m_parent.transform);	
				if ((temp+1)%m_SepNum - m_SepNum/2 <= 0 && i == (temp+1)/m_SepNum)
				{
					m_leg.transform.Find("RightLeg").gameObject.SetActive(false);
				}
			}
			for (int i = 0; i < m_circleList.Count; i++)
			{
				m_circleList[i].SetActive(false);
			}
			yield return new WaitForSeconds(0.3f);
			// Leftover red are taken from the front of the list, the ones not moved above.
			for (int i = temp + 1; i < m_redList.Count; i++)
			{
				iTween.MoveTo(m_redList[m_redList.Count-1-i], iTween.Hash("y", -3.5f, "time", 1F, "EaseType", "linear"));
			}
			yield return new WaitForSeconds(1f);
			m_currentTestIsCorrect = false;
			p_beaconMiddle.transform.position = new Vector3 (m_redList[0].transform.position.x-0.5f, 0, 0);
			Finish();
		}
	}
}
