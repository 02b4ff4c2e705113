/*
 * A fraction-comparison exercise: each test shows a left and a right fraction as text, and the
 * player picks a comparison by moving the mouse up, down or through the middle. A scissor lift,
 * drawn as a gray base with five chained pairs of blue arms, shows the choice as it is made. When
 * the choice is confirmed, SetNum runs on the right fraction, then on the left, and then
 * SetTanHuang. Each SetNum pass builds a column of bars for one fraction, with the filled bars
 * reaching a height that matches the fraction's value. SetTanHuang then judges the choice, moves
 * the lift platform and calls Finish. Every object of a test hangs under m_parent, so NewTest can
 * destroy the whole test in one call and rebuild it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

/// <summary>
/// Data flows from InitGameVariables, which fills all seven fraction pairs up front, to
/// BuildSectionUI, which builds one test indexed by m_currentTest. Input in Update or MouseActions
/// then starts the chain of coroutines, and Finish moves m_currentTest forward only on success.
/// </summary>
public class FOFractionMoreOrLessManager : SectionManager 
{
	//-----------------------------------------------------------------------
	//	Attributes
	//-----------------------------------------------------------------------
	
	// Private
	
	// Variables used to contain the UI elements of a new test
	private GameObject	m_parent; // Used to easily destroy everything that a new
									// test consist of.
	private GameObject	m_LNum;		// Fraction (Left) Number
	private GameObject	m_RNum;		// Fraction (Right) Number
	private GameObject	m_tanHuang; // balance
	private GameObject	m_lLine; 
	private GameObject	m_rLine;
	private GameObject 	m_iosClickObj;
	
	// Game Controlling variables
	private int		m_currentTest; // Index of current test
	private bool	m_currentTestIsCorrect; // Shows if current test is
											// finished correctly
	private bool	m_duringAnimation; // Determines if animation is in play or not
	
	// Environment for current test
	private int			m_currentLevel; // Index of current level (for data collection)
	/// <summary>
	/// Each entry is {denominator, numerator}: index 0 divides and index 1 is divided when
	/// BuildSectionUI forms the mixed number, and both text objects store the denominator in child
	/// "1".
	/// </summary>
	private int[ ][ ]	m_Num; // Array containing left fraction numbers
	private int[ ][ ] 	m_Num1; // Array containing right fraction numbers
	/// <summary>
	/// Latches true once PlayerPos has been started for this test, so Update does not start it
	/// again on each following frame; BuildSectionUI resets it.
	/// </summary>
	private bool m_setPlayerPos;
	
	// Asset loaded from assetBundle
	private GameObject	m_BK; // Background
	private GameObject	m_BluePrefab;
	private GameObject	m_GrayPrefab;
	private GameObject	m_LLinePrefab; // Line at the left side
	private GameObject	m_RLinePrefab; // Line at the right side
	private GameObject	m_RectPrefab; // Rectangle Prefab to be instantiated during tests
	private GameObject	m_TextPrefab; // Text Prefab to be instantiated during tests
	private GameObject	m_BK_Up;

	// Variables used in objects
	private int		m_maxTest = 7; // How many tests will be done
	/// <summary>
	/// Five rotating left arms and, at the same index, the five right arms. Arm k&gt;0 is pinned to
	/// the far joint of the opposite arm at k-1, so after any change of angle every arm must be
	/// placed again in index order.
	/// </summary>
	private List<GameObject> m_tanHuangL = new List<GameObject>();
	private List<GameObject> m_tanHuangR = new List<GameObject>();
	/// <summary>
	/// Filled bars of the right and left columns; the last entry in each is the top filled bar,
	/// which carries that side's line.
	/// </summary>
	private List<GameObject> 	m_lRect = new List<GameObject> ();
	private List<GameObject> 	m_rRect = new List<GameObject> ();
	private List<GameObject>	m_lRectWhite = new List<GameObject> ();
	private List<GameObject>	m_rRectWhite = new List<GameObject> ();
	/// <summary>
	/// Holds "Up", "Down" or "Middle" as set by Update from the mouse height; SetNum and
	/// SetTanHuang read it once the choice has been confirmed.
	/// </summary>
	private string m_MousePos = "M";
	/// <summary>
	/// Total height factor shared by one denominator's worth of bars; each bar is scaled to
	/// m_rectSc/denominator, so a full unit of bars always stacks to the same height whatever the
	/// denominator.
	/// </summary>
	private float m_rectSc = 5;
	private VectorLine line;
	/// <summary>
	/// Lines currently drawn by drawBundleLines, kept so they can be destroyed together before the
	/// next set is drawn.
	/// </summary>
	private List<VectorLine> ListLines = new List<VectorLine>();
	/// <summary>
	/// Reused two-point buffer filled again for each line; VectorLine gets a fresh pair of points
	/// on each pass of drawBundleLines.
	/// </summary>
	private Vector2[] linePoints = 
	{
		Vector2.zero, Vector2.zero
	};

	//-----------------------------------------------------------------------
	//	Unity methods
	//-----------------------------------------------------------------------

	// Use this for initialization
	void Start () 
	{
		// The asset bundle must be loaded before InitGameVariables, which reads m_BK, and both
		// must finish before BuildSectionUI creates objects from the loaded prefabs.
		BuildCommonUI ();
		LoadAssetBundle ();
		InitGameVariables ();

		m_currentTest = 0;
		BuildSectionUI ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// When the section is blocked, the lift neither follows the mouse nor takes a
		// confirmation.
		if( !p_blocked )
		{
			// After a successful test, once the player has walked to x ≥ 0 the lift carries them
			// to the right line's height. With a "Middle" choice this does not happen.
			if( m_currentTestIsCorrect == true && m_MousePos != "Middle" && m_setPlayerPos == false )
			{
				if(p_player.transform.position.x >= 0)
				{
					m_setPlayerPos = true;
					StartCoroutine (PlayerPos ());
				}
			}
			if( m_duringAnimation == false )
				
			{
				// A depth of 10 gives the world-space point on the play plane under the cursor;
				// only its y decides the choice.
				Vector3 mousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
				if(mousePos.y < 5 && mousePos.y > -5)
				{
					for( int m=0;m<m_tanHuangL.Count;m++)
					{
						// Within 0.25 of the center all arms lie flat, which shows "equal";
						// outside that band they open to ±22 degrees, which raises the platform.
						if(mousePos.y < 0.25f && mousePos.y > -0.25f)
						{
							m_tanHuangL[m].transform.eulerAngles = new Vector3(0,0,0);
							m_tanHuangR[m].transform.eulerAngles = new Vector3(0,0,0);
						}
						else
						{
							m_tanHuangL[m].transform.eulerAngles = new Vector3(0,0,22);
							m_tanHuangR[m].transform.eulerAngles = new Vector3(0,0,-22f);
						}
						// Arm 0 keeps its place, and each later arm is moved onto the joint of the
						// arm before it. Platform "1" is set to the top joint's height, so it ends
						// at the height of the last arm.
						if(m > 0)
						{
							m_tanHuangL[m].transform.position = m_tanHuangR[m-1].transform.Find("R").Find("L").position;
							m_tanHuangR[m].transform.position = m_tanHuangL[m-1].transform.Find("L").Find("R").position;
							m_tanHuang.transform.Find("1").transform.position = new Vector3(0,m_tanHuangL[m].transform.Find("L").Find("R").position.y,0);
						}
					}
					// Below the band, the whole lift drops to the floor at y=-4.9, so the same
					// raised arms show "less than" lower on screen.
					if(mousePos.y < -0.25f)
					{
						m_tanHuang.transform.position = new Vector3(0,-4.9f,0);
					}
					else
					{
						m_tanHuang.transform.position = new Vector3(0,0,0);
					}
					// The same ±0.25 thresholds as the arm angles; for example, y=-1 gives "Down"
					// and y=0.1 gives "Middle".
					if(mousePos.y < -0.25f) 
						m_MousePos = "Down";
					else if(mousePos.y > 0.25f)
						m_MousePos = "Up";
					else
						m_MousePos = "Middle";
					// On tablets a tap only shows the confirm button; the choice is committed
					// through MouseActions when that button is pressed.
					if(ResourceManager.Instance.isTablet == true)
					{
						if (Input.GetMouseButtonDown(0) ||
						    Input.GetMouseButtonUp(0))
						{
							ChangeiOSConfirmButton (true);
						}
					}
					// On other platforms, releasing the mouse commits the current choice. Setting
					// m_duringAnimation freezes the lift and blocks further input until NewTest
					// clears it.
					if (Input.GetMouseButtonUp(0) && ResourceManager.Instance.isTablet == false)
					{
						m_duringAnimation = true;
						for( int l=0;l<m_tanHuangL.Count;l++)
						{
							m_tanHuangL[l].GetComponent<SpriteRenderer>().color = Color.white;
							m_tanHuangL[l].transform.Find("L").GetComponent<SpriteRenderer>().color = Color.white;
							m_tanHuangL[l].transform.Find("L").Find("R").GetComponent<SpriteRenderer>().color = Color.white;
							m_tanHuangL[l].transform.Find("L").Find("M").GetComponent<SpriteRenderer>().color = Color.white;
							m_tanHuangR[l].GetComponent<SpriteRenderer>().color = Color.white;
							m_tanHuangR[l].transform.Find("R").GetComponent<SpriteRenderer>().color = Color.white;
							m_tanHuangR[l].transform.Find("R").Find("L").GetComponent<SpriteRenderer>().color = Color.white;
							m_tanHuangR[l].transform.Find("R").Find("M").GetComponent<SpriteRenderer>().color = Color.white;
						}
						m_tanHuang.GetComponent<SpriteRenderer>().color = Color.white;
						m_tanHuang.transform.Find("1").GetComponent<SpriteRenderer>().color = Color.white;
						// The right fraction is animated first; SetNum passes on to the left one
						// through ToSetText.
						StartCoroutine(SetNum(m_RNum));
					}
				}
			}
		}
	}

	//-----------------------------------------------------------------------
	//	Overrided methods of parent's class
	//-----------------------------------------------------------------------
	
	// Loads asset in asset bundle to internal variables
	protected override void LoadAssetBundle()
	{
		// The prefab's three text children (denominator, numerator, whole part) are given the
		// platform's Chinese font and its material, so every later copy uses it.
		Font defaultChin = ResourceManager.Instance.defaultChineseFont;

		m_BK 		 = p_assetBundle.LoadAsset<GameObject> ("Section2_BK");
		
		m_BluePrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_Blue");
		m_GrayPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_Gray");
		
		m_LLinePrefab = p_assetBundle.LoadAsset<GameObject>("Section2_LLine");
		m_RLinePrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_RLine");
		m_RectPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_Rect");
		m_TextPrefab = p_assetBundle.LoadAsset<GameObject> ("Section2_Text");
		m_BK_Up = p_assetBundle.LoadAsset<GameObject> ("Section2_BK_0");
		m_TextPrefab.transform.Find ("1").GetComponent<TextMesh> ().font = defaultChin;
		m_TextPrefab.transform.Find ("1").GetComponent<MeshRenderer> ().material = defaultChin.material;
		m_TextPrefab.transform.Find ("2").GetComponent<TextMesh> ().font = defaultChin;
		m_TextPrefab.transform.Find ("2").GetComponent<MeshRenderer> ().material = defaultChin.material;
		m_TextPrefab.transform.Find ("3").GetComponent<TextMesh> ().font = defaultChin;
		m_TextPrefab.transform.Find ("3").GetComponent<MeshRenderer> ().material = defaultChin.material;
	}
	
	// Determines and constructs internal variables for game controlling
	protected override void InitGameVariables()
	{
		m_currentLevel = GameController.Instance.currentLevel;
		// All seven tests are made here at once; BuildSectionUI reads entry m_currentTest.
		m_Num = new int[m_maxTest][ ];
		m_Num1 = new int[m_maxTest][ ];
		for (int i = 0; i < m_maxTest; i++) 
		{
			m_Num [i] = new int[2];
			m_Num1 [i] = new int[2];
			
			// Level 0 uses the same denominator on both sides. Random.Range with ints excludes its
			// upper bound, so the denominator is 3..9 and each numerator is 1..denominator, e.g.
			// 5/7 against 2/7.
			if (m_currentLevel == 0) 
			{
				m_Num [i] [0] = Random.Range (3, 10);
				m_Num [i] [1] = Random.Range (1, m_Num [i] [0] + 1);
				m_Num1 [i] [0] = m_Num [i] [0];
				m_Num1 [i] [1] = Random.Range (1, m_Num1 [i] [0] + 1);
			} 
			else if (m_currentLevel == 1) 
			{
				// Level 1 uses unit fractions with denominators 2..9, e.g. 1/4 against 1/6.
				m_Num [i] [0] = Random.Range (2, 10);
				m_Num [i] [1] = 1;
				m_Num1 [i] [0] = Random.Range (2, 10);
				m_Num1 [i] [1] = 1;
			} 
			else 
			{
				// Other levels share the numerator. The loop draws again until the right
				// denominator is at least that numerator, so the right fraction never exceeds 1;
				// e.g. 4/6 against 4/9.
				do 
				{
					m_Num [i] [0] = Random.Range (3, 10);
					m_Num [i] [1] = Random.Range (1, m_Num [i] [0] + 1);
					m_Num1 [i] [0] = Random.Range (3, 10);
					m_Num1 [i] [1] = m_Num [i] [1];
				} while(m_Num1 [i] [0] < m_Num1 [i] [1]);
			}

			// Random.Range(0,15) returns 0..14, so in 5 of 15 cases the left fraction is made
			// identical to the right and "Middle" is the expected answer.
			if(Random.Range(0,15)<5)
			{
				m_Num[i][0] = m_Num1[i][0];
				m_Num[i][1] = m_Num1[i][1];
			}
		}
		
		// Starts true; BuildSectionUI sets it true again for each test, and SetTanHuang overwrites
		// it with the real result.
		m_currentTestIsCorrect = true;
		
		//---------------------Background---------------------------------------
		GameObject.Find ("Background").GetComponent<SpriteRenderer>().sprite = m_BK.GetComponent<SpriteRenderer>().sprite;

		// The top background piece is not placed under m_parent, so NewTest leaves it in place.
		GameObject BK_UP = Instantiate (m_BK_Up);
		BK_UP.transform.position = new Vector3 (0, 5.6f, 0);
	}
	

	protected override void BuildSectionUI()
	{	
		// Everything created below, and the bars SetNum adds later, is parented here so that
		// NewTest can remove a test with one Destroy.
		m_parent = new GameObject ("Parent");
		m_setPlayerPos = false;
		m_MousePos = "Middel";
		m_rectSc = 5;
		m_LNum = Instantiate (m_TextPrefab);
		m_LNum.transform.Find ("1").GetComponent<TextMesh> ().text = m_Num [m_currentTest] [0].ToString ();
		// Shows a mixed number: the remainder as numerator and the quotient as whole part. For 7/3
		// this is 1/3 with whole part 2.
		m_LNum.transform.Find ("2").GetComponent<TextMesh> ().text = (m_Num [m_currentTest] [1] % m_Num [m_currentTest] [0]).ToString ();
		int zhengshu = m_Num [m_currentTest] [1] / m_Num [m_currentTest] [0];
		// An exact multiple would show a zero numerator, so one whole is moved back into it: 6/3
		// becomes whole 1 with 3/3, and 4/4 becomes 4/4 with no whole. With the ranges
		// InitGameVariables draws, numerators never exceed denominators, so the whole part stays
		// empty.
		if (m_Num [m_currentTest] [1] % m_Num [m_currentTest] [0] == 0)
		{	
			m_LNum.transform.Find ("2").GetComponent<TextMesh> ().text = m_Num [m_currentTest] [0].ToString ();
			zhengshu = zhengshu - 1;
		}
		// A whole part above 1 needs more than two units of bars in the column, so the bars are
		// shrunk to keep the column on screen.
		if (zhengshu > 1) 
		{
			m_rectSc = 3;
		}
		// An empty whole-part text is the signal SetNum uses to skip its mixed-to-improper step.
		m_LNum.transform.Find ("3").GetComponent<TextMesh> ().text = zhengshu > 0 ? zhengshu.ToString () : string.Empty;
		m_LNum.transform.position = new Vector3 (-4, 0, 0);
		m_LNum.transform.SetParent (m_parent.transform);
		
		
		m_RNum = Instantiate (m_TextPrefab);
		m_RNum.transform.Find ("1").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest] [0].ToString ();
		m_RNum.transform.Find ("2").GetComponent<TextMesh> ().text = (m_Num1 [m_currentTest] [1] % m_Num1 [m_currentTest] [0]).ToString ();
		zhengshu = m_Num1 [m_currentTest] [1] / m_Num1 [m_currentTest] [0];
		if (m_Num1 [m_currentTest] [1] % m_Num1 [m_currentTest] [0] == 0)
		{
			m_RNum.transform.Find ("2").GetComponent<TextMesh> ().text = m_Num1 [m_currentTest] [0].ToString ();
			zhengshu = zhengshu - 1;
		}
		if (zhengshu > 1)
		{
			m_rectSc = 3;
		}
		m_RNum.transform.Find ("3").GetComponent<TextMesh> ().text = zhengshu > 0 ? zhengshu.ToString () : string.Empty;
		m_RNum.transform.position = new Vector3 (4, 0, 0);
		m_RNum.transform.SetParent (m_parent.transform);
		
		
		// The gray base is the lift's anchor; Update and SetNum move it, and child "1" is the
		// platform that carries the player.
		m_tanHuang = Instantiate (m_GrayPrefab);
		m_tanHuang.transform.position = Vector3.zero;
		m_tanHuang.transform.SetParent (m_parent.transform);
		for( int k=0;k<5;k++)
		{
			GameObject onMove = Instantiate (m_BluePrefab);
			onMove.name = "L";
			onMove.transform.position = m_tanHuang.transform.position;
			// The hierarchy is turned around: the prefab's "L" child is detached and made the
			// parent of its own prefab root, so rotating it turns the arm about that child's
			// pivot. The right arm is built the same way from "R".
			GameObject go = onMove.transform.Find ("L").gameObject;
			go.transform.parent = null;
			onMove.transform.SetParent(go.transform);
			m_tanHuangL.Add(go);
			
			onMove = Instantiate (m_BluePrefab);
			onMove.name = "R";
			onMove.transform.position = m_tanHuang.transform.position;
			go = onMove.transform.Find ("R").gameObject;
			go.transform.parent = null;
			onMove.transform.SetParent(go.transform);
			m_tanHuangR.Add(go);
			
			m_tanHuangL[k].transform.SetParent(m_tanHuang.transform);
			m_tanHuangR[k].transform.SetParent(m_tanHuang.transform);
			m_tanHuangL[k].transform.eulerAngles = new Vector3(0,0,0);
			m_tanHuangR[k].transform.eulerAngles = new Vector3(0,0,0);
			// Same chaining as in Update, done once so the lift starts as a flat stack with the
			// platform on top.
			if(k > 0)
			{
				m_tanHuangL[k].transform.position = m_tanHuangR[k-1].transform.Find("R").Find("L").position;
				m_tanHuangR[k].transform.position = m_tanHuangL[k-1].transform.Find("L").Find("R").position;
				m_tanHuang.transform.Find("1").transform.position = new Vector3(0,m_tanHuangL[k].transform.Find("L").Find("R").position.y,0);
			}
		}
	
		// On tablets the confirm button starts hidden until the player taps.
		if (ResourceManager.Instance.isTablet == true)
		{
			ChangeiOSConfirmButton (false);
		}
		
		m_currentTestIsCorrect = true;
		// Player starts small at the far left, drawn above the bars and lines through its high
		// sorting order.
		p_player.transform.localScale = new Vector3(0.6f,0.6f,0);
		p_player.transform.position = new Vector3(-8.6f,-1.7f,0);
		p_player.GetComponent<SpriteRenderer>().sortingOrder = 100;
	}

	protected override void MouseActions(GameObject sender, string eventString)
	{
		// While a comparison is animating, every mouse event is ignored, including redo and the
		// base class handling.
		if (m_duringAnimation == true) 
		{
			return;
		}
		
		// Check Super's method for more information
		base.MouseActions (sender, eventString);
		if( p_blocked == true )
		{
			return;
		}
		
		if (sender == p_redo && eventString == "down") 
		{
			RedoCurrentTest ();
		}
		// Clicks on status-bar items are handled only by the base class and never reach the
		// confirm logic.
		if(sender.transform.parent == p_statusBar.transform)
		{
			return;
		}

		if (ResourceManager.Instance.isTablet == true)
		{
			// Tablet counterpart of the mouse-up commit in Update: it hides the button, freezes
			// input and starts the same SetNum chain.
			if (sender ==p_iOSConfirmButton && eventString == "down")
			{
				m_duringAnimation = true;
				ChangeiOSConfirmButton (false);
				for( int l=0;l<m_tanHuangL.Count;l++)
				{
					m_tanHuangL[l].GetComponent<SpriteRenderer>().color = Color.white;
					m_tanHuangL[l].transform.Find("L").GetComponent<SpriteRenderer>().color = Color.white;
					m_tanHuangL[l].transform.Find("L").Find("R").GetComponent<SpriteRenderer>().color = Color.white;
					m_tanHuangL[l].transform.Find("L").Find("M").GetComponent<SpriteRenderer>().color = Color.white;
					m_tanHuangR[l].GetComponent<SpriteRenderer>().color = Color.white;
					m_tanHuangR[l].transform.Find("R").GetComponent<SpriteRenderer>().color = Color.white;
					m_tanHuangR[l].transform.Find("R").Find("L").GetComponent<SpriteRenderer>().color = Color.white;
					m_tanHuangR[l].transform.Find("R").Find("M").GetComponent<SpriteRenderer>().color = Color.white;
				}
				m_tanHuang.GetComponent<SpriteRenderer>().color = Color.white;
				m_tanHuang.transform.Find("1").GetComponent<SpriteRenderer>().color = Color.white;
				StartCoroutine (SetNum (m_RNum));
			}
		}
	}
	

	protected override void NewTest()
	{	
		// Destroys texts, lift, bars and the lines parented to bars in one call; the lists hold
		// only references to these objects, so they are cleared to drop them.
		Destroy (m_parent);

		m_tanHuangL.Clear ();
		m_tanHuangR.Clear ();
		m_lRect.Clear ();
		m_rRect.Clear ();
		m_lRectWhite.Clear ();
		m_rRectWhite.Clear ();

		BuildSectionUI ();
		// Input is enabled again only after the new test has been built.
		m_duringAnimation = false;
	}
	
	private void RedoCurrentTest()
	{
		if (ResourceManager.Instance.isTablet == true)
		{
			ChangeiOSConfirmButton (false);
		}
		
		// m_currentTest is not changed, so NewTest rebuilds the same fraction pair.
		m_currentTestIsCorrect = false;
		NewTest ();
	}

	private void UpdatePlayerOnFailure()
	{
		// Places the middle beacon before the base class runs its failure handling.
		p_beaconMiddle.transform.position = new Vector3 (-1.1f, 0, 0);
		base.UpdatePlayerOnFailure ();
	}

	private void Finish()
	{
		p_player.SetActive (true);
		if (m_currentTestIsCorrect == true) 
		{
			m_currentTest++;
			// Progress is computed after the increment; finishing the third of seven tests gives
			// 3/7 ≈ 0.43.
			float progress = (float)m_currentTest/(float)m_maxTest;
			UpdatePlayerOnSuccess ();
			UpdateStatusBarOnSuccess (progress);
		}
		else
		{
			UpdatePlayerOnFailure ();
			UpdateStatusBarOnFailure ();
		}
	}

	/// <summary>
	/// Builds one fraction's bar column step by step with pauses in between, then places that
	/// side's line at the height of the filled bars. It runs on m_RNum and then on m_LNum, and at
	/// the end passes control on through ToSetText.
	/// </summary>
	IEnumerator SetNum(GameObject Text)
	{
		// Only a mixed number reaches this block; it turns whole part and remainder into an
		// improper numerator, e.g. whole 2 with 1/3 becomes 7/3.
		if(Text.transform.Find("3").GetComponent<TextMesh>().text != string.Empty)
		{
			Text.transform.Find("3").GetComponent<TextMesh>().color = Color.blue;
			Text.transform.Find("2").GetComponent<TextMesh>().color = Color.blue;
			Text.transform.Find("1").GetComponent<TextMesh>().color = Color.blue;

			yield return new WaitForSeconds(0.5f);
			
			int temp = int.Parse(Text.transform.Find("2").GetComponent<TextMesh>().text) + int.Parse(Text.transform.Find("3").GetComponent<TextMesh>().text) * int.Parse(Text.transform.Find("1").GetComponent<TextMesh>().text);
			Text.transform.Find("3").GetComponent<TextMesh>().text = string.Empty;
			Text.transform.Find("2").GetComponent<TextMesh>().text = temp.ToString();
			
			yield return new WaitForSeconds(0.5f);
			
			Text.transform.Find("2").GetComponent<TextMesh>().color = Color.black;
			Text.transform.Find("1").GetComponent<TextMesh>().color = Color.black;
			
			yield return new WaitForSeconds(0.25f);
		}

		
		yield return new WaitForSeconds(0.25f);
		
		Text.transform.Find("1").GetComponent<TextMesh>().color = Color.blue;

		yield return new WaitForSeconds(0.25f);
		
		List<GameObject> tempList = new List<GameObject> ();
		
		// One unit is shown first: one bar for each part of the denominator, with lines drawn from
		// the denominator to each bar.
		int t = int.Parse (Text.transform.Find ("1").GetComponent<TextMesh> ().text);

		for (int i = 0; i < t; i++) 
		{
			tempList.Add(Instantiate(m_RectPrefab));
			// The height of each bar is m_rectSc/t, so t bars make one unit; the "up" and "down"
			// markers are moved to the bar's top and bottom edges for later use.
			tempList[i].transform.Find("Rect").localScale = new Vector3(1,m_rectSc/t,0);
			tempList[i].transform.Find("up").transform.position = new Vector3(tempList[i].transform.Find("Rect").position.x,tempList[i].transform.Find("Rect").position.y + tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y / 2,0);
			tempList[i].transform.Find("down").transform.position = new Vector3(tempList[i].transform.Find("Rect").position.x,tempList[i].transform.Find("Rect").position.y - tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y / 2,0);
			// Centers the stack on y=0: with 3 bars of height h the first sits at -h and the last
			// at +h, 2 units to the right of the text.
			tempList[i].transform.position = new Vector3(Text.transform.position.x + 2,-(tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y * (t - 1) / 2) + i * tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y,0);
			tempList[i].transform.SetParent (m_parent.transform);
		}
		drawBundleLines(tempList, Text.transform.Find("1").gameObject);
		
		yield return new WaitForSeconds(0.5f);

		Text.transform.Find("1").GetComponent<TextMesh>().color = Color.gray;
		Text.transform.Find("line").GetComponent<SpriteRenderer>().color = Color.gray;
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		
		yield return new WaitForSeconds(0.25f);
		
		// Rounds the numerator up to whole units of bars: for 7/3, 7/3*3 = 6, the remainder 1 adds
		// another 3, so 9 bars are shown.
		t = int.Parse (Text.transform.Find ("2").GetComponent<TextMesh> ().text)/int.Parse(Text.transform.Find("1").GetComponent<TextMesh>().text) * int.Parse(Text.transform.Find("1").GetComponent<TextMesh>().text);
		if(int.Parse (Text.transform.Find ("2").GetComponent<TextMesh> ().text) % int.Parse(Text.transform.Find("1").GetComponent<TextMesh>().text) >0)
		{
			t = t + int.Parse(Text.transform.Find("1").GetComponent<TextMesh>().text);
		}
		// New bars are added only past the existing ones, and all bars are centered again for the
		// new count.
		for (int i = 0; i < t; i++)
		{
			if(i >= tempList.Count)
			{
				tempList.Add(Instantiate(m_RectPrefab));
				tempList[i].transform.Find("Rect").localScale = new Vector3(1,m_rectSc/int.Parse(Text.transform.Find("1").GetComponent<TextMesh>().text),0);
				tempList[i].transform.Find("up").transform.position = new Vector3(tempList[i].transform.Find("Rect").position.x,tempList[i].transform.Find("Rect").position.y + tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y / 2,0);
				tempList[i].transform.Find("down").transform.position = new Vector3(tempList[i].transform.Find("Rect").position.x,tempList[i].transform.Find("Rect").position.y - tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y / 2,0);
				tempList[i].transform.SetParent (m_parent.transform);
			}
			tempList[i].transform.position = new Vector3(Text.transform.position.x + 2,-(tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y * (t - 1) / 2) + i * tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y,0);
		}
		
		// The first numerator-many bars are the filled part: they take the "setRect" sprite and
		// the color of that side's line prefab, and are stored in m_rRect or m_lRect.
		t = int.Parse (Text.transform.Find ("2").GetComponent<TextMesh> ().text);
		for (int i = 0; i < tempList.Count; i++)
		{
			if(i < t)
			{
				if(Text == m_RNum)
				{
					m_rRect.Add(tempList[i]);
					m_rRect[m_rRect.Count - 1].transform.Find("Rect").GetComponent<SpriteRenderer>().sprite = m_rRect[m_rRect.Count - 1].transform.Find("setRect").GetComponent<SpriteRenderer>().sprite;
					m_rRect[m_rRect.Count - 1].transform.Find("Rect").GetComponent<SpriteRenderer>().color = m_RLinePrefab.GetComponent<SpriteRenderer>().color;
				}
				else
				{
					m_lRect.Add(tempList[i]);
					m_lRect[m_lRect.Count - 1].transform.Find("Rect").GetComponent<SpriteRenderer>().sprite = m_lRect[m_lRect.Count - 1].transform.Find("setRect").GetComponent<SpriteRenderer>().sprite;
					m_lRect[m_lRect.Count - 1].transform.Find("Rect").GetComponent<SpriteRenderer>().color = m_LLinePrefab.GetComponent<SpriteRenderer>().color;
				}
			}
		}

		// The numerator is highlighted and linked to the bars it fills, just as the denominator
		// was linked to one unit.
		Text.transform.Find("2").GetComponent<TextMesh>().color = Color.blue;
		
		if(Text == m_RNum)
		{
			drawBundleLines(m_rRect,Text.transform.Find("2").gameObject);
		}
		else
		{
			drawBundleLines(m_lRect,Text.transform.Find("2").gameObject);
		}
		
		yield return new WaitForSeconds(0.5f);
		
		Text.transform.Find("2").GetComponent<TextMesh>().color = Color.gray;
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		
		yield return new WaitForSeconds(0.25f);
		
		for( int i=0;i<tempList.Count;i++)
		{
			// All bars slide 2 units left and stack up from a bottom at y=-4.91, so the top of the
			// filled bars rises in step with numerator/denominator.
			iTween.MoveTo(tempList[i],iTween.Hash("x",tempList[i].transform.position.x-2,"y",-4.91f + tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y / 2 + i * tempList[i].transform.Find("Rect").GetComponent<Renderer>().bounds.size.y,"easeType","linear","time",0.5));
		}
		
		yield return new WaitForSeconds(0.55f);
		
		if(Text == m_RNum)
		{
			m_rLine = Instantiate (m_RLinePrefab);
			// The line sits on the "up" edge of the top filled bar, which marks the fraction's
			// height; it is parented to that bar so it is destroyed with it.
			m_rLine.transform.position = new Vector3(8,m_rRect[m_rRect.Count - 1].transform.Find("up").position.y + m_rLine.GetComponent<Renderer>().bounds.size.y / 2 - 0.045f,0);
			m_rLine.transform.SetParent (m_rRect[m_rRect.Count - 1].transform);
			
			// For "Down" the lift stands on the floor and its arms open or close until the
			// platform reaches the right line. For other choices the base jumps to the line and
			// follows it.
			if(m_MousePos == "Down")
			{
				m_tanHuang.transform.position = new Vector3(0,-4.9f,0);
				if(m_tanHuang.transform.Find("1").position.y > m_rLine.transform.position.y + 0.03f)
				{
					// Whichever side the platform starts on, the arms turn 10 degrees per second
					// each frame until the platform passes the target. Turning left arms downward
					// lowers it, and the opposite direction raises it.
					while(m_tanHuang.transform.Find("1").position.y > m_rLine.transform.position.y + 0.03f)
					{
						for(int i=0;i<m_tanHuangL.Count;i++)
						{
							
							m_tanHuangL[i].transform.eulerAngles = new Vector3(0,0,m_tanHuangL[i].transform.eulerAngles.z - Time.deltaTime * 10);
							m_tanHuangR[i].transform.eulerAngles = new Vector3(0,0,m_tanHuangR[i].transform.eulerAngles.z + Time.deltaTime * 10);
							if(i > 0)
							{
								m_tanHuangL[i].transform.position = m_tanHuangR[i-1].transform.Find("R").Find("L").position;
								m_tanHuangR[i].transform.position = m_tanHuangL[i-1].transform.Find("L").Find("R").position;
								m_tanHuang.transform.Find("1").transform.position = new Vector3(0,m_tanHuangL[i].transform.Find("L").Find("R").position.y,0);
							}
						}
						// Waiting one frame's time lets the scene render each step of the lift's
						// motion.
						yield return new WaitForSeconds(Time.deltaTime * 1);
					}
				}
				else
				{
					while(m_tanHuang.transform.Find("1").position.y < m_rLine.transform.position.y + 0.03f)
					{
						for(int i=0;i<m_tanHuangL.Count;i++)
						{
							
							m_tanHuangL[i].transform.eulerAngles = new Vector3(0,0,m_tanHuangL[i].transform.eulerAngles.z + Time.deltaTime * 10);
							m_tanHuangR[i].transform.eulerAngles = new Vector3(0,0,m_tanHuangR[i].transform.eulerAngles.z - Time.deltaTime * 10);
							if(i > 0)
							{
								m_tanHuangL[i].transform.position = m_tanHuangR[i-1].transform.Find("R").Find("L").position;
								m_tanHuangR[i].transform.position = m_tanHuangL[i-1].transform.Find("L").Find("R").position;
								m_tanHuang.transform.Find("1").transform.position = new Vector3(0,m_tanHuangL[i].transform.Find("L").Find("R").position.y,0);
							}
						}
						yield return new WaitForSeconds(Time.deltaTime * 1);
					}
				}
				
			}
			else
			{
				m_tanHuang.transform.position = new Vector3(0,m_rLine.transform.position.y + 0.03f,0);
				m_tanHuang.transform.SetParent (m_rLine.transform);
			}
			
			Text.transform.position = new Vector3(Text.transform.position.x + 1,m_rLine.transform.position.y + 1.05f,0);
		}
		else
		{
			// The left side gets its line at x=-8, and the player is set standing on it, ready to
			// ride to the right line.
			m_lLine = Instantiate (m_LLinePrefab);
			m_lLine.transform.position = new Vector3(-8,m_lRect[m_lRect.Count - 1].transform.Find("up").position.y + m_lLine.GetComponent<Renderer>().bounds.size.y / 2 - 0.045f,0);
			m_lLine.transform.SetParent (m_lRect[m_lRect.Count - 1].transform);
			
			Text.transform.position = new Vector3(Text.transform.position.x + 1,m_lLine.transform.position.y + 1.05f,0);
			p_player.transform.position = new Vector3(-8.5f,m_lLine.transform.position.y + p_player.GetComponent<Renderer>().bounds.size.y / 2,0);
		}
		
		// The right pass hands over to the left one, and the left pass hands over to the
		// judgement.
		ToSetText (Text);
	}
	
	void ToSetText(GameObject Text)
	{
		if(Text == m_RNum)
		{
			StartCoroutine(SetNum(m_LNum));
		}
		else
		{
			StartCoroutine(SetTanHuang());
		}
	}
	
	IEnumerator SetTanHuang()
	{
		// "Middle" is correct only when both pairs are identical. An equal value in other terms,
		// such as 1/2 against 2/4, counts as wrong, though the ranges drawn for levels 0 and 1
		// cannot make such a pair.
		if(m_MousePos == "Middle")
		{
			if(m_Num[m_currentTest][0] == m_Num1[m_currentTest][0] && m_Num[m_currentTest][1] == m_Num1[m_currentTest][1])
			{
				m_currentTestIsCorrect = true;
			}
			else
			{
				m_currentTestIsCorrect = false;
			}
		}
		else if(m_MousePos == "Down")
		{
			// "Down" is correct when the left value is smaller, compared as floats, e.g. 2/7 <
			// 5/7. The platform then lowers from the right line to the lower left line.
			if((float)(m_Num[m_currentTest][1]) / (float)(m_Num[m_currentTest][0]) < (float)(m_Num1[m_currentTest][1]) / (float)(m_Num1[m_currentTest][0]))
			{
				
				m_currentTestIsCorrect = true;
				while(m_tanHuang.transform.Find("1").position.y > m_lLine.transform.position.y + 0.03f)
				{
					for(int i=0;i<m_tanHuangL.Count;i++)
					{
						m_tanHuangL[i].transform.eulerAngles = new Vector3(0,0,m_tanHuangL[i].transform.eulerAngles.z - Time.deltaTime * 10);
						m_tanHuangR[i].transform.eulerAngles = new Vector3(0,0,m_tanHuangR[i].transform.eulerAngles.z + Time.deltaTime * 10);
						if(i > 0)
						{
							m_tanHuangL[i].transform.position = m_tanHuangR[i-1].transform.Find("R").Find("L").position;
							m_tanHuangR[i].transform.position = m_tanHuangL[i-1].transform.Find("L").Find("R").position;
							m_tanHuang.transform.Find("1").transform.position = new Vector3(0,m_tanHuangL[i].transform.Find("L").Find("R").position.y,0);
						}
					}
					yield return new WaitForSeconds(Time.deltaTime);
				}
			}
			else 
			{
				m_currentTestIsCorrect = false;
				if(m_Num[m_currentTest][0] == m_Num1[m_currentTest][0] && m_Num[m_currentTest][1] == m_Num1[m_currentTest][1])
				{
					// A "Down" answer on equal fractions flattens the arms: eulerAngles.z wraps
					// past 0 to near 360, so the loop stops once z is 0 or has wrapped to 300 or
					// more.
					while(m_tanHuangL[0].transform.eulerAngles.z > 0 && m_tanHuangL[0].transform.eulerAngles.z < 300)
					{
						for(int i=0;i<m_tanHuangL.Count;i++)
						{
							
							m_tanHuangL[i].transform.eulerAngles = new Vector3(0,0,m_tanHuangL[i].transform.eulerAngles.z - Time.deltaTime * 10);
							m_tanHuangR[i].transform.eulerAngles = new Vector3(0,0,m_tanHuangR[i].transform.eulerAngles.z + Time.deltaTime * 10);
							if(i > 0)
							{
								m_tanHuangL[i].transform.position = m_tanHuangR[i-1].transform.Find("R").Find("L").position;
								m_tanHuangR[i].transform.position = m_tanHuangL[i-1].transform.Find("L").Find("R").position;
								m_tanHuang.transform.Find("1").transform.position = new Vector3(0,m_tanHuangL[i].transform.Find("L").Find("R").position.y,0);
							}
						}
						yield return new WaitForSeconds(Time.deltaTime);
					}
				}
			}
		}
		else 
		{
			// The remaining choice, "Up", is correct when the left value is larger; the platform
			// then moves to the left line's height from whichever side it starts.
			if( (float)(m_Num[m_currentTest][1]) / (float)(m_Num[m_currentTest][0]) > (float)(m_Num1[m_currentTest][1]) / (float)(m_Num1[m_currentTest][0]))
			{
				m_currentTestIsCorrect = true;
				if(m_tanHuang.transform.Find("1").position.y > m_lLine.transform.position.y + 0.03f)
				{
					while(m_tanHuang.transform.Find("1").position.y > m_lLine.transform.position.y + 0.03f)
					{
						for(int i=0;i<m_tanHuangL.Count;i++)
						{
							
							m_tanHuangL[i].transform.eulerAngles = new Vector3(0,0,m_tanHuangL[i].transform.eulerAngles.z - Time.deltaTime * 10);
							m_tanHuangR[i].transform.eulerAngles = new Vector3(0,0,m_tanHuangR[i].transform.eulerAngles.z + Time.deltaTime * 10);
							if(i > 0)
							{
								m_tanHuangL[i].transform.position = m_tanHuangR[i-1].transform.Find("R").Find("L").position;
								m_tanHuangR[i].transform.position = m_tanHuangL[i-1].transform.Find("L").Find("R").position;
								m_tanHuang.transform.Find("1").transform.position = new Vector3(0,m_tanHuangL[i].transform.Find("L").Find("R").position.y,0);
							}
						}
						yield return new WaitForSeconds(Time.deltaTime * 1);
					}
				}
				else
				{
					while(m_tanHuang.transform.Find("1").position.y < m_lLine.transform.position.y + 0.03f)
					{
						for(int i=0;i<m_tanHuangL.Count;i++)
						{
							
							m_tanHuangL[i].transform.eulerAngles = new Vector3(0,0,m_tanHuangL[i].transform.eulerAngles.z + Time.deltaTime * 10);
							m_tanHuangR[i].transform.eulerAngles = new Vector3(0,0,m_tanHuangR[i].transform.eulerAngles.z - Time.deltaTime * 10);
							if(i > 0)
							{
								m_tanHuangL[i].transform.position = m_tanHuangR[i-1].transform.Find("R").Find("L").position;
								m_tanHuangR[i].transform.position = m_tanHuangL[i-1].transform.Find("L").Find("R").position;
								m_tanHuang.transform.Find("1").transform.position = new Vector3(0,m_tanHuangL[i].transform.Find("L").Find("R").position.y,0);
							}
						}
						yield return new WaitForSeconds(Time.deltaTime * 1);
					}
				}
			}
			else 
			{
				// A wrong "Up" leaves the lift where it is.
				m_currentTestIsCorrect = false;
			}
		}
		// Reached for every choice once any lift motion has ended.
		Finish ();
	}

	IEnumerator PlayerPos()
	{
		p_playerAnimator.SetInteger("walkstatus",2);
		p_player.GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);
		// The player is parented to the platform so they move with it, and their velocity is
		// zeroed so physics does not pull them off.
		p_player.transform.SetParent(m_tanHuang.transform.Find("1"));
		// The platform starts at the left line's height and is moved to the right line, with the
		// same stepping as in SetNum.
		if(m_tanHuang.transform.Find("1").position.y > m_rLine.transform.position.y + 0.03f)
		{
			while(m_tanHuang.transform.Find("1").position.y > m_rLine.transform.position.y + 0.03f)
			{
				for(int i=0;i<m_tanHuangL.Count;i++)
				{
					m_tanHuangL[i].transform.eulerAngles = new Vector3(0,0,m_tanHuangL[i].transform.eulerAngles.z - Time.deltaTime * 10);
					m_tanHuangR[i].transform.eulerAngles = new Vector3(0,0,m_tanHuangR[i].transform.eulerAngles.z + Time.deltaTime * 10);
					if(i > 0)
					{
						m_tanHuangL[i].transform.position = m_tanHuangR[i-1].transform.Find("R").Find("L").position;
						m_tanHuangR[i].transform.position = m_tanHuangL[i-1].transform.Find("L").Find("R").position;
						m_tanHuang.transform.Find("1").transform.position = new Vector3(0,m_tanHuangL[i].transform.Find("L").Find("R").position.y,0);
					}
				}
				yield return new WaitForSeconds(Time.deltaTime * 1);
			}
		}
		else
		{
			while(m_tanHuang.transform.Find("1").position.y < m_rLine.transform.position.y + 0.03f)
			{
				for(int i=0;i<m_tanHuangL.Count;i++)
				{
					m_tanHuangL[i].transform.eulerAngles = new Vector3(0,0,m_tanHuangL[i].transform.eulerAngles.z + Time.deltaTime * 10);
					m_tanHuangR[i].transform.eulerAngles = new Vector3(0,0,m_tanHuangR[i].transform.eulerAngles.z - Time.deltaTime * 10);
					if(i > 0)
					{
						m_tanHuangL[i].transform.position = m_tanHuangR[i-1].transform.Find("R").Find("L").position;
						m_tanHuangR[i].transform.position = m_tanHuangL[i-1].transform.Find("L").Find("R").position;
						m_tanHuang.transform.Find("1").transform.position = new Vector3(0,m_tanHuangL[i].transform.Find("L").Find("R").position.y,0);
					}
				}
				yield return new WaitForSeconds(Time.deltaTime * 1);
			}
		}
		// The player is set free and walks on to the right at 3.5 units per second.
		p_player.transform.parent = null;
		p_player.GetComponent<Rigidbody2D>().velocity = new Vector2(3.5f,0);
		p_playerAnimator.SetInteger("walkstatus",1);
	}

	/// <summary>
	/// Draws one blue line from t2 to each object in t1, replacing any lines already drawn.
	/// </summary>
	void drawBundleLines(List<GameObject> t1, GameObject t2)
	{
		VectorLine.Destroy(ListLines);
		ListLines.Clear();
		
		for(int i = 0; i < t1.Count;i++)
		{
			
			// Each line starts half a unit right of the text and ends at the left edge of the
			// bar's "Rect" sprite, at the bar's center height.
			linePoints[0] = new Vector2(t2.transform.position.x+0.5f,t2.transform.position.y);
			linePoints[1] = new Vector2(t1[i].transform.position.x-t1[i].transform.Find("Rect").GetComponent<SpriteRenderer>().bounds.size.x/2,t1[i].transform.position.y);
			line = new VectorLine("Line", linePoints, p_defaultMaterial, 0.025f);
			line.SetColor(Color.blue);
			line.Draw();
			ListLines.Add(line);
		}
		// Vectrosity draws on its "VectorCanvas"; turning it to world space with sorting order 4
		// lets the lines sit in the scene with the sprites.
		if(GameObject.Find("VectorCanvas"))
		{
			GameObject VectorLines = GameObject.Find("VectorCanvas");
			VectorLines.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			VectorLines.GetComponent<Canvas>().sortingOrder = 4;
		} 
	}
}
