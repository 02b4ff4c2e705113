/*
 * Runs a counting section of seven tests. In each test, between 1 and 20 loose balls are dropped
 * at random spots that do not overlap, and the player picks a height on two ten-segment tubes to
 * say how many balls there are. Start loads the prefab, draws every count and builds the scene
 * under one root object. NewTest destroys that root and rebuilds it for the current test. Pointer
 * events reach MouseEnter, MouseDown and MouseExit: hovering a tube segment lights the segments
 * below it and shows the number, and clicking it runs StartAnimation, which fills the tubes, plays
 * an overshoot or undershoot effect and hands the result to Finish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NumbersToTwentyAlienCaptureManager : SectionManager
{
    /// <summary>
    /// Root of everything built for one test, so destroying it in NewTest clears the whole test
    /// scene at once.
    /// </summary>
    GameObject parentGo;
    /// <summary>
    /// tubeGo holds tubes named "1" and "2", each with segments Ball/1 to Ball/10, and allBallGo
    /// holds loose balls named "1" to "n". The handlers find children through these names.
    /// </summary>
    GameObject buttonGo, allBallGo, tubeGo, numBorderGo;

    /// <summary>
    /// Tests per section; it also sizes numArr and is the divisor of the progress value in Finish.
    /// </summary>
    int m_maxTest = 7;

    /// <summary>
    /// StartAnimation sets it false on an overshoot and true on an undershoot; Finish moves the
    /// player back only when it is false.
    /// </summary>
    bool isMove;//指示，标记左上移动还是右下移动

    /// <summary>
    /// Filled once in InitGameVariables, so redoing a test rebuilds it with the same count.
    /// </summary>
    int[] numArr;//1~20的随机数数组

    /// <summary>
    /// Index into numArr; only a correct answer advances it.
    /// </summary>
    private int m_currentTest;

    private bool m_currentTestIsCorrect;
    /// <summary>
    /// True while StartAnimation runs; MouseActions and RedoCurrentTest return early on it, so no
    /// second pick or rebuild can start mid-animation.
    /// </summary>
    private bool m_duringAnimation;
    /// <summary>
    /// Object last entered or pressed; on tablets a ball's "up" only counts when it matches this.
    /// </summary>
    private GameObject m_obj;

    private int m_currentLevel;
    private GameObject Section_Prefab;

    private GameObject m_iOSConfirmButton;

    /// <summary>
    /// Tablet only: the tube segment picked last, which the confirm button submits to MouseDown.
    /// </summary>
    private GameObject m_confirmedResult;

    private void Start()
    {
        // The bundle must be loaded and numArr filled before BuildSectionUI, because that method
        // reads Section_Prefab and numArr[m_currentTest].
        BuildCommonUI();
        LoadAssetBundle();
        InitAllfont();
        InitGameVariables();
        this.m_currentTest = 0;
        BuildSectionUI();
    }

    private void Update()
    {

    }

    // General Initialization functions common to all instructions controllers
    protected override void LoadAssetBundle()
    {
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
    }

    protected override void InitGameVariables()
    {
        m_currentLevel = GameController.Instance.currentLevel;

        numArr = new int[m_maxTest];

        for (int i = 0; i < m_maxTest; i++)
        {
            // Integer Random.Range excludes its upper bound, so each count is 1 to 20.
            numArr[i] = Random.Range(1, 21);
        }
    }

    // Set appropriate language fonts
    private void InitAllfont()
    {
        Font fonts = ResourceManager.Instance.defaultChineseFont;
    }

    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }

    protected override void BuildSectionUI()
    {
        p_player.transform.position = new Vector3(-9f, -3.04f, 0);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section2_Bg");

        // Reset on every build, because NewTest calls this method again for each test.
        m_duringAnimation = false;
        m_obj = null;
        isMove = true;


        parentGo = new GameObject("Parent");

        //让小怪的滑道Barbg.
        GameObject barBgGo = Object.Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
        barBgGo.transform.position = new Vector3(0, 5.625f, 0);
        barBgGo.name = "BarBg";
        barBgGo.transform.parent = parentGo.transform;

        //让小怪身体.
        tubeGo = new GameObject("AllTube");
        tubeGo.transform.parent = parentGo.transform;

        float distance_center = 1.5f;
        int tube_num = 2;

        // With distance_center 1.5 and two tubes, distance_avg = 3 / 3 = 1, which puts the tubes
        // at x = -0.5 and x = 0.5.
        float distance_avg = distance_center * 2 / (tube_num + 1);


        for (int i = 1; i <= tube_num; i++)
        {
            //让滑道Tube克隆体.
            GameObject tubeClone = Object.Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
            // The tube's name is its index; MouseEnter and StartAnimation parse it with int.Parse.
            tubeClone.name = "" + i;
            tubeClone.transform.position = new Vector3(-distance_center + distance_avg * i, 2.2f, 0);
            tubeClone.transform.parent = tubeGo.transform;
        }

        //让小球Tip里数字的容器.
        numBorderGo = Object.Instantiate(Section_Prefab.transform.Find("NumBorder").gameObject);
        numBorderGo.transform.parent = parentGo.transform;
        numBorderGo.SetActive(false);

        //让所有小球的父容器.
        allBallGo = new GameObject("AllBall");
        allBallGo.transform.parent = parentGo.transform;

        List<GameObject> allBallList = new List<GameObject>();
        // One loose ball per unit of the count, named "1" to "n" in order; StartAnimation moves
        // them by these names.
        for (int i = 0; i < numArr[m_currentTest]; i++)
        {
            GameObject ballClone = Object.Instantiate(Section_Prefab.transform.Find("Ball").gameObject);
            ballClone.transform.parent = allBallGo.transform;
            ballClone.name = "" + (i + 1);

            allBallList.Add(ballClone);
        }
        // The x range is -5 to 7 and the y range is -5 to -1.5.
        RandomTarget(allBallList, new Vector2(-5f, 7f), new Vector2(-5f, -1.5f));

    }


    //让小球不重叠
    private void RandomTarget(List<GameObject> Ist, Vector2 Pos_x, Vector2 Pos_y)
    {
        //让一个数组包含小球的x坐标
        float[] x_Arr = new float[Ist.Count];
        //让一个数组包含小球的y坐标
        float[] y_Arr = new float[Ist.Count];

        // Rejection sampling: each ball draws random points until one is not within the ball's own
        // rendered size plus 0.2 of an earlier ball on both axes at once. Closeness on only one
        // axis is accepted, and the first ball takes its first draw. For example, with a ball 0.8
        // wide, a point is rejected when it lies within 1.0 of an earlier ball in x and is also
        // close to that ball in y.
        bool flag = false;
        for (int i = 0; i < Ist.Count; i++)
        {
            flag = true;
            while (flag)
            {
                bool add = true;
                bool add_x = true;
                bool add_y = true;
                float temp_x = Random.Range(Pos_x.x, Pos_x.y);
                float temp_y = Random.Range(Pos_y.x, Pos_y.y);
                if (i == 0)
                {
                    x_Arr[i] = temp_x;
                    y_Arr[i] = temp_y;
                    flag = false;
                }
                else if (i > 0)
                {
                    for (int k = 0; k < i; k++)
                    {
                        if ((x_Arr[k] + Ist[i].GetComponent<Renderer>().bounds.size.x + 0.2f) >= temp_x &&
                            (x_Arr[k] - Ist[i].GetComponent<Renderer>().bounds.size.x - 0.2f) <= temp_x)
                        {
                            add_x = false;
                        }
                        if ((y_Arr[k] + Ist[i].GetComponent<Renderer>().bounds.size.y + 0.2f) >= temp_y &&
                            (y_Arr[k] - Ist[i].GetComponent<Renderer>().bounds.size.y - 0.2f) <= temp_y)
                        {
                            add_y = false;
                        }
                        if (add_x == false && add_y == false)
                        {
                            add = false;
                            break;
                        }
                        // Reset so each earlier ball is judged on its own and not on misses
                        // carried over from another ball.
                        add_x = true;
                        add_y = true;
                    }
                }

                if (add)
                {
                    x_Arr[i] = temp_x;
                    y_Arr[i] = temp_y;
                    flag = false;
                }
            }
        }

        //往列表中的小球中放置x,y值
        for (int i = 0; i < Ist.Count; i++)
        {
            // Positions are applied only after all are chosen; the bounds size used above does not
            // depend on position.
            Ist[i].transform.position = new Vector3(x_Arr[i], y_Arr[i], 0);
        }

    }

    /// <summary>
    /// A loose ball is marked on "up" only if it is the ball pressed on "down". A tube segment is
    /// only previewed on "enter" or "down" and is submitted when the confirm button is pressed.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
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
                m_obj = null;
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
                    // Clears the earlier preview's highlight before showing the new one.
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
                // Submits the remembered segment; for a segment, MouseDown starts the animation.
                MouseDown(m_confirmedResult);
                ChangeiOSConfirmButton(false);
            }
        }
    }

    protected override void MouseActions(GameObject sender, string eventString)
    {
        // Returns before the base handler sees the event, so the redo button is dead during the
        // animation too.
        if (m_duringAnimation)
        {
            return;
        }
        base.MouseActions(sender, eventString);

        if (p_blocked)
        {
            return;
        }

        if (sender == p_redo && eventString == "down"){
            RedoCurrentTest();
        }

        // Status bar children are handled only by the base class.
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
            if (eventString == "enter")
            {
                MouseEnter(sender);
            }
            else if (eventString == "down")
            {
                MouseDown(sender);
            }
            else if (eventString == "up"){
            }
            else
            {
                // Any event other than enter, down or up is treated as leaving the object.
                MouseExit(sender);
            }
        }
    }

    private void MouseDown(GameObject sender)
    {
        // A tube segment's chain of parents is segment, then Ball, then tube, then AllTube, so
        // this test separates segments from loose balls, whose parent is allBallGo.
        if (sender.transform.parent.parent.parent == tubeGo.transform)
        {
            StartCoroutine(StartAnimation(sender));

        }
        else if (sender.transform.parent == allBallGo.transform)
        {
            // Shows the ball's Enter mark and turns off its collider, so a counted ball can't be
            // clicked again.
            sender.transform.Find("Enter").gameObject.SetActive(true);
            sender.transform.GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    private void MouseExit(GameObject sender)
    {
        m_obj = null;

        // Clears the same set MouseEnter lit: all ten segments of earlier tubes and this tube's
        // segments up to the one hovered.
        if (sender.transform.parent.parent.parent == tubeGo.transform)
        {
            int num1 = int.Parse(sender.transform.parent.parent.name);
            for (int i = 1; i <= num1; i++)
            {

                if (i != num1)
                {
                    for (int j = 1; j <= 10; j++)
                    {
                        tubeGo.transform.Find(i + "/Ball/" + j + "/Enter").gameObject.SetActive(false);
                    }
                }
                else
                {
                    for (int k = 1; k <= int.Parse(sender.name); k++)
                    {
                        tubeGo.transform.Find(i + "/Ball/" + k + "/Enter").gameObject.SetActive(false);
                    }
                }

            }
            numBorderGo.SetActive(false);
        }
        else if (sender.transform.parent == allBallGo.transform)
        {
        }
    }

    private void MouseEnter(GameObject sender)
    {
        m_obj = sender;

        if (sender.transform.parent.parent.parent == tubeGo.transform)//小怪的胖瘦
        {
            // All 20 segments are cleared first, because the previous hover may have lit more than
            // this one.
            int allnum = 2;
            for (int i = 1; i <= allnum; i++)
            {
                for (int j = 1; j <= 10; j++)
                {
                    tubeGo.transform.Find(i + "/Ball/" + j + "/Enter").gameObject.SetActive(false);
                }
            }

            int num1 = int.Parse(sender.transform.parent.parent.name);
            for (int i = 1; i <= num1; i++)
            {

                if (i != num1)
                {
                    for (int j = 1; j <= 10; j++)
                    {
                        tubeGo.transform.Find(i + "/Ball/" + j + "/Enter").gameObject.SetActive(true);
                    }
                }
                else
                {
                    for (int k = 1; k <= int.Parse(sender.name); k++)
                    {
                        tubeGo.transform.Find(i + "/Ball/" + k + "/Enter").gameObject.SetActive(true);
                    }
                }

            }

            //让小怪指针伸出的那个Tip向下移动.
            numBorderGo.transform.position = new Vector3(sender.transform.parent.parent.position.x - 0.55f,
                                                        sender.transform.position.y, 0);
            // For tube "2" and segment "3" the shown number is (2 - 1) * 10 + 3 = 13.
            // StartAnimation reads this text back as the player's answer.
            numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = "" + ((num1 - 1) * 10 + int.Parse(sender.name));
            numBorderGo.SetActive(true);
        }
        else if (sender.transform.parent == allBallGo.transform)
        {
		}
	}

	// Do action upon player mouse-up
	private IEnumerator StartAnimation(GameObject sender)
    {

        // The coroutine freezes input, shapes the tubes to the answer, moves balls into slots one
        // by one, then plays the overshoot or undershoot effect before calling Finish.
        m_duringAnimation = true;
        // The answer comes from the tip text, so MouseEnter must have run on this segment first.
        int s_num = int.Parse(numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text);
        Transform pp_tf = sender.transform.parent.parent;
        //让所有右边小球的白色框框都设置为fals.
        int right_num = numArr[m_currentTest];
        int allOfTubeNum = 2;

        for (int i = 1; i <= right_num; i++)
        {
            allBallGo.transform.Find(i + "/Enter").gameObject.SetActive(false);
            // Loose balls lose their marks and colliders, so none can be clicked during or after
            // the animation.
            allBallGo.transform.Find(i + "").gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }


        //隐藏背景边框.
        numBorderGo.SetActive(false);

        //让滑道的miao部消失.
        for (int i = int.Parse(pp_tf.name) + 1; i <= allOfTubeNum; i++)
        {
            // Hides the tubes above the chosen one; a pick in tube 1 hides tube 2.
            tubeGo.transform.Find(i + "").gameObject.SetActive(false);
        }

        //让滑道里Ball的miao部消失.
        if (s_num % 10 != 0)
        {
            // For a pick of 13 this hides segments 4 to 10 of tube 2. Body is then scaled to 0.3
            // high, and Up is placed at Body/Left's centre plus half its rendered height. A
            // multiple of 10 leaves the tube full.
            for (int i = int.Parse(sender.name) + 1; i <= 10; i++)
            {
                sender.transform.parent.Find("" + i).gameObject.SetActive(false);
            }

            //让小怪的View部分改变大小.
            pp_tf.Find("Body").localScale = new Vector3(1f, int.Parse(sender.name) / 10f, 0);

            //改变小怪的Ball的Up部分的位置.
            pp_tf.Find("Up").position = new Vector3(pp_tf.Find("Up").position.x,
                pp_tf.Find("Body/Left").position.y + (pp_tf.Find("Body/Left").GetComponent<SpriteRenderer>().bounds.size.y / 2),
                0);
        }

        //移动小球.
        int move_num = 1;

		// All balls move when the answer is at least the count. Otherwise s_num + 1 balls move,
		// one more than fits; for a count of 15 and a pick of 12, balls 1 to 13 move.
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
            GameObject moveBall = allBallGo.transform.Find("" + i).gameObject;

            //设置小球的状态为Ball.
            moveBall.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;

            //让小球成为不透明层.
            SpriteRenderer sprite_temp = moveBall.GetComponent<SpriteRenderer>();
            // Drawn five orders higher while flying to the top, then lowered back before dropping
            // into its slot.
            sprite_temp.sortingOrder += 5;

            // Maps a ball to a tube and slot: ball 13 goes to tube 2, slot 3, and ball 10 to tube
            // 1, slot 10.
            int x_temp = (i - 1) / 10 + 1;
            int y_temp = i % 10;
            if (y_temp == 0)
            {
                y_temp = 10;
            }

            // When the pick fills whole tubes and is short, the extra ball would map to the tube
            // above, which was hidden. For a pick of 10, ball 11 instead goes to tube 1's top and
            // rests 0.455 above slot 10.
            if (s_num % 10 == 0 && s_num < right_num && i == move_num)
            {
                iTween.MoveTo(moveBall, iTween.Hash("x", tubeGo.transform.Find((x_temp - 1).ToString() + "/Up").position.x,
                                                    "y", tubeGo.transform.Find((x_temp - 1).ToString() + "/Up").position.y + 0.3f,
                                                    "easeType", "Linear",
                                                    "time", .5f));
                yield return new WaitForSeconds(0.5f);
                moveBall.transform.position = new Vector3(tubeGo.transform.Find((x_temp - 1).ToString() + "/Up").position.x,
                                                          tubeGo.transform.Find((x_temp - 1).ToString() + "/Up").position.y + 0.455f,
                                                          0);
                //让小球成为不透明层.
                SpriteRenderer sprite_temp1 = moveBall.GetComponent<SpriteRenderer>();
                sprite_temp1.sortingOrder -= 5;

                iTween.MoveTo(moveBall, iTween.Hash("x", tubeGo.transform.Find((x_temp - 1).ToString() + "/Ball/10").position.x,
                                                  "y", tubeGo.transform.Find((x_temp - 1).ToString() + "/Ball/10").position.y + 0.455f,
                                                  "easeType", "Linear",
                                                  "speed", 5f));

            }
            else
            {
                iTween.MoveTo(moveBall, iTween.Hash("x", tubeGo.transform.Find(x_temp + "/Up").position.x,
                                                    "y", tubeGo.transform.Find(x_temp + "/Up").position.y + 0.3f,
                                                    "easeType", "Linear",
                                                    "time", .5f));

                yield return new WaitForSeconds(0.5f);

                // Snapped to the top point before the drop, which is speed-based rather than
                // timed.
                moveBall.transform.position = new Vector3(tubeGo.transform.Find(x_temp + "/Up").position.x,
                                                          tubeGo.transform.Find(x_temp + "/Up").position.y + 0.3f,
                                                          0);
                SpriteRenderer sprite_temp1 = moveBall.GetComponent<SpriteRenderer>();
                sprite_temp1.sortingOrder -= 5;
                iTween.MoveTo(moveBall, iTween.Hash("position", tubeGo.transform.Find(x_temp + "/Ball/" + y_temp).position,
                                                "easeType", "Linear",
                                                "speed", 5f));
            }
        }

        // Gives the last speed-based drops time to land before the result is shown.
        yield return new WaitForSeconds(1);

        // Overshoot: the empty slots from move_num + 1 to s_num show their False marks on, off,
        // on, off, 0.2 s apart, so they end hidden.
        if (s_num > right_num)
        {
            isMove = false;

            m_currentTestIsCorrect = false;

            for (int k = 0; k < 4; k++)
            {
                bool appearFalse;
                if (k % 2 == 0)
                {
                    appearFalse = true;
                }
                else
                {
                    appearFalse = false;
                }

                for (int i = move_num + 1; i <= s_num; i++)
                {
                    int x_temp = (i - 1) / 10 + 1;
                    int y_temp = i % 10;
                    if (y_temp == 0)
                    {
                        y_temp = 10;
                    }

                    tubeGo.transform.Find(x_temp + "/Ball/" + y_temp + "/False").gameObject.SetActive(appearFalse);
                }

                yield return new WaitForSeconds(0.2f);
            }
        }
        else if (s_num < right_num)
        {
            isMove = true;

            m_currentTestIsCorrect = false;
            // Undershoot: ball move_num, the first that does not fit, flashes red and white ending
            // white, tips over, falls to y = -3, and gets the loose-ball sprite back.
            GameObject change_ball = allBallGo.transform.Find("" + (move_num)).gameObject;

            //让问题球闪烁几下.
            for (int i = 0; i < 4; i++)
            {
                if (i % 2 == 0)
                {
                    change_ball.gameObject.GetComponent<SpriteRenderer>().color = Color.red;
                }
                else
                {
                    change_ball.gameObject.GetComponent<SpriteRenderer>().color = Color.white;
                }
                yield return new WaitForSeconds(0.2f);
            }

            //让问题球翻转一下.
            iTween.RotateTo(change_ball, iTween.Hash("z", 90, "easeType", "Linear", "time", 0.5f));

            iTween.MoveTo(change_ball, iTween.Hash("x", change_ball.transform.position.x - 0.37f,
                                                    "y", change_ball.transform.position.y - 0.1f,
                                                    "easeType", "Linear",
                                                    "time", .5f));

            yield return new WaitForSeconds(0.5f);


            iTween.MoveTo(change_ball, iTween.Hash("x", change_ball.transform.position.x - 0.5f,
                                                    "y", -3f,
                                                    "easeType", "Linear",
                                                    "time", .5f));
            yield return new WaitForSeconds(0.5f);

            change_ball.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Ball").GetComponent<SpriteRenderer>().sprite;
            change_ball.transform.eulerAngles = Vector3.zero;

            //找到最左边的球.
            Vector3 mostLeft_p = change_ball.transform.position;

            // Finds the leftmost ball not in a tube: the fallen ball or any of the unmoved balls
            // s_num + 2 to count.
            for (int i = s_num + 1; i <= right_num; i++)
            {
                if (mostLeft_p.x > allBallGo.transform.Find(i.ToString()).position.x)
                {
                    mostLeft_p = allBallGo.transform.Find(i.ToString()).position;
                }
            }

            // The player goes to x = -9 with its bottom edge level with that ball's bottom, using
            // half of each sprite's height; the middle beacon moves to that ball's x.
            p_player.transform.position = new Vector3(-9, mostLeft_p.y -
                                                    Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y / 2 +
                                                    p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);

            p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x, 0, 0);
        }
        else
        {
            // Only an exact match is correct.
            m_currentTestIsCorrect = true;
        }

        yield return new WaitForSeconds(0.5f);
        Finish();
    }

    // Finish actions after correct or incorrect results
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
            this.m_currentTest++;

            // After the third correct test this is 3 / 7, about 0.43.
            float statusBarTargetValue = (float)m_currentTest / m_maxTest;

            UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(statusBarTargetValue);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();

            if (!isMove)
            {
                // Only after an overshoot; the second assignment wins, so the player ends at the
                // left beacon.
                p_player.transform.position = p_beaconMiddle.transform.position;
                p_player.transform.position = p_beaconLeft.transform.position;
            }
        }
        
    }

    /// <summary>
    /// Waits one second, then calls the base OnTestFinished.
    /// </summary>
    private IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1);
        OnTestFinished();
    }

    private void UpdatePlayerOnFailure()
    {
        // Only forwards to the base implementation; Finish calls it through this method.
        base.UpdatePlayerOnFailure();
    }

    protected override void NewTest()
    {
        // The whole test scene goes with its root, so BuildSectionUI starts from the prefab again.
        GameObject.Destroy(parentGo);
        BuildSectionUI();
    }

    private void RedoCurrentTest(){
        if (m_duringAnimation)
        {
            return;
        }
        // Removes the tablet preview highlight before the scene is rebuilt.
        if (m_confirmedResult){
            MouseExit(m_confirmedResult);
        }
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        // numArr is not redrawn, so the redone test keeps the same ball count.
        NewTest();
    }

    private void InitBarrier()
    {
    }
}
