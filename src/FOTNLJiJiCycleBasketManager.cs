/*
 * Runs a fraction number-line exercise. Each test has a numerator and denominator, and that many
 * yellow pieces wait in bordered slots above a number line; each piece is one unit long or one
 * denominator-th of a unit. The player slides a ladder along the line to where the pieces will
 * end. Start loads prefabs, changes their fonts and state, draws the values for every test, then
 * builds the scene. Update drags the ladder toward the pointer while m_controlMousePos is set. A
 * mouse release on the line, or the confirm button on a tablet, locks input and starts
 * MyAnimation, which lays the pieces end to end from Point0, checks the ladder and calls Finish;
 * NewTest rebuilds the scene for the current index.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FOTNLJiJiCycleBasketManager : SectionManager 
{
	private GameObject m_line;//y = -1,x=0
	/// <summary>
	/// Holds the starting platform first, then is reused as a scratch reference for each piece the
	/// loops create, so after BuildSectionUI it points at the last piece built.
	/// </summary>
	private GameObject m_yellowSquare;
	/// <summary>
	/// Scratch reference for each slot border as it is created; m_choiceborderList keeps them all.
	/// </summary>
	private GameObject m_choiceBorder;
	/// <summary>
	/// Container for all slot borders, so NewTest removes every border by destroying this one
	/// object.
	/// </summary>
	private GameObject m_parent;
	/// <summary>
	/// Borders in creation order; BuildSectionUI places pieces at these positions by index, so this
	/// order decides where each piece starts.
	/// </summary>
	private List<GameObject> m_choiceborderList = new List<GameObject>();

	/// <summary>
	/// Container for all pieces, destroyed as one in NewTest.
	/// </summary>
	private GameObject m_squareParent;
	/// <summary>
	/// Pieces in creation order; MyAnimation reads index 0 as the width of a whole piece and
	/// expects any whole pieces to come before remainder pieces.
	/// </summary>
	private List<GameObject> m_squareList = new List<GameObject>();

	private GameObject m_ladder;
	private List<GameObject> m_lineStartPos = new List<GameObject>();
	private List<GameObject> m_lineEndPos = new List<GameObject>();


	private GameObject m_clickObj;

	private Sprite m_BGPrefab;
	private GameObject m_linePrefab;
	private GameObject m_yellowSquarePrefab;
	private GameObject m_choiceBorderPrefab;
	private GameObject m_ladderPrefab;

	/// <summary>
	/// Index into the per-test arrays; only a correct answer advances it, so a failed or redone
	/// test rebuilds with the same values.
	/// </summary>
	private int m_currentTest;
	/// <summary>
	/// Number of tests drawn and the divisor for the progress percentage.
	/// </summary>
	private int m_maxTest = 7;
	private bool m_currentTestIsCorrect;

	/// <summary>
	/// Set when the answer is committed; MouseActions ignores every event until NewTest clears it.
	/// </summary>
	private bool m_duringAnimation;
	/// <summary>
	/// Level 0 uses whole numbers and Point0 to Point4; other levels hide Point4 and respace Point0
	/// to Point3.
	/// </summary>
	private int m_currentLevel;

	private int[] m_denoNum;
	private int[] m_numerNum;

	private bool m_isDrawLine;
	private bool m_controlMousePos;
	/// <summary>
	/// One draw in 0..9 per test; outside level 0, an even draw with numerator above denominator
	/// switches the test to the mixed layout of whole pieces plus a remainder.
	/// </summary>
	private int[] m_randomNum;
	
	/// <summary>
	/// Order matters: LoadFont and InitGameVariables change prefabs that LoadAssetBundle loads, and
	/// BuildSectionUI reads the test arrays InitGameVariables fills.
	/// </summary>
	void Start()
	{ 
		BuildCommonUI();
		LoadAssetBundle();
		LoadFont();
		InitGameVariables();

		m_currentTest = 0;
		BuildSectionUI();
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (p_blocked == false)
		{
			if (m_controlMousePos == true)
			{
				// Using the camera's negated z as depth maps the pointer onto the z = 0 plane.
				Vector3 m_mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));
				// The direction includes the vertical offset, so the horizontal step shrinks as
				// the pointer moves farther above or below the ladder.
				Vector3 m_dir = (m_mousePos - m_ladder.transform.position).normalized;

				// Outside level 0 the ladder is kept between Point0 and Point3, because
				// BuildSectionUI hides Point4 there.
				if(m_currentLevel != 0)
				{

					// Within 0.1 units of the pointer, measured in 3D including height, the ladder
					// does not move.
					if (Vector3.Distance(m_mousePos, m_ladder.transform.position) > 0.1f)
					{
						if (m_ladder.transform.position.x - m_line.transform.Find("Point0").position.x >= 0)
						{
							if (m_line.transform.Find("Point3").position.x - m_ladder.transform.position.x >= 0)
							{
								// Each frame steps by 10 times the fixed timestep times the x part
								// of the direction, e.g. at most 0.2 when that timestep is 0.02;
								// the two checks after it snap the ladder back onto the end point
								// if the step overshoots.
								m_ladder.transform.Translate(new Vector3(m_dir.x * 10 * Time.fixedDeltaTime, 0, 0));
								if (m_ladder.transform.position.x - m_line.transform.Find("Point0").position.x < 0)
								{
									m_ladder.transform.position = new Vector3(m_line.transform.Find("Point0").position.x, m_ladder.transform.position.y, 0);
								}
								if (m_line.transform.Find("Point3").position.x - m_ladder.transform.position.x < 0)
								{
									m_ladder.transform.position = new Vector3(m_line.transform.Find("Point3").position.x, m_ladder.transform.position.y, 0);
								}
							}

						}
						
					}
				}
				else
				{
					if (Vector3.Distance(m_mousePos, m_ladder.transform.position) > 0.1f)
					{
						if (m_ladder.transform.position.x - m_line.transform.Find("Point0").position.x >= 0)
						{
							if (m_line.transform.Find("Point4").position.x - m_ladder.transform.position.x >= 0)
							{
								m_ladder.transform.Translate(new Vector3(m_dir.x * 10 * Time.fixedDeltaTime, 0, 0));
								if (m_ladder.transform.position.x - m_line.transform.Find("Point0").position.x < 0)
								{
									m_ladder.transform.position = new Vector3(m_line.transform.Find("Point0").position.x, m_ladder.transform.position.y, 0);
								}
								if (m_line.transform.Find("Point4").position.x - m_ladder.transform.position.x < 0)
								{
									m_ladder.transform.position = new Vector3(m_line.transform.Find("Point4").position.x, m_ladder.transform.position.y, 0);
								}
							}
							
						}
					}
				}


			}
		}
	}
	
	
	/// <summary>
	/// Loads the background sprite and the four prefabs by name; every later setup step uses them,
	/// so this runs first.
	/// </summary>
	protected override void LoadAssetBundle()
	{
		m_BGPrefab = p_assetBundle.LoadAsset<Sprite>("BG_section1_1");
		m_linePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Line");
		m_yellowSquarePrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_YellowSquare");
		m_choiceBorderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_ChoiceBorder");
		m_ladderPrefab = p_assetBundle.LoadAsset<GameObject>("Section1_1_Ladder");

		
	}
	
	/// <summary>
	/// Gives the number labels of Point0 to Point3 and the numerator, separator and denominator
	/// texts of the border prefab the default Chinese font. The prefabs themselves are changed, so
	/// every instance built later inherits it; each TextMesh also needs its renderer's material set
	/// to the font's material for the glyphs to draw from the new font.
	/// </summary>
	protected void LoadFont()
	{
		Font m_newFont = ResourceManager.Instance.defaultChineseFont;
		for (int i = 0; i < 4; i++)
		{
			m_linePrefab.transform.Find("Point" + i.ToString()).Find("Num").GetComponent<TextMesh>().font = m_newFont;
			m_linePrefab.transform.Find("Point" + i.ToString()).Find("Num").GetComponent<MeshRenderer>().material = m_newFont.material;
		}

		m_choiceBorderPrefab.transform.Find("Fraction").Find("Numer").GetComponent<TextMesh>().font = m_newFont;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Numer").GetComponent<MeshRenderer>().material = m_newFont.material;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Sep").GetComponent<TextMesh>().font = m_newFont;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Sep").GetComponent<MeshRenderer>().material = m_newFont.material;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Deno").GetComponent<TextMesh>().font = m_newFont;
		m_choiceBorderPrefab.transform.Find("Fraction").Find("Deno").GetComponent<MeshRenderer>().material = m_newFont.material;
	}
	
	/// <summary>
	/// Hides the piece prefab's own sprite and shows its Bg child, then draws every test up front.
	/// Level 0 uses denominator 1 with numerators 1 to 4; levels 1, 2 and 3 use denominators 2, 4
	/// and 3 with numerators 1 to 5, since the integer Random.Range excludes its upper bound.
	/// </summary>
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		m_yellowSquarePrefab.GetComponent<SpriteRenderer>().enabled = false;
		m_yellowSquarePrefab.transform.Find("Bg").gameObject.SetActive(true);

		m_denoNum = new int[m_maxTest];
		m_numerNum = new int[m_maxTest];

		m_randomNum = new int[m_maxTest];
		for (int i = 0; i < m_maxTest; i++)
		{
			m_randomNum[i] = UnityEngine.Random.Range(0, 10);

			if (m_currentLevel == 0)
			{
				m_denoNum[i] = 1;
				m_numerNum[i] = UnityEngine.Random.Range(1, 5);

				// A numerator equal to the previous test's is redrawn by stepping i back, so
				// neighbouring tests never share a numerator; that slot's random draw is redrawn
				// too.
				if (i != 0)
				{
					if (m_numerNum[i] == m_numerNum[i-1])
					{
						i--;
					}
				}
			}
			else if (m_currentLevel == 1)
			{
				m_denoNum[i] = 2;
				m_numerNum[i] = UnityEngine.Random.Range(1, 6);

				if (i != 0)
				{
					if (m_numerNum[i] == m_numerNum[i-1])
					{
						i--;
					}
				}
			}
			else if (m_currentLevel == 2)
			{
				m_denoNum[i] = 4;
				m_numerNum[i] = UnityEngine.Random.Range(1, 6);

				if (i != 0)
				{
					if (m_numerNum[i] == m_numerNum[i-1])
					{
						i--;
					}
				}
			}
			else if (m_currentLevel == 3)
			{
				m_denoNum[i] = 3;
				m_numerNum[i] = UnityEngine.Random.Range(1, 6);

				if (i != 0)
				{
					if (m_numerNum[i] == m_numerNum[i-1])
					{
						i--;
					}
				}
			}
		}


	}

	/// <summary>
	/// Builds one test from the values at m_currentTest: the line, a platform with the player on
	/// it, the bordered slots and their pieces, and the ladder.
	/// </summary>
	protected override void BuildSectionUI()
	{
		ChangeiOSConfirmButton(false);
		GameObject.Find("Background").transform.GetComponent<SpriteRenderer>().sprite = m_BGPrefab;
		
		m_line = Instantiate(m_linePrefab);
		m_line.name = "Line";
		m_line.transform.position = new Vector3(0, -1, 0);

		// This enlarged trigger box is the press and release area for the line, reaching below the
		// line itself.
		m_line.GetComponent<BoxCollider2D>().size = new Vector2(16, 3.5f);
		m_line.GetComponent<BoxCollider2D>().offset = new Vector2(0, -1.08f);
		m_line.GetComponent<BoxCollider2D>().isTrigger = true;

		if (m_currentLevel != 0)
		{
			m_line.transform.Find("Point4").gameObject.SetActive(false);
			// Outside level 0 the points sit at x = -4.8, -1.6, 1.6 and 4.8, so one unit spans 3.2
			// world units, the width of a whole piece.
			for (int i = 0; i < 4; i++)
			{
				m_line.transform.Find("Point" + i.ToString()).position = new Vector3(-4.8f + i * 3.2f, m_line.transform.Find("Point" + i.ToString()).position.y, 0);
			}
		}

		
		m_yellowSquare = Instantiate(m_yellowSquarePrefab);
		m_yellowSquare.name = "YellowSquare";
		// Rests the platform's bottom on the line: its center y is the line's y plus half its
		// height.
		m_yellowSquare.transform.position = new Vector3(-8f, m_line.transform.position.y + m_yellowSquare.GetComponent<Renderer>().bounds.size.y*0.5f, 0); //line.y + square.y*0.5

		// The x scale is target width over rendered width: 2 units on level 0, one 3.2-unit step
		// otherwise.
		if (m_currentLevel == 0)
		{
			m_yellowSquare.transform.localScale = new Vector3(2f / m_yellowSquare.GetComponent<Renderer>().bounds.size.x, 1, 1);
		}
		else
		{
			m_yellowSquare.transform.localScale = new Vector3(3.2f / m_yellowSquare.GetComponent<Renderer>().bounds.size.x, 1, 1);
		}

		// As a child of the line, the platform is destroyed with the line in NewTest.
		m_yellowSquare.transform.SetParent(m_line.transform);

		p_player.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
		// Puts the player 0.3 in from the platform's right end, standing on its top with a 0.05
		// overlap.
		p_player.transform.position = new Vector3(-8f + m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.3f, m_yellowSquare.transform.position.y + m_yellowSquare.GetComponent<Renderer>().bounds.size.y * 0.5f + p_player.GetComponent<Renderer>().bounds.size.y * 0.5f - 0.05f, 0);

		m_parent = new GameObject("Parent");
		// Mixed layout: remainder slots first, then one slot per whole unit, all one unit wide.
		// Slot k sits at x = Point(k % 3).x - 0.5 + (k % 3) * 0.5, y = 4 - k / 3, three to a row.
		// Example: 5/2 gives 1 remainder and 2 whole slots at x = -5.3, -1.6 and 2.1 on row y = 4.
		if (m_currentLevel != 0 && m_numerNum[m_currentTest] > m_denoNum[m_currentTest] && m_randomNum[m_currentTest]%2 == 0)
		{
			for (int i = 0; i < m_numerNum[m_currentTest] % m_denoNum[m_currentTest]; i++)
			{
				m_choiceBorder = Instantiate(m_choiceBorderPrefab);
				m_choiceBorder.name = i.ToString();
				m_choiceBorder.transform.localScale = new Vector3(3.2f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1, 1);
				m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + (i % 3).ToString()).position.x - 0.5f + i % 3 * 0.5f, 4 - (i / 3 * 1), 0);
				m_choiceBorder.transform.SetParent(m_parent.transform);
				
				m_choiceborderList.Add(m_choiceBorder);
			}
			
			// The slot index continues after the remainder slots, so whole slots fill the grid
			// positions that follow them.
			for (int i = 0; i < m_numerNum[m_currentTest] / m_denoNum[m_currentTest]; i++)
			{
				m_choiceBorder = Instantiate(m_choiceBorderPrefab);
				m_choiceBorder.name = i.ToString();
				m_choiceBorder.transform.localScale = new Vector3(3.2f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1, 1);
				m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + ((i + m_numerNum[m_currentTest] % m_denoNum[m_currentTest]) % 3).ToString()).position.x - 0.5f + (i + m_numerNum[m_currentTest] % m_denoNum[m_currentTest]) % 3 * 0.5f, 4 - ((i + m_numerNum[m_currentTest] % m_denoNum[m_currentTest]) / 3 * 1), 0);
				m_choiceBorder.transform.SetParent(m_parent.transform);
				
				m_choiceborderList.Add(m_choiceBorder);
			}
		}
		else
		{
			// Plain layout: one slot per numerator unit in the same three-per-row grid; level 0
			// slots are 3 wide and start 1 to the right of their point, other levels 3.2 wide and
			// 0.5 to the left.
			for (int i = 0; i < m_numerNum[m_currentTest]; i++)
			{
				m_choiceBorder = Instantiate(m_choiceBorderPrefab);
				m_choiceBorder.name = i.ToString();
				if (m_currentLevel == 0)
				{
					m_choiceBorder.transform.localScale = new Vector3(3f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1, 1);
				}
				else
				{
					m_choiceBorder.transform.localScale = new Vector3(3.2f / m_choiceBorder.GetComponent<Renderer>().bounds.size.x, 1, 1);
				}
				if (m_currentLevel == 0)
				{
					m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + (i % 3).ToString()).position.x + 1f + i % 3 * 0.5f, 4 - (i / 3 * 1), 0);
				}
				else
				{
					m_choiceBorder.transform.position = new Vector3(m_line.transform.Find("Point" + (i % 3).ToString()).position.x - 0.5f + i % 3 * 0.5f, 4 - (i / 3 * 1), 0);
				}
				m_choiceBorder.transform.SetParent(m_parent.transform);
				
				m_choiceborderList.Add(m_choiceBorder);
			}
		}


		m_squareParent = new GameObject("SquareParent");


		// Pieces take slot positions by list index: whole pieces fill the first slots and
		// remainder pieces the rest. A whole piece is one unit wide and a remainder piece one
		// denominator-th of that, so 5/2 gives widths of about 3.2, 3.2 and 1.6. Taking 0.01 off
		// the rendered width makes each scale slightly larger.
		if (m_currentLevel != 0 && m_numerNum[m_currentTest] > m_denoNum[m_currentTest] && m_randomNum[m_currentTest]%2 == 0)
		{
			for (int i = 0; i < m_numerNum[m_currentTest] / m_denoNum[m_currentTest]; i++)
			{
				m_yellowSquare = Instantiate(m_yellowSquarePrefab);
				m_yellowSquare.name = i.ToString();
				m_yellowSquare.transform.position = m_choiceborderList[i].transform.position;

				m_yellowSquare.transform.localScale = new Vector3(3.2f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f), 1, 1);

				m_yellowSquare.transform.SetParent(m_squareParent.transform);

				m_squareList.Add(m_yellowSquare);
			}

			for (int i = 0; i < m_numerNum[m_currentTest] % m_denoNum[m_currentTest]; i++)
			{
				m_yellowSquare = Instantiate(m_yellowSquarePrefab);
				m_yellowSquare.name = i.ToString();
				m_yellowSquare.transform.position = m_choiceborderList[i + m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].transform.position;

				m_yellowSquare.transform.localScale = new Vector3(3.2f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f)/m_denoNum[m_currentTest], 1, 1);

				m_yellowSquare.transform.SetParent(m_squareParent.transform);

				m_squareList.Add(m_yellowSquare);
			}

		}
		else
		{
			// Plain layout: one piece per slot, each one denominator-th of a unit, so 3/2 gives
			// three pieces about 1.6 wide.
			for (int i = 0; i < m_choiceborderList.Count; i++)
			{
				m_yellowSquare = Instantiate(m_yellowSquarePrefab);
				m_yellowSquare.name = i.ToString();
				m_yellowSquare.transform.position = m_choiceborderList[i].transform.position;

				if (m_currentLevel == 0)
				{
					m_yellowSquare.transform.localScale = new Vector3(3f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f)/m_denoNum[m_currentTest], 1, 1);
				}
				else
				{
					m_yellowSquare.transform.localScale = new Vector3(3.2f / (m_yellowSquare.GetComponent<Renderer>().bounds.size.x - 0.01f)/m_denoNum[m_currentTest], 1, 1);
					
				}

				m_yellowSquare.transform.SetParent(m_squareParent.transform);
				
				m_squareList.Add(m_yellowSquare);
			}
		}
		

		m_ladder = Instantiate(m_ladderPrefab);
		m_ladder.name = "Ladder";
		m_ladder.transform.position = new Vector3(m_line.transform.Find("Point0").position.x, -0.35f, 0);

		// With a mouse the ladder tracks the pointer at once; on a tablet MouseActions turns
		// tracking on only while the line is pressed.
		if (ResourceManager.Instance.isTablet == false)
		{
			m_controlMousePos = true;
		}
		
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		// Every event, redo included, is dropped while the check animation runs.
		if(m_duringAnimation)
			return;

		base.MouseActions(sender, eventString);
		if(p_blocked)return;
		
		if(sender == p_redo && eventString == "down")
		{
			// Rebuilds the current test without advancing it.
			RedoCurrentTest();
		}

		// With a mouse, press dims the ladder and release commits. On a tablet, entering the line
		// shows the confirm button and press and release start and stop dragging, leaving the
		// commit to the button.
		if (sender == m_line && sender != p_iOSConfirmButton)
		{
			if (eventString == "enter")
			{
				if (ResourceManager.Instance.isTablet == true && ResourceManager.Instance.isTablet == true)
				{
					ChangeiOSConfirmButton(true);
				}
					
			}

			if (ResourceManager.Instance.isTablet == true)
			{
				if (eventString == "down")
				{
					m_controlMousePos = true;
				}
				if (eventString == "up")
				{
					m_controlMousePos = false;
				}

			}

			if(eventString.Equals("down") == true && ResourceManager.Instance.isTablet == false)
			{
				m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
			}

			// Committing removes the line's collider and mouse handler so no more line events
			// arrive, stops dragging and hides the borders so only the pieces remain, then runs
			// the check.
			if(eventString.Equals("up") == true && ResourceManager.Instance.isTablet == false)
			{
				m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,1);

				m_duringAnimation = true;
				m_controlMousePos = false;

				Destroy(m_line.GetComponent<BoxCollider2D>());
				Destroy(m_line.GetComponent<OnMouseAction>());

				for (int i = 0; i < m_choiceborderList.Count; i++)
				{
					m_choiceborderList[i].SetActive(false);
				}

				StartCoroutine(MyAnimation());
			}
			

		}
		else if (sender == p_iOSConfirmButton)
		{
			if (eventString.Equals("down") == true && ResourceManager.Instance.isTablet == true)
			{
				m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 0.5f);
			}

			// Same commit sequence as the mouse release, after hiding the confirm button.
			if (eventString.Equals("up") == true && ResourceManager.Instance.isTablet == true)
			{
				if (ResourceManager.Instance.isTablet == true)
				{
					ChangeiOSConfirmButton(false);
				}

				m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);

				m_duringAnimation = true;
				m_controlMousePos = false;

				Destroy(m_line.GetComponent<BoxCollider2D>());
				Destroy(m_line.GetComponent<OnMouseAction>());

				for (int i = 0; i < m_choiceborderList.Count; i++)
				{
					m_choiceborderList[i].SetActive(false);
				}

				StartCoroutine(MyAnimation());
			}
			

		}

	}

	/// <summary>
	/// Marks the test as not correct before rebuilding, so m_currentTest stays where it is.
	/// </summary>
	private void RedoCurrentTest()
	{
		m_currentTestIsCorrect = false;
		NewTest();
	}

	/// <summary>
	/// Destroys both containers, the ladder and the line (which owns the platform), then rebuilds
	/// and re-enables input. The lists must be cleared first, because BuildSectionUI appends to
	/// them and reads slots by index.
	/// </summary>
	protected override void NewTest()
	{
		Destroy(m_squareParent);
		Destroy(m_parent);
		Destroy(m_ladder);
		Destroy(m_line);

		m_squareList.Clear();
		m_choiceborderList.Clear();
		BuildSectionUI();
		m_duringAnimation = false;
	}
	
	void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
		
		
	}
	
	/// <summary>
	/// On success, advances the index and reports progress as a share of m_maxTest; after the third
	/// correct test that is 3 / 7, about 0.43. On failure it reports without advancing.
	/// </summary>
	void Finish()
	{
		if(m_currentTestIsCorrect == true)
		{
			m_currentTest++;
			float m_percentage = (float)(m_currentTest)/(float)(m_maxTest);
			
			base.UpdatePlayerOnSuccess();
			base.UpdateStatusBarOnSuccess(m_percentage);
			
		}
		else
		{
			UpdatePlayerOnFailure();
			base.UpdateStatusBarOnFailure();
		}
		
	}
	
	/// <summary>
	/// Waits one second, then hands over to the base class's end-of-test handling.
	/// </summary>
	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		base.OnTestFinished();
	}

	/// <summary>
	/// Lays the pieces one at a time onto the line from Point0 and checks the ladder position from
	/// commit time. The answer is correct when the pieces' far end, Point0.x plus their total
	/// width, lies strictly inside the ladder's horizontal extent (center x plus or minus half its
	/// width). On success the player walks to the ladder, climbs down and jumps before Finish; on
	/// failure a beacon marks the correct end.
	/// </summary>
	IEnumerator MyAnimation()
	{
		// Holds the ladder position at commit time, which is the answer under test.
		Vector3 m_mousePos = m_ladder.transform.position;
		// Mixed-layout end point: Point0.x + remainder * remainder-piece width + whole *
		// whole-piece width; for 5/2 that is -4.8 + 1.6 + 6.4 = 3.2. With no remainder only the
		// whole term counts.
		if (m_currentLevel != 0 && m_numerNum[m_currentTest] > m_denoNum[m_currentTest] && m_randomNum[m_currentTest]%2 == 0)
		{
			if ((m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0 && (m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * m_squareList[m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f) && m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0)
				&& (m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * m_squareList[m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
				|| (m_numerNum[m_currentTest] % m_denoNum[m_currentTest] == 0 && (m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest]/m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f) && m_numerNum[m_currentTest] % m_denoNum[m_currentTest] == 0)
				&& (m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest]/m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f))
			{
				
			}
			else
			{
				// A ladder that misses the end point gets sorting order 5 before the pieces move.
				m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
			}
			int m_temp = 0;
			int m_temp0 = 0;
			// m_temp counts the pieces laid by the first rule below and m_temp0 picks the piece
			// whose size that rule uses. With a zero remainder m_temp is 0, so every piece goes
			// through the second rule.
			if (m_currentLevel != 0 && m_randomNum[m_currentTest]%2 == 0)
			{
				if(m_numerNum[m_currentTest] > m_denoNum[m_currentTest] && m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0)
				{
					m_temp = m_numerNum[m_currentTest] / m_denoNum[m_currentTest];
					m_temp0 = m_numerNum[m_currentTest] % m_denoNum[m_currentTest];
				}
				else
				{
					m_temp = m_numerNum[m_currentTest] % m_denoNum[m_currentTest];
					m_temp0 = m_numerNum[m_currentTest] / m_denoNum[m_currentTest];
				}
			}
			
			
			for (int i = 0; i < m_squareList.Count; i++)
			{
				if (i < m_temp)
				{
					// Piece i lands i widths past Point0, resting on the line; the extra 0.01 per
					// index to the left makes neighbours overlap slightly.
					iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_line.transform.Find("Point0").position.x + i * m_squareList[m_temp0].GetComponent<Renderer>().bounds.size.x - (i+1)*0.01f, "y", m_line.transform.position.y + m_squareList[m_temp0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f, "EaseType", "linear"));
				}
				else
				{
					// Later pieces start after all whole pieces and step by their own width; for
					// 4/2, piece 0 lands at Point0.x + 2 * 3.2 - 2 * 3.2 = Point0.x.
					iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x + (i - m_numerNum[m_currentTest] / m_denoNum[m_currentTest]) * m_squareList[i].GetComponent<Renderer>().bounds.size.x - (i+1)*0.01f, "y", m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y * 0.5f, "time", 0.8f, "EaseType", "linear"));
				}
				
				// Waiting 0.85 s after each 0.8 s move makes the pieces arrive one after another.
				yield return new WaitForSeconds(0.85f);
			}

			if((m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0 && (m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest]  * m_squareList[m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f) && m_numerNum[m_currentTest] % m_denoNum[m_currentTest] != 0)
				&& (m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * m_squareList[m_numerNum[m_currentTest] / m_denoNum[m_currentTest]].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f)
				|| (m_numerNum[m_currentTest] % m_denoNum[m_currentTest] == 0 && (m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest]/m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f) && m_numerNum[m_currentTest] % m_denoNum[m_currentTest] == 0)
				&& (m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest]/m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f))
			{
				m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
				p_playerAnimator.SetInteger("walkstatus", 1);
				//switch player state to walking to ladder
				
				float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
				iTween.MoveBy(p_player, iTween.Hash("x", m_distance,  "speed",3.5f,  "EaseType", "linear"));
				// The wait is distance over the 3.5 speed, e.g. 7 units takes 2 s, so the climb
				// starts as the walk ends.
				yield return new WaitForSeconds(m_distance/3.5f);

				p_playerAnimator.SetInteger("walkstatus", 3);
				//switch player state to walking in ladder

				m_distance = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
				
				// The climb runs from a quarter of the player's height above its center down to
				// the ladder's bottom edge; the 0.08 s margin lets it finish before the jump
				// state.
				iTween.MoveBy(p_player, iTween.Hash("y", -m_distance, "speed",3.5f,	"EaseType", "linear"));
				yield return new WaitForSeconds(m_distance/3.5f + 0.08f);

				p_playerAnimator.SetInteger("walkstatus", 4);
				//switch player state to jump and jump
				yield return new WaitForSeconds(0.15f);

				m_currentTestIsCorrect = true;
				Finish();
			}
			else
			{
				m_currentTestIsCorrect = false;
				// The beacon goes 0.5 past the correct end at y = 0. Here m_temp is the whole
				// count, so m_squareList[m_temp] is the first remainder piece when there is a
				// remainder.
				p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_numerNum[m_currentTest] % m_denoNum[m_currentTest] * m_squareList[m_temp].GetComponent<Renderer>().bounds.size.x + m_numerNum[m_currentTest] / m_denoNum[m_currentTest] * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
				Finish();
			}
		}
		else
		{
			
			// Plain-layout end point is Point0.x plus piece count times piece width; 3/2 gives
			// -4.8 + 3 * 1.6 = 0, so the ladder must straddle x = 0.
			if((m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f) && (m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f))
			{
			}
			else
			{
				m_ladder.GetComponent<SpriteRenderer>().sortingOrder = 5;
			}
			for (int i = 0; i < m_squareList.Count; i++)
			{
				// Same end-to-end placement as the mixed case, with every piece the width of the
				// first.
				iTween.MoveTo(m_squareList[i], iTween.Hash("x", m_line.transform.Find("Point0").position.x + i * m_squareList[0].GetComponent<Renderer>().bounds.size.x-(i+1)*0.01f, "y", m_line.transform.position.y + m_squareList[0].GetComponent<Renderer>().bounds.size.y*0.5f, "time", 0.8f, "EaseType", "linear"));
				
				yield return new WaitForSeconds(0.85f);
			}
			if((m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x > m_mousePos.x - m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f) && (m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x < m_mousePos.x + m_ladder.GetComponent<Renderer>().bounds.size.x * 0.5f))
			{
				m_ladder.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
				p_playerAnimator.SetInteger("walkstatus", 1);
				//switch player state to walking to ladder

				float m_distance = m_ladder.transform.position.x - p_player.transform.position.x;
				iTween.MoveBy(p_player, iTween.Hash("x", m_distance, "speed",3.5f, "EaseType", "linear"));
				yield return new WaitForSeconds(m_distance/3.5f);
				
				p_playerAnimator.SetInteger("walkstatus", 3);
				//switch player state to walking in ladder
				
				m_distance = p_player.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y * 0.25f - (m_ladder.transform.position.y - m_ladder.GetComponent<Renderer>().bounds.size.y * 0.5f);
				iTween.MoveBy(p_player, iTween.Hash("y", -m_distance, "speed",3.5f, "EaseType", "linear"));
				yield return new WaitForSeconds(m_distance/3.5f + 0.08f);

				p_playerAnimator.SetInteger("walkstatus", 4);
				//switch player state to jump and jump
				yield return new WaitForSeconds(0.15f);
				
				m_currentTestIsCorrect = true;
				Finish();
			}
			else
			{
				m_currentTestIsCorrect = false;
				// The beacon goes 0.5 past the correct end point.
				p_beaconMiddle.transform.position = new Vector3(m_line.transform.Find("Point0").position.x + m_squareList.Count * m_squareList[0].GetComponent<Renderer>().bounds.size.x + 0.5f, 0, 0);
				Finish();
			}
		}
		
	}
}
