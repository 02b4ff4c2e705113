/*
 * Runs a counting exercise. Balls are scattered on the ground; in "Ten" tests some of them come as
 * pre-filled tubes of ten. The learner answers by picking a slot in a row of ten-slot tubes, and
 * that slot stands for the count up to it. Start loads the prefab, draws seven target numbers and
 * builds the scene under parentGo. MouseActions routes desktop or tablet input: hovering a tube
 * ball highlights the running count and writes it into numBorderGo's TextMesh. Clicking starts
 * StartAnimation, which reads that text back, pours groups and balls into the tubes, flags an
 * over- or under-count and calls Finish. When m_currentLevel is above 1, OneChangeToTen first lets
 * the learner bundle loose balls into groups of ten, kept in tens_RightList and poured before the
 * loose balls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vectrosity;

/// <summary>
/// Relies on SectionManager for p_player, p_assetBundle, the beacons, the status bar and the
/// success and failure updates. This class supplies the layout, the input routing and the answer
/// checking through its overrides.
/// </summary>
public class AlienCaptureWithTensManager : SectionManager
{
    /// <summary>
    /// Number of tests in a round. It sizes numArr and typeArr and is the divisor of the progress
    /// fraction in Finish, so a correct third test reports 3/7.
    /// </summary>
    private int m_maxTest = 7;
    private GameObject parentGo;
    private GameObject buttonGo;
    private GameObject allBallGo;
    private GameObject tubeGo;
    private GameObject numBorderGo;
    private GameObject whiteBgGo;
    /// <summary>
    /// Groups of ten built by OneChangeToTen, in build order. Group k holds the balls named k*10+1
    /// to k*10+10 as direct children, which is how StartAnimation finds them by name.
    /// </summary>
    List<GameObject> tens_RightList;
    /// <summary>
    /// Read by Finish after a wrong answer. StartAnimation clears it when nothing is left on the
    /// ground for the player to be placed beside, and Finish then puts the player at p_beaconLeft.
    /// </summary>
    private bool isMove;
	/// <summary>
	/// Target count for each test, indexed by m_currentTest.
	/// </summary>
	private int[] numArr;
    /// <summary>
    /// Holds "Ten" or "One" for each test. "Ten" scatters pre-filled tubes of ten plus up to nine
    /// loose balls; "One" scatters every ball loose.
    /// </summary>
    private string[] typeArr;

    private int m_currentTest;
    private bool m_currentTestIsCorrect;
    /// <summary>
    /// Set at the start of both coroutines, and MouseActions and RedoCurrentTest ignore input while
    /// it is set. OneChangeToTen clears it when it ends; StartAnimation leaves it set until the
    /// next BuildSectionUI resets it.
    /// </summary>
    private bool m_duringAnimation;
    private int m_currentLevel;
    /// <summary>
    /// Object last pressed or hovered. On tablets a release only counts as a click when it lands on
    /// this same object.
    /// </summary>
    private GameObject m_obj;
    private GameObject Section_Prefab;
    private GameObject m_iOSConfirmButton;
    /// <summary>
    /// Tablet selection that waits for the confirm button; MouseDown is applied to it only when
    /// that button is pressed.
    /// </summary>
    private GameObject m_confirmedResult;

	private void Start()
	{
        // The order matters. Section_Prefab must be loaded, and numArr, typeArr and m_currentLevel
        // filled, before BuildSectionUI clones prefab parts and indexes the arrays with
        // m_currentTest.
        base.BuildCommonUI();
		LoadAssetBundle();
        InitAllfont();

        InitGameVariables();
        m_currentTest = 0;
        BuildSectionUI();
	}

    private void Update()
    {

    }
	
	protected override void LoadAssetBundle()
	{
        // Every object built below is cloned from children of this prefab, found by name, so those
        // child names must exist in the bundle.
        Section_Prefab = p_assetBundle.LoadAsset<GameObject>("Section2_Prefab");
	}

    protected override void InitGameVariables()
	{
        // The level picks both the number range and the test type below, as well as the tube count
        // and layout in BuildSectionUI.
        m_currentLevel = GameController.Instance.currentLevel;

		numArr = new int[m_maxTest];
        typeArr = new string[m_maxTest];
        for (int i = 0; i < m_maxTest; i++)
        {
            // Random.Range with ints excludes its upper bound. Level 0 therefore draws 1 to 20,
            // and every other level draws 21 to 50.
            if (m_currentLevel == 0)
            {
                numArr[i] = Random.Range(1, 21);
                typeArr[i] = "Ten";
            }
            else if (m_currentLevel == 1)
            {
                numArr[i] = Random.Range(21, 51);
                typeArr[i] = "Ten";
            }
            else if (m_currentLevel == 2)
            {
                numArr[i] = Random.Range(21, 51);
                typeArr[i] = "One";
            }
            else
            {
                numArr[i] = Random.Range(21, 51);
                typeArr[i] = "One";
            }
			
            // Re-rolls until a number differs from the one before it, so two tests in a row never
            // repeat. Numbers further apart may still repeat.
            if (i > 0)
            {
                while (numArr[i] == numArr[i - 1])
                {
                    if (m_currentLevel == 0)
                    {
                        numArr[i] = Random.Range(1, 21);
                        typeArr[i] = "Ten";
                    }
                    else if (m_currentLevel == 1)
                    {
                        numArr[i] = Random.Range(21, 51);
                        typeArr[i] = "Ten";
                    }
                    else if (m_currentLevel == 2)
                    {
                        numArr[i] = Random.Range(21, 51);
                        typeArr[i] = "One";
                    }
                    else
                    {
                        numArr[i] = Random.Range(21, 51);
                        typeArr[i] = "One";
                    }
                }
            }
        }
	}

    private void InitAllfont()
    {
        Font f = ResourceManager.Instance.defaultChineseFont;
    }

    private void InitiOSConfirmButton(Vector3 pos, Vector3 scale)
    {
    }
    
    /// <summary>
    /// Builds one test's scene under parentGo so that NewTest can throw it away with a single
    /// Destroy. It places the bar, the optional tens panel, the answer tubes, the hidden count
    /// label and the scattered balls for numArr[m_currentTest].
    /// </summary>
    protected override void BuildSectionUI()
	{
        //player
        p_player.transform.position = new Vector3(-9, -3.04f, 0.00f);
        // Sorting order 99 draws the player above the balls and tubes.
        p_player.transform.GetComponent<SpriteRenderer>().sortingOrder = 99;
        //背景
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = p_assetBundle.LoadAsset<Sprite>("Section3_Bg");

        // Resets the per-test state. This clears the animation lock that StartAnimation leaves
        // set, and starts a new, empty list of tens groups.
        m_duringAnimation = false;
        m_obj = null;
        tens_RightList = new List<GameObject>();
        isMove = true;

        parentGo = new GameObject("Parent");
        GameObject BarBg = Instantiate(Section_Prefab.transform.Find("BarBg").gameObject);
        // Above level 1 the bar is moved up to y 5.625 to make room for the tens panel.
        if (m_currentLevel > 1)
        {
            BarBg.transform.position = new Vector3(0, 5.625f, 0);
        }
        BarBg.name = "BarBg";
        BarBg.transform.parent = parentGo.transform;
        whiteBgGo = Instantiate(Section_Prefab.transform.Find("WhiteBg").gameObject);
        // The white panel, with its tube button, exists only when m_currentLevel is above 1. Those
        // are the same levels that get "One" tests.
        if (m_currentLevel > 1)
        {
            whiteBgGo.transform.position = new Vector3(4.9f, 2.25f, 0);
            whiteBgGo.transform.parent = parentGo.transform;

            GameObject Tube_l = Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
            Tube_l.name = "Tens_Button";
            // The button's own ball colliders are turned off so that the single collider added on
            // the tube catches the whole click. OnMouseAction then reports it with the tube as
            // sender.
            for (int i = 1; i <= 10; i++)
            {
                Tube_l.transform.Find("Ball/" + i).GetComponent<BoxCollider2D>().enabled = false;
            }
            Tube_l.AddComponent<BoxCollider2D>();
            Tube_l.AddComponent<OnMouseAction>();
            Tube_l.transform.localScale = new Vector3(0.45f, 0.45f, 0);
            Tube_l.transform.position = new Vector3(7.6f, 1, 0);
            Tube_l.transform.Find("Body/Left").localScale = new Vector3(1.5f, 1, 1);
            Tube_l.transform.Find("Body/Right").localScale = new Vector3(1.5f, 1, 1);
            Tube_l.transform.Find("TextPic").gameObject.SetActive(true);

            // The button ends up as a child of whiteBgGo. MouseDown recognises it by that parent
            // and starts OneChangeToTen.
            Tube_l.transform.parent = whiteBgGo.transform;
        }
        else
        {
            // Below level 2 the panel is only hidden.
            whiteBgGo.SetActive(false);
        }

        tubeGo = new GameObject("AllTube");
        tubeGo.transform.parent = parentGo.transform;
        // Level 0 has 2 tubes, so it can count up to 20. Any level from 1 up has 5 tubes, so it
        // can count up to 50. These match the number ranges drawn in InitGameVariables.
        int tube_num = 2;
        if (m_currentLevel == 1 || m_currentLevel == 2)
        {
            tube_num = 5;
        }
        else if (m_currentLevel > 2)
        {
            tube_num = 5;
        }
        // The tubes are spaced evenly across a width of tube_num/2. With 2 tubes the width is 1
        // and the step is 2/3, giving x of -0.33 and 0.33. With 5 tubes the width is 2.5 and the
        // step is 5/6.
        float tube_width = 1 * tube_num / 2f;
        float p_x = tube_width * 2 / (tube_num + 1);
        // Above level 1 the row starts at -5 (x -4.17 to -0.83), leaving the right side for the
        // tens panel. Otherwise it is centred on 0.
        if (m_currentLevel > 1)
        {
            for (int i = 1; i <= tube_num; i++)
            {
                GameObject gg = Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
                // Tubes are named "1", "2", … so the mouse handlers can turn a tube name and a
                // slot name into a count.
                gg.name = i.ToString();
                gg.transform.position = new Vector3(-5 + p_x * i, 2.2f, 0);
                gg.transform.parent = tubeGo.transform;
            }
        }
        else
        {
            for (int i = 1; i <= tube_num; i++)
            {
                GameObject gg = Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
                gg.name = i.ToString();
                gg.transform.position = new Vector3(-tube_width + p_x * i, 2.2f, 0);
                gg.transform.parent = tubeGo.transform;
            }
        }

        // Floating label that shows the hovered count. StartAnimation parses its text as the
        // learner's answer.
        numBorderGo = Instantiate(Section_Prefab.transform.Find("NumBorder").gameObject);
        numBorderGo.transform.parent = parentGo.transform;
        numBorderGo.SetActive(false);

        allBallGo = new GameObject("AllBall");
        allBallGo.transform.parent = parentGo.transform;
        List<GameObject> L_List = new List<GameObject>();
        // In a "One" test each ball is named by its index 1..n. OneChangeToTen and StartAnimation
        // look balls up by these numbers.
        if (typeArr[m_currentTest] == "One")
        {
            for (int i = 0; i < numArr[m_currentTest]; i++)
            {
                GameObject gg = Instantiate(Section_Prefab.transform.Find("Ball").gameObject);
                gg.transform.parent = allBallGo.transform;
                gg.name = (i + 1).ToString();
                L_List.Add(gg);
            }
        }
        else
        {
            // In a "Ten" test each full ten becomes a tube named "10", "20", …. Its balls have
            // their colliders turned off and their sprite swapped, so the tube reads as one item.
            // For 34 this gives tubes 10, 20 and 30, plus loose balls 1 to 4.
            for (int i = 0; i < numArr[m_currentTest] / 10; i++)
            {
                GameObject gg = Instantiate(Section_Prefab.transform.Find("Tube").gameObject);
                gg.transform.Find("TextPic").gameObject.SetActive(true);
                for (int j = 1; j <= 10; j++)
                {
                    GameObject gg_ball = gg.transform.Find("Ball/" + j).gameObject;
                    gg_ball.GetComponent<BoxCollider2D>().enabled = false;
                    gg_ball.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
                    gg_ball.GetComponent<SpriteRenderer>().sortingOrder = 8;
                }
                gg.transform.parent = allBallGo.transform;
                gg.name = ((i + 1) * 10).ToString();
                L_List.Add(gg);
            }
            // At most nine loose balls remain, so their names 1 to 9 never clash with the tens
            // names.
            for (int i = 0; i < numArr[m_currentTest] % 10; i++)
            {
                GameObject gg = Instantiate(Section_Prefab.transform.Find("Ball").gameObject);
                gg.transform.parent = allBallGo.transform;
                gg.name = (i + 1).ToString();
                L_List.Add(gg);
            }
        }
        // Scatters every item over x -7 to 7 and y -6 to -0.6.
        RandomTarget(L_List, new Vector2(-7f, 7f), new Vector2(-6F, -0.6F));
    }

    /// <summary>
    /// Picks a random spot for each item in turn. A spot is retried until it does not overlap any
    /// item already placed, and positions are applied only after all have been chosen. Nothing caps
    /// the number of retries.
    /// </summary>
    private void RandomTarget(List<GameObject> Ist, Vector2 Pos_x, Vector2 Pos_y)
    {
        float[] temp_x = new float[Ist.Count];
        float[] temp_y = new float[Ist.Count];
        bool isWhile = false;

        for (int i = 0; i < Ist.Count; i++)
        {
            // The x range is narrowed by half the item's width on both sides so it stays inside
            // the band. The y range is narrowed only at the bottom.
            Vector2 pos_x = new Vector2(Pos_x.x + Ist[i].GetComponent<Renderer>().bounds.size.x / 2f, Pos_x.y - Ist[i].GetComponent<Renderer>().bounds.size.x / 2f);
            Vector2 pos_y = new Vector2(Pos_y.x + Ist[i].GetComponent<Renderer>().bounds.size.y / 2f, Pos_y.y);
            // In "Ten" tests the tens tubes (names 10 and up) are kept in a narrow band between y
            // -2.6 and -3.6.
            if (int.Parse(Ist[i].name) >= 10 && typeArr[m_currentTest] == "Ten")
            {
                pos_y = new Vector2(-2.6f, -3.6f);
            }

            isWhile = true;
            while (isWhile)
            {
                bool isRandom = true;
                bool isFar_x = true, isFar_y = true;
                float rd_x = Random.Range(pos_x.x, pos_x.y);
                float rd_y = Random.Range(pos_y.x, pos_y.y);
                // The first item has nothing to collide with, so its first draw is kept.
                if (i == 0)
                {
                    temp_x[i] = rd_x;
                    temp_y[i] = rd_y;
                    isWhile = false;
                }
                else if (i > 0)
                {
                    for (int j = 0; j < i; j++)
                    {
                        float range_x = Ist[i].GetComponent<Renderer>().bounds.size.x < Ist[j].GetComponent<Renderer>().bounds.size.x ? Ist[j].GetComponent<Renderer>().bounds.size.x : Ist[i].GetComponent<Renderer>().bounds.size.x;
                        float range_y = Ist[i].GetComponent<Renderer>().bounds.size.y < Ist[j].GetComponent<Renderer>().bounds.size.y ? Ist[j].GetComponent<Renderer>().bounds.size.y : Ist[i].GetComponent<Renderer>().bounds.size.y;
                        // A candidate is rejected only when it is close on both axes, within the
                        // larger of the two sizes plus 0.2. For two balls 0.8 wide, one 1.1 to the
                        // side is kept whatever its height, but one 0.5 away in x and 0.9 in y is
                        // rejected.
                        if (temp_x[j] + range_x + 0.2F >= rd_x && temp_x[j] - range_x - 0.2F <= rd_x)
                        {
                            isFar_x = false;
                        }
                        if (temp_y[j] + range_y + 0.2F >= rd_y && temp_y[j] - range_y - 0.2F <= rd_y)
                        {
                            isFar_y = false;
                        }
                        if (!isFar_x && !isFar_y)
                        {
                            isRandom = false;
                            break;
                        }
                        // The flags are reset for each earlier item, so the test is made per item
                        // and not added up across items.
                        isFar_x = true;
                        isFar_y = true;
                    }
                }

                if (isRandom == true)
                {
                    temp_x[i] = rd_x;
                    temp_y[i] = rd_y;
                    isWhile = false;
                }
            }
        }
        // Positions are written only after all are chosen, so the loop above reads the items'
        // sizes, not their new places.
        for (int i = 0; i < Ist.Count; i++)
        {
            Ist[i].transform.position = new Vector3(temp_x[i], temp_y[i], 0);
        }
    }

    /// <summary>
    /// Tablet input. Loose balls and the tens button act on a press followed by a release on the
    /// same object. Tube balls are first chosen by touch and then committed with the confirm
    /// button.
    /// </summary>
    private void iOSMouseActions(GameObject sender, string eventString)
    {
        if (sender.transform.parent == allBallGo.transform || sender.transform.parent == whiteBgGo.transform)
        {
            // A press only highlights the object and records it in m_obj. The release on that same
            // object clears m_obj and performs the click.
            if (eventString == "down")
            {
                MouseEnter(sender);
            }
            if (eventString == "up" && m_obj == sender)
            {
                m_obj = null;
                MouseDown(sender);
            }
            if (eventString == "exit" && m_obj == sender)
            {
                MouseExit(sender);
            }
        }
        else
        {
            // Touching a tube ball moves the highlight from the previous choice to this one and
            // shows the confirm button. The count label is filled in here, which StartAnimation
            // needs later.
            if (sender != p_iOSConfirmButton)
            {
                if (eventString == "enter")
                {
                    if (m_confirmedResult) MouseExit(m_confirmedResult);
                    MouseEnter(sender);
                    m_confirmedResult = sender;
                    ChangeiOSConfirmButton(true);
                }
                if (eventString == "down")
                {
                    m_confirmedResult = sender;
                }
            }
            // Confirming applies the click to the remembered tube ball and hides the button again.
            if (sender == p_iOSConfirmButton && eventString == "down")
            {
                MouseDown(m_confirmedResult);
                ChangeiOSConfirmButton(false);
            }
        }
    }

    /// <summary>
    /// Entry point for every pointer event. Input is dropped during an animation, before even the
    /// base class sees it. The base handling runs next, then the redo button, and status-bar
    /// children stop here.
    /// </summary>
    protected override void MouseActions(GameObject sender, string eventString)
    {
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
        if (sender.transform.parent == p_statusBar.transform)
        {
            return;
        }

        
        // Tablets go through the two-step handling. On desktop, enter, down and any other event
        // map straight to hover, click and leave, and "up" is ignored.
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
            else if (eventString == "up")
            {
                
            }
            else
            {
                MouseExit(sender);
            }
        }
	}

    /// <summary>
    /// Sorts the click by where the sender sits in the hierarchy. A grandchild of a tube under
    /// tubeGo is an answer slot. A direct child of allBallGo is a loose ball. A child of whiteBgGo
    /// is the tens button.
    /// </summary>
    private void MouseDown(GameObject sender)
    {
        if (sender.transform.parent.parent.parent == tubeGo.transform)
        {
            StartCoroutine(StartAnimation(sender));
        }
        else if (sender.transform.parent == allBallGo.transform)
        {
            // A clicked loose ball is marked with its Enter overlay and loses its collider, so it
            // can be counted only once.
            sender.transform.Find("Enter").gameObject.SetActive(true);
            sender.transform.GetComponent<BoxCollider2D>().enabled = false;
        }
        else if (sender.transform.parent == whiteBgGo.transform)
        {
            StartCoroutine(OneChangeToTen(sender));
        }
    }

    /// <summary>
    /// Undoes MouseEnter for an answer slot by turning off the same range of highlights, and hides
    /// the count label.
    /// </summary>
    private void MouseExit(GameObject sender)
    {
        m_obj = null;
        if (sender.transform.parent.parent.parent == tubeGo.transform)
        {
            // pp is the tube's number and sender.name the slot. Tubes 1 to pp-1 are cleared fully
            // and tube pp up to the slot.
            int pp = int.Parse(sender.transform.parent.parent.name);
            for (int i = 1; i <= pp; i++)
            {
                if (i != pp)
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
        else if (sender.transform.parent == whiteBgGo.transform)
        {
            sender.transform.Find("Enter").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Hovering an answer slot lights every slot up to it, counting from tube 1, and shows the
    /// running total beside the tube. That total is the answer StartAnimation reads.
    /// </summary>
    private void MouseEnter(GameObject sender)
    {
        m_obj = sender;

        // Same tube count as BuildSectionUI, so that every existing tube is cleared.
        int tube_num = 2;
        if (m_currentLevel == 1 || m_currentLevel == 2)
        {
            tube_num = 5;
        }
        else if (m_currentLevel > 2)
        {
            tube_num = 5;
        }
        if (sender.transform.parent.parent.parent == tubeGo.transform)
        {
            // Clears every highlight first, so that moving back to a lower slot does not leave
            // higher slots lit.
            for (int i = 1; i <= tube_num; i++)
            {
                for (int j = 1; j <= 10; j++)
                {
                    tubeGo.transform.Find(i + "/Ball/" + j + "/Enter").gameObject.SetActive(false);
                }
            }

            int pp = int.Parse(sender.transform.parent.parent.name);
            for (int i = 1; i <= pp; i++)
            {
                if (i != pp)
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
            // The label sits 0.55 to the left of the tube at the slot's height.
            numBorderGo.transform.position = new Vector3(sender.transform.parent.parent.position.x - 0.55f, sender.transform.position.y, 0);
            // The total is ten for each full tube before this one, plus the slot number. Slot 4 in
            // tube 3 gives 2*10 + 4 = 24.
            int number = (pp - 1) * 10 + int.Parse(sender.name);
            numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text = number.ToString();
            // The three-digit 100 is drawn at 0.7 scale so it fits the border.
            if (number == 100)
            {
                numBorderGo.transform.Find("Num").localScale = new Vector3(0.7f, 0.7f, 0);
            }
            else
            {
                numBorderGo.transform.Find("Num").localScale = Vector3.one;
            }
            numBorderGo.SetActive(true);
        }
        else if (sender.transform.parent == whiteBgGo.transform)
        {
            // Hovering the tens button clears any tube highlight and hides the confirm button, so
            // a pending tube choice is not carried over.
            for (int i = 1; i <= tube_num; i++)
            {
                for (int j = 1; j <= 10; j++)
                {
                    tubeGo.transform.Find(i + "/Ball/" + j + "/Enter").gameObject.SetActive(false);
                }
            }
            numBorderGo.SetActive(false);

            ChangeiOSConfirmButton(false);

            sender.transform.Find("Enter").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Moves the next ten loose balls into a copy of the tens button. If ten remain, the filled
    /// copy is parked in the grid on the right and added to tens_RightList. If fewer remain, the
    /// empty slots blink and the balls go back to where they were.
    /// </summary>
    IEnumerator OneChangeToTen(GameObject sender)
    {
        m_duringAnimation = true;
        MouseExit(sender);
        // num is the number of groups already made, so this group takes balls num*10+1 to
        // num*10+10.
        int num = tens_RightList.Count;
        int y_num = numArr[m_currentTest];
        List<Vector3> p_List = null;
        List<GameObject> g_List = null;
        // With 34 balls and three groups made, 40 would be needed. Only balls 31 to 34 are taken,
        // and their old positions are kept so they can return.
        if (y_num < (num + 1) * 10)
        {
            y_num = numArr[m_currentTest];
            p_List = new List<Vector3>();
            g_List = new List<GameObject>();
        }
        else
        {
            y_num = (num + 1) * 10;
        }
        // The clone keeps the button's 0.45 scale but has no collider, so it cannot start another
        // grouping.
        GameObject go = Instantiate(sender);
        go.transform.parent = parentGo.transform;
        go.GetComponent<BoxCollider2D>().enabled = false;
        go.transform.position = sender.transform.position;
        for (int i = num * 10 + 1; i <= y_num; i++)
        {
            GameObject gg = allBallGo.transform.Find(i + "").gameObject;
            if (p_List != null)
            {
                p_List.Add(gg.transform.position);
            }
            if (g_List != null)
            {
                g_List.Add(gg);
            }

            gg.transform.Find("Enter").gameObject.SetActive(false);
            gg.GetComponent<BoxCollider2D>().enabled = false;
            gg.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;

            // Ball i goes to slot i%10, where a remainder of 0 means slot 10. Ball 20 fills slot
            // 10 and ball 21 fills slot 1.
            int slot = i % 10;
            if (slot == 0)
            {
                slot = 10;
            }
            // The balls first gather 2.1 above their slots, shrunk to 0.45 to match the button's
            // size.
            iTween.MoveTo(gg, iTween.Hash("x", sender.transform.position.x, "y", sender.transform.Find("Ball/" + slot).position.y + 2.1f, "easeType", "Linear", "time", 0.5f));
            iTween.ScaleTo(gg, iTween.Hash("x", 0.45f, "y", 0.45f, "easeType", "Linear", "time", 0.5f));
        }

        yield return new WaitForSeconds(0.7f);
        for (int i = num * 10 + 1; i <= y_num; i++)
        {
            GameObject gg = allBallGo.transform.Find(i + "").gameObject;
            // Once parented to the 0.45-scaled clone, a local scale of one keeps the same drawn
            // size. The balls then drop into their slots.
            gg.transform.parent = go.transform;
            gg.transform.localScale = Vector3.one;
            int slot = i % 10;
            if (slot == 0)
            {
                slot = 10;
            }
            iTween.MoveTo(gg, iTween.Hash("y", sender.transform.Find("Ball/" + slot).position.y, "easeType", "Linear", "time", 0.5f));
        }
        yield return new WaitForSeconds(0.7f);
        // The short group. This branch exists only when p_List and g_List were created above.
        if (y_num < (num + 1) * 10)
        {
            for (int j = 0; j < 4; j++)
            {
                bool isAppear = true;
                if (j % 2 == 0)
                {
                    isAppear = true;
                }
                else
                {
                    isAppear = false;
                }
                // The False marks on slots y_num%10+1 to 10 blink twice and end hidden. With 34
                // balls, slots 5 to 10 blink.
                for (int i = y_num % 10 + 1; i <= 10; i++)
                {
                    go.transform.Find("Ball/" + i + "/False").gameObject.SetActive(isAppear);
                }
                yield return new WaitForSeconds(0.2f);
            }
            // The balls are lifted out and returned to allBallGo. The scale is set back to 0.45
            // because their parent no longer shrinks them, and then they grow to full size at
            // their old spots.
            for (int i = 0; i < g_List.Count; i++)
            {
                iTween.MoveTo(g_List[i], iTween.Hash("y", g_List[i].transform.position.y + 2.1f, "easeType", "Linear", "time", 0.5f));
            }
            yield return new WaitForSeconds(0.7f);
            for (int i = 0; i < g_List.Count; i++)
            {
                g_List[i].transform.parent = allBallGo.transform;
                g_List[i].transform.localScale = new Vector3(0.45f, 0.45f, 0);
                iTween.MoveTo(g_List[i], iTween.Hash("position", p_List[i], "easeType", "Linear", "time", 0.5f));
                iTween.ScaleTo(g_List[i], iTween.Hash("x", 1f, "y", 1, "easeType", "Linear", "time", 0.5f));
            }
            yield return new WaitForSeconds(0.5f);

            for (int i = 0; i < g_List.Count; i++)
            {
                // The loose-ball sprite is restored, but the colliders turned off above stay off.
                g_List[i].GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Ball").GetComponent<SpriteRenderer>().sprite;
            }
        }
        else
        {
            // Groups fill a grid of five per row from (3.3, 1.1), 0.8 apart in x and 2.2 apart in
            // y. Group 4 goes to (6.5, 1.1) and group 5 to (3.3, 3.3).
            float g_x = 3.3f + num % 5 * 0.8f;
            float g_y = 1.1f + num / 5 * 2.2f;
            iTween.MoveTo(go, iTween.Hash("x", g_x, "y", g_y, "easeType", "Linear", "time", 0.5f));
            yield return new WaitForSeconds(0.5f);
            tens_RightList.Add(go);
        }
        m_duringAnimation = false;

        yield break;
    }

    /// <summary>
    /// Checks the picked count s_num against the target. It pours tens groups, then loose balls,
    /// into the tubes up to the pick, flags over-picked slots or the first ball that does not fit,
    /// places the player and beacon next to what is left, and calls Finish.
    /// </summary>
    IEnumerator StartAnimation(GameObject sender)
    {
        m_duringAnimation = true;
        // The answer is read from the label that MouseEnter filled, so a hover must have set it
        // for this same slot.
        int s_num = int.Parse(numBorderGo.transform.Find("Num").GetComponent<TextMesh>().text);
        int right_num = numArr[m_currentTest];

        int allOfTubeNum = 2;
        if (m_currentLevel == 1 || m_currentLevel == 2)
        {
            allOfTubeNum = 5;
        }
        else if (m_currentLevel > 2)
        {
            allOfTubeNum = 5;
        }

        // Loose balls still on the ground: all of right_num in "One" tests, or only right_num%10
        // in "Ten" tests.
        int oneBallNum = 0;
        if (typeArr[m_currentTest] == "One")
        {
            oneBallNum = right_num;
        }
        else
        {
            oneBallNum = right_num % 10;
        }
        // Locks the remaining loose balls so they cannot be clicked during or after the check.
        for (int i = tens_RightList.Count * 10 + 1; i <= oneBallNum; i++)
        {
            allBallGo.transform.Find(i + "/Enter").gameObject.SetActive(false);
            allBallGo.transform.Find(i + "").GetComponent<BoxCollider2D>().enabled = false;
        }
        numBorderGo.SetActive(false);
        Transform pp_tf = sender.transform.parent.parent;
        // Tubes after the picked one are hidden. Picking in tube 3 of 5 hides tubes 4 and 5.
        for (int i = int.Parse(pp_tf.name) + 1; i <= allOfTubeNum; i++)
        {
            tubeGo.transform.Find(i + "").gameObject.SetActive(false);
        }

        // Every answer slot loses its collider, so no new pick can start.
        for (int i = 1; i <= allOfTubeNum; i++)
        {
            for (int j = 1; j <= 10; j++)
            {
                tubeGo.transform.Find(i + "/Ball/" + j).GetComponent<BoxCollider2D>().enabled = false;
            }
        }
        // When the pick ends inside a tube, the slots above it are hidden and the tube's body is
        // cut to the picked height, with the Up cap moved to the new top. Slot 4 scales the body
        // to 0.4.
        if (s_num % 10 != 0)
        {
            for (int i = int.Parse(sender.name) + 1; i <= 10; i++)
            {
                sender.transform.parent.Find(i + "").gameObject.SetActive(false);
            }
            pp_tf.Find("Body").localScale = new Vector3(1, int.Parse(sender.name) / 10f, 0);
            pp_tf.Find("Up").position = new Vector3(pp_tf.Find("Up").position.x, pp_tf.Find("Body/Left").position.y + pp_tf.Find("Body/Left").GetComponent<SpriteRenderer>().bounds.size.y / 2f, 0);
        }

        if (typeArr[m_currentTest] == "One")
        {
            int move_num;
            // Pours as many groups as the pick reaches, up to the number of groups made.
            // (s_num-1)/10+1 is the number of tubes touched: 24 touches 3, and 20 touches 2.
            if (tens_RightList.Count > (s_num - 1) / 10 + 1)
            {
                move_num = (s_num - 1) / 10 + 1;
            }
            else
            {
                move_num = tens_RightList.Count;
            }
            for (int i = 0; i < move_num; i++)
            {
                iTween.ScaleTo(tens_RightList[i], iTween.Hash("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
                iTween.MoveTo(tens_RightList[i], iTween.Hash("position", tubeGo.transform.Find((i + 1).ToString()).position, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.6f);
            }

            int move_num1;
            // When the pick falls short, one ball past it, s_num+1, is also poured. That ball
            // becomes the one shown not fitting.
            if (s_num >= right_num)
            {
                move_num1 = right_num;
            }
            else
            {
                move_num1 = s_num + 1;
            }
            int move_num2 = 0;
            // Loose balls follow the groups. When the groups alone already exceed s_num, this
            // start is past move_num1 and no loose ball moves.
            for (int i = tens_RightList.Count * 10 + 1; i <= move_num1; i++)
            {
                GameObject gg = allBallGo.transform.Find(i + "").gameObject;
                gg.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
                gg.GetComponent<SpriteRenderer>().sortingOrder += 5;
                // Ball i goes to a tube and a slot in it. For ball 23 that is tube 3, slot 3, and for
                // ball 30 tube 3, slot 10.
                int tube = (i - 1) / 10 + 1;
                int slot = i % 10;
                if (slot == 0)
                {
                    slot = 10;
                }
                // After ten balls the rest travel faster, at 0.2 s to the tube top and speed 15
                // into the slot.
                move_num2++;
                float time = 0.5f;
                float speed = 5f;
                if (move_num2 > 10)
                {
                    time = 0.2f;
                    speed = 15;
                }
                // The extra ball when the pick ends on a full tube. That tube does not exist past
                // the pick, so the ball is set on the full tube before it instead, 0.455 above its top
                // slot.
                if ((s_num % 10 == 0 && s_num < right_num && i == move_num1))
                {
                    iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find((tube - 1) + "/Up").position.x, "y", tubeGo.transform.Find((tube - 1) + "/Up").position.y + 0.3f, "easeType", "Linear", "time", time));
                    yield return new WaitForSeconds(time);
                    gg.transform.position = new Vector3(tubeGo.transform.Find((tube - 1) + "/Up").position.x, tubeGo.transform.Find((tube - 1) + "/Up").position.y + 0.455f, 0);
                    gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
                    iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find((tube - 1) + "/Ball/10").position.x, "y", tubeGo.transform.Find((tube - 1) + "/Ball/10").position.y + 0.455f, "easeType", "Linear", "speed", speed));
                }
                else
                {
                    iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find(tube + "/Up").position.x, "y", tubeGo.transform.Find(tube + "/Up").position.y + 0.3f, "easeType", "Linear", "time", time));
                    yield return new WaitForSeconds(time);
                    gg.transform.position = new Vector3(tubeGo.transform.Find(tube + "/Up").position.x, tubeGo.transform.Find(tube + "/Up").position.y + 0.3f, 0);
                    gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
                    iTween.MoveTo(gg, iTween.Hash("position", tubeGo.transform.Find(tube + "/Ball/" + slot).position, "easeType", "Linear", "speed", speed));
                }
            }
            yield return new WaitForSeconds(1.0f);
            // Over-count. The False marks blink on the slots between the last poured ball and the
            // pick. With a target of 23 and a pick of 26, slots 4 to 6 of tube 3 blink.
            if (s_num > right_num)
            {
                isMove = false;
                m_currentTestIsCorrect = false;
                for (int j = 0; j < 4; j++)
                {
                    bool appearFalse = true;
                    if (j % 2 == 0)
                    {
                        appearFalse = true;
                    }
                    else
                    {
                        appearFalse = false;
                    }
                    for (int i = move_num1 + 1; i <= s_num; i++)
                    {
                        int tube = (i - 1) / 10 + 1;
                        int slot = i % 10;
                        if (slot == 0)
                        {
                            slot = 10;
                        }
                        tubeGo.transform.Find(tube + "/Ball/" + slot + "/False").gameObject.SetActive(appearFalse);
                    }
                    yield return new WaitForSeconds(0.2f);
                }
            }
            else if (s_num < right_num)
            {
                // Under-count where every group fitted inside the pick. The extra ball s_num+1
                // blinks red, tips over, falls back to the ground, and the player is placed beside
                // the leftmost ball still lying there.
                if (s_num / 10 >= tens_RightList.Count)
                {
                    isMove = true;
                    m_currentTestIsCorrect = false;
                    GameObject change_ball = allBallGo.transform.Find(move_num1 + "").gameObject;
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
                    // Rotates 90 degrees and slides 0.37 left and 0.1 down, then drops to y -3, so
                    // it looks as if it rolled off the tube.
                    iTween.RotateTo(change_ball, iTween.Hash("z", 90, "easeType", "Linear", "time", 0.5f));

                    iTween.MoveTo(change_ball, iTween.Hash("x", change_ball.transform.position.x - 0.37f, "y", change_ball.transform.position.y - 0.1f, "easeType", "Linear", "time", 0.5f));
                    yield return new WaitForSeconds(0.5f);
                    iTween.MoveTo(change_ball, iTween.Hash("x", change_ball.transform.position.x - 0.5f, "y", -3f, "easeType", "Linear", "time", 0.5f));
                    yield return new WaitForSeconds(0.5f);
                    change_ball.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Ball").GetComponent<SpriteRenderer>().sprite;
                    change_ball.transform.eulerAngles = Vector3.zero;
                    Vector3 mostLeft_p = change_ball.transform.position;

                    // Looks for the leftmost of the balls s_num+1 to right_num still on the
                    // ground, starting from the dropped ball.
                    for (int i = s_num + 1; i <= right_num; i++)
                    {
                        if (mostLeft_p.x > allBallGo.transform.Find(i + "").position.x)
                        {
                            mostLeft_p = allBallGo.transform.Find(i + "").position;
                        }
                    }
                    // Keeps x at -9 and sets y so that the player's bottom lines up with the
                    // bottom of a ball at that spot. The beacon takes the ball's x.
                    p_player.transform.position = new Vector3(-9F, mostLeft_p.y - Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y / 2 + p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                    p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x, 0, 0);
                }
                else
                {
                    // Under-count where a group did not fit. The balls of the last poured group
                    // that lie past the pick blink red. With a pick of 24 and three groups, balls
                    // 25 to 30 of group 2 blink.
                    if (s_num % 10 != 0)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            Vector4 g_color = Color.white;
                            if (i % 2 == 0)
                            {
                                g_color = Color.red;
                            }
                            for (int j = s_num + 1; j <= (s_num / 10 + 1) * 10; j++)
                            {
                                tens_RightList[move_num - 1].transform.Find(j + "").GetComponent<SpriteRenderer>().color = g_color;
                            }
                            yield return new WaitForSeconds(0.2f);
                        }
                    }
                    // Groups that were not poured are brought down to the ground, one per unit of
                    // x from about -4 and at a random height between -3.6 and -2.5. Their sorting
                    // orders are raised so they draw over the ground balls.
                    for (int i = move_num; i < tens_RightList.Count; i++)
                    {
                        tens_RightList[i].transform.Find("Body/Left").GetComponent<SpriteRenderer>().sortingOrder = 10;
                        tens_RightList[i].transform.Find("Body/Right").GetComponent<SpriteRenderer>().sortingOrder = 10;
                        tens_RightList[i].transform.Find("Down").GetComponent<SpriteRenderer>().sortingOrder = 9;
                        for (int j = i * 10 + 1; j <= (i + 1) * 10; j++)
                        {
                            tens_RightList[i].transform.Find(j + "").GetComponent<SpriteRenderer>().sortingOrder = 9;
                            if (j == i * 10 + 1)
                            {
                                tens_RightList[i].transform.Find(j + "").GetComponent<SpriteRenderer>().sortingOrder = 10;
                            }
                        }
                        iTween.MoveTo(tens_RightList[i], iTween.Hash("x", -4 + (i - move_num) + 1f * UnityEngine.Random.Range(0.6f, 1), "y", UnityEngine.Random.Range(-3.6f, -2.5f), "easeType", "Linear", "time", 0.5f));
                        iTween.ScaleTo(tens_RightList[i], iTween.Hash("x", 1, "y", 1, "easeType", "Linear", "time", 0.5f));
                    }
                    yield return new WaitForSeconds(0.5f);

                    // isLarge records whether the leftmost leftover item is a group rather than a
                    // ball. It decides how the player's height is set.
                    bool isLarge = true;
                    Vector3 mostLeft_p = Vector3.zero;
                    // With no spare groups this starts at the first loose ball.
                    if (tens_RightList.Count > move_num)
                    {
                        mostLeft_p = tens_RightList[move_num].transform.position;
                    }
                    else if (tens_RightList.Count * 10 < right_num)
                    {
                        mostLeft_p = allBallGo.transform.Find((tens_RightList.Count * 10 + 1) + "").position;
                        isLarge = false;
                    }
                    // Loose balls, which were never poured in this case, compete with the leftover
                    // groups for the leftmost spot.
                    for (int i = tens_RightList.Count * 10 + 1; i <= right_num; i++)
                    {
                        if (mostLeft_p.x > allBallGo.transform.Find(i + "").position.x)
                        {
                            mostLeft_p = allBallGo.transform.Find(i + "").position;
                            isLarge = false;
                        }
                    }
                    for (int i = move_num; i < tens_RightList.Count; i++)
                    {
                        if (mostLeft_p.x > tens_RightList[i].transform.position.x)
                        {
                            mostLeft_p = tens_RightList[i].transform.position;
                            isLarge = true;
                        }

                    }
                    // Beside a group the player is set 0.7 below the group's centre. Beside a ball
                    // it is bottom-aligned as above.
                    if (isLarge)
                    {
                        p_player.transform.position = new Vector3(-9F, mostLeft_p.y - 0.7f, 0);
                    }
                    else
                    {
                        p_player.transform.position = new Vector3(-9F, mostLeft_p.y - Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y / 2 + p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                    }
                    p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x, 0, 0);
                }
            }
            else
            {
                m_currentTestIsCorrect = true;
            }
        }
        else if (typeArr[m_currentTest] == "Ten")
        {
            // How many pre-filled tens go into the tubes.
            int move_num;
            // If the pick reaches the target, both branches give right_num/10. For 30, (29)/10+1 =
            // 3; for 34, 33/10 = 3.
            if (s_num >= right_num)
            {
                if (right_num % 10 == 0)
                {
                    move_num = (right_num - 1) / 10 + 1;
                }
                else
                {
                    move_num = (right_num - 1) / 10;
                }
            }
            else
            {
                // Short on tens: only the tubes the pick touches are filled. For a target of 34
                // and a pick of 24 that is (23)/10+1 = 3, so the third ten overflows the cut tube.
                if (right_num / 10 > s_num / 10)
                {
                    move_num = (s_num - 1) / 10 + 1;
                }
                else
                {
                    // Same tens digit with a pick below the target: both branches give s_num/10,
                    // which equals right_num/10.
                    if (right_num / 10 == s_num / 10 && s_num % 10 == 0)
                    {
                        move_num = (s_num - 1) / 10 + 1;
                    }
                    else
                    {
                        move_num = (s_num - 1) / 10;
                    }
                }
            }

            // Tens tube "i*10" moves onto answer tube i, with 0.3 s between tubes.
            for (int i = 1; i <= move_num; i++)
            {
                GameObject gg = allBallGo.transform.Find(((i) * 10) + "").gameObject;
                iTween.MoveTo(gg, iTween.Hash("position", tubeGo.transform.Find(i + "").position, "easeType", "Linear", "time", 0.5f));
                yield return new WaitForSeconds(0.3f);
            }
            yield return new WaitForSeconds(0.7f);

            // The pick has at least as many whole tens as the answer, so the loose balls are
            // dropped into the tube that follows the tens.
            if (right_num / 10 <= s_num / 10)
            {
                // Pours the target's loose balls, or the pick's loose count plus the one extra
                // ball when the pick is short.
                if (right_num <= s_num)
                {
                    move_num = right_num % 10;
                }
                else
                {
                    move_num = s_num % 10 + 1;
                }

                for (int i = 1; i <= move_num; i++)
                {
                    GameObject gg = allBallGo.transform.Find(i + "").gameObject;
                    gg.GetComponent<SpriteRenderer>().sprite = Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().sprite;
                    gg.GetComponent<SpriteRenderer>().sortingOrder += 5;
                    // The tube is the one after the last ten of the target; for 34 that is tube 4.
                    // The extra ball's special case matches the "One" branch.
                    int tube = (right_num - 1) / 10 + 1;
                    int slot = i % 10;
                    if (slot == 0)
                    {
                        slot = 10;
                    }
                    if ((s_num % 10 == 0 && s_num < right_num && i == move_num))
                    {
                        iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find((tube - 1) + "/Up").position.x, "y", tubeGo.transform.Find((tube - 1) + "/Up").position.y + 0.3f, "easeType", "Linear", "time", 0.5f));
                        yield return new WaitForSeconds(0.5f);
                        gg.transform.position = new Vector3(tubeGo.transform.Find((tube - 1) + "/Up").position.x, tubeGo.transform.Find((tube - 1) + "/Up").position.y + 0.455f, 0);
                        gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
                        iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find((tube - 1) + "/Ball/10").position.x, "y", tubeGo.transform.Find((tube - 1) + "/Ball/10").position.y + 0.455f, "easeType", "Linear", "speed", 5f));
                    }
                    else
                    {
                        iTween.MoveTo(gg, iTween.Hash("x", tubeGo.transform.Find(tube + "/Up").position.x, "y", tubeGo.transform.Find(tube + "/Up").position.y + 0.3f, "easeType", "Linear", "time", 0.5f));
                        yield return new WaitForSeconds(0.5f);
                        gg.transform.position = new Vector3(tubeGo.transform.Find(tube + "/Up").position.x, tubeGo.transform.Find(tube + "/Up").position.y + 0.3f, 0);
                        gg.GetComponent<SpriteRenderer>().sortingOrder -= 5;
                        iTween.MoveTo(gg, iTween.Hash("position", tubeGo.transform.Find(tube + "/Ball/" + slot).position, "easeType", "Linear", "speed", 5f));
                    }
                }
                yield return new WaitForSeconds(1.0f);
                // Over-count. The slots from right_num+1 up to the pick blink. With 34 and 36,
                // slots 5 and 6 of tube 4 blink.
                if (s_num > right_num)
                {
                    isMove = false;
                    m_currentTestIsCorrect = false;
                    for (int j = 0; j < 4; j++)
                    {
                        bool appearFalse = true;
                        if (j % 2 == 0)
                        {
                            appearFalse = true;
                        }
                        else
                        {
                            appearFalse = false;
                        }
                        for (int i = right_num + 1; i <= s_num; i++)
                        {
                            int tube = (i - 1) / 10 + 1;
                            int slot = i % 10;
                            if (slot == 0)
                            {
                                slot = 10;
                            }
                            tubeGo.transform.Find(tube + "/Ball/" + slot + "/False").gameObject.SetActive(appearFalse);
                        }
                        yield return new WaitForSeconds(0.2f);
                    }
                }
                else if (s_num < right_num)
                {
                    // Under-count by loose balls. The extra ball s_num%10+1 is rejected as in the
                    // "One" branch, and the player is placed beside the leftmost loose ball still
                    // lying on the ground.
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
                    Vector3 mostLeft_p = change_ball.transform.position;

                    for (int i = s_num % 10 + 1; i <= right_num % 10; i++)
                    {
                        if (mostLeft_p.x > allBallGo.transform.Find(i + "").position.x)
                        {
                            mostLeft_p = allBallGo.transform.Find(i + "").position;
                        }
                    }
                    // Here y is the ball's centre plus half the player's height, not the
                    // bottom-aligned height used elsewhere.
                    p_player.transform.position = new Vector3(-9F, mostLeft_p.y + p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                    p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x, 0, 0);
                }
                else
                {
                    m_currentTestIsCorrect = true;
                }
            }
            else
            {
                // Too few tens picked, so the answer is wrong however many loose balls there are.
                m_currentTestIsCorrect = false;

                // The slots of the overflowing tens tube past the pick blink red. With 34 and 24,
                // slots 5 to 10 of tube "30" blink.
                if (s_num % 10 != 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        for (int j = s_num % 10 + 1; j <= 10; j++)
                        {
                            if (i % 2 == 0)
                            {
                                allBallGo.transform.Find((move_num * 10) + "/Ball/" + j).GetComponent<SpriteRenderer>().color = Color.red;
                            }
                            else
                            {
                                allBallGo.transform.Find((move_num * 10) + "/Ball/" + j).GetComponent<SpriteRenderer>().color = Color.white;
                            }
                        }
                        yield return new WaitForSeconds(0.2f);
                    }
                }
                // With a round target such as 30 and a pick such as 24, every ten was poured and
                // no loose ball exists. Nothing is left on the ground, so isMove is cleared.
                if (right_num % 10 == 0 && right_num / 10 - 1 == s_num / 10 && s_num % 10 != 0)
                {
                    isMove = false;
                }
                else
                {
                    isMove = true;

                    // The search starts at x 8, right of the scatter band, so that the first
                    // ground item found replaces it.
                    Vector3 mostLeft_p = new Vector3(8, 0, 0);
                    bool isLarge = false;
                    for (int i = 1; i <= right_num % 10; i++)
                    {
                        if (mostLeft_p.x > allBallGo.transform.Find(i + "").position.x)
                        {
                            mostLeft_p = allBallGo.transform.Find(i + "").position;
                        }
                    }
                    // Tens not poured start at (s_num-1)/10+2, one past move_num. For 34 and 14,
                    // only tube "30" is left.
                    for (int i = (s_num - 1) / 10 + 2; i <= right_num / 10; i++)
                    {
                        if (mostLeft_p.x > allBallGo.transform.Find((i * 10) + "").position.x)
                        {
                            mostLeft_p = allBallGo.transform.Find((i * 10) + "").position;
                            isLarge = true;
                        }
                    }
                    // The player is set 0.5 below a tens tube, or bottom-aligned beside a ball.
                    if (isLarge)
                    {
                        p_player.transform.position = new Vector3(-9F, mostLeft_p.y - 0.5f, 0);
                    }
                    else
                    {
                        p_player.transform.position = new Vector3(-9F, mostLeft_p.y - Section_Prefab.transform.Find("Sprite_Ball").GetComponent<SpriteRenderer>().bounds.size.y / 2 + p_player.GetComponent<SpriteRenderer>().bounds.size.y / 2, 0);
                    }
                    p_beaconMiddle.transform.position = new Vector3(mostLeft_p.x, 0, 0);
                }
            }
        }

        yield return new WaitForSeconds(0.5f);
        // Any mismatch forces a wrong result, whatever the branches set.
        if (s_num != right_num)
        {
            m_currentTestIsCorrect = false;
        }
        Finish();
    }

    /// <summary>
    /// Reports the test's result. Success advances m_currentTest, so the next build uses the next
    /// number; failure leaves it unchanged, so a rebuild repeats the same number.
    /// </summary>
    private void Finish()
    {
        if (m_currentTestIsCorrect)
        {
			m_currentTest++;
            // Fraction of the round done. After the third correct test this is 3/7, about 0.43.
            float progress = (float)m_currentTest / (float)m_maxTest;
			UpdatePlayerOnSuccess();
            UpdateStatusBarOnSuccess(progress);
        }
        else
        {
            UpdatePlayerOnFailure();
            UpdateStatusBarOnFailure();

            // When isMove was cleared, the player's final position is p_beaconLeft's position.
            if (!isMove)
            {
                p_player.transform.position = p_beaconMiddle.transform.position;
                p_player.transform.position = p_beaconLeft.transform.position;
            }
        }
    }

    /// <summary>
    /// Waits one second, then calls OnTestFinished.
    /// </summary>
    IEnumerator WaitOnFailure()
    {
        yield return new WaitForSeconds(1.0f);
        OnTestFinished();
    }

    /// <summary>
    /// Forwards to the base failure update, and Finish calls this method.
    /// </summary>
    private void UpdatePlayerOnFailure()
    {
        base.UpdatePlayerOnFailure();
    }

    /// <summary>
    /// Destroying parentGo removes everything BuildSectionUI parented under it, including groups
    /// parked in tens_RightList. The scene is then rebuilt for numArr[m_currentTest].
    /// </summary>
    protected override void NewTest()
    {
        Destroy(parentGo);
        BuildSectionUI();
    }

    /// <summary>
    /// Restarts the current test with the same number. It is ignored while m_duringAnimation is
    /// set, which also covers the time after StartAnimation until the next build.
    /// </summary>
    private void RedoCurrentTest()
    {
        if (m_duringAnimation)
        {
            return;
        }
        // Clears the tablet highlight and hides the confirm button, so that no pending selection
        // survives the rebuild.
        if (m_confirmedResult)
        {
            MouseExit(m_confirmedResult);
        }
        ChangeiOSConfirmButton(false);
        m_currentTestIsCorrect = false;
        NewTest();
    }

    private void InitBarrier()
    {

    }
}
