/*
 * Runs a number-ordering puzzle: each test stacks two, three or four walls that show 1 to 10
 * stars, and the player swaps neighbouring walls with arrows, then clicks a bobbing screw to test
 * the order. Start loads the prefab bundle and draws all seven tests' numbers and sides up front.
 * BuildSectionUI then lays out the current test under one parent object, which NewTest destroys
 * and rebuilds. Mouse events reach the MouseActions override and go through MouseEnter, MouseExit
 * and MouseDown, which start either the swap coroutine or the result coroutine StartAnimation.
 * wallList is shared state whose index is the vertical slot: swaps reorder it and the result check
 * reads it bottom to top, while m_duringAnimation locks input during coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CTDNOrderSortManager : SectionManager 
{
	/// <summary>
	/// Root of every object built for one test. NewTest destroys it to clear the test in one call,
	/// and StartAnimation finds the arrows under it by name.
	/// </summary>
	private GameObject parentGo;
	/// <summary>
	/// Hole instance; its x is where both the winning walk and the losing leaps end.
	/// </summary>
	private GameObject holeGo;
	private GameObject wallGo;
	private GameObject screwGo;
	/// <summary>
	/// Counts every click routed through MouseDown.
	/// </summary>
	private int clickNum;
	/// <summary>
	/// Turns on Update's bobbing of the objects in jumpList. It is set at the end of BuildSectionUI
	/// and cleared when StartAnimation starts moving the screw.
	/// </summary>
	private bool isJump;
	/// <summary>
	/// Lower bound of the bob, starting at the screw's spawn y. StartAnimation reuses it as the
	/// screw's current standing height between climbs.
	/// </summary>
	private float o_y;
	/// <summary>
	/// Bob height above o_y; BuildSectionUI sets it to 1.2.
	/// </summary>
	private float hight;
	/// <summary>
	/// Objects bobbed by Update. Entry i moves up while isUp[i] is true, so both lists must be
	/// added to together.
	/// </summary>
	private List<GameObject> jumpList;
	/// <summary>
	/// Wall objects in vertical order, with index 0 the bottom wall. MoveAnimation swaps entries
	/// and every result check reads them by index.
	/// </summary>
	private List<GameObject> wallList;
	/// <summary>
	/// One array per test of distinct wall values from 1 to 10; it is two, three or four long
	/// depending on the level.
	/// </summary>
	private List<int[]> numList;
	private List<bool> isUp;
	/// <summary>
	/// Per test, true puts the screw on the left and spreads the walls smallest-first from the
	/// left; false mirrors both.
	/// </summary>
	private bool[] isRight;

	/// <summary>
	/// Number of tests per run. It sizes isRight and numList and is the denominator of the progress
	/// value in Finish.
	/// </summary>
	private int m_maxTest = 7;
	/// <summary>
	/// Index into numList and isRight for the test being shown.
	/// </summary>
	private int m_currentTest;
	private bool m_currentTestIsCorrect;
	/// <summary>
	/// Input lock checked by MouseActions and RedoCurrentTest while coroutines move objects.
	/// </summary>
	private bool m_duringAnimation;
	private int m_currentLevel;
	/// <summary>
	/// On the tablet path, the last object pressed; release and exit events consult it.
	/// </summary>
	private GameObject m_isDown;

	/// <summary>
	/// Template bundle object; BuildSectionUI instantiates its children BarBg, Hole, Wall, Screw
	/// and Arrow rather than the prefab itself.
	/// </summary>
	private GameObject Section_Prefab;
	private GameObject m_iOSConfirmButton;
	private GameObject m_confirmedResult;

	/// <summary>
	/// The order of these calls matters. LoadAssetBundle must set Section_Prefab, and
	/// InitGameVariables must fill numList and isRight, before BuildSectionUI reads them at index
	/// m_currentTest.
	/// </summary>
	void Start()
	{
		BuildCommonUI();
		
		LoadAssetBundle();
		InitAllfont();
		InitGameVariables();
		m_currentTest = 0;
		BuildSectionUI();	
	}

	// Update is called once per frame
	void Update() 
	{

		// Bobs only while isJump is set and the base class has not blocked input. The fixed 0.025
		// step per frame means the bob speed follows the frame rate.
		if (isJump && !p_blocked)
		{
			for (int i = 0; i<jumpList.Count; i++)
			{
				GameObject go = jumpList[i];
				if (isUp[i])
				{
					go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y + 0.025f , 0);
				}
				else
				{
					go.transform.position = new Vector3 (go.transform.position.x, go.transform.position.y - 0.025f , 0);
				}
				float y = go.transform.position.y;
				
				
				// Direction flips once y passes either bound, so y moves between o_y and o_y +
				// hight. With o_y at -3.74 and hight at 1.2, the top is -2.54, reached after about
				// 48 frames. An overshoot of up to one step is not clamped.
				if (y >= o_y + hight)
				{
					isUp[i] = false;
				}
				else if (y <= o_y)
				{
					isUp[i] = true;
				}
			}
		}
	}
	
	protected override void LoadAssetBundle()
	{
		// Only the section prefab is loaded here; the background sprite is fetched from the same
		// bundle later in BuildSectionUI.
		Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
	}
	
	protected override void InitGameVariables()
	{
		// Pre-generates every test for the run. For each of m_maxTest tests it picks a side flag
		// and a set of distinct wall values, two at level 0, three at level 1 and four at any
		// other level. It must run before the first BuildSectionUI.
		m_currentLevel = GameController.Instance.currentLevel;

		numList = new List<	int[]>();
		// Sized by m_maxTest, so it holds one side flag per test.
		isRight = new bool[m_maxTest];

		for (int i = 0; i<m_maxTest; i++)
		{	
			if(m_currentLevel == 0)
			{
				// Integer Random.Range excludes its upper bound, so temp is 0 or 1 and each side
				// has even odds.
				int temp = UnityEngine.Random.Range(0,2);
				if(temp == 1)
				{
					isRight [i] = true;
				}
				else
				{
					isRight[i] = false;
				}
				List<int> eleList = new List<int> ();
				int[] nums = new int[2];
				// A fresh pool of 1 to 10 for each test. Every draw removes the chosen value, so
				// values within one test are distinct; for example, drawing 7 leaves nine values
				// for the second pick.
				for (int j = 1;j<=10;j++)
				{
					eleList.Add(j);
				}
				nums[0] = eleList[UnityEngine.Random.Range(0,eleList.Count)];
				eleList.Remove(nums[0]);
				nums[1] = eleList[UnityEngine.Random.Range(0,eleList.Count)];
				numList.Add(nums);
				
			}
			else if (m_currentLevel==1)
			{
				int temp = UnityEngine.Random.Range(0,2);
				if(temp == 1)
				{
					isRight[i] = true;
				}
				else
				{
					isRight[i] = false;
				}
				List<int> eleList = new List<int> ();
				// Level 1 repeats the draw to get three distinct values.
				int[] nums = new int[3];
				for (int j = 1;j<=10;j++)
				{
					eleList.Add(j);
				}
				nums[0] = eleList[UnityEngine.Random.Range(0,eleList.Count)];
				eleList.Remove(nums[0]);
				nums[1] = eleList[UnityEngine.Random.Range(0,eleList.Count)];
				eleList.Remove(nums[1]);
				nums[2] = eleList[UnityEngine.Random.Range(0,eleList.Count)];
				numList.Add(nums);
			}
			else
			{
				int temp = UnityEngine.Random.Range(0,2);
				if(temp == 1)
				{
					isRight[i] = true;
				}
				else
				{
					isRight[i] = false;
				}
				List<int> eleList = new List<int> ();
				// Every level above 1 draws four distinct values.
				int[] nums = new int[4];
				for (int j = 1;j<=10;j++)
				{
					eleList.Add(j);
				}
				nums[0] = eleList[UnityEngine.Random.Range(0,eleList.Count)];
				eleList.Remove(nums[0]);
				nums[1] = eleList[UnityEngine.Random.Range(0,eleList.Count)];
				eleList.Remove(nums[1]);
				nums[2] = eleList[UnityEngine.Random.Range(0,eleList.Count)];
				eleList.Remove(nums[2]);
				nums[3] = eleList[UnityEngine.Random.Range(0,eleList.Count)];
				numList.Add(nums);
			}
		}
	}
	
	private void InitAllfont()
	{
		Font font = ResourceManager.Instance.defaultChineseFont;
	}
	
	private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}

	protected override void BuildSectionUI()
	{
		// Builds the scene for numList[m_currentTest]. It resets per-test state and creates the
		// bar, hole, walls, screw and arrows under a new parentGo, then turns on the bob. Start
		// calls it, and NewTest calls it again after destroying the previous parentGo, so
		// everything it creates is parented there to be cleaned up.
		p_player.transform.position = new Vector3 (-9,-3.04f,0);

		// Needs a scene object named Background with a SpriteRenderer; its sprite comes from the
		// same bundle.
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section2_Bg"); 

		// These are reset on every build, so a rebuilt test starts unlocked, with empty lists, and
		// without bobbing until setup ends.
		m_duringAnimation = false;
		isJump = false;
		isUp = new List<bool>() ;
		jumpList = new List<GameObject>();
		wallList = new List<GameObject>();
		hight = 1.2f;
		clickNum = 0;
		parentGo = new GameObject("Parent");
		GameObject barGo = GameObject.Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
		barGo.transform.parent = parentGo.transform;
		holeGo = GameObject.Instantiate(Section_Prefab.transform.Find("Hole").gameObject);
		holeGo.transform.parent = parentGo.transform;
		
		// Needs m_currentTest below m_maxTest, since numList holds exactly that many entries.
		int[] nums = numList[m_currentTest];
		
		for (int i = 0; i<nums.Length; i++)
		{
			GameObject wallGo = GameObject.Instantiate(Section_Prefab.transform.Find("Wall").gameObject);
			// The wall's name is its value as text. StartAnimation parses the names back to
			// compare order, so wall names must stay numeric.
			wallGo.name = nums[i].ToString();
			// Activates the children Star/1 through Star/n, so a wall of value 4 shows four stars;
			// the walk in StartAnimation later hides them in pairs.
			for (int j = 1; j<= nums[i]; j++)
			{
				wallGo.transform.Find("Star/" +  j.ToString()).gameObject.SetActive(true);
			}
			float x = 0;
			// Walls stack upward from y -1 in list order, so wallList[0] is the bottom wall.
			// Levels 0 and 1 use spacing 2 (-1, 1, 3); level 2 uses spacing 1.5 at 0.7 scale (-1,
			// 0.5, 2, 3.5).
			float y = -1 + i*2;
			if(m_currentLevel > 1)
			{
				wallGo.transform.localScale = new Vector3(0.7f,0.7f,0);
				y = -1 + i*1.5f;
			}
			wallGo.transform.position = new Vector3(x,y,0);
			wallGo.transform.parent = parentGo.transform;
			wallList.Add(wallGo);
		}
		// The screw's name Screw is what MouseDown, MouseEnter and MouseExit test to tell it apart
		// from arrows.
		GameObject screwGo = GameObject.Instantiate(Section_Prefab.transform.Find("Screw").gameObject);
		screwGo.name = "Screw";
		screwGo.transform.parent = parentGo.transform;
		// The screw idles at half alpha; MouseEnter raises it to full and MouseExit restores it as
		// a hover cue.
		screwGo.transform.Find("Head").GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
		screwGo.transform.Find("Foot").GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
		// The collider and OnMouseAction make the screw clickable; StartAnimation disables this
		// collider after the first click.
		screwGo.AddComponent<BoxCollider2D>();
		screwGo.AddComponent<OnMouseAction>();
		// The screw starts at x -6.8 when isRight is set and at 6.8 otherwise, with y -3.74 in
		// both cases.
		if(isRight[m_currentTest])
			screwGo.transform.position = new Vector3(-10.2f + 3.4f,-3.12f - 0.62f,0);
		else
			screwGo.transform.position = new Vector3(10.2f - 3.4f,-3.12f - 0.62f,0);
		// The screw is the only bobbing object, and its isUp entry starts moving upward.
		jumpList.Add(screwGo);
		// Must match the screw's spawn y so the bob starts at its floor.
		o_y = -3.12f - 0.62f;
		isUp.Add(true);
		
		// Each arrow sits at x 4.7, halfway between two adjacent walls, and is named by their
		// indices for MoveAnimation to parse. Level 0 gets one arrow, level 1 two and level 2
		// three; for example, level 0 walls at -1 and 1 put arrow 0_1 at y 0.
		GameObject arrow1 = GameObject.Instantiate(Section_Prefab.transform.Find("Arrow").gameObject);
		arrow1.transform.position = new Vector3(4.7f,(wallList[0].transform.position.y + wallList[1].transform.position.y)/2,0);
		arrow1.transform.parent = parentGo.transform;
		arrow1.name = "0_1";
		if (m_currentLevel == 1)
		{
			GameObject arrow2 = GameObject.Instantiate(Section_Prefab.transform.Find("Arrow").gameObject);
			arrow2.transform.position = new Vector3(4.7f,(wallList[1].transform.position.y + wallList[2].transform.position.y)/2,0);
			arrow2.transform.parent = parentGo.transform;
			arrow2.name = "1_2";
		}
		else if (m_currentLevel == 2)
		{
			GameObject arrow2 = GameObject.Instantiate(Section_Prefab.transform.Find("Arrow").gameObject);
			arrow2.transform.position = new Vector3(4.7f,(wallList[1].transform.position.y + wallList[2].transform.position.y)/2,0);
			arrow2.transform.parent = parentGo.transform;
			arrow2.name = "1_2";
			GameObject arrow3 = GameObject.Instantiate(Section_Prefab.transform.Find("Arrow").gameObject);
			arrow3.transform.position = new Vector3(4.7f,(wallList[2].transform.position.y + wallList[3].transform.position.y)/2,0);
			arrow3.transform.parent = parentGo.transform;
			arrow3.name = "2_3";
		}
		
		// Bobbing starts only after every object exists.
		isJump = true;
	}
	
	/// <summary>
	/// Tablet handling acts on release rather than press. A press highlights the object and records
	/// it, a release acts, and an exit clears the highlight only for the recorded object.
	/// </summary>
	private void iOSMouseActions(GameObject sender, string eventString)
	{
		if ( eventString == "down" )
		{
			MouseEnter( sender );
		}
		
		// Acts on whichever object reports the release, as long as something was pressed first;
		// m_isDown is not cleared here.
		if ( eventString == "up" && m_isDown )
		{
			MouseDown( sender );
		}
		
		// Only the recorded object can lose its highlight this way, after which nothing is
		// recorded.
		if ( eventString == "exit" && m_isDown == sender )
		{
			MouseExit( sender );
			m_isDown = null;
		}
	}
	
	/// <summary>
	/// Entry point for mouse events from the base class. Events are dropped during animations. The
	/// base handler runs next and may set p_blocked, which stops further handling.
	/// </summary>
	protected override void MouseActions(GameObject sender, string eventString)
	{
		if ( m_duringAnimation )
			return;
		
		
		base.MouseActions(sender, eventString);
		
		if ( p_blocked )
			return;
		
		// A press on the redo button restarts the current test through RedoCurrentTest.
		if ( sender == p_redo && eventString == "down" )
		{
			RedoCurrentTest();
		}
		
		// Status-bar children are handled by the base class only.
		if ( sender.transform.parent == p_statusBar.transform )
		{
			return;
		}
		
		// Tablets act on release through iOSMouseActions. Desktop acts on press and uses enter and
		// exit for hover.
		if (ResourceManager.Instance.isTablet)
		{
			iOSMouseActions(sender, eventString);
		}
		else
		{
			if ( eventString == "enter" )
			{
				MouseEnter( sender );
			}
			else if ( eventString == "down" )
			{
				MouseDown(sender);
			}
			else if ( eventString != "up" )
			{
				// Any event other than enter, down or up, such as exit, removes the highlight.
				MouseExit(sender);
			}
		}
	}
	
	/// <summary>
	/// Routes a click by name: the object named Screw starts the result sequence, and any other
	/// clickable is treated as an arrow that swaps walls.
	/// </summary>
	private void MouseDown(GameObject sender)
	{
		clickNum ++;
		if (sender.name == "Screw")
		{
			StartCoroutine(StartAnimation(sender));
		}
		else
		{
			StartCoroutine(MoveAnimation(sender));
		}
	}
	
	/// <summary>
	/// Undoes MouseEnter's highlight: arrows and other non-screw objects hide their Enter child,
	/// and the screw returns to half alpha. Non-screw senders must have an Enter child.
	/// </summary>
	private void MouseExit(GameObject sender)
	{
		if (sender.name != "Screw")
		{
			sender.transform.Find("Enter").gameObject.SetActive(false);
		}
		else
		{
			sender.transform.Find("Head").GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
			sender.transform.Find("Foot").GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.5f);
		}
	}
	
	/// <summary>
	/// Records the sender and highlights it: non-screw objects show their Enter child, and the
	/// screw becomes fully opaque.
	/// </summary>
	private void MouseEnter(GameObject sender)
	{
		m_isDown = sender;
		if (sender.name != "Screw")
		{
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}
		else
		{
			sender.transform.Find("Head").GetComponent<SpriteRenderer>().color = Vector4.one;
			sender.transform.Find("Foot").GetComponent<SpriteRenderer>().color = Vector4.one;
		}
	}
	
	/// <summary>
	/// Swaps the two walls named by the clicked arrow over about one second. Both walls slide apart
	/// to x -2 and 2 at their shared midpoint height, then each moves to the other's original
	/// position. m_duringAnimation blocks input until the list update at the end.
	/// </summary>
	private IEnumerator MoveAnimation(GameObject sender)
	{		
		// Clears the arrow's highlight first, because MouseActions ignores the exit event while
		// the lock is held.
		MouseExit(sender);
		m_duringAnimation = true;
		// The sender's name must be two wall indices joined by '_', as the arrows are named; for
		// example, 1_2 swaps wallList[1] and wallList[2]. p1 and p2 are captured before any tween
		// moves the walls.
		string[] nameArr = sender.name.Split(new char[]{'_'});
		int n1 = int.Parse(nameArr[0]);
		Vector3 p1 = wallList[n1].transform.position;
		int n2 = int.Parse(nameArr[1]);
		Vector3 p2 = wallList[n2].transform.position;
		iTween.MoveTo(wallList[n1],iTween.Hash(
			"x",-2,
			"y", (p2.y+p1.y)/2,
			"easeType","Linear",
			"time", 0.5f));
		iTween.MoveTo(wallList[n2],iTween.Hash(
			"x",2,
			"y", (p2.y+p1.y)/2,
			"easeType","Linear",
			"time", 0.5f));
		// Waits out the 0.5 s tween so the second leg starts from the separated positions.
		yield return new WaitForSeconds (0.5f);
		// Second leg: each wall tweens to the other's captured position, so they trade vertical
		// slots.
		iTween.MoveTo(wallList[n1],iTween.Hash(
			"position",p2,
			"easeType","Linear",
			"time", 0.5f));
		iTween.MoveTo(wallList[n2],iTween.Hash(
			"position",p1,
			"easeType","Linear",
			"time", 0.5f));
		yield return new WaitForSeconds (0.5f);
		// Swapping the entries after the motion keeps wallList[i] equal to the wall in vertical
		// slot i, which the result check and later swaps rely on. For example, values 7 and 3 in
		// slots 0 and 1 become 3 and 7.
		GameObject go = wallList[n1];
		wallList[n1] = wallList[n2];
		wallList[n2] = go;
		m_duringAnimation = false;
	}
	
	/// <summary>
	/// Plays the screw's attempt for the current test and decides the result. It hides the arrows,
	/// spreads the walls sideways by value, then reads wallList from bottom to top. A strictly
	/// rising order lets the screw climb every wall, grow with each, descend and sink into the
	/// hole. Other orders play one of several failure paths, and each path sets
	/// m_currentTestIsCorrect before calling Finish.
	/// </summary>
	private IEnumerator StartAnimation(GameObject sender)
	{
	       // Left true when this coroutine ends; only BuildSectionUI clears it, so input stays
	       // locked until the next test is built.
	       m_duringAnimation = true;
	
		// Disabling the collider stops a second click on the screw from starting another run.
		sender.transform.GetComponent<BoxCollider2D>().enabled = false;
		bool _isRight = isRight[m_currentTest];
		
		GameObject moveGo = sender;
		// At levels 1 and 2 this becomes the walls sorted by value, and the level 2 failure checks
		// compare wallList against it. It stays empty at level 0.
		List<GameObject> s_b = new List<GameObject> ();
		
		//级别选择
		if (m_currentLevel == 0)
		{ 
			// Level 0 spreads the two walls to x -3 and 3. The smaller value goes to the side
			// where the screw starts (the left when isRight is set), whatever the vertical order.
			parentGo.transform.Find("0_1").gameObject.SetActive(false);
			// True when the bottom wall is smaller and the screw starts left, or the bottom wall
			// is larger and the screw starts right; in both cases wallList[0] takes x -3.
			if((int.Parse(wallList[0].name) < int.Parse(wallList[1].name) && _isRight )|| (int.Parse(wallList[0].name) > int.Parse(wallList[1].name) && !_isRight))
			{
				iTween.MoveTo(wallList[0],iTween.Hash(
					"x",-3,
					"easeType","Linear",
					"time",0.5f));
				iTween.MoveTo(wallList[1],iTween.Hash(
					"x",3,
					"easeType","Linear",
					"time",0.5f));
			}
			else
			{
				iTween.MoveTo(wallList[0],iTween.Hash(
					"x",3,
					"easeType","Linear",
					"time",0.5f));
				iTween.MoveTo(wallList[1],iTween.Hash(
					"x",-3,
					"easeType","Linear",
					"time",0.5f));
			}
			
			// Waits slightly longer than the 0.5 s tweens so the walls have settled before their
			// positions are read.
			yield return new WaitForSeconds (0.55f);
			
		}
		else if (m_currentLevel == 1)
		{
			// Level 1 hides both of its arrows, because parentGo.Find needs exactly these names.
			parentGo.transform.Find("0_1").gameObject.SetActive(false);
			parentGo.transform.Find("1_2").gameObject.SetActive(false);
			
			// Sorting a copy leaves wallList, the vertical order used by the result check,
			// untouched.
			s_b = new List<GameObject>();
			for(int i =0; i<wallList.Count ; i++)
			{
				s_b.Add(wallList[i]);
			}
			// Exchange sort by parsed value, ascending. Values are distinct, so there are no ties;
			// for example, names 8, 2, 5 sort to 2, 5, 8.
			for(int i = 0; i<s_b.Count-1; i++)
			{
				for (int j = i+1; j<s_b.Count; j++)
				{
					if (int.Parse(s_b[i].name) > int.Parse(s_b[j].name))
					{
						GameObject go = s_b[i];
						s_b[i] = s_b[j];
						s_b[j] = go;
					}
				}
			}
			// Sorted walls are spaced 3.5 apart from -3.5 (giving -3.5, 0, 3.5) when the screw
			// starts left, or mirrored from 3.5 when it starts right, so the smallest wall is
			// nearest the screw.
			if(_isRight)
			{
				for(int i =0; i<s_b.Count ; i++)
				{
					iTween.MoveTo(s_b[i],iTween.Hash(
						"x",(-3.5f + i*3.5f),
						"easeType","Linear",
						"time",0.5f));
				}
				yield return new WaitForSeconds (0.55f);
			}
			
			else
			{
				for(int i =0; i<s_b.Count ; i++)
				{
					iTween.MoveTo(s_b[i],iTween.Hash(
						"x",(3.5f - i*3.5f),
						"easeType","Linear",
						"time",0.5f));
				}
				yield return new WaitForSeconds (0.55f);
			}
			
		}
		else
		{
			// Any level above 1 has four walls and three arrows to hide.
			parentGo.transform.Find("0_1").gameObject.SetActive(false);
			parentGo.transform.Find("1_2").gameObject.SetActive(false);
			parentGo.transform.Find("2_3").gameObject.SetActive(false);
			
			s_b = new List<GameObject>();
			for(int i =0; i<wallList.Count ; i++)
			{
				s_b.Add(wallList[i]);
			}
			for(int i = 0; i<s_b.Count-1; i++)
			{
				for (int j = i+1; j<s_b.Count; j++)
				{
					if (int.Parse(s_b[i].name) > int.Parse(s_b[j].name))
					{
						GameObject go = s_b[i];
						s_b[i] = s_b[j];
						s_b[j] = go;
					}
				}
			}
			// Spacing 2.5 gives -3.5, -1, 1.5, 4 from smallest to largest, mirrored when isRight
			// is false.
			if(_isRight)
			{
				for(int i =0; i<s_b.Count ; i++)
				{
					iTween.MoveTo(s_b[i],iTween.Hash(
						"x",(-3.5f + i*2.5f),
						"easeType","Linear",
						"time",0.5f));
				}
				yield return new WaitForSeconds (0.55f);
			}
			else
			{
				for(int i =0; i<s_b.Count ; i++)
				{
					iTween.MoveTo(s_b[i],iTween.Hash(
						"x",(3.5f - i*2.5f),
						"easeType","Linear",
						"time",0.5f));
				}
				yield return new WaitForSeconds (0.55f);
			}
		}
		
		//level = 0时
		moveGo.transform.Find("Happy").gameObject.SetActive(true);
		// The Happy child has just been shown for every outcome, and failure paths later swap it
		// for Sad. Each level below checks wallList from bottom to top.
		if (m_currentLevel == 0)
		{
			// allNum is the total of the test's values; each climbed wall adds its share of 0.7 to
			// the screw's scale. For example, values 3 and 7 give allNum 10 and add 0.21 and then
			// 0.49.
			int allNum = numList[m_currentTest] [0] + numList[m_currentTest] [1];
			// Success at level 0 requires the bottom wall to be smaller than the top one.
			if ( int.Parse(wallList[0].name) < int.Parse(wallList[1].name))
			{
				
				for (int i = 0; i < 2; i++)
				{
					// Stopping the bob and snapping y back to o_y removes any bob offset, so each
					// climb starts from a known height.
					isJump = false;
					moveGo.transform.position = new Vector3(moveGo.transform.position.x,o_y,0);
					// The standing height is the wall's centre y plus half the screw's rendered
					// height, which grows as the screw scales.
					float y = wallList[i].transform.position.y + moveGo.GetComponent<SpriteRenderer>().bounds.size.y/2;
					float x,_x,distance;
					float x1;
					if (_isRight)
					{
						// The walk runs between the wall's edges, each inset by 0.4 times the
						// screw's scale. For example, a wall at x -3 with screw scale 1 gives
						// start -4.2, end -1.8 and distance 2.4; x1 starts the approach 0.5
						// further out at -4.7.
						_x = wallList[i].transform.position.x-1.6f + 0.4f*moveGo.transform.localScale.x;
						float __x = wallList[i].transform.position.x+1.6f - 0.4f*moveGo.transform.localScale.x;
						distance = __x - (wallList[i].transform.position.x-1.6f + 0.4f*moveGo.transform.localScale.x);
						x1 = _x - 0.5f;
						x = _x + 0;
					}
					else
					{
						// Mirror case for a screw starting on the right: x begins at the right
						// edge and distance is negative, so the walk goes left. For example, a
						// wall at 3 with scale 1 gives x 4.2, distance -2.4 and an approach from
						// 4.7.
						x = wallList[i].transform.position.x+1.6f - 0.4f*moveGo.transform.localScale.x;
						_x = wallList[i].transform.position.x - 1.6f + 0.4f*moveGo.transform.localScale.x;
						distance = _x - (wallList[i].transform.position.x+1.6f - 0.4f*moveGo.transform.localScale.x);
						x1 = x + 0.5f;
					}
					// The hop rises to 0.5 above the standing height beside the edge, then drops
					// onto the wall in 0.3 s.
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x1,
						"y", y + 0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x,
						"y", y,
						"easeType","Linear",
						"time",0.3f));
					yield return new WaitForSeconds(0.3f);
					// Landing hides the star pair nearest the start side. With isRight the pairs
					// go 1/6, 2/7, 3/8, 4/9, 5/10 along the walk, in reverse otherwise. Stars a
					// wall never showed are already inactive, so hiding them changes nothing.
					if (_isRight)
					{
						wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					// The walk is four 0.5 s arcs, each a quarter of distance, going 0.5 up and
					// then 0.5 down from the current y. Each step waits 0.2 s, hides the next pair
					// mid-arc, then waits 0.31 s so the arc ends before the next one reads the
					// position.
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x + distance/4,
						"y", moveGo.transform.position.y + 0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x + distance/2,
						"y", moveGo.transform.position.y - 0.5,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x + distance/4*3,
						"y", moveGo.transform.position.y + 0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x + distance,
						"y", moveGo.transform.position.y - 0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					// A ±5 degree wobble lasting 0.4 s, reset to upright before the growth step.
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = Vector3.zero;
					
					// A temporary pivot at the screw's feet makes the scale tween grow it upward
					// from where it stands, not about its centre. The pivot starts at the screw's
					// scale, so reparenting leaves the size unchanged.
					GameObject p = new GameObject("p");
					p.transform.position = new Vector3 (moveGo.transform.position.x, moveGo.transform.position.y - moveGo.GetComponent<SpriteRenderer>().bounds.size.y / 2,0);
					p.transform.localScale = moveGo.transform.localScale;
					moveGo.transform.parent = p.transform;
					// Each wall adds value / allNum × 0.7 to the scale, so all walls together add
					// 0.7. For example, starting at scale 1, wall 3 of allNum 10 gives 1.21, then
					// wall 7 gives 1.7.
					iTween.ScaleTo(p,iTween.Hash(
						"x",p.transform.localScale.x + (int.Parse(wallList[i].name))/(float)allNum *0.7f,
						"y",p.transform.localScale.y + (int.Parse(wallList[i].name))/(float)allNum *0.7f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.5f);
					// On the last wall the pivot is set to exactly 1.7, fixing the end size
					// whatever error the tween left.
					if (i == 1)
					{
						p.transform.localScale = new Vector3(1.7f,1.7f,0);
					}
					// Back under parentGo the screw keeps its grown world scale and is destroyed
					// with the test. o_y records the new standing height for the next iteration's
					// snap.
					moveGo.transform.parent = parentGo.transform;
					o_y = moveGo.transform.position.y;
					Destroy(p);
				}
				//接下梯子
				float group = -4.62f  + moveGo.GetComponent<SpriteRenderer>().bounds.size.y/2;
				float ladderX = 0;
				// After the last wall the screw heads to a fixed x on its start side, ±6.5 at
				// level 0.
				if (_isRight)
				{
					ladderX = 6.5f;
				}
				else
				{
					ladderX = -6.5f;
				}
				// A short hop 0.3 to the left of ladderX and 0.5 up, then a drop to ladderX on the
				// ground.
				iTween.MoveTo(moveGo,iTween.Hash(
					"x",ladderX - 0.3f,
					"y", moveGo.transform.position.y + 0.5f,
					"easeType","Linear",
					"time", 0.3f));
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo(moveGo,iTween.Hash(
					"x",ladderX,
					"y",group,
					"easeType","Linear",
					"time", 0.5f));
				yield return new WaitForSeconds(0.55f);
				
				float distance1 = 0;
				if (_isRight)
				{
					// distance1 is a quarter of the gap from ladderX to the hole x. For example,
					// ladderX 6.5 with a hole at x 0 gives -1.625 per hop.
					distance1 = (moveGo.transform.position.x - holeGo.transform.position.x)/-4;
				}
				else
				{
					distance1 = (moveGo.transform.position.x - holeGo.transform.position.x)/-4;
				}
				//接下坑
				for ( int i = 1; i<=4; i++)
				{
					// Four hops, the odd ones 0.5 high; hop 4 lands exactly on the hole x.
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",ladderX+ i*distance1,
						"y", group + i%2 *0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.52f);
				}
				// Sinks until the screw's centre is half its height below the ground line, leaving
				// its top 0.02 above -4.62.
				group = -4.62f  - moveGo.GetComponent<SpriteRenderer>().bounds.size.y/2;
				iTween.MoveTo(moveGo, iTween.Hash(
					"y", group + 0.02f,
					"easeType","Linear",
					"time",0.5f));
				yield return new WaitForSeconds(0.5f);
				// Only the fully rising order reaches this point and marks the test correct.
				m_currentTestIsCorrect = true;
				
				Finish();
			}
			else
			{
				// Wrong order at level 0: the screw leaps over the walls toward the hole in six
				// hops, then falls.
				isJump = false;
				// distance is one sixth of the gap to the hole; for example, a screw at -6.8 and a
				// hole at 0 give about 1.133 per hop.
				float distance = (moveGo.transform.position.x - holeGo.transform.position.x)/-6;
				moveGo.transform.position = new Vector3(moveGo.transform.position.x,o_y,0);
				float init_x = moveGo.transform.position.x;
				float init_y = moveGo.transform.position.y;
				float delt_x = 0;
				if (_isRight)
				{
					delt_x = 0.4f;
				}
				else
				{
					delt_x = -0.4f;
				}
				for ( int i = 1; i<=6; i++)
				{
					if (i <=2)
					{
						// The first two hops add delt_x, 0.4 in the direction of travel, to each
						// step and rise 3 on hop 1.
						iTween.MoveTo(moveGo, iTween.Hash(
							"x",init_x+ i*(distance + delt_x),
							"y", init_y + i%2 *3,
							"easeType","Linear",
							"time",0.5f));
					}
					else
					{
						// Later hops fade the offset as 0.2 × (6 - i) in the direction of travel.
						// Hop 3 adds 0.6 and hop 6 adds nothing, so hop 6 ends on the hole x; odd
						// hops rise 0.5.
						iTween.MoveTo(moveGo, iTween.Hash(
							"x",init_x + i*distance + delt_x*2/4*(6-i),
							"y", init_y + i%2 *0.5f,
							"easeType","Linear",
							"time",0.5f));
					}
					yield return new WaitForSeconds(0.52f);
				}
				// Sad replaces Happy; after 0.5 s the screw drops to y -7 before the failure is
				// reported.
				moveGo.transform.Find("Happy").gameObject.SetActive(false);
				moveGo.transform.Find("Sad").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo(moveGo, iTween.Hash(
					"y", -7,
					"easeType","Linear",
					"time",0.5f));
				yield return new WaitForSeconds(0.5f);
				m_currentTestIsCorrect = false;
				
				Finish();
			}
			
		}
		
		//level = 1时
		else if(m_currentLevel == 1)
		{
			// The three values sum to allNum for the growth share; for example, 2, 5 and 9 give
			// 16.
			int allNum = numList[m_currentTest] [0] + numList[m_currentTest] [1] + numList[m_currentTest] [2];
			// Level 1 success requires strictly rising values from bottom to top, for example 2,
			// 5, 9.
			if (int.Parse(wallList[0].name) < int.Parse(wallList[1].name) && int.Parse(wallList[1].name) < int.Parse(wallList[2].name))
			{
				// The same climb, star walk, wobble and growth as at level 0, over three walls.
				for (int i = 0; i < 3; i++)
				{
					isJump = false;
					moveGo.transform.position = new Vector3(moveGo.transform.position.x,o_y,0);
					float y = wallList[i].transform.position.y + moveGo.GetComponent<SpriteRenderer>().bounds.size.y/2;
					float x,_x,distance;
					float x1;
					if (_isRight)
					{
						_x = wallList[i].transform.position.x-1.6f + 0.4f*moveGo.transform.localScale.x;
						float __x = wallList[i].transform.position.x+1.6f - 0.4f*moveGo.transform.localScale.x;
						distance = __x - (wallList[i].transform.position.x-1.6f + 0.4f*moveGo.transform.localScale.x);
						x1 = _x - 0.5f;
						x = _x + 0;
					}
					else
					{
						x = wallList[i].transform.position.x+1.6f - 0.4f*moveGo.transform.localScale.x;
						_x = wallList[i].transform.position.x - 1.6f + 0.4f*moveGo.transform.localScale.x;
						distance = _x - (wallList[i].transform.position.x+1.6f - 0.4f*moveGo.transform.localScale.x);
						x1 = x + 0.5f;
					}
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x1,
						"y", y + 0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x,
						"y", y,
						"easeType","Linear",
						"time",0.3f));
					yield return new WaitForSeconds(0.3f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x + distance/4,
						"y", moveGo.transform.position.y + 0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x + distance/2,
						"y", moveGo.transform.position.y - 0.5,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x + distance/4*3,
						"y", moveGo.transform.position.y + 0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x + distance,
						"y", moveGo.transform.position.y - 0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = Vector3.zero;
					
					GameObject p = new GameObject("p");
					p.transform.position = new Vector3 (moveGo.transform.position.x, moveGo.transform.position.y - moveGo.GetComponent<SpriteRenderer>().bounds.size.y / 2,0);
					p.transform.localScale = moveGo.transform.localScale;
					moveGo.transform.parent = p.transform;
					iTween.ScaleTo(p,iTween.Hash(
						"x",p.transform.localScale.x + (int.Parse(wallList[i].name))/(float)allNum *0.7f,
						"y",p.transform.localScale.y + (int.Parse(wallList[i].name))/(float)allNum *0.7f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.5f);
					// i == 2 is the last of the three walls here.
					if (i == 2)
					{
						p.transform.localScale = new Vector3(1.7f,1.7f,0);
					}
					moveGo.transform.parent = parentGo.transform;
					o_y = moveGo.transform.position.y;
					Destroy(p);
				}
				// At levels 1 and 2 the ladder x is ±6.3 instead of 6.5.
				float group = -4.62f  + moveGo.GetComponent<SpriteRenderer>().bounds.size.y/2;
				float ladderX = 0;
				if (_isRight)
				{
					ladderX = 6.3f;
				}
				else
				{
					ladderX = -6.3f;
				}
				iTween.MoveTo(moveGo,iTween.Hash(
					"x",ladderX - 0.3f,
					"y", moveGo.transform.position.y + 0.5f,
					"easeType","Linear",
					"time", 0.3f));
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo(moveGo,iTween.Hash(
					"x",ladderX,
					"y",group,
					"easeType","Linear",
					"time", 0.5f));
				yield return new WaitForSeconds(0.55f);
				
				float distance1 = 0;
				if (_isRight)
				{
					distance1 = (moveGo.transform.position.x - holeGo.transform.position.x)/-4;
				}
				else
				{
					distance1 = (moveGo.transform.position.x - holeGo.transform.position.x)/-4;
				}
				for ( int i = 1; i<=4; i++)
				{
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",ladderX+ i*distance1,
						"y", group + i%2 *0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.52f);
				}
				group = -4.62f  - moveGo.GetComponent<SpriteRenderer>().bounds.size.y/2;
				iTween.MoveTo(moveGo, iTween.Hash(
					"y", group + 0.02f,
					"easeType","Linear",
					"time",0.5f));
				yield return new WaitForSeconds(0.5f);
				m_currentTestIsCorrect = true;
				
				Finish();
			}
			else if (int.Parse(wallList[0].name) < int.Parse(wallList[1].name) && int.Parse(wallList[2].name) < int.Parse(wallList[1].name)&& int.Parse(wallList[0].name) < int.Parse(wallList[2].name))
			{
				// Partial case where the bottom wall is smallest and the middle wall largest, for
				// example 2, 9, 5. The screw climbs only the bottom wall, using the same steps,
				// before failing.
				for (int i = 0; i < 1; i++)
				{
					isJump = false;
					moveGo.transform.position = new Vector3(moveGo.transform.position.x,o_y,0);
					float y = wallList[i].transform.position.y + moveGo.GetComponent<SpriteRenderer>().bounds.size.y/2;
					float x,_x,distance;
					float x1;
					if (_isRight)
					{
						_x = wallList[i].transform.position.x-1.6f + 0.4f*moveGo.transform.localScale.x;
						float __x = wallList[i].transform.position.x+1.6f - 0.4f*moveGo.transform.localScale.x;
						distance = __x - (wallList[i].transform.position.x-1.6f + 0.4f*moveGo.transform.localScale.x);
						x1 = _x - 0.5f;
						x = _x + 0;
					}
					else
					{
						x = wallList[i].transform.position.x + 1.6f - 0.4f*moveGo.transform.localScale.x;
						_x = wallList[i].transform.position.x - 1.6f + 0.4f*moveGo.transform.localScale.x;
						distance = _x - (wallList[i].transform.position.x + 1.6f - 0.4f*moveGo.transform.localScale.x);
						x1 = x + 0.5f;
					}
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x1,
						"y", y + 0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x,
						"y", y,
						"easeType","Linear",
						"time",0.3f));
					yield return new WaitForSeconds(0.3f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x + distance/4,
						"y", moveGo.transform.position.y + 0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x + distance/2,
						"y", moveGo.transform.position.y - 0.5,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x + distance/4*3,
						"y", moveGo.transform.position.y + 0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x + distance,
						"y", moveGo.transform.position.y - 0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = Vector3.zero;
					
					GameObject p = new GameObject("p");
					p.transform.position = new Vector3 (moveGo.transform.position.x, moveGo.transform.position.y - moveGo.GetComponent<SpriteRenderer>().bounds.size.y / 2,0);
					p.transform.localScale = moveGo.transform.localScale;
					moveGo.transform.parent = p.transform;
					iTween.ScaleTo(p,iTween.Hash(
						"x",p.transform.localScale.x + (int.Parse(wallList[i].name))/(float)allNum *0.7f,
						"y",p.transform.localScale.y + (int.Parse(wallList[i].name))/(float)allNum *0.7f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.5f);
					if (i == 2)
					{
						p.transform.localScale = new Vector3(1.7f,1.7f,0);
					}
					moveGo.transform.parent = parentGo.transform;
					o_y = moveGo.transform.position.y;
					Destroy(p);
				}
				// From wall 0 the screw jumps to x 0 one unit higher, turns sad and falls to -7
				// over 0.8 s.
				iTween.MoveTo(moveGo,iTween.Hash(
					"x",0,
					"y",moveGo.transform.position.y+1,
					"easeType","Linear",
					"time", 0.5f));
				yield return new WaitForSeconds(0.5f);
				moveGo.transform.Find("Happy").gameObject.SetActive(false);
				moveGo.transform.Find("Sad").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo(moveGo, iTween.Hash(
					"y", -7,
					"easeType","Linear",
					"time",0.8f));
				yield return new WaitForSeconds(0.8f);
				m_currentTestIsCorrect = false;
				
				Finish();
			}
			
			else
			{
				// Any other wrong order at level 1, for example 5, 2, 9, uses the six-hop leap and
				// fall from level 0.
				isJump = false;
				float distance = (moveGo.transform.position.x - holeGo.transform.position.x)/-6;
				moveGo.transform.position = new Vector3(moveGo.transform.position.x,o_y,0);
				float init_x = moveGo.transform.position.x;
				float init_y = moveGo.transform.position.y;
				float delt_x = 0;
				if (_isRight)
				{
					delt_x = 0.4f;
				}
				else
				{
					delt_x = -0.4f;
				}
				for ( int i = 1; i<=6; i++)
				{
					if (i <=2)
					{
						iTween.MoveTo(moveGo, iTween.Hash(
							"x",init_x+ i*(distance + delt_x),
							"y", init_y + i%2 *3,
							"easeType","Linear",
							"time",0.5f));
					}
					else
					{
						iTween.MoveTo(moveGo, iTween.Hash(
							"x",init_x + i*distance + delt_x*2/4*(6-i),
							"y", init_y + i%2 *0.5f,
							"easeType","Linear",
							"time",0.5f));
					}
					yield return new WaitForSeconds(0.52f);
				}
				moveGo.transform.Find("Happy").gameObject.SetActive(false);
				moveGo.transform.Find("Sad").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo(moveGo, iTween.Hash(
					"y", -7,
					"easeType","Linear",
					"time",0.5f));
				yield return new WaitForSeconds(0.5f);
				m_currentTestIsCorrect = false;
				
				Finish();
			}
			
		}
		else //level = 2时
		{
			// Four values sum to allNum, so the four growth shares still total 0.7.
			int allNum = numList[m_currentTest] [0] + numList[m_currentTest] [1] + numList[m_currentTest] [2] + numList[m_currentTest] [3];
			
			// Success requires all four values rising from bottom to top, for example 1, 4, 6, 10.
			if (int.Parse(wallList[0].name) < int.Parse(wallList[1].name) && int.Parse(wallList[1].name) < int.Parse(wallList[2].name)&& int.Parse(wallList[2].name) < int.Parse(wallList[3].name))
			{
				// The edge inset uses 1.1 instead of 1.6, close to 1.6 × 0.7 for the smaller
				// walls. For example, a wall at -3.5 with screw scale 1 gives start -4.2, end -2.8
				// and distance 1.4.
				for (int i = 0; i < 4; i++)
				{
					isJump = false;
					moveGo.transform.position = new Vector3(moveGo.transform.position.x,o_y,0);
					float y = wallList[i].transform.position.y + moveGo.GetComponent<SpriteRenderer>().bounds.size.y/2;
					float x,_x,distance;
					float x1;
					if (_isRight)
					{
						_x = wallList[i].transform.position.x-1.1f + 0.4f*moveGo.transform.localScale.x;
						float __x = wallList[i].transform.position.x+1.1f - 0.4f*moveGo.transform.localScale.x;
						distance = __x - (wallList[i].transform.position.x-1.1f + 0.4f*moveGo.transform.localScale.x);
						x1 = _x - 0.5f;
						x = _x + 0;
					}
					else
					{
						x = wallList[i].transform.position.x + 1.1f - 0.4f*moveGo.transform.localScale.x;
						_x = wallList[i].transform.position.x - 1.1f + 0.4f*moveGo.transform.localScale.x;
						distance = _x - (wallList[i].transform.position.x + 1.1f - 0.4f*moveGo.transform.localScale.x);
						x1 = x + 0.5f;
					}
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x1,
						"y", y + 0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x,
						"y", y,
						"easeType","Linear",
						"time",0.3f));
					yield return new WaitForSeconds(0.3f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x + distance/4,
						"y", moveGo.transform.position.y + 0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x + distance/2,
						"y", moveGo.transform.position.y - 0.5,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x + distance/4*3,
						"y", moveGo.transform.position.y + 0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x + distance,
						"y", moveGo.transform.position.y - 0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = Vector3.zero;
					
					GameObject p = new GameObject("p");
					p.transform.position = new Vector3 (moveGo.transform.position.x, moveGo.transform.position.y - moveGo.GetComponent<SpriteRenderer>().bounds.size.y / 2,0);
					p.transform.localScale = moveGo.transform.localScale;
					moveGo.transform.parent = p.transform;
					iTween.ScaleTo(p,iTween.Hash(
						"x",p.transform.localScale.x + (int.Parse(wallList[i].name))/(float)allNum *0.7f,
						"y",p.transform.localScale.y + (int.Parse(wallList[i].name))/(float)allNum *0.7f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.5f);
					// i == 3 is the fourth and last wall here.
					if (i == 3)
					{
						p.transform.localScale = new Vector3(1.7f,1.7f,0);
					}
					moveGo.transform.parent = parentGo.transform;
					o_y = moveGo.transform.position.y;
					Destroy(p);
				}
				// The same ladder, hop and sink sequence as level 1 follows.
				float group = -4.62f  + moveGo.GetComponent<SpriteRenderer>().bounds.size.y/2;
				float ladderX = 0;
				if (_isRight)
				{
					ladderX = 6.3f;
				}
				else
				{
					ladderX = -6.3f;
				}
				iTween.MoveTo(moveGo,iTween.Hash(
					"x",ladderX - 0.3f,
					"y", moveGo.transform.position.y + 0.5f,
					"easeType","Linear",
					"time", 0.3f));
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo(moveGo,iTween.Hash(
					"x",ladderX,
					"y",group,
					"easeType","Linear",
					"time", 0.5f));
				yield return new WaitForSeconds(0.55f);
				
				float distance1 = 0;
				if (_isRight)
				{
					distance1 = (moveGo.transform.position.x - holeGo.transform.position.x)/-4;
				}
				else
				{
					distance1 = (moveGo.transform.position.x - holeGo.transform.position.x)/-4;
				}
				for ( int i = 1; i<=4; i++)
				{
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",ladderX+ i*distance1,
						"y", group + i%2 *0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.52f);
				}
				group = -4.62f  - moveGo.GetComponent<SpriteRenderer>().bounds.size.y/2;
				iTween.MoveTo(moveGo, iTween.Hash(
					"y", group + 0.02f,
					"easeType","Linear",
					"time",0.5f));
				yield return new WaitForSeconds(0.5f);
				m_currentTestIsCorrect = true;
				
				Finish();
			}
			
			else if (wallList[0] == s_b[0])
			{
				// Wrong order at level 2 with the smallest wall at the bottom, so wallList[0]
				// equals the first entry of the sorted copy. The screw climbs wall 0 exactly as in
				// the success path.
				for (int i = 0; i < 1; i++)
				{
					isJump = false;
					moveGo.transform.position = new Vector3(moveGo.transform.position.x,o_y,0);
					float y = wallList[i].transform.position.y + moveGo.GetComponent<SpriteRenderer>().bounds.size.y/2;
					float x,_x,distance;
					float x1;
					if (_isRight)
					{
						_x = wallList[i].transform.position.x - 1.1f + 0.4f*moveGo.transform.localScale.x;
						float __x = wallList[i].transform.position.x + 1.1f - 0.4f*moveGo.transform.localScale.x;
						distance = __x - (wallList[i].transform.position.x - 1.1f + 0.4f*moveGo.transform.localScale.x);
						x1 = _x - 0.5f;
						x = _x + 0;
					}
					else
					{
						x = wallList[i].transform.position.x + 1.1f - 0.4f*moveGo.transform.localScale.x;
						_x = wallList[i].transform.position.x - 1.1f + 0.4f*moveGo.transform.localScale.x;
						distance = _x - (wallList[i].transform.position.x + 1.1f - 0.4f*moveGo.transform.localScale.x);
						x1 = x + 0.5f;
					}
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x1,
						"y", y + 0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x,
						"y", y,
						"easeType","Linear",
						"time",0.3f));
					yield return new WaitForSeconds(0.3f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x + distance/4,
						"y", moveGo.transform.position.y + 0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x + distance/2,
						"y", moveGo.transform.position.y - 0.5,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x + distance/4*3,
						"y", moveGo.transform.position.y + 0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"x",x + distance,
						"y", moveGo.transform.position.y - 0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.2f);
					if (_isRight)
					{
						wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					yield return new WaitForSeconds(0.31f);
					
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = Vector3.zero;
					
					GameObject p = new GameObject("p");
					p.transform.position = new Vector3 (moveGo.transform.position.x, moveGo.transform.position.y - moveGo.GetComponent<SpriteRenderer>().bounds.size.y / 2,0);
					p.transform.localScale = moveGo.transform.localScale;
					moveGo.transform.parent = p.transform;
					iTween.ScaleTo(p,iTween.Hash(
						"x",p.transform.localScale.x + (int.Parse(wallList[i].name))/(float)allNum *0.7f,
						"y",p.transform.localScale.y + (int.Parse(wallList[i].name))/(float)allNum *0.7f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.5f);
					if (i == 3)
					{
						p.transform.localScale = new Vector3(1.7f,1.7f,0);
					}
					moveGo.transform.parent = parentGo.transform;
					o_y = moveGo.transform.position.y;
					Destroy(p);
				}
				
				// If the second-smallest wall is also in slot 1, for example 1, 4, 10, 6, the
				// screw climbs wall 1 too before failing.
				if (wallList[1] == s_b[1])
				{
					for (int i = 1; i < 2; i++)
					{
						isJump = false;
						moveGo.transform.position = new Vector3(moveGo.transform.position.x,o_y,0);
						float y = wallList[i].transform.position.y + moveGo.GetComponent<SpriteRenderer>().bounds.size.y/2;
						float x,_x,distance;
						float x1;
						if (_isRight)
						{
							_x = wallList[i].transform.position.x - 1.1f + 0.4f*moveGo.transform.localScale.x;
							float __x = wallList[i].transform.position.x + 1.1f - 0.4f*moveGo.transform.localScale.x;
							distance = __x - (wallList[i].transform.position.x - 1.1f + 0.4f*moveGo.transform.localScale.x);
							x1 = _x - 0.5f;
							x = _x + 0;
						}
						else
						{
							x = wallList[i].transform.position.x + 1.1f - 0.4f*moveGo.transform.localScale.x;
							_x = wallList[i].transform.position.x - 1.1f + 0.4f*moveGo.transform.localScale.x;
							distance = _x - (wallList[i].transform.position.x + 1.1f - 0.4f*moveGo.transform.localScale.x);
							x1 = x + 0.5f;
						}
						iTween.MoveTo(moveGo, iTween.Hash(
							"x",x1,
							"y", y + 0.5f,
							"easeType","Linear",
							"time",0.5f));
						yield return new WaitForSeconds(0.5f);
						iTween.MoveTo(moveGo, iTween.Hash(
							"x",x,
							"y", y,
							"easeType","Linear",
							"time",0.3f));
						yield return new WaitForSeconds(0.3f);
						if (_isRight)
						{
							wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
							wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
						}
						else
						{
							wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
							wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
						}
						iTween.MoveTo(moveGo, iTween.Hash(
							"x",x + distance/4,
							"y", moveGo.transform.position.y + 0.5f,
							"easeType","Linear",
							"time",0.5f));
						yield return new WaitForSeconds(0.2f);
						if (_isRight)
						{
							wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
							wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
						}
						else
						{
							wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
							wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
						}
						yield return new WaitForSeconds(0.31f);
						iTween.MoveTo(moveGo, iTween.Hash(
							"x",x + distance/2,
							"y", moveGo.transform.position.y - 0.5,
							"easeType","Linear",
							"time",0.5f));
						yield return new WaitForSeconds(0.2f);
						if (_isRight)
						{
							wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
							wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
						}
						else
						{
							wallList[i].transform.Find("Star/3").gameObject.SetActive(false);
							wallList[i].transform.Find("Star/8").gameObject.SetActive(false);
						}
						yield return new WaitForSeconds(0.31f);
						iTween.MoveTo(moveGo, iTween.Hash(
							"x",x + distance/4*3,
							"y", moveGo.transform.position.y + 0.5f,
							"easeType","Linear",
							"time",0.5f));
						yield return new WaitForSeconds(0.2f);
						if (_isRight)
						{
							wallList[i].transform.Find("Star/4").gameObject.SetActive(false);
							wallList[i].transform.Find("Star/9").gameObject.SetActive(false);
						}
						else
						{
							wallList[i].transform.Find("Star/2").gameObject.SetActive(false);
							wallList[i].transform.Find("Star/7").gameObject.SetActive(false);
						}
						yield return new WaitForSeconds(0.31f);
						iTween.MoveTo(moveGo, iTween.Hash(
							"x",x + distance,
							"y", moveGo.transform.position.y - 0.5f,
							"easeType","Linear",
							"time",0.5f));
						yield return new WaitForSeconds(0.2f);
						if (_isRight)
						{
							wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
							wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
						}
						else
						{
							wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
							wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
						}
						yield return new WaitForSeconds(0.31f);
						
						moveGo.transform.eulerAngles = new Vector3(0,0,5);
						yield return new WaitForSeconds(0.1f);
						moveGo.transform.eulerAngles = new Vector3(0,0,-5);
						yield return new WaitForSeconds(0.1f);
						moveGo.transform.eulerAngles = new Vector3(0,0,5);
						yield return new WaitForSeconds(0.1f);
						moveGo.transform.eulerAngles = new Vector3(0,0,-5);
						yield return new WaitForSeconds(0.1f);
						moveGo.transform.eulerAngles = Vector3.zero;
						
						GameObject p = new GameObject("p");
						p.transform.position = new Vector3 (moveGo.transform.position.x, moveGo.transform.position.y - moveGo.GetComponent<SpriteRenderer>().bounds.size.y / 2,0);
						p.transform.localScale = moveGo.transform.localScale;
						moveGo.transform.parent = p.transform;
						iTween.ScaleTo(p,iTween.Hash(
							"x",p.transform.localScale.x + (int.Parse(wallList[i].name))/(float)allNum *0.7f,
							"y",p.transform.localScale.y + (int.Parse(wallList[i].name))/(float)allNum *0.7f,
							"easeType","Linear",
							"time",0.5f));
						yield return new WaitForSeconds(0.5f);
						if (i == 3)
						{
							p.transform.localScale = new Vector3(1.7f,1.7f,0);
						}
						moveGo.transform.parent = parentGo.transform;
						o_y = moveGo.transform.position.y;
						Destroy(p);
					}	
					//接下梯子
					if (_isRight)
					{
						// From wall 1 the screw jumps to x 1.5 (or -1.5 when starting right) and
						// 0.7 higher.
						iTween.MoveTo(moveGo,iTween.Hash(
							"x",1.5f,
							"y", moveGo.transform.position.y + 0.7f,
							"easeType","Linear",
							"time", 0.5f));
					}
					else
					{
						iTween.MoveTo(moveGo,iTween.Hash(
							"x",-1.5f,
							"y", moveGo.transform.position.y + 0.7f,
							"easeType","Linear",
							"time", 0.5f));
					}
					yield return new WaitForSeconds(0.5f);
					// It then drops straight to the ground line at its current height.
					float group = -4.62f  + moveGo.GetComponent<SpriteRenderer>().bounds.size.y/2;
					iTween.MoveTo(moveGo,iTween.Hash(
						"y",group,
						"easeType","Linear",
						"time", 0.5f));
					yield return new WaitForSeconds(0.55f);
					
					// One hop to the hole x, 0.5 above the ground, then sad and a fall to -7.
					iTween.MoveTo(moveGo, iTween.Hash(
						"x", holeGo.transform.position.x,
						"y", group + 0.5f,
						"easeType","Linear",
						"time",0.5f));
					yield return new WaitForSeconds(0.52f);
					moveGo.transform.Find("Happy").gameObject.SetActive(false);
					moveGo.transform.Find("Sad").gameObject.SetActive(true);
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"y", -7,
						"easeType","Linear",
						"time",0.8f));
					yield return new WaitForSeconds(0.8f);
					m_currentTestIsCorrect = false;
					
					Finish();
				}
				else
				{
					// When the second wall is out of place, for example 1, 6, 4, 10, the screw
					// jumps to x 0, turns sad and falls.
					iTween.MoveTo(moveGo,iTween.Hash(
						"x",0,
						"y",moveGo.transform.position.y+1,
						"easeType","Linear",
						"time", 0.5f));
					yield return new WaitForSeconds(0.5f);
					moveGo.transform.Find("Happy").gameObject.SetActive(false);
					moveGo.transform.Find("Sad").gameObject.SetActive(true);
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(moveGo, iTween.Hash(
						"y", -7,
						"easeType","Linear",
						"time",0.8f));
					yield return new WaitForSeconds(0.8f);
					m_currentTestIsCorrect = false;
					
					Finish();
				}
				
			}
			
			else
			{
				// When the smallest wall is not at the bottom, the screw does the six-hop leap and
				// fall described for level 0.
				isJump = false;
				float distance = (moveGo.transform.position.x - holeGo.transform.position.x)/-6;
				moveGo.transform.position = new Vector3(moveGo.transform.position.x,o_y,0);
				float init_x = moveGo.transform.position.x;
				float init_y = moveGo.transform.position.y;
				float delt_x = 0;
				if (_isRight)
				{
					delt_x = 0.4f;
				}
				else
				{
					delt_x = -0.4f;
				}
				for ( int i = 1; i<=6; i++)
				{
					if (i <=2)
					{
						iTween.MoveTo(moveGo, iTween.Hash(
							"x",init_x+ i*(distance + delt_x),
							"y", init_y + i%2 *3,
							"easeType","Linear",
							"time",0.5f));
					}
					else
					{
						iTween.MoveTo(moveGo, iTween.Hash(
							"x",init_x + i*distance + delt_x*2/4*(6-i),
							"y", init_y + i%2 *0.5f,
							"easeType","Linear",
							"time",0.5f));
					}
					yield return new WaitForSeconds(0.52f);
				}
				moveGo.transform.Find("Happy").gameObject.SetActive(false);
				moveGo.transform.Find("Sad").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				iTween.MoveTo(moveGo, iTween.Hash(
					"y", -7,
					"easeType","Linear",
					"time",0.5f));
				yield return new WaitForSeconds(0.5f);
				m_currentTestIsCorrect = false;
				
				Finish();
			}
			
			
		}
		
		
	}
	
	/// <summary>
	/// Reports the result to the base class. A success advances m_currentTest and passes progress
	/// as a fraction of m_maxTest. A failure leaves the index alone, so the next BuildSectionUI
	/// uses the same values.
	/// </summary>
	private void Finish()
	{
		if ( m_currentTestIsCorrect )
		{
			m_currentTest++;
			
			// For example, the third success gives 3 / 7 ≈ 0.43.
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
	
	/// <summary>
	/// Delays 1 s, then hands control to the base class's OnTestFinished.
	/// </summary>
	private IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1.0f);
		OnTestFinished();
	}
	
	/// <summary>
	/// Delegates straight to the base class implementation; Finish calls this version.
	/// </summary>
	private void UpdatePlayerOnFailure()
	{
		base.UpdatePlayerOnFailure();
	}
	
	/// <summary>
	/// Tears down the current test and builds the one at m_currentTest. Destroying parentGo removes
	/// every wall, arrow, the screw, the bar and the hole in one call. Unity finishes the destroy
	/// at the end of the frame, while the new parentGo already exists.
	/// </summary>
	protected override void NewTest()
	{
		Destroy( parentGo );
		
		// Drops the reference to an object that is being destroyed, so a tablet release cannot act
		// on it.
		m_isDown = null;
		
		BuildSectionUI();
	}
	
	/// <summary>
	/// Restarts the current test with its stored values and starting layout; it is ignored while
	/// the animation lock is held.
	/// </summary>
	private void RedoCurrentTest()
	{
		if ( m_duringAnimation )
			return;
		
		if ( m_confirmedResult )
		{
			MouseExit(m_confirmedResult);
		}
		
		ChangeiOSConfirmButton(false);
		
		// NewTest does not touch the result flag, so it is reset here before the rebuild.
		m_currentTestIsCorrect = false;
		NewTest();
	}
	
	private void InitBarrier()
	{
		
	}
}
