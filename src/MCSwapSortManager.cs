/*
 * Runs a sorting mini-game on top of SectionManager. For each of seven tests it draws three or
 * four distinct numbers from 1 to 10 (three on levels 0 and 1) and stacks one star-marked wall per
 * number. The player swaps vertically adjacent walls through arrow objects, and clicking the screw
 * plays a scripted climb whose route depends on how closely the bottom-to-top order of wallList
 * matches ascending order, then reports the result through Finish. wallList is the state the
 * methods share: MoveAnimation reorders it, StartAnimation reads it, and once a swap completes its
 * index equals the wall's vertical slot. m_duringAnimation gates input, isJump drives the idle bob
 * in Update, and NewTest destroys the parentGo hierarchy and rebuilds from numList[m_currentTest].
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MCSwapSortManager : SectionManager {
    /// <summary>
    /// parentGo is the root of every object BuildSectionUI creates, so destroying it removes the
    /// whole test at once. holeGo is the hole whose x is the screw's final target.
    /// </summary>
    private GameObject parentGo,holeGo,wallGo,screwGo;
	
	/// <summary>
	/// Counts presses handled by MouseDown; BuildSectionUI resets it to zero for each test.
	/// </summary>
	int clickNum;
	/// <summary>
	/// While true, Update bobs every object in jumpList. BuildSectionUI sets it at the end, and
	/// each climb path in StartAnimation clears it.
	/// </summary>
	bool isJump;
	/// <summary>
	/// o_y is the bottom of the bob range and also the y the screw is snapped to before each climb
	/// step. hight is the bob amplitude, set to 1.2 in BuildSectionUI.
	/// </summary>
	float o_y,hight;
	
	/// <summary>
	/// Objects that bob in Update, with isUp holding each one's current direction at the same
	/// index; BuildSectionUI adds only the screw.
	/// </summary>
	List<GameObject> jumpList;
	/// <summary>
	/// Wall objects in vertical slot order, with index 0 at the bottom. Each wall's name is its
	/// number, and every comparison reads it back with int.Parse.
	/// </summary>
	List<GameObject> wallList;
	
	/// <summary>
	/// One array per test, filled once in InitGameVariables; its length (3 or 4) sets how many
	/// walls and arrows the test gets.
	/// </summary>
	List<int[]> numList;
	List<bool> isUp;
	/// <summary>
	/// Per test, the screw's starting side: true puts it at x = -6.8 and false at 6.8, and every
	/// later animation mirrors on this flag.
	/// </summary>
	bool[] isRight;
	
	//! Keeps track of tests finished within the current game session.
    private int m_currentTest;
    /// <summary>
    /// Number of tests in a session; it sizes numList and isRight and is the denominator of the
    /// progress fraction in Finish.
    /// </summary>
    private int m_maxTest = 7;
    //! Keeps track if the current test, if finished, is finished correctly.
    private bool m_currentTestIsCorrect;
    //! Indicates if an animation is going on.
    private bool m_duringAnimation;
    //! Keeps track of the current level
    private int m_currentLevel;
	
    /// <summary>
    /// Object last pressed on the tablet input path; the "up" and "exit" handling in
    /// iOSMouseActions checks it.
    /// </summary>
    private GameObject m_isDown;
    // Prefabs
    private GameObject Section_Prefab;
	
    // iOS compatibility
    private GameObject m_iOSConfirmButton;
    private GameObject m_confirmedResult;
	
    // Use this for initialization
    void Start () {
        // The order matters: the prefab must be loaded and numList and isRight filled before
        // BuildSectionUI reads Section_Prefab and numList[m_currentTest].
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }
    void Update()
	{
		// Each call moves every bobbing object 0.025 units up or down, flipping direction at o_y +
		// hight and at o_y. p_blocked pauses the motion without resetting the direction.
		if(isJump && !p_blocked)
		{
			for(int i=0;i<jumpList.Count;i++)
			{
				GameObject go = jumpList[i];
				
				if(isUp[i])
				{
					go.transform.position = new Vector3(go.transform.position.x,go.transform.position.y+0.025f,0);
				}
				else
				{
					go.transform.position = new Vector3(go.transform.position.x,go.transform.position.y-0.025f,0);
				}
				float y = go.transform.position.y;
				// Example with o_y = -3.74 and hight = 1.2: the screw rises until y >= -2.54, then
				// sinks until y <= -3.74, which takes about 48 calls each way.
				if(y >= o_y + hight)
				{	//up : true   down : false
					isUp[i] = false;
				}
				else if(y <= o_y)
				{
					isUp[i] = true;
				}
			}
		}
	}
    /*******************/
    /* SectionManager	*/
    /*******************/
    protected override void LoadAssetBundle()
    {
       // Section_Prefab is a container whose children BarBg, Hole, Wall, Screw and Arrow are
       // cloned by name in BuildSectionUI.
       Section_Prefab = p_assetBundle.LoadAsset("Section2_Prefab") as GameObject;
    }
    protected override void InitGameVariables()
    {
        // The level sets the test size: levels 0 and 1 get three numbers, any other level four.
        m_currentLevel = GameController.Instance.currentLevel;
		
		numList = new List<int[]>();
		isRight = new bool[m_maxTest];
		
		// Numbers are drawn without replacement from 1..10, so each test's values are distinct and
		// the strict comparisons in StartAnimation never meet a tie. For example, drawing 7 leaves
		// nine candidates, drawing 3 leaves eight, and the third pick comes from those eight.
		for(int i=0;i<m_maxTest;i++)
		{
			if(m_currentLevel == 0 || m_currentLevel == 1)
			{
				// Random.Range with int bounds excludes the upper bound, so this is a 0-or-1 coin
				// flip.
				int num = UnityEngine.Random.Range(0,2);
				if(num == 1)
				{
					isRight[i] = true;
				}
				else
				{
					isRight[i] = false;
				}
				
				List<int> list = new List<int>();
				
				int[] tem = new int[3];
				for(int j=1;j <= 10;j++)
				{
					list.Add(j);
				}
				
				// Each draw indexes a random position in the remaining list and then removes that
				// value, so it can't be drawn again; the final pick needs no removal.
				tem[0] = list[UnityEngine.Random.Range(0,list.Count)];
				list.Remove(tem[0]);
				tem[1] = list[UnityEngine.Random.Range(0,list.Count)];
				list.Remove(tem[1]);
				tem[2] = list[UnityEngine.Random.Range(0,list.Count)];
				
				numList.Add(tem);
			}
			else
			{
				// Same drawing scheme as the three-wall branch, with a fourth value.
				int num = UnityEngine.Random.Range(0,2);
				if(num == 1)
				{
					isRight[i] = true;
				}
				else
				{
					isRight[i] = false;
				}
				
				List<int> list = new List<int>();
				
				int[] tem = new int[4];	
				for(int j=1;j <= 10;j++)
				{
					list.Add(j);
				}
				
				tem[0] = list[UnityEngine.Random.Range(0,list.Count)];
				list.Remove(tem[0]);
				tem[1] = list[UnityEngine.Random.Range(0,list.Count)];
				list.Remove(tem[1]);
				tem[2] = list[UnityEngine.Random.Range(0,list.Count)];
				list.Remove(tem[2]);
				tem[3] = list[UnityEngine.Random.Range(0,list.Count)];
				
				numList.Add(tem);
			}
		}
		
		
    }

    private void InitAllfont()
    {
        Font defaultChineseFont = ResourceManager.Instance.defaultChineseFont;
    }
    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }

    protected override void BuildSectionUI()
    {
		p_player.transform.position = new Vector3(- 9f, -3.04f, 0f);
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset("Section2_Bg") as Sprite;
		
		// Resetting m_duringAnimation here is what reopens input after StartAnimation, which never
		// clears it itself.
		m_duringAnimation = false;
		isJump = false;
		
		// These lists are recreated for every test, so they hold nothing from a destroyed
		// hierarchy.
		isUp = new List<bool>();
		jumpList = new List<GameObject>();
		wallList = new List<GameObject>();
		
		hight = 1.2f;
		
		clickNum = 0;

		// Every object created below is parented here so that NewTest can discard the whole test
		// with one Destroy.
		parentGo = new GameObject("Parent");

		GameObject go = GameObject.Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
		go.transform.parent = parentGo.transform;

		holeGo = GameObject.Instantiate(Section_Prefab.transform.Find("Hole").gameObject);
		holeGo.transform.parent = parentGo.transform;
		
		// After a failure or a redo the same entry is reused, because m_currentTest only advances
		// on success.
		int[] wallNum= numList[m_currentTest];
		
		for(int i=0;i<wallNum.Length;i++)
		{
			GameObject _wall = GameObject.Instantiate(Section_Prefab.transform.Find("Wall").gameObject);
			// The wall's name carries its number; StartAnimation sorts and compares walls by
			// parsing it.
			_wall.name = wallNum[i].ToString();
			
			// Shows stars Star/1 through Star/n, so a wall numbered 4 shows four stars.
			for(int j=1;j<=wallNum[i];j++)
			{
				_wall.transform.Find("Star/"+j.ToString()).gameObject.SetActive(true);
			}
			
			float x =0.0f;
			// Walls stack upward from index 0: y = -1, 1, 3 for three walls. Four walls are scaled
			// to 0.7 with a step of 1.5, giving -1, 0.5, 2, 3.5.
			float y = -1+i*2;
			
			if(m_currentLevel > 1)
			{
				_wall.transform.localScale = new Vector3(0.7f,0.7f,0);
				y = -1+i*1.5f;
			}
			
			_wall.transform.position = new Vector3(x,y,0);
			
			_wall.transform.parent = parentGo.transform;
			
			wallList.Add(_wall);
		}

		
		//screw
		GameObject _screw = GameObject.Instantiate(Section_Prefab.transform.Find("Screw").gameObject);
		// MouseDown, MouseEnter and MouseExit test for the name "Screw" to tell the screw apart
		// from the arrows.
		_screw.name = "Screw";
		_screw.transform.parent = parentGo.transform;
		
		// Half transparent at rest; MouseEnter makes it opaque and MouseExit restores this 0.5
		// alpha.
		_screw.transform.Find("Head").GetComponent<SpriteRenderer>().color = new Vector4(1f,1f,1f,0.5f);
		_screw.transform.Find("Foot").GetComponent<SpriteRenderer>().color = new Vector4(1f,1f,1f,0.5f);
		
		// The collider makes the screw hit-testable; StartAnimation disables it so a second click
		// can't start another climb.
		_screw.AddComponent<BoxCollider2D>();
		_screw.AddComponent<OnMouseAction>();
		
		// Both start positions use y = -3.74, the same value o_y is set to below, so the bob
		// starts at the bottom of its range.
		if(isRight[m_currentTest])
		{	_screw.transform.position = new Vector3(-6.8f,-3.74f,0);	}
		else
		{	_screw.transform.position = new Vector3(6.8f,-3.74f,0);	}
		
		
		jumpList.Add(_screw);
		//screw jump
		o_y = -3.74f;
		// The screw's first bob goes upward from o_y.
		isUp.Add(true);
		
		//Arrow
		GameObject _Arrow = GameObject.Instantiate(Section_Prefab.transform.Find("Arrow").gameObject);
		// Each arrow sits at x = 4.7 halfway between two adjacent walls, for example at y = 0
		// between walls at -1 and 1. Its name "i_j" gives the two wall indices that MoveAnimation
		// swaps.
		_Arrow.transform.position = new Vector3(4.7f,(wallList[0].transform.position.y+wallList[1].transform.position.y)/2f,0);
		_Arrow.transform.parent = parentGo.transform;
		_Arrow.name = "0_1";
		
		GameObject _Arrow1 = GameObject.Instantiate(Section_Prefab.transform.Find("Arrow").gameObject);
		_Arrow1.transform.position = new Vector3(4.7f,(wallList[1].transform.position.y+wallList[2].transform.position.y)/2f,0);
		_Arrow1.transform.parent = parentGo.transform;
		_Arrow1.name = "1_2";
		
		// Only four-wall tests get the third arrow between slots 2 and 3, matching the "2_3"
		// lookup in StartAnimation's four-wall branch.
		if(m_currentLevel > 1)
		{
			GameObject _Arrow2 = GameObject.Instantiate(Section_Prefab.transform.Find("Arrow").gameObject);
			_Arrow2.transform.position = new Vector3(4.7f,(wallList[2].transform.position.y+wallList[3].transform.position.y)/2f,0);
			_Arrow2.transform.parent = parentGo.transform;
			_Arrow2.name = "2_3";
		}
		
		// Bobbing starts only after the screw and its direction are registered.
		isJump = true;
    }

    private void iOSMouseActions(GameObject sender, string eventString)
    {
        // Tablet path: a press highlights and records the object, a release while anything is
        // recorded acts on the sender, and an exit from the recorded object clears the record and
        // removes the highlight.
        if (eventString == "down")
        {
            MouseEnter(sender);
        }
        if (eventString == "up" && m_isDown)
        {
            MouseDown(sender);
        }
        if (eventString == "exit" && sender == m_isDown)
        {
            m_isDown = null;
            MouseExit(sender);
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
		// Every event is dropped while a swap or climb runs, including the redo button.
		if(m_duringAnimation)
		{
			return;
		}
		
        base.MouseActions(sender, eventString);
		// p_blocked is checked after base.MouseActions, so the base handling still runs first.
		if(p_blocked)	{	return;	}
		
        if (sender == p_redo && eventString.Equals("down"))
        {
            RedoCurrentTest();
        }

        // Children of the status bar get only the base handling above.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        if (ResourceManager.Instance.isTablet)
        {
			iOSMouseActions(sender,eventString);
        }
        else
        {
            // Desktop path: hover highlights, a press acts, and any other event except a release
            // removes the highlight.
            if (eventString.Equals("enter"))
            {
                MouseEnter(sender);
            }
            else if (eventString.Equals("down"))
            {
                MouseDown(sender);
            }
            else if (eventString != "up")
            {
                MouseExit(sender);
            }
        }

        
    }
	
	
    private void MouseDown(GameObject sender)
    {
		clickNum++;
		
		// Any sender that is not the screw is treated as an arrow, so its name must parse as
		// "i_j".
		if(sender.name == "Screw")
		{
			StartCoroutine(StartAnimation(sender));
		}
		else
		{	StartCoroutine(MoveAnimation(sender));	}
    }

    private void MouseExit(GameObject sender)
    {
		if(sender.name != "Screw")
		{
			// Arrows show hover with an "Enter" child, while the screw returns to half alpha.
			sender.transform.Find("Enter").gameObject.SetActive(false);
		}
		else
		{
			sender.transform.Find("Head").GetComponent<SpriteRenderer>().color = new Vector4(1f,1f,1f,0.5f);
			sender.transform.Find("Foot").GetComponent<SpriteRenderer>().color = new Vector4(1f,1f,1f,0.5f);
		}
	}

    private void MouseEnter(GameObject sender)
    {
        // Recording the sender here is what lets a later tablet "up" event act.
        m_isDown = sender;
		if(sender.name != "Screw")
		{
			sender.transform.Find("Enter").gameObject.SetActive(true);
		}
		else
		{
			sender.transform.Find("Head").GetComponent<SpriteRenderer>().color = Vector4.one;
			sender.transform.Find("Foot").GetComponent<SpriteRenderer>().color = Vector4.one;
		}
    }
    
	private IEnumerator MoveAnimation(GameObject sender)
    {
		// Clears the arrow's highlight before the swap starts.
		MouseExit(sender);
		
		// Input stays blocked until the swap ends, so another swap can't start on walls that are
		// still moving.
		m_duringAnimation = true;
		// Example: an arrow named "1_2" swaps wall slots 1 and 2.
		string[] nameArr = sender.name.Split(new char[]{'_'});
		
        int n1 = int.Parse(nameArr[0]);
		Vector3 p1 = wallList[n1].transform.position;
		int n2 = int.Parse(nameArr[1]);
		Vector3 p2 = wallList[n2].transform.position;
		
		// First half: both walls meet at their midpoint height, with n1 moving to x = -2 and n2 to
		// x = 2 so they pass side by side. For walls at y = -1 and 1, both go to y = 0.
		iTween.MoveTo(wallList[n1],iTween.Hash("x",-2,"y",(p2.y+p1.y)/2f,"easeType","Linear","time",0.5f));
		iTween.MoveTo(wallList[n2],iTween.Hash("x",2,"y",(p2.y+p1.y)/2f,"easeType","Linear","time",0.5f));
		
		yield return new WaitForSeconds(0.5f);
		// Second half: each wall goes to the other's starting position, captured before the first
		// tween.
		iTween.MoveTo(wallList[n1],iTween.Hash("position",p2,"easeType","Linear","time",0.5f));
		iTween.MoveTo(wallList[n2],iTween.Hash("position",p1,"easeType","Linear","time",0.5f));
		
		yield return new WaitForSeconds(0.5f);
		
		// The list entries are swapped only after both tweens have had time to finish, which keeps
		// the index equal to the vertical slot for the next swap or check.
		GameObject go = wallList[n1];
		wallList[n1] = wallList[n2];
		wallList[n2] = go;

		m_duringAnimation = false;
	} 
	
    /// <summary>
    /// Plays the climb that judges the current order and ends by calling Finish. It sets
    /// m_duringAnimation and clears isJump but never resets either one; BuildSectionUI does that
    /// when the next test is built. The screw's collider is switched off first.
    /// </summary>
    private IEnumerator StartAnimation(GameObject sender)
    {
		m_duringAnimation = true;
		
		(sender.transform.GetComponent<BoxCollider2D>() as Collider2D).enabled = false;
		
		// Side of this test; every x offset below mirrors on it.
		bool _isRight = isRight[m_currentTest];
		
		GameObject moveGo = sender;
		
		List<GameObject> s_b;
		
		// Both level branches hide the arrows and build s_b, a copy of wallList sorted ascending
		// by number. wallList itself keeps the player's order, so comparing the two shows which
		// slots are right.
		if(m_currentLevel == 0 || m_currentLevel == 1)
		{
			parentGo.transform.Find("0_1").gameObject.SetActive(false);
			parentGo.transform.Find("1_2").gameObject.SetActive(false);

			s_b = new List<GameObject>();
			for(int i=0;i<wallList.Count;i++)
			{	s_b.Add(wallList[i]);	}
			// Each outer pass puts the smallest remaining value at i by comparing parsed names.
			// Example: names 5, 2, 8 become 2, 5, 8.
			for(int i = 0;i < s_b.Count-1;i++)
			{	for(int j = i+1;j<s_b.Count;j++)
				{
					if(int.Parse(s_b[i].name) > int.Parse(s_b[j].name))
					{
						GameObject go = s_b[i];
						s_b[i] = s_b[j];
						s_b[j] = go;
					}
				} 
			}
			
			// Walls slide sideways by rank but keep their height: ranks 0, 1, 2 go to x = -3.5, 0,
			// 3.5 when the screw starts on the left, mirrored otherwise. In an ascending stack
			// this forms a staircase rising away from the screw.
			if(_isRight)
			{
				for(int i=0;i< s_b.Count;i++)
				{
					iTween.MoveTo(s_b[i],iTween.Hash("x",-3.5f+i*3.5f,"easeType","Linear","time",0.5f));
				}
				// Waiting 0.55 s gives the 0.5 s tweens a margin before the screw moves.
				yield return new WaitForSeconds(0.55f);
			}
			else
			{
				for(int i=0;i< s_b.Count;i++)
				{
					iTween.MoveTo(s_b[i],iTween.Hash("x",3.5f-i*3.5f,"easeType","Linear","time",0.5f));
				}
				yield return new WaitForSeconds(0.55f);
			}
		}
		else
		{
			parentGo.transform.Find("0_1").gameObject.SetActive(false);
			parentGo.transform.Find("1_2").gameObject.SetActive(false);
			parentGo.transform.Find("2_3").gameObject.SetActive(false);

			s_b = new List<GameObject>();
			for(int i=0;i<wallList.Count;i++)
			{	s_b.Add(wallList[i]);	}
			for(int i = 0;i < s_b.Count-1;i++)
			{	for(int j = i+1;j<s_b.Count;j++)
				{
					if(int.Parse(s_b[i].name) > int.Parse(s_b[j].name))
					{
						GameObject go = s_b[i];
						s_b[i] = s_b[j];
						s_b[j] = go;
					}
				} 
			}
			
			// Four-wall spacing is 2.5, so ranks go to x = -3.5, -1, 1.5, 4, or the mirror of
			// those.
			if(_isRight)
			{
				for(int i=0;i< s_b.Count;i++)
				{
					iTween.MoveTo(s_b[i],iTween.Hash("x",-3.5f+i*2.5f,"easeType","Linear","time",0.5f));
				}
				yield return new WaitForSeconds(0.55f);
			}
			else
			{
				for(int i=0;i< s_b.Count;i++)
				{
					iTween.MoveTo(s_b[i],iTween.Hash("x",3.5f-i*2.5f,"easeType","Linear","time",0.5f));
				}
				yield return new WaitForSeconds(0.55f);
			}
		}
		
		// The Happy face shows during the climb; the failing paths later swap it for Sad.
		moveGo.transform.Find("Happy").gameObject.SetActive(true);
		
		// allNum is the sum of this test's numbers; each climbed wall grows the screw by its share
		// of 0.7.
		int allNum = 0;
		
		if(m_currentLevel < 2)	//第1级别
		{
		
			allNum = numList[m_currentTest][0]+numList[m_currentTest][1]+numList[m_currentTest][2];
			
			// Fully ascending from bottom to top: the screw climbs all three walls and drops into
			// the hole, the only outcome marked correct.
			if(int.Parse(wallList[0].name) < int.Parse(wallList[1].name) && int.Parse(wallList[1].name) < int.Parse(wallList[2].name))
			{	
				for(int i=0;i<3;i++)
				{
					// Stopping the bob and snapping to o_y gives every climb step a fixed starting
					// height.
					isJump = false;
				
					moveGo.transform.position = new Vector3(moveGo.transform.position.x,o_y,0);
					
					// The landing height is the wall's y plus half the screw sprite's height.
					float y = wallList[i].transform.position.y+moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
					float x;
					float distance;
					float x0;
					
					if(_isRight)
					{
						// x is the near end of the walk, 1.6 from the wall centre minus 0.4 per
						// unit of screw scale. distance is the signed span to the far end, 3.2 -
						// 0.8 * scale. At scale 1 the screw starts 1.2 left of centre and walks
						// 2.4 right; at scale 1.7 it starts 0.92 left and walks 1.84.
						x = wallList[i].transform.position.x - 1.6f+0.4f*moveGo.transform.localScale.x;
						distance = wallList[i].transform.position.x+1.6f-0.4f*moveGo.transform.localScale.x-(wallList[i].transform.position.x - 1.6f+0.4f*moveGo.transform.localScale.x);
						// x0 is an approach point 0.5 further out and 0.5 higher, so the screw
						// hops onto the wall.
						x0 = x-0.5f;
					}
					else
					{
						x = wallList[i].transform.position.x + 1.6f-0.4f*moveGo.transform.localScale.x;
						distance = wallList[i].transform.position.x-1.6f+0.4f*moveGo.transform.localScale.x-(wallList[i].transform.position.x + 1.6f-0.4f*moveGo.transform.localScale.x);
						x0 = x+0.5f;
					}
					
					iTween.MoveTo(moveGo,iTween.Hash("x",x0,"y",y+0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(moveGo,iTween.Hash("x",x,"y",y,"easeType","Linear","time",0.3f));
					yield return new WaitForSeconds(0.3f);
					
					// Each landing hides a pair of stars k and k + 5. k walks from 1 to 5 when the
					// screw moves right and from 5 down to 1 when it moves left.
					if(_isRight)
					{
						wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					
					// Four hops of a quarter span each, going alternately 0.5 up and 0.5 down.
					// Each tween lasts 0.5 s; the stars vanish after 0.2 s of it, and the 0.31 s
					// wait that follows covers the rest.
					iTween.MoveTo(moveGo,iTween.Hash("x",x+distance/4f,"y",moveGo.transform.position.y+0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					
					if(_isRight)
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
				
					iTween.MoveTo(moveGo,iTween.Hash("x",x+distance/2f,"y",moveGo.transform.position.y - 0.5,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					
					if(_isRight)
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
					iTween.MoveTo(moveGo,iTween.Hash("x",x+distance/4f*3,"y",moveGo.transform.position.y+0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					
					if(_isRight)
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
					iTween.MoveTo(moveGo,iTween.Hash("x",x+distance,"y",moveGo.transform.position.y-0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					
					if(_isRight)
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
					
					// A short wobble of plus and minus 5 degrees, after which the rotation is
					// reset to zero.
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = new Vector3(0,0,-5);
					yield return new WaitForSeconds(0.1f);
					moveGo.transform.eulerAngles = Vector3.zero;
					
					// Scaling a temporary pivot placed at the screw's feet makes the screw grow
					// upward from the wall instead of about its centre. Unity keeps the world
					// scale on reparenting, so the screw keeps its grown size when moved back to
					// parentGo.
					GameObject go = new GameObject("p");
					go.transform.position = new Vector3(moveGo.transform.position.x,moveGo.transform.position.y-moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f,0);
					go.transform.localScale = moveGo.transform.localScale;
					moveGo.transform.parent = go.transform;
					
					// Growth per wall is its number over allNum, times 0.7. Example: numbers 2, 3,
					// 5 give 0.14, 0.21 and 0.35, adding 0.7 in total.
					iTween.ScaleTo(go,iTween.Hash("x",go.transform.localScale.x+(float)int.Parse(wallList[i].name)/(float)allNum*0.7f,
											"y",go.transform.localScale.y+(float)int.Parse(wallList[i].name)/(float)allNum*0.7f,
											"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					
					// The last growth is snapped to 1.7, the value the 0.7 total reaches from a
					// scale of 1.
					if(i==2)
					{	go.transform.localScale = new Vector3(1.7f,1.7f,0);	}
					
					// Reparenting to parentGo keeps the screw inside the hierarchy that NewTest
					// destroys.
					moveGo.transform.parent = parentGo.transform;
					
					// The grown screw's height becomes the snap height for the next wall.
					o_y = moveGo.transform.position.y;
					
					GameObject.Destroy(go);
				}
				// y1 is ground level for the grown screw, -4.62 plus half its height, and x1 is
				// 6.3 on the side opposite the start.
				float y1 = -4.62f+moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
				float x1= 0;
				
				if(_isRight)
				{
					x1 = 6.3f;
				}
				else
				{
					x1 = -6.3f;
				}
				
				// The 0.3 s hop toward x1 - 0.3 lifts the screw 0.5 before it lands at x1.
				iTween.MoveTo(moveGo,iTween.Hash("x",x1-0.3f,"y",moveGo.transform.position.y+0.5f,"easeType","Linear","time",0.3f));
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo(moveGo,iTween.Hash("x",x1,"y",y1,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.55f);
				
				float distance1 = 0;
				
				if(_isRight)
				{
					// A quarter of the signed gap to the hole, so four hops end at the hole's x.
					// Example: from x = 6.3 to a hole at 4.3, each hop moves -0.5.
					distance1 = (moveGo.transform.position.x-holeGo.transform.position.x)/-4;
				}
				else
				{
					distance1 = (moveGo.transform.position.x-holeGo.transform.position.x)/-4;
				}
				
				for(int i=1;i<=4;i++)
				{
					// Odd hops lift 0.5 and even hops return to the ground, so the fourth hop ends
					// on the ground.
					iTween.MoveTo(moveGo,iTween.Hash("x",x1+i*distance1,"y",y1+(i%2)*0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.52f);
				}
				
				// Moving the screw's centre to half its height below -4.62, plus 0.02, sinks it
				// into the hole.
				y1 = -4.62f-moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
				iTween.MoveTo(moveGo,iTween.Hash("y",y1+0.02f,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
				
				m_currentTestIsCorrect = true;
				Finish();
			}
			else if(int.Parse(wallList[0].name) < int.Parse(wallList[1].name) && int.Parse(wallList[2].name) < int.Parse(wallList[1].name) && int.Parse(wallList[0].name) < int.Parse(wallList[2].name))
			{
				// Smallest at the bottom, largest in the middle: the screw climbs only wall 0,
				// then jumps to the centre, turns sad and falls. The only other order with the
				// smallest value at the bottom is the ascending one, so every order with a larger
				// value at the bottom reaches the last branch.
				for(int i=0;i<1;i++)
				{
					isJump = false;
				
					moveGo.transform.position = new Vector3(moveGo.transform.position.x,o_y,0);
					
					float y = wallList[i].transform.position.y+moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
					float x;
					float distance;
					float x1;
					
					if(_isRight)
					{
						x = wallList[i].transform.position.x - 1.6f+0.4f*moveGo.transform.localScale.x;
						distance = wallList[i].transform.position.x+1.6f-0.4f*moveGo.transform.localScale.x-(wallList[i].transform.position.x - 1.6f+0.4f*moveGo.transform.localScale.x);
						x1 = x-0.5f;
					}
					else
					{
						x = wallList[i].transform.position.x + 1.6f-0.4f*moveGo.transform.localScale.x;
						distance = wallList[i].transform.position.x-1.6f+0.4f*moveGo.transform.localScale.x-(wallList[i].transform.position.x + 1.6f-0.4f*moveGo.transform.localScale.x);
						x1 = x+0.5f;
					}
					
					iTween.MoveTo(moveGo,iTween.Hash("x",x1,"y",y+0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(moveGo,iTween.Hash("x",x,"y",y,"easeType","Linear","time",0.3f));
					yield return new WaitForSeconds(0.3f);
					
					if(_isRight)
					{
						wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					
					iTween.MoveTo(moveGo,iTween.Hash("x",x+distance/4f,"y",moveGo.transform.position.y+0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					
					if(_isRight)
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
				
					iTween.MoveTo(moveGo,iTween.Hash("x",x+distance/2f,"y",moveGo.transform.position.y - 0.5,"easeType",iTween.EaseType.linear,"time",0.5f));
					yield return new WaitForSeconds(0.2f);
					
					if(_isRight)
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
					iTween.MoveTo(moveGo,iTween.Hash("x",x+distance/4f*3,"y",moveGo.transform.position.y+0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					
					if(_isRight)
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
					iTween.MoveTo(moveGo,iTween.Hash("x",x+distance,"y",moveGo.transform.position.y-0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					
					if(_isRight)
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
					
					
					
					GameObject go = new GameObject("p");
					go.transform.position = new Vector3(moveGo.transform.position.x,moveGo.transform.position.y-moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f,0);
					go.transform.localScale = moveGo.transform.localScale;
					moveGo.transform.parent = go.transform;
					
					iTween.ScaleTo(go,iTween.Hash("x",go.transform.localScale.x+(float)int.Parse(wallList[i].name)/(float)allNum*0.7f,
											"y",go.transform.localScale.y+(float)int.Parse(wallList[i].name)/(float)allNum*0.7f,
											"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					
					if(i==2)
					{	go.transform.localScale = new Vector3(1.7f,1.7f,0);	}
					
					moveGo.transform.parent = parentGo.transform;
					
					o_y = moveGo.transform.position.y;
					
					GameObject.Destroy(go);
				}

				// After one wall the screw jumps 1 up to x = 0, shows the Sad face and falls to y
				// = -7.
				iTween.MoveTo(moveGo,iTween.Hash("x",0,"y",moveGo.transform.position.y+1f,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);

				moveGo.transform.Find("Happy").gameObject.SetActive(false);
				moveGo.transform.Find("Sad").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				
				iTween.MoveTo(moveGo,iTween.Hash("y",-7,"easeType","Linear","time",0.8f));
				yield return new WaitForSeconds(0.8f);

				m_currentTestIsCorrect = false;
				Finish();
			}
			else
			{
				// The bottom wall is not the smallest: the screw never climbs and instead hops
				// from its spot toward the hole.
				isJump = false;
				
				// One sixth of the signed gap to the hole, so six steps cover it.
				float distance = (moveGo.transform.position.x-holeGo.transform.position.x)/-6;
				
				moveGo.transform.position = new Vector3(moveGo.transform.position.x,o_y,0);
				
				float x= moveGo.transform.position.x;
				float y = moveGo.transform.position.y;
				
				// dd adds a sideways bias in the start direction. It is largest on the early high
				// hops and fades to zero by the sixth.
				float dd = 0;
				if(_isRight)
				{
					dd = 0.4f;
				}
				else
				{
					dd = -0.4f;
				}
				
				for(int i=1;i<=6;i++)
				{
					// Hop 1 reaches x + distance + dd, 3 units up, and hop 2 reaches x + 2 *
					// (distance + dd) back at the base. Hops 3 to 6 add 1.5 * dd, dd, 0.5 * dd and
					// 0 to i * distance while alternating 0.5 up, so hop 6 lands exactly on the
					// hole's x.
					if(i<=2)
					{	iTween.MoveTo(moveGo,iTween.Hash("x",x+i*(distance+dd),"y",y+(i%2)*3,"easeType","Linear","time",0.5f));	}
					else
					{	iTween.MoveTo(moveGo,iTween.Hash("x",x+i*distance+dd*2f/4*(6-i),"y",y+(i%2)*0.5f,"easeType","Linear","time",0.5f));	}
					yield return new WaitForSeconds(0.52f);
				}
				
				// At the hole the screw turns sad and falls off screen to y = -7, and the result
				// is recorded as wrong.
				moveGo.transform.Find("Happy").gameObject.SetActive(false);
				moveGo.transform.Find("Sad").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				
				iTween.MoveTo(moveGo,iTween.Hash("y",-7,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
				
				m_currentTestIsCorrect = false;
				Finish();
			}
			
		}
		else	//第2级别
		{
			// Four-wall levels have the same outcomes, plus a finer split when only the lower part
			// of the stack is in order.
			allNum = numList[m_currentTest][0]+numList[m_currentTest][1]+numList[m_currentTest][2]+numList[m_currentTest][3];
			
			//1 2 3 4
			if(int.Parse(wallList[0].name) < int.Parse(wallList[1].name) && int.Parse(wallList[1].name) < int.Parse(wallList[2].name) && int.Parse(wallList[2].name) < int.Parse(wallList[3].name))
			{
				// All four ascending: the screw climbs each wall using the narrower 1.1 edge
				// offset of the 0.7-scaled walls, then drops into the hole. At scale 1 it starts
				// 0.7 from the wall centre and walks 1.4.
				for(int i=0;i<4;i++)
				{
					isJump = false;
				
					moveGo.transform.position = new Vector3(moveGo.transform.position.x,o_y,0);
					
					float y = wallList[i].transform.position.y+moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
					float x;
					float distance;
					float x0;
					
					if(_isRight)
					{
						x = wallList[i].transform.position.x - 1.1f+0.4f*moveGo.transform.localScale.x;
						distance = wallList[i].transform.position.x+1.1f-0.4f*moveGo.transform.localScale.x-(wallList[i].transform.position.x - 1.1f+0.4f*moveGo.transform.localScale.x);
						x0 = x-0.5f;
					}
					else
					{
						x = wallList[i].transform.position.x + 1.1f-0.4f*moveGo.transform.localScale.x;
						distance = wallList[i].transform.position.x-1.1f+0.4f*moveGo.transform.localScale.x-(wallList[i].transform.position.x + 1.1f-0.4f*moveGo.transform.localScale.x);
						x0 = x+0.5f;
					}
					
					iTween.MoveTo(moveGo,iTween.Hash("x",x0,"y",y+0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(moveGo,iTween.Hash("x",x,"y",y,"easeType","Linear","time",0.3f));
					yield return new WaitForSeconds(0.3f);
					
					if(_isRight)
					{
						wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					
					iTween.MoveTo(moveGo,iTween.Hash("x",x+distance/4f,"y",moveGo.transform.position.y+0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					
					if(_isRight)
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
				
					iTween.MoveTo(moveGo,iTween.Hash("x",x+distance/2f,"y",moveGo.transform.position.y - 0.5,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					
					if(_isRight)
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
					iTween.MoveTo(moveGo,iTween.Hash("x",x+distance/4f*3,"y",moveGo.transform.position.y+0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					
					if(_isRight)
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
					iTween.MoveTo(moveGo,iTween.Hash("x",x+distance,"y",moveGo.transform.position.y-0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					
					if(_isRight)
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
					
					
					
					GameObject go = new GameObject("p");
					go.transform.position = new Vector3(moveGo.transform.position.x,moveGo.transform.position.y-moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f,0);
					go.transform.localScale = moveGo.transform.localScale;
					moveGo.transform.parent = go.transform;
					
					iTween.ScaleTo(go,iTween.Hash("x",go.transform.localScale.x+(float)int.Parse(wallList[i].name)/(float)allNum*0.7f,
											"y",go.transform.localScale.y+(float)int.Parse(wallList[i].name)/(float)allNum*0.7f,
											"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					
					// The four growth shares also add up to 0.7, so the snap to 1.7 again matches
					// a starting scale of 1.
					if(i==3)
					{	go.transform.localScale = new Vector3(1.7f,1.7f,0);	}
					
					moveGo.transform.parent = parentGo.transform;
					
					o_y = moveGo.transform.position.y;
					
					GameObject.Destroy(go);
				}
				
				float y1 = -4.62f+moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
				float x1= 0;
				
				if(_isRight)
				{
					x1 = 6.3f;
				}
				else
				{
					x1 = -6.3f;
				}
				
				iTween.MoveTo(moveGo,iTween.Hash("x",x1-0.3f,"y",moveGo.transform.position.y+0.5f,"easeType","Linear","time",0.3f));
				yield return new WaitForSeconds(0.3f);
				iTween.MoveTo(moveGo,iTween.Hash("x",x1,"y",y1,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.55f);
				
				float distance1 = 0;
				
				if(_isRight)
				{
					distance1 = (moveGo.transform.position.x-holeGo.transform.position.x)/-4;
				}
				else
				{
					distance1 = (moveGo.transform.position.x-holeGo.transform.position.x)/-4;
				}
				
				for(int i=1;i<=4;i++)
				{	
					iTween.MoveTo(moveGo,iTween.Hash("x",x1+i*distance1,"y",y1+(i%2)*0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.52f);
				}
				
				y1 = -4.62f-moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
				iTween.MoveTo(moveGo,iTween.Hash("y",y1+0.02f,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
				
				m_currentTestIsCorrect = true;
				Finish();
			}
			//1 2 3 4
			//1 3 2 4 
			//1 4 2 3 
			else if(wallList[0] == s_b[0])
			{
				// The bottom wall is the smallest but the stack is not fully ascending, so the
				// screw climbs wall 0 before the outcome is decided.
				for(int i=0;i<1;i++)
				{
					isJump = false;
				
					moveGo.transform.position = new Vector3(moveGo.transform.position.x,o_y,0);
					
					float y = wallList[i].transform.position.y+moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
					float x;
					float distance;
					float x1;
					
					if(_isRight)
					{
						x = wallList[i].transform.position.x - 1.1f+0.4f*moveGo.transform.localScale.x;
						distance = wallList[i].transform.position.x+1.1f-0.4f*moveGo.transform.localScale.x-(wallList[i].transform.position.x - 1.1f+0.4f*moveGo.transform.localScale.x);
						x1 = x-0.5f;
					}
					else
					{
						x = wallList[i].transform.position.x + 1.1f-0.4f*moveGo.transform.localScale.x;
						distance = wallList[i].transform.position.x-1.1f+0.4f*moveGo.transform.localScale.x-(wallList[i].transform.position.x + 1.1f-0.4f*moveGo.transform.localScale.x);
						x1 = x+0.5f;
					}
					
					iTween.MoveTo(moveGo,iTween.Hash("x",x1,"y",y+0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					iTween.MoveTo(moveGo,iTween.Hash("x",x,"y",y,"easeType","Linear","time",0.3f));
					yield return new WaitForSeconds(0.3f);
					
					if(_isRight)
					{
						wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
					}
					else
					{
						wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
						wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
					}
					
					iTween.MoveTo(moveGo,iTween.Hash("x",x+distance/4f,"y",moveGo.transform.position.y+0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					
					if(_isRight)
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
				
					iTween.MoveTo(moveGo,iTween.Hash("x",x+distance/2f,"y",moveGo.transform.position.y - 0.5,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					
					if(_isRight)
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
					iTween.MoveTo(moveGo,iTween.Hash("x",x+distance/4f*3,"y",moveGo.transform.position.y+0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					
					if(_isRight)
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
					iTween.MoveTo(moveGo,iTween.Hash("x",x+distance,"y",moveGo.transform.position.y-0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.2f);
					
					if(_isRight)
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
					
					
					
					GameObject go = new GameObject("p");
					go.transform.position = new Vector3(moveGo.transform.position.x,moveGo.transform.position.y-moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f,0);
					go.transform.localScale = moveGo.transform.localScale;
					moveGo.transform.parent = go.transform;
					
					iTween.ScaleTo(go,iTween.Hash("x",go.transform.localScale.x+(float)int.Parse(wallList[i].name)/(float)allNum*0.7f,
											"y",go.transform.localScale.y+(float)int.Parse(wallList[i].name)/(float)allNum*0.7f,
											"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);
					
					if(i==3)
					{	go.transform.localScale = new Vector3(1.7f,1.7f,0);	}
					
					moveGo.transform.parent = parentGo.transform;
					
					o_y = moveGo.transform.position.y;
					
					GameObject.Destroy(go);
				}
				
				// The second slot is also right, so only the top two walls are out of order. The
				// screw climbs wall 1 too, lands on the ground near the centre, hops to the hole's
				// x, turns sad and falls.
				if(wallList[1] == s_b[1])
				{
					for(int i=1;i<2;i++)
					{
						isJump = false;
					
						moveGo.transform.position = new Vector3(moveGo.transform.position.x,o_y,0);
						
						float y = wallList[i].transform.position.y+moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
						float x;
						float distance;
						float x1;
						
						if(_isRight)
						{
							x = wallList[i].transform.position.x - 1.1f+0.4f*moveGo.transform.localScale.x;
							distance = wallList[i].transform.position.x+1.1f-0.4f*moveGo.transform.localScale.x-(wallList[i].transform.position.x - 1.1f+0.4f*moveGo.transform.localScale.x);
							x1 = x-0.5f;
						}
						else
						{
							x = wallList[i].transform.position.x + 1.1f-0.4f*moveGo.transform.localScale.x;
							distance = wallList[i].transform.position.x-1.1f+0.4f*moveGo.transform.localScale.x-(wallList[i].transform.position.x + 1.1f-0.4f*moveGo.transform.localScale.x);
							x1 = x+0.5f;
						}
						
						iTween.MoveTo(moveGo,iTween.Hash("x",x1,"y",y+0.5f,"easeType","Linear","time",0.5f));
						yield return new WaitForSeconds(0.5f);
						iTween.MoveTo(moveGo,iTween.Hash("x",x,"y",y,"easeType","Linear","time",0.3f));
						yield return new WaitForSeconds(0.3f);
						
						if(_isRight)
						{
							wallList[i].transform.Find("Star/1").gameObject.SetActive(false);
							wallList[i].transform.Find("Star/6").gameObject.SetActive(false);
						}
						else
						{
							wallList[i].transform.Find("Star/5").gameObject.SetActive(false);
							wallList[i].transform.Find("Star/10").gameObject.SetActive(false);
						}
						
						iTween.MoveTo(moveGo,iTween.Hash("x",x+distance/4f,"y",moveGo.transform.position.y+0.5f,"easeType","Linear","time",0.5f));
						yield return new WaitForSeconds(0.2f);
						
						if(_isRight)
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
					
						iTween.MoveTo(moveGo,iTween.Hash("x",x+distance/2f,"y",moveGo.transform.position.y - 0.5,"easeType","Linear","time",0.5f));
						yield return new WaitForSeconds(0.2f);
						
						if(_isRight)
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
						iTween.MoveTo(moveGo,iTween.Hash("x",x+distance/4f*3,"y",moveGo.transform.position.y+0.5f,"easeType","Linear","time",0.5f));
						yield return new WaitForSeconds(0.2f);
						
						if(_isRight)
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
						iTween.MoveTo(moveGo,iTween.Hash("x",x+distance,"y",moveGo.transform.position.y-0.5f,"easeType","Linear","time",0.5f));
						yield return new WaitForSeconds(0.2f);
						
						if(_isRight)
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
						
						
						
						GameObject go = new GameObject("p");
						go.transform.position = new Vector3(moveGo.transform.position.x,moveGo.transform.position.y-moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f,0);
						go.transform.localScale = moveGo.transform.localScale;
						moveGo.transform.parent = go.transform;
						
						iTween.ScaleTo(go,iTween.Hash("x",go.transform.localScale.x+(float)int.Parse(wallList[i].name)/(float)allNum*0.7f,
												"y",go.transform.localScale.y+(float)int.Parse(wallList[i].name)/(float)allNum*0.7f,
												"easeType","Linear","time",0.5f));
						yield return new WaitForSeconds(0.5f);
						
						if(i==3)
						{	go.transform.localScale = new Vector3(1.7f,1.7f,0);	}
						
						moveGo.transform.parent = parentGo.transform;
						
						o_y = moveGo.transform.position.y;
						
						GameObject.Destroy(go);
					}
					
					
					// The sign of the 1.5 landing x follows the start side, like every other x
					// offset.
					if(_isRight)
					{
						iTween.MoveTo(moveGo,iTween.Hash("x",1.5f,"y",moveGo.transform.position.y+0.7f,"easeType","Linear","time",0.5f));
					}
					else
					{
						iTween.MoveTo(moveGo,iTween.Hash("x",-1.5f,"y",moveGo.transform.position.y+0.7f,"easeType","Linear","time",0.5f));
					}
					
					yield return new WaitForSeconds(0.5f);
					
					float y1 = -4.62f+moveGo.transform.GetComponent<SpriteRenderer>().bounds.size.y/2f;
					iTween.MoveTo(moveGo,iTween.Hash("y",y1,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.55f);
					// On this path the screw reaches the hole in a single hop and then falls to -7
					// instead of sinking in.
					iTween.MoveTo(moveGo,iTween.Hash("x",holeGo.transform.position.x,"y",y1+0.5f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.52f);

					moveGo.transform.Find("Happy").gameObject.SetActive(false);
					moveGo.transform.Find("Sad").gameObject.SetActive(true);
					yield return new WaitForSeconds(0.5f);
					
					iTween.MoveTo(moveGo,iTween.Hash("y",-7,"easeType","Linear","time",0.8f));
					yield return new WaitForSeconds(0.8f);

					m_currentTestIsCorrect = false;
					Finish();
				}
				else
				{
					// The second slot is wrong: after climbing only wall 0, the screw jumps up to
					// the centre, turns sad and falls.
					iTween.MoveTo(moveGo,iTween.Hash("x",0,"y",moveGo.transform.position.y+1f,"easeType","Linear","time",0.5f));
					yield return new WaitForSeconds(0.5f);

					moveGo.transform.Find("Happy").gameObject.SetActive(false);
					moveGo.transform.Find("Sad").gameObject.SetActive(true);
					yield return new WaitForSeconds(0.5f);
					
					iTween.MoveTo(moveGo,iTween.Hash("y",-7,"easeType","Linear","time",0.8f));
					yield return new WaitForSeconds(0.8f);

					m_currentTestIsCorrect = false;
					Finish();
				}
			}
			else
			{
				// The bottom wall is not the smallest: the same six-hop approach to the hole as in
				// the three-wall case.
				isJump = false;
				
				float distance = (moveGo.transform.position.x-holeGo.transform.position.x)/-6;
				
				moveGo.transform.position = new Vector3(moveGo.transform.position.x,o_y,0);
				
				float x= moveGo.transform.position.x;
				float y = moveGo.transform.position.y;
				
				float dd = 0;
				if(_isRight)
				{
					dd = 0.4f;
				}
				else
				{
					dd = -0.4f;
				}
				
				for(int i=1;i<=6;i++)
				{
					if(i<=2)
					{	iTween.MoveTo(moveGo,iTween.Hash("x",x+i*(distance+dd),"y",y+(i%2)*3,"easeType","Linear","time",0.5f));	}
					else
					{	iTween.MoveTo(moveGo,iTween.Hash("x",x+i*distance+dd*2f/4*(6-i),"y",y+(i%2)*0.5f,"easeType","Linear","time",0.5f));	}
					yield return new WaitForSeconds(0.52f);
				}
				
				moveGo.transform.Find("Happy").gameObject.SetActive(false);
				moveGo.transform.Find("Sad").gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
				
				iTween.MoveTo(moveGo,iTween.Hash("y",-7,"easeType","Linear","time",0.5f));
				yield return new WaitForSeconds(0.5f);
				
				m_currentTestIsCorrect = false;
				Finish();
			}
			
		}
		
	}
	
	
	
	
    private void Finish()
    {
        // Only a correct result advances m_currentTest. After a failure the same index is used,
        // with the same numbers and side, when the test is rebuilt.
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            // Progress fraction: after the third correct test it is 3 / 7, about 0.43, and it
            // reaches 1 after the seventh.
            float test_Percentage = ((float)m_currentTest) / m_maxTest;

            base.UpdatePlayerOnSuccess();
            base.UpdateStatusBarOnSuccess(test_Percentage);
            return;
        }
        UpdatePlayerOnFailure();
        base.UpdateStatusBarOnFailure();
    }

    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        base.OnTestFinished();
    }

    /// <summary>
    /// Finish calls this private method, which only forwards to the SectionManager version.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    protected override void NewTest()
    {
		// Destroying parentGo removes the bar, hole, walls, screw and arrows of the finished test
		// together. m_isDown is cleared because it may point into that hierarchy.
		GameObject.Destroy(parentGo);
		
        m_isDown = null;
        BuildSectionUI();
    }

    private void RedoCurrentTest()
    {
		// Redo is ignored during an animation, so a swap or climb is never cut off.
		if(m_duringAnimation)	{	return;	}
			
		if(m_confirmedResult)
		{	MouseExit(m_confirmedResult);	}
		
        ChangeiOSConfirmButton(false);
        // Rebuilds the same test: m_currentTest is unchanged, so the walls return in the numbers
        // and order generated for it, undoing the player's swaps.
        m_currentTestIsCorrect = false;
        NewTest();
    }
	
	void InitBarrier()
	{
	}
}
