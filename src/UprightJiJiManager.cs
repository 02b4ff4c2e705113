/*
 * Runs a seven-test left/right choice section. Each test shows a rabbit facing forward or backward
 * between a left and a right board, and the player picks the board that matches the facing. Start
 * loads the prefabs, builds an alternating facing list and calls BuildSectionUI, which
 * instantiates the scene for m_currentTest. A pick (a desktop press, or a tablet press then
 * release on the same board) goes through Detection, which sets m_isPass and m_errorCount. A
 * correct pick walks the player across through PeoPleMove and PassTrouble, while a wrong one
 * blinks a marker through the FailPic chain before Fail. Both paths end in Finish, which reports
 * to the base class, and NewTest tears the scene down and rebuilds it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;


/// <summary>
/// Uses the beacons, player, status bar, asset bundle and redo button inherited from
/// SectionManager.
/// </summary>
public class UprightJiJiManager : SectionManager
{

    private string str;

    private GameObject m_back;
    private GameObject m_rabbitBack;
    private GameObject m_rabbitForward;
    private GameObject m_rabbit;
    private GameObject m_rabbit1;
    private GameObject m_rabbitBack1;
    private GameObject m_rabbitForward1;
    private GameObject m_right;
    private GameObject m_left;
    private GameObject m_direction;
    private GameObject m_obj;
    private GameObject m_db;
    private GameObject m_obj1;

    private int m_currentTest = 0;

    /// <summary>
    /// Number of tests in the section. It is also the length of m_listRabbitFace and the divisor of
    /// progress in Finish.
    /// </summary>
    private int m_maxTest = 7;


    private bool m_currentTestIsCorrect = false;
    /// <summary>
    /// Set once a board is chosen. It makes MouseActions drop all input until NewTest clears it.
    /// </summary>
    private bool m_duringAnimation = false;
    private bool m_isRightButton = true;
    private int m_currentLevel;

    /// <summary>
    /// Outcome code set by Detection: 100 for a correct board, 1 for a wrong one, and 0 (set by
    /// NewTest and at the start of Detection) for undecided. The initial 100 together with m_isPass
    /// false triggers neither outcome branch.
    /// </summary>
    private int m_errorCount = 100;

    //固定图片预设
    private GameObject m_backPrefabs;
    private GameObject m_rabbitBackPrefabs;
    private GameObject m_rabbitForwardPrefabs;
    private GameObject m_rabbit1Prefabs;
    private GameObject m_rabbitBack1Prefabs;
    private GameObject m_rabbitForward1Prefabs;
    private GameObject m_rightPrefabs;
    private GameObject m_leftPrefabs;
    private GameObject m_directionPrefabs;
    private GameObject m_dbPrefabs;
    private GameObject m_rabbitPrefabs;


    //固定图片预设end

    private bool m_isPass = false;
    private bool m_ios = false;
    private bool m_isRabbitRotate = false;


    //0500
    //实时兔子朝向
    private bool m_rabbiteFaceForward = true;
    /// <summary>
    /// Facing for each test index, filled in InitGameVariables. True means the forward sprite is
    /// shown and the right board is correct.
    /// </summary>
    private List<bool> m_listRabbitFace = new List<bool>();
    private int m_a = 0;

    private float m_x = 0;
    private float m_y =0;
    private bool m_enter = false;


    void Start()
    {
        this.BuildCommonUI();

        // Prefabs must be loaded before BuildSectionUI instantiates them, and InitGameVariables
        // must fill m_listRabbitFace before BuildSectionUI indexes it.
        this.LoadAssetBundle();

        this.InitGameVariables();

        m_currentTest = 0;

        this.BuildSectionUI();


    }

    void Update()
    {

    }


    /// <summary>
    /// Takes every prefab from the section's asset bundle by name. The male and female rabbit sets
    /// are both loaded, but BuildSectionUI builds only one.
    /// </summary>
    protected override void LoadAssetBundle()           //加载图片
    {

        m_backPrefabs = this.p_assetBundle.LoadAsset<GameObject>("Back4");


        m_rabbitBackPrefabs = this.p_assetBundle.LoadAsset<GameObject>("RibbitBack");

        m_rabbitForwardPrefabs = this.p_assetBundle.LoadAsset<GameObject>("RibbitForward");

        m_rabbitPrefabs = this.p_assetBundle.LoadAsset<GameObject>("rabbit5u");

        m_rabbitBack1Prefabs = this.p_assetBundle.LoadAsset<GameObject>("RibbitBack1");

        m_rabbitForward1Prefabs = this.p_assetBundle.LoadAsset<GameObject>("RibbitForward1");

        m_rabbit1Prefabs = this.p_assetBundle.LoadAsset<GameObject>("rabbit5u1");


        m_rightPrefabs = this.p_assetBundle.LoadAsset<GameObject>("RightBoard");

        m_leftPrefabs = this.p_assetBundle.LoadAsset<GameObject>("LeftBoard1");

        m_directionPrefabs = this.p_assetBundle.LoadAsset<GameObject>("DirectionGraph");

        m_dbPrefabs = this.p_assetBundle.LoadAsset<GameObject>("db");


    }

    protected override void InitGameVariables()             //获取关卡数
    {
        m_currentLevel = GameController.Instance.currentLevel;


        //改 信标范围
        this.p_beaconMiddle.GetComponent<BoxCollider2D>().size = new Vector2(0.1f, 1);

        // Alternates facing by index: with m_maxTest at 7 the list is true, false, true, false,
        // true, false, true.
        for (int i = 0; i < m_maxTest; i++)
        {
            if (i % 2 == 0)
            {
                m_rabbiteFaceForward = true;
                m_listRabbitFace.Add(this.m_rabbiteFaceForward);
            }

            else if (i % 2 == 1)
            {
                m_rabbiteFaceForward = false;
                m_listRabbitFace.Add(this.m_rabbiteFaceForward);
            }


        }
    }


    /// <summary>
    /// Builds the scene for m_currentTest; it runs from Start and again from NewTest after
    /// teardown.
    /// </summary>
    protected override void BuildSectionUI()
    {



        // Parks both beacons and the player far outside the view; later only Fail or PassTrouble
        // moves a beacon back in.
        this.p_beaconLeft.transform.position = new Vector2(100f, 100f);
        this.p_beaconRight.transform.position = new Vector2(-100f, 100f);
        this.p_player.transform.position = new Vector2(0, 200);



        // The marker starts off-screen at (100, 100), and the FailPic methods blink it by moving
        // it between there and the direction graph.
        m_db = Instantiate(m_dbPrefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));

        //背景
        m_back = Instantiate(m_backPrefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));
        // Only the sprite is copied onto the scene's Background object; the instance itself stays
        // off-screen.
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = m_back.GetComponent<SpriteRenderer>().sprite;



        m_direction = Instantiate(m_directionPrefabs, new Vector2(7.0f, -1.0f), Quaternion.Euler(0, 0, 0));
        m_direction.GetComponent<SpriteRenderer>().color = new Color32(74, 140, 233, 255);



        //0500左板
        m_left = Instantiate(m_leftPrefabs, new Vector2(-1.4f, 0.3f), Quaternion.Euler(0, 0, 0));

        //0500右板
        m_right = Instantiate(m_rightPrefabs, new Vector2(3.2f, 0.3f), Quaternion.Euler(0, 0, 0));



        //0500无边框兔子
        if (ResourceManager.Instance.p_isMale)
        {
            // Only one rabbit set exists per run, chosen by p_isMale. Methods that use m_rabbit,
            // m_rabbitBack and m_rabbitForward first alias the male fields into them.
            m_rabbit1 = Instantiate(m_rabbit1Prefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));
            m_rabbitBack1 = Instantiate(m_rabbitBack1Prefabs, new Vector2(0.94f, -2.8f), Quaternion.Euler(0, 0, 0));
            m_rabbitForward1 = Instantiate(m_rabbitForward1Prefabs, new Vector2(0.94f, -2.8f), Quaternion.Euler(0, 0, 0));

            // Both facing sprites share one position, so hiding one leaves the sprite for this
            // test's facing: forward when true, back when false.
            if (m_listRabbitFace[m_currentTest] == true)
            {
                m_rabbitBack1.GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                m_rabbitForward1.GetComponent<SpriteRenderer>().enabled = false;
            }

        }

        else
        {
            m_rabbit = Instantiate(m_rabbitPrefabs, new Vector2(100f, 100f), Quaternion.Euler(0, 0, 0));
            m_rabbitBack = Instantiate(m_rabbitBackPrefabs, new Vector2(0.94f, -2.8f), Quaternion.Euler(0, 0, 0));
            m_rabbitForward = Instantiate(m_rabbitForwardPrefabs, new Vector2(0.94f, -2.8f), Quaternion.Euler(0, 0, 0));

            if (m_listRabbitFace[m_currentTest] == true)
            {
                m_rabbitBack.GetComponent<SpriteRenderer>().enabled = false;
            }
            else
            {
                m_rabbitForward.GetComponent<SpriteRenderer>().enabled = false;
            }

        }


    }



    /// <summary>
    /// Instantiates objPrefabs at vec with rotation qua; the new object is assigned only to the
    /// parameter obj.
    /// </summary>
    private void InitPermanentGraph(GameObject obj, GameObject objPrefabs, Vector2 vec, Quaternion qua)
    {
        obj = Instantiate(objPrefabs, vec, qua);
    }

    /// <summary>
    /// Clears the result and rebuilds the same test, because m_currentTest only advances in Finish
    /// on success.
    /// </summary>
    private void RedoCurrentTest()
    {
        m_currentTestIsCorrect = false;
        this.NewTest();
    }


    //iOS MouseActions
    void iOSMouseActions(GameObject sender, string eventString)
    {
        // The board kind comes from the first character of the object name, so any sender whose
        // name starts with L or R is treated as a board.
        string muluName = (sender.name).Substring(0, 1);

        if (muluName == "L" || muluName == "R")
        {


            // can't select any dirs once test is won or lost
            if (m_errorCount == 1 || m_isPass == true)
            {
                return;
            }


            // On tablets a press only selects and highlights a board; the choice is made on
            // release.
            if (eventString == "down")
            {
                m_obj1 = sender;
                m_enter = true;
                m_obj1.transform.GetChild(0).transform.gameObject.SetActive(true);
            }


            // A release counts only on the board that got the press. Sliding off raises exit,
            // which clears m_obj1, so no choice is made.
            if (eventString == "up" && m_obj1 == sender)
            {
                m_duringAnimation = true;


                //方向准不准
                this.Detection(m_obj1);

                m_obj1.transform.GetChild(0).transform.gameObject.SetActive(false);


                // Runs straight after Detection: an error count of 1 starts the fail blink, and
                // 100 with m_isPass set walks the player across.
                if (m_errorCount == 1)
                {
                    FailPic1(m_obj1);
                }
                else if (m_errorCount == 100 && m_isPass == true)
                {
                    PeoPleMove();
                }





            }


            if (eventString == "exit" && m_obj1 == sender)
            {
                m_enter = false;
                //高亮
                m_obj1.transform.GetChild(0).transform.gameObject.SetActive(false);
                m_obj1 = null;
            }

        }


        this.StartAnimation();
    }


    //兔子转身
    void HidderRb(GameObject obj)
    {
        // For male players the male instances are aliased into the shared fields, so the code
        // below works on whichever set was built.
        if (ResourceManager.Instance.p_isMale == true)
        {
            m_rabbitBack = m_rabbitBack1;
            m_rabbitForward = m_rabbitForward1;
        }
        else
        {
            m_rabbitBack = m_rabbitBack;
            m_rabbitForward = m_rabbitForward;
        }




        // Hides the forward sprite only when the rabbit faces forward and the right board was
        // given, and hides the back sprite only when it faces backward and the left board was
        // given. Other cases change nothing.
        if (m_listRabbitFace[m_currentTest] == true)
        {
            if ((obj.name).Substring(0, 1) == "R")
            {
                m_rabbitForward.GetComponent<SpriteRenderer>().enabled = false;
            }
        }

        else
        {
            if ((obj.name).Substring(0, 1) == "L")
            {
                m_rabbitBack.GetComponent<SpriteRenderer>().enabled = false;
            }
        }


    }

    //0500动图
    void FailPic1(GameObject gameobj)
    {



        // Same aliasing as in PeoPleMove: afterwards the shared fields point at the male set for
        // male players.
        if (ResourceManager.Instance.p_isMale == true)
        {
            m_rabbit = m_rabbit1;
            m_rabbitBack = m_rabbitBack1;
            m_rabbitForward = m_rabbitForward1;
        }

        else
        {
            m_rabbit = m_rabbit;
            m_rabbitBack = m_rabbitBack;
            m_rabbitForward = m_rabbitForward;
        }


        // Both static facing sprites are hidden so that the m_rabbit instance, moved in from (100,
        // 100) below, stands in for them.
        m_rabbitBack.GetComponent<SpriteRenderer>().enabled = false;
        m_rabbitForward.GetComponent<SpriteRenderer>().enabled = false;


        // Detection set the error count to 1, so the sender is the wrong board: L when the rabbit
        // faces forward, R when it faces backward. The rabbit moves onto the shared sprite
        // position.
        if (m_listRabbitFace[m_currentTest] == true)
        {
            if ((gameobj.name).Substring(0, 1) == "L")
            {
                m_rabbit.transform.position = m_rabbitForward.transform.position;
            }
        }

        else
        {
            if ((gameobj.name).Substring(0, 1) == "R")
            {
                m_rabbit.transform.position = m_rabbitBack.transform.position;
            }
        }

        m_db.transform.position = m_direction.transform.position;
        // Blink sequence through Invoke: the marker is shown now, hidden after 0.3 s, shown again
        // 0.6 s later, and Fail runs 1.2 s after that, 2.1 s in total.
        this.Invoke("FailPic2", 0.3f);
    }

    void FailPic2()
    {
        m_db.transform.position = new Vector2(100f, 100f);
        this.Invoke("FailPic3", 0.6f);
    }
    void FailPic3()
    {
        m_db.transform.position = m_direction.transform.position;
        this.Invoke("Fail", 1.2f);
    }
    void Fail()
    {
        // Moves the left beacon onto the player, then Finish reports the failure to the base
        // class.
        this.p_beaconLeft.transform.position = this.p_player.transform.position;
        m_currentTestIsCorrect = false;
        this.Finish();
    }


    //0520  MouseActions
    override protected void MouseActions(GameObject sender, string eventString)
    {
        // Any input during a choice's aftermath is dropped, including redo, until NewTest resets
        // the flag.
        if (this.m_duringAnimation == true)
        {
            return;
        }

        base.MouseActions(sender, eventString);

        // p_blocked is read after the base handler has run, so the base class can block the rest
        // of this event.
        if (this.p_blocked)
        {
            return;
        }

        // Redo acts on press and rebuilds the current test; on tablets it also calls
        // ChangeiOSConfirmButton(false).
        if (sender == this.p_redo && eventString == "down")
        {
            this.RedoCurrentTest();

            if (ResourceManager.Instance.isTablet == true)
            {
                this.ChangeiOSConfirmButton(false);
            }
        }

        // Children of the status bar are handled only by the base class.
        if (sender.transform.parent == this.p_statusBar.transform)
        {
            return;
        }


        if (ResourceManager.Instance.isTablet == true)
        {
            iOSMouseActions(sender, eventString);
        }
        else
        {
            string muluName = (sender.name).Substring(0, 1);

            if (muluName == "L" || muluName == "R")
            {


                // can't select any dirs once test is won or lost
                if (m_errorCount == 1 || m_isPass == true)
                {
                    return;
                }



                if (eventString == "enter")
                {
                    sender.transform.GetChild(0).transform.gameObject.SetActive(true);
                }


                // On desktop the press itself is the choice: Detection decides the outcome, the
                // highlight is removed and further input is locked.
                if (eventString == "down")
                {
                    m_duringAnimation = true;

                    m_obj1 = sender;

                    //方向准不准
                    this.Detection(sender);

                    sender.transform.GetChild(0).transform.gameObject.SetActive(false);
                }

                if (eventString == "exit")
                {
                    sender.transform.GetChild(0).transform.gameObject.SetActive(false);
                }



            }

            // Runs after every desktop event that passed the guards. With an error count of 0 and
            // m_isPass false, neither branch fires, so hover events do nothing here.
            this.StartAnimation();

            if (m_errorCount == 1)
            {
                FailPic1(m_obj1);
            }
            else if (m_errorCount == 100 && m_isPass == true)
            {
                PeoPleMove();
            }

        }

    }


    protected override void NewTest()
    {

        
        // Destroys the objects built by BuildSectionUI for the current gender, so the scene can be
        // rebuilt from scratch.
        Destroy(m_back);

        Destroy(m_left);


        Destroy(m_right);

        //男
        if (ResourceManager.Instance.p_isMale)
        {
            Destroy(m_rabbit1);
            Destroy(m_rabbitForward1);
            Destroy(m_rabbitBack1);
        }
        else
        {
            Destroy(m_rabbit);
            Destroy(m_rabbitForward);
            Destroy(m_rabbitBack);
        }

        Destroy(m_db);


        Destroy(m_direction);

        Destroy(m_obj);




        // Resets the choice state so that the guards in the input handlers accept a new pick.
        m_isPass = false;
        m_isRabbitRotate = false;
        m_isRightButton = true;

        m_duringAnimation = false;
        // 0 means undecided; neither outcome branch fires until Detection sets 1 or 100.
        m_errorCount = 0;

        m_enter = false;

        m_rabbiteFaceForward = true;
        m_x = 0;
        m_y = 0;

        m_ios = false;

        // Detaches the player from any parent before it is repositioned for the rebuilt test.
        p_player.transform.SetParent(null);

        this.p_beaconLeft.transform.position = new Vector2(100f, 100f);
        this.p_beaconRight.transform.position = new Vector2(-100f, 100f);
        this.BuildSectionUI();
    }




    //释放
    void DesstroyList(List<GameObject> list)
    {
        // Destroys each object in the list and then empties the list, so it holds no destroyed
        // references.
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i]);
        }
        list.Clear();
    }



    void UpdatePlayerOnFailure()
    {
        // Forwards to the base implementation; Finish calls this on failure.
        base.UpdatePlayerOnFailure();
    }


    //动画
    void StartAnimation()
    {

    }


    void Finish()
    {
        if (m_currentTestIsCorrect == true)
        {
            m_currentTest += 1;
            // Progress is the share of tests passed; for example, after the third success it is 3
            // / 7 ≈ 0.43.
            float progress = (float)m_currentTest / (float)m_maxTest;
            this.UpdatePlayerOnSuccess();
            this.UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnFailure();
            this.UpdateStatusBarOnFailure();
        }
    }


    /// <summary>
    /// Coroutine that waits one second and then calls OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {

        yield return new WaitForSeconds(1.0f);

        this.OnTestFinished();
    }



    //方向准不准
    void Detection(GameObject obj)
    {
        // Starts at undecided so that each call leaves exactly one outcome.
        this.m_errorCount = 0;

        // A forward-facing test is passed by the right board and a backward-facing one by the left
        // board. A pass stores 100 and a miss stores 1.
        if (m_listRabbitFace[m_currentTest] == true)
        {
            if ((obj.name).Substring(0, 1) == "R")
            {
                this.m_isPass = true;
                this.m_errorCount = 100;

                // The boards are found by the clone names that BuildSectionUI's instances get, and
                // in every branch the highlighted child is the one on the board that was chosen.
                GameObject.Find("RightBoard(Clone)").transform.GetChild(0).transform.gameObject.SetActive(true);
                GameObject.Find("LeftBoard1(Clone)").transform.GetChild(0).transform.gameObject.SetActive(false);

            }
            else
            {
                this.m_isPass = false;
                this.m_errorCount = 1;

                GameObject.Find("RightBoard(Clone)").transform.GetChild(0).transform.gameObject.SetActive(false);
                GameObject.Find("LeftBoard1(Clone)").transform.GetChild(0).transform.gameObject.SetActive(true);

            }
        }

        else
        {
            if ((obj.name).Substring(0, 1) == "L")
            {
                this.m_isPass = true;
                this.m_errorCount = 100;

                GameObject.Find("RightBoard(Clone)").transform.GetChild(0).transform.gameObject.SetActive(false);
                GameObject.Find("LeftBoard1(Clone)").transform.GetChild(0).transform.gameObject.SetActive(true);


            }
            else
            {
                this.m_isPass = false;
                this.m_errorCount = 1;

                GameObject.Find("RightBoard(Clone)").transform.GetChild(0).transform.gameObject.SetActive(true);
                GameObject.Find("LeftBoard1(Clone)").transform.GetChild(0).transform.gameObject.SetActive(false);


            }
        }


    }

    //小兔子过去
    void PeoPleMove()
    {
        // Same aliasing as in HidderRb, so the male set is used when p_isMale is true.
        if (ResourceManager.Instance.p_isMale == true)
        {
            m_rabbitBack = m_rabbitBack1;
            m_rabbitForward = m_rabbitForward1;
        }

        else
        {
            m_rabbitBack = m_rabbitBack;
            m_rabbitForward = m_rabbitForward;
        }
        // The player starts where the rabbit sprites stand, which both share, and the sprites are
        // hidden so only the player shows.
        this.p_player.transform.position = m_rabbitBack.transform.position;

        m_rabbitBack.GetComponent<SpriteRenderer>().enabled = false;
        m_rabbitForward.GetComponent<SpriteRenderer>().enabled = false;

        // The walk animation plus a rightward velocity of 2 carries the player across, and
        // m_duringAnimation keeps input locked meanwhile.
        this.p_playerAnimator.SetInteger("walkstatus", 1);
        this.p_player.GetComponent<Rigidbody2D>().velocity = new Vector2(2, 0f);

        this.m_duringAnimation = true;
        this.PassTrouble();
    }

    void PassTrouble()
    {
        // Moves the right beacon from its parked spot to (10, 0), to the right of the player's
        // start. Finish runs right away, while the player is still walking.
        this.p_beaconRight.transform.position = new Vector2(10, 0f);
        m_currentTestIsCorrect = true;
        this.Finish();
    }

}
