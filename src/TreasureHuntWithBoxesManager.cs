/*
 * Runs one level of a direction game. The rabbit sprite and a square frame of four pressable edges
 * share one angle per test (0, 90, 180, then 270 degrees), and one of four hint objects is shown
 * at random. Start loads prefabs, fills the angle list and builds the scene; NewTest tears it down
 * and rebuilds it for the next test or for a redo. A press goes through MouseActions to Detection,
 * which either sends the rabbit along a road that appears or sets a wrong-pick flag that starts
 * the FailPicture flash. A correct test ends when Update sees the moving rabbit leave a screen box
 * and calls PassTrouble, a failed one ends through FailPic, and both report through Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A single level of the boxes treasure hunt. The rabbit and its frame ("5(Clone)", with child
/// edges L, R, T and D) are turned by 90 degrees per test. The child picks the edge that leads
/// toward the box, and the choice is judged from the rabbit's angle together with m_directionIndex.
/// </summary>
public class TreasureHuntWithBoxesManager : SectionManager 
{
	/// <summary>
	/// Child objects of the rabbit clone, gathered by AnimationRabbitOverLook as animation frames.
	/// AnimationRabbitOverLook appends without clearing, so the list depends on NewTest emptying it
	/// between tests.
	/// </summary>
	List<GameObject> m_listRabbit = new List<GameObject>();
	GameObject m_back;
	/// <summary>
	/// The rabbit in use. BuildSectionUI creates only one of m_rabbit and m_rabbit1, chosen by
	/// ResourceManager.Instance.p_isMale, and each method that acts on the rabbit first copies
	/// m_rabbit1 into m_rabbit in the male case.
	/// </summary>
	GameObject m_rabbit;
	GameObject m_rabbit1;
	GameObject m_box2;//目标物
	GameObject m_stoneRoad;//背景石头路
	GameObject m_stoneRoad2;	
	GameObject m_rightDown;
	GameObject m_rightTop;
	GameObject m_leftDown;
	GameObject m_leftTop;
	GameObject m_bjd4t;
	GameObject m_borderLeft;
	GameObject m_borderRight;
	GameObject m_borderTop;
	GameObject m_borderDown;
	GameObject m_boxBoard;
	/// <summary>
	/// Edge pressed on a tablet; release and exit events act only when they come from this same
	/// object.
	/// </summary>
	GameObject m_obj;
	GameObject m_6_0;
	GameObject m_5;//移动方向显示
	List<GameObject> m_listDirection = new List<GameObject>();//方向模板
	List<int> m_listdic = new List<int>();
	/// <summary>
	/// Number of tests, and also the number of angles built into m_listRabbitRotate; Finish divides
	/// by it for progress.
	/// </summary>
	int m_maxTest = 4;
	int m_currentTest;
	/// <summary>
	/// Read by Finish to choose between the success and failure updates.
	/// </summary>
	bool m_currentTestIsCorrect;
	/// <summary>
	/// While true, MouseActions returns at once and ignores all input. RabbitMove, a tablet release
	/// and a desktop wrong pick set it, and within this class only NewTest clears it.
	/// </summary>
	bool m_duringAnimation;

	int m_currentLevel;

	/// <summary>
	/// Prefabs fetched once by LoadAssetBundle; BuildSectionUI clones them again for every test.
	/// </summary>
	GameObject m_backPrefabs;
	GameObject m_rabbitPrefabs;
	GameObject m_rabbit1Prefabs;
	GameObject m_box2Prefabs;
	GameObject m_bjd4tPrefabs;
	GameObject m_stoneRoadPrefabs;
	GameObject m_stoneRoad2Prefabs;	
	GameObject m_rightDownPrefabs;
	GameObject m_rightTopPrefabs;
	GameObject m_leftDownPrefabs;
	GameObject m_leftTopPrefabs;
	GameObject m_borderLeftPrefabs;
	GameObject m_borderRightPrefabs;
	GameObject m_borderTopPrefabs;
	GameObject m_borderDownPrefabs;
	GameObject m_5Prefabs;
	GameObject m_6_0Prefabs;
	GameObject m_boxBoardPrefabs;
	bool m_isRightButton = true;
	/// <summary>
	/// True once Detection has accepted a pick. On desktop it stops further edge input, and on a
	/// tablet a release commits the move only while it is true.
	/// </summary>
	bool m_isPass = false;
	bool m_isRabbitRotate = false;
	/// <summary>
	/// m_errorCount works as a two-state flag: 100 means no wrong pick is pending, and 1 means the
	/// last judged pick was wrong. m_directionIndex is 0 to 3, set in BuildSectionUI.
	/// </summary>
	int m_directionIndex,/*记录所属的方向 通过随机数*/m_errorCount = 100;
	bool m_isRunOnce = false;
	/// <summary>
	/// Target for RabbitMove, recorded by Detection on a tablet press and used when the press is
	/// released.
	/// </summary>
	float m_x = 0,m_y = 0;
	/// <summary>
	/// Pose for the rabbit, the second stone road and the box, recorded by Detection on a tablet
	/// press and applied by StoneBoxRabbit on release. The scene stays unchanged until release, so
	/// the child can still press another edge.
	/// </summary>
	Quaternion m_rbqu = Quaternion.Euler(0, 0, 0);
	Quaternion m_box2qu = Quaternion.Euler(0, 0, 0);
	Quaternion m_stqu = Quaternion.Euler(0, 0, 0);
	int m_roadAndBoxSortingOrder = 0;
	Vector3 m_vec3st = new Vector3(0, 0, 0);
	Vector3 m_vec3box = new Vector3(0, 0, 0);
	Vector2 m_vec2st = new Vector2(0, 0);
	Vector2 m_vec2box = new Vector2(0, 0);
	/// <summary>
	/// Angles 0, 90, 180 and 270, indexed by m_currentTest.
	/// </summary>
	List<float> m_listRabbitRotate = new List<float>();
	bool m_enter = false;


	// Use this for initialization
	void Start ()
	{
		// Order matters: BuildSectionUI instantiates the prefabs that LoadAssetBundle fetches, and
		// it indexes m_listRabbitRotate[m_currentTest], which would throw if InitGameVariables had
		// not filled the list first.
		BuildCommonUI();
		LoadAssetBundle();
		InitGameVariables();
		// Test 0 uses angle 0.
		m_currentTest = 0;
		BuildSectionUI();
	}

	protected override void LoadAssetBundle ()
	{
		// Each prefab is looked up by asset name. LoadAsset returns null for a missing name, and
		// BuildSectionUI would then fail when it instantiates that prefab.
		m_backPrefabs = p_assetBundle.LoadAsset<GameObject>("Back5");//背景
		m_rabbitPrefabs = p_assetBundle.LoadAsset<GameObject>("Rabbit");//女兔子
		m_rabbit1Prefabs = p_assetBundle.LoadAsset<GameObject>("Rabbit1");//男兔子
		m_box2Prefabs = p_assetBundle.LoadAsset<GameObject>("box2");//box
		m_stoneRoadPrefabs = p_assetBundle.LoadAsset<GameObject>("StoneRoad");//背景中的两个石头路
		// Both road fields use the same StoneRoad prefab. The second copy stays off screen until a
		// correct pick places it on the chosen path.
		m_stoneRoad2Prefabs = p_assetBundle.LoadAsset<GameObject>("StoneRoad");//点击后出现的路		
		m_rightDownPrefabs = p_assetBundle.LoadAsset<GameObject>("RightDown");//四个方向
		m_rightTopPrefabs = p_assetBundle.LoadAsset<GameObject>("RightTop");
		m_leftDownPrefabs = p_assetBundle.LoadAsset<GameObject>("LeftDown");
		m_leftTopPrefabs = p_assetBundle.LoadAsset<GameObject>("LeftTop");
		// One Border prefab serves all four edges; BuildSectionUI tells them apart only by
		// position and by the names L, R, T and D it gives them.
		m_borderLeftPrefabs = p_assetBundle.LoadAsset<GameObject>("Border");
		m_borderRightPrefabs = p_assetBundle.LoadAsset<GameObject>("Border");
		m_borderTopPrefabs = p_assetBundle.LoadAsset<GameObject>("Border");
		m_borderDownPrefabs = p_assetBundle.LoadAsset<GameObject>("Border");
		m_boxBoardPrefabs = p_assetBundle.LoadAsset<GameObject>("LeftBoard");
		m_5Prefabs = p_assetBundle.LoadAsset<GameObject>("5");
		m_bjd4tPrefabs = p_assetBundle.LoadAsset<GameObject>("bjd4t");
		m_6_0Prefabs = p_assetBundle.LoadAsset<GameObject>("6_0");
	}

	protected override void InitGameVariables ()
	{
		// Stores the level taken from GameController, then sets up the middle beacon and the angle
		// list.
		m_currentLevel = GameController.Instance.currentLevel;
		// Narrows the middle beacon's collider to 0.1 by 1.
		p_beaconMiddle.GetComponent<BoxCollider2D>().size = new Vector2(.1f,1);
		// With m_maxTest at 4 the list becomes 0, 90, 180, 270; for example, test index 2 turns
		// the rabbit to 180.
		for(int z = 0;z < m_maxTest;z++)
		{
			m_listRabbitRotate.Add(90 * z);
		}
	}
	/// <summary>
	/// 动画Sprites，交替速率。
	/// </summary>
	void AnimationRabbitOverLook(int _frm,int _loopCounts,bool _isTrue)
	{
		// Frames are every child of the rabbit clone, found by the "(Clone)" name that Instantiate
		// gives a copy, taken in child order. Rabbit6 is itself a child, so its own sprite is one
		// of the frames.
		if(ResourceManager.Instance.p_isMale)
		{
			m_rabbit = m_rabbit1;
			foreach (Transform t in GameObject.Find("Rabbit1(Clone)").transform)
			{
				m_listRabbit.Add(t.gameObject);
			}
		}
		else
		{
			m_rabbit = m_rabbit;
			foreach (Transform t in GameObject.Find("Rabbit(Clone)").transform)
			{
				m_listRabbit.Add(t.gameObject);
			}
		}
		// Adds a SpriteAnimator to Rabbit6 and sizes its sprite array to the frame count. Every
		// child needs a SpriteRenderer, or the copy loop below throws.
		m_rabbit.gameObject.transform.Find("Rabbit6").gameObject.AddComponent<SpriteAnimator>();
		m_rabbit.gameObject.transform.Find("Rabbit6").gameObject.GetComponent<SpriteAnimator>().sprites = new Sprite[m_listRabbit.Count];
		for(int i = 0;i < m_listRabbit.Count;i++)
		{
			m_rabbit.gameObject.transform.Find("Rabbit6").gameObject.GetComponent<SpriteAnimator>().sprites[i] = m_listRabbit[i].GetComponent<SpriteRenderer>().sprite;
		}
		// RabbitMove calls this with 4 frames per second, -1 cycles and animation enabled.
		m_rabbit.gameObject.transform.Find("Rabbit6").gameObject.GetComponent<SpriteAnimator>().framesPerSecond = _frm;
		m_rabbit.gameObject.transform.Find("Rabbit6").gameObject.GetComponent<SpriteAnimator>().totalCycles = _loopCounts;
		m_rabbit.gameObject.transform.Find("Rabbit6").gameObject.GetComponent<SpriteAnimator>().enableAnimation = _isTrue;
	}

	protected override void BuildSectionUI ()
	{
		// Builds the scene for one test, using the angle for m_currentTest and a new random hint.
		m_6_0 = Instantiate(m_6_0Prefabs,new Vector2(1.9f,7.57f), Quaternion.Euler(0, 0, 0));
		m_6_0.GetComponent<SpriteRenderer>().sortingOrder = 3;
		// Parks both beacons and the player far off screen; PassTrouble and FailPic move them back
		// into view.
		p_beaconLeft.transform.position = new Vector2(100,100);
		p_beaconRight.transform.position = new Vector2(-100,100);
		p_player.transform.position = new Vector2(-200,200);
		// Only one rabbit is created. The clone sits off screen at (100,100), but its Rabbit6
		// child is moved to world (1,0), the centre shared with the frame m_5 and the first stone
		// road, then turned to the test angle and scaled to 0.6.
		if(ResourceManager.Instance.p_isMale)
		{
			m_rabbit1 = Instantiate(m_rabbit1Prefabs,new Vector2(100,100), Quaternion.Euler(0, 0, 0));
			m_rabbit1.gameObject.transform.Find("Rabbit6").transform.position = new Vector2(1,0);
			m_rabbit1.gameObject.transform.Find("Rabbit6").transform.rotation = Quaternion.Euler(0,0,m_listRabbitRotate[m_currentTest]);
			m_rabbit1.gameObject.transform.Find("Rabbit6").transform.localScale = new Vector3(.6f,.6f,.6f);
		}
		else
		{
			m_rabbit = Instantiate(m_rabbitPrefabs,new Vector2(100,100), Quaternion.Euler(0, 0, 0));
			m_rabbit.gameObject.transform.Find("Rabbit6").transform.position = new Vector2(1,0);
			m_rabbit.gameObject.transform.Find("Rabbit6").transform.rotation = Quaternion.Euler(0,0,m_listRabbitRotate[m_currentTest]);
			m_rabbit.gameObject.transform.Find("Rabbit6").transform.localScale = new Vector3(.6f,.6f,.6f);
		}
		m_back = Instantiate(m_backPrefabs,new Vector2(100,100), Quaternion.Euler(0, 0, 0));
		// Copies the background sprite onto the scene object named Background; the m_back clone
		// itself stays at (100,100).
		GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_back.GetComponent<SpriteRenderer>().sprite;
		m_box2 = Instantiate(m_box2Prefabs,new Vector2(2.85f,0), Quaternion.Euler(0, 0, 0));
		// The box is drawn behind the other sprites at -2 until a correct pick raises it to 3.
		m_box2.GetComponent<SpriteRenderer>().sortingOrder = -2;
		m_stoneRoad = Instantiate(m_stoneRoadPrefabs,new Vector2(1,0), Quaternion.Euler(0, 0, 0));
		// Parked off screen; Detection or StoneBoxRabbit moves it onto the path when a pick is
		// accepted.
		m_stoneRoad2 = Instantiate(m_stoneRoad2Prefabs,new Vector2(100,100), Quaternion.Euler(0, 0, 0));
		
		// The four direction prefabs are created off screen and added to m_listDirection in the
		// order RightDown, RightTop, LeftTop, LeftDown. m_directionIndex indexes into this order.
		m_rightDown = Instantiate(m_rightDownPrefabs,new Vector2(100,100), Quaternion.Euler(0, 0, 0));
		m_listDirection.Add(m_rightDown);
		m_rightTop = Instantiate(m_rightTopPrefabs,new Vector2(100,100), Quaternion.Euler(0, 0, 0));
		m_listDirection.Add(m_rightTop);
		m_leftTop = Instantiate(m_leftTopPrefabs,new Vector2(100,100), Quaternion.Euler(0, 0, 0));
		m_listDirection.Add(m_leftTop);
		m_leftDown = Instantiate(m_leftDownPrefabs,new Vector2(100,100), Quaternion.Euler(0, 0, 0));
		m_listDirection.Add(m_leftDown);
		// Frame centred at (1,0). The edges below are placed around it: L at x -0.74, R at x 2.7,
		// T at y 1.7 and D at y -1.7.
		m_5 = Instantiate(m_5Prefabs,new Vector2(1,0), Quaternion.Euler(0, 0, 0));
		m_borderLeft = Instantiate(m_borderLeftPrefabs,new Vector2(-0.74f,0), Quaternion.Euler(0, 0, 0));
		// These names are what MouseActions, iOSMouseActions and Detection match, and what
		// GameObject.Find("5(Clone)").transform.Find looks up.
		m_borderLeft.name = "L";
		// Edges are parented before the frame is turned below, so they turn with it: at 90
		// degrees, R sits above the centre and L below it.
		m_borderLeft.transform.parent = m_5.transform;
		m_borderRight = Instantiate(m_borderRightPrefabs,new Vector2(2.7f,0), Quaternion.Euler(0, 0, 0));
		m_borderRight.name = "R";
		m_borderRight.transform.parent = m_5.transform;
		m_borderTop = Instantiate(m_borderTopPrefabs,new Vector2(1,1.7f), Quaternion.Euler(0, 0, 0));
		m_borderTop.name = "T";
		m_borderTop.transform.parent = m_5.transform;
		m_borderDown = Instantiate(m_borderDownPrefabs,new Vector2(1,-1.7f), Quaternion.Euler(0, 0, 0));
		m_borderDown.name = "D";
		m_borderDown.transform.parent = m_5.transform;
		// The frame takes Rabbit6's rotation, so Detection can read the angle from the rabbit
		// alone.
		if(ResourceManager.Instance.p_isMale)
		{
			m_5.transform.rotation = m_rabbit1.gameObject.transform.Find("Rabbit6").transform.rotation;
		}
		else
		{
			m_5.transform.rotation = m_rabbit.gameObject.transform.Find("Rabbit6").transform.rotation;
		}

		m_boxBoard = Instantiate(m_boxBoardPrefabs,new Vector2(-6.23f,.1f), Quaternion.Euler(0, 0, 0));
		// The board is created with its sprite hidden.
		m_boxBoard.GetComponent<SpriteRenderer>().enabled = false;
		m_bjd4t = Instantiate(m_bjd4tPrefabs,new Vector2(-6.53f,0), Quaternion.Euler(0, 0, 0));
		// With integer arguments Random.Range excludes the upper bound. With four directions, m_directionIndex
		// is therefore 0, 1, 2 or 3. In Detection, 0 and 2 make R the right edge, and any other value
		// makes L the right edge.
		m_directionIndex = Random.Range(0,m_listDirection.Count);
		// Moves only the chosen hint object to (-6.53,0), the spot where m_bjd4t sits; the other
		// three stay at (100,100).
		m_listDirection[m_directionIndex].transform.position = new Vector2(-6.53f,0);
	}

	void InitPermanentGraph(GameObject obj,GameObject objPrefabs,Vector2 vec,Quaternion qua)
	{
		obj = Instantiate(objPrefabs,vec, qua);
	}

	void RedoCurrentTest()
	{
		// m_currentTest is left unchanged, so the rebuilt test repeats the same angle and gets a
		// new random hint.
		m_currentTestIsCorrect = false;
		NewTest();
	}

	void Update()
	{
		// Checks the rabbit against the screen box on every frame, while the section is not
		// blocked.
		if(!p_blocked)
		{
			if(ResourceManager.Instance.p_isMale)
			{
				m_rabbit = m_rabbit1;
			}
			else
			{
				m_rabbit = m_rabbit;
			}
			// Once PassTrouble has destroyed Rabbit6, this lookup returns null from the next frame
			// on, and the early return stops Update from calling PassTrouble again.
			if(m_rabbit.gameObject.transform.Find("Rabbit6") == null)
			{
				return;
			}
			// The box is x from -8 to 8 and y from -5.54 to 4. Crossing any limit counts the test
			// as passed; a correct pick sends the rabbit out this way.
			if(m_rabbit.gameObject.transform.Find("Rabbit6").transform.position.x < -8f || m_rabbit.gameObject.transform.Find("Rabbit6").transform.position.x > 8f)
			{
				PassTrouble();
			}
			if(m_rabbit.gameObject.transform.Find("Rabbit6").transform.position.y < -5.54f || m_rabbit.gameObject.transform.Find("Rabbit6").transform.position.y > 4f)
			{
				PassTrouble();
			}
		}
	}
    /// <summary>
    /// Touchable actions
    /// </summary>
	void iOSMouseActions(GameObject sender, string eventString)
	{
		// Tablet press cycle: a press judges and highlights the edge at once, a release on the
		// same edge commits, and leaving the edge cancels. Detection runs on every press, so the
		// last press before release decides.
		string _name = sender.name;
        if (_name == "T" || _name == "D" || _name == "L" || _name == "R")
        {
            if (eventString == "down")
            {
                m_obj = sender;
                m_enter = true;
                Detection(m_obj);
            }
            if (eventString == "up" && m_obj == sender)
            {
				// On release, all four edges go back to white and input is locked.
				GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
				GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
				GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
				GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
				m_duringAnimation = true;
				// An accepted pick applies the pose saved by Detection and then starts the move; a
				// flagged wrong pick starts the flash instead.
				if(m_errorCount == 100 && m_isPass)
				{
					StoneBoxRabbit(m_rbqu,m_stqu,m_box2qu,m_vec3st,m_vec3box,m_vec2st,m_vec2box,m_roadAndBoxSortingOrder);
					RabbitMove(m_x,m_y);
				}
				else if(m_errorCount == 1)
				{
					StartCoroutine(FailPicture());
				}
			}
            if (eventString == "exit" && m_obj == sender)
            {
            	// Clearing m_obj means a later release from this edge no longer matches, so
            	// nothing is committed.
            	GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
				GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
				GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
				GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                m_enter = false;
                m_obj = null;
            }
        }
	}
	
	IEnumerator FailPicture()
	{
		// Blinks the frame and its edges by setting the scale to 0 and back to 1. It hides the
		// frame four times and ends hidden. The waits add up to 0.1 + 6 × 0.2 = 1.3 s, and FailPic
		// runs 2.5 s later, about 3.8 s after the start.
		yield return new WaitForSeconds(0.1f);
		GameObject.Find("5(Clone)").transform.localScale = new Vector3(0f,0f,0f);
		yield return new WaitForSeconds(0.2f);
		GameObject.Find("5(Clone)").transform.localScale = new Vector3(1f,1f,1f);
		yield return new WaitForSeconds(0.2f);
		GameObject.Find("5(Clone)").transform.localScale = new Vector3(0f,0f,0f);
		yield return new WaitForSeconds(0.2f);
		GameObject.Find("5(Clone)").transform.localScale = new Vector3(1f,1f,1f);
		yield return new WaitForSeconds(0.2f);
		GameObject.Find("5(Clone)").transform.localScale = new Vector3(0f,0f,0f);
		yield return new WaitForSeconds(0.2f);
		GameObject.Find("5(Clone)").transform.localScale = new Vector3(1f,1f,1f);
		yield return new WaitForSeconds(0.2f);
		GameObject.Find("5(Clone)").transform.localScale = new Vector3(0f,0f,0f);
		yield return new WaitForSeconds(2.5f);
		FailPic();
	}

	protected override void MouseActions (GameObject sender, string eventString)
	{
		// Checked before the base handler, so while a move or flash is running nothing reaches the
		// base class either.
		if(m_duringAnimation)
		{
			return;
		}
		// The base class handles the event first; after that, a blocked section ignores the input.
		base.MouseActions (sender, eventString);
		if(p_blocked)
			return;

		// Redo rebuilds the current test at the same angle and with a new random m_directionIndex.
		if(sender == p_redo && eventString == "down")
		{
			RedoCurrentTest();
			if(ResourceManager.Instance.isTablet)
			{
				ChangeiOSConfirmButton(false);
			}
		}
		// Status bar buttons are left to the base handler.
		if(sender.transform.parent == p_statusBar.transform)
			return;
		if (ResourceManager.Instance.isTablet)
        {
			iOSMouseActions(sender,eventString);
		}
		else
		{
			// Desktop: the pointer entering an edge tints it grey and leaving restores it. A press
			// judges the pick at once, and on success Detection also moves the rabbit.
			string _name = sender.name;
			if(_name == "T" || _name == "D" || _name == "L" || _name == "R")
			{
				// The exit check runs before the early return, so a tint is cleared even after a
				// pick has been made.
				if(eventString == "exit")
				{
					sender.GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
				}
				// After any judged pick, right or wrong, edge hovering and pressing are ignored.
				if(m_errorCount == 1 || m_isPass)
				{
					return;
				}
				if(eventString == "enter")
				{
					sender.GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
				}
				if(eventString == "down")
				{
					Detection(sender);
				}
			}
			StartAnimation();
			// This runs on the press that makes a wrong pick. Input is then locked, so the failure
			// flash starts only once.
			if(m_errorCount == 1)
			{
				m_duringAnimation = true;
				StartCoroutine (FailPicture());
			}

		}
	}

	void FailPic()
	{
		// Copies the player's position to the left beacon, then reports a failure through Finish.
		p_beaconLeft.transform.position = p_player.transform.position;
		m_currentTestIsCorrect = false;
		Finish();
	}
	
	protected override void NewTest ()
	{
		// Destroys every object of the current test, resets the per-test state and rebuilds the
		// scene. m_currentTest is not touched here; it advances only in Finish on success.
		Destroy(m_back);
		Destroy(m_box2);
		Destroy(m_stoneRoad);
		Destroy(m_stoneRoad2);
		Destroy(m_rightDown);
		Destroy(m_rightTop);
		Destroy(m_leftDown);
		Destroy(m_leftTop);
		Destroy(m_borderLeft);
		Destroy(m_borderRight);
		Destroy(m_borderTop);
		Destroy(m_borderDown);
		Destroy(m_bjd4t);
		Destroy(m_boxBoard);
		// m_obj is an edge under the frame; the check skips the destroy when no edge was pressed.
		if(m_obj != null)
		{
			Destroy(m_obj);
		}
		m_enter = false;
		Destroy(m_5);
		Destroy(m_6_0);
		// m_listDirection must be emptied: BuildSectionUI adds four new hint objects and draws
		// m_directionIndex from its Count, so old entries would let the draw land on destroyed
		// objects.
		DesstroyList(m_listRabbit);
		DesstroyList(m_listDirection);
		// Removes every child of the rabbit clone, then the clone itself, found by its "(Clone)"
		// name.
		if(ResourceManager.Instance.p_isMale)
		{
			foreach (Transform t in GameObject.Find("Rabbit1(Clone)").transform)
			{
				Destroy(t.gameObject);
			}
			Destroy(m_rabbit1);
		}
		else
		{
			foreach (Transform t in GameObject.Find("Rabbit(Clone)").transform)
			{
				Destroy(t.gameObject);
			}
			Destroy(m_rabbit);
		}
		// Resets the fields to their declared starting values, including m_errorCount back to 100.
		m_isPass = false;
		m_isRabbitRotate = false;
		m_isRightButton = true;
		m_duringAnimation = false;
		m_errorCount = 100;
		m_isRunOnce = false;
		m_x = 0;
		m_y = 0;
		m_rbqu = Quaternion.Euler(0, 0, 0);
		m_box2qu = Quaternion.Euler(0, 0, 0);
		m_stqu = Quaternion.Euler(0, 0, 0);
		m_roadAndBoxSortingOrder = 0;
		m_vec3st = new Vector3(0, 0, 0);
		m_vec3box = new Vector3(0, 0, 0);
		m_vec2st = new Vector2(0, 0);
		m_vec2box = new Vector2(0, 0);
		// Detaches the player from any parent and parks the beacons, as at the start of
		// BuildSectionUI.
		p_player.transform.parent = null;
		p_beaconLeft.transform.position = new Vector2(100,100);
		p_beaconRight.transform.position = new Vector2(-100,100);
		BuildSectionUI();
	}

	void DesstroyList(List<GameObject> list)
	{
		// Destroys each entry, then empties the list so the next test starts from zero entries.
		for(int i = 0;i < list.Count;i ++)
		{
			Destroy(list[i]);
		}
		list.Clear();
	}
	
	void UpdatePlayerOnFailure ()
	{
		// Forwards to the base version; Finish calls this on failure.
		base.UpdatePlayerOnFailure();
	}
	
	void StartAnimation()
	{
		
	}
	/// <summary>
	/// 更新玩家大兔子和左右灯
	/// </summary>
	void Finish()
	{
		// On success, the test counter advances before progress is computed. For example, the
		// first pass gives 1 / 4 = 0.25.
		if(m_currentTestIsCorrect)
		{
			m_currentTest ++;
			// The float casts matter: integer division would give 1 / 4 = 0.
			float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
			UpdateStatusBarOnSuccess(progress);
		}
		else
		{
			UpdatePlayerOnFailure();
			UpdateStatusBarOnFailure();
		}
	}

	IEnumerator WaitOnFailure()
	{
		yield return new WaitForSeconds(1f);
		OnTestFinished();
	}

	void StoneBoxRabbit(Quaternion rbqu,Quaternion stqu,Quaternion box2qu,Vector3 vec3st,Vector3 vec3box,Vector2 vec2st,Vector2 vec2box,int sortingOrder)
	{
		if(ResourceManager.Instance.p_isMale)
		{
			m_rabbit = m_rabbit1;
		}
		else
		{
			m_rabbit = m_rabbit;
		}
		m_rabbit.gameObject.transform.Find("Rabbit6").transform.rotation = rbqu;
		m_stoneRoad2.transform.rotation = stqu;
		m_stoneRoad2.transform.localScale = vec3st;
		m_stoneRoad2.GetComponent<SpriteRenderer>().sortingOrder = sortingOrder;
		m_stoneRoad2.transform.position = vec2st;
		m_box2.transform.rotation = box2qu;
		m_box2.GetComponent<SpriteRenderer>().sortingOrder = sortingOrder;
		m_box2.transform.localScale = vec3box;
		m_box2.transform.position = vec2box;
	}

	/// <summary>
	/// This judges a pick from the rabbit's angle and m_directionIndex. The angle divided by 90, rounded, is
	/// 0, 1, 2 or 3 (the read-back of a turn by 90 can be a hair off, as 89.99999).
	/// </summary>
	void Detection(GameObject obj)
	{
		// Judges the pressed edge. The rabbit's angle divided by 90 equals m_currentTest for the
		// angles in m_listRabbitRotate, so the four outer branches serve tests 0 to 3. Inside
		// each, m_directionIndex makes R or L the correct edge, and isTablet chooses between
		// acting now and saving the result for release.
		if(ResourceManager.Instance.p_isMale)
		{
			m_rabbit = m_rabbit1;
		}
		else
		{
			m_rabbit = m_rabbit;
		}
		//初始角度为0
		if(Mathf.Round(m_rabbit.gameObject.transform.Find("Rabbit6").transform.localEulerAngles.z/90) == 0)
		{
			// m_directionIndex equal to 0 or 2 means the R edge is correct. Any other m_directionIndex means the L edge is
			// correct.
			if(m_directionIndex == 0 || m_directionIndex == 2)//右边
			{
				if(obj.name == "R")
				{
					// Desktop: the road, box and rabbit move at once. RabbitMove then sets
					// m_duringAnimation, so later input is dropped.
					if(!ResourceManager.Instance.isTablet)
					{
						m_isPass = true;
						// A correct R turns the rabbit to the test angle minus 90, here -90; a
						// correct L adds 90 instead.
						m_rabbit.gameObject.transform.Find("Rabbit6").transform.rotation = Quaternion.Euler(0,0,m_listRabbitRotate[m_currentTest] - 90);
						// The second road is stretched to 1.82 in x and placed at (7.34,0). The
						// box is stretched to 1.135 and moved to (3.77,0). Both go to sorting
						// order 3, above the box's starting -2.
						m_stoneRoad2.transform.localScale = new Vector3(1.82f,1,1);
						m_stoneRoad2.GetComponent<SpriteRenderer>().sortingOrder = 3;
						m_stoneRoad2.transform.position = new Vector2(7.34f,0);
						m_box2.GetComponent<SpriteRenderer>().sortingOrder = 3;
						m_box2.transform.localScale = new Vector3(1.135f,1,1);
						m_box2.transform.position = new Vector2(3.77f,0);
						// The target x is R's local x plus 10, with y at 0. R's local offset
						// inside the frame does not change when the frame turns.
						RabbitMove(obj.transform.localPosition.x + 10,0);
					}
					else
					{
						// Tablet: nothing moves yet. The pressed edge is tinted grey and the rest
						// white, and the pose and target are saved in fields for release.
						// m_errorCount goes back to 100, so a right press after a wrong one still
						// commits.
						m_isPass = true;
						m_errorCount = 100;
						GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
						GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						m_rbqu = Quaternion.Euler(0,0,m_listRabbitRotate[m_currentTest] - 90);
						m_box2qu = Quaternion.Euler(0,0,0);
						m_stqu = Quaternion.Euler(0,0,0);
						m_vec3st = new Vector3(1.82f,1,1);
						m_vec3box = new Vector3(1.135f,1,1);
						m_vec2st = new Vector2(7.34f,0);
						m_vec2box = new Vector2(3.77f,0);
						m_roadAndBoxSortingOrder = 3;
						m_x = obj.transform.localPosition.x + 10;
						m_y = 0;
					}
				}
				else
				{
					// Desktop wrong pick: only the flag is set; MouseActions sees m_errorCount 1
					// after this returns and starts FailPicture.
					if(!ResourceManager.Instance.isTablet)
					{
						m_errorCount = 1;
					}
					else
					{
						// Tablet wrong pick: each of the three other edges sets the error, clears
						// m_isPass so it replaces an earlier right press, and tints only itself
						// grey.
						if(obj.name == "L")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
						if(obj.name == "T")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
						if(obj.name == "D")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
					}
				}
			}
			else//左边
			{
				// m_directionIndex 1 or 3 makes L correct. At angle 0, L is on screen left, so the
				// road goes to (-5.34,0) and the box to (-1.77,0).
				if(obj.name == "L")
				{
					if(!ResourceManager.Instance.isTablet)
					{
						m_isPass = true;
						m_rabbit.gameObject.transform.Find("Rabbit6").transform.rotation = Quaternion.Euler(0,0,m_listRabbitRotate[m_currentTest] + 90);
						m_stoneRoad2.transform.localScale = new Vector3(1.82f,1,1);
						m_stoneRoad2.GetComponent<SpriteRenderer>().sortingOrder = 3;
						m_stoneRoad2.transform.position = new Vector2(-5.34f,0);
						m_box2.GetComponent<SpriteRenderer>().sortingOrder = 3;
						m_box2.transform.localScale = new Vector3(1.135f,1,1);
						m_box2.transform.position = new Vector2(-1.77f,0);
						// The target x is L's local x minus 10.
						RabbitMove(obj.transform.localPosition.x - 10,0);
					}
					else
					{
						m_isPass = true;
						m_errorCount = 100;
						GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
						GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						m_rbqu = Quaternion.Euler(0,0,m_listRabbitRotate[m_currentTest] + 90);
						m_box2qu = Quaternion.Euler(0,0,0);
						m_stqu = Quaternion.Euler(0,0,0);
						m_roadAndBoxSortingOrder = 3;
						m_vec3st = new Vector3(1.82f,1,1);
						m_vec3box = new Vector3(1.135f,1,1);
						m_vec2st = new Vector2(-5.34f,0);
						m_vec2box = new Vector2(-1.77f,0);
						m_x = obj.transform.localPosition.x - 10;
						m_y = 0;
					}
				}
				else
				{
					if(!ResourceManager.Instance.isTablet)
					{
						m_errorCount = 1;
					}
					else
					{
						if(obj.name == "R")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
						if(obj.name == "T")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
						if(obj.name == "D")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
					}
				}
			}
		}
		else if(Mathf.Round(m_rabbit.gameObject.transform.Find("Rabbit6").transform.localEulerAngles.z/90) == 1)
		{
			if(m_directionIndex == 0 || m_directionIndex == 2)
			{
				if(obj.name == "R")
				{
					if(!ResourceManager.Instance.isTablet)
					{
						m_isPass = true;
						// With test 1, the rabbit turns to 90 - 90 = 0.
						m_rabbit.gameObject.transform.Find("Rabbit6").transform.rotation = Quaternion.Euler(0,0,m_listRabbitRotate[m_currentTest] - 90);
						m_stoneRoad2.transform.rotation = Quaternion.Euler(0,0,90);
						m_stoneRoad2.transform.localScale = new Vector3(1,1,1);
						m_stoneRoad2.GetComponent<SpriteRenderer>().sortingOrder = 3;
						m_stoneRoad2.transform.position = new Vector2(1,5);
						m_box2.transform.rotation = Quaternion.Euler(0,0,90);
						m_box2.GetComponent<SpriteRenderer>().sortingOrder = 3;
						m_box2.transform.localScale = new Vector3(1,1,1);
						m_box2.transform.position = new Vector2(1,2.47f);
						// The target y is R's local y plus 15.
						RabbitMove(1,obj.transform.localPosition.y + 15);
					}
					else
					{
						m_isPass = true;
						m_errorCount = 100;
						GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
						GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						m_rbqu = Quaternion.Euler(0,0,m_listRabbitRotate[m_currentTest] - 90);
						m_box2qu = Quaternion.Euler(0,0,90);
						m_stqu = Quaternion.Euler(0,0,90);
						m_vec3st = new Vector3(1,1,1);
						m_vec3box = new Vector3(1,1,1);
						m_vec2st = new Vector2(1,5);
						m_vec2box = new Vector2(1,2.47f);
						m_roadAndBoxSortingOrder = 3;
						m_x = 1;
						m_y = obj.transform.localPosition.y + 15;
					}
				}
				else
				{
					if(!ResourceManager.Instance.isTablet)
					{
						m_errorCount = 1;
					}
					else
					{
						if(obj.name == "L")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
						if(obj.name == "T")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
						if(obj.name == "D")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
					}
				}
			}
			else
			{
				// At 90 degrees L points down: the road goes to (1,-5), the box to (1,-2.47), and
				// the rabbit turns to 90 + 90 = 180.
				if(obj.name == "L")
				{
					if(!ResourceManager.Instance.isTablet)
					{
						m_isPass = true;
						m_rabbit.gameObject.transform.Find("Rabbit6").transform.rotation = Quaternion.Euler(0,0,m_listRabbitRotate[m_currentTest] + 90);
						m_stoneRoad2.transform.rotation = Quaternion.Euler(0,0,90);
						m_stoneRoad2.transform.localScale = new Vector3(1,1,1);
						m_stoneRoad2.GetComponent<SpriteRenderer>().sortingOrder = 3;
						m_stoneRoad2.transform.position = new Vector2(1,-5);
						m_box2.transform.rotation = Quaternion.Euler(0,0,90);
						m_box2.GetComponent<SpriteRenderer>().sortingOrder = 3;
						m_box2.transform.localScale = new Vector3(1,1,1);
						m_box2.transform.position = new Vector2(1,-2.47f);
						// The target y is L's local y minus 10.
						RabbitMove(1,obj.transform.localPosition.y - 10);
					}
					else
					{
						m_isPass = true;
						m_errorCount = 100;
						GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
						GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						m_rbqu = Quaternion.Euler(0,0,m_listRabbitRotate[m_currentTest] + 90);
						m_box2qu = Quaternion.Euler(0,0,90);
						m_stqu = Quaternion.Euler(0,0,90);
						m_roadAndBoxSortingOrder = 3;
						m_vec3st = new Vector3(1,1,1);
						m_vec3box = new Vector3(1,1,1);
						m_vec2st = new Vector2(1,-5);
						m_vec2box = new Vector2(1,-2.47f);
						m_x = 1;
						m_y = obj.transform.localPosition.y - 10;
					}
				}
				else
				{
					if(!ResourceManager.Instance.isTablet)
					{
						m_errorCount = 1;
					}
					else
					{
						if(obj.name == "R")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
						if(obj.name == "T")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
						if(obj.name == "D")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
					}
				}
			}
		}
		else if(Mathf.Round(m_rabbit.gameObject.transform.Find("Rabbit6").transform.localEulerAngles.z/90) == 2)
		{
			if(m_directionIndex == 0 || m_directionIndex == 2)
			{
				if(obj.name == "R")
				{
					if(!ResourceManager.Instance.isTablet)
					{
						m_isPass = true;
						// With test 2, a correct R turns the rabbit to 180 - 90 = 90.
						m_rabbit.gameObject.transform.Find("Rabbit6").transform.rotation = Quaternion.Euler(0,0,m_listRabbitRotate[m_currentTest] - 90);
						m_stoneRoad2.transform.localScale = new Vector3(1.82f,1,1);
						m_stoneRoad2.GetComponent<SpriteRenderer>().sortingOrder = 3;
						m_stoneRoad2.transform.position = new Vector2(-5.34f,0);
						m_box2.GetComponent<SpriteRenderer>().sortingOrder = 3;
						m_box2.transform.localScale = new Vector3(1.135f,1,1);
						m_box2.transform.position = new Vector2(-1.77f,0);
						// The target x is R's local x minus 10, toward screen left.
						RabbitMove(obj.transform.localPosition.x - 10,0);
					}
					else
					{
						m_isPass = true;
						m_errorCount = 100;
						GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
						GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						m_rbqu = Quaternion.Euler(0,0,m_listRabbitRotate[m_currentTest] - 90);
						m_box2qu = Quaternion.Euler(0,0,0);
						m_stqu = Quaternion.Euler(0,0,0);
						m_vec3st = new Vector3(1.82f,1,1);
						m_vec3box = new Vector3(1.135f,1,1);
						m_vec2st = new Vector2(-5.34f,0);
						m_vec2box = new Vector2(-1.77f,0);
						m_roadAndBoxSortingOrder = 3;
						m_x = obj.transform.localPosition.x - 10;
						m_y = 0;
					}
				}
				else
				{
					if(!ResourceManager.Instance.isTablet)
					{
						m_errorCount = 1;
					}
					else
					{
						if(obj.name == "L")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
						if(obj.name == "T")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
						if(obj.name == "D")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
					}
				}
			}
			else
			{
				if(obj.name == "L")
				{
					if(!ResourceManager.Instance.isTablet)
					{
						m_isPass = true;
						m_rabbit.gameObject.transform.Find("Rabbit6").transform.rotation = Quaternion.Euler(0,0,m_listRabbitRotate[m_currentTest] + 90);
						m_stoneRoad2.transform.localScale = new Vector3(1.82f,1,1);
						m_stoneRoad2.GetComponent<SpriteRenderer>().sortingOrder = 3;
						m_stoneRoad2.transform.position = new Vector2(7.34f,0);
						m_box2.GetComponent<SpriteRenderer>().sortingOrder = 3;
						m_box2.transform.localScale = new Vector3(1.135f,1,1);
						m_box2.transform.position = new Vector2(3.77f,0);
						// The target x is L's local x plus 10, toward screen right.
						RabbitMove(obj.transform.localPosition.x + 10,0);
					}
					else
					{
						m_isPass = true;
						m_errorCount = 100;
						GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
						GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						m_rbqu = Quaternion.Euler(0,0,m_listRabbitRotate[m_currentTest] + 90);
						m_box2qu = Quaternion.Euler(0,0,0);
						m_stqu = Quaternion.Euler(0,0,0);
						m_roadAndBoxSortingOrder = 3;
						m_vec3st = new Vector3(1.82f,1,1);
						m_vec3box = new Vector3(1.135f,1,1);
						m_vec2st = new Vector2(7.34f,0);
						m_vec2box = new Vector2(3.77f,0);
						m_x = obj.transform.localPosition.x + 10;
						m_y = 0;
					}
				}
				else
				{
					if(!ResourceManager.Instance.isTablet)
					{
						m_errorCount = 1;
					}
					else
					{
						if(obj.name == "R")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
						if(obj.name == "T")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
						if(obj.name == "D")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
					}
				}
			}
		}
		else if(Mathf.Round(m_rabbit.gameObject.transform.Find("Rabbit6").transform.localEulerAngles.z/90) == 3)
		{
			if(m_directionIndex == 0 || m_directionIndex == 2)
			{
				if(obj.name == "R")
				{
					if(!ResourceManager.Instance.isTablet)
					{
						m_isPass = true;
						// With test 3, a correct R turns the rabbit to 270 - 90 = 180.
						m_rabbit.gameObject.transform.Find("Rabbit6").transform.rotation = Quaternion.Euler(0,0,m_listRabbitRotate[m_currentTest] - 90);
						m_stoneRoad2.transform.rotation = Quaternion.Euler(0,0,90);
						m_stoneRoad2.transform.localScale = new Vector3(1,1,1);
						m_stoneRoad2.GetComponent<SpriteRenderer>().sortingOrder = 3;
						m_stoneRoad2.transform.position = new Vector2(1,-5);
						m_box2.transform.rotation = Quaternion.Euler(0,0,90);
						m_box2.GetComponent<SpriteRenderer>().sortingOrder = 3;
						m_box2.transform.localScale = new Vector3(1,1,1);
						m_box2.transform.position = new Vector2(1,-2.47f);
						// The target y is R's local y minus 10, downward.
						RabbitMove(1,obj.transform.localPosition.y - 10);
					}
					else
					{
						m_isPass = true;
						m_errorCount = 100;
						GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
						GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						m_rbqu = Quaternion.Euler(0,0,m_listRabbitRotate[m_currentTest] - 90);
						m_box2qu = Quaternion.Euler(0,0,90);
						m_stqu = Quaternion.Euler(0,0,90);
						m_vec3st = new Vector3(1,1,1);
						m_vec3box = new Vector3(1,1,1);
						m_vec2st = new Vector2(1,-5);
						m_vec2box = new Vector2(1,-2.47f);
						m_roadAndBoxSortingOrder = 3;
						m_x = 1;
						m_y = obj.transform.localPosition.y - 10;
					}
				}
				else
				{
					if(!ResourceManager.Instance.isTablet)
					{
						m_errorCount = 1;
					}
					else
					{
						if(obj.name == "L")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
						if(obj.name == "T")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
						if(obj.name == "D")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
					}
				}
			}
			else
			{
				if(obj.name == "L")
				{
					if(!ResourceManager.Instance.isTablet)
					{
						m_isPass = true;
						// A correct L turns the rabbit to 270 + 90 = 360, the same as 0.
						m_rabbit.gameObject.transform.Find("Rabbit6").transform.rotation = Quaternion.Euler(0,0,m_listRabbitRotate[m_currentTest] + 90);
						m_stoneRoad2.transform.rotation = Quaternion.Euler(0,0,90);
						m_stoneRoad2.transform.localScale = new Vector3(1,1,1);
						m_stoneRoad2.GetComponent<SpriteRenderer>().sortingOrder = 3;
						m_stoneRoad2.transform.position = new Vector2(1,5);
						m_box2.transform.rotation = Quaternion.Euler(0,0,90);
						m_box2.GetComponent<SpriteRenderer>().sortingOrder = 3;
						m_box2.transform.localScale = new Vector3(1,1,1);
						m_box2.transform.position = new Vector2(1,2.47f);
						// The target y is L's local y plus 10, upward.
						RabbitMove(1,obj.transform.localPosition.y + 10);
					}
					else
					{
						m_isPass = true;
						m_errorCount = 100;
						GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
						GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						m_rbqu = Quaternion.Euler(0,0,m_listRabbitRotate[m_currentTest] + 90);
						m_box2qu = Quaternion.Euler(0,0,90);
						m_stqu = Quaternion.Euler(0,0,90);
						m_roadAndBoxSortingOrder = 3;
						m_vec3st = new Vector3(1,1,1);
						m_vec3box = new Vector3(1,1,1);
						m_vec2st = new Vector2(1,5);
						m_vec2box = new Vector2(1,2.47f);
						m_x = 1;
						m_y = obj.transform.localPosition.y + 10;
					}
				}
				else
				{
					if(!ResourceManager.Instance.isTablet)
					{
						m_errorCount = 1;
					}
					else
					{
						if(obj.name == "R")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
						if(obj.name == "T")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
						if(obj.name == "D")
						{
							m_isPass = false;
							m_errorCount = 1;
							GameObject.Find("5(Clone)").transform.Find("D").GetComponent<SpriteRenderer>().color = new Color32(193,185,185,255);
							GameObject.Find("5(Clone)").transform.Find("R").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("L").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
							GameObject.Find("5(Clone)").transform.Find("T").GetComponent<SpriteRenderer>().color = new Color32(255,255,255,255);
						}
					}
				}
			}
		}
	}
    /// <summary>
    /// Moves the rabbit.
    /// </summary>
/// <param name="x">X.</param>
/// <param name="y">Y.</param>
	void RabbitMove(float x,float y)
	{
		// Starts the frame animation, then sends Rabbit6 to (x, y) with iTween. With the speed
		// option, the time scales with distance: at 2 units per second, a 10-unit path takes 5 s.
		// Setting m_duringAnimation keeps input off while the rabbit moves.
		if(ResourceManager.Instance.p_isMale)
		{
			m_rabbit = m_rabbit1;
		}
		else
		{
			m_rabbit = m_rabbit;
		}
		// 4 frames per second, -1 cycles, animation enabled.
		AnimationRabbitOverLook(4,-1,true);
		iTween.MoveTo(m_rabbit.gameObject.transform.Find("Rabbit6").gameObject, iTween.Hash("x", x,"y", y, "speed", 2f, "easetype", iTween.EaseType.linear));
		m_duringAnimation = true;
	}

	void PassTrouble()
	{
		// Update calls this once Rabbit6 leaves the screen box.
		if(ResourceManager.Instance.p_isMale)
		{
			m_rabbit = m_rabbit1;
		}
		else
		{
			m_rabbit = m_rabbit;
		}
		// Destroying Rabbit6 makes Update's lookup return null from the next frame, so this runs
		// once per test.
		Destroy(m_rabbit.gameObject.transform.Find("Rabbit6").gameObject);
		m_currentTestIsCorrect = true;
		// Moves the right beacon to (5,50) and the player to (0,50), then Finish counts the test
		// as passed.
		p_beaconRight.transform.position = new Vector2(5,50);
		p_player.transform.position = new Vector2(0,50);
		Finish();
	}
	
}
