/*
 * Runs one money-matching round in a Unity scene. Each test picks one of six coin groups as the
 * target, shows its amount as text under four robot columns, and lays out the option objects of
 * every group in one shuffled row at y = 2. Start loads the prefabs, draws a coin group for each
 * of the five tests, sets the font and builds the round; NewTest destroys the round and rebuilds
 * it. Update pages the row left until an option from the target group is visible. Clicking an
 * option flies its coins into the next robot through an Invoke chain, and then compares the paid
 * text with the target text: four matches end in PassY, and a mismatch ends in PassN.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TollBridgeMultipleChoiceManager : SectionManager {
	/// <summary>
	/// Template robots built once per round at (100, 100) with their texts attached; every robot
	/// column in m_listRobot, m_listRobot1 and m_listRobot2 is a clone of one of these.
	/// </summary>
	private GameObject m_robot0;
	private GameObject m_robot1;
	private GameObject m_robot2;

	private GameObject m_text1;
	private GameObject m_text2;
	private GameObject m_text3;
	private GameObject m_text4;
	private GameObject m_text5;
	private GameObject m_text6;

	private GameObject m_gameobj;
	private GameObject m_back;
	private GameObject m_coinBorder;
	private GameObject m_border13;
	/// <summary>
	/// One clone per coin group, parked at (100, 100); ChangeMoney reads a group's amount from the
	/// first four characters of its name.
	/// </summary>
	private GameObject m_0036;
	private GameObject m_0044;
	private GameObject m_0047;
	private GameObject m_1780;
	private GameObject m_0440;
	private GameObject m_0500;
	/// <summary>
	/// Button last pressed or hovered. The whole MoneyMove to MoneyMove2 chain reads it, so it must
	/// not change until that chain ends; m_duringAnimation makes MouseActions return early to keep
	/// it fixed.
	/// </summary>
	private GameObject m_obj;
	/// <summary>
	/// Empty parent at the origin; GraphListMove makes it the parent of every option for a moment,
	/// so that one move shifts them all.
	/// </summary>
	private GameObject m_0;

	/// <summary>
	/// Count of committed payments this round; m_click - 1 is the robot column that receives the
	/// coins, so it runs from 1 to 4.
	/// </summary>
	private int m_click = 0;
    /// <summary>
    /// Target amount text from the current coin group, set by ChangeMoney.
    /// </summary>
    private string m_strText;   
    /// <summary>
    /// Paid amount text of the chosen option, set by MoneyMove3.
    /// </summary>
    private string m_strText1;

	private List<int> m_listCurrent = new List<int>();
	/// <summary>
	/// Coin group index for each test, drawn once in InitGameVariables and indexed by
	/// m_currentTest; it is never cleared, so rebuilds in NewTest follow the same sequence.
	/// </summary>
	private List<int> m_listCoinNumber = new List<int>();


	/// <summary>
	/// Four columns each: m_listRobot holds the waiting robots, m_listRobot1 those shown after a
	/// matching payment, and m_listRobot2 those shown after a wrong one; index i of all three lists
	/// shares one spot.
	/// </summary>
	private List<GameObject> m_listRobot = new List<GameObject>();
	private List<GameObject> m_listRobot1 = new List<GameObject>();
	private List<GameObject> m_listRobot2 = new List<GameObject>();
	/// <summary>
	/// m_listMoney holds the six group clones in a fixed order, m_listMoney2 all their options in
	/// shuffled display order, m_listMoney3 the same options unshuffled as the swap source in
	/// Extract, and m_listMoney4 only the current group's options.
	/// </summary>
	private List<GameObject> m_listMoney = new List<GameObject>();
	private List<GameObject> m_listMoney2 = new List<GameObject>();
	private List<GameObject> m_listMoney3 = new List<GameObject>();
	private List<GameObject> m_listMoney4 = new List<GameObject>();

	/// <summary>
	/// Starts at 100, outside the drawn range 0 to 4, so the first draw in InitGameVariables is
	/// never rejected.
	/// </summary>
	private int m_coinGroupIndex = 100;
	private int m_lastCoinGroupIndex = 100;
	private int m_c = 100;
	private int m_d = 100;

    private bool m_moving = false;
    private bool m_enter = false;

    /// <summary>
    /// Tests per session; also the divisor for the completion fraction in Finish.
    /// </summary>
    private int m_maxTest = 5;

    private int m_currentTest = 0;
    private bool m_currentTestIsCorrect = false;

    //如果这个东西要Update，那么Update里面就要做一个这么个判断，用来控制在一个动画执行过程中，不允许其他的玩家操作。
    private bool m_duringAnimation = false;

    private int m_currentLevel = 0;

   
    private GameObject m_robot0Prefabs;
    private GameObject m_robot1Prefabs;
    private GameObject m_robot2Prefabs;
    private GameObject m_textPrefabs;
    private GameObject m_0Prefabs;

    private GameObject m_backPrefabs;
    private GameObject m_border13Prefabs;
    private GameObject m_0036Prefabs;
    private GameObject m_0044Prefabs;
    private GameObject m_0047Prefabs;
    private GameObject m_1780Prefabs;
    private GameObject m_0440Prefabs;
    private GameObject m_0500Prefabs;


	// Use this for initialization
	void Start () {

        // Order matters: the prefabs must be loaded before anything is cloned, and
        // InitGameVariables must fill m_listCoinNumber before BuildSectionUI indexes it with
        // m_currentTest.
        BuildCommonUI();
        LoadAssetBundle();
        InitGameVariables();

		m_currentTest = 0;
		InitAllfont();
		BuildSectionUI();





	}
	
	// Update is called once per frame
	void Update () {
        if (!p_blocked && !m_moving)
        {
            // Runs every frame while the section is unblocked; once an option of the current group
            // is on screen, GraphListMove changes nothing.
            GraphListMove();

            
        }
			
	}

    /// <summary>
    /// ChangeMoney later parses the first four characters of a group clone's name, so the money
    /// prefabs loaded here must keep names that begin with four digits.
    /// </summary>
    protected override void LoadAssetBundle()
    {

        m_backPrefabs = p_assetBundle.LoadAsset<GameObject>("back");
        m_border13Prefabs = p_assetBundle.LoadAsset<GameObject>("border13");
        m_0Prefabs = p_assetBundle.LoadAsset<GameObject>("0");

        m_robot0Prefabs = p_assetBundle.LoadAsset<GameObject>("robot0");
        m_robot1Prefabs = p_assetBundle.LoadAsset<GameObject>("robot1");
        m_robot2Prefabs = p_assetBundle.LoadAsset<GameObject>("robot2");
        m_textPrefabs = p_assetBundle.LoadAsset<GameObject>("text");
      
        m_0036Prefabs = p_assetBundle.LoadAsset<GameObject>("0036");
        m_0044Prefabs = p_assetBundle.LoadAsset<GameObject>("0044");
        m_0047Prefabs = p_assetBundle.LoadAsset<GameObject>("0047");
        m_1780Prefabs = p_assetBundle.LoadAsset<GameObject>("1780");
        m_0440Prefabs = p_assetBundle.LoadAsset<GameObject>("0440");
        m_0500Prefabs = p_assetBundle.LoadAsset<GameObject>("0500");

       

    }

    protected override void InitGameVariables()
    {
        // The level sets the tilt range in InItGraph and the swap stride in Extract.
        m_currentLevel = GameController.Instance.currentLevel;


        p_player.transform.position = new Vector2(-8.62f, -2.88f);

        // Random.Range with int bounds excludes the upper bound, so draws run 0 to 4 and the sixth
        // group is never the target. The do-while redraws any value equal to the previous draw, so
        // two consecutive tests never share a group.
        for (int i = 0; i < m_maxTest; i++)
        {
            m_listCurrent.Add(i);

            // The loop needs at least two possible values to end; narrowing the range to a single
            // value while m_lastCoinGroupIndex equals it would loop forever.
            do
            {
                m_coinGroupIndex = UnityEngine.Random.Range(0, 5);
            } while (m_coinGroupIndex == m_lastCoinGroupIndex);
            m_lastCoinGroupIndex = m_coinGroupIndex;
            m_listCoinNumber.Add(m_lastCoinGroupIndex);
            
           

        }

	

    }


	/// <summary>
	/// Flattens every group's options into m_listMoney2, swaps some mirrored pairs to mix the
	/// groups, then lays the options out 4 units apart. With 12 options at level 0, k takes 0, 2
	/// and 4, which swaps positions 0 and 11, 2 and 9, and 4 and 7; at level 1 the step is 3,
	/// giving 0 and 11, and 3 and 8.
	/// </summary>
	private void Extract()
	{
		
		for(int i = 0;i < m_listMoney.Count;i++)
		{
			for(int j = 0;j < m_listMoney[i].transform.childCount;j++)
			{
				m_listMoney2.Add(m_listMoney[i].gameObject.transform.GetChild(j).gameObject);
				m_listMoney3.Add(m_listMoney[i].gameObject.transform.GetChild(j).gameObject);
			}
			
		}

		//把货币掺杂在一起。
		for(int k = 0;k < (m_listMoney2.Count/2);k += 2+m_currentLevel)
		{
			// m_listMoney3 keeps the original order, so these two writes swap positions k and
			// Count - 1 - k without a temporary; earlier passes only touched indices outside this
			// pair.
			m_listMoney2[(m_listMoney2.Count-1-k)] = m_listMoney2[k];
			m_listMoney2[k] = m_listMoney3[m_listMoney3.Count-1-k];
	
				
		}

		//按顺序排列货币。
		for(int l = 0; l < m_listMoney2.Count;l++) 
		{
			// Position l lands at x = -6 + 4l, so l from 0 to 3 fills the slots at -6, -2, 2 and 6
			// that GraphListMove checks, and the later options wait further right.
			m_listMoney2[l].transform.position = new Vector2(-6+(l*4),2);
		}


	}
		
		





    /// <summary>
    /// For a clone of 1780, num is 1780, jiao 178 and fen 0, joined with the two unit characters.
    /// Substring or int.Parse throws if the name is shorter than four characters or is not digits
    /// there.
    /// </summary>
    private void ChangeMoney(GameObject obj)
    {
        int num = int.Parse(obj.name.Substring(0, 4));
        int jiao = num / 10;
        int fen = num - 10 * jiao;
        m_strText = jiao + "元" + fen + "角";
        
    }

    protected override void BuildSectionUI()
    {



        // Runs again from NewTest, so every rebuild resets the player and the left beacon.
        p_player.transform.position = new Vector2(-9, -2.88f);
        p_beaconLeft.transform.position = new Vector2(-12f, 0);

        //把各种东西都Clone出来。
		m_back = Instantiate(m_backPrefabs, new Vector2(0, 0), Quaternion.Euler(0, 0, 0));
        m_0 = Instantiate(m_0Prefabs, new Vector2(0, 0), Quaternion.Euler(0, 0, 0));
		
		// The order of these Add calls fixes the group indices stored in m_listCoinNumber: 0 is
		// the 0036 clone and 5 is the 0500 clone.
		m_0036 = Instantiate(m_0036Prefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
		m_listMoney.Add(m_0036);
		
		m_0044 = Instantiate(m_0044Prefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
		m_listMoney.Add(m_0044);

		m_0047 = Instantiate(m_0047Prefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
		m_listMoney.Add(m_0047);
		
		m_1780 = Instantiate(m_1780Prefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
		m_listMoney.Add(m_1780);
		
		m_0440 = Instantiate(m_0440Prefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
		m_listMoney.Add(m_0440);
		
		m_0500 = Instantiate(m_0500Prefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
		m_listMoney.Add(m_0500);






		// Collects the target options before Extract moves them; the list shares the objects, so
		// GraphListMove sees their new positions.
		for(int i = 0;i < m_listMoney[m_listCoinNumber[m_currentTest]].transform.childCount;i++)
		{
			m_listMoney4.Add(m_listMoney[m_listCoinNumber[m_currentTest]].transform.GetChild(i).gameObject);
		}

		

		Extract();


        // Must run before the template texts below copy m_strText.
        ChangeMoney(m_listMoney[m_listCoinNumber[m_currentTest]]);

        m_text1 = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_text2 = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));

        m_text3 = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_text4 = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));

        m_text5 = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_text6 = Instantiate(m_textPrefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));

		
		m_robot0 = Instantiate(m_robot0Prefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_robot1 = Instantiate(m_robot1Prefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));
        m_robot2 = Instantiate(m_robot2Prefabs, new Vector2(100, 100), Quaternion.Euler(0, 0, 0));


		m_robot0.transform.localScale = new Vector3(1, 1, 1);
        m_robot1.transform.localScale = new Vector3(1, 1, 1);
        m_robot2.transform.localScale = new Vector3(1, 1, 1);

        // Each template gets the target amount 0.4 units below it at size 30, and a second text
        // 1.7 units above; the column clones below copy both.
        m_text1.GetComponent<TextMesh>().text = m_strText;
        m_text1.transform.position = new Vector2(m_robot0.transform.position.x, m_robot0.transform.position.y - 0.4f);
        m_text1.GetComponent<TextMesh>().fontSize = 30;

        m_text3.GetComponent<TextMesh>().text = m_strText;
        m_text3.transform.position = new Vector2(m_robot1.transform.position.x, m_robot1.transform.position.y - 0.4f);
        m_text3.GetComponent<TextMesh>().fontSize = 30;

        m_text5.GetComponent<TextMesh>().text = m_strText;
        m_text5.transform.position = new Vector2(m_robot2.transform.position.x, m_robot2.transform.position.y - 0.4f);
        m_text5.GetComponent<TextMesh>().fontSize = 30;



        // MoneyMove2 relies on this parenting order when it treats GetChild(0) as the target text
        // and GetChild(1) as the paid text.
        m_text1.transform.parent = m_robot0.transform;

        m_text2.transform.position = new Vector2(m_robot0.transform.position.x, m_robot0.transform.position.y + 1.7f);
        m_text2.transform.parent = m_robot0.transform;



        m_text3.transform.parent = m_robot1.transform;

        m_text4.transform.position = new Vector2(m_robot1.transform.position.x, m_robot1.transform.position.y + 1.7f);
        m_text4.transform.parent = m_robot1.transform;



        m_text5.transform.parent = m_robot2.transform;

        m_text6.transform.position = new Vector2(m_robot2.transform.position.x, m_robot2.transform.position.y + 1.7f);
        m_text6.transform.parent = m_robot2.transform;





        // Four columns at x = -3, 0, 3 and 6, y = -2.5. The three robot variants of a column share
        // the spot and are swapped by toggling their SpriteRenderers.
        for (int i = 0; i < 4; i++)
        {
            GameObject Obj = Instantiate(m_robot0);
            Obj.name = "RR" + "0" + i;
            m_listRobot.Add(Obj);
            m_listRobot[i].transform.position = new Vector2(-3 + i * 3, -2.5f);

            GameObject Obj1 = Instantiate(m_robot1);
            Obj1.name = "RR" + "1" + i;
            m_listRobot1.Add(Obj1);
            m_listRobot1[i].transform.position = new Vector2(-3 + i * 3, -2.5f);


            GameObject Obj2 = Instantiate(m_robot2);
            Obj2.name = "RR" + "2" + i;
            m_listRobot2.Add(Obj2);
            m_listRobot2[i].transform.position = new Vector2(-3 + i * 3, -2.5f);



        }


        // Only the waiting robots start visible; MoneyMove2 shows the matching or the wrong
        // variant of a column after its payment.
        for (int i = 0; i < m_listRobot.Count; i++)
        {
            m_listRobot[i].GetComponent<SpriteRenderer>().enabled = true;
            m_listRobot2[i].GetComponent<SpriteRenderer>().enabled = false;
			m_listRobot1[i].GetComponent<SpriteRenderer>().enabled = false;

           
        }



    }

    /// <summary>
    /// lie starts at 4 and drops once for each current option at y = 2 inside one of the four slot
    /// windows, so it stays 4 only when none is visible. The ±0.1 windows absorb float error from
    /// repeated shifts. An option at layout index 9 starts at x = 30, moves to 14 after one frame
    /// and to -2 after the second, where paging stops.
    /// </summary>
    private void GraphListMove()
    {
        int lie = 4;  //因为每一行四个

        for (int i = 0; i < m_listMoney4.Count; i++)
        {

            // Paging only changes x, and Extract set y to exactly 2, so the exact comparison
            // holds.
            if (m_listMoney4[i].transform.position.y == 2)
            {
                if (m_listMoney4[i].transform.position.x < -5.9f && m_listMoney4[i].transform.position.x > -6.1f)
                {
                    lie--;
                    continue;//这是一行x=-6
                }
                else if (m_listMoney4[i].transform.position.x < -1.9f && m_listMoney4[i].transform.position.x > -2.1f)
                {
                    lie--;
                    continue;//这是一行x=-2
                }

                else if (m_listMoney4[i].transform.position.x < +6.1f && m_listMoney4[i].transform.position.x > 5.9f)
                {
                    lie--;
                    continue;//这是一行x=+6
                }

                else if (m_listMoney4[i].transform.position.x < 2.1f && m_listMoney4[i].transform.position.x > 1.9f)
                {
                    lie--;
                }




            }

        }

        if (lie == 4)
        {

            //把所有货币拿出来
            for (int i = 0; i < m_listMoney2.Count; i++)
            {
                // Assigning transform.parent keeps world positions, so parenting to m_0, moving
                // m_0 and unparenting shifts every option 16 units (one page of four 4-unit
                // slots). It also detaches the options from their group clones, so NewTest
                // destroys them through m_listMoney2.
                m_listMoney2[i].transform.parent = m_0.transform;
                m_listMoney2[i].transform.parent = m_0.transform;
            }

            //整体向左平移
            m_0.transform.position = new Vector2(m_0.transform.position.x - 16f, m_0.transform.position.y);




            //把所有货币拿进来
            for (int i = 0; i < m_listMoney2.Count; i++)
            {
                m_listMoney2[i].transform.parent = null;
                m_listMoney2[i].transform.parent = null;
            }
        }



    }

    /// <summary>
    /// Clones objPrefab a times into list with sorting order 3 and the index appended to the name.
    /// After each clone, at levels above 0, every item in the list gets a new random tilt; level 2
    /// gives whole degrees from -30 to 29. obj is only a local copy of the reference, so the
    /// caller's variable is not updated.
    /// </summary>
    private void InItGraph(GameObject obj,int a,List<GameObject> list ,GameObject objPrefab)
    {
        for (int i = 0; i < a; i++)
        {

            obj = Instantiate(objPrefab);
            obj.GetComponent<SpriteRenderer>().sortingOrder = 3;
            obj.name += i;


            list.Add(obj);


            for (int j = 0; j < list.Count; j++)
            {
                if (!(m_currentLevel == 0))
                {

                    list[j].transform.rotation = Quaternion.Euler(0, 0, (float)UnityEngine.Random.Range(-(15 * m_currentLevel), (15 * m_currentLevel)));       //重点move1

                }
            }
        }



    }

   
	/// <summary>
	/// m_currentTest is untouched, so NewTest rebuilds the round with the same coin group.
	/// </summary>
	private void RedoCurrentTest()
	{
		
        m_currentTestIsCorrect = false;
		NewTest();
	}

	#region multi touch actions
	//iOS
	private void iOSMouseActions(GameObject sender, string eventString)
	{

        // On touch devices a payment commits on release, and only when the release comes on the
        // object the press was on.
        string name = sender.name;

        if (name == "s" || name== "l" || name == "b")
        {

            if (eventString == "enter" || eventString == "down")
            {

                // b toggles its option's view on either touch enter or press.
                if (name == "b")
                {
                    m_obj = sender;
                    ButtonDownChangeB();
                }

               

            }

            if (eventString == "down")
            {
                m_obj = sender;
                m_enter = true;
                if (name == "s" || name == "l")
                {
                    ButtonEnterChangeSL();
                }
            }




            // An exit between press and release clears m_obj, so this check fails and the payment
            // is cancelled.
            if (eventString == "up" && sender == m_obj)
            {

                if (name == "s" || name == "l")
                {
					
                    m_duringAnimation = true;
                    m_click++;
                    ButtonDownChangeSL();

                 
                  
                   
				
                }
              

                
            }


            if (eventString == "exit" && sender == m_obj)
            {
                m_enter = false;
                if (name == "s" || name == "l")
                {
                    ButtonExitChangeSL();
                }

               
                m_obj = null;
            }

            StartAnimation();
        }

	}
 
	#endregion


	protected override void MouseActions(GameObject sender, string eventString)
    {
        // Returns before base.MouseActions, so even the base handler gets no events while coins
        // are moving.
        if (m_duringAnimation) return;

        base.MouseActions(sender , eventString);

        if (p_blocked) return;
        if (m_moving) return;


        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
            base.ChangeiOSConfirmButton(false);
        }


        // Status bar buttons are handled only by the base call above.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        if (ResourceManager.Instance.isTablet)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        { 
            string name = sender.name;

            if(name=="s"||name== "l" || name == "b")
            {
                // Every event on these buttons, exit included, makes the sender m_obj.
                m_obj = sender;

                if (eventString == "enter")
                {
                    if (name == "s" || name == "l")
                    {
                        ButtonEnterChangeSL();
                    }
                    else
                    {
                        // On desktop, b toggles its option's view on hover enter.
                        ButtonDownChangeB();
                    }
                 

                }

                if (eventString == "down")
                {
                    if (name == "s" || name == "l")
                    {
                        // Commits on press: blocks input, advances to the next robot column and
                        // starts the coin flight.
                        m_duringAnimation = true;
                        m_click++;




						ButtonDownChangeSL();


                    }

                   


                }


                if (eventString == "exit")
                {
                    if (name == "s" || name == "l")
                    {
                        ButtonExitChangeSL();
                    }
                  

                 

                }

                StartAnimation();

              

                
            }

           
        }

	
    }


    private void ButtonEnterChangeSL()
    {
        // The s and l buttons keep their highlight sprite at child 0.
        m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

    }

    private void ButtonExitChangeSL()
    {
        m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
    }


    /// <summary>
    /// Layout read here and in ButtonDownChangeB: an option whose children 0 and 1 are its two
    /// views (the s and l buttons), each with a highlight at child 0, a b button at child 1 and
    /// coin sprites under child 2. The option's name is its amount, read by MoneyMove3.
    /// </summary>
    private void ButtonDownChangeSL()
    {

        m_obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        // MoneyMove only starts tweens, so hiding the option right after it does not stop the
        // flight.
        MoneyMove();





        // Hides both views with their b buttons and colliders so the option can't be used again;
        // the coin sprites under child 2 keep their renderers and fly on alone.
        m_obj.transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
        m_obj.transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
        m_obj.transform.parent.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
        m_obj.transform.parent.GetChild(1).GetChild(1).GetComponent<BoxCollider2D>().enabled = false;

        m_obj.transform.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        m_obj.transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
        m_obj.transform.parent.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
        m_obj.transform.parent.GetChild(0).GetChild(1).GetComponent<BoxCollider2D>().enabled = false;





        for (int i = 0; i < m_obj.transform.GetChild(2).childCount; i++)
        {
            // Draws the flying coins above sprites with a lower sorting order.
            m_obj.transform.GetChild(2).GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 10;           //重点1
            



        }



        



    }





    /// <summary>
    /// First leg: the coins fly for 1 s to 3.7 units above column m_click - 1. Each leg starts the
    /// next with Invoke by method name, so renaming MoneyMove1 or MoneyMove2 breaks the chain
    /// without a compile error.
    /// </summary>
    private void MoneyMove()
    {

        for (int i = 0; i < m_obj.transform.GetChild(2).childCount; i++)
        {


            iTween.MoveTo(m_obj.transform.GetChild(2).GetChild(i).gameObject, iTween.Hash("x", m_listRobot[m_click - 1].transform.position.x, "y", (m_listRobot[m_click - 1].transform.position.y + 3.7f), "time", 1, "easetype", iTween.EaseType.linear));
        }


        Invoke("MoneyMove1", 1f);
      

    }


    /// <summary>
    /// Second leg, 0.5 s: the coins shrink to zero while dropping to 1.4 units above the robot;
    /// MoneyMove2 runs as it ends.
    /// </summary>
    private void MoneyMove1()
    {
        for (int i = 0; i < m_obj.transform.GetChild(2).childCount; i++)
        {
            iTween.ScaleTo(m_obj.transform.GetChild(2).GetChild(i).gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.linear));
            iTween.MoveTo(m_obj.transform.GetChild(2).GetChild(i).gameObject, iTween.Hash("x", m_listRobot[m_click - 1].transform.position.x, "y", m_listRobot[m_click - 1].transform.position.y + 1.4f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
        Invoke("MoneyMove2", 0.5f);

    }

    /// <summary>
    /// Last leg: hides the coins, writes the paid amount 1.8 units above the robot and compares it
    /// with the target.
    /// </summary>
    private void MoneyMove2()
    {
        for (int i = 0; i < m_obj.transform.GetChild(2).childCount; i++)
        {
            m_obj.transform.GetChild(2).GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
        }






        m_listRobot[m_click - 1].transform.GetChild(1).transform.position = new Vector2(m_listRobot[m_click - 1].transform.position.x, m_listRobot[m_click - 1].transform.position.y + 1.8f);
        m_listRobot[m_click - 1].transform.GetChild(1).GetComponent<TextMesh>().fontSize = 20;  //重点2
        // Must run before the next line, which copies m_strText1 into the text.
        MoneyMove3();
        m_listRobot[m_click - 1].transform.GetChild(1).GetComponent<TextMesh>().text = m_strText1;
        m_listRobot[m_click - 1].transform.GetChild(1).GetComponent<MeshRenderer>().enabled = true;

       

           
        
        // Compares formatted strings, not numbers: an option named 36 and a group cloned from 0036
        // both format to the same text and match.
        if (m_listRobot[m_click - 1].transform.GetChild(1).GetComponent<TextMesh>().text == m_listRobot[m_click - 1].transform.GetChild(0).GetComponent<TextMesh>().text)
        {
            


            m_listRobot[m_click - 1].transform.GetChild(1).GetComponent<MeshRenderer>().enabled = false;

			m_listRobot[m_click - 1].transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;//重点1
			
			m_listRobot2[m_click - 1].transform.GetChild (0).GetComponent<MeshRenderer> ().enabled = false;//重点2


			m_listRobot2[m_click - 1].transform.GetChild(1).GetComponent<MeshRenderer>().enabled = false;
            // The column's matching robot takes over the paid text and is shown, while its waiting
            // and wrong robots are hidden.
            m_listRobot1[m_click - 1].transform.GetChild(1).GetComponent<TextMesh>().text = m_listRobot[m_click - 1].transform.GetChild(1).GetComponent<TextMesh>().text;
            m_listRobot1[m_click - 1].transform.GetChild(1).GetComponent<TextMesh>().fontSize = 20;
            m_listRobot1[m_click - 1].GetComponent<SpriteRenderer>().enabled = true;

			m_listRobot1[m_click - 1].transform.GetChild (1).GetComponent<MeshRenderer> ().enabled = true;
			m_listRobot1[m_click - 1].transform.GetChild (0).GetComponent<MeshRenderer> ().enabled = true;


			m_listRobot[m_click - 1].GetComponent<SpriteRenderer>().enabled = false;
            m_listRobot2[m_click - 1].GetComponent<SpriteRenderer>().enabled = false;




            // Moves the paid option's object to (10, 10), away from the row.
            m_obj.transform.parent.transform.position = new Vector2(10, 10);












            

            
            // Only the matching path reopens input here.
            m_duringAnimation = false;


            // Fourth matching payment: input stays closed, the waiting robots lose their
            // colliders, the matching robots walk to x = 10 at speed 5, and PassY runs 2 s later.
            if (m_click == 4)
            {
              

                m_duringAnimation = true;
				for (int i = 0; i < m_listRobot1.Count; i++) 
				{
					m_listRobot [i].GetComponent <BoxCollider2D> ().enabled = false;
					iTween.MoveTo (m_listRobot1 [i].gameObject, iTween.Hash ("x", 10, "speed", 5, "easetype", iTween.EaseType.linear));
				}

				Invoke ("PassY", 2f);
				
                
            }
            
           
               
        }
        else
        {
            // Wrong amount: the column's wrong robot shows the paid text instead.
            // m_duringAnimation stays true on this path, so MouseActions ignores input until
            // NewTest clears it; PassN runs 1 s later.
            m_listRobot[m_click - 1].transform.GetChild(1).GetComponent<MeshRenderer>().enabled = false;
            m_listRobot2[m_click - 1].transform.GetChild(1).GetComponent<TextMesh>().text = m_listRobot[m_click - 1].transform.GetChild(1).GetComponent<TextMesh>().text;
            m_listRobot2[m_click - 1].transform.GetChild(1).GetComponent<MeshRenderer>().enabled = true;
            m_listRobot2[m_click - 1].transform.GetChild(1).GetComponent<TextMesh>().fontSize = 20;

            m_listRobot[m_click - 1].GetComponent<SpriteRenderer>().enabled = false;
            m_listRobot2[m_click - 1].GetComponent<SpriteRenderer>().enabled = true;







       


            Invoke("PassN", 1f);



        }

    }

	/// <summary>
	/// Unlike ChangeMoney, parses the option's whole name: a name of 44 gives 4 and 4. A name that
	/// is not all digits makes int.Parse throw.
	/// </summary>
	private void MoneyMove3()
	{	int num = int.Parse(m_obj.transform.parent.name);
		int jiao = num / 10;
		int fen = num - 10 * jiao;
		m_strText1 = jiao + "元" + fen + "角";
		
	}

    /// <summary>
    /// Swaps which of the option's two views is shown. If view 0 is hidden, view 1 is hidden and
    /// view 0 shown; otherwise, if view 1 is hidden, the reverse. Sprites, colliders, b button and
    /// coin sprites change together, so only the visible view takes clicks; with both views
    /// visible, neither branch runs.
    /// </summary>
    private void ButtonDownChangeB()
    {

		
		
		if (!m_obj.transform.parent.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled) 
		{

            m_obj.transform.parent.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            m_obj.transform.parent.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
            m_obj.transform.parent.parent.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            m_obj.transform.parent.parent.GetChild(1).GetChild(1).GetComponent<BoxCollider2D>().enabled = false;

			for (int i = 0; i < m_obj.transform.parent.parent.GetChild(1).GetChild(2).childCount; i++)
			{
				m_obj.transform.parent.parent.GetChild(1).GetChild(2).GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
			
			}




			m_obj.transform.parent.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            m_obj.transform.parent.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
            m_obj.transform.parent.parent.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            m_obj.transform.parent.parent.GetChild(0).GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
			for (int i = 0; i < m_obj.transform.parent.parent.GetChild(0).GetChild(2).childCount; i++)
			{
				m_obj.transform.parent.parent.GetChild(0).GetChild(2).GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
				
			}
		}
		else if (!m_obj.transform.parent.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled) 
		{



            m_obj.transform.parent.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            m_obj.transform.parent.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
            m_obj.transform.parent.parent.GetChild(1).GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            m_obj.transform.parent.parent.GetChild(1).GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
            for (int i = 0; i < m_obj.transform.parent.parent.GetChild(1).GetChild(2).childCount; i++)
            {
                m_obj.transform.parent.parent.GetChild(1).GetChild(2).GetChild(i).GetComponent<SpriteRenderer>().enabled = true;

            }




            m_obj.transform.parent.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            m_obj.transform.parent.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            m_obj.transform.parent.parent.GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            m_obj.transform.parent.parent.GetChild(0).GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
            for (int i = 0; i < m_obj.transform.parent.parent.GetChild(0).GetChild(2).childCount; i++)
            {
                m_obj.transform.parent.parent.GetChild(0).GetChild(2).GetChild(i).GetComponent<SpriteRenderer>().enabled = false;

            }
		}

		m_duringAnimation = false;


	
    }


    private void InitAllfont()
    {

        // Changes the shared prefab itself, so this only affects texts created after the call. In
        // Start it runs before BuildSectionUI, so the first round's texts get the font too.
        m_textPrefabs.GetComponent<TextMesh>().font = ResourceManager.Instance.defaultChineseFont;
        // A TextMesh draws with its renderer's material, which must be the font's material for
        // that font's glyphs to show.
        m_textPrefabs.GetComponent<MeshRenderer>().material = ResourceManager.Instance.defaultChineseFont.material;

    }
	
   


    /// <summary>
    /// Tears the round down and rebuilds it for m_currentTest, which Finish advances after a pass;
    /// m_listCoinNumber is kept, so the session's draw continues.
    /// </summary>
    protected override void NewTest()
    {


        Destroy(m_0036);
        Destroy(m_0044);
        Destroy(m_0047);
        Destroy(m_1780);
        Destroy(m_0440);
        Destroy(m_0500);

        Destroy(m_robot0);
        Destroy(m_robot1);
        Destroy(m_robot2);

        Destroy(m_text1);
        Destroy(m_text2);
        Destroy(m_text3);
        Destroy(m_text4);
        Destroy(m_text5);
        Destroy(m_text6);


        Destroy(m_border13);

        Destroy(m_0);
        Destroy(m_back);

        Destroy(m_coinBorder);

        DesstroyList(m_listRobot);
        DesstroyList(m_listRobot1);
        DesstroyList(m_listRobot2);
        DesstroyList(m_listMoney);
        DesstroyList(m_listMoney3);
        DesstroyList(m_listMoney2);
        DesstroyList(m_listMoney4);

        // Resets input and round state, so the first payment of the rebuilt round goes to column
        // 0.
        m_enter = false;
        m_moving = false;
        m_duringAnimation = false;
		m_click = 0;
        m_strText = null;
        m_strText1 = null;


        BuildSectionUI();






        base.ChangeiOSConfirmButton(false);
    }



    private void DesstroyList(List<GameObject> list)
    {
        // Destroy takes effect at the end of the frame, so clearing the list straight after is
        // fine.
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i]);
        }
        list.Clear();
    }




    private void UpdatePlayerOnFailure()
	{
      

        // Only forwards to the base version; Finish calls this one.
        base.UpdatePlayerOnFailure();



    }


    private void StartAnimation()
    { 
        
    }


    #region level finish related
    private void Finish()
	{
        if (m_currentTestIsCorrect)
        {
            
            m_currentTest++;
            // m_currentTest rises before the fraction is taken, so the first pass reports 1 / 5 =
            // 0.2; the float cast stops the division from truncating to 0.
            float completePercentage = (float)m_currentTest / m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(completePercentage);
        }
        else
        {
	        
            UpdatePlayerOnFailure();




            UpdateStatusBarOnFailure();
        }
        
		
	}

	IEnumerator WaitOnFailure()
	{
		// Coroutine: waits one second, then calls OnTestFinished.
		yield return new WaitForSeconds(1.0f);
		
		
		OnTestFinished();
	}

	
	#endregion


    private void PassY()
    {
        

        // Reached through Invoke after four matching payments; puts the player back at its start
        // spot and reports a pass.
        p_player.transform.position = new Vector2(-8.62f, -2.88f);
        m_currentTestIsCorrect = true;
        Finish();


    }


    private void PassN()
    {
        

        p_player.transform.position = new Vector2(-8.62f, -2.88f);

        // Marks the first robot column: with that column at (-3, -2.5), the middle beacon goes to
        // (-4, -2.5).
        p_beaconMiddle.transform.position = new Vector2(m_listRobot[0].transform.position.x - 1, m_listRobot[0].transform.position.y);

        m_currentTestIsCorrect = false;

        Finish();

       
    }


}
