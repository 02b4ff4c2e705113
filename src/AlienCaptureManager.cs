/*
 * Runs a counting exercise: each test scatters a random number of loose balls, the child counts
 * them by clicking, then picks a fill level on one or two ten-slot tubes that shows a running
 * total. Start loads the prefab and the per-test counts before BuildSectionUI builds the scene
 * under a single "Parent" object. Pointer events go through MouseActions, which sends them to the
 * hover, press and exit handlers, or through a confirm-button flow on tablets. Pressing a tube
 * slot starts StartAnimation, which drops the balls into the tubes and compares the chosen total
 * with the real count. Finish then reports success or failure to the base class.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Tube objects are looked up by path strings such as "2/Ball/3/Enter" and their names are parsed
/// as numbers. Every tube, slot and loose ball must therefore keep the names this class gives it or
/// finds in the prefab.
/// </summary>
public class AlienCaptureManager : SectionManager
{
    /*
	 * UI & object
	 */

    private GameObject parentGo;
    /// <summary>
    /// Created and placed by InitiOSConfirmButton, which is empty here; the tablet flow uses
    /// p_iOSConfirmButton instead.
    /// </summary>
    private GameObject buttonGo;
    /// <summary>
    /// Parent of the loose balls, named "1" up to the test's count. StartAnimation finds balls by
    /// these names.
    /// </summary>
    private GameObject allBallGo;
    /// <summary>
    /// Holds tubes named "1" and, above level 0, "2". Each tube has a "Ball" child with slots "1"
    /// to "10", plus "Up" and "Body" children.
    /// </summary>
    private GameObject tubeGo;
    /// <summary>
    /// Label next to the hovered slot. Its "Num" text is also where StartAnimation reads the chosen
    /// total.
    /// </summary>
    private GameObject numBorderGo;
    
    /*
	 * Test variables
	 */

    private bool isMove;
    
    /// <summary>
    /// Number of loose balls for each test, indexed by m_currentTest.
    /// </summary>
    private int[] numArr;

    /// <summary>
    /// Only goes up on a correct answer, so a failed or redone test rebuilds with the same count.
    /// </summary>
    private int m_currentTest;
    private int m_maxTest = 7;

    /// <summary>
    /// Written by StartAnimation and read by Finish to choose the success or failure path.
    /// </summary>
    private bool m_currentTestIsCorrect;

    /// <summary>
    /// Set by StartAnimation and cleared only when BuildSectionUI runs again. Input stays blocked
    /// until the next rebuild.
    /// </summary>
    private bool m_duringAnimation;

    /*
	 * background
	 */

    private int m_currentLevel;

    /*
	 * Objct
	 */

    private GameObject m_obj;

    /*
	 * Prefab
	 */

    private GameObject Section_Prefab;

	/*
	 * iOS
	 */

	GameObject m_iOSConfirmButton;

    /// <summary>
    /// Tablet-only pending choice: the last tube slot touched. It is pressed only when the confirm
    /// button goes down.
    /// </summary>
    GameObject m_confirmedResult;

    /*
	 * Start & update
	 */

    void Start()
    {
        // Order matters: LoadAssetBundle must set Section_Prefab and InitGameVariables must fill
        // numArr before BuildSectionUI uses both.
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
    }

    void Update()
    {
    }

    /*
	 * core functions
	 */

    protected override void LoadAssetBundle()
    {
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section1_Prefab");
    }

    /// <summary>
    /// Picks one ball count per test from the current level. Random.Range with integers excludes
    /// the upper bound, so level 0 gives 1–10 (fits one tube), level 1 gives 11–20 and any other
    /// level gives 1–20.
    /// </summary>
    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;
        numArr = new int[m_maxTest];

        for (int i = 0; i < m_maxTest; i++)
        {
            if (m_currentLevel == 0)
            {
                numArr[i] = UnityEngine.Random.Range(1, 11);
            }
            else if (m_currentLevel == 1)
            {
                numArr[i] = UnityEngine.Random.Range(11, 21);
            }
			else 
			{
                numArr[i] = UnityEngine.Random.Range(1, 21);
            }
        }
    }

    /*
	 * Font functions
	 */

    void InitAllfont()
    {
        Font ft = ResourceManager.Instance.defaultChineseFont;
    }

	/*
	 * Build UI
	 */

	void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
	{
	}

    /// <summary>
    /// Rebuilds the whole test scene for numArr[m_currentTest] and resets the per-test flags.
    /// NewTest destroys parentGo first, so every object made here must hang under parentGo.
    /// </summary>
    protected override void BuildSectionUI()
    {
        p_player.transform.position = new Vector3(-9f, -3.04f, 0f);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section1_Bg");
        m_duringAnimation = false;
        m_obj = null;
        isMove = true;

        parentGo = new GameObject("Parent");

        #region create bar & tube
        
        GameObject barGo = GameObject.Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
        barGo.transform.position = new Vector3(0f, 5.625f, 0f);
        barGo.name = "BarBg";
        barGo.transform.parent = parentGo.transform;
        
        tubeGo = new GameObject("AllTube");
        tubeGo.transform.parent = parentGo.transform;
        // Tubes are spread evenly across x from -1.5 to 1.5. With one tube the interval is 3/2 =
        // 1.5, so it sits at x = 0. With two the interval is 1, so they sit at -0.5 and 0.5.
        float right = 1.5f;
        int tubeNum = 2;
        if (m_currentLevel == 0)
        {
            tubeNum = 1;
        }
        float interval = (right * 2) / (float)(tubeNum + 1);
        for (int i = 1; i <= tubeNum; i++)
        {
            GameObject tube = GameObject.Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
            // The name is the tube's index. MouseEnter, MouseExit and StartAnimation rely on it
            // through int.Parse and Find.
            tube.name = i.ToString();
            tube.transform.position = new Vector3(-right + interval * i, 2.2f, 0);
            tube.transform.parent = tubeGo.transform;
        }

        numBorderGo = GameObject.Instantiate(Section_Prefab.transform.Find("NumBorder").gameObject);
        numBorderGo.transform.parent = parentGo.transform;
        numBorderGo.SetActive(false);
        #endregion
        
        allBallGo = new GameObject("AllBall");
        allBallGo.transform.parent = parentGo.transform;

        List<GameObject> ballStoreGoArr = new List<GameObject>();

        for (int i = 0; i < numArr[m_currentTest]; i++)
        {
            GameObject ball = GameObject.Instantiate(Section_Prefab.transform.Find("Ball").gameObject);
            ball.transform.parent = allBallGo.transform;
            ball.name = (i + 1).ToString();
            ballStoreGoArr.Add(ball);
        }

        // Scatters the balls over x from -5 to 7 and y from -5 to -1.5.
        RandomTarget(ballStoreGoArr, new Vector2(-5f, 7f), new Vector2(-5f, -1.5f));
    }

    /// <summary>
    /// Rejection sampling: for each ball it keeps drawing a random point until no earlier ball lies
    /// within this ball's width plus 0.2 in x and also within its height plus 0.2 in y. Positions
    /// are stored in ii and jj and applied only after every ball has a spot. The loop has no retry
    /// limit.
    /// </summary>
    void RandomTarget(List<GameObject> Ist, Vector2 Pos_x, Vector2 Pos_y)
    {
        float[] ii = new float[Ist.Count];
        float[] jj = new float[Ist.Count];
        bool ischecking = false;
        for (int i = 0; i < Ist.Count; i++)
        {
            ischecking = true;
            while (ischecking)
            {
                bool TrueorFalse_3 = true;
                bool itrue = true;
                bool jtrue = true;
                float setI_x = UnityEngine.Random.Range(Pos_x.x, Pos_x.y);
                float setI_y = UnityEngine.Random.Range(Pos_y.x, Pos_y.y);

                if (i == 0)
                {
                    ii[i] = setI_x;
                    jj[i] = setI_y;
                    ischecking = false;
                }
                else if (i > 0)
                {
                    for (int j = 0; j < i; j++)
                    {
                        // Overlap test in x. With width 0.8 and an earlier ball at x = 1.0, any
                        // candidate x from 0.0 to 2.0 counts as overlapping.
                        if (!(ii[j] + Ist[i].GetComponent<Renderer>().bounds.size.x + 0.2f < setI_x))
                        {
                            if (!(ii[j] - Ist[i].GetComponent<Renderer>().bounds.size.x - 0.2f > setI_x))
                            {
                                itrue = false;
                            }
                        }
                        if (!(jj[j] + Ist[i].GetComponent<Renderer>().bounds.size.y + 0.2f < setI_y))
                        {
                            if (!(jj[j] - Ist[i].GetComponent<Renderer>().bounds.size.y - 0.2f > setI_y))
                            {
                                jtrue = false;
                            }
                        }
                        // A candidate is rejected only if it overlaps the same earlier ball on
                        // both axes. Otherwise the flags are reset before the next earlier ball is
                        // checked.
                        if (!itrue && !jtrue)
                        {
                            TrueorFalse_3 = false;
                            break;
                        }
                        else
                        {
                            itrue = true;
                            jtrue = true;
                        }
                    }
                }

                if (TrueorFalse_3)
                {
                    ii[i] = setI_x;
                    jj[i] = setI_y;
                    ischecking = false;
                }
            }
        }
        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].transform.position = new Vector3(ii[i], jj[i], 0);
        }
    }

    /// <summary>
    /// Touch flow. For a loose ball, "down" records it in m_obj and a later "up" on that same ball
    /// marks it counted, so a drag off the ball ("exit") cancels the mark. For a tube slot, "enter"
    /// moves the highlight and shows the confirm button, and only a press of that button starts the
    /// animation.
    /// </summary>
    void iOSMouseActions(GameObject sender, string eventString)
    {
        if (sender.transform.parent == allBallGo.transform)
        {
            if (eventString == "down")
            {
                MouseEnter(sender);
            }

            if (eventString == "up" && sender == m_obj)
            {
                MouseDown(sender);
            }

            if (eventString == "exit" && sender == m_obj)
            {
                MouseExit(sender);
            }
        }
		else
		{
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "enter")
                {
                    // Clears the highlight of the slot chosen before, so only one fill preview
                    // shows at a time.
                    if (m_confirmedResult)
                    {
                        MouseExit(m_confirmedResult);
                    }
                    MouseEnter(sender);
                    m_confirmedResult = sender;
                    ChangeiOSConfirmButton(true);
                }
                if (eventString == "down")
                {
                    m_confirmedResult = sender;
                }
            }

            if (sender == p_iOSConfirmButton && eventString == "down")
            {
                MouseDown(m_confirmedResult);
                ChangeiOSConfirmButton(false);
            }
		}
    }

    /*
	 * Menu Actions
	 */

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Checked before base.MouseActions, so during the drop animation even the base class gets
        // no events.
        if (m_duringAnimation)
        {
            return;
        }

		base.MouseActions(sender, eventString);

		if (p_blocked)
		{
			return;
		}

        if (sender == p_redo && eventString == "down")
        {
            RedoCurrentTest();
        }

        // Status bar children are handled by the base class only. Returning here keeps them out of
        // the slot and ball handlers.
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        if (ResourceManager.Instance.isTablet)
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
        else if (eventString != "up")
        {
            MouseExit(sender);
        }
    }

    // test mouse functions
    void MouseDown(GameObject sender)
    {
        // A tube slot sits three levels below tubeGo (slot → "Ball" → tube → tubeGo). For a loose
        // ball the same chain reaches the top of the hierarchy and does not match.
        if (sender.transform.parent.parent.parent == tubeGo.transform)
        {
            StartCoroutine(StartAnimation(sender));
        }
        else if (sender.transform.parent == allBallGo.transform)
        {
            // Marks a loose ball as counted and turns off its collider, so it can't be clicked
            // again until the scene is rebuilt.
            sender.transform.Find("Enter").gameObject.SetActive(true);
            sender.transform.GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    void MouseExit(GameObject sender)
    {
        m_obj = null;
        if (sender.transform.parent.parent.parent == tubeGo.transform)
        {
            // Tube index from the tube's name. The loops below turn off the same highlights
            // MouseEnter turned on: all ten slots of earlier tubes and slots 1 up to the hovered
            // slot in this tube.
            int pp_int = int.Parse(sender.transform.parent.parent.name);

            for (int i = 1; i <= pp_int; i++)
            {
                if (i != pp_int)
                {
                    for (int j = 1; j <= 10; j++)
                    {
                        tubeGo.transform.Find(i + "/Ball/" + j + "/Enter").gameObject.SetActive(false);
                    }
                }
                else
                {
                    for (int j = 1; j <= int.Parse(sender.name); j++)
                    {
                        tubeGo.transform.Find(i + "/Ball/" + j + "/Enter").gameObject.SetActive(false);
                    }
                }
            }
            numBorderGo.SetActive(false);
        }
        else if (sender.transform.parent == allBallGo.transform)
        {
        }
    }

    void MouseEnter(GameObject sender)
    {
        m_obj = sender;
        // Previews a fill level: it clears every highlight in all tubes, then lights every slot
        // from the start up to the hovered one.
        if (sender.transform.parent.parent.parent == tubeGo.transform)
        {
            int tube_num = 2;
            if (m_currentLevel == 0)
            {
                tube_num = 1;
            }
            for (int i = 1; i <= tube_num; i++)
            {
                for (int j = 1; j <= 10; j++)
                {
                    tubeGo.transform.Find(i + "/Ball/" + j + "/Enter").gameObject.SetActive(false);
                }
            }
            int pp_int = int.Parse(sender.transform.parent.parent.name);

            for (int i = 1; i <= pp_int; i++)
            {
                if (i != pp_int)
                {
                    for (int j = 1; j <= 10; j++)
                    {
                        tubeGo.transform.Find(i + "/Ball/" + j + "/Enter").gameObject.SetActive(true);
                    }
                }
                else
                {
                    for (int j = 1; j <= int.Parse(sender.name); j++)
                    {
                        tubeGo.transform.Find(i + "/Ball/" + j + "/Enter").gameObject.SetActive(true);
                    }
                }
            }
            numBorderGo.transform.position = new Vector3(sender.transform.parent.parent.position.x - 0.55f, sender.transform.position.y, 0);
            // Running total shown to the child. Hovering slot 3 of tube 2 gives (2 − 1) × 10 + 3 =
            // 13.
            numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = ((pp_int - 1) * 10 + int.Parse(sender.name)).ToString();
            numBorderGo.SetActive(true);
        }
        else if (sender.transform.parent == allBallGo.transform)
        {
        }
    }

    /// <summary>
    /// Plays the answer. It reads the chosen total from the label and hides tube parts beyond the
    /// choice. It then flies in either all real balls or the chosen number plus one, whichever is
    /// fewer, and gives visual feedback for too many, too few or exact before calling Finish.
    /// </summary>
    IEnumerator StartAnimation(GameObject sender)
    {
        m_duringAnimation = true;
        int s_num = int.Parse(numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text);
        int right_num = numArr[m_currentTest];

        int allOfTubeNum = 2;
        if (m_currentLevel == 0)
        {
            allOfTubeNum = 1;
        }

        for (int i = 1; i <= right_num; i++)
        {
            // Assumes loose balls are named 1 to right_num, as BuildSectionUI creates them.
            allBallGo.transform.Find(i + "/Enter").gameObject.SetActive(false);
            allBallGo.transform.Find(i.ToString()).GetComponent<BoxCollider2D>().enabled = false;
        }

        numBorderGo.SetActive(false);

        Transform pp_tf = sender.transform.parent.parent;
        for (int i = int.Parse(pp_tf.name) + 1; i <= allOfTubeNum; i++)
        {
            tubeGo.transform.Find(i.ToString()).gameObject.SetActive(false);
        }

        // When the choice stops partway through a tube, slots above it are hidden and the body is
        // scaled to slot/10 of its height. For slot 3 that is 0.3, and the "Up" cap is moved to
        // the new top.
        if (s_num % 10 != 0)
        {
            for (int i = int.Parse(sender.name) + 1; i <= 10; i++)
            {
                sender.transform.parent.Find(i.ToString()).gameObject.SetActive(false);
            }
            pp_tf.Find("Body").localScale = new Vector3(1, int.Parse(sender.name) / 10f, 0);
            pp_tf.Find("Up").position = new Vector3(pp_tf.Find("Up").position.x, pp_tf.Find("Body/Left").position.y + pp_tf.Find("Body/Left").GetComponent<SpriteRenderer>().bounds.size.y / 2f, 0);
        }

        // If the choice is at least the count, every ball goes in. Otherwise one more ball than
        // the choice is sent, as the overflow ball. Choosing 8 with 12 balls moves 9.
        int move_num;
        if (s_num >= right_num)
        {
            move_num = right_num;
        }
        else
        {
            move_num = s_num + 1;
        }
        for (int i = 1; i <= move_num; i++)
        {
            GameObject gg = allBallGo.transform.Find(i.ToString()).gameObject;
            gg.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
            SpriteRenderer js = gg.GetComponent<SpriteRenderer>();
            js.sortingOrder += 5;
            // Maps ball number to tube and slot: ball 13 goes to tube 2 slot 3, and ball 20 to
            // tube 2 slot 10 rather than slot 0.
            int tube_int = (i - 1) / 10 + 1;
            int ball_int = i % 10;
            if (ball_int == 0)
            {
                ball_int = 10;
            }

            // When the choice ends exactly at a tube's top, the next tube is hidden. So the
            // overflow ball (for example ball 11 after choosing 10) is sent to tube 1's cap and
            // slot 10 instead of into tube 2.
            if (s_num % 10 == 0 && s_num < right_num && i == move_num)
            {
                iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find((tube_int - 1) + "/Up").position.x, "y", tubeGo.transform.Find((tube_int - 1) + "/Up").position.y + 0.3f, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                gg.transform.position = new Vector3(tubeGo.transform.Find((tube_int - 1) + "/Up").position.x, tubeGo.transform.Find((tube_int - 1) + "/Up").position.y + 0.455f, 0);
                SpriteRenderer js2 = gg.GetComponent<SpriteRenderer>();
                js2.sortingOrder -= 5;
                iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find((tube_int - 1) + "/Ball/10").position.x, "y", tubeGo.transform.Find((tube_int - 1) + "/Ball/10").position.y + 0.455f, "easeType", "Linear", "speed", 5f));
            }
            else
            {
                iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find(tube_int + "/Up").position.x, "y", tubeGo.transform.Find(tube_int + "/Up").position.y + 0.3f, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.5f);
                gg.transform.position = new Vector3(tubeGo.transform.Find(tube_int + "/Up").position.x, tubeGo.transform.Find(tube_int + "/Up").position.y + 0.3f, 0);
                SpriteRenderer js2 = gg.GetComponent<SpriteRenderer>();
                js2.sortingOrder -= 5;
                iTween.MoveTo(gg, iTween.Hash("position", tubeGo.transform.Find(tube_int + "/Ball/" + ball_int).position, "easeType", "Linear", "speed", 5f));
            }
        }
        yield return new WaitForSeconds(1f);

        // Too many chosen: the empty chosen slots blink their "False" mark on, off, on, off at
        // 0.2-second steps. Choosing 9 with 7 balls blinks slots 8 and 9.
        if (s_num > right_num)
        {
            isMove = false;
            m_currentTestIsCorrect = false;

            bool appearFalse;
            for (int i = 0; i < 4; i++)
            {
                if (i % 2 == 0)
                {
                    appearFalse = true;
                }
                else
                {
                    appearFalse = false;
                }
                for (int j = move_num + 1; j <= s_num; j++)
                {
                    int tube_int = (j - 1) / 10 + 1;
                    int ball_int = j % 10;
                    if (ball_int == 0)
                    {
                        ball_int = 10;
                    }
                    tubeGo.transform.Find(tube_int + "/Ball/" + ball_int + "/False").gameObject.SetActive(appearFalse);
                }
                yield return new WaitForSeconds(0.2f);
            }
        }
        else if (s_num < right_num)
        {
            // Too few chosen: the overflow ball flashes red, tips over and drops to y = −3, and
            // turns back into a loose-ball sprite.
            isMove = true;
            m_currentTestIsCorrect = false;
            GameObject change_ball = allBallGo.transform.Find(move_num + "").gameObject;
            for (int i = 0; i < 4; i++)
            {
                if (i % 2 == 0)
                {
                    change_ball.GetComponent<SpriteRenderer>().color = Color.red;
                }
                else
                {
                    change_ball.GetComponent<SpriteRenderer>().color = Color.white;
                }
                yield return new WaitForSeconds(0.2f);
            }
            iTween.RotateTo(change_ball, iTween.Hash("z", 90, "easeType", "Linear", "time", 0.5f));
            iTween.MoveTo(change_ball, iTween.Hash("x", change_ball.transform.position.x - 0.37f, "y", change_ball.transform.position.y - 0.1f, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            iTween.MoveTo(change_ball, iTween.Hash("x", change_ball.transform.position.x - 0.5f, "y", -3f, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            change_ball.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Ball").GetComponent<SpriteRenderer>().sprite;
            change_ball.transform.eulerAngles = Vector3.zero;

            // Finds the leftmost of the balls that did not fit. The player is then placed at x =
            // −9 with its bottom level with that ball's bottom, and the middle beacon is set to
            // that ball's x.
            Vector3 mostLeft_p = change_ball.transform.position;
            for (int i = s_num + 1; i <= right_num; i++)
            {
                if (mostLeft_p.x > allBallGo.transform.Find(i + "").position.x)
                {
                    mostLeft_p = allBallGo.transform.Find(i + "").position;
                }
            }
            p_player.transform.position = new Vector3(-9, mostLeft_p.y - Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y / 2f + p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2f, 0f);
            p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x, 0, 0);
        }
        else
        {
            m_currentTestIsCorrect = true;
        }
        yield return new WaitForSeconds(0.5f);
        Finish();
    }

    /// <summary>
    /// Success raises the test index and passes progress as a fraction, for example 3 of 7 gives
    /// 0.43. Failure leaves m_currentTest unchanged, so the same count is used when the test is
    /// built again.
    /// </summary>
    void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            m_currentTest++;
            float p_playerP = (float)m_currentTest / (float)m_maxTest;
            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(p_playerP);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();
            // Only when too many were chosen. The second assignment wins, so the player ends at
            // the left beacon's position.
            if (!isMove)
            {
                p_player.transform.position = p_beaconMiddle.transform.position;
                p_player.transform.position = p_beaconLeft.transform.position;
            }

        }
    }

    /// <summary>
    /// Waits one second before handing control to OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1f);
        OnTestFinished();

    }

    void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Rebuilds for the current m_currentTest. Destroying parentGo removes all tubes, balls and the
    /// label, so nothing from the previous attempt remains.
    /// </summary>
    protected override void NewTest()
    {
        Destroy(parentGo);
        BuildSectionUI();
    }

    /// <summary>
    /// Ignored while the animation runs. Otherwise it clears any tablet slot highlight and hides
    /// the confirm button, then rebuilds the same test with new ball positions.
    /// </summary>
    void RedoCurrentTest()
    {
        if (m_duringAnimation)
        {
            return;
        }

        if (m_confirmedResult)
        {
            MouseExit(m_confirmedResult);
        }

		ChangeiOSConfirmButton(false);

        m_currentTestIsCorrect = false;
        NewTest();
    }

    /*
    * Test functions
    */

    void InitBarrier()
    {
      
    }
}
